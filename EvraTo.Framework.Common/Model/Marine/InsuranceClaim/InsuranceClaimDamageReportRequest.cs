/*
 * Serializable request that identifies a damage report by claim id, vessel id and IDRId strings.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.InsuranceClaim
{
    [DataContract]
    public class InsuranceClaimDamageReportRequest
    {
        [DataMember]
        public string ClaimId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string IDRId { get; set; }
    }
}
