/*
 * Holds the state of the job details tab that is used when a planned maintenance job is added or
 * edited. The tab is built on TabItemViewModel. Each property keeps a backing field and raises
 * change notification through Set, and the setters guarded by `if (Set(...))` act only when the
 * stored value really changes. Many setters pass a change on to an On...Changed handler. Some copy
 * the new value into the MaintenanceJobViewModel held in SharedObject, and the interval-value
 * setters also switch on IsUpdateScheduleTaskEnable. SharedObject must be assigned before
 * SelectedJobType or UpdateScheduleTask change, and ValueChanged must be assigned before
 * UpdateScheduleTask changes, because those setters use them without a null check.
 */
#region

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
#endregion
namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditJob
{
    public partial class JobDetailsTabViewModel : TabItemViewModel
    {
        #region Private Member
        private bool _isCertificateSelected;
        private bool _isRequestMode;
        /// <summary>
        /// Cleared at the end of every SelectedCbmTest assignment, whether or not the value
        /// changed.
        /// </summary>
        private bool _isConfirmationAsked;
        private string _jobTypeId;
        private JobDescriptionResponseViewModel _selectedJobDescription;
        private bool _isStandardDescriptionChanged;
        private string _selectedSystemAreaId;
        private string _vesselId;
        private UserMenuItem _selectedVessel;
        private string _scheduleBasedOnIdentifier;
        private bool _isCBMSelected;
        private bool _isUpdateScheduleTaskVisible;
        private bool _isDecriptionOfEventVisible;
        private string _descriptionOfEvent;
        private DocumentDetailCollectionViewModel _attachments;
        private string _standardDescription;
        /// <summary>
        /// Backing field for SharedObject. SelectedJobType, UpdateScheduleTask and
        /// ScheduleBasedOnIdentifier write into this object.
        /// </summary>
        private MaintenanceJobViewModel _sharedObject;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        private MaintenanceAttributeLookup _selectedJobIntervalType;
        private SpecialisedObservableCollection<Lookup> _guidelineTemplateList;
        private SpecialisedObservableCollection<CBMTask> _cbmTaskTypeList;
        private Lookup _selectedGuidelineTemplate;
        private string _guidelineDescription;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _scheduleList;
        private MaintenanceAttributeLookup _selectedSchedule;
        private SpecialisedObservableCollection<Lookup> _jobTypeList;
        private Lookup _selectedJobType;
        /// <summary>
        /// Set to the job type that was selected before the latest SelectedJobType assignment.
        /// </summary>
        private Lookup _previousJobType;
        private List<Lookup> _calendarBasedList;
        private Lookup _selectedCalendar;
        private List<Lookup> _counterBasedList;
        private Lookup _selectedCounter;
        private bool _isCalendarBased;
        private bool _isCounterBased;
        private bool _isCalendarVsSingleCounter;
        private bool _isRunningHoursRange;
        private bool _isMultipleCounter;
        private bool _addDeleteCounter;
        private int? _counter;
        private int? _calendar;
        private int? _runningHoursFromValue;
        private int? _runningHoursToValue;
        private int? _runningHoursValue;
        private int? _revolutionValue;
        private int? _eventsValue;
        private CBMTask _selectedCbmTest;
        private bool _isCriticalityEnabled;
        private bool _isHSEAssesmentEnabled;
        private bool _isVesselApproverEnabled;
        private bool _isOfficeApproverEnabled;
        private bool _isJsaRequiredEnabled;
        private bool _isPermitRequiredEnabled;
        private bool _isScheduledTaskBasedOnEnabled;
        private bool _canUpdateIntervalValues;
        private bool _isInViewMode;
        private bool _canSelectRoundsJob;
        private bool _canSelectCertificationRequired;
        private bool _canSelectToolsRequired;
        private SpecialisedObservableCollection<SymptomsWrapper<Lookup>> _permitTypeList;
        private bool _isRecommendedPermitsVisible;
        private SpecialisedObservableCollection<Lookup> _selectedPermits;
        private bool _isCalendarRange;
        private int? _calendarFromValue;
        private int? _calendarToValue;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _intervalTypes;
        private bool _isGoThroughControlOfWorkEnabled;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _originalSourceList;
        private string _originSourceId;
        private RelayCommand _changeSystemAreaCommand;
        private RelayCommand _copyDescriptionCommand;
        private RelayCommand _selectRecommendedPermitsCommand;
        private RelayCommand _mapReportEformCommand;
        #endregion
        #region Properties
        /// <summary>
        /// Both callbacks are public fields that start as null. OnValueChanged is not invoked by
        /// any setter in this file.
        /// </summary>
        public Action OnValueChanged = null;
        /// <summary>
        /// UpdateScheduleTask invokes this callback directly on every real change, so it must be
        /// assigned before that property changes or a NullReferenceException is thrown.
        /// </summary>
        public Action ValueChanged = null;
        public bool IsRequestMode
        {
            get { return _isRequestMode; }
            set { Set(() => IsRequestMode, ref _isRequestMode, value); }
        }
        /// <summary>
        /// The identifier is copied into SharedObject.ScheduleBasedOnId only on a real change and
        /// only while SharedObject is not null. A value set before SharedObject exists is not
        /// copied later by this setter.
        /// </summary>
        public string ScheduleBasedOnIdentifier
        {
            get { return _scheduleBasedOnIdentifier; }
            set
            {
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
        /// This flag and the Is...Enable flags below are plain notifying properties with no side
        /// effects. The setters of the interval values and of the description of event turn
        /// IsUpdateScheduleTaskEnable on.
        /// </summary>
        public bool IsCbmTaskRequired
        {
            get { return _isCbmTaskRequired; }
            set { Set(() => IsCbmTaskRequired, ref _isCbmTaskRequired, value); }
        }
        public bool JobTypeRequired
        {
            get { return _jobTypeRequired; }
            set { Set(() => JobTypeRequired, ref _jobTypeRequired, value); }
        }
        public bool IsCbmTaskEnable
        {
            get { return _isCbmTaskEnabled; }
            set { Set(() => IsCbmTaskEnable, ref _isCbmTaskEnabled, value); }
        }
        public bool IsJobTypeEnable
        {
            get { return _isJobTypeEnable; }
            set { Set(() => IsJobTypeEnable, ref _isJobTypeEnable, value); }
        }
        /// <summary>
        /// A real change runs OnIsCBMSelectedChanged. Assigning the same value again does nothing.
        /// </summary>
        public bool IsCBMSelected
        {
            get { return _isCBMSelected; }
            set
            {
                if (Set(() => IsCBMSelected, ref _isCBMSelected, value))
                {
                    OnIsCBMSelectedChanged();
                }
            }
        }
        /// <summary>
        /// Several setters in this file set this to true after a change, and no setter here ever
        /// sets it back to false.
        /// </summary>
        public bool IsUpdateScheduleTaskEnable
        {
            get { return _isUpdateScheduleTaskEnable; }
            set { Set(() => IsUpdateScheduleTaskEnable, ref _isUpdateScheduleTaskEnable, value); }
        }
        public bool IsInEdit
        {
            get { return _isInEdit; }
            set { Set(() => IsInEdit, ref _isInEdit, value); }
        }
        public bool IsIntervalTypeEnable
        {
            get { return _isIntervalTypeEnable; }
            set { Set(() => IsIntervalTypeEnable, ref _isIntervalTypeEnable, value); }
        }
        public bool IsUpdateScheduleTaskVisible
        {
            get { return _isUpdateScheduleTaskVisible; }
            set { Set(() => IsUpdateScheduleTaskVisible, ref _isUpdateScheduleTaskVisible, value); }
        }
        public bool IsCounterDropDownEnable
        {
            get { return _isCounterDropDownEnable; }
            set { Set(() => IsCounterDropDownEnable, ref _isCounterDropDownEnable, value); }
        }
        public bool IsCalendarDropDownEnable
        {
            get { return _isCalendarDropDownEnable; }
            set { Set(() => IsCalendarDropDownEnable, ref _isCalendarDropDownEnable, value); }
        }
        public bool IsRunningHoursEnable
        {
            get { return _isRunningHoursEnable; }
            set { Set(() => IsRunningHoursEnable, ref _isRunningHoursEnable, value); }
        }
        public bool IsRevolutionEnable
        {
            get { return _isRevolutionEnable; }
            set { Set(() => IsRevolutionEnable, ref _isRevolutionEnable, value); }
        }
        public bool IsEventsEnable
        {
            get { return _isEventsEnable; }
            set { Set(() => IsEventsEnable, ref _isEventsEnable, value); }
        }
        /// <summary>
        /// A real change is mirrored into SharedObject.UpdateScheduleTask and then ValueChanged is
        /// invoked. Unlike ScheduleBasedOnIdentifier, there is no null check, so both SharedObject
        /// and ValueChanged must already be set.
        /// </summary>
        public bool UpdateScheduleTask
        {
            get { return _updateScheduleTask; }
            set
            {
                if (Set(() => UpdateScheduleTask, ref _updateScheduleTask, value))
                {
                    SharedObject.UpdateScheduleTask = value;
                    ValueChanged();
                }
            }
        }
        /// <summary>
        /// A real change runs OnIsDecriptionOfEventVisibleChanged. The name is used here exactly as
        /// it is spelled.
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
        /// <summary>
        /// On a real change the handler runs first, and only then is the update-schedule-task
        /// option enabled. Assigning an unchanged text leaves that option as it was.
        /// </summary>
        public string DescriptionOfEvent
        {
            get { return _descriptionOfEvent; }
            set
            {
                if (Set(() => DescriptionOfEvent, ref _descriptionOfEvent, value))
                {
                    OnDescriptionEventsValueChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => this.Attachments, ref _attachments, value); }
        }
        /// <summary>
        /// A real change runs OnStandardDescriptionChanged.
        /// </summary>
        public string StandardDescription
        {
            get { return _standardDescription; }
            set
            {
                if (Set(() => StandardDescription, ref _standardDescription, value))
                {
                    OnStandardDescriptionChanged();
                }
            }
        }
        /// <summary>
        /// Assigning a new SharedObject does not push existing local values, such as
        /// ScheduleBasedOnIdentifier or UpdateScheduleTask, into it. The setters copy values only
        /// when those values later change.
        /// </summary>
        public MaintenanceJobViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }
        /// <summary>
        /// Replacing the whole list raises notification, but SelectedJobIntervalType is not cleared
        /// or checked against the new list.
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
        }
        /// <summary>
        /// When the interval type control is enabled, a real change re-arms both first-time-select
        /// flags before the handler runs, so OnSelectedJobIntervalTypeChanged always sees them as
        /// true. When the control is disabled, as in a programmatic change, the flags are left as
        /// they were.
        /// </summary>
        public MaintenanceAttributeLookup SelectedJobIntervalType
        {
            get { return _selectedJobIntervalType; }
            set
            {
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
            set { Set(() => GuidelineTemplateList, ref _guidelineTemplateList, value); }
        }
        public SpecialisedObservableCollection<CBMTask> CbmTaskTypeList
        {
            get { return _cbmTaskTypeList; }
            set { Set(() => CbmTaskTypeList, ref _cbmTaskTypeList, value); }
        }
        /// <summary>
        /// A real change runs OnSelectedGuidelineTemplateChanged.
        /// </summary>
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
        /// <summary>
        /// SelectedSchedule has no handler and writes nothing to SharedObject, unlike
        /// ScheduleBasedOnIdentifier.
        /// </summary>
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> ScheduleList
        {
            get { return _scheduleList; }
            set { Set(() => ScheduleList, ref _scheduleList, value); }
        }
        public MaintenanceAttributeLookup SelectedSchedule
        {
            get { return _selectedSchedule; }
            set { Set(() => SelectedSchedule, ref _selectedSchedule, value); }
        }
        public SpecialisedObservableCollection<Lookup> JobTypeList
        {
            get { return _jobTypeList; }
            set { Set(() => JobTypeList, ref _jobTypeList, value); }
        }
        /// <summary>
        /// PreviousJobType is captured before Set on every assignment, even an unchanged one. For
        /// example, with A selected, assigning B gives Previous = A and Selected = B, and assigning
        /// B again gives Previous = B. On a real change, JobTypeName is written even for null,
        /// because the null-conditional yields null. The handler runs only for a non-null job type.
        /// </summary>
        public Lookup SelectedJobType
        {
            get { return _selectedJobType; }
            set
            {
                PreviousJobType = _selectedJobType;
                if (Set(() => SelectedJobType, ref _selectedJobType, value))
                {
                    SharedObject.JobTypeName = value?.LongDescription;
                    if (SelectedJobType != null)
                    {
                        OnSelectedJobTypeChanged();
                    }
                }
            }
        }
        /// <summary>
        /// The setter is public, so anything that assigns it directly replaces the value that
        /// SelectedJobType recorded.
        /// </summary>
        public Lookup PreviousJobType
        {
            get { return _previousJobType; }
            set { Set(() => PreviousJobType, ref _previousJobType, value); }
        }
        /// <summary>
        /// This is a plain List, so replacing it notifies the view, but adding or removing items in
        /// place raises no collection notification. The same holds for CounterBasedList.
        /// </summary>
        public List<Lookup> CalendarBasedList
        {
            get { return _calendarBasedList; }
            set { Set(() => CalendarBasedList, ref _calendarBasedList, value); }
        }
        /// <summary>
        /// On a real change, OnSelectedCalendarChanged runs and then the update-schedule-task
        /// option is enabled.
        /// </summary>
        public Lookup SelectedCalendar
        {
            get { return _selectedCalendar; }
            set
            {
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
        /// <summary>
        /// Unlike SelectedCalendar, a change of counter runs only its handler and does not enable
        /// IsUpdateScheduleTaskEnable.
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
        /// <summary>
        /// The mode flags from here to AddDeleteCounter have no handlers. Nothing in these setters
        /// keeps calendar, counter, range or multiple-counter modes mutually exclusive.
        /// </summary>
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
        public bool AddDeleteCounter
        {
            get { return _addDeleteCounter; }
            set { Set(() => AddDeleteCounter, ref _addDeleteCounter, value); }
        }
        /// <summary>
        /// Each nullable interval value from here to EventsValue follows the same order: its own
        /// handler runs first, then the update-schedule-task option is enabled. Null counts as a
        /// value, so clearing a field also triggers both steps.
        /// </summary>
        public int? Counter
        {
            get { return _counter; }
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
            get { return _calendar; }
            set
            {
                if (Set(() => Calendar, ref _calendar, value))
                {
                    OnCalendarChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        /// <summary>
        /// The from and to running-hours values are handled separately. These setters do not check
        /// that from is not greater than to; any such check would belong to the handlers.
        /// </summary>
        public int? RunningHoursFromValue
        {
            get { return _runningHoursFromValue; }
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
        /// <summary>
        /// The single running-hours value has its own handler, separate from the from/to range
        /// pair.
        /// </summary>
        public int? RunningHoursValue
        {
            get { return _runningHoursValue; }
            set
            {
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value))
                {
                    OnRunningHoursValueChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        /// <summary>
        /// A real change runs OnRevolutionValueChanged and then enables the update-schedule-task
        /// option.
        /// </summary>
        public int? RevolutionValue
        {
            get { return _revolutionValue; }
            set
            {
                if (Set(() => RevolutionValue, ref _revolutionValue, value))
                {
                    OnRevolutionValueChanged();
                    IsUpdateScheduleTaskEnable = true;
                }
            }
        }
        /// <summary>
        /// A real change runs OnEventsValueChanged and then enables the update-schedule-task
        /// option.
        /// </summary>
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
        /// <summary>
        /// The old test is captured before Set so that the handler receives both the previous and
        /// the new selection. After the handler, _isConfirmationAsked is cleared on every
        /// assignment, so whatever the handler leaves in that flag does not outlive the call.
        /// </summary>
        public CBMTask SelectedCbmTest
        {
            get { return _selectedCbmTest; }
            set
            {
                var oldCbmType = _selectedCbmTest;
                if (Set(() => SelectedCbmTest, ref _selectedCbmTest, value))
                {
                    OnSelectedCbmTestChanged(oldCbmType);
                }
                _isConfirmationAsked = false;
            }
        }
        /// <summary>
        /// The enabled flags from here to IsScheduleTaskBasedOnEnabled are plain notifying
        /// properties. IsScheduleTaskBasedOnEnabled stores its value in
        /// _isScheduledTaskBasedOnEnabled.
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
        public bool IsVesselApproverEnabled
        {
            get { return _isVesselApproverEnabled; }
            set { Set(() => IsVesselApproverEnabled, ref _isVesselApproverEnabled, value); }
        }
        public bool IsOfficeApproverEnabled
        {
            get { return _isOfficeApproverEnabled; }
            set { Set(() => IsOfficeApproverEnabled, ref _isOfficeApproverEnabled, value); }
        }
        public bool IsJsaRequiredEnabled
        {
            get { return _isJsaRequiredEnabled; }
            set { Set(() => IsJsaRequiredEnabled, ref _isJsaRequiredEnabled, value); }
        }
        public bool IsPermitRequiredEnabled
        {
            get { return _isPermitRequiredEnabled; }
            set { Set(() => IsPermitRequiredEnabled, ref _isPermitRequiredEnabled, value); }
        }
        public bool IsScheduleTaskBasedOnEnabled
        {
            get { return _isScheduledTaskBasedOnEnabled; }
            set { Set(() => IsScheduleTaskBasedOnEnabled, ref _isScheduledTaskBasedOnEnabled, value); }
        }
        /// <summary>
        /// The property name is used as spelled, while its backing field is
        /// _canUpdateIntervalValues. It has no side effects.
        /// </summary>
        public bool CanUpdateInvervalValues
        {
            get { return _canUpdateIntervalValues; }
            set { Set(() => CanUpdateInvervalValues, ref _canUpdateIntervalValues, value); }
        }
        /// <summary>
        /// This is a plain notifying flag. Nothing in this file reads it to block the other
        /// setters.
        /// </summary>
        public bool IsInViewMode
        {
            get
            {
                return _isInViewMode;
            }
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }
        /// <summary>
        /// The three Can... flags from here down are plain notifying properties with no handlers.
        /// </summary>
        public bool CanSelectRoundsJob
        {
            get
            {
                return _canSelectRoundsJob;
            }
            set
            {
                Set(() => CanSelectRoundsJob, ref _canSelectRoundsJob, value);
            }
        }
        public bool CanSelectCertificationRequired
        {
            get
            {
                return _canSelectCertificationRequired;
            }
            set
            {
                Set(() => CanSelectCertificationRequired, ref _canSelectCertificationRequired, value);
            }
        }

        public bool CanSelectToolsRequired
        {
            get
            {
                return _canSelectToolsRequired;
            }
            set
            {
                Set(() => CanSelectToolsRequired, ref _canSelectToolsRequired, value);
            }
        }
        /// <summary>
        /// Replacing the collection raises notification for the property. Changes made inside the
        /// existing collection depend on the collection's own notifications.
        /// </summary>
        public SpecialisedObservableCollection<SymptomsWrapper<Lookup>> PermitTypeList
        {
            get
            {
                return _permitTypeList;
            }
            set
            {
                Set(() => PermitTypeList, ref _permitTypeList, value);
            }
        }
        /// <summary>
        /// This is a plain notifying flag with no handler.
        /// </summary>
        public bool IsRecommendedPermitsVisible
        {
            get { return _isRecommendedPermitsVisible; }
            set { Set(() => IsRecommendedPermitsVisible, ref _isRecommendedPermitsVisible, value); }
        }
        #endregion
    }
}
