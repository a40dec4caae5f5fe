namespace EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm
{
    /// <summary>
    /// Opens the views of the InventoryLandingForm area.
    /// </summary>
    public interface IInventoryLandingFormNavigation
    {
        /// <summary>
        /// Opens the view NavigatSearchSparesForLandingView stands for.
        /// </summary>
        void NavigatSearchSparesForLandingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddEditLandingFormDialog stands for.
        /// </summary>
        void NavigateAddEditLandingFormDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddNewLandingItem stands for.
        /// </summary>
        void NavigateAddNewLandingItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateConfirmLandingFormDialog stands for.
        /// </summary>
        void NavigateConfirmLandingFormDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateEditLandingItemDialog stands for.
        /// </summary>
        void NavigateEditLandingItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateExpectedItemsBackDialog stands for.
        /// </summary>
        void NavigateExpectedItemsBackDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateItemLocationDetail stands for.
        /// </summary>
        void NavigateItemLocationDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateLandSparesView stands for.
        /// </summary>
        void NavigateLandSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateLandingFormStartView stands for.
        /// </summary>
        void NavigateLandingFormStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateNewReceiveItemDialog stands for.
        /// </summary>
        void NavigateNewReceiveItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateReceiveLandingItemDialog stands for.
        /// </summary>
        void NavigateReceiveLandingItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateReturnIncorrectItemsView stands for.
        /// </summary>
        void NavigateReturnIncorrectItemsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateReturnOfDamagedGoodsDialog stands for.
        /// </summary>
        void NavigateReturnOfDamagedGoodsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCancelLandingForm stands for.
        /// </summary>
        void NavigateToCancelLandingForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLandingFormBrowseView stands for.
        /// </summary>
        void NavigateToLandingFormBrowseView(EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLandingFormItemHistory stands for.
        /// </summary>
        void NavigateToLandingFormItemHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToPrintPackagingDetailsDialogView stands for.
        /// </summary>
        void NavigateToPrintPackagingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToScrapLandedItemPendingQuantity stands for.
        /// </summary>
        void NavigateToScrapLandedItemPendingQuantity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSupplierDetailsDialogView stands for.
        /// </summary>
        void NavigateToSupplierDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter);
    }
}
