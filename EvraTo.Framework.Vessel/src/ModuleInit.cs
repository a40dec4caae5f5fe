/*
 * Plugs the vessel module into the host by overriding two BaseModuleInit hooks. GetModuleInfo
 * returns the module's name, an icon resource key and a false flag. RegisterViews makes one call
 * on the given IModuleService per view, pairing a view type (sometimes with a view model type and
 * a Unity injection member) with a region name and a string key. The calls share no state and do
 * not depend on one another, so each can be added or removed alone. Exactly two start views go
 * into a "DaughterCraft" region; every other view goes into "Vessel".
 */
namespace EvraTo.Framework.Vessel
{
    using Unity;
    using Unity.Injection;

    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Vessel.View.Start;

    /// <summary>
    /// Entry point the host shell uses to plug the vessel module in; it supplies the module's
    /// identity and the keyed views the shell can open by name.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Name, icon and flag that identify this module to the shell; the string "Vessel" here
        /// matches the region most views below are registered under.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon is looked up by resource key, so renaming the "VesselGeometry" resource
            // breaks this icon without a compile error.
            return new ModuleInfo("Vessel", new ResourceIcon("VesselGeometry"), false);
        }

        /// <summary>
        /// Every view is registered against a region and a string key, and callers elsewhere open
        /// views by these strings, so a key must not be renamed without updating every place that
        /// navigates to it. Order carries no meaning here, but each key should stay unique within
        /// its region.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // Start view and its navigation item share the "Vessel" region under different keys,
            // so both can be resolved on their own.
            moduleService.RegisterView<StartView>("Vessel", "VesselStartView");
            // The key does not repeat the class name: NavItemView is registered as
            // "VesselStartItemView", so a navigation call must use that key and not the type name.
            // Most later keys do equal the view's class name.
            moduleService.RegisterView<NavItemView>("Vessel", "VesselStartItemView");
            // The bunker, lub oil, ballast, bilge tank and sludge oil add/edit views use the
            // single-type form. The sewage holding tank view further down, in the same namespace,
            // is paired with its own view model, so the two groups are wired differently.
            moduleService.RegisterView<View.Start.SubViews.DimensionCapacities.VesselBunkerAddEditView>("Vessel", "VesselBunkerAddEditView");
            // Performance views are spread across this list rather than grouped.
            // PerformanceDialogView, PerformanceReportView, InvalidEngineDetailsView and the
            // SubTabs views below also sit under Performance, so a change to that area should
            // check each of them.
            moduleService.RegisterView<View.Start.SubViews.Performance.GeneratorPerformanceStartView>("Vessel", "GeneratorPerformanceStartView");
            moduleService.RegisterView<View.Start.SubViews.Performance.MainEnginePerformanceStartView>("Vessel", "MainEnginePerformanceStartView");
            moduleService.RegisterView<View.Start.SubViews.DimensionCapacities.VesselLubOilAddEditView>("Vessel", "VesselLubOilAddEditView");
            moduleService.RegisterView<View.Start.SubViews.DimensionCapacities.VesselBallastAddEditView>("Vessel", "VesselBallastAddEditView");
            // The key names only the view, while the paired view model is a navigation view model
            // with a different base name. Nothing in the key points to that view model, so
            // replacing it must keep this pairing.
            moduleService.RegisterView<View.Start.SubViews.Communications.CommunicationAddEditView, ViewModels.Start.Communications.CommunicationNavigationViewModel>("Vessel", "CommunicationAddEditView");
            moduleService.RegisterView<View.Start.SubViews.Performance.PerformanceDialogView>("Vessel", "PerformanceDialogView");
            // The two-type form pairs the view with a specific view model, while the single-type
            // form leaves the view model to the view itself, or to the one its name stands for.
            moduleService.RegisterView<View.Start.SubViews.Crew.COBConfigurationNavigationView, ViewModels.Start.Crew.COBConfigurationNavigationViewModel>("Vessel", "COBConfigurationNavigationView");
            // Like the COB configuration entry, this pairs a navigation view with the view model
            // of the same base name. The crew list tab and add/edit crew entries further down use
            // the same two-type form.
            moduleService.RegisterView<View.Start.SubViews.Crew.CrewPersonalDetailsNavigationView, ViewModels.Start.Crew.CrewPersonalDetailsNavigationViewModel>("Vessel", "CrewPersonalDetailsNavigationView");
            // The empty InjectionConstructor makes Unity build this view model with its
            // parameterless constructor instead of picking the greediest one.
            moduleService.RegisterView<View.Start.SubViews.Management.ManagementAddEditView, ViewModels.Start.Management.ManagementAddEditNavigationViewModel>("Vessel", "ManagementAddEditView", new InjectionConstructor());
            // Same view and view model as the entry above, but under a second key and built
            // through the constructor taking two strings, so the workflow path gets its own
            // construction route. Unity has to be able to resolve those two string arguments, or
            // opening this key fails at resolve time.
            moduleService.RegisterView<View.Start.SubViews.Management.ManagementAddEditView, ViewModels.Start.Management.ManagementAddEditNavigationViewModel>("Vessel", "WorkflowManagementAddEditView", new InjectionConstructor(typeof(string), typeof(string)));
            // The view is named AddEditView but its view model is a dialog view model with a
            // different base name, so this pair cannot be matched by name alone. The crew union
            // entry on the next line has the same mismatch.
            moduleService.RegisterView<View.Start.SubViews.Contracts.ContractSupplierAddEditView, ViewModels.Start.Contracts.ContractSupplierDialogViewModel>("Vessel", "ContractSupplierAddEditView");
            moduleService.RegisterView<View.Start.SubViews.Crew.CrewUnionAddEditDialogView, ViewModels.Start.Crew.CrewUnionDialogViewModel>("Vessel", "CrewUnionAddEditDialogView");
            // PerformanceReportView and the next two dimension-capacity views are single-type
            // registrations, like the first group.
            moduleService.RegisterView<View.Start.SubViews.Performance.PerformanceReportView>("Vessel", "PerformanceReportView");
            moduleService.RegisterView<View.Start.SubViews.DimensionCapacities.VesselBilgeTankAddEditView>("Vessel", "VesselBilgeTankAddEditView");
            moduleService.RegisterView<View.Start.SubViews.DimensionCapacities.VesselSludgeOilAddEditView>("Vessel", "VesselSludgeOilAddEditView");
            // This tab view lives under MonthlyPerformance, apart from the main generator's
            // monthly performance view registered a few lines below. Their keys differ, so both
            // can exist in the Vessel region.
            moduleService.RegisterView<View.Start.SubViews.MonthlyPerformance.MonthlyPerformanceTabView>("Vessel", "MonthlyPerformanceTabView");
            // This is the first Performance view paired with an explicit view model; the
            // Performance views above use the single-type form.
            moduleService.RegisterView<View.Start.SubViews.Performance.InvalidEngineDetailsView, ViewModels.Start.Performance.InvalidEngineDetailsViewModel>("Vessel", "InvalidEngineDetailsView");
            // The key AddVesselView is paired with a wizard view model, so the view model's name,
            // not the key, is the one that says wizard.
            moduleService.RegisterView<View.Start.SubViews.AddVessel.AddVesselView, ViewModels.Start.AddVessel.AddVesselWizardViewModel>("Vessel", "AddVesselView");
            moduleService.RegisterView<View.Start.SubViews.AddVessel.AddEditFairplayDialogView, ViewModels.Start.AddVessel.AddEditFairplayDialogViewModel>("Vessel", "AddEditFairplayDialogView");
            // ComparePerformanceView and the trial add/edit, main generator monthly and engine log
            // book setup views on the following lines are all single-type registrations.
            moduleService.RegisterView<View.Start.SubViews.ComparePerformance.ComparePerformanceView>("Vessel", "ComparePerformanceView");
            moduleService.RegisterView<View.Start.SubViews.Performance.SubTabs.MainGeneratorTrialAddEditView>("Vessel", "MainGeneratorTrialAddEditView");
            moduleService.RegisterView<View.Start.SubViews.MainGenerator.MonthlyPerformance.MainGeneratorMonthlyPerformanceView>("Vessel", "MainGeneratorMonthlyPerformanceView");
            moduleService.RegisterView<View.Start.SubViews.SetupEngineLogBook.SetupEngineLogBookView>("Vessel", "SetupEngineLogBookView");
            // Within SetupEngineLogBook, only the propulsion type dialog is given an explicit view
            // model; SetupEngineLogBookView above it has none.
            moduleService.RegisterView<View.Start.SubViews.SetupEngineLogBook.PropulsionTypeDialogView, ViewModels.Start.SetupEngineLogBook.PropulsionTypeDialogViewModel>("Vessel", "PropulsionTypeDialogView");
            moduleService.RegisterView<View.Start.SubViews.Equipment.AddEditEquipmentDialogView, ViewModels.Start.Equipment.AddEditEquipmentDialogViewModel>("Vessel", "AddEditEquipmentDialogView");
            // VesselsListView sits directly under SubViews rather than in a feature folder, as do
            // ImageViewerNavigationView, ManageDryDockView and VesselDetailImageEditorDialogView
            // further down, whose view models are under SubViewModels.
            moduleService.RegisterView<View.Start.SubViews.VesselsListView>("Vessel", "VesselsListView");
            moduleService.RegisterView<View.Start.SubViews.Maintainer.SetupVesselMaintainerView, ViewModels.Start.Maintainer.SetupVesselMaintainerViewModel>("Vessel", "SetupVesselMaintainerView");
            // The view class AddEditPropellerPitch has no View suffix, yet its key is
            // "AddEditPropellerPitchView". Callers must use the key with the suffix, and searching
            // for the key text will not lead to the class.
            moduleService.RegisterView<View.Start.SubViews.Equipment.AddEditPropellerPitch, ViewModels.Start.Equipment.AddEditPropellerPitchViewModel>("Vessel", "AddEditPropellerPitchView");
            moduleService.RegisterView<View.Start.SubViews.DimensionCapacities.VesselSewageHoldingTankAddEditView, ViewModels.Start.DimensionCapacities.SewageHoldingTank.VesselSewageHoldingTankAddEditViewModel>("Vessel", "VesselSewageHoldingTankAddEditView");
            // The attachments view lives under View.Start.Attachments rather than SubViews, unlike
            // the entries around it.
            moduleService.RegisterView<View.Start.Attachments.AttachmentsNavigationView, ViewModels.Start.Attachments.AttachmentsNavigationViewModel>("Vessel", "AttachmentsNavigationView");
            moduleService.RegisterView<View.Start.SubViews.ImageViewerNavigationView, ViewModels.Start.SubViewModels.ImageViewerNavigationViewModel>("Vessel", "ImageViewerNavigationView");
            // This and the next four Cargo entries each pair a view with the Cargo view model of
            // the same base name. The car deck load dialog further down follows the same pattern.
            moduleService.RegisterView<View.Start.SubViews.Cargo.TankCapacitiesView, ViewModels.Start.Cargo.TankCapacitiesViewModel>("Vessel", "TankCapacitiesView");
            moduleService.RegisterView<View.Start.SubViews.Cargo.CraneDetailsView, ViewModels.Start.Cargo.CraneDetailsViewModel>("Vessel", "CraneDetailsView");
            moduleService.RegisterView<View.Start.SubViews.Cargo.SlopDetailsNavigationView, ViewModels.Start.Cargo.SlopDetailsNavigationViewModel>("Vessel", "SlopDetailsNavigationView");
            moduleService.RegisterView<View.Start.SubViews.Cargo.CapacitiesAndDimensionsView, ViewModels.Start.Cargo.CapacitiesAndDimensionsViewModel>("Vessel", "CapacitiesAndDimensionsView");
            moduleService.RegisterView<View.Start.SubViews.Cargo.ContainerHoldsView, ViewModels.Start.Cargo.ContainerHoldsViewModel>("Vessel", "ContainerHoldsView");
            // Five eform views are registered in this list: this one, the add/edit view, the HTML
            // add/edit view, and the linked-show and print-preview dialogs. Each has its own key,
            // so the plain and HTML editors are separate entries.
            moduleService.RegisterView<View.Start.SubViews.Eforms.VesselsEformsView, ViewModels.Start.Eforms.VesselsEformsViewModel>("Vessel", "VesselsEformsView");
            // VesselManagementAddEditView differs from ManagementAddEditView above. It lives under
            // AddEditManagement, has its own view model, and is registered with no
            // InjectionConstructor.
            moduleService.RegisterView<View.Start.SubViews.AddEditManagement.VesselManagementAddEditView, ViewModels.Start.AddEditManagement.VesselManagementAddEditViewModel>("Vessel", "VesselManagementAddEditView");
            moduleService.RegisterView<View.Start.SubViews.Crew.CrewListTabView, ViewModels.Start.Crew.CrewListTabViewModel>("Vessel", "CrewListTabView");
            moduleService.RegisterView<View.Start.SubViews.Crew.AddEditCrewView, ViewModels.Start.Crew.AddEditCrewViewModel>("Vessel", "AddEditCrewView");
            moduleService.RegisterView<View.Start.SubViews.Eforms.EformAddEditView, ViewModels.Start.Eforms.EformAddEditViewModel>("Vessel", "EformAddEditView");
            moduleService.RegisterView<View.Start.SubViews.ManageDryDockView, ViewModels.Start.SubViewModels.ManageDryDockViewModel>("Vessel", "ManageDryDockView");
            // This Management navigation view is distinct from the ManageServiceFleet dialogs
            // under AddEditManagement.ManageFleet registered near the end of the method.
            moduleService.RegisterView<View.Start.SubViews.Management.ManageFleetNavigationView, ViewModels.Start.Management.ManageFleetNavigationViewModel>("Vessel", "ManageFleetNavigationView");
            // The four NonTradingPeriod entries cover manage, add/edit, view and deactivate. Each
            // key maps to its own view model, so each can be opened separately.
            moduleService.RegisterView<View.Start.SubViews.NonTradingPeriod.ManageNonTradingPeriodView, ViewModels.Start.NonTradingPeriod.ManageNonTradingPeriodViewModel>("Vessel", "ManageNonTradingPeriodView");
            moduleService.RegisterView<View.Start.SubViews.NonTradingPeriod.AddEditNonTradingPeriodView, ViewModels.Start.NonTradingPeriod.AddEditNonTradingPeriodViewModel>("Vessel", "AddEditNonTradingPeriodView");
            moduleService.RegisterView<View.Start.SubViews.NonTradingPeriod.ViewNonTradingPeriodView, ViewModels.Start.NonTradingPeriod.ViewNonTradingPeriodViewModel>("Vessel", "ViewNonTradingPeriodView");
            moduleService.RegisterView<View.Start.SubViews.NonTradingPeriod.DeactivateNonTradingPeriodView, ViewModels.Start.NonTradingPeriod.DeactivateNonTradingPeriodViewModel>("Vessel", "DeactivateNonTradingPeriodView");
            moduleService.RegisterView<View.Start.SubViews.VesselDetailImageEditorDialogView, ViewModels.Start.SubViewModels.VesselDetailImageEditorDialogViewModel>("Vessel", "VesselDetailImageEditorDialogView");
            // The ODS setup view and its equipment add/edit view are nested one level deeper,
            // under DimensionCapacities.OdsSetup, for both view and view model.
            moduleService.RegisterView<View.Start.SubViews.DimensionCapacities.OdsSetup.VesselOdsSetupView, ViewModels.Start.DimensionCapacities.OdsSetup.VesselOdsSetupViewModel>("Vessel", "VesselOdsSetupView");
            moduleService.RegisterView<View.Start.SubViews.DimensionCapacities.OdsSetup.AddEditOdsEquipmentView, ViewModels.Start.DimensionCapacities.OdsSetup.AddEditOdsEquipmentViewModel>("Vessel", "AddEditOdsEquipmentView");
            moduleService.RegisterView<View.Start.SubViews.Management.ManagementCompanyDetailsView, ViewModels.Start.Management.ManagementCompanyDetailsViewModel>("Vessel", "ManagementCompanyDetailsView");
            moduleService.RegisterView<View.Start.SubViews.Eforms.EformAddEditHtmlView, ViewModels.Start.Eforms.EformAddEditHtmlViewModel>("Vessel", "EformAddEditHtmlView");
            moduleService.RegisterView<View.Start.SubViews.Cargo.CarDeckLoadAndDeckAreaDialogView, ViewModels.Start.Cargo.CarDeckLoadAndDeckAreaDialogViewModel>("Vessel", "CarDeckLoadAndDeckAreaDialogView");
            // The vessel configuration dialog lives under View.Start.VesselConfiguration rather
            // than SubViews, with a matching view model namespace.
            moduleService.RegisterView<View.Start.VesselConfiguration.VesselConfigurationDialogView, ViewModels.Start.VesselConfiguration.VesselConfigurationDialogViewModel>("Vessel", "VesselConfigurationDialogView");
            // The history, copy-owner and edit-services wizard entries here belong to
            // AddEditManagement, as do the transfer-office and change-responsibility dialogs
            // below. The wizard and those two dialogs share the EditManagementServices namespace.
            moduleService.RegisterView<View.Start.SubViews.AddEditManagement.ViewHistory.ViewHistoryManagementDialogView, ViewModels.Start.AddEditManagement.ViewHistory.ViewHistoryManagementDialogViewModel>("Vessel", "ViewHistoryManagementDialogView");
            moduleService.RegisterView<View.Start.SubViews.AddEditManagement.CopyCurrentOwnerDetailView, ViewModels.Start.AddEditManagement.CopyCurrentOwnerDetailViewModel>("Vessel", "CopyCurrentOwnerDetailView");
            moduleService.RegisterView<View.Start.SubViews.AddEditManagement.EditManagementServices.EditVesselManagementServicesWizardView, ViewModels.Start.AddEditManagement.EditManagementServices.EditVesselManagementServicesWizardViewModel>("Vessel", "EditVesselManagementServicesWizardView");
            moduleService.RegisterView<View.Start.SubViews.Management.ShowVesselManagementHistoricServicesView, ViewModels.Start.Management.ShowVesselManagementHistoricServicesViewModel>("Vessel", "ShowVesselManagementHistoricServicesView");
            // These two Contracts dialogs join the contract supplier entry above. Unlike that
            // entry, each is paired with a view model of the same base name.
            moduleService.RegisterView<View.Start.SubViews.Contracts.EditContractValueDialogView, ViewModels.Start.Contracts.EditContractValueDialogViewModel>("Vessel", "EditContractValueDialogView");
            moduleService.RegisterView<View.Start.SubViews.Contracts.CurrentPeriodPoDialogView, ViewModels.Start.Contracts.CurrentPeriodPoDialogViewModel>("Vessel", "CurrentPeriodPoDialogView");
            // The view namespace is spelled Dimensions_Capacities, while its view model sits under
            // DimensionCapacities. The two halves of this pair therefore live in differently named
            // folders.
            moduleService.RegisterView<View.Start.Dimensions_Capacities.BunkerFuelOilTypesDialogView, ViewModels.Start.DimensionCapacities.BunkerFuelOilTypesDialogViewModel>("Vessel", "BunkerFuelOilTypesDialogView");
            // The view is under Performance.SubTabs, but its view model is under
            // Performance.AddTrial.
            moduleService.RegisterView<View.Start.SubViews.Performance.SubTabs.EditCylinderLoadPointDialogView, ViewModels.Start.Performance.AddTrial.EditCylinderLoadPointDialogViewModel>("Vessel", "EditCylinderLoadPointDialogView");
            // This one and the craft summary start view go into the "DaughterCraft" region, not
            // "Vessel"; their dialogs below stay under "Vessel", so a lookup must use the matching
            // region for each key.
            moduleService.RegisterView<View.Start.DaughterCraft.CraftMovement.CraftMovementStartView, ViewModels.Start.DaughterCraft.CraftMovement.CraftMovementStartViewModel>("DaughterCraft", "CraftMovementStartView");
            // Although the view and view model live in the DaughterCraft namespace, this key is
            // registered under "Vessel", so a caller opening the dialog must ask the Vessel region
            // for it.
            moduleService.RegisterView<View.Start.DaughterCraft.CraftMovement.MapUnassignedCraftsDialogView, ViewModels.Start.DaughterCraft.CraftMovement.MapUnassignedCraftsDialogViewModel>("Vessel", "MapUnassignedCraftsDialogView");
            moduleService.RegisterView<View.Start.DaughterCraft.CraftMovement.UpdateCraftMovementDialogView, ViewModels.Start.DaughterCraft.CraftMovement.UpdateCraftMovementDialogViewModel>("Vessel", "UpdateCraftMovementDialogView");
            moduleService.RegisterView<View.Start.DaughterCraft.CraftSummary.CraftSummaryStartView, ViewModels.Start.DaughterCraft.CraftSummary.CraftSummaryStartViewModel>("DaughterCraft", "CraftSummaryStartView");
            // The four craft summary dialogs for certificates, work orders, defects and inspection
            // each have their own key in the Vessel region, while their parent start view is in
            // DaughterCraft.
            moduleService.RegisterView<View.Start.DaughterCraft.CraftSummary.CraftSummaryCertificatesDialogView, ViewModels.Start.DaughterCraft.CraftSummary.CraftSummaryCertificatesDialogViewModel>("Vessel", "CraftSummaryCertificatesDialogView");
            moduleService.RegisterView<View.Start.DaughterCraft.CraftSummary.CraftSummaryWorkOrdersDialogView, ViewModels.Start.DaughterCraft.CraftSummary.CraftSummaryWorkOrdersDialogViewModel>("Vessel", "CraftSummaryWorkOrdersDialogView");
            moduleService.RegisterView<View.Start.DaughterCraft.CraftSummary.CraftSummaryDefectsDialogView, ViewModels.Start.DaughterCraft.CraftSummary.CraftSummaryDefectsDialogViewModel>("Vessel", "CraftSummaryDefectsDialogView");
            moduleService.RegisterView<View.Start.DaughterCraft.CraftSummary.CraftSummaryInspectionDialogView, ViewModels.Start.DaughterCraft.CraftSummary.CraftSummaryInspectionDialogViewModel>("Vessel", "CraftSummaryInspectionDialogView");
            // The linked-eform dialog is registered apart from the other eform views; its key must
            // still be unique within the Vessel region.
            moduleService.RegisterView<View.Start.SubViews.Eforms.EformLinkedShowDialogView, ViewModels.Start.Eforms.EformLinkedShowDialogViewModel>("Vessel", "EformLinkedShowDialogView");
            // ManageServiceFleetDialogView, MapNewServiceFleetDialogView and EditMappedFleetView
            // share the AddEditManagement.ManageFleet namespace. The transfer-office dialog
            // between them belongs to EditManagementServices.
            moduleService.RegisterView<View.Start.SubViews.AddEditManagement.ManageFleet.ManageServiceFleetDialogView, ViewModels.Start.AddEditManagement.ManageFleet.ManageServiceFleetDialogViewModel>("Vessel", "ManageServiceFleetDialogView");
            moduleService.RegisterView<View.Start.SubViews.AddEditManagement.ManageFleet.MapNewServiceFleetDialogView, ViewModels.Start.AddEditManagement.ManageFleet.MapNewServiceFleetDialogViewModel>("Vessel", "MapNewServiceFleetDialogView");
            moduleService.RegisterView<View.Start.SubViews.AddEditManagement.EditManagementServices.TransferOfficeManagementServiceDialogView, ViewModels.Start.AddEditManagement.EditManagementServices.TransferOfficeManagementServiceDialogViewModel>("Vessel", "TransferOfficeManagementServiceDialogView");
            moduleService.RegisterView<View.Start.SubViews.AddEditManagement.ManageFleet.EditMappedFleetView, ViewModels.Start.AddEditManagement.ManageFleet.EditMappedFleetViewModel>("Vessel", "EditMappedFleetView");
            moduleService.RegisterView<View.Start.SubViews.AddEditManagement.EditManagementServices.ChangeResponsibilityDialogView, ViewModels.Start.AddEditManagement.EditManagementServices.ChangeResponsibilityDialogViewModel>("Vessel", "ChangeResponsibilityDialogView");
            // The standard limits copy dialog is under Management, alongside ManagementAddEditView
            // and the company details view.
            moduleService.RegisterView<View.Start.SubViews.Management.CopyStandardLimitsDialogView, ViewModels.Start.Management.CopyStandardLimitsDialogViewModel>("Vessel", "CopyStandardLimitsDialogView");
            // The print-preview dialog is the last of the five eform registrations and, like most
            // entries, uses its class name as the key under the Vessel region.
            moduleService.RegisterView<View.Start.SubViews.Eforms.EformPrintPreviewDialogView, ViewModels.Start.Eforms.EformPrintPreviewDialogViewModel>("Vessel", "EformPrintPreviewDialogView");
        }
    }
}
