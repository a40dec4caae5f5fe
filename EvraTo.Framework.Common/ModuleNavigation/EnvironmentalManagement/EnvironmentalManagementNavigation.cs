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
        public void EnvironmentalManagementNavigationBrowsePage(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(EnvironmentalManagementNavigationBrowsePage), items);
        }

        /// <inheritdoc />
        public void NavigateAddEditEumrvDetails(object value, object value2)
        {
            Navigate(nameof(NavigateAddEditEumrvDetails), new Dictionary<string, object> { { "VesselId", value }, { "VesselName", value2 } });
        }

        /// <inheritdoc />
        public void NavigateAddEditFuelTankView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            Navigate(nameof(NavigateAddEditFuelTankView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditFuelTypeEmissionFactorNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            Navigate(nameof(NavigateAddEditFuelTypeEmissionFactorNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAdvanceNotification(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate("AdvNotificationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCargoWasteDischargeReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("OilRecordBookForCargoWasteReportView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateGarbageWasteDetailsReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateGarbageWasteDetailsReport), navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateLandingPagegenerateXML(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("ExportXMLLandingPageView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateMaps()
        {
            Navigate(nameof(NavigateMaps));
        }

        /// <inheritdoc />
        public void NavigateMonitoringPlanView(string text)
        {
            Navigate(nameof(NavigateMonitoringPlanView), text);
        }

        /// <inheritdoc />
        public void NavigateOilyWaterWasteDischargeReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate("OilyWaterWasteDischargeRepotView", navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateOzoneDepletingSubstancesReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateOzoneDepletingSubstancesReport), navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateSludgeWasteDischargeReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateSludgeWasteDischargeReport), navigationContext, new Dictionary<string, object> { { "VesselId", text } });
        }

        /// <inheritdoc />
        public void NavigateToAddApproveSEEMPNavigationView(EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            Navigate(nameof(NavigateToAddApproveSEEMPNavigationView), parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddBallastingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAddBallastingView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddChangeOverHours(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            Navigate(nameof(NavigateToAddChangeOverHours), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAdvanceNotification(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate("AddEditAdvNotificationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCargoWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate("AddCagoWasteDischargeView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditEmissionSourceDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, bool flag2, object value)
        {
            Navigate(nameof(NavigateToAddEditEmissionSourceDetails), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "IsInEditMode", flag }, { "IsNew", flag2 }, { "EmissionSource", value } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditEventTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter, string text)
        {
            Navigate(text, navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditFailureMonitoring(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate("AddFailureOfMonitoringControlView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditGarbage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditGarbage), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditInadequacyDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInadequacyMarpolDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditInadequacyMarpolDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditMeasuringEquipment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, bool flag2, object value)
        {
            Navigate(nameof(NavigateToAddEditMeasuringEquipment), navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "IsInEditMode", flag }, { "IsNew", flag2 }, { "EquipmentDetails", value } });
        }

        /// <inheritdoc />
        public void NavigateToAddEditOilyWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditOilyWasteDischarge), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditOzoneDepletingSubstances(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditOzoneDepletingSubstances), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSewage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditSewage), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSludgeWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditSludgeWasteDischarge), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEumrvNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            Navigate(nameof(NavigateToAddEumrvNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddODSGasSupplyLog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAddODSGasSupplyLog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddSEEMPNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            Navigate(nameof(NavigateToAddSEEMPNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddSEEMPWitRemark(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            Navigate("AddSeempWithRemarkView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddServiceMonitoring(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAddServiceMonitoring), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddSupplyDetailsOdsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAddSupplyDetailsOdsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAdtalteFenWeeklyRobReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToAdtalteFenWeeklyRobReportView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCompleteFuelOverChangeDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            Navigate(nameof(NavigateToCompleteFuelOverChangeDetails), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentImageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToComponentImageDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Crew.CrewSearchRequest crewSearchRequest, object value)
        {
            Navigate("EnviromentCrewLookupView", navigationContext, new Dictionary<string, object> { { "SharedObject", crewSearchRequest }, { "ParentId", value } });
        }

        /// <inheritdoc />
        public void NavigateToDownloadEnvironmentLogbookReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToDownloadEnvironmentLogbookReport), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEditOdsGasLandedItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter, object value)
        {
            Navigate(nameof(NavigateToEditOdsGasLandedItemView), navigationContext, parameter, value);
        }

        /// <inheritdoc />
        public void NavigateToEnviromentApproveView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate("EnvironmentManagementApproveView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEnviromentNotificationApproveView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("EnvironmentNotificationApproveView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToEnvironmentFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(Constants.EnvironmentDocumentNavigationView, navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToEumrvEditCommentsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            Navigate(nameof(NavigateToEumrvEditCommentsNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToExitChangeOver(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            Navigate(nameof(NavigateToExitChangeOver), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToGarbageRecordBookActionsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToGarbageRecordBookActionsNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToGenerateVoyageNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            Navigate(nameof(NavigateToGenerateVoyageNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToGetVoyageNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            Navigate(nameof(NavigateToGetVoyageNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToInadequacyDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLogBookSelectionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToLogBookSelectionDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLogbookSetupView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateToLogbookSetupView), userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateToMasterVerificationNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToMasterVerificationNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToORBPartAActionsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToORBPartAActionsNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRENTEVIAExit(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            Navigate(nameof(NavigateToRENTEVIAExit), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToRENTEVIARegionMap(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string renteviaDetailId)
        {
            Navigate(nameof(NavigateToRENTEVIARegionMap), navigationContext, renteviaDetailId);
        }

        /// <inheritdoc />
        public void NavigateToRenteviaSetup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateToRenteviaSetup), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateToReopenRejectSEEMPNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            Navigate(nameof(NavigateToReopenRejectSEEMPNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSECA(EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToSECA), parameter);
        }

        /// <inheritdoc />
        public void NavigateToSECAEntry(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            Navigate(nameof(NavigateToSECAEntry), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSECAExit(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            Navigate(nameof(NavigateToSECAExit), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSEEMP(object items)
        {
            Navigate(nameof(NavigateToSEEMP), items);
        }

        /// <inheritdoc />
        public void NavigateToSEEMPVesselParameterView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag = default)
        {
            Navigate(nameof(NavigateToSEEMPVesselParameterView), navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "InEditMode", flag } });
        }

        /// <inheritdoc />
        public void NavigateToSeempPlanningNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            Navigate(nameof(NavigateToSeempPlanningNavigationView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToStartFuelOverChangeDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.RENTEVIAParameter parameter)
        {
            Navigate(nameof(NavigateToStartFuelOverChangeDetails), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSummaryInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter parameter)
        {
            Navigate(nameof(NavigateToSummaryInadequacyDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVoyageDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter parameter)
        {
            Navigate(nameof(NavigateToVoyageDetails), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVoyageDetailsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter parameter)
        {
            Navigate("VoyageDetailsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateVesselDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateVesselDetails), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateVesselWasteEmissionListingReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType userMenuItemType)
        {
            Navigate(nameof(NavigateVesselWasteEmissionListingReport), navigationContext, new Dictionary<string, object> { { "Identifier", text }, { "FleetDescription", text2 }, { "MenuType", userMenuItemType } });
        }

        /// <inheritdoc />
        public void NavigateVesselWasteEmissionSummaryReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, bool flag, bool flag2, EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType userMenuItemType, string text4)
        {
            Navigate(nameof(NavigateVesselWasteEmissionSummaryReport), navigationContext, new Dictionary<string, object> { { "FleetIdentifier", text }, { "FleetDescription", text2 }, { "UserMenuItemParam", text3 }, { "IsVesselClickedKey", flag }, { "IsPDFFormat", flag2 }, { "MenuType", userMenuItemType }, { "Title", text4 } });
        }
    }
}
