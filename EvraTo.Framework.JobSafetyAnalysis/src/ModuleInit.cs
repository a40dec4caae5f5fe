/*
 * Plugs the job safety analysis module into the host's module framework by overriding two members
 * of BaseModuleInit. GetModuleInfo describes the module by name and icon, and RegisterViews binds
 * each of the module's views, usually paired with its view model, to a string name under
 * Constant.ModuleName. Most names are string literals, while a few come from a separate Constants
 * class. Registered names do not always match the type names, so the string passed here, not the
 * class name, is the name a view is registered under.
 */
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;

namespace EvraTo.Framework.JobSafetyAnalysis
{
    using Common.Model;
    using Common.Model.Icons;
    using Common.Services;
    using Common.ViewModel;
    using View;
    using View.Start.JobSafetyAnalysis;
    using View.Start.JobSafetyAnalysis.AddJob;
    using View.Start.JobSafetyAnalysis.ApproveJob;
    using View.Start.JobSafetyAnalysis.FCM;
    using View.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails;
    using View.Start.JobSafetyAnalysis.JsaSearch;
    using View.Start.JobSafetyAnalysis.JSAReports;
    using View.Start.JobSafetyAnalysis.JSASummaryTab;
    using View.Start.JobSafetyAnalysis.SimultaneousJobs;
    using View.Start.JobSafetyAnalysis.ViewLibrary;
    using ViewModel;
    using ViewModel.Start.JobSafetyAnalysis;
    using ViewModel.Start.JobSafetyAnalysis.AddJob;
    using ViewModel.Start.JobSafetyAnalysis.ApproveJob;
    using ViewModel.Start.JobSafetyAnalysis.FCM;
    using ViewModel.Start.JobSafetyAnalysis.JobSafetyAnalysisDetails;
    using ViewModel.Start.JobSafetyAnalysis.JsaSearch;
    using ViewModel.Start.JobSafetyAnalysis.JSAReports;
    using ViewModel.Start.JobSafetyAnalysis.JSASummaryTab;
    using ViewModel.Start.JobSafetyAnalysis.SimultaneousJobs;
    using ViewModel.Start.JobSafetyAnalysis.ViewLibrary;

    /// <summary>
    ///     Class for loading and displaying a module
    /// </summary>
    public class ModuleInit : BaseModuleInit
    {
        #region Methods

        /// <summary>
        ///     Get the module information
        /// </summary>
        /// <returns>The module information</returns>
        protected override ModuleInfo GetModuleInfo()
        {
            // The module name is the same Constant.ModuleName used as the key in every
            // registration below; the icon is named by the string "JobSafetyAnalysisGeometry" and
            // the third argument is passed as false.
            return new ModuleInfo(Constant.ModuleName,
                new ResourceIcon("JobSafetyAnalysisGeometry"), false);
        }

