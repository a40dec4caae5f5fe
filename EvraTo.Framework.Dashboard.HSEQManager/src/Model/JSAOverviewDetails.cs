/*
 * Holds per-label counts for eight approval states: planned, approval pending, office approval
 * pending, partially approved, approved, rejected, reopened and completed.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.Model
{
    public class JSAOverviewDetails
    {
        public string Label { get; set; }
        public int ApprovalPending { get; set; }
        public int OfficeApprovalPending { get; set; }
        public int Completed { get; set; }
        public int Approved { get; set; }
        public int Planned { get; set; }
        public int Reopened { get; set; }
        public int PartialApproved { get; set; }
        public int Rejected { get; set; }
    }
}
