/*
 * Carries one link between a berth id and a nationality id, with its own id and an IsCancelled
 * flag defaulting to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CRWBerthNationalityMapping
    {
        [DataMember]
        public string BerthNationalityMapping_Id { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
    }
}
