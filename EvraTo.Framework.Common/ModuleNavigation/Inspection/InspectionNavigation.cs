/*
 * Turns each call of the Inspection navigation contract into one call of the inherited
 * NavigateToView, with the module name "Inspection", a fixed view key and the caller's context and
 * parameter. The constructor hands the same "Inspection" name and the module service to the base
 * class. The class holds no fields, so its methods can be called in any order. Most methods pass
 * their parameter on unchanged. The SIRE Nat and Perf analysis methods and the SIRE causes report
 * build their parameter from plain arguments, and the start and dashboard methods pass no
 * navigation context.
 */
using System;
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
            // Only the context is passed and there is no view parameter, so the view gets nothing
            // beyond what the context carries.
            NavigateToView("Inspection", "InsFleetVisitationSummaryForCargoVesselView", navigationContext);
        }

        /// <inheritdoc />
        public void InspectionNavigateStart(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter)
        {
            // The start parameter goes where the other methods pass a navigation context, so no
            // context reaches the start view from here.
            NavigateToView("Inspection", "StartView", parameter);
        }

        /// <inheritdoc />
        public void InspectionNavigateStartExisting(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter)
        {
            // This call is the same as the one in InspectionNavigateStart, key and argument alike.
            // Whether an existing inspection is started can only follow from what the caller puts
            // into the parameter.
            NavigateToView("Inspection", "StartView", parameter);
        }

        /// <inheritdoc />
        public void InspectionPSCNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Only the context is passed. The key starts with "PSCInsp" and must not be mixed up
            // with the "PSCRisk" key in the next method.
            NavigateToView("Inspection", "PSCInspAnalysisView", navigationContext);
        }

        /// <inheritdoc />
        public void InspectionPSCRiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // This key differs from the one above only after "PSC", and that string alone decides
            // which analysis opens.
            NavigateToView("Inspection", "PSCRiskAnalysisView", navigationContext);
        }

        /// <inheritdoc />
        public void InspectionRiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // The key names a start view while the method names an analysis. The string, not the
            // method name, picks the target.
            NavigateToView("Inspection", "RiskAnalysisStartView", navigationContext);
        }

        /// <inheritdoc />
        public void InspectionSIRENatNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int quarter, int year, System.Collections.Generic.List<string> versionsSelected)
        {
            // The quarter and year are packed as named pairs in Item1 and the version list is
            // Item2 of the tuple. For example, quarter 3 gives ("QuarterParameter", 3). No range
            // check is made here, so any int gets through. The list is stored by reference, not
            // copied.
            NavigateToView("Inspection", "SIREInspAnalysisNatView", navigationContext, Tuple.Create(new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>("QuarterParameter", quarter), new KeyValuePair<string, int>("YearParameter", year) }, versionsSelected));
        }

        /// <inheritdoc />
        public void InspectionSIRENavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Unlike the Nat and Perf variants, the summary analysis gets no quarter, year or
            // versions. It gets only the context.
            NavigateToView("Inspection", "SIREInspAnalysisSumView", navigationContext);
        }

        /// <inheritdoc />
        public void InspectionSIREPerfNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, int quarter, int year, System.Collections.Generic.List<string> versionsSelected)
        {
            // The tuple has the same shape and keys as in InspectionSIRENatNavigateAnalysis. A
            // view that reads one of them expects this layout, so a change to the pairs or their
            // key strings must be made in both places.
            NavigateToView("Inspection", "SIREInspAnalysisPerfView", navigationContext, Tuple.Create(new List<KeyValuePair<string, int>> { new KeyValuePair<string, int>("QuarterParameter", quarter), new KeyValuePair<string, int>("YearParameter", year) }, versionsSelected));
        }

        /// <inheritdoc />
        public void InspectionSIRERiskNavigateAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Only the context is passed, like the other risk analysis entries.
            NavigateToView("Inspection", "SIRERiskAnalysisView", navigationContext);
        }

        /// <inheritdoc />
        public void NavigateAddEditInspectionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // Because the parameter is typed object, any value, null included, is forwarded
            // without a check. The receiving view has to test its type itself.
            NavigateToView("Inspection", "AddEditInspectionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateConfirmCompleteReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key contains "Navigation", which the method name lacks. Renaming the method does
            // not change the target, but editing this string does.
            NavigateToView("Inspection", "ConfirmCompleteReportNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateDeleteInspectionReason(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The InspectionNavigationParameter is forwarded as it is; this class sets none of its
            // contents.
            NavigateToView("Inspection", "DeleteInspectionReasonView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditRatings(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The dictionary's keys are agreed only between the caller and the dialog. Nothing
            // here adds, checks or removes entries.
            NavigateToView("Inspection", "EditRatingsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateImageViewer(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key carries an "Inspection" prefix that the method name does not, so the two
            // cannot be matched by name alone.
            NavigateToView("Inspection", "InspectionImageViewerView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectionDashboard(EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionsStartParameters parameter = default)
        {
            // Called without an argument, the parameter is the default of its type and is still
            // forwarded. As with the start methods, no navigation context is passed.
            NavigateToView("Inspection", "DashboardView", parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectionSIRECausesReportNavigationView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string inspectionId, string vesselId)
        {
            // The two ids are wrapped in a new dictionary under fixed keys. For example, ids "A"
            // and "B" give { "InspectionId": "A", "VesselId": "B" }. Null ids are stored as null
            // values without a check. The view must read exactly these key strings.
            NavigateToView("Inspection", "InspectionSIRECausesReportNavigationView", navigationContext, new Dictionary<string, object> { { "InspectionId", inspectionId }, { "VesselId", vesselId } });
        }

        /// <inheritdoc />
        public void NavigateInspectionTemplateAttachmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The parameter is passed through unchanged to the template attachment view.
            NavigateToView("Inspection", "InspectionTemplateAttachmentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectorDetailsReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The report variant uses a different key from NavigateInspectorDetailsView below.
            // Both end in "NavigationView".
            NavigateToView("Inspection", "InspectorDetailsReportNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateInspectorDetailsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // This key differs from the report key above only by "Report", so the two must be kept
            // apart when either is edited.
            NavigateToView("Inspection", "InspectorDetailsNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateManageActionDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key says "Actions" in the plural while the method name says "Action". Only the
            // string counts.
            NavigateToView("Inspection", "ManageActionsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateReopenInspReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key must match the view's name letter for letter as written here, even where it
            // reads differently from the method name.
            NavigateToView("Inspection", "RepoenInspReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSelectInspectionTemplate(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The parameter is forwarded unchanged to the template selection view.
            NavigateToView("Inspection", "SelectInspectionTemplateView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditActionsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The words in the key come in a different order from the method name
            // ("ActionsAddEdit" against "AddEditActions").
            NavigateToView("Inspection", "ActionsAddEditView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditAgreedStdScaleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The key drops "Std" from the method name and adds "View". The string decides the
            // target.
            NavigateToView("Inspection", "AddEditAgreedScaleDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditFindingsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // This dialog key and the "FindingsAddEditView" key in the next method lead to two
            // different views, so the two findings methods cannot be swapped.
            NavigateToView("Inspection", "AddEditFindingsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditFindingsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // This is the non-dialog findings view, reached with the same untyped parameter as the
            // dialog above.
            NavigateToView("Inspection", "FindingsAddEditView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInspectionCorrectiveActionDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The method speaks of a corrective action but the key names a finding action dialog.
            // The key alone picks which view opens.
            NavigateToView("Inspection", "AddEditInspectionFindingActionDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditInspectionFindingActionClosureDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The closure dialog key matches the method name except for the "NavigateTo" prefix.
            NavigateToView("Inspection", "AddEditInspectionFindingActionClosureDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAddEditOilMajorScreeningDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The InspectionNavigationParameter is forwarded as it is to the screening dialog.
            NavigateToView("Inspection", "AddEditOilMajorScreeningDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAgreedStdScaleDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // Compared with the add/edit key in NavigateToAddEditAgreedStdScaleDialog, this key
            // keeps "Std". The two dialogs get the same dictionary type but have separate keys.
            NavigateToView("Inspection", "AgreedStdScaleDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToApplyToAllDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The key leaves out "Dialog" although the method name has it.
            NavigateToView("Inspection", "ApplyToAllView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToFindingActionReopenDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The parameter is passed through unchanged to the reopen dialog.
            NavigateToView("Inspection", "FindingActionReopenDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToFindingsCorrectiveActionViewLinksDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is typed object, so, as with the other object-typed entries, its type
            // is left to the view to check.
            NavigateToView("Inspection", "FindingsCorrectiveActionViewLinksDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToOutstandingFindingsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The InspectionNavigationParameter is forwarded unchanged to the outstanding findings
            // view.
            NavigateToView("Inspection", "OutstandingFindingsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToUpdateDetentionDetailsDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key matches the method name except for the "NavigateTo" prefix.
            NavigateToView("Inspection", "UpdateDetentionDetailsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateExecutiveSummary(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key adds "View" to the method name's wording.
            NavigateToView("Inspection", "UpdateExecutiveSummaryView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateCaption(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The parameter is forwarded unchanged to the caption view.
            NavigateToView("Inspection", "UpdateCaptionView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateQuestionAnswerCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key matches the method name except for the "Navigate" prefix.
            NavigateToView("Inspection", "UpdateQuestionAnswerCommentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateUpdateSectionRatingCommentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key matches the method name except for the "Navigate" prefix. It is distinct
            // from the question comment key above.
            NavigateToView("Inspection", "UpdateSectionRatingCommentView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewInspectionReportDetail(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key drops the leading "View" from the method name and ends in "DetailView".
            NavigateToView("Inspection", "InspectionReportDetailView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewSectionDetails(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // This key has no "View" suffix, unlike most keys in this class.
            NavigateToView("Inspection", "ViewSectionDetails", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewSectionPhotograph(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // This key has no "View" suffix either. It differs from the section details key only
            // in its last word.
            NavigateToView("Inspection", "ViewSectionPhotograph", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateViewSeniorCrewListDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key matches the method name except for the "Navigate" prefix.
            NavigateToView("Inspection", "ViewSeniorCrewListDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateWorkflowAlertReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key names a workflow alert navigation view, not the report wording of the method
            // name.
            NavigateToView("Inspection", "WorkflowAlertNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSelectCoverPhotograph(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The parameter is forwarded unchanged to the cover photograph selection view.
            NavigateToView("Inspection", "SelectCoverPhotographView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToMultipleInspectionSectionPhotographReportView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.Inspection.InspectionNavigationParameter parameter)
        {
            // The key matches the method name except for the "NavigateTo" prefix.
            NavigateToView("Inspection", "MultipleInspectionSectionPhotographReportView", navigationContext, parameter);
        }
    }
}
