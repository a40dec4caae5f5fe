/*
 * Presents and edits the scheduling details of one planned-maintenance job, held in a
 * MaintenanceJobViewModel passed in by the caller, as a "Job Details" tab. Construction sets up
 * the description, the attachments and the permit visibility. Refresh then starts four independent
 * lookups, and as each completes it fills its dropdown collections and restores selections from
 * the job. Once the interval and schedule lists arrive, the job-type cascade settles certificate
 * and CBM status, filters the allowed interval types, and writes JSA, rounds, indication type and
 * schedule basis back onto the shared job. Selecting an interval type maps the job's
 * JobIntervalValue rows into editable numbers and six mode flags, and seeds blank rows when the
 * job has none.
 */
#region Namespaces

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.Marine.VesselEPermit;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using DataConstant = EvraTo.DataServices.Shared.Enumerations;
using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;
using EvraTo.Framework.Resource.PlannedMaintenance;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AwaitingGroupTechnicalApproval
{
    public class ReviewRequestJobDetailTabModel : TabItemViewModel
    {
        #region Fields

        /// <summary>
        /// Starts true and is cleared at the end of the first OnSelectedJobTypeChanged pass. While
        /// it is true, the certificate branch of that method leaves IsRoundsJob as loaded.
        /// </summary>
        private bool _onInitialCertificateLoad = true;
        /// <summary>
        /// Set only by SetCertificateSelection from SelectedJobType. SetIntervalTypes,
        /// CheckIsJsaRequired, SetRoundsJobValue and GetIndicationTypeId then read it, and it keeps
        /// the value from the last cascade until the next one.
        /// </summary>
        private bool _isCertificateSelected;
        /// <summary>
        /// The component, work order and request ids are kept only to be passed unchanged to the
        /// change-details navigation. The request id also decides whether the show-job-detail
        /// button is visible.
        /// </summary>
        private string _componentId;
        private string _workOrderId;
        private string _requestId;
        private bool _isCBMSelected;
        /// <summary>
        /// The job this tab works on. This class reads its ids and flags and writes derived values
        /// such as JobTypeName, JobSubTypeName, CbtId, IsRoundsJob, IndicationtypeId and the
        /// interval rows straight into it.
        /// </summary>
        private MaintenanceJobViewModel _sharedObject;
        private SpecialisedObservableCollection<DataServices.Shared.Contracts.Common.Lookup> _jobTypeList;
        private SpecialisedObservableCollection<DataServices.Shared.Contracts.Common.Lookup> _guidelineTemplateList;
        /// <summary>
        /// Holds the CBM tasks that remain after the filter in GetJobDropDownsBasedOnAttributes.
        /// The selected task is matched from this list by the job's CbtId.
        /// </summary>
        private SpecialisedObservableCollection<CBMTask> _cbmTaskTypeList;
        private CBMTask _selectedCbmTest;
        private DataServices.Shared.Contracts.Common.Lookup _selectedJobType;
        /// <summary>
        /// Every interval-type attribute returned for ScheduleJobIntervalType, ordered by
        /// SortOrder. IntervalTypes holds the subset the current job type allows, while
        /// SetIntervalTypeToCalendar and SetJobDetails search this full list.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        /// <summary>
        /// Schedule-basis attributes returned for JobScheduleBasedOn, ordered by SortOrder.
        /// SetScheduleTypeToCompletionDate looks for the last-completed-date entry here.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _scheduleList;
        /// <summary>
        /// Calendar interval lookups, loaded with GetJobIntervalTypes(true). A job's calendar row
        /// is matched to an entry by comparing the row's PjiId with the entry's Identifier.
        /// </summary>
        private List<DataServices.Shared.Contracts.Common.Lookup> _calendarBasedList;
        private DataServices.Shared.Contracts.Common.Lookup _selectedCalendar;
        private int? _calendarFromValue;
        private int? _calendarToValue;
        /// <summary>
        /// Counter interval lookups, loaded with GetJobIntervalTypes(false). A job's counter row is
        /// matched to an entry through PjiId in the same way.
        /// </summary>
        private List<DataServices.Shared.Contracts.Common.Lookup> _counterBasedList;
        private DataServices.Shared.Contracts.Common.Lookup _selectedGuidelineTemplate;
        private MaintenanceAttributeLookup _selectedJobIntervalType;
        /// <summary>
        /// Holds the schedule-basis attribute id. SetScheduleTypeToCompletionDate writes this field
        /// directly and raises the change itself.
        /// </summary>
        private string _scheduleBasedOnIdentifier;
        /// <summary>
        /// OnSelectedJobIntervalTypeChanged writes all six mode flags together whenever it passes
        /// its null checks. It leaves exactly one flag true, or both IsCalendarBased and
        /// IsMultipleCounter true for multiple counters with calendar, or none true for test rounds
        /// and unrecognised types.
        /// </summary>
        private bool _isCalendarBased;
        private bool _isCounterBased;
        private bool _isCalendarVsSingleCounter;
        private bool _isRunningHoursRange;
        private bool _isMultipleCounter;
        private bool _isCalendarRange;
        private string _guidelineDescription;
        /// <summary>
        /// Interval numbers copied out of the job's JobIntervalValue rows through the backing
        /// fields. Each becomes null when no matching live row exists, except the running-hours,
        /// revolution and events values of the multiple-counter branches, which keep their previous
        /// value.
        /// </summary>
        private int? _calendar;
        private int? _runningHoursFromValue;
        private int? _runningHoursToValue;
        private int? _runningHoursValue;
        private int? _revolutionValue;
        private int? _eventsValue;
        /// <summary>
        /// Reset to false at the start of every interval-type change. Only the two multiple-counter
        /// branches set it to true, and only when a positive events interval is known.
        /// </summary>
        private bool _isDecriptionOfEventVisible;
        private int? _counter;
        private DataServices.Shared.Contracts.Common.Lookup _selectedCounter;
        private string _descriptionOfEvent;
        private DocumentDetailCollectionViewModel _attachments;
        private bool _isRecommendedPermitsVisible;
        private string _standardDescription;
        /// <summary>
        /// The interval types offered for the current job type. SetIntervalTypes replaces this
        /// collection on every job-type cascade rather than editing it in place.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _intervalTypes;
        /// <summary>
        /// Origin-source attributes. GetOriginalSource appends to this collection on each
        /// successful load.
        /// </summary>
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _originalSourceList;
        private string _originSourceId;
        /// <summary>
        /// One wrapper per permit-hierarchy entry, carrying the entry's parent id and name plus an
        /// IsSelected flag seeded from the job's recommended permits.
        /// </summary>
        private SpecialisedObservableCollection<SymptomsWrapper<DataServices.Shared.Contracts.Common.Lookup>> _permitTypeList;
        private SpecialisedObservableCollection<DataServices.Shared.Contracts.Common.Lookup> _selectedPermits;
        /// <summary>
        /// The layout scope names start at the plain calendar name and the
        /// calendar-with-multiple-counter name. Only the calendar-based and the two
        /// multiple-counter interval branches change them afterwards.
        /// </summary>
        private string _calendarSharedScopeSizeName = Constant.CalendarSharedScopeName;
        private string _calendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
        private bool _isVisibleShowJobDetailBtn;
        #endregion

        #region Properties

        /// <summary>
        /// Written by SetCbtId during the job-type cascade. SetIntervalTypes, CheckIsJsaRequired
        /// and SetRoundsJobValue read the backing field rather than this property.
        /// </summary>
        public bool IsCBMSelected
        {
            get { return _isCBMSelected; }
            set { Set(() => IsCBMSelected, ref _isCBMSelected, value); }
        }

        /// <summary>
        /// Replacing the job through this setter does not re-run initialisation or the loads. Each
        /// of those reads whatever object is current at the moment it runs.
        /// </summary>
        public MaintenanceJobViewModel SharedObject
        {
            get
            {
                return _sharedObject;
            }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        public SpecialisedObservableCollection<DataServices.Shared.Contracts.Common.Lookup> JobTypeList
        {
            get
            {
                return _jobTypeList;
            }
            set
            {
                Set(() => JobTypeList, ref _jobTypeList, value);
            }
        }

        public SpecialisedObservableCollection<DataServices.Shared.Contracts.Common.Lookup> GuidelineTemplateList
        {
            get
            {
                return _guidelineTemplateList;
            }
            set
            {
                Set(() => GuidelineTemplateList, ref _guidelineTemplateList, value);
            }
        }

        public SpecialisedObservableCollection<CBMTask> CbmTaskTypeList
        {
            get
            {
                return _cbmTaskTypeList;
            }
            set
            {
                Set(() => CbmTaskTypeList, ref _cbmTaskTypeList, value);
            }
        }

        /// <summary>
        /// The setter only stores the task. JobSubTypeName on the job is updated from it by the
        /// dropdown load and by SetJobTypeName, not here.
        /// </summary>
        public CBMTask SelectedCbmTest
        {
            get
            {
                return _selectedCbmTest;
            }
            set
            {
                Set(() => SelectedCbmTest, ref _selectedCbmTest, value);
            }
        }

        public DataServices.Shared.Contracts.Common.Lookup SelectedJobType
        {
            get
            {
                return _selectedJobType;
            }
            set
            {
                Set(() => SelectedJobType, ref _selectedJobType, value);
                // Setting the job type also writes its long description to the shared job, so
                // SharedObject must be non-null whenever this is assigned.
                SharedObject.JobTypeName = value?.LongDescription;
            }
        }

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

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> ScheduleList
        {
            get
            {
                return _scheduleList;
            }
            set
            {
                Set(() => ScheduleList, ref _scheduleList, value);
            }
        }

        public List<DataServices.Shared.Contracts.Common.Lookup> CalendarBasedList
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

        public DataServices.Shared.Contracts.Common.Lookup SelectedCalendar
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

        public int? CalendarFromValue
        {
            get
            {
                return _calendarFromValue;
            }
            set
            {
                Set(() => CalendarFromValue, ref _calendarFromValue, value);
            }
        }

        public int? CalendarToValue
        {
            get
            {
                return _calendarToValue;
            }
            set
            {
                Set(() => CalendarToValue, ref _calendarToValue, value);
            }
        }

        public List<DataServices.Shared.Contracts.Common.Lookup> CounterBasedList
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

        /// <summary>
        /// The setter does not refresh GuidelineDescription. Only GetSelectedGuidelineDescription,
        /// called from SetJobDetails, copies the template's long description across.
        /// </summary>
        public DataServices.Shared.Contracts.Common.Lookup SelectedGuidelineTemplate
        {
            get
            {
                return _selectedGuidelineTemplate;
            }
            set
            {
                Set(() => SelectedGuidelineTemplate, ref _selectedGuidelineTemplate, value);
            }
        }

        public MaintenanceAttributeLookup SelectedJobIntervalType
        {
            get
            {
                return _selectedJobIntervalType;
            }
            set
            {
                // The interval change handler runs only when Set reports a real change, so
                // assigning the same item again does not add further JobIntervalValue rows.
                if (Set(() => SelectedJobIntervalType, ref _selectedJobIntervalType, value))
                {
                    OnSelectedJobIntervalTypeChanged();
                }
            }
        }

        public string ScheduleBasedOnIdentifier
        {
            get
            {
                return _scheduleBasedOnIdentifier;
            }
            set
            {
                Set(() => ScheduleBasedOnIdentifier, ref _scheduleBasedOnIdentifier, value);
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
                Set(() => IsCalendarVsSingleCounter, ref _isCalendarVsSingleCounter, value);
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

        public bool IsCalendarRange
        {
            get
            {
                return _isCalendarRange;
            }
            set
            {
                Set(() => IsCalendarRange, ref _isCalendarRange, value);
            }
        }

        public string GuidelineDescription
        {
            get
            {
                return _guidelineDescription;
            }
            set
            {
                Set(() => GuidelineDescription, ref _guidelineDescription, value);
            }
        }

        /// <summary>
        /// This setter, like the other interval number setters, only stores the value. Nothing in
        /// this class copies an edited value back into the job's JobIntervalValue rows.
        /// </summary>
        public int? Calendar
        {
            get
            {
                return _calendar;
            }
            set
            {
                Set(() => Calendar, ref _calendar, value);
            }
        }

        public int? RunningHoursFromValue
        {
            get
            {
                return _runningHoursFromValue;
            }
            set
            {
                Set(() => RunningHoursFromValue, ref _runningHoursFromValue, value);
            }
        }

        public int? RunningHoursToValue
        {
            get
            {
                return _runningHoursToValue;
            }
            set
            {
                Set(() => RunningHoursToValue, ref _runningHoursToValue, value);
            }
        }

        public int? RunningHoursValue
        {
            get
            {
                return _runningHoursValue;
            }
            set
            {
                Set(() => RunningHoursValue, ref _runningHoursValue, value);
            }
        }

        public int? RevolutionValue
        {
            get
            {
                return _revolutionValue;
            }
            set
            {
                Set(() => RevolutionValue, ref _revolutionValue, value);
            }
        }

        public int? EventsValue
        {
            get
            {
                return _eventsValue;
            }
            set
            {
                Set(() => EventsValue, ref _eventsValue, value);
            }
        }

        /// <summary>
        /// The interval-type handler switches this among the plain calendar,
        /// calendar-and-multiple-counter and event-description scope names.
        /// </summary>
        public string CalendarSharedScopeSizeName
        {
            get
            {
                return _calendarSharedScopeSizeName;
            }
            set
            {
                Set(() => CalendarSharedScopeSizeName, ref _calendarSharedScopeSizeName, value);
            }
        }

        public string CalendarAndMultipleCounterSharedScopeSizeName
        {
            get
            {
                return _calendarAndMultipleCounterSharedScopeSizeName;
            }
            set
            {
                Set(() => CalendarAndMultipleCounterSharedScopeSizeName, ref _calendarAndMultipleCounterSharedScopeSizeName, value);
            }
        }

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

        public int? Counter
        {
            get
            {
                return _counter;
            }
            set
            {
                Set(() => Counter, ref _counter, value);
            }
        }

        public DataServices.Shared.Contracts.Common.Lookup SelectedCounter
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

        public string DescriptionOfEvent
        {

            get
            {
                return _descriptionOfEvent;
            }

            set
            {
                Set(() => DescriptionOfEvent, ref _descriptionOfEvent, value);
            }
        }

        public DocumentDetailCollectionViewModel Attachments
        {
            get
            {
                return _attachments;
            }

            set
            {
                Set(() => Attachments, ref _attachments, value);
            }
        }

        public bool IsRecommendedPermitsVisible
        {
            get
            {
                return _isRecommendedPermitsVisible;
            }

            set
            {
                Set(() => IsRecommendedPermitsVisible, ref _isRecommendedPermitsVisible, value);
            }
        }

        public string StandardDescription
        {
            get
            {
                return _standardDescription;
            }
            set
            {
                Set(() => StandardDescription, ref _standardDescription, value);
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> IntervalTypes
        {
            get
            {
                return _intervalTypes;
            }
            set
            {
                Set(() => IntervalTypes, ref _intervalTypes, value);
            }
        }

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> OriginalSourceList
        {
            get
            {
                return _originalSourceList;
            }
            set
            {
                Set(() => OriginalSourceList, ref _originalSourceList, value);
            }
        }

        /// <summary>
        /// Set from the job's PJBOriginSource after each origin load, but only when that value is
        /// not blank. Otherwise it keeps its current value.
        /// </summary>
        public string OriginSourceId
        {
            get { return _originSourceId; }
            set
            {
                Set(() => OriginSourceId, ref _originSourceId, value);
            }
        }

        public SpecialisedObservableCollection<SymptomsWrapper<DataServices.Shared.Contracts.Common.Lookup>> PermitTypeList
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
        /// Rebuilt from PermitTypeList by SetSelectedPermits. The collection object is created
        /// once, then cleared and refilled on each rebuild.
        /// </summary>
        public SpecialisedObservableCollection<DataServices.Shared.Contracts.Common.Lookup> SelectedPermits
        {
            get
            {
                return _selectedPermits;
            }
            set
            {
                Set(() => SelectedPermits, ref _selectedPermits, value);
            }
        }
        public bool IsVisibleShowJobDetailBtn
        {
            get
            {
                return _isVisibleShowJobDetailBtn;
            }
            set
            {
                Set(() => IsVisibleShowJobDetailBtn, ref _isVisibleShowJobDetailBtn, value);
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// The command is created on first access and reused after that. Its can-execute check
        /// always returns true.
        /// </summary>
        public RelayCommand ViewChangDetailsCommand => _viewChangDetailsCommand ?? (_viewChangDetailsCommand = new RelayCommand(NavigateViewChangDetail, CanNavigateViewChangDetail));
        private RelayCommand _viewChangDetailsCommand;

        #endregion

        #region Construtor

        /// <summary>
        /// The tab is titled "Job Details". Initialisation, including the attachment refresh, runs
        /// inside the constructor, before any Refresh call.
        /// </summary>
        public ReviewRequestJobDetailTabModel(INavigationContext navigationContext, MaintenanceJobViewModel sharedObject, string componentId, string workOrderId, string requestId) : base(navigationContext, "Job Details", true, false)
        {
            // The fields are assigned before OnInitialised because every initialisation step reads
            // the shared job, and the attachment scope uses its vessel and job ids.
            _sharedObject = sharedObject;
            _componentId = componentId;
            _workOrderId = workOrderId;
            _requestId = requestId;
            // The field is assigned directly, so the change is raised once for bindings that are
            // already attached.
            RaisePropertyChanged(() => SharedObject);
            // The show-job-detail button appears only when the tab is opened without a request id.
            IsVisibleShowJobDetailBtn = string.IsNullOrWhiteSpace(_requestId);
            OnInitialised();
        }
        #endregion

        #region public methods

        /// <summary>
        /// The parameter is not used. Every load depends only on the shared job and the service
        /// layer.
        /// </summary>
        public override void Refresh(object parameter)
        {
            // One token serves all four loads. After a cancellation, each load still runs the code
            // after its catch with whatever it had fetched so far, so selections can be restored
            // against partly loaded lists.
            var token = GetCurrentCancellationToken();
            // The four loads start together and are not awaited here. Each one toggles the busy
            // counter itself and assigns its own properties when it finishes, so the order in
            // which they complete is not fixed.
            var result =
             System.Threading.Tasks.Task.WhenAll(
                         GetJobTypes(token),
                         GetJobDropDownsBasedOnAttributes(token),
                         GetPermitsList(token),
                         GetOriginalSource(token)
                         );
        }

        /// <summary>
        /// Loads the vessel planned-maintenance job types into JobTypeList. It does not pick
        /// SelectedJobType, so the cascade at the end of the dropdown load runs only if a selection
        /// is already in place when that load finishes.
        /// </summary>
        private async System.Threading.Tasks.Task GetJobTypes(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<DataServices.Shared.Contracts.Common.Lookup> jobTypeList = new List<DataServices.Shared.Contracts.Common.Lookup>();
            try
            {
                // A cancelled load leaves the list empty and the previous JobTypeList in place.
                // Other exceptions still propagate after the busy counter is released.
                jobTypeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType(MaintenanceType.VesselPlannedMaintenance, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // An empty or null result never replaces a list that is already loaded.
            if (jobTypeList != null && jobTypeList.Any())
            {
                JobTypeList = new SpecialisedObservableCollection<DataServices.Shared.Contracts.Common.Lookup>(jobTypeList);
            }
        }

        /// <summary>
        /// The five lookups run one after another, so a cancellation part way through keeps the
        /// results already received and leaves the rest at their starting values. Example: if
        /// cancelled during GetCBMTasks, guidelineList is loaded, cbmTypeList stays null, and the
        /// counter, calendar and attribute lists stay empty. Of the lookups, only
        /// GuidelineTemplateList is then replaced.
        /// </summary>
        private async System.Threading.Tasks.Task GetJobDropDownsBasedOnAttributes(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<MaintenanceAttributeLookup> jobAttributeList = new List<MaintenanceAttributeLookup>();
            List<DataServices.Shared.Contracts.Common.Lookup> counterBasedList = new List<DataServices.Shared.Contracts.Common.Lookup>();
            List<DataServices.Shared.Contracts.Common.Lookup> calenderBasedList = new List<DataServices.Shared.Contracts.Common.Lookup>();
            List<DataServices.Shared.Contracts.Common.Lookup> guidelineList = null;
            List<CBMTask> cbmTypeList = null;
            // Both attribute groups are requested in one GetJobAttributes call and split again
            // below by LookupCode.
            List<JobAttributeEnum> lookupCodes = new List<JobAttributeEnum>();
            lookupCodes.Add(JobAttributeEnum.JobScheduleBasedOn);
            lookupCodes.Add(JobAttributeEnum.ScheduleJobIntervalType);
            try
            {
                guidelineList = await VMService.DataService.VesselServiceCoreAPI.GetJobDescriptionGuideline(token);
                cbmTypeList = await VMService.DataService.VesselServiceCoreAPI.GetCBMTasks(token);
                counterBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(false, token);
                calenderBasedList = await VMService.DataService.VesselServiceCoreAPI.GetJobIntervalTypes(true, token);
                jobAttributeList = await VMService.DataService.VesselServiceCoreAPI.GetJobAttributes(lookupCodes, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (cbmTypeList != null)
            {
                // Because && binds tighter than ||, this removes every task whose id is none of
                // the four listed types, and always removes Thermography as well. Example: a list
                // of LubeOilAnalysis, Thermography and one other type keeps only LubeOilAnalysis.
                cbmTypeList.RemoveAll(x => x.CbtId != DataConstant.EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil) &&
                                             x.CbtId != DataConstant.EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ExternalVibrationCheck) &&
                                             x.CbtId != DataConstant.EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ProcessParameterAlarm) &&
                                             x.CbtId != DataConstant.EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.RoundsAlarm) ||    //remove all except these
                                             x.CbtId == DataConstant.EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.ThermographicAnalysis));    //but dont remove this

                // The CBM selection is written to the field and raised by hand, and the chosen
                // task's name is copied to the shared job as its sub-type name.
                CbmTaskTypeList = new SpecialisedObservableCollection<CBMTask>(NavigationContext, cbmTypeList);
                if (CbmTaskTypeList.Any())
                {
                    // When CbtId matches no remaining task, SelectedCbmTest becomes null and the
                    // sub-type name is cleared.
                    _selectedCbmTest = _cbmTaskTypeList.FirstOrDefault(cbmType => cbmType.CbtId == SharedObject.CbtId);
                    SharedObject.JobSubTypeName = _selectedCbmTest?.TaskName;
                    RaisePropertyChanged(() => SelectedCbmTest);
                }
            }
            if (guidelineList != null && guidelineList.Any())
            {
                GuidelineTemplateList = new SpecialisedObservableCollection<DataServices.Shared.Contracts.Common.Lookup>(guidelineList);
            }
            // This runs before ScheduleList and JobIntervalTypeList are assigned further down in
            // this method, so SetJobDetails sees whatever interval list was in place beforehand.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId))
            {
                SetJobDetails();
            }
            if (calenderBasedList != null && calenderBasedList.Any())
            {
                // A new list is built from the result, so CalendarBasedList does not share the
                // list instance returned by the service. CounterBasedList below is built the same
                // way.
                CalendarBasedList = new List<DataServices.Shared.Contracts.Common.Lookup>(calenderBasedList);
            }
            if (counterBasedList != null && counterBasedList.Any())
            {
                CounterBasedList = new List<DataServices.Shared.Contracts.Common.Lookup>(counterBasedList);
            }
            if (jobAttributeList != null && jobAttributeList.Any())
            {
                // Both dropdowns come from the single attribute call, split by lookup code and
                // sorted by SortOrder.
                ScheduleList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList.Where(x => x.LookupCode.Equals(DataConstant.EnumsHelper.GetKeyValue(JobAttributeEnum.JobScheduleBasedOn))).OrderBy(x => x.SortOrder).ToList());
                JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, jobAttributeList.Where(x => x.LookupCode.Equals(DataConstant.EnumsHelper.GetKeyValue(JobAttributeEnum.ScheduleJobIntervalType))).OrderBy(x => x.SortOrder).ToList());
            }

            // The job-type cascade runs only after the interval and schedule lists are loaded,
            // because SetIntervalTypes, SetIntervalTypeToCalendar and
            // SetScheduleTypeToCompletionDate read those lists.
            if (SelectedJobType != null)
            {
                // This call sits at the end of the dropdown load, so the cascade re-runs on every
                // Refresh and writes its derived values onto the shared job again.
                OnSelectedJobTypeChanged();
            }
        }

        /// <summary>
        /// Loads the origin-source attributes, then restores the job's origin source. The restore
        /// happens even when the load was cancelled or returned nothing.
        /// </summary>
        private async System.Threading.Tasks.Task GetOriginalSource(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<MaintenanceAttributeLookup> result = null;
            try
            {
                result = await VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(
                    new List<MaintenanceAttributeLookupCode> { MaintenanceAttributeLookupCode.OriginSource }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (result != null && result.Any())
            {
                // Results are appended to any existing list rather than replacing it.
                if (OriginalSourceList == null)
                {
                    OriginalSourceList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
                }
                // Example: two Refresh calls that each return three origin sources leave six
                // entries in the list.
                OriginalSourceList.AddRange(result);
            }
            // The origin source is taken from the job only when it has a non-blank value.
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PJBOriginSource))
            {
                OriginSourceId = SharedObject.PJBOriginSource;
            }
        }

        /// <summary>
        /// Builds the permit choices from the vessel's e-permit hierarchy and marks the ones
        /// already recommended on the job.
        /// </summary>
        private async System.Threading.Tasks.Task GetPermitsList(System.Threading.CancellationToken token)
        {
            AddIsBusy();
            List<VesselEPermitHierarchyResponse> permits = new List<VesselEPermitHierarchyResponse>();
            VesselEPermitHierarchyRequest request = new VesselEPermitHierarchyRequest
            {
                VesselId = _sharedObject?.VesId,
            };
            try
            {
                // Permits are requested for the job's vessel. When there is no shared job,
                // VesselId is null.
                permits = await VMService.DataService.VesselJSAService.GetVesselEPermitHierarchy(request, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (permits != null && permits.Any())
            {
                PermitTypeList = new SpecialisedObservableCollection<SymptomsWrapper<DataServices.Shared.Contracts.Common.Lookup>>(NavigationContext);
                // Each response entry becomes one wrapper, and entries that share a parent id are
                // not merged. Example: the job recommends permit X and the response holds parents
                // X and Y. X is flagged and Y is not, so SetSelectedPermits then yields one
                // selected permit and a SelectedItemCount of 1.
                foreach (var permit in permits)
                {
                    var tempPermit = new SymptomsWrapper<DataServices.Shared.Contracts.Common.Lookup>
                    {
                        IsSelected = _sharedObject != null && _sharedObject.Entity != null && _sharedObject.Entity.RecommendedPermitList != null && _sharedObject.Entity.RecommendedPermitList.Any(rp => rp.PermitId == permit.EpmParentId),
                        Symptom = new DataServices.Shared.Contracts.Common.Lookup
                        {
                            Identifier = permit.EpmParentId,
                            Description = permit.EpmParentName,
                        }
                    };
                    PermitTypeList.Add(tempPermit);
                }
            }
            // Selected permits are rebuilt even when no permits came back, which leaves an empty
            // selection.
            SetSelectedPermits();

        }
        /// <summary>
        /// Keeps SelectedPermits and SelectedItemCount in line with the IsSelected flags of
        /// PermitTypeList. When PermitTypeList is null, the selection is left empty and no count is
        /// written.
        /// </summary>
        private void SetSelectedPermits()
        {
            if (_selectedPermits == null)
            {
                // The collection is created through the property so that bindings see it. Later
                // calls reuse this same instance.
                SelectedPermits = new SpecialisedObservableCollection<DataServices.Shared.Contracts.Common.Lookup>(NavigationContext);
            }
            // The selection is cleared and refilled from the flagged permits, so it always mirrors
            // PermitTypeList.
            SelectedPermits.Clear();
            if (_permitTypeList != null && _permitTypeList.Any(permit => permit.IsSelected))
            {
                SelectedPermits.AddRange(_permitTypeList.Where(permit => permit.IsSelected).Select(permit => permit.Symptom).ToList());
            }
            if (_permitTypeList != null)
            {
                // The selected count on the collection is kept in step with the IsSelected flags.
                _permitTypeList.SelectedItemCount = _permitTypeList.Count(permit => permit.IsSelected);
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Method to be called on form initialisation.
        /// </summary>
        private void OnInitialised()
        {
            // The order of these three calls does not matter. Each reads only the shared job, and
            // none of them reads what another writes.
            SetStandardDescription();
            InitialseAttachments();
            SetRecommendPermitsVisibility();
        }
        /// <summary>
        /// Fills StandardDescription from the job's description, but only for a job with a
        /// non-blank id. In every other case the property is left unchanged.
        /// </summary>
        private void SetStandardDescription()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.PjbId) && SharedObject.JobDescription != null)
            {
                _standardDescription = SharedObject.JobDescription.Description;
                // Plain-text descriptions are wrapped as HTML for display. Text that already
                // starts with the DOCTYPE marker is shown as it is.
                if (!string.IsNullOrWhiteSpace(_standardDescription) && !_standardDescription.StartsWith("<!DOCTYPE html"))
                {
                    _standardDescription = SharedFunctions.GetJobDescriptionInHtmlFormat(_standardDescription);
                }
                // The backing field was written directly, so the change is raised by hand. Nothing
                // is raised when the job has no id or no description.
                RaisePropertyChanged(() => StandardDescription);
            }
        }
        /// <summary>
        /// Restores the interval-type and guideline selections from the stored job. The guideline
        /// part needs GuidelineTemplateList to be non-null, which holds once a guideline load has
        /// succeeded.
        /// </summary>
        private void SetJobDetails()
        {
            if (SharedObject != null)
            {
                if (!string.IsNullOrWhiteSpace(SharedObject.JobIntervalTypeId))
                {
                    if (JobIntervalTypeList != null && JobIntervalTypeList.Any())
                    {
                        // The backing field is set directly so that
                        // OnSelectedJobIntervalTypeChanged does not run here and no placeholder
                        // JobIntervalValue rows are added. The selection is applied only if
                        // JobIntervalTypeList is already filled when this runs.
                        _selectedJobIntervalType = JobIntervalTypeList.Where(x => x.AttributeId == SharedObject.JobIntervalTypeId).FirstOrDefault();
                        RaisePropertyChanged(() => SelectedJobIntervalType);
                    }
                }
                if (SharedObject.PjbId != null && SharedObject.JobDescription != null)
                {
                    // The template is matched by the description's PgtId. When none matches, the
                    // guideline text becomes empty.
                    _selectedGuidelineTemplate = GuidelineTemplateList.Where(x => x.Identifier == SharedObject.JobDescription.PgtId).FirstOrDefault();
                    RaisePropertyChanged(() => SelectedGuidelineTemplate);
                    GetSelectedGuidelineDescription();
                }
            }
        }

        /// <summary>
        /// Copies the selected template's long description into GuidelineDescription, or an empty
        /// string when nothing is selected.
        /// </summary>
        private void GetSelectedGuidelineDescription()
        {
            GuidelineDescription = SelectedGuidelineTemplate != null ? SelectedGuidelineTemplate.LongDescription : string.Empty;
        }
        /// <summary>
        /// Recomputes IsCBMSelected from SelectedJobType and clears the job's CbtId for any non-CBM
        /// job type. SharedObject must be non-null.
        /// </summary>
        private void SetCbtId()
        {
            // This compares against the Framework JobType enum, while the certificate check uses
            // the Vessel JobType enum.
            IsCBMSelected = SelectedJobType != null && SelectedJobType.Identifier == EnumsHelper.GetKeyValue(EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.JobType.ConditionMonitoringTask);
            if (!IsCBMSelected && !string.IsNullOrWhiteSpace(SharedObject.CbtId))
            {
                SharedObject.CbtId = null;
            }
        }
        /// <summary>
        /// Maps the job's stored interval rows into the editable properties for the newly selected
        /// interval type, seeds blank rows when the job has none, and switches the panel flags.
        /// When the selection or the job entity is null, nothing runs apart from hiding the event
        /// description. Each branch tests only whether any row exists, not whether a row of the
        /// kind it needs exists.
        /// </summary>
        private void OnSelectedJobIntervalTypeChanged()
        {
            IsDecriptionOfEventVisible = false;
            if (SelectedJobIntervalType != null && SharedObject != null && SharedObject.Entity != null)
            {
                // An empty list is created so that the branches below can append placeholder rows.
                // Those branches dereference SharedObject.Entity, which the check above ensures is
                // set.
                if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.JobIntervalValue == null)
                {
                    SharedObject.Entity.JobIntervalValue = new List<JobIntervalValue>();
                }

                // The counter-based branch reads the first live non-calendar row. Example: with a
                // calendar row of 30 and a counter row of 500 whose PjiId is C, Counter becomes
                // 500 and SelectedCounter becomes the CounterBasedList entry whose Identifier is
                // C.
                if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterBased))
                {
                    if (SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        // FirstOrDefault over an int? projection yields null when there is no live
                        // counter row, which leaves the Counter box empty.
                        _counter = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Counter);
                        string selectedCounterTypeId = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false).Select(y => y.PjiId).FirstOrDefault();
                        if (CounterBasedList != null && CounterBasedList.Any())
                        {
                            _selectedCounter = CounterBasedList.Where(x => x.Identifier == selectedCounterTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCounter);
                        }
                    }
                    else
                    {
                        // When the job has no interval rows yet, one empty counter row is seeded
                        // so that an edit has a row to write into.
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                        {
                            IsCalendarBased = false,
                            IsDeleted = false
                        });
                    }

                    // Exactly one mode flag is set to true in each branch, and the view shows only
                    // the matching interval panel.
                    IsCounterBased = true;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased))
                {
                    // Example: a job holding only a counter row reaches this branch with rows
                    // present. Calendar then becomes null, and no calendar row is seeded.
                    if (SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        _calendar = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == true).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);
                        string selectedCalendarTypeId = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == true).Select(y => y.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            _selectedCalendar = CalendarBasedList.Where(x => x.Identifier == selectedCalendarTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }
                    }
                    else
                    {
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                        {
                            IsCalendarBased = true,
                            IsDeleted = false
                        });
                    }

                    IsCounterBased = false;
                    IsCalendarBased = true;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                    // The layout scope name is set back to the plain calendar scope in case a
                    // multiple-counter selection enlarged it earlier.
                    CalendarSharedScopeSizeName = Constant.CalendarSharedScopeName;
                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarVsSingleCounter))
                {
                    // Calendar versus single counter restores the counter side and the calendar
                    // side, each from its own first live row. Either side becomes null if its row
                    // is missing.
                    if (SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        _counter = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Counter);
                        string selectedCounterTypeId = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false).Select(y => y.PjiId).FirstOrDefault();
                        if (CounterBasedList != null && CounterBasedList.Any())
                        {
                            _selectedCounter = CounterBasedList.Where(x => x.Identifier == selectedCounterTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCounter);
                        }
                        _calendar = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == true).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);
                        string selectedCalendarTypeId = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == true).Select(y => y.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            _selectedCalendar = CalendarBasedList.Where(x => x.Identifier == selectedCalendarTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }
                    }
                    else
                    {
                        // Calendar-versus-counter needs both rows: one calendar row and one
                        // counter row.
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                        {
                            IsCalendarBased = true,
                            IsDeleted = false
                        });
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                        {
                            IsCalendarBased = false,
                            IsDeleted = false
                        });
                    }

                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = true;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHrsRange))
                {
                    // Both bounds come from the first live counter row, whatever its PjiId is.
                    if (SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        // A running-hours range keeps both bounds on the single counter row:
                        // IntervalValue is the start and ToIntervalValue is the end.
                        _runningHoursFromValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => RunningHoursFromValue);
                        _runningHoursToValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false).Select(y => y.ToIntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => RunningHoursToValue);
                    }
                    else
                    {
                        // The seeded row is given the running-hours counter id because this mode
                        // only ranges over running hours.
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                        {
                            IsCalendarBased = false,
                            IsDeleted = false,
                            PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)
                        });
                    }

                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = true;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounter))
                {
                    // The calendar side is restored as in the calendar-based branch. The three
                    // counters are then looked up separately by their PjiId.
                    if (SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        _calendar = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == true).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => Calendar);

                        string selectedCalendarTypeId = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == true).Select(y => y.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            _selectedCalendar = CalendarBasedList.Where(x => x.Identifier == selectedCalendarTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }

                        // Counter rows are told apart by PjiId. A missing value, or one that is
                        // zero or below, is treated as absent and a fresh row for that counter is
                        // appended.
                        var runningHoursValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (runningHoursValue != null && runningHoursValue > 0)
                        {
                            _runningHoursValue = runningHoursValue;
                        }
                        else
                        {
                            // Here _runningHoursValue keeps whatever it held before, yet the
                            // change is still raised below. Example: a stored running-hours row
                            // with IntervalValue 0 stays in place, and a second running-hours row
                            // is appended.
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                            {
                                PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours),
                                IsCalendarBased = false,
                                IsDeleted = false,
                            });
                        }
                        RaisePropertyChanged(() => RunningHoursValue);

                        // Revolution follows the same rule: a missing or non-positive value
                        // appends a fresh revolution row and leaves the field as it was.
                        var revolutionValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (revolutionValue != null && revolutionValue > 0)
                        {
                            _revolutionValue = revolutionValue;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                            {
                                PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution),
                                IsCalendarBased = false,
                                IsDeleted = false,
                            });
                        }
                        RaisePropertyChanged(() => RevolutionValue);

                        // Events follows the same rule as well, and the events value then decides
                        // whether the event description is loaded.
                        var eventValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (eventValue != null && eventValue > 0)
                        {
                            _eventsValue = eventValue;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                            {
                                PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.Events),
                                IsCalendarBased = false,
                                IsDeleted = false,
                            });
                        }

                        // The event description is shown and loaded only when a positive events
                        // interval exists.
                        if (_eventsValue.HasValue && _eventsValue.Value > 0)
                        {
                            // The test reads the field, so when no positive events row was found
                            // above, it uses whatever value the field already held.
                            IsDecriptionOfEventVisible = true;
                            _descriptionOfEvent = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)).Select(y => y.EventDescription).FirstOrDefault();
                            RaisePropertyChanged(() => DescriptionOfEvent);
                        }

                        RaisePropertyChanged(() => EventsValue);
                    }
                    else
                    {
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                        {
                            IsCalendarBased = true,
                            IsDeleted = false
                        });
                        // A new multiple-counter job gets one calendar row plus one counter row
                        // per CounterIntervalTypes value, so every counter has a row to edit.
                        foreach (CounterIntervalTypes val in Enum.GetValues(typeof(CounterIntervalTypes)))
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                            {
                                PjiId = EnumsHelper.GetKeyValue(val),
                                IsCalendarBased = false,
                                IsDeleted = false
                            });
                        }
                    }

                    IsCounterBased = false;
                    // Multiple counter with calendar sets both IsCalendarBased and
                    // IsMultipleCounter, so both the calendar and the counter panels are shown.
                    IsCalendarBased = true;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = true;
                    IsCalendarRange = false;

                    // When the event description is visible, both layout scopes switch to the
                    // taller event-description scope so that aligned rows keep the same size.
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
                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounterWithoutCalendar))
                {
                    // This mirrors the multiple-counter branch without any calendar row or
                    // calendar lookup.
                    if (SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        // As in the multiple-counter branch, a missing or non-positive counter
                        // value appends a fresh row for that counter and leaves the field as it
                        // was.
                        var runningHoursValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (runningHoursValue != null && runningHoursValue > 0)
                        {
                            _runningHoursValue = runningHoursValue;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                            {
                                PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours),
                                IsCalendarBased = false,
                                IsDeleted = false,
                            });
                        }
                        RaisePropertyChanged(() => RunningHoursValue);

                        var revolutionValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (revolutionValue != null && revolutionValue > 0)
                        {
                            _revolutionValue = revolutionValue;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                            {
                                PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution),
                                IsCalendarBased = false,
                                IsDeleted = false,
                            });
                        }
                        RaisePropertyChanged(() => RevolutionValue);

                        var eventValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)).Select(y => y.IntervalValue).FirstOrDefault();
                        if (eventValue != null && eventValue > 0)
                        {
                            _eventsValue = eventValue;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                            {
                                PjiId = EnumsHelper.GetKeyValue(CounterIntervalTypes.Events),
                                IsCalendarBased = false,
                                IsDeleted = false,
                            });
                        }

                        if (_eventsValue.HasValue && _eventsValue.Value > 0)
                        {
                            IsDecriptionOfEventVisible = true;
                            _descriptionOfEvent = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == false && x.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)).Select(y => y.EventDescription).FirstOrDefault();
                            RaisePropertyChanged(() => DescriptionOfEvent);
                        }

                        RaisePropertyChanged(() => EventsValue);
                    }
                    else
                    {
                        // A new job without calendar gets one counter row for each
                        // CounterIntervalTypes value and no calendar row.
                        foreach (CounterIntervalTypes val in Enum.GetValues(typeof(CounterIntervalTypes)))
                        {
                            SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                            {
                                PjiId = EnumsHelper.GetKeyValue(val),
                                IsCalendarBased = false,
                                IsDeleted = false
                            });
                        }
                    }

                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = true;
                    IsCalendarRange = false;

                    // Only the multiple-counter scope follows the event-description visibility
                    // here. The calendar scope name is left as it was, because no calendar panel
                    // is shown.
                    if (IsDecriptionOfEventVisible)
                    {
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarWithEventDescriptionSharedScopeName;
                    }
                    else
                    {
                        CalendarAndMultipleCounterSharedScopeSizeName = Constant.CalendarAndMultipleCounterSharedScopeName;
                    }
                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange))
                {
                    // A calendar range keeps both bounds on one calendar row, IntervalValue as the
                    // start and ToIntervalValue as the end.
                    if (SharedObject.Entity.JobIntervalValue != null && SharedObject.Entity.JobIntervalValue.Any())
                    {
                        // Both bounds and the calendar type come from the first live calendar row.
                        _calendarFromValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == true).Select(y => y.IntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => CalendarFromValue);
                        _calendarToValue = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == true).Select(y => y.ToIntervalValue).FirstOrDefault();
                        RaisePropertyChanged(() => CalendarToValue);
                        string selectedCalendarTypeId = SharedObject.Entity.JobIntervalValue.Where(x => x.IsDeleted == false && x.IsCalendarBased == true).Select(y => y.PjiId).FirstOrDefault();
                        if (CalendarBasedList != null && CalendarBasedList.Any())
                        {
                            _selectedCalendar = CalendarBasedList.Where(x => x.Identifier == selectedCalendarTypeId).FirstOrDefault();
                            RaisePropertyChanged(() => SelectedCalendar);
                        }
                    }
                    else
                    {
                        SharedObject.Entity.JobIntervalValue.Add(new JobIntervalValue
                        {
                            IsCalendarBased = true,
                            IsDeleted = false
                        });
                    }

                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = true;
                }
                else if (SelectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.TestRoundsBased))
                {
                    // Test-rounds intervals hide every interval panel and neither read nor seed
                    // any rows.
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                }
                else
                {
                    IsCounterBased = false;
                    IsCalendarBased = false;
                    IsCalendarVsSingleCounter = false;
                    IsRunningHoursRange = false;
                    IsMultipleCounter = false;
                    IsCalendarRange = false;
                    // Any unrecognised interval type hides all panels and also forces JSA required
                    // to No.
                    SetJsaRequiredToNo();
                }
            }
        }

        /// <summary>
        /// Rebuilds IntervalTypes, the interval choices allowed for the current job type. It reads
        /// _isCertificateSelected, set just before by SetCertificateSelection, and _isCBMSelected
        /// as left by the last SetCbtId, which OnSelectedJobTypeChanged calls only after this
        /// method.
        /// </summary>
        private void SetIntervalTypes()
        {
            if (IntervalTypes == null)
            {
                IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
            }
            else
            {
                // An existing list is cleared and dropped, and every branch below builds a new
                // one, so earlier filters never carry over.
                IntervalTypes.Clear();
                IntervalTypes = null;
            }
            if (_isCertificateSelected)
            {
                // Certificate jobs may choose only the calendar-based or calendar-range interval
                // types.
                var calendarBasedIntervals = JobIntervalTypeList.Where(x => x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased) || x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarRange));
                IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
                IntervalTypes.AddRange(calendarBasedIntervals);

            }
            else if (_isCBMSelected && (SharedObject.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil)
                                         || SharedObject.CbtId == EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.WaterIngressTest)))
            {
                // CBM lube-oil and water-ingress tasks may use calendar-based or counter-based
                // intervals. Example: with CbtId set to the lube-oil key, the list holds the
                // calendar-based entry followed by the counter-based entry.
                var calendarBasedIntervals = JobIntervalTypeList.Where(x => x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased));
                var counterBasedIntervals = JobIntervalTypeList.Where(x => x.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterBased));
                // IntervalTypes arrives here either null or freshly created and empty, so this
                // check only decides which empty collection gets filled.
                if (IntervalTypes == null)
                    IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext);
                IntervalTypes.AddRange(calendarBasedIntervals);
                IntervalTypes.AddRange(counterBasedIntervals);

            }
            else
            {
                // All other job types get the full interval list. JobIntervalTypeList must already
                // be loaded for this and the branches above.
                IntervalTypes = new SpecialisedObservableCollection<MaintenanceAttributeLookup>(NavigationContext, JobIntervalTypeList);
            }
        }
        /// <summary>
        /// Runs the job-type cascade. Example for a certificate job type on the first pass:
        /// IntervalTypes becomes the two calendar types, and the three approval flags go to No. The
        /// calendar-based interval is selected, JSA goes to No, and SetRoundsJobValue sets
        /// IsRoundsJob to false because the initial flag is already cleared. The indication type
        /// then becomes certificate surveys.
        /// </summary>
        private void OnSelectedJobTypeChanged()
        {
            // The certificate flag must be computed first, because SetIntervalTypes, the rounds
            // flag and the indication type all read it.
            SetCertificateSelection();
            SetIntervalTypes();

            if (_isCertificateSelected)
            {
                if (!_onInitialCertificateLoad)
                {
                    SharedObject.IsRoundsJob = false;
                }
                // The CBM flag is worked out in both branches. A non-CBM job type also clears any
                // CbtId held on the job.
                SetCbtId();

                // Certificate jobs force head-of-department, office-approval and HSE assessment to
                // No and preselect the calendar-based interval.
                SetFieldsToNo();
                // Assigning through the property runs the interval change handler whenever the
                // selection actually changes.
                SetIntervalTypeToCalendar();
            }
            else
            {
                SetCbtId();
            }

            // This is cleared after the certificate branch, so IsRoundsJob is kept as loaded on
            // the first job-type evaluation and reset only on later ones.
            _onInitialCertificateLoad = false;

            CheckIsJsaRequired();
            SetRoundsJobValue();
            SetIndicationTypeId();
            SetJobTypeName();
            // The schedule basis is set last. It needs ScheduleList to be loaded, and it does not
            // depend on the steps above.
            SetScheduleTypeToCompletionDate();
        }
        private void CheckIsJsaRequired()
        {
            // Certificate and CBM jobs never require a JSA.
            if (_isCertificateSelected || _isCBMSelected)
            {
                SetJsaRequiredToNo();
            }
        }
        /// <summary>
        /// Selects the calendar-based type from the full JobIntervalTypeList, not from
        /// IntervalTypes. If no such entry exists, the selection becomes null; when that is a
        /// change, the handler runs but only hides the event description.
        /// </summary>
        private void SetIntervalTypeToCalendar()
        {
            SelectedJobIntervalType = JobIntervalTypeList.FirstOrDefault(interval => interval.AttributeId == DataConstant.EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased));
        }

        private void SetScheduleTypeToCompletionDate()
        {
            // A stored schedule basis wins. Otherwise the last-completed-date key is used, and it
            // is the same value whether or not ScheduleList contains it. ScheduleList must be
            // non-null here.
            if (!string.IsNullOrWhiteSpace(SharedObject.ScheduleBasedOnId))
            {
                _scheduleBasedOnIdentifier = SharedObject.ScheduleBasedOnId;
            }
            else if (ScheduleList.Any(schedule => schedule.AttributeId == DataConstant.EnumsHelper.GetKeyValue(JobScheduleBasedOn.LastPreviousCompletedDate)))
            {
                _scheduleBasedOnIdentifier = ScheduleList.Where(schedule => schedule.AttributeId == DataConstant.EnumsHelper.GetKeyValue(JobScheduleBasedOn.LastPreviousCompletedDate)).FirstOrDefault().AttributeId;
            }
            else
            {
                _scheduleBasedOnIdentifier = DataConstant.EnumsHelper.GetKeyValue(JobScheduleBasedOn.LastPreviousCompletedDate);
            }
            // The field is set directly, so the view is notified by hand.
            RaisePropertyChanged(() => ScheduleBasedOnIdentifier);
        }
        /// <summary>
        /// Clears the head-of-department, office-approval and HSE assessment flags on the job.
        /// Nothing happens when there is no shared job.
        /// </summary>
        private void SetFieldsToNo()
        {
            if (_sharedObject != null)
            {
                SharedObject.IsHeadofDepartmentYes = false;
                SharedObject.IsOfficeApprovalRequiredYes = false;
                SharedObject.IsHseAssessmentYes = false;
            }
        }
        /// <summary>
        /// Writes both display names onto the job from the current selections. JobSubTypeName
        /// follows SelectedCbmTest whatever the job type, and becomes null when no CBM task is
        /// selected.
        /// </summary>
        private void SetJobTypeName()
        {
            SharedObject.JobTypeName = _selectedJobType?.LongDescription;
            SharedObject.JobSubTypeName = SelectedCbmTest?.TaskName;
        }
        private void SetIndicationTypeId()
        {
            // Entity must be non-null here, and the value depends on IsRoundsJob and CbtId being
            // settled by the steps before it.
            SharedObject.Entity.IndicationtypeId = GetIndicationTypeId();
        }
        private void SetRoundsJobValue()
        {
            // _onInitialCertificateLoad is already false by the time OnSelectedJobTypeChanged
            // calls this, so in that path the test reduces to certificate or CBM selected.
            if (!_onInitialCertificateLoad && _isCertificateSelected || _isCBMSelected)
            {
                SharedObject.IsRoundsJob = false;
            }
        }
        private string GetIndicationTypeId()
        {
            // The checks are ordered by priority: rounds, then certificate, then multiple counters
            // without calendar, then the lube oil or water ingress CBM tasks. A rounds job that is
            // also a certificate gets the rounds indication. If none match, the result is null.
            if (SharedObject.IsRoundsJob)
            {
                return DataConstant.EnumsHelper.GetKeyValue(WorkOrderIndicationType.RoundsRM11);
            }
            else if (_isCertificateSelected)
            {
                return DataConstant.EnumsHelper.GetKeyValue(WorkOrderIndicationType.CertificateSurveys);
            }
            else if (SharedObject.JobIntervalTypeId == DataConstant.EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounterWithoutCalendar))
            {
                return DataConstant.EnumsHelper.GetKeyValue(WorkOrderIndicationType.MultipleCounters);
            }
            else if (SharedObject.CbtId == DataConstant.EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.FluidAnalysisLubeOil)
                    || SharedObject.CbtId == DataConstant.EnumsHelper.GetKeyValue(ConditionBasedMonitoringParameters.WaterIngressTest))
            {
                return DataConstant.EnumsHelper.GetKeyValue(WorkOrderIndicationType.CBMLubeOil);
            }
            else
                return null;
        }
        /// <summary>
        /// Requires SharedObject to be non-null. A null SelectedJobType counts as not a
        /// certificate.
        /// </summary>
        private void SetCertificateSelection()
        {
            // The flag is also copied to the shared job so that other tabs sharing the job see it.
            _isCertificateSelected = SelectedJobType != null && SelectedJobType.Identifier == DataConstant.EnumsHelper.GetKeyValue(DataConstant.Vessel.JobType.Certificate);
            SharedObject.IsCertificatesSelected = _isCertificateSelected;
        }
        /// <summary>
        /// Clears the job's JSA-required flag. It is reached for certificate and CBM job types and
        /// for unrecognised interval types.
        /// </summary>
        private void SetJsaRequiredToNo()
        {
            if (_sharedObject != null)
            {
                _sharedObject.IsJsaRequiredYes = false;
            }
        }
        /// <summary>
        /// Evaluated only once, from OnInitialised, so a later change to IsJsaPermitYes on the job
        /// does not update this flag.
        /// </summary>
        private void SetRecommendPermitsVisibility()
        {
            // Recommended permits are shown only when the job has the JSA permit flag set.
            IsRecommendedPermitsVisible = _sharedObject != null && _sharedObject.IsJsaPermitYes;
        }

        /// <summary>
        /// Method to intialise attachments.
        /// </summary>
        private void InitialseAttachments()
        {
            if (Attachments == null)
            {
                // The attachment view model is created once. Later calls only retarget and refresh
                // it.
                Attachments = new DocumentDetailCollectionViewModel(
                     NavigationContext,
                     new AttachmentParameters()
                     {
                         IsFinalSave = false,
                         DocumentSubModule = DataConstant.Common.SubModule.PlannedMaintenance,
                         Category = DataConstant.Document.DocumentCategory.PlannedMaintenance,
                         EtxId = "GLAS00000084",
                         HasDocumentManagerLinking = true,
                         IsAuditLog = true
                     }
                     );
            }

            if (Attachments != null && Attachments.Parameters != null)
            {
                // Attachments are scoped to the job's vessel and job id, and both become null when
                // there is no shared job.
                Attachments.Parameters.VesselId = _sharedObject?.VesId;
                Attachments.Parameters.SourceId = _sharedObject?.PjbId;
            }
            // Refresh runs on every call. Attachments is non-null here because the block above
            // creates it when it is missing.
            this.Attachments.Refresh();
        }

        #endregion

        #region Relay Commands

        /// <summary>
        /// Viewing change details is always allowed.
        /// </summary>
        private bool CanNavigateViewChangDetail() => true;

        /// <summary>
        /// Opens the change-request view through the module navigation service, using the
        /// parameters built by GetParameters.
        /// </summary>
        private void NavigateViewChangDetail()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateProcessRequest(NavigationContext, GetParameters());
        }
        private Dictionary<string, object> GetParameters()
        {
            // The change-request view opens in history mode, flagged as coming from awaiting
            // approval, with this tab's ID as parent. VesId and PjdId are read without a null
            // check, so the shared job must exist.
            Dictionary<string, object> parameterData =
                new Dictionary<string, object>()
                {
                    { "VesselId",  _sharedObject.VesId },
                    { "ParentId", ID },
                    {"IsInViewMode", false },
                    {"WorkOrderId", _workOrderId },
                    {"ComponentId", _componentId },
                    {"IsInHistoryMode", true },
                    {"JobId", _sharedObject.PjdId },
                     {"RequestId", _requestId },
                     { "IsFromAwaitingApprove", true },
                };
            return parameterData;
        }

        /// <summary>
        /// Cleanup releases the attachments and the permit and origin collections first and drops
        /// the selections, then lets the base class clean up.
        /// </summary>
        public override void Cleanup()
        {
            if (Attachments != null)
            {
                Attachments.Cleanup();
                Attachments = null;
            }
            // These selections are cleared through their backing fields, so no change notification
            // is raised. SelectedGuidelineTemplate below is cleared through its property and does
            // raise one.
            if (_selectedCbmTest != null)
            {
                _selectedCbmTest = null;
            }
            if (_selectedJobType != null)
            {
                _selectedJobType = null;
            }
            if (SelectedGuidelineTemplate != null)
            {
                SelectedGuidelineTemplate = null;
            }
            // The calendar lookup is a plain list, so it is emptied and dropped rather than given
            // a Cleanup call.
            if (_calendarBasedList != null)
            {
                _calendarBasedList.Clear();
                _calendarBasedList = null;
            }
            if (_selectedPermits != null)
            {
                _selectedPermits.Cleanup();
                _selectedPermits = null;
            }
            if (_permitTypeList != null)
            {
                _permitTypeList.Cleanup();
                _permitTypeList = null;
            }
            if (_originalSourceList != null)
            {
                _originalSourceList.Cleanup();
                _originalSourceList = null;
            }
            // The base cleanup runs last, after this class has let go of its own collections and
            // selections.
            base.Cleanup();
        }
        #endregion
    }
}
