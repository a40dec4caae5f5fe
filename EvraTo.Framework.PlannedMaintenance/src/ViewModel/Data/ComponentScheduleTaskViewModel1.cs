/*
 * Wraps a ComponentScheduleTask entity so a UI can bind to it and edit it, and records when the
 * entity has been changed. Two kinds of bindable property sit side by side. A few values live only
 * in fields of this wrapper. A long set of pass-through properties read and write the wrapped
 * Entity directly. Each pass-through setter runs a Changing hook that may rewrite the value, then
 * writes the entity and marks it dirty only on a real change, runs a Changed hook and raises
 * change notification. OnInitialised builds the wrapper-only interval values from the entity's
 * TaskIntervalValue list, so it must run after Entity is assigned for them to match the entity.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    using System;
    using System.Linq;
    using GalaSoft.MvvmLight;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Vessel;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Entity and AddIsDirty come from the BaseEntityWrapper base. Every pass-through getter
    /// returns its type's default while Entity is null, and every pass-through setter drops the
    /// write in that case.
    /// </summary>
    public class ComponentScheduleTaskViewModel1 : BaseEntityWrapper<ComponentScheduleTask>
    {
        /// <summary>
        /// These fields are wrapper-only: no code here writes them back to Entity, and setting
        /// their properties never calls AddIsDirty, so editing them alone does not mark the entity
        /// as changed.
        /// </summary>
        private string _calendarType;
        private string _calendarTypeId;
        /// <summary>
        /// Non-nullable, so it reads 0 until assigned, unlike the nullable interval fields below.
        /// </summary>
        private int _maxIntervalValue;
        /// <summary>
        /// Display text that OnInitialised fills from a Months or Weeks interval entry; an
        /// IntervalValue of 3 on a Months entry gives "3 month(s)", and a null IntervalValue leaves
        /// it null.
        /// </summary>
        private string _calendar;
        private bool _isApproverRequired;
        /// <summary>
        /// Lower bound of the running-hours interval. OnInitialised copies IntervalValue into this
        /// field and IntervalToValue into _runningHoursTo from the same entry, and either one may
        /// be null.
        /// </summary>
        private int? _runningHoursForm;
        private int? _runningHoursTo;
        /// <summary>
        /// OnInitialised copies these from the Revolutions and Events interval entries. They keep
        /// their earlier value when the entity has no such entry.
        /// </summary>
        private int? _revolution;
        private int? _events;

        /// <summary>
        /// Wrapper-only properties go through the inherited Set helper with a property expression,
        /// which stores the field and notifies bindings for this name when the value changes; no
        /// Changing or Changed hooks run for them.
        /// </summary>
        public string CalendarType
        {
            get { return _calendarType; }
            set { Set(() => this.CalendarType, ref _calendarType, value); }
        }

        public string CalendarTypeId
        {
            get { return _calendarTypeId; }
            set { Set(() => this.CalendarTypeId, ref _calendarTypeId, value); }
        }

        public int MaxIntervalValue
        {
            get { return _maxIntervalValue; }
            set { Set(() => this.MaxIntervalValue, ref _maxIntervalValue, value); }
        }

        public string Calendar
        {
            get { return _calendar; }
            set { Set(() => this.Calendar, ref _calendar, value); }
        }

        /// <summary>
        /// A local flag only; it is not linked to ApproverRankId or the other approver fields on
        /// the entity, and setting one does not change the others.
        /// </summary>
        public bool IsApproverRequired
        {
            get { return _isApproverRequired; }
            set { Set(() => this.IsApproverRequired, ref _isApproverRequired, value); }
        }

        public int? RunningHoursForm
        {
            get { return _runningHoursForm; }
            set { Set(() => this.RunningHoursForm, ref _runningHoursForm, value); }
        }

        public int? RunningHoursTo
        {
            get { return _runningHoursTo; }
            set { Set(() => this.RunningHoursTo, ref _runningHoursTo, value); }
        }

        public int? Revolution
        {
            get { return _revolution; }
            set { Set(() => this.Revolution, ref _revolution, value); }
        }

        public int? Events
        {
            get { return _events; }
            set { Set(() => this.Events, ref _events, value); }
        }

        /// <summary>
        /// While Entity is null the setter returns before the hook or any notification, so the
        /// assignment is lost and bindings keep showing null. OnPjbIdChanging gets the value by
        /// ref, so it can replace the input before the comparison that decides whether the entity
        /// is written. For example, setting the same id twice writes and dirties the entity once
        /// but raises PropertyChanged both times.
        /// </summary>
        public string PjbId
        {
            get { return Entity == null ? default(string) : Entity.PjbId; }
            set
            {
                if (Entity == null) return;
                OnPjbIdChanging(ref value);
                if (!object.Equals(Entity.PjbId,value))
                {
                    Entity.PjbId = value;
                    AddIsDirty();
                    OnPjbIdChanged();
                }
                // Raised even when nothing changed, so a bound control re-reads the entity's
                // value, for example after the Changing hook replaced the input with the current
                // value.
                this.RaisePropertyChanged(() => PjbId);
            }
        }

        public string PstId
        {
            get { return Entity == null ? default(string) : Entity.PstId; }
            set
            {
                if (Entity == null) return;
                OnPstIdChanging(ref value);
                if (!object.Equals(Entity.PstId,value))
                {
                    Entity.PstId = value;
                    AddIsDirty();
                    OnPstIdChanged();
                }
                this.RaisePropertyChanged(() => PstId);
            }
        }

        public string PgrId
        {
            get { return Entity == null ? default(string) : Entity.PgrId; }
            set
            {
                if (Entity == null) return;
                OnPgrIdChanging(ref value);
                if (!object.Equals(Entity.PgrId,value))
                {
                    Entity.PgrId = value;
                    AddIsDirty();
                    OnPgrIdChanged();
                }
                this.RaisePropertyChanged(() => PgrId);
            }
        }

        /// <summary>
        /// For strings object.Equals uses ordinal, case-sensitive comparison, so changing "Pump" to
        /// "pump" counts as a change and marks the entity dirty.
        /// </summary>
        public string JobName
        {
            get { return Entity == null ? default(string) : Entity.JobName; }
            set
            {
                if (Entity == null) return;
                OnJobNameChanging(ref value);
                if (!object.Equals(Entity.JobName,value))
                {
                    Entity.JobName = value;
                    AddIsDirty();
                    OnJobNameChanged();
                }
                this.RaisePropertyChanged(() => JobName);
            }
        }

        /// <summary>
        /// JobTypeId and JobTypeShortCode are separate entity fields. Neither setter updates the
        /// other, so they stay consistent only if both are set.
        /// </summary>
        public string JobTypeId
        {
            get { return Entity == null ? default(string) : Entity.JobTypeId; }
            set
            {
                if (Entity == null) return;
                OnJobTypeIdChanging(ref value);
                if (!object.Equals(Entity.JobTypeId,value))
                {
                    Entity.JobTypeId = value;
                    AddIsDirty();
                    OnJobTypeIdChanged();
                }
                this.RaisePropertyChanged(() => JobTypeId);
            }
        }

        public string JobTypeShortCode
        {
            get { return Entity == null ? default(string) : Entity.JobTypeShortCode; }
            set
            {
                if (Entity == null) return;
                OnJobTypeShortCodeChanging(ref value);
                if (!object.Equals(Entity.JobTypeShortCode,value))
                {
                    Entity.JobTypeShortCode = value;
                    AddIsDirty();
                    OnJobTypeShortCodeChanged();
                }
                this.RaisePropertyChanged(() => JobTypeShortCode);
            }
        }

        /// <summary>
        /// OnInitialised does not read JobIntervalTypeId or JobIntervalType; it works from
        /// TaskIntervalValue. Changing these does not refresh Calendar or the running-hours values.
        /// </summary>
        public string JobIntervalTypeId
        {
            get { return Entity == null ? default(string) : Entity.JobIntervalTypeId; }
            set
            {
                if (Entity == null) return;
                OnJobIntervalTypeIdChanging(ref value);
                if (!object.Equals(Entity.JobIntervalTypeId,value))
                {
                    Entity.JobIntervalTypeId = value;
                    AddIsDirty();
                    OnJobIntervalTypeIdChanged();
                }
                this.RaisePropertyChanged(() => JobIntervalTypeId);
            }
        }

        public string JobIntervalType
        {
            get { return Entity == null ? default(string) : Entity.JobIntervalType; }
            set
            {
                if (Entity == null) return;
                OnJobIntervalTypeChanging(ref value);
                if (!object.Equals(Entity.JobIntervalType,value))
                {
                    Entity.JobIntervalType = value;
                    AddIsDirty();
                    OnJobIntervalTypeChanged();
                }
                this.RaisePropertyChanged(() => JobIntervalType);
            }
        }

        /// <summary>
        /// Nullable, so object.Equals compares the boxed values: setting null over null is no
        /// change, while null over false is a change and dirties the entity.
        /// </summary>
        public bool? IsCritical
        {
            get { return Entity == null ? default(bool?) : Entity.IsCritical; }
            set
            {
                if (Entity == null) return;
                OnIsCriticalChanging(ref value);
                if (!object.Equals(Entity.IsCritical,value))
                {
                    Entity.IsCritical = value;
                    AddIsDirty();
                    OnIsCriticalChanged();
                }
                this.RaisePropertyChanged(() => IsCritical);
            }
        }

        /// <summary>
        /// Id and display name are stored as independent fields, like the rank and staff-type pairs
        /// below; the setters never derive one from the other.
        /// </summary>
        public string ResponsibleDepartmentId
        {
            get { return Entity == null ? default(string) : Entity.ResponsibleDepartmentId; }
            set
            {
                if (Entity == null) return;
                OnResponsibleDepartmentIdChanging(ref value);
                if (!object.Equals(Entity.ResponsibleDepartmentId,value))
                {
                    Entity.ResponsibleDepartmentId = value;
                    AddIsDirty();
                    OnResponsibleDepartmentIdChanged();
                }
                this.RaisePropertyChanged(() => ResponsibleDepartmentId);
            }
        }

        public string ResponsibleDepartment
        {
            get { return Entity == null ? default(string) : Entity.ResponsibleDepartment; }
            set
            {
                if (Entity == null) return;
                OnResponsibleDepartmentChanging(ref value);
                if (!object.Equals(Entity.ResponsibleDepartment,value))
                {
                    Entity.ResponsibleDepartment = value;
                    AddIsDirty();
                    OnResponsibleDepartmentChanged();
                }
                this.RaisePropertyChanged(() => ResponsibleDepartment);
            }
        }

        public string ResponsibleRankId
        {
            get { return Entity == null ? default(string) : Entity.ResponsibleRankId; }
            set
            {
                if (Entity == null) return;
                OnResponsibleRankIdChanging(ref value);
                if (!object.Equals(Entity.ResponsibleRankId,value))
                {
                    Entity.ResponsibleRankId = value;
                    AddIsDirty();
                    OnResponsibleRankIdChanged();
                }
                this.RaisePropertyChanged(() => ResponsibleRankId);
            }
        }

        public string ResponsibleRank
        {
            get { return Entity == null ? default(string) : Entity.ResponsibleRank; }
            set
            {
                if (Entity == null) return;
                OnResponsibleRankChanging(ref value);
                if (!object.Equals(Entity.ResponsibleRank,value))
                {
                    Entity.ResponsibleRank = value;
                    AddIsDirty();
                    OnResponsibleRankChanged();
                }
                this.RaisePropertyChanged(() => ResponsibleRank);
            }
        }

        public string ResponsibleRankShortCode
        {
            get { return Entity == null ? default(string) : Entity.ResponsibleRankShortCode; }
            set
            {
                if (Entity == null) return;
                OnResponsibleRankShortCodeChanging(ref value);
                if (!object.Equals(Entity.ResponsibleRankShortCode,value))
                {
                    Entity.ResponsibleRankShortCode = value;
                    AddIsDirty();
                    OnResponsibleRankShortCodeChanged();
                }
                this.RaisePropertyChanged(() => ResponsibleRankShortCode);
            }
        }

        /// <summary>
        /// The approver rank fields are plain entity values. Setting them does not change the
        /// wrapper-only IsApproverRequired flag.
        /// </summary>
        public string ApproverRankId
        {
            get { return Entity == null ? default(string) : Entity.ApproverRankId; }
            set
            {
                if (Entity == null) return;
                OnApproverRankIdChanging(ref value);
                if (!object.Equals(Entity.ApproverRankId,value))
                {
                    Entity.ApproverRankId = value;
                    AddIsDirty();
                    OnApproverRankIdChanged();
                }
                this.RaisePropertyChanged(() => ApproverRankId);
            }
        }

        public string ApproverRank
        {
            get { return Entity == null ? default(string) : Entity.ApproverRank; }
            set
            {
                if (Entity == null) return;
                OnApproverRankChanging(ref value);
                if (!object.Equals(Entity.ApproverRank,value))
                {
                    Entity.ApproverRank = value;
                    AddIsDirty();
                    OnApproverRankChanged();
                }
                this.RaisePropertyChanged(() => ApproverRank);
            }
        }

        public string ApproverRankShortCode
        {
            get { return Entity == null ? default(string) : Entity.ApproverRankShortCode; }
            set
            {
                if (Entity == null) return;
                OnApproverRankShortCodeChanging(ref value);
                if (!object.Equals(Entity.ApproverRankShortCode,value))
                {
                    Entity.ApproverRankShortCode = value;
                    AddIsDirty();
                    OnApproverRankShortCodeChanged();
                }
                this.RaisePropertyChanged(() => ApproverRankShortCode);
            }
        }

        public string StaffTypeId
        {
            get { return Entity == null ? default(string) : Entity.StaffTypeId; }
            set
            {
                if (Entity == null) return;
                OnStaffTypeIdChanging(ref value);
                if (!object.Equals(Entity.StaffTypeId,value))
                {
                    Entity.StaffTypeId = value;
                    AddIsDirty();
                    OnStaffTypeIdChanged();
                }
                this.RaisePropertyChanged(() => StaffTypeId);
            }
        }

        public string StaffType
        {
            get { return Entity == null ? default(string) : Entity.StaffType; }
            set
            {
                if (Entity == null) return;
                OnStaffTypeChanging(ref value);
                if (!object.Equals(Entity.StaffType,value))
                {
                    Entity.StaffType = value;
                    AddIsDirty();
                    OnStaffTypeChanged();
                }
                this.RaisePropertyChanged(() => StaffType);
            }
        }

        /// <summary>
        /// Not nullable, so with no Entity the getter returns DateTime.MinValue, which a binding
        /// shows as a real date rather than an empty one.
        /// </summary>
        public System.DateTime LastCompleteDate
        {
            get { return Entity == null ? default(System.DateTime) : Entity.LastCompleteDate; }
            set
            {
                if (Entity == null) return;
                OnLastCompleteDateChanging(ref value);
                // DateTime equality compares ticks only, so a value with the same ticks but a
                // different Kind counts as unchanged and is not written.
                if (!object.Equals(Entity.LastCompleteDate,value))
                {
                    Entity.LastCompleteDate = value;
                    AddIsDirty();
                    OnLastCompleteDateChanged();
                }
                this.RaisePropertyChanged(() => LastCompleteDate);
            }
        }

        /// <summary>
        /// These last-done counters are separate from RunningHoursForm, Revolution and Events;
        /// OnInitialised does not read or set them.
        /// </summary>
        public int? LastRunningHours
        {
            get { return Entity == null ? default(int?) : Entity.LastRunningHours; }
            set
            {
                if (Entity == null) return;
                OnLastRunningHoursChanging(ref value);
                if (!object.Equals(Entity.LastRunningHours,value))
                {
                    Entity.LastRunningHours = value;
                    AddIsDirty();
                    OnLastRunningHoursChanged();
                }
                this.RaisePropertyChanged(() => LastRunningHours);
            }
        }

        public int? LastRevolution
        {
            get { return Entity == null ? default(int?) : Entity.LastRevolution; }
            set
            {
                if (Entity == null) return;
                OnLastRevolutionChanging(ref value);
                if (!object.Equals(Entity.LastRevolution,value))
                {
                    Entity.LastRevolution = value;
                    AddIsDirty();
                    OnLastRevolutionChanged();
                }
                this.RaisePropertyChanged(() => LastRevolution);
            }
        }

        public int? LastEvent
        {
            get { return Entity == null ? default(int?) : Entity.LastEvent; }
            set
            {
                if (Entity == null) return;
                OnLastEventChanging(ref value);
                if (!object.Equals(Entity.LastEvent,value))
                {
                    Entity.LastEvent = value;
                    AddIsDirty();
                    OnLastEventChanged();
                }
                this.RaisePropertyChanged(() => LastEvent);
            }
        }

        public string ToleranceTypeId
        {
            get { return Entity == null ? default(string) : Entity.ToleranceTypeId; }
            set
            {
                if (Entity == null) return;
                OnToleranceTypeIdChanging(ref value);
                if (!object.Equals(Entity.ToleranceTypeId,value))
                {
                    Entity.ToleranceTypeId = value;
                    AddIsDirty();
                    OnToleranceTypeIdChanged();
                }
                this.RaisePropertyChanged(() => ToleranceTypeId);
            }
        }

        public string ToleranceType
        {
            get { return Entity == null ? default(string) : Entity.ToleranceType; }
            set
            {
                if (Entity == null) return;
                OnToleranceTypeChanging(ref value);
                if (!object.Equals(Entity.ToleranceType,value))
                {
                    Entity.ToleranceType = value;
                    AddIsDirty();
                    OnToleranceTypeChanged();
                }
                this.RaisePropertyChanged(() => ToleranceType);
            }
        }

        /// <summary>
        /// ToleranceValue and ToleranceToValue are written independently, and either may be null on
        /// its own.
        /// </summary>
        public int? ToleranceValue
        {
            get { return Entity == null ? default(int?) : Entity.ToleranceValue; }
            set
            {
                if (Entity == null) return;
                OnToleranceValueChanging(ref value);
                if (!object.Equals(Entity.ToleranceValue,value))
                {
                    Entity.ToleranceValue = value;
                    AddIsDirty();
                    OnToleranceValueChanged();
                }
                this.RaisePropertyChanged(() => ToleranceValue);
            }
        }

        public int? ToleranceToValue
        {
            get { return Entity == null ? default(int?) : Entity.ToleranceToValue; }
            set
            {
                if (Entity == null) return;
                OnToleranceToValueChanging(ref value);
                if (!object.Equals(Entity.ToleranceToValue,value))
                {
                    Entity.ToleranceToValue = value;
                    AddIsDirty();
                    OnToleranceToValueChanged();
                }
                this.RaisePropertyChanged(() => ToleranceToValue);
            }
        }

        /// <summary>
        /// Setting this only changes the flag on the entity and marks it dirty; nothing in this
        /// class removes the entity or the wrapper.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity == null ? default(bool) : Entity.IsDeleted; }
            set
            {
                if (Entity == null) return;
                OnIsDeletedChanging(ref value);
                if (!object.Equals(Entity.IsDeleted,value))
                {
                    Entity.IsDeleted = value;
                    AddIsDirty();
                    OnIsDeletedChanged();
                }
                this.RaisePropertyChanged(() => IsDeleted);
            }
        }

        /// <summary>
        /// Assigning null clears the stored due date and counts as a change when a date was
        /// present.
        /// </summary>
        public DateTime? NextDueDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.NextDueDate; }
            set
            {
                if (Entity == null) return;
                OnNextDueDateChanging(ref value);
                if (!object.Equals(Entity.NextDueDate,value))
                {
                    Entity.NextDueDate = value;
                    AddIsDirty();
                    OnNextDueDateChanged();
                }
                this.RaisePropertyChanged(() => NextDueDate);
            }
        }

        public string NextDueDateIntervalType
        {
            get { return Entity == null ? default(string) : Entity.NextDueDateIntervalType; }
            set
            {
                if (Entity == null) return;
                OnNextDueDateIntervalTypeChanging(ref value);
                if (!object.Equals(Entity.NextDueDateIntervalType,value))
                {
                    Entity.NextDueDateIntervalType = value;
                    AddIsDirty();
                    OnNextDueDateIntervalTypeChanged();
                }
                this.RaisePropertyChanged(() => NextDueDateIntervalType);
            }
        }

        /// <summary>
        /// Empty; no code in this class calls it.
        /// </summary>
        public void OnCreated()
        {
        }

        /// <summary>
        /// Fills the wrapper-only interval properties from the entity's TaskIntervalValue entries.
        /// It does nothing when Entity or the list is null or empty, and it never resets the
        /// properties first, so values set by an earlier call stay when no matching entry is found.
        /// </summary>
        public void OnInitialised()
        {
            // Guards against a missing entity and a null list; Any() then skips the loop for an
            // empty one.
            if (Entity != null && Entity.TaskIntervalValue != null && Entity.TaskIntervalValue.Any())
            {
                // Entries are handled in list order and each assignment overwrites the last. With
                // both a Months and a Weeks entry, Calendar ends up with the text of whichever
                // comes later.
                foreach (var taskItervalValue in Entity.TaskIntervalValue)
                {
                    // EnumsHelper.GetKeyValue turns each JobIntervalType member into the key
                    // stored in PjiId, so an entry matches only when its key equals the enum
                    // member's key.
                    if (taskItervalValue.PjiId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.Months))
                    {
                        // For a non-null IntervalValue the number is concatenated with the unit
                        // text, so 6 gives "6 month(s)". A null value clears Calendar instead of
                        // producing " month(s)".
                        Calendar = taskItervalValue.IntervalValue == null ? null : taskItervalValue.IntervalValue + " month(s)";
                    }
                    else if (taskItervalValue.PjiId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.Weeks))
                    {
                        Calendar = taskItervalValue.IntervalValue == null ? null : taskItervalValue.IntervalValue + " week(s)";
                    }

                    // A separate if chain from the calendar one, so every entry is tested against
                    // both chains. Each assignment goes through the property setter and raises
                    // change notification.
                    if (taskItervalValue.PjiId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.RunningHours))
                    {
                        // Both bounds come from the one RunningHours entry. If that entry has no
                        // IntervalToValue, RunningHoursTo becomes null even if it held a value
                        // before.
                        RunningHoursForm = taskItervalValue.IntervalValue;
                        RunningHoursTo = taskItervalValue.IntervalToValue;
                    }
                    else if (taskItervalValue.PjiId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.Revolutions))
                    {
                        // Only IntervalValue is read for revolutions and events; their
                        // IntervalToValue is ignored.
                        Revolution = taskItervalValue.IntervalValue;
                    }
                    else if (taskItervalValue.PjiId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType.Events))
                    {
                        Events = taskItervalValue.IntervalValue;
                    }
                }
            }
        }

        #region Change Hooks

        /// <summary>
        /// Empty hooks called by the pass-through setters above. Each Changing hook gets the
        /// incoming value by ref before the equality check and can replace it. Each Changed hook
        /// runs only after the entity field is written and AddIsDirty has been called.
        /// </summary>
        public void OnPjbIdChanging(ref string value) { }
        public void OnPjbIdChanged() { }

        public void OnPstIdChanging(ref string value) { }
        public void OnPstIdChanged() { }

        public void OnPgrIdChanging(ref string value) { }
        public void OnPgrIdChanged() { }

        public void OnJobNameChanging(ref string value) { }
        public void OnJobNameChanged() { }

        public void OnJobTypeIdChanging(ref string value) { }
        public void OnJobTypeIdChanged() { }

        public void OnJobTypeShortCodeChanging(ref string value) { }
        public void OnJobTypeShortCodeChanged() { }

        public void OnJobIntervalTypeIdChanging(ref string value) { }
        public void OnJobIntervalTypeIdChanged() { }

        public void OnJobIntervalTypeChanging(ref string value) { }
        public void OnJobIntervalTypeChanged() { }

        public void OnIsCriticalChanging(ref bool? value) { }
        public void OnIsCriticalChanged() { }

        public void OnResponsibleDepartmentIdChanging(ref string value) { }
        public void OnResponsibleDepartmentIdChanged() { }

        public void OnResponsibleDepartmentChanging(ref string value) { }
        public void OnResponsibleDepartmentChanged() { }

        public void OnResponsibleRankIdChanging(ref string value) { }
        public void OnResponsibleRankIdChanged() { }

        public void OnResponsibleRankChanging(ref string value) { }
        public void OnResponsibleRankChanged() { }

        public void OnResponsibleRankShortCodeChanging(ref string value) { }
        public void OnResponsibleRankShortCodeChanged() { }

        public void OnApproverRankIdChanging(ref string value) { }
        public void OnApproverRankIdChanged() { }

        public void OnApproverRankChanging(ref string value) { }
        public void OnApproverRankChanged() { }

        public void OnApproverRankShortCodeChanging(ref string value) { }
        public void OnApproverRankShortCodeChanged() { }

        public void OnStaffTypeIdChanging(ref string value) { }
        public void OnStaffTypeIdChanged() { }

        public void OnStaffTypeChanging(ref string value) { }
        public void OnStaffTypeChanged() { }

        /// <summary>
        /// This hook takes a non-nullable DateTime, matching LastCompleteDate, so it cannot pass
        /// null on to the entity.
        /// </summary>
        public void OnLastCompleteDateChanging(ref System.DateTime value) { }
        public void OnLastCompleteDateChanged() { }

        public void OnLastRunningHoursChanging(ref int? value) { }
        public void OnLastRunningHoursChanged() { }

        public void OnLastRevolutionChanging(ref int? value) { }
        public void OnLastRevolutionChanged() { }

        public void OnLastEventChanging(ref int? value) { }
        public void OnLastEventChanged() { }

        public void OnToleranceTypeIdChanging(ref string value) { }
        public void OnToleranceTypeIdChanged() { }

        public void OnToleranceTypeChanging(ref string value) { }
        public void OnToleranceTypeChanged() { }

        public void OnToleranceValueChanging(ref int? value) { }
        public void OnToleranceValueChanged() { }

        public void OnToleranceToValueChanging(ref int? value) { }
        public void OnToleranceToValueChanged() { }

        /// <summary>
        /// Runs before the IsDeleted comparison; setting value back to the entity's current flag
        /// here stops the write and the dirty mark.
        /// </summary>
        public void OnIsDeletedChanging(ref bool value) { }
        public void OnIsDeletedChanged() { }

        /// <summary>
        /// Receives the nullable due date, so null reaches this hook before the entity is cleared.
        /// </summary>
        public void OnNextDueDateChanging(ref System.DateTime? value) { }
        public void OnNextDueDateChanged() { }

        /// <summary>
        /// Last hook pair, called from the NextDueDateIntervalType setter in the same
        /// Changing-then-Changed order as all the others.
        /// </summary>
        public void OnNextDueDateIntervalTypeChanging(ref string value) { }
        public void OnNextDueDateIntervalTypeChanged() { }


        #endregion Change Hooks
    }
}
