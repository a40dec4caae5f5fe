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
        public void EnvironmentalManagementNavigationBrowsePage(System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(EnvironmentalManagementNavigationBrowsePage), dictionary);
        }

        /// <inheritdoc />
        public void NavigateAddEditEumrvDetails(object value, object value2)
        {
            Navigate(nameof(NavigateAddEditEumrvDetails), value, value2);
        }

        /// <inheritdoc />
        public void NavigateAddEditFuelTankView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter eumrvNavParameter)
        {
            Navigate(nameof(NavigateAddEditFuelTankView), navigationContext, eumrvNavParameter);
        }

        /// <inheritdoc />
        public void NavigateAddEditFuelTypeEmissionFactorNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter eumrvNavParameter)
        {
            Navigate(nameof(NavigateAddEditFuelTypeEmissionFactorNavigationView), navigationContext, eumrvNavParameter);
        }

        /// <inheritdoc />
        public void NavigateAdvanceNotification(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateAdvanceNotification), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateLandingPagegenerateXML(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text)
        {
            Navigate(nameof(NavigateLandingPagegenerateXML), navigationContext, text);
        }

        /// <inheritdoc />
        public void NavigateMaps()
        {
            Navigate(nameof(NavigateMaps));
        }

        /// <inheritdoc />
        public void NavigateToAddApproveSEEMPNavigationView(EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter seempNavParameter)
        {
            Navigate(nameof(NavigateToAddApproveSEEMPNavigationView), seempNavParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddBallastingView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddBallastingView), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAdvanceNotification(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddEditAdvanceNotification), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCargoWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddEditCargoWasteDischarge), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditEmissionSourceDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, bool flag2, object value)
        {
            Navigate(nameof(NavigateToAddEditEmissionSourceDetails), navigationContext, text, flag, flag2, value);
        }

        /// <inheritdoc />
        public void NavigateToAddEditEventTypeView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter, string text)
        {
            Navigate(nameof(NavigateToAddEditEventTypeView), navigationContext, environmentalManagementParameter, text);
        }

        /// <inheritdoc />
        public void NavigateToAddEditFailureMonitoring(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddEditFailureMonitoring), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditGarbage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddEditGarbage), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddEditInadequacyDialog), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInadequacyMarpolDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddEditInadequacyMarpolDialog), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditMeasuringEquipment(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, bool flag, bool flag2, object value)
        {
            Navigate(nameof(NavigateToAddEditMeasuringEquipment), navigationContext, text, flag, flag2, value);
        }

        /// <inheritdoc />
        public void NavigateToAddEditOilyWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddEditOilyWasteDischarge), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditOzoneDepletingSubstances(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddEditOzoneDepletingSubstances), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSewage(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddEditSewage), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSludgeWasteDischarge(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddEditSludgeWasteDischarge), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddODSGasSupplyLog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddODSGasSupplyLog), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddSEEMPWitRemark(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter seempNavParameter)
        {
            Navigate(nameof(NavigateToAddSEEMPWitRemark), navigationContext, seempNavParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddServiceMonitoring(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddServiceMonitoring), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddSupplyDetailsOdsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAddSupplyDetailsOdsView), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToAdtalteFenWeeklyRobReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToAdtalteFenWeeklyRobReportView), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToComponentImageDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToComponentImageDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToCrewLookupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.DataServices.Shared.Contracts.Crew.CrewSearchRequest crewSearchRequest, object value)
        {
            Navigate(nameof(NavigateToCrewLookupView), navigationContext, crewSearchRequest, value);
        }

        /// <inheritdoc />
        public void NavigateToEditOdsGasLandedItemView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter, object value)
        {
            Navigate(nameof(NavigateToEditOdsGasLandedItemView), navigationContext, environmentalManagementParameter, value);
        }

        /// <inheritdoc />
        public void NavigateToEnviromentApproveView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToEnviromentApproveView), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToEnviromentNotificationApproveView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToEnviromentNotificationApproveView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToEnvironmentFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToEnvironmentFileAttachments), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToEumrvEditCommentsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter eumrvNavParameter)
        {
            Navigate(nameof(NavigateToEumrvEditCommentsNavigationView), navigationContext, eumrvNavParameter);
        }

        /// <inheritdoc />
        public void NavigateToInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToInadequacyDialog), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToLogBookSelectionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToLogBookSelectionDialogView), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToLogbookSetupView(EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem userMenuItem)
        {
            Navigate(nameof(NavigateToLogbookSetupView), userMenuItem);
        }

        /// <inheritdoc />
        public void NavigateToMasterVerificationNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToMasterVerificationNavigationView), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToSECA(EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToSECA), environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToSEEMP(System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToSEEMP), dictionary);
        }

        /// <inheritdoc />
        public void NavigateToSEEMPVesselParameterView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, bool flag = default)
        {
            Navigate(nameof(NavigateToSEEMPVesselParameterView), navigationContext, value, flag);
        }

        /// <inheritdoc />
        public void NavigateToSummaryInadequacyDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EnvironmentalManagementParameter environmentalManagementParameter)
        {
            Navigate(nameof(NavigateToSummaryInadequacyDialog), navigationContext, environmentalManagementParameter);
        }

        /// <inheritdoc />
        public void NavigateToVoyageDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter seempNavParameter)
        {
            Navigate(nameof(NavigateToVoyageDetails), navigationContext, seempNavParameter);
        }

        /// <inheritdoc />
        public void NavigateToVoyageDetailsNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.EumrvNavParameter eumrvNavParameter)
        {
            Navigate(nameof(NavigateToVoyageDetailsNavigationView), navigationContext, eumrvNavParameter);
        }

        /// <inheritdoc />
        public void NavigateVesselWasteEmissionListingReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType userMenuItemType)
        {
            Navigate(nameof(NavigateVesselWasteEmissionListingReport), navigationContext, text, text2, userMenuItemType);
        }

        /// <inheritdoc />
        public void NavigateVesselWasteEmissionSummaryReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, bool flag, bool flag2, EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType userMenuItemType, string text4)
        {
            Navigate(nameof(NavigateVesselWasteEmissionSummaryReport), navigationContext, text, text2, text3, flag, flag2, userMenuItemType, text4);
        }
    }
}
