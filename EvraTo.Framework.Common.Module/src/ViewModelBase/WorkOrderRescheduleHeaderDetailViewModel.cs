/*
 * Wraps a work order reschedule header entity for display and editing, with most properties
 * passing straight through to the entity. Every constructor except the parameterless one ends by
 * calling OnInitialised. That method derives four display values from the entity as it stands at
 * that moment: two range flags from the job interval type key, an interval label such as "500
 * hrs", and a colour for the reschedule status. These values are kept in fields on the view model,
 * not on the entity, and the setters of the properties they come from do not call OnInitialised.
 * Pass-through setters write to the entity only when the value differs, and only then call
 * AddConditionalIsDirty.
 */
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class WorkOrderRescheduleHeaderDetailViewModel : BaseEntityWrapper<WorkOrderRescheduleHeaderDetail>
    {
        /// <summary>
        /// Builds a new entity and passes true as the third base argument, along with the caller's
        /// dirty-marking flag. OnInitialised then works on whatever values a new entity starts
        /// with.
        /// </summary>
        public WorkOrderRescheduleHeaderDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new WorkOrderRescheduleHeaderDetail(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Runs no initialisation, so the range flags stay false, Interval stays null, and
        /// RescheduleStatusKPI keeps the default KPI value until they are set through their
        /// properties.
        /// </summary>
        public WorkOrderRescheduleHeaderDetailViewModel()
        {
        }

        /// <summary>
        /// Wraps an existing entity and leaves the remaining base constructor arguments at their
        /// defaults before deriving the display values.
        /// </summary>
        public WorkOrderRescheduleHeaderDetailViewModel(WorkOrderRescheduleHeaderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Differs from the two-argument form by passing false, the caller's dirty-marking flag and
        /// true to the base constructor.
        /// </summary>
        public WorkOrderRescheduleHeaderDetailViewModel(WorkOrderRescheduleHeaderDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// An empty header, for when no work order is loaded.
        /// </summary>
        public WorkOrderRescheduleHeaderDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context)
            : base(new WorkOrderRescheduleHeaderDetail(), context, true)
        {
            // Like the other fresh-entity constructor, this one works on a new entity, but it
            // leaves the dirty-marking argument at its base default.
            OnInitialised();
        }

        #region Fields
        /// <summary>
        /// Holds the label that OnInitialised builds. It is never written to the entity.
        /// </summary>
        private string _interval;
        /// <summary>
        /// Holds the colour that SetRescheduleStatus derives from RescheduleStatusId during
        /// OnInitialised.
        /// </summary>
        private KPI _rescheduleStatusKPI;
        /// <summary>
        /// Both range flags are set from JobIntervalType during OnInitialised. Both are false for
        /// an interval type that matches neither range key.
        /// </summary>
        private bool _isRunningHoursRange;
        private bool _isCalendarRange;
        #endregion

        #region Properties
        /// <summary>
        /// Every setter ignores edits while no entity is attached and raises the change notice even
        /// when the value is equal.
        /// </summary>
        public int? IntervalValue
        {
            // Returns null when no entity is attached, so bindings get an empty value instead of a
            // null reference error.
            get { return Entity == null ? null : Entity.IntervalValue; }
            set
            {
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares boxed ints by value.
                    // Setting 500 over 500 therefore skips both the write and the
                    // AddConditionalIsDirty call.
                    if (!Equals(Entity.IntervalValue, value))
                    {
                        Entity.IntervalValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalValue);
                }
            }
        }
        public System.DateTime? DueDate
        {
            get { return Entity == null ? null : Entity.DueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DueDate, value))
                    {
                        Entity.DueDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DueDate);
                }
            }
        }
        public int? IntervalToValue
        {
            get { return Entity == null ? null : Entity.IntervalToValue; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IntervalToValue, value))
                    {
                        Entity.IntervalToValue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IntervalToValue);
                }
            }
        }
        public int? RescheduleCount
        {
            get { return Entity == null ? null : Entity.RescheduleCount; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RescheduleCount, value))
                    {
                        Entity.RescheduleCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RescheduleCount);
                }
            }
        }
        public bool? IsCritical
        {
            get { return Entity == null ? null : Entity.IsCritical; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }
        #endregion
        #region Method Implementations
        /// <summary>
        /// Sets the range flags before the interval text because the text format depends on them.
        /// </summary>
        private void OnInitialised()
        {
            // Writes the field directly and raises the notice itself instead of going through the
            // IsRunningHoursRange setter. The entity's JobIntervalType is read through the
            // pass-through property.
            this._isRunningHoursRange = this.JobIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
            this.RaisePropertyChanged(() => this.IsRunningHoursRange);

            // Both flags must be set before the Interval text below is built, because that step
            // reads them through their properties to choose the range format.
            this._isCalendarRange = this.JobIntervalType == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
            this.RaisePropertyChanged(() => this.IsCalendarRange);

            // With no short name or no interval value, Interval keeps its earlier text.
            if (!string.IsNullOrWhiteSpace(this.IntervalTypeShortName) && this.IntervalValue.HasValue)
            {
                // For range types the text reads "500 to 750 hrs"; otherwise it reads "500 hrs". A
                // missing end value leaves a blank before the unit, as in "500 to  hrs".
                this.Interval = (this.IsRunningHoursRange || this.IsCalendarRange) ? this.IntervalValue.ToString() + " to " + this.IntervalToValue.ToString() + " " + this.IntervalTypeShortName.Trim() : this.IntervalValue.ToString() + " " + this.IntervalTypeShortName.Trim();
            }

            // Runs last and reads only RescheduleStatusId, so it does not depend on the range
            // flags or the Interval text.
            this._rescheduleStatusKPI = this.SetRescheduleStatus();
            this.RaisePropertyChanged(() => this.RescheduleStatusKPI);
        }

        /// <summary>
        /// Maps the reschedule status key to a colour: pending and update give amber, accept blue,
        /// will-not-be-accepted purple, and reject red.
        /// </summary>
        private KPI SetRescheduleStatus()
        {
            // Null, empty and whitespace-only keys skip every comparison and fall through to the
            // final amber.
            if (!string.IsNullOrWhiteSpace(this.RescheduleStatusId))
            {
                // The first match wins. For example, a key equal to the Accept key returns Blue
                // without testing the WillNotBeAccepted or Reject keys.
                if (this.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Pending) || this.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Update))
                {
                    return KPI.Amber;
                }
                else if (this.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Accept))
                {
                    return KPI.Blue;
                }
                else if (this.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.WillNotBeAccepted))
                {
                    return KPI.Purple;
                }
                else if (this.RescheduleStatusId == EnumsHelper.GetKeyValue(WorkOrderRescheduleStatus.Reject))
                {
                    return KPI.Red;
                }
            }

            // An empty or unknown status key is shown as amber, the same as pending.
            return KPI.Amber;
        }
        #endregion

        /// <summary>
        /// Stores any text and raises the notice without touching the entity or calling
        /// AddConditionalIsDirty. Editing the label does not change IntervalValue or
        /// IntervalToValue.
        /// </summary>
        public string Interval
        {
            get { return _interval; }
            set
            {
                _interval = value;
                RaisePropertyChanged(() => Interval);
            }
        }

        /// <summary>
        /// A value set here replaces the colour from SetRescheduleStatus and is not checked against
        /// RescheduleStatusId.
        /// </summary>
        public KPI RescheduleStatusKPI
        {
            get { return _rescheduleStatusKPI; }
            set
            {
                _rescheduleStatusKPI = value;
                RaisePropertyChanged(() => RescheduleStatusKPI);
            }
        }

        /// <summary>
        /// Setting either range flag after construction does not rebuild Interval, so the label
        /// keeps the format chosen in OnInitialised.
        /// </summary>
        public bool IsRunningHoursRange
        {
            get { return _isRunningHoursRange; }
            set
            {
                _isRunningHoursRange = value;
                RaisePropertyChanged(() => IsRunningHoursRange);
            }
        }

        public bool IsCalendarRange
        {
            get { return _isCalendarRange; }
            set
            {
                _isCalendarRange = value;
                RaisePropertyChanged(() => IsCalendarRange);
            }
        }

        /// <summary>
        /// For strings, object.Equals compares ordinally and is case-sensitive. Changing "abc" to
        /// "ABC" counts as a change, writes to the entity and calls AddConditionalIsDirty.
        /// </summary>
        public string PorId
        {
            get { return Entity != null ? Entity.PorId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PorId, value))
                    {
                        Entity.PorId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PorId);
                }
            }
        }

        public string DueDateIntervalTypeId
        {
            get { return Entity != null ? Entity.DueDateIntervalTypeId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DueDateIntervalTypeId, value))
                    {
                        Entity.DueDateIntervalTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DueDateIntervalTypeId);
                }
            }
        }

        public string PorRequestId
        {
            get { return Entity != null ? Entity.PorRequestId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PorRequestId, value))
                    {
                        Entity.PorRequestId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PorRequestId);
                }
            }
        }

        /// <summary>
        /// Changing the status here leaves RescheduleStatusKPI as it was, because only
        /// OnInitialised calls SetRescheduleStatus.
        /// </summary>
        public string RescheduleStatusId
        {
            get { return Entity != null ? Entity.RescheduleStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RescheduleStatusId, value))
                    {
                        Entity.RescheduleStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RescheduleStatusId);
                }
            }
        }

        /// <summary>
        /// Interval uses this value trimmed, so " hrs " gives "500 hrs", but the entity keeps the
        /// value with its spaces.
        /// </summary>
        public string IntervalTypeShortName
        {
            get { return Entity != null ? Entity.IntervalTypeShortName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IntervalTypeShortName, value))
                    {
                        Entity.IntervalTypeShortName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IntervalTypeShortName);
                }
            }
        }

        /// <summary>
        /// Changing the type here leaves IsRunningHoursRange, IsCalendarRange and the Interval
        /// format as they were computed at construction.
        /// </summary>
        public string JobIntervalType
        {
            get { return Entity != null ? Entity.JobIntervalType : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.JobIntervalType, value))
                    {
                        Entity.JobIntervalType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.JobIntervalType);
                }
            }
        }

        /// <summary>
        /// A null entity gives null here, and a set is dropped without a change notice, the same as
        /// every other pass-through property.
        /// </summary>
        public string PwoId
        {
            get { return Entity == null ? null : Entity.PwoId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PwoId, value))
                    {
                        Entity.PwoId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PwoId);
                }
            }
        }

        public string GuidelineText
        {
            get { return Entity == null ? null : Entity.GuidelineText; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.GuidelineText, value))
                    {
                        Entity.GuidelineText = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.GuidelineText);
                }
            }
        }

        /// <summary>
        /// Like the other string pass-throughs, a whitespace-only description counts as a value and
        /// is written when it differs from the stored one.
        /// </summary>
        public string Description
        {
            get { return Entity == null ? null : Entity.Description; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// JobName lives only on the view model, not on the entity, and no constructor or
        /// OnInitialised assigns it, so it starts as null.
        /// </summary>
        private string _jobName;

        public string JobName
        {
            get { return _jobName; }
            // Goes through the base Set helper instead of the entity. This setter makes no direct
            // AddConditionalIsDirty call, unlike the pass-through setters.
            set { Set(() => JobName, ref _jobName, value); }
        }
    }
}
