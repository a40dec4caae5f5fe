namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The stage of a vetting request, as the status indicators show it.
    /// The indicator a company's vetting status is shown with, one value per vetting status.
    /// </summary>
    public enum VettingStatusKPI
    {
        New,
        Requested,
        ReadyForVetting,
        VettingInProgress,
        PendingSignOff,
        PendingSignoff = PendingSignOff,
        Approved,
        Rejected,
        Cancelled
        Approved,
        Rejected,
        Cancelled,
    }
}
