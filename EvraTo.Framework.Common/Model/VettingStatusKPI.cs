namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The indicator a company's vetting status is shown with, one value per vetting status.
    /// </summary>
    public enum VettingStatusKPI
    {
        New,
        Requested,
        ReadyForVetting,
        VettingInProgress,
        PendingSignOff,
        Approved,
        Rejected,
        Cancelled,
    }
}
