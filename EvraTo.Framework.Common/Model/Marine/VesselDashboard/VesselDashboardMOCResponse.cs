/*
 * Carries one vessel's approval-pending, expired-permit and open-escalation counts for the
 * dashboard as a data contract. The counts are plain ints that read 0 when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class VesselDashboardMOCResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public int ApprovalPendingCount { get; set; }
        [DataMember]
        public int ExpiredPermitCount { get; set; }
        [DataMember]
        public int OpenEscalationsCount { get; set; }
    }
}
