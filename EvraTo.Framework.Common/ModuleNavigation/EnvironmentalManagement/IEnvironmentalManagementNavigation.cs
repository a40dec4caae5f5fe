namespace EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement
{
    /// <summary>
    /// Opens the views of the EnvironmentalManagement area.
    /// </summary>
    public interface IEnvironmentalManagementNavigation
    {
        /// <summary>
        /// Opens the view EnvironmentalManagementNavigationBrowsePage stands for.
        /// </summary>
        void EnvironmentalManagementNavigationBrowsePage(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAddEditEumrvDetails stands for.
        /// </summary>
        void NavigateAddEditEumrvDetails(object vesselId, object vesselName);

        /// <summary>
        /// Opens the view NavigateAddEditFuelTankView stands for.
        /// </summary>
        void NavigateAddEditFuelTankView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateAddEditFuelTypeEmissionFactorNavigationView stands for.
        /// </summary>
        void NavigateAddEditFuelTypeEmissionFactorNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateAdvanceNotification stands for.
        /// </summary>
        void NavigateAdvanceNotification(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateCargoWasteDischargeReport stands for.
        /// </summary>
        void NavigateCargoWasteDischargeReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateGarbageWasteDetailsReport stands for.
        /// </summary>
        void NavigateGarbageWasteDetailsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateLandingPagegenerateXML stands for.
        /// </summary>
        void NavigateLandingPagegenerateXML(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateMaps stands for.
        /// </summary>
        void NavigateMaps();

        /// <summary>
        /// Opens the view NavigateMonitoringPlanView stands for.
        /// </summary>
        void NavigateMonitoringPlanView(string vesselId);

        /// <summary>
        /// Opens the view NavigateOilyWaterWasteDischargeReport stands for.
        /// </summary>
        void NavigateOilyWaterWasteDischargeReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateOzoneDepletingSubstancesReport stands for.
        /// </summary>
        void NavigateOzoneDepletingSubstancesReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateSludgeWasteDischargeReport stands for.
        /// </summary>
        void NavigateSludgeWasteDischargeReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateToAddApproveSEEMPNavigationView stands for.
        /// </summary>
        void NavigateToAddApproveSEEMPNavigationView(EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddBallastingView stands for.
        /// </summary>
        void NavigateToAddBallastingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddChangeOverHours stands for.
        /// </summary>
        void NavigateToAddChangeOverHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditAdvanceNotification stands for.
        /// </summary>
        void NavigateToAddEditAdvanceNotification(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditCargoWasteDischarge stands for.
        /// </summary>
        void NavigateToAddEditCargoWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditEmissionSourceDetails stands for.
        /// </summary>
        void NavigateToAddEditEmissionSourceDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, bool isInEditMode, bool isNew, object emissionSource);

        /// <summary>
        /// Opens the view NavigateToAddEditEventTypeView stands for.
        /// </summary>
        void NavigateToAddEditEventTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter, string viewName);

        /// <summary>
        /// Opens the view NavigateToAddEditFailureMonitoring stands for.
        /// </summary>
        void NavigateToAddEditFailureMonitoring(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditGarbage stands for.
        /// </summary>
        void NavigateToAddEditGarbage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditInadequacyDialog stands for.
        /// </summary>
        void NavigateToAddEditInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditInadequacyMarpolDialog stands for.
        /// </summary>
        void NavigateToAddEditInadequacyMarpolDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditMeasuringEquipment stands for.
        /// </summary>
        void NavigateToAddEditMeasuringEquipment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, bool isInEditMode, bool isNew, object equipmentDetails);

        /// <summary>
        /// Opens the view NavigateToAddEditOilyWasteDischarge stands for.
        /// </summary>
        void NavigateToAddEditOilyWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditOzoneDepletingSubstances stands for.
        /// </summary>
        void NavigateToAddEditOzoneDepletingSubstances(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditSewage stands for.
        /// </summary>
        void NavigateToAddEditSewage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditSludgeWasteDischarge stands for.
        /// </summary>
        void NavigateToAddEditSludgeWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEumrvNavigationView stands for.
        /// </summary>
        void NavigateToAddEumrvNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddODSGasSupplyLog stands for.
        /// </summary>
        void NavigateToAddODSGasSupplyLog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddSEEMPNavigationView stands for.
        /// </summary>
        void NavigateToAddSEEMPNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddSEEMPWitRemark stands for.
        /// </summary>
        void NavigateToAddSEEMPWitRemark(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddServiceMonitoring stands for.
        /// </summary>
        void NavigateToAddServiceMonitoring(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddSupplyDetailsOdsView stands for.
        /// </summary>
        void NavigateToAddSupplyDetailsOdsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAdtalteFenWeeklyRobReportView stands for.
        /// </summary>
        void NavigateToAdtalteFenWeeklyRobReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCompleteFuelOverChangeDetails stands for.
        /// </summary>
        void NavigateToCompleteFuelOverChangeDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter);

        /// <summary>
        /// Opens the view NavigateToComponentImageDialog stands for.
        /// </summary>
        void NavigateToComponentImageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object renteviaEquipmentDetailId);

        /// <summary>
        /// Opens the view NavigateToCrewLookupView stands for.
        /// </summary>
        void NavigateToCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Crew.CrewSearchRequest crewSearchRequest, object parentId);

        /// <summary>
        /// Opens the view NavigateToDownloadEnvironmentLogbookReport stands for.
        /// </summary>
        void NavigateToDownloadEnvironmentLogbookReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToEditOdsGasLandedItemView stands for.
        /// </summary>
        void NavigateToEditOdsGasLandedItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter, object value);

        /// <summary>
        /// Opens the view NavigateToEnviromentApproveView stands for.
        /// </summary>
        void NavigateToEnviromentApproveView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToEnviromentNotificationApproveView stands for.
        /// </summary>
        void NavigateToEnviromentNotificationApproveView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToEnvironmentFileAttachments stands for.
        /// </summary>
        void NavigateToEnvironmentFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToEumrvEditCommentsNavigationView stands for.
        /// </summary>
        void NavigateToEumrvEditCommentsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToExitChangeOver stands for.
        /// </summary>
        void NavigateToExitChangeOver(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter);

        /// <summary>
        /// Opens the view NavigateToGarbageRecordBookActionsNavigationView stands for.
        /// </summary>
        void NavigateToGarbageRecordBookActionsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToGenerateVoyageNavigationView stands for.
        /// </summary>
        void NavigateToGenerateVoyageNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToGetVoyageNavigationView stands for.
        /// </summary>
        void NavigateToGetVoyageNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToInadequacyDialog stands for.
        /// </summary>
        void NavigateToInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLogBookSelectionDialogView stands for.
        /// </summary>
        void NavigateToLogBookSelectionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLogbookSetupView stands for.
        /// </summary>
        void NavigateToLogbookSetupView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem);

        /// <summary>
        /// Opens the view NavigateToMasterVerificationNavigationView stands for.
        /// </summary>
        void NavigateToMasterVerificationNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToORBPartAActionsNavigationView stands for.
        /// </summary>
        void NavigateToORBPartAActionsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToRENTEVIAExit stands for.
        /// </summary>
        void NavigateToRENTEVIAExit(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter);

        /// <summary>
        /// Opens the view NavigateToRENTEVIARegionMap stands for.
        /// </summary>
        void NavigateToRENTEVIARegionMap(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string renteviaDetailId);

        /// <summary>
        /// Opens the view NavigateToRenteviaSetup stands for.
        /// </summary>
        void NavigateToRenteviaSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateToReopenRejectSEEMPNavigationView stands for.
        /// </summary>
        void NavigateToReopenRejectSEEMPNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSECA stands for.
        /// </summary>
        void NavigateToSECA(EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSECAEntry stands for.
        /// </summary>
        void NavigateToSECAEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSECAExit stands for.
        /// </summary>
        void NavigateToSECAExit(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSEEMP stands for.
        /// </summary>
        void NavigateToSEEMP(object parameter);

        /// <summary>
        /// Opens the view NavigateToSEEMPVesselParameterView stands for.
        /// </summary>
        void NavigateToSEEMPVesselParameterView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, bool inEditMode = default);

        /// <summary>
        /// Opens the view NavigateToSeempPlanningNavigationView stands for.
        /// </summary>
        void NavigateToSeempPlanningNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToStartFuelOverChangeDetails stands for.
        /// </summary>
        void NavigateToStartFuelOverChangeDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSummaryInadequacyDialog stands for.
        /// </summary>
        void NavigateToSummaryInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter);

        /// <summary>
        /// Opens the view NavigateToVoyageDetails stands for.
        /// </summary>
        void NavigateToVoyageDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateToVoyageDetailsNavigationView stands for.
        /// </summary>
        void NavigateToVoyageDetailsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter);

        /// <summary>
        /// Opens the view NavigateVesselDetails stands for.
        /// </summary>
        void NavigateVesselDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId);

        /// <summary>
        /// Opens the view NavigateVesselWasteEmissionListingReport stands for.
        /// </summary>
        void NavigateVesselWasteEmissionListingReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string identifier, string fleetDescription, EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType userMenuItemType);

        /// <summary>
        /// Opens the view NavigateVesselWasteEmissionSummaryReport stands for.
        /// </summary>
        void NavigateVesselWasteEmissionSummaryReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fleetIdentifier, string fleetDescription, string userMenuItemParam, bool isVesselClicked, bool isPDFFormat, EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType userMenuItemType, string title);
    }
}
