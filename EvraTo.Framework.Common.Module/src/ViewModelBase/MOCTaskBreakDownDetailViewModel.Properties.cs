/*
 * Holds the bindable state of one task row that can contain child tasks: display flags, the linked
 * work-order, job, requisition, defect and permit collections, selection properties, and the hooks
 * that run when entity fields change. Every stored property goes through MvvmLight's Set, which
 * writes the field and raises a change notification only when the value differs. Several setters
 * use Set's true result to call a change hook. IsTaskSelected behaves differently for a task with
 * children and hands the value to ResetTaskAsynchronously instead of storing it. The field-change
 * hooks forward to RaiseExternalChanges, and the public constructors chain to overloads that pass
 * true.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.ManagementOfChange;
using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Properties;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.JSA;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class MOCTaskBreakDownDetailViewModel : BaseEntityWrapper<MOCTaskBreakDownDetail>
    {

        #region --Properties--

        /// <summary>
        /// Set at initialisation from whether children were loaded.
        /// </summary>
        public bool IsParent
        {
            get { return _isParent; }
            set
            {
                Set(() => IsParent, ref _isParent, value);
            }
        }

        public bool IsTaskSelected
        {
            get { return _isTaskSelected; }
            set
            {
                // A task with children does not store the value through Set. It hands it to
                // ResetTaskAsynchronously, does no dirty marking here, and still fires the
                // selection callback on every assignment, even an unchanged one.
                if (ChildDetail != null && ChildDetail.Any())
                {
                    // This branch never writes _isTaskSelected. For a parent, the getter returns
                    // only what ResetTaskAsynchronously or an earlier leaf-path assignment left in
                    // the field.
                    ResetTaskAsynchronously(value);
                    if (_selectionChangedAction != null)
                    {
                        _selectionChangedAction(this);
                    }
                    // Returning here keeps a parent out of the Set path below, so assigning to a
                    // parent never calls AddConditionalIsDirty from this setter.
                    return;
                }
                // A leaf task marks itself dirty and notifies the callback only when the value
                // actually changes.
                if (Set(() => IsTaskSelected, ref _isTaskSelected, value))
                {
                    // Dirty marking runs before the callback, so the callback already sees the
                    // task marked. For example, assigning true twice in a row to a leaf fires the
                    // callback once.
                    AddConditionalIsDirty();
                    if (_selectionChangedAction != null)
                    {
                        _selectionChangedAction(this);
                    }
                }
            }
        }

        public bool IsGroupItemSelected
        {
            get { return _isGroupItemSelected; }
            set
            {
                // Unlike IsTaskSelected, this flag only stores and notifies. It does no dirty
                // marking and fires no selection callback.
                Set(() => IsGroupItemSelected, ref _isGroupItemSelected, value);
            }
        }

        public bool IsEscalated
        {
            get { return _isEscalated; }
            set
            {
                Set(() => IsEscalated, ref _isEscalated, value);
            }
        }

        public bool IsEscalationReviewed
        {
            get { return _isEscalationReviewed; }
            set
            {
                Set(() => IsEscalationReviewed, ref _isEscalationReviewed, value);
            }
        }

        public bool IsSelectable
        {
            get { return _isSelectable; }
            set
            {
                Set(() => IsSelectable, ref _isSelectable, value);
            }
        }

        public bool IsCompleted
        {
            get { return _isCompleted; }
            set
            {
                Set(() => IsCompleted, ref _isCompleted, value);
            }
        }

        /// <summary>
        /// _checkList is what AddCheckListInEntity filters and copies into the entity, so replacing
        /// the collection here changes what the next copy takes.
        /// </summary>
        public CommonMOCCheckListEditableCollection CheckList
        {
            get { return _checkList; }
            set
            {
                Set(() => CheckList, ref _checkList, value);
            }
        }

        public bool IsJSAVisible
        {
            get { return _isJSAVisible; }
            set
            {
                Set(() => IsJSAVisible, ref _isJSAVisible, value);
            }
        }

        public bool IsRequisitionVisible
        {
            get { return _isRequisitionVisible; }
            set
            {
                Set(() => IsRequisitionVisible, ref _isRequisitionVisible, value);
            }
        }

        public bool IsDefectManagerVisible
        {
            get { return _isDefectManagerVisible; }
            set
            {
                Set(() => IsDefectManagerVisible, ref _isDefectManagerVisible, value);
            }
        }

        public bool IsWorkOrderVisible
        {
            get { return _isWorkOrderVisible; }
            set
            {
                Set(() => IsWorkOrderVisible, ref _isWorkOrderVisible, value);
            }
        }

        public bool IsPermitsVisible
        {
            get { return _isPermitsVisible; }
            set
            {
                Set(() => IsPermitsVisible, ref _isPermitsVisible, value);
            }
        }

        /// <summary>
        /// Shares _vesselId with VesselId. Setting VesId raises a change only for VesId, and
        /// setting VesselId raises one only for VesselId, so a binding on the other name keeps
        /// showing the old value until it re-reads. Loaded defect items receive this property,
        /// while the other linked items read _vesselId directly, which is the same field.
        /// </summary>
        public string VesId
        {
            get { return _vesselId; }
            set
            {
                Set(() => VesId, ref _vesselId, value);
            }
        }

        /// <summary>
        /// _vesselName is read when the work-order and job navigation parameters and the loaded job
        /// items are built, so a later change does not reach items already created.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        /// <summary>
        /// _jsaList is the locally held job list. OpenJSA shows this same instance as LinkedJobs
        /// when the task is unsaved or dirty, and GetLinkdJsaIds builds the linked IDs from its
        /// non-deleted entries. Setting JSAList does not itself refresh LinkedJobs.
        /// </summary>
        public SpecialisedObservableCollection<LinkedJsaDetailViewModel> JSAList
        {
            get { return _jsaList; }
            set
            {
                Set(() => JSAList, ref _jsaList, value);
            }
        }

        /// <summary>
        /// _defectList is the local fallback that OpenDefects assigns to LinkedDefects for an
        /// unsaved or dirty task. Assigning it here does not update LinkedDefects.
        /// </summary>
        public SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> DefectList
        {
            get { return _defectList; }
            set
            {
                Set(() => DefectList, ref _defectList, value);
            }
        }

        /// <summary>
        /// _requisitionList has the same role for requisitions: OpenRequisition shows this instance
        /// as Requisitions when MtdId is blank or IsDirty is true.
        /// </summary>
        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> RequisitionList
        {
            get { return _requisitionList; }
            set
            {
                Set(() => RequisitionList, ref _requisitionList, value);
            }
        }

        /// <summary>
        /// _workOrderList feeds the fallback for WorkOrders and the LinkedWorkOrders IDs in
        /// GetWorkOrderParameters. There, deleted entries are skipped, and a null or empty list
        /// gives null.
        /// </summary>
        public SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> WorkOrderList
        {
            get { return _workOrderList; }
            set
            {
                Set(() => WorkOrderList, ref _workOrderList, value);
            }
        }

        public LinkedJsaDetailViewModel SelectedJSA
        {
            get { return _selectedJSA; }
            set
            {
                // The handler runs only when the selection actually changes.
                if (Set(() => SelectedJSA, ref _selectedJSA, value))
                {
                    // Set has already stored the new value when the hook runs, so SelectedJSA
                    // returns the new selection inside it.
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

        public MOCPermitsCallout PermitsCallout
        {
            get { return _permitsCallout; }
            set
            {
                Set(() => PermitsCallout, ref _permitsCallout, value);
            }
        }
        /// <summary>
        /// InitialiseTaskPermits creates _taskPermits only when IsVesselConfigEPermitChecked is
        /// false, so with e-permits on it can stay null. AddPermitsInEntity reads this list, and
        /// RaisePermistHasAttachmentsProperty iterates it.
        /// </summary>
        public SpecialisedObservableCollection<MOCTaskPermitViewModel> TaskPermits
        {
            get { return _taskPermits; }
            set
            {
                Set(() => TaskPermits, ref _taskPermits, value);
            }
        }

        /// <summary>
        /// This is the e-permit counterpart, which InitialiseTaskPermits creates only when
        /// IsVesselConfigEPermitChecked is true.
        /// </summary>
        public SpecialisedObservableCollection<LinkedEPermitDetailResponseViewModel> TaskEPermits
        {
            get { return _taskEPermits; }
            set
            {
                Set(() => TaskEPermits, ref _taskEPermits, value);
            }
        }

        public MOCTaskPermitViewModel SelectedPermit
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
        public LinkedEPermitDetailResponseViewModel SelectedEPermit
        {
            get { return _selectedEPermit; }
            set
            {
                // Shares its change handler with SelectedPermit.
                if (Set(() => SelectedEPermit, ref _selectedEPermit, value))
                {
                    OnSelectedPermitChanged();
                }
            }
        }

        /// <summary>
        /// The view binds to this list. OpenWorkOrders replaces it with one of two things. The
        /// first is a fresh collection built from the server result, which is empty when nothing
        /// comes back or the load is cancelled. The second is the WorkOrderList instance itself, in
        /// which case both properties refer to one collection and item edits show in both.
        /// </summary>
        public SpecialisedObservableCollection<LinkedWorkOrderDetailViewModel> WorkOrders
        {
            get { return _workOrders; }
            set
            {
                Set(() => WorkOrders, ref _workOrders, value);
            }
        }

        /// <summary>
        /// OpenRequisition and OpenRequisitionAsync fill this the same way, and each loaded item
        /// closes its callout through CloseRequisitionSpecificsPopup.
        /// </summary>
        public SpecialisedObservableCollection<LinkedOrderRequisitionDetailViewModel> Requisitions
        {
            get { return _requisitions; }
            set
            {
                Set(() => Requisitions, ref _requisitions, value);
            }

        }

        /// <summary>
        /// Loaded job items also receive VesselName, which the requisition and defect items are not
        /// given.
        /// </summary>
        public SpecialisedObservableCollection<LinkedJsaDetailViewModel> LinkedJobs
        {
            get { return _linkedJobs; }
            set
            {
                Set(() => LinkedJobs, ref _linkedJobs, value);
            }
        }

        public SpecialisedObservableCollection<LinkedDefectWorkOrderDetailViewModel> LinkedDefects
        {
            get { return _linkedDefects; }
            set
            {
                Set(() => LinkedDefects, ref _linkedDefects, value);
            }
        }

        public Lookup SelectedRole
        {
            get { return _selectedRole; }
            set
            {
                // OnSelectedRoleChanged runs only on a real change of lookup.
                if (Set(() => SelectedRole, ref _selectedRole, value))
                {
                    OnSelectedRoleChanged();
                }
            }

        }

        /// <summary>
        /// Read-only here.
        /// </summary>
        public bool HasTaskDetails
        {
            // There is no setter, so nothing in these properties raises a change notification for
            // HasTaskDetails.
            get { return _hasTaskDetails; }
        }

        /// <summary>
        /// OpenAttachments passes _attachments to the dialog and treats them as preloaded when
        /// MtdId is blank or the collection has items. For example, a saved task with a null or
        /// empty collection gives HasPreloadedAttachments false.
        /// </summary>
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set
            {
                Set(() => Attachments, ref _attachments, value);
            }
        }


        public int SequenceNo
        {
            get
            {
                return _sequenceNo;
            }
            set
            {
                Set(() => SequenceNo, ref _sequenceNo, value);
            }
        }

        /// <summary>
        /// EstCompletionDate and EstCompletionTime both read and write the same
        /// EstCompletionDateTime. Setting either one replaces the whole value, date and time
        /// together, so the last setter wins for both parts.
        /// </summary>
        public DateTime? EstCompletionDate
        {
            get
            {
                return EstCompletionDateTime;
            }

            set
            {
                EstCompletionDateTime = value;
            }
        }

        public DateTime? EstCompletionTime
        {
            get
            {
                return EstCompletionDateTime;
            }

            set
            {
                EstCompletionDateTime = value;
            }
        }

        public bool IsInitialized { get; private set; }

        /// <summary>
        /// A non-empty value switches IsTaskSelected to its parent path. A null or empty value
        /// leaves the leaf path in use.
        /// </summary>
        public SpecialisedObservableCollection<MOCTaskBreakDownDetailViewModel> ChildDetail
        {
            get { return _childDetail; }
            set
            {
                Set(() => ChildDetail, ref _childDetail, value);

            }
        }

        /// <summary>
        /// This is separate from IsTaskSelected: it marks nothing dirty and behaves the same with
        /// or without children.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // OnIsSelectedChanged runs only when the value changes, not on repeated
                // assignments of the same value.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        /// <summary>
        /// GetCrewFullRank computes the value on every read. With no setter and no backing field, a
        /// binding refreshes only when a change notification for CrewFullRank is raised.
        /// </summary>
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
            set
            {
                Set(() => IsTaskOverdue, ref _isTaskOverdue, value);
            }
        }

        /// <summary>
        /// The pending flags are plain stored values. Setting them marks nothing dirty and runs no
        /// hook.
        /// </summary>
        public bool IsPendingTask
        {
            get { return _isPendingTask; }
            set
            {
                Set(() => IsPendingTask, ref _isPendingTask, value);
            }
        }

        public bool IsPendingTaskWithPermit
        {
            get { return _isPendingTaskWithPermit; }
            set
            {
                Set(() => IsPendingTaskWithPermit, ref _isPendingTaskWithPermit, value);
            }
        }

        public bool IsPendingTaskWithRequisition
        {
            get { return _isPendingTaskWithRequisition; }
            set
            {
                Set(() => IsPendingTaskWithRequisition, ref _isPendingTaskWithRequisition, value);
            }
        }

        /// <summary>
        /// Set compares old and new values with equality, so assigning null over null raises no
        /// notification.
        /// </summary>
        public decimal? PreviousTaskSequenceNumber
        {
            get { return _previousTaskSequenceNumber; }
            set
            {
                Set(() => PreviousTaskSequenceNumber, ref _previousTaskSequenceNumber, value);
            }
        }

        public decimal? NextTaskSequenceNumber
        {
            get { return _nextTaskSequenceNumber; }
            set
            {
                Set(() => NextTaskSequenceNumber, ref _nextTaskSequenceNumber, value);
            }
        }
       
        public KPI ManageActionColor
        {
            get { return _manageActionColor; }
            set
            {
                Set(() => ManageActionColor, ref _manageActionColor, value);
            }
        }

        /// <summary>
        /// The three callout flags are set to false by the CloseJsa, CloseRequisition and
        /// CloseDefect specifics handlers, which each loaded linked item receives as
        /// CloseSpecificsPopupAction.
        /// </summary>
        public bool IsJsaSpecificsVCalloutOpen
        {
            get { return _isJsaSpecificsVCalloutOpen; }
            set
            {
                Set(() => IsJsaSpecificsVCalloutOpen, ref _isJsaSpecificsVCalloutOpen, value);
            }
        }

        public bool IsRequisitionSpecificsVCalloutOpen
        {
            get { return _isRequisitionSpecificsVCalloutOpen; }
            set
            {
                Set(() => IsRequisitionSpecificsVCalloutOpen, ref _isRequisitionSpecificsVCalloutOpen, value);
            }
        }

        public bool IsDefectSpecificsVCalloutOpen
        {
           get { return _isDefectSpecificsVCalloutOpen; }
            set
            {
                Set(() => IsDefectSpecificsVCalloutOpen, ref _isDefectSpecificsVCalloutOpen, value);
            }
        }
        #endregion

        #region --Command Parameter--

        #endregion

        #region --Constructor--
        /// <summary>
        /// Starts dirty marking immediately.
        /// </summary>
        public MOCTaskBreakDownDetailViewModel(MOCTaskBreakDownDetail entity, INavigationContext context) : this(entity, context, true) { }

        /// <summary>
        /// Passes true, as the entity constructor does. OpenAttachments builds its template
        /// instance through the entity overload with false instead, so that copy does not start
        /// dirty marking immediately.
        /// </summary>
        public MOCTaskBreakDownDetailViewModel(INavigationContext context) : this(context, true) { }

     
        /// <summary>
        /// Leaves the instance uninitialised. OnInitialised does not run, so the collections stay
        /// null and IsInitialized stays false.
        /// </summary>
        public MOCTaskBreakDownDetailViewModel()
        { }

        #endregion

        #region --Public / Protected Methods / Commands--

        /// <summary>
        /// Resets the per-instance sequence counter before OnInitialised increments it.
        /// </summary>
        private void OnCreated()
        {
            _seqnumber = 0;

        }

        private void OnMtdIdChanged()
        {
            // Property change hooks here forward to RaiseExternalChanges so dependent commands and
            // views re-evaluate.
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
            // CrewFullName depends on this field, so its notification is raised alongside.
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
        #endregion
        /// <summary>
        /// These hooks are declared without a body. By C# rules, a call to a partial method that
        /// has no implementation has no effect, and its arguments are not evaluated.
        /// </summary>
        partial void OnTaskBreakDownDetailInitialised();
        partial void OnSelectedJSAChanged();
        partial void OnSelectedWorkOrderChanged();
        partial void OnSelectedRequisitionChanged();
        partial void OnSelectedDefectChanged();
        /// <summary>
        /// SelectedPermit and SelectedEPermit both call this with no argument, so the call alone
        /// does not tell which of the two changed.
        /// </summary>
        partial void OnSelectedPermitChanged();
    }
}
