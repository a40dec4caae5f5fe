/*
 * Sets up the job details tab whenever the user or the loader picks a new job interval type. Its
 * one method first tells listeners on the component mapping tab token about the new type. It then
 * makes sure the entity's JobIntervalValue list exists and takes one branch per interval type. On
 * the first pass, each branch reads stored interval values back into the tab's fields; on later
 * passes, or when nothing is stored, it adds blank entries. The visibility flags, enable flags and
 * shared scope size names then follow the chosen type, and finally the interval validations are
 * removed.
 */
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using Unity;
    using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations;
    using System.Windows.Forms;
    using Telerik.Windows.Controls.ScheduleView.ViewModels;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Contracts.Custom.PlannedMaintenance;
    using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

    public partial class JobDetailsTabViewModel : TabItemViewModel {
        /// <summary>
        /// Method to perform the actions when the job interval type is changed.
        /// </summary>
        private void OnSelectedJobIntervalTypeChanged() {
            // The event description field is hidden up front. Only the two multiple counter
            // branches turn it back on, and only when a positive events value is loaded, so every
            // other type leaves it hidden.
            IsDecriptionOfEventVisible = false;
            // The message goes out through the MVVM Light default messenger to recipients
            // registered with the component mapping tab token. It is sent before the null check,
            // so a null selection is broadcast as well.
            Messenger.Default.Send(SelectedJobIntervalType, Constant.ComponentMappingTabToken);
            // Nothing below runs without a selected type and a loaded entity. In that case
            // _isInitialLoad is left unchanged.
            if (SelectedJobIntervalType != null && SharedObject != null && SharedObject.Entity != null) {
                // Initialize job interval value list if not already done, so data can be easily displayed from it.
                if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.JobIntervalValue == null) {
                    // The branches below add entries to and query this list, so it must exist
                    // before any of them runs.
                    SharedObject.Entity.JobIntervalValue = new List<JobIntervalValue>();
                }

                // When the type changes after the first pass, the two helpers run before any
                // branch. On the first pass they are skipped, so the values stored on the entity
                // can be read back into the tab.
                if (!_isInitialLoad) {
                    ClearData();
                    ClearAndSetJobIntervalValues();
                }
                // AttributeId is compared with the key that EnumsHelper gives for each
                // ScheduleJobIntervalType member. The branches are tested in order and only the
                // first match runs.
                if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.CounterBased)) {
                    // The stored values are read only on the first pass and only if the list has
                    // entries. Otherwise the else branch appends a blank non-calendar entry for
                    // the user to fill in.
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any()) {
                        // The first non-deleted, non-calendar entry gives the counter value, and
                        // FirstOrDefault yields the default when there is none. The field _counter
                        // is set rather than the Counter property, and the notification is raised
                        // by hand on the next line.
                        _counter = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Counter);
                        var selectedCounterTypeId = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.PjiId).FirstOrDefault();
                        if (CounterBasedList != null && CounterBasedList.Any()) {
                            // The selected counter is the CounterBasedList item whose Identifier
                            // equals the stored PjiId, or null if none matches. For example, a
                            // stored entry with PjiId 7 and IntervalValue 500 gives Counter 500
                            // and the list item with Identifier 7.
                            _selectedCounter = CounterBasedList.Where(x => x.Identifier == selectedCounterTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCounter);
                        }

                        // When editing a job that already has components mapped, both the counter
                        // and calendar drop-downs are locked.
                        if (IsInEdit && _isAnyComponentsMapped) {
                            IsCounterDropDownEnable = false;
                            IsCalendarDropDownEnable = false;
                        }
                    } else {
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { IsCalendarBased = false, IsDeleted = false });
                    }
                    // Exactly one of the five layout flags is set true here, marking the
                    // counter-only layout.
                    IsCounterBased = true;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                } else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.CalendarBased)) {
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any()) {
                        // The calendar value and type come from the first non-deleted entry with
                        // IsCalendarBased set. This mirrors the counter lookup above.
                        _calendar = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);

                        var selectedCalendarTypeId = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any()) {
                            // If no CalendarBasedList item has an Identifier equal to the stored
                            // PjiId, SelectedCalendar becomes null.
                            _selectedCalendar = CalendarBasedList.Where(x => x.Identifier == selectedCalendarTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }
                    } else {
                        // A new calendar job gets one blank entry marked as calendar based.
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { IsCalendarBased = true, IsDeleted = false });
                    }
                    IsCounterBased = false;
                    IsCalendarBased = true;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    // Only this branch and the calendar-with-multiple-counters branch assign
                    // CalendarSharedScopeSizeName.
                    CalendarSharedScopeSizeName = Constant.CalendarSharedScopeName;
                } else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.CalendarOrSingleCounter)) {
                    // This type needs both a calendar entry and a counter entry, so the counter
                    // and calendar read-backs above run one after the other.
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any()) {
                        //// Counter
                        _counter = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Counter);
                        var selectedCounterTypeId = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.PjiId).FirstOrDefault();
                        if (CounterBasedList != null && CounterBasedList.Any()) {
                            _selectedCounter = CounterBasedList.Where(x => x.Identifier == selectedCounterTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCounter);
                        }

                        //// Calendar
                        _calendar = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);
                        var selectedCalendarTypeId = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any()) {
                            _selectedCalendar = CalendarBasedList.Where(x => x.Identifier == selectedCalendarTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }

                    } else {
                        // A new job of this type starts with two blank entries, one calendar based
                        // and one not.
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { IsCalendarBased = true, IsDeleted = false });
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { IsCalendarBased = false, IsDeleted = false });
                    }
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    // Both sets of inputs appear under the single calendar-versus-single-counter
                    // flag, so IsCounterBased and IsCalendarBased both stay false.
                    IsCalendarVsSingleCounter = true;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;

                    // Unlike the counter-based branch, this lock is checked on every pass, not
                    // only on the first one.
                    if (IsInEdit && _isAnyComponentsMapped) {
                        IsCounterDropDownEnable = false;
                        IsCalendarDropDownEnable = false;
                    }

                } else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.RunningHoursRange)) {
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any()) {
                        // Both ends of the range come from the same first non-deleted,
                        // non-calendar entry: IntervalValue is the lower bound and ToIntervalValue
                        // the upper bound.
                        _runningHoursFromValue = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => RunningHoursFromValue);
                        _runningHoursToValue = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased).Select(y => y.ToIntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => RunningHoursToValue);
                    } else {
                        // The blank range entry is created with PjiId already set to the
                        // RunningHours key, so it needs no counter selection.
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { IsCalendarBased = false, IsDeleted = false, PjiId = EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.RunningHours) });
                    }

                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = true;
                    IsMultipleCounter = false;
                } else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.CalendarOrMultipleCounters)) {
                    // Here a calendar value is combined with one entry for each counter type.
                    // Running hours, revolution and events are each matched by their PjiId key.
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any()) {
                        //// Calendar
                        _calendar = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);
                        var selectedCalendarTypeId = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && x.IsCalendarBased).Select(y => y.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any()) {
                            _selectedCalendar = CalendarBasedList.Where(x => x.Identifier == selectedCalendarTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }

                        //// Running hours
                        var runningHoursValue = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.RunningHours)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (runningHoursValue != null && runningHoursValue > 0) {
                            _runningHoursValue = runningHoursValue;
                        } else {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.RunningHours), IsCalendarBased = false, IsDeleted = false });
                        }
                        // The notification is raised in both cases, so the view shows either the
                        // loaded value or whatever the field already held.
                        RaisePropertyChanged(() => RunningHoursValue);

                        //// Revolution
                        var revolutionValue = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Revolution)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (revolutionValue != null && revolutionValue > 0) {
                            _revolutionValue = revolutionValue;
                        } else {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Revolution), IsCalendarBased = false, IsDeleted = false });
                        }
                        RaisePropertyChanged(() => RevolutionValue);

                        //// Events
                        var eventsValue = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Events)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (eventsValue != null && eventsValue > 0) {
                            _eventsValue = eventsValue;
                        } else {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Events), IsCalendarBased = false, IsDeleted = false });
                        }
                        // This test reads the field set just above, not the local value. A
                        // positive events value shows the description input and loads the
                        // EventDescription from the same events entry.
                        if (_eventsValue.HasValue && _eventsValue.Value > 0) {
                            IsDecriptionOfEventVisible = true;
                            _descriptionOfEvent = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Events)).Select(y => y.EventDescription).FirstOrDefault();
                            RaisePropertyChanged(() => DescriptionOfEvent);
                        }
                        RaisePropertyChanged(() => EventsValue);
                    } else {
                        // A new job of this type gets one calendar entry, then one blank
                        // non-calendar entry for every member of CounterIntervalTypes, each with
                        // its PjiId set to that member's key.
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { IsCalendarBased = true, IsDeleted = false });
                        foreach (CounterIntervalTypes items in Enum.GetValues(typeof(CounterIntervalTypes))) {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue<CounterIntervalTypes>(items), IsCalendarBased = false, IsDeleted = false });
                        }
                    }

                    IsCounterBased = false;
                    // Unlike the plain multiple counters type, this branch sets both
                    // IsCalendarBased and IsMultipleCounter to true, so the calendar inputs show
                    // next to the counters.
                    IsCalendarBased = true;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = true;

                    // The event description takes extra space, so both scope names switch to the
                    // larger scope only when the description is visible.
                    if (IsDecriptionOfEventVisible) {
                        CalendarSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                    } else {
                        CalendarSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
                    }

                    // Disable timer if in edit & if mapping was done
                    if (IsInEdit && _isAnyComponentsMapped) {
                        // Disable Running Hours if value is null or 0
                        if (RunningHoursValue == null || (RunningHoursValue != null && RunningHoursValue <= 0)) {
                            IsRunningHoursEnable = false;
                        }
                        // Disable Revolutions if value is null or 0
                        if (RevolutionValue == null || (RevolutionValue != null && RevolutionValue <= 0)) {
                            IsRevolutionEnable = false;
                        }
                        // Disable Events if value is null or 0
                        if (EventsValue == null || (EventsValue != null && EventsValue <= 0)) {
                            IsEventsEnable = false;
                        }
                        // Disable timer
                        IsCounterDropDownEnable = false;
                        IsCalendarDropDownEnable = false;
                    }
                } else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.MultipleCounters)) {
                    // The read-back here matches the calendar-with-multiple-counters branch
                    // without the calendar part. Missing or non-positive counter values again
                    // append a blank entry for that counter type.
                    if (_isInitialLoad && SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any()) {
                        //// Running hours
                        var runningHoursValue = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.RunningHours)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (runningHoursValue != null && runningHoursValue > 0) {
                            _runningHoursValue = runningHoursValue;
                        } else {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.RunningHours), IsCalendarBased = false, IsDeleted = false });
                        }
                        RaisePropertyChanged(() => RunningHoursValue);

                        //// Revolution
                        var revolutionValue = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Revolution)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (revolutionValue != null && revolutionValue > 0) {
                            _revolutionValue = revolutionValue;
                        } else {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Revolution), IsCalendarBased = false, IsDeleted = false });
                        }
                        RaisePropertyChanged(() => RevolutionValue);

                        //// Events
                        var eventsValue = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Events)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (eventsValue != null && eventsValue > 0) {
                            _eventsValue = eventsValue;
                        } else {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Events), IsCalendarBased = false, IsDeleted = false });
                        }
                        if (_eventsValue.HasValue && _eventsValue.Value > 0) {
                            IsDecriptionOfEventVisible = true;
                            _descriptionOfEvent = SharedObject.Entity.JobIntervalValue.Where(x => !x.IsDeleted && !x.IsCalendarBased && x.PjiId == EnumsHelper.GetKeyValue<CounterIntervalTypes>(CounterIntervalTypes.Events)).Select(y => y.EventDescription).FirstOrDefault();
                            RaisePropertyChanged(() => DescriptionOfEvent);
                        }
                        RaisePropertyChanged(() => EventsValue);
                    } else {
                        // A new job of this type gets only counter entries, one for each
                        // CounterIntervalTypes member, and no calendar entry.
                        foreach (CounterIntervalTypes items in Enum.GetValues(typeof(CounterIntervalTypes))) {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue() { PjiId = EnumsHelper.GetKeyValue<CounterIntervalTypes>(items), IsCalendarBased = false, IsDeleted = false });
                        }
                    }
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    // IsCalendarBased stays false, so only the counter inputs are shown.
                    IsMultipleCounter = true;

                    if (IsInEdit && _isAnyComponentsMapped) {
                        // Disable Running Hours if value is null or 0
                        if (RunningHoursValue == null || (RunningHoursValue != null && RunningHoursValue <= 0)) {
                            IsRunningHoursEnable = false;
                        }
                        // Disable Revolutions if value is null or 0
                        if (RevolutionValue == null || (RevolutionValue != null && RevolutionValue <= 0)) {
                            IsRevolutionEnable = false;
                        }
                        // Disable Events if value is null or 0
                        if (EventsValue == null || (EventsValue != null && EventsValue <= 0)) {
                            IsEventsEnable = false;
                        }
                        // Disable timer
                        IsCounterDropDownEnable = false;
                        IsCalendarDropDownEnable = false;
                    }

                    // Only the multiple counter scope name is set here, because this layout has no
                    // calendar section.
                    if (IsDecriptionOfEventVisible) {
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                    } else {
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
                    }

                } else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue<ScheduleJobIntervalType>(ScheduleJobIntervalType.ContinuousMonitoring)) {
                    // Continuous monitoring neither reads nor adds interval entries and turns
                    // every layout flag off.
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                } else {
                    // Any unknown AttributeId gets the same all-off layout and leaves the list as
                    // it is.
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                }
                if (SharedObject != null) {
                    // Clearing the flag means that every later type change goes through the
                    // clear-and-reset path and adds fresh blank entries, instead of reading stored
                    // values.
                    _isInitialLoad = false;
                }

                // The validations for every interval layout are dropped after each processed
                // change, whichever branch ran.
                RemoveValidationsForCalendar();
                RemoveValidationsForCounter();
                RemoveValidationsForRunningHoursRange();
                RemoveDecriptionOfEventValidation();
                RemoveValidationForMultipleCounters();
            }
        }
    }
}
