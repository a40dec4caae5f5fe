using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis
{
    /// <summary>
    /// The navigation of the JobSafetyAnalysis area: each method opens the registered view its name stands for.
    /// </summary>
    public class JobSafetyAnalysisNavigation : BaseModuleNavigation, IJobSafetyAnalysisNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public JobSafetyAnalysisNavigation(IModuleService moduleService)
            : base("JobSafetyAnalysis", moduleService)
        {
        }

        /// <inheritdoc />
        public void JSAPendingWOReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(JSAPendingWOReportDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateAddCrew), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCancelJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateCancelJobSafetyAnalysis), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCloseJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateCloseJobSafetyAnalysis), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCreateJobWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateCreateJobWizardView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditJSACommentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateEditJSACommentsView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateEditJobSafetyAnalysis), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items, object value, bool flag)
        {
            Navigate(nameof(NavigateFileAttachments), navigationContext, text, text2, items, value, flag);
        }

        /// <inheritdoc />
        public void NavigateJobSafetyAnalysisView(object value)
        {
            Navigate(nameof(NavigateJobSafetyAnalysisView), value);
        }

        /// <inheritdoc />
        public void NavigateLandingPage()
        {
            Navigate(nameof(NavigateLandingPage));
        }

        /// <inheritdoc />
        public void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.List<string> items, object value, string text3)
        {
            Navigate(nameof(NavigateMapComponent), navigationContext, text, text2, items, value, text3);
        }

        /// <inheritdoc />
        public void NavigateMapRiskAssessmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateMapRiskAssessmentView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOverdueClosureAlertView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateOverdueClosureAlertView), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSearchJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            Navigate(nameof(NavigateSearchJobs), navigationContext, text, text2, text3);
        }

        /// <inheritdoc />
        public void NavigateSimultaneousJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateSimultaneousJobsDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateSystemArea(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            Navigate(nameof(NavigateSystemArea), navigationContext, value, value2);
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeCrewDetailsViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAcknowledgeCrewDetailsViewDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeToolBoxTalkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAcknowledgeToolBoxTalkDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeToolBoxTalkLoginDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateToAcknowledgeToolBoxTalkLoginDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCompleteTaskDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCompleteTaskDialogView), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCreateJsaFromLibraryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateToCreateJsaFromLibraryDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkedComponentDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            Navigate(nameof(NavigateToLinkedComponentDetailsDialog), navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToPossibleScenariosDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateToPossibleScenariosDialog), navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewLibraryStartView(EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            Navigate(nameof(NavigateToViewLibraryStartView), parameter);
        }

        /// <inheritdoc />
        public void NavigateWizardSimultaneousJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            Navigate(nameof(NavigateWizardSimultaneousJobsDialog), navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigationAddEditHazard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, string text3)
        {
            Navigate(nameof(NavigationAddEditHazard), navigationContext, text, text2, value, text3);
        }

        /// <inheritdoc />
        public void NavigationAddFCMDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, int number, string text2)
        {
            Navigate(nameof(NavigationAddFCMDialog), navigationContext, text, value, value2, number, text2);
        }

        /// <inheritdoc />
        public void NavigationHazardsIdentification(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            Navigate(nameof(NavigationHazardsIdentification), navigationContext);
        }
    }
}
