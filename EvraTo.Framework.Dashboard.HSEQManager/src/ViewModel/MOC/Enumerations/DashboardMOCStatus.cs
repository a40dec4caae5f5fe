/*
 * An internal enum of MOC dashboard statuses with explicit values 0 to 2.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.MOC.Enumerations
{
    internal enum DashboardMOCStatus
    {
        ApprovalPenidng = 0,
        RequestForChange = 1,
        FinalApprovalPending = 2
    }
}
