/*
 * Per-label counts of items in each approval state, from planned through completed, approved,
 * rejected, reopened and partly approved. All are independent settable integers that default to 0.
 */
namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Model
{
    public class JSAOverviewDetails
    {
        public string Label { get; set; }

        public int ApprovalPending { get; set; }
       
        //Office Approval Pending
        public int OfficeApprovalPending { get; set; }

        public int Completed { get; set; }

        public int Approved { get; set; }

        public int Planned { get; set; }

        public int Reopened { get; set; }

        public int Rejected { get; set; }

        public int PartialApproved { get; set; }
    }
}
