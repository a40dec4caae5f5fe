/*
 * Wraps one task-breakdown entry of a management-of-change record for binding, and manages the
 * tree of child tasks under it. Its entity properties write through to the wrapped entity. They
 * mark the row dirty only when the value really changes, but raise a change notice on every set.
 * Each constructor ends in OnInitialised, which derives status flags, adds the child rows, builds
 * the linked-record collections and fills them from the entity. Tree-wide operations recurse
 * through ChildDetail: reset, validation, dirty marking, id clearing and link flags. GetLists
 * loads linked records from services once per instance.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using VesModuleAssociationDetail = EvraTo.Framework.Common.Model.Marine.VesModuleAssociationDetail;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCTaskBreakDownDetailViewModel : BaseEntityWrapper<MOCTaskBreakDownDetail>
    {
        /// <summary>
        /// Backing fields for CanLink, CanOpenAttachments and CanOpenPermits; these are set from
        /// outside, and their setters raise a notice even when the value is unchanged.
        /// </summary>
        private bool _canLink;
        private bool _canOpenAttachments;
        private bool _canOpenPermits;
        #region Properties

        /// <summary>
        /// Null means no escalation decision is stored; OnInitialised derives IsEscalated and
        /// IsEscalationReviewed from this value.
        /// </summary>
        public bool? IsEscalationTaskApproved
        {
            get
            {
                return Entity?.IsEscalationTaskApproved;
            }

            set
            {
                // With no entity the value is dropped and no notice is raised, so the getter keeps
                // returning null.
                if (Entity != null)
                {
                    // Object.Equals compares the nullable values, including null against null.
                    // Only a real change marks the row dirty, while the notice below is raised on
                    // every set so bindings re-read the value.
                    if (!Object.Equals(Entity.IsEscalationTaskApproved, value))
                    {
                        Entity.IsEscalationTaskApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsEscalationTaskApproved);
                }
            }
        }

        public bool IsTaskWithExpiredPermit
        {
            get
            {
                // Comparing to true turns a missing entity or a null flag into false.
                return Entity?.IsTaskWithExpiredPermit == true;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsTaskWithExpiredPermit, value))
                    {
                        Entity.IsTaskWithExpiredPermit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTaskWithExpiredPermit);
                }
            }
        }

        public string RoleId
        {
            get
            {
                // Null when no entity is wrapped; setting it with no entity has no effect.
                return Entity?.RoleId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RoleId, value))
                    {
                        Entity.RoleId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleId);
                }
            }
        }

        public string DepId
        {
            get
            {

                return Entity?.DepId;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepId, value))
                    {
                        Entity.DepId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepId);
                }
            }
        }

        public string RoleName
        {
            get
            {
                // RoleName is the second fallback in GetCrewFullRank, after Rank.
                return Entity?.RoleName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RoleName, value))
                    {
                        Entity.RoleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RoleName);
                }

            }
        }

        public string DepName
        {
            get
            {
                return Entity?.DepName;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.DepName, value))
                    {
                        Entity.DepName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepName);
                }
            }
        }

        public bool IsTaskWithExpiredEPermit
        {
            get
            {
                // As with IsTaskWithExpiredPermit, a missing entity reads as false.
                return Entity?.IsTaskWithExpiredEPermit == true;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsTaskWithExpiredEPermit, value))
                    {
                        Entity.IsTaskWithExpiredEPermit = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsTaskWithExpiredEPermit);
                }
            }
        }

        public bool EPermitsAvailable
        {
            get
            {
                // Separate from PermitsAvailable, which UpdateLinkedVisibilities recomputes from
                // the paper-permit list.
                return Entity?.EPermitsAvailable == true;
            }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.EPermitsAvailable, value))
                    {
                        Entity.EPermitsAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => EPermitsAvailable);
                }
            }
        }

        /// <summary>
        /// Selection and visibility flags; a new row starts unselected, selectable and with the JSA
        /// area shown.
        /// </summary>
        private bool _isGroupItemSelected = false;
        private bool _isSelectable = true;
        private bool _isJSAVisible = true;

        #endregion Properties

        #region Constructor

        /// <summary>
        /// Wraps an existing entity. It passes false where the blank-entity constructor passes
        /// true, and it does not call OnCreated.
        /// </summary>
        public MOCTaskBreakDownDetailViewModel(MOCTaskBreakDownDetail entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Creates a blank entity; OnCreated runs before OnInitialised, so any defaults it sets are
        /// seen by the derived flags.
        /// </summary>
        public MOCTaskBreakDownDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new MOCTaskBreakDownDetail(), context, true, isStartMarkingDirty, true)
        {
            OnCreated();
            OnInitialised();
        }

        private void OnInitialised()
        {
            // Validations are set up before any derived property is assigned.
            CreateValidations();
            // _seqnumber is pre-incremented, so each new instance gets a number one higher than
            // the instance built before it.
            SequenceNo = ++_seqnumber;
            // Worked cases: null gives IsEscalated false and IsEscalationReviewed false; false
            // gives true and false; true gives false and true.
            IsEscalated = IsEscalationTaskApproved.HasValue ? !IsEscalationTaskApproved.Value : false;
            IsEscalationReviewed = IsEscalationTaskApproved.HasValue ? IsEscalationTaskApproved.Value : false;

            // A task counts as completed only when StatusId equals the key of the Completed task
            // status.
            IsCompleted = StatusId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.MocTaskStatus.Completed);
            // The due value keeps its time of day but is compared with today at midnight. A task
            // due today at 09:00 is therefore not overdue, while one due yesterday at 23:00 is.
            IsTaskOverdue = EstCompletionDateTime.HasValue ? EstCompletionDateTime.GetValueOrDefault() < DateTime.Now.Date : false;

            if (Entity != null)
            {
                // The children must be added before IsParent is computed, because IsParent reads
                // ChildDetail.
                AddChildren(Entity.ChildDetail);
            }

            IsParent = ChildDetail != null && ChildDetail.Any();

            // The callout is built with the MtdId held at this moment; nothing here rebuilds it if
            // MtdId changes later.
            PermitsCallout = new MOCPermitsCallout(NavigationContext, MtdId);
            OnTaskBreakDownDetailInitialised();
            InitialiseRowGuid();
            // The row is flagged initialised only after its guid is set, and message registration
            // follows.
            IsInitialized = true;

            RegisterMessengers();

            // Each call replaces these collections with fresh, empty ones before the Initialise
            // methods set up their lists.
            LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
            LinkedJobs = new SpecialisedObservableCollection<LinkedJsaDetailViewModel>(NavigationContext);
            TaskPermits = new SpecialisedObservableCollection<MOCTaskPermitViewModel>(NavigationContext);
            Requisitions = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);
            WorkOrders = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
            InitialiseDefectList();
            InitialiseJSAList();
            InitialiseRequisitionList();
            InitialiseWorkOrderList();
            InitialiseTaskPermits();
            InitialiseCheckList();

            // The refreshes run after all lists are initialised, so checklist and permit rows come
            // from the entity; the action colour is set last from the action counts.
            RefreshCheckList();
            RefreshTaskPermits();
            SetManageActionColor();
        }

        #endregion Constructor

        #region Methods

        /// <summary>
        /// Lists the permits stored with the task (paper permits only; e-permits are loaded apart);
        /// each one forwards its changes to the task. The list is cleared first, so a second
        /// refresh does not add every permit again.
        /// </summary>
        private void RefreshTaskPermits()
        {
            // The list is initialised before it is cleared, so the clear below has a list to work
            // on.
            InitialiseTaskPermits();
            _taskPermits?.Clear();
            // A task without stored permits ends with an empty list rather than null.
            if (TaskPermits != null && Entity != null && Entity.TaskPermits != null && Entity.TaskPermits.Any())
            {
                TaskPermits.AddRange(Entity.TaskPermits.Select(permit => new MOCTaskPermitViewModel(permit, NavigationContext)
                {
                    ExternalChanges = RaiseExternalChanges
                }));
            }
        }

        /// <summary>
        /// CrewFullName is built from CrewLastName, so it is notified too. RaiseExternalChanges
        /// then passes the change outward.
        /// </summary>
        private void OnCrewLastNameChanged()
        {
            RaisePropertyChanged(() => CrewFullName);
            RaiseExternalChanges();
        }

        #region Computed Properties

        public bool HasAttachments
        {
            get
            {
                // && binds tighter than ||. The result is true when a loaded attachment is not
                // deleted, or when AttachmentCount is positive even though Attachments is null.
                return Attachments != null && Attachments.Count(item => !item.IsDeleted) > 0 || AttachmentCount > 0;
            }
        }

        /// <summary>
        /// Returns a name only when the entity has a CrewId. With fore name X and last name Y the
        /// result is "X, Y"; with only one of them, that one alone; with neither, null.
        /// </summary>
        public string CrewFullName
        {
            get
            {
                if (Entity != null)
                {
                    if (!String.IsNullOrWhiteSpace(Entity.CrewId))
                    {
                        bool isFirstName = !String.IsNullOrWhiteSpace(CrewForeName);
                        bool isLastName = !String.IsNullOrWhiteSpace(CrewLastName);

                        if (isFirstName && isLastName)
                        {
                            return CrewForeName + ", " + CrewLastName;
                        }
                        else if (isFirstName)
                        {
                            return CrewForeName;
                        }
                        else if (isLastName)
                        {
                            return CrewLastName;
                        }
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Uses the crew names when CrewId or TempCrewId is set, and Forename and Surname
        /// otherwise. The format is the same as CrewFullName, so Forename X and Surname Y give "X,
        /// Y", and if both are blank the result is null.
        /// </summary>
        public string FullName
        {
            get
            {
                if (!String.IsNullOrWhiteSpace(CrewId) || !String.IsNullOrWhiteSpace(TempCrewId))
                {
                    bool isFirstName = !String.IsNullOrWhiteSpace(CrewForeName);
                    bool isLastName = !String.IsNullOrWhiteSpace(CrewLastName);

                    if (isFirstName && isLastName)
                    {
                        return CrewForeName + ", " + CrewLastName;
                    }
                    else if (isFirstName)
                    {
                        return CrewForeName;
                    }
                    else if (isLastName)
                    {
                        return CrewLastName;
                    }
                }
                else
                {
                    bool isFullName = !String.IsNullOrWhiteSpace(Forename);
                    bool isLastName = !String.IsNullOrWhiteSpace(Surname);

                    if (isFullName && isLastName)
                    { 
                        return Forename + ", " + Surname;
                    }
                    else if (isFullName)
                    {
                        return Forename;
                    }
                    else if (isLastName)
                    {
                        return Surname;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Each command is built on first read and then cached; RaiseCommandChanges only refreshes
        /// commands that already exist.
        /// </summary>
        public RelayCommand ViewCompletedTaskCommand
        {
            get
            {
                return _viewCompletedTaskCommand ?? (_viewCompletedTaskCommand = new RelayCommand(ViewCompletedTask));
            }
        }
        public RelayCommand EditPermitCommand
        {
            get
            {
                // CanEditPermit is checked again each time RaiseCommandChanges runs.
                return _editPermitCommand ?? (_editPermitCommand = new RelayCommand(EditPermit, CanEditPermit));
            }
        }

        public RelayCommand<TaskLinkType> ToggleLinksCommand
        {
            get
            {
                // The parameter picks which kind of link is toggled.
                return _toggleLinksCommand ?? (_toggleLinksCommand = new RelayCommand<TaskLinkType>(ToggleLinks));
            }
        }

        public RelayCommand LinkCommand
        {
            get
            {
                return _linkCommand ?? (_linkCommand = new RelayCommand(Link, CanLink));
            }
        }

        public RelayCommand UnlinkCommand
        {
            get
            {
                return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(Unlink, CanUnlink));
            }
        }

        public RelayCommand OpenAttachmentsCommand
        {
            get
            {
                return _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments, CanOpenAttachments));
            }
        }

        public RelayCommand OpenPermitsCommand
        {
            get
            {
                return _openPermitsCommand ?? (_openPermitsCommand = new RelayCommand(OpenPermits, CanOpenPermits));
            }
        }

        public RelayCommand OpenDefectManagerCommand
        {
            get
            {
                return _openDefectManagerCommand ?? (_openDefectManagerCommand = new RelayCommand(OpenDefects));
            }
        }
        public RelayCommand OpenRequisitionCommand
        {
            get
            {
                return _openRequisitionCommand ?? (_openRequisitionCommand = new RelayCommand(OpenRequisition));
            }
        }

        public RelayCommand OpenJSACommand
        {
            get
            {
                return _openJSACommand ?? (_openJSACommand = new RelayCommand(OpenJSA));
            }
        }

        public RelayCommand OpenWorkOrderCommand
        {
            get
            {
                return _openWorkOrderCommand ?? (_openWorkOrderCommand = new RelayCommand(OpenWorkOrders));
            }
        }

        public RelayCommand ManageActionCommand
        {
            get
            {
                return _manageActionCommand ?? (_manageActionCommand = new RelayCommand(ManageAction));
            }
        }

        #endregion Computed Properties

        /// <summary>
        /// Used from escalation: it stores the selection callback and marks the row as
        /// escalation-sourced. Unlike the other blank-entity constructor, it does not call
        /// OnCreated.
        /// </summary>
        public MOCTaskBreakDownDetailViewModel(INavigationContext context, Action<MOCTaskBreakDownDetailViewModel> selectionChange) : base(new MOCTaskBreakDownDetail(), context, false, true)
        {
            _selectionChangedAction = selectionChange;
            _isFromEscalate = true;
            OnInitialised();
        }

        /// <summary>
        /// Escalation variant that wraps a given entity; isSetStarMarkDirty is forwarded to the
        /// base.
        /// </summary>
        public MOCTaskBreakDownDetailViewModel(INavigationContext context, Action<MOCTaskBreakDownDetailViewModel> selectionChange, MOCTaskBreakDownDetail entity, bool isSetStarMarkDirty) : base(entity, context, isSetStarMarkDirty, true)
        {
            _selectionChangedAction = selectionChange;
            _isFromEscalate = true;
            OnInitialised();
        }

        /// <summary>
        /// Walks the subtree depth first, applying the value to every descendant. This node's own
        /// task selection is left unchanged; only its group-selection flag is cleared.
        /// </summary>
        public void ResetChildTaskAsynchronously(bool value)
        {
            if (ChildDetail != null && ChildDetail.Any())
            {
                foreach (MOCTaskBreakDownDetailViewModel item in ChildDetail)
                {
                    item.ResetTaskAsynchronously(value);
                    item.ResetChildTaskAsynchronously(value);
                }
            }
            IsGroupItemSelected = false;
        }

        /// <summary>
        /// Writes _isTaskSelected directly rather than through IsTaskSelected. It marks the row
        /// dirty only on a real change and always raises the notice.
        /// </summary>
        public void ResetTaskAsynchronously(bool value)
        {
            if (!Object.Equals(_isTaskSelected, value))
            {
                AddConditionalIsDirty();
            }
            _isTaskSelected = value;
            RaisePropertyChanged(() => IsTaskSelected);

        }

        /// <summary>
        /// With 3 actions and 3 cleared the colour is green; with 0 actions it is not set; with 3
        /// actions and 2 cleared it is red. Any count where cleared differs from the total also
        /// gives red.
        /// </summary>
        private void SetManageActionColor()
        {
            if (ActionsCount > 0 && ActionsCount == ClearedActionsCount)
            {
                ManageActionColor = KPI.GreenSafe;
            }
            else if (ActionsCount == 0)
            {
                ManageActionColor = KPI.NotSet;
            }
            else
            {
                ManageActionColor = KPI.RedHighRisk;
            }
        }

        /// <summary>
        /// Only dirty children are validated, and the check recurses through their own Validate.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            if (ChildDetail != null && ChildDetail.Any())
            {
                var childToValidate = ChildDetail.Where(x => x.IsDirty);
                if (childToValidate != null && childToValidate.Any())
                {
                    childToValidate.ToList().ForEach(child =>
                    {
                        // child.Validate() is placed first so every dirty child is validated even
                        // after an earlier one fails.
                        isValid = child.Validate() && isValid;
                    });
                }
            }
            // The base check always runs; the result is true only when the base check and every
            // dirty child pass.
            return base.Validate() && isValid;
        }

        /// <summary>
        /// Sets each entity link flag to true when its list holds at least one item not marked
        /// deleted, and to false when the list is null. The notices follow, then the same update
        /// runs on every child.
        /// </summary>
        public void UpdateLinkedVisibilities()
        {
            if (Entity != null)
            {
                Entity.LinkedJSA = _jsaList != null && _jsaList.Any(jsa => !jsa.IsDeleted);
                Entity.LinkedWorkOrder = _workOrderList != null && _workOrderList.Any(wo => !wo.IsDeleted);
                Entity.LinkedRequisition = _requisitionList != null && _requisitionList.Any(r => !r.IsDeleted);
                Entity.LinkedDefect = _defectList != null && _defectList.Any(d => !d.IsDeleted);
                Entity.PermitsAvailable = _taskPermits != null && _taskPermits.Any(p => !p.IsDeleted);
            }

            RaisePropertyChanged(() => LinkedJSA);
            RaisePropertyChanged(() => LinkedWorkOrder);
            RaisePropertyChanged(() => LinkedRequisition);
            RaisePropertyChanged(() => LinkedDefect);
            RaisePropertyChanged(() => PermitsAvailable);

            if (ChildDetail != null && ChildDetail.Any())
            {
                ChildDetail.ToList().ForEach(child => child.UpdateLinkedVisibilities());
            }
        }

        /// <summary>
        /// Returns the first non-blank of Rank, RoleName, ThirdPartyRankDescription and
        /// VrtDescription, or null when all four are blank.
        /// </summary>
        private string GetCrewFullRank()
        {
            if (!String.IsNullOrWhiteSpace(Rank))
            {
                return Rank;
            }
            else if (!String.IsNullOrWhiteSpace(RoleName))
            {
                return RoleName;
            }
            else if (!String.IsNullOrWhiteSpace(ThirdPartyRankDescription))
            {
                return ThirdPartyRankDescription;
            }
            else if (!String.IsNullOrWhiteSpace(VrtDescription))
            {
                return VrtDescription;
            }
            return null;
        }

        /// <summary>
        /// Marks this row, then each descendant, in the same way.
        /// </summary>
        public void SetAllStarMarkDirty()
        {
            SetStartMarkDirty();
            if (ChildDetail != null && ChildDetail.Any())
            {
                ChildDetail.ToList().ForEach(x => x.SetAllStarMarkDirty());
            }
        }

        /// <summary>
        /// Clears the dirty state on this row first, then recursively on every child.
        /// </summary>
        public void ClearChildDirty()
        {
            ClearIsDirty();
            if (ChildDetail != null && ChildDetail.Any())
            {
                ChildDetail.ToList().ForEach(x =>
                {
                    x.ClearChildDirty();
                });
            }
        }

        /// <summary>
        /// Commands that were never read are not created just to be notified; the base refresh runs
        /// after these.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (_unlinkCommand != null)
            {
                UnlinkCommand.RaiseCanExecuteChanged();
            }
            if (_editPermitCommand != null)
            {
                EditPermitCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Clears both this task's id and its parent id, then repeats through the _childDetail
        /// field for the whole subtree.
        /// </summary>
        public void ClearMtdId()
        {
            if (Entity != null)
            {
                Entity.MtdId = null;
                Entity.MtdIdParent = null;
            }
            if (_childDetail != null && _childDetail.Any())
            {
                _childDetail.ToList().ForEach(child => child.ClearMtdId());
            }
        }

        public async Task GetLists()
        {
            // The flag is set only after all loads finish, so a call made while loads are still
            // running passes this check again.
            if (!_isListServicesCalled)
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The five loads run at the same time and share one cancellation token.
                await Task.WhenAll(GetJSAList(token), GetRequisitionList(token), GetWorkOrderList(token), GetDefectList(token), GetEPermitsList(token));
                // After a completed load the entity always has a linking list, even an empty one,
                // for later linking code to add to.
                if (Entity != null && Entity.TaskLinkingDetails == null)
                {
                    Entity.TaskLinkingDetails = new List<VesModuleAssociationDetail>();
                }
                _isListServicesCalled = true;
            }
        }

        #region Task JSA linking
        private async Task GetJSAList(System.Threading.CancellationToken token)
        {


            // Each AddIsBusy is matched by RemoveIsBusy in the finally block, so cancellation or a
            // failure does not leave the row busy.
            AddIsBusy();
            InitialiseJSAList();
            var request = new LinkedModuleDetailRequest
            {
                AssociationTypeId = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Common.VesselModuleAssociationType.MOC),
                RelatedToName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.JSA_JobDetail),
                SourceId = MtdId,
                SourceName = EnumsHelper.GetKeyValue(VesselModuleAssociationTable.VESMOC_TaskBreakDown),
                VesselId = _vesselId
            };

            List<LinkedJsaDetail> result = null;
            try
            {
                // A blank MtdId skips the service call, so result stays null and no JSA row is
                // added.
                if (!string.IsNullOrWhiteSpace(MtdId))
                    result = await VMService.DataService.VesselJSAService.GetLinkedJsa(request, token);
            }
            catch (System.OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // New rows are only added when the service returned results, and the displayed count
            // is then recalculated.
            if (result != null && result.Any() && _jsaList != null)
            {
                // Each linked row is given this task's vessel id.
                JSAList.AddRange(result.Select(jsa => new LinkedJsaDetailViewModel(jsa, NavigationContext) { VesselId = _vesselId }));
                UpdateJsaListCount();
            }
        }
        #endregion Task JSA
        #endregion Methods

        /// <summary>
        /// Unlike the entity properties, these setters do not mark the row dirty.
        /// </summary>
        public bool CanLink
        {
            get { return _canLink; }
            set
            {
                _canLink = value;
                RaisePropertyChanged(() => CanLink);
            }
        }

        public bool CanOpenAttachments
        {
            get { return _canOpenAttachments; }
            set
            {
                _canOpenAttachments = value;
                RaisePropertyChanged(() => CanOpenAttachments);
            }
        }

        public bool CanOpenPermits
        {
            get { return _canOpenPermits; }
            set
            {
                _canOpenPermits = value;
                RaisePropertyChanged(() => CanOpenPermits);
            }
        }
    }
}
