/*
 * Holds the bindable state of a task breakdown row that is not stored on the entity: selection and
 * escalation flags, link panel visibility, vessel, linked collections with their selected items,
 * permits, attachments, child tasks and status flags. Most setters go through Set, and several use
 * its boolean result so that a partial hook runs only on a real change. The On...Changed methods
 * are called by the entity-backed setters in the other part of the class, only after the stored
 * value differs, and they forward to RaiseExternalChanges so the owner hears about edits.
 * IsTaskSelected treats parents and leaf tasks differently. EstCompletionDate and
 * EstCompletionTime are two views of one stored value.
 */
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
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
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

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class OfficeMOCTaskBreakDownDetailViewModel : BaseEntityWrapper<OfficeMOCTaskBreakDownDetail>
    {

        /// <summary>
        /// Performs no initialisation. Validations, child wrappers, the linked collections and the
        /// permits callout all stay unset.
        /// </summary>
        public OfficeMOCTaskBreakDownDetailViewModel()
        {
        }

        private void OnCreated()
        {
            // The counter is reset before OnInitialised adds one to it, so a task built by the
            // blank-entity constructor always starts with SequenceNo 1.
            _seqnumber = 0;
        }

        /// <summary>
        /// Every entity field hook below forwards the change through RaiseExternalChanges.
        /// </summary>
        private void OnMtdIdChanged()
        {
            // This is called by the MtdId setter only after the entity value has actually changed,
            // so assigning the same MtdId again never reaches ExternalChanges.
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
            // StepDescription, TaskSequenceNumber, TaskOrderSequence, RowIdentifier and the
            // status, link, completion and escalation fields have no such hook. Editing them marks
            // the task dirty but does not raise ExternalChanges.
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

        /// <summary>
        /// OnInitialised sets this once from ChildDetail. AddChild and the copy methods add
        /// children later without recomputing it.
        /// </summary>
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
                    // The callback is null unless one of the constructors that take a selection
                    // callback supplied it, or AddChildren passed it down from the parent.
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
                        // The flag lives only in this view model, yet a change still marks the
                        // task dirty. IsTaskDirty and GetDirtyItemsForSave therefore treat a
                        // selection change on a leaf as an edit.
                        AddConditionalIsDirty();
                        if (_selectionChangedAction != null)
                        {
                            _selectionChangedAction(this);
                        }
                    }

                }
            }
        }

        /// <summary>
        /// ResetChildTaskAsynchronously clears this flag on every task it visits, after that task's
        /// descendants have been reset.
        /// </summary>
        public bool IsGroupItemSelected
        {
            get
            {
                return _isGroupItemSelected;
            }
            set { Set(() => IsGroupItemSelected, ref _isGroupItemSelected, value); }
        }

        /// <summary>
        /// OnInitialised sets this once from IsEscalationTaskApproved. A later change of the
        /// approval value does not update it.
        /// </summary>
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

        /// <summary>
        /// This starts as true from the field initialiser. Nothing in this class sets it to false.
        /// </summary>
        public bool IsSelectable
        {
            get { return _isSelectable; }
            set { Set(() => IsSelectable, ref _isSelectable, value); }
        }

        /// <summary>
        /// OnInitialised sets this once by comparing StatusId with the completed status key.
        /// CanLink reads it to block new links on a completed task.
        /// </summary>
        public bool IsCompleted
        {
            get { return _isCompleted; }
            set { Set(() => IsCompleted, ref _isCompleted, value); }
        }

        /// <summary>
        /// InitialiseCheckList creates this with its ExternalChanges pointing at this task. A
        /// collection assigned from outside, as the copy methods do, keeps whatever ExternalChanges
        /// it was given.
        /// </summary>
        public CommonOfficeMOCCheckListEditableCollection CheckList
        {
            get { return _checkList; }
            set { Set(() => CheckList, ref _checkList, value); }
        }

        /// <summary>
        /// This is the only panel flag that starts as true. Before ToggleLinks is first used, Link,
        /// Unlink and the confirmation text therefore all work on JSAs.
        /// </summary>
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

        /// <summary>
        /// VesId shares _vesselId with VesselId, but each setter raises only its own property name.
        /// The link requests and save details read the field directly.
        /// </summary>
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

        /// <summary>
        /// This is the task's own JSA links, including any flagged deleted but not yet saved.
        /// GetJSAList fills it, OnJSALinked appends to it, and Cleanup sets it to null.
        /// </summary>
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

        /// <summary>
        /// WorkOrders is the display list for the work order view. It is either a fresh copy from
        /// the server or the very same instance as WorkOrderList; see OpenWorkOrders.
        /// </summary>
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
        /// OnSelectedRoleChanged copies the role into VrtId and VrtDescription. SetRole changes the
        /// selection without doing that.
        /// </summary>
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

        /// <summary>
        /// This becomes true only after GetMOCTaskBreakDownDetail has loaded and swapped in the
        /// full entity, and it blocks any further load.
        /// </summary>
        public bool HasTaskDetails { get { return _hasTaskDetails; } }

        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        /// <summary>
        /// OnInitialised sets this from _seqnumber, so every instance starts with 1.
        /// </summary>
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

        /// <summary>
        /// OnInitialised sets this to true after the row identifier is assigned and before the
        /// messenger handlers and link lists are created.
        /// </summary>
        public bool IsInitialized
        {
            get; private set;
        }

        /// <summary>
        /// AddChildren builds these from Entity.ChildDetail during OnInitialised. Most tree-wide
        /// methods in this class recurse through this collection.
        /// </summary>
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

        /// <summary>
        /// OnInitialised computes this once. It is not recomputed when EstCompletionDateTime
        /// changes.
        /// </summary>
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



        /// <summary>
        /// These partial methods are called by the selected-item setters only after Set reports
        /// that the selection changed.
        /// </summary>
        partial void OnSelectedJSAChanged();
        partial void OnSelectedWorkOrderChanged();
        partial void OnSelectedRequisitionChanged();
        partial void OnSelectedDefectChanged();
        partial void OnSelectedPermitChanged();
    }
}
