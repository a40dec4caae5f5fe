namespace EvraTo.Framework.Common.ModuleNavigation.MobilisationOverview
{
    /// <summary>
    /// Opens the views of the MobilisationOverview area.
    /// </summary>
    public interface IMobilisationOverviewNavigation
    {
        /// <summary>
        /// Opens the view MobilisationOverviewNavigateCrewPoolVesselDetailsDialogView stands for.
        /// </summary>
        void MobilisationOverviewNavigateCrewPoolVesselDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string mobilisationCellIdentifier);

        /// <summary>
        /// Opens the view MobilisationOverviewNavigateReleasedCrewView stands for, with the tab refresh parameter its view model reads.
        /// </summary>
        void MobilisationOverviewNavigateReleasedCrewView(object parameter);

        /// <summary>
        /// Opens the view MobilisationOverviewNavigationCrewScheduleActivityView stands for.
        /// </summary>
        void MobilisationOverviewNavigationCrewScheduleActivityView(System.Collections.Generic.Dictionary<string, object> parameter);
    }
}
