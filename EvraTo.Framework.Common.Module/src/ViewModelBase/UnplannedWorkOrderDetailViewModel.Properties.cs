/*
 * Exposes an unplanned work order detail entity to data binding as a view model, with two kinds of
 * properties. Entity-backed properties read through to the wrapped Entity and fall back to null,
 * false or default when there is none. Their setters write only while an entity exists, call
 * AddConditionalIsDirty only on a real change, and raise a notification on every assignment.
 * Screen-state and child view-model properties keep their values in backing fields through
 * MvvmLight's Set and never touch dirty state, except IsRecurrence, which can default or clear
 * recurrence fields on the entity. Constructors either wrap a given entity or create a new one,
 * then call OnInitialised.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class UnplannedWorkOrderDetailViewModel : BaseEntityWrapper<UnplannedWorkOrderDetail>
    {
        #region Public Properties

        /// <summary>
        /// Wrapper property to the Entity Work Order Id property
        /// </summary>
        public string WorkOrderId
        {
            // The null-conditional read returns null instead of throwing while Entity is null, so
            // bindings evaluated at that point show an empty value.
            get
            {
                return this.Entity?.WorkOrderId;
            }
            set
            {
                // While Entity is null the assignment is dropped completely: nothing is stored,
                // nothing is marked dirty and no notification is raised. Every entity-backed
                // setter below follows the same pattern.
                if (Entity != null)
                {
                    // Object.Equals compares strings by value and treats two nulls as equal, so
                    // assigning the same id, or null over null, skips both the write and the dirty
                    // mark.
                    if (!Object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        // The call comes after the entity field already holds the new value and
                        // only runs on an actual change. Moving it outside the check would call it
                        // on every assignment, including ones that change nothing.
                        AddConditionalIsDirty();
                    }
                    // The notification is outside the change check, so it fires on every
                    // assignment while an entity exists, even when the value equals the stored
                    // one.
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Work Order Type Id property
        /// </summary>
        public string WorkOrderTypeId
        {
            get
            {
                return this.Entity?.WorkOrderTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderTypeId, value))
                    {
                        Entity.WorkOrderTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderTypeId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity SystemAreaId property
        /// </summary>
        public string SystemAreaId
        {
            get
            {
                return this.Entity?.SystemAreaId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.SystemAreaId, value))
                    {
                        Entity.SystemAreaId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SystemAreaId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Component Id property
        /// </summary>
        public string ComponentId
        {
            get
            {
                return this.Entity?.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Vessel Id property
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Job Type Id property
        /// </summary>
        public string JobTypeId
        {
            get
            {
                return this.Entity?.JobTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    // An equal job type id leaves the entity untouched and skips the follow-up
                    // hook below. Only a different value, or null versus a value, reaches the
                    // branch.
                    if (!Object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                        // The hook runs after the entity and dirty state are updated and before
                        // the notification, so RaiseCommandChanges sees the new job type. It does
                        // not run when the same id is assigned again.
                        OnJobTypeIdChanged();
                    }
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Job Description Id property
        /// </summary>
        public string JobDescriptionId
        {
            get
            {
                return this.Entity?.JobDescriptionId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobDescriptionId, value))
                    {
                        Entity.JobDescriptionId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDescriptionId);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Approver Id property
        /// </summary>
        public string ApproverId
        {
            get
            {
                return this.Entity?.ApproverId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ApproverId, value))
                    {
                        Entity.ApproverId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApproverId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Responsible Rank Id property
        /// </summary>
        public string ResponsibleRankId
        {
            get
            {
                return this.Entity?.ResponsibleRankId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibleRankId, value))
                    {
                        Entity.ResponsibleRankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Responsible Department Id property
        /// </summary>
        public string ResponsibleDepartmentId
        {
            get
            {
                return this.Entity?.ResponsibleDepartmentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibleDepartmentId, value))
                    {
                        Entity.ResponsibleDepartmentId = value;
                        AddConditionalIsDirty();
                        // This hook runs only on a real department change, after the entity holds
                        // the new id and dirty marking has run, and before listeners hear about
                        // the property. It is one of only two entity-backed setters here with a
                        // follow-up call.
                        OnResponsibleDepartmentIdChanged();
                    }
                    RaisePropertyChanged(() => ResponsibleDepartmentId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Work Order Name property
        /// </summary>
        public string WorkOrderName
        {
            get
            {
                return this.Entity?.WorkOrderName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderName, value))
                    {
                        Entity.WorkOrderName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderName);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Is Shore Staff Involved property
        /// </summary>
        public bool IsShoreStaffInvolved
        {
            get
            {
                // The ?? false maps a missing entity to false, so a check box bound here reads
                // unchecked rather than indeterminate while no entity is wrapped.
                return this.Entity?.IsShoreStaffInvolved ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both booleans and compares their values. Assigning true
                    // over true therefore skips the write and the dirty mark but still raises the
                    // notification below.
                    if (!Object.Equals(Entity.IsShoreStaffInvolved, value))
                    {
                        Entity.IsShoreStaffInvolved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsShoreStaffInvolved);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Is Office Approval Required property
        /// </summary>
        public bool IsOfficeApprovalRequired
        {
            get
            {
                return this.Entity?.IsOfficeApprovalRequired ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsOfficeApprovalRequired, value))
                    {
                        Entity.IsOfficeApprovalRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsOfficeApprovalRequired);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Is HOD Approval Required property
        /// </summary>
        public bool IsHODApprovalRequired
        {
            get
            {
                return this.Entity?.IsHODApprovalRequired ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsHODApprovalRequired, value))
                    {
                        Entity.IsHODApprovalRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsHODApprovalRequired);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Job Description property
        /// </summary>
        public JobDescription JobDescription
        {
            get
            {
                return this.Entity?.JobDescription;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals returns true for the same reference, or when JobDescription's
                    // own Equals reports equality. In that case a different but equal instance is
                    // not stored and the entity keeps its existing object.
                    if (!Object.Equals(Entity.JobDescription, value))
                    {
                        Entity.JobDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobDescription);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Work Order Status property
        /// </summary>
        public JobStatus WorkOrderStatus
        {
            get
            {
                // Unlike the other getters, this falls back to default(JobStatus) when no entity
                // is wrapped, because the status type is read directly rather than through a
                // nullable chain.
                return this.Entity != null ? this.Entity.WorkOrderStatus : default(JobStatus);
            }
            set
            {
                if (Entity != null)
                {
                    // A status assignment equal to the current one is not written and does not
                    // mark the record dirty, though listeners are still notified.
                    if (!Object.Equals(Entity.WorkOrderStatus, value))
                    {
                        Entity.WorkOrderStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderStatus);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Has Rescheduled property
        /// </summary>
        public bool HasRescheduled
        {
            get
            {
                return this.Entity?.HasRescheduled ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.HasRescheduled, value))
                    {
                        Entity.HasRescheduled = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => HasRescheduled);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Responsible Rank Description property
        /// </summary>
        public string ResponsibleRankDescription
        {
            get
            {
                return this.Entity?.ResponsibleRankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibleRankDescription, value))
                    {
                        Entity.ResponsibleRankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankDescription);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Responsible Rank Short Code property
        /// </summary>
        public string ResponsibleRankShortCode
        {
            get
            {
                return this.Entity?.ResponsibleRankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibleRankShortCode, value))
                    {
                        Entity.ResponsibleRankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ResponsibleRankShortCode);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Job Type ShortCode property
        /// </summary>
        public string JobTypeShortCode
        {
            get
            {
                return this.Entity?.JobTypeShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Job Type Description property
        /// </summary>
        public string JobTypeDescription
        {
            get
            {
                return this.Entity?.JobTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }        

        /// <summary>
        /// Wrapper property to the Entity Work Order History Id property
        /// </summary>
        public string WorkOrderHistoryId
        {
            get
            {
                return this.Entity?.WorkOrderHistoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderHistoryId, value))
                    {
                        Entity.WorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderHistoryId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Por Request Id property
        /// </summary>
        public string PorRequestId
        {
            get
            {
                return this.Entity?.PorRequestId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PorRequestId, value))
                    {
                        Entity.PorRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PorRequestId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Is Deleted property
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                return this.Entity?.IsDeleted ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        // Setting this only changes the entity flag and marks dirty; no removal or
                        // other action happens at this point.
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Recurrences Interval Id property
        /// </summary>
        public string RecurrenceIntervalId
        {
            get
            {
                return this.Entity?.RecurrenceIntervalId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecurrenceIntervalId, value))
                    {
                        // The IsRecurrence setter also assigns this property, so toggling
                        // recurrence goes through this path and marks the record dirty whenever
                        // the id actually changes.
                        Entity.RecurrenceIntervalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecurrenceIntervalId);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Recurrence Interval property
        /// </summary>
        public string RecurrenceInterval
        {
            get
            {
                return this.Entity?.RecurrenceInterval;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecurrenceInterval, value))
                    {
                        Entity.RecurrenceInterval = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecurrenceInterval);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity RecurrenceIntervalShortCode property
        /// </summary>
        public string RecurrenceIntervalShortCode
        {
            get
            {
                return this.Entity?.RecurrenceIntervalShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RecurrenceIntervalShortCode, value))
                    {
                        Entity.RecurrenceIntervalShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RecurrenceIntervalShortCode);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Status ShortCode property
        /// </summary>
        public string StatusShortCode
        {
            get
            {
                return this.Entity?.StatusShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusShortCode, value))
                    {
                        Entity.StatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusShortCode);
                }
            }
        }

        /// <summary>
        /// Wrapper property to the Entity Status Description property
        /// </summary>
        public string StatusDescription
        {
            get
            {
                return this.Entity?.StatusDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.StatusDescription, value))
                    {
                        Entity.StatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusDescription);
                }
            }
        }
        
        /// <summary>
        /// Wrapper property to the Entity Is Blocked property
        /// </summary>
        public bool IsBlocked
        {
            get
            {
                return this.Entity?.IsBlocked ?? false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsBlocked, value))
                    {
                        Entity.IsBlocked = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsBlocked);
                }
            }
        }
        #endregion

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, so callers that wrap an existing entity get
        /// that default without passing it.
        /// </summary>
        public UnplannedWorkOrderDetailViewModel(UnplannedWorkOrderDetail entity, INavigationContext context)
            : this(entity, context, true)
        { }

        /// <summary>
        /// Passes false as the third base argument; the constructor that creates a new entity
        /// passes true there. OnInitialised runs only after the base constructor has finished, so
        /// the wrapped entity is already in place when it runs.
        /// </summary>
        public UnplannedWorkOrderDetailViewModel(UnplannedWorkOrderDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Chains with isStartMarkingDirty set to true, matching the default of the entity
        /// overload.
        /// </summary>
        public UnplannedWorkOrderDetailViewModel(INavigationContext context) : this(context, true)
        { }

        /// <summary>
        /// Creates a fresh UnplannedWorkOrderDetail, so the entity-backed setters work immediately;
        /// for example, WorkOrderId starts as whatever the new entity holds.
        /// </summary>
        public UnplannedWorkOrderDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new UnplannedWorkOrderDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Neither passes an entity nor calls OnInitialised. Entity-backed setters do nothing and
        /// getters return null, false or default while Entity stays null.
        /// </summary>
        public UnplannedWorkOrderDetailViewModel()
        {
        }

        #region Private Methods

        /// <summary>
        /// Handles job type changes by asking the view model to re-evaluate its commands. JobTypeId
        /// reaches it only when the id truly changed.
        /// </summary>
        private void OnJobTypeIdChanged()
        {
            RaiseCommandChanges();
        }

        #endregion
        #region Public ViewModels
        /// <summary>
        /// Kept separately from MappedComponents: replacing or editing that collection does not
        /// update this count, and setting the count does not touch the collection.
        /// </summary>
        public int MappedComponentCount
        {
            get { return _mappedComponentCount; }
            // MvvmLight's Set stores the value and raises PropertyChanged only when it differs
            // from the current one. Like the other view-state setters, it does not call
            // AddConditionalIsDirty.
            set { Set(() => MappedComponentCount, ref _mappedComponentCount, value); }
        }
        public SpecialisedObservableCollection<MappedComponentDetailViewModel> MappedComponents
        {
            get { return _mappedComponents; }
            // Only replacing the whole collection raises this notification; adding or removing
            // items is not reported through this setter.
            set { Set(() => MappedComponents, ref _mappedComponents, value); }
        }
        public JobDescriptionViewModel JobDescriptions
        {
            get { return _jobDescriptions; }
            // Holds the job description child view model independently of the entity's
            // JobDescription value; assigning one does not update the other.
            set { Set(() => JobDescriptions, ref _jobDescriptions, value); }
        }
        public MarineRankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }
        public SpecialisedObservableCollection<Lookup> Approvers
        {
            get { return _approvers; }
            // Replacing the approver list notifies bindings, but ApproverId on the entity is left
            // as it is even if it is no longer in the new list.
            set { Set(() => Approvers, ref _approvers, value); }
        }

        public SpecialisedObservableCollection<AssociatedJobViewModel> AssociatedJobs
        {
            get { return _associatedJobs; }
            // Notifies only when a different collection instance is assigned; changes to the items
            // are not reported here.
            set { Set(() => AssociatedJobs, ref _associatedJobs, value); }
        }
        public bool IsRecurrence
        {
            get { return _isRecurrence; }
            set
            {
                // Set returns true only when the flag actually changes, so assigning the current
                // value again neither defaults nor clears the recurrence fields.
                if (Set(() => IsRecurrence, ref _isRecurrence, value))
                {
                    // Defaulting applies only to a work order without a WorkOrderId that has no
                    // interval chosen yet. For example, turning recurrence on for a new order with
                    // an empty interval selects the Day interval, while an order that already has
                    // an id keeps its interval.
                    if (string.IsNullOrWhiteSpace(WorkOrderId) && string.IsNullOrWhiteSpace(RecurrenceIntervalId))
                    {
                        // The assignment goes through the RecurrenceIntervalId wrapper, so it
                        // marks dirty and notifies like a user edit. It does nothing while Entity
                        // is null.
                        RecurrenceIntervalId = EnumsHelper.GetKeyValue(JobIntervalType.Day);
                    }

                    // This check runs after the defaulting step. Turning recurrence off on a new
                    // order with no interval therefore first sets the Day key and then clears it,
                    // ending at null after two changes.
                    if (!value)
                    {
                        // Clearing both recurrence values when the flag goes off means a saved
                        // non-recurring order carries no leftover count or interval.
                        RecurrenceValue = null;
                        RecurrenceIntervalId = null;
                    }
                }
            }
        }

        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                // The selected vessel is stored only here; nothing in this setter copies it into
                // VesselId or VesselName.
                Set(() => SelectedVessel, ref _selectedVessel, value);
            }
        }
        public bool IsRWDCheckboxVisible
        {
            get
            {
                return _isRWDCheckboxVisible;
            }
            set
            {
                Set(() => IsRWDCheckboxVisible, ref _isRWDCheckboxVisible, value);
            }
        }
        public bool IsAddMode
        {
            get
            {
                return _isAddMode;
            }
            set
            {
                // IsAddMode and IsViewMode are separate fields, and neither setter changes the
                // other, so both can be true or false at once.
                Set(() => IsAddMode, ref _isAddMode, value);
            }
        }
        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }
            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                // Display name kept apart from the entity's VesselId; updating one does not update
                // the other.
                Set(() => VesselName, ref _vesselName, value);
            }
        }
        public string HierarchyTemplateId
        {
            get
            {
                return _hierarchyTemplateId;
            }
            set
            {
                // A plain notified value with no effect on the entity or on dirty state.
                Set(() => HierarchyTemplateId, ref _hierarchyTemplateId, value);
            }
        }
        public string CategoryId
        {
            get
            {
                return _categoryId;
            }
            set
            {
                // A plain notified value with no effect on the entity or on dirty state.
                Set(() => CategoryId, ref _categoryId, value);
            }
        }
        public bool ShowDeleteSWOButton
        {
            get
            {
                return _showDeleteSWOButton;
            }
            set
            {
                // Only stores the flag for bindings; no visibility rule is computed here.
                Set(() => ShowDeleteSWOButton, ref _showDeleteSWOButton, value);
            }
        }
        public bool ShowEditRWDButton
        {
            get
            {
                return _showEditRWDButton;
            }
            set
            {
                // Only stores the flag for bindings; no visibility rule is computed here.
                Set(() => ShowEditRWDButton, ref _showEditRWDButton, value);
            }
        }
        public string ComponentName
        {
            get
            {
                return _componentName;
            }
            set
            {
                // Display name kept apart from the entity's ComponentId; setting it does not
                // change the component reference.
                Set(() => ComponentName, ref _componentName, value);
            }
        }
        public string PtrId
        {
            get
            {
                return _ptrId;
            }
            set
            {
                // Stored alongside the entity rather than on it, so changing it does not mark the
                // record dirty.
                Set(() => PtrId, ref _ptrId, value);
            }
        }
        public bool IsFromBreakInPassage
        {
            get
            {
                return _isFromBreakInPassage;
            }
            set
            {
                // IsFromBreakInPassage and IsFromPortCallEvent are independent flags; nothing here
                // prevents both from being set together.
                Set(() => IsFromBreakInPassage, ref _isFromBreakInPassage, value);
            }
        }
        public bool IsFromPortCallEvent
        {
            get
            {
                return _isFromPortCallEvent;
            }
            set
            {
                Set(() => IsFromPortCallEvent, ref _isFromPortCallEvent, value);
            }
        }

        #endregion
        #region Child View Model
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            // Replacing the attachments child view model raises a notification but does not affect
            // the parent's dirty state.
            set { Set(() => Attachments, ref _attachments, value); }
        }
        public WorkOrderSpareCollectionViewModel PartList
        {
            get
            {
                return _partList;
            }
            set
            {
                // Replacing the spare-parts child view model raises a notification but does not
                // affect the parent's dirty state.
                Set(() => PartList, ref _partList, value);
            }
        }
        public bool ShouldRWDAfterSave
        {
            get
            {
                return _shouldRWDAfterSave;
            }
            set
            {
                // Only records the choice and notifies bindings; setting it triggers no action by
                // itself.
                Set(() => ShouldRWDAfterSave, ref _shouldRWDAfterSave, value);
            }
        }

        #endregion
        #region Functions

        //represents the getsuccess create message
        protected override string GetSuccessCreateMessage(UnplannedWorkOrderDetail entity)
        {
            // Returns fixed text and ignores the entity argument, so every created order gets the
            // same message.
            return "Ships work order created successfully.";
        }

        //represents the success save message
        protected override string GetSuccessSaveMessage(UnplannedWorkOrderDetail entity)
        {
            // Returns fixed text and ignores the entity argument, so every updated order gets the
            // same message.
            return "Ships work order updated successfully.";
        }

        #endregion
        #region PublicMethods
        #endregion
        #region Mapped Components
        #endregion
        #region Associated Jobs
        #endregion
        #region Rank Lookup
        #endregion
        #region Private Methods
        #endregion
        #region Get Approver List
        #endregion
        #region View Work Order

        //      represents whehter can view the work order detail
        private bool CanViewWorkOrderDetail()
        {
            // Returns true in every case, so any check based on it never blocks viewing.
            return true;
        }

        #endregion
        #region Cleanup
        #endregion
    }
}