        /// <summary>
        ///     Register views
        /// </summary>
        /// <param name="moduleService">The module service</param>
        public override void RegisterViews(IModuleService moduleService)
        {
            // Each call takes the view type, optionally a view-model type, the module key and a
            // view name; a lookup must use the view name exactly as written here.
            moduleService.RegisterView<JobSafetyAnalysisStartView, JobSafetyAnalysisStartViewModel>(Constant.ModuleName, "JobSafetyAnalysisStartView");
            moduleService.RegisterView<JobSafetyAnalysisLandingView, JobSafetyAnalysisLandingViewModel>(Constant.ModuleName, "JobSafetyAnalysisLandingView");
            // Uses the single-type overload, so no view model is bound to this view at
            // registration.
            moduleService.RegisterView<JobSafetyAnalysisListDetailView>(Constant.ModuleName, "JobSafetyAnalysisListDetailView");
            moduleService.RegisterView<OverdueClosureAlertNavigationView, OverdueClosureAlertNavigationViewModel>(Constant.ModuleName, "OverdueClosureAlertNavigationView");
            moduleService.RegisterView<CreateJobWizardView, CreateJobWizardViewModel>(Constant.ModuleName, "CreateJobWizardView");
            moduleService.RegisterView<AddEditCrew, AddEditCrewViewModel>(Constant.ModuleName, "AddEditCrew");
            moduleService.RegisterView<JSAMapComponentView, JSAMapComponentViewModel>(Constant.ModuleName, "JSAMapComponentView");
            moduleService.RegisterView<AddEditHazardView, AddEditHazardViewModel>(Constant.ModuleName, "AddEditHazardView");
            moduleService.RegisterView<MapRiskAssessmentDialogView, MapRiskAssessmentDialogViewModel>(Constant.ModuleName, "MapRiskAssessmentDialogView");
            moduleService.RegisterView<AddEditHazardDialogView, AddEditHazardDialogViewModel>(Constant.ModuleName, "AddEditHazardDialogView");
            // The registered name "CloseJobSafetyAnalysisView" omits the "Dialog" of the type
            // name.
            moduleService.RegisterView<CloseJobSafetyAnalysisDialogView, CloseJobSafetyAnalysisDialogViewModel>(Constant.ModuleName, "CloseJobSafetyAnalysisView");
            moduleService.RegisterView<CancelJobDialogView, CancelJobDialogViewModel>(Constant.ModuleName, "CancelJobDialogView");
            // This name, and those on the next few registrations, comes from the Constants class,
            // not the module's own Constant class, so its value is set outside this file.
            moduleService.RegisterView<AttachmentNavigationView, AttachmentNavigationViewModel>(Constant.ModuleName, Constants.AttachmentNavigationView);
            moduleService.RegisterView<JobSafetyAnalysisSystemAreaTreeView, JobSafetyAnalysisSystemAreaTreeViewModel>(Constant.ModuleName, Constants.JobSafetyAnalysisSystemAreaTreeView);
            moduleService.RegisterView<JobSafetyAnalysisApproveJobDialogView, JobSafetyAnalysisApproveJobDialogViewModel>(Constant.ModuleName, Constants.JobSafetyAnalysisApproveJobDialogView);
            // The view type says "Hazards" but its view model says "Hazard"; the pairing is fixed
            // only by this call.
            moduleService.RegisterView<HazardsIdentificationDialogView, HazardIdentificationDialogViewModel>(Constant.ModuleName, Constants.HazardsIdentificationDialogView);
            moduleService.RegisterView<AddFCMDialogView, AddFCMDialogViewModel>(Constant.ModuleName, "AddFCMDialogView");
            moduleService.RegisterView<EditCrewView, EditCrewViewModel>(Constant.ModuleName, Constants.EditCrewView);
            // The view type has no "View" suffix, but it is registered as
            // "EditJSAOfficeCommentsView".
            moduleService.RegisterView<EditJSAOfficeComments, EditJSAOfficeCommentsViewModel>(Constant.ModuleName, "EditJSAOfficeCommentsView");
            moduleService.RegisterView<SimultaneousJobsDialogView, SimultaneousJobsDialogViewModel>(Constant.ModuleName, "SimultaneousJobsDialogView");
            moduleService.RegisterView<WizardSimultaneousJobDialogView, WizardSimultaneousJobDialogViewModel>(Constant.ModuleName, "WizardSimultaneousJobDialogView");
            moduleService.RegisterView<JsaSearchDialogView, JsaSearchDialogViewModel>(Constant.ModuleName, "JsaSearchDialogView");
            moduleService.RegisterView<JSAPendingWOReportView, JSAPendingWOReportViewModel>(Constant.ModuleName, "JSAPendingWOReportView");
            moduleService.RegisterView<JSAComponentDetailsDialogView, JSAComponentDetailsDialogViewModel>(Constant.ModuleName, "JSAComponentDetailsDialogView");
            moduleService.RegisterView<JSAPossibleScenariosDialogView, JSAPossibleScenariosDialogViewModel>(Constant.ModuleName, "JSAPossibleScenariosDialogView");
            moduleService.RegisterView<CreateJsaFromLibraryDialogView, CreateJsaFromLibraryDialogViewModel>(Constant.ModuleName, "CreateJsaFromLibraryDialogView");
            moduleService.RegisterView<ViewLibraryStartView, ViewLibraryStartViewModel>(Constant.ModuleName, "ViewLibraryStartView");
            moduleService.RegisterView<AcknowledgeCrewDetailsView, AcknowledgeCrewDetailsViewModel>(Constant.ModuleName, "AcknowledgeCrewDetailsView");
            moduleService.RegisterView<JSAAcknowledgeToolBoxTalkDialogView, JSAAcknowledgeToolBoxTalkDialogViewModel>(Constant.ModuleName, "JSAAcknowledgeToolBoxTalkDialogView");
            moduleService.RegisterView<JSAAcknowledgeToolBoxTalkLoginDialogView, JSAAcknowledgeToolBoxTalkLoginDialogViewModel>(Constant.ModuleName, "JSAAcknowledgeToolBoxTalkLoginDialogView");

            // The last registration; a new view needs its own RegisterView call in this method to
            // be registered at all.
            moduleService.RegisterView<CompleteTaskDialogView, CompleteTaskDialogViewModel>(Constant.ModuleName, "CompleteTaskDialogView");

        }

        #endregion
    }

}
