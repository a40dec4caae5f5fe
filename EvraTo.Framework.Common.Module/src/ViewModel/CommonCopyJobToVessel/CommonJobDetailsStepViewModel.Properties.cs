/*
 * Holds the bindable state of one wizard step that edits job details for copying a job to a
 * vessel: lookup lists, the current selections, interval values, and flags that enable or show
 * controls. Every property stores its value through Set, which raises change notification and
 * returns true only when the stored value actually changed. Many setters call a matching
 * On...Changed handler only on such a change, so reassigning the current value runs no handler.
 * Several interval setters then turn IsUpdateScheduleTaskEnable on. Two properties write into
 * SharedObject: ScheduleBasedOnIdentifier copies its value there, and SelectedJobType copies the
 * job type's long description.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel
{
    public partial class CommonJobDetailsStepViewModel : WizardStepViewModel<CommonJobCopyToVesselViewModel>
    {

        #region Variables
        /// <summary>
        /// Like every property here, the getter returns the backing field and the setter goes
        /// through Set, so a binding sees a change notification only when the value really differs.
        /// </summary>
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }
        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                // Set returns false when the new department equals the stored one, so
                // OnSelectedDepartmentChanged runs once per real change and not on repeated
                // assignment of the same item.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                    OnSelectedDepartmentChanged();
            }
        }
        public BaseScrollItem<SearchCrewRankResponse> SelectedResponsibility
        {
            get { return _selectedResponsibility; }
            set
            {
                // OnSelectedResponsibilityChanged is one of the partial methods declared at the
                // end of this part of the class.
                if (Set(() => SelectedResponsibility, ref _selectedResponsibility, value))
                    OnSelectedResponsibilityChanged();
            }
        }
        public string ApproverRankId
        {
            get { return _approverRankId; }
            set
            {
                // OnApproverRankIdChanged is also declared as a partial method below.
                if (Set(() => ApproverRankId, ref _approverRankId, value))
                    OnApproverRankIdChanged();
            }
        }
        public string ScheduleBasedOnIdentifier
        {
            get { return _scheduleBasedOnIdentifier; }
            set
            {
                // The identifier is copied into SharedObject only on a real change and only while
                // SharedObject is assigned. An identifier set while SharedObject is null is kept
                // here but never copied later by this setter.
                if (Set(() => ScheduleBasedOnIdentifier, ref _scheduleBasedOnIdentifier, value))
                {
                    if (SharedObject != null)
                    {
                        SharedObject.ScheduleBasedOnId = value;
                    }
                }
            }
        }
        public bool IsCBMSelected
        {
            get { return _isCBMSelected; }
            set
            {
                // The handler runs only when the CBM selection flips between true and false.
                if (Set(() => IsCBMSelected, ref _isCBMSelected, value))
                    OnIsCBMSelectedChanged();
            }
        }

        public bool IsCbmTaskRequired
        {
            get { return _isCbmTaskRequired; }
            set
            { Set(() => IsCbmTaskRequired, ref _isCbmTaskRequired, value); }
        }
        public bool JobTypeRequired
        {
            get { return _jobTypeRequired; }
            set
            { Set(() => JobTypeRequired, ref _jobTypeRequired, value); }
        }

        /// <summary>
        /// The backing field is named _isCbmTaskEnabled, but the expression passed to Set names
        /// IsCbmTaskEnable, so bindings on IsCbmTaskEnable receive the notification.
        /// </summary>
        public bool IsCbmTaskEnable
        {
            get { return _isCbmTaskEnabled; }
            set
            { Set(() => IsCbmTaskEnable, ref _isCbmTaskEnabled, value); }
        }

        public bool IsJobTypeEnable
        {
            get { return _isJobTypeEnable; }
            set
            { Set(() => IsJobTypeEnable, ref _isJobTypeEnable, value); }
        }
        /// <summary>
        /// Many interval and description setters below set this to true after their handlers have
        /// run; no setter in this part sets it back to false.
        /// </summary>
        public bool IsUpdateScheduleTaskEnable
        {
            get { return _isUpdateScheduleTaskEnable; }
            set
            {
                Set(() => IsUpdateScheduleTaskEnable, ref _isUpdateScheduleTaskEnable, value);
            }
        }
        public bool IsInEdit
        {
            get { return _isInEdit; }
            set
            { Set(() => IsInEdit, ref _isInEdit, value); }
        }
        public bool IsIntervalTypeEnable
        {
            get { return _isIntervalTypeEnable; }
            set
            { Set(() => IsIntervalTypeEnable, ref _isIntervalTypeEnable, value); }
        }
        

        public bool IsUpdateScheduleTaskVisible
        {
            get { return _isUpdateScheduleTaskVisible; }
            set
            {
                Set(() => IsUpdateScheduleTaskVisible, ref _isUpdateScheduleTaskVisible, value);
            }
        }

        public bool IsCounterDropDownEnable
        {
            get { return _isCounterDropDownEnable; }
            set
            { Set(() => IsCounterDropDownEnable, ref _isCounterDropDownEnable, value); }
        }

        public bool IsCalendarDropDownEnable
        {
            get { return _isCalendarDropDownEnable; }
            set
            { Set(() => IsCalendarDropDownEnable, ref _isCalendarDropDownEnable, value); }
        }

        public bool IsRunningHoursEnable
        {
            get { return _isRunningHoursEnable; }
            set
            { Set(() => IsRunningHoursEnable, ref _isRunningHoursEnable, value); }
        }

        public bool IsRevolutionEnable
        {
            get { return _isRevolutionEnable; }
            set
            { Set(() => IsRevolutionEnable, ref _isRevolutionEnable, value); }
        }

        public bool IsEventsEnable
        {
            get { return _isEventsEnable; }
            set
            { Set(() => IsEventsEnable, ref _isEventsEnable, value); }
        }

        public bool UpdateScheduleTask
        {
            get { return _updateScheduleTask; }
            set
            {
                if (Set(() => UpdateScheduleTask, ref _updateScheduleTask, value))
                {
                }
            }
        }
        public bool IsDecriptionOfEventVisible
        {
            get { return _isDecriptionOfEventVisible; }
            set
            {
                // The handler runs only when the visibility of the event description actually
                // changes.
                if (Set(() => IsDecriptionOfEventVisible, ref _isDecriptionOfEventVisible, value))
                    OnIsDecriptionOfEventVisibleChanged();
            }
        }
        public string DescriptionOfEvent
        {
            get { return _descriptionOfEvent; }
            set
            {
                if (Set(() => DescriptionOfEvent, ref _descriptionOfEvent, value))
                {
                    OnDescriptionEventsValueChanged();
                    // The flag is set after the handler, so it ends up true even if
                    // OnDescriptionEventsValueChanged cleared it. For example, if the handler sets
                    // it to false, this line turns it on again.
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public string StandardDescription
        {
            get { return _standardDescription; }
            set
            {
                if (Set(() => StandardDescription, ref _standardDescription, value))
                    OnStandardDescriptionChanged();
            }
        }
        /// <summary>
        /// Shared job detail object for the wizard. ScheduleBasedOnIdentifier and SelectedJobType
        /// write into it, and only ScheduleBasedOnIdentifier checks it for null first.
        /// </summary>
        public GenericJobDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set
            {
                Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value);
            }
        }
        public MaintenanceAttributeLookup SelectedJobIntervalType
        {
            get { return _selectedJobIntervalType; }
            set
            {
                if (Set(() => SelectedJobIntervalType, ref _selectedJobIntervalType, value))
                {
                    // While the interval type control is enabled, a new interval type resets both
                    // first-time-select flags before OnSelectedJobIntervalTypeChanged runs, so the
                    // handler and later counter or calendar selections see them as true. While the
                    // control is disabled, the flags keep their previous values.
                    if (IsIntervalTypeEnable)
                    {
                        _isCounterFirstTimeSelect = true;
                        _isCalendarFirstTimeSelect = true;
                    }
                    OnSelectedJobIntervalTypeChanged();
                }
            }
        }
        public SpecialisedObservableCollection<Lookup> GuidelineTemplateList
        {
            get { return _guidelineTemplateList; }
            set { Set(() => GuidelineTemplateList, ref _guidelineTemplateList, value); }
        }

        public SpecialisedObservableCollection<CBMTask> CbmTaskTypeList
        {
            get { return _cbmTaskTypeList; }
            set { Set(() => CbmTaskTypeList, ref _cbmTaskTypeList, value); }
        }
        public Lookup SelectedGuidelineTemplate
        {
            get { return _selectedGuidelineTemplate; }
            set
            {
                // OnSelectedGuidelineTemplateChanged runs only when a different template is
                // selected.
                if (Set(() => SelectedGuidelineTemplate, ref _selectedGuidelineTemplate, value))
                    OnSelectedGuidelineTemplateChanged();
            }
        }

        public string CalendarSharedScopeSizeName
        {
            get { return _calendarSharedScopeSizeName; }
            set { Set(() => CalendarSharedScopeSizeName, ref _calendarSharedScopeSizeName, value); }
        }

        public string CalendarAndMultipleCounterSharedScopeSizeName
        {
            get { return _calendarAndMultipleCounterSharedScopeSizeName; }
            set { Set(() => CalendarAndMultipleCounterSharedScopeSizeName, ref _calendarAndMultipleCounterSharedScopeSizeName, value); }
        }
        public string GuidelineDescription
        {
            get { return _guidelineDescription; }
            set { Set(() => GuidelineDescription, ref _guidelineDescription, value); }
        }
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> ScheduleList
        {
            get { return _scheduleList; }
            set { Set(() => ScheduleList, ref _scheduleList, value); }
        }

        public MaintenanceAttributeLookup SelectedSchedule
        {
            get { return _selectedSchedule; }
            // Selecting a schedule only stores it and notifies; no handler runs.
            set { Set(() => SelectedSchedule, ref _selectedSchedule, value); }
        }
        public SpecialisedObservableCollection<Lookup> JobTypeList
        {
            get { return _jobTypeList; }
            set
            {
                Set(() => JobTypeList, ref _jobTypeList, value);
            }
        }

        public Lookup SelectedJobType
        {
            get { return _selectedJobType; }
            set
            {
                // PreviousJobType is captured before Set on every assignment, even when the value
                // does not change. Example: with A selected, setting B gives Previous = A and
                // Selected = B; setting B again gives Previous = B.
                PreviousJobType = _selectedJobType;
                if (Set(() => SelectedJobType, ref _selectedJobType, value))
                {
                    // SharedObject is used without a null check, so it must be assigned before a
                    // different job type is set. Clearing the selection with null writes a null
                    // job type name.
                    SharedObject.JobTypeName = value?.LongDescription;
                    // OnSelectedJobTypeChanged runs only for a non-null new selection. Clearing
                    // the job type updates the name but runs no handler.
                    if (SelectedJobType != null)
                    {
                        OnSelectedJobTypeChanged();
                    }
                }
            }
        }

        public Lookup PreviousJobType
        {
            get { return _previousJobType; }
            set
            {
                Set(() => PreviousJobType, ref _previousJobType, value);
            }
        }
        public List<Lookup> CalendarBasedList
        {
            get { return _calendarBasedList; }
            set { Set(() => CalendarBasedList, ref _calendarBasedList, value); }
        }
        public Lookup SelectedCalendar
        {
            get { return _selectedCalendar; }
            set
            {
                // After the calendar handler runs, the flag that enables updating the schedule
                // task is turned on.
                if (Set(() => SelectedCalendar, ref _selectedCalendar, value))
                {
                    OnSelectedCalendarChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public List<Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            set { Set(() => CounterBasedList, ref _counterBasedList, value); }
        }
        public Lookup SelectedCounter
        {
            get { return _selectedCounter; }
            set
            {
                // Unlike SelectedCalendar, changing the counter selection runs only its handler
                // and leaves IsUpdateScheduleTaskEnable unchanged.
                if (Set(() => SelectedCounter, ref _selectedCounter, value))
                {
                    OnSelectedCounterChanged();
                }
            }
        }
        public bool IsCalendarBased
        {
            get { return _isCalendarBased; }
            set { Set(() => IsCalendarBased, ref _isCalendarBased, value); }
        }
        public bool IsCounterBased
        {
            get { return _isCounterBased; }
            set { Set(() => IsCounterBased, ref _isCounterBased, value); }
        }
        public bool IsCalendarVsSingleCounter
        {
            get { return _isCalendarVsSingleCounter; }
            set { Set(() => IsCalendarVsSingleCounter, ref _isCalendarVsSingleCounter, value); }
        }
        public bool IsRunningHoursRange
        {
            get { return _isRunningHoursRange; }
            set { Set(() => IsRunningHoursRange, ref _isRunningHoursRange, value); }
        }
        public bool IsMultipleCounter
        {
            get { return _isMultipleCounter; }
            set { Set(() => IsMultipleCounter, ref _isMultipleCounter, value); }
        }
        public bool IsCalendarRange
        {
            get { return _isCalendarRange; }
            set { Set(() => IsCalendarRange, ref _isCalendarRange, value); }
        }
        public int? CalendarFromValue
        {
            get { return _calendarFromValue; }
            set
            {
                // Changing the calendar range bounds runs only their handlers and does not enable
                // updating the schedule task, unlike the running-hours bounds below.
                if (Set(() => CalendarFromValue, ref _calendarFromValue, value))
                {
                    OnCalendarFromValueChanged();
                }
            }
        }
        public int? CalendarToValue
        {
            get { return _calendarToValue; }
            set
            {
                // OnCalendarToValueChanged runs only when the upper calendar bound changes,
                // including a change to or from null.
                if (Set(() => CalendarToValue, ref _calendarToValue, value))
                {
                    OnCalendarToValueChanged();
                }
            }
        }
        public bool AddDeleteCounter
        {
            get { return _addDeleteCounter; }
            set { Set(() => AddDeleteCounter, ref _addDeleteCounter, value); }
        }
        public int? Counter
        {
            get { return _counter; }
            set
            {
                // The nullable value changes when it goes from 5 to null or from null to 5. Either
                // change runs OnCounterChanged and then enables updating the schedule task.
                if (Set(() => Counter, ref _counter, value))
                {
                    OnCounterChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public int? Calendar
        {
            get { return _calendar; }
            set
            {
                // Same pattern as Counter: run the handler first, then enable the schedule task
                // update.
                if (Set(() => Calendar, ref _calendar, value))
                {
                    OnCalendarChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public int? RunningHoursFromValue
        {
            get { return _runningHoursFromValue; }
            set
            {
                // Both running-hours range bounds enable the schedule task update after their
                // handlers run.
                if (Set(() => RunningHoursFromValue, ref _runningHoursFromValue, value))
                {
                    OnRunningHoursFromValueChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public int? RunningHoursToValue
        {
            get { return _runningHoursToValue; }
            set
            {
                if (Set(() => RunningHoursToValue, ref _runningHoursToValue, value))
                {
                    OnRunningHoursToValueChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public int? RunningHoursValue
        {
            get { return _runningHoursValue; }
            set
            {
                // The single running-hours value follows the same handler-then-enable order as the
                // range bounds.
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value))
                {
                    OnRunningHoursValueChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public int? RevolutionValue
        {
            get { return _revolutionValue; }
            set
            {
                // The revolution and events values also enable the schedule task update after
                // their handlers run.
                if (Set(() => RevolutionValue, ref _revolutionValue, value))
                {
                    OnRevolutionValueChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public int? EventsValue
        {
            get { return _eventsValue; }
            set
            {
                if (Set(() => EventsValue, ref _eventsValue, value))
                {
                    OnEventsValueChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public SpecialisedObservableCollection<ConditionBasedMonitoringParameters> CBMTestList
        {
            get { return _cBMTestList; }
            set { Set(() => CBMTestList, ref _cBMTestList, value); }
        }
        public CBMTask SelectedCbmTest
        {
            get { return _selectedCbmTest; }
            set
            {
                // The old selection is kept before Set overwrites the field, so
                // OnSelectedCbmTestChanged receives both the previous value (as its argument) and
                // the new one (through the property).
                var oldValue = _selectedCbmTest;
                if (Set(() => SelectedCbmTest, ref _selectedCbmTest, value))
                {
                    OnSelectedCbmTestChanged(oldValue);
                }
                // _isConfirmationAsked is reset on every assignment, changed or not, so the next
                // change of CBM test starts without a recorded confirmation.
                _isConfirmationAsked = false;
            }
        }
        /// <summary>
        /// Enables or disables the criticality input; it only stores the flag and notifies.
        /// </summary>
        public bool IsCriticalityEnabled
        {
            get { return _isCriticalityEnabled; }
            set { Set(() => IsCriticalityEnabled, ref _isCriticalityEnabled, value); }
        }
        public bool IsHSEAssesmentEnabled
        {
            get { return _isHSEAssesmentEnabled; }
            set { Set(() => IsHSEAssesmentEnabled, ref _isHSEAssesmentEnabled, value); }
        }
        #endregion
        /// <summary>
        /// Declared as partial void, these handlers are optional. If no part of the class gives
        /// them a body, the calls in the SelectedResponsibility and ApproverRankId setters are
        /// removed at compile time and those setters only store and notify.
        /// </summary>
        partial void OnSelectedResponsibilityChanged();
        partial void OnApproverRankIdChanged();
    }
}
