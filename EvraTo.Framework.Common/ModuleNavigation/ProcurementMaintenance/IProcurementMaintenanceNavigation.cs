namespace EvraTo.Framework.Common.ModuleNavigation.ProcurementMaintenance
{
    /// <summary>
    /// Opens the views of the ProcurementMaintenance area.
    /// </summary>
    public interface IProcurementMaintenanceNavigation
    {
        /// <summary>
        /// Opens the view NavigateToCatalogueItemDetailView stands for.
        /// </summary>
        void NavigateToCatalogueItemDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object catId);

        /// <summary>
        /// Opens the view NavigateToManageDiscountsDialogView stands for.
        /// </summary>
        void NavigateToManageDiscountsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object companyId, System.Delegate callback);

        /// <summary>
        /// Opens the view ProcurementMaintenanceNavigateVesselResponsibility stands for.
        /// </summary>
        void ProcurementMaintenanceNavigateVesselResponsibility();

        /// <summary>
        /// Opens the view ProcurementMaintenanceNavigationChangeVesselResponsibility stands for.
        /// </summary>
        void ProcurementMaintenanceNavigationChangeVesselResponsibility(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object welnerenId, System.Delegate callback);

        /// <summary>
        /// Opens the view ProcurementMaintenanceNavigationNavItem stands for.
        /// </summary>
        void ProcurementMaintenanceNavigationNavItem(string supplierId);
    }
}
