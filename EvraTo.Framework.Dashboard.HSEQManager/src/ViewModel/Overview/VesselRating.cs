namespace EvraTo.Framework.Dashboard.HSEQManager.ViewModel.Overview
{
    /// <summary>
    /// The criticality ratings the overview shows the counts of.
    /// </summary>
    internal enum VesselRating
    {
        Critical,
        Essential,
        NonCritical,
    }
}
