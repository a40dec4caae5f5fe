using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.ProcurementMaintenance
{
    /// <summary>
    /// The navigation of the ProcurementMaintenance area: each method opens the registered view its name stands for.
    /// </summary>
    public class ProcurementMaintenanceNavigation : BaseModuleNavigation, IProcurementMaintenanceNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public ProcurementMaintenanceNavigation(IModuleService moduleService)
            : base("ProcurementMaintenance", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigateToCatalogueItemDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("ProcurementMaintenance", "CatalogueItemDetailView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToManageDiscountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("Common", "ManageCommonDiscountsDialogView", navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void ProcurementMaintenanceNavigateVesselResponsibility()
        {
            NavigateToView("ProcurementMaintenance", "ProcurementMaintenanceNavigateVesselResponsibilityView");
        }

        /// <inheritdoc />
        public void ProcurementMaintenanceNavigationChangeVesselResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, System.Delegate callback)
        {
            NavigateToView("ProcurementMaintenance", "ProcurementMaintenanceNavigationChangeVesselResponsibilityView", navigationContext, value, callback);
        }

        /// <inheritdoc />
        public void ProcurementMaintenanceNavigationNavItem(string text)
        {
            NavigateToView("ProcurementMaintenance", "ProcurementMaintenanceNavigationNavItemView", text);
        }
    }
}
