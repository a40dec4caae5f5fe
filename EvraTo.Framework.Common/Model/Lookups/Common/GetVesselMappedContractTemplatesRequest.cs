/*
 * Filters the contract templates mapped to a vessel by contract id, contract type id and search
 * text, together with an IsFromCrewList flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Lookups.Common
{
    [DataContract]
    public class GetVesselMappedContractTemplatesRequest
    {
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string ContractTypeId { get; set; }
        [DataMember]
        public bool IsFromCrewList { get; set; }
        [DataMember]
        public string SearchText { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
