/*
 * Holds the state of the job details tab of a planned maintenance job and pushes user edits into a
 * shared MaintenanceJobViewModel. Each property keeps a private field and uses MvvmLight's Set,
 * which raises the change notification and returns true only when the value differs. That true
 * result gates the follow-up work: calling an On...Changed handler, copying a value into
 * SharedObject, or enabling the update-schedule option. Handlers such as OnRevolutionValueChanged
 * write into the rows of SharedObject.Entity.JobIntervalValue and then call RaiseValueChanged,
 * which marks the tab dirty and invokes the ValueChanged callback passed to the constructor. The
 * constructor stores its arguments and only then runs OnInitialised, so SharedObject and the
 * callback exist before any setter that dereferences them fires.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.View.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    [Obsolete]
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Called with no null check in UpdateScheduleTask, so the constructor argument must not be
        /// null if that property can change.
        /// </summary>
        public Action ValueChanged;
        /// <summary>
        /// Reset to false on every assignment of SelectedCbmTest, even when the value did not
        /// change.
        /// </summary>
        bool _isConfirmationAsked;
        /// <summary>
        /// Written by SetJobType, which only stores the id and raises no notification.
        /// </summary>
        string _jobTypeId;
        /// <summary>
        /// The description last copied by SetCopiedStandardDescription. A null argument there
        /// leaves the earlier value in place.
        /// </summary>
        JobDescriptionResponseViewModel _selectedJobDescription;
        /// <summary>
        /// Cleared by SetCopiedStandardDescription after it assigns StandardDescription, so copied
        /// text is treated as unedited.
        /// </summary>
        bool _isStandardDescriptionChanged;
        /// <summary>
        /// The system area passed to the constructor. NavigateSystemArea opens the tree here when
        /// IsInEdit is false, and uses SharedObject.PgrId instead when it is true.
        /// </summary>
        string _selectedSystemAreaId;
        /// <summary>
        /// Passed to NavigateSystemAreaTree together with the tab ID. The constructor also stores
        /// it as the tab Parameter.
        /// </summary>
        string _vesselId;
        string _scheduleBasedOnIdentifier;
        bool _isCBMSelected;
        bool _isUpdateScheduleTaskVisible;
        /// <summary>
        /// Driven by OnEventsValueChanged: true once EventsValue is above zero, and false for null,
        /// zero or a negative value.
        /// </summary>
        bool _isDecriptionOfEventVisible;
        /// <summary>
        /// Copied into EventDescription of the live Events rows, but only when the text is not
        /// blank.
        /// </summary>
        string _descriptionOfEvent;
        DocumentDetailCollectionViewModel _items;
        /// <summary>
        /// After a copy this holds markup, with "\n" turned into "&lt;br/&gt;" and "\r" into
        /// "&amp;nbsp;". For example, "a\r\nb" becomes "a\r&lt;br/&gt;b" and then
        /// "a&amp;nbsp;&lt;br/&gt;b".
        /// </summary>
        string _standardDescription;
        /// <summary>
        /// The job being edited, shared with the caller. Entity.JobIntervalValue holds the interval
        /// rows that the value handlers update, and the UpdateScheduleTask and SelectedJobType
        /// setters dereference it without a null check.
        /// </summary>
        MaintenanceJobViewModel _sharedObject;
        /// <summary>
        /// SetJobDetails picks the entry whose AttributeId equals SharedObject.JobIntervalTypeId,
        /// and only when the list exists and is not empty.
        /// </summary>
        SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        /// <summary>
        /// SetJobDetails writes this field directly, so loading an existing job skips both the flag
        /// re-arming and OnSelectedJobIntervalTypeChanged in the property setter.
        /// </summary>
        MaintenanceAttributeLookup _selectedJobIntervalType;
        /// <summary>
        /// Entries are matched by Identifier: against JobGuidelineTemplateId when a description is
        /// copied, and against JobDescription.PgtId when job details load.
        /// </summary>
        SpecialisedObservableCollection<Lookup> _guidelineTemplateList;
        SpecialisedObservableCollection<CBMTask> _cbmTaskTypeList;
        /// <summary>
        /// Written directly by SetJobDetails, which then calls GetSelectedGuidelineDescription
        /// itself. SetCopiedStandardDescription goes through the property instead, so
        /// OnSelectedGuidelineTemplateChanged runs there whenever the match differs from the
        /// current one.
        /// </summary>
        Lookup _selectedGuidelineTemplate;
        string _guidelineDescription;
        SpecialisedObservableCollection<MaintenanceAttributeLookup> _scheduleList;
        MaintenanceAttributeLookup _selectedSchedule;
        SpecialisedObservableCollection<Lookup> _jobTypeList;
        Lookup _selectedJobType;
        /// <summary>
        /// The first job type seen. SelectedJobType sets it only while it is still null, so later
        /// selections never replace it here.
        /// </summary>
        Lookup _previousJobType;
        List<Lookup> _calendarBasedList;
        Lookup _selectedCalendar;
        List<Lookup> _counterBasedList;
        Lookup _selectedCounter;
        bool _isCalendarBased;
        bool _isCounterBased;
        bool _isCalendarVsSingleCounter;
        bool _isRunningHoursRange;
        bool _isMultipleCounter;
        bool _addDeleteCounter;
        /// <summary>
        /// The counter, calendar and running-hours values are nullable, with null meaning no value
        /// was entered. Each setter calls its own handler and then enables the update-schedule
        /// option.
        /// </summary>
        int? _counter;
        int? _calendar;
        int? _runningHoursFromValue;
        int? _runningHoursToValue;
        int? _runningHoursValue;
        /// <summary>
        /// For example, entering 500 writes 500 into the first live Revolution row without a PjvId
        /// and into the first one with a PjvId, then marks the tab dirty and calls ValueChanged.
        /// </summary>
        int? _revolutionValue;
        /// <summary>
        /// Entering 3 shows the event description and uses the event-description scope name.
        /// Entering 0 hides the description and writes 0 into the Events rows. Clearing the value
        /// also hides it but leaves the rows' previous IntervalValue in place.
        /// </summary>
        int? _eventsValue;
        SpecialisedObservableCollection<ConditionBasedMonitoringParameters> _cBMTestList;
        CBMTask _selectedCbmTest;
        bool _isInEditMode;
        bool _isCriticalityEnabled;
        bool _isHSEAssesmentEnabled;
        bool _isVesselApproverEnabled;
        bool _isOfficeApproverEnabled;
        bool _isScheduledTaskBasedOnEnabled;
        /// <summary>
        /// Read by CheckIntervalTypes only when no components are mapped. In that case it becomes
        /// the enabled state of both the counter and the calendar drop-downs.
        /// </summary>
        bool _canUpdateIntervalValues;
        /// <summary>
        /// Stays null until ChangeSystemAreaCommand is first read.
        /// </summary>
        RelayCommand _changeSystemAreaCommand;
        RelayCommand _copyDescriptionCommand;

        public string ScheduleBasedOnIdentifier
        {
            get
            {
                return _scheduleBasedOnIdentifier;
            }
            set
            {
                // Set returns true only when the value differs, so SharedObject is written only on
                // a real change. A null SharedObject is skipped here, unlike in UpdateScheduleTask
                // and SelectedJobType.
                if (Set(() => ScheduleBasedOnIdentifier, ref _scheduleBasedOnIdentifier, value))
                {
                    if (SharedObject != null)
                    {
                        SharedObject.ScheduleBasedOnId = value;
                    }
                }
            }
        }

        /// <summary>
        /// Backed by _isCbmTaskRequired, which starts true. The setter has no effect beyond the
        /// notification.
        /// </summary>
        public bool IsCbmTaskRequired
        {
            get
            {
                return _isCbmTaskRequired;
            }
            set
            {
                Set(() => IsCbmTaskRequired, ref _isCbmTaskRequired, value);

            }
        }

        public bool JobTypeRequired
        {
            get
            {
                return _jobTypeRequired;
            }
            set
            {
                Set(() => JobTypeRequired, ref _jobTypeRequired, value);

            }
        }

        /// <summary>
        /// Backed by _isCbmTaskEnabled, which starts true. The setter has no effect beyond the
        /// notification.
        /// </summary>
        public bool IsCbmTaskEnable
        {
            get
            {
                return _isCbmTaskEnabled;
            }
            set
            {
                Set(() => IsCbmTaskEnable, ref _isCbmTaskEnabled, value);

            }
        }

        public bool IsJobTypeEnable
        {
            get
            {
                return _isJobTypeEnable;
            }
            set
            {
                Set(() => IsJobTypeEnable, ref _isJobTypeEnable, value);

            }
        }
        public bool IsCBMSelected
        {
            get { return _isCBMSelected; }
            set
            {
                // The clean-up below runs only on a true-to-false change. Setting false again
                // while already false does nothing.
                if (Set(() => IsCBMSelected, ref _isCBMSelected, value))
                {
                    // The name is looked up before clearing because removing validation is allowed
                    // only when a rule was registered for SelectedCbmTest.
                    var testPropertyName = PropertyName<JobDetailsTabViewModel>(x => x.SelectedCbmTest);
                    // Turning CBM on only raises the notification. The clean-up below is skipped.
                    if (!value)
                    {
                        // Clear the test before removing its validation. Assigning null runs
                        // OnSelectedCbmTestChanged, which may still read the rule.
                        SelectedCbmTest = null;
                        if (ValidationRules.ContainsKey(testPropertyName))
                        {
                            RemovePropertyValidation(() => SelectedCbmTest);
                        }

                        // Tells listeners on the "ConditionBasedMonitoringJob" token that no CBM
                        // test applies any more. The type argument is nullable, so the payload is
                        // null and not a default struct.
                        Messenger.Default.Send<ConditionBasedMonitoringParameters?>(null, "ConditionBasedMonitoringJob");
                    }
                }
            }
        }
        /// <summary>
        /// Set to true by the description, calendar, counter, running-hours, revolution and event
        /// setters after their handlers run. It starts false.
        /// </summary>
        public bool IsUpdateScheduleTaskEnable
        {
            get
            {
                return _isUpdateScheduleTaskEnable;
            }
            set
            {
                Set(() => IsUpdateScheduleTaskEnable, ref _isUpdateScheduleTaskEnable, value);

            }
        }
        /// <summary>
        /// Separate from IsInEditMode. This flag decides where NavigateSystemArea opens the tree,
        /// while IsInEditMode decides whether the command can run at all.
        /// </summary>
        public bool IsInEdit
        {
            get
            {
                return _isInEdit;
            }
            set
            {
                Set(() => IsInEdit, ref _isInEdit, value);

            }
        }
        /// <summary>
        /// CheckIntervalTypes sets this from a security-key permission, or to false when components
        /// are mapped. The SelectedJobIntervalType setter reads it to decide whether to re-arm the
        /// first-time flags.
        /// </summary>
        public bool IsIntervalTypeEnable
        {
            get
            {
                return _isIntervalTypeEnable;
            }
            set
            {
                Set(() => IsIntervalTypeEnable, ref _isIntervalTypeEnable, value);

            }
        }
        public bool IsUpdateScheduleTaskVisible
        {
            get
            {
                return _isUpdateScheduleTaskVisible;
            }
            set
            {
                Set(() => IsUpdateScheduleTaskVisible, ref _isUpdateScheduleTaskVisible, value);
            }
        }
        /// <summary>
        /// Set by CheckIntervalTypes together with IsCalendarDropDownEnable; both are false
        /// whenever components are mapped.
        /// </summary>
        public bool IsCounterDropDownEnable
        {
            get
            {
                return _isCounterDropDownEnable;
            }
            set
            {
                Set(() => IsCounterDropDownEnable, ref _isCounterDropDownEnable, value);
            }
        }
        public bool IsCalendarDropDownEnable
        {
            get
            {
                return _isCalendarDropDownEnable;
            }
            set
            {
                Set(() => IsCalendarDropDownEnable, ref _isCalendarDropDownEnable, value);
            }
        }
        public bool IsRunningHoursEnable
        {
            get
            {
                return _isRunningHoursEnable;
            }
            set
            {
                Set(() => IsRunningHoursEnable, ref _isRunningHoursEnable, value);
            }
        }
        public bool IsRevolutionEnable
        {
            get
            {
                return _isRevolutionEnable;
            }
            set
            {
                Set(() => IsRevolutionEnable, ref _isRevolutionEnable, value);
            }
        }
        public bool IsEventsEnable
        {
            get
            {
                return _isEventsEnable;
            }
            set
            {
                Set(() => IsEventsEnable, ref _isEventsEnable, value);
            }
        }

        public bool UpdateScheduleTask
        {
            get { return _updateScheduleTask; }
            set
            {
                if (Set(() => UpdateScheduleTask, ref _updateScheduleTask, value))
                {
                    // SharedObject must be set before this runs, because it is dereferenced here
                    // without a null check.
                    SharedObject.UpdateScheduleTask = value;
                    // Raised only when the value really changed, so setting the same flag again
                    // does not mark the job as changed.
                    ValueChanged();
                }
            }
        }

        /// <summary>
        /// OnEventsValueChanged sets this on every events edit. The visibility handler runs only
        /// when the edit crosses zero, for example from 0 to 2, but not from 2 to 5.
        /// </summary>
        public bool IsDecriptionOfEventVisible
        {
            get { return _isDecriptionOfEventVisible; }
            set
            {
                if (Set(() => IsDecriptionOfEventVisible, ref _isDecriptionOfEventVisible, value))
                {
                    OnIsDecriptionOfEventVisibleChanged();
                }
            }
        }

        public string DescriptionOfEvent
        {
            get { return _descriptionOfEvent; }
            set
            {
                if (Set(() => DescriptionOfEvent, ref _descriptionOfEvent, value))
                {
                    // This handler writes the text into the live Events rows and raises
                    // ValueChanged before the option is enabled.
                    OnDescriptionEventsValueChanged();
                    // Any edit to the event description turns on the update-schedule option. It is
                    // never turned off here.
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        public string StandardDescription
        {
            get { return _standardDescription; }
            set
            {
                if (Set(() => StandardDescription, ref _standardDescription, value))
                {
                    // SetCopiedStandardDescription assigns this property twice, so this handler
                    // can run twice for one copy. The second run happens only when the copied text
                    // contained "\r".
                    OnStandardDescriptionChanged();
                }
            }
        }

        /// <summary>
        /// The setter only raises the notification. The constructor assigns it, and the value
        /// handlers and several setters read it.
        /// </summary>
        public MaintenanceJobViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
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
                // Both first-time flags are re-armed only while the interval type can be edited. A
                // change pushed in while the control is disabled keeps the current flags.
                if (Set(() => SelectedJobIntervalType, ref _selectedJobIntervalType, value))
                {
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
            set
            {
                Set(() => GuidelineTemplateList, ref _guidelineTemplateList, value);
            }
        }

        public SpecialisedObservableCollection<CBMTask> CbmTaskTypeList
        {
            get { return _cbmTaskTypeList; }
            set
            {
                Set(() => CbmTaskTypeList, ref _cbmTaskTypeList, value);
            }
        }

        public Lookup SelectedGuidelineTemplate
        {
            get { return _selectedGuidelineTemplate; }
            set
            {
                if (Set(() => SelectedGuidelineTemplate, ref _selectedGuidelineTemplate, value))
                {
                    OnSelectedGuidelineTemplateChanged();
                }
            }
        }

        /// <summary>
        /// Starts at Constant.CalendarSharedScopeName. OnEventsValueChanged does not restore that
        /// default; it picks between the event-description constant and the
        /// calendar/multiple-counter constant.
        /// </summary>
        public string CalendarSharedScopeSizeName
        {
            get { return _calendarSharedScopeSizeName; }
            set
            {
                Set(() => CalendarSharedScopeSizeName, ref _calendarSharedScopeSizeName, value);
            }
        }

        public string CalendarAndMultipleCounterSharedScopeSizeName
        {
            get { return _calendarAndMultipleCounterSharedScopeSizeName; }
            set
            {
                Set(() => CalendarAndMultipleCounterSharedScopeSizeName, ref _calendarAndMultipleCounterSharedScopeSizeName, value);
            }
        }

        public string GuidelineDescription
        {
            get { return _guidelineDescription; }
            set
            {
                Set(() => GuidelineDescription, ref _guidelineDescription, value);
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> ScheduleList
        {
            get { return _scheduleList; }
            set
            {
                Set(() => ScheduleList, ref _scheduleList, value);
            }
        }

        public MaintenanceAttributeLookup SelectedSchedule
        {
            get { return _selectedSchedule; }
            set
            {
                Set(() => SelectedSchedule, ref _selectedSchedule, value);
            }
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
                if (Set(() => SelectedJobType, ref _selectedJobType, value))
                {
                    // The first non-equal assignment becomes the baseline. If that assignment is
                    // null, the baseline stays null and the next non-null value becomes it.
                    if (PreviousJobType == null)
                    {
                        PreviousJobType = value;
                    }
                    // SharedObject must not be null. A null job type clears JobTypeName but skips
                    // OnSelectedJobTypeChanged.
                    SharedObject.JobTypeName = value?.LongDescription;
                    // SelectedJobType already holds value after Set, so this test is the same as
                    // testing value.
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
            set
            {
                Set(() => CalendarBasedList, ref _calendarBasedList, value);
            }
        }
        public Lookup SelectedCalendar
        {
            get { return _selectedCalendar; }
            set
            {
                if (Set(() => SelectedCalendar, ref _selectedCalendar, value))
                {
                    OnSelectedCalendarChanged();
                    // Calendar, counter, running-hours, revolution and event edits all enable the
                    // update-schedule option after their own handler has run.
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public List<Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            set
            {
                Set(() => CounterBasedList, ref _counterBasedList, value);
            }
        }
        /// <summary>
        /// Unlike SelectedCalendar, a counter selection does not enable the update-schedule option
        /// in this setter.
        /// </summary>
        public Lookup SelectedCounter
        {
            get { return _selectedCounter; }
            set
            {
                if (Set(() => SelectedCounter, ref _selectedCounter, value))
                {
                    OnSelectedCounterChanged();
                }
            }
        }
        public bool IsCalendarBased
        {
            get
            {
                return _isCalendarBased;
            }
            set
            {
                Set(() => IsCalendarBased, ref _isCalendarBased, value);

            }
        }
        public bool IsCounterBased
        {
            get
            {
                return _isCounterBased;
            }
            set
            {
                Set(() => IsCounterBased, ref _isCounterBased, value);

            }
        }
        public bool IsCalendarVsSingleCounter
        {
            get
            {
                return _isCalendarVsSingleCounter;
            }
            set
            {
                // The second semicolon is an empty statement and has no effect.
                Set(() => IsCalendarVsSingleCounter, ref _isCalendarVsSingleCounter, value); ;

            }
        }
        public bool IsRunningHoursRange
        {
            get
            {
                return _isRunningHoursRange;
            }
            set
            {
                Set(() => IsRunningHoursRange, ref _isRunningHoursRange, value);

            }
        }
        public bool IsMultipleCounter
        {
            get
            {
                return _isMultipleCounter;
            }
            set
            {
                Set(() => IsMultipleCounter, ref _isMultipleCounter, value);

            }
        }
        public bool AddDeleteCounter
        {
            get
            {
                return _addDeleteCounter;
            }
            set
            {
                Set(() => AddDeleteCounter, ref _addDeleteCounter, value);
            }
        }
        /// <summary>
        /// Typed interval values all follow one pattern. On a real change the handler runs first
        /// and the update-schedule option is enabled after it, so the handler still sees the option
        /// in its old state.
        /// </summary>
        public int? Counter
        {
            get
            {
                return this._counter;
            }
            set
            {
                if (Set(() => Counter, ref _counter, value))
                {
                    OnCounterChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public int? Calendar
        {
            get
            {
                return this._calendar;
            }
            set
            {
                if (Set(() => Calendar, ref _calendar, value))
                {
                    OnCalendarChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public int? RunningHoursFromValue
        {
            get
            {
                return this._runningHoursFromValue;
            }
            set
            {
                if (Set(() => RunningHoursFromValue, ref _runningHoursFromValue, value))
                {
                    OnRunningHoursFromValueChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public int? RunningHoursToValue
        {
            get
            {
                return this._runningHoursToValue;
            }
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
            get
            {
                return this._runningHoursValue;
            }
            set
            {
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value))
                {
                    OnRunningHoursValueChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public int? RevolutionValue
        {
            get
            {
                return this._revolutionValue;
            }
            set
            {
                if (Set(() => RevolutionValue, ref _revolutionValue, value))
                {
                    OnRevolutionValueChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public int? EventsValue
        {
            get
            {
                return this._eventsValue;
            }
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
            get
            {
                return _cBMTestList;
            }
            set
            {
                Set(() => CBMTestList, ref _cBMTestList, value);

            }
        }
        public CBMTask SelectedCbmTest
        {
            get
            {
                return _selectedCbmTest;
            }
            set
            {
                // The old value is captured before Set overwrites the field, so the change handler
                // can compare the new test with the one it replaces.
                var previousTest = _selectedCbmTest;
                if (Set(() => SelectedCbmTest, ref _selectedCbmTest, value))
                {
                    OnSelectedCbmTestChanged(previousTest);
                }
                // This runs even when Set returned false, so reassigning the same test still
                // clears the confirmation state.
                _isConfirmationAsked = false;
            }
        }

        /// <summary>
        /// Both RelayCommands query this for CanExecute, so ChangeSystemAreaCommand and
        /// CopyDescriptionCommand are available only in edit mode.
        /// </summary>
        public bool IsInEditMode
        {
            get { return _isInEditMode; }
            set
            {
                Set(() => IsInEditMode, ref _isInEditMode, value);
            }
        }

        public bool IsCriticalityEnabled
        {
            get { return _isCriticalityEnabled; }
            set
            {
                Set(() => IsCriticalityEnabled, ref _isCriticalityEnabled, value);
            }
        }

        public bool IsHSEAssesmentEnabled
        {
            get { return _isHSEAssesmentEnabled; }
            set
            {
                Set(() => IsHSEAssesmentEnabled, ref _isHSEAssesmentEnabled, value);
            }
        }

        public bool IsVesselApproverEnabled
        {
            get { return _isVesselApproverEnabled; }
            set
            {
                Set(() => IsVesselApproverEnabled, ref _isVesselApproverEnabled, value);
            }
        }

        public bool IsOfficeApproverEnabled
        {
            get { return _isOfficeApproverEnabled; }
            set
            {
                Set(() => IsOfficeApproverEnabled, ref _isOfficeApproverEnabled, value);
            }
        }

        public bool IsScheduleTaskBasedOnEnabled
        {
            get { return _isScheduledTaskBasedOnEnabled; }
            set
            {
                Set(() => IsScheduleTaskBasedOnEnabled, ref _isScheduledTaskBasedOnEnabled, value);
            }
        }
        /// <summary>
        /// CheckIntervalTypes copies this into the drop-down flags at the moment it runs. Changing
        /// it later does not update those flags by itself.
        /// </summary>
        public bool CanUpdateInvervalValues
        {
            get { return _canUpdateIntervalValues; }
            set
            {
                Set(() => CanUpdateInvervalValues, ref _canUpdateIntervalValues, value);
            }
        }
        public RelayCommand ChangeSystemAreaCommand
        {
            get
            {
                // Created lazily and cached, so bindings always get the same instance. Its
                // CanExecute is queried through CanNavigateSystemArea.
                return _changeSystemAreaCommand ?? (_changeSystemAreaCommand = new RelayCommand(NavigateSystemArea, CanNavigateSystemArea));
            }
        }
        public RelayCommand CopyDescriptionCommand
        {
            get
            {
                // Cached like ChangeSystemAreaCommand. Availability is decided by
                // CanCopDescription.
                return _copyDescriptionCommand ?? (_copyDescriptionCommand = new RelayCommand(NavigateCopyDescription, CanCopDescription));
            }
        }
        #region Private Members
        /// <summary>
        /// Starts true and is set true again whenever an editable interval-type change occurs. This
        /// marks the next calendar selection as the first one.
        /// </summary>
        bool _isCalendarFirstTimeSelect = true;
        /// <summary>
        /// The counter-side twin of _isCalendarFirstTimeSelect. The SelectedJobIntervalType setter
        /// re-arms both together.
        /// </summary>
        bool _isCounterFirstTimeSelect = true;
        /// <summary>
        /// Set by CheckIntervalTypes: it becomes true when that method's argument is false, which
        /// also locks every interval control.
        /// </summary>
        bool _isAnyComponentsMapped = false;
        bool _isGuidelineChanged = false;
        /// <summary>
        /// Starts true for the first population pass.
        /// </summary>
        bool _isInitialLoad = true;
        /// <summary>
        /// The createCopy constructor argument, stored before OnInitialised runs.
        /// </summary>
        bool _createCopy = false;
        /// <summary>
        /// The required and enabled flags for the CBM task and the job type all start true.
        /// </summary>
        bool _isCbmTaskRequired = true;
        bool _jobTypeRequired = true;
        bool _isCbmTaskEnabled = true;
        bool _isJobTypeEnable = true;
        /// <summary>
        /// The update-schedule option stays disabled until an interval or description value is
        /// edited.
        /// </summary>
        bool _isUpdateScheduleTaskEnable = false;
        /// <summary>
        /// Backs IsInEdit, which starts false, so NavigateSystemArea uses the constructor's system
        /// area until the flag is set.
        /// </summary>
        bool _isInEdit = false;
        bool _isIntervalTypeEnable = true;
        bool _isCounterDropDownEnable = true;
        bool _isCalendarDropDownEnable = true;
        bool _isRunningHoursEnable = true;
        bool _isRevolutionEnable = true;
        bool _isEventsEnable = true;
        /// <summary>
        /// Starts false, so the first assignment of true counts as a change: it writes
        /// SharedObject.UpdateScheduleTask and calls ValueChanged.
        /// </summary>
        bool _updateScheduleTask = false;
        /// <summary>
        /// Defaults come from Constant, so the bound scope names have a value before
        /// initialisation.
        /// </summary>
        string _calendarSharedScopeSizeName = Constant.CalendarSharedScopeName;
        /// <summary>
        /// Starts at the same no-events scope name that OnEventsValueChanged chooses when
        /// EventsValue is null or not above zero.
        /// </summary>
        string _calendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
        #endregion
        /// <summary>
        /// Passes the tab title "JOB DETAILS", the dirty-change flag and true to the base tab.
        /// isInEditMode defaults to false, which leaves both commands unavailable.
        /// </summary>
        public JobDetailsTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string vesselId, MaintenanceJobViewModel sharedObject, Action valueChanged, string selectedSystemAreaId, bool createCopy, bool isInEditMode = false)
            : base(navigtionContext, "JOB DETAILS", canChangeTabOnDirty, true)
        {
            // vesselId is kept both as the tab Parameter and in a private field.
            Parameter = vesselId;
            ValueChanged = valueChanged;
            // SharedObject is assigned before OnInitialised so that initialisation and any setter
            // it triggers can write into the shared job.
            SharedObject = sharedObject;
            _vesselId = vesselId;
            _selectedSystemAreaId = selectedSystemAreaId;
            IsInEditMode = isInEditMode;
            _createCopy = createCopy;
            // Must run last, after every field it may read (vessel, system area, edit mode, copy
            // flag and the callback) has been assigned.
            OnInitialised();

        }
    }
}
