/*
 * Holds the editable state of one scheduled maintenance task for binding, wrapping a ScheduleTask
 * entity and adding interval, due-date, responsibility, contractor, approver, image and
 * resource-list values around it. Edits arrive through property setters that store the value with
 * Set and, only when Set reports a change, run a property-specific handler, mark the task dirty
 * with AddIsDirty or AddConditionalIsDirty, and call RaiseValuesChanged, in that order.
 * NextDueDate reads and writes the wrapped Entity directly, while most other values live in
 * private backing fields. A few setters copy their value on to another property, namely
 * ResponsibleRank and ResponsibleRankId, LastCompleteDate, IsCritical and GoThroughControlOfWork.
 * Listeners learn of changes through property change notifications and through the public Action
 * fields.
 */
#region Imports

using System;
using System.Collections.Generic;
using System.Windows.Media;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.ViewModel;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        #region Public Members

        private bool _isPendingJob;

        #endregion

        #region Events

        /// <summary>
        /// The four Action members are public delegate fields, not C# events. A subscriber can
        /// therefore replace the whole delegate by plain assignment as well as add to it with +=,
        /// and any code holding the object can invoke them directly.
        /// </summary>
        public Action ExtraInfoValueChanged;
        public Action ValuesChanged;
        public Action OnDataLoadComplete;
        public Action OnPropertiesChanged;

        #endregion

        #region Private Property Members

        private DateTime? _previousNextDueDate;

        private bool _isRoundsJob;

        private bool _isCertificatesJob;

        private bool _isCompletionRunningHours;

        private bool _isCompletionRevolution;

        private bool _isCompletionEvents;

        private bool _isCbmTask;

        private bool isApproverInitialReset;

        private string _previousApproverId;

        private bool _isAnOilJob;

        private string _previousStandardId;

        /// <summary>
        /// The explicit false initializer matches the default value of a bool field, so it changes
        /// nothing at run time.
        /// </summary>
        private bool _isJobListLoaded = false;

        #endregion

        #region Public Propety members

        private string _jobSurveyCode;

        public string JobSurveyCode
        {
            get => _jobSurveyCode;
            // SetExtraInfoValue runs before the dirty marking and RaiseValuesChanged, so it has
            // done its work before listeners hear of the change. ExternalContractorRequired and
            // ExternalContractorNotRequired use the same three steps. These three setters use
            // AddConditionalIsDirty, whereas the interval values further down use the
            // unconditional AddIsDirty.
            set
            {
                // The follow-up calls run only when Set reports a change, so assigning the same
                // code again does nothing beyond Set itself.
                if (Set(() => JobSurveyCode, ref _jobSurveyCode, value))
                {
                    SetExtraInfoValue();
                    AddConditionalIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        /// <summary>
        /// The flags from here down to CbmTaskId only store their value and notify. Their setters
        /// call no handler, do not mark the task dirty and do not call RaiseValuesChanged.
        /// </summary>
        private bool _canUpdateIntervalType;

        public bool CanUpdateIntervalType
        {
            get => _canUpdateIntervalType;
            set
            {
                Set(() => CanUpdateIntervalType, ref _canUpdateIntervalType, value);
            }
        }

        private bool _isTriggeredJob;

        public bool IsTriggeredJob
        {
            get => _isTriggeredJob;
            set
            {
                Set(() => IsTriggeredJob, ref _isTriggeredJob, value);
            }
        }

        private bool _isNextDueDateVisible;

        public bool IsNextDueDateVisible
        {
            get => _isNextDueDateVisible;
            set
            {
                Set(() => IsNextDueDateVisible, ref _isNextDueDateVisible, value);
            }
        }

        private bool _isNextIntervalTypeVisible;

        public bool IsNextIntervalTypeVisible
        {
            get => _isNextIntervalTypeVisible;
            set
            {
                Set(() => IsNextIntervalTypeVisible, ref _isNextIntervalTypeVisible, value);
            }
        }

        private bool _isNextDueDateEnabled;

        public bool IsNextDueDateEnabled
        {
            get => _isNextDueDateEnabled;
            set
            {
                Set(() => IsNextDueDateEnabled, ref _isNextDueDateEnabled, value);
            }
        }

        private string _cbmTaskId;

        /// <summary>
        /// This property holds the CBMTask Id of the scheduleTask
        /// </summary>
        public string CbmTaskId
        {
            get => _cbmTaskId;
            set
            {
                Set(() => CbmTaskId, ref _cbmTaskId, value);
            }
        }

        private BaseScrollItem<SearchCrewRankResponse> _selectedResponsibility;

        public BaseScrollItem<SearchCrewRankResponse> SelectedResponsibility
        {
            get => _selectedResponsibility;
            set
            {
                if (Set(() => SelectedResponsibility, ref _selectedResponsibility, value))
                {
                    // A selected item copies its RankDescription into ResponsibleRank and its
                    // RankId into ResponsibleRankId. A null selection, or an item whose Entity is
                    // null, sets both to null, so the pair never keeps a rank that is no longer
                    // selected.
                    if (value != null && value.Entity != null)
                    {
                        this.ResponsibleRank = value.Entity.RankDescription;
                        ResponsibleRankId = value.Entity.RankId;
                    }
                    else
                    {
                        ResponsibleRank = null;
                        ResponsibleRankId = null;
                    }

                    // Dirty marking and RaiseValuesChanged come after both rank values are
                    // written, so a listener reading them sees the new pair. This setter uses the
                    // unconditional AddIsDirty, unlike JobSurveyCode.
                    AddIsDirty();
                    RaiseValuesChanged();

                }
            }
        }

        /// <summary>
        /// The backing field _vesselId is declared further down. This setter only stores the value
        /// and notifies, without marking the task dirty.
        /// </summary>
        public string VesselId
        {
            get => _vesselId;
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        private bool _isInViewMode;

        public bool IsInViewMode
        {
            get => _isInViewMode;
            set
            {
                Set(() => IsInViewMode, ref _isInViewMode, value);
            }
        }

        private bool _canUpdateIntervalValues;

        public bool CanUpdateIntervalValues
        {
            get => _canUpdateIntervalValues;
            set
            {
                Set(() => CanUpdateIntervalValues, ref _canUpdateIntervalValues, value);
            }
        }

        /// <summary>
        /// This is a plain public field, not a property. Writing it raises no property change
        /// notification, and WPF bindings cannot target a field.
        /// </summary>
        public bool IsValidateParemeter;

        /// <summary>
        /// Being nullable, this value can be null as well as true or false, so code reading it has
        /// to handle all three.
        /// </summary>
        private bool? _isValidScheduleTask;

        public bool? IsValidScheduleTask
        {
            get => _isValidScheduleTask;
            set
            {
                Set(() => IsValidScheduleTask, ref _isValidScheduleTask, value);
            }
        }

        private string _systemAreaId;

        public string SystemAreaId
        {
            get => _systemAreaId;
            set
            {
                Set(() => SystemAreaId, ref _systemAreaId, value);
            }
        }

        private string _vesselId;

        private bool _hasRescheduleRequest;

        /// <summary>
        /// This is a read-only, expression-bodied property over a private field. Only the class can
        /// change _hasRescheduleRequest, and a binding sees the change only if the class raises a
        /// notification for this name itself. IsInRangeWorkOrder below follows the same pattern.
        /// </summary>
        public bool HasRescheduleRequest => _hasRescheduleRequest;


        private string _rescheduleImportantNote;

        public string RescheduleImportantNote
        {
            get => _rescheduleImportantNote;
            set
            {
                Set(() => RescheduleImportantNote, ref _rescheduleImportantNote, value);
            }
        }

        private bool _isInRangeWorkOrder;
        public bool IsInRangeWorkOrder => _isInRangeWorkOrder;

        private bool _isCalendarRange;
        public bool IsCalendarRange
        {
            get => _isCalendarRange;
            set
            {
                Set(() => IsCalendarRange, ref _isCalendarRange, value);
            }
        }

        private int? _calendarFromValue;
        /// <summary>
        /// CalendarFromValue and CalendarToValue run their specific handler first, then AddIsDirty,
        /// then RaiseValuesChanged, and only on a real change. Calendar, Counter,
        /// DescriptionOfEvent and the running hours, revolution and event values below use the same
        /// order. Their handlers therefore run before the task is marked dirty.
        /// </summary>
        public int? CalendarFromValue
        {
            get => _calendarFromValue;
            set
            {
                if (Set(() => CalendarFromValue, ref _calendarFromValue, value))
                {
                    OnCalendarFromValueChanged();
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private int? _calendarToValue;
        public int? CalendarToValue
        {
            get => _calendarToValue;
            set
            {
                if (Set(() => CalendarToValue, ref _calendarToValue, value))
                {
                    OnCalendarToValueChanged();
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _intervalTypes;

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> IntervalTypes
        {
            get => _intervalTypes;
            set
            {
                Set(() => IntervalTypes, ref _intervalTypes, value);
            }
        }

        private bool _isApproverRequired;

        public bool IsApproverRequired
        {
            get => _isApproverRequired;
            set
            {
                // Only a real change calls OnIsApproverRequiredChanged. Unlike most editable
                // values in this class, this setter neither marks the task dirty nor calls
                // RaiseValuesChanged itself.
                if (Set(() => IsApproverRequired, ref _isApproverRequired, value))
                {
                    OnIsApproverRequiredChanged();
                }

            }
        }

        private MarineRankLookupControlViewModel _rankLookup;

        public MarineRankLookupControlViewModel RankLookup
        {
            get => _rankLookup;
            set
            {
                Set(() => RankLookup, ref _rankLookup, value);
            }
        }

        private SpecialisedObservableCollection<Lookup> _approversList;

        public SpecialisedObservableCollection<Lookup> ApproversList
        {
            get => _approversList;
            set
            {
                Set(() => ApproversList, ref _approversList, value);
            }
        }
        private DateTime? _lastCompletedDate;
        public DateTime? LastCompletedDate
        {
            get => _lastCompletedDate;
            set
            {
                if (Set(() => LastCompletedDate, ref _lastCompletedDate, value))
                {
                    // A new date is copied into LastCompleteDate, and this branch does no dirty
                    // marking or RaiseValuesChanged of its own. Only clearing the date does both
                    // here. For example, setting date D stores D in both properties.
                    if (value.HasValue)
                    {
                        LastCompleteDate = LastCompletedDate.Value;
                    }
                    else
                    {
                        // Clearing does not reset LastCompleteDate. After setting D and then null,
                        // LastCompletedDate is null while LastCompleteDate still holds D.
                        AddIsDirty();
                        RaiseValuesChanged();
                    }
                }
            }
        }

        private List<Lookup> _calendarBasedList;

        /// <summary>
        /// CalendarBasedList and CounterBasedList are plain List&lt;T&gt; values, which raise no
        /// collection change notifications. Bindings see a replacement of the whole list through
        /// the setter, but not items added to or removed from the existing list.
        /// </summary>
        public List<Lookup> CalendarBasedList
        {
            get => _calendarBasedList;
            set
            {
                Set(() => CalendarBasedList, ref _calendarBasedList, value);
            }
        }

        private List<Lookup> _counterBasedList;

        public List<Lookup> CounterBasedList
        {
            get => _counterBasedList;
            set
            {
                Set(() => CounterBasedList, ref _counterBasedList, value);
            }
        }

        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get => _jobIntervalTypeList;
            set
            {
                Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value);
            }
        }

        private MaintenanceAttributeLookup _selectedJobInterval;

        public MaintenanceAttributeLookup SelectedJobInterval
        {
            get => _selectedJobInterval;
            set
            {
                // OnSelectedJobIntervalChanged runs while _isInitialIntervalLoad still holds its
                // earlier value. The flag is cleared only afterwards, so the handler can see
                // whether this is the first selection change. Every later change sees false.
                if (Set(() => SelectedJobInterval, ref _selectedJobInterval, value))
                {
                    OnSelectedJobIntervalChanged();
                    _isInitialIntervalLoad = false;
                }
            }
        }

        /// <summary>
        /// The mode flags from here to IsRunningHoursRange only store their value and notify. None
        /// of their setters changes another flag, so the code that sets them decides which
        /// combination holds.
        /// </summary>
        private bool _isCalendarBased;

        public bool IsCalendarBased
        {
            get => _isCalendarBased;
            set
            {
                Set(() => IsCalendarBased, ref _isCalendarBased, value);
            }
        }

        private bool _isCounterBased;

        public bool IsCounterBased
        {
            get => _isCounterBased;
            set
            {
                Set(() => IsCounterBased, ref _isCounterBased, value);
            }
        }

        private bool _isMultipleCounter;

        public bool IsMultipleCounter
        {
            get => _isMultipleCounter;
            set
            {
                Set(() => IsMultipleCounter, ref _isMultipleCounter, value);
            }
        }

        private bool _isCalendarVsSingleCounter;

        public bool IsCalendarVsSingleCounter
        {
            get => _isCalendarVsSingleCounter;
            set
            {
                Set(() => IsCalendarVsSingleCounter, ref _isCalendarVsSingleCounter, value);
            }
        }

        private bool _isRunningHoursRange;

        public bool IsRunningHoursRange
        {
            get => _isRunningHoursRange;
            set
            {
                Set(() => IsRunningHoursRange, ref _isRunningHoursRange, value);
            }
        }

        private int? _calendar;

        public int? Calendar
        {
            get => _calendar;
            set
            {
                if (Set(() => Calendar, ref _calendar, value))
                {
                    OnCalendarChanged();
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private Lookup _selectedCounter;

        public Lookup SelectedCounter
        {
            get => _selectedCounter;
            set
            {
                // On a real change, SelectedCounter and SelectedCalendar only call their handlers.
                // The setters themselves neither mark the task dirty nor call RaiseValuesChanged,
                // unlike Calendar and Counter.
                if (Set(() => SelectedCounter, ref _selectedCounter, value))
                {
                    OnSelectedCounterChanged();
                }
            }
        }

        private Lookup _selectedCalendar;

        public Lookup SelectedCalendar
        {
            get => _selectedCalendar;
            set
            {
                if (Set(() => SelectedCalendar, ref _selectedCalendar, value))
                {
                    OnSelectedCalendarChanged();
                }
            }
        }

        private int? _counter;

        public int? Counter
        {
            get => _counter;
            set
            {
                if (Set(() => Counter, ref _counter, value))
                {
                    OnCounterChanged();
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private string _descriptionOfEvent;

        public string DescriptionOfEvent
        {
            get => _descriptionOfEvent;
            set
            {
                if (Set(() => DescriptionOfEvent, ref _descriptionOfEvent, value))
                {
                    OnEventDescriptionChanged();
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private bool _isDecriptionOfEventVisible;

        public bool IsDecriptionOfEventVisible
        {
            get => _isDecriptionOfEventVisible;
            set
            {
                Set(() => IsDecriptionOfEventVisible, ref _isDecriptionOfEventVisible, value);
            }
        }

        private int? _runningHoursValue;

        public int? RunningHoursValue
        {
            get => _runningHoursValue;
            set
            {
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value))
                {
                    OnRunningHoursValueChanged();
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private int? _revolutionValue;

        public int? RevolutionValue
        {
            get => _revolutionValue;
            set
            {
                if (Set(() => RevolutionValue, ref _revolutionValue, value))
                {
                    OnRevolutionValueChanged();
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private int? _runningHoursFromValue;

        public int? RunningHoursFromValue
        {
            get => _runningHoursFromValue;
            set
            {
                if (Set(() => RunningHoursFromValue, ref _runningHoursFromValue, value))
                {
                    OnRunningHoursFromValueChanged();
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private int? _runningHoursToValue;

        public int? RunningHoursToValue
        {
            get => _runningHoursToValue;
            set
            {
                if (Set(() => RunningHoursToValue, ref _runningHoursToValue, value))
                {
                    OnRunningHoursToValueChanged();
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private int? _eventsValue;

        public int? EventsValue
        {
            get => _eventsValue;
            set
            {
                if (Set(() => EventsValue, ref _eventsValue, value))
                {
                    OnEventsValueChanged();
                    AddIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private bool _isRunningHoursVisible;

        public bool IsRunningHoursVisible
        {
            get => _isRunningHoursVisible;
            set
            {
                Set(() => IsRunningHoursVisible, ref _isRunningHoursVisible, value);
            }
        }

        private bool _isRevolutionVisible;

        public bool IsRevolutionVisible
        {
            get => _isRevolutionVisible;
            set
            {
                Set(() => IsRevolutionVisible, ref _isRevolutionVisible, value);
            }
        }

        private bool _isEventsVisible;

        public bool IsEventsVisible
        {
            get => _isEventsVisible;
            set
            {
                Set(() => IsEventsVisible, ref _isEventsVisible, value);
            }
        }

        public DateTime? NextDueDate
        {
            // The getter reads straight from the wrapped Entity rather than from a backing field.
            // When there is no Entity, the date reads as null.
            get { return (Entity == null ? null : Entity.NextDueDate); }
            set
            {
                // Without an Entity the assignment is dropped entirely: nothing is stored, nothing
                // is marked dirty and no notification is raised.
                if (Entity != null)
                {
                    // The changing hook receives the value by ref before the comparison. It can
                    // therefore replace the incoming date, and the replaced value is the one that
                    // gets compared and stored.
                    OnNextDueDateChanging(ref value);

                    // object.Equals boxes both nullable dates. Two nulls count as equal, and two
                    // dates count as equal only when their ticks match, since DateTime equality
                    // ignores Kind. Equal values skip storing, AddConditionalIsDirty and
                    // OnNextDueDateChanged.
                    if (!object.Equals(Entity.NextDueDate, value))
                    {
                        Entity.NextDueDate = value;
                        AddConditionalIsDirty();

                        OnNextDueDateChanged();
                    }

                    // The notification is raised even when nothing was stored, so a bound control
                    // re-reads the getter and shows the Entity's date. This covers a value the
                    // hook replaced or one that was already equal.
                    RaisePropertyChanged(() => NextDueDate);
                }
            }
        }

        private string _nextDueDateIntervalType;

        /// <summary>
        /// Each read copies Entity.NextDueDateIntervalType into the backing field and returns it,
        /// so the field only mirrors the last read. Unlike NextDueDate, this getter does not check
        /// for a null Entity and needs one to be set.
        /// </summary>
        public string NextDueDateIntervalType => _nextDueDateIntervalType = Entity.NextDueDateIntervalType;

        private bool _isScheduleTaskCritical;

        public bool IsScheduleTaskCritical
        {
            get => _isScheduleTaskCritical;
            set
            {
                if (Set(() => IsScheduleTaskCritical, ref _isScheduleTaskCritical, value))
                {
                    // A change is mirrored into IsCritical and announced through
                    // RaiseValuesChanged. This setter does not itself mark the task dirty.
                    IsCritical = value;
                    RaiseValuesChanged();
                }
            }
        }

        private bool _externalContractorRequired;

        public bool ExternalContractorRequired
        {
            get => _externalContractorRequired;
            set
            {
                if (Set(() => ExternalContractorRequired, ref _externalContractorRequired, value))
                {
                    SetExtraInfoValue();
                    AddConditionalIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private bool _externalContractorNotRequired;

        /// <summary>
        /// The two contractor flags are stored independently, and setting one does not change the
        /// other. Each change still reruns SetExtraInfoValue, so both flags feed the same extra
        /// info step.
        /// </summary>
        public bool ExternalContractorNotRequired
        {
            get => _externalContractorNotRequired;
            set
            {
                if (Set(() => ExternalContractorNotRequired, ref _externalContractorNotRequired, value))
                {
                    SetExtraInfoValue();
                    AddConditionalIsDirty();
                    RaiseValuesChanged();
                }
            }
        }

        private string _vesselName;

        public string VesselName
        {
            get => _vesselName;
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        private bool _isViewRescheduleHistoryVisible;

        public bool IsViewRescheduleHistoryVisible => _isViewRescheduleHistoryVisible;

        private bool _applicableForControlOfWork;

        public bool ApplicableForControlOfWork
        {
            get => _applicableForControlOfWork;
            set
            {
                if (Set(() => ApplicableForControlOfWork, ref _applicableForControlOfWork, value))
                {
                    // Each change is copied into GoThroughControlOfWork. Switching from false to
                    // true sets it to true, and switching back sets it to false, overwriting
                    // whatever GoThroughControlOfWork held before.
                    GoThroughControlOfWork = value;
                }
            }
        }

        private bool _canUpdateGoThroughControlOfWork;

        /// <summary>
        /// The CanUpdate flags here are read-only properties over private fields. They change only
        /// from inside the class, and a view learns of a change only through a notification raised
        /// for that name.
        /// </summary>
        public bool CanUpdateGoThroughControlOfWork => _canUpdateGoThroughControlOfWork;

        private bool _canUpdateCriticalFlag;

        public bool CanUpdateCriticalFlag => _canUpdateCriticalFlag;

        private bool _canUpdateLastScheduleTaskCounterReading;

        public bool CanUpdateLastScheduleTaskCounterReading => _canUpdateLastScheduleTaskCounterReading;

        /// <summary>
        /// StaffList, ThirdPartyList, SparesList and MappedCertificatesList are replaced as whole
        /// objects. Their setters notify on replacement but do not mark the task dirty.
        /// </summary>
        private StaffCollectionViewModel _staffList;

        public StaffCollectionViewModel StaffList
        {
            get => _staffList;
            set
            {
                Set(() => StaffList, ref _staffList, value);
            }
        }

        private ThirdPartyCollectionViewModel _thirdPartyList;

        public ThirdPartyCollectionViewModel ThirdPartyList
        {
            get => _thirdPartyList;
            set
            {
                Set(() => ThirdPartyList, ref _thirdPartyList, value);
            }
        }

        private RequiredSparesCollectionViewModel _sparesList;

        public RequiredSparesCollectionViewModel SparesList
        {
            get => _sparesList;
            set
            {
                Set(() => SparesList, ref _sparesList, value);
            }
        }

        private MappedCertificatesWithJobCollectionViewModel _mappedCertificatesList;

        public MappedCertificatesWithJobCollectionViewModel MappedCertificatesList
        {
            get => _mappedCertificatesList;
            set
            {
                Set(() => MappedCertificatesList, ref _mappedCertificatesList, value);
            }
        }

        public bool IsStaffListVisible
        {
            get => _isStaffListVisible;
            set
            {
                Set(() => IsStaffListVisible, ref _isStaffListVisible, value);
            }
        }

        private bool _isThirdPartyListVisible;

        public bool IsThirdPartyListVisible
        {
            get => _isThirdPartyListVisible;
            set
            {
                Set(() => IsThirdPartyListVisible, ref _isThirdPartyListVisible, value);
            }
        }

        private string _componentImageName;
        /// <summary>
        /// This property only stores the value and notifies; it does not mark the task dirty or
        /// call RaiseValuesChanged.
        /// </summary>
        public string ComponentImageName { get => _componentImageName; set => Set(() => ComponentImageName, ref _componentImageName, value); }

        private bool _isCbmEdit;

        private ConditionalJobAddEditViewModel _conditionJobList;

        private SpecialisedObservableCollection<CBMTaskConditionViewModel> _cBMStandardList;

        private bool _isLoaded = false;

        /// <summary>
        /// This field is created together with the view model, so it is never null while the object
        /// exists. The other reference fields declared here without initializers start out null.
        /// </summary>
        private ProgressIndicator _progress = new ProgressIndicator();

        private string _previousImageEttId;

        private string _previousImageId;

        private bool _isImageChanged;

        /// <summary>
        /// This field is typed with ImageSource from System.Windows.Media, which is why that WPF
        /// namespace is imported.
        /// </summary>
        private ImageSource _componentImageSource;

        private string _imagePath;

        private DocumentDetailCollectionViewModel _items;

        private DocumentDetail _previousComponentImage;

        private SpecialisedObservableCollection<JobsToTriggerViewModel> _jobList;

        private string _selectedStandardId;

        private VibrationParamterAddEditCollection _vibrationList;

        private FuelOilSourceCollectionViewModel _oilParameterList;

        private List<MaintenanceAttributeLookupViewModel> _oilSourceList;

        private OilGradeTypeLookupControlViewModel _oilGradeTypeLookup;

        private SpecialisedObservableCollection<Lookup> _analyseByCompanyList;

        private string _selectedOilSourceId;

        private string _selectedAnalyseCompanyId;

        private BaseScrollItem<Lookup> _selectedOilGrade;

        private bool _hasExtraInfoChanged;

        private BaseStackMeasurementCollection _standardThresholdList;

        private List<CBMTaskConditionViewModel> _fluidAnalysisThresholdValues;

        private FuelOilSourceCollectionViewModel _parameterList;

        private string _selectedParameterAnalysisTaskTemplateId;

        private SpecialisedObservableCollection<ParameterGenericColumn> _columns;

        private Lookup _selectedDepartment;

        #endregion

        #region Command Handlers

        /// <summary>
        /// Although they sit in the Command Handlers region, _isSelected and _isEnabled are plain
        /// bool flags, not commands.
        /// </summary>
        private bool _isSelected;

        private bool _isEnabled;

        /// <summary>
        /// These fields use the fully qualified GalaSoft.MvvmLight.Command.RelayCommand type
        /// because no using directive imports that namespace. Each field starts as null.
        /// </summary>
        private GalaSoft.MvvmLight.Command.RelayCommand _editImageCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _downloadImageCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _addImageCommand;

        private GalaSoft.MvvmLight.Command.RelayCommand _addResourceMappingCommand;

        private GalaSoft.MvvmLight.Command.RelayCommand _addThirdPartyDetailsCommand;

        private GalaSoft.MvvmLight.Command.RelayCommand _viewComponentCommand;

        private GalaSoft.MvvmLight.Command.RelayCommand _navigateRescheduleHistoryCommand;

        private GalaSoft.MvvmLight.Command.RelayCommand _showThirdPartyListCommand;

        private GalaSoft.MvvmLight.Command.RelayCommand _showStaffListCommand;

        #endregion
    }
}
