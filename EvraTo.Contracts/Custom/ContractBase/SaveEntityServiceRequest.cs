/*
 * Pairs one EntityServiceRequest payload with a RefetchAfterSave flag in a single serializable
 * save request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ContractBase
{
    [DataContract]
    public class SaveEntityServiceRequest
    {
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public EntityServiceRequest ServiceDetails { get; set; }
    }
}
