using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm
{
    /// <summary>
    /// The navigation of the InventoryLandingForm area: each method opens the registered view its name stands for, or the view it names
    /// where the method name and the view name differ.
    /// </summary>
    public class InventoryLandingFormNavigation : BaseModuleNavigation, IInventoryLandingFormNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public InventoryLandingFormNavigation(IModuleService moduleService)
            : base("InventoryLandingForm", moduleService)
        {
        }

        /// <inheritdoc />
        public void NavigatSearchSparesForLandingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate("SearchSpareForLandingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditLandingFormDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddEditLandingFormDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddNewLandingItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate("AddNewItemView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateConfirmLandingFormDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateConfirmLandingFormDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditLandingItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateEditLandingItemDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateExpectedItemsBackDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateExpectedItemsBackDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateItemLocationDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateItemLocationDetail), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLandSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateLandSparesView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLandingFormStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateLandingFormStartView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateNewReceiveItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate("AddReceiveItemDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReceiveLandingItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate("ReceiveFormDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReturnIncorrectItemsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateReturnIncorrectItemsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReturnOfDamagedGoodsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateReturnOfDamagedGoodsDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCancelLandingForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCancelLandingForm), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLandingFormBrowseView(EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate("InventoryLandingFormStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToLandingFormItemHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate("ItemsHistoryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPrintPackagingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToPrintPackagingDetailsDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToScrapLandedItemPendingQuantity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate("ScrapPendingQuantityView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSupplierDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToSupplierDetailsDialogView), navigationContext, parameter);
        }
    }
}
