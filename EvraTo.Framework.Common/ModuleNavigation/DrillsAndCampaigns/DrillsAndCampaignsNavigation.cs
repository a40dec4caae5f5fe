/*
 * Sends each DrillsAndCampaigns request to the inherited NavigateToView with the area name
 * "DrillsAndCampaigns" and a fixed view key. The methods differ in what they forward. One takes a
 * MarineMaintenanceStartParameter, one takes no navigation context and one takes no parameter, so
 * each calls the NavigateToView overload that fits its arguments.
 */
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns
{
    /// <summary>
    /// The navigation of the DrillsAndCampaigns area: each method opens the registered view its name stands for.
    /// </summary>
    public class DrillsAndCampaignsNavigation : BaseModuleNavigation, IDrillsAndCampaignsNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public DrillsAndCampaignsNavigation(IModuleService moduleService)
            : base("DrillsAndCampaigns", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateDrillHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns.DrillsAndCampaignsParameter parameter)
        {
            // The context and DrillsAndCampaignsParameter go on as given, and the key adds "View"
            // to the text after "Navigate".
            NavigateToView("DrillsAndCampaigns", "DrillHistoryDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDrillMaintainerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceStartParameter parameter)
        {
            // The parameter type comes from the MarineMaintenance namespace, not this area's own
            // parameter class, so callers must build that type.
            NavigateToView("DrillsAndCampaigns", "DrillMaintainerView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditDrills(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns.DrillsAndCampaignsParameter parameter)
        {
            // The key is the text after "NavigateTo" plus "View".
            NavigateToView("DrillsAndCampaigns", "AddEditDrillsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToBrowsePage(EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns.DrillsAndCampaignsParameter parameter)
        {
            // No navigation context is taken, so the overload with only area, key and parameter is
            // called.
            NavigateToView("DrillsAndCampaigns", "BrowsePageView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToDrillAndCampignOverviewPage(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Only the context is passed, and the key is the text after "NavigateTo" plus "View".
            NavigateToView("DrillsAndCampaigns", "DrillAndCampignOverviewPageView", navigationContext);
        }
    }
}
