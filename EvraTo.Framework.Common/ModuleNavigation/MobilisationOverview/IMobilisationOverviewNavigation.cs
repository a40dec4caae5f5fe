namespace EvraTo.Framework.Common.ModuleNavigation.MobilisationOverview
{
    /// <summary>
    /// Opens the views of the MobilisationOverview area.
    /// </summary>
    public partial interface IMobilisationOverviewNavigation
    {
    }
}
