/*
 * Keeps the job details step of the copy-job-to-vessel wizard in step with the interval type
 * chosen for the job, which `OnSelectedJobIntervalTypeChanged` handles each time the selection
 * changes. On the first pass, when `_isInitialLoad` is true and the shared entity already holds
 * interval rows, it fills the counter, calendar, range and multiple-counter fields from those
 * rows. On every later pass, or when no rows exist yet, it calls the two clearing helpers and
 * appends blank `GenericJobIntervalValue` rows that fit the new type. The rows live in
 * `SharedObject.Entity.JobIntervalValue`, which the wizard steps share, so what is added here is
 * what the other steps see. Six visibility flags then pick which input panel is shown, and in edit
 * mode with mapped components the drop-downs are locked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PMSLibrary;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PMSLibrary;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using Telerik.Windows.Documents.Fixed.Model.Fonts;
using Constant = EvraTo.Framework.Common.Module.Utility.Constants.TokenConstant;
using EventConstant = EvraTo.Framework.Common.Module.Patterns.Wizard.Constant;
using EvraTo.DataServices.Shared.Contracts.Common;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    public partial class CommonJobDetailsStepViewModel : WizardStepViewModel<CommonJobCopyToVesselViewModel>
    {
        #region METHODS

        /// <summary>
        /// Runs as one pass that first resets state, then takes exactly one branch keyed on the
        /// selected type's `AttributeId`, and finally clears `_isInitialLoad` so later selections
        /// take the reset-and-append path instead of the restore path.
        /// </summary>
        void OnSelectedJobIntervalTypeChanged()
        {
            // The event description is hidden up front; only the two multiple-counter branches can
            // turn it back on, and only when a positive events value is found on initial load.
            IsDecriptionOfEventVisible = false;
            // The MvvmLight messenger delivers the selected type to recipients registered with the
            // component-mapping token. This happens before the null check, so a cleared selection
            // (null) is broadcast too.
            Messenger.Default.Send<MaintenanceAttributeLookup>(SelectedJobIntervalType, Constant.ComponentMappingTabToken);

            // Without a selected type or a shared entity nothing else runs, and `_isInitialLoad`
            // keeps its value, so the restore path is still taken on the next real selection.
            if (SelectedJobIntervalType != null && this.SharedObject != null && (this.SharedObject).Entity != null)
            {
                // Makes sure the row list exists, because every branch below either queries it
                // with LINQ or calls `Add` on it.
                if (this.SharedObject != null && (this.SharedObject).Entity != null && (this.SharedObject).Entity.JobIntervalValue == null)
                {
                    (this.SharedObject).Entity.JobIntervalValue = new List<GenericJobIntervalValue> { };
                }

                // The first pass keeps the loaded data so it can be shown. Any later change of
                // type calls the two helpers before the branch appends fresh blank rows for the
                // new type.
                if (!_isInitialLoad)
                {
                    ClearData();
                    ClearAndSetJobIntervalValues();
                }

                #region COUNTER_BASED
                // Each branch compares the `AttributeId` with the key that
                // `EnumsHelper.GetKeyValue` returns for one `ScheduleJobIntervalType` member, so
                // the order of the branches does not matter.
                if (SelectedJobIntervalType.AttributeId == (EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterBased)))
                {
                    // The restore path needs both the initial-load flag and at least one stored
                    // row. An empty list on initial load falls to the else branch and gets a blank
                    // row, just as a user-made change would.
                    if (_isInitialLoad && (this.SharedObject).Entity.JobIntervalValue != null && (this.SharedObject).Entity.JobIntervalValue.Any())
                    {
                        // The counter interval comes from the first row that is neither deleted
                        // nor calendar-based. `FirstOrDefault` over `int?` yields null when no
                        // such row exists, which leaves `Counter` empty.
                        _counter = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        // The backing field is written directly, so the `Counter` setter does not
                        // run; the notification is raised by hand so the view still refreshes.
                        RaisePropertyChanged(() => Counter);

                        // `PjiId` on the counter row names the counter type. It is matched against
                        // the `Identifier` of the drop-down items below, and it is null when no
                        // counter row exists.
                        string selectedCounterTypeId = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.PjiId).FirstOrDefault();
                        if (CounterBasedList != null && CounterBasedList.Any())
                        {
                            // Only happens when the list is already filled; otherwise
                            // `SelectedCounter` is not set here. If no item has a matching
                            // identifier, the selection becomes null.
                            _selectedCounter = CounterBasedList.Where(x => x.Identifier == selectedCounterTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCounter);
                        }

                        // A job that is being edited and already has components mapped to it must
                        // keep its counter and calendar types, so both drop-downs are locked.
                        if (IsInEdit && _isAnyComponentsMapped)
                        {
                            IsCounterDropDownEnable = false;
                            IsCalendarDropDownEnable = false;
                        }
                    }
                    else
                    {
                        (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { IsCalendarBased = false, IsDeleted = false });
                    }

                    // Exactly one of the six panel flags is true in this branch, as in the
                    // calendar, single-counter, running-hours-range and calendar-range branches.
                    IsCounterBased = true;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                }
                #endregion

                #region CALENDAR_BASED
                else if (SelectedJobIntervalType.AttributeId == (EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased)))
                {
                    // Same restore-or-append rule as the counter branch, but it reads the first
                    // non-deleted calendar-based row.
                    if (_isInitialLoad && (this.SharedObject).Entity.JobIntervalValue != null && (this.SharedObject).Entity.JobIntervalValue.Any())
                    {
                        // Calendar rows are told apart from counter rows only by
                        // `IsCalendarBased`; the first non-deleted one supplies the interval
                        // value.
                        _calendar = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);

                        // The calendar row's `PjiId` picks the calendar unit shown in the calendar
                        // drop-down.
                        string selectedCalendarTypeId = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            // Same lookup as for the counter: an unmatched or null id gives a null
                            // selection.
                            _selectedCalendar = CalendarBasedList.Where(x => x.Identifier == selectedCalendarTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }
                    }
                    else
                    {
                        (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { IsCalendarBased = true, IsDeleted = false });
                    }

                    // Shows only the calendar panel.
                    IsCounterBased = false;
                    IsCalendarBased = true;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                    // Sets the shared size-scope name used by the calendar inputs. The
                    // multiple-counter branches switch it to other constants.
                    CalendarSharedScopeSizeName = Constant.CalendarSharedScopeName;
                }
                #endregion

                #region CALENDAR_SINGLE_COUNTER
                else if (SelectedJobIntervalType.AttributeId == (EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrSingleCounter)))
                {
                    // The calendar-or-single-counter type stores two rows, one counter and one
                    // calendar. Restoring reads both in turn, and the else branch appends one of
                    // each.
                    if (_isInitialLoad && (this.SharedObject).Entity.JobIntervalValue != null && (this.SharedObject).Entity.JobIntervalValue.Any())
                    {
                        // Uses the same query as the counter-only branch: the first non-deleted,
                        // non-calendar row gives the counter value.
                        _counter = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Counter);

                        // Counter type id for the counter drop-down, taken from that same row.
                        string selectedCounterTypeId = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.PjiId).FirstOrDefault();
                        if (CounterBasedList != null && CounterBasedList.Any())
                        {
                            // Selects the counter drop-down item whose identifier matches, or null
                            // when none does.
                            _selectedCounter = CounterBasedList.Where(x => x.Identifier == selectedCounterTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCounter);
                        }

                        // Then the calendar half: the first non-deleted calendar-based row gives
                        // the calendar value.
                        _calendar = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);

                        // Calendar unit id for the calendar drop-down, from that calendar row.
                        string selectedCalendarTypeId = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            // Selects the calendar drop-down item whose identifier matches, or
                            // null when none does.
                            _selectedCalendar = CalendarBasedList.Where(x => x.Identifier == selectedCalendarTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }
                    }
                    else
                    {
                        (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { IsCalendarBased = true, IsDeleted = false });
                        (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { IsCalendarBased = false, IsDeleted = false });
                    }

                    // A dedicated flag drives the combined panel, so both the plain counter flag
                    // and the plain calendar flag are off.
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = true;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;

                    // The lock check comes after the flags here, but it has the same effect as in
                    // the counter branch.
                    if (IsInEdit && _isAnyComponentsMapped)
                    {
                        IsCounterDropDownEnable = false;
                        IsCalendarDropDownEnable = false;
                    }
                }
                #endregion

                #region RUNNING_HOURS_RANGE
                else if (SelectedJobIntervalType.AttributeId == (EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange)))
                {
                    // A running-hours range keeps its lower and upper bounds on a single
                    // non-calendar row, in `IntervalValue` and `ToIntervalValue`.
                    if (_isInitialLoad && (this.SharedObject).Entity.JobIntervalValue != null && (this.SharedObject).Entity.JobIntervalValue.Any())
                    {
                        // Lower bound, for example 500 from a row holding `IntervalValue` 500 and
                        // `ToIntervalValue` 1000.
                        _runningHoursFromValue = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => RunningHoursFromValue);

                        // Upper bound from the same first non-deleted counter row, so 1000 in that
                        // example. If there is no row, both bounds stay null.
                        _runningHoursToValue = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.ToIntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => RunningHoursToValue);
                    }
                    else
                    {
                        (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { IsCalendarBased = false, IsDeleted = false, PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) });
                    }

                    // The new row in the else branch is already tagged with the running-hours
                    // counter key. The panel only collects the two bounds and has no counter
                    // drop-down.
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = true;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                }
                #endregion

                #region CALENDAR_MULTIPLE_COUNTER
                else if (SelectedJobIntervalType.AttributeId == (EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters)))
                {
                    // Calendar or multiple counters: one calendar row plus one row for each
                    // counter kind, found by `PjiId`, never by position.
                    if (_isInitialLoad && (this.SharedObject).Entity.JobIntervalValue != null && (this.SharedObject).Entity.JobIntervalValue.Any())
                    {
                        // Calendar value from the first non-deleted calendar-based row.
                        _calendar = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);

                        // The calendar unit for the drop-down is restored the same way as in the
                        // calendar-only branch.
                        string selectedCalendarTypeId = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            // Selects the matching calendar drop-down item, or null when none
                            // matches.
                            _selectedCalendar = CalendarBasedList.Where(x => x.Identifier == selectedCalendarTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }

                        // Finds the running-hours row by its counter key. A value counts as
                        // present only when it is positive.
                        int? runningHoursValue = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue()).Select(y => y.IntervalValue).FirstOrDefault();
                        if (runningHoursValue.HasValue && runningHoursValue.Value > 0)
                        {
                            // The field is written only when the stored value is positive.
                            // Otherwise the field keeps whatever it held before, and a blank
                            // running-hours row is appended so the user can fill it in.
                            _runningHoursValue = runningHoursValue;
                        }
                        else
                        {
                            (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { PjiId = CounterIntervalTypes.RunningHours.GetKeyValue(), IsCalendarBased = false, IsDeleted = false });
                        }
                        // Raised whether or not a value was restored, so the view reflects the
                        // current field.
                        RaisePropertyChanged(() => RunningHoursValue);

                        // Revolution follows the same rule: keep a positive stored value, else
                        // append a blank revolution row.
                        int? revolutionValue = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == CounterIntervalTypes.Revolution.GetKeyValue()).Select(y => y.IntervalValue).FirstOrDefault();
                        if (revolutionValue.HasValue && revolutionValue.Value > 0)
                        {
                            // Stored revolution value, used only when it is positive.
                            _revolutionValue = revolutionValue;
                        }
                        else
                        {
                            (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { PjiId = CounterIntervalTypes.Revolution.GetKeyValue(), IsCalendarBased = false, IsDeleted = false });
                        }
                        RaisePropertyChanged(() => RevolutionValue);

                        // Events follows the same rule. Example: stored rows of calendar 30,
                        // running hours 500 and events 0 restore 30 and 500, then append blank
                        // revolution and events rows.
                        int? eventsValue = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == CounterIntervalTypes.Events.GetKeyValue()).Select(y => y.IntervalValue).FirstOrDefault();
                        if (eventsValue.HasValue && eventsValue.Value > 0)
                        {
                            _eventsValue = eventsValue;
                        }
                        else
                        {
                            (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { PjiId = CounterIntervalTypes.Events.GetKeyValue(), IsCalendarBased = false, IsDeleted = false });
                        }

                        // Tests the field, not the local, so the description shows when
                        // `_eventsValue` holds a positive count after the step above.
                        if (_eventsValue.HasValue && _eventsValue.Value > 0)
                        {
                            IsDecriptionOfEventVisible = true;
                            // The event description text is read from the same events row that
                            // gave the count.
                            _descriptionOfEvent = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == CounterIntervalTypes.Events.GetKeyValue()).Select(y => y.EventDescription).FirstOrDefault();
                            RaisePropertyChanged(() => DescriptionOfEvent);
                        }
                        // Raised after the description, so listeners see the final description
                        // state when the count changes.
                        RaisePropertyChanged(() => EventsValue);
                    }
                    else
                    {
                        (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { IsCalendarBased = true, IsDeleted = false });

                        // Appends one blank counter row per member of `CounterIntervalTypes`, each
                        // tagged with that member's key, after the single calendar row.
                        foreach (CounterIntervalTypes intervalTypes in Enum.GetValues(typeof(CounterIntervalTypes)))
                        {
                            (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue()
                            {
                                PjiId = intervalTypes.GetKeyValue(),
                                IsCalendarBased = false,
                                IsDeleted = false
                            });
                        }
                    }

                    // This is the only branch that sets two panel flags at once, so both the
                    // calendar panel and the multiple-counter panel are shown.
                    IsCounterBased = false;
                    IsCalendarBased = true;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = true;
                    IsCalendarRange = false;

                    // Both size scopes change together so that calendar and counter inputs line
                    // up. They take the larger event-description scope when that field is visible.
                    if (IsDecriptionOfEventVisible)
                    {
                        CalendarSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                    }
                    else
                    {
                        CalendarSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
                    }

                    // In edit mode with mapped components, each counter without a positive value
                    // is disabled, so no new counter kind can be started. Counters that already
                    // have values stay editable.
                    if (IsInEdit && _isAnyComponentsMapped)
                    {
                        // Reads through the properties, which the restore step above has just
                        // notified.
                        if (RunningHoursValue == null || RunningHoursValue <= 0)
                        {
                            // Turns off the running-hours input when that counter has no positive
                            // value.
                            IsRunningHoursEnable = false;
                        }
                        // Revolution is checked the same way.
                        if (RevolutionValue == null || RevolutionValue <= 0)
                        {
                            // Turns off the revolution input when that counter has no positive
                            // value.
                            IsRevolutionEnable = false;
                        }
                        // Events is checked the same way.
                        if (EventsValue == null || EventsValue <= 0)
                        {
                            // Turns off the events input when that counter has no positive value.
                            IsEventsEnable = false;
                        }

                        // The type drop-downs are locked in every case inside this edit check.
                        IsCounterDropDownEnable = false;
                        IsCalendarDropDownEnable = false;
                    }
                }
                #endregion

                #region MULTIPLE_COUNTER
                else if (SelectedJobIntervalType.AttributeId == (EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters)))
                {
                    // Same per-counter restore as the calendar-with-counters branch, but there is
                    // no calendar row to read or append.
                    if (_isInitialLoad && (this.SharedObject).Entity.JobIntervalValue != null && (this.SharedObject).Entity.JobIntervalValue.Any())
                    {
                        // Running-hours row, found by its counter key; only a positive value
                        // counts.
                        int? runningHoursValue = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue()).Select(y => y.IntervalValue).FirstOrDefault();
                        if (runningHoursValue.HasValue && runningHoursValue.Value > 0)
                        {
                            // Restored only when positive. Otherwise a blank running-hours row is
                            // appended.
                            _runningHoursValue = runningHoursValue;
                        }
                        else
                        {
                            (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { PjiId = CounterIntervalTypes.RunningHours.GetKeyValue(), IsCalendarBased = false, IsDeleted = false });
                        }
                        // Notifies the view of the running-hours value whether or not it was
                        // restored.
                        RaisePropertyChanged(() => RunningHoursValue);

                        // Revolution row, found by its counter key; same keep-positive-or-append
                        // rule.
                        int? revolutionValue = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == CounterIntervalTypes.Revolution.GetKeyValue()).Select(y => y.IntervalValue).FirstOrDefault();
                        if (revolutionValue.HasValue && revolutionValue.Value > 0)
                        {
                            // Restored only when positive. Otherwise a blank revolution row is
                            // appended.
                            _revolutionValue = revolutionValue;
                        }
                        else
                        {
                            (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { PjiId = CounterIntervalTypes.Revolution.GetKeyValue(), IsCalendarBased = false, IsDeleted = false });
                        }
                        // Notifies the view of the revolution value whether or not it was
                        // restored.
                        RaisePropertyChanged(() => RevolutionValue);

                        // Events row, found by its counter key; same keep-positive-or-append rule.
                        int? eventsValue = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == CounterIntervalTypes.Events.GetKeyValue()).Select(y => y.IntervalValue).FirstOrDefault();
                        if (eventsValue.HasValue && eventsValue.Value > 0)
                        {
                            // Restored only when positive. Otherwise a blank events row is
                            // appended.
                            _eventsValue = eventsValue;
                        }
                        else
                        {
                            (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { PjiId = CounterIntervalTypes.Events.GetKeyValue(), IsCalendarBased = false, IsDeleted = false });
                        }

                        // A positive events count makes the description field visible and loads
                        // its text from the events row.
                        if (_eventsValue.HasValue && _eventsValue.Value > 0)
                        {
                            // Reverses the hide done at the top of the method.
                            IsDecriptionOfEventVisible = true;
                            // Description text from the same events row that gave the count.
                            _descriptionOfEvent = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == CounterIntervalTypes.Events.GetKeyValue()).Select(y => y.EventDescription).FirstOrDefault();
                            // Notifies the view of the restored description.
                            RaisePropertyChanged(() => DescriptionOfEvent);
                        }
                        // Notifies the view of the events value whether or not it was restored.
                        RaisePropertyChanged(() => EventsValue);
                    }
                    else
                    {
                        // Appends one blank row per counter kind, with no calendar row.
                        foreach (CounterIntervalTypes intervalTypes in Enum.GetValues(typeof(CounterIntervalTypes)))
                        {
                            (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue()
                            {
                                PjiId = intervalTypes.GetKeyValue(),
                                IsCalendarBased = false,
                                IsDeleted = false
                            });
                        }
                    }

                    // Only the multiple-counter panel is shown in this branch.
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = true;
                    IsCalendarRange = false;

                    // Same locking as the calendar-with-counters branch: counters without a
                    // positive value are disabled and both type drop-downs are locked.
                    if (IsInEdit && _isAnyComponentsMapped)
                    {
                        // Reads the value through the property after the restore step above.
                        if (RunningHoursValue == null || RunningHoursValue <= 0)
                        {
                            // Turns off the running-hours input when that counter has no positive
                            // value.
                            IsRunningHoursEnable = false;
                        }

                        // Revolution is checked the same way.
                        if (RevolutionValue == null || RevolutionValue <= 0)
                        {
                            // Turns off the revolution input when that counter has no positive
                            // value.
                            IsRevolutionEnable = false;
                        }

                        // Events is checked the same way.
                        if (EventsValue == null || EventsValue <= 0)
                        {
                            // Turns off the events input when that counter has no positive value.
                            IsEventsEnable = false;
                        }

                        // Both type drop-downs are locked while mapped components exist.
                        IsCounterDropDownEnable = false;
                        IsCalendarDropDownEnable = false;
                    }

                    // Only the counter scope is set here, because no calendar panel is shown for
                    // this type.
                    if (IsDecriptionOfEventVisible)
                    {
                        // Uses the larger event-description scope when that field is visible.
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                    }
                    else
                    {
                        // Uses the standard counter scope when no event description is shown.
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
                    }
                }
                #endregion

                #region CALENDAR_RANGE
                else if (SelectedJobIntervalType.AttributeId == (EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.CalendarRange)))
                {
                    // A calendar range reads its bounds from one calendar-based row, the same way
                    // the running-hours range does from a counter row.
                    if (_isInitialLoad && (this.SharedObject).Entity.JobIntervalValue != null && (this.SharedObject).Entity.JobIntervalValue.Any())
                    {
                        // Lower bound from `IntervalValue` of the first non-deleted calendar row.
                        _calendarFromValue = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => CalendarFromValue);

                        // Upper bound from `ToIntervalValue` of that same row.
                        _calendarToValue = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.ToIntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => CalendarToValue);

                        // A calendar range also has a unit, taken from the row's `PjiId`.
                        string selectedCalendarTypeId = (this.SharedObject).Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            // Selects the matching calendar drop-down item, or null when none
                            // matches.
                            _selectedCalendar = CalendarBasedList.Where(x => x.Identifier == selectedCalendarTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }
                    }
                    else
                    {
                        (this.SharedObject).Entity.JobIntervalValue.Add(new GenericJobIntervalValue() { IsCalendarBased = true, IsDeleted = false });
                    }

                    // Only the calendar-range panel is shown in this branch.
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = true;
                }
                #endregion

                else if (SelectedJobIntervalType.AttributeId == (EnumsHelper.GetKeyValue(ScheduleJobIntervalType.ContinuousMonitoring)))
                {
                    // Continuous monitoring adds no rows and shows none of the six panels.
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                }
                else
                {
                    // An unknown type id gets the same result as continuous monitoring: all panels
                    // hidden and no rows added.
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                }

                // Clearing the flag here means the restore path runs at most once: only on the
                // first selection that reaches this block.
                if (this.SharedObject != null)
                {
                    _isInitialLoad = false;
                }
            }
        }
        #endregion
    }
}
