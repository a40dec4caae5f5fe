/*
 * Runs the add, edit, copy and view screen for an adhoc work-planning job as a staged approval
 * workflow. RefreshAsync reads a PMSNavigationParameter, loads the job into SharedObject along
 * with lookup lists and the vessel header, builds the side bookmarks, creates one child view for
 * each stage that the status or the saved approval details reach, and then sets a stage flag from
 * the status id. SharedObject is the state that every child view refreshes from and saves into,
 * and its hooks and SaveExecuted event call back here to refresh commands and finish a save.
 * Save-as-draft and Submit branch on the stage flag: they either save the whole job or send an
 * UpdateWorkPlanningStatusRequest built from the active stage's detail. When a call succeeds, the
 * saved callback runs and the screen closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Bookmark;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Marine.PMSJobs;
using EvraTo.Framework.Common.Model.Marine.PMSWorkBasket;
using EvraTo.Contracts.Custom.Reports;
using System.Linq.Expressions;
using System.ComponentModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkPlanning.Add
{
    public class AddEditAdhocJobNavigationViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback supplied by the caller through the navigation parameter.
        /// RaiseOnWorkPlanningJobSaved invokes it with true just before the screen closes after a
        /// successful job save, status update, rejection, reopen, work start or work completion. It
        /// stays null when the caller passed none, and Cleanup drops it.
        /// </summary>
        private Action<bool> OnWorkPlanningJobSaved;
        /// <summary>
        /// Kept from the latest RefreshAsync. When the parameter is not a PMSNavigationParameter,
        /// this becomes null and every field copied from it keeps whatever an earlier refresh
        /// stored.
        /// </summary>
        private PMSNavigationParameter _pmsParameters;
        /// <summary>
        /// Vessel id used by every lookup and request here. A saved job is loaded only when both
        /// this and _workPlanningId are non-blank.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Id of the saved job. A blank value means a new job: the title becomes "Add Adhoc Job"
        /// and a blank shared object is built. Status update and reopen requests send this as
        /// PpwId, while rejection takes PpwId from SharedObject instead.
        /// </summary>
        private string _workPlanningId;
        private string _parentNavigationId;
        /// <summary>
        /// Status key compared against EnumsHelper.GetKeyValue strings. It decides which stage
        /// bookmarks and child views InitialiseBookmarkList adds, and which stage flag
        /// SetButtonsVisibilityBasedOnStatus turns on.
        /// </summary>
        private string _workPlanningStatusId;
        /// <summary>
        /// Step number handed to each stage view. InitialiseBookmarkList resets it to 1, and every
        /// Initialise call increments it even when its view already exists, so a stage keeps the
        /// same number across refreshes.
        /// </summary>
        private int _stepCounter;
        /// <summary>
        /// Current user's authority detail from the parameter. Stage views receive it wrapped as
        /// their signer, and ReopenAsync takes the crew, temporary crew and rank ids from it. Every
        /// use checks it for null first.
        /// </summary>
        private WorkPlanningCurrentUserDetail _userAuthorityDetail;
        /// <summary>
        /// Copy mode. The job loads through the copy endpoint, the copy title is used, the
        /// work-order lookups are skipped, the checklist and task breakdown are seeded from the
        /// copied entity, and the required-link buttons are built at once.
        /// </summary>
        private bool _isCopy;
        /// <summary>
        /// Work-order id for an unplanned source. It is the PwoId of the required-flags request,
        /// the key of the header lookup, and the SourceId written into a new unplanned job.
        /// </summary>
        private string _sourceId;
        private string _sourceTypeId;
        /// <summary>
        /// Only its blank or non-blank state matters here. A non-blank value sends the header
        /// lookup to the work-order endpoint, and a blank one sends it to the unplanned-work
        /// endpoint.
        /// </summary>
        private string _scheduleTaskId;
        private string _jobId;
        /// <summary>
        /// Filled by CheckIgnoreCrewCertificateForVessel before the crew list loads. When true,
        /// GetPerformingAuthorityCrewList uses the authority-mapping endpoint instead of the
        /// certified-crew one.
        /// </summary>
        private bool _isIgnoreCrewCertificate;
        /// <summary>
        /// Passed into each child view's constructor when that view is created. Initialise calls
        /// reuse existing views, so a view created under one mode keeps that mode.
        /// </summary>
        private bool _isInViewMode;

        #region View Models
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// The job being edited. Every child view refreshes from this object, its ErrorList
        /// collects validation messages for ShowErrors, and its change hooks point back at this
        /// view model.
        /// </summary>
        private WorkPlanningDetailResponseViewModel _sharedObject;
        private SpecialisedObservableCollection<BookmarkItem> _bookmarks;
        private VesselSentinelValueViewModel _vesselSentinelValue;
        private SpecialisedObservableCollection<SafetyPrecautionWrapper> _safetyPrecautionList;
        private string _otherSafetyPrecaution;
        private bool _isOtherSafetyPrecautionEnabled;
        private SpecialisedObservableCollection<WorkPlanningLocationDetailViewModel> _workPlanningLocations;
        /// <summary>
        /// Set only in the initial stage, as the opposite of view mode. Every other status leaves
        /// it false.
        /// </summary>
        private bool _canUpdateJobDetails;
        private bool _showIssueAuthorityApproval;
        private SpecialisedObservableCollection<CertifiedCrewListResponseViewModel> _performingAuthorityCrews;
        private AdhocJobCheckListViewModel _checklistView;
        private AdhocJobTasksBreakdownViewModel _taskBreakdownView;
        /// <summary>
        /// The Is...Stage flags in this region are written only by
        /// SetButtonsVisibilityBasedOnStatus, which sets at most one of them per call. Validate,
        /// SaveAsDraft, SubmitForApproval, RejectWorkAsync and ReopenAsync branch on them, and
        /// nothing in this class sets one back to false.
        /// </summary>
        private bool _isInitialStage;
        private WorkPlanningIssueAuthorityApprovalViewModel _issueAuthorityApprovalView;
        private bool _isAwaitingForIssueAuthorityApproval;
        /// <summary>
        /// The Show... flags in this region are set by InitialiseBookmarkList when a stage's
        /// condition holds, each together with its bookmark and child view.
        /// </summary>
        private bool _showRequirementLinksView;
        private AdhocJobLinksViewModel _requirementLinksView;
        private bool _isPendingLinksStage;
        private bool _showPermitApprovalView;
        private WorkPlanningPermitApprovalViewModel _permitApprovalView;
        private bool _isAwaitingPermitApproval;
        private bool _showAreaAuthorityApprovalView;
        private WorkPlanningAreaAuthorityApprovalViewModel _areaAuthorityView;
        private bool _isAwaitingAreaAuthorityApproval;
        private bool _showOfficeApprovalView;
        private WorkPlanningOfficeApprovalViewModel _officeApprovalView;
        private bool _isOfficeApproval;
        private bool _showToolboxTalkView;
        private AdhocJobToolboxTalkViewModel _toolboxTalkView;
        private bool _isToolboxTalkStage;
        private bool _showApprovalToStartWorkView;
        private WorkPlanningApprovalToStartWorkViewModel _approvalToStartWorkView;
        private bool _isApprovalToStartWorkStage;
        private bool _showStartWorkView;
        private WorkPlanningStartWorkViewModel _startWorkView;
        private bool _isStartWorkStage;
        private bool _showCompleteWorkView;
        private WorkPlanningCompleteWorkViewModel _completeWorkView;
        private bool _isCompleteWorkStage;
        /// <summary>
        /// Loaded only for an unplanned source that has a job id. ViewJobDescription does nothing
        /// while this is null.
        /// </summary>
        private JobDescriptionDetail _jobDescriptionDetail;

        /// <summary>
        /// There is no setter. ExtractParameters writes the field and raises the change
        /// notification itself.
        /// </summary>
        public bool IsInViewMode
        {
            get { return _isInViewMode; }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        public WorkPlanningDetailResponseViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
        public SpecialisedObservableCollection<BookmarkItem> Bookmarks
        {
            get { return _bookmarks; }
            set { Set(() => Bookmarks, ref _bookmarks, value); }
        }
        public VesselSentinelValueViewModel VesselSentinelValue
        {
            get { return _vesselSentinelValue; }
            set { Set(() => VesselSentinelValue, ref _vesselSentinelValue, value); }
        }
        public SpecialisedObservableCollection<SafetyPrecautionWrapper> SafetyPrecautionList
        {
            get { return _safetyPrecautionList; }
            set { Set(() => SafetyPrecautionList, ref _safetyPrecautionList, value); }
        }
        /// <summary>
        /// Starts true, and nothing in this class changes it.
        /// </summary>
        private bool _isExpanded = true;
        public bool IsExpanded
        {
            get { return _isExpanded; }
        }
        /// <summary>
        /// Set returns true only when the value actually differs, so assigning the same text does
        /// not rewrite the attribute value. SetSavedSafetyPrecautions writes the backing field and
        /// so skips this path during restore.
        /// </summary>
        public string OtherSafetyPrecaution
        {
            get { return _otherSafetyPrecaution; }
            set
            {
                if (Set(() => OtherSafetyPrecaution, ref _otherSafetyPrecaution, value))
                {
                    OnOtherSafetyPrecautionChanged();
                }
            }
        }
        /// <summary>
        /// Changes only through the "Others" precaution tick and during restore, and both of those
        /// raise the notification by hand.
        /// </summary>
        public bool IsOtherSafetyPrecautionEnabled
        {
            get { return _isOtherSafetyPrecautionEnabled; }
        }
        public SpecialisedObservableCollection<WorkPlanningLocationDetailViewModel> WorkPlanningLocations
        {
            get { return _workPlanningLocations; }
            set { Set(() => WorkPlanningLocations, ref _workPlanningLocations, value); }
        }
        public bool CanUpdateJobDetails
        {
            get { return _canUpdateJobDetails; }
        }
        /// <summary>
        /// Turned on during every bookmark build, just before the issue authority view is created.
        /// </summary>
        public bool ShowIssueAuthorityApproval
        {
            get { return _showIssueAuthorityApproval; }
        }
        public SpecialisedObservableCollection<CertifiedCrewListResponseViewModel> PerformingAuthorityCrews
        {
            get { return _performingAuthorityCrews; }
            set { Set(() => PerformingAuthorityCrews, ref _performingAuthorityCrews, value); }
        }
        public AdhocJobCheckListViewModel ChecklistView
        {
            get { return _checklistView; }
            set { Set(() => ChecklistView, ref _checklistView, value); }
        }
        public AdhocJobTasksBreakdownViewModel TaskBreakdownView
        {
            get { return _taskBreakdownView; }
            set { Set(() => TaskBreakdownView, ref _taskBreakdownView, value); }
        }
        /// <summary>
        /// Read by Validate, SaveAsDraft and SubmitForApproval. Only this stage saves the whole job
        /// through SaveAsync; every other stage sends a status update.
        /// </summary>
        public bool IsInitialStage
        {
            get { return _isInitialStage; }
        }
        public WorkPlanningIssueAuthorityApprovalViewModel IssueAuthorityApprovalView
        {
            get { return _issueAuthorityApprovalView; }
            set { Set(() => IssueAuthorityApprovalView, ref _issueAuthorityApprovalView, value); }
        }
        public bool IsAwaitingForIssueAuthorityApproval
        {
            get { return _isAwaitingForIssueAuthorityApproval; }
        }
        public bool ShowRequirementLinksView
        {
            get { return _showRequirementLinksView; }
        }
        public AdhocJobLinksViewModel RequirementLinksView
        {
            get { return _requirementLinksView; }
            set { Set(() => RequirementLinksView, ref _requirementLinksView, value); }
        }
        public bool IsPendingLinksStage
        {
            get { return _isPendingLinksStage; }
        }
        public bool ShowPermitApprovalView
        {
            get { return _showPermitApprovalView; }
        }
        public WorkPlanningPermitApprovalViewModel PermitApprovalView
        {
            get { return _permitApprovalView; }
            set { Set(() => PermitApprovalView, ref _permitApprovalView, value); }
        }
        public bool IsAwaitingPermitApproval
        {
            get { return _isAwaitingPermitApproval; }
        }
        public bool ShowAreaAuthorityApprovalView
        {
            get { return _showAreaAuthorityApprovalView; }
        }
        public WorkPlanningAreaAuthorityApprovalViewModel AreaAuthorityView
        {
            get { return _areaAuthorityView; }
            set { Set(() => AreaAuthorityView, ref _areaAuthorityView, value); }
        }
        public bool IsAwaitingAreaAuthorityApproval
        {
            get { return _isAwaitingAreaAuthorityApproval; }
        }
        public bool ShowOfficeApprovalView
        {
            get { return _showOfficeApprovalView; }
        }
        public WorkPlanningOfficeApprovalViewModel OfficeApprovalView
        {
            get { return _officeApprovalView; }
            set { Set(() => OfficeApprovalView, ref _officeApprovalView, value); }
        }
        public bool IsOfficeApproval
        {
            get { return _isOfficeApproval; }
        }
        public bool ShowToolboxTalkView
        {
            get { return _showToolboxTalkView; }
        }
        public AdhocJobToolboxTalkViewModel ToolboxTalkView
        {
            get { return _toolboxTalkView; }
            set { Set(() => ToolboxTalkView, ref _toolboxTalkView, value); }
        }
        public bool IsToolboxTalkStage
        {
            get { return _isToolboxTalkStage; }
        }
        public bool ShowApprovalToStartWorkView
        {
            get { return _showApprovalToStartWorkView; }
        }
        public WorkPlanningApprovalToStartWorkViewModel ApprovalToStartWorkView
        {
            get { return _approvalToStartWorkView; }
            set { Set(() => ApprovalToStartWorkView, ref _approvalToStartWorkView, value); }
        }
        public bool IsApprovalToStartWorkStage
        {
            get { return _isApprovalToStartWorkStage; }
        }
        public bool ShowStartWorkView
        {
            get { return _showStartWorkView; }
        }
        public WorkPlanningStartWorkViewModel StartWorkView
        {
            get { return _startWorkView; }
            set { Set(() => StartWorkView, ref _startWorkView, value); }
        }
        public bool IsStartWorkStage
        {
            get { return _isStartWorkStage; }
        }
        public bool ShowCompleteWorkView
        {
            get { return _showCompleteWorkView; }
        }
        public WorkPlanningCompleteWorkViewModel CompleteWorkView
        {
            get { return _completeWorkView; }
            set { Set(() => CompleteWorkView, ref _completeWorkView, value); }
        }
        public bool IsCompleteWorkStage
        {
            get { return _isCompleteWorkStage; }
        }
        public JobDescriptionDetail JobDescriptionDetail
        {
            get { return _jobDescriptionDetail; }
            set { Set(() => JobDescriptionDetail, ref _jobDescriptionDetail, value); }
        }
        private string _workPlanningHeaderText;
        public string WorkPlanningHeaderText
        {
            get { return _workPlanningHeaderText; }
            set { Set(() => WorkPlanningHeaderText, ref _workPlanningHeaderText, value); }
        }
        /// <summary>
        /// Filled only for an unplanned source. GetWorkPlanningDetailAsync copies its JobName into
        /// an unsaved job, which is why it must load before the job detail.
        /// </summary>
        private WorkOrderHeaderDetailViewModel _workOrderDetail;
        public WorkOrderHeaderDetailViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set { Set(() => WorkOrderDetail, ref _workOrderDetail, value); }
        }
        /// <summary>
        /// Bullet lines produced by GetWorkOrderRequiredFlags. It stays null when no flag is set,
        /// and that method appends to whatever list is already present.
        /// </summary>
        private List<string> _workOrderRequirements;
        public List<string> WorkOrderRequirements
        {
            get { return _workOrderRequirements; }
            set { Set(() => WorkOrderRequirements, ref _workOrderRequirements, value); }
        }
        #endregion

        #region Command
        /// <summary>
        /// Each command is created on the first read of its property and then cached.
        /// RaiseCommandChanges checks the backing field, so it refreshes only commands that have
        /// been created.
        /// </summary>
        private RelayCommand _saveAsDraftCommand;
        /// <summary>
        /// CanSaveAsDraft returns true, so the button is enabled whenever it is bound. SaveAsDraft
        /// itself decides from the stage flag whether anything happens.
        /// </summary>
        public RelayCommand SaveAsDraftCommand
        {
            get
            {
                return _saveAsDraftCommand
                    ?? (_saveAsDraftCommand = new RelayCommand(SaveAsDraft, CanSaveAsDraft));
            }
        }
        private RelayCommand _submitForApprovalCommand;
        /// <summary>
        /// This is also enabled at all times. SubmitForApproval runs the action of the first stage
        /// flag that is set; when no flag is set, it only resets the error list.
        /// </summary>
        public RelayCommand SubmitForApprovalCommand
        {
            get
            {
                return _submitForApprovalCommand
                    ?? (_submitForApprovalCommand = new RelayCommand(SubmitForApproval, CanSubmitForApproval));
            }
        }
        /// <summary>
        /// Enabled at all times. RejectWorkAsync sends its request only when that request carries
        /// an approval detail.
        /// </summary>
        private RelayCommand _rejectCommand;
        public RelayCommand RejectCommand
        {
            get
            {
                return _rejectCommand
                    ?? (_rejectCommand = new RelayCommand(RejectWork, CanRejectWork));
            }
        }
        /// <summary>
        /// Enabled at all times. ReopenAsync shows a prompt and stops when the current stage gives
        /// no non-blank remark.
        /// </summary>
        private RelayCommand _reopenCommand;
        public RelayCommand ReopenCommand
        {
            get
            {
                return _reopenCommand
                    ?? (_reopenCommand = new RelayCommand(Reopen, CanReopen));
            }
        }
        /// <summary>
        /// The start, on-hold and stop commands all act on StartWorkView and do nothing when that
        /// view has not been created.
        /// </summary>
        private RelayCommand _startWorkCommand;
        public RelayCommand StartWorkCommand
        {
            get
            {
                return _startWorkCommand
                    ?? (_startWorkCommand = new RelayCommand(StartWork, CanStartWork));
            }
        }
        private RelayCommand _onHoldWorkCommand;
        public RelayCommand OnHoldWorkCommand
        {
            get
            {
                return _onHoldWorkCommand
                    ?? (_onHoldWorkCommand = new RelayCommand(OnHoldWork, CanOnHoldWork));
            }
        }
        private RelayCommand _stopWorkCommand;
        public RelayCommand StopWorkCommand
        {
            get
            {
                return _stopWorkCommand
                    ?? (_stopWorkCommand = new RelayCommand(StopWork, CanStopWork));
            }
        }
        /// <summary>
        /// Completion goes through CompleteWorkView, which reports back through OnWorkCompleted.
        /// </summary>
        private RelayCommand _completeWorkCommand;
        public RelayCommand CompleteWorkCommand
        {
            get
            {
                return _completeWorkCommand
                    ?? (_completeWorkCommand = new RelayCommand(CompleteWork, CanCompleteWork));
            }
        }
        /// <summary>
        /// Created without a CanExecute delegate, so it is enabled whenever it is bound. It does
        /// nothing until a job description has loaded.
        /// </summary>
        private RelayCommand _viewJobDescriptionCommand;
        public RelayCommand ViewJobDescriptionCommand
        {
            get
            {
                return _viewJobDescriptionCommand
                    ?? (_viewJobDescriptionCommand = new RelayCommand(ViewJobDescription));
            }
        }
        #endregion

        /// <summary>
        /// The base receives "Add Adhoc Job" as the starting title, and SetTitle replaces it on
        /// every refresh. In design mode an empty vessel header is created.
        /// </summary>
        public AddEditAdhocJobNavigationViewModel()
            : base("Add Adhoc Job", "Add Adhoc Job", null)
        {
            if (this.IsInDesignMode)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel();
            }
        }

        /// <summary>
        /// The order of these steps matters. Parameters must be read before the title is set,
        /// because SetTitle reads _isCopy, _sourceTypeId and _workPlanningId. The view data must be
        /// loaded before the bookmarks are built, because the bookmark conditions and the child
        /// views read SharedObject. Button flags are set last, once every child view exists.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // A parameter of another type copies nothing, so the steps below run on the values
            // left by an earlier refresh.
            ExtractParameters(parameter);

            SetTitle();

            // Besides SharedObject, this loads the lookup lists, the vessel header and the
            // crew-certificate flag that the crew list depends on.
            await GetViewDataAsync();
            await InitialiseBookmarkList();

            SetButtonsVisibilityBasedOnStatus();
        }

        /// <summary>
        /// Only commands that have already been created are refreshed. Reading the property would
        /// otherwise create a command just to refresh it.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // This method is the RaiseExternalChanges hook of SharedObject and most child views,
            // and it also runs on every shared-object property change. The null checks stop it
            // from creating commands that no view has bound yet.
            if (_saveAsDraftCommand != null)
            {
                SaveAsDraftCommand.RaiseCanExecuteChanged();
            }

            if (_submitForApprovalCommand != null)
            {
                SubmitForApprovalCommand.RaiseCanExecuteChanged();
            }

            if (_rejectCommand != null)
            {
                RejectCommand.RaiseCanExecuteChanged();
            }

            if (_reopenCommand != null)
            {
                ReopenCommand.RaiseCanExecuteChanged();
            }

            if (_startWorkCommand != null)
            {
                StartWorkCommand.RaiseCanExecuteChanged();
            }

            if (_onHoldWorkCommand != null)
            {
                OnHoldWorkCommand.RaiseCanExecuteChanged();
            }

            if (_stopWorkCommand != null)
            {
                StopWorkCommand.RaiseCanExecuteChanged();
            }

            if (_completeWorkCommand != null)
            {
                CompleteWorkCommand.RaiseCanExecuteChanged();
            }

            // The base call runs after this class's commands have been refreshed.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The extra checks apply only in the initial stage for a non-draft job. Each child
        /// Validate is called before "&amp;&amp; isValid", so every child reports its errors even
        /// after an earlier one fails.
        /// </summary>
        public override bool Validate()
        {
            // Starts true. Outside the initial stage, or for a draft, the result is just
            // base.Validate(). Example: if the checklist fails and the links pass, isValid becomes
            // false, but the task breakdown is still validated and can add its own errors.
            bool isValid = true;

            if (_isInitialStage && SharedObject != null && !SharedObject.IsDraftMode)
            {
                if (ChecklistView != null)
                    isValid = ChecklistView.Validate() && isValid;

                if (_requirementLinksView != null)
                    isValid = _requirementLinksView.Validate() && isValid;

                if (_taskBreakdownView != null)
                    isValid = _taskBreakdownView.Validate() && isValid;

                // At least one ticked precaution, or some "Others" text, is required. The message
                // is added only when an error list exists.
                if (SharedObject.ErrorList != null && (SafetyPrecautionList == null || !SafetyPrecautionList.Any(x => x.IsSelected)) && string.IsNullOrWhiteSpace(OtherSafetyPrecaution))
                {
                    // The message is added only when nothing is ticked and the "Others" text is
                    // blank. For example, typed text with no ticks passes, and ticking "Others"
                    // with no text also passes because one item is selected.
                    SharedObject.ErrorList.Add("At least one safety precaution should be selected.");
                    isValid = false;
                }
            }

            // base.Validate() is on the left side, so it runs whatever isValid already holds, and
            // its errors are collected too.
            return base.Validate() && isValid;
        }

        private void SetTitle()
        {
            // The header text is reset on every refresh, and only the unplanned branch below
            // changes it.
            WorkPlanningHeaderText = "Control of Work - Adhoc Job";
            // A copy always uses the copy title, even for an unplanned source.
            if (_isCopy)
            {
                this.Title = "Copy Adhoc Job";
            }
            else if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.Unplanned))
            {
                // An unplanned job that is not a copy takes its view or edit title from Constant
                // instead of the adhoc titles.
                Title = IsInViewMode ? Constant.ViewJobDetailsTitle : Constant.EditJobDetailsTitle;
                WorkPlanningHeaderText = "Control of Work - Job Details";
            }
            else
            {
                // View mode comes first, so even a new job in view mode shows "View Adhoc Job".
                // Otherwise a saved id gives "Edit Adhoc Job" and a blank id gives "Add Adhoc
                // Job".
                this.Title = IsInViewMode ? "View Adhoc Job" : !string.IsNullOrWhiteSpace(this._workPlanningId) ? "Edit Adhoc Job" : "Add Adhoc Job";
            }
        }

        private void ExtractParameters(object parameter)
        {
            // The "as" cast gives null for any other parameter type, and then nothing is copied.
            _pmsParameters = parameter as PMSNavigationParameter;
            if (_pmsParameters != null)
            {
                this._vesselId = _pmsParameters.VesselId;
                this._parentNavigationId = _pmsParameters.ParentId;
                this._workPlanningId = _pmsParameters.WorkPlanningId;
                this._workPlanningStatusId = _pmsParameters.StatusId;
                this._isInViewMode = _pmsParameters.IsInViewMode;
                // IsInViewMode has no setter, so the binding is told about the new value here.
                RaisePropertyChanged(() => IsInViewMode);
                _userAuthorityDetail = _pmsParameters.UserAuthorityDetail;
                // Replaced on every refresh with whatever the caller passed, including null.
                OnWorkPlanningJobSaved = _pmsParameters.OnWorkPlanningJobSaved;
                _isCopy = _pmsParameters.IsCopy;
                _sourceId = _pmsParameters.SourceId;
                _sourceTypeId = _pmsParameters.SourceTypeId;
                _scheduleTaskId = _pmsParameters.ScheduleTaskId;
                _jobId = _pmsParameters.JobId;
            }
        }

        /// <summary>
        /// Builds the side navigation and creates each stage's child view. The _stepCounter is
        /// reset to 1 here, and each Initialise call bumps it before passing it as that view's step
        /// number. For example, issue authority becomes 2, checklist 3 and links 4; on a job whose
        /// area authority was rejected, the permit view then becomes 5. The task breakdown does not
        /// take a step number, so reordering these calls renumbers every later step.
        /// </summary>
        private async Task InitialiseBookmarkList()
        {
            // bookmarkCounter numbers only the top-level bookmarks. The three fixed ones get 1 to
            // 3 and Links gets 4; each later stage that qualifies takes the next number. For
            // example, a job with only an accepted area-authority detail gets Area Authority
            // Approval as 5.
            _stepCounter = 1;
            int bookmarkCounter = 0;
            // The whole collection is replaced on every refresh, so a later-stage bookmark appears
            // only when its condition holds at that refresh.
            Bookmarks = new SpecialisedObservableCollection<BookmarkItem>(NavigationContext)
            {
                new BookmarkItem()
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Job Details",
                    ControlNameToNavigate = "ExpanderJobDetail",
                    IsTopNode = true,
                    ChildItems = new SpecialisedObservableCollection<BookmarkItem>()
                    {
                        new BookmarkItem()
                        {
                            // Child bookmarks carry no sequence number; each one only names the
                            // control to navigate to.
                            HeaderName = "Job Details",
                            ControlNameToNavigate = "GroupBoxDetails",
                        },
                        new BookmarkItem()
                        {
                            HeaderName = "Safety Precautions",
                            ControlNameToNavigate = "GroupBoxSafetyPrecautions",
                        },
                        new BookmarkItem()
                        {
                            HeaderName = "Assign Performing Authority",
                            ControlNameToNavigate = "GroupBoxAssignPerformingAutority",
                        },
                    },
                },
                new BookmarkItem()
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "SIMOPS",
                    ControlNameToNavigate = "ExpanderIssueAuthorityApproval",
                    IsTopNode = true,
                },
                new BookmarkItem()
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Checklist & Permits",
                    ControlNameToNavigate = "ExpanderChecklistAndPermits",
                    IsTopNode = true,
                    ChildItems = new SpecialisedObservableCollection<BookmarkItem>()
                    {
                        new BookmarkItem()
                        {
                            HeaderName = "Checklist",
                            ControlNameToNavigate = "ContentControlChecklist",
                        },
                        new BookmarkItem()
                        {
                            HeaderName = "Task Breakdown",
                            ControlNameToNavigate = "ContentControlTaskBreakdown",
                        },
                    },
                },
            };

            // The SIMOPS stage is shown for every job. Its view is created before the checklist,
            // so it takes step 2.
            _showIssueAuthorityApproval = true;
            RaisePropertyChanged(() => ShowIssueAuthorityApproval);
            await InitialiseIssueAuthorityRemarkView();

            // The checklist is awaited before the task breakdown is set up. The task breakdown
            // takes no step number, so the checklist gets step 3 and the links view that follows
            // gets step 4.
            await InitialiseChecklistView();
            InitialiseTaskBreakdownView();

            // Added only once the checklist views exist, so it takes sequence number 4 after the
            // three fixed bookmarks.
            Bookmarks.Add(new BookmarkItem()
            {
                SequenceNumber = ++bookmarkCounter,
                HeaderName = "Links",
                ControlNameToNavigate = "ExpanderRequirementLinks",
                IsTopNode = true,
            });

            // The links view is shown for every job, whatever its status.
            _showRequirementLinksView = true;
            RaisePropertyChanged(() => ShowRequirementLinksView);
            await InitialiseRequirementLinksView();

            // Each later stage is shown either when the job's current status is that stage, or
            // when any saved approval detail carries that status. This keeps earlier stages
            // visible and read back after the job has moved past them.
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AreaAuthorityApprovalRejected)
                || (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.AreaAuthorityApprovalRejected))))
            {
                // Once a later stage is reached, every bookmark already in the list is marked
                // valid. Bookmarks added after this point are not touched by this call.
                Bookmarks.ToList().ForEach(x => { x.IsValidItem = true; });

                // The rejected approval entries become child bookmarks, one per authority name. If
                // there are none, the Permit Approval bookmark has no children.
                var permitAuthorityApproval = SharedObject.Entity.ApprovalDetails.Where(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.AreaAuthorityApprovalRejected));
                // It takes the next number after Links, so 5 whenever this block runs.
                var permitAuthorityApprovalBookmark = new BookmarkItem()
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Permit Approval",
                    ControlNameToNavigate = "ExpanderPermitAuthorityApproval",
                    IsTopNode = true,
                };
                // permitAuthorityApproval is a deferred query. Any runs the filter once, and the
                // Select below runs it again when the child collection is built.
                if (permitAuthorityApproval != null && permitAuthorityApproval.Any())
                {
                    permitAuthorityApprovalBookmark.ChildItems = new SpecialisedObservableCollection<BookmarkItem>(NavigationContext, permitAuthorityApproval.Select(x => new BookmarkItem()
                    {
                        HeaderName = x.AuthorityName,
                        ControlNameToNavigate = "ExpanderPermitAuthorityApproval",
                    }));
                }

                // The bookmark is added whether or not any children were attached.
                Bookmarks.Add(permitAuthorityApprovalBookmark);


                // The permit view is created only inside this block, so its step number comes
                // straight after the links view.
                _showPermitApprovalView = true;
                RaisePropertyChanged(() => ShowPermitApprovalView);
                InitialisePermitApprovalView();
            }

            // Area authority approval is shown only for an accepted detail whose permit authority
            // is the area authority. An accepted detail from any other authority does not qualify.
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AreaAuthorityApprovalAccepted)
                || (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.AreaAuthorityApprovalAccepted) && x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.AreaAuthority))))
            {
                // The AreaAuthorityApprovalAccepted status alone is enough here, even when there
                // are no approval details.
                Bookmarks.ToList().ForEach(x => { x.IsValidItem = true; });

                Bookmarks.Add(new BookmarkItem()
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Area Authority Approval",
                    ControlNameToNavigate = "ExpanderAreaAuthorityApproval",
                    IsTopNode = true,
                });

                _showAreaAuthorityApprovalView = true;
                RaisePropertyChanged(() => ShowAreaAuthorityApprovalView);
                InitialiseAreaAuthorityView();
            }

            // A ReadyToWork status, or a saved detail carrying ReadyToWork, adds the Toolbox Talk
            // stage.
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ReadyToWork)
                || (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.ReadyToWork))))
            {
                Bookmarks.ToList().ForEach(x => { x.IsValidItem = true; });

                Bookmarks.Add(new BookmarkItem()
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Toolbox Talk",
                    ControlNameToNavigate = "ExpanderToolboxTalk",
                    IsTopNode = true,
                });

                _showToolboxTalkView = true;
                RaisePropertyChanged(() => ShowToolboxTalkView);
                InitialiseToolboxTalkView();
            }

            // A WorkStarted status, or a saved WorkStarted detail, adds the duty officer
            // acknowledgement stage. Its bookmark header differs from the name of the view behind
            // it.
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted) || (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted))))
            {
                Bookmarks.ToList().ForEach(x => { x.IsValidItem = true; });

                Bookmarks.Add(new BookmarkItem()
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Acknowledged by Duty Officer/Engr.",
                    ControlNameToNavigate = "ExpanderApprovalToStartWork",
                    IsTopNode = true,
                });

                _showApprovalToStartWorkView = true;
                RaisePropertyChanged(() => ShowApprovalToStartWorkView);
                InitialiseApprovalToStartWorkView();
            }


            // Start Work appears when the status is WorkCompleted, or when the performing
            // authority's detail is HandedOver. These are the status values the code tests here,
            // so keep them aligned with the matching cases in SetButtonsVisibilityBasedOnStatus.
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed)
                || (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.HandedOver) && x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.PerformingAuthority))))
            {
                // This block tests the Completed status or a HandedOver performing-authority
                // detail. The Complete block below tests the HandedOver status or a Closed detail,
                // so the two are one status apart.
                Bookmarks.ToList().ForEach(x => { x.IsValidItem = true; });

                Bookmarks.Add(new BookmarkItem()
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Start Work",
                    ControlNameToNavigate = "ExpanderStartWork",
                    IsTopNode = true,
                });

                _showStartWorkView = true;
                RaisePropertyChanged(() => ShowStartWorkView);
                InitialiseStartWorkView();
            }

            // Complete appears when the status is HandedOver, or when the performing authority's
            // detail is Closed.
            if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.HandedOver)
                || (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.ApprovalDetails != null && SharedObject.Entity.ApprovalDetails.Any(x => x.MlaIdAuthorityStatus == EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed) && x.MlaIdPermitAuthority == EnumsHelper.GetKeyValue(CrewPerformanceAuthority.PerformingAuthority))))
            {
                Bookmarks.ToList().ForEach(x => { x.IsValidItem = true; });

                // Here the status is HandedOver or the performing authority's detail is Closed.
                // The Complete bookmark itself is marked valid only when the status id is also
                // Closed, so a HandedOver job gets an unmarked Complete bookmark.
                Bookmarks.Add(new BookmarkItem()
                {
                    SequenceNumber = ++bookmarkCounter,
                    HeaderName = "Complete",
                    ControlNameToNavigate = "ExpanderCompleteWork",
                    IsTopNode = true,
                    IsValidItem = _workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Closed),
                });

                _showCompleteWorkView = true;
                RaisePropertyChanged(() => ShowCompleteWorkView);
                InitialiseCompleteWorkView();
            }
        }

        /// <summary>
        /// A copy loads its detail through the copy endpoint and skips the work-order lookups. For
        /// an unplanned source, the work-order header must be loaded before
        /// GetWorkPlanningDetailAsync runs, because that method copies the job name from
        /// _workOrderDetail.
        /// </summary>
        private async Task GetViewDataAsync()
        {
            if (_isCopy)
            {
                await GetWorkPlanningDetailForCopyAsync();
            }
            else
            {
                if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.Unplanned))
                {
                    // AddIsBusy and RemoveIsBusy are paired through finally, so each AddIsBusy is
                    // matched even when a lookup is cancelled.
                    AddIsBusy();
                    var cancel = GetCurrentCancellationToken();
                    try
                    {
                        // The three work-order lookups share one token and run in parallel. Each
                        // lookup stores its own result, so one that returns nothing leaves the
                        // others intact.
                        await Task.WhenAll(new List<Task>()
                        {
                            GetWorkOrderDetails(cancel),
                            GetJobDescriptionByJobId(cancel),
                            GetWorkOrderRequiredFlags(cancel),
                        });
                    }
                    catch (OperationCanceledException) { /* Exception suppressed */  }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }

                // The detail load starts only after all three lookups have finished, so
                // _workOrderDetail is in place for the unplanned prefill.
                await GetWorkPlanningDetailAsync();
            }

            // A new token is made for this second batch, separate from the one used by the detail
            // load.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // This must finish before the parallel batch starts, because
                // GetPerformingAuthorityCrewList picks its endpoint from _isIgnoreCrewCertificate.
                await CheckIgnoreCrewCertificateForVessel(cancelToken);

                // GetVesselHeaderDetail gets no token, so cancellation does not reach it. Each of
                // the other three catches its own cancellation and keeps its earlier list.
                await Task.WhenAll(new List<Task>()
                {
                    GetVesselHeaderDetail(),
                    GetSafetyPrecautions(cancelToken),
                    GetWorkPlanningLocations(cancelToken),
                    GetPerformingAuthorityCrewList(cancelToken),
                });
            }
            catch (OperationCanceledException) { /* Exception suppressed */ }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads the saved job when both a vessel id and a work-planning id are present. Otherwise,
        /// including when the load is cancelled, it builds a blank adhoc job for the vessel, so
        /// SharedObject is never null after this method.
        /// </summary>
        private async Task GetWorkPlanningDetailAsync()
        {
            // The previous token is released and a new one created, so this load runs under its
            // own token.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            WorkPlanningDetailResponse data = null;
            try
            {
                // Without both ids, data stays null and a blank job is built below.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    data = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetail(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException) { /* Exception suppressed */ }
            finally
            {
                RemoveIsBusy();
            }


            if (data != null)
            {
                // A saved job is wrapped with its stored values.
                SharedObject = new WorkPlanningDetailResponseViewModel(data, NavigationContext);
            }
            else
            {
                // A new or unloaded job starts with an AdhocJob source for this vessel. The
                // unplanned prefill below can change that source.
                SharedObject = new WorkPlanningDetailResponseViewModel(NavigationContext) { VesselId = _vesselId, SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.AdhocJob) };
            }

            // Both branches above assign a new object, so SharedObject is set by now and this
            // block runs.
            if (SharedObject != null)
            {
                // For an unplanned job that has not been saved yet (empty PpwId), the task name
                // and source come from the work order. A saved job keeps its stored values.
                if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.Unplanned) && _workOrderDetail != null)
                {
                    if (string.IsNullOrWhiteSpace(SharedObject.PpwId))
                    {
                        SharedObject.TaskName = _workOrderDetail.JobName;
                        SharedObject.SourceId = _sourceId;
                        SharedObject.SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.Unplanned);
                    }
                }
                // These hooks let edits on the shared object refresh command states, and trigger
                // link saving once a save succeeds. Cleanup detaches both handlers.
                SharedObject.RaiseExternalChanges = RaiseCommandChanges;
                // These handlers are attached to the shared object made on this load. Cleanup
                // detaches them from the current one.
                this.SharedObject.PropertyChanged += OnSharedObjectPropertyChanged;
                this.SharedObject.SaveExecuted += SharedObject_SaveExecuted;
                // This is called only after the fields above have been filled in.
                SharedObject.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// Same flow as GetWorkPlanningDetailAsync, but it uses the copy endpoint and does not
        /// apply the unplanned work-order prefill.
        /// </summary>
        private async Task GetWorkPlanningDetailForCopyAsync()
        {
            // The token is handled the same way as in the normal load: the old one is released and
            // a fresh one created for the copy call.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            WorkPlanningDetailResponse data = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_workPlanningId))
                {
                    // A copy also needs both ids. Without them a blank adhoc job is built, the
                    // same as for a new job.
                    data = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningDetailForCopy(_vesselId, _workPlanningId, cancelToken);
                }
            }
            catch (OperationCanceledException) { /* Exception suppressed */ }
            finally
            {
                RemoveIsBusy();
            }


            if (data != null)
            {
                SharedObject = new WorkPlanningDetailResponseViewModel(data, NavigationContext);
            }
            else
            {
                SharedObject = new WorkPlanningDetailResponseViewModel(NavigationContext) { VesselId = _vesselId, SourceTypeId = EnumsHelper.GetKeyValue(WorkPlanningSource.AdhocJob) };
            }

            if (SharedObject != null)
            {
                SharedObject.RaiseExternalChanges = RaiseCommandChanges;
                this.SharedObject.PropertyChanged += OnSharedObjectPropertyChanged;
                this.SharedObject.SaveExecuted += SharedObject_SaveExecuted;
                SharedObject.SetStartMarkDirty();
            }
        }

        /// <summary>
        /// A schedule task id selects the work-order header endpoint; without one, the
        /// unplanned-work header is used. A cancelled or empty result leaves WorkOrderDetail as it
        /// was.
        /// </summary>
        private async Task GetWorkOrderDetails(System.Threading.CancellationToken token)
        {
            // Both lookups require an unplanned source and a non-blank source id; otherwise data
            // stays null.
            WorkOrderHeaderDetail data = null;
            try
            {
                if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.Unplanned) && !string.IsNullOrWhiteSpace(_sourceId))
                {
                    if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
                    {
                        data = await VMService.DataService.VesselServiceCoreAPI.GetWorkOrderHeaderDetail(_sourceId, token);
                    }
                    else
                    {
                        data = await VMService.DataService.VesselPMSService.GetUnplannedWorkHeaderDetail(_sourceId, token);
                    }
                }
            }
            catch (OperationCanceledException) { /* Exception suppressed */  }

            if (data != null)
            {
                // The vessel id is set on the header view model after it is built.
                WorkOrderDetail = new WorkOrderHeaderDetailViewModel(data, NavigationContext) { VesselId = _vesselId };
            }
        }

        /// <summary>
        /// For an unplanned source with a job id, the result replaces JobDescriptionDetail even
        /// when it is null. A cancelled call or any other source leaves it unchanged.
        /// </summary>
        private async Task GetJobDescriptionByJobId(System.Threading.CancellationToken token)
        {
            try
            {
                if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.Unplanned) && !string.IsNullOrWhiteSpace(_jobId))
                {
                    JobDescriptionDetail = await VMService.DataService.SSMarinePMSJobAPI.GetJobDescriptionByJobId(_jobId, token);
                }
            }
            catch (OperationCanceledException) { /* Exception suppressed */  }
        }

        /// <summary>
        /// Builds the bullet list of requirements flagged on the work order, always in the order
        /// JSA, HSE, Permit. For example, a work order needing JSA and a permit yields two entries,
        /// "●  JSA" and "●  Permit". When nothing is flagged the list stays null rather than empty.
        /// </summary>
        private async Task GetWorkOrderRequiredFlags(System.Threading.CancellationToken token)
        {
            try
            {
                // An unplanned source, a source id and a vessel id are all required; otherwise the
                // requirement list is left as it was.
                if (_sourceTypeId == EnumsHelper.GetKeyValue(WorkPlanningSource.Unplanned) && !string.IsNullOrWhiteSpace(_sourceId) && !string.IsNullOrWhiteSpace(_vesselId))
                {
                    var request = new WorkOrderRequiredFlagsRequest()
                    {
                        PwoId = _sourceId,
                        VesselId = _vesselId
                    };
                    var response = await VMService.DataService.SSMarineWorkBasketAPI.GetWorkOrderRequiredFlags(request, token);
                    if (response != null)
                    {
                        // The three flags are checked one by one, and the first flag that is set
                        // creates the list.
                        if (response.IsJsaRequired)
                        {
                            if (WorkOrderRequirements == null)
                            {
                                WorkOrderRequirements = new List<string>();
                            }

                            WorkOrderRequirements.Add("●  JSA");
                        }

                        if (response.HSEAssessmentRequired)
                        {
                            if (WorkOrderRequirements == null)
                            {
                                WorkOrderRequirements = new List<string>();
                            }

                            WorkOrderRequirements.Add("●  HSE");
                        }

                        if (response.IsJsaPermitRequired)
                        {
                            if (WorkOrderRequirements == null)
                            {
                                WorkOrderRequirements = new List<string>();
                            }

                            WorkOrderRequirements.Add("●  Permit");
                        }
                    }
                }
            }
            catch (OperationCanceledException) { /* Exception suppressed */  }
        }

        /// <summary>
        /// The flag is reset to false first, so a cancelled call, a missing attribute, or an
        /// unparsable global value all leave crew certificate checking in effect.
        /// </summary>
        private async Task CheckIgnoreCrewCertificateForVessel(System.Threading.CancellationToken token)
        {
            _isIgnoreCrewCertificate = false;
            List<VesselAttributeSpecificValue> attributes = null;
            // The request asks for a single attribute, the crew-certificate override for this
            // vessel.
            var vesselSpecificAttributes = new VesselAttributeSpecificValueReq()
            {
                VesselId = _vesselId,
                VesselSpecificAttributes = new List<string>()
                {
                    EnumsHelper.GetKeyValue(VesSpecificAttributeType.IgnoreCrewCertificateForControlofWork),
                }
            };
            try
            {
                attributes = await this.VMService.DataService.SSMarineAPI.GetVesselSpecificAttributeValues(vesselSpecificAttributes, token);
            }
            catch (OperationCanceledException) { /* Exception suppressed */ }
            if (attributes != null)
            {
                // Only the entry whose VlkId matches the requested attribute is used. If the
                // response lacks it, the flag stays false.
                var defectCausationMandatory = attributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesSpecificAttributeType.IgnoreCrewCertificateForControlofWork));
                if (defectCausationMandatory != null)
                {
                    // A vessel-level bit value takes precedence. Only when it is absent is the
                    // global text parsed; bool.TryParse sets false if the text is not "true" or
                    // "false".
                    if (defectCausationMandatory.BitValue.HasValue)
                    {
                        _isIgnoreCrewCertificate = defectCausationMandatory.BitValue.Value;
                    }
                    else
                    {
                        bool.TryParse(defectCausationMandatory.GlobalValue, out _isIgnoreCrewCertificate);
                    }
                }
            }
        }

        /// <summary>
        /// The header view model is created only once, with this view model's ID, and reused on
        /// later refreshes. The vessel id is assigned before each RefreshDetail call so the header
        /// follows the current vessel.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            await VesselHeaderDetail.RefreshDetail();
        }

        /// <summary>
        /// If the lookup returns nothing, the existing SafetyPrecautionList is kept. The saved
        /// selections are then applied before the dirty baseline is taken, so restoring them does
        /// not count as a user edit.
        /// </summary>
        private async Task GetSafetyPrecautions(System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            // An empty list stands in until the lookup returns, so a cancelled call leaves the
            // list empty, not null.
            List<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> safetyPrecautions = new List<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup>();
            List<MaintenanceAttributeLookupCode> lookupCodes = new List<MaintenanceAttributeLookupCode>() { MaintenanceAttributeLookupCode.WorkPlanningSafetyPrecautions };
            try
            {
                // Only one lookup code is requested: the work-planning safety precautions.
                safetyPrecautions = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(lookupCodes, cancelToken);
            }
            catch (OperationCanceledException) { /* Exception suppressed */ }
            finally
            {
                RemoveIsBusy();
            }

            if (safetyPrecautions != null && safetyPrecautions.Any())
            {
                // Each wrapper gets the selection callback, so ticking or unticking an item
                // updates SharedObject through OnSafetyPrecautionSelectionChanged.
                SafetyPrecautionList = new SpecialisedObservableCollection<SafetyPrecautionWrapper>(this.NavigationContext, safetyPrecautions
                    .Select(x => new SafetyPrecautionWrapper(base.NavigationContext, x) { OnSafetyPrecautionSelectionChanged = OnSafetyPrecautionSelectionChanged }));
            }

            // This must run after the list is built, because it matches list items against the
            // saved attribute values.
            SetSavedSafetyPrecautions();

            // The baseline is taken after the saved selections are restored.
            SetSafetyPrecautionsListMarkDirty();
        }

        /// <summary>
        /// Takes every wrapper's dirty baseline; a missing or empty list is skipped.
        /// </summary>
        private void SetSafetyPrecautionsListMarkDirty()
        {
            if (SafetyPrecautionList != null && SafetyPrecautionList.Any())
            {
                SafetyPrecautionList.ForEach(x => x.SetStartMarkDirty());
            }
        }

        /// <summary>
        /// Keeps SharedObject.Entity.AttributeValues in step with a checkbox change. Selecting adds
        /// a new value. Deselecting flags an already saved value (one with a PwvId) as deleted so
        /// the server can remove it, while an unsaved value is simply dropped from the list.
        /// </summary>
        private void OnSafetyPrecautionSelectionChanged(SafetyPrecautionWrapper selectedSafetyPrecaution)
        {
            if (SharedObject != null)
            {
                // The value list is created on the first tick when the entity has none.
                if (SharedObject.Entity.AttributeValues == null)
                {
                    SharedObject.Entity.AttributeValues = new List<WorkPlanningAttributeValueResponse>();
                }

                if (selectedSafetyPrecaution.IsSelected)
                {
                    // A new value has no PwvId yet, so unticking it before any save takes the
                    // removal branch below.
                    SharedObject.Entity.AttributeValues.Add(new WorkPlanningAttributeValueResponse()
                    {
                        MlaIdAttribute = selectedSafetyPrecaution.AttributeId,
                        VesId = _vesselId,
                        BoolValue = true,
                    });
                }
                else
                {
                    // The first value with the same attribute id is the one flagged or removed.
                    WorkPlanningAttributeValueResponse existingSafetyPrecaution = SharedObject.Entity.AttributeValues.FirstOrDefault(x => x.MlaIdAttribute == selectedSafetyPrecaution.AttributeId);

                    // Saved values must be flagged for deletion rather than removed, so the server
                    // still receives them.
                    if (!string.IsNullOrWhiteSpace(existingSafetyPrecaution.PwvId))
                    {
                        existingSafetyPrecaution.IsDeleted = true;
                    }
                    else
                    {
                        SharedObject.Entity.AttributeValues.Remove(existingSafetyPrecaution);
                    }
                }
            }

            // The "Others" precaution controls the free-text box. Unticking it disables the box
            // and clears its text, which in turn runs OnOtherSafetyPrecautionChanged.
            if (selectedSafetyPrecaution != null && selectedSafetyPrecaution.AttributeId == EnumsHelper.GetKeyValue(WorkPlanningSafetyPrecaution.Other))
            {
                _isOtherSafetyPrecautionEnabled = selectedSafetyPrecaution.IsSelected;
                RaisePropertyChanged(() => IsOtherSafetyPrecautionEnabled);

                if (!_isOtherSafetyPrecautionEnabled && !string.IsNullOrWhiteSpace(OtherSafetyPrecaution))
                {
                    OtherSafetyPrecaution = null;
                }
            }

            // Commands are refreshed after every tick change, because validation and the buttons
            // depend on the selection.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Copies the free text into the live, non-deleted "Others" attribute value. If "Others" is
        /// not selected there is nowhere to store the text, so nothing is written.
        /// </summary>
        private void OnOtherSafetyPrecautionChanged()
        {
            // With no attribute values there is no "Others" entry to write into, so the text stays
            // only in the property.
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.AttributeValues != null && SharedObject.Entity.AttributeValues.Any())
            {
                // Entries flagged as deleted are skipped. After a saved "Others" value is unticked
                // and ticked again, the text goes to the new live entry.
                WorkPlanningAttributeValueResponse otherSafetyPrecaution = SharedObject.Entity.AttributeValues.FirstOrDefault(x => x.IsDeleted != true && x.MlaIdAttribute == EnumsHelper.GetKeyValue(WorkPlanningSafetyPrecaution.Other));
                if (otherSafetyPrecaution != null)
                {
                    otherSafetyPrecaution.Comments = OtherSafetyPrecaution;
                }
            }
        }

        /// <summary>
        /// Restores ticks from saved attribute values through SetSafetyPrecautionSelection. The
        /// backing field _otherSafetyPrecaution is written directly, so the property setter and
        /// OnOtherSafetyPrecautionChanged are not triggered during restore.
        /// </summary>
        private void SetSavedSafetyPrecautions()
        {
            // Restore needs both the saved values and the loaded list. If either is missing or
            // empty, nothing is ticked.
            if (SharedObject != null && SharedObject.Entity.AttributeValues != null && SharedObject.Entity.AttributeValues.Any() && SafetyPrecautionList != null && SafetyPrecautionList.Any())
            {
                SafetyPrecautionList.ToList().ForEach(item =>
                {
                    // Each list item is matched to a saved value by attribute id.
                    WorkPlanningAttributeValueResponse safetyPrecaution = SharedObject.Entity.AttributeValues.FirstOrDefault(x => x.MlaIdAttribute == item.AttributeId);

                    if (safetyPrecaution != null)
                    {
                        item.SetSafetyPrecautionSelection(true);

                        _isOtherSafetyPrecautionEnabled = safetyPrecaution.MlaIdAttribute == EnumsHelper.GetKeyValue(WorkPlanningSafetyPrecaution.Other);
                        RaisePropertyChanged(() => IsOtherSafetyPrecautionEnabled);

                        _otherSafetyPrecaution = safetyPrecaution.Comments;
                        RaisePropertyChanged(() => OtherSafetyPrecaution);
                    }
                });
            }
        }

        /// <summary>
        /// If the lookup returns nothing, the old location list is kept. SelectedLocation is
        /// cleared only when no locations are available; otherwise it is matched by LocationId,
        /// which gives null if there is no match.
        /// </summary>
        private async Task GetWorkPlanningLocations(System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            // Starts as an empty list, so a cancelled lookup skips the replacement and keeps the
            // old locations.
            List<Common.Model.Marine.WorkPlanning.WorkPlanningLocationDetail> workPlanningLocations = new List<Common.Model.Marine.WorkPlanning.WorkPlanningLocationDetail>();
            try
            {
                workPlanningLocations = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningLocations(cancelToken);
            }
            catch (OperationCanceledException) { /* Exception suppressed */ }
            finally
            {
                RemoveIsBusy();
            }

            if (workPlanningLocations != null && workPlanningLocations.Any())
            {
                // Replaced only when the lookup returns at least one location.
                WorkPlanningLocations = new SpecialisedObservableCollection<WorkPlanningLocationDetailViewModel>(NavigationContext, workPlanningLocations.Select(x => new WorkPlanningLocationDetailViewModel(x, base.NavigationContext)));
            }

            if (SharedObject != null)
            {
                if (WorkPlanningLocations != null && WorkPlanningLocations.Any())
                {
                    // Each location's PigId is compared with the job's saved LocationId.
                    SharedObject.SelectedLocation = WorkPlanningLocations.FirstOrDefault(x => x.PigId == SharedObject.LocationId);
                }
                else
                {
                    SharedObject.SelectedLocation = null;
                }
            }
        }

        /// <summary>
        /// When the vessel ignores crew certificates, crews come from the authority mapping and are
        /// converted to the certified-crew shape. Otherwise only mapped, certified crews are
        /// listed. Both requests ask for the performing authority.
        /// </summary>
        private async Task GetPerformingAuthorityCrewList(System.Threading.CancellationToken cancelToken)
        {
            AddIsBusy();
            // An empty default means a cancelled request skips the replacement below.
            List<Common.Model.Marine.WorkPlanning.CertifiedCrewListResponse> performingAuthorityCrews = new List<Common.Model.Marine.WorkPlanning.CertifiedCrewListResponse>();
            try
            {
                if (_isIgnoreCrewCertificate)
                {
                    CrewAuthorityMappingDetailRequest request = new CrewAuthorityMappingDetailRequest()
                    {
                        VesselId = _vesselId,
                        MlaId = EnumsHelper.GetKeyValue(CrewPerformanceAuthority.PerformingAuthority),
                    };

                    List<CrewAuthorityMappingDetailResponse> authorityMappingDetailResponse = await VMService.DataService.SSWorkPlanningAPI.GetCrewAuthorityMappingDetail(request, cancelToken);
                    // The mapping rows are reshaped into certified-crew rows, so both endpoints
                    // feed the same list type.
                    performingAuthorityCrews = TransformCrewAuthorityMappingResponse(authorityMappingDetailResponse);
                }
                else
                {
                    Common.Model.Marine.WorkPlanning.CertifiedCrewListRequest request = new Common.Model.Marine.WorkPlanning.CertifiedCrewListRequest()
                    {
                        VesselId = _vesselId,
                        MlaId = EnumsHelper.GetKeyValue(CrewPerformanceAuthority.PerformingAuthority)
                    };

                    performingAuthorityCrews = await VMService.DataService.SSWorkPlanningAPI.GetMappedAuthorityCrewList(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { /* Exception suppressed */ }
            finally
            {
                RemoveIsBusy();
            }

            if (performingAuthorityCrews != null && performingAuthorityCrews.Any())
            {
                // Replaced only when crews came back; otherwise the earlier list stays.
                PerformingAuthorityCrews = new SpecialisedObservableCollection<CertifiedCrewListResponseViewModel>(NavigationContext, performingAuthorityCrews.Select(x => new CertifiedCrewListResponseViewModel(x, base.NavigationContext)));
            }

            if (SharedObject != null)
            {
                if (PerformingAuthorityCrews != null && PerformingAuthorityCrews.Any())
                {
                    // The permanent crew id is matched first; the temporary id is used only when
                    // the permanent one is blank. If neither is set, the existing selection is
                    // left unchanged.
                    if (!string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityCrwId))
                    {
                        SharedObject.SelectedPerformingAuthority = PerformingAuthorityCrews.FirstOrDefault(x => x.CrewId == SharedObject.PerformingAuthorityCrwId);
                    }
                    else if (!string.IsNullOrWhiteSpace(SharedObject.PerformingAuthorityCrwIdTp))
                    {
                        SharedObject.SelectedPerformingAuthority = PerformingAuthorityCrews.FirstOrDefault(x => x.CrewIdTemp == SharedObject.PerformingAuthorityCrwIdTp);
                    }
                }
                else
                {
                    SharedObject.SelectedPerformingAuthority = null;
                }
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when there is no mapping data. The caller treats both
        /// the same way.
        /// </summary>
        private List<Common.Model.Marine.WorkPlanning.CertifiedCrewListResponse> TransformCrewAuthorityMappingResponse(List<CrewAuthorityMappingDetailResponse> authorityMappingDetailResponse)
        {
            List<Common.Model.Marine.WorkPlanning.CertifiedCrewListResponse> performingAuthorityCrews = null;
            if (authorityMappingDetailResponse != null && authorityMappingDetailResponse.Any())
            {
                // Each listed field is copied one to one. Properties of CertifiedCrewListResponse
                // that are not listed keep their defaults.
                performingAuthorityCrews = new List<Common.Model.Marine.WorkPlanning.CertifiedCrewListResponse>(authorityMappingDetailResponse.Select(x => new Common.Model.Marine.WorkPlanning.CertifiedCrewListResponse()
                {
                    CamId = x.CamId,
                    CrewId = x.CrewId,
                    CrewIdTemp = x.CrewIdTemp,
                    CrewFirstName = x.CrewFirstName,
                    CrewLastName = x.CrewLastName,
                    CrewMiddleName = x.CrewMiddleName,
                    CrewSignOn = x.CrewSignOn,
                    CrewDueRelief = x.CrewDueRelief,
                    DepartmentShortName = x.DepartmentShortName,
                    DepartmentName = x.DepartmentName,
                    RankId = x.RankId,
                    RankDescription = x.RankDescription,
                    RankShortCode = x.RankShortCode,
                    MlaId = x.MlaId,
                    IsMapped = x.IsMapped,
                }));
            }
            return performingAuthorityCrews;
        }

        /// <summary>
        /// Any property change on the shared object re-evaluates every command that has been
        /// created.
        /// </summary>
        private void OnSharedObjectPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs only after a successful save. The links are saved afterwards because they need the
        /// PpwId the save produces.
        /// </summary>
        private async void SharedObject_SaveExecuted(object sender, Framework.Common.Events.EventArgs<bool> e)
        {
            // A result whose Data is false leaves the screen open with nothing further done.
            if (e != null && e.Data)
            {
                await SaveRequiredLinks();
            }
        }

        /// <summary>
        /// The links are saved before the dirty flags are cleared and the screen is closed, so a
        /// close never happens ahead of the link calls.
        /// </summary>
        private async Task SaveRequiredLinks()
        {
            if (_requirementLinksView != null)
            {
                // Module associations are saved before HSE linking. Both use the PpwId that the
                // save has just filled in.
                await _requirementLinksView.SaveVesselModuleAssociations(SharedObject.PpwId);
                await _requirementLinksView.SaveHseLinking(SharedObject.PpwId);
            }

            // Without a links view the link calls are skipped, but dirty state is still cleared,
            // the caller notified and the screen closed.
            ClearAllIsDirty();
            RaiseOnWorkPlanningJobSaved();
            CloseAfterSave();
        }

        /// <summary>
        /// Maps the job status to exactly one stage flag, and the Save and Submit commands branch
        /// on that flag. A blank status or Draft is the initial stage, where job details are
        /// editable unless the screen is in view mode. A status not listed here leaves every stage
        /// flag false. GlobalOfficeApproved sets the office stage.
        /// </summary>
        private void SetButtonsVisibilityBasedOnStatus()
        {
            // A missing status, as for a new job, or the Planned status is the initial stage.
            if (string.IsNullOrWhiteSpace(_workPlanningStatusId) || _workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Planned))
            {
                _isInitialStage = true;
                // Job details stay read-only in view mode, even in the initial stage.
                _canUpdateJobDetails = !IsInViewMode;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PendingIssueAuthoritySignOff))
            {
                _isAwaitingForIssueAuthorityApproval = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.PermitIssueSignOffUpdated))
            {
                _isPendingLinksStage = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AreaAuthorityApprovalRejected))
            {
                _isAwaitingPermitApproval = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.AreaAuthorityApprovalAccepted))
            {
                _isAwaitingAreaAuthorityApproval = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.GlobalOfficeApproved))
            {
                _isOfficeApproval = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ReadyToWork))
            {
                _isToolboxTalkStage = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.WorkStarted))
            {
                _isApprovalToStartWorkStage = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.Completed))
            {
                _isStartWorkStage = true;
            }
            else if (_workPlanningStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.HandedOver))
            {
                _isCompleteWorkStage = true;
            }

            // Every flag is raised whether or not it changed, and then the commands are refreshed
            // to match the new stage.
            RaisePropertyChanged(() => CanUpdateJobDetails);
            RaisePropertyChanged(() => IsInitialStage);
            RaisePropertyChanged(() => IsAwaitingForIssueAuthorityApproval);
            RaisePropertyChanged(() => IsPendingLinksStage);
            RaisePropertyChanged(() => IsAwaitingPermitApproval);
            RaisePropertyChanged(() => IsAwaitingAreaAuthorityApproval);
            RaisePropertyChanged(() => IsOfficeApproval);
            RaisePropertyChanged(() => IsToolboxTalkStage);
            RaisePropertyChanged(() => IsApprovalToStartWorkStage);
            RaisePropertyChanged(() => IsStartWorkStage);
            RaisePropertyChanged(() => IsCompleteWorkStage);
            RaiseCommandChanges();
        }

        /// <summary>
        /// The checklist takes the next step number. On a copy, it is seeded with the copied
        /// checklist answers.
        /// </summary>
        private async Task InitialiseChecklistView()
        {
            // This increment runs on every refresh, which keeps the checklist at step 3 even when
            // the view is reused.
            _stepCounter++;

            if (ChecklistView == null)
            {
                // Only a copy seeds answers; a new or saved job passes null.
                var checklistResponses = _isCopy && SharedObject != null && SharedObject.Entity != null ? SharedObject.Entity.Checklist : null;
                // Answering the checklist rebuilds the required-link buttons, which is why this
                // hook is not RaiseCommandChanges.
                ChecklistView = new AdhocJobCheckListViewModel(NavigationContext, _isInViewMode, _stepCounter, checklistResponses)
                {
                    RaiseExternalChanges = AddRequiredLinkButtonsOnChecklistAnswered,
                };
            }

            // Refresh runs on every call here, while the stage views refresh only when they are
            // first created.
            await ChecklistView.Refresh(SharedObject);
        }

        /// <summary>
        /// Both the links to add and the links to link are rebuilt, because checklist answers
        /// decide which links are required.
        /// </summary>
        private void AddRequiredLinkButtonsOnChecklistAnswered()
        {
            if (_requirementLinksView != null)
            {
                _requirementLinksView.InitialiseRequirementLinksToAdd();

                _requirementLinksView.InitialiseRequirementLinksToLink();
            }
            RaiseCommandChanges();
        }

        private void InitialiseTaskBreakdownView()
        {
            if (TaskBreakdownView == null)
            {
                // On a copy, the task breakdown is seeded from the copied entity.
                var taskBreakdownResponses = _isCopy && SharedObject != null && SharedObject.Entity != null ? SharedObject.Entity.TaskBreakdownList : null;
                // The command-refresh hook is passed through the constructor here rather than set
                // as a property.
                TaskBreakdownView = new AdhocJobTasksBreakdownViewModel(this.NavigationContext, _isInViewMode, RaiseCommandChanges, taskBreakdownResponses);
            }

            // The task breakdown is refreshed from SharedObject on every call.
            TaskBreakdownView.Refresh(SharedObject);
        }

        /// <summary>
        /// Each stage view is created once. On later refreshes only the step counter advances, and
        /// the existing view is kept.
        /// </summary>
        private async Task InitialiseIssueAuthorityRemarkView()
        {
            _stepCounter++;
            if (IssueAuthorityApprovalView == null)
            {
                // Created with step 2 and with command refresh as its change hook.
                IssueAuthorityApprovalView = new WorkPlanningIssueAuthorityApprovalViewModel(NavigationContext, _isInViewMode, _stepCounter) { RaiseExternalChanges = RaiseCommandChanges };

                if (_userAuthorityDetail != null)
                {
                    // When known, the current user is shown as the issue authority signer.
                    IssueAuthorityApprovalView.IssueAuthorityUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }

                // Refreshed from SharedObject only when first created; later refreshes keep the
                // existing view's state.
                await IssueAuthorityApprovalView.Refresh(SharedObject);
            }
        }

        private async Task InitialiseRequirementLinksView()
        {
            _stepCounter++;

            if (RequirementLinksView == null)
            {
                // Created once with the vessel id and step 4. Link edits update the required-link
                // summary, and a JSA request takes its job data from SetAdhocJobDataForJsa.
                RequirementLinksView = new AdhocJobLinksViewModel(NavigationContext, _vesselId, _isInViewMode, _stepCounter, false)
                {
                    RaiseExternalChanges = UpdateRequirementLinkSummary,
                    OnCreateJsaRequest = SetAdhocJobDataForJsa
                };

                await RequirementLinksView.Refresh(SharedObject);

                // A copy arrives with its checklist already answered, so the required-link buttons
                // are built straight away instead of waiting for an answer.
                if (_isCopy)
                {
                    AddRequiredLinkButtonsOnChecklistAnswered();
                }
            }
        }

        /// <summary>
        /// Marks required links as satisfied: JSA when a JSA is linked, HSE when a risk assessment
        /// exists, and each permit whose attribute matches a required link. Links are only ever set
        /// to mapped here; nothing is cleared.
        /// </summary>
        private void UpdateRequirementLinkSummary()
        {
            // Required links on SharedObject are needed; otherwise only the commands are
            // refreshed.
            if (_requirementLinksView != null && SharedObject.RequiredLinks != null && SharedObject.RequiredLinks.Any())
            {
                if (_requirementLinksView.LinkedJsaDetails != null)
                {
                    var jsaLink = SharedObject.RequiredLinks.FirstOrDefault(x => x.Identifier == EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.QuestionChecklistAttribute.JSALabel));
                    if (jsaLink != null)
                    {
                        jsaLink.IsMapped = true;
                    }
                }

                if (_requirementLinksView.RiskAssessment != null)
                {
                    var healthAndSafetyLink = SharedObject.RequiredLinks.FirstOrDefault(x => x.Identifier == EnumsHelper.GetKeyValue(Common.Module.ViewModel.Data.Enumerations.QuestionChecklistAttribute.HSE));
                    if (healthAndSafetyLink != null)
                    {
                        healthAndSafetyLink.IsMapped = true;
                    }
                }

                if (_requirementLinksView.LinkedPermits != null && _requirementLinksView.LinkedPermits.Any())
                {
                    _requirementLinksView.LinkedPermits.ToList().ForEach(x =>
                    {
                        // A linked permit satisfies the required link whose Identifier equals the
                        // permit's VlkIdAttribute.
                        var requiredLink = SharedObject.RequiredLinks.FirstOrDefault(y => y.Identifier == x.VlkIdAttribute);
                        if (requiredLink != null)
                        {
                            requiredLink.IsMapped = true;
                        }
                    });
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// This is one of the stage views that get the current user's authority detail as the
        /// signer. The office approval view does not receive it.
        /// </summary>
        private void InitialisePermitApprovalView()
        {
            _stepCounter++;

            if (PermitApprovalView == null)
            {
                // Created once; its step number follows the links view, so 5.
                PermitApprovalView = new WorkPlanningPermitApprovalViewModel(NavigationContext, _isInViewMode, _stepCounter) { RaiseExternalChanges = RaiseCommandChanges };
                if (_userAuthorityDetail != null)
                {
                    PermitApprovalView.PermitAuthorityUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }
                PermitApprovalView.Refresh(SharedObject);
            }
        }

        /// <summary>
        /// Area authority stage view. It is built once with the current user as signer and
        /// refreshed from SharedObject when created; its single approval detail is sent by
        /// SaveAreaAuthorityApprovalDetail.
        /// </summary>
        private void InitialiseAreaAuthorityView()
        {
            _stepCounter++;
            if (this.AreaAuthorityView == null)
            {
                this.AreaAuthorityView = new WorkPlanningAreaAuthorityApprovalViewModel(NavigationContext, _isInViewMode, _stepCounter) { RaiseExternalChanges = RaiseCommandChanges };
                if (_userAuthorityDetail != null)
                {
                    this.AreaAuthorityView.AreaAuthorityUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }
                this.AreaAuthorityView.Refresh(SharedObject);
            }
        }

        private void InitialiseOfficeApprovalView()
        {
            _stepCounter++;
            if (this.OfficeApprovalView == null)
            {
                this.OfficeApprovalView = new WorkPlanningOfficeApprovalViewModel(NavigationContext, _isInViewMode, _stepCounter) { RaiseExternalChanges = RaiseCommandChanges };
                this.OfficeApprovalView.Refresh(SharedObject);
            }
        }

        /// <summary>
        /// Toolbox talk stage view. Its crew list and approval detail feed SaveToolboxTalkDetail,
        /// and its dirty check is part of the dirty state cleared after saving.
        /// </summary>
        private void InitialiseToolboxTalkView()
        {
            _stepCounter++;
            if (ToolboxTalkView == null)
            {
                ToolboxTalkView = new AdhocJobToolboxTalkViewModel(NavigationContext, _isInViewMode, _stepCounter) { RaiseExternalChanges = RaiseCommandChanges };
                if (_userAuthorityDetail != null)
                {
                    ToolboxTalkView.ToolboxTalkUpdateUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }
                ToolboxTalkView.Refresh(SharedObject);
            }
        }

        /// <summary>
        /// Duty officer acknowledgement view. Its detail's remarks are the reopen remark at this
        /// stage, and ApproveToStartWork sends that detail.
        /// </summary>
        private void InitialiseApprovalToStartWorkView()
        {
            _stepCounter++;

            if (ApprovalToStartWorkView == null)
            {
                ApprovalToStartWorkView = new WorkPlanningApprovalToStartWorkViewModel(NavigationContext, _isInViewMode, _stepCounter) { RaiseExternalChanges = RaiseCommandChanges };
                if (_userAuthorityDetail != null)
                {
                    ApprovalToStartWorkView.StartWorkApprovalUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }
                ApprovalToStartWorkView.Refresh(SharedObject);
            }
        }

        /// <summary>
        /// Start work view. The view reports success through OnWorkStarted, which then notifies the
        /// caller and closes the screen.
        /// </summary>
        private void InitialiseStartWorkView()
        {
            _stepCounter++;
            if (StartWorkView == null)
            {
                StartWorkView = new WorkPlanningStartWorkViewModel(NavigationContext, _isInViewMode, _stepCounter) { RaiseExternalChanges = RaiseCommandChanges, OnWorkStarted = OnWorkStarted };
                if (_userAuthorityDetail != null)
                {
                    StartWorkView.StartWorkUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }
                StartWorkView.Refresh(SharedObject);
            }
        }

        /// <summary>
        /// Complete work view. The view reports success through OnWorkCompleted, which then
        /// notifies the caller and closes the screen.
        /// </summary>
        private void InitialiseCompleteWorkView()
        {
            _stepCounter++;
            if (CompleteWorkView == null)
            {
                CompleteWorkView = new WorkPlanningCompleteWorkViewModel(NavigationContext, _isInViewMode, _stepCounter) { RaiseExternalChanges = RaiseCommandChanges, OnWorkCompleted = OnWorkCompleted };
                if (_userAuthorityDetail != null)
                {
                    CompleteWorkView.CompleteWorkUserDetail = new WorkPlanningCurrentUserDetailViewModel(_userAuthorityDetail, NavigationContext);
                }
                CompleteWorkView.Refresh(SharedObject);
            }
        }

        /// <summary>
        /// Returns true, so the stage check happens inside SaveAsDraft instead.
        /// </summary>
        private bool CanSaveAsDraft()
        {
            return true;
        }

        /// <summary>
        /// Drafts can be saved only in the initial, permit-approval and toolbox-talk stages. In any
        /// other stage, this command does nothing.
        /// </summary>
        private void SaveAsDraft()
        {
            if (_isInitialStage)
            {
                if (SharedObject != null)
                {
                    // Draft mode makes Validate skip the checklist, links, task-breakdown and
                    // precaution checks.
                    SharedObject.IsDraftMode = true;
                }
                // The task is discarded. SaveAsync shows its own validation errors, and
                // SaveExecuted finishes a successful save.
                _ = SaveAsync();
            }
            else if (_isAwaitingPermitApproval)
            {
                // A permit draft still goes through the permit view's validation; only the toolbox
                // talk skips it.
                SavePermitApprovalDetail(true);
            }
            else if (_isToolboxTalkStage)
            {
                SaveToolboxTalkDetail(true);
            }
        }

        private bool CanSubmitForApproval()
        {
            return true;
        }

        /// <summary>
        /// A new error list is created before each submit, so errors from the previous attempt do
        /// not appear again in ShowErrors.
        /// </summary>
        private void SubmitForApproval()
        {
            if (SharedObject.ErrorList != null)
            {
                SharedObject.ErrorList.Clear();
                SharedObject.ErrorList = null;
            }
            SharedObject.ErrorList = new List<string>();

            // The stages are tested in this order and the first flag set wins. The start-work and
            // complete stages have their own commands and are not handled here.
            if (_isInitialStage)
            {
                _ = SaveAsync();
            }
            else if (_isAwaitingForIssueAuthorityApproval)
            {
                SaveIssueAuthorityApprovalDetail();
            }
            else if (_isPendingLinksStage)
            {
                SubmitForPermitApproval();
            }
            else if (_isAwaitingPermitApproval)
            {
                SavePermitApprovalDetail(false);
            }
            else if (_isAwaitingAreaAuthorityApproval)
            {
                SaveAreaAuthorityApprovalDetail();
            }
            else if (_isOfficeApproval)
            {
                SaveOfficeApprovalDetail();
            }
            else if (_isToolboxTalkStage)
            {
                SaveToolboxTalkDetail(false);
            }
            else if (_isApprovalToStartWorkStage)
            {
                ApproveToStartWork();
            }
        }

        private void SaveIssueAuthorityApprovalDetail()
        {
            // Only the issue authority's own detail is validated and sent.
            if (_issueAuthorityApprovalView != null && _issueAuthorityApprovalView.IssueAuthorityApprovalDetail != null && _issueAuthorityApprovalView.IssueAuthorityApprovalDetail.Validate())
            {
                UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest()
                {
                    PpwId = _workPlanningId,
                    VesselId = _vesselId,
                    ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>(),
                };
                request.ApprovalDetails.Add(_issueAuthorityApprovalView.IssueAuthorityApprovalDetail.Entity);

                // UpdateWorkPlanningStatusAsync runs Validate again before sending.
                _ = UpdateWorkPlanningStatusAsync(request);
            }
        }

        /// <summary>
        /// Only the links are validated here. The request carries an empty approval list and just
        /// moves the status forward.
        /// </summary>
        private void SubmitForPermitApproval()
        {
            if (_requirementLinksView != null && _requirementLinksView.Validate())
            {
                UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest()
                {
                    PpwId = _workPlanningId,
                    VesselId = _vesselId,
                    ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>(),
                };

                _ = UpdateWorkPlanningStatusAsync(request);
            }
        }

        private void SavePermitApprovalDetail(bool isDraftMode)
        {
            // The permit view validates every authority detail at once, draft or not.
            if (_permitApprovalView != null && _permitApprovalView.Validate())
            {
                UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest()
                {
                    PpwId = _workPlanningId,
                    VesselId = _vesselId,
                    ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>(),
                    IsDraftMode = isDraftMode,
                };
                // Every permit authority's detail is sent in one request.
                request.ApprovalDetails.AddRange(_permitApprovalView.PermitAuthorityApprovalDetails.Select(x => x.Entity));

                _ = UpdateWorkPlanningStatusAsync(request);
            }
        }

        private void SaveAreaAuthorityApprovalDetail()
        {
            // The area authority step also needs the links to pass their approval-step check. When
            // either check fails, the collected errors are shown.
            if (_areaAuthorityView != null && _areaAuthorityView.AreaAuthorityApprovalDetail != null && _areaAuthorityView.AreaAuthorityApprovalDetail.Validate() && (_requirementLinksView == null || _requirementLinksView.ValidationForApprovalStep()))
            {
                UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest()
                {
                    PpwId = _workPlanningId,
                    VesselId = _vesselId,
                    ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>(),
                };
                request.ApprovalDetails.Add(_areaAuthorityView.AreaAuthorityApprovalDetail.Entity);

                _ = UpdateWorkPlanningStatusAsync(request);
            }
            else
            {
                ShowErrors();
            }
        }

        private void SaveOfficeApprovalDetail()
        {
            if (_officeApprovalView != null && _officeApprovalView.OfficeApprovalDetail != null && _officeApprovalView.OfficeApprovalDetail.Validate())
            {
                UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest()
                {
                    PpwId = _workPlanningId,
                    VesselId = _vesselId,
                    ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>(),
                };
                request.ApprovalDetails.Add(_officeApprovalView.OfficeApprovalDetail.Entity);

                _ = UpdateWorkPlanningStatusAsync(request);
            }
        }

        private void SaveToolboxTalkDetail(bool isDraftMode)
        {
            // A toolbox-talk draft skips validation, so it can be saved half filled.
            if (_toolboxTalkView != null && (isDraftMode || _toolboxTalkView.Validate()))
            {
                UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest()
                {
                    PpwId = _workPlanningId,
                    VesselId = _vesselId,
                    IsDraftMode = isDraftMode,
                    CrewList = _toolboxTalkView.SetSave(),
                    ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>(),
                };
                // The crew list comes from the toolbox talk view's SetSave, and its single
                // approval detail is sent alongside it.
                request.ApprovalDetails.Add(_toolboxTalkView.ToolboxTalkUpdateApprovalDetail.Entity);

                _ = UpdateWorkPlanningStatusAsync(request);
            }
        }

        private void ApproveToStartWork()
        {
            // The duty officer's acknowledgement detail must validate before the status update is
            // sent.
            if (_approvalToStartWorkView != null && _approvalToStartWorkView.ApprovalToStartWorkDetail != null && _approvalToStartWorkView.ApprovalToStartWorkDetail.Validate())
            {
                UpdateWorkPlanningStatusRequest request = new UpdateWorkPlanningStatusRequest()
                {
                    PpwId = _workPlanningId,
                    VesselId = _vesselId,
                    ApprovalDetails = new List<WorkPlanningApprovalDetailResponse>(),
                };
                request.ApprovalDetails.Add(_approvalToStartWorkView.ApprovalToStartWorkDetail.Entity);

                _ = UpdateWorkPlanningStatusAsync(request);
            }
        }

        private bool CanRejectWork()
        {
            return true;
        }

        private void RejectWork()
        {
            _ = RejectWorkAsync();
        }

        private async Task RejectWorkAsync()
        {
            var cancelToken = CreateCurrentCancelationToken();
            RejectWorkPlanningJobRequest request = new RejectWorkPlanningJobRequest()
            {
                VesselId = _vesselId,
                PpwId = SharedObject?.PpwId,
            };

            if (_isAwaitingForIssueAuthorityApproval)
            {
                if (_issueAuthorityApprovalView != null && _issueAuthorityApprovalView.IssueAuthorityApprovalDetail != null && _issueAuthorityApprovalView.IssueAuthorityApprovalDetail.Validate())
                {
                }
            }
            else if (_isAwaitingPermitApproval)
            {
                if (_permitApprovalView != null && _permitApprovalView.Validate())
                {
                }
            }
            else if (_isAwaitingAreaAuthorityApproval)
            {
                if (_areaAuthorityView != null && _areaAuthorityView.AreaAuthorityApprovalDetail != null && _areaAuthorityView.AreaAuthorityApprovalDetail.Validate())
                {
                }
            }
            else if (_isOfficeApproval)
            {
                if (_officeApprovalView != null && _officeApprovalView.OfficeApprovalDetail != null && _officeApprovalView.OfficeApprovalDetail.Validate())
                {
                }
            }
            else if (_isApprovalToStartWorkStage)
            {
                if (_approvalToStartWorkView != null && _approvalToStartWorkView.ApprovalToStartWorkDetail != null && _approvalToStartWorkView.ApprovalToStartWorkDetail.Validate())
                {
                }
            }
            else if (_isStartWorkStage)
            {
                if (_startWorkView != null)
                {
                }
            }

            UpdateResponse<bool> response = null;
            if (request != null && request.ApprovalDetail != null)
            {
                if (string.IsNullOrEmpty(request.VesselId))
                {
                    this.VMService.DialogService.Alert("Kindly add remarks for rejecting job.");
                }
                else
                {
                    AddIsBusy();
                    try
                    {
                        response = await VMService.DataService.SSWorkPlanningAPI.RejectWorkPlanningJob(request, cancelToken);
                    }
                    catch (OperationCanceledException) { /* Exception suppressed */ }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }

            // Success means at least one record was affected. Then a success message is shown,
            // dirty state is cleared, the caller is notified and the screen closes.
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Adhoc job rejected successfully.");
                ClearAllIsDirty();
                RaiseOnWorkPlanningJobSaved();
                CloseAfterSave();
            }
        }

        private bool CanReopen()
        {
            return true;
        }

        private void Reopen()
        {
            _ = ReopenAsync();
        }

        /// <summary>
        /// The reopen remark comes from the stage being worked on: the first non-blank permit
        /// remark, the area authority remark, or the duty officer remark. Any other stage has no
        /// remark source, so the prompt is shown and the request is never sent.
        /// </summary>
        private async Task ReopenAsync()
        {
            // Each remark source is null when its view or detail is missing, and a null selected
            // remark leads to the prompt below.
            var permitRemarks = _permitApprovalView == null || _permitApprovalView.PermitAuthorityApprovalDetails == null || !_permitApprovalView.PermitAuthorityApprovalDetails.Any(x => !string.IsNullOrWhiteSpace(x.Remarks)) ? null : _permitApprovalView.PermitAuthorityApprovalDetails.Where(x => !string.IsNullOrWhiteSpace(x.Remarks)).Select(x => x.Remarks).FirstOrDefault();
            var areaAuthorityRemarks = _areaAuthorityView == null || _areaAuthorityView.AreaAuthorityApprovalDetail == null ? null : _areaAuthorityView.AreaAuthorityApprovalDetail.Remarks;
            var dutyOfficerRemarks = _approvalToStartWorkView == null || _approvalToStartWorkView.ApprovalToStartWorkDetail == null ? null : _approvalToStartWorkView.ApprovalToStartWorkDetail.Remarks;
            // For example, while awaiting permit approval with remarks "" and "Gas test failed",
            // the job is reopened with "Gas test failed".
            string reopenRemarks = _isAwaitingPermitApproval ? permitRemarks : _isAwaitingAreaAuthorityApproval ? areaAuthorityRemarks : _isApprovalToStartWorkStage ? dutyOfficerRemarks : null;

            // A stage with no remark source reaches this point with null and stops at the prompt.
            if (string.IsNullOrWhiteSpace(reopenRemarks))
            {
                this.VMService.DialogService.Alert("Kindly add remarks for reopening job.");
                return;
            }

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            // The reopening user's crew, temporary crew and rank ids are sent when known, and null
            // otherwise.
            ReopenWorkPlanningJobRequest request = new ReopenWorkPlanningJobRequest()
            {
                VesselId = _vesselId,
                PpwId = _workPlanningId,
                CrwId = _userAuthorityDetail != null ? _userAuthorityDetail.CrwId : null,
                CrwIdTp = _userAuthorityDetail != null ? _userAuthorityDetail.CrwTempId : null,
                RankId = _userAuthorityDetail != null ? _userAuthorityDetail.RankId : null,
                Remarks = reopenRemarks,
            };

            try
            {
                response = await VMService.DataService.SSWorkPlanningAPI.ReopenWorkPlanningJob(request, cancelToken);
            }
            catch (OperationCanceledException) { /* Exception suppressed */ }
            finally
            {
                RemoveIsBusy();
            }

            // At least one affected record counts as success; any other result leaves the screen
            // open.
            if (response != null && response.RecordsAffected > 0)
            {
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Success, "Adhoc job reopened successfully.");
                ClearAllIsDirty();
                RaiseOnWorkPlanningJobSaved();
                CloseAfterSave();
            }
        }

        private bool CanStartWork()
        {
            return true;
        }

        private void StartWork()
        {
            if (_startWorkView != null)
            {
                // Work can start only when the links pass the start-work check for the chosen
                // start date. When there is no links view, this check is skipped.
                if (_requirementLinksView == null || _requirementLinksView.ValidationForStartWorkApprovalStep(_startWorkView.WorkStartDate))
                {
                    _startWorkView.StartWork();
                }
            }
        }

        /// <summary>
        /// A false response leaves the screen open for another attempt.
        /// </summary>
        private void OnWorkStarted(bool response)
        {
            if (response)
            {
                RaiseOnWorkPlanningJobSaved();
                CloseAfterSave();
            }
        }

        private bool CanOnHoldWork()
        {
            return true;
        }

        /// <summary>
        /// On hold and stop skip the links check that StartWork applies.
        /// </summary>
        private void OnHoldWork()
        {
            if (_startWorkView != null)
            {
                _startWorkView.OnholdWork();
            }
        }

        private bool CanStopWork()
        {
            return true;
        }

        private void StopWork()
        {
            if (_startWorkView != null)
            {
                _startWorkView.StopWork();
            }
        }

        private bool CanCompleteWork()
        {
            return true;
        }

        /// <summary>
        /// CompleteWorkView does the work and reports back through OnWorkCompleted.
        /// </summary>
        private void CompleteWork()
        {
            if (_completeWorkView != null)
            {
                _completeWorkView.CompleteWork();
            }
        }

        private void OnWorkCompleted(bool response)
        {
            if (response)
            {
                RaiseOnWorkPlanningJobSaved();
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Both validations always run, so the error list collects messages from the shared object
        /// and from the child views together before ShowErrors displays them.
        /// </summary>
        private async Task SaveAsync()
        {
            // Nothing happens when there is no shared object.
            if (SharedObject != null)
            {
                bool valid = SharedObject.Validate();
                valid = this.Validate() && valid;
                if (valid)
                {
                    // Child edits are pushed into SharedObject only after validation has passed.
                    SetSave();
                    AddIsBusy();
                    try
                    {
                        // On success, SaveExecuted then drives the link save and the close. This
                        // method does not close the screen itself.
                        await SharedObject.Save();
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                else
                {
                    ShowErrors();
                }
            }
        }

        /// <summary>
        /// Child views push their edits into SharedObject before it is saved.
        /// </summary>
        private void SetSave()
        {
            if (ChecklistView != null)
            {
                ChecklistView.SetSave();
            }

            if (TaskBreakdownView != null)
            {
                TaskBreakdownView.SetSave();
            }
        }

        /// <summary>
        /// The parent navigation context is cleared as well as this one, so closing does not raise
        /// an unsaved-changes prompt higher up.
        /// </summary>
        private void ClearAllIsDirty()
        {
            // This view model is cleared first, then each child view that tracks changes, then the
            // navigation contexts.
            ClearIsDirty();
            if (ChecklistView != null)
            {
                ChecklistView.ClearViewDirty();
            }

            if (TaskBreakdownView != null)
            {
                TaskBreakdownView.ClearViewDirty();
            }

            if (_requirementLinksView != null)
            {
                _requirementLinksView.ClearIsDirty();
            }
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }
            }
            if (_toolboxTalkView != null)
            {
                _toolboxTalkView.ClearViewDirty();
            }
        }

        /// <summary>
        /// Validate runs again here, so in the initial stage with a non-draft job the child-view
        /// checks also gate the status update. The screen closes only when at least one record
        /// changed.
        /// </summary>
        private async Task UpdateWorkPlanningStatusAsync(UpdateWorkPlanningStatusRequest request)
        {
            if (Validate())
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                UpdateResponse<UpdateWorkPlanningStatusRequest> response;
                try
                {
                    response = await VMService.DataService.SSWorkPlanningAPI.UpdateWorkPlanningStatus(request, cancelToken);
                }
                finally
                {
                    RemoveIsBusy();
                }
                // When no record was affected, nothing closes and the screen stays as it is.
                if (response != null && response.RecordsAffected > 0)
                {
                    RaiseOnWorkPlanningJobSaved();
                    CloseAfterSave();
                }
            }
        }

        /// <summary>
        /// A job awaiting permit or area authority approval, or at the approval-to-start stage,
        /// always counts as dirty. Otherwise it is dirty when the shared object or the navigation
        /// context is dirty, when required links have been added, or when the toolbox talk has been
        /// edited.
        /// </summary>
        private bool CheckIsDirty()
        {
            bool isDirty = false;
            if (SharedObject != null && SharedObject.IsDirty)
            {
                isDirty = true;
            }
            else if (!(!_isAwaitingPermitApproval && !_isAwaitingAreaAuthorityApproval && !_isApprovalToStartWorkStage) || (NavigationContext != null && NavigationContext.IsDirty))
            {
                // The negated conjunction is true when any one of the three stage flags is set;
                // this branch is also reached when the navigation context is dirty.
                isDirty = true;
            }
            else if (_requirementLinksView != null && _requirementLinksView.CheckIfRequiredLinksAdded())
            {
                isDirty = true;
            }
            else if (_toolboxTalkView != null && _toolboxTalkView.CheckViewIsDirty())
            {
                isDirty = true;
            }

            return isDirty;
        }

        private void RaiseOnWorkPlanningJobSaved()
        {
            // Invoked with true whenever a callback was supplied.
            if (OnWorkPlanningJobSaved != null)
            {
                OnWorkPlanningJobSaved(true);
            }
        }

        /// <summary>
        /// For example, the errors "A" and "B" produce "Update following details before proceeding
        /// further :\n\n● A\n● B".
        /// </summary>
        private void ShowErrors()
        {
            // Nothing is shown when the error list is missing or empty.
            if (SharedObject.ErrorList != null && SharedObject.ErrorList.Any())
            {
                var newline = "\n● ";
                string message = "Update following details before proceeding further :\n" + newline + string.Join(newline, SharedObject.ErrorList);
                VMService.DialogService.Alert(message);
            }
        }

        /// <summary>
        /// The guideline text appears above the description, separated by one line break.
        /// </summary>
        private void ViewJobDescription()
        {
            if (JobDescriptionDetail != null)
            {
                // String concatenation treats a null part as empty, so a missing guideline still
                // leaves the line break before the description.
                string jobDescription = JobDescriptionDetail.GuidelineText + Environment.NewLine + JobDescriptionDetail.Description;
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToOfficeJobDescription(NavigationContext, jobDescription);
            }
        }

        /// <summary>
        /// Builds the job data that seeds a new JSA request. AttributeValues is the same list
        /// instance as in the entity, so the "Others" text added below also lands in
        /// SharedObject.Entity.AttributeValues.
        /// </summary>
        private WorkPlanningDetailResponse SetAdhocJobDataForJsa()
        {
            // An object is returned in every case; without a loaded entity it is empty.
            WorkPlanningDetailResponse request = new WorkPlanningDetailResponse();
            if (SharedObject != null && SharedObject.Entity != null)
            {
                request.TaskName = SharedObject.Entity.TaskName;
                request.TaskDescription = SharedObject.Entity.TaskDescription;
                request.PerformingAuthorityCrwId = SharedObject.Entity.PerformingAuthorityCrwId;
                request.PerformingAuthorityCrwIdTp = SharedObject.Entity.PerformingAuthorityCrwIdTp;
                request.PerformingAuthorityRnkId = SharedObject.Entity.PerformingAuthorityRnkId;
                request.PerformingAuthoritySurname = SharedObject.Entity.PerformingAuthoritySurname;
                request.PerformingAuthorityForename = SharedObject.Entity.PerformingAuthorityForename;
                request.AttributeValues = SharedObject.Entity.AttributeValues;
                request.PlanDate = SharedObject.Entity.PlanDate;
                request.EstimatedCompletionDate = SharedObject.Entity.EstimatedCompletionDate;

                // The free "Others" text goes onto entries that have no attribute id. If no such
                // entry exists, a comment-only entry is added.
                if (!string.IsNullOrWhiteSpace(_otherSafetyPrecaution) && request.AttributeValues != null)
                {
                    if (request.AttributeValues.Any(x => string.IsNullOrWhiteSpace(x.MlaIdAttribute)))
                    {
                        // ToList forces the deferred Select to run, and that run is what writes
                        // the text onto each matching entry.
                        request.AttributeValues.Where(x => string.IsNullOrWhiteSpace(x.MlaIdAttribute)).Select(x => { x.Comments = _otherSafetyPrecaution; return x; }).ToList();
                    }
                    else
                    {
                        // The new entry has no attribute id, so the next call finds it and
                        // overwrites its text instead of adding another.
                        request.AttributeValues.Add(new WorkPlanningAttributeValueResponse()
                        {
                            Comments = _otherSafetyPrecaution,
                        });

                    }
                }

                if (_taskBreakdownView != null && _taskBreakdownView.TaskBreakdownItems != null && _taskBreakdownView.TaskBreakdownItems.Any())
                {
                    // Task breakdown items marked deleted are left out.
                    request.TaskBreakdownList = _taskBreakdownView.TaskBreakdownItems.Where(x => !x.IsDeleted).Select(x => x.Entity).ToList();
                }
            }
            return request;
        }

        /// <summary>
        /// The shared-object handlers are detached before the object is cleaned up, so no event
        /// reaches this view model after teardown. Dirty flags are cleared first so closing does
        /// not prompt.
        /// </summary>
        public override void Cleanup()
        {
            ClearAllIsDirty();
            if (_vesselHeaderDetail != null)
            {
                // Each child is cleaned up and its backing field cleared directly, so no
                // property-change notifications fire during teardown.
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (_sharedObject != null)
            {
                _sharedObject.PropertyChanged -= OnSharedObjectPropertyChanged;
                _sharedObject.SaveExecuted -= SharedObject_SaveExecuted;

                _sharedObject.Cleanup();
                _sharedObject = null;
            }
            if (_bookmarks != null)
            {
                _bookmarks.Cleanup();
                _bookmarks = null;
            }
            if (_vesselSentinelValue != null)
            {
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }
            if (_checklistView != null)
            {
                _checklistView.Cleanup();
                _checklistView = null;
            }
            if (_taskBreakdownView != null)
            {
                _taskBreakdownView.Cleanup();
                _taskBreakdownView = null;
            }
            if (_issueAuthorityApprovalView != null)
            {
                _issueAuthorityApprovalView.Cleanup();
                _issueAuthorityApprovalView = null;
            }
            if (_requirementLinksView != null)
            {
                _requirementLinksView.Cleanup();
                _requirementLinksView = null;
            }
            if (_permitApprovalView != null)
            {
                _permitApprovalView.Cleanup();
                _permitApprovalView = null;
            }
            if (_areaAuthorityView != null)
            {
                _areaAuthorityView.Cleanup();
                _areaAuthorityView = null;
            }
            if (_officeApprovalView != null)
            {
                _officeApprovalView.Cleanup();
                _officeApprovalView = null;
            }
            if (_toolboxTalkView != null)
            {
                _toolboxTalkView.Cleanup();
                _toolboxTalkView = null;
            }
            if (_approvalToStartWorkView != null)
            {
                _approvalToStartWorkView.Cleanup();
                _approvalToStartWorkView = null;
            }
            if (_startWorkView != null)
            {
                _startWorkView.Cleanup();
                _startWorkView = null;
            }
            if (_completeWorkView != null)
            {
                _completeWorkView.Cleanup();
                _completeWorkView = null;
            }
            if (_safetyPrecautionList != null)
            {
                _safetyPrecautionList.Cleanup();
                _safetyPrecautionList = null;
            }
            if (_workPlanningLocations != null)
            {
                _workPlanningLocations.Cleanup();
                _workPlanningLocations = null;
            }
            if (_performingAuthorityCrews != null)
            {
                _performingAuthorityCrews.Cleanup();
                _performingAuthorityCrews = null;
            }
            if (_pmsParameters != null)
            {
                _pmsParameters = null;
            }
            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }
            if (_jobDescriptionDetail != null)
            {
                _jobDescriptionDetail = null;
            }
            // With the command fields cleared, a later read of a command property creates a new
            // command.
            _saveAsDraftCommand = null;
            _submitForApprovalCommand = null;
            _rejectCommand = null;
            _reopenCommand = null;
            _startWorkCommand = null;
            _onHoldWorkCommand = null;
            _stopWorkCommand = null;
            _completeWorkCommand = null;
            this.OnWorkPlanningJobSaved = null;
            _viewJobDescriptionCommand = null;
            // The base cleanup runs last, after every child has been released.
            base.Cleanup();
        }
    }
}
