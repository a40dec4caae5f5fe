namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The stage of a vetting request, as the status indicators show it.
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
