/*
 * Drives the interval, approver and permission state of the schedule task editor. Security keys
 * from the module service, together with view mode, rounds-job and reschedule flags, decide which
 * interval fields the user may edit. SetIntervalTypeDropDowns supplies the lookup lists and
 * rebuilds the interval-type choices. SetJobIntervalType turns JobIntervalTypeId into the Is*
 * flags. SetScheduleTaskIntervalValues then reads the entity's TaskIntervalValues into the bound
 * fields based on those flags, so it has to run after SetJobIntervalType. GetApproverList adds to
 * a shared load counter that RaiseLoadComplete checks before it signals that loading has finished.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;
using TaskIntervalValue = EvraTo.Framework.Common.Model.Marine.PMSWorkBasket.TaskIntervalValue;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.ScheduleTask>
    {

        /// <summary>
        /// Turning the flag off clears the stored approver rank and the list. Turning it on starts
        /// an approver load, and this method returns before that load finishes.
        /// </summary>
        private void OnIsApproverRequiredChanged()
        {
            if (!_isApproverRequired)
            {
                Entity.ApproverRankId = null;
                if (ApproversList != null)
                    ApproversList.Clear();
            }
            else
            {
                var task = GetApproverList();
            }
        }

        /// <summary>
        /// The counter-reading rule depends on history. If there is no PstId or the task has never
        /// been completed, only view mode matters. Otherwise the user also needs a dedicated
        /// security key. The critical flag and the counter reading are written to their backing
        /// fields, so change notifications are raised by hand.
        /// </summary>
        public void UpdateIntervalValuesEnability()
        {
            CanUpdateIntervalValues = !_isInViewMode && !_hasRescheduleRequest && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F2A3CE88-3E51-4D8D-9577-01AEABBA609A").Permission;
            IsNextDueDateEnabled = !_isInViewMode;
            UpdateIntervalTypeEnability();

            _canUpdateCriticalFlag = !IsInViewMode && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "15898BDF-FDA7-4FA6-9D4D-A53779489F77").Permission;
            this.RaisePropertyChanged(() => CanUpdateCriticalFlag);
            if (string.IsNullOrWhiteSpace(PstId) || !IsCompletedOnce)
            {
                _canUpdateLastScheduleTaskCounterReading = !IsInViewMode;
            }
            else {
                _canUpdateLastScheduleTaskCounterReading = !IsInViewMode && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "C2933234-7D57-49A7-A90C-4351DDD6A8F2").Permission;
            }
            this.RaisePropertyChanged(() => CanUpdateLastScheduleTaskCounterReading);

        }

        /// <summary>
        /// Type changes need the security key. They are also blocked for rounds jobs, trigger-based
        /// jobs, view mode and tasks that have a pending reschedule request.
        /// </summary>
        private void UpdateIntervalTypeEnability()
        {
            CanUpdateIntervalType = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "1F5B0D4B-E200-4105-8770-4C2A34C4A5C0").Permission
                && !_isRoundsJob && JobIntervalTypeId != ScheduleJobIntervalType.TriggerBased.GetKeyValue()
                && !_isInViewMode && !_isRoundsJob && !_hasRescheduleRequest;
        }

        /// <summary>
        /// Writes the editor's contractor and survey choices into ExtraInfo, creating it first if
        /// it is missing. If neither contractor option is set, the existing
        /// ExternalContractorRequired value is left unchanged. JobSurveyCode is always overwritten.
        /// </summary>
        private void SetExtraInfoValue()
        {
            if (Entity.ExtraInfo == null)
            {
                Entity.ExtraInfo = new ScheduleTaskExtraInfo();
            }
            if (ExternalContractorNotRequired)
            {
                Entity.ExtraInfo.ExternalContractorRequired = false;
            }
            else if (ExternalContractorRequired)
            {
                Entity.ExtraInfo.ExternalContractorRequired = true;
            }
            Entity.ExtraInfo.JobSurveyCode = _jobSurveyCode;
        }

        /// <summary>
        /// A selection whose Entity is null counts as no selection, so SelectedResponsibility is
        /// cleared instead of being set to an empty item.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<EvraTo.DataServices.Shared.Contracts.Crew.SearchCrewRankResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                SelectedResponsibility = selectedItem;
            }
            else
            {

                SelectedResponsibility = null;
            }
        }

        /// <summary>
        /// Loads approver ranks for the responsible department, showing a busy indicator that is
        /// removed even if the call fails. A cancelled request is swallowed and leaves approvers
        /// null, and the list is still rebuilt from that. With a blank department the fetch is
        /// skipped, but the load counter is still incremented so the completion check can still be
        /// reached. Any other exception propagates after the busy indicator is removed and skips
        /// the counter.
        /// </summary>
        public async Task GetApproverList()
        {
            if (!string.IsNullOrWhiteSpace(ResponsibleDepartmentId))
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> approvers = null;
                var cancelToken = GetCurrentCancellationToken();
                AddIsBusy();

                try
                {
                    approvers = await VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(ResponsibleDepartmentId, cancelToken);


                }
                catch (System.OperationCanceledException)
                {

                }
                finally { RemoveIsBusy(); }

                ApproversList = new SpecialisedObservableCollection<Lookup>(NavigationContext, approvers);
            }
            // Counts this load as one of the items that RaiseLoadComplete waits for.
            _loadItemsCount++;
            RaiseLoadComplete();
        }

        /// <summary>
        /// Fires OnDataLoadComplete once at least four loads have reported. Because the test is
        /// "&gt;= 4", a fifth or later increment fires the event again. For example, counts 3→4
        /// fire it, and 4→5 fires it a second time.
        /// </summary>
        void RaiseLoadComplete()
        {
            if (_loadItemsCount >= 4 && OnDataLoadComplete != null)
            {
                OnDataLoadComplete();
            }
        }


        private void ViewComponent()
        {
            // Opens the component screen for this task's ID and PtrId. The current vessel's id and
            // name are passed as a vessel menu item.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, null, PtrId, null, new EvraTo.DataServices.Shared.Contracts.Common.UserMenuItem { Identifier = _vesselId, DisplayText = _vesselName, UserMenuItemType = EvraTo.DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel }, null, true, false, false, null, false);
        }

        private bool CanViewComponent()
        {
            return true;
        }


        /// <summary>
        /// Sends the non-deleted staff entries' entities, the responsible department and this
        /// task's ID to the staff editor. If there are no staff, or every entry is deleted, an
        /// empty list is sent rather than null. The dictionary keys are passed exactly as written.
        /// </summary>
        private void AddResourceMapping()
        {
            List<Contracts.Custom.PlannedMaintenance.TaskMappedRanks> taskMappedRanks = null;
            if (StaffList != null && StaffList.Any(staff => !staff.IsDeleted))
            {
                taskMappedRanks = (StaffList.Where(staff => !staff.IsDeleted).ToList()).Select(x => x.Entity).ToList();
            }
            else
            {
                taskMappedRanks = new List<TaskMappedRanks>();
            }
            Dictionary<string, object> data = new Dictionary<string, object>
            {
                {"StaffList",taskMappedRanks },
                { "DeparementId", ResponsibleDepartmentId },
                { "ParentId", ID }
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToAddEditStaff(NavigationContext, data);
        }


        /// <summary>
        /// The lists are assigned before SetIntervalTypes runs, because that method reads
        /// JobIntervalTypeList.
        /// </summary>
        public void SetIntervalTypeDropDowns(List<Lookup> calenderBasedList, List<Lookup> counterBasedList, SpecialisedObservableCollection<MaintenanceAttributeLookup> jobIntervalTypeList)
        {
            JobIntervalTypeList = jobIntervalTypeList;
            CalendarBasedList = calenderBasedList;
            CounterBasedList = counterBasedList;
            SetIntervalTypes();
        }

        /// <summary>
        /// Whichever branch runs here, IntervalTypes is replaced below by a new collection. The old
        /// one is only cleared first.
        /// </summary>
        private void SetIntervalTypes()
        {
            if (IntervalTypes == null)
            {
                IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
            }
            else
            {
                IntervalTypes.Clear();
                IntervalTypes = null;
            }
            // Certificate jobs may only use the calendar-based and calendar-range interval types.
            // Every other job gets the full list.
            if (_isCertificatesJob)
            {
                IEnumerable<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> intervalTypes = JobIntervalTypeList.Where(x => x.AttributeId == ScheduleJobIntervalType.CalenderBased.GetKeyValue() || x.AttributeId == ScheduleJobIntervalType.CalendarRange.GetKeyValue());
                IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
                IntervalTypes.AddRange(intervalTypes);
            }
            else
            {
                IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, JobIntervalTypeList);
            }
            // Matches the current JobIntervalTypeId against the rebuilt list. The backing field is
            // set directly, so the property setter does not run. If the type is missing from the
            // list, for example a counter type on a certificate job, the selection becomes null.
            _selectedJobInterval = IntervalTypes.FirstOrDefault(x => x.AttributeId == JobIntervalTypeId);
            this.RaisePropertyChanged(() => SelectedJobInterval);

        }


        /// <summary>
        /// Only sets flags to true and never clears the others, so flags left from an earlier call
        /// stay set. CalendarOrMultipleCounters is the one type that raises two flags.
        /// </summary>
        public void SetJobIntervalType()
        {
            if (JobIntervalTypeId == ScheduleJobIntervalType.CalenderBased.GetKeyValue())
            {
                IsCalendarBased = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.CounterBased.GetKeyValue())
            {
                IsCounterBased = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.MultipleCounter.GetKeyValue())
            {
                IsMultipleCounter = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.CalendarOrSingleCounter.GetKeyValue())
            {
                IsCalendarVsSingleCounter = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.CalendarOrMultipleCounters.GetKeyValue())
            {
                IsCalendarBased = true;
                IsMultipleCounter = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.RunningHoursRange.GetKeyValue())
            {
                IsRunningHoursRange = true;
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.TriggerBased.GetKeyValue())
            {
                // Trigger-based jobs have no next due date. The interval type is cleared on the
                // entity and the due-date controls are hidden.
                IsTriggeredJob = true;
                IsNextDueDateVisible = false;
                Entity.NextDueDateIntervalType = null;
                this.RaisePropertyChanged(() => NextDueDateIntervalType);
                UpdateNextIntervalTypeVisibility();
            }
            else if (JobIntervalTypeId == ScheduleJobIntervalType.CalendarRange.GetKeyValue())
            {
                IsCalendarRange = true;
            }
        }

        /// <summary>
        /// Each lookup takes the first non-deleted TaskIntervalValue whose PjiId matches. Values go
        /// into backing fields with manual change notifications.
        /// </summary>
        public void SetScheduleTaskIntervalValues()
        {
            if (IsCalendarBased || IsCalendarVsSingleCounter)
            {
                // A calendar interval may be stored as either the plain calendar type or the
                // calendar tolerance type. The dropdown item is matched on Identifier equal to
                // that PjiId.
                TaskIntervalValue calendarInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => !interval.IsDeleted && (interval.PjiId == JobIntervalType.Calender.GetKeyValue() || interval.PjiId == JobIntervalType.CalenderToleranceType.GetKeyValue()));
                if (calendarInterval != null)
                {
                    _calendar = calendarInterval.IntervalValue;
                    this.RaisePropertyChanged(() => Calendar);
                    if (CalendarBasedList != null && CalendarBasedList.Any())
                    {
                        _selectedCalendar = CalendarBasedList.FirstOrDefault(x => x.Identifier == calendarInterval.PjiId);
                        this.RaisePropertyChanged(() => SelectedCalendar);
                    }
                    // Marks the entity row itself as calendar-based, which changes the entity and
                    // not only the view model.
                    calendarInterval.IsCalenderBased = true;
                }
            }

            if (IsCalendarVsSingleCounter || IsCounterBased)
            {
                // The single counter can be engine revolutions, running hours or special events.
                // Only the first non-deleted match is used.
                TaskIntervalValue counterInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => !interval.IsDeleted && (interval.PjiId == JobIntervalType.EngineRevolutions.GetKeyValue()
                || interval.PjiId == JobIntervalType.EngineRunningHours.GetKeyValue()
                || interval.PjiId == JobIntervalType.SpecialEvents.GetKeyValue()));
                if (counterInterval != null)
                {
                    _counter = counterInterval.IntervalValue;
                    this.RaisePropertyChanged(() => Counter);
                    if (CounterBasedList != null && CounterBasedList.Any())
                    {
                        _selectedCounter = CounterBasedList.FirstOrDefault(x => x.Identifier == counterInterval.PjiId);
                        this.RaisePropertyChanged(() => SelectedCounter);
                    }

                    //If special event then add description and make it visible
                    if (counterInterval.PjiId == JobIntervalType.SpecialEvents.GetKeyValue())
                    {
                        _descriptionOfEvent = counterInterval.EventDescription;
                        this.RaisePropertyChanged(() => DescriptionOfEvent);
                        // This visibility is written without a notification. The special-event
                        // block below recomputes it from the event value and raises the change.
                        _isDecriptionOfEventVisible = !string.IsNullOrWhiteSpace(_descriptionOfEvent);

                    }
                }
            }

            // Running-hours and revolution values are loaded whatever the interval type is. If
            // there is no matching row, each gets its default value.
            _runningHoursValue = Entity.TaskIntervalValues.Where(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.EngineRunningHours.GetKeyValue()).Select(interval => interval.IntervalValue).FirstOrDefault();
            this.RaisePropertyChanged(() => RunningHoursValue);
            _revolutionValue = Entity.TaskIntervalValues.Where(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.EngineRevolutions.GetKeyValue()).Select(interval => interval.IntervalValue).FirstOrDefault();
            this.RaisePropertyChanged(() => RevolutionValue);

            if (IsRunningHoursRange)
            {
                // A running-hours range is stored as one running-hours row. Its IntervalValue is
                // the lower bound and its IntervalToValue is the upper bound.
                _runningHoursFromValue = Entity.TaskIntervalValues.Where(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.EngineRunningHours.GetKeyValue()).Select(interval => interval.IntervalValue).FirstOrDefault();
                this.RaisePropertyChanged(() => RunningHoursFromValue);
                _runningHoursToValue = Entity.TaskIntervalValues.Where(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.EngineRunningHours.GetKeyValue()).Select(interval => interval.IntervalToValue).FirstOrDefault();
                this.RaisePropertyChanged(() => RunningHoursToValue);
            }

            if (IsCalendarRange)
            {
                // A calendar range is stored the same way as a running-hours range, on one
                // calendar or calendar-tolerance row. The row is marked as calendar-based just as
                // in the single-calendar case.
                TaskIntervalValue intervalValue = Entity.TaskIntervalValues.FirstOrDefault(interval => !interval.IsDeleted && (interval.PjiId == JobIntervalType.Calender.GetKeyValue() || interval.PjiId == JobIntervalType.CalenderToleranceType.GetKeyValue()));
                if (intervalValue != null)
                {
                    _calendarFromValue = intervalValue.IntervalValue;
                    this.RaisePropertyChanged(() => CalendarFromValue);
                    _calendarToValue = intervalValue.IntervalToValue;
                    this.RaisePropertyChanged(() => CalendarToValue);
                    if (CalendarBasedList != null && CalendarBasedList.Any())
                    {
                        _selectedCalendar = CalendarBasedList.FirstOrDefault(x => x.Identifier == intervalValue.PjiId);
                        this.RaisePropertyChanged(() => SelectedCalendar);
                    }
                    intervalValue.IsCalenderBased = true;
                }
            }
            // Runs for every interval type. When a special-events row exists, its value and
            // description replace whatever the counter block set. The description is then shown
            // only when the value is present.
            TaskIntervalValue eventInterval = Entity.TaskIntervalValues.FirstOrDefault(interval => !interval.IsDeleted && interval.PjiId == JobIntervalType.SpecialEvents.GetKeyValue());
            if (eventInterval != null && eventInterval.PjiId == JobIntervalType.SpecialEvents.GetKeyValue())
            {
                _eventsValue = eventInterval.IntervalValue;
                this.RaisePropertyChanged(() => EventsValue);
                _descriptionOfEvent = eventInterval.EventDescription;
                this.RaisePropertyChanged(() => DescriptionOfEvent);
                _isDecriptionOfEventVisible = _eventsValue.HasValue;
                this.RaisePropertyChanged(() => IsDecriptionOfEventVisible);

            }

            // Runs last, after all interval fields and flags have been set.
            UpdateCompletionCountersVisibility();


        }
    }
}
