/*
 * Opens the views of the JobSafetyAnalysis area by forwarding each call to the inherited
 * NavigateToView with a module name, a view name, the caller's navigation context where the method
 * takes one, and a parameter. Every call passes the same module string that the constructor hands
 * to the base class. Methods that take a JSANavigationParameter, a dictionary or an object pass it
 * on unchanged. Methods with separate arguments pack them into a new Dictionary under fixed string
 * keys. The class holds no fields of its own, so its methods need no particular call order.
 */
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
        public void JSAPendingWOReportDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The method name ends in Dialog but the view it opens is JSAPendingWOReportView, and
            // the caller's dictionary is passed on as it is.
            NavigateToView("JobSafetyAnalysis", "JSAPendingWOReportView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateAddCrew(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            // NavigateAddCrew opens the view registered as AddEditCrew, not a view whose name
            // matches the method.
            NavigateToView("JobSafetyAnalysis", "AddEditCrew", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCancelJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            // The cancel request is served by CancelJobDialogView, with the JSANavigationParameter
            // handed over whole.
            NavigateToView("JobSafetyAnalysis", "CancelJobDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCloseJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The parameter is typed object here, so the opened view receives whatever the caller
            // supplies, including null, without any check.
            NavigateToView("JobSafetyAnalysis", "CloseJobSafetyAnalysisView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateCreateJobWizardView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "CreateJobWizardView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditJSACommentsView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            // The method name says JSAComments, but the view opened is EditJSAOfficeCommentsView.
            NavigateToView("JobSafetyAnalysis", "EditJSAOfficeCommentsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateEditJobSafetyAnalysis(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            // This opens EditCrewView, the same name that Constants.EditCrewView holds, so the
            // literal and the constant must be renamed together.
            NavigateToView("JobSafetyAnalysis", "EditCrewView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateFileAttachments(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string jobId, System.Collections.Generic.IEnumerable<string> filesToUpload, object parentId, bool isAttachmentTabModeEnable)
        {
            // FilesToUpload is copied into a new List when it is not null, so the sequence is
            // enumerated once here and later changes to the caller's collection do not reach the
            // view. Null stays null. The view name equals Constants.AttachmentNavigationView. For
            // example, passing vesselId "V1", two file paths and true yields five entries, with
            // IsAttachmentTabModeEnable boxed as a bool.
            NavigateToView("JobSafetyAnalysis", "AttachmentNavigationView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "JobId", jobId }, { "FilesToUpload", filesToUpload == null ? null : new List<string>(filesToUpload) }, { "ParentId", parentId }, { "IsAttachmentTabModeEnable", isAttachmentTabModeEnable } });
        }

        /// <inheritdoc />
        public void NavigateJobSafetyAnalysisView(object parameter)
        {
            // This overload takes no navigation context, so the base method is called with only
            // the module, the view JobSafetyAnalysisListDetailView and the parameter.
            NavigateToView("JobSafetyAnalysis", "JobSafetyAnalysisListDetailView", parameter);
        }

        /// <inheritdoc />
        public void NavigateLandingPage()
        {
            // The landing view is opened with neither a context nor a parameter.
            NavigateToView("JobSafetyAnalysis", "JobSafetyAnalysisLandingView");
        }

        /// <inheritdoc />
        public void NavigateMapComponent(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, System.Collections.Generic.List<string> componentIdList, object componentCategory, string vlkIdModule)
        {
            // Unlike the file list in NavigateFileAttachments, componentIdList is stored by
            // reference, so the view and the caller share the same List. Its key is
            // ComponentIdListKey rather than the parameter's own name.
            NavigateToView("JobSafetyAnalysis", "JSAMapComponentView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "VesselName", vesselName }, { "ComponentIdListKey", componentIdList }, { "ComponentCategory", componentCategory }, { "VlkIdModule", vlkIdModule } });
        }

        /// <inheritdoc />
        public void NavigateMapRiskAssessmentView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            // The risk-assessment mapping goes to MapRiskAssessmentDialogView with the parameter
            // object unchanged.
            NavigateToView("JobSafetyAnalysis", "MapRiskAssessmentDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateOverdueClosureAlertView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object parameter)
        {
            // The overdue-closure alert is opened through OverdueClosureAlertNavigationView, and
            // the object parameter is passed through untouched.
            NavigateToView("JobSafetyAnalysis", "OverdueClosureAlertNavigationView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSearchJobs(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string vesselName, string parentId)
        {
            // The three strings are packed under the keys VesselId, VesselName and ParentId, and
            // JsaSearchDialogView is the view opened.
            NavigateToView("JobSafetyAnalysis", "JsaSearchDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "VesselName", vesselName }, { "ParentId", parentId } });
        }

        /// <inheritdoc />
        public void NavigateSimultaneousJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The caller's dictionary goes through as the same instance, so any entries the view
            // adds or changes are visible to the caller.
            NavigateToView("JobSafetyAnalysis", "SimultaneousJobsDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateSystemArea(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object vesselId, object vesselName)
        {
            // Beyond the vessel values, three entries are fixed: ChangeSystemArea and
            // ComponentSelectionMandatory are false and SystemAreaOriginModule is null, and
            // callers cannot override them. The view name equals
            // Constants.JobSafetyAnalysisSystemAreaTreeView.
            NavigateToView("JobSafetyAnalysis", "JobSafetyAnalysisSystemAreaTreeView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "VesselName", vesselName }, { "ChangeSystemArea", false }, { "ComponentSelectionMandatory", false }, { "SystemAreaOriginModule", null } });
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeCrewDetailsViewDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            // The method name ends in ViewDialog, but the view registered is
            // AcknowledgeCrewDetailsView.
            NavigateToView("JobSafetyAnalysis", "AcknowledgeCrewDetailsView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeToolBoxTalkDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            // The view name carries a JSA prefix that the method name lacks.
            NavigateToView("JobSafetyAnalysis", "JSAAcknowledgeToolBoxTalkDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToAcknowledgeToolBoxTalkLoginDialogView(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            // This is the login variant of the toolbox-talk acknowledgement and is opened with the
            // same parameter type as the non-login variant.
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
            // The JSANavigationParameter is forwarded whole, so the view reads only the properties
            // it needs from that one shared object.
            NavigateToView("JobSafetyAnalysis", "CreateJsaFromLibraryDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToLinkedComponentDetailsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object componentList)
        {
            // The component list object itself becomes the navigation parameter instead of being
            // wrapped in a dictionary.
            NavigateToView("JobSafetyAnalysis", "JSAComponentDetailsDialogView", navigationContext, componentList);
        }

        /// <inheritdoc />
        public void NavigateToPossibleScenariosDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            NavigateToView("JobSafetyAnalysis", "JSAPossibleScenariosDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigateToViewLibraryStartView(EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis.JSANavigationParameter parameter)
        {
            // Like NavigateJobSafetyAnalysisView, this overload is called without a navigation
            // context.
            NavigateToView("JobSafetyAnalysis", "ViewLibraryStartView", parameter);
        }

        /// <inheritdoc />
        public void NavigateWizardSimultaneousJobsDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, System.Collections.Generic.Dictionary<string, object> parameter)
        {
            // The wizard variant opens WizardSimultaneousJobDialogView, a different view from the
            // one NavigateSimultaneousJobsDialog opens.
            NavigateToView("JobSafetyAnalysis", "WizardSimultaneousJobDialogView", navigationContext, parameter);
        }

        /// <inheritdoc />
        public void NavigationAddEditHazard(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, string jobId, object selectedHazard, string popUpOrigin)
        {
            // SelectedHazard is stored as given and may be null, and PopUpOrigin keeps the
            // caller's string.
            NavigateToView("JobSafetyAnalysis", "AddEditHazardDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "JobId", jobId }, { "SelectedHazard", selectedHazard }, { "PopUpOrigin", popUpOrigin } });
        }

        /// <inheritdoc />
        public void NavigationAddFCMDialog(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string vesselId, object riskAssessmentVesselId, object selectedHazard, int maxHazardNumber, string popUpOrigin)
        {
            // maxHazardNumber is boxed as an int, and the risk-assessment id goes under the key
            // spelled RiskAssesssmentVesselId. Keys are matched exactly, so any view reading this
            // entry must use that same spelling.
            NavigateToView("JobSafetyAnalysis", "AddFCMDialogView", navigationContext, new Dictionary<string, object> { { "VesselId", vesselId }, { "RiskAssesssmentVesselId", riskAssessmentVesselId }, { "SelectedHazard", selectedHazard }, { "MaxHazardNumber", maxHazardNumber }, { "PopUpOrigin", popUpOrigin } });
        }

        /// <inheritdoc />
        public void NavigationHazardsIdentification(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
        {
            // Only the context is passed and no parameter, so the view gets no vessel or job
            // values from this call. The name equals Constants.HazardsIdentificationDialogView.
            NavigateToView("JobSafetyAnalysis", "HazardsIdentificationDialogView", navigationContext);
        }
    }
}
