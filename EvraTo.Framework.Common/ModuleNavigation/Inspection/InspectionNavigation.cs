using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.Inspection
{
    /// <summary>
    /// The navigation of the Inspection area: each method opens the registered view its name stands for.
    /// </summary>
    public class InspectionNavigation : BaseModuleNavigation, IInspectionNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public InspectionNavigation(IModuleService moduleService)
            : base("Inspection", moduleService)
        {
        }

        /// <inheritdoc />
        public void InspectionFleetVisitationSummaryForCargoVessel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(InspectionFleetVisitationSummaryForCargoVessel), navigationContext);
        }

        /// <inheritdoc />
        public void InspectionNavigateStart(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters inspectionsStartParameters)
        {
            Navigate(nameof(InspectionNavigateStart), inspectionsStartParameters);
        }

        /// <inheritdoc />
        public void InspectionNavigateStartExisting(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters inspectionsStartParameters)
        {
            Navigate(nameof(InspectionNavigateStartExisting), inspectionsStartParameters);
        }

        /// <inheritdoc />
        public void InspectionPSCNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(InspectionPSCNavigateAnalysis), navigationContext);
        }

        /// <inheritdoc />
        public void InspectionPSCRiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(InspectionPSCRiskNavigateAnalysis), navigationContext);
        }

        /// <inheritdoc />
        public void InspectionRiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(InspectionRiskNavigateAnalysis), navigationContext);
        }

        /// <inheritdoc />
        public void InspectionSIRENatNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number, int number2, System.Collections.Generic.List<string> list)
        {
            Navigate(nameof(InspectionSIRENatNavigateAnalysis), navigationContext, number, number2, list);
        }

        /// <inheritdoc />
        public void InspectionSIRENavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(InspectionSIRENavigateAnalysis), navigationContext);
        }

        /// <inheritdoc />
        public void InspectionSIREPerfNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number, int number2, System.Collections.Generic.List<string> list)
        {
            Navigate(nameof(InspectionSIREPerfNavigateAnalysis), navigationContext, number, number2, list);
        }

        /// <inheritdoc />
        public void InspectionSIRERiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(InspectionSIRERiskNavigateAnalysis), navigationContext);
        }

        /// <inheritdoc />
        public void NavigateAddEditInspectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAddEditInspectionDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateConfirmCompleteReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateConfirmCompleteReportView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateDeleteInspectionReason(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateDeleteInspectionReason), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateEditRatings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateEditRatings), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateImageViewer), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateInspectionDashboard(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters inspectionsStartParameters = default)
        {
            Navigate(nameof(NavigateInspectionDashboard), inspectionsStartParameters);
        }

        /// <inheritdoc />
        public void NavigateInspectionTemplateAttachmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateInspectionTemplateAttachmentView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateInspectorDetailsReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateInspectorDetailsReportView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateInspectorDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateInspectorDetailsView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateManageActionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateManageActionDialog), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateReopenInspReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateReopenInspReportView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateSelectInspectionTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateSelectInspectionTemplate), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditActionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToAddEditActionsView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAgreedStdScaleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToAddEditAgreedStdScaleDialog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToAddEditFindingsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToAddEditFindingsDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToAddEditFindingsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToAddEditFindingsView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInspectionCorrectiveActionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateToAddEditInspectionCorrectiveActionDialogView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInspectionFindingActionClosureDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateToAddEditInspectionFindingActionClosureDialogView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditOilMajorScreeningDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateToAddEditOilMajorScreeningDialogView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToAgreedStdScaleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToAgreedStdScaleDialog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToApplyToAllDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> dictionary)
        {
            Navigate(nameof(NavigateToApplyToAllDialog), navigationContext, dictionary);
        }

        /// <inheritdoc />
        public void NavigateToFindingActionReopenDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateToFindingActionReopenDialogView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToFindingsCorrectiveActionViewLinksDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToFindingsCorrectiveActionViewLinksDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToOutstandingFindingsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateToOutstandingFindingsView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateDetentionDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateToUpdateDetentionDetailsDialogView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateCaption(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateUpdateCaption), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateQuestionAnswerCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateUpdateQuestionAnswerCommentView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateSectionRatingCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateUpdateSectionRatingCommentView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateViewInspectionReportDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateViewInspectionReportDetail), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateViewSectionDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateViewSectionDetails), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateViewSectionPhotograph(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateViewSectionPhotograph), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateViewSeniorCrewListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateViewSeniorCrewListDialogView), navigationContext, inspectionNavigationParameter);
        }

        /// <inheritdoc />
        public void NavigateWorkflowAlertReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter inspectionNavigationParameter)
        {
            Navigate(nameof(NavigateWorkflowAlertReportView), navigationContext, inspectionNavigationParameter);
        }
    }
}
