namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.ViewModel.Overview
{
    /// <summary>
    /// The ratings the overview requests change and work-planning records for.
    /// </summary>
    internal enum VesselRating
    {
        Completed,

        Overdue,

        Open
    }
}
