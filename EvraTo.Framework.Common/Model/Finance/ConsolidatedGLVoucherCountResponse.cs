/*
 * Three plain integer counts by status; unlike the nullable counts elsewhere, an absent count
 * reads as zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ConsolidatedGLVoucherCountResponse
    {
        [DataMember]
        public int AwaitingApprovalCount { get; set; }
        [DataMember]
        public int DraftCount { get; set; }
        [DataMember]
        public int RejectedCount { get; set; }
    }
}
