/*
 * Wraps one PostponeWODetail work order record in a view model that the UI can bind to. A long run
 * of properties reads each entity field and returns null or false while no entity is attached. On
 * write, each one stores the value, calls AddConditionalIsDirty when it differs, and raises
 * PropertyChanged. The constructors either wrap a supplied entity or create a fresh one, pass
 * isStartMarkingDirty to the base, and then call OnInitialised; the parameterless constructor does
 * neither. Selection, the day limit and the postpone-mode flags live in view-model fields, not on
 * the entity. Cleanup drops the SelectionChanged and AddToReactivationListChanged delegates before
 * base cleanup.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model wrapping one PostponeWODetail. The entity-backed properties read through Entity
    /// and ignore writes while Entity is null. The non-persistent flags further down decide which
    /// validation rules apply and how selecting a row fills in the new due date.
    /// </summary>
    public partial class PostponeWODetailViewModel : BaseEntityWrapper<PostponeWODetail>
    {
        #region Public Properties
        public string PorId
        {
            get
            {
                // With no entity the getter returns null instead of throwing, so bindings made
                // before an entity is attached just show empty values.
                return Entity != null ? Entity.PorId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Every entity-backed property follows the same pattern. AddConditionalIsDirty
                    // runs only when the value differs, compared with Object.Equals, so nullable
                    // dates and ints compare by value. The notification is raised on every write.
                    // Writes made while Entity is null are dropped without notice.
                    if (!Object.Equals(Entity.PorId, value))
                    {
                        // The entity field is written before AddConditionalIsDirty runs, so
                        // anything that method inspects already sees the new value.
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PorId);
                }
            }
        }
        public string PwoId
        {
            get
            {
                return Entity != null ? Entity.PwoId : null;
            }
            set
            {
                if (Entity != null)
                {
                    // For strings, Object.Equals treats null and an empty string as different. A
                    // field holding null that is set to "" therefore counts as a change: it is
                    // written and goes through AddConditionalIsDirty.
                    if (!Object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwoId);
                }
            }
        }
        /// <summary>
        /// Reason is the member that the round response view model assigns on each of its work
        /// orders while preparing a save, copying its single postpone reason onto all of them.
        /// </summary>
        public string Reason
        {
            get
            {
                return Entity != null ? Entity.Reason : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Because the round response view model writes the same reason to every work
                    // order, a row whose Reason already holds that exact text compares equal here.
                    // That row skips AddConditionalIsDirty and only raises the notification.
                    if (!Object.Equals(Entity.Reason, value))
                    {
                        Entity.Reason = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Reason);
                }
            }
        }
        public string VesselId
        {
            get
            {
                return Entity != null ? Entity.VesselId : null;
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
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }
        public bool ShouldAddToReactivationList
        {
            get
            {
                // With no entity this reads false, and a write is dropped. A bound checkbox
                // therefore shows unchecked, and ticking it has no lasting effect until an entity
                // exists.
                return Entity != null ? Entity.ShouldAddToReactivationList : false;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals boxes both bools and compares them by value. Example: entity
                    // holds false and true is assigned, so the values differ. The field becomes
                    // true, AddConditionalIsDirty runs, the change callback fires, then the
                    // notification is raised. Assigning true a second time only raises the
                    // notification.
                    if (!Object.Equals(Entity.ShouldAddToReactivationList, value))
                    {
                        Entity.ShouldAddToReactivationList = value;
                        AddConditionalIsDirty();
                        // This fires only on a real change, and before the property notification.
                        // Assigning the current value triggers neither the callback nor the dirty
                        // marking.
                        OnShouldAddToReactivationListChanged();
                    }
                    RaisePropertyChanged(() => this.ShouldAddToReactivationList);
                }
            }
        }
        public string VseId
        {
            get
            {
                return Entity != null ? Entity.VseId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VseId, value))
                    {
                        Entity.VseId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VseId);
                }
            }
        }
        public string ScheduleTaskId
        {
            get
            {
                return Entity != null ? Entity.ScheduleTaskId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ScheduleTaskId, value))
                    {
                        Entity.ScheduleTaskId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ScheduleTaskId);
                }
            }
        }
        public string ComponentName
        {
            get
            {
                return Entity != null ? Entity.ComponentName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ComponentName);
                }
            }
        }
        public string ComponentId
        {
            get
            {
                return Entity != null ? Entity.ComponentId : null;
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
                    RaisePropertyChanged(() => this.ComponentId);
                }
            }
        }
        public string Position
        {
            get
            {
                return Entity != null ? Entity.Position : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Position);
                }
            }
        }
        public string Maker
        {
            get
            {
                return Entity != null ? Entity.Maker : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Maker);
                }
            }
        }
        public string Model
        {
            get
            {
                return Entity != null ? Entity.Model : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Model, value))
                    {
                        Entity.Model = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Model);
                }
            }
        }
        public string Designer
        {
            get
            {
                return Entity != null ? Entity.Designer : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Designer, value))
                    {
                        Entity.Designer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Designer);
                }
            }
        }
        public string SystemAreaId
        {
            get
            {
                return Entity != null ? Entity.SystemAreaId : null;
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
                    RaisePropertyChanged(() => this.SystemAreaId);
                }
            }
        }
        public string PgrId
        {
            get
            {
                return Entity != null ? Entity.PgrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PgrId, value))
                    {
                        Entity.PgrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PgrId);
                }
            }
        }
        public string ParentPtrId
        {
            get
            {
                return Entity != null ? Entity.ParentPtrId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ParentPtrId, value))
                    {
                        Entity.ParentPtrId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ParentPtrId);
                }
            }
        }
        public string JobName
        {
            get
            {
                return Entity != null ? Entity.JobName : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobName);
                }
            }
        }
        public string PstId
        {
            get
            {
                return Entity != null ? Entity.PstId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PstId, value))
                    {
                        Entity.PstId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PstId);
                }
            }
        }
        public string JobIntervalTypeJalId
        {
            get
            {
                return Entity != null ? Entity.JobIntervalTypeJalId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobIntervalTypeJalId, value))
                    {
                        Entity.JobIntervalTypeJalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobIntervalTypeJalId);
                }
            }
        }
        public string MlaIdIndicationType
        {
            get
            {
                return Entity != null ? Entity.MlaIdIndicationType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MlaIdIndicationType, value))
                    {
                        Entity.MlaIdIndicationType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MlaIdIndicationType);
                }
            }
        }
        public string JobTypeId
        {
            get
            {
                return Entity != null ? Entity.JobTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobTypeId, value))
                    {
                        Entity.JobTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobTypeId);
                }
            }
        }
        public string JobTypeShortCode
        {
            get
            {
                return Entity != null ? Entity.JobTypeShortCode : null;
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
                    RaisePropertyChanged(() => this.JobTypeShortCode);
                }
            }
        }
        public string JobTypeDescription
        {
            get
            {
                return Entity != null ? Entity.JobTypeDescription : null;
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
                    RaisePropertyChanged(() => this.JobTypeDescription);
                }
            }
        }
        public string WorkOrderStatusId
        {
            get
            {
                return Entity != null ? Entity.WorkOrderStatusId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusId, value))
                    {
                        Entity.WorkOrderStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkOrderStatusId);
                }
            }
        }
        public string WorkOrderStatusShortCode
        {
            get
            {
                return Entity != null ? Entity.WorkOrderStatusShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusShortCode, value))
                    {
                        Entity.WorkOrderStatusShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkOrderStatusShortCode);
                }
            }
        }
        public string WorkOrderStatusDescription
        {
            get
            {
                return Entity != null ? Entity.WorkOrderStatusDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.WorkOrderStatusDescription, value))
                    {
                        Entity.WorkOrderStatusDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.WorkOrderStatusDescription);
                }
            }
        }
        public string IntervalTypeId
        {
            get
            {
                return Entity != null ? Entity.IntervalTypeId : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalTypeId, value))
                    {
                        Entity.IntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalTypeId);
                }
            }
        }
        public string IntervalTypeShortCode
        {
            get
            {
                return Entity != null ? Entity.IntervalTypeShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalTypeShortCode, value))
                    {
                        Entity.IntervalTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalTypeShortCode);
                }
            }
        }
        public string IntervalType
        {
            get
            {
                return Entity != null ? Entity.IntervalType : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalType);
                }
            }
        }
        public string ResponsibilityShortCode
        {
            get
            {
                return Entity != null ? Entity.ResponsibilityShortCode : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibilityShortCode, value))
                    {

                        Entity.ResponsibilityShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ResponsibilityShortCode);
                }
            }
        }
        public string ResponsibilityDescription
        {
            get
            {
                return Entity != null ? Entity.ResponsibilityDescription : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ResponsibilityDescription, value))
                    {
                        Entity.ResponsibilityDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ResponsibilityDescription);
                }
            }
        }
        /// <summary>
        /// Unlike ShouldAddToReactivationList, this flag has no change hook, so toggling it only
        /// updates the entity, dirty state and bindings.
        /// </summary>
        public bool IsCritical
        {
            get
            {
                // Example with no entity: setting IsCritical to true is dropped, and reading it
                // back still gives false.
                return Entity != null ? Entity.IsCritical : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCritical);
                }
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Wraps an existing entity; dirty marking starts enabled because this overload passes true
        /// for isStartMarkingDirty.
        /// </summary>
        public PostponeWODetailViewModel(PostponeWODetail entity, INavigationContext context)
          : this(entity, context, true)
        {
        }
        /// <summary>
        /// isStartMarkingDirty goes straight to the base constructor. The third base argument is
        /// false here and true in the overload that creates a fresh entity; that is the only other
        /// difference between the two paths.
        /// </summary>
        public PostponeWODetailViewModel(PostponeWODetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // This runs after the base constructor has stored the entity, because the flags are
            // read from it. The flags are worked out only here. Later changes to
            // MlaIdIndicationType or JobIntervalTypeJalId do not update IsRoundJob,
            // IsTriggeredWorkOrder or the range flags.
            OnInitialised();
        }
        /// <summary>
        /// Creates a view model over a fresh entity with dirty marking enabled, by passing true to
        /// the two-argument overload.
        /// </summary>
        public PostponeWODetailViewModel(INavigationContext context)
           : this(context, true)
        {

        }
        /// <summary>
        /// A new PostponeWODetail is supplied, so Entity is never null on this path and every
        /// property setter takes effect straight away.
        /// </summary>
        public PostponeWODetailViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new PostponeWODetail(), context, true, isStartMarkingDirty, true)
        {
            // OnInitialised runs against the fresh entity, so anything it reads comes from the
            // values a new PostponeWODetail starts with.
            OnInitialised();
        }
        /// <summary>
        /// This constructor skips OnInitialised. No validation rules are registered, and the
        /// derived job flags stay false.
        /// </summary>
        public PostponeWODetailViewModel()
            : base()
        {
        }

        #endregion
        #region EventsHandling
        #endregion
        #region Non-Persistent Properties
        /// <summary>
        /// These non-persistent properties go through Set, not AddConditionalIsDirty. They are
        /// never written to the entity, so they are not part of what is saved.
        /// </summary>
        public bool IsFromRoundsWO
        {
            get { return _isFromRoundsWO; }
            // Round mode relaxes the Reason rule and limits the due-date check to selected rows.
            set { Set(() => this.IsFromRoundsWO, ref _isFromRoundsWO, value); }
        }
        /// <summary>
        /// This setter notifies bindings when the limit changes. SetMaximumAllowedDays writes the
        /// same field silently.
        /// </summary>
        public int MaxAllowedDays
        {
            get { return _maxAllowedDays; }
            set { Set(() => this.MaxAllowedDays, ref _maxAllowedDays, value); }
        }
        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                // Set returns true only when the value actually changes. Assigning the same
                // selection again therefore does not overwrite a date the user has edited.
                if (Set(() => this.IsSelected, ref _isSelected, value))
                {
                    // The hook runs after Set has stored the new value in _isSelected, so it reads
                    // the updated selection. Example: false to true calls it once; true to true
                    // does not call it at all.
                    OnIsSelectedChanged();
                }
            }
        }
        /// <summary>
        /// These flags have no setters, so callers cannot change them. Their getters raise nothing,
        /// so a binding keeps the value it first read unless PropertyChanged is raised for them.
        /// </summary>
        public bool IsRoundJob
        {
            get { return _isRoundJob; }
        }
        public bool IsTriggeredWorkOrder
        {
            get { return _isTriggeredWorkOrder; }
        }
        public bool IsCalendarRangeWorkOrder
        {
            get { return _isCalendarRangeWorkOrder; }
        }
        public bool IsRangeWorkOrder
        {
            get { return _isRangeWorkOrder; }
        }
        public bool IsBulkPostponeWorkOrder
        {
            get { return _isBulkPostponeWorkOrder; }
            // Bulk mode has the same effect on validation as round mode.
            set { Set(() => this.IsBulkPostponeWorkOrder, ref _isBulkPostponeWorkOrder, value); }
        }
        /// <summary>
        /// Kept only on the view model with change notification; nothing shown here sets it, and it
        /// has no effect on dirty state or the entity.
        /// </summary>
        public bool IsWorkOrderPostponed
        {
            get { return _isWorkOrderPostponed; }
            set { Set(() => this.IsWorkOrderPostponed, ref _isWorkOrderPostponed, value); }
        }

        #endregion
        #region override methods

        protected override string GetSuccessSaveMessage(PostponeWODetail entity)
        {
            // The entity argument is not consulted, so every successful save reports the same
            // text.
            return "Work Order postponed successfully.";
        }
        #endregion

        #region "Public Methods"
        /// <summary>
        /// This writes the field directly. Unlike the MaxAllowedDays setter, it raises no
        /// PropertyChanged and does not recalculate a RequestedDueDate that was already filled in.
        /// </summary>
        public void SetMaximumAllowedDays(int validDays)
        {
            // The round response view model forwards its limit to each of its work orders through
            // a method of this name. That happens whenever its own SetMaximumAllowedDays runs
            // while the collection holds items.
            _maxAllowedDays = validDays;
        }

        #endregion
        #region "Private Methods"
        /// <summary>
        /// The delegates are dropped first, so no callback reaches its owner after cleanup and this
        /// view model no longer holds references to the handlers' targets.
        /// </summary>
        public override void Cleanup()
        {
            this.SelectionChanged = null;
            this.AddToReactivationListChanged = null;
            base.Cleanup();
        }
        #endregion


    }
}
