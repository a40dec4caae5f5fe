namespace EvraTo.Framework.Common.ModuleNavigation.Inspection
{
    /// <summary>
    /// Names of the inspections screen's tabs, as other modules give them in
    /// InspectionsStartParameters.SelectedTab; the screen selects the tab whose view model class
    /// has that name.
    /// </summary>
    public static class InspectionViewModels
    {
        public const string OverviewViewModel = "OverviewViewModel";
        public const string FindingsTabViewModel = "FindingsTabViewModel";
    }
}
