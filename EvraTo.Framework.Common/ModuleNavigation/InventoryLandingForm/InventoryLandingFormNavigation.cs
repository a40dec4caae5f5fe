using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm
{
    /// <summary>
    /// The navigation of the InventoryLandingForm area: each method opens the registered view its name stands for.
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
        public void NavigatSearchSparesForLandingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigatSearchSparesForLandingView), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditLandingFormDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateAddEditLandingFormDialog), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateAddNewLandingItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateAddNewLandingItem), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateConfirmLandingFormDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateConfirmLandingFormDialog), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateEditLandingItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateEditLandingItemDialog), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateExpectedItemsBackDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateExpectedItemsBackDialog), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateItemLocationDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateItemLocationDetail), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateLandSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateLandSparesView), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateLandingFormStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateLandingFormStartView), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateNewReceiveItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateNewReceiveItemDialog), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateReceiveLandingItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateReceiveLandingItemDialog), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateReturnIncorrectItemsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateReturnIncorrectItemsView), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateReturnOfDamagedGoodsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateReturnOfDamagedGoodsDialog), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToLandingFormBrowseView(EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateToLandingFormBrowseView), landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToPrintPackagingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateToPrintPackagingDetailsDialogView), navigationContext, landingFormNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToScrapLandedItemPendingQuantity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter landingFormNavigationParameter)
        {
            Navigate(nameof(NavigateToScrapLandedItemPendingQuantity), navigationContext, landingFormNavigationParameter);
        }
    }
}
