using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.MobilisationOverview
{
    /// <summary>
    /// The navigation of the MobilisationOverview area: each method opens the registered view its name stands for.
    /// </summary>
    public class MobilisationOverviewNavigation : BaseModuleNavigation, IMobilisationOverviewNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public MobilisationOverviewNavigation(IModuleService moduleService)
            : base("MobilisationOverview", moduleService)
        {
        }

        /// <inheritdoc />
        public void MobilisationOverviewNavigateCrewPoolVesselDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string mobilisationCellIdentifier)
        {
            NavigateToView("MobilisationOverviewDashboard", "CrewPoolVesselDetailsDialogView", navigationContext, mobilisationCellIdentifier);
        }

        /// <inheritdoc />
        public void MobilisationOverviewNavigateReleasedCrewView(object parameter)
        {
            NavigateToView("MobilisationOverviewDashboard", "CrewReleasedDetailsView", parameter);
        }

        /// <inheritdoc />
        public void MobilisationOverviewNavigationCrewScheduleActivityView(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            NavigateToView("MobilisationOverviewDashboard", "CrewScheduledActivityView", parameter);
        }
    }
}
