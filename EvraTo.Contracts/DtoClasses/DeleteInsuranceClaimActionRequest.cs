/*
 * Names one action within one claim, by ClaimId and ActionId, for deletion.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class DeleteInsuranceClaimActionRequest
    {
        [DataMember]
        public string ClaimId { get; set; }
        [DataMember]
        public string ActionId { get; set; }
    }
}
