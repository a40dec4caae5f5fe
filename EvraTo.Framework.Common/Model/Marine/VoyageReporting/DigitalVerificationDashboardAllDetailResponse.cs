/*
 * One dashboard row per identity: counts awaiting office approval, awaiting vessel approval and
 * pending submission, plus the total number of vessels.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class DigitalVerificationDashboardAllDetailResponse
    {
        [DataMember]
        public string IdentityId { get; set; }
        /// <summary>
        /// All four counts are int?, so a missing count stays null rather than becoming 0.
        /// </summary>
        [DataMember]
        public int? AwtOfficeApprovalsCount { get; set; }
        [DataMember]
        public int? AwtVesselApprovalsCount { get; set; }
        [DataMember]
        public string IdentityName { get; set; }
        [DataMember]
        public int? PendingSubmitLloydCount { get; set; }
        [DataMember]
        public int? TotalVessels { get; set; }
    }
}
