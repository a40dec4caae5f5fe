/*
 * Describes the environmental-management module through two overrides of BaseModuleInit.
 * GetModuleInfo builds the module's ModuleInfo from a name, an icon given by a resource name, and
 * a false flag. RegisterViews passes IModuleService one RegisterView call per screen or dialog,
 * each giving a view type, in most cases a paired view model type, that same module name, and a
 * string key. Keys come either from the shared Constants class in
 * Common.ModuleNavigation.EnvironmentalManagement or from string literals, and some keys differ
 * from their view type's name. The two methods share no state; the only link between them is the
 * module name text they both repeat.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.EnvironmentalManagement.View;
using EvraTo.Framework.EnvironmentalManagement.ViewModel;
using EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement;

namespace EvraTo.Framework.EnvironmentalManagement
{
    /// <summary>
    /// Holds no fields, so both overrides work only from literals, type arguments and constants;
    /// the module's whole registration surface is what these two methods list.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// Overrides the base class member that supplies the module description; it builds a fresh
        /// ModuleInfo on each call, with nothing cached.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The name "EnvironmentalManagement" is repeated literally as the first argument of
            // every RegisterView call below, so renaming the module means changing each of those
            // strings as well. The icon is given only by the resource name passed to ResourceIcon.
            return new ModuleInfo("EnvironmentalManagement", new ResourceIcon("EnvironmentalManagementGeometry"), false);
        
    }
        /// <summary>
        /// Each call below either pairs a view type with a view model type through two type
        /// arguments, or names a view type alone. The pairing is fixed here by the type arguments,
        /// not by any similarity of names. The second string argument is the key recorded with that
        /// pair.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {

            // Registers the landing view alone, with no view model type argument. LandingPageView
            // is unqualified and resolves through the using directive for the module's View
            // namespace. Its key is read from the shared Constants class rather than written out.
            moduleService.RegisterView<LandingPageView>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.LandingPageView);

            // The first paired registration: BrowsePageStartView with BrowsePageStartViewModel,
            // both resolved through the View and ViewModel using directives, under a key from
            // Constants.
            moduleService.RegisterView<BrowsePageStartView, BrowsePageStartViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.BrowsePageStartView);

            // From here to the inadequacy views, views are registered under string literals; those
            // whose markup names no view model are paired with the one ViewModelLocator names for
            // them. Callers must pass the exact same text, because nothing checks it when the code
            // is compiled.
            moduleService.RegisterView<View.AddDischargeWaste.AddSewageDischargeView, ViewModel.AddDischargeWaste.AddEditSewageDischargeViewModel>("EnvironmentalManagement", "AddEditSewageDischargeView");

            // The view type is AddGarbageDischargeView but the key is
            // "AddEditGarbageDischargeView", so searching for navigation to this screen by its
            // type name will not find callers that use the key.
            moduleService.RegisterView<View.AddDischargeWaste.AddGarbageDischargeView, ViewModel.AddDischargeWaste.AddEditGarbageDischargeViewModel>("EnvironmentalManagement", "AddEditGarbageDischargeView");

            // Names only a view type, taken from the View.Add_Discharge_Waste namespace, which is
            // distinct from the View.AddDischargeWaste namespace used on the neighbouring lines.
            moduleService.RegisterView<View.Add_Discharge_Waste.AddAccidentalOrExceptionalDischargeView>("EnvironmentalManagement", "AddAccidentalOrExceptionalDischargeView");

            // Here the key "AddGarbageBulkDischargesView" matches the view type name, unlike the
            // sewage and garbage lines above, whose keys add an "Edit" part the view names lack.
            moduleService.RegisterView<View.AddDischargeWaste.AddGarbageBulkDischargesView, ViewModel.AddDischargeWaste.AddEditGarbageBulkDischargesViewModel>("EnvironmentalManagement", "AddGarbageBulkDischargesView");
            // The view type InadequacyDilaogView is registered under the key
            // "InadequacyDialogView"; the two strings are spelled differently, so the key must be
            // copied from this line, not from the class name.
            moduleService.RegisterView<View.Inadequacy.InadequacyDilaogView, ViewModel.Inadequacy.InadequacyDialogViewModel>("EnvironmentalManagement", "InadequacyDialogView");
            // View type only, and the key again carries an "AddEdit" prefix that the view type
            // name AddInadequacyDialogView does not have.
            moduleService.RegisterView<View.Inadequacy.AddInadequacyDialogView>("EnvironmentalManagement", "AddEditInadequacyDialogView");
            // Registers the summary view with no view model type argument, under a key equal to
            // its type name.
            moduleService.RegisterView<View.Inadequacy.InadequacySummaryView>("EnvironmentalManagement", "InadequacySummaryView");
            // The Marpol dialog view is paired with a view model whose name has "AddEdit" where
            // the view has "Add"; the key follows the view model's wording.
            moduleService.RegisterView<View.Inadequacy.AddInadequacyMarpolDialogView, ViewModel.Inadequacy.AddEditInadequacyMarpolDialogViewModel>("EnvironmentalManagement", "AddEditInadequacyMarpolDialogView");

            // From here the keys switch back to constants from the shared Constants class. The
            // constant's name is not the view type's name, so any navigation to this screen has to
            // use that same constant.
            moduleService.RegisterView<View.AddDischargeWaste.AddCargoWasteDischargeView, ViewModel.AddDischargeWaste.AddEditCargoWasteDischargeViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.AddCagoWasteDischargeView);

            // Sludge, oily and ozone-depleting-substance discharges follow the same
            // view-plus-view-model pattern, each keyed by its own constant whose name is taken as
            // it stands in Constants.
            moduleService.RegisterView<View.AddDischargeWaste.AddSludgeWateDischargeView, ViewModel.AddDischargeWaste.AddEditSludgeWasteDischargeViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.AddEditSludgeWasteDischargeView);

            moduleService.RegisterView<View.AddDischargeWaste.AddOilyWasteDischargeView, ViewModel.AddDischargeWaste.AddEditOilyWasteDischargeViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.AddEditOilyWasteDischargeView);

            // The constant here is named AddEditOzoneDepletingSubstances without a View suffix,
            // unlike most keys in this method.
            moduleService.RegisterView<View.AddDischargeWaste.AddOzoneDepletingSubstancesDischargeView, ViewModel.AddDischargeWaste.AddEditOzoneDepletingSubstancesDischargeViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.AddEditOzoneDepletingSubstances);

            // The advanced-notification list and its add/edit dialog are registered as two
            // separate pairs, each under its own constant, so each is reached by its own key.
            moduleService.RegisterView<View.AdvancedNotification.AdvancedNotificationView, ViewModel.AdvancedNotification.AdvancedNotificationViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.AdvNotificationView);

            moduleService.RegisterView<View.AdvancedNotification.AddAdvanceNotificationView, ViewModel.AdvancedNotification.AddEditAdvanceNotificationViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.AddEditAdvNotificationView);

            // Attachment navigation view paired with its view model from the matching Attachment
            // namespaces, keyed by a constant.
            moduleService.RegisterView<View.Attachment.EnvironmentDocumentNavigationView, ViewModel.Attachment.EnvironmentDocumentNavigationViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.EnvironmentDocumentNavigationView);

            // CrewLookupView is registered under "EnviromentCrewLookupView", a key that adds a
            // prefix absent from the type name and spelled as it stands; callers must use that
            // exact text.
            moduleService.RegisterView<View.Lookups.CrewLookupView, ViewModel.Lookups.CrewLookupViewModel>("EnvironmentalManagement", "EnviromentCrewLookupView");

            // SECA registrations start here; each uses a string literal key equal to its view type
            // name, so a change to the class name does not change the key.
            moduleService.RegisterView<View.SECA.SECAStartView, ViewModel.SECA.SECAStartViewModel>("EnvironmentalManagement", "SECAStartView");

            moduleService.RegisterView<View.SECA.AddChangeOverHoursView, ViewModel.SECA.AddChangeOverHoursViewModel>("EnvironmentalManagement", "AddChangeOverHoursView");

            // The view name reads FuelOverChange while its view model reads FuelChangeOver; the
            // two are tied only by the type arguments on this line, so a search by either name
            // finds this pairing.
            moduleService.RegisterView<View.SECA.StartFuelOverChangeDetailsNavigationView, ViewModel.SECA.StartFuelChangeOverDetailsNavigationViewModel>("EnvironmentalManagement", "StartFuelOverChangeDetailsNavigationView");

            // The completion counterpart of the start view above, with the same difference in word
            // order between view and view model names.
            moduleService.RegisterView<View.SECA.CompleteFuelOverChangeDetailsNavigationView, ViewModel.SECA.CompleteFuelChangeOverDetailsNavigationViewModel>("EnvironmentalManagement", "CompleteFuelOverChangeDetailsNavigationView");

            // Entry and exit navigation views for SECA are registered as separate pairs with
            // separate keys.
            moduleService.RegisterView<View.SECA.SECAEntryNavigationView, ViewModel.SECA.SECAEntryNavigationViewModel>("EnvironmentalManagement", "SECAEntryNavigationView");

            moduleService.RegisterView<View.SECA.SECAExitNavigationView, ViewModel.SECA.SECAExitNavigationViewModel>("EnvironmentalManagement", "SECAExitNavigationView");
            // The RENTEVIA exit view is registered beside the SECA exit view but with its own view
            // model and key.
            moduleService.RegisterView<View.SECA.RENTEVIAExitNavigationView, ViewModel.SECA.RENTEVIAExitNavigationViewModel>("EnvironmentalManagement", "RENTEVIAExitNavigationView");
            moduleService.RegisterView<View.SECA.ExitChangeOverView, ViewModel.SECA.ExitChangeOverViewModel>("EnvironmentalManagement", "ExitChangeOverView");

            // Component image dialog registered under a literal equal to its type name.
            moduleService.RegisterView<View.SECA.ComponentImageDialogView, ViewModel.SECA.ComponentImageDialogViewModel>("EnvironmentalManagement", "ComponentImageDialogView");

            moduleService.RegisterView<View.SECA.RENTEVIARegionMapView, ViewModel.SECA.RENTEVIARegionMapViewModel>("EnvironmentalManagement", "RENTEVIARegionMapView");

            // The view is RENTEVIASetupVesselMaintainerView but its view model is
            // RENTEVIASetupMaintainerViewModel; the key follows the view's name.
            moduleService.RegisterView<View.SECA.RENTEVIASetupVesselMaintainerView, ViewModel.SECA.RENTEVIASetupMaintainerViewModel>("EnvironmentalManagement", "RENTEVIASetupVesselMaintainerView");

            // Report views start here, each paired with a view model of the same base name in
            // ViewModel.Reports and keyed by its type name.
            moduleService.RegisterView<View.Reports.VesselWasteEmissionSummaryReportView, ViewModel.Reports.VesselWasteEmissionSummaryReportViewModel>("EnvironmentalManagement", "VesselWasteEmissionSummaryReportView");

            moduleService.RegisterView<View.Reports.OzoneDepletingSubstancesReportView, ViewModel.Reports.OzoneDepletingSubstancesReportViewModel>("EnvironmentalManagement", "OzoneDepletingSubstancesReportView");

            moduleService.RegisterView<View.Reports.VesselWasteEmissionListingReportView, ViewModel.Reports.VesselWasteEmissionListingReportViewModel>("EnvironmentalManagement", "VesselWasteEmissionListingReportView");

            moduleService.RegisterView<View.Reports.GarbageWasteDetailsReportView, ViewModel.Reports.GarbageWasteDetailsReportViewModel>("EnvironmentalManagement", "GarbageWasteDetailsReportView");

            moduleService.RegisterView<View.Reports.OilRecordBookForCargoWasteReportView, ViewModel.Reports.OilRecordBookForCargoWasteReportViewModel>("EnvironmentalManagement", "OilRecordBookForCargoWasteReportView");

            moduleService.RegisterView<View.Reports.SludgeWasteDischargeReportView, ViewModel.Reports.SludgeWasteDischargeReportViewModel>("EnvironmentalManagement", "SludgeWasteDischargeReportView");

            // The key repeats the view type name exactly as it is spelled, so the key text and the
            // class name must stay identical for a search to link them.
            moduleService.RegisterView<View.Reports.OilyWaterWasteDischargeRepotView, ViewModel.Reports.OilyWaterWasteDischargeRepotViewModel>("EnvironmentalManagement", "OilyWaterWasteDischargeRepotView");

            // Approval views for environmental management records and for notifications, from the
            // View.EnviromentalManagement namespace as it is spelled.
            moduleService.RegisterView<View.EnviromentalManagement.EnvironmentManagementApproveView, ViewModel.EnviromentalManagement.EnvironmentManagementApproveViewModel>("EnvironmentalManagement", "EnvironmentManagementApproveView");

            moduleService.RegisterView<View.EnviromentalManagement.EnvironmentNotificationApproveView, ViewModel.EnviromentalManagement.EnvironmentNotificationApproveViewModel>("EnvironmentalManagement", "EnvironmentNotificationApproveView");

            // Measuring-equipment and emission-source dialogs from the EUMRV monitoring plan are
            // registered here, apart from the other EUMRV registrations further down.
            moduleService.RegisterView<View.EUMRV.MonitoringPlan.MeasuringEquipment.AddEditMeasuringEquipmentView, ViewModel.EUMRV.MonitoringPlan.MeasuringEquipment.AddEditMeasuringEquipmentViewModel>("EnvironmentalManagement", "AddEditMeasuringEquipmentView");

            moduleService.RegisterView<View.EUMRV.MonitoringPlan.EmissionSources.AddEditEmissionSourceDetailsView, ViewModel.EUMRV.MonitoringPlan.EmissionSources.AddEditEmissionSourceDetailsViewModel>("EnvironmentalManagement", "AddEditEmissionSourceDetailsView");

            // The view comes from View.Add_Discharge_Waste while its view model comes from
            // ViewModel.AddDischargeWaste; both namespace spellings exist, so check which one
            // declares a type before adding a line.
            moduleService.RegisterView<View.Add_Discharge_Waste.AddFailureOfMonitoringControlView, ViewModel.AddDischargeWaste.AddFailureOfMonitoringControlViewModel>("EnvironmentalManagement", "AddFailureOfMonitoringControlView");

            // Both type names are unqualified and resolve through the View and ViewModel using
            // directives, unlike the namespace-qualified names around them.
            moduleService.RegisterView<ElectronicLogbookDateNavigationView, ElectronicLogbookDateNavigationViewModel>("EnvironmentalManagement", "ElectronicLogbookDateNavigationView");

            // Registered under a key equal to the view type name as it is spelled.
            moduleService.RegisterView<View.Add_Discharge_Waste.AdtalteFenWeeklyRobReportView, ViewModel.AddDischargeWaste.AdtalteFenWeeklyRobReportViewModel>("EnvironmentalManagement", "AdtalteFenWeeklyRobReportView");

            moduleService.RegisterView<View.Add_Discharge_Waste.AddServiceMonitoringControlView, ViewModel.AddDischargeWaste.AddServiceMonitoringControlViewModel>("EnvironmentalManagement", "AddServiceMonitoringControlView");

            // Action navigation views for ORB Part A and the garbage record book, each with its
            // own view model and literal key.
            moduleService.RegisterView<View.EnviromentalManagement.ORBPartAActionsNavigationView, ViewModel.EnviromentalManagement.ORBPartAActionsNavigationViewModel>("EnvironmentalManagement", "ORBPartAActionsNavigationView");
            moduleService.RegisterView<View.EnviromentalManagement.GarbageRecordBookActionsNavigationView, ViewModel.EnviromentalManagement.GarbageRecordBookActionsNavigationViewModel>("EnvironmentalManagement", "GarbageRecordBookActionsNavigationView");
            // The service failure events list pairs a view from the underscored namespace with a
            // view model from the non-underscored one.
            moduleService.RegisterView<View.Add_Discharge_Waste.ServiceFailureEventsListView, ViewModel.AddDischargeWaste.ServiceFailureEventsListViewModel>("EnvironmentalManagement", "ServiceFailureEventsListView");

            // Master verification login view and view model, keyed by a literal equal to the view
            // name.
            moduleService.RegisterView<View.EnviromentalManagement.MasterVerificationLoginView, ViewModel.EnviromentalManagement.MasterVerificationLoginViewModel>("EnvironmentalManagement", "MasterVerificationLoginView");

            // The ballasting, dirty-ballast and additional-operations screens follow the same
            // split between the two namespace spellings.
            moduleService.RegisterView<View.Add_Discharge_Waste.AddBallastingCleaningView, ViewModel.AddDischargeWaste.AddBallastingCleaningViewModel>("EnvironmentalManagement", "AddBallastingCleaningView");

            moduleService.RegisterView<View.Add_Discharge_Waste.AddDischargeOfDirtyBallastView, ViewModel.AddDischargeWaste.AddDischargeOfDirtyBallastViewModel>("EnvironmentalManagement", "AddDischargeOfDirtyBallastView");

            moduleService.RegisterView<View.Add_Discharge_Waste.AddEditAdditionalOperationsEventView, ViewModel.AddDischargeWaste.AddEditAdditionalOperationsEventViewModel>("EnvironmentalManagement", "AddEditAdditionalOperationsEventView");
            // MapShapeFile has no View suffix, yet it is keyed by the constant MapShapeFileView
            // from Constants.
            moduleService.RegisterView<View.Maps.MapShapeFile, ViewModel.Maps.MapShapeFileViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.MapShapeFileView);

            // From here the type names are written with full namespaces. The view model for this
            // line sits in ViewModel.Add_Discharge_Waste, while the next line uses
            // ViewModel.AddDischargeWaste.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.AddODSGasSupplyLogView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.AddODSGasSupplyLogViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.AddODSGasSupplyLogView);

            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.AddSupplyDetailsOdsView, EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste.AddSupplyDetailsOdsViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.AddSupplyDetailsOdsView);
            // The maintenance log view model sits in the underscored namespace, the
            // recharge/repair log view model on the next line in the non-underscored one.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.AddEquipmentMaintenanceLogView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.AddEquipmentMaintenanceLogViewModel>("EnvironmentalManagement", "AddEquipmentMaintenanceLogView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.AddEquipmentRechargeRepairLogView, EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste.AddEquipmentRechargeRepairLogViewModel>("EnvironmentalManagement", "AddEquipmentRechargeRepairLogView");
            // Link and add unique-identifier navigation views are registered as separate pairs,
            // again with their view models split across the two namespaces.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.LinkUniqueIdentifierNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste.LinkUniqueIdentifierNavigationViewModel>("EnvironmentalManagement", "LinkUniqueIdentifierNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.AddUniqueIdentifierNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.AddUniqueIdentifierNavigationViewModel>("EnvironmentalManagement", "AddUniqueIdentifierNavigationView");
            // Discharge-to-atmosphere navigation view, keyed by its literal type name.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.AddDischargeToAtmosphereNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste.AddDischargeToAtmosphereNavigationViewModel>("EnvironmentalManagement", "AddDischargeToAtmosphereNavigationView");

            moduleService.RegisterView<View.EnviromentalManagement.ODSRecordBookActionsNavigationView, ViewModel.EnviromentalManagement.ODSRecordBookActionsNavigationViewModel>("EnvironmentalManagement", "ODSRecordBookActionsNavigationView");
            // The view model type here ends in "NavigationModel", not "ViewModel"; only this type
            // argument ties it to the annexure view.
            moduleService.RegisterView<View.EnviromentalManagement.ODSRecordAnnexureActionsNavigationView, ViewModel.EnviromentalManagement.ODSRecordAnnexureActionsNavigationModel>("EnvironmentalManagement", "ODSRecordAnnexureActionsNavigationView");

            // NavigateSpareViewAlertPopup has no View suffix and its view model is named with a
            // plain "Model" suffix; the key matches the view type name.
            moduleService.RegisterView<View.EnviromentalManagement.NavigateSpareViewAlertPopup, ViewModel.EnviromentalManagement.NavigateSpareViewAlertPopupModel>("EnvironmentalManagement", "NavigateSpareViewAlertPopup");
            // The logbook report download view is registered with its view model under a literal
            // key equal to the view name.
            moduleService.RegisterView<View.EnviromentalManagement.DownloadEnvironmentLogbookReportView, ViewModel.EnviromentalManagement.DownloadEnvironmentLogbookReportViewModel>("EnvironmentalManagement", "DownloadEnvironmentLogbookReportView");

            // The sewage black/grey water event dialog and the sewage record book action view are
            // registered next to each other, each with its own literal key.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.AddEditSewageBlackGreyWaterEventView, EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste.AddEditSewageBlackGreyWaterEventViewModel>("EnvironmentalManagement", "AddEditSewageBlackGreyWaterEventView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement.SewageRecordBookActionNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement.SewageRecordBookActionNavigationViewModel>("EnvironmentalManagement", "SewageRecordBookActionNavigationView");

            // Event logbook setup navigation, keyed by its type name.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement.EventLogbookSetupNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement.EventLogbookSetupNavigationViewModel>("EnvironmentalManagement", "EventLogbookSetupNavigationView");
            // This view sits in View.AddDischargeWaste while the lines around it use
            // View.Add_Discharge_Waste.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.AddDischargeWaste.AddBallastingOfDedicatedCleanBallastTankView, EvraTo.Framework.EnvironmentalManagement.ViewModel.AddDischargeWaste.AddBallastingOfDedicatedCleanBallastTankViewModel>("EnvironmentalManagement", "AddBallastingOfDedicatedCleanBallastTankView");
            // The first ORB Part B template views, in the ORBPartBTemplates sub-namespace of both
            // View and ViewModel; the Part B action navigation view registered between them is in
            // the EnviromentalManagement namespace.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates.DischargeOfBallastFromCleanTankView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates.DischargeOfBallastFromCleanTankViewModel>("EnvironmentalManagement", "DischargeOfBallastFromCleanTankView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement.ORBPartBActionsNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement.ORBPartBActionsNavigationViewModel>("EnvironmentalManagement", "ORBPartBActionsNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates.CleaningOfCargoTanksView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates.CleaningOfCargoTanksViewModel>("EnvironmentalManagement", "CleaningOfCargoTanksView");

            // The three ODS gas landing log views (confirm, link and main log) are each keyed by
            // their own constant.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ODSGasLandingLogConfirmView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ODSGasLandingLogConfirmViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.ODSGasLandingLogConfirmView);
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ODSGasLandingLogLinkView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ODSGasLandingLogLinkViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.ODSGasLandingLogLinkView);
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ODSGasLandingLogView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ODSGasLandingLogViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.ODSGasLandingLogView);

            // Logbook setup view from the LogbookSetup sub-namespace, keyed by a constant.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement.LogbookSetup.LogbookSetupView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement.LogbookSetup.LogbookSetupViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.LogbookSetupView);

            // Edit dialog for a landed ODS gas item, keyed by a constant from Constants.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.EditOdsGasLandedItemView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.EditOdsGasLandedItemViewModel>("EnvironmentalManagement", Common.ModuleNavigation.EnvironmentalManagement.Constants.EditOdsGasLandedItemView);
            // The emission guidance document and logbook selection dialog types sit directly in
            // the module's View and ViewModel namespaces, not in a sub-namespace.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EmissionGuidanceDocumentNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EmissionGuidanceDocumentNavigationViewModel>("EnvironmentalManagement", "EmissionGuidanceDocumentNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.LogBookSelectionDialogView, EvraTo.Framework.EnvironmentalManagement.ViewModel.LogBookSelectionDialogViewModel>("EnvironmentalManagement", "LogBookSelectionDialogView");
            // SEEMP registrations begin here; each key is a literal equal to its view type name.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SEEMPStartView, EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SEEMPStartViewModel>("EnvironmentalManagement", "SEEMPStartView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SEEMPVesselParameterView, EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SEEMPVesselParameterViewModel>("EnvironmentalManagement", "SEEMPVesselParameterView");
            // Add, voyage lookup and add/approve navigation views for SEEMP, each from the
            // AddSEEMP sub-namespaces.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.SEEMP.AddSEEMP.AddSEEMPNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.AddSEEMP.AddSEEMPNavigationViewModel>("EnvironmentalManagement", "AddSEEMPNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.SEEMP.AddSEEMP.GetVoyageNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.AddSEEMP.GetVoyageNavigationViewModel>("EnvironmentalManagement", "GetVoyageNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.SEEMP.AddSEEMP.AddApproveSEEMPNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.AddSEEMP.AddApproveSEEMPNavigationViewModel>("EnvironmentalManagement", "AddApproveSEEMPNavigationView");
            // The SEEMP voyage details view is keyed "VoyageDetailsView", distinct from the EUMRV
            // key "VoyageDetailsNavigationView" further down.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.SEEMP.VoyageDetails.VoyageDetailsView, EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.VoyageDetails.VoyageDetailsViewModel>("EnvironmentalManagement", "VoyageDetailsView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.SEEMP.ReopenRejectNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.ReopenRejectNavigationViewModel>("EnvironmentalManagement", "ReopenRejectNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.SEEMP.AddSEEMP.AddSeempWithRemarkView, EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.AddSEEMP.AddSeempWithRemarkViewModel>("EnvironmentalManagement", "AddSeempWithRemarkView");
            // SEEMP planning navigation view from the SeempPlanning sub-namespaces.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.SEEMP.SeempPlanning.SeempPlanningNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.SeempPlanning.SeempPlanningNavigationViewModel>("EnvironmentalManagement", "SeempPlanningNavigationView");

            // Registers the EUMRV start view with no view model type argument, under a literal
            // key.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EUMRV.EUMRVStartView>("EnvironmentalManagement", "EUMRVStartView");
            // The EUMRV add/edit, dialog, voyage generation and comments views follow, each paired
            // with a view model of matching name.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EUMRV.AddEditEumrvNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.AddEditEumrvNavigationViewModel>("EnvironmentalManagement", "AddEditEumrvNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EUMRV.AddEumrv.AddEumrvDialogView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.AddEumrv.AddEumrvDialogViewModel>("EnvironmentalManagement", "AddEumrvDialogView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EUMRV.AddEumrv.GenerateVoyageNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.AddEumrv.GenerateVoyageNavigationViewModel>("EnvironmentalManagement", "GenerateVoyageNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EUMRV.VoyageDetailsNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.VoyageDetailsNavigationViewModel>("EnvironmentalManagement", "VoyageDetailsNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EUMRV.EUMRVEditCommentsNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.EUMRVEditCommentsNavigationViewModel>("EnvironmentalManagement", "EUMRVEditCommentsNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EUMRV.VesselDetails.VesselDetailsDialogView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.VesselDetails.VesselDetailsDialogViewModel>("EnvironmentalManagement", "VesselDetailsDialogView");
            // Monitoring plan navigation, then fuel-type emission factor and fuel tank dialogs
            // from its sub-namespaces; the XML export landing page sits between them.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.MonitoringPlanNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.MonitoringPlanNavigationViewModel>("EnvironmentalManagement", "MonitoringPlanNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.FuelTypeEmissionFactor.AddEditFuelTypeEmissionFactorNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.FuelTypeEmissionFactor.AddEditFuelTypeEmissionFactorNavigationViewModel>("EnvironmentalManagement", "AddEditFuelTypeEmissionFactorNavigationView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EUMRV.ExportXMLLandingPageView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.ExportXMLLandingPageViewModel>("EnvironmentalManagement", "ExportXMLLandingPageView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EUMRV.MonitoringPlan.FuelTank.AddEditFuelTankNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.MonitoringPlan.FuelTank.AddEditFuelTankNavigationViewModel>("EnvironmentalManagement", "AddEditFuelTankNavigationView");
            // More ORB Part B template views, registered apart from the two earlier ones but from
            // the same ORBPartBTemplates namespaces and with literal keys.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates.LoadingAndBallastingDetailView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates.LoadingAndBallastingDetailViewModel>("EnvironmentalManagement", "LoadingAndBallastingDetailView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates.InternalTransferView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates.InternalTransferViewModel>("EnvironmentalManagement", "InternalTransferView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates.AccidentallyOilDischargeView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates.AccidentallyOilDischargeViewModel>("EnvironmentalManagement", "AccidentallyOilDischargeView");
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste.ORBPartBTemplates.AdditionalOperationalProceduresAndGeneralRemarksView, EvraTo.Framework.EnvironmentalManagement.ViewModel.Add_Discharge_Waste.ORBPartBTemplates.AdditionalOperationalProceduresAndGeneralRemarksViewModel>("EnvironmentalManagement", "AdditionalOperationalProceduresAndGeneralRemarksView");
            // The last registration, the water ballast actions navigation view, keyed by its type
            // name.
            moduleService.RegisterView<EvraTo.Framework.EnvironmentalManagement.View.EnviromentalManagement.WaterBallastActionsNavigationView, EvraTo.Framework.EnvironmentalManagement.ViewModel.EnviromentalManagement.WaterBallastActionsNavigationViewModel>("EnvironmentalManagement", "WaterBallastActionsNavigationView");
        }
    }
}
