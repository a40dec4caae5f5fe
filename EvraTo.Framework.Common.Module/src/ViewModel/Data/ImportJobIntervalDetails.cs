/*
 * Holds the interval settings of an imported job as nullable month bounds, week bounds,
 * running-hours bounds, revolutions and events, interpreted according to an interval type id. The
 * constructor registers one validator per field, and each validator reads the shared private
 * fields together with the type predicates, so a field's rules depend on the current type and on
 * its sibling fields. Property setters go through the base Set and, on a true result, call a
 * partial change hook. SetIntervals instead writes the fields directly from raw values and then
 * raises change notifications. GetIntervalValues and GetTaskIntervalValues turn the filled fields
 * into job or task interval records for the current type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;

    /// <summary>
    /// The import job interval details.
    /// </summary>
    public partial class ImportJobIntervalDetails : BaseViewModel
    {
        /// <summary>
        /// External changes
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// The _calendar range from.
        /// </summary>
        private int? _calendarRangeFrom;

        /// <summary>
        /// The _calendar range to.
        /// </summary>
        private int? _calendarRangeTo;

        /// <summary>
        /// The _from week.
        /// </summary>
        private int? _fromWeek;

        /// <summary>
        /// The _to week.
        /// </summary>
        private int? _toWeek;

        /// <summary>
        /// The _hours.
        /// </summary>
        private int? _hours;

        /// <summary>
        /// The _revolutions.
        /// </summary>
        private int? _revolutions;

        /// <summary>
        /// The _events.
        /// </summary>
        private int? _events;

        /// <summary>
        /// The _running hours from.
        /// </summary>
        private int? _runningHoursFrom;

        /// <summary>
        /// The _running hours to.
        /// </summary>
        private int? _runningHoursTo;

        /// <summary>
        /// The _interval type id.
        /// </summary>
        private string _intervalTypeId;

        #region Property

        /// <summary>
        /// Gets or sets the calendar range from.
        /// </summary>
        public int? CalendarRangeFrom
        {
            get
            {
                // Returns the backing field as stored; SetIntervals can also change it without
                // going through the setter.
                return this._calendarRangeFrom;
            }

            set
            {
                // The partial hook runs only when Set returns true, so the hook is tied to Set's
                // result rather than to every assignment.
                if (Set(() => CalendarRangeFrom, ref this._calendarRangeFrom, value))
                {
                    // A partial method with no body in any part of the class makes this call do
                    // nothing.
                    this.OnCalendarRangeFromChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the calendar range to.
        /// </summary>
        public int? CalendarRangeTo
        {
            get
            {
                return this._calendarRangeTo;
            }

            set
            {
                // Same pattern as CalendarRangeFrom: the hook runs only when Set returns true.
                if (Set(() => CalendarRangeTo, ref this._calendarRangeTo, value))
                {
                    this.OnCalendarRangeToChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets from week.
        /// </summary>
        public int? FromWeek
        {
            get
            {
                return this._fromWeek;
            }

            set
            {
                // Week fields are an alternative to the month fields for calendar types; the
                // validators keep the two from being filled together.
                if (Set(() => FromWeek, ref this._fromWeek, value))
                {
                    this.OnFromWeekChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets to week.
        /// </summary>
        public int? ToWeek
        {
            get
            {
                return this._toWeek;
            }

            set
            {
                // ToWeek is accepted only for the calendar range type, as ValidateToWeek enforces.
                if (Set(() => ToWeek, ref this._toWeek, value))
                {
                    this.OnToWeekChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the hours.
        /// </summary>
        public int? Hours
        {
            get
            {
                return this._hours;
            }

            set
            {
                // Hours is stored and counted by AreAllIntervalsEmpty, but no validator is
                // registered for it and neither interval builder reads it.
                if (Set(() => Hours, ref this._hours, value))
                {
                    this.OnHoursChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the revolutions.
        /// </summary>
        public int? Revolutions
        {
            get
            {
                return this._revolutions;
            }

            set
            {
                // Revolutions counts toward GetCounterFilledCount, so a change here affects the
                // counter-count rule checked on hours-from and events as well.
                if (Set(() => Revolutions, ref this._revolutions, value))
                {
                    this.OnRevolutionsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the events.
        /// </summary>
        public int? Events
        {
            get
            {
                return this._events;
            }

            set
            {
                // Events also counts toward GetCounterFilledCount alongside revolutions and
                // hours-from.
                if (Set(() => this.Events, ref this._events, value))
                {
                    this.OnEventsChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the running hours from.
        /// </summary>
        public int? RunningHoursFrom
        {
            get
            {
                return this._runningHoursFrom;
            }

            set
            {
                // Hours-from serves as the single running-hours counter for counter types and as
                // the lower bound for the running-hours range type.
                if (Set(() => RunningHoursFrom, ref this._runningHoursFrom, value))
                {
                    this.OnRunningHoursFromChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the running hours to.
        /// </summary>
        public int? RunningHoursTo
        {
            get
            {
                return this._runningHoursTo;
            }

            set
            {
                // Hours-to is read only for the running-hours range type; every other type
                // requires it blank.
                if (Set(() => RunningHoursTo, ref this._runningHoursTo, value))
                {
                    this.OnRunningHoursToChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the interval type id.
        /// </summary>
        public string IntervalTypeId
        {
            get
            {
                return this._intervalTypeId;
            }

            set
            {
                // Every validator branches on this id, so changing it changes which rules apply to
                // every field; this setter itself only raises its own change and runs the hook.
                if (Set(() => IntervalTypeId, ref this._intervalTypeId, value))
                {
                    this.OnIntervalTypeIdChanged();
                }
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Interval details with no interval type yet; the rules apply from the start.
        /// </summary>
        public ImportJobIntervalDetails(INavigationContext context)
            : base(context)
        {
            // Rules are registered before any value is set, so a fresh instance with a null type
            // already has a blank-type message to report.
            CreateValidations();
        }

        // <summary>
        // Initializes a new instance of the <see cref="ImportJobIntervalDetails"/> class.
        // </summary>
        // <param name="context">
        // The context.
        // </param>
        // <param name="intervalTypeId">
        // The interval type id.
        // </param>
        public ImportJobIntervalDetails(INavigationContext context, string intervalTypeId)
            : this(context)
        {
            // The field is written directly, bypassing the setter, so OnIntervalTypeIdChanged is
            // not run for the initial type.
            this._intervalTypeId = intervalTypeId;
            // The notification is raised explicitly because the direct field write above does not
            // raise one.
            this.RaisePropertyChanged(() => this.IntervalTypeId);
        }

        #endregion

        /// <summary>
        /// Determines whether [is calendar based interval].
        /// </summary>
        /// <returns></returns>
        private bool IsCalendarBasedInterval()
        {
            // Three types count as calendar based: Calendar, RunningHoursAndCalendar and
            // RevolutionAndCalendar. The two combined types also match a counter predicate, so
            // both calendar and counter rules apply to them.
            return this._intervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.Calendar)
                   || this._intervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursAndCalendar)
                   || this._intervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RevolutionAndCalendar);
        }

        /// <summary>
        /// Determines whether [is calendar range based interval].
        /// </summary>
        /// <returns></returns>
        private bool IsCalendarRangeBasedInterval()
        {
            // Only the CalendarRange type takes both a from and a to calendar bound; the plain
            // calendar types take a single from value.
            return this._intervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange);
        }

        /// <summary>
        /// Determines whether [is single counter based interval].
        /// </summary> 
        public bool IsSingleCounterBasedInterval()
        {
            // RunningHours and RevolutionAndCalendar both require exactly one counter filled, per
            // GetCounterFilledCount in the counter validators.
            return this._intervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.RunningHours) ||
                this._intervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RevolutionAndCalendar);
        }

        /// <summary>
        /// Determines whether [is running hours range interval].
        /// </summary>
        /// <returns></returns>
        private bool IsRunningHoursRangeInterval()
        {
            // The running-hours range type uses hours-from and hours-to as a pair, unlike the
            // counter types, which use hours-from alone.
            return this._intervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);
        }

        /// <summary>
        /// Determines whether [is multiple counter based interval].
        /// </summary>
        public bool IsMultipleCounterBasedInterval()
        {
            // RunningHoursAndCalendar and EventsAndRevolutionRunningHours require at least two
            // counters among events, revolutions and hours-from.
            return this._intervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.RunningHoursAndCalendar) ||
                this._intervalTypeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.EventsAndRevolutionRunningHours);
        }

        /// <summary>
        /// Create validations.
        /// </summary>
        private void CreateValidations()
        {
            // IntervalType
            AddPropertyValidation(() => this.IntervalTypeId, () => string.IsNullOrWhiteSpace(this.IntervalTypeId) ? "Interval type cannot be blank." : string.Empty);

            // CalendarFrom
            AddPropertyValidation(() => CalendarRangeFrom, this.ValidateCalendarRangeFrom);

            // CalendarTo
            AddPropertyValidation(() => CalendarRangeTo, this.ValidateCalendarRangeTo);

            // FromWeek
            AddPropertyValidation(() => FromWeek, this.ValidateFromWeek);

            // ToWeek
            AddPropertyValidation(() => ToWeek, this.ValidateToWeek);

            // RunningHoursFrom
            AddPropertyValidation(() => RunningHoursFrom, this.ValidateRunningHoursFrom);

            // RunningHoursTo
            AddPropertyValidation(() => RunningHoursTo, this.ValidateRunningHoursTo);

            // Revolutions
            AddPropertyValidation(() => Revolutions, this.ValidateRevolutions);

            // Events
            AddPropertyValidation(() => this.Events, this.ValidateEvents);
        }

        /// <summary>
        /// Validates calendar range from.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string ValidateCalendarRangeFrom()
        {
            // Types that are neither calendar nor calendar range reject any month value before
            // other checks run.
            if (!IsCalendarBasedInterval() && !IsCalendarRangeBasedInterval() && this._calendarRangeFrom.HasValue)
            {
                return "Calendar from should be blank.";
            }

            // Month and week are alternatives: a month-from with either week bound set is rejected
            // for calendar types.
            if ((IsCalendarBasedInterval() || IsCalendarRangeBasedInterval()) && this._calendarRangeFrom.HasValue && (this._fromWeek.HasValue || this._toWeek.HasValue))
            {
                return "Calendar month and week cannot have values at the same time.";
            }

            // A filled from-week satisfies the calendar requirement, so a blank month is accepted
            // and the remaining checks are skipped.
            if (!this._calendarRangeFrom.HasValue && this._fromWeek.HasValue)
            {
                return string.Empty;
            }

            // Reached for calendar types only when both month-from and from-week are blank, or
            // month-from is set; a blank month here means neither was given.
            if (IsCalendarBasedInterval() || IsCalendarRangeBasedInterval())
            {
                if (!this.CalendarRangeFrom.HasValue)
                {
                    return "Calendar from cannot be blank.";
                }

                // Zero and negatives are rejected; for example, 0 gives the greater-than-zero
                // message.
                if (this.CalendarRangeFrom <= 0)
                {
                    return "Calendar from value should be greater than zero.";
                }
            }

            // Only the range type compares bounds, and equal bounds fail too: from 3 with to 3
            // reports the message, while from 3 with to 5 passes.
            if (IsCalendarRangeBasedInterval() && this.CalendarRangeTo.HasValue
                && this.CalendarRangeFrom >= this.CalendarRangeTo)
            {
                return "Calendar from value should be less than Calendar to value.";
            }

            return string.Empty;
        }

        /// <summary>
        /// The validate calendar range to.
        /// </summary>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string ValidateCalendarRangeTo()
        {
            // A to-month is allowed only for the calendar range type; for every other type, a
            // value is rejected here first.
            if (!IsCalendarRangeBasedInterval() && this._calendarRangeTo.HasValue)
            {
                return "To month should be blank.";
            }

            // Mirrors the month-from rule: month and week bounds cannot be mixed within a range.
            if (IsCalendarRangeBasedInterval() && this._calendarRangeTo.HasValue && (this._fromWeek.HasValue || this._toWeek.HasValue))
            {
                return "Calendar month and week cannot have values at the same time.";
            }

            // A filled to-week with a blank to-month is the week form of the range and passes
            // without further checks.
            if (IsCalendarRangeBasedInterval() && !this._calendarRangeTo.HasValue && this._toWeek.HasValue)
            {
                return string.Empty;
            }

            if (IsCalendarRangeBasedInterval())
            {
                // For the range type with no to-week, a to-month is required.
                if (!this.CalendarRangeTo.HasValue)
                {
                    return "Calendar to cannot be blank.";
                }

                if (this._calendarRangeTo<=0)
                {
                    return "Calendar to value should be greater than zero.";
                }

                // Equal bounds fail: from 4 and to 4 gives the message, while to 5 passes.
                if (this._calendarRangeFrom.HasValue && this._calendarRangeTo <= this._calendarRangeFrom)
                {
                    return "Calendar to value should be greater than Calendar from value.";
                }
            }

            if (IsCalendarBasedInterval() && this._calendarRangeTo.HasValue)
            {
                return "Calendar to month should be blank as interval type is not calendar range.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates From Week.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        private string ValidateFromWeek()
        {
            // Outside calendar and calendar range types, from-week must stay empty.
            if (!IsCalendarBasedInterval() && !IsCalendarRangeBasedInterval() && this._fromWeek.HasValue)
            {
                return "From week should be blank.";
            }

            // The week side of the month-and-week exclusivity rule; it checks both month bounds,
            // not just month-from.
            if ((IsCalendarBasedInterval() || IsCalendarRangeBasedInterval()) && this._fromWeek.HasValue && (this._calendarRangeFrom.HasValue || this._calendarRangeTo.HasValue))
            {
                return "Calendar month and week cannot have values at the same time.";
            }

            // A filled month-from satisfies the requirement, so a blank from-week is accepted.
            if (!this._fromWeek.HasValue && this._calendarRangeFrom.HasValue)
            {
                return string.Empty;
            }

            if (IsCalendarBasedInterval() || IsCalendarRangeBasedInterval())
            {
                // Reached for calendar types with neither month-from nor from-week set, so one of
                // the two is required.
                if (!this._fromWeek.HasValue)
                {
                    return "From week cannot be blank";
                }

                if (this.FromWeek <= 0)
                {
                    return "From week should be greater than zero.";
                }
            }

            // From-week must be strictly below to-week; for example, 2 to 2 fails.
            if (IsCalendarRangeBasedInterval() && this.ToWeek.HasValue && this.FromWeek >= this.ToWeek)
            {
                return "From week value should be less than to week value";
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates the ToWeek.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        private string ValidateToWeek()
        {
            // To-week belongs only to the calendar range type.
            if (!IsCalendarRangeBasedInterval() && this._toWeek.HasValue)
            {
                return "To week should be blank.";
            }
            
            // Any month bound alongside a to-week is rejected for the range type.
            if (IsCalendarRangeBasedInterval() && this._toWeek.HasValue && (this._calendarRangeFrom.HasValue || this._calendarRangeTo.HasValue))
            {
                return "Calendar month and week cannot have values at the same time.";
            }

            // A to-month makes to-week optional, so a blank to-week passes in that case.
            if (IsCalendarRangeBasedInterval() && this._calendarRangeTo.HasValue && !this._toWeek.HasValue)
            {
                return string.Empty;
            }

            if (IsCalendarRangeBasedInterval())
            {
                // Reached for the range type when neither to-month nor to-week is set.
                if (!this._toWeek.HasValue)
                {
                    return "To week cannot be blank.";
                }

                if (this._toWeek <= 0)
                {
                    return "To week should be greater than zero.";
                }

                // To-week must exceed from-week; for example, from 3 with to 8 passes, while to 3
                // fails.
                if (this._fromWeek.HasValue && this._toWeek <= this._fromWeek)
                {
                    return "To week should be greater than from week.";
                }
            }

            if (!IsCalendarRangeBasedInterval() && this._toWeek.HasValue)
            {
                return "To week should be blank.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates running hours from.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        private string ValidateRunningHoursFrom()
        {
            // Hours-from is allowed for single counter, multiple counter and running-hours range
            // types, and must be blank for any other type.
            if (!IsSingleCounterBasedInterval() && !IsMultipleCounterBasedInterval() && !this.IsRunningHoursRangeInterval() && this._runningHoursFrom.HasValue)
            {
                return "Hours from should be blank.";
            }

            // For the range type, hours-from is mandatory and must be strictly below hours-to when
            // hours-to is set.
            if (IsRunningHoursRangeInterval())
            {
                if (!this._runningHoursFrom.HasValue)
                {
                    return "Hours from cannot be blank.";
                }

                if (this._runningHoursTo.HasValue && this._runningHoursFrom >= this._runningHoursTo)
                {
                    return "Hours from should be less than to value.";
                }
            }

            // A single counter type needs exactly one of events, revolutions and hours-from. For
            // example, revolutions 500 with hours 200 gives a count of 2, so the message appears
            // on all three counter fields.
            if (IsSingleCounterBasedInterval() && this.GetCounterFilledCount() != 1)
            {
                return "Only one counter should be filled in single counter interval.";
            }

            // Multiple counter types need two or more; for example, events 10 alone gives a count
            // of 1 and fails.
            if (IsMultipleCounterBasedInterval() && this.GetCounterFilledCount() < 2)
            {
                return "Atleast two counter values should be filled in multiple counter.";
            }

            // The bounds check applies only when hours-from has a value, so a blank hours-from
            // passes here whenever the count rules above allow it.
            if ((IsRunningHoursRangeInterval() || IsMultipleCounterBasedInterval()
                || IsSingleCounterBasedInterval()) && this._runningHoursFrom.HasValue)
            {
                if (this._runningHoursFrom <= 0)
                {
                    return "Hours should be greater than zero.";
                }

                // Accepted range is 1 to 99,999 inclusive: 99999 passes, 100000 fails.
                if (this._runningHoursFrom > 99999)
                {
                    return "Hours should be between 1 to 99,999";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates running hours To.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        private string ValidateRunningHoursTo()
        {
            // Only the range type may carry an upper hours bound.
            if (!IsRunningHoursRangeInterval() && this._runningHoursTo.HasValue)
            {
                return "Hours to should be blank.";
            }

            if (IsRunningHoursRangeInterval())
            {
                // Both bounds are required for the range type; ordering is checked before the 1 to
                // 99,999 limit.
                if (!this._runningHoursTo.HasValue)
                {
                    return "Hours to cannot be blank.";
                }

                if (this._runningHoursFrom.HasValue && this._runningHoursFrom >= this._runningHoursTo)
                {
                    return "Hours to should be greater than to value.";
                }

                // Same inclusive 1 to 99,999 limit as hours-from.
                if (this._runningHoursTo <= 0 || this._runningHoursTo > 99999)
                {
                    return "Hours to should be between 1 to 99,999";
                }
            }
            else if (this._runningHoursTo.HasValue)
            {
                return "Hours to should be blank.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Validates the revolutions.
        /// </summary>
        /// <returns></returns>
        private string ValidateRevolutions()
        {
            // Revolutions are permitted only for single and multiple counter types.
            if (!IsSingleCounterBasedInterval() && !IsMultipleCounterBasedInterval() && this._revolutions.HasValue)
            {
                return "Revolutions should be blank.";
            }

            // The counter-count rules are repeated in each counter validator so that the message
            // appears on every counter field involved.
            if (IsSingleCounterBasedInterval() && this.GetCounterFilledCount() != 1)
            {
                return "Only one counter should be filled in single counter interval.";
            }

            if (IsMultipleCounterBasedInterval() && this.GetCounterFilledCount() < 2)
            {
                return "Atleast two counter values should be filled in multiple counter.";
            }

            if ((IsMultipleCounterBasedInterval() || IsSingleCounterBasedInterval()) && this._revolutions.HasValue)
            {
                // Zero or negative revolutions are rejected for counter types.
                if (this._revolutions <= 0)
                {
                    return "Revolutions should be greater than zero.";
                }
                // Accepted range is 1 to 999,999,999 inclusive, which still fits within an int.
                if (this._revolutions > 999999999)
                {
                    return "Revolutions should be between 1 to 999,999,999";
                }
            }    

            return string.Empty;
        }

        /// <summary>
        /// Validates events.
        /// </summary>
        /// <returns>The <see cref="string"/>.</returns>
        private string ValidateEvents()
        {
            // Events are permitted only for single and multiple counter types.
            if (!IsSingleCounterBasedInterval() && !IsMultipleCounterBasedInterval() && this._events.HasValue)
            {
                return "Events should be blank.";
            }

            // Same counter-count rule as in ValidateRunningHoursFrom and ValidateRevolutions.
            if (IsSingleCounterBasedInterval() && this.GetCounterFilledCount() != 1)
            {
                return "Only one counter should be filled in single counter interval.";
            }

            if (IsMultipleCounterBasedInterval() && this.GetCounterFilledCount() < 2)
            {
                return "Atleast two counter values should be filled in multiple counter.";
            }

            if ((IsMultipleCounterBasedInterval() || IsSingleCounterBasedInterval()) && this._events.HasValue)
            {
                if (this._events <= 0)
                {
                    return "Events should be greater than zero.";
                }
                // Accepted range is 1 to 9,999 inclusive: 9999 passes, 10000 fails.
                if (this._events > 9999)
                {
                    return "Events should be between 1 to 9,999";
                }
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Gets filled count of a counter.
        /// </summary>
        /// <returns></returns>
        private int GetCounterFilledCount()
        {
            // Counts filled counters among events, revolutions and hours-from only; hours-to and
            // Hours are not counted. For example, events 10 with hours-from 250 gives 2.
            var count = 0;
            if (this._events.HasValue)
            {
                count++;
            }

            if (this._revolutions.HasValue)
            {
                count++;
            }

            if (this._runningHoursFrom.HasValue)
            {
                count++;
            }

            return count;
        }

        /// <summary>
        /// Determines whether all intervals are empty or not
        /// </summary>
        /// <returns></returns>
        public bool AreAllIntervalsEmpty()
        {
            // True only when all nine value fields are null, including Hours; the interval type id
            // is not considered.
            if (!this._runningHoursFrom.HasValue && !this._runningHoursTo.HasValue && !this._events.HasValue && !this._hours.HasValue && !this._revolutions.HasValue)
            {
                if (!this._calendarRangeFrom.HasValue && !this._calendarRangeTo.HasValue && !this._fromWeek.HasValue && !this._toWeek.HasValue)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The raise external changes.
        /// </summary>
        private void RaiseExternalChanges()
        {
            // Invokes the ExternalChanges delegate only when one has been assigned, so an unset
            // delegate is skipped.
            if (this.ExternalChanges != null)
            {
                this.ExternalChanges();
            }
        }

        /// <summary>
        /// Gets job intervals values that have been set by the user.
        /// </summary>
        /// <returns></returns>
        public List<JobIntervalValue> GetIntervalValues()
        {
            // Records are added in a fixed order: the calendar entry, then revolutions, running
            // hours and events counters, then the hours range, then the calendar range. The fields
            // are not validated here.
            var intervals = new List<JobIntervalValue>();
            if (this.IsCalendarBasedInterval())
            {
                // The month key is chosen when month-from is set, otherwise the week key. For
                // example, month null with from-week 4 gives a week record with value 4; if both
                // are null, a week record with a null value is still added.
                var interval1 = this._calendarRangeFrom.HasValue ? EnumsHelper.GetKeyValue(Enumerations.CalendarIntervalTypes.Month) : EnumsHelper.GetKeyValue(Enumerations.CalendarIntervalTypes.Week);
                var intervalValue = this._calendarRangeFrom.HasValue ? this._calendarRangeFrom : this._fromWeek;
                var intervalType = this.GetIntervalType(interval1, intervalValue, null);
                // The flag is set after construction because GetIntervalType does not set it.
                intervalType.IsCalendarBased = true;
                intervals.Add(intervalType);
            }

            // Each filled counter becomes its own record with only a from value;
            // RevolutionAndCalendar and RunningHoursAndCalendar get these in addition to the
            // calendar record above.
            if ((this.IsSingleCounterBasedInterval() || this.IsMultipleCounterBasedInterval()))
            {
                if (this._revolutions.HasValue)
                {
                    intervals.Add(this.GetIntervalType(EnumsHelper.GetKeyValue(Enumerations.CounterIntervalTypes.Revolution), this._revolutions.Value, null));
                }

                if (this._runningHoursFrom.HasValue)
                {
                    intervals.Add(this.GetIntervalType(EnumsHelper.GetKeyValue(Enumerations.CounterIntervalTypes.RunningHours), this._runningHoursFrom.Value, null));
                }

                if (this._events.HasValue)
                {
                    intervals.Add(this.GetIntervalType(EnumsHelper.GetKeyValue(Enumerations.CounterIntervalTypes.Events), this._events.Value, null));
                }
            }

            if (IsRunningHoursRangeInterval())
            {
                // The range type emits one running-hours record carrying both bounds, even if
                // either bound is null.
                intervals.Add(this.GetIntervalType(EnumsHelper.GetKeyValue(Enumerations.CounterIntervalTypes.RunningHours), this._runningHoursFrom, this._runningHoursTo));
            }

            if (this.IsCalendarRangeBasedInterval())
            {
                // Job records for a calendar range use month bounds when a month is set, otherwise
                // week bounds.
                var jobIntervalValue = this._calendarRangeFrom.HasValue
                    ? this.GetIntervalType(EnumsHelper.GetKeyValue(Enumerations.CalendarIntervalTypes.Month), this._calendarRangeFrom, this._calendarRangeTo)
                    : this.GetIntervalType(EnumsHelper.GetKeyValue(Enumerations.CalendarIntervalTypes.Week), this._fromWeek, this._toWeek);
                // Marks the range record as calendar based, matching the single calendar record
                // above.
                jobIntervalValue.IsCalendarBased = true;
                intervals.Add(jobIntervalValue);
            }

            return intervals;
        }

        /// <summary>
        /// Gets task intervals values that have been set by the user.
        /// </summary>
        /// <returns></returns>
        public List<TaskIntervalValue> GetTaskIntervalValues()
        {
            // Builds the same sequence as GetIntervalValues, but as task records, using the
            // IsCalenderBased and IntervalToValue members of that type.
            var intervals = new List<TaskIntervalValue>();
            if (this.IsCalendarBasedInterval())
            {
                // The month key is chosen when month-from is set, otherwise the week key, as in
                // the job version.
                var interval1 = this._calendarRangeFrom.HasValue ? EnumsHelper.GetKeyValue(Enumerations.CalendarIntervalTypes.Month) : EnumsHelper.GetKeyValue(Enumerations.CalendarIntervalTypes.Week);
                var intervalValue = this._calendarRangeFrom.HasValue ? this._calendarRangeFrom : this._fromWeek;
                var intervalType = this.GetTaskIntervalType(interval1, intervalValue, null);
                intervalType.IsCalenderBased = true;
                intervals.Add(intervalType);
            }

            // Counter records carry a from value only; the to value is null.
            if ((this.IsSingleCounterBasedInterval() || this.IsMultipleCounterBasedInterval()))
            {
                if (this._revolutions.HasValue)
                {
                    intervals.Add(this.GetTaskIntervalType(EnumsHelper.GetKeyValue(Enumerations.CounterIntervalTypes.Revolution), this._revolutions.Value, null));
                }

                if (this._runningHoursFrom.HasValue)
                {
                    intervals.Add(this.GetTaskIntervalType(EnumsHelper.GetKeyValue(Enumerations.CounterIntervalTypes.RunningHours), this._runningHoursFrom.Value, null));
                }

                if (this._events.HasValue)
                {
                    intervals.Add(this.GetTaskIntervalType(EnumsHelper.GetKeyValue(Enumerations.CounterIntervalTypes.Events), this._events.Value, null));
                }
            }

            if (IsRunningHoursRangeInterval())
            {
                // The hours range becomes a single task record with both bounds.
                intervals.Add(this.GetTaskIntervalType(EnumsHelper.GetKeyValue(Enumerations.CounterIntervalTypes.RunningHours), this._runningHoursFrom, this._runningHoursTo));
            }

            // Like job intervals, task intervals fall back to week bounds when no month is set.
            if (this.IsCalendarRangeBasedInterval())
            {
                // The key and from value follow month-from alone, as in the job version.
                var interval1 = this._calendarRangeFrom.HasValue ? EnumsHelper.GetKeyValue(Enumerations.CalendarIntervalTypes.Month) : EnumsHelper.GetKeyValue(Enumerations.CalendarIntervalTypes.Week);
                var intervalValue = this._calendarRangeFrom.HasValue ? this._calendarRangeFrom : this._fromWeek;
                // Unlike the job version, the upper bound is chosen on its own: for example,
                // month-from 2 with to-week 6 gives a month record with bounds 2 and 6, whereas
                // the job version would pair month-from with to-month.
                var toIntervalValue = this._calendarRangeTo.HasValue ? this._calendarRangeTo : this._toWeek;
                var jobIntervalValue = this.GetTaskIntervalType(interval1, intervalValue, toIntervalValue);
                jobIntervalValue.IsCalenderBased = true;
                intervals.Add(jobIntervalValue);
            }

            return intervals;
        }

        /// <summary>
        /// Gets interval type.
        /// </summary>
        /// <param name="pjiId">
        /// The pji id.
        /// </param>
        /// <param name="fromValue">
        /// The from value.
        /// </param>
        /// <param name="toValue">
        /// The to value.
        /// </param>
        /// <returns>
        /// The <see cref="JobIntervalValue"/>.
        /// </returns>
        private JobIntervalValue GetIntervalType(string pjiId, int? fromValue, int? toValue)
        {
            // Each record carries the current interval type id, with PjiId holding the month, week
            // or counter key supplied by the caller.
            return new JobIntervalValue
            {
                IntervalType = this._intervalTypeId,
                IntervalValue = fromValue,
                ToIntervalValue = toValue,
                PjiId = pjiId
            };
        }

        /// <summary>
        /// Gets interval type.
        /// </summary>
        /// <param name="pjiId"></param>
        /// <param name="fromValue"></param>
        /// <param name="toValue"></param>
        /// <returns></returns>
        private TaskIntervalValue GetTaskIntervalType(string pjiId, int? fromValue, int? toValue)
        {
            // Task counterpart of GetIntervalType, storing the upper bound in IntervalToValue.
            return new TaskIntervalValue
            {
                IntervalType = this._intervalTypeId,
                IntervalValue = fromValue,
                IntervalToValue = toValue,
                PjiId = pjiId
            };
        }

        /// <summary>
        /// Sets the intervals.
        /// </summary>
        /// <param name="calendarFrom">
        /// The calendar from.
        /// </param>
        /// <param name="calendarTo">
        /// The calendar to.
        /// </param>
        /// <param name="hoursFrom">
        /// The hours from.
        /// </param>
        /// <param name="hoursTo">
        /// The hours to.
        /// </param>
        /// <param name="events">
        /// The events.
        /// </param>
        /// <param name="revolutions">
        /// The revolutions.
        /// </param>
        /// <param name="calenderType">
        /// The calender Type.
        /// </param>
        public void SetIntervals(int? calendarFrom, int? calendarTo, int? hoursFrom, int? hoursTo, int? events, int? revolutions, string calenderType)
        {
            // The calendar kind is decided by comparing calenderType with the first character of
            // the month description, after both are trimmed and upper-cased.
            var monthType = EnumsHelper.GetDescription(JobIntervalType.Month);
            // The whitespace checks come first so that Substring(0, 1) is never applied to a
            // trimmed empty description; a null or blank calenderType falls through to the week
            // fields.
            if (!string.IsNullOrWhiteSpace(calenderType) && !string.IsNullOrWhiteSpace(monthType) &&
                calenderType.Trim().ToUpper() == monthType.Trim().ToUpper().Substring(0, 1))
            {
                // Only the chosen pair is written; the other pair keeps whatever values it held
                // before, so earlier week values remain when month is chosen.
                this._calendarRangeFrom = calendarFrom;
                this._calendarRangeTo = calendarTo;
            }
            else
            {
                // The week branch takes the same from and to arguments, stored as week bounds
                // instead.
                this._fromWeek = calendarFrom;
                this._toWeek = calendarTo;
            }
            
            // Counter and hours fields are overwritten on every call, including with nulls; Hours
            // is left unchanged.
            this._runningHoursFrom = hoursFrom;
            this._runningHoursTo = hoursTo;
            this._events = events;
            this._revolutions = revolutions;
            // Fields were written directly, so no On...Changed hooks run. Notifications are raised
            // for all eight properties, including the calendar pair that was not written, so
            // bindings refresh both.
            this.RaisePropertyChanged(() => this.CalendarRangeFrom);
            this.RaisePropertyChanged(() => this.CalendarRangeTo);
            this.RaisePropertyChanged(() => this.FromWeek);
            this.RaisePropertyChanged(()=>this.ToWeek);
            this.RaisePropertyChanged(() => this.RunningHoursFrom);
            this.RaisePropertyChanged(() => this.RunningHoursTo);
            this.RaisePropertyChanged(() => this.Events);
            this.RaisePropertyChanged(() => this.Revolutions);
        }
        /// <summary>
        /// Declaration-only partial hooks called by the setters; a part of the class that gives one
        /// a body runs code after the matching property changes through its setter.
        /// </summary>
        partial void OnCalendarRangeFromChanged();
        partial void OnCalendarRangeToChanged();
        partial void OnFromWeekChanged();
        partial void OnToWeekChanged();
        partial void OnHoursChanged();
        partial void OnRevolutionsChanged();
        partial void OnEventsChanged();
        partial void OnRunningHoursFromChanged();
        partial void OnRunningHoursToChanged();
        partial void OnIntervalTypeIdChanged();
    }
}
