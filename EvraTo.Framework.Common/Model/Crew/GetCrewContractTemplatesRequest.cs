/*
 * Filters crew contract templates by search text, a contract type id and a StatusFilter value
 * taken from the shared crew enumerations.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Framework.Common.Model.Crew
{
    [DataContract]
    public class GetCrewContractTemplatesRequest
    {
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string ContractTypeId { get; set; }
        [DataMember]
        public StatusFilter StatusFilter { get; set; }
    }
}
