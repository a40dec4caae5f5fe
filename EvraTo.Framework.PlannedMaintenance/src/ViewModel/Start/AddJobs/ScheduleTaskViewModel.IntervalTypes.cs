/*
 * Loads the interval-type lookups for a schedule task from the vessel service and derives the
 * view's interval-mode flags from JobIntervalTypeId. It then copies the entity's stored
 * TaskIntervalValues into the view model's backing fields, raising change notification itself
 * rather than going through the property setters. GetIntervalTypes has to finish before
 * SetScheduleTaskIntervalValues, because that step reads the mode flags and the calendar and
 * counter lists it fills. The On...Changed handlers work in the other direction: they write edited
 * values back into existing TaskIntervalValue entries, matched by PjiId. They update only entries
 * that already exist and never add new ones.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        /// <summary>
        /// Shows a busy state for the whole load and makes the three service calls one after
        /// another, all with the same fresh cancellation token.
        /// </summary>
        private async Task GetIntervalTypes()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so the three calls below
            // share only this load's token.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // The lists start empty, so a cancelled load fails the Any() checks below and the
            // lists already bound to the view stay as they were.
            List<Lookup> counterBasedList = new List<Lookup>();
            List<Lookup> calenderBasedList = new List<Lookup>();
            List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
            List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>
            {
                JobAttributeEnum.INTERVAL_TYPE,
                JobAttributeEnum.RUNNING_HOURS
            };

            // Only cancellation is swallowed here; any other exception propagates, but the finally
            // block still clears the busy state first.
            try
            {
                jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
                // The boolean argument chooses which lookup set comes back: false fills the
                // counter list and true fills the calendar list.
                counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
                calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or empty result keeps the existing list instead of replacing it with an empty
            // one.
            if (calenderBasedList != null && calenderBasedList.Any())
            {
                CalendarBasedList = new List<Lookup>(calenderBasedList);
            }

            if (counterBasedList != null && counterBasedList.Any())
            {
                CounterBasedList = new List<Lookup>(counterBasedList);
            }

            if (jobAttributeList != null && jobAttributeList.Any())
            {
                // Keeps only attributes whose LookupCode equals the RUNNING_HOURS key and orders
                // them by SortOrder.
                JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(
                    jobAttributeList.Where(x => x.LookupCode.Equals(JobAttributeEnum.RUNNING_HOURS.GetKeyValue())).OrderBy(x => x.SortOrder).ToList()
                    );
                // Sets the backing field and raises the notification by hand; the selection is
                // null when no attribute matches JobIntervalTypeId.
                _selectedJobIntervalType = JobIntervalTypeList.FirstOrDefault(x => x.AttributeId == JobIntervalTypeId);
                RaisePropertyChanged(() => SelectedJobIntervalType);
            }

            // The flags are only ever set to true here and never reset, so an unrecognised
            // JobIntervalTypeId leaves every flag unchanged. CalendarOrMultipleCounters is the
            // only case that sets two flags.
            if (JobIntervalTypeId == ScheduleJobIntervalType.CALENDAR.GetKeyValue())
            {
                IsCalendarBased = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.COUNTER.GetKeyValue())
            {
                IsCounterBased = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.MULTIPLE_COUNTER.GetKeyValue())
            {
                IsMultipleCounter = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.CALENDAR_VS_SINGLE_COUNTER.GetKeyValue())
            {
                IsCalendarVsSingleCounter = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.CalendarOrMultipleCounters.GetKeyValue())
            {
                IsCalendarBased = true;
                IsMultipleCounter = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.RUNNING_HOURS_RANGE.GetKeyValue())
            {
                IsRunningHoursRange = true;
            }

            // Update values
            if (Entity != null && Entity.TaskIntervalValues != null && Entity.TaskIntervalValues.Any())
            {
                // Stored values are loaded only when the entity has at least one interval entry; a
                // new task keeps its defaults.
                SetScheduleTaskIntervalValues();
            }
        }

        /// <summary>
        /// Reads the entity's interval entries by PjiId into the backing fields. The calendar and
        /// counter sections depend on the mode flags and lists set in GetIntervalTypes, while the
        /// later sections run for every mode.
        /// </summary>
        private void SetScheduleTaskIntervalValues()
        {
            // set calendar interval
            if (IsCalendarBased || IsCalendarVsSingleCounter)
            {
                // Takes the first Month or Year entry. For example, a stored Year entry with value
                // 2 gives Calendar = 2, and SelectedCalendar becomes the list item whose
                // Identifier equals the Year key.
                TaskIntervalValue calendarInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == CalendarIntervalTypes.Month.GetKeyValue() || interval.PjiId == CalendarIntervalTypes.Year.GetKeyValue());
                if (calendarInterval != null)
                {
                    _calendar = calendarInterval.IntervalValue;
                    RaisePropertyChanged(() => Calendar);

                    // The calendar selection can only be resolved if the lookup list has loaded;
                    // otherwise SelectedCalendar keeps its earlier value.
                    if (CalendarBasedList != null && CalendarBasedList.Any())
                    {
                        _selectedCalendar = CalendarBasedList.FirstOrDefault(x => x.Identifier == calendarInterval.PjiId);
                        RaisePropertyChanged(() => SelectedCalendar);
                    }
                }
            }

            // set counter interval
            if (IsCalendarVsSingleCounter || IsCounterBased)
            {
                // The single counter can be a running-hours, revolution or events entry, and the
                // first match wins.
                TaskIntervalValue counterInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() || interval.PjiId == CounterIntervalTypes.Revolution.GetKeyValue() || interval.PjiId == CounterIntervalTypes.Events.GetKeyValue());
                if (counterInterval != null)
                {
                    _counter = counterInterval.IntervalValue;
                    RaisePropertyChanged(() => Counter);

                    if (CounterBasedList != null && CounterBasedList.Any())
                    {
                        _selectedCounter = CounterBasedList.FirstOrDefault(x => x.Identifier == counterInterval.PjiId);
                        RaisePropertyChanged(() => SelectedCounter);
                    }

                    // event based list
                    if (counterInterval.PjiId == CounterIntervalTypes.Events.GetKeyValue())
                    {
                        _descriptionOfEvent = counterInterval.EventDescription;
                        RaisePropertyChanged(() => DescriptionOfEvent);
                        _isDecriptionOfEventVisible = true;
                    }
                }
            }

            // set running hours type value
            _runningHoursValue = Entity.TaskIntervalValues.Where(interval => interval.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue()).Select(interval => interval.IntervalValue).FirstOrDefault();
            RaisePropertyChanged(() => RunningHoursValue);

            // set revolution type value
            _revolutionValue = Entity.TaskIntervalValues.Where(interval => interval.PjiId == CounterIntervalTypes.Revolution.GetKeyValue()).Select(interval => interval.IntervalValue).FirstOrDefault();
            RaisePropertyChanged(() => RevolutionValue);

            // set running hours range type value
            _runningHoursFromValue = Entity.TaskIntervalValues.Where(interval => interval.PjiId != CalendarIntervalTypes.Month.GetKeyValue() || interval.PjiId != CalendarIntervalTypes.Year.GetKeyValue()).Select(interval => interval.IntervalValue).FirstOrDefault();
            RaisePropertyChanged(() => RunningHoursFromValue);

            // set running hours range type value
            _runningHoursToValue = Entity.TaskIntervalValues.Where(interval => interval.PjiId != CalendarIntervalTypes.Month.GetKeyValue() || interval.PjiId != CalendarIntervalTypes.Year.GetKeyValue()).Select(interval => interval.IntervalToValue).FirstOrDefault();
            RaisePropertyChanged(() => RunningHoursToValue);

            // set event based type value
            TaskIntervalValue eventInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == CounterIntervalTypes.Events.GetKeyValue());
            if (eventInterval != null && eventInterval.PjiId == CounterIntervalTypes.Events.GetKeyValue())
            {
                _eventsValue = eventInterval.IntervalValue;
                RaisePropertyChanged(() => EventsValue);
                _descriptionOfEvent = eventInterval.EventDescription;
                RaisePropertyChanged(() => DescriptionOfEvent);
                _isDecriptionOfEventVisible = true;
                RaisePropertyChanged(() => IsDecriptionOfEventVisible);
            }
        }

        /// <summary>
        /// Shows the description only for a positive value: 5 shows it, while 0 or null hides it.
        /// The value is written back only when an Events entry exists and the value is not null, so
        /// clearing the field leaves the entity unchanged.
        /// </summary>
        private void OnEventsValueChanged()
        {
            IsDecriptionOfEventVisible = (EventsValue.HasValue && EventsValue.Value > 0);


            TaskIntervalValue counterInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == CounterIntervalTypes.Events.GetKeyValue());
            if (counterInterval != null && EventsValue.HasValue)
            {
                counterInterval.IntervalValue = EventsValue.Value;
            }
        }

        /// <summary>
        /// Writes to the first Month or Year entry but leaves its PjiId alone; switching between
        /// month and year goes through another path. A null Calendar is ignored.
        /// </summary>
        private void OnCalendarChanged()
        {
            // calendar interval
            TaskIntervalValue calendarInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == CalendarIntervalTypes.Month.GetKeyValue() || interval.PjiId == CalendarIntervalTypes.Year.GetKeyValue());
            if (calendarInterval != null && Calendar.HasValue)
            {
                calendarInterval.IntervalValue = Calendar.Value;
            }
        }

        private void OnCounterChanged()
        {
            // counter interval
            TaskIntervalValue counterInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() || interval.PjiId == CounterIntervalTypes.Revolution.GetKeyValue());
            if (counterInterval != null && Counter.HasValue)
            {
                counterInterval.IntervalValue = Counter.Value;
            }
        }

        private void OnRunningHoursFromValueChanged()
        {

            // Entries flagged IsDeleted are skipped, so an edit goes to the live running-hours
            // entry.
            TaskIntervalValue runningHoursInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() && !interval.IsDeleted);
            if (runningHoursInterval != null && RunningHoursFromValue.HasValue)
            {
                runningHoursInterval.IntervalValue = RunningHoursFromValue.Value;
            }
        }

        private void OnRunningHoursToValueChanged()
        {
            TaskIntervalValue runningHoursInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() && !interval.IsDeleted);
            // Unlike the From value, the To value is copied even when it is null, so clearing the
            // field also clears IntervalToValue on the entity.
            if (runningHoursInterval != null)
            {
                runningHoursInterval.IntervalToValue = RunningHoursToValue;
            }
        }

        private void OnRunningHoursValueChanged()
        {
            // running hours interval
            TaskIntervalValue runningHoursInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == CounterIntervalTypes.RunningHours.GetKeyValue() && !interval.IsDeleted);
            if (runningHoursInterval != null && RunningHoursValue.HasValue)
            {
                runningHoursInterval.IntervalValue = RunningHoursValue.Value;
            }
        }

        private void OnRevolutionValueChanged()
        {
            // Updates only a live revolution entry and ignores a null value, following the same
            // pattern as the running-hours handler.
            TaskIntervalValue revolutionInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == CounterIntervalTypes.Revolution.GetKeyValue() && !interval.IsDeleted);
            if (revolutionInterval != null && RevolutionValue.HasValue)
            {
                revolutionInterval.IntervalValue = RevolutionValue.Value;
            }
        }
    }
}
