/*
 * Sets up the inventory landing form module for the host framework. GetModuleInfo supplies the
 * module's name and icon, and RegisterViews maps view classes, some paired with their view models,
 * to string keys through the module service passed in. Both methods override BaseModuleInit
 * members and share only the literal "InventoryLandingForm", which is the module name and also the
 * group key of every registration. Neither method keeps state, so each call builds a fresh
 * ModuleInfo or repeats the same twenty registrations.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.InventoryLandingForm.View;
using EvraTo.Framework.InventoryLandingForm.View.Start;
using EvraTo.Framework.InventoryLandingForm.View.Start.AddNewItem;
using EvraTo.Framework.InventoryLandingForm.View.Start.CancelLandingForm;
using EvraTo.Framework.InventoryLandingForm.View.Start.ConfirmLandingForm;
using EvraTo.Framework.InventoryLandingForm.View.Start.DamagedGoods;
using EvraTo.Framework.InventoryLandingForm.View.Start.EditItem;
using EvraTo.Framework.InventoryLandingForm.View.Start.IncorrectItems;
using EvraTo.Framework.InventoryLandingForm.View.Start.ItemHistory;
using EvraTo.Framework.InventoryLandingForm.View.Start.LandingForm;
using EvraTo.Framework.InventoryLandingForm.View.Start.LandSpares;
using EvraTo.Framework.InventoryLandingForm.View.Start.ManageAction;
using EvraTo.Framework.InventoryLandingForm.View.Start.ReceiveForm;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.AddNewItem;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.CancelLandingForm;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ConfirmLandingForm;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.DamagedGoods;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.EditItem;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.IncorrectItems;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ItemHistory;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingForm;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandSpares;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ManageAction;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.ReceiveForm;

namespace EvraTo.Framework.InventoryLandingForm
{
    /// <summary>
    /// Holds no fields; the module exists only as these two overrides.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Builds a new ModuleInfo on each call rather than caching one.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon is looked up by the resource key "LandingFormGeometry", so that key must
            // exist among the resources the ResourceIcon resolves against.
            return new ModuleInfo("InventoryLandingForm", new ResourceIcon("LandingFormGeometry"));
        }

        /// <summary>
        /// Makes twenty registrations in a fixed order under one module key. Each view name is a
        /// string literal equal to its class name, so renaming a class leaves its key unchanged.
        /// Any lookup by the old text still resolves, while a lookup by the new class name does
        /// not.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // The start view is registered without a view model type. Its data context therefore
            // has to come from somewhere other than this registration.
            moduleService.RegisterView<InventoryLandingFormStartView>("InventoryLandingForm", "InventoryLandingFormStartView");
            // This and the registrations below pair each dialog or view with its view model type
            // in a single call.
            moduleService.RegisterView<AddEditLandingFormDialogView, AddEditLandingFormDialogViewModel>("InventoryLandingForm", "AddEditLandingFormDialogView");
            moduleService.RegisterView<ConfirmLandingFormDialogView, ConfirmLandingFormDialogViewModel>("InventoryLandingForm", "ConfirmLandingFormDialogView");
            moduleService.RegisterView<EditLandingItemDialogView, EditLandingItemDialogViewModel>("InventoryLandingForm", "EditLandingItemDialogView");
            moduleService.RegisterView<AddNewItemView, AddNewItemViewModel>("InventoryLandingForm", "AddNewItemView");
            moduleService.RegisterView<ReceiveFormDialogView, ReceiveFormDialogViewModel>("InventoryLandingForm", "ReceiveFormDialogView");
            moduleService.RegisterView<AddReceiveItemDialogView, AddReceiveItemDialogViewModel>("InventoryLandingForm", "AddReceiveItemDialogView");
            moduleService.RegisterView<ReturnOfDamagedGoodsDialogView, ReturnOfDamagedGoodsDialogViewModel>("InventoryLandingForm", "ReturnOfDamagedGoodsDialogView");
            moduleService.RegisterView<ReturnIncorrectItemsView, ReturnIncorrectItemsViewModel>("InventoryLandingForm", "ReturnIncorrectItemsView");
            moduleService.RegisterView<ExpectedItemsBackDialogView, ExpectedItemsBackDialogViewModel>("InventoryLandingForm", "ExpectedItemsBackDialogView");
            moduleService.RegisterView<ItemLocationView, ItemLocationViewModel>("InventoryLandingForm", "ItemLocationView");
            moduleService.RegisterView<SearchSpareForLandingView, SearchSpareForLandingViewModel>("InventoryLandingForm", "SearchSpareForLandingView");
            moduleService.RegisterView<LandSparesView, LandSparesViewModel>("InventoryLandingForm", "LandSparesView");
            moduleService.RegisterView<CancelLandingFormView, CancelLandingFormViewModel>("InventoryLandingForm", "CancelLandingFormView");
            moduleService.RegisterView<ScrapPendingQuantityView, ScrapPendingQuantityViewModel>("InventoryLandingForm", "ScrapPendingQuantityView");
            moduleService.RegisterView<ItemsHistoryView, ItemsHistoryViewModel>("InventoryLandingForm", "ItemsHistoryView");
            moduleService.RegisterView<ManageComponentActionDialogView, ManageComponentActionDialogViewModel>("InventoryLandingForm", "ManageComponentActionDialogView");
            // Like the start view, the dashboard view is registered without a view model.
            moduleService.RegisterView<InventoryLandingFormDashboardView>("InventoryLandingForm", "InventoryLandingFormDashboardView");
            moduleService.RegisterView<SupplierDetailsDialogView, SupplierDetailsDialogViewModel>("InventoryLandingForm", "SupplierDetailsDialogView");
            moduleService.RegisterView<PrintPackagingDetailsDialogView, PrintPackagingDetailsDialogViewModel>("InventoryLandingForm", "PrintPackagingDetailsDialogView");
        }
    }
}
