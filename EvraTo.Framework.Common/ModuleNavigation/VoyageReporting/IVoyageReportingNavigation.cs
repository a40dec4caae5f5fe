namespace EvraTo.Framework.Common.ModuleNavigation.VoyageReporting
{
    /// <summary>
    /// Opens the views of the VoyageReporting area.
    /// </summary>
    public interface IVoyageReportingNavigation
    {
        /// <summary>
        /// Opens the view CreatePortCall stands for.
        /// </summary>
        void CreatePortCall(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateAttachmentsPopupView stands for.
        /// </summary>
        void NavigateAttachmentsPopupView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageAttachmentParameter parameter);

        /// <summary>
        /// Opens the view NavigateEditProjectOrderView stands for.
        /// </summary>
        void NavigateEditProjectOrderView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesId, object value, object posCharterHistories, System.DateTime? startDate, object value3 = default);

        /// <summary>
        /// Opens the view NavigateStart stands for.
        /// </summary>
        void NavigateStart(EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditCorrectionView stands for.
        /// </summary>
        void NavigateToAddEditCorrectionView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditLaunchDetailView stands for.
        /// </summary>
        void NavigateToAddEditLaunchDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditPortCallEvents stands for.
        /// </summary>
        void NavigateToAddEditPortCallEvents(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditReturnDetailView stands for.
        /// </summary>
        void NavigateToAddEditReturnDetailView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditSeaPassageNoonReport stands for.
        /// </summary>
        void NavigateToAddEditSeaPassageNoonReport(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditVoyageCruise stands for.
        /// </summary>
        void NavigateToAddEditVoyageCruise(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAdvancePortPlanning stands for.
        /// </summary>
        void NavigateToAdvancePortPlanning(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAwaitingActivitySignOffStartView stands for.
        /// </summary>
        void NavigateToAwaitingActivitySignOffStartView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCharterAdvancedLookup stands for.
        /// </summary>
        void NavigateToCharterAdvancedLookup(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToClarificationDetailsRemarkDialogView stands for.
        /// </summary>
        void NavigateToClarificationDetailsRemarkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDataCorrectionReasonHistoryDialog stands for.
        /// </summary>
        void NavigateToDataCorrectionReasonHistoryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object dataCorrectionRequest);

        /// <summary>
        /// Opens the view NavigateToDigitalVerificationReportDialogView stands for.
        /// </summary>
        void NavigateToDigitalVerificationReportDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string viewName, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToDigitalVerificationViewCertificateDialog stands for.
        /// </summary>
        void NavigateToDigitalVerificationViewCertificateDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToEospFuelConsumptionVerificationDialogView stands for.
        /// </summary>
        void NavigateToEospFuelConsumptionVerificationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string viewName, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToEventReasonView stands for.
        /// </summary>
        void NavigateToEventReasonView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkSurveyAndServicesDialogView stands for.
        /// </summary>
        void NavigateToLinkSurveyAndServicesDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToPortEventView stands for.
        /// </summary>
        void NavigateToPortEventView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string eventViewName, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToPortFuelConsumptionVerificationDialogView stands for.
        /// </summary>
        void NavigateToPortFuelConsumptionVerificationDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string viewName, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToSignOffClarificationDetailsRemarkDialogView stands for.
        /// </summary>
        void NavigateToSignOffClarificationDetailsRemarkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToVerificationCertificateTotalConsumptionDialog stands for.
        /// </summary>
        void NavigateToVerificationCertificateTotalConsumptionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view NavigateToVoyageReportingLandingPage stands for.
        /// </summary>
        void NavigateToVoyageReportingLandingPage(System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view OpenAddEditCharterCruiseView stands for.
        /// </summary>
        void OpenAddEditCharterCruiseView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesId, string chtId, string parentId, bool flag);

        /// <summary>
        /// Opens the view OpenCharterCruiseList stands for.
        /// </summary>
        void OpenCharterCruiseList(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);

        /// <summary>
        /// Opens the view OpenDialoguespeedorder stands for.
        /// </summary>
        void OpenDialoguespeedorder(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view OpenViewSpeedOrderDialog stands for.
        /// </summary>
        void OpenViewSpeedOrderDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view OpenVoyageActivityDetailsDialogue stands for.
        /// </summary>
        void OpenVoyageActivityDetailsDialogue(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter parameter);
    }
}
