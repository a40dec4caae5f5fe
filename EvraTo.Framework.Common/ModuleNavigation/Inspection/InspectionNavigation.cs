using System.Collections.Generic;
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
            Navigate("InsFleetVisitationSummaryForCargoVesselView", navigationContext);
        }

        /// <inheritdoc />
        public void InspectionNavigateStart(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter)
        {
            Navigate(nameof(InspectionNavigateStart), parameter);
        }

        /// <inheritdoc />
        public void InspectionNavigateStartExisting(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter)
        {
            Navigate("StartView", parameter);
        }

        /// <inheritdoc />
        public void InspectionPSCNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(InspectionPSCNavigateAnalysis), navigationContext);
        }

        /// <inheritdoc />
        public void InspectionPSCRiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate("PSCRiskAnalysisView", navigationContext);
        }

        /// <inheritdoc />
        public void InspectionRiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate("RiskAnalysisStartView", navigationContext);
        }

        /// <inheritdoc />
        public void InspectionSIRENatNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number, int number2, System.Collections.Generic.List<string> items)
        {
            Navigate("SIREInspAnalysisNatView", navigationContext, number, number2, items);
        }

        /// <inheritdoc />
        public void InspectionSIRENavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate("SIREInspAnalysisSumView", navigationContext);
        }

        /// <inheritdoc />
        public void InspectionSIREPerfNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int number, int number2, System.Collections.Generic.List<string> items)
        {
            Navigate("SIREInspAnalysisPerfView", navigationContext, number, number2, items);
        }

        /// <inheritdoc />
        public void InspectionSIRERiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate("SIRERiskAnalysisView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateAddEditInspectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateAddEditInspectionDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateConfirmCompleteReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateConfirmCompleteReportView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDeleteInspectionReason(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateDeleteInspectionReason), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditRatings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateEditRatings), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate("InspectionImageViewerView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectionDashboard(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter = default)
        {
            Navigate("DashboardView", parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectionSIRECausesReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2)
        {
            Navigate(nameof(NavigateInspectionSIRECausesReportNavigationView), navigationContext, new Dictionary<string, object> { { "InspectionId", text }, { "VesselId", text2 } });
        }

        /// <inheritdoc />
        public void NavigateInspectionTemplateAttachmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateInspectionTemplateAttachmentView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectorDetailsReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateInspectorDetailsReportView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectorDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateInspectorDetailsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateManageActionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateManageActionDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReopenInspReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate("RepoenInspReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSelectInspectionTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateSelectInspectionTemplate), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditActionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToAddEditActionsView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAgreedStdScaleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate("AddEditAgreedScaleDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToAddEditFindingsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToAddEditFindingsDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToAddEditFindingsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate("FindingsAddEditView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInspectionCorrectiveActionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate("AddEditInspectionFindingActionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInspectionFindingActionClosureDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditInspectionFindingActionClosureDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditOilMajorScreeningDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAddEditOilMajorScreeningDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAgreedStdScaleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToAgreedStdScaleDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToApplyToAllDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateToApplyToAllDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateToFindingActionReopenDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToFindingActionReopenDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToFindingsCorrectiveActionViewLinksDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToFindingsCorrectiveActionViewLinksDialogView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToOutstandingFindingsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToOutstandingFindingsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateDetentionDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToUpdateDetentionDetailsDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateExecutiveSummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateUpdateExecutiveSummary), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateCaption(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateUpdateCaption), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateQuestionAnswerCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateUpdateQuestionAnswerCommentView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateSectionRatingCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateUpdateSectionRatingCommentView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewInspectionReportDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateViewInspectionReportDetail), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewSectionDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateViewSectionDetails), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewSectionPhotograph(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateViewSectionPhotograph), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewSeniorCrewListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateViewSeniorCrewListDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateWorkflowAlertReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateWorkflowAlertReportView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSelectCoverPhotograph(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateSelectCoverPhotograph), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMultipleInspectionSectionPhotographReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            Navigate(nameof(NavigateToMultipleInspectionSectionPhotographReportView), navigationContext, parameter);
        }
    }
}
