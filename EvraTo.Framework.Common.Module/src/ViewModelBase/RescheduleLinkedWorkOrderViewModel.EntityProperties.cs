/*
 * Wraps a RescheduleLinkedWorkOrder entity as a bindable view model. Each entity-backed property
 * reads through to Entity and writes back into it. A write calls AddConditionalIsDirty only when
 * the stored value actually changes, and raises PropertyChanged whenever an entity is present. The
 * constructors either wrap a supplied entity or create a fresh one, hand it to BaseEntityWrapper,
 * and then run OnInitialised. Interval, IsSelected and IsJobSelectable are held in view-model
 * fields rather than on the entity, so changing them notifies bindings but never marks the wrapper
 * dirty. Cleanup clears _viewWorkOrderCommand before the base cleanup runs.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    #region using
    using GalaSoft.MvvmLight.Command;
    using System;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    #endregion

    public partial class RescheduleLinkedWorkOrderViewModel : BaseEntityWrapper<RescheduleLinkedWorkOrder>
    {

        #region Primitive Properties

        /// <summary>
        /// Gets or Sets WorkOrderId
        /// </summary>
        public string WorkOrderId
        {
            // Returns null rather than throwing when Entity is null, so bindings on an unwrapped
            // view model read as empty.
            get
            {
                return Entity == null ? null : Entity.WorkOrderId;
            }
            set
            {
                // With no entity the assignment is dropped and no change notification is raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning "WO-1" over "WO-1" does not mark the view model dirty.
                    if (!object.Equals(Entity.WorkOrderId, value))
                    {
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    // Notification is raised on every assignment while an entity is wrapped, even
                    // an unchanged one, so bound controls refresh either way.
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets VesselId
        /// </summary>
        public string VesselId
        {
            get
            {
                return Entity == null ? null : Entity.VesselId;
            }
            // GetSelectedVessel also reads VesselId, so a change here changes the Identifier that
            // method builds.
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets RlwId
        /// </summary>
        public string RlwId
        {
            get
            {
                return Entity == null ? null : Entity.RlwId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RlwId, value))
                    {
                        Entity.RlwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RlwId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsDeleted
        /// </summary>
        public bool IsDeleted
        {
            get
            {
                // For a bool the null-entity fallback is false, so a view model without an entity
                // reads as not deleted.
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    // object.Equals boxes both bools and compares their values, so setting true
                    // over true leaves the dirty state untouched.
                    if (!object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }

        /// <summary>
        /// Gets or Sets WorkOrderHistoryId
        /// </summary>
        public string WorkOrderHistoryId
        {
            get
            {
                return Entity == null ? null : Entity.WorkOrderHistoryId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WorkOrderHistoryId, value))
                    {
                        Entity.WorkOrderHistoryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WorkOrderHistoryId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets ScheduleTaskId
        /// </summary>
        public string ScheduleTaskId
        {
            get
            {
                return Entity == null ? null : Entity.ScheduleTaskId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ScheduleTaskId, value))
                    {
                        Entity.ScheduleTaskId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ScheduleTaskId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets ComponentId
        /// </summary>
        public string ComponentId
        {
            get
            {
                return Entity == null ? null : Entity.ComponentId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets JobId
        /// </summary>
        public string JobId
        {
            get
            {
                return Entity == null ? null : Entity.JobId;
            }
            set
            {
                if (Entity != null)
                {
                    // Only a real change reaches AddConditionalIsDirty. For example, setting JobId
                    // from null to null leaves the dirty state as it was, because
                    // object.Equals(null, null) is true.
                    if (!object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets JobName
        /// </summary>
        public string JobName
        {
            get
            {
                return Entity == null ? null : Entity.JobName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobName, value))
                    {
                        Entity.JobName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobName);
                }
            }
        }

        /// <summary>
        /// Gets or Sets JobTypeShortCode
        /// </summary>
        public string JobTypeShortCode
        {
            get
            {
                return Entity == null ? null : Entity.JobTypeShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    // The string comparison is ordinal and case-sensitive, so "ab" replacing "AB"
                    // counts as a change and marks the view model dirty.
                    if (!object.Equals(Entity.JobTypeShortCode, value))
                    {
                        Entity.JobTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or Sets JobTypeDescription
        /// </summary>
        public string JobTypeDescription
        {
            get
            {
                return Entity == null ? null : Entity.JobTypeDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobTypeDescription, value))
                    {
                        Entity.JobTypeDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobTypeDescription);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IntervalId
        /// </summary>
        public string IntervalId
        {
            get
            {
                return Entity == null ? null : Entity.IntervalId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalId, value))
                    {
                        Entity.IntervalId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalId);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IntervalType
        /// </summary>
        public string IntervalType
        {
            // This entity-backed IntervalType is separate from the Interval property further down,
            // which lives only in a view-model field.
            get
            {
                return Entity == null ? null : Entity.IntervalType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalType, value))
                    {
                        Entity.IntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalType);
                }
            }
        }

        /// <summary>
        /// Gets or Sets DepartmentShortCode
        /// </summary>
        public string DepartmentShortCode
        {
            get
            {
                return Entity == null ? null : Entity.DepartmentShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    // An empty string and null are different values here, so replacing null with
                    // "" marks the view model dirty.
                    if (!object.Equals(Entity.DepartmentShortCode, value))
                    {
                        Entity.DepartmentShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DepartmentShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or Sets Department
        /// </summary>
        public string Department
        {
            get
            {
                return Entity == null ? null : Entity.Department;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Department, value))
                    {
                        Entity.Department = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Department);
                }
            }
        }

        /// <summary>
        /// Gets or Sets RankShortCode
        /// </summary>
        public string RankShortCode
        {
            get
            {
                return Entity == null ? null : Entity.RankShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    // Whitespace counts too: "A " replacing "A" is treated as a change.
                    if (!object.Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        /// <summary>
        /// Gets or Sets RankDescription
        /// </summary>
        public string RankDescription
        {
            get
            {
                return Entity == null ? null : Entity.RankDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RankDescription, value))
                    {
                        Entity.RankDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDescription);
                }
            }
        }

        /// <summary>
        /// Gets or Sets ComponentName
        /// </summary>
        public string ComponentName
        {
            get
            {
                return Entity == null ? null : Entity.ComponentName;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    // The notification takes an expression naming the property, so a rename of
                    // ComponentName keeps the raised name in step with the property itself.
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// Gets or Sets IsCritical
        /// </summary>
        public bool IsCritical
        {
            get
            {
                // IsCritical falls back to false with no entity, the same default as IsDeleted.
                return Entity == null ? false : Entity.IsCritical;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initialise an instance of the type with the corresponding model
        /// </summary>
        public RescheduleLinkedWorkOrderViewModel(RescheduleLinkedWorkOrder entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Starts true, so IsJobSelectable reads true until something sets it otherwise. As a field
        /// initializer it is assigned before any constructor body runs, including the parameterless
        /// one.
        /// </summary>
        bool _isJobSelectable = true;
        /// <summary>
        /// Wraps an existing entity, passing false as the third base argument, whereas the
        /// new-entity constructor passes true. isStartMarkingDirty is handed to the base unchanged,
        /// and the two-argument overload supplies true for it.
        /// </summary>
        public RescheduleLinkedWorkOrderViewModel(RescheduleLinkedWorkOrder entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // OnInitialised runs only after the base constructor has finished. The parameterless
            // constructor never calls it.
            OnInitialised();
        }

        /// <summary>
        /// Initialise an instance of the type and create a new model
        /// </summary>
        public RescheduleLinkedWorkOrderViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// Creates an empty RescheduleLinkedWorkOrder for the wrapper and passes true as the third
        /// base argument.
        /// </summary>
        public RescheduleLinkedWorkOrderViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(new RescheduleLinkedWorkOrder(), context, true, isStartMarkingDirty, true)
        {
            // Same post-construction hook as the wrapping constructor, so both paths end with the
            // same set-up step.
            OnInitialised();
        }

        /// <summary>
        /// Initialise an instance of the type, this constructor is for designing purpose
        /// </summary>
        public RescheduleLinkedWorkOrderViewModel()
        {
        }

        #endregion
        #region AdditionalProperties
        /// <summary>
        /// Set raises PropertyChanged only when the value differs and never calls
        /// AddConditionalIsDirty, so Interval changes do not mark the wrapper dirty and nothing
        /// here writes them into the entity.
        /// </summary>
        public string Interval
        {
            get { return _interval; }
            set { Set(() => Interval, ref _interval, value); }
        }
        /// <summary>
        /// IsSelected tracks selection on the view model alone, without touching the entity or its
        /// dirty state.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Uses the same Set pattern over _isJobSelectable, whose initial value is true.
        /// </summary>
        public bool IsJobSelectable
        {
            get { return _isJobSelectable; }
            set { Set(() => IsJobSelectable, ref _isJobSelectable, value); }
        }

        #endregion
        #region Commands

        /// <summary>
        /// Builds a new UserMenuItem on each call, with Identifier set to the current VesselId.
        /// That Identifier is null when Entity is null.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem GetSelectedVessel()
        {
            return new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem() { Identifier = this.VesselId };
        }

        /// <summary>
        /// Clears the command reference first and then lets the base class finish its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _viewWorkOrderCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
