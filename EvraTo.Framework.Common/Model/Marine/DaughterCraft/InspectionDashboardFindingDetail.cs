/*
 * Groups finding and audit counts for an inspection dashboard, keeping outstanding and overdue
 * apart and holding daughter craft, audit and non-audit figures in separate members. All are plain
 * int counts. The class sums nothing, so a total such as TotalInspectionCountWithoutAudit is only
 * what the sender put there.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DaughterCraft
{
    [DataContract]
    public class InspectionDashboardFindingDetail
    {
        [DataMember]
        public int AuditPendingClosureCount { get; set; }
        [DataMember]
        public int DaughterOutstandingFindingCount { get; set; }
        [DataMember]
        public int DaughterOverdueFindingCount { get; set; }
        [DataMember]
        public int InspectionAuditFindingOutstandingCount { get; set; }
        [DataMember]
        public int InspectionAuditFindingOverdueCount { get; set; }
        [DataMember]
        public int InspectionFindingOutstandingCount { get; set; }
        [DataMember]
        public int InspectionFindingOverdueCount { get; set; }
        [DataMember]
        public int OpenActionsCount { get; set; }
        [DataMember]
        public int PendingClosureCount { get; set; }
        [DataMember]
        public int TotalInspectionAuditCount { get; set; }
        [DataMember]
        public int TotalInspectionCountWithoutAudit { get; set; }
    }
}
