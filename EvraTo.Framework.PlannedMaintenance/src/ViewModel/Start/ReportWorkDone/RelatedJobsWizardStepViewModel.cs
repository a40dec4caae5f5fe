/*
 * Drives the "Related Jobs" step of the report-work-done wizard. It lists other
 * planned-maintenance jobs tied to the work order being reported. The user marks each job
 * completed or not, attaches HSE information and can copy a timeline-change reason to the other
 * jobs. The constructor stores the candidate jobs and hooks the shared report's work-done-date
 * callback, and each date change rebuilds RelatedJobs by filtering those candidates. Opening the
 * HSE screen records the job's schedule task id for the messenger handler, while the risk
 * assessment and safety precaution callbacks find their job by work order id instead. CanGoNext
 * and Validate gate leaving the step, and GoNext copies the completed jobs into the shared report.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ReportWorkDone
{
    /// <summary>
    /// Wizard step whose shared data is the report being built by the wizard; base members such as
    /// SharedData, NavigationContext and RaiseCommandChanges come from the generic step base.
    /// </summary>
    public class RelatedJobsWizardStepViewModel : Common.Module.Patterns.Wizard.WizardStepViewModel<ReportWorkOrderViewModel>
    {
        #region Fields
        /// <summary>
        /// Reason lookups loaded by GetWorkOrderReasons; null means not loaded yet, or the last
        /// load was cancelled or returned nothing, so OnSelected tries again.
        /// </summary>
        private List<Lookup> _reasonsList;

        private string _workOrderId;
        private string _vesselId;
        /// <summary>
        /// PstId of the job last opened through NavigateHseAssessment; SetHseAssessment routes
        /// messenger results to that job and CanNavigateHseAssessment falls back to it.
        /// </summary>
        private string _scheduleTaskId;
        /// <summary>
        /// Full candidate list from the constructor; RelatedJobs is rebuilt from it each time the
        /// work done date changes.
        /// </summary>
        private List<RelatedJobsDetailResponseViewModel> _relatedWorkOrders;
        /// <summary>
        /// Chooses the HSE flow: true uses the risk assessment and safety precaution screen with
        /// save callbacks, false uses the older HSE screen that replies through the messenger.
        /// </summary>
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        /// <summary>
        /// When true, the HSE command is enabled for every job and the HSE screens open without
        /// editing.
        /// </summary>
        private bool _hasWorkPlanningAccess;
        private UserMenuItem _selectedVessel;
        private List<ComponentHierarchyResponseViewModel> _componentHierarchy;
        private ComponentSearchResponseViewModel _componentDetail;
        /// <summary>
        /// Backing field for RelatedJobs; stays null until SetWorkDoneDate first runs, so before
        /// that CanGoNext and Validate defer to the base step.
        /// </summary>
        private SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> _relatedJobs;
        private bool _isInEditMode;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _hasRelatedJob;
        #endregion

        #region Properties

        public bool HasWorkPlanningAccess
        {
            get { return _hasWorkPlanningAccess; }
            set { Set(() => HasWorkPlanningAccess, ref _hasWorkPlanningAccess, value); }
        }
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentHierarchy
        {
            get { return _componentHierarchy; }
            set { Set(() => ComponentHierarchy, ref _componentHierarchy, value); }
        }
        public ComponentSearchResponseViewModel ComponentDetail
        {
            get { return _componentDetail; }
            set { Set(() => ComponentDetail, ref _componentDetail, value); }
        }

        public SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel> RelatedJobs
        {
            get { return _relatedJobs; }
            set { Set(() => RelatedJobs, ref _relatedJobs, value); }
        }

        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set { Set(() => IsInEditMode, ref _isInEditMode, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Read-only; SetRelatedJobsList assigns the field directly and raises the change
        /// notification itself.
        /// </summary>
        public bool HasRelatedJob
        {
            get { return _hasRelatedJob; }
        }
        #endregion

        #region Commands
        private GalaSoft.MvvmLight.Command.RelayCommand<string> _navigateReportFormCommand;
        /// <summary>
        /// Lazily created; the parameter is a job's PstId, and CanNavigateReportForm enables it
        /// only for a completed job.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<string> NavigateReportFormCommand { get { return _navigateReportFormCommand ?? (_navigateReportFormCommand = new GalaSoft.MvvmLight.Command.RelayCommand<string>(param => NavigateReportForm(param), param => CanNavigateReportForm(param))); } }

        private GalaSoft.MvvmLight.Command.RelayCommand<object> _navigateHseAssessmentCommand;
        /// <summary>
        /// Lazily created; the parameter is the job view model itself, not its id.
        /// </summary>
        public GalaSoft.MvvmLight.Command.RelayCommand<object> NavigateHseAssessmentCommand { get { return _navigateHseAssessmentCommand ?? ( _navigateHseAssessmentCommand = new GalaSoft.MvvmLight.Command.RelayCommand<object>(param => NavigateHseAssessment(param), param => CanNavigateHseAssessment(param))); } }
        public GalaSoft.MvvmLight.Command.RelayCommand _navigateComponentDetailCommand;
        public GalaSoft.MvvmLight.Command.RelayCommand NavigateComponentDetailCommand { get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new GalaSoft.MvvmLight.Command.RelayCommand(NavigateComponentDetail)); } }
        #endregion

        #region Constructors
        /// <summary>
        /// Runtime constructor; sharedData and selectedVessel may be null, in which case the work
        /// order id, the date callback and the vessel id are simply not set.
        /// </summary>
        public RelatedJobsWizardStepViewModel(
            INavigationContext context,
            Action raiseCommandChangesAction,
            ReportWorkOrderViewModel sharedData,
            UserMenuItem selectedVessel,
            List<RelatedJobsDetailResponseViewModel> relatedJobs,
            bool isEdit, bool pmsWorkOrdersCanUseRiskAssessment, bool hasWorkPlanningAccess)
            : base(context, "Related Jobs", raiseCommandChangesAction, sharedData, 5)
        {
            SelectedVessel = selectedVessel;
            IsInEditMode = isEdit;
            if (SharedData != null)
            {
                _workOrderId = SharedData.PwoId;
                // Each later change of the work done date runs SetWorkDoneDate, which is what
                // first fills RelatedJobs.
                SharedData.WorkDoneDateChanged = SetWorkDoneDate;
            }

            if (SelectedVessel != null)
            {
                _vesselId = SelectedVessel.Identifier;
            }

            // Kept unfiltered; SetRelatedJobsList picks the visible jobs from it using the work
            // done date.
            _relatedWorkOrders = relatedJobs;
            _pmsWorkOrdersCanUseRiskAssessment = pmsWorkOrdersCanUseRiskAssessment;
            _hasWorkPlanningAccess = hasWorkPlanningAccess;
            // The field was assigned directly, bypassing Set, so the notification is raised by
            // hand.
            RaisePropertyChanged(() => HasWorkPlanningAccess);
            // Receives risk lists that the older HSE screen sends with the "RelatedJobHse" token;
            // SetHseAssessment applies them to the job recorded in _scheduleTaskId.
            Messenger.Default.Register<List<ScheduleTaskHSERisk>>(this, "RelatedJobHse", SetHseAssessment);
        }
        /// <summary>
        /// Designer-only constructor; sample data is built only when IsInDesignMode is true,
        /// otherwise the step stays empty.
        /// </summary>
        public RelatedJobsWizardStepViewModel() : base(NavigationContext.DesignContext(), "Related Jobs")
        {
            if (IsInDesignMode)
            {
                SelectedVessel = new UserMenuItem()
                {
                    DisplayText = "ATHENIAN PHOENIX - 3486",
                    Identifier = "GLAS000001",
                    UserMenuItemType = UserMenuItemType.Vessel
                };

                INavigationContext context = NavigationContext.DesignContext();
                ComponentHierarchy = new List<ComponentHierarchyResponseViewModel>()
                {
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name="MAIN PROPULSION & MANVOURING SYSTEM"
                  }
                        , context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name="Main Propulsion Engine (Slow Speed)"
                    }
                        , context),
                    new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse()
                    {
                        Name="Main Engine"
                    }
                        , context),


                };

                ComponentDetail = new ComponentSearchResponseViewModel(context)
                {
                    ComponentName="Main Engine",
                    ComponentPosition="ER",
                    MakerName="HYUNDAI Heavy Industries Co., Ltd.",
                    Model="6S60MC-C8"


                };
                // Sample shared report so design-time bindings to the job and component have
                // values.
                SharedData = new ReportWorkOrderViewModel(new ReportWorkOrder()
                {
                    JobName = "Check Length and Remarks",
                    ComponentName = "Main Engine",
                    DueDate = DateTime.Now,
                    DueInterval = 6,
                    DueDateIntervalType="Months",
                    JobType="Adjust",
                    ApproverRank="Chief Engineer",
                    OfficeApprovalRequired=true

                },context); ;
                List<RelatedJobsDetailResponseViewModel> relatedJobs = new List<RelatedJobsDetailResponseViewModel>();
                var relatedJob = new RelatedJobsDetailResponseViewModel(new RelatedJobsDetailResponse()
                {
                    JobName = "Check of Fan",
                    Interval = 1260,
                    IntervalType = "hours",
                    DueDate = DateTime.Now.AddDays(3),
                    IsJobCompleted = true,
                    ReportFormRequired = true,
                    HSEAssessmentRequired = true,
                    JobGuidelineText = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***"
                },context);
                relatedJob.JobDescription = "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                relatedJob.JobDescription += "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                relatedJob.JobDescription += "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";

                var relatedJob2 = new RelatedJobsDetailResponseViewModel(new RelatedJobsDetailResponse()
                {
                    JobName = "Pipes, vales, Filters",
                    Interval = 3,
                    IntervalType = "Months",
                    DueDate = DateTime.Now.AddMonths(2),
                    IsJobCompleted = true,
                    ReportFormRequired = true,
                    JobGuidelineText = "*** ALL NECESSARY SAFETY PRECAUTIONS TO BE OBSERVED***"
                },context);
                relatedJob2.JobDescription = "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                relatedJob2.JobDescription += "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                relatedJob2.JobDescription += "1. Complete the job by today.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.Before dismantling piston, make a scratch mark in liner and piston cleaning ring to ensure the correct mounting.";
                relatedJobs.Add(relatedJob);
                relatedJobs.Add(relatedJob2);
                // Sample jobs wrapped in the same collection type the runtime path uses.
                RelatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(context, relatedJobs);
            }
        }

        #endregion

        #region Functions
        /// <summary>
        /// Allows leaving the step only when every job has an explicit yes or no answer and no
        /// completed job still owes a required report form. Example: jobs A and B both answered; A
        /// is completed with ReportFormRequired true and ReportFormCompleted false, so the result
        /// is false until A's form is completed. If B is unanswered, the result is also false. A
        /// null or empty list defers to the base step.
        /// </summary>
        public override bool CanGoNext()
        {

            bool hasSelectedRelatedJobInvalidReportForm = false;
            bool hasAtleastOneResponeSelected = false;
            if (RelatedJobs != null && RelatedJobs.Any())
            {
                var SelectedRelatedJobs = RelatedJobs.Where(x => x.IsJobCompleted);
                if(SelectedRelatedJobs != null)
                {
                    // A null ReportFormRequired counts as not required.
                    hasSelectedRelatedJobInvalidReportForm = SelectedRelatedJobs.Any(x => x.ReportFormRequired.HasValue && x.ReportFormRequired.Value && !x.ReportFormCompleted);
                }

                // Checks the yes/no answer flags for every job, completed or not, while the report
                // form check above looks only at completed jobs.
                if (RelatedJobs.All(x => x.IsJobCompletedYes || x.IsJobCompletedNo))
                {
                    hasAtleastOneResponeSelected = true;
                }

                return !hasSelectedRelatedJobInvalidReportForm && hasAtleastOneResponeSelected;
            }
            else
            {
                return base.CanGoNext();
            }
        }

        /// <summary>
        /// Checks only completed jobs. If any completed job requires HSE and has none, one error is
        /// shown and false is returned without validating the jobs further. Otherwise every
        /// completed job validates itself and all must be valid. A null or empty list defers to the
        /// base step.
        /// </summary>
        public override bool Validate()
        {
            if (RelatedJobs != null && RelatedJobs.Any())
            {
                bool hasPmsWorkOrdersHseInvalid = false;
                var SelectedRelatedJobs = RelatedJobs.Where(x => x.IsJobCompleted);
                if (SelectedRelatedJobs != null)
                {
                   // A null HSEAssessmentRequired counts as not required.
                   hasPmsWorkOrdersHseInvalid = SelectedRelatedJobs.Any(x => x.HSEAssessmentRequired.HasValue && x.HSEAssessmentRequired.Value && !x.HseAssessmentAdded);
                    if (hasPmsWorkOrdersHseInvalid)
                    {
                        // The message tests run over all completed jobs, not only those needing
                        // HSE, and go from most to least missing. If none of the three tests
                        // matches, no message is shown, but the step still returns false below.
                        if (_pmsWorkOrdersCanUseRiskAssessment)
                        {
                            if (SelectedRelatedJobs.Any(x => !x.IsRiskAssessmentAdded() && !x.IsSafetyPrecautionsLinked()))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Risk Assessment and Safety Precautions required for the completed Jobs.");
                            }
                            else if (SelectedRelatedJobs.Any(x => !x.IsRiskAssessmentAdded()))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "Risk Assessment required for the completed Jobs.");
                            }
                            else if (SelectedRelatedJobs.Any(x => !x.IsSafetyPrecautionsLinked()))
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error,"Safety Precautions required for the completed Jobs.");
                            }
                        }
                        else
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "HSE Assessment Required for the Completed Jobs.");
                        }
                        // hasPmsWorkOrdersHseInvalid is true on this path, so this always returns
                        // false.
                        return !hasPmsWorkOrdersHseInvalid;
                    }

                    // Every completed job runs Validate before any IsValid is read, so all jobs
                    // refresh their state instead of stopping at the first invalid one.
                    SelectedRelatedJobs.ToList().ForEach(job => job.Validate());
                    return SelectedRelatedJobs.ToList().All(job => job.IsValid);
                }
            }
            return base.Validate();
        }

        /// <summary>
        /// Builds the report's related-job entries from the completed jobs only. A fresh list
        /// replaces the old one, so passing this step more than once does not add duplicates. With
        /// no shared data or no jobs, the entity's list is left as it was.
        /// </summary>
        public override void GoNext()
        {
            if(SharedData != null && RelatedJobs!=null && RelatedJobs.Any())
            {
                SharedData.Entity.RelatedJobs = new List<ReportRelatedJob>();
                foreach (RelatedJobsDetailResponseViewModel relatedJob in RelatedJobs)
                {
                    if (relatedJob.IsJobCompleted)
                    {
                        SharedData.Entity.RelatedJobs.Add(new ReportRelatedJob()
                        {
                            PstId = relatedJob.PstId,
                            PwoId = relatedJob.PwoId, 
                            Risks = relatedJob.Risks != null ? relatedJob.Risks.Select(x => x.Entity).ToList() : null,
                            CommentForReason = relatedJob.ReasonForChangeInTimeline,
                            ReasonId =relatedJob.SelectedReason!=null?relatedJob.SelectedReason.Identifier:null
                           
                        });
                    }
                }

                // Also keeps the completed job view models on the shared data, in the same order
                // as the entity list.
                SharedData.RelatedJobs =   RelatedJobs.Where(x => x.IsJobCompleted).ToList();
            }
        }

        /// <summary>
        /// Starts the reason load without awaiting it, and only while no reasons are held, so
        /// reselecting the step after a successful load does nothing.
        /// </summary>
        protected override void OnSelected()
        {
            if (_reasonsList == null)
            {
                var task =   GetWorkOrderReasons();
            }
        }


        /// <summary>
        /// Marks the step busy, cancels any earlier request's token and makes a new one, so only
        /// the newest load is active. A cancellation is swallowed and leaves _reasonsList as it
        /// was. The busy mark is always removed in the finally block before the reasons are handed
        /// to the jobs.
        /// </summary>
        private async Task GetWorkOrderReasons()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                _reasonsList = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderReasons(false, cancelToken);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Skipped after a cancellation or a null result, so the jobs keep whatever list they
            // had.
            if (_reasonsList != null)
            {
              SetReasonsList();
            }
        }

        /// <summary>
        /// Gives every current job the same list instance.
        /// </summary>
        private void SetReasonsList()
        {
            if (RelatedJobs != null && RelatedJobs.Any())
            {
                RelatedJobs.ToList().ForEach(job => job.ReasonsList = _reasonsList);
            }
        }

        /// <summary>
        /// The list is rebuilt first so that the jobs now shown, and not the old set, receive the
        /// new date.
        /// </summary>
        private void SetWorkDoneDate()
        {
            SetRelatedJobsList();

            if (RelatedJobs != null && RelatedJobs.Any() && SharedData != null)
            {
                RelatedJobs.ToList().ForEach(job => job.WorkDoneDate = SharedData.WorkDoneDate);
            }
        }

        /// <summary>
        /// Opens the component screen only when both the component detail and the shared report are
        /// set; otherwise the command does nothing.
        /// </summary>
        private void NavigateComponentDetail()
        {
            if(ComponentDetail!=null && SharedData != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(
                       ID, ComponentDetail.SystemAreaId, SharedData.PtrId,null, _selectedVessel, null, true
                       );
            }
        }

        /// <summary>
        /// Example: for PstId "X", the first job with that id decides; if that job is not
        /// completed, or no job has that id, the result is false.
        /// </summary>
        private bool CanNavigateReportForm(string scheduleTaskId)
        {
            bool canNavigate = false;
            if (RelatedJobs != null)
            {
                var relatedJob = RelatedJobs.Where(x => x.PstId == scheduleTaskId);
                if (relatedJob != null && relatedJob.Any())
                {
                    canNavigate = relatedJob.FirstOrDefault().IsJobCompleted;
                }
            }
            return canNavigate;
        }

        /// <summary>
        /// This check reads the job's schedule task id without recording it. NavigateHseAssessment
        /// records the id that SetHseAssessment later uses to find the job.
        /// </summary>
        private bool CanNavigateHseAssessment(object relatedJob)
        {
            bool canNavigate = false;
            RelatedJobsDetailResponseViewModel job = relatedJob as RelatedJobsDetailResponseViewModel;
            // Falls back to the last recorded id when the parameter is not a job view model.
            string scheduleTaskId = _scheduleTaskId;
            if (job != null)
            {
                scheduleTaskId = job.PstId;
            }
            if (RelatedJobs != null)
            {
                var relatedJob1 = RelatedJobs.Where(x => x.PstId == scheduleTaskId);

                // Without work planning access, only a completed job may open HSE. With access, it
                // is always enabled, though still false while RelatedJobs is null.
                if (_hasWorkPlanningAccess == false)
                {
                    if (relatedJob1 != null && relatedJob1.Any())
                    {
                        canNavigate = relatedJob1.FirstOrDefault().IsJobCompleted;
                    }
                }
                else
                {
                    canNavigate = true;
                }

            }
            return canNavigate;
        }

        private void NavigateReportForm(string scheduleTaskId)
        {
        }

        /// <summary>
        /// Collects the job's ids and current HSE data, then opens one of two HSE screens depending
        /// on _pmsWorkOrdersCanUseRiskAssessment.
        /// </summary>
        private void NavigateHseAssessment(object relatedJob)
        {
            RelatedJobsDetailResponseViewModel job = relatedJob as RelatedJobsDetailResponseViewModel;
            string pwoId = null;
            SaveRiskAssessmentDetailRequest riskAssessment = null;
            MappedSafetyPrecautionRequest safetyPrecautions = null;
            List<ScheduleTaskHSERiskViewModel> risks = null;
            if (job != null)
            {
                // Recorded before navigating so that the older screen's messenger reply reaches
                // this job.
                _scheduleTaskId = job.PstId;
                pwoId = job.PwoId;
                risks = job.Risks;
                riskAssessment = job.RiskAssessment;
                safetyPrecautions = job.SafetyPrecautions;
            }

            // SourceId is the job's PwoId; UpdateRiskAssessment and UpdateSafetyPrecautions later
            // find the job by matching the saved request's SourceId against PwoId. The current
            // assessment and precautions are passed so the screen starts from them, and work
            // planning access opens it in view mode.
            if (_pmsWorkOrdersCanUseRiskAssessment)
            {
                VMService.ModuleNavigationService.Common.NavigateToLinkHSEAssessment(NavigationContext, new PMSNavigationParameter()
                {
                    VesselId = _vesselId,
                    SourceId = pwoId,
                    SourceTypeId=EnumsHelper.GetKeyValue(RiskAssessmentSource.PMS),
                    SafetyPrecautionSourceTypeId = EnumsHelper.GetKeyValue(SafetyPrecautionSource.PMS),
                    OnRiskAssessmentSave = UpdateRiskAssessment,
                    OnSafetyPrecautionsSave = UpdateSafetyPrecautions,
                    SharedObject = riskAssessment,
                    SharedSafetyPrecautionsObject = safetyPrecautions != null ? safetyPrecautions.SafetyPrecautionList.ToList() : null,
                    IsInViewMode = _hasWorkPlanningAccess,
                    SkipDefault = true,
                    HideHseHeader = true

                });
            }
            else
            {
                // The older screen is editable only when there is no work planning access and this
                // step is in edit mode.
                bool isEditMode = _hasWorkPlanningAccess == false && IsInEditMode;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateRelatedJobHSEAssessment(NavigationContext, _vesselId, _scheduleTaskId, pwoId, risks, isEditMode);
            }
        }
        /// <summary>
        /// Save callback from the risk assessment screen. It accepts only an object whose exact
        /// type is MappedSafetyPrecautionRequest, and finds the job by PwoId. Incoming precautions
        /// are merged into already saved ones; otherwise the job's precautions are replaced.
        /// </summary>
        private void UpdateSafetyPrecautions(object sharedObject)
        {
            if (sharedObject != null && sharedObject.GetType() == typeof(MappedSafetyPrecautionRequest))
            {
                if (RelatedJobs != null && RelatedJobs.Any())
                {
                    MappedSafetyPrecautionRequest sharedReq = (MappedSafetyPrecautionRequest)sharedObject;
                    RelatedJobsDetailResponseViewModel job = RelatedJobs
                                                             .FirstOrDefault(x => x.PwoId == sharedReq.SourceId);
                    if (job != null)
                    {
                        //if existing safety precatution then update else add
                        if(job.SafetyPrecautions != null
                            && job.SafetyPrecautions.SafetyPrecautionList != null
                            && job.SafetyPrecautions.SafetyPrecautionList.Any(x => !string.IsNullOrWhiteSpace(x.PspId))
                            && sharedReq != null
                            && sharedReq.SafetyPrecautionList != null
                            && sharedReq.SafetyPrecautionList.Any())
                        {
                            job.SafetyPrecautions.SafetyPrecautionList.RemoveAll(x => string.IsNullOrWhiteSpace(x.PspId));
                            UpdateExistingSafetyPrecautionsRequest(job,sharedReq.SafetyPrecautionList);

                        }
                        else
                        {
                            // Replace path: the old precautions are cleaned up and the incoming
                            // request is taken as is, with its list guaranteed non-null
                            // afterwards.
                            job.CleanUpSafetyPrecautions();
                            job.SafetyPrecautions = sharedReq;
                            if (job.SafetyPrecautions.SafetyPrecautionList == null)
                            {
                                job.SafetyPrecautions.SafetyPrecautionList = new List<MappedSafetyPrecautionResponse>();
                            }
                        }
                        // Marks HSE as added and refreshes the commands so CanGoNext and Validate
                        // see the change.
                        job.SetHseAssessmentAdded();
                        RaiseCommandChanged();
                    }
                       

                }
            }
        }
        /// <summary>
        /// Merges by MlaIdAttribute. Example: saved {A, B}, incoming {B', C}: B takes B' PspValue,
        /// C is appended, A is kept. The saved ids are captured before the loop, so an id repeated
        /// in the incoming list is appended once for each repeat.
        /// </summary>
        private void UpdateExistingSafetyPrecautionsRequest(RelatedJobsDetailResponseViewModel job, List<MappedSafetyPrecautionResponse> safetyPrecautionList)
        {
            List<string> savedMlaIds = job.SafetyPrecautions.SafetyPrecautionList.Select(x => x.MlaIdAttribute).ToList();
            safetyPrecautionList.ForEach(x =>
            {
                if (savedMlaIds.Contains(x.MlaIdAttribute))
                {
                    MappedSafetyPrecautionResponse sps = job.SafetyPrecautions.SafetyPrecautionList.FirstOrDefault(y => y.MlaIdAttribute == x.MlaIdAttribute);
                    sps.PspValue = x.PspValue;
                }
                else
                {
                    job.SafetyPrecautions.SafetyPrecautionList.Add(x);
                }
            });
        }

        /// <summary>
        /// Save callback for the risk assessment. It accepts only an exact
        /// SaveRiskAssessmentDetailRequest, matches the job by PwoId, and replaces that job's
        /// assessment after cleaning up the old one.
        /// </summary>
        private void UpdateRiskAssessment(object sharedObject)
        {
            if (sharedObject != null && sharedObject.GetType() == typeof(SaveRiskAssessmentDetailRequest))
            {
                if (RelatedJobs != null && RelatedJobs.Any())
                {
                    SaveRiskAssessmentDetailRequest sharedReq = (SaveRiskAssessmentDetailRequest)sharedObject;
                    RelatedJobsDetailResponseViewModel job = RelatedJobs
                                                             .FirstOrDefault(x => x.PwoId == sharedReq.SourceId);
                    if (job != null)
                    {
                        job.CleanUpRiskAssessment();
                        job.RiskAssessment = sharedReq;
                        job.SetHseAssessmentAdded();
                        RaiseCommandChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Copies the reason and timeline comment from the job with pstId to every other completed
        /// job. It runs only if that job exists and at least one other completed job does. The
        /// source job need not be completed. Example: jobs A (source), B completed and C not
        /// completed: only B receives A's values.
        /// </summary>
        private void ApplyToAllJob(string pstId)
        {
            if (RelatedJobs != null && RelatedJobs.Any() && 
                RelatedJobs.Any(job=>job.PstId ==pstId) && 
                RelatedJobs.Any(job => job.IsJobCompleted && job.PstId!= pstId))
            {
                var selectedReason = RelatedJobs.FirstOrDefault(job => job.PstId == pstId).SelectedReason;
                var changeInTimeLine = RelatedJobs.FirstOrDefault(job => job.PstId == pstId).ReasonForChangeInTimeline;
                var otherJobs = RelatedJobs.Where(job => job.IsJobCompleted && job.PstId != pstId).ToList();
                if (otherJobs != null)
                {
                    otherJobs.ToList().ForEach(job =>
                    {
                        job.SelectedReason = selectedReason;
                        job.ReasonForChangeInTimeline = changeInTimeLine;
                    });
                }
            }
        }

        /// <summary>
        /// Refreshes CanExecute for both navigation commands; reading the properties creates the
        /// commands if needed.
        /// </summary>
        private void RaiseCommandChanged()
        {
            if (NavigateReportFormCommand != null)
            {
                NavigateReportFormCommand.RaiseCanExecuteChanged();
            }

            if (NavigateHseAssessmentCommand != null)
            {
                NavigateHseAssessmentCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Messenger handler for the older HSE screen. The risks go to the job whose id was last
        /// recorded by NavigateHseAssessment.
        /// </summary>
        private void SetHseAssessment(List<ScheduleTaskHSERisk> hseAssessments)
        {
            if (RelatedJobs != null && RelatedJobs.Any())
            {
                // Matches on the id recorded by the last NavigateHseAssessment; a reply for which
                // no job matches is ignored.
                var matchingJobs = RelatedJobs.Where(x => x.PstId == _scheduleTaskId);
                if (matchingJobs != null)
                {
                    RelatedJobsDetailResponseViewModel job = matchingJobs.FirstOrDefault();
                    if (job != null)
                    {
                        // Previous risks are replaced, not merged; each incoming risk gets a new
                        // view model.
                        job.Risks = hseAssessments.Select(x => new ScheduleTaskHSERiskViewModel(x, NavigationContext)).ToList();
                        job.HseAssessmentAdded = true;
                    }
                }
            }
        }

        /// <summary>
        /// Releases the old collection and builds a new one from the candidates whose last
        /// completed date falls on or before the work done date. Example: with work done on 10
        /// March, a job last completed on 10 March is shown, one last completed on 11 March is not,
        /// and one with no date is never shown. SharedData is read here without a null check.
        /// </summary>
        private void SetRelatedJobsList()
        {

            if (RelatedJobs != null)
            {
                RelatedJobs.Cleanup();
                RelatedJobs = null;
            }

            if (_relatedWorkOrders != null && _relatedWorkOrders.Any())
            {
                RelatedJobs = new SpecialisedObservableCollection<RelatedJobsDetailResponseViewModel>(NavigationContext, _relatedWorkOrders.Where(x => (x.LastCompletedDate.HasValue && (x.LastCompletedDate.Value.Date <= SharedData.WorkDoneDate.Date))));
                // Recomputed on every rebuild; an empty result hides the related-job content bound
                // to HasRelatedJob.
                _hasRelatedJob = RelatedJobs != null && RelatedJobs.Any();
                RaisePropertyChanged(() => HasRelatedJob);
                // Adding or removing jobs refreshes the wizard's commands.
                RelatedJobs.CollectionChanged += (sender, e) =>
                {
                    RaiseCommandChanges();
                };
                RelatedJobs.ToList().ForEach(x =>
                {
                    x.OnRaiseCommandChanges = RaiseCommandChanges;
                    x.PropertyChanged += (sender, e) =>
                    {
                        // Unticking completion clears the job's HSE and report form flags, so
                        // ticking it again requires them anew.
                        if (x.IsJobCompleted == false)
                        {
                            x.HseAssessmentAdded = false;
                            x.ReportFormCompleted = false;
                        }

                        // Any job property change refreshes this step's navigation commands.
                        RaiseCommandChanged();
                    };
                    // The job calls back with its own PstId to push its reason to the other
                    // completed jobs.
                    x.OnApplyToAllJob = ApplyToAllJob;
                });
            }

        }
        /// <summary>
        /// Releases vessel, lookups, component data, jobs and commands, then runs the base cleanup
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (SelectedVessel != null)
            {
                SelectedVessel = null;
            }
            if (_reasonsList != null)
            {
                _reasonsList.Clear();
                _reasonsList = null;
            }
            if (ComponentHierarchy != null)
            {
                ComponentHierarchy.Clear();
                ComponentHierarchy = null;
            }

            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }
            if (RelatedJobs != null)
            {
                // Items are cleaned up before the collection is cleared and released, while they
                // are still reachable through it.
                RelatedJobs.CleanupItems();
                RelatedJobs.Clear();
                RelatedJobs.Cleanup();
                RelatedJobs = null;
            }


            if (_navigateReportFormCommand != null)
            {
                _navigateReportFormCommand = null;
            }

            if (_navigateHseAssessmentCommand != null)
            {
                _navigateHseAssessmentCommand = null;
            }


            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (_navigateComponentDetailCommand != null)
            {
                _navigateComponentDetailCommand = null;
            }
            base.Cleanup();
        }

        #endregion
    }
}
