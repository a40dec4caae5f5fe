/*
 * Presents one work-planning tracker step to the view layer by wrapping a
 * WorkPlanningTrackerDataResponse entity. Its fields are mirrored as notifying properties, and the
 * object adds view-only state that is never written to the entity. Entity-backed setters write
 * through to the wrapped object and mark it dirty. The rejected, reopened, stopped and cancelled
 * flags, with their log details, change only through the paired SetCurrentStep methods. VesselId,
 * PpwId and AuditLogStatusId together form the request that the crew command sends to the
 * work-planning API, so VesselId and PpwId must be set before that command runs. The rows that
 * come back become ApplicableForCrewList, which also serves as a load-once cache.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.WorkPlanning
{
    public partial class WorkPlanningTrackerDataResponseViewModel : BaseEntityWrapper<WorkPlanningTrackerDataResponse>
    {
        /// <summary>
        /// These outcome flags have no property setters. Each one changes only together with its
        /// matching log detail, through a SetCurrentStep method, so a flag and its detail are
        /// always written as a pair.
        /// </summary>
        private bool _isCurrentStepRejected = false;
        private bool _isCurrentStepStopped = false;
        private bool _isCurrentStepCancelled = false;
        private bool _isCurrentStepReopened = false;
        /// <summary>
        /// Log details kept alongside the outcome flags. Each stays null until its SetCurrentStep
        /// call supplies one. Cleanup clears the reject, reopen and stop details again.
        /// </summary>
        private WorkPlanningUnApprovedLogDetail _rejectLogDetails = null;
        private WorkPlanningUnApprovedLogDetail _reopenLogDetails = null;
        private WorkPlanningUnApprovedLogDetail _stopLogDetails = null;
        private WorkPlanningUnApprovedLogDetail _cancelLogDetails = null;
        /// <summary>
        /// Backing fields for plain view properties. They live only on this object, not on the
        /// wrapped entity, and are written through the base Set helper.
        /// </summary>
        private string _additionalDateDetailLabel = null;
        private DateTime? _additionalDateDetail = null;
        /// <summary>
        /// VesselId and PpwId are copied into the step detail request together with
        /// AuditLogStatusId. If they are still null when the crew command runs, the request is sent
        /// with null values.
        /// </summary>
        private string _vesselId = null;
        private string _ppwId = null;
        /// <summary>
        /// Stays null until the first load that returns at least one row. If a load is cancelled or
        /// returns no rows, it stays null, so the next run of the crew command tries again.
        /// </summary>
        private List<WorkPlanningStatusTrackerStepDetailResponseViewModel> _applicableForCrewList = null;
        /// <summary>
        /// Starts true, so crew names show by default. The loader sets it to false for a step
        /// awaiting start-work approval, and no code here sets it back to true.
        /// </summary>
        private bool _isVisibleCrewName = true;
        /// <summary>
        /// OnInitialised sets this to true once, during construction. It is not recomputed here
        /// when AuditLogStatusId changes later.
        /// </summary>
        private bool _isCurrentStepReadyToWork = false;
        /// <summary>
        /// Every entity-backed property follows one pattern. With no entity, the getter returns
        /// null (or false for bools), and the setter does nothing, not even notify. Otherwise the
        /// Changing hook may rewrite the incoming value by ref. The entity is written, marked dirty
        /// and the Changed hook runs only when the value differs, and PropertyChanged is raised in
        /// every case. Example: setting "A" when the entity already holds "A" raises
        /// PropertyChanged but marks nothing dirty.
        /// </summary>
        public string TrackerStepName
        {
            get
            {
                return Entity?.TrackerStepName;
            }
            set
            {
                if (Entity != null)
                {
                    OnTrackerStepNameChanging(ref value);
                    // The comparison uses the value after the Changing hook may have rewritten it,
                    // not the value the caller passed in.
                    if (!object.Equals(Entity.TrackerStepName, value))
                    {
                        Entity.TrackerStepName = value;
                        AddConditionalIsDirty();
                        OnTrackerStepNameChanged();
                    }
                    RaisePropertyChanged(() => this.TrackerStepName);
                }
            }
        }
        public string AuditLogEventId
        {
            get
            {
                return Entity?.AuditLogEventId;
            }
            set
            {
                if (Entity != null)
                {
                    OnAuditLogEventIdChanging(ref value);
                    if (!object.Equals(Entity.AuditLogEventId, value))
                    {
                        Entity.AuditLogEventId = value;
                        AddConditionalIsDirty();
                        OnAuditLogEventIdChanged();
                    }
                    RaisePropertyChanged(() => this.AuditLogEventId);
                }
            }
        }
        /// <summary>
        /// This status id drives three things: OnInitialised's ready-to-work check, the StepId of
        /// the crew request, and the loader's test for AwaitingStartWorkApproval.
        /// </summary>
        public string AuditLogStatusId
        {
            get
            {
                return Entity?.AuditLogStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    OnAuditLogStatusIdChanging(ref value);
                    if (!object.Equals(Entity.AuditLogStatusId, value))
                    {
                        Entity.AuditLogStatusId = value;
                        AddConditionalIsDirty();
                        OnAuditLogStatusIdChanged();
                    }
                    RaisePropertyChanged(() => this.AuditLogStatusId);
                }
            }
        }
        public string AuditLogComment
        {
            get
            {
                return Entity?.AuditLogComment;
            }
            set
            {
                if (Entity != null)
                {
                    OnAuditLogCommentChanging(ref value);
                    if (!object.Equals(Entity.AuditLogComment, value))
                    {
                        Entity.AuditLogComment = value;
                        AddConditionalIsDirty();
                        OnAuditLogCommentChanged();
                    }
                    RaisePropertyChanged(() => this.AuditLogComment);
                }
            }
        }
        public DateTime? LogDateTime
        {
            get
            {
                return Entity?.LogDateTime;
            }
            set
            {
                if (Entity != null)
                {
                    OnLogDateTimeChanging(ref value);
                    if (!object.Equals(Entity.LogDateTime, value))
                    {
                        Entity.LogDateTime = value;
                        AddConditionalIsDirty();
                        OnLogDateTimeChanged();
                    }
                    RaisePropertyChanged(() => this.LogDateTime);
                }
            }
        }
        public string CreatedByUser
        {
            get
            {
                return Entity?.CreatedByUser;
            }
            set
            {
                if (Entity != null)
                {
                    OnCreatedByUserChanging(ref value);
                    if (!object.Equals(Entity.CreatedByUser, value))
                    {
                        Entity.CreatedByUser = value;
                        AddConditionalIsDirty();
                        OnCreatedByUserChanged();
                    }
                    RaisePropertyChanged(() => this.CreatedByUser);
                }
            }
        }
        public string CreatedByUserRoleName
        {
            get
            {
                return Entity?.CreatedByUserRoleName;
            }
            set
            {
                if (Entity != null)
                {
                    OnCreatedByUserRoleNameChanging(ref value);
                    if (!object.Equals(Entity.CreatedByUserRoleName, value))
                    {
                        Entity.CreatedByUserRoleName = value;
                        AddConditionalIsDirty();
                        OnCreatedByUserRoleNameChanged();
                    }
                    RaisePropertyChanged(() => this.CreatedByUserRoleName);
                }
            }
        }
        public string PalId
        {
            get
            {
                return Entity?.PalId;
            }
            set
            {
                if (Entity != null)
                {
                    OnPalIdChanging(ref value);
                    if (!object.Equals(Entity.PalId, value))
                    {
                        Entity.PalId = value;
                        AddConditionalIsDirty();
                        OnPalIdChanged();
                    }
                    RaisePropertyChanged(() => this.PalId);
                }
            }
        }

        /// <summary>
        /// A missing entity reads as false here, so a binding cannot tell an absent entity apart
        /// from a step that is not in progress. The same holds for IsCurrentStepCompleted and
        /// IsApproverStep.
        /// </summary>
        public bool IsCurrentStepInProgress
        {
            get
            {
                return Entity?.IsCurrentStepInProgress ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsCurrentStepInProgressChanging(ref value);
                    if (!object.Equals(Entity.IsCurrentStepInProgress, value))
                    {
                        Entity.IsCurrentStepInProgress = value;
                        AddConditionalIsDirty();
                        OnIsCurrentStepInProgressChanged();
                    }
                    RaisePropertyChanged(() => this.IsCurrentStepInProgress);
                }
            }
        }
        public string AuditLogNewId
        {
            get
            {
                return Entity?.AuditLogNewId;
            }
            set
            {
                if (Entity != null)
                {
                    OnAuditLogNewIdChanging(ref value);
                    if (!object.Equals(Entity.AuditLogNewId, value))
                    {
                        Entity.AuditLogNewId = value;
                        AddConditionalIsDirty();
                        OnAuditLogNewIdChanged();
                    }
                    RaisePropertyChanged(() => this.AuditLogNewId);
                }
            }
        }
        public bool IsCurrentStepCompleted
        {
            get
            {
                return Entity?.IsCurrentStepCompleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsCurrentStepCompletedChanging(ref value);
                    if (!object.Equals(Entity.IsCurrentStepCompleted, value))
                    {
                        Entity.IsCurrentStepCompleted = value;
                        AddConditionalIsDirty();
                        OnIsCurrentStepCompletedChanged();
                    }
                    RaisePropertyChanged(() => this.IsCurrentStepCompleted);
                }
            }
        }
        public string CurrentStatusId
        {
            get
            {
                return Entity?.CurrentStatusId;
            }
            set
            {
                if (Entity != null)
                {
                    OnCurrentStatusIdChanging(ref value);
                    if (!object.Equals(Entity.CurrentStatusId, value))
                    {
                        Entity.CurrentStatusId = value;
                        AddConditionalIsDirty();
                        OnCurrentStatusIdChanged();
                    }
                    RaisePropertyChanged(() => this.CurrentStatusId);
                }
            }
        }
        public bool IsApproverStep
        {
            get
            {
                return Entity?.IsApproverStep ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    OnIsApproverStepChanging(ref value);
                    if (!object.Equals(Entity.IsApproverStep, value))
                    {
                        Entity.IsApproverStep = value;
                        AddConditionalIsDirty();
                        OnIsApproverStepChanged();
                    }
                    RaisePropertyChanged(() => this.IsApproverStep);
                }
            }
        }
        /// <summary>
        /// Read-only view of the outcome flag. To change it, call SetCurrentStepRejected, which
        /// also replaces RejectLogDetails. The stopped, cancelled and reopened flags below work the
        /// same way.
        /// </summary>
        public bool IsCurrentStepRejected
        {
            get
            {
                return _isCurrentStepRejected;
            }
        }
        public bool IsCurrentStepStopped
        {
            get
            {
                return _isCurrentStepStopped;
            }
        }
        public bool IsCurrentStepCancelled
        {
            get
            {
                return _isCurrentStepCancelled;
            }
        }
        public bool IsCurrentStepReopened
        {
            get
            {
                return _isCurrentStepReopened;
            }
        }
        /// <summary>
        /// Each detail is whatever object was last passed to its SetCurrentStep method. Passing
        /// null clears it.
        /// </summary>
        public WorkPlanningUnApprovedLogDetail RejectLogDetails
        {
            get
            {
                return _rejectLogDetails;
            }
        }
        public WorkPlanningUnApprovedLogDetail ReopenLogDetails
        {
            get
            {
                return _reopenLogDetails;
            }
        }
        public WorkPlanningUnApprovedLogDetail StopLogDetails
        {
            get
            {
                return _stopLogDetails;
            }
        }
        public WorkPlanningUnApprovedLogDetail CancelLogDetails
        {
            get
            {
                return _cancelLogDetails;
            }
        }
        public string AdditionalDateDetailLabel
        {
            get
            {
                return _additionalDateDetailLabel;
            }
            set
            {
                Set(() => this.AdditionalDateDetailLabel, ref _additionalDateDetailLabel, value);
            }
        }
        public DateTime? AdditionalDateDetail
        {
            get
            {
                return _additionalDateDetail;
            }
            set
            {
                Set(() => this.AdditionalDateDetail, ref _additionalDateDetail, value);
            }
        }
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(() => this.VesselId, ref _vesselId, value);
            }
        }
        public string PpwId
        {
            get
            {
                return _ppwId;
            }
            set
            {
                Set(() => this.PpwId, ref _ppwId, value);
            }
        }
        /// <summary>
        /// Holds one view model per row returned by the step detail call. Null means the rows have
        /// not been loaded yet, and the crew command relies on that.
        /// </summary>
        public List<WorkPlanningStatusTrackerStepDetailResponseViewModel> ApplicableForCrewList
        {
            get
            {
                return _applicableForCrewList;
            }
            set
            {
                Set(() => this.ApplicableForCrewList, ref _applicableForCrewList, value);
            }
        }
        public bool IsVisibleCrewName
        {
            get
            {
                return _isVisibleCrewName;
            }
            set
            {
                Set(() => this.IsVisibleCrewName, ref _isVisibleCrewName, value);
            }
        }
        /// <summary>
        /// Can also be set directly. OnInitialised only ever sets it to true.
        /// </summary>
        public bool IsCurrentStepReadyToWork
        {
            get
            {
                return _isCurrentStepReadyToWork;
            }
            set
            {
                Set(() => this.IsCurrentStepReadyToWork, ref _isCurrentStepReadyToWork, value);
            }
        }

        /// <summary>
        /// Wraps an existing entity, then derives IsCurrentStepReadyToWork from that entity's
        /// status. OnCreated is not called on this path.
        /// </summary>
        public WorkPlanningTrackerDataResponseViewModel(WorkPlanningTrackerDataResponse entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Builds a fresh, empty entity and runs OnCreated before OnInitialised. Because of that
        /// order, anything OnCreated puts into AuditLogStatusId is already there when the
        /// ready-to-work check reads it.
        /// </summary>
        public WorkPlanningTrackerDataResponseViewModel(INavigationContext context, bool isStartMarkingDirty)
         : base(new WorkPlanningTrackerDataResponse(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Sets the flag only when the status equals the ReadyToWork key. Any other status,
        /// including null, leaves the flag at its existing value instead of clearing it.
        /// </summary>
        private void OnInitialised()
        {
            if (AuditLogStatusId == EnumsHelper.GetKeyValue(WorkPlanningStatus.ReadyToWork))
            {
                IsCurrentStepReadyToWork = true;
            }
        }

        /// <summary>
        /// Writes the flag and its detail as one unit and raises a notification for each. Passing
        /// false with null clears the outcome. The other three SetCurrentStep methods follow the
        /// same shape.
        /// </summary>
        public void SetCurrentStepRejected(bool isRejected, WorkPlanningUnApprovedLogDetail logDetail)
        {
            _isCurrentStepRejected = isRejected; RaisePropertyChanged(() => this.IsCurrentStepRejected);
            _rejectLogDetails = logDetail; RaisePropertyChanged(() => this.RejectLogDetails);
        }
        public void SetCurrentStepReopened(bool isReopened, WorkPlanningUnApprovedLogDetail logDetail)
        {
            _isCurrentStepReopened = isReopened; RaisePropertyChanged(() => this.IsCurrentStepReopened);
            _reopenLogDetails = logDetail; RaisePropertyChanged(() => this.ReopenLogDetails);
        }
        public void SetCurrentStepStopped(bool isStopped, WorkPlanningUnApprovedLogDetail logDetail)
        {
            _isCurrentStepStopped = isStopped; RaisePropertyChanged(() => this.IsCurrentStepStopped);
            _stopLogDetails = logDetail; RaisePropertyChanged(() => this.StopLogDetails);
        }
        public void SetCurrentStepCancelled(bool isCancelled, WorkPlanningUnApprovedLogDetail logDetail)
        {
            _isCurrentStepCancelled = isCancelled; RaisePropertyChanged(() => this.IsCurrentStepCancelled);
            _cancelLogDetails = logDetail; RaisePropertyChanged(() => this.CancelLogDetails);
        }

        private RelayCommand _AccesibleByCrewsCommand;
        /// <summary>
        /// Created on first access and then cached, so every binding gets the same command
        /// instance. It is built without a CanExecute predicate.
        /// </summary>
        public RelayCommand AccesibleByCrewCommand
        {
            get
            {
                return _AccesibleByCrewsCommand ?? (_AccesibleByCrewsCommand = new RelayCommand(AccesibleByCrew));
            }
        }

        /// <summary>
        /// Starts a load only when no crew rows are cached; otherwise it does nothing. The load is
        /// started but not awaited, so the command returns at once. Exceptions other than
        /// cancellation end up on the discarded task and do not reach the caller.
        /// </summary>
        private void AccesibleByCrew()
        {
            if (ApplicableForCrewList == null)
            {
                var getOrBuildLogicTask = GetWorkPlanningStatusTrackerStepDetailAsync();
            }
        }
        private async Task GetWorkPlanningStatusTrackerStepDetailAsync()
        {
            // Marks the view busy before the request. The finally block removes the busy mark
            // whether the call succeeds, is cancelled or throws.
            AddIsBusy();
            // Replaces the previous cancellation token with a fresh one before this request uses
            // it.
            ReleaseCurrentCancelationToken();
            var token = GetCurrentCancellationToken();
            // The request identifies the step by VesselId, PpwId and AuditLogStatusId, which is
            // sent as StepId. The two id fields are read here at call time.
            var request = new WorkPlanningStatusTrackerStepDetailRequest
            {
                VesselId = _vesselId,
                PpwId = _ppwId,
                StepId = AuditLogStatusId
            };
            List<WorkPlanningStatusTrackerStepDetailResponse> response = null;
            try
            {
                if (request != null)
                {
                    // A cancelled call is swallowed below and leaves response null. Any other
                    // exception skips the rest of the method once the finally block has run.
                    response = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningStatusTrackerStepDetail(request, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled, null or empty response leaves both the list and crew-name visibility
            // unchanged, so the cache stays null and a later command run retries.
            if (response != null && response.Any())
            {
                // For a step awaiting start-work approval, crew names are hidden before the list
                // is assigned.
                if (!string.IsNullOrWhiteSpace(AuditLogStatusId) && AuditLogStatusId.Equals(EnumsHelper.GetKeyValue(WorkPlanningStatus.AwaitingStartWorkApproval)))
                {
                    IsVisibleCrewName = false;
                }
                // Each response row is wrapped in its own view model that shares this navigation
                // context. The new list replaces the old one in a single assignment.
                ApplicableForCrewList = new List<WorkPlanningStatusTrackerStepDetailResponseViewModel>(
                    response.Select(x => new WorkPlanningStatusTrackerStepDetailResponseViewModel(x, NavigationContext, false)));
            }
        }

        /// <summary>
        /// Drops the reject, reopen and stop log detail references, then runs the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_rejectLogDetails != null)
            {
                _rejectLogDetails = null;
            }
            if (_reopenLogDetails != null)
            {
                _reopenLogDetails = null;
            }
            if (_stopLogDetails != null)
            {
                _stopLogDetails = null;
            }
            base.Cleanup();
        }
        /// <summary>
        /// Optional partial hooks. If no other part of the class implements one, calls to it do
        /// nothing. A Changing hook receives the value by ref and can replace it before the
        /// equality check.
        /// </summary>
        partial void OnTrackerStepNameChanging(ref string value);
        partial void OnTrackerStepNameChanged();
        partial void OnAuditLogEventIdChanging(ref string value);
        partial void OnAuditLogEventIdChanged();
        partial void OnAuditLogStatusIdChanging(ref string value);
        partial void OnAuditLogStatusIdChanged();
        partial void OnAuditLogCommentChanging(ref string value);
        partial void OnAuditLogCommentChanged();
        partial void OnLogDateTimeChanging(ref DateTime? value);
        partial void OnLogDateTimeChanged();
        partial void OnCreatedByUserChanging(ref string value);
        partial void OnCreatedByUserChanged();
        partial void OnCreatedByUserRoleNameChanging(ref string value);
        partial void OnCreatedByUserRoleNameChanged();
        partial void OnPalIdChanging(ref string value);
        partial void OnPalIdChanged();
        partial void OnIsCurrentStepInProgressChanging(ref bool value);
        partial void OnIsCurrentStepInProgressChanged();
        partial void OnAuditLogNewIdChanging(ref string value);
        partial void OnAuditLogNewIdChanged();
        partial void OnIsCurrentStepCompletedChanging(ref bool value);
        partial void OnIsCurrentStepCompletedChanged();
        partial void OnCurrentStatusIdChanging(ref string value);
        partial void OnCurrentStatusIdChanged();
        partial void OnIsApproverStepChanging(ref bool value);
        partial void OnIsApproverStepChanged();
    }
}
