/*
 * Drives a four-step wizard that creates a new job, edits a stored one or copies one, depending on
 * the job id and edit flag in the navigation parameter. RefreshAsync reads that parameter and sets
 * the title. It then either builds a fresh SharedData for a vessel or loads the stored job in the
 * background, and in both cases rebuilds Steps through CreateItems. Finish has the safety and risk
 * steps write their edits into SharedData and strips stored keys when copying. It saves the
 * entity, saves attachments against the returned extension id, alerts, broadcasts the saved job id
 * and closes. Cleanup tears down the steps and SharedData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Enums;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewRiskAssessment.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.AddTORVALIX
{
    /// <summary>
    /// Wizard that creates, edits or copies an TORVALIX job; all four steps share one
    /// TorvalixJobDetailViewModel held in SharedData.
    /// </summary>
    public class CreateTORVALIXWizardViewModel : WizardViewModel<TorvalixJobDetailViewModel>
    {
        /// <summary>
        /// Last accepted navigation parameter, null until one arrives; RefreshAsync rebuilds data
        /// and steps only once this is set, and the fields below are copied from it.
        /// </summary>
        private TorvalixNavigationParameter _refreshParameter;
        private string _vesselId;
        private string _lineUpId;
        private string _jobId;
        private bool _isInEditMode;
        private string _vesselName;
        private List<string> _serviceIds;
        private string _parentId;

        /// <summary>
        /// Created in CreateItems and used directly by SetSave and SaveAttachmentsAsync, so Finish
        /// relies on CreateItems having run with a non-null SharedData.
        /// </summary>
        private TORVALIXSafetyDetailsWizardStepViewModel _safetyDetailStep = null;
        private TORVALIXRiskAssessmentWizardStepViewModel _riskAssessmentDetailStep = null;
        private TORVALIXAttachmentsWizardStepViewModel _attachmentStep = null;
        /// <summary>
        /// Same list CreateItems returns to the base wizard; PrepareCancel walks it to clear each
        /// step's dirty flag.
        /// </summary>
        private List<WizardStepViewModel<TorvalixJobDetailViewModel>> _wizardSteps;
        private TorvalixJobDetailViewModel _jobDetails;

        public List<WizardStepViewModel<TorvalixJobDetailViewModel>> WizardSteps
        {
            get { return _wizardSteps; }
            set { Set(() => WizardSteps, ref _wizardSteps, value); }
        }

        /// <summary>
        /// Assigned from SharedData in SetSave; its Entity is what Finish sends to the data
        /// service.
        /// </summary>
        public TorvalixJobDetailViewModel JobDetails
        {
            get { return _jobDetails; }
            set { Set(() => JobDetails, ref _jobDetails, value); }
        }

        public CreateTORVALIXWizardViewModel() : base("Create TORVALIX", "Create TORVALIX", new ResourceIcon("JobSafetyAnalysisGeometry"))
        {
        }

        /// <summary>
        /// Order matters: the steps push their edits into SharedData before it is captured, and
        /// keys are stripped last so they are not written back. A JobId with IsInEditMode false
        /// means a copy, which loses its keys; a new job has no JobId, and an edit keeps its keys.
        /// </summary>
        private void SetSave()
        {
            this._safetyDetailStep.SetSharedDataForSave();
            this._riskAssessmentDetailStep.SetSharedData();

            JobDetails = SharedData;

            //If TORVALIX is new or for duplicate then remove ids.
            if (JobDetails != null && !string.IsNullOrWhiteSpace(JobDetails.JobId) && !JobDetails.IsInEditMode)
            {
                RemoveAllPrimaryKeys();
            }
        }

        /// <summary>
        /// Walks the job graph and nulls the job id and the id of each crew entry, risk assessment,
        /// hazard and hazard answer detail, skipping null or empty collections at every level. Each
        /// crew entry also has its three meeting and acknowledgement answers reset, so a copy
        /// starts without them.
        /// </summary>
        private void RemoveAllPrimaryKeys()
        {
            JobDetails.JobId = null;
            if (JobDetails.Entity.CrewList != null && JobDetails.Entity.CrewList.Any())
            {
                foreach (var item in JobDetails.Entity.CrewList)
                {
                    item.JclId = null;
                    item.HasMeetingAttended = null;
                    item.HasSatisfiedWithPrecaution = null;
                    item.HasWorkInstructionUnderstood = null;
                }
            }

            if (JobDetails.Entity.RiskAssessments != null && JobDetails.Entity.RiskAssessments.Any())
            {
                foreach (var riskAssessment in JobDetails.Entity.RiskAssessments)
                {
                    riskAssessment.JraId = null;
                    if (riskAssessment.HazardList != null && riskAssessment.HazardList.Any())
                    {
                        foreach (var item in riskAssessment.HazardList)
                        {
                            item.JahId = null;
                            if (item.HazardAnswerDetails != null && item.HazardAnswerDetails.Any())
                            {
                                foreach (var hazardAnswerDetail in item.HazardAnswerDetails)
                                {
                                    hazardAnswerDetail.JchId = null;
                                }
                            }
                        }
                    }
                }
            }
        }

        private void ShowAlerts()
        {
            // Chosen by the edit flag alone, so a copy reports the same message as a new job.
            VMService.DialogService.AlertOnUI(MessageType.Information, _isInEditMode ? "TORVALIX details updated successfully" : "TORVALIX created successfully");
        }

        private void SendMessengers()
        {
            // Sends _jobId, which Finish has just replaced with the id returned by the save, to
            // recipients registered under this token string.
            Messenger.Default.Send(_jobId, "TORVALIX_CreateJobView");
        }

        /// <summary>
        /// Clears dirty state on the wizard and on the navigation context; Finish calls it just
        /// before CloseAfterSave.
        /// </summary>
        private void ClearDirty()
        {
            this.ClearAllIsDirty();
            if (NavigationContext != null)
                NavigationContext.ClearIsDirty();
        }

        /// <summary>
        /// Any parameter that is not an TorvalixNavigationParameter is ignored, and the fields keep
        /// their earlier values.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is TorvalixNavigationParameter)
            {
                _refreshParameter = parameter as TorvalixNavigationParameter;

                if (_refreshParameter != null)
                {
                    _vesselName = _refreshParameter.VesselName;
                    _vesselId = _refreshParameter.VesselId;
                    _jobId = _refreshParameter.JobId;
                    _isInEditMode = _refreshParameter.IsInEditMode;
                    _parentId = _refreshParameter.ParentId;
                    _lineUpId = _refreshParameter.LineUpId;
                    // Handed to the safety step as its ServiceIds when CreateItems builds the
                    // steps.
                    _serviceIds = _refreshParameter.ServiceIds;
                }
            }
        }

        /// <summary>
        /// No job id gives the create title. A job id with the edit flag gives the edit title, and
        /// a job id without it gives the copy title, the same split SetSave uses to decide whether
        /// keys are stripped.
        /// </summary>
        private void SetTitle()
        {
            if (string.IsNullOrWhiteSpace(_jobId))
            {
                Title = Constant.CreateTORVALIXTitle;
            }
            else if (_isInEditMode)
            {
                Title = Constant.EditTORVALIXTitle;
            }
            else
            {
                Title = Constant.CopyTORVALIXTitle;
            }
        }

        /// <summary>
        /// A vessel id with no job id builds a new, empty job synchronously, while a vessel id with
        /// a job id loads the stored job. Without a vessel id nothing changes.
        /// </summary>
        private void SetSharedData()
        {
            if (!string.IsNullOrWhiteSpace(_vesselId) && string.IsNullOrWhiteSpace(_jobId))
            {
                SharedData = new TorvalixJobDetailViewModel(NavigationContext)
                {
                    IsInEditMode = _isInEditMode,
                    VesselId = _vesselId,
                    LineuplId = _lineUpId,
                    VesselName = _vesselName,
                    SystemAreaId = "OMV003"
                };

                // Line-up data prefills dates and port. Both DateOfJoining and LineupArrivalDate
                // take the joining date. The job name is the vessel name plus "_MMM_yyyy" in the
                // current culture, e.g. vessel "Alpha" joining in March gives "Alpha_Mar_"
                // followed by the four-digit year.
                if(_refreshParameter != null && !string.IsNullOrEmpty(_refreshParameter.LineUpId))
                {
                    SharedData.DateOfJoining = _refreshParameter.DateOfJoining;
                    SharedData.LineupArrivalDate = _refreshParameter.DateOfJoining;
                    SharedData.LineupDepartureDate = _refreshParameter.DepartureDate;
                    SharedData.PortId = _refreshParameter.LineUpPortId;
                    SharedData.PortDescription = _refreshParameter.LineUpPortName;

                    if (SharedData.DateOfJoining != null)
                    {
                        SharedData.JobName = _vesselName + SharedData.DateOfJoining.Value.ToString("_MMM_yyyy");
                    }
                }

                // Old steps are cleaned up and replaced with steps bound to the new SharedData.
                // The first step is then selected, and the return keeps the load branch below from
                // running.
                Steps.Cleanup();
                Steps.AddRange(CreateItems(NavigationContext));
                RaisePropertyChanged(() => Steps);
                CurrentStep = Steps.FirstOrDefault();
                return;
            }

            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_jobId))
            {
                ReleaseCurrentCancelationToken();

                CancellationToken token = GetCurrentCancellationToken();

                // The load is started but not awaited, so RefreshAsync returns before the steps
                // exist; SetJobDetailsAsync replaces them when the job arrives.
                var task = SetJobDetailsAsync(token);
            }
        }

        /// <summary>
        /// Cancellation is swallowed and leaves result null, in which case SharedData and Steps
        /// stay as they were. The busy count taken here is released in the finally block in every
        /// case.
        /// </summary>
        private async Task SetJobDetailsAsync(CancellationToken token)
        {
            AddIsBusy();

            EvraTo.Contracts.Custom.OfficeSafetyAnalysis.TorvalixJobDetail result = null;

            try
            {
                result = await this.VMService.DataService.CrewingDataserviceAPI.GetTORVALIXJobDetailById(_jobId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                // Only the edit flag is applied here; CreateItems then copies the vessel id and
                // name from the parameter onto this object.
                SharedData = new TorvalixJobDetailViewModel(result, NavigationContext)
                {
                    IsInEditMode = _isInEditMode,
                };

                Steps.Cleanup();
                Steps.AddRange(CreateItems(NavigationContext));
                RaisePropertyChanged(() => Steps);
                CurrentStep = Steps.FirstOrDefault();
            }
        }

        private void RaiseGoNextStep()
        {
            Next();
        }

        /// <summary>
        /// Each attachment item is stamped with the saved job's extension id before its documents
        /// are saved, one item at a time. A cancellation stops the remaining items, and the busy
        /// indicator is shown only when there are items.
        /// </summary>
        private async Task SaveAttachmentsAsync(string jobExtensionId)
        {
            if (_attachmentStep.Items != null && _attachmentStep.Items.Any())
            {
                AddIsBusy();
                try
                {
                    foreach (var item in _attachmentStep.Items)
                    {
                        item.MatchedId = jobExtensionId;
                        await item.SaveDocumentsAsync();
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        #region Overrides

        /// <summary>
        /// Clears the dirty flag of every step, the wizard and the navigation context before the
        /// base cancel runs.
        /// </summary>
        public override void PrepareCancel()
        {
            if (WizardSteps != null && WizardSteps.Any())
            {
                foreach (var item in WizardSteps)
                {
                    item.ClearStepIsDirty();
                }
            }
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            base.PrepareCancel();
        }

        protected override void Initialise()
        {
            base.Initialise();

            // Steps is raised again and the first step selected after base initialisation so the
            // view starts on step one.
            RaisePropertyChanged(() => Steps);
            CurrentStep = Steps.FirstOrDefault();
        }

        public override Task RefreshAsync(object parameter)
        {
            // Dirty state is cleared before any new data is loaded, so leftovers from a previous
            // run do not mark the fresh wizard dirty.
            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }
            ExtractParameters(parameter);
            SetTitle();
            // Without an TorvalixNavigationParameter the wizard keeps its current data and steps.
            if (_refreshParameter != null)
            {
                SetSharedData();
            }
            // Always completes at once; a job load started by SetSharedData finishes later on its
            // own.
            return Task.FromResult(default(object));
        }

        /// <summary>
        /// Returns an empty list while SharedData is null. The risk step is built before the safety
        /// step because the safety step takes it as an argument, and 1 to 4 give each step's
        /// position. All four share the same SharedData instance.
        /// </summary>
        protected override IEnumerable<WizardStepViewModel<TorvalixJobDetailViewModel>> CreateItems(INavigationContext navigationContext)
        {
            WizardSteps = new List<WizardStepViewModel<TorvalixJobDetailViewModel>>();
            if (SharedData != null)
            {
                SharedData.VesselId = _vesselId;
                SharedData.VesselName = _vesselName;
                _riskAssessmentDetailStep = new TORVALIXRiskAssessmentWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, 2);
                _safetyDetailStep = new TORVALIXSafetyDetailsWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, 1, _riskAssessmentDetailStep)
                {
                    GoNextStep = RaiseGoNextStep,
                    ServiceIds = this._serviceIds
                };

                _attachmentStep = new TORVALIXAttachmentsWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, 3);

                WizardSteps.Add(_safetyDetailStep);
                WizardSteps.Add(_riskAssessmentDetailStep);
                WizardSteps.Add(_attachmentStep);
                WizardSteps.Add(new TORVALIXSummaryWizardStepViewModel(NavigationContext, RaiseCommandChanges, SharedData, 4));
            }
            return WizardSteps;
        }

        /// <summary>
        /// Does nothing unless SharedData and its Entity exist. The response starts as an empty
        /// UpdateResponse, and a cancelled save keeps it, so it goes through the same Result check.
        /// </summary>
        protected override async Task Finish()
        {
            if (SharedData != null && SharedData.Entity != null)
            {
                SetSave();
                ReleaseCurrentCancelationToken();

                CancellationToken token = CreateCurrentCancelationToken();

                UpdateResponse<EvraTo.Contracts.Custom.OfficeSafetyAnalysis.TorvalixJobDetail> jobDetailResponse = new UpdateResponse<EvraTo.Contracts.Custom.OfficeSafetyAnalysis.TorvalixJobDetail>();

                AddIsBusy();
                try
                {
                    jobDetailResponse = await this.VMService.DataService.CrewingDataserviceAPI.SaveTorvalixJobDetail(JobDetails.Entity, token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }

                // _jobId is taken from the result before SendMessengers broadcasts it. Attachments
                // need the JobExtensionId from the same result, and dirty flags are cleared before
                // the wizard closes.
                if (jobDetailResponse != null && jobDetailResponse.Result != null)
                {
                    _jobId = jobDetailResponse.Result.JobId;
                    await SaveAttachmentsAsync(jobDetailResponse.Result.JobExtensionId);
                    ShowAlerts();
                    SendMessengers();
                    ClearDirty();
                    CloseAfterSave();
                }
                else
                {
                    VMService.DialogService.Alert("Failed to save TORVALIX details.");
                }
            }
        }

        public override void Cleanup()
        {
            // Clears the hazard view model's static data first, then cleans up and drops each step
            // field, the parameter and SharedData before the base cleanup.
            TorvalixHazardDetailViewModel.CleanupStaticData();

            if (_safetyDetailStep != null)
            {
                _safetyDetailStep.Cleanup();
                _safetyDetailStep = null;
            }

            if (_riskAssessmentDetailStep != null)
            {
                _riskAssessmentDetailStep.Cleanup();
                _riskAssessmentDetailStep = null;
            }

            if (_attachmentStep != null)
            {
                _attachmentStep.Cleanup();
                _attachmentStep = null;
            }

            if (_refreshParameter != null)
            {
                _refreshParameter = null;
            }

            if (SharedData != null)
            {
                SharedData.Cleanup();
                SharedData = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
