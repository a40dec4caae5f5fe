namespace EvraTo.Framework.Common.ModuleNavigation.Inspection
{
    /// <summary>
    /// Opens the views of the Inspection area.
    /// </summary>
    public interface IInspectionNavigation
    {
        /// <summary>
        /// Opens the view InspectionFleetVisitationSummaryForCargoVessel stands for.
        /// </summary>
        void InspectionFleetVisitationSummaryForCargoVessel(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view InspectionNavigateStart stands for.
        /// </summary>
        void InspectionNavigateStart(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter);

        /// <summary>
        /// Opens the view InspectionNavigateStartExisting stands for.
        /// </summary>
        void InspectionNavigateStartExisting(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter);

        /// <summary>
        /// Opens the view InspectionPSCNavigateAnalysis stands for.
        /// </summary>
        void InspectionPSCNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view InspectionPSCRiskNavigateAnalysis stands for.
        /// </summary>
        void InspectionPSCRiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view InspectionRiskNavigateAnalysis stands for.
        /// </summary>
        void InspectionRiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view InspectionSIRENatNavigateAnalysis stands for.
        /// </summary>
        void InspectionSIRENatNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int quarter, int year, System.Collections.Generic.List<string> versionsSelected);

        /// <summary>
        /// Opens the view InspectionSIRENavigateAnalysis stands for.
        /// </summary>
        void InspectionSIRENavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view InspectionSIREPerfNavigateAnalysis stands for.
        /// </summary>
        void InspectionSIREPerfNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int quarter, int year, System.Collections.Generic.List<string> versionsSelected);

        /// <summary>
        /// Opens the view InspectionSIRERiskNavigateAnalysis stands for.
        /// </summary>
        void InspectionSIRERiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext);

        /// <summary>
        /// Opens the view NavigateAddEditInspectionDialog stands for.
        /// </summary>
        void NavigateAddEditInspectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateConfirmCompleteReportView stands for.
        /// </summary>
        void NavigateConfirmCompleteReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateDeleteInspectionReason stands for.
        /// </summary>
        void NavigateDeleteInspectionReason(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateEditRatings stands for.
        /// </summary>
        void NavigateEditRatings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateImageViewer stands for.
        /// </summary>
        void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateInspectionDashboard stands for.
        /// </summary>
        void NavigateInspectionDashboard(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter = default);

        /// <summary>
        /// Opens the view NavigateInspectionSIRECausesReportNavigationView stands for.
        /// </summary>
        void NavigateInspectionSIRECausesReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string inspectionId, string vesselId);

        /// <summary>
        /// Opens the view NavigateInspectionTemplateAttachmentView stands for.
        /// </summary>
        void NavigateInspectionTemplateAttachmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateInspectorDetailsReportView stands for.
        /// </summary>
        void NavigateInspectorDetailsReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateInspectorDetailsView stands for.
        /// </summary>
        void NavigateInspectorDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateManageActionDialog stands for.
        /// </summary>
        void NavigateManageActionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateReopenInspReportView stands for.
        /// </summary>
        void NavigateReopenInspReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateSelectInspectionTemplate stands for.
        /// </summary>
        void NavigateSelectInspectionTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditActionsView stands for.
        /// </summary>
        void NavigateToAddEditActionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditAgreedStdScaleDialog stands for.
        /// </summary>
        void NavigateToAddEditAgreedStdScaleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditFindingsDialogView stands for.
        /// </summary>
        void NavigateToAddEditFindingsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditFindingsView stands for.
        /// </summary>
        void NavigateToAddEditFindingsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditInspectionCorrectiveActionDialogView stands for.
        /// </summary>
        void NavigateToAddEditInspectionCorrectiveActionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditInspectionFindingActionClosureDialogView stands for.
        /// </summary>
        void NavigateToAddEditInspectionFindingActionClosureDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAddEditOilMajorScreeningDialogView stands for.
        /// </summary>
        void NavigateToAddEditOilMajorScreeningDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAgreedStdScaleDialog stands for.
        /// </summary>
        void NavigateToAgreedStdScaleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToApplyToAllDialog stands for.
        /// </summary>
        void NavigateToApplyToAllDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateToFindingActionReopenDialogView stands for.
        /// </summary>
        void NavigateToFindingActionReopenDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToFindingsCorrectiveActionViewLinksDialogView stands for.
        /// </summary>
        void NavigateToFindingsCorrectiveActionViewLinksDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateToOutstandingFindingsView stands for.
        /// </summary>
        void NavigateToOutstandingFindingsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToUpdateDetentionDetailsDialogView stands for.
        /// </summary>
        void NavigateToUpdateDetentionDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateUpdateExecutiveSummary stands for.
        /// </summary>
        void NavigateUpdateExecutiveSummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateUpdateCaption stands for.
        /// </summary>
        void NavigateUpdateCaption(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateUpdateQuestionAnswerCommentView stands for.
        /// </summary>
        void NavigateUpdateQuestionAnswerCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateUpdateSectionRatingCommentView stands for.
        /// </summary>
        void NavigateUpdateSectionRatingCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateViewInspectionReportDetail stands for.
        /// </summary>
        void NavigateViewInspectionReportDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateViewSectionDetails stands for.
        /// </summary>
        void NavigateViewSectionDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateViewSectionPhotograph stands for.
        /// </summary>
        void NavigateViewSectionPhotograph(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateViewSeniorCrewListDialogView stands for.
        /// </summary>
        void NavigateViewSeniorCrewListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateWorkflowAlertReportView stands for.
        /// </summary>
        void NavigateWorkflowAlertReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateSelectCoverPhotograph stands for.
        /// </summary>
        void NavigateSelectCoverPhotograph(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToMultipleInspectionSectionPhotographReportView stands for.
        /// </summary>
        void NavigateToMultipleInspectionSectionPhotographReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter);
    }
}
