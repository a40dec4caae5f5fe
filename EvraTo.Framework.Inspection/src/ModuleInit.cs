/*
 * Sets up the Inspection module for the host framework by overriding the BaseModuleInit hooks.
 * GetModuleInfo gives the module its name and icon. RegisterViews ties a string key to each view
 * class, most of them with a paired view model, all under the module key "Inspection".
 * RegisterServices passes the Unity container to the base class unchanged. The three methods share
 * no state with each other, and the public static VesselId list is the one piece of state here,
 * visible to every part of the process.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Inspection.View.Analysis;
using EvraTo.Framework.Inspection.View.Start;
using EvraTo.Framework.Inspection.View.Start.Findings;
using EvraTo.Framework.Inspection.View.Start.Screenings;
using EvraTo.Framework.Inspection.View.Start.Crew;
using EvraTo.Framework.Inspection.View.Start.AddInspections;
using EvraTo.Framework.Inspection.View.Start.SupportingDocuments;
using EvraTo.Framework.Inspection.View.Start.Analysis;
using EvraTo.Framework.Inspection.View.Start.AdvancedSearch;
using EvraTo.Framework.Inspection.View.Start.InspectionComponent;
using EvraTo.Framework.Inspection.View.Start.Reports;
using EvraTo.Framework.Inspection.View.Start.Reports.ViewSectionDetail;
using EvraTo.Framework.Inspection.View.Start.ImageViewer;
using EvraTo.Framework.Inspection.ViewModel.Start;
using EvraTo.Framework.Inspection.ViewModel.Start.AddInspections;
using EvraTo.Framework.Inspection.ViewModel.Start.Analysis;
using EvraTo.Framework.Inspection.ViewModel.Start.AdvancedSearch;
using EvraTo.Framework.Inspection.ViewModel.Start.Findings;
using EvraTo.Framework.Inspection.ViewModel.Start.ImageViewer;
using EvraTo.Framework.Inspection.ViewModel.Start.InspectionComponent;
using EvraTo.Framework.Inspection.ViewModel.Start.Reports;
using EvraTo.Framework.Inspection.ViewModel.Start.Reports.ViewSectionDetail;
using EvraTo.Framework.Inspection.ViewModel.Start.Screenings;
using EvraTo.Framework.Inspection.ViewModel.Start.SubViewModels;
using EvraTo.Framework.Inspection.View.Start.Overview;
using Unity;
using EvraTo.Framework.Inspection.View.Start.InspectionFindings;
using EvraTo.Framework.Inspection.ViewModel.Start.InspectionFindings;

namespace EvraTo.Framework.Inspection
{
    /// <summary>
    /// Module entry point: supplies the module info and registers every Inspection screen under the
    /// "Inspection" module key.
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        /// <summary>
        /// The module name here is the same string, "Inspection", that RegisterViews passes as the
        /// module key for every view, so renaming it in one place alone leaves the two strings
        /// different.
        /// </summary>
        protected override ModuleInfo GetModuleInfo()
        {
            // The icon is looked up by its resource key; the third argument is passed to
            // ModuleInfo as false.
            return new ModuleInfo("Inspection", new ResourceIcon("InspectionGeometry"), false);
        }

        /// <summary>
        /// Public static mutable list, so any code can change it for the whole process.
        /// </summary>
        public static List<string> VesselId = new List<string>() { "GLAS00001546" };

        /// <summary>
        /// Each view is registered by a string name; navigation must use the exact same string, so
        /// renaming a key breaks every caller that opens that view.
        /// </summary>
        public override void RegisterViews(IModuleService moduleService)
        {
            // The two type arguments pair a view with its view model; single-argument calls
            // register a view with no view model here.
            moduleService.RegisterView<StartView, StartViewModel>("Inspection", "StartView");
            // DashboardView is registered alone, so this call supplies no view model for it.
            moduleService.RegisterView<DashboardView>("Inspection", "DashboardView");
            // The view model is named FindingsDialogViewModel, not after the view, so only these
            // type arguments fix the pair; changing either argument changes which view model backs
            // this dialog.
            moduleService.RegisterView<FindingsAddEditView, FindingsDialogViewModel>("Inspection",
                "FindingsAddEditView");
            // ActionsAddEditView pairs with ActionsDialogViewModel in the same way, so a view's
            // name alone does not tell which view model it gets.
            moduleService.RegisterView<ActionsAddEditView, ActionsDialogViewModel>("Inspection", "ActionsAddEditView");
            // Screenings follow the same pattern, with ScreeningsDialogViewModel backing
            // ScreeningsAddEditView.
            moduleService.RegisterView<ScreeningsAddEditView, ScreeningsDialogViewModel>("Inspection",
                "ScreeningsAddEditView");

            // Import and add are separate keys with separate view models, so the
            // ImportInspectionView screen is not reached through the AddInspectionView key.
            moduleService.RegisterView<ImportInspectionView, ImportInspectionViewModel>("Inspection",
                "ImportInspectionView");

            // AddInspectionView and AddEditInspectionView, registered further down, are distinct
            // keys and classes, so opening one name never shows the other screen.
            moduleService.RegisterView<AddInspectionView, AddInspectionViewModel>("Inspection", "AddInspectionView");
            // CrewTabView's constructor only calls InitializeComponent, and no view model is
            // paired here even though its file imports the Crew view model namespace.
            moduleService.RegisterView<CrewTabView>("Inspection", "CrewTabView");
            // Registered without a view model, like the crew tab above it.
            moduleService.RegisterView<SupportingDocumentsAddEditView>("Inspection", "SupportingDocumentsAddEditView");

            // The key repeats the class name exactly, and the view is paired with its own
            // AdvancedSearchViewModel.
            moduleService.RegisterView<AdvancedSearchView, AdvancedSearchViewModel>("Inspection",
                "AdvancedSearchView");

            moduleService.RegisterView<InspectionSIRECausesReportNavigationView, InspectionSIRECausesReportNavigationViewModel>("Inspection",
                    "InspectionSIRECausesReportNavigationView");

            // This view and the six analysis views after it, down to SIRERiskAnalysisView, are all
            // registered without view models.
            moduleService.RegisterView<PSCInspAnalysisView>("Inspection", "PSCInspAnalysisView");

            moduleService.RegisterView<SIREInspAnalysisSumView>("Inspection", "SIREInspAnalysisSumView");

            moduleService.RegisterView<SIREInspAnalysisNatView>("Inspection", "SIREInspAnalysisNatView");

            moduleService.RegisterView<SIREInspAnalysisPerfView>("Inspection", "SIREInspAnalysisPerfView");

            moduleService.RegisterView<InsFleetVisitationSummaryForCargoVesselView>("Inspection",
                "InsFleetVisitationSummaryForCargoVesselView");

            moduleService.RegisterView<PSCRiskAnalysisView>("Inspection", "PSCRiskAnalysisView");

            moduleService.RegisterView<SIRERiskAnalysisView>("Inspection", "SIRERiskAnalysisView");

            // RiskAnalysisStartView is paired with RiskAnalysisStartViewModel, unlike the seven
            // analysis views just above it.
            moduleService.RegisterView<RiskAnalysisStartView, RiskAnalysisStartViewModel>("Inspection",
                "RiskAnalysisStartView");

            moduleService.RegisterView<InspectionDetailsDialogView, InspectionDetailsDialogViewModel>(
                "Inspection",
                "InspectionDetailsDialogView");

            moduleService.RegisterView<ManageActionsDialogView, ManageActionsDialogViewModel>(
                "Inspection",
                "ManageActionsDialogView");

            moduleService.RegisterView<InspectionComponentStartView, InspectionComponentStartViewModel>(
                "Inspection", "InspectionComponentStartView");


            moduleService.RegisterView<SelectInspectionTemplateView, SelectInspectionTemplateViewModel>(
                "Inspection", "SelectInspectionTemplateView");

            moduleService.RegisterView<InspectionImageViewerView, InspectionImageViewerViewModel>(
                "Inspection", "InspectionImageViewerView");

            moduleService.RegisterView<UpdateExecutiveSummaryView, UpdateExecutiveSummaryViewModel>(
                "Inspection", "UpdateExecutiveSummaryView");

            moduleService.RegisterView<EditRatingsDialogView, EditRatingsDialogViewModel>(
                "Inspection", "EditRatingsDialogView");

            // The class ViewSectionDetails has no View suffix, and its key repeats the class name
            // exactly, so the key is "ViewSectionDetails" rather than a name ending in View.
            moduleService.RegisterView<ViewSectionDetails, ViewSectionDetailsViewModel>(
                "Inspection", "ViewSectionDetails");

            // ViewSectionPhotograph likewise has no View suffix, and its key equals the class
            // name.
            moduleService.RegisterView<ViewSectionPhotograph, ViewSectionPhotographViewModel>(
                "Inspection", "ViewSectionPhotograph");

            moduleService.RegisterView<SelectCoverPhotographView, SelectCoverPhotographViewModel>(
                "Inspection", "SelectCoverPhotographView");
            // The agreed-scale dialog and the add/edit agreed-scale dialog below are registered
            // under separate keys, each with its own view model.
            moduleService.RegisterView<AgreedStdScaleDialogView, AgreedStdScaleDialogViewModel>(
                "Inspection",
                "AgreedStdScaleDialogView");

            moduleService.RegisterView<AddEditAgreedScaleDialogView, AddEditAgreedScaleDialogViewModel>(
                "Inspection",
                "AddEditAgreedScaleDialogView");

            moduleService.RegisterView<ApplyToAllView, ApplyToAllViewModel>(
                "Inspection",
                "ApplyToAllView");

            moduleService.RegisterView<InspectionReportDetailView, InspectionReportDetailViewModel>(
                "Inspection",
                "InspectionReportDetailView");

            moduleService.RegisterView<UpdateSectionRatingCommentView, UpdateSectionRatingCommentViewModel>(
                "Inspection",
                "UpdateSectionRatingCommentView");

            moduleService.RegisterView<ConfirmCompleteReportNavigationView,
                ConfirmCompleteReportNavigationViewModel>("Inspection",
                                                          "ConfirmCompleteReportNavigationView");

            moduleService.RegisterView<WorkflowAlertNavigationView,
                  WorkflowAlertNavigationViewModel>("Inspection",
                                                            "WorkflowAlertNavigationView");
            // The key string is spelled "RepoenInspReportView" and differs from the class name, so
            // callers must use that exact spelling.
            moduleService.RegisterView<ReopenInspReportView,
                                        ReopenInspReportViewModel>("Inspection", "RepoenInspReportView");

            moduleService.RegisterView<InspectionTemplateAttachmentView,
                InspectionTemplateAttachmentViewModel>("Inspection",
                    "InspectionTemplateAttachmentView");

            moduleService.RegisterView<InspectionReportPrintView, InspectionReportPrintViewModel>("Inspection",
                "InspectionReportPrintView");

            moduleService.RegisterView<UpdateCaptionView, UpdateCaptionViewModel>("Inspection", "UpdateCaptionView");

            moduleService.RegisterView<DeleteInspectionReasonView, DeleteInspectionReasonViewModel>("Inspection",
                "DeleteInspectionReasonView");


            moduleService.RegisterView<ViewSeniorCrewListDialogView, ViewSeniorCrewListDialogViewModel>("Inspection",
                "ViewSeniorCrewListDialogView");

            moduleService.RegisterView<UpdateQuestionAnswerCommentView, UpdateQuestionAnswerCommentViewModel>(
                "Inspection",
                "UpdateQuestionAnswerCommentView");


            moduleService.RegisterView<AddEditInspectionView, AddEditInspectionViewModel>
                ("Inspection", "AddEditInspectionView");

            // This key and InspectorDetailsNavigationView below differ only by the word Report,
            // and each maps to its own view and view model.
            moduleService.RegisterView<InspectorDetailsReportNavigationView,
                InspectorDetailsReportNavigationViewModel>("Inspection",
                "InspectorDetailsReportNavigationView");

            moduleService.RegisterView<InspectorDetailsNavigationView, InspectorDetailsNavigationViewModel>(
                "Inspection",
                "InspectorDetailsNavigationView");

            // OutstandingFindingsView's code-behind only calls InitializeComponent, so
            // OutstandingFindingsViewModel reaches it through this pairing and not through its
            // constructor.
            moduleService.RegisterView<OutstandingFindingsView, OutstandingFindingsViewModel>("Inspection",
                                                                                              "OutstandingFindingsView");

            // AddEditFindingsDialogView is a different key and class from FindingsAddEditView
            // above and has its own view model, so the two names open different screens.
            moduleService.RegisterView<AddEditFindingsDialogView, AddEditFindingsDialogViewModel>(
                "Inspection",
                "AddEditFindingsDialogView");


            // This key and the closure dialog's key below differ only by the word Closure, and
            // each pairs with its own view model.
            moduleService.RegisterView<AddEditInspectionFindingActionDialogView,
                AddEditInspectionFindingActionDialogViewModel>("Inspection",
                "AddEditInspectionFindingActionDialogView");

            moduleService.RegisterView<AddEditInspectionFindingActionClosureDialogView, AddEditInspectionFindingActionClosureDialogViewModel>("Inspection",
                "AddEditInspectionFindingActionClosureDialogView");

            moduleService.RegisterView<UpdateDetentionDetailsDialogView,
                        UpdateDetentionDetailsDialogViewModel>
                        ("Inspection", "UpdateDetentionDetailsDialogView");

            moduleService.RegisterView<FindingsCorrectiveActionViewLinksDialogView,
                FindingsCorrectiveActionViewLinksDialogViewModel>("Inspection",
                "FindingsCorrectiveActionViewLinksDialogView");

            // FindingActionReopenDialogView and ReopenFindingDialogView below are separate keys
            // for separate views and view models.
            moduleService.RegisterView<FindingActionReopenDialogView,
                FindingActionReopenDialogViewModel>("Inspection",
                    "FindingActionReopenDialogView");

            moduleService.RegisterView<ReopenFindingDialogView, ReopenFindingDialogViewModel>("Inspection", "ReopenFindingDialogView");

            // The key is "AddEditOilMajorScreeningDialogView", singular, and differs from the view
            // class name "...ScreeningsDialogView".
            moduleService.RegisterView<AddEditOilMajorScreeningsDialogView,
                AddEditOilMajorScreeningsDialogViewModel>("Inspection", "AddEditOilMajorScreeningDialogView");

            // Registered last; order only matters if the module service rejects or replaces
            // duplicate keys, and every key here is distinct.
            moduleService.RegisterView<MultipleInspectionSectionPhotographReportView,
    MultipleInspectionSectionPhotographReportViewModel>("Inspection", "MultipleInspectionSectionPhotographReportView");

        }

        /// <summary>
        /// Adds no services of its own and simply defers to the base registration.
        /// </summary>
        protected override void RegisterServices(IUnityContainer container)
        {
            // Calling the base here keeps whatever the base class registers; without this call the
            // override would replace that registration with nothing.
            base.RegisterServices(container);
        }
    }
}
