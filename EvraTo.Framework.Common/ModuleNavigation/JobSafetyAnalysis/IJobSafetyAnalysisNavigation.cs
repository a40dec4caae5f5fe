namespace EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis
{
    /// <summary>
    /// Opens the views of the JobSafetyAnalysis area.
    /// </summary>
    public interface IJobSafetyAnalysisNavigation
    {
        /// <summary>
        /// Opens the view JSAPendingWOReportDialog stands for.
        /// </summary>
        void JSAPendingWOReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateAddCrew stands for.
        /// </summary>
        void NavigateAddCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateCancelJobSafetyAnalysis stands for.
        /// </summary>
        void NavigateCancelJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateCloseJobSafetyAnalysis stands for.
        /// </summary>
        void NavigateCloseJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateCreateJobWizardView stands for.
        /// </summary>
        void NavigateCreateJobWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateEditJSACommentsView stands for.
        /// </summary>
        void NavigateEditJSACommentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateEditJobSafetyAnalysis stands for.
        /// </summary>
        void NavigateEditJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateFileAttachments stands for.
        /// </summary>
        void NavigateFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string jobId, System.Collections.Generic.IEnumerable<string> filesToUpload, object parentId, bool isAttachmentTabModeEnable);

        /// <summary>
        /// Opens the view NavigateJobSafetyAnalysisView stands for.
        /// </summary>
        void NavigateJobSafetyAnalysisView(object parameter);

        /// <summary>
        /// Opens the view NavigateLandingPage stands for.
        /// </summary>
        void NavigateLandingPage();

        /// <summary>
        /// Opens the view NavigateMapComponent stands for.
        /// </summary>
        void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, System.Collections.Generic.List<string> componentIdList, object componentCategory, string vlkIdModule);

        /// <summary>
        /// Opens the view NavigateMapRiskAssessmentView stands for.
        /// </summary>
        void NavigateMapRiskAssessmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateOverdueClosureAlertView stands for.
        /// </summary>
        void NavigateOverdueClosureAlertView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter);

        /// <summary>
        /// Opens the view NavigateSearchJobs stands for.
        /// </summary>
        void NavigateSearchJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, string parentId);

        /// <summary>
        /// Opens the view NavigateSimultaneousJobsDialog stands for.
        /// </summary>
        void NavigateSimultaneousJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigateSystemArea stands for.
        /// </summary>
        void NavigateSystemArea(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object vesselName);

        /// <summary>
        /// Opens the view NavigateToAcknowledgeCrewDetailsViewDialog stands for.
        /// </summary>
        void NavigateToAcknowledgeCrewDetailsViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAcknowledgeToolBoxTalkDialogView stands for.
        /// </summary>
        void NavigateToAcknowledgeToolBoxTalkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToAcknowledgeToolBoxTalkLoginDialogView stands for.
        /// </summary>
        void NavigateToAcknowledgeToolBoxTalkLoginDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCompleteTaskDialogView stands for.
        /// </summary>
        void NavigateToCompleteTaskDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToCreateJsaFromLibraryDialog stands for.
        /// </summary>
        void NavigateToCreateJsaFromLibraryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToLinkedComponentDetailsDialog stands for.
        /// </summary>
        void NavigateToLinkedComponentDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object componentList);

        /// <summary>
        /// Opens the view NavigateToPossibleScenariosDialog stands for.
        /// </summary>
        void NavigateToPossibleScenariosDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateToViewLibraryStartView stands for.
        /// </summary>
        void NavigateToViewLibraryStartView(EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter);

        /// <summary>
        /// Opens the view NavigateWizardSimultaneousJobsDialog stands for.
        /// </summary>
        void NavigateWizardSimultaneousJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter);

        /// <summary>
        /// Opens the view NavigationAddEditHazard stands for.
        /// </summary>
        void NavigationAddEditHazard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string jobId, object selectedHazard, string popUpOrigin);

        /// <summary>
        /// Opens the view NavigationAddFCMDialog stands for.
        /// </summary>
        void NavigationAddFCMDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object riskAssessmentVesselId, object selectedHazard, int maxHazardNumber, string popUpOrigin);

        /// <summary>
        /// Opens the view NavigationHazardsIdentification stands for.
        /// </summary>
        void NavigationHazardsIdentification(EvraTo.Framework.Common.Services.INavigationContext navigationContext);
    }
}
