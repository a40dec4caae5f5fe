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
        public void CreatePortCall(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(CreatePortCall), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateAttachmentsPopupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAttachmentsPopupView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateEditProjectOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, System.DateTime? dateTime, object value3 = default)
        {
            Navigate(nameof(NavigateEditProjectOrderView), navigationContext, text, value, value2, dateTime, value3);
        }

        /// <inheritdoc />
        public void NavigateStart(EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateStart), voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditCorrectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToAddEditCorrectionView), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditLaunchDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToAddEditLaunchDetailView), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditPortCallEvents(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToAddEditPortCallEvents), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditReturnDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToAddEditReturnDetailView), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditSeaPassageNoonReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToAddEditSeaPassageNoonReport), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditVoyageCruise(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToAddEditVoyageCruise), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToAdvancePortPlanning(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToAdvancePortPlanning), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToAwaitingActivitySignOffStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToAwaitingActivitySignOffStartView), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToCharterAdvancedLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToCharterAdvancedLookup), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToClarificationDetailsRemarkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToClarificationDetailsRemarkDialogView), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToDataCorrectionReasonHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToDataCorrectionReasonHistoryDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToDigitalVerificationReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToDigitalVerificationReportDialogView), navigationContext, text, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToDigitalVerificationViewCertificateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToDigitalVerificationViewCertificateDialog), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToEospFuelConsumptionVerificationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToEospFuelConsumptionVerificationDialogView), navigationContext, text, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToEventReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToEventReasonView), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkSurveyAndServicesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToLinkSurveyAndServicesDialogView), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToPortEventView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToPortEventView), navigationContext, text, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToPortFuelConsumptionVerificationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToPortFuelConsumptionVerificationDialogView), navigationContext, text, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToSignOffClarificationDetailsRemarkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToSignOffClarificationDetailsRemarkDialogView), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToVerificationCertificateTotalConsumptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(NavigateToVerificationCertificateTotalConsumptionDialog), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void NavigateToVoyageReportingLandingPage(System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToVoyageReportingLandingPage), dictionary);
        }

        /// <inheritdoc />
        public void OpenAddEditCharterCruiseView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3, bool flag)
        {
            Navigate(nameof(OpenAddEditCharterCruiseView), navigationContext, text, text2, text3, flag);
        }

        /// <inheritdoc />
        public void OpenCharterCruiseList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(OpenCharterCruiseList), navigationContext, voyageListParameter);
        }

        /// <inheritdoc />
        public void OpenDialoguespeedorder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(OpenDialoguespeedorder), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void OpenViewSpeedOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(OpenViewSpeedOrderDialog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void OpenVoyageActivityDetailsDialogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter voyageListParameter)
        {
            Navigate(nameof(OpenVoyageActivityDetailsDialogue), navigationContext, voyageListParameter);
        }
    }
}
