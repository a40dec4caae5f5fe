using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis
{
    /// <summary>
    /// The navigation of the JobSafetyAnalysis area: each method opens the registered view its name stands for, or the view it names
    /// where the method name and the view name differ.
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
            NavigateToView("JobSafetyAnalysis", "JSAPendingWOReportView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateAddCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "AddEditCrew", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCancelJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "CancelJobDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCloseJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("JobSafetyAnalysis", "CloseJobSafetyAnalysisView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateCreateJobWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "CreateJobWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditJSACommentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "EditJSAOfficeCommentsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "EditCrewView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.IEnumerable<string> items, object value, bool flag)
        {
            NavigateToView("JobSafetyAnalysis", "AttachmentNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "JobId", text2 }, { "FilesToUpload", items == null ? null : new List<string>(items) }, { "ParentId", value }, { "IsAttachmentTabModeEnable", flag } });
        }

        /// <inheritdoc />
        public void NavigateJobSafetyAnalysisView(object value)
        {
            NavigateToView("JobSafetyAnalysis", "JobSafetyAnalysisListDetailView", value);
        }

        /// <inheritdoc />
        public void NavigateLandingPage()
        {
            NavigateToView("JobSafetyAnalysis", "JobSafetyAnalysisLandingView");
        }

        /// <inheritdoc />
        public void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, System.Collections.Generic.List<string> items, object value, string text3)
        {
            NavigateToView("JobSafetyAnalysis", "JSAMapComponentView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "VesselName", text2 }, { "ComponentIdListKey", items }, { "ComponentCategory", value }, { "VlkIdModule", text3 } });
        }

        /// <inheritdoc />
        public void NavigateMapRiskAssessmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "MapRiskAssessmentDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOverdueClosureAlertView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("JobSafetyAnalysis", "OverdueClosureAlertNavigationView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateSearchJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, string text3)
        {
            NavigateToView("JobSafetyAnalysis", "JsaSearchDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "VesselName", text2 }, { "ParentId", text3 } });
        }

        /// <inheritdoc />
        public void NavigateSimultaneousJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("JobSafetyAnalysis", "SimultaneousJobsDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigateSystemArea(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value, object value2)
        {
            NavigateToView("JobSafetyAnalysis", "JobSafetyAnalysisSystemAreaTreeView", navigationContext, new Dictionary<string, object> { { "VesselId", value }, { "VesselName", value2 }, { "ChangeSystemArea", false }, { "ComponentSelectionMandatory", false }, { "SystemAreaOriginModule", null } });
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeCrewDetailsViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "AcknowledgeCrewDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeToolBoxTalkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "JSAAcknowledgeToolBoxTalkDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeToolBoxTalkLoginDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "JSAAcknowledgeToolBoxTalkLoginDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCompleteTaskDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "CompleteTaskDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToCreateJsaFromLibraryDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "CreateJsaFromLibraryDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkedComponentDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object value)
        {
            NavigateToView("JobSafetyAnalysis", "JSAComponentDetailsDialogView", navigationContext, value);
        }

        /// <inheritdoc />
        public void NavigateToPossibleScenariosDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "JSAPossibleScenariosDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewLibraryStartView(EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "ViewLibraryStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateWizardSimultaneousJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> items)
        {
            NavigateToView("JobSafetyAnalysis", "WizardSimultaneousJobDialogView", navigationContext, items);
        }

        /// <inheritdoc />
        public void NavigationAddEditHazard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, string text2, object value, string text3)
        {
            NavigateToView("JobSafetyAnalysis", "AddEditHazardDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "JobId", text2 }, { "SelectedHazard", value }, { "PopUpOrigin", text3 } });
        }

        /// <inheritdoc />
        public void NavigationAddFCMDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string text, object value, object value2, int number, string text2)
        {
            NavigateToView("JobSafetyAnalysis", "AddFCMDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", text }, { "RiskAssesssmentVesselId", value }, { "SelectedHazard", value2 }, { "MaxHazardNumber", number }, { "PopUpOrigin", text2 } });
        }

        /// <inheritdoc />
        public void NavigationHazardsIdentification(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            NavigateToView("JobSafetyAnalysis", "HazardsIdentificationDialogView", navigationContext);
        }
    }
}
