/*
 * Maps each navigation request of the EnvironmentalManagement area onto one call of the inherited
 * NavigateToView, fixing the area name and the registered view name and passing the caller's data
 * along. Methods that take an INavigationContext forward it with the data, while the rest use the
 * overloads without a context. Data arrives in three forms: a ready parameter object or dictionary
 * passed through unchanged, a bare value such as a vessel id, or loose arguments that the method
 * packs into a new Dictionary<string, object> under fixed string keys. The class declares no
 * fields; the area name given to the base constructor is repeated as a literal in every call, so
 * both have to be kept equal.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement
{
    /// <summary>
    /// The navigation of the EnvironmentalManagement area: each method opens the registered view its name stands for.
    /// </summary>
    public class EnvironmentalManagementNavigation : BaseModuleNavigation, IEnvironmentalManagementNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public EnvironmentalManagementNavigation(IModuleService moduleService)
            : base("EnvironmentalManagement", moduleService)
        {
        }

        /// <inheritdoc />
        public void EnvironmentalManagementNavigationBrowsePage(System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary through as given and opens the view without a
            // navigation context. The view string has the same text as
            // Constants.BrowsePageStartView but is written out here, so changing the constant does
            // not change this call.
            NavigateToView("EnvironmentalManagement", "BrowsePageStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditEumrvDetails(object vesselId, object vesselName)
        {
            // Packs the two arguments under the keys VesselId and VesselName with no navigation
            // context; both are typed object, so whatever the caller passes is stored unconverted,
            // and a null argument becomes a null value under its key.
            NavigateToView("EnvironmentalManagement", "AddEditEumrvNavigationView", new Dictionary<string, object> { { "VesselId", vesselId }, { "VesselName", vesselName } });
        }

        /// <inheritdoc />
        public void NavigateAddEditFuelTankView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            // Forwards the EumrvNavParameter unchanged together with the caller's context. Every
            // method below that takes a typed parameter object follows this same shape: area name,
            // view string, context, parameter.
            NavigateToView("EnvironmentalManagement", "AddEditFuelTankNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditFuelTypeEmissionFactorNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            // Only the string picks the view, not the method name: here both read
            // AddEditFuelTypeEmissionFactorNavigationView, while the method above, named for fuel
            // tanks, opens AddEditFuelTankNavigationView.
            NavigateToView("EnvironmentalManagement", "AddEditFuelTypeEmissionFactorNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAdvanceNotification(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens the view whose name matches Constants.AdvNotificationView; the add/edit
            // counterpart further down takes the same EnvironmentalManagementParameter type.
            NavigateToView("EnvironmentalManagement", "AdvNotificationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCargoWasteDischargeReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // Wraps the single vessel id in a one-entry dictionary, so a vesselId of "7" arrives
            // as { VesselId: "7" }. The report methods that follow build the same one-key shape,
            // so any view reading them looks up the key VesselId.
            NavigateToView("EnvironmentalManagement", "OilRecordBookForCargoWasteReportView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateGarbageWasteDetailsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // Same one-key VesselId dictionary as the cargo waste report, sent to the garbage
            // waste details report view.
            NavigateToView("EnvironmentalManagement", "GarbageWasteDetailsReportView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateLandingPagegenerateXML(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // The vessel id again travels under VesselId, this time to ExportXMLLandingPageView.
            NavigateToView("EnvironmentalManagement", "ExportXMLLandingPageView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateMaps()
        {
            // The one call in this class with neither a context nor a parameter; its view string
            // matches Constants.MapShapeFileView.
            NavigateToView("EnvironmentalManagement", "MapShapeFileView");
        }

        /// <inheritdoc />
        public void NavigateMonitoringPlanView(string vesselId)
        {
            // Hands the vessel id over as the bare parameter instead of wrapping it in a
            // dictionary, and without a context, so the receiving side gets the string itself
            // rather than a keyed entry.
            NavigateToView("EnvironmentalManagement", "MonitoringPlanNavigationView", vesselId);
        }

        /// <inheritdoc />
        public void NavigateOilyWaterWasteDischargeReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // The view string must match the registered name character for character; its text is
            // not taken from Constants, so a renamed registration needs this literal changed too.
            NavigateToView("EnvironmentalManagement", "OilyWaterWasteDischargeRepotView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateOzoneDepletingSubstancesReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // One-key VesselId dictionary for the ozone depleting substances report.
            NavigateToView("EnvironmentalManagement", "OzoneDepletingSubstancesReportView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateSludgeWasteDischargeReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // One-key VesselId dictionary for the sludge waste discharge report.
            NavigateToView("EnvironmentalManagement", "SludgeWasteDischargeReportView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateToAddApproveSEEMPNavigationView(EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            // Unlike every other method taking a SeempNavParameter, this one passes no navigation
            // context.
            NavigateToView("EnvironmentalManagement", "AddApproveSEEMPNavigationView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddBallastingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The method name says Ballasting while the view string says BallastingCleaning; the
            // registered name in the string is the one that decides which view opens.
            NavigateToView("EnvironmentalManagement", "AddBallastingCleaningView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddChangeOverHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            // Forwards the RENTEVIAParameter unchanged with the caller's context, as do the other
            // fuel change-over and SECA methods below.
            NavigateToView("EnvironmentalManagement", "AddChangeOverHoursView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAdvanceNotification(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The view string matches Constants.AddEditAdvNotificationView.
            NavigateToView("EnvironmentalManagement", "AddEditAdvNotificationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCargoWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The view string has the same text as Constants.AddCagoWasteDischargeView, while the
            // method name reads CargoWaste; the registration, this literal and the constant must
            // all carry the same text.
            NavigateToView("EnvironmentalManagement", "AddCagoWasteDischargeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditEmissionSourceDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, bool isInEditMode, bool isNew, object emissionSource)
        {
            // Packs four entries; the two flags are boxed bool values, so a reader has to unbox
            // them as bool, and EmissionSource is stored as whatever object the caller passes.
            // Collection initializers call Add, so a repeated key here would throw at run time.
            NavigateToView("EnvironmentalManagement", "AddEditEmissionSourceDetailsView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "IsInEditMode", isInEditMode }, { "IsNew", isNew }, { "EmissionSource", emissionSource } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditEventTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter, string viewName)
        {
            // The caller chooses the view name, so this one method can open any view of the area;
            // nothing here checks the name, and a null or unknown name reaches NavigateToView as
            // is.
            NavigateToView("EnvironmentalManagement", viewName, navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditFailureMonitoring(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The method says FailureMonitoring while the view string is
            // AddFailureOfMonitoringControlView.
            NavigateToView("EnvironmentalManagement", "AddFailureOfMonitoringControlView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditGarbage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens AddEditGarbageDischargeView with the shared parameter type.
            NavigateToView("EnvironmentalManagement", "AddEditGarbageDischargeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens the inadequacy add/edit dialog; the MARPOL variant below uses its own view
            // name with the same parameter type.
            NavigateToView("EnvironmentalManagement", "AddEditInadequacyDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInadequacyMarpolDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Only the view string differs from the dialog above.
            NavigateToView("EnvironmentalManagement", "AddEditInadequacyMarpolDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditMeasuringEquipment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, bool isInEditMode, bool isNew, object equipmentDetails)
        {
            // Same four-key shape as the emission source method, with EquipmentDetails as the last
            // key instead of EmissionSource.
            NavigateToView("EnvironmentalManagement", "AddEditMeasuringEquipmentView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "IsInEditMode", isInEditMode }, { "IsNew", isNew }, { "EquipmentDetails", equipmentDetails } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditOilyWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The view string matches Constants.AddEditOilyWasteDischargeView.
            NavigateToView("EnvironmentalManagement", "AddEditOilyWasteDischargeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditOzoneDepletingSubstances(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The view string matches Constants.AddEditOzoneDepletingSubstances, which, unlike
            // most names here, has no View suffix.
            NavigateToView("EnvironmentalManagement", "AddEditOzoneDepletingSubstances", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSewage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens AddEditSewageDischargeView with the shared parameter type.
            NavigateToView("EnvironmentalManagement", "AddEditSewageDischargeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSludgeWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The view string matches Constants.AddEditSludgeWasteDischargeView.
            NavigateToView("EnvironmentalManagement", "AddEditSludgeWasteDischargeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEumrvNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            // The method name ends in NavigationView but the string opens AddEumrvDialogView.
            NavigateToView("EnvironmentalManagement", "AddEumrvDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddODSGasSupplyLog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The view string matches Constants.AddODSGasSupplyLogView.
            NavigateToView("EnvironmentalManagement", "AddODSGasSupplyLogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddSEEMPNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            // Forwards the SeempNavParameter with the caller's context.
            NavigateToView("EnvironmentalManagement", "AddSEEMPNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddSEEMPWitRemark(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            // Opens AddSeempWithRemarkView; the string, not the method name, must match the
            // registration.
            NavigateToView("EnvironmentalManagement", "AddSeempWithRemarkView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddServiceMonitoring(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens AddServiceMonitoringControlView with the shared parameter type.
            NavigateToView("EnvironmentalManagement", "AddServiceMonitoringControlView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddSupplyDetailsOdsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The view string matches Constants.AddSupplyDetailsOdsView.
            NavigateToView("EnvironmentalManagement", "AddSupplyDetailsOdsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAdtalteFenWeeklyRobReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Method and view string carry the same name here.
            NavigateToView("EnvironmentalManagement", "AdtalteFenWeeklyRobReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCompleteFuelOverChangeDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            // Forwards the RENTEVIAParameter to the navigation view that completes a fuel
            // change-over.
            NavigateToView("EnvironmentalManagement", "CompleteFuelOverChangeDetailsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentImageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object renteviaEquipmentDetailId)
        {
            // Passes the equipment detail id as the bare parameter object, not wrapped in a
            // dictionary.
            NavigateToView("EnvironmentalManagement", "ComponentImageDialogView", navigationContext, renteviaEquipmentDetailId);
        }

        /// <inheritdoc />
        public void NavigateToCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Crew.CrewSearchRequest crewSearchRequest, object parentId)
        {
            // The crew search request goes under the key SharedObject and the parent id under
            // ParentId, so a view reading them must use those exact keys.
            NavigateToView("EnvironmentalManagement", "EnviromentCrewLookupView", navigationContext, new Dictionary<string, object> { { "SharedObject", crewSearchRequest }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateToDownloadEnvironmentLogbookReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens the logbook report download view with the shared parameter type.
            NavigateToView("EnvironmentalManagement", "DownloadEnvironmentLogbookReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditOdsGasLandedItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter, object value)
        {
            // Forwards only the EnvironmentalManagementParameter; the view string matches
            // Constants.EditOdsGasLandedItemView.
            NavigateToView("EnvironmentalManagement", "EditOdsGasLandedItemView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEnviromentApproveView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens EnvironmentManagementApproveView with the shared parameter type.
            NavigateToView("EnvironmentalManagement", "EnvironmentManagementApproveView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEnviromentNotificationApproveView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is typed object and is forwarded as is, so any value the caller
            // chooses reaches the view.
            NavigateToView("EnvironmentalManagement", "EnvironmentNotificationApproveView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEnvironmentFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Passes the caller's dictionary through unchanged; the view string matches
            // Constants.EnvironmentDocumentNavigationView.
            NavigateToView("EnvironmentalManagement", "EnvironmentDocumentNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEumrvEditCommentsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            // Forwards the EumrvNavParameter to the comments edit view.
            NavigateToView("EnvironmentalManagement", "EUMRVEditCommentsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToExitChangeOver(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            // Forwards the RENTEVIAParameter to the change-over exit view.
            NavigateToView("EnvironmentalManagement", "ExitChangeOverView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToGarbageRecordBookActionsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens the garbage record book actions view with the shared parameter type.
            NavigateToView("EnvironmentalManagement", "GarbageRecordBookActionsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToGenerateVoyageNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            // Takes an EumrvNavParameter, while the similarly named voyage method below takes a
            // SeempNavParameter.
            NavigateToView("EnvironmentalManagement", "GenerateVoyageNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToGetVoyageNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            // Forwards the SeempNavParameter to GetVoyageNavigationView.
            NavigateToView("EnvironmentalManagement", "GetVoyageNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens the plain inadequacy dialog, distinct from the add/edit and summary views.
            NavigateToView("EnvironmentalManagement", "InadequacyDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLogBookSelectionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens the logbook selection dialog with the shared parameter type.
            NavigateToView("EnvironmentalManagement", "LogBookSelectionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLogbookSetupView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            // Passes the UserMenuItem as the parameter, without a context; the view string matches
            // Constants.LogbookSetupView.
            NavigateToView("EnvironmentalManagement", "LogbookSetupView", userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateToMasterVerificationNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The method name says MasterVerificationNavigationView but the string opens
            // MasterVerificationLoginView.
            NavigateToView("EnvironmentalManagement", "MasterVerificationLoginView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToORBPartAActionsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens the ORB Part A actions view with the shared parameter type.
            NavigateToView("EnvironmentalManagement", "ORBPartAActionsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRENTEVIAExit(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            // Forwards the RENTEVIAParameter to the exit navigation view.
            NavigateToView("EnvironmentalManagement", "RENTEVIAExitNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRENTEVIARegionMap(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string renteviaDetailId)
        {
            // Passes the detail id string as the bare parameter, not in a dictionary.
            NavigateToView("EnvironmentalManagement", "RENTEVIARegionMapView", navigationContext, renteviaDetailId);
        }

        /// <inheritdoc />
        public void NavigateToRenteviaSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // Passes the vessel id as the bare parameter to the setup maintainer view.
            NavigateToView("EnvironmentalManagement", "RENTEVIASetupVesselMaintainerView", navigationContext, vesselId);
        }

        /// <inheritdoc />
        public void NavigateToReopenRejectSEEMPNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            // The method name mentions SEEMP but the view string is ReopenRejectNavigationView.
            NavigateToView("EnvironmentalManagement", "ReopenRejectNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSECA(EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // Opens SECAStartView with no navigation context.
            NavigateToView("EnvironmentalManagement", "SECAStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToSECAEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            // Forwards the RENTEVIAParameter to the SECA entry view.
            NavigateToView("EnvironmentalManagement", "SECAEntryNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSECAExit(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            // Forwards the RENTEVIAParameter to the SECA exit view.
            NavigateToView("EnvironmentalManagement", "SECAExitNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSEEMP(object parameter)
        {
            // The object parameter goes on unchanged and without a context.
            NavigateToView("EnvironmentalManagement", "SEEMPStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateToSEEMPVesselParameterView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, bool inEditMode = default)
        {
            // inEditMode defaults to false, so a call giving only the context and vessel id yields
            // { VesselId: id, InEditMode: false }.
            NavigateToView("EnvironmentalManagement", "SEEMPVesselParameterView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "InEditMode", inEditMode } });
        }

        /// <inheritdoc />
        public void NavigateToSeempPlanningNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            // Forwards the SeempNavParameter to the planning view.
            NavigateToView("EnvironmentalManagement", "SeempPlanningNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToStartFuelOverChangeDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            // Forwards the RENTEVIAParameter to the view that starts a fuel change-over.
            NavigateToView("EnvironmentalManagement", "StartFuelOverChangeDetailsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSummaryInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            // The method says SummaryInadequacy while the string opens InadequacySummaryView.
            NavigateToView("EnvironmentalManagement", "InadequacySummaryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVoyageDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            // Opens VoyageDetailsView with a SeempNavParameter, while the next method opens
            // VoyageDetailsNavigationView with an EumrvNavParameter.
            NavigateToView("EnvironmentalManagement", "VoyageDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVoyageDetailsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            // Separate view and parameter type from the voyage details method above.
            NavigateToView("EnvironmentalManagement", "VoyageDetailsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId)
        {
            // Passes the vessel id as the bare parameter to the vessel details dialog.
            NavigateToView("EnvironmentalManagement", "VesselDetailsDialogView", navigationContext, vesselId);
        }

        /// <inheritdoc />
        public void NavigateVesselWasteEmissionListingReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string identifier, string fleetDescription, EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType userMenuItemType)
        {
            // Three keys; the menu item type enum is boxed under MenuType, so a reader must unbox
            // it as UserMenuItemType.
            NavigateToView("EnvironmentalManagement", "VesselWasteEmissionListingReportView", navigationContext, new Dictionary<string, object> { { "Identifier", identifier }, { "FleetDescription", fleetDescription }, { "MenuType", userMenuItemType } });
        }

        /// <inheritdoc />
        public void NavigateVesselWasteEmissionSummaryReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fleetIdentifier, string fleetDescription, string userMenuItemParam, bool isVesselClicked, bool isPDFFormat, EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType userMenuItemType, string title)
        {
            // Seven keys; the isVesselClicked flag is stored under IsVesselClickedKey, a key that
            // carries a Key suffix, unlike the other keys. Adding a key that is already present
            // would throw, since the initializer calls Add.
            NavigateToView("EnvironmentalManagement", "VesselWasteEmissionSummaryReportView", navigationContext, new Dictionary<string, object> { { "FleetIdentifier", fleetIdentifier }, { "FleetDescription", fleetDescription }, { "UserMenuItemParam", userMenuItemParam }, { "IsVesselClickedKey", isVesselClicked }, { "IsPDFFormat", isPDFFormat }, { "MenuType", userMenuItemType }, { "Title", title } });
        }
    }
}
