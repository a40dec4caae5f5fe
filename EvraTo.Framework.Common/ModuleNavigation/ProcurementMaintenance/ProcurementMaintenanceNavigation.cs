/*
 * Routes ProcurementMaintenance navigation requests to the inherited NavigateToView. Each call
 * passes an area name, a fixed view name and the caller's arguments in their given order. The
 * class holds no state, and the module service goes to the base constructor.
 */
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
        public void NavigateToCatalogueItemDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object catId)
        {
            NavigateToView("ProcurementMaintenance", "CatalogueItemDetailView", navigationContext, catId);
        }

        /// <inheritdoc />
        public void NavigateToManageDiscountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object companyId, System.Delegate callback)
        {
            // Unlike the other methods, this one names the "Common" area instead of
            // "ProcurementMaintenance", along with a view whose name differs from the method's.
            NavigateToView("Common", "ManageCommonDiscountsDialogView", navigationContext, companyId, callback);
        }

        /// <inheritdoc />
        public void ProcurementMaintenanceNavigateVesselResponsibility()
        {
            // No context and no arguments are passed, so the view opens with nothing from the
            // caller.
            NavigateToView("ProcurementMaintenance", "ProcurementMaintenanceNavigateVesselResponsibilityView");
        }

        /// <inheritdoc />
        public void ProcurementMaintenanceNavigationChangeVesselResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object welnerenId, System.Delegate callback)
        {
            // The id and the callback are forwarded positionally in this order, after the context,
            // so swapping the parameters would swap what the view receives.
            NavigateToView("ProcurementMaintenance", "ProcurementMaintenanceNavigationChangeVesselResponsibilityView", navigationContext, welnerenId, callback);
        }

        /// <inheritdoc />
        public void ProcurementMaintenanceNavigationNavItem(string supplierId)
        {
            // No navigation context is forwarded here, only the supplier id.
            NavigateToView("ProcurementMaintenance", "ProcurementMaintenanceNavigationNavItemView", supplierId);
        }
    }
}
