namespace EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns
{
    /// <summary>
    /// Opens the views of the DrillsAndCampaigns area.
    /// </summary>
    public interface IDrillsAndCampaignsNavigation
    {
        /// <summary>
        /// Opens the view NavigateDrillHistoryDialog stands for.
        /// </summary>
        void NavigateDrillHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns.DrillsAndCampaignsParameter parameter);

        /// <summary>
        /// Opens the view NavigateDrillMaintainerView stands for.
        /// </summary>
        void NavigateDrillMaintainerView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance.MarineMaintenanceStartParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditDrills stands for.
        /// </summary>
        void NavigateToAddEditDrills(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns.DrillsAndCampaignsParameter parameter);

        /// <summary>
        /// Opens the view NavigateToBrowsePage stands for.
        /// </summary>
        void NavigateToBrowsePage(EvraTo.Framework.Common.ModuleNavigation.DrillsAndCampaigns.DrillsAndCampaignsParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDrillAndCampignOverviewPage stands for.
        /// </summary>
        void NavigateToDrillAndCampignOverviewPage(EvraTo.Framework.Common.Services.INavigationContext navigationContext);
    }
}
