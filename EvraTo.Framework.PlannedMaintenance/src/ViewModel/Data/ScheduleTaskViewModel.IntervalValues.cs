/*
 * Keeps the entity's list of task interval values in step with the chosen job interval type and
 * with the calendar and counter inputs the user edits. When the interval type changes, old entries
 * are retired, fresh placeholder entries are created for the new type, the inputs are cleared, and
 * the visibility flags are recomputed. The value and selection handlers then find the first live
 * entry of the matching kind by its calendar flag and PjiId and write into it. Entries with
 * IsDeleted set stay in the list but are skipped by every lookup here. The interval-type handler
 * ends by sending a messenger broadcast.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;
using JobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.JobIntervalType;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
		{
        /// <summary>
        /// Appends a counter entry whose PjiId and IntervalType come from the given counter kind,
        /// and only while IsMultipleCounter is set. For example, entering running hours under
        /// MultipleCounters adds one RunningHours entry, and a later edit of the same value adds
        /// nothing more.
        /// </summary>
        private void AddTaskIntervalToMultipleCounter(JobIntervalType counterType)
        {
            // The duplicate check ignores entries flagged as deleted, so only a live entry blocks
            // a new one of the same kind.
            if (IsMultipleCounter && !Entity.TaskIntervalValues.Any(interval => !interval.IsDeleted && interval.PjiId == counterType.GetKeyValue()))
            {
                Entity.TaskIntervalValues.Add(new TaskIntervalValue
                {
                    IsCalenderBased = false,
                    PstId = PstId,
                    PjiId = counterType.GetKeyValue(),
                    IntervalType = counterType.GetDescription()
                });
            }
        }

        private void OnCalendarChanged()
        {
            // The calendar value is only written once the entry's unit is Months or Days. The
            // placeholder from CreateNewTaskIntervalValues has no PjiId until
            // OnSelectedCalendarChanged sets it, so a Calendar value typed before a unit is chosen
            // is not stored.
            if (Entity.TaskIntervalValues != null && Entity.TaskIntervalValues.Any())
            {
                var taskInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.IsCalenderBased && !interval.IsDeleted
                                                    && (interval.PjiId == JobIntervalType.Months.GetKeyValue() || interval.PjiId == JobIntervalType.Days.GetKeyValue()));
                if (taskInterval != null)
                {
                    taskInterval.IntervalValue = Calendar;
                }

            }
        }

        private void OnCounterChanged()
        {
            if (Entity.TaskIntervalValues != null && Entity.TaskIntervalValues.Any())
            {
                // The counter value is only written when the entry's unit is RunningHours, Events
                // or Revolutions, so a counter placeholder with no unit yet is left untouched.
                var taskInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => !interval.IsCalenderBased && !interval.IsDeleted && (interval.PjiId == JobIntervalType.RunningHours.GetKeyValue()
                                                    || interval.PjiId == JobIntervalType.Events.GetKeyValue() || interval.PjiId == JobIntervalType.Revolutions.GetKeyValue()));
                if (taskInterval != null)
                {
                    taskInterval.IntervalValue = Counter;
                }
            }
        }

        private void OnSelectedCalendarChanged()
        {
            if (Entity.TaskIntervalValues != null && Entity.TaskIntervalValues.Any())
            {
                // Takes the first live calendar entry whatever its current unit, so a change of
                // unit overwrites the PjiId and description in place.
                var taskInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => !interval.IsDeleted && interval.IsCalenderBased);
                if (taskInterval != null && _selectedCalendar != null)
                {
                    taskInterval.IntervalType = _selectedCalendar.LongDescription;
                    taskInterval.PjiId = _selectedCalendar.Identifier;
                    // Calendar is cleared because a value entered for the old unit no longer
                    // applies. The entry is only marked dirty when both the entry and a selection
                    // exist.
                    Calendar = null;
                    // Only under CalendarRange are the from and to values copied into the entry.
                    if (SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarRange.GetKeyValue())
                    {
                        taskInterval.IntervalValue = CalendarFromValue;
                        taskInterval.IntervalToValue = CalendarToValue;
                    }
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private void OnSelectedCounterChanged()
        {
            if (Entity.TaskIntervalValues != null && Entity.TaskIntervalValues.Any())
            {
                var taskInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => !interval.IsDeleted && !interval.IsCalenderBased);
                if (taskInterval != null && _selectedCounter != null)
                {
                    taskInterval.IntervalType = _selectedCounter.LongDescription;
                    taskInterval.PjiId = _selectedCounter.Identifier;
                    // The event description applies only to an Events counter. Any other counter
                    // hides it and discards the text.
                    IsDecriptionOfEventVisible = _selectedCounter.Identifier == JobIntervalType.Events.GetKeyValue();
                    if (_isDecriptionOfEventVisible == false)
                    {
                        DescriptionOfEvent = null;
                    }
                    Counter = null;
                    // Visibility is recomputed after the unit changes, and then the completion
                    // details are reset so last values from the old counter don't remain.
                    UpdateCompletionCountersVisibility();
                    SetCompletionDetailsValuesToNull();
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private void UpdateCompletionCountersVisibility()
        {
            // When the type id is blank or the list is empty, the three flags keep their previous
            // values.
            if (!String.IsNullOrWhiteSpace(JobIntervalTypeId) && Entity != null && Entity.TaskIntervalValues != null && Entity.TaskIntervalValues.Any())
            {
                // In multiple-counter mode a counter shows only when the entity enables it and its
                // value has been entered. For example, IsEventCounter true with EventsValue null
                // keeps Events hidden.
                if (DoesIntervalTypeHasMultipleCounters())
                {
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter) && RunningHoursValue.HasValue;
                    IsEventsVisible = Convert.ToBoolean(Entity.IsEventCounter) && EventsValue.HasValue;
                    IsRevolutionVisible = Convert.ToBoolean(Entity.IsRevolutionCounter) && RevolutionValue.HasValue;
                    return;
                }

                // A running-hours range shows only the running-hours counter, and the entity flag
                // alone decides it.
                if (JobIntervalTypeId == ScheduleJobIntervalType.RunningHoursRange.GetKeyValue())
                {
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter);
                    IsEventsVisible = false;
                    IsRevolutionVisible = false;
                    return;
                }

                if (DoesIntervalTypeHasCounters())
                {
                    // For the other counter types, each counter needs its entity flag and a live
                    // entry with its unit.
                    IsRunningHoursVisible = Convert.ToBoolean(Entity.IsRunningHoursCounter) && Entity.TaskIntervalValues.Any(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.RunningHours.GetKeyValue()); ;
                    IsEventsVisible = Convert.ToBoolean(Entity.IsEventCounter) && Entity.TaskIntervalValues.Any(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.Events.GetKeyValue()); ;
                    IsRevolutionVisible = Convert.ToBoolean(Entity.IsRevolutionCounter) && Entity.TaskIntervalValues.Any(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.Revolutions.GetKeyValue()); ;
                }
                else
                {
                    IsRunningHoursVisible = false;
                    IsRevolutionVisible = false;
                    IsEventsVisible = false;
                }
            }
        }

        private void OnSelectedJobIntervalChanged()
        {
            if (_selectedJobInterval == null)
            {
                return;
            }
            // Runs the steps in a fixed order: set the indication type, retire the old entries,
            // set the visibility flags, create the new entries, clear the inputs, then recompute
            // counter visibility. The flags must be set before entries are added, because
            // AddTaskIntervalToMultipleCounter checks IsMultipleCounter.
            JobIntervalTypeId = _selectedJobInterval.AttributeId;
            // An empty list is created first so the later steps can call Any, Add and Remove on
            // it.
            if (Entity != null && Entity.TaskIntervalValues == null)
            {
                Entity.TaskIntervalValues = new List<TaskIntervalValue>();
            }
            // The certificate flag is reset before SetIndicationTypeId runs, so on this path
            // GetIndicationTypeId can never return Certificate.
            _isCertificatesJob = false;
            _isCalendarRange = !string.IsNullOrWhiteSpace(Entity.JobIntervalTypeId) ? Entity.JobIntervalTypeId == ScheduleJobIntervalType.CalendarRange.GetKeyValue() : false;
            RaisePropertyChanged(() => IsCalendarRange);
            SetIndicationTypeId();
            DeleteOldTaskIntervalValues();
            SetIntervalVisibilities();
            CreateNewTaskIntervalValues();
            SetOldValuesToNull();
            UpdateCompletionCountersVisibility();
            // Sends true to every MVVM Light recipient registered under this token.
            Messenger.Default.Send(true, "IsAllComponentsCalendarBasedToken");
        }

        /// <summary>
        /// Assigns the backing field instead of the property and raises the change notification
        /// itself. It then runs the same steps as the interval-type handler, except that the
        /// visibility flags are set after entries are created and the certificate and
        /// calendar-range flags are left as they are.
        /// </summary>
        public void CopySelectedJobIntervalChanged(MaintenanceAttributeLookup copiedIntervalType)
        {
            if (copiedIntervalType == null)
            {
                return;
            }
            _selectedJobInterval = copiedIntervalType;
            RaisePropertyChanged(() => SelectedJobInterval);
            JobIntervalTypeId = _selectedJobInterval.AttributeId;
            if (Entity != null && Entity.TaskIntervalValues == null)
            {
                Entity.TaskIntervalValues = new List<TaskIntervalValue>();
            }
            SetIndicationTypeId();
            DeleteOldTaskIntervalValues();
            CreateNewTaskIntervalValues();
            SetOldValuesToNull();
            SetIntervalVisibilities();
            UpdateCompletionCountersVisibility();
            Messenger.Default.Send(true, "IsAllComponentsCalendarBasedToken");
        }

        private void SetIndicationTypeId()
        {
            if (Entity != null)
            {
                Entity.MlaIndicationTypeId = GetIndicationTypeId();
                RaisePropertyChanged(() => MlaIndicationTypeId);
            }
        }

        /// <summary>
        /// Returns the first match in priority order: rounds, certificate, trigger-based,
        /// condition-based monitoring, otherwise null. For example, a rounds job with a
        /// trigger-based interval gets Rounds.
        /// </summary>
        private string GetIndicationTypeId()
        {
            if (_isRoundsJob)
            {
                return WorkOrderIndicationType.Rounds.GetKeyValue();
            }

            if (_isCertificatesJob)
            {
                return WorkOrderIndicationType.Certificate.GetKeyValue();
            }

            if (JobIntervalTypeId == ScheduleJobIntervalType.TriggerBased.GetKeyValue())
            {
                return WorkOrderIndicationType.Dependent.GetKeyValue();
            }

            if (CbmTaskId == ConditionBasedMonitoringParameters.MeasurementTrends.GetKeyValue() || CbmTaskId == ConditionBasedMonitoringParameters.MeasurementDirectUpdate.GetKeyValue())
            {
                return WorkOrderIndicationType.ConditionBasedMonitoring.GetKeyValue();
            }

            return null;
        }

        private void DeleteOldTaskIntervalValues()
        {
            // Entries that have a PtvId are only flagged deleted, and only when PstId is set. With
            // an empty PstId they stay live.
            if (!String.IsNullOrWhiteSpace(PstId) && Entity.TaskIntervalValues.Any(task => !task.IsDeleted && !String.IsNullOrWhiteSpace(task.PtvId)))
            {
                foreach (var taskIntervalValue in Entity.TaskIntervalValues.Where(task => !task.IsDeleted && !String.IsNullOrWhiteSpace(task.PtvId)))
                {
                    taskIntervalValue.IsDeleted = true;
                }
            }

            // Entries without a PtvId are removed outright. The loop runs over a copy because
            // removing items from a list during its own enumeration would throw. For example,
            // given A with a PtvId, B without one, and PstId set, A ends up flagged deleted and B
            // is removed.
            var items = Entity.TaskIntervalValues.ToList();
            foreach (var task in items.Where(task => String.IsNullOrWhiteSpace(task.PtvId)))
            {
                Entity.TaskIntervalValues.Remove(task);
            }
        }

        private void CreateNewTaskIntervalValues()
        {
            // One calendar-based entry is created for every interval type that includes a date
            // part, including CalendarOrSingleCounter, which also gets a counter entry below.
            if (SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarBased.GetKeyValue() || SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarOrMultipleCounters.GetKeyValue() ||
                SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarOrSingleCounter.GetKeyValue() || SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarRange.GetKeyValue())
            {
                Entity.TaskIntervalValues.Add(new TaskIntervalValue { IsCalenderBased = true, PstId = PstId });
            }

            // CounterBased and CalendarOrSingleCounter get one counter placeholder with no unit
            // yet. MultipleCounters and CalendarOrMultipleCounters get none here, because their
            // counter entries are added one by one through AddTaskIntervalToMultipleCounter.
            if (SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CounterBased.GetKeyValue() || SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarOrSingleCounter.GetKeyValue())
            {
                Entity.TaskIntervalValues.Add(new TaskIntervalValue { IsCalenderBased = false, PstId = PstId });
            }

            if (SelectedJobInterval.AttributeId == ScheduleJobIntervalType.RunningHoursRange.GetKeyValue())
            {
                // A running-hours range fixes its unit at creation, so no counter selection is
                // needed before values can be written.
                Entity.TaskIntervalValues.Add(new TaskIntervalValue { IsCalenderBased = false, PjiId = JobIntervalType.RunningHours.GetKeyValue(), IntervalType = JobIntervalType.RunningHours.GetDescription(), PstId = PstId });
            }

            if (SelectedJobInterval.AttributeId == ScheduleJobIntervalType.TriggerBased.GetKeyValue())
            {
                // Trigger-based jobs carry no counters, so all counter displays and last readings
                // are cleared.
                IsEventsVisible = false;
                IsRevolutionVisible = false;
                IsRunningHoursVisible = false;
                LastEvent = null;
                LastRevolution = null;
                LastRunningHours = null;
            }
        }

        /// <summary>
        /// Clears every input left over from the previous interval type so none of it carries into
        /// the new entries.
        /// </summary>
        private void SetOldValuesToNull()
        {
            SelectedCalendar = null;
            SelectedCounter = null;
            Calendar = null;
            Counter = null;
            RunningHoursFromValue = null;
            RunningHoursToValue = null;
            DescriptionOfEvent = null;
            RunningHoursValue = null;
            RevolutionValue = null;
            EventsValue = null;
            CalendarFromValue = null;
            CalendarToValue = null;
            SetCompletionDetailsValuesToNull();
        }

        private void SetCompletionDetailsValuesToNull()
        {
            LastEvent = null;
            LastRevolution = null;
            LastRunningHours = null;
            IsNextDueDateVisible = false;
            // The entity value and the backing field are both cleared, and the notification is
            // raised by hand, so the property setter is bypassed.
            Entity.NextDueDateIntervalType = null;
            _nextDueDateIntervalType = null;
            RaisePropertyChanged(() => NextDueDateIntervalType);
            UpdateNextIntervalTypeVisibility();
            SetNextDueDate();
        }

        private void SetNextDueDate()
        {
            // The last non-null due date is remembered so it can come back later. For example, a
            // switch to TriggerBased sets NextDueDate to null, and a switch back to CalendarBased
            // restores the remembered date.
            if (NextDueDate != null)
            {
                _previousNextDueDate = NextDueDate;
            }

            NextDueDate = JobIntervalTypeId != ScheduleJobIntervalType.TriggerBased.GetKeyValue() ? _previousNextDueDate : null;
        }

        private void SetIntervalVisibilities()
        {
            IsDecriptionOfEventVisible = false;
            // Each flag is true only for its own type id, so at most one of them is set.
            IsCalendarBased = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarBased.GetKeyValue();
            IsCalendarVsSingleCounter = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarOrSingleCounter.GetKeyValue();
            IsCounterBased = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CounterBased.GetKeyValue();
            IsMultipleCounter = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.MultipleCounters.GetKeyValue();
            IsRunningHoursRange = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.RunningHoursRange.GetKeyValue();
            IsCalendarRange = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarRange.GetKeyValue();
            IsTriggeredJob = SelectedJobInterval.AttributeId == ScheduleJobIntervalType.TriggerBased.GetKeyValue();
            // CalendarOrMultipleCounters has no flag of its own. It turns on both the calendar and
            // multiple-counter flags, which shows both input groups and lets counter entries be
            // added.
            if (SelectedJobInterval.AttributeId == ScheduleJobIntervalType.CalendarOrMultipleCounters.GetKeyValue())
            {
                IsCalendarBased = true;
                IsMultipleCounter = true;
            }
        }

        private void OnEventDescriptionChanged()
        {
            // Writes to the first live Events entry whether or not it is calendar-based.
            var taskInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == JobIntervalType.Events.GetKeyValue() && !interval.IsDeleted);
            if (taskInterval != null)
            {
                taskInterval.EventDescription = DescriptionOfEvent;
            }
        }

        private void OnRunningHoursValueChanged()
        {
            // The entry must exist before the value is written. Under multiple counters it is
            // created here, and under a running-hours range it comes from
            // CreateNewTaskIntervalValues.
            AddTaskIntervalToMultipleCounter(JobIntervalType.RunningHours);
            // Calls the overload that takes the counter kind, not the parameterless recompute
            // shown above.
            UpdateCompletionCountersVisibility(JobIntervalType.RunningHours);
            var taskInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => interval.PjiId == JobIntervalType.RunningHours.GetKeyValue() && !interval.IsDeleted);
            if (taskInterval != null)
            {
                taskInterval.IntervalValue = RunningHoursValue;
            }
        }
    }
}
