/*
 * Holds the bindable editing state for a scheduled maintenance task that wraps a ScheduleTask
 * entity. The state covers section visibility flags, select-all switches, collections for spares,
 * staff, ranks, fuel oil, measurements, CBM standards, approvers and images, and interval inputs
 * for counters, calendars and running hours. Each property writes its private field through Set,
 * whose boolean result says whether the value changed. Setters run follow-up work such as
 * RaiseValuesChanged, RaiseCommandChanges or an On...Changed hook only on a real change, so
 * assigning an equal value again does nothing. A few properties keep their value on the wrapped
 * Entity rather than in their own field.
 */
#region Using Directives

using System;
using System.Linq;
using System.Collections.Generic;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using System.Windows.Media;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Contracts.Custom.Document;
using System.Windows;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts.Crew;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using System.Windows.Media.Animation;
using Telerik.Windows.Controls;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs {
	public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        #region Public Properties

        /// <summary>
        /// These are plain public fields, so assigning them raises no property-change notification.
        /// Any code that invokes them has to allow for a field that was never assigned.
        /// </summary>
        public Action RaiseItemCommandAction;
        public Action ValuesChanged;
        public Action OnDataLoadComplete;
        public Action OnPropertiesChanged;
            
        string _vesselId;
        /// <summary>
        /// This setter only stores the value and notifies through Set; a new vessel id starts no
        /// reload or follow-up step here.
        /// </summary>
        public string VesselId
        {
            get 
            { 
                return _vesselId; 
            }
            set 
            { 
                Set(() => VesselId, ref _vesselId, value); 
            }
        }

        bool _isRunningHoursVisible;
        public bool IsRunningHoursVisible
        {
            get 
            { 
                return _isRunningHoursVisible; 
            }
            set 
            { 
                Set(() => IsRunningHoursVisible, ref _isRunningHoursVisible, value); 
            }
        }

        bool _isRevolutionVisible;
        public bool IsRevolutionVisible
        {
            get 
            { 
                return _isRevolutionVisible; 
            }
            set 
            { 
                Set(() => IsRevolutionVisible, ref _isRevolutionVisible, value); 
            }
        }

        bool _isEventsVisible;
        public bool IsEventsVisible
        {
            get 
            { 
                return _isEventsVisible;
            }
            set 
            { 
                Set(() => IsEventsVisible, ref _isEventsVisible, value); 
            }
        }

        /// <summary>
        /// Select-all flag that drives SelectAllAction, not the required-spares selection (that is
        /// IsAllSelected). Because the call depends on Set's result, setting true while already
        /// true does not run SelectAllAction again.
        /// </summary>
        bool _isSelectAll;
        public bool IsSelectAll
        {
            get 
            { 
                return _isSelectAll; 
            }
            set
            {
                var isValueChanged = Set(() => IsSelectAll, ref _isSelectAll, value);
                if (isValueChanged)
                {
                    SelectAllAction();
                }
            }
        }

        SpecialisedObservableCollection<SearchPartResponseViewModel> _requiredSpareList;
        /// <summary>
        /// Replacing the whole collection goes through Set and notifies RequiredSpareList. Items
        /// added to or removed from the existing collection never pass through this setter.
        /// </summary>
        public SpecialisedObservableCollection<SearchPartResponseViewModel> RequiredSpareList 
        {
            get 
            { 
                return _requiredSpareList; 
            }
            set 
            { 
                Set(() => RequiredSpareList, ref _requiredSpareList, value); 
            }
        }

        StaffCollectionViewModel _staffList;
        public StaffCollectionViewModel StaffList
        {
            get 
            { 
                return _staffList; 
            }
            set 
            { 
                Set(() => StaffList, ref _staffList, value); 
            }
        }

        string _addStaffDepartmentId;
        /// <summary>
        /// OnAddStaffDepartmentIdChanged runs only when the department id actually differs.
        /// Re-selecting the same department, or assigning null twice, does not trigger it.
        /// </summary>
        public string AddStaffDepartmentId
        {
            get { return _addStaffDepartmentId; }
            set
            {
                var isValueChanged = Set(() => AddStaffDepartmentId, ref _addStaffDepartmentId, value);
                if (isValueChanged)
                {
                    OnAddStaffDepartmentIdChanged();
                }
            }
        }

        RankScrollCollectionViewModel _availableResourceRequiredList;
        public RankScrollCollectionViewModel AvailableResourceRequiredList
        {
            get 
            { 
                return _availableResourceRequiredList; 
            }
            set 
            { 
                Set(() => AvailableResourceRequiredList, ref _availableResourceRequiredList, value); 
            }
        }

        bool _isAllSelected;
        /// <summary>
        /// Second select-all flag, tied to the required spares through SelectAllRequiredSpares. It
        /// is kept apart from IsSelectAll, so toggling one leaves the other's value untouched.
        /// </summary>
        public bool IsAllSelected
        {
            get 
            { 
                return _isAllSelected; 
            }
            set
            {
                var isValueChanged = Set(() => IsAllSelected, ref _isAllSelected, value);
                if (isValueChanged)
                {
                    SelectAllRequiredSpares();
                }
            }
        }

        DocumentDetail _previousComponentImage;
        public DocumentDetail PreviousComponentImage
        {
            get { return _previousComponentImage; }
            set { Set(() => PreviousComponentImage, ref _previousComponentImage, value); }
        }

        List<MenuItem> _imageContextMenu;
        /// <summary>
        /// The menu is built lazily by InitialiseContextMenu on the first read, and the same list
        /// is returned afterwards. If InitialiseContextMenu returns null, the ?? check runs it
        /// again on the next read. There is no setter, so callers cannot swap the list.
        /// </summary>
        public List<MenuItem> ImageContextMenu
        {
            get
            {
                return _imageContextMenu ?? (_imageContextMenu = InitialiseContextMenu());
            }
        }

        bool? _isInvalid;
        /// <summary>
        /// Nullable flag with three states: null is distinct from false, so a binding can tell "not
        /// yet evaluated" apart from "valid".
        /// </summary>
        public bool? IsInValid
        {
            get
            {
                return _isInvalid;
            }
            set
            {
                Set(() => IsInValid, ref _isInvalid, value);
            }
        }

        bool _isApproverRequired;
        /// <summary>
        /// Only a real change to false clears the approver. It sets isApproverInitialReset, then
        /// empties the approver rank on both the backing field and Entity.ApproverRankId, and
        /// forgets _previousApproverId. The backing field is written directly and skips the
        /// ApproverRankId setter, so the notification for ApproverRankId is raised by hand. For
        /// example, true to false clears all of these, while false to false changes nothing because
        /// Set returns false. Switching to true clears nothing.
        /// </summary>
        public bool IsApproverRequired
        {
            get
            {
                return _isApproverRequired;
            }
            set
            {
                if (Set(() => IsApproverRequired, ref _isApproverRequired, value) && value == false)
                {
                    isApproverInitialReset = true;
                    _approverRankId = null;
                    Entity.ApproverRankId = null;
                    _previousApproverId = null;
                    RaisePropertyChanged(() => ApproverRankId);
                }
            }
        }

        RankLookupControlViewModel _rankLookup;
        public RankLookupControlViewModel RankLookup
        {
            get
            {
                return _rankLookup;
            }
            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }

        BaseScrollItem<Lookup> _selectedOilGrade;
        /// <summary>
        /// A changed oil grade raises both command changes and values-changed, so dependent command
        /// state and listeners are refreshed together.
        /// </summary>
        public BaseScrollItem<Lookup> SelectedOilGrade
        {
            get
            {
                return _selectedOilGrade;
            }
            set
            {
                if (Set(() => SelectedOilGrade, ref _selectedOilGrade, value))
                {
                    RaiseCommandChanges();
                    RaiseValuesChanged();
                }
            }
        }

        string _selectedFuelOilSourceId;
        /// <summary>
        /// Same pairing as SelectedOilGrade: RaiseCommandChanges, then RaiseValuesChanged, and only
        /// on a real change of the source id.
        /// </summary>
        public string SelectedFuelOilSourceId
        {
            get
            {
                return _selectedFuelOilSourceId;
            }
            set
            {
                if (Set(() => SelectedFuelOilSourceId, ref _selectedFuelOilSourceId, value))
                {
                    RaiseCommandChanges();
                    RaiseValuesChanged();
                }
            }
        }

        string _selectedAnalyseCompanyId;

        /// <summary>
        /// Unlike the oil grade and fuel oil source setters, a changed analysis company raises only
        /// values-changed and not command changes.
        /// </summary>
        public string SelectedAnalyseCompanyId
        {
            get { return _selectedAnalyseCompanyId; }
            set
            {
                if (Set(() => SelectedAnalyseCompanyId, ref _selectedAnalyseCompanyId, value))
                {
                    RaiseValuesChanged();
                }
            }
        }

        FuelOilSourceCollectionViewModel _fuelOilParameterList;
        public FuelOilSourceCollectionViewModel FuelOilParameterList
        {
            get
            {
                return _fuelOilParameterList;
            }
            set
            {
                Set(() => FuelOilParameterList, ref _fuelOilParameterList, value);
            }
        }

        BaseStackMeasurementCollection _standardThresholdList;
        public BaseStackMeasurementCollection StandardThresholdList
        {
            get
            {
                return _standardThresholdList;
            }
            set
            {
                Set(() => StandardThresholdList, ref _standardThresholdList, value);
            }
        }

        bool _isCbmEdit;
        public bool IsCbmEdit
        {
            get
            {
                return _isCbmEdit;
            }
            set
            {
                Set(() => IsCbmEdit, ref _isCbmEdit, value);
            }
        }

        string _previousImageId;
        public string PreviousImageId
        {
            get
            {
                return _previousImageId;
            }
            set
            {
                Set(() => PreviousImageId, ref _previousImageId, value);
            }
        }

        string _previousImageEttId;
        public string PreviousImageEttId
        {
            get
            {
                return _previousImageEttId;
            }
            set
            {
                Set(() => PreviousImageEttId, ref _previousImageEttId, value);
            }
        }

        bool _isLoaded;
        /// <summary>
        /// IsLoaded is stored and notified only; this setter starts no other step.
        /// </summary>
        public bool IsLoaded
        {
            get
            {
                return _isLoaded;
            }
            set
            {
                Set(() => IsLoaded, ref _isLoaded, value);
            }
        }

        DocumentDetailCollectionViewModel _items;
        public DocumentDetailCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        string _selectedStandardId;
        /// <summary>
        /// Two guards apply here: Set must report a change, and the new id must differ from
        /// _previousStandardId (string.Equals treats two nulls as equal). Then
        /// GetCbmTaskConditionValues is called, and its result is kept only in a local. The
        /// previous id is recorded and values-changed is raised. For example, A to B fetches once
        /// and stores B as previous. Assigning B again stops at Set.
        /// </summary>
        public string SelectedStandardId
        {
            get
            {
                return _selectedStandardId;
            }
            set
            {
                if (Set(() => SelectedStandardId, ref _selectedStandardId, value))
                {
                    if (!string.Equals(_previousStandardId, value))
                    {
                        var task = GetCbmTaskConditionValues();
                        _previousStandardId = value;
                        RaiseValuesChanged();
                    }                    
                }
            }
        }

        SpecialisedObservableCollection<JobsToTriggerViewModel> _jobList;
        public SpecialisedObservableCollection<JobsToTriggerViewModel> JobList
        {
            get
            {
                return _jobList;
            }
            set
            {
                Set(() => JobList, ref _jobList, value);
            }
        }

        MeasurementPointCollectionViewModel _measurementPointList;
        public MeasurementPointCollectionViewModel MeasurementPointList
        {
            get
            {
                return _measurementPointList;
            }
            set
            {
                Set(() => MeasurementPointList, ref _measurementPointList, value);
            }
        }

        bool _isImageUploaded;
        public bool IsImageUploaded
        {
            get
            {
                return _isImageUploaded;
            }
            set
            {
                Set(() => IsImageUploaded, ref _isImageUploaded, value);
            }
        }

        ImageSource _componentImageSource;
        /// <summary>
        /// A new image source raises values-changed and then marks IsImageChanged. Nothing in this
        /// setter sets IsImageChanged back to false, so the flag stays set after any change.
        /// </summary>
        public ImageSource ComponentImageSource
        {
            get
            {
                return _componentImageSource;
            }
            set
            {
                if (Set(() => ComponentImageSource, ref _componentImageSource, value))
                {
                    RaiseValuesChanged();
                    IsImageChanged = true;
                }
            }
        }

        bool _isImageChanged;
        public bool IsImageChanged
        {
            get
            {
                return _isImageChanged;
            }
            set
            {
                Set(() => IsImageChanged, ref _isImageChanged, value);
            }
        }

        string _imagePath;
        /// <summary>
        /// A changed path also sets IsImageChanged, but unlike ComponentImageSource it does not
        /// raise values-changed.
        /// </summary>
        public string ImagePath
        {
            get
            {
                return _imagePath;
            }
            set
            {
                if (Set(() => ImagePath, ref _imagePath, value))
                {
                    IsImageChanged = true;
                }
            }
        }

        SpecialisedObservableCollection<Lookup> _approversList;
        public SpecialisedObservableCollection<Lookup> ApproversList
        {
            get
            {
                return _approversList;
            }
            set
            {
                Set(() => ApproversList, ref _approversList, value);
            }
        }

        DateTime? _lastCompletedDate;
        /// <summary>
        /// When a date is set, it is copied into LastCompleteDate (a different property from this
        /// one) and no values-changed is raised from here. When the date is cleared to null, only
        /// RaiseValuesChanged runs.
        /// </summary>
        public DateTime? LastCompletedDate
        {
            get
            {
                return _lastCompletedDate;
            }
            set
            {
                if (Set(() => LastCompletedDate, ref _lastCompletedDate, value))
                {
                    if (value.HasValue)
                    {
                        LastCompleteDate = LastCompletedDate.Value;
                    }
                    else
                    {
                        RaiseValuesChanged();
                    }
                }
            }
        }

        BaseScrollItem<SearchCrewRankResponse> _selectedResponsibility;
        /// <summary>
        /// On a change, the rank description and id from the selected item's Entity are copied into
        /// ResponsibleRank and ResponsibleRankId. A null item, or an item whose Entity is null,
        /// clears both. Values-changed is raised either way.
        /// </summary>
        public BaseScrollItem<SearchCrewRankResponse> SelectedResponsibility
        {
            get
            {
                return _selectedResponsibility;
            }
            set
            {
                if (Set(() => SelectedResponsibility, ref _selectedResponsibility, value))
                {
                    if (value != null && value.Entity != null)
                    {
                        ResponsibleRank = value.Entity.RankDescription;
                        ResponsibleRankId = value.Entity.RankId;
                    }
                    else
                    {
                        ResponsibleRank = null;
                        ResponsibleRankId = null;
                    }
                    RaiseValuesChanged();
                }
            }
        }

        bool _isCompletionDateChanged;
        /// <summary>
        /// IsCompletionDateChanged is stored and notified only.
        /// </summary>
        public bool IsCompletionDateChanged
        {
            get { return _isCompletionDateChanged; }
            set { Set(() => IsCompletionDateChanged, ref _isCompletionDateChanged, value); }
        }

        DateTime? _nextDueDate;
        /// <summary>
        /// Read-only view of Entity.NextDueDate. Each read copies the entity value into the backing
        /// field, and with no setter no change notification comes from this property.
        /// </summary>
        public DateTime? NextDueDate
        {
            get
            {
                return _nextDueDate = Entity.NextDueDate ?? null;
            }

        }

        string _nextDueDateIntervalType;
        /// <summary>
        /// Read-only: every read refreshes the backing field from Entity.NextDueDateIntervalType
        /// and returns it.
        /// </summary>
        public string NextDueDateIntervalType
        {
            get
            {
                return _nextDueDateIntervalType = Entity.NextDueDateIntervalType;
            }
        }

        string _responsibleRankShortCode;
        /// <summary>
        /// The getter reloads the field from the entity on every read, so the entity value is the
        /// real state. Set compares against whatever was last read, and only a change is written
        /// back to Entity.ResponsibleRankShortCode.
        /// </summary>
        public string ResponsibleRankShortCode
        {
            get { return _responsibleRankShortCode = Entity.ResponsibleRankShortCode; }
            set
            {
                if (Set(() => ResponsibleRankShortCode, ref _responsibleRankShortCode, value))
                {
                    Entity.ResponsibleRankShortCode = value;
                }
            }
        }

        string _approverRankShortCode;
        /// <summary>
        /// Same scheme as ResponsibleRankShortCode, backed by Entity.ApproverRankShortCode: read
        /// through on every get, written through only when Set reports a change.
        /// </summary>
        public string ApproverRankShortCode
        {
            get { return _approverRankShortCode = Entity.ApproverRankShortCode; }
            set
            {
                if (Set(() => ApproverRankShortCode, ref _approverRankShortCode, value))
                {
                    Entity.ApproverRankShortCode = value;
                }
            }
        }

        int _noOfSpares;
        /// <summary>
        /// Plain stored count, notified through Set; nothing here ties it to the size of
        /// RequiredSpareList.
        /// </summary>
        public int NoOfSpares
        {
            get
            {
                return _noOfSpares;
            }
            set
            {
                Set(() => NoOfSpares, ref _noOfSpares, value);
            }
        }

        string _systemAreaId;
        public string SystemAreaId
        {
            get
            {
                return _systemAreaId;
            }
            set
            {
                Set(() => SystemAreaId, ref _systemAreaId, value);
            }
        }

        VibrationParamterAddEditCollection _vibrationList;
        public VibrationParamterAddEditCollection VibrationList
        {
            get
            {
                return _vibrationList;
            }
            set
            {
                Set(() => VibrationList, ref _vibrationList, value);
            }
        }

        ConditionalJobAddEditViewModel _conditionJobList;
        public ConditionalJobAddEditViewModel ConditionJobList
        {
            get
            {
                return _conditionJobList;
            }
            set
            {
                Set(() => ConditionJobList, ref _conditionJobList, value);
            }
        }

        SpecialisedObservableCollection<CBMTaskConditionViewModel> _cBMStandardList;
        public SpecialisedObservableCollection<CBMTaskConditionViewModel> CBMStandardList
        {
            get
            {
                return _cBMStandardList;
            }
            set
            {
                Set(() => CBMStandardList, ref _cBMStandardList, value);
            }
        }

        ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        List<Lookup> _counterBasedList;
        public List<Lookup> CounterBasedList
        {
            get
            {
                return _counterBasedList;
            }
            set
            {
                Set(() => CounterBasedList, ref _counterBasedList, value);
            }
        }

        List<Lookup> _calendarBasedList;
        public List<Lookup> CalendarBasedList
        {
            get
            {
                return _calendarBasedList;
            }
            set
            {
                Set(() => CalendarBasedList, ref _calendarBasedList, value);
            }
        }

        Lookup _selectedCounter;
        public Lookup SelectedCounter
        {
            get
            {
                return _selectedCounter;
            }
            set
            {
                Set(() => SelectedCounter, ref _selectedCounter, value);
            }
        }

        Lookup _selectedCalendar;
        public Lookup SelectedCalendar
        {
            get
            {
                return _selectedCalendar;
            }
            set
            {
                Set(() => SelectedCalendar, ref _selectedCalendar, value);
            }
        }

        SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get
            {
                return _jobIntervalTypeList;
            }
            set
            {
                Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value);
            }
        }

        string _descriptionOfEvent;
        /// <summary>
        /// On a real change the event-description hook runs first and values-changed second.
        /// Listeners to values-changed therefore see state after OnEventDescriptionChanged has
        /// finished.
        /// </summary>
        public string DescriptionOfEvent
        {
            get
            {
                return _descriptionOfEvent;
            }
            set
            {
                if(Set(() => DescriptionOfEvent, ref _descriptionOfEvent, value))
                {
                    OnEventDescriptionChanged();
                    RaiseValuesChanged();
                }
            }
        }

        bool _isCounterBased;
		public bool IsCounterBased {
            get
            {
                return _isCounterBased;
            }
            set
            {
                Set(() => IsCounterBased, ref _isCounterBased, value);
            }
        }

        bool _isCalendarBased;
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

        bool _isCalendarVsSingleCounter;
        /// <summary>
        /// Interval-mode flags (counter, calendar, calendar versus single counter, multiple
        /// counters, running-hours range) are independent booleans. None of these setters clears
        /// the others, so more than one can be true at once.
        /// </summary>
        public bool IsCalendarVsSingleCounter
        {
            get
            {
                return _isCalendarVsSingleCounter;
            }
            set
            {
                Set(() => IsCalendarVsSingleCounter, ref _isCalendarVsSingleCounter, value);
            }
        }

        bool _isMultipleCounter;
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

        bool _isRunningHoursRange;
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

        bool _isDecriptionOfEventVisible;
        public bool IsDecriptionOfEventVisible
        {
            get
            {
                return _isDecriptionOfEventVisible;
            }
            set
            {
                Set(() => IsDecriptionOfEventVisible, ref _isDecriptionOfEventVisible, value);
            }
        }

        int? _counter;
        /// <summary>
        /// Nullable so that "no counter entered" (null) stays distinct from zero. Only a real
        /// change runs OnCounterChanged, and then values-changed.
        /// </summary>
        public int? Counter
        {
            get
            {
                return _counter;
            }
            set
            {
                if (Set(() => Counter, ref _counter, value))
                {
                    OnCounterChanged();
                    RaiseValuesChanged();
                }
            }
        }

        int? _calendar;
        /// <summary>
        /// Same order as Counter: OnCalendarChanged runs before RaiseValuesChanged, and only when
        /// the value differs.
        /// </summary>
        public int? Calendar
        {
            get
            {
                return _calendar;
            }
            set
            {
                if (Set(() => Calendar, ref _calendar, value))
                {
                    OnCalendarChanged();
                    RaiseValuesChanged();
                }
            }
        }

		int? _runningHoursFromValue;
		/// <summary>
		/// Lower end of a running-hours range. Each change runs OnRunningHoursFromValueChanged and
		/// then values-changed. This setter does not compare it with RunningHoursToValue, so the
		/// from value can exceed the to value.
		/// </summary>
		public int? RunningHoursFromValue {
            get
            {
                return _runningHoursFromValue;
            }
            set
            {
                if (Set(() => RunningHoursFromValue, ref _runningHoursFromValue, value))
                {
                    OnRunningHoursFromValueChanged();
                    RaiseValuesChanged();
                }
            }
        }

		int? _runningHoursToValue;
		/// <summary>
		/// Upper end of the range, handled the same way through OnRunningHoursToValueChanged.
		/// </summary>
		public int? RunningHoursToValue {
            get
            {
                return _runningHoursToValue;
            }
            set
            {
                if (Set(() => RunningHoursToValue, ref _runningHoursToValue, value))
                {
                    OnRunningHoursToValueChanged();
                    RaiseValuesChanged();
                }
            }
        }

        int? _runningHoursValue;
        /// <summary>
        /// Single running-hours value, separate from the from/to pair. It runs
        /// OnRunningHoursValueChanged and then values-changed on a real change.
        /// </summary>
        public int? RunningHoursValue
        {
            get
            {
                return _runningHoursValue;
            }
            set
            {
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value))
                {
                    OnRunningHoursValueChanged();
                    RaiseValuesChanged();
                }
            }
        }

        /// <summary>
        /// Nullable backing values for revolutions and events, so null means no value entered
        /// rather than zero. No property in these declarations wraps them.
        /// </summary>
        int? _revolutionValue;
        int? _eventsValue;
        /// <summary>
        /// Backing field for the chosen job interval type. It holds an item of the
        /// MaintenanceAttributeLookup kind, the same item type JobIntervalTypeList exposes.
        /// </summary>
        MaintenanceAttributeLookup _selectedJobIntervalType;
		bool _isScheduleTaskCritical;
		#endregion

		#region Private Members

		/// <summary>
		/// Approver state that the IsApproverRequired setter resets. _approverRankId is cleared
		/// there without going through a setter, which is why that setter raises the ApproverRankId
		/// notification itself.
		/// </summary>
		string _approverRankId;
		/// <summary>
		/// Starts false and is set to true when the approver requirement is switched off. Nothing
		/// in these declarations sets it back to false.
		/// </summary>
		bool isApproverInitialReset = false;
		string _previousApproverId;
		/// <summary>
		/// Last standard id for which SelectedStandardId requested condition values. It stops a
		/// repeat fetch for the same standard even when Set reports a change.
		/// </summary>
		string _previousStandardId;

		string _previousJobClassId;
		#endregion

		string _jobClassId;
		bool _isCbmTask;
		string _cbmTaskId;
		/// <summary>
		/// The list's element type is written with its full namespace,
		/// EvraTo.Framework.Common.Module.ViewModelBase.CBMTaskConditionViewModel.
		/// </summary>
		List<EvraTo.Framework.Common.Module.ViewModelBase.CBMTaskConditionViewModel> _fluidAnalysisThresholdValues;

		/// <summary>
		/// Two separate booleans rather than one flag. Nothing in these declarations keeps them
		/// opposite, so both can be true or both false.
		/// </summary>
		bool _externalContractorRequired;
		bool _externalContractorNotRequired;

		private bool _isJobCopied;
        #region Comamnds
        /// <summary>
        /// MvvmLight RelayCommand fields. Nothing in these declarations creates them, so each stays
        /// null until assigned.
        /// </summary>
        RelayCommand _viewImagesCommand;
        RelayCommand _addResourceMappingCommand;
        RelayCommand _addImageCommand;
        RelayCommand _eddImageCommand;
        RelayCommand _getFuelParamterListCommand;
        RelayCommand _editCBMStandardsCommand;
        RelayCommand _downloadImageCommand;
        #endregion
      }
}
