/*
 * Presents one work-done report row to data binding. Most properties pass straight through to the
 * wrapped ReportWorkdoneDetailList: reads use null-conditional access, so a missing entity yields
 * null (or false for IsCritical), and writes are dropped when there is no entity. A write that
 * changes the stored value calls AddConditionalIsDirty, and every write that reaches an entity
 * raises PropertyChanged. LeftHours, Interval and the three overdue flags are kept in the view
 * model's own fields and go through Set instead. The constructors that take a context end in one
 * of two that hand the base an entity, supplied or newly created, and then call OnInitialised; the
 * parameterless constructor does neither.
 */
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one completed-work row. Besides the entity-backed properties it exposes display-only
    /// values (LeftHours, Interval and the overdue flags). These live in fields, never on Entity,
    /// and are worked out once at construction.
    /// </summary>
    public partial class ReportWorkdoneDetailListViewModel : BaseEntityWrapper<ReportWorkdoneDetailList>
    {
        #region Entities Property
        /// <summary>
        /// Every entity-backed property follows the same pattern. The getter returns null or the
        /// type's default when Entity is null. The setter does nothing without an entity. It marks
        /// dirty only when the value really changes, but raises PropertyChanged on every
        /// assignment.
        /// </summary>
        public string WorkOrderId
        {
            get
            {
                // A null result means either that no entity is wrapped or that the entity's
                // WorkOrderId is null. Callers of this property cannot tell the two apart.
                return Entity?.WorkOrderId;
            }
            set
            {
                // With no entity, the assigned value is discarded and no PropertyChanged is
                // raised, so a bound control that just accepted input shows null on its next read.
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so clearing an already-null field
                    // does not mark the row dirty.
                    if (!Object.Equals(Entity.WorkOrderId, value))
                    {
                        // Example: with WorkOrderId "WO-1", assigning "WO-1" skips this block,
                        // while assigning "wo-1" enters it, because string equality here is
                        // ordinal and case-sensitive.
                        Entity.WorkOrderId = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the change check, so assigning an equal value still
                    // notifies listeners but leaves the dirty state untouched.
                    RaisePropertyChanged(() => WorkOrderId);
                }
            }
        }
        /// <summary>
        /// ComponentId and ComponentName are stored separately. Setting one never updates the
        /// other, so keeping them consistent is up to whoever assigns them.
        /// </summary>
        public string ComponentId
        {
            get
            {
                return Entity?.ComponentId;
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
        public string ComponentName
        {
            get
            {
                return Entity?.ComponentName;
            }
            set
            {
                // ComponentName marks dirty on its own, so renaming a component counts as an edit
                // even when its ComponentId is unchanged.
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }
        public string PjsId
        {
            get
            {
                return Entity?.PjsId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.PjsId, value))
                    {
                        Entity.PjsId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PjsId);
                }
            }
        }
        public string JobId
        {
            get
            {
                return Entity?.JobId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.JobId, value))
                    {
                        Entity.JobId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => JobId);
                }
            }
        }
        public string JobName
        {
            get
            {
                return Entity?.JobName;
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
                    RaisePropertyChanged(() => JobName);
                }
            }
        }
        /// <summary>
        /// Status, WorkOrderStatusId and WorkOrderStatusDescription are three independent entity
        /// fields; no setter here derives one from another.
        /// </summary>
        public string Status
        {
            get
            {
                return Entity?.Status;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }
        /// <summary>
        /// The setter accepts any text for WorkOrderStatusId, null included, and writes it to the
        /// entity without checking it against a known set.
        /// </summary>
        public string WorkOrderStatusId
        {
            get
            {
                return Entity?.WorkOrderStatusId;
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
                    RaisePropertyChanged(() => WorkOrderStatusId);
                }
            }
        }
        public string WorkOrderStatusDescription
        {
            get
            {
                return Entity?.WorkOrderStatusDescription;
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
                    RaisePropertyChanged(() => WorkOrderStatusDescription);
                }
            }
        }
        public string JobTypeId
        {
            get
            {
                return Entity?.JobTypeId;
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
                    RaisePropertyChanged(() => JobTypeId);
                }
            }
        }
        /// <summary>
        /// Type is kept apart from JobTypeId and JobTypeDescription. Each of the three raises only
        /// its own change and is not kept in step with the others.
        /// </summary>
        public string Type
        {
            get
            {
                return Entity?.Type;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Type, value))
                    {
                        Entity.Type = value;
                        AddConditionalIsDirty();
                    }
                    // Inside this class the lambda's Type resolves to this property, not to
                    // System.Type, so the notification carries this property's name.
                    RaisePropertyChanged(() => Type);
                }
            }
        }
        public string JobTypeDescription
        {
            get
            {
                return Entity?.JobTypeDescription;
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
        /// The frequency id, name and short code are written independently. Assigning only
        /// FrequencyTypeId leaves FrequencyType and FrequencyTypeShortCode as they were.
        /// </summary>
        public string FrequencyTypeId
        {
            get
            {
                return Entity?.FrequencyTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FrequencyTypeId, value))
                    {
                        Entity.FrequencyTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyTypeId);
                }
            }
        }
        public string FrequencyType
        {
            get
            {
                return Entity?.FrequencyType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FrequencyType, value))
                    {
                        Entity.FrequencyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyType);
                }
            }
        }
        public string FrequencyTypeShortCode
        {
            get
            {
                return Entity?.FrequencyTypeShortCode;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.FrequencyTypeShortCode, value))
                    {
                        Entity.FrequencyTypeShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => FrequencyTypeShortCode);
                }
            }
        }
        /// <summary>
        /// The rank id, short code and description work the same way: each setter touches only its
        /// own field and raises only its own notification.
        /// </summary>
        public string ResponsibleRankId
        {
            get
            {
                return Entity?.ResponsibleRankId;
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
        public string ResponsibleRankShortCode
        {
            get
            {
                return Entity?.ResponsibleRankShortCode;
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
        public string ResponsibleRankDescription
        {
            get
            {
                return Entity?.ResponsibleRankDescription;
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
        public string SystemAreaId
        {
            get
            {
                return Entity?.SystemAreaId;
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
        public string RescheduleStatus
        {
            get
            {
                return Entity?.RescheduleStatus;
            }
            set
            {
                if (Entity != null)
                {
                    // Assigning "" over null counts as a change and marks the row dirty, because
                    // Object.Equals treats null and an empty string as different values.
                    if (!Object.Equals(Entity.RescheduleStatus, value))
                    {
                        Entity.RescheduleStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleStatus);
                }
            }
        }
        public string PstId
        {
            get
            {
                return Entity?.PstId;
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
                    RaisePropertyChanged(() => PstId);
                }
            }
        }
        /// <summary>
        /// MlaIndicationTypeId is stored and compared like the other id strings. Its content is not
        /// validated before it reaches the entity.
        /// </summary>
        public string MlaIndicationTypeId
        {
            get
            {
                return Entity?.MlaIndicationTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MlaIndicationTypeId, value))
                    {
                        Entity.MlaIndicationTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MlaIndicationTypeId);
                }
            }
        }
        public bool IsCritical
        {
            get
            {
                // With no entity this reports false rather than null, since the property is a
                // plain bool.
                return Entity?.IsCritical ?? false;
            }
            // Unlike the getter, the setter has no false fallback: without an entity the assigned
            // value is simply dropped.
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed for Object.Equals, which then compares the bool values.
                    // True over true skips the dirty mark, while false over true runs it.
                    if (!Object.Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    // This is reached for every assignment while an entity exists, so a two-way
                    // bound checkbox gets a notification even when the value did not change.
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        public string DwoId
        {
            get
            {
                return Entity?.DwoId;
            }
            set
            {
                if (Entity != null)
                {
                    // Whitespace counts in this comparison: "D1 " over "D1" is a change and marks
                    // the row dirty.
                    if (!Object.Equals(Entity.DwoId, value))
                    {
                        Entity.DwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DwoId);
                }
            }
        }
        public string ParentPtrId
        {
            get
            {
                return Entity?.ParentPtrId;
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
                    RaisePropertyChanged(() => ParentPtrId);
                }
            }
        }
        /// <summary>
        /// This chains with isStartMarkingDirty set to true, so this overload also ends in
        /// OnInitialised.
        /// </summary>
        public ReportWorkdoneDetailListViewModel(ReportWorkdoneDetailList entity, INavigationContext context) : this(entity, context, true)
        {
        }
        /// <summary>
        /// OnInitialised runs only after the base constructor has attached the entity, because
        /// every derived value reads through Entity.
        /// </summary>
        public ReportWorkdoneDetailListViewModel(ReportWorkdoneDetailList entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true) { OnInitialised(); }
        /// <summary>
        /// This chains with isStartMarkingDirty set to true to the constructor that creates a new
        /// ReportWorkdoneDetailList.
        /// </summary>
        public ReportWorkdoneDetailListViewModel(INavigationContext context) : this(context, true)
        {
        }
        /// <summary>
        /// The wrapper creates a fresh entity here, so the derived values are computed from its
        /// initial field values.
        /// </summary>
        public ReportWorkdoneDetailListViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new ReportWorkdoneDetailList(), context, true, isStartMarkingDirty, true) { OnInitialised(); }
        /// <summary>
        /// OnInitialised is not called here. With no entity, LeftHours and Interval stay null and
        /// both overdue flags stay false.
        /// </summary>
        public ReportWorkdoneDetailListViewModel() { }

        #endregion
        /// <summary>
        /// LeftHours is backed by _leftHours rather than Entity, so it can be read and written even
        /// when no entity is wrapped. Nothing in this setter calls AddConditionalIsDirty.
        /// </summary>
        public int? LeftHours
        {
            // The getter reads the field directly, so later changes to the entity's own fields do
            // not alter it until something assigns LeftHours again.
            get => _leftHours;
            // Set receives the field by reference, so this is the only place where the property
            // writes _leftHours.
            set => Set(() => LeftHours, ref _leftHours, value);
        }
        /// <summary>
        /// IsOverDueVisible, IsOverduePeriodVisible and IsOverdue are three separate fields.
        /// Setting one leaves the other two unchanged, so they can disagree unless whoever assigns
        /// them keeps them in line.
        /// </summary>
        public bool IsOverDueVisible
        {
            get => _isOverDueVisible;
            // Like the other field-backed values, this goes through Set. It is independent of
            // IsCritical and of any status string on the entity.
            set => Set(() => IsOverDueVisible, ref _isOverDueVisible, value);
        }
        public bool IsOverduePeriodVisible
        {
            get => _isOverduePeriodVisible;
            // Nothing here makes the two visibility flags exclusive, so both can be true at the
            // same time.
            set => Set(() => IsOverduePeriodVisible, ref _isOverduePeriodVisible, value);
        }
        /// <summary>
        /// Interval is held as a string in _interval. Writing it does not touch any entity field
        /// such as FrequencyType.
        /// </summary>
        public string Interval
        {
            get => _interval;
            // Set writes _interval by reference. No entity setter calls this, so Interval changes
            // only when it is assigned directly.
            set => Set(() => Interval, ref _interval, value);
        }
        /// <summary>
        /// Unlike IsCritical, this flag lives only in _isOverdue and is never written to the
        /// entity.
        /// </summary>
        public bool IsOverdue
        {
            get => _isOverdue;
            // Assigning IsOverdue does not change IsOverDueVisible or IsOverduePeriodVisible; a
            // caller that needs them to follow must set each one.
            set => Set(() => IsOverdue, ref _isOverdue, value);
        }
    }
}
