using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.VoyageReporting
{
    /// <summary>
    /// The navigation of the VoyageReporting area: each method opens the registered view its name stands for.
    /// </summary>
    public class VoyageReportingNavigation : BaseModuleNavigation, IVoyageReportingNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public VoyageReportingNavigation(IModuleService moduleService)
            : base("VoyageReporting", moduleService)
        {
        }

        /// <inheritdoc />
        public void CreatePortCall(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(CreatePortCall), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAttachmentsPopupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageAttachmentParameter parameter)
        {
            Navigate(nameof(NavigateAttachmentsPopupView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditProjectOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, System.DateTime? dateTime, object value3 = default)
        {
            Navigate(nameof(NavigateEditProjectOrderView), navigationContext, text, value, value2, dateTime, value3);
        }

        /// <inheritdoc />
        public void NavigateStart(EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateStart), parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCorrectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditCorrectionView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditLaunchDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditLaunchDetailView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditPortCallEvents(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditPortCallEvents), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditReturnDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditReturnDetailView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSeaPassageNoonReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditSeaPassageNoonReport), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditVoyageCruise(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditVoyageCruise), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAdvancePortPlanning(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToAdvancePortPlanning), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingActivitySignOffStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToAwaitingActivitySignOffStartView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCharterAdvancedLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToCharterAdvancedLookup), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToClarificationDetailsRemarkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToClarificationDetailsRemarkDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDataCorrectionReasonHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToDataCorrectionReasonHistoryDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToDigitalVerificationReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToDigitalVerificationReportDialogView), navigationContext, text, parameter);
        }

        /// <inheritdoc />
        public void NavigateToDigitalVerificationViewCertificateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToDigitalVerificationViewCertificateDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEospFuelConsumptionVerificationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToEospFuelConsumptionVerificationDialogView), navigationContext, text, parameter);
        }

        /// <inheritdoc />
        public void NavigateToEventReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToEventReasonView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkSurveyAndServicesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToLinkSurveyAndServicesDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPortEventView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToPortEventView), navigationContext, text, parameter);
        }

        /// <inheritdoc />
        public void NavigateToPortFuelConsumptionVerificationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToPortFuelConsumptionVerificationDialogView), navigationContext, text, parameter);
        }

        /// <inheritdoc />
        public void NavigateToSignOffClarificationDetailsRemarkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToSignOffClarificationDetailsRemarkDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVerificationCertificateTotalConsumptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(NavigateToVerificationCertificateTotalConsumptionDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToVoyageReportingLandingPage(System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToVoyageReportingLandingPage), items);
        }

        /// <inheritdoc />
        public void OpenAddEditCharterCruiseView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, bool flag)
        {
            Navigate(nameof(OpenAddEditCharterCruiseView), navigationContext, text, text2, text3, flag);
        }

        /// <inheritdoc />
        public void OpenCharterCruiseList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(OpenCharterCruiseList), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void OpenDialoguespeedorder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(OpenDialoguespeedorder), navigationContext, items);
        }

        /// <inheritdoc />
        public void OpenViewSpeedOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(OpenViewSpeedOrderDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void OpenVoyageActivityDetailsDialogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter)
        {
            Navigate(nameof(OpenVoyageActivityDetailsDialogue), navigationContext, parameter);
        }
    }
}
