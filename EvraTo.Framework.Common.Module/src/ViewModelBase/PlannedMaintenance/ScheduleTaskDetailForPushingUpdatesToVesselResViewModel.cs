/*
 * Wraps a schedule-task entity so a view can edit its last-completion and due-date fields and show
 * its maintenance interval. The date and counter properties write through to Entity with dirty
 * tracking and partial hooks, while the interval display values and flags live only in this view
 * model. SetIntervalVisibilities turns JobIntervalTypeId into one flag per interval type.
 * SetScheduleTaskIntervalValues then reads those flags to choose which non-deleted interval
 * records on the entity become Calendar, Counter, running-hour, revolution, event and range
 * values. It ends by calling UpdateCompletionCountersVisibility, which uses those values and the
 * entity's counter flags to decide which completion counters are visible. The private fields below
 * are shared by these steps, so the flags must be set before the values are read.
 */
using System;
using System.Linq;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.CustomViewModels;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.PlannedMaintenance
{
    public partial class ScheduleTaskDetailForPushingUpdatesToVesselResViewModel : BaseEntityWrapper<ScheduleTaskDetailForPushingUpdatesToVesselRes>
    {
        #region Properties

        public Action OnSelected;
        /// <summary>
        /// Backing value for the IsSelected notification that SetIsSelected raises. It is written
        /// without any dirty marking.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// These are derived from Entity.TaskIntervalValues by SetScheduleTaskIntervalValues. Their
        /// public setters only store and notify. They neither touch Entity nor call
        /// AddConditionalIsDirty.
        /// </summary>
        private int? _runningHoursValue;
        private int? _revolutionValue;
        private int? _runningHoursFromValue;
        private int? _runningHoursToValue;
        private int? _eventsValue;

        /// <summary>
        /// Written only by UpdateCompletionCountersVisibility or by callers. When its guard fails
        /// they keep whatever they last held.
        /// </summary>
        private bool _isRunningHoursVisible;
        private bool _isRevolutionVisible;
        private bool _isEventsVisible;

        /// <summary>
        /// One flag per interval type, set by SetIntervalVisibilities. For a Counter id only
        /// IsCounterBased is true. CalendarOrMultipleCounters is the one id that sets two,
        /// IsCalendarBased and IsMultipleCounter.
        /// </summary>
        private bool _isCalendarBased;
        private bool _isCounterBased;
        private bool _isMultipleCounter;
        private bool _isCalendarVsSingleCounter;
        private bool _isRunningHoursRange;
        private bool _isCalendarRange;

        /// <summary>
        /// Calendar range ends, the single calendar and counter values, and the unit letter ("M" or
        /// "W") taken from the matched Months or Weeks record.
        /// </summary>
        private int? _calendarFromValue;
        private int? _calendarToValue;
        private int? _calendar;
        private int? _counter;
        private string _calendarName;

        /// <summary>
        /// The Changing hook may replace the value by ref before the comparison. PropertyChanged is
        /// raised even when nothing changed, but the dirty flag and the Changed hook fire only on a
        /// real change. The other setters below follow the same pattern.
        /// </summary>
        public DateTime? LastCompletedDate
        {
            get => Entity?.LastCompletedDate;
            set
            {
                // With no Entity the getter yields null and the setter drops the value without
                // raising any notification.
                if (Entity != null)
                {
                    OnLastCompletedDateChanging(ref value);
                    // Object.Equals compares the boxed nullables by value, so two nulls or two
                    // equal dates count as unchanged. The comparison uses the value after the
                    // Changing hook may have replaced it.
                    if (!Equals(Entity.LastCompletedDate, value))
                    {
                        Entity.LastCompletedDate = value;
                        AddConditionalIsDirty();
                        // The Changed hook runs only after the entity holds the new value and
                        // AddConditionalIsDirty has been called.
                        OnLastCompletedDateChanged();
                    }

                    RaisePropertyChanged(() => LastCompletedDate);
                }
            }
        }

        public int? LastRunningHours
        {
            get => Entity?.LastRunningHours;
            set
            {
                if (Entity != null)
                {
                    OnLastRunningHoursChanging(ref value);
                    if (!Equals(Entity.LastRunningHours, value))
                    {
                        Entity.LastRunningHours = value;
                        AddConditionalIsDirty();
                        OnLastRunningHoursChanged();
                    }

                    RaisePropertyChanged(() => LastRunningHours);
                }
            }
        }

        public int? LastRevolution
        {
            get => Entity?.LastRevolution;
            set
            {
                if (Entity != null)
                {
                    OnLastRevolutionChanging(ref value);
                    if (!Equals(Entity.LastRevolution, value))
                    {
                        Entity.LastRevolution = value;
                        AddConditionalIsDirty();
                        OnLastRevolutionChanged();
                    }

                    RaisePropertyChanged(() => LastRevolution);
                }
            }
        }

        public int? LastEvent
        {
            get => Entity?.LastEvent;
            set
            {
                if (Entity != null)
                {
                    OnLastEventChanging(ref value);
                    if (!Equals(Entity.LastEvent, value))
                    {
                        Entity.LastEvent = value;
                        AddConditionalIsDirty();
                        OnLastEventChanged();
                    }

                    RaisePropertyChanged(() => LastEvent);
                }
            }
        }

        public DateTime? NextDueDate
        {
            get => Entity?.NextDueDate;
            set
            {
                if (Entity != null)
                {
                    OnNextDueDateChanging(ref value);
                    if (!Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        AddConditionalIsDirty();
                        OnNextDueDateChanged();
                    }

                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }

        public DateTime? FromRangeDueDate
        {
            get => Entity?.FromRangeDueDate;
            set
            {
                if (Entity != null)
                {
                    OnFromRangeDueDateChanging(ref value);
                    if (!Equals(Entity.FromRangeDueDate, value))
                    {
                        Entity.FromRangeDueDate = value;
                        AddConditionalIsDirty();
                        OnFromRangeDueDateChanged();
                    }

                    RaisePropertyChanged(() => FromRangeDueDate);
                }
            }
        }

        /// <summary>
        /// Unlike the properties above there are no Changing or Changed hooks. Changing this id
        /// does not recompute the type flags, interval values or visibilities.
        /// SetIntervalVisibilities and SetScheduleTaskIntervalValues must be called again for that.
        /// </summary>
        public string JobIntervalTypeId
        {
            get
            {
                // Equivalent to Entity?.JobIntervalTypeId.
                return (Entity == null) ? default(string) : Entity.JobIntervalTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!(Object.Equals(Entity.JobIntervalTypeId, value)))
                    {
                        Entity.JobIntervalTypeId = value;
                        this.AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => JobIntervalTypeId);
                }
            }
        }

        #endregion

        #region Functions

        /// <summary>
        /// Sets one flag per interval type from JobIntervalTypeId. SetScheduleTaskIntervalValues
        /// reads these flags, so this must run before it.
        /// </summary>
        private void SetIntervalVisibilities()
        {
            // These are plain string equality checks against each enum's key value. A null or
            // unrecognised id leaves every flag false.
            IsCalendarBased = JobIntervalTypeId == ScheduleJobIntervalType.Calendar.GetKeyValue();
            IsCalendarVsSingleCounter = JobIntervalTypeId == ScheduleJobIntervalType.CalendarVsSingleCounter.GetKeyValue();
            IsCounterBased = JobIntervalTypeId == ScheduleJobIntervalType.Counter.GetKeyValue();
            IsMultipleCounter = JobIntervalTypeId == ScheduleJobIntervalType.MultipleCounter.GetKeyValue();
            IsRunningHoursRange = JobIntervalTypeId == ScheduleJobIntervalType.RunningHoursRange.GetKeyValue();
            IsCalendarRange = JobIntervalTypeId == ScheduleJobIntervalType.CalendarRange.GetKeyValue();
            // AutoGenerate has to come after the plain equality checks. Those checks have just set
            // every flag to false for it, and this block turns on both the calendar and
            // multiple-counter paths.
            if (JobIntervalTypeId == ScheduleJobIntervalType.CalendarOrMultipleCounters.GetKeyValue())
            {
                // Each flag setter raises PropertyChanged, so these two flags notify twice in one
                // call, first false and then true.
                IsCalendarBased = true;
                IsMultipleCounter = true;
            }
        }

        /// <summary>
        /// Entity is dereferenced without a null check, so it must be set before this is called. A
        /// field whose match is not found keeps its earlier value rather than being cleared.
        /// </summary>
        public void SetScheduleTaskIntervalValues()
        {
            // Calendar-vs-single-counter fills both Calendar here and Counter below.
            if (IsCalendarBased || IsCalendarVsSingleCounter)
            {
                // Records flagged IsDeleted are skipped. When several Months or Weeks records
                // remain, the first in list order wins.
                var calendarObj = Entity.TaskIntervalValues != null
                    ? Entity.TaskIntervalValues.FirstOrDefault(interval => !interval.IsDeleted &&
                                                                           (interval.PjiId == JobIntervalType.Months.GetKeyValue() ||
                                                                            interval.PjiId == JobIntervalType.Weeks.GetKeyValue()))
                    : null;
                if (calendarObj != null)
                {
                    // This writes the backing field and raises the notification directly, which
                    // has the same effect as the Calendar setter.
                    _calendar = calendarObj.IntervalValue;
                    RaisePropertyChanged(() => Calendar);
                    // The filter only admits Months or Weeks, so any match that is not Months is
                    // Weeks.
                    _calendarName = calendarObj.PjiId == JobIntervalType.Months.GetKeyValue() ? "M" : "W";
                    RaisePropertyChanged(() => CalendarName);
                    // This writes a flag back onto the matched interval record, changing the
                    // entity's own list as well as this view model.
                    calendarObj.IsCalenderBased = true;
                }
            }

            // For CalendarVsSingleCounter both blocks run. With a Months record of 6 and a
            // TimeInterval record of 500, Calendar becomes 6, CalendarName becomes "M" and Counter
            // becomes 500.
            if (IsCalendarVsSingleCounter || IsCounterBased)
            {
                // Only the first non-deleted revolution, time or event interval is used. With more
                // than one, list order decides which becomes Counter.
                var counterObj = Entity.TaskIntervalValues != null
                    ? Entity.TaskIntervalValues.FirstOrDefault(interval => !interval.IsDeleted
                                                                           && (interval.PjiId == JobIntervalType.RevolutionInterval.GetKeyValue()
                                                                               || interval.PjiId == JobIntervalType.TimeInterval.GetKeyValue()
                                                                               || interval.PjiId == JobIntervalType.EventInterval.GetKeyValue()))
                    : null;
                if (counterObj != null)
                {
                    _counter = counterObj.IntervalValue;
                    RaisePropertyChanged(() => Counter);
                }
            }

            // This is filled for every interval type, not only counter ones. It becomes null when
            // there is no non-deleted time interval or when TaskIntervalValues is null.
            _runningHoursValue = Entity.TaskIntervalValues?.Where(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.TimeInterval.GetKeyValue())
                .Select(interval => interval.IntervalValue)
                .FirstOrDefault();
            RaisePropertyChanged(() => RunningHoursValue);

            // Unlike Calendar, Counter and EventsValue, these two values are overwritten on every
            // call, whether or not a matching record exists.
            _revolutionValue = Entity.TaskIntervalValues?.Where(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.RevolutionInterval.GetKeyValue())
                .Select(interval => interval.IntervalValue)
                .FirstOrDefault();
            RaisePropertyChanged(() => RevolutionValue);

            if (IsRunningHoursRange)
            {
                // From and To both come from the same first non-deleted time interval record,
                // using IntervalValue and IntervalToValue. For a record of 500 to 750, From is 500
                // and To is 750.
                _runningHoursFromValue = Entity.TaskIntervalValues?.Where(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.TimeInterval.GetKeyValue())
                    .Select(interval => interval.IntervalValue)
                    .FirstOrDefault();
                RaisePropertyChanged(() => RunningHoursFromValue);

                _runningHoursToValue = Entity.TaskIntervalValues?.Where(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.TimeInterval.GetKeyValue())
                    .Select(interval => interval.IntervalToValue)
                    .FirstOrDefault();
                // For a running-hours range, RunningHoursValue above equals RunningHoursFromValue,
                // since both take IntervalValue from the same record.
                RaisePropertyChanged(() => RunningHoursToValue);
            }

            if (IsCalendarRange)
            {
                // This uses the same Months or Weeks filter as the calendar block, but it reads
                // the range ends instead of the single value.
                var calendarRangeObj = Entity.TaskIntervalValues != null
                    ? Entity.TaskIntervalValues.FirstOrDefault(interval => !interval.IsDeleted &&
                                                                           (interval.PjiId == JobIntervalType.Months.GetKeyValue() ||
                                                                            interval.PjiId == JobIntervalType.Weeks.GetKeyValue()))
                    : null;
                // Only the range ends and the unit name are set here. Calendar itself is left
                // untouched for this type.
                if (calendarRangeObj != null)
                {
                    _calendarFromValue = calendarRangeObj.IntervalValue;
                    RaisePropertyChanged(() => CalendarFromValue);
                    _calendarToValue = calendarRangeObj.IntervalToValue;
                    RaisePropertyChanged(() => CalendarToValue);
                    _calendarName = calendarRangeObj.PjiId == JobIntervalType.Months.GetKeyValue() ? "M" : "W";
                    RaisePropertyChanged(() => CalendarName);
                    // As in the calendar block, the matched record in the entity's list is flagged
                    // as calendar based.
                    calendarRangeObj.IsCalenderBased = true;
                }
            }

            // EventsValue is assigned only when an event interval exists. Otherwise the previous
            // value stays.
            var eventsObj = Entity.TaskIntervalValues != null
                ? Entity.TaskIntervalValues.FirstOrDefault(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.EventInterval.GetKeyValue())
                : null;
            if (eventsObj != null && eventsObj.PjiId == JobIntervalType.EventInterval.GetKeyValue())
            {
                _eventsValue = eventsObj.IntervalValue;
                RaisePropertyChanged(() => EventsValue);
            }

            // This must run last, because the multiple-counter branch reads the RunningHoursValue,
            // RevolutionValue and EventsValue just assigned above.
            UpdateCompletionCountersVisibility();
        }

        /// <summary>
        /// Decides which of the three completion counters to show. It combines JobIntervalTypeId,
        /// the entity's per-counter flags and either the derived values or the raw interval
        /// records. It reads the id directly rather than the Is* flags, so it does not depend on
        /// SetIntervalVisibilities having run. Convert.ToBoolean counts a null entity flag as
        /// false.
        /// </summary>
        private void UpdateCompletionCountersVisibility()
        {
            // When there is no interval type or no interval records, the visibility flags are left
            // exactly as they were, not reset to false.
            if (!string.IsNullOrWhiteSpace(JobIntervalTypeId) &&
                Entity != null &&
                Entity.TaskIntervalValues != null &&
                Entity.TaskIntervalValues.Any())
            {
                // The multiple-counter check must come before DoesIntervalTypeHasCounters, so that
                // AutoGenerate and MultipleCounter take this branch.
                if (DoesIntervalTypeHasMultipleCounters())
                {
                    // Here a counter is shown only when its entity flag is set and a value was
                    // found for it.
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter) &&
                                 RunningHoursValue.HasValue;
                    // Example: with IsRunningHoursCounter set and RunningHoursValue 500, running
                    // hours are shown. If that flag is false, they are hidden whatever the value
                    // is.
                    IsEventsVisible = Convert.ToBoolean(Entity.IsEventCounter) &&
                                      EventsValue.HasValue;
                    IsRevolutionVisible = Convert.ToBoolean(Entity.IsRevolutionCounter) &&
                                 RevolutionValue.HasValue;
                }
                else if (JobIntervalTypeId == ScheduleJobIntervalType.RunningHoursRange.GetKeyValue())
                {
                    // A running-hours range shows only running hours, driven by the entity flag
                    // alone. Revolution and event counters are always hidden for this type.
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter);
                    // Events and revolutions are cleared explicitly here, so values left over from
                    // an earlier interval type cannot keep them visible.
                    IsEventsVisible = false;
                    IsRevolutionVisible = false;
                }
                else if (DoesIntervalTypeHasCounters())
                {
                    // Single-counter types only need a matching non-deleted record to exist.
                    // Unlike the multiple-counter branch, its IntervalValue may still be null.
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter) &&
                                            Entity.TaskIntervalValues.Any(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.TimeInterval.GetKeyValue());
                    IsEventsVisible = Convert.ToBoolean(Entity.IsEventCounter) &&
                                      Entity.TaskIntervalValues.Any(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.EventInterval.GetKeyValue());
                    IsRevolutionVisible = Convert.ToBoolean(Entity.IsRevolutionCounter) &&
                                          Entity.TaskIntervalValues.Any(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.RevolutionInterval.GetKeyValue());
                }
                else
                {
                    // Reached by calendar-only types such as Calendar and CalendarRange, and by
                    // any unrecognised id. All three counters are hidden.
                    IsRunningHoursVisible = false;
                    IsRevolutionVisible = false;
                    IsEventsVisible = false;
                }
            }
        }

        /// <summary>
        /// True only for Counter and CalendarVsSingleCounter. RunningHoursRange is excluded and is
        /// handled by its own branch before this check.
        /// </summary>
        private bool DoesIntervalTypeHasCounters()
        {
            return JobIntervalTypeId == ScheduleJobIntervalType.Counter.GetKeyValue() ||
                   JobIntervalTypeId == ScheduleJobIntervalType.CalendarVsSingleCounter.GetKeyValue();
        }

        /// <summary>
        /// True only for CalendarOrMultipleCounters and MultipleCounter, which are the two types
        /// whose counter visibility depends on a derived value being present.
        /// </summary>
        private bool DoesIntervalTypeHasMultipleCounters()
        {
            return JobIntervalTypeId == ScheduleJobIntervalType.CalendarOrMultipleCounters.GetKeyValue() || JobIntervalTypeId == ScheduleJobIntervalType.MultipleCounter.GetKeyValue();
        }

        #endregion

        /// <summary>
        /// This writes the field directly and raises the notification itself. OnSelected is not
        /// invoked here.
        /// </summary>
        public void SetIsSelected(bool value)
        {
            // There is no equality check, so the notification is raised even when the value does
            // not change.
            _isSelected = value;
            RaisePropertyChanged(() => IsSelected);
        }
        /// <summary>
        /// These are the hooks the date and counter setters call. The language removes calls to a
        /// partial method that no part of the class implements, so the value then passes through
        /// unchanged.
        /// </summary>
        partial void OnLastCompletedDateChanging(ref DateTime? value);
        partial void OnLastCompletedDateChanged();
        partial void OnLastRunningHoursChanging(ref int? value);
        partial void OnLastRunningHoursChanged();
        partial void OnLastRevolutionChanging(ref int? value);
        partial void OnLastRevolutionChanged();
        partial void OnLastEventChanging(ref int? value);
        partial void OnLastEventChanged();
        partial void OnNextDueDateChanging(ref DateTime? value);
        partial void OnNextDueDateChanged();
        partial void OnFromRangeDueDateChanging(ref DateTime? value);
        partial void OnFromRangeDueDateChanged();

        /// <summary>
        /// Setting this by hand does not re-run UpdateCompletionCountersVisibility. The next
        /// SetScheduleTaskIntervalValues call overwrites it.
        /// </summary>
        public int? RunningHoursValue
        {
            get { return _runningHoursValue; }
            set
            {
                _runningHoursValue = value;
                RaisePropertyChanged(() => RunningHoursValue);
            }
        }

        public int? RevolutionValue
        {
            get { return _revolutionValue; }
            set
            {
                _revolutionValue = value;
                RaisePropertyChanged(() => RevolutionValue);
            }
        }

        /// <summary>
        /// Filled only when the interval type is RunningHoursRange. For other types it keeps
        /// whatever it held before.
        /// </summary>
        public int? RunningHoursFromValue
        {
            get { return _runningHoursFromValue; }
            set
            {
                _runningHoursFromValue = value;
                RaisePropertyChanged(() => RunningHoursFromValue);
            }
        }

        public int? RunningHoursToValue
        {
            get { return _runningHoursToValue; }
            set
            {
                _runningHoursToValue = value;
                RaisePropertyChanged(() => RunningHoursToValue);
            }
        }

        /// <summary>
        /// Set by SetScheduleTaskIntervalValues only when a non-deleted event interval exists. The
        /// multiple-counter visibility check reads it.
        /// </summary>
        public int? EventsValue
        {
            get { return _eventsValue; }
            set
            {
                _eventsValue = value;
                RaisePropertyChanged(() => EventsValue);
            }
        }

        /// <summary>
        /// Callers may set these directly. UpdateCompletionCountersVisibility overwrites all three
        /// whenever its guard passes.
        /// </summary>
        public bool IsRunningHoursVisible
        {
            get { return _isRunningHoursVisible; }
            set
            {
                _isRunningHoursVisible = value;
                RaisePropertyChanged(() => IsRunningHoursVisible);
            }
        }

        public bool IsRevolutionVisible
        {
            get { return _isRevolutionVisible; }
            set
            {
                _isRevolutionVisible = value;
                RaisePropertyChanged(() => IsRevolutionVisible);
            }
        }

        public bool IsEventsVisible
        {
            get { return _isEventsVisible; }
            set
            {
                _isEventsVisible = value;
                RaisePropertyChanged(() => IsEventsVisible);
            }
        }

        /// <summary>
        /// These setters only store and notify. Setting a flag here changes which blocks the next
        /// SetScheduleTaskIntervalValues call runs, but it recomputes nothing by itself.
        /// </summary>
        public bool IsCalendarBased
        {
            get { return _isCalendarBased; }
            set
            {
                _isCalendarBased = value;
                RaisePropertyChanged(() => IsCalendarBased);
            }
        }

        public bool IsCounterBased
        {
            get { return _isCounterBased; }
            set
            {
                _isCounterBased = value;
                RaisePropertyChanged(() => IsCounterBased);
            }
        }

        public bool IsMultipleCounter
        {
            get { return _isMultipleCounter; }
            set
            {
                _isMultipleCounter = value;
                RaisePropertyChanged(() => IsMultipleCounter);
            }
        }

        public bool IsCalendarVsSingleCounter
        {
            get { return _isCalendarVsSingleCounter; }
            set
            {
                _isCalendarVsSingleCounter = value;
                RaisePropertyChanged(() => IsCalendarVsSingleCounter);
            }
        }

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
        /// Filled from IntervalValue and IntervalToValue of the matched Months or Weeks record,
        /// only for the CalendarRange type.
        /// </summary>
        public int? CalendarFromValue
        {
            get { return _calendarFromValue; }
            set
            {
                _calendarFromValue = value;
                RaisePropertyChanged(() => CalendarFromValue);
            }
        }

        public int? CalendarToValue
        {
            get { return _calendarToValue; }
            set
            {
                _calendarToValue = value;
                RaisePropertyChanged(() => CalendarToValue);
            }
        }

        /// <summary>
        /// Filled for calendar-based and calendar-vs-single-counter types from the first
        /// non-deleted Months or Weeks record.
        /// </summary>
        public int? Calendar
        {
            get { return _calendar; }
            set
            {
                _calendar = value;
                RaisePropertyChanged(() => Calendar);
            }
        }

        /// <summary>
        /// Filled for counter and calendar-vs-single-counter types from the first non-deleted
        /// revolution, time or event record.
        /// </summary>
        public int? Counter
        {
            get { return _counter; }
            set
            {
                _counter = value;
                RaisePropertyChanged(() => Counter);
            }
        }

        /// <summary>
        /// Set to "M" for a Months record and "W" for a Weeks record by either the calendar block
        /// or the calendar-range block.
        /// </summary>
        public string CalendarName
        {
            get { return _calendarName; }
            set
            {
                _calendarName = value;
                RaisePropertyChanged(() => CalendarName);
            }
        }
    }
}
