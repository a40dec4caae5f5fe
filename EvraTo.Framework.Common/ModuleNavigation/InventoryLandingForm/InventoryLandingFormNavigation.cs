/*
 * Maps each method of the InventoryLandingForm navigation contract to one registered view name and
 * passes the caller's navigation context and LandingFormNavigationParameter unchanged to the
 * inherited NavigateToView. Every call repeats the module name "InventoryLandingForm", which is
 * also the name given to the base constructor, so each view string here must be registered under
 * that module. The class keeps no state of its own; the module service only goes to the base
 * class. Many method names differ from the view they open, so renaming a view means changing the
 * string here while callers keep using the interface method.
 */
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
            // The method name is spelled "NavigatSearchSpares", plural, but the view string is
            // singular "SearchSpare", so searching for either name will not find the other.
            NavigateToView("InventoryLandingForm", "SearchSpareForLandingView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditLandingFormDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The method name maps directly to the view, with only the "View" suffix added.
            NavigateToView("InventoryLandingForm", "AddEditLandingFormDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddNewLandingItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The view string drops the word "Landing" that the method name carries.
            NavigateToView("InventoryLandingForm", "AddNewItemView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateConfirmLandingFormDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The confirm dialog follows the same pattern as the add/edit dialog: the method name
            // plus a "View" suffix.
            NavigateToView("InventoryLandingForm", "ConfirmLandingFormDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditLandingItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The view string is the method name without its "Navigate" prefix, plus "View".
            NavigateToView("InventoryLandingForm", "EditLandingItemDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateExpectedItemsBackDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The view string is the method name without its "Navigate" prefix, plus "View".
            NavigateToView("InventoryLandingForm", "ExpectedItemsBackDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateItemLocationDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The view string drops "Detail" from the method name and ends in "View".
            NavigateToView("InventoryLandingForm", "ItemLocationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLandSparesView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // This is one of the few calls where the method name, minus "Navigate", equals the
            // view string exactly.
            NavigateToView("InventoryLandingForm", "LandSparesView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateLandingFormStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The view string carries the "Inventory" prefix that the method name leaves out.
            // NavigateToLandingFormBrowseView opens this same view.
            NavigateToView("InventoryLandingForm", "InventoryLandingFormStartView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateNewReceiveItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The method says "NewReceiveItem" but the view string says "AddReceiveItem".
            NavigateToView("InventoryLandingForm", "AddReceiveItemDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReceiveLandingItemDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The method says "ReceiveLandingItem" but the view string names a receive form
            // dialog.
            NavigateToView("InventoryLandingForm", "ReceiveFormDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReturnIncorrectItemsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The view string equals the method name without its "Navigate" prefix.
            NavigateToView("InventoryLandingForm", "ReturnIncorrectItemsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReturnOfDamagedGoodsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The view string is the method name without its "Navigate" prefix, plus "View".
            NavigateToView("InventoryLandingForm", "ReturnOfDamagedGoodsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCancelLandingForm(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The view string adds "View" and drops the "NavigateTo" prefix.
            NavigateToView("InventoryLandingForm", "CancelLandingFormView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLandingFormBrowseView(EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // This is the only method here without a navigation context. It uses the
            // three-argument overload and opens the same start view as
            // NavigateLandingFormStartView, passing only the parameter.
            NavigateToView("InventoryLandingForm", "InventoryLandingFormStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToLandingFormItemHistory(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The method says "LandingFormItemHistory" but the view string is the shorter
            // "ItemsHistoryView", in the plural.
            NavigateToView("InventoryLandingForm", "ItemsHistoryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPrintPackagingDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The view string equals the method name without its "NavigateTo" prefix.
            NavigateToView("InventoryLandingForm", "PrintPackagingDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToScrapLandedItemPendingQuantity(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The view string drops "LandedItem" from the method name and adds "View".
            NavigateToView("InventoryLandingForm", "ScrapPendingQuantityView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSupplierDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm.LandingFormNavigationParameter parameter)
        {
            // The view string equals the method name without its "NavigateTo" prefix.
            NavigateToView("InventoryLandingForm", "SupplierDetailsDialogView", navigationContext, parameter);
        }
    }
}
