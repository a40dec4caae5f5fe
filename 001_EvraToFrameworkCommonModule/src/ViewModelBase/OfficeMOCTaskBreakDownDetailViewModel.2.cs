using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

using Action = System.Action;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Messaging.Office;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeMOCTaskBreakDownDetailViewModel : BaseEntityWrapper<OfficeMOCTaskBreakDownDetail>
    {
        /// <summary>
        /// Sets up a task screen with no selection callback. OnCreated runs before OnInitialised,
        /// so SequenceNo here always starts from a reset counter: 0 + 1 = 1.
        /// </summary>
        public OfficeMOCTaskBreakDownDetailViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new OfficeMOCTaskBreakDownDetail(), context, true, isStartMarkingDirty, true)

        {
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Performs no initialisation. Validations, child wrappers, the linked collections and the
        /// permits callout all stay unset.
        /// </summary>
        public OfficeMOCTaskBreakDownDetailViewModel()
        {
        }

        private void OnCreated()
        {
            _seqnumber = 0;
        }

        private void OnInitialised()
        {

            // Validation rules are created before any derived state or children are set up.
            CreateValidations();

            SequenceNo = ++_seqnumber;
            // IsEscalationTaskApproved has three states. Null leaves both flags false. False means
            // escalated and not yet reviewed. True means reviewed and no longer escalated.
            IsEscalated = IsEscalationTaskApproved != null ? !IsEscalationTaskApproved.Value : false;
            IsEscalationReviewed = IsEscalationTaskApproved != null ? IsEscalationTaskApproved.Value : false;
            // Computed once from StatusId at initialisation. A later status change does not update
            // it.
            IsCompleted = StatusId == EnumsHelper.GetKeyValue(MocTaskStatus.Completed);
            // Compares against midnight today, so a task due today is not overdue and one due
            // yesterday is. This runs once at initialisation; OnEstCompletionDateTimeChanged does
            // not recompute it.
            IsTaskOverdue = EstCompletionDateTime != null ? EstCompletionDateTime.Value < DateTime.Now.Date : false;

            if (Entity != null)
            {
                // Must run before IsParent is computed, because IsParent reads ChildDetail.
                AddChildren(Entity.ChildDetail);
            }
            // Set once here. Later changes to ChildDetail do not update it.
            IsParent = ChildDetail != null && ChildDetail.Any();
            PermitsCallout = new OfficeMOCPermitsCallout(NavigationContext, MtdId);
            OnTaskBreakDownDetailInitialised();
            InitialiseRowGuid();
            // Set before the messengers are registered and before the linked collections are
            // created.
            IsInitialized = true;
            RegisterMessengers();
            LinkedDefects = new SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel>(NavigationContext);
            LinkedJobs = new SpecialisedObservableCollection<LinkedJsaDetailViewModel>(NavigationContext);
            TaskPermits = new SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel>(NavigationContext);
            Requisitions = new SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel>(NavigationContext);
            WorkOrders = new SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel>(NavigationContext);
            InitialiseDefectList();
            InitialiseJSAList();
            InitialiseRequisitionList();
            InitialiseWorkOrderList();
            InitialiseTaskPermits();
            InitialiseCheckList();
            // Runs after InitialiseCheckList so that the list is rebuilt from the entity.
            RefreshCheckList();
            // Rebuilds TaskPermits from the entity's permits.
            RefreshTaskPermits();

        }

        /// <summary>
        /// Every entity field hook below forwards the change through RaiseExternalChanges.
        /// </summary>
        private void OnMtdIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnModIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnCrewIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnCrewForeNameChanged()
        {
            // CrewFullName is computed from the crew name fields, so it must be raised whenever
            // either name changes.
            RaisePropertyChanged(() => CrewFullName);
            ExternalChanges = RaiseCommandChanges;
        }

        private void OnCrewLastNameChanged()
        {
            RaisePropertyChanged(() => CrewFullName);
            RaiseExternalChanges();
        }

        private void OnRankIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnRankChanged()
        {
            RaiseExternalChanges();
        }

        private void OnTaskDescriptionChanged()
        {
            RaiseExternalChanges();
        }

        private void OnEstCompletionDateTimeChanged()
        {
            RaiseExternalChanges();
        }

        private void OnIsDeletedChanged()
        {
            RaiseExternalChanges();
        }

        private void OnMtdIdParentChanged()
        {
            RaiseExternalChanges();
        }

        private void OnStartDateTimeChanged()
        {
            RaiseExternalChanges();
        }

        private void OnStaffTypeIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnStaffTypeChanged()
        {
            RaiseExternalChanges();
        }

        private void OnTempCrewIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnForenameChanged()
        {
            RaiseExternalChanges();
        }

        private void OnSurnameChanged()
        {
            RaiseExternalChanges();
        }

        private void OnCompanyNameChanged()
        {
            RaiseExternalChanges();
        }

        private void OnThirdPartyRankDescriptionChanged()
        {
            RaiseExternalChanges();
        }

        private void OnCommentChanged()
        {
            RaiseExternalChanges();
        }

        private void OnVrtIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnVrtDescriptionChanged()
        {
            RaiseExternalChanges();
        }

        public bool IsParent
        {
            get { return _isParent; }
            set { Set(() => IsParent, ref _isParent, value); }
        }

        public bool IsTaskSelected
        {
            get { return _isTaskSelected; }
            set
            {
                // A parent writes its flag through ResetTaskAsynchronously, so the change is
                // always raised and the callback always fires, even when the value is unchanged.
                // Children are not touched here; ResetChildTaskAsynchronously does that.
                if (ChildDetail != null && ChildDetail.Any())
                {
                    ResetTaskAsynchronously(value);
                    if (_selectionChangedAction != null)
                    {
                        _selectionChangedAction(this);

                    }
                }
                else
                {
                    // For a leaf task, the dirty mark and the callback happen only when the value
                    // actually changes.
                    if (Set(() => IsTaskSelected, ref _isTaskSelected, value))
                    {
                        AddConditionalIsDirty();
                        if (_selectionChangedAction != null)
                        {
                            _selectionChangedAction(this);
                        }
                    }

                }
            }
        }

        public bool IsGroupItemSelected
        {
            get
            {
                return _isGroupItemSelected;
            }
            set { Set(() => IsGroupItemSelected, ref _isGroupItemSelected, value); }
        }

        public bool IsEscalated
        {
            get { return _isEscalated; }
            set { Set(() => IsEscalated, ref _isEscalated, value); }
        }

        public bool IsEscalationReviewed
        {
            get { return _isEscalationReviewed; }
            set { Set(() => IsEscalationReviewed, ref _isEscalationReviewed, value); }
        }

        public bool IsSelectable
        {
            get { return _isSelectable; }
            set { Set(() => IsSelectable, ref _isSelectable, value); }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
            set { Set(() => IsCompleted, ref _isCompleted, value); }
        }

        public CommonOfficeMOCCheckListEditableCollection CheckList
        {
            get { return _checkList; }
            set { Set(() => CheckList, ref _checkList, value); }
        }

        public bool IsJSAVisible
        {
            get { return _isJSAVisible; }
            set { Set(() => IsJSAVisible, ref _isJSAVisible, value); }
        }

        public bool IsRequisitionVisible
        {
            get { return _isRequisitionVisible; }
            set { Set(() => IsRequisitionVisible, ref _isRequisitionVisible, value); }
        }

        public bool IsDefectManagerVisible
        {
            get { return _isDefectManagerVisible; }
            set { Set(() => IsDefectManagerVisible, ref _isDefectManagerVisible, value); }
        }

        public bool IsWorkOrderVisible
        {
            get { return _isWorkOrderVisible; }
            set { Set(() => IsWorkOrderVisible, ref _isWorkOrderVisible, value); }
        }

        public bool IsPermitsVisible
        {
            get { return _isPermitsVisible; }
            set { Set(() => IsPermitsVisible, ref _isPermitsVisible, value); }
        }

        public string VesId
        {
            get { return _vesselId; }
            set { Set(() => VesId, ref _vesselId, value); }
        }

        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        public SpecialisedObservableCollection<LinkedJsaDetailViewModel> JSAList
        {
            get { return _jsaList; }
            set { Set(() => JSAList, ref _jsaList, value); }
        }

        public SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> DefectList
        {
            get { return _defectList; }
            set { Set(() => DefectList, ref _defectList, value); }
        }

        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> RequisitionList
        {
            get { return _requisitionList; }
            set { Set(() => RequisitionList, ref _requisitionList, value); }
        }

        public SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> WorkOrderList
        {
            get { return _workOrderList; }
            set { Set(() => WorkOrderList, ref _workOrderList, value); }
        }
        public LinkedJsaDetailViewModel SelectedJSA
        {
            get { return _selectedJSA; }
            set
            {
                // OnSelectedJSAChanged runs only when the selection actually changes. The same
                // applies to the other selected items below.
                if (Set(() => SelectedJSA, ref _selectedJSA, value))
                {
                    OnSelectedJSAChanged();
                }
            }
        }

        public LinkedWorkOrderDetailViewModel SelectedWorkOrder
        {
            get { return _selectedWorkOrder; }
            set
            {
                if (Set(() => SelectedWorkOrder, ref _selectedWorkOrder, value))
                {
                    OnSelectedWorkOrderChanged();
                }
            }
        }

        public LinkedOrderRequisitionDetailViewModel SelectedRequisition
        {
            get { return _selectedRequisition; }
            set
            {
                if (Set(() => SelectedRequisition, ref _selectedRequisition, value))
                {
                    OnSelectedRequisitionChanged();
                }
            }
        }

        public LinkedDefectWorkOrderDetailViewModel SelectedDefect
        {
            get { return _selectedDefect; }
            set
            {
                if (Set(() => SelectedDefect, ref _selectedDefect, value))
                {
                    OnSelectedDefectChanged();
                }
            }
        }

        public OfficeMOCPermitsCallout PermitsCallout
        {
            get { return _permitsCallout; }
            set { Set(() => PermitsCallout, ref _permitsCallout, value); }
        }

        public SpecialisedObservableCollection<OfficeMOCTaskPermitViewModel> TaskPermits
        {
            get { return _taskPermits; }
            set { Set(() => TaskPermits, ref _taskPermits, value); }
        }

        public OfficeMOCTaskPermitViewModel SelectedPermit
        {
            get { return _selectedPermit; }
            set
            {
                if (Set(() => SelectedPermit, ref _selectedPermit, value))
                {
                    OnSelectedPermitChanged();
                }
            }
        }

        public SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> WorkOrders
        {
            get { return _workOrders; }
            set { Set(() => WorkOrders, ref _workOrders, value); }
        }

        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> Requisitions
        {
            get { return _requisitions; }
            set { Set(() => Requisitions, ref _requisitions, value); }
        }

        public SpecialisedObservableCollection<LinkedJsaDetailViewModel> LinkedJobs
        {
            get { return _linkedJobs; }
            set { Set(() => LinkedJobs, ref _linkedJobs, value); }
        }

        public SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> LinkedDefects
        {
            get { return _linkedDefects; }
            set { Set(() => LinkedDefects, ref _linkedDefects, value); }
        }

        /// <summary>
        /// A loaded collection with any non-deleted item gives true. Otherwise the stored
        /// AttachmentCount decides, so a loaded list where every item is deleted can still report
        /// true.
        /// </summary>
        public bool HasAttachments => (Attachments != null && Attachments.Count(item => !item.IsDeleted) > 0) ? true : AttachmentCount > 0;

        public Lookup SelectedRole
        {
            get { return _selectedRole; }
            set
            {
                if (Set(() => SelectedRole, ref _selectedRole, value))
                {
                    OnSelectedRoleChanged();
                }
            }
        }

        public bool HasTaskDetails { get { return _hasTaskDetails; } }

        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        /// <summary>
        /// Gives a value only when the entity has a CrewId. For example, "First" and "Last" give
        /// "First, Last". If only one name is present, that name alone is returned. If both are
        /// blank, the result is null.
        /// </summary>
        public string CrewFullName
        {
            get
            {
                if (Entity != null && !string.IsNullOrWhiteSpace(Entity.CrewId))
                {
                    var isValidFirst = !string.IsNullOrWhiteSpace(CrewForeName);
                    var isValidLast = !string.IsNullOrWhiteSpace(CrewLastName);
                    if (isValidFirst && isValidLast)
                    {
                        return CrewForeName + ", " + CrewLastName;
                    }

                    if (isValidFirst)
                    {
                        return CrewForeName;
                    }

                    if (isValidLast)
                    {
                        return CrewLastName;
                    }
                }
                return null;
            }
        }

        public string FullName
        {
            get
            {
                // When either a CrewId or a TempCrewId is set, the crew name fields are used, even
                // for a temporary crew member. Otherwise the third-party Forename and Surname are
                // used. The format is the same as CrewFullName, and the result is null when the
                // chosen pair is blank.
                if (!string.IsNullOrWhiteSpace(CrewId) || !string.IsNullOrWhiteSpace(TempCrewId))
                {
                    var isValidFirst = !string.IsNullOrWhiteSpace(CrewForeName);
                    var isValidLast = !string.IsNullOrWhiteSpace(CrewLastName);
                    if (isValidFirst && isValidLast)
                    {
                        return CrewForeName + ", " + CrewLastName;
                    }

                    if (isValidFirst)
                    {
                        return CrewForeName;
                    }

                    if (isValidLast)
                    {
                        return CrewLastName;
                    }

                }
                else
                {
                    var isValidFirst = !string.IsNullOrWhiteSpace(Forename);
                    var isValidLast = !string.IsNullOrWhiteSpace(Surname);
                    if (isValidFirst && isValidLast)
                    {
                        return Forename + ", " + Surname;
                    }

                    if (isValidFirst)
                    {
                        return Forename;
                    }

                    if (isValidLast)
                    {
                        return Surname;

                    }
                }
                return null;
            }
        }

        public int SequenceNo
        {
            get { return _sequenceNo; }
            set { Set(() => SequenceNo, ref _sequenceNo, value); }
        }

        /// <summary>
        /// EstCompletionDate and EstCompletionTime both read and write EstCompletionDateTime.
        /// Writing either one replaces the whole value that the other one shows.
        /// </summary>
        public DateTime? EstCompletionDate
        {
            get { return EstCompletionDateTime; }
            set { EstCompletionDateTime = value; }
        }

        public DateTime? EstCompletionTime
        {
            get { return EstCompletionDateTime; }
            set { EstCompletionDateTime = value; }
        }

        public bool IsInitialized
        {
            get; private set;
        }

        public SpecialisedObservableCollection<OfficeMOCTaskBreakDownDetailViewModel> ChildDetail
        {
            get { return _childDetail; }
            set { Set(() => ChildDetail, ref _childDetail, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // OnIsSelectedChanged runs only on a real change.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        public string CrewFullRank
        {
            get
            {
                return GetCrewFullRank();
            }
        }

        public bool IsTaskOverdue
        {
            get { return _isTaskOverdue; }
            set { Set(() => IsTaskOverdue, ref _isTaskOverdue, value); }
        }

        public bool IsPendingTask
        {
            get { return _isPendingTask; }
            set { Set(() => IsPendingTask, ref _isPendingTask, value); }
        }

        public bool IsPendingTaskWithPermit
        {
            get { return _isPendingTaskWithPermit; }
            set { Set(() => IsPendingTaskWithPermit, ref _isPendingTaskWithPermit, value); }
        }

        public bool IsPendingTaskWithRequisition
        {
            get { return _isPendingTaskWithRequisition; }
            set { Set(() => IsPendingTaskWithRequisition, ref _isPendingTaskWithRequisition, value); }
        }

        public RelayCommand ViewCompletedTaskCommand
        {
            // Each command is created on first access and then reused, so its CanExecute delegate
            // is bound once.
            get { return _viewCompletedTaskCommand ?? (_viewCompletedTaskCommand = new RelayCommand(ViewCompletedTask)); }
        }

        public RelayCommand EditPermitCommand
        {
            get { return _editPermitCommand ?? (_editPermitCommand = new RelayCommand(EditPermit, CanEditPermit)); }
        }

        public RelayCommand<TaskLinkType> ToggleLinksCommand
        {
            get { return _toggleLinksCommand ?? (_toggleLinksCommand = new RelayCommand<TaskLinkType>(ToggleLinks)); }
        }

        public RelayCommand LinkCommand
        {
            get { return _linkCommand ?? (_linkCommand = new RelayCommand(Link, CanLink)); }
        }

        public RelayCommand UnlinkCommand
        {
            get { return _unlinkCommand ?? (_unlinkCommand = new RelayCommand(Unlink, CanUnlink)); }
        }

        public RelayCommand OpenAttachmentsCommand
        {
            get { return _openAttachmentsCommand ?? (_openAttachmentsCommand = new RelayCommand(OpenAttachments, CanOpenAttachments)); }
        }

        public RelayCommand OpenPermitsCommand
        {
            get { return _openPermitsCommand ?? (_openPermitsCommand = new RelayCommand(OpenPermits, CanOpenPermits)); }
        }

        public RelayCommand OpenDefectManagerCommand
        {
            get { return _openDefectManagerCommand ?? (_openDefectManagerCommand = new RelayCommand(OpenDefects)); }
        }

        public RelayCommand OpenRequisitionCommand
        {
            get { return _openRequisitionCommand ?? (_openRequisitionCommand = new RelayCommand(OpenRequisition)); }
        }

        public RelayCommand OpenJSACommand
        {
            get { return _openJSACommand ?? (_openJSACommand = new RelayCommand(OpenJSA)); }
        }

        public RelayCommand OpenWorkOrderCommand
        {
            get { return _openWorkOrderCommand ?? (_openWorkOrderCommand = new RelayCommand(OpenWorkOrders)); }
        }

        public RelayCommand ManageActionCommand
        {
            get { return _manageActionCommand ?? (_manageActionCommand = new RelayCommand(ManageAction)); }
        }

        /// <summary>
        /// Creates a blank entity. This constructor and the next one skip OnCreated, so SequenceNo
        /// continues from whatever _seqnumber currently holds.
        /// </summary>
        public OfficeMOCTaskBreakDownDetailViewModel(INavigationContext context, Action<OfficeMOCTaskBreakDownDetailViewModel> selectionChange) : base(new OfficeMOCTaskBreakDownDetail(), context, false, true)

        {
            _selectionChangedAction = selectionChange;
            _isFromEscalate = true;
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing entity. Its children are wrapped during OnInitialised through
        /// AddChildren.
        /// </summary>
        public OfficeMOCTaskBreakDownDetailViewModel(INavigationContext context, Action<OfficeMOCTaskBreakDownDetailViewModel> selectionChange, OfficeMOCTaskBreakDownDetail entity, bool isSetStarMarkDirty) : base(entity, context, isSetStarMarkDirty, true)
        {
            _selectionChangedAction = selectionChange;
            _isFromEscalate = true;
            OnInitialised();
        }

        /// <summary>
        /// Walks the whole subtree depth first and sets every descendant's flag directly. None of
        /// the descendants invoke the selection callback. Each node, leaves included, also clears
        /// its own IsGroupItemSelected.
        /// </summary>
        public void ResetChildTaskAsynchronously(bool value)
        {
            if (ChildDetail != null && ChildDetail.Any())
            {
                foreach (var item in ChildDetail)
                {
                    item.ResetTaskAsynchronously(value);
                    item.ResetChildTaskAsynchronously(value);
                }

            }
            IsGroupItemSelected = false;
        }

        /// <summary>
        /// Bypasses the IsTaskSelected setter. The dirty mark is added only on a real change, but
        /// the property change is raised every time.
        /// </summary>
        public void ResetTaskAsynchronously(bool value)
        {
            if (!object.Equals(_isTaskSelected, value))
            {
                AddConditionalIsDirty();
            }
            _isTaskSelected = value;
            RaisePropertyChanged(() => IsTaskSelected);
        }

        private void RefreshTaskPermits()
        {
            InitialiseTaskPermits();
            if (Entity != null && Entity.TaskPermits != null && Entity.TaskPermits.Any())
            {
                // Each permit wrapper reports its own edits through this screen's
                // RaiseExternalChanges.
                TaskPermits.AddRange(Entity.TaskPermits.Select(permit => new OfficeMOCTaskPermitViewModel(permit, NavigationContext) { ExternalChanges = RaiseExternalChanges }));
            }
        }

        /// <summary>
        /// Only children that are dirty are validated. A clean child is skipped, and so are its
        /// descendants, even if some of them are dirty.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;

            if (ChildDetail != null && ChildDetail.Any())
            {
                var childrenList = ChildDetail.Where(x => x.IsDirty);
                if (childrenList != null && childrenList.Any())
                {

                    childrenList.ToList().ForEach(delegate (OfficeMOCTaskBreakDownDetailViewModel child)
                {
                    // The child is evaluated before the accumulated flag. If the order were
                    // reversed, && would short-circuit, and children after the first failure would
                    // never be validated.
                    isValid = child.Validate() && isValid;
                });
                }
            }
            // Base validation runs before isValid is checked, so it runs even when a child has
            // already failed.
            return base.Validate() && isValid;
        }



    }
}
