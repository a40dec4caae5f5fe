namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.MOC.Enumerations
{
    /// <summary>
    /// DashboardMOCStatus
    /// </summary>
    internal enum DashboardMOCStatus
    {
        /// <summary>
        /// The approval penidng
        /// </summary>
        ApprovalPenidng = 0,

        /// <summary>
        /// The request for change
        /// </summary>
        RequestForChange,

        /// <summary>
        /// The final approval pending
        /// </summary>
        FinalApprovalPending
    }
}
