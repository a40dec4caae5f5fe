/*
 * Runs a five-step wizard that creates, edits or copies a vessel job safety analysis. RefreshAsync
 * reads a navigation parameter into private fields, sets the title, loads the critical-flag text
 * and builds SharedData (empty, seeded from a library job, or fetched by job id), then rebuilds
 * the steps, which all share that one SharedData object. Next checks the current step by its type
 * before moving on. Finish pushes step data into SharedData and saves it, then uses the server's
 * job id to run the follow-up calls, alerts, messages and close. RefreshAsync has to run before
 * Finish, because Finish reads the fields that RefreshAsync fills.
 */
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Newtonsoft.Json;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.Contracts.Custom.JSALibrary;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Model.VesselJSA;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.JobSafetyAnalysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.AddJob
{
    public class CreateJobWizardViewModel : WizardViewModel<JSAJobDetailViewModel>
    {
        /// <summary>
        /// Set from the navigation parameter's OnJsaCreatedOrLinked. SaveVesModuleAssociation
        /// invokes it with true, and only when the association save reports more than zero affected
        /// records.
        /// </summary>
        public Action<bool> OnJsaCreated;
        /// <summary>
        /// Invoked by SendMessengers after a successful save, if it was supplied.
        /// </summary>
        Action _onSaveRefreshApprovals;
        /// <summary>
        /// The last JSANavigationParameter received. If a later refresh passes a different kind of
        /// object, this field and the values copied from it stay as they were.
        /// </summary>
        private JSANavigationParameter _refreshParameter;

        private string _vesselId;
        /// <summary>
        /// Null or blank means a new job; a value with _isInEditMode false means a copy. Finish
        /// replaces it with the saved job's id, and mapping, attachments, the module association
        /// and permit linking all use that id.
        /// </summary>
        private string _jobId;
        private bool _isInEditMode;
        private string _vesselName;
        private string _workOrderId;
        private string _componentId;
        private string _parentId;
        /// <summary>
        /// Recommended permits from the parameter, passed only to the job details step.
        /// </summary>
        private List<PPMJobParameterMap> _recommendedPermits;
        private string _sourceId;
        private string _sourceTypeId;
        /// <summary>
        /// When true, Finish links the saved job to _sourceId (of type _sourceTypeId) through
        /// SaveVesModuleAssociation.
        /// </summary>
        private bool _saveModuleAssociation;
        string _jsaLibraryJobId;
        private bool _isFromJsaLibrary;
        /// <summary>
        /// Copied onto SharedData in SetSharedData when both exist. ExtractParameters gets it from
        /// sharedObject with an "as" cast, so an object of another type gives null.
        /// </summary>
        private WorkPlanningDetailResponse _adhocJobDetails;
        private List<LinkedWorkPlanningEPermitResponse> _linkedAdhocJobPermits;
        /// <summary>
        /// Rebuilt by CreateItems. SetSave, Finish and PrepareCancel loop over it to reach
        /// individual steps.
        /// </summary>
        private List<WizardStepViewModel<JSAJobDetailViewModel>> _wizardSteps;
        public List<WizardStepViewModel<JSAJobDetailViewModel>> WizardSteps
        {
            get { return _wizardSteps; }
            set { Set(() => WizardSteps, ref _wizardSteps, value); }
        }

        /// <summary>
        /// SetSave assigns SharedData to this, so both refer to the same object; its Entity is the
        /// body of the save request.
        /// </summary>
        private JSAJobDetailViewModel _jobDetails;

        public JSAJobDetailViewModel JobDetails
        {
            get { return _jobDetails; }
            set { Set(() => JobDetails, ref _jobDetails, value); }
        }

        /// <summary>
        /// These step references are kept so that Finish can read the attachment items and Cleanup
        /// can dispose each step. The summary step is not stored in a field.
        /// </summary>
        JobDetailsWizardStepViewModel _jobDetailStep = null;
        StaffAndTaskDetailsWizardStepViewModel _staffTaskDetailStep = null;
        AttachmentsWizardStepViewModel _attachmentStep = null;
        MapRiskAssessmentWizardStepViewModel _riskAssessmentStep = null;
        /// <summary>
        /// Fetched in RefreshAsync and then copied into SharedData.CriticalFlagDescription.
        /// </summary>
        private string _criticalFlagDescription;

        public string CriticalFlagDescription
        {
            get { return _criticalFlagDescription; }
            set { Set(() => CriticalFlagDescription, ref _criticalFlagDescription, value); }
        }

        /// <summary>
        /// Passes the title, header and icon to the base class. No steps exist until SetSharedData
        /// calls CreateItems.
        /// </summary>
        public CreateJobWizardViewModel() : base("Create Job", "Create Job", new ResourceIcon("JobSafetyAnalysisGeometry"))
        {
          
        }

        /// <summary>
        /// Returns an empty list when SharedData is null. The order of the Add calls sets the step
        /// order: job details, staff and tasks, risk assessment, attachments, summary. Next
        /// identifies each step by its type.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<JSAJobDetailViewModel>> CreateItems(INavigationContext navigationContext)
        {
            WizardSteps = new List<WizardStepViewModel<JSAJobDetailViewModel>>();
            if (SharedData != null)
            {
                // Vessel id and name are copied from the navigation fields each time the steps are
                // rebuilt.
                SharedData.VesselId = _vesselId;
                SharedData.VesselName = _vesselName;
                // Missing attribute and component lists are replaced with empty ones, so the steps
                // get non-null lists.
                if (SharedData.Entity.AttributeList == null)
                {
                    SharedData.Entity.AttributeList = new List<JSAAttributeDetail>();
                }
                if (SharedData.Entity.ComponentList == null)
                {
                    SharedData.Entity.ComponentList = new List<JSAComponentDetail>();
                }

                // GoNextStep lets the job details step move the wizard forward through
                // RaiseGoNextStep, which goes through the same checks in Next.
                _jobDetailStep = new JobDetailsWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, _recommendedPermits) { 
                    GoNextStep= RaiseGoNextStep
                };

                _staffTaskDetailStep = new StaffAndTaskDetailsWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData);
                _riskAssessmentStep = new MapRiskAssessmentWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData);
                _attachmentStep = new AttachmentsWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData);

                WizardSteps.Add(_jobDetailStep);
                WizardSteps.Add(_staffTaskDetailStep);
                WizardSteps.Add(_riskAssessmentStep);
                WizardSteps.Add(_attachmentStep);
                WizardSteps.Add(new SummaryWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData));
            }

            return WizardSteps;
        }
        /// <summary>
        /// Raises a Steps change and selects the first step. FirstOrDefault leaves CurrentStep null
        /// when there are no steps.
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();

            RaisePropertyChanged(() => Steps);
            CurrentStep = Steps.FirstOrDefault();
        }

        /// <summary>
        /// Does nothing when SharedData or its Entity is null. After a successful save the
        /// follow-up calls run in a fixed order, because each one needs the new _jobId.
        /// </summary>
        protected override async Task Finish()
        {
            if (SharedData != null && SharedData != null && SharedData.Entity != null)
            {
                // Must run first: it makes the risk and staff steps write their edits into
                // SharedData, copies SharedData into JobDetails and strips keys for a copy.
                SetSave();

                // Replaces any earlier token with a new one. The same token is later passed to
                // GetJobDetailsForNew.
                ReleaseCurrentCancelationToken();

                var token = CreateCurrentCancelationToken();

                // A cancelled save is swallowed and leaves this initial object in place. Its
                // Result then decides which branch runs below.
                UpdateResponse<JSAJobDetail> jobDetailResponse = new UpdateResponse<JSAJobDetail>();


                AddIsBusy();
                try
                {
                    jobDetailResponse = await VMService.DataService.VesselJSAService.SaveJSAJobDetail(new SaveJSAJobDetailRequest()
                    {
                        Request = JobDetails.Entity,
                        RefetchAfterSave = true
                    }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (jobDetailResponse != null && jobDetailResponse.Result != null)
                {
                    // For a new job or a copy the server assigns the id. Everything below uses it.
                    _jobId = jobDetailResponse.Result.JobId;

                    if (_saveModuleAssociation)
                    {
                        await SaveVesModuleAssociation();
                    }
                    // MapJsaAsync decides for itself whether a work order mapping applies.
                    await MapJsaAsync();
                    await SaveAttachmentsAsync();

                    // Linked e-permits are saved only for the job details step, and only when
                    // SharedData.IsVisibleEpermitLinkOrAdd is set.
                    if (!String.IsNullOrWhiteSpace(_jobId))
                    {
                        if (WizardSteps != null && WizardSteps.Any())
                        {
                            foreach(var step in WizardSteps)
                            {
                                // This is an exact type comparison, so a subclass of the step
                                // would not match.
                                if(step != null && step.GetType() == typeof(JobDetailsWizardStepViewModel))
                                    {
                                    if(SharedData != null && SharedData.IsVisibleEpermitLinkOrAdd)
                                    {
                                        await ((JobDetailsWizardStepViewModel)step).SaveLinkedPermitsInVesModuleAssociation(_jobId);
                                    }
   
                                }
                            }
                        }
                    }

                    ShowAlerts();
                    SendMessengers();

                    // When the wizard was opened from a parent view, the saved job is looked up by
                    // name and sent back to that parent.
                    if (!String.IsNullOrWhiteSpace(_parentId))
                    {
                        var jobName = jobDetailResponse.Result.JobName;

                        await GetJobDetailsForNew(token, jobName);
                    }
                    // Dirty flags are cleared on both branches before CloseAfterSave.
                    ClearDirty();
                    CloseAfterSave();
                }
                else
                {
                    // On failure the wizard still clears dirty flags and closes after this alert.
                    VMService.DialogService.Alert("Job details not created.");
                    ClearDirty();
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// Searches the vessel's non-cancelled jobs by name, then picks the entry whose JobId
        /// equals the saved _jobId, since one name can return several jobs. The match is sent to
        /// the token _parentId + "LinkJSA"; for example, parent id "P1" gives "P1LinkJSA".
        /// </summary>
        private async Task GetJobDetailsForNew(System.Threading.CancellationToken token,string jobName)
        {
            System.Collections.Generic.List<JsaJobDetailResponse> response = null;

            var request = new JsaJobDetailRequest()
            {
                VesselId = _vesselId,
                JobName = jobName,
                IsNotIncludeCancelledJsa = true
            };
            AddIsBusy();
            try
            {
                response = await VMService.DataService.VesselJSAService.GetJsaSearchResult(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A cancelled search leaves response null, so nothing is sent.
            if (response != null && response.Any(x => x.JobId == _jobId))
            {
                var detail = new JsaJobDetailResponseViewModel(response.FirstOrDefault(x => x.JobId == _jobId), NavigationContext);
                Messenger.Default.Send<JsaJobDetailResponseViewModel>(detail, _parentId + "LinkJSA");
            }
        }

        /// <summary>
        /// The order matters: ExtractParameters fills the fields that SetTitle and SetSharedData
        /// read, and the critical-flag text has to be loaded before SetSharedData copies it into
        /// SharedData.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ExtractParameters(parameter);
            SetTitle();

            if (_refreshParameter != null)
            {
                await GetCriticalFlagDescription();
                await SetSharedData();
            }
        }

        /// <summary>
        /// Clears dirty state on every step, on the wizard and on the navigation context before the
        /// base cancel runs.
        /// </summary>
        public override void PrepareCancel()
        {
            if (WizardSteps != null && WizardSteps.Any())
            {
                foreach (var step in WizardSteps)
                {
                    step.ClearStepIsDirty();
                }
            }

            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            base.PrepareCancel();
        }

        /// <summary>
        /// Each branch calls base.Next only when that step's checks pass; otherwise the wizard
        /// stays on the current step. Steps that match no branch, such as attachments, move on
        /// directly.
        /// </summary>
        protected override void Next()
        {
            if (CurrentStep != null && CurrentStep.GetType() == typeof(JobDetailsWizardStepViewModel))
            {
                var jobDetailsStep = ((JobDetailsWizardStepViewModel)CurrentStep);
                // If the permits are invalid, nothing happens here. If they are valid but
                // IsProceed is false, the simultaneous-jobs warning opens instead of moving on.
                if (jobDetailsStep.HasValidPermits())
                {
                    if (jobDetailsStep.IsProceed)
                    {
                        base.Next();

                    }
                    else
                    {
                        jobDetailsStep.OpenWarningSimultaneousJobs();
                    }
                }
            }
            else if (CurrentStep != null && CurrentStep is SummaryWizardStepViewModel)
            {
                // A future start date blocks moving on only when a work order is being mapped. In
                // that case the user must confirm first, because MapJsaAsync will skip the
                // mapping.
                if (CheckIsMapToWorkOrder() && CheckIsFutureDateJsa())
                {
                    ShowFutureDateJsaConfirmation();
                }
                else
                {
                    base.Next();
                }
            }
            else if(CurrentStep != null && CurrentStep.GetType() == typeof(StaffAndTaskDetailsWizardStepViewModel) && ((StaffAndTaskDetailsWizardStepViewModel)CurrentStep).TaskBreakdownItems != null && ((StaffAndTaskDetailsWizardStepViewModel)CurrentStep).TaskBreakdownItems.Any())
            {
                ((StaffAndTaskDetailsWizardStepViewModel)CurrentStep).CheckCrewLookupNull();
                // This branch only runs when there are task breakdown items; with none, control
                // falls to the final else and moves on. Crew lookups are checked first, and any
                // item whose Validate returns false stops the wizard here without showing a
                // message from this method.
                var invalidItems = ((StaffAndTaskDetailsWizardStepViewModel)CurrentStep).TaskBreakdownItems.ToList().Any(x => x.Validate() == false);
                
                if (!invalidItems)
                {
                    // Valid checks the task dates against the job's dates; the warning below
                    // describes that rule.
                    var isValid = ((StaffAndTaskDetailsWizardStepViewModel)CurrentStep).Valid();
                    if (isValid)
                    {
                        base.Next();
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Estimated end date time of each task should be in between proposed start date and estimated end date of job");
                    }
                }
               }
            else if (CurrentStep != null && CurrentStep.GetType() == typeof(MapRiskAssessmentWizardStepViewModel) && ((MapRiskAssessmentWizardStepViewModel)CurrentStep).WorkActivityList != null && ((MapRiskAssessmentWizardStepViewModel)CurrentStep).WorkActivityList.Any())
            {               
                // Only the first character of the risk description is parsed as a number. For
                // example, "4 ..." gives 4, and 4 ≥ 3 triggers the prompt. The wizard moves on
                // only when the user answers false (declines to add measures); any other answer
                // keeps the user on this step. An empty work activity list skips this check.
                if (((MapRiskAssessmentWizardStepViewModel)CurrentStep).RiskDesription != null && !String.IsNullOrWhiteSpace(((MapRiskAssessmentWizardStepViewModel)CurrentStep).RiskDesription) && Convert.ToInt32(((MapRiskAssessmentWizardStepViewModel)CurrentStep).RiskDesription.Substring(0, 1)) >= 3)
                {
                    VMService.DialogService.Confirm("There are one or more hazards with risk factor 3 and above.\nReducing the risk factor is recommended.\nWould you like to add the necessary control measures? ", (obj) =>
                    {
                        if (obj == false)
                        {
                            base.Next();
                        }
                    });
                }
                else
                {
                    base.Next();
                }
            }
            else
            {
                base.Next();
            }
        }

        /// <summary>
        /// Clears all wizard dirty flags and, if present, the navigation context's flag.
        /// </summary>
        private void ClearDirty()
        {
            ClearAllIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
        }

        /// <summary>
        /// Uploads only when there are attachment items, filed under the vessel, the saved _jobId
        /// and DocumentCategory.JSAAttachment. It therefore has to run after Finish has set _jobId.
        /// </summary>
        private async Task SaveAttachmentsAsync()
        {
            if (_attachmentStep.Items != null && _attachmentStep.Items.Any())
            {
                AddIsBusy();
                try
                {
                    var uploadResponse = await _attachmentStep.Items.UploadAttachments(_vesselId, _jobId, DocumentCategory.JSAAttachment);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private void ShowAlerts()
        {
            // A copy counts as a create here, because only _isInEditMode is checked.
            VMService.DialogService.AlertOnUI(MessageType.Success, _isInEditMode ? "Job details updated successfully." : "Job details created successfully.");
        }

        private void SendMessengers()
        {
            // Tells listeners the job id, with Update in edit mode and Create otherwise.
            Messenger.Default.Send(new JobCreationChangeMessage(_jobId, _isInEditMode ? ChangeTypes.Update : ChangeTypes.Create));

            if (_onSaveRefreshApprovals != null)
            {
                _onSaveRefreshApprovals.Invoke();
            }
        }

        /// <summary>
        /// Skips the call when there is no work order id, or when the start date is in the future
        /// (the case the user confirmed in Next). Otherwise it uses its own new cancellation token
        /// and shows a success or error alert based on OperationSuccess.
        /// </summary>
        private async Task MapJsaAsync()
        {
            if (!CheckIsMapToWorkOrder() || CheckIsFutureDateJsa())
            {
                return;
            }

            AddIsBusy();
            var request = GetRequest();

            UpdateResponse<bool> response = null;

            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            try
            {
                if (request != null)
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.MapWorkOrderWithJSA(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "JSA mapped successfully to the work order.");
                // Sends true on the "JSAMappedToken" channel for anything listening for a
                // completed mapping.
                Messenger.Default.Send<bool>(true, "JSAMappedToken");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "JSA mapping to the work order failed.");
            }
        }

        /// <summary>
        /// Returns a request only when both the work order id and the component id are non-blank;
        /// otherwise it returns null and no mapping call is made.
        /// </summary>
        private MapWorkOrderJSARequest GetRequest()
        {
            if (!String.IsNullOrWhiteSpace(_workOrderId) && !String.IsNullOrWhiteSpace(_componentId))
                return new MapWorkOrderJSARequest()
                {
                    JsaJobId = _jobId,
                    WorkOrderId = _workOrderId,
                    VesselId = _vesselId,
                    ComponentId = _componentId
                };

            return null;
        }

        /// <summary>
        /// Each step is matched by exact type so that its own push method runs.
        /// </summary>
        private void SetSave()
        {
            if (WizardSteps != null && WizardSteps.Any())
            {
                foreach(var step in WizardSteps)
                {
                    if(step != null && step.GetType() == typeof(MapRiskAssessmentWizardStepViewModel))
                    {
                        ((MapRiskAssessmentWizardStepViewModel)step).setSharedData();
                    }
                    if (step != null && step.GetType() == typeof(StaffAndTaskDetailsWizardStepViewModel))
                    {
                        ((StaffAndTaskDetailsWizardStepViewModel)step).SetDataForFinish();
                    }
                }
            }

            // JobDetails and SharedData now refer to the same object.
            JobDetails = SharedData;
            // A job id outside edit mode means a copy. For example, JobId "J1" with IsInEditMode
            // false has its keys cleared and is saved as a new record, while the same id in edit
            // mode keeps its keys and is updated.
            if (JobDetails != null && !String.IsNullOrWhiteSpace(JobDetails.JobId) && !JobDetails.IsInEditMode)
            {
                // Copy
                // Remove Primary Keys
                RemoveAllPrimaryKeys();
            }
        }

        /// <summary>
        /// No job id gives the create title; otherwise _isInEditMode picks edit or copy.
        /// </summary>
        private void SetTitle()
        {
            if (String.IsNullOrWhiteSpace(_jobId))
            {
                Title = Constant.CreateJSATitle;
            }
            else
            {
                if (_isInEditMode)
                {
                    Title = Constant.EditJSATitle;
                }
                else
                {
                    Title = Constant.CopyJSATitle;
                }
            }
        }

        private void ExtractParameters(object parameter)
        {
            // Any other parameter type is ignored, so the values from the last matching parameter
            // stay in effect.
            if (parameter is JSANavigationParameter)
            {
                _refreshParameter = parameter as JSANavigationParameter;
                if (_refreshParameter != null)
                {
                    _vesselName = _refreshParameter.vesselName;
                    _vesselId = _refreshParameter.vesselId;
                    _jobId = _refreshParameter.JobId;
                    _isInEditMode = _refreshParameter.IsInEditMode;
                    _workOrderId = _refreshParameter.WorkOrderId;
                    _componentId = _refreshParameter.ComponentId;
                    _recommendedPermits = _refreshParameter.RecommendedPermits;
                    _parentId = _refreshParameter.ParentId;
                    _sourceId = _refreshParameter.SourceId;
                    _sourceTypeId = _refreshParameter.SourceTypeId;
                    _saveModuleAssociation = _refreshParameter.SaveModuleAssociation;
                    OnJsaCreated = _refreshParameter.OnJsaCreatedOrLinked;
                    _onSaveRefreshApprovals = _refreshParameter.OnSaveAction;
                    _jsaLibraryJobId = _refreshParameter.JsaLibraryJobId;
                    _isFromJsaLibrary = _refreshParameter.IsFromJsaLibrary;
                    _adhocJobDetails = _refreshParameter.sharedObject as WorkPlanningDetailResponse;
                    _linkedAdhocJobPermits = _refreshParameter.LinkedAdhocJobPermits;
                }
            }
        }

        #region Go Next Step
        /// <summary>
        /// Routes the job details step's request through Next, so the same checks apply.
        /// </summary>
        private void RaiseGoNextStep()
        {
            Next();
        }
        #endregion

        /// <summary>
        /// If the call is cancelled, the exception is swallowed and CriticalFlagDescription keeps
        /// its previous value.
        /// </summary>
        private async Task GetCriticalFlagDescription()
        {
            ReleaseCurrentCancelationToken();

            AddIsBusy();
            try
            {
                CriticalFlagDescription = await VMService.DataService.VesselJSAService.GetJsaCriticalMessage(GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// A vessel id with no job id gives a new empty job, seeded from the JSA library when
        /// requested. A vessel id and a job id load that job. A null vessel id leaves SharedData as
        /// it was. Afterwards the steps are always rebuilt and the first one is selected.
        /// </summary>
        private async Task SetSharedData()
        {
            // These checks compare against null, so an empty-string job id takes the loading
            // branch.
            if (_vesselId != null && _jobId == null)
            {
                SharedData = new JSAJobDetailViewModel(new JSAJobDetail(), NavigationContext);
                if (!String.IsNullOrWhiteSpace(_jsaLibraryJobId) && _isFromJsaLibrary)
                {
                    await GetJsaLibraryDetails();
                }
            }
            else if (_vesselId != null && _jobId != null)
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = GetCurrentCancellationToken();

                await GetJobDetails(cancelToken);

            }

            if(_adhocJobDetails != null && SharedData != null)
            {
                SharedData.AdhocJobDetails = _adhocJobDetails;
            }

            if(_linkedAdhocJobPermits != null && SharedData != null)
            {
                SharedData.LinkedAdhocJobPermits = _linkedAdhocJobPermits;
            }

            // These values are set only when one of the branches above produced SharedData.
            if (SharedData != null)
            {
                SharedData.IsInEditMode = _isInEditMode;
                SharedData.CriticalFlagDescription = CriticalFlagDescription;
            }
            // The existing steps are cleaned up before the new set from CreateItems is added.
            Steps.Cleanup();

            Steps.AddRange(CreateItems(NavigationContext));
            RaisePropertyChanged(() => Steps);
            CurrentStep = Steps.FirstOrDefault();
        }

        /// <summary>
        /// Clears the job id and every child key (components, attributes, task breakdowns, crew,
        /// additional hazards and their measures, risk assessments with their hazards and
        /// measures), so saving a copy inserts new records.
        /// </summary>
        private void RemoveAllPrimaryKeys()
        {
            JobDetails.JobId = null;

            if (JobDetails.Entity.ComponentList != null && JobDetails.Entity.ComponentList.Any())
            {
                foreach (var item in JobDetails.Entity.ComponentList)
                {
                    item.JcdId = null;
                }
            }

            if (JobDetails.Entity.AttributeList != null && JobDetails.Entity.AttributeList.Any())
            {
                foreach (var item in JobDetails.Entity.AttributeList)
                {
                    item.JadId = null;
                }
            }

            if (JobDetails.Entity.TaskBreakdownList != null && JobDetails.Entity.TaskBreakdownList.Any())
            {
                foreach (var item in JobDetails.Entity.TaskBreakdownList)
                {
                    item.JtdId = null;
                }
            }

            if (JobDetails.Entity.CrewList != null && JobDetails.Entity.CrewList.Any())
            {
                foreach (var item in JobDetails.Entity.CrewList)
                {
                    item.JclId = null;
                    // The crew's attendance and acknowledgement answers are reset, so the copy
                    // starts with none recorded.
                    item.HasMeetingAttended = null;
                    item.HasSatisfiedWithPrecaution = null;
                    item.HasWorkInstructionUnderstood = null;
                }
            }

            if(JobDetails.Entity.AdditionalHazardList != null && JobDetails.Entity.AdditionalHazardList.Any())
            {
                foreach(var item in JobDetails.Entity.AdditionalHazardList)
                {
                    item.JahId = null;
                    if (item.FurtherControlMeasure != null && item.FurtherControlMeasure.Any())
                    {
                        foreach(var furtherControlMeasure in item.FurtherControlMeasure)
                        {
                            furtherControlMeasure.JfmId = null;
                        }
                    }
                }
            }

            if (JobDetails.Entity.RiskAssessments != null && JobDetails.Entity.RiskAssessments.Any())
            {
                foreach (var item in JobDetails.Entity.RiskAssessments)
                {
                    item.JraId = null;
                    if (item.HazardList != null && item.HazardList.Any())
                    {
                        foreach (var hazard in item.HazardList)
                        {
                            hazard.JahId = null;
                            if (hazard.FurtherControlMeasure != null && hazard.FurtherControlMeasure.Any())
                            {
                                foreach(var furtherControlMeasure in hazard.FurtherControlMeasure)
                                {
                                    furtherControlMeasure.JfmId = null;
                                }
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// A cancelled fetch keeps the empty JSAJobDetail created here, so SharedData is built from
        /// an empty entity. A null result leaves SharedData unchanged.
        /// </summary>
        private async Task GetJobDetails(System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            JSAJobDetail result = new JSAJobDetail();
            try
            {
                result = await VMService.DataService.VesselJSAService.GetJSASummary(_jobId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                SharedData = new JSAJobDetailViewModel(result, NavigationContext);
                // Responsibility puts the last name first: last name "L" and forename "F" give "L,
                // F". The work-authority value below puts the forename first, giving "F, L".
                SharedData.Responsibility = SharedData.CrewLastName + ", " + SharedData.CrewForeName;
                SharedData.WorkAuthorityResponsiblePerson = SharedData.WorkAuthorityCrewForeName + ", " + SharedData.WorkAuthorityCrewLastName;
                // Only one of the Yes/No flags is set to true, based on
                // IsWorkAuthorityResponsiblePerson.
                if (SharedData.IsWorkAuthorityResponsiblePerson)
                {
                    SharedData.IsWorkAuthorityResponsiblePersonYes = true;
                }
                else
                {
                    SharedData.IsWorkAuthorityResponsiblePersonNo = true;
                }

                // When copying (a job id outside edit mode), the office comments from the source
                // job are cleared.
                if (SharedData != null && !String.IsNullOrWhiteSpace(_jobId) && !_isInEditMode &&!String.IsNullOrWhiteSpace(SharedData.OfficeComments))
                {
                    SharedData.OfficeComments = null;
                }
            }
        }

        private void ShowFutureDateJsaConfirmation()
        {
            VMService.DialogService.Confirm("JSA with a start date greater than today's date cannot be mapped to the PMS job.\n\nWould you still like to create the JSA ?", OnFutureDateJsaConfirmationClosed);
        }

        /// <summary>
        /// Only an explicit true moves on; false or null keeps the user on the summary step.
        /// </summary>
        private void OnFutureDateJsaConfirmationClosed(bool? shouldProceed)
        {
            if (shouldProceed == true)
            {
                base.Next();
            }
        }

        private bool CheckIsMapToWorkOrder()
        {
            // Checks only the work order id; GetRequest also requires a component id.
            return !string.IsNullOrWhiteSpace(_workOrderId);
        }

        private bool CheckIsFutureDateJsa()
        {
            // The lifted comparison gives false when SharedData, Entity or StartDateTime is null.
            // A start one hour after DateTime.Now gives true.
            return SharedData?.Entity?.StartDateTime > DateTime.Now;
        }


        /// <summary>
        /// Saves one association that links the source record (_sourceId with type _sourceTypeId)
        /// to the saved job on this vessel, with source name Jsa and related-to Ves. A cancelled
        /// call leaves response null, so the callback does not run.
        /// </summary>
        private async Task SaveVesModuleAssociation()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            VesselModuleAssociationRequest request = new VesselModuleAssociationRequest()
            {
                SourcePkId = _sourceId,
                ModuleAssociations = new List<VesModuleAssociationDetail>() { 
                    new VesModuleAssociationDetail(){
                        VesId = _vesselId,
                        AssociationTypeId = _sourceTypeId,
                        RelatedId = _jobId,
                        SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Jsa),
                        RelatedTo = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.Ves),
                        IsDeleted=false
                    }                    
                }
            };
            UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.SSMarineAPI.SaveVesselModuleAssociationMapping(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (response != null && response.RecordsAffected > 0)
            {
                if (OnJsaCreated != null)
                {
                    OnJsaCreated.Invoke(true);
                }
               
            }

        }

        /// <summary>
        /// Loads the library job by _jsaLibraryJobId and attaches it to SharedData as
        /// JsaLibraryJobDetails. A cancelled call keeps the empty detail created here, so an empty
        /// library view model is attached; a null result attaches nothing.
        /// </summary>
        private async Task GetJsaLibraryDetails()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = GetCurrentCancellationToken();
            JsaLibraryJobDetail result = new JsaLibraryJobDetail();

            try
            {
                result = await VMService.DataService.VesselJSAService.GetJsaLibraryDetailsByJobId(_jsaLibraryJobId, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Creates SharedData if it is missing, so the library details always have an
                // object to attach to.
                if (SharedData == null)
                {
                    SharedData = new JSAJobDetailViewModel(new JSAJobDetail(), NavigationContext);
                }
                SharedData.JsaLibraryJobDetails = new JsaLibraryJobDetailViewModel(result, NavigationContext);
            }
        }

        /// <summary>
        /// Each held step, JobDetails and SharedData is cleaned up and set to null, the ad hoc
        /// references are dropped, and then the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_jobDetailStep != null)
            {
                _jobDetailStep.Cleanup();
                _jobDetailStep = null;
            }

            if (_attachmentStep != null)
            {
                _attachmentStep.Cleanup();
                _attachmentStep = null;
            }

            if (_riskAssessmentStep != null)
            {
                _riskAssessmentStep.Cleanup();
                _riskAssessmentStep = null;
            }

            if(JobDetails != null)
            {
                JobDetails.Cleanup();
                JobDetails = null;
            }

            if (_staffTaskDetailStep != null)
            {
                _staffTaskDetailStep.Cleanup();
                _staffTaskDetailStep = null;
            }
            if (SharedData != null)
            {
                SharedData.Cleanup();
                SharedData = null;
            }
            _adhocJobDetails = null;
            _linkedAdhocJobPermits = null;
            base.Cleanup();

        }
    }
}
