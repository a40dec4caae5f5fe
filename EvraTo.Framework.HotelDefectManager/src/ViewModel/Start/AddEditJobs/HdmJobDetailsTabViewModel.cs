/*
 * Drives a job-details edit tab: it loads job types and guideline templates, copies the stored job
 * from the shared HotelDefectJobDetailViewModel into its own fields, and writes each later user
 * edit back to that shared object. After an edit it marks the tab dirty and invokes
 * ExternalChanges. Interval choices (interval type, calendar or counter subtype, and the values)
 * are mirrored into the entity's JobIntervalDetail list. In that list, rows with a saved
 * identifier are flagged deleted and unsaved rows are removed. The job type and the rounds flag
 * decide which dropdowns and radio buttons are enabled, and can raise an unmap-components
 * confirmation when components are mapped. The constructor's Messenger registrations, keyed by
 * this tab's ID, are undone in Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls.Input;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using ScheduleJobIntervalType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ScheduleJobIntervalType;
using JobType = EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.JobType;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditJobs
{
    public class HdmJobDetailsTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Invoked through RaiseExternalChanges after edits that change SharedObject or the
        /// attachments, so the owner learns that this tab changed; Cleanup sets it to null.
        /// </summary>
        public Action ExternalChanges;

        /// <summary>
        /// Captured in the SelectedJobType setter before every assignment, even when Set reports no
        /// change. ShouldOpenUnmapPopup compares against it, and declining the unmap dialog
        /// restores it.
        /// </summary>
        private Lookup _previousJobType;
        /// <summary>
        /// Set by SetCertificateSelection when the selected job type is Certificates, and cleared
        /// by SetComponentsRoundsIndicationId when the job becomes a rounds job; it feeds
        /// enablement, the indication type and the default dropdown values.
        /// </summary>
        private bool _isCertificateSelected;
        private UserMenuItem _selectedVessel;
        private bool _isInViewMode;
        private bool _isIntervalValuesEnabled;
        private bool _isRoundsJob;
        private bool _isHSEAssesmentEnabled;
        private bool _isVesselApproverEnabled;
        private bool _canSelectRoundsJob;
        private bool _isOfficeApproverEnabled;
        /// <summary>
        /// Job being edited; handlers write straight into it, and Cleanup calls its Cleanup before
        /// dropping the reference.
        /// </summary>
        private HotelDefectJobDetailViewModel _sharedObject;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _scheduleList;
        private SpecialisedObservableCollection<Lookup> _jobTypeList;
        private Lookup _selectedJobType;
        private List<Lookup> _calendarBasedList;
        private List<Lookup> _counterBasedList;
        private SpecialisedObservableCollection<MaintenanceAttributeLookup> _jobIntervalTypeList;
        private MaintenanceAttributeLookup _selectedJobIntervalType;
        private SpecialisedObservableCollection<Lookup> _guidelineTemplateList;
        private Lookup _selectedGuidelineTemplate;
        private DocumentDetailCollectionViewModel _attachments;
        private string _guidelineDescription;
        private string _standardDescription;
        private string _scheduleBasedOnIdentifier;
        private bool _isCalendarBased;
        private bool _isCounterBased;
        private bool _isRunningHoursRange;
        private bool _isMultipleCounter;
        private string _jobName;
        private int? _counter;
        private int? _calendar;
        private int? _runningHoursFromValue;
        private int? _runningHoursToValue;
        private int? _runningHoursValue;
        private int? _revolutionValue;
        private int? _eventsValue;
        private string _descriptionOfEvent;
        private Lookup _selectedCounter;
        private Lookup _selectedCalendar;
        private bool _isCriticalityEnabled;
        private bool _isDecriptionOfEventVisible;
        private RelayCommand _changeSystemAreaCommand;

        /// <summary>
        /// Both start true, so these dropdowns stay enabled until SetDropDownsEnability runs after
        /// the lookups have loaded.
        /// </summary>
        private bool _isScheduledTaskBasedOnEnabled = true;
        private bool _isIntervalTypeEnable = true;
        private RelayCommand _copyDescriptionCommand;

        #region Properties

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set { Set(() => SelectedVessel, ref _selectedVessel, value); }
        }

        public bool IsInViewMode
        {
            get { return _isInViewMode; }
            set { Set(() => IsInViewMode, ref _isInViewMode, value); }
        }

        public bool IsIntervalValuesEnabled
        {
            get { return _isIntervalValuesEnabled; }
            set { Set(() => IsIntervalValuesEnabled, ref _isIntervalValuesEnabled, value); }
        }

        /// <summary>
        /// Only a real change runs OnIsRoundsJobChanged. Code that must flip the flag without the
        /// dialog and the side effects writes _isRoundsJob and raises PropertyChanged itself.
        /// </summary>
        public bool IsRoundsJob
        {
            get { return _isRoundsJob; }
            set
            {
                if (Set(() => IsRoundsJob, ref _isRoundsJob, value))
                {
                    OnIsRoundsJobChanged();
                }
            }
        }

        public bool IsScheduleTaskBasedOnEnabled
        {
            get { return _isScheduledTaskBasedOnEnabled; }
            set { Set(() => IsScheduleTaskBasedOnEnabled, ref _isScheduledTaskBasedOnEnabled, value); }
        }
        public bool IsIntervalTypeEnable
        {
            get { return _isIntervalTypeEnable; }
            set { Set(() => IsIntervalTypeEnable, ref _isIntervalTypeEnable, value); }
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

        public bool CanSelectRoundsJob
        {
            get { return _canSelectRoundsJob; }
            set { Set(() => CanSelectRoundsJob, ref _canSelectRoundsJob, value); }
        }

        public bool IsOfficeApproverEnabled
        {
            get { return _isOfficeApproverEnabled; }
            set { Set(() => IsOfficeApproverEnabled, ref _isOfficeApproverEnabled, value); }
        }

        #region SharedObject

        public HotelDefectJobDetailViewModel SharedObject
        {
            get { return _sharedObject; }
            set { Set(() => SharedObject, ref _sharedObject, value); }
        }

        #endregion

        #region Schedule Job Based On

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> ScheduleList
        {
            get { return _scheduleList; }
            set { Set(() => ScheduleList, ref _scheduleList, value); }
        }

        #endregion

        #region Job Types

        public SpecialisedObservableCollection<Lookup> JobTypeList
        {
            get { return _jobTypeList; }
            set { Set(() => JobTypeList, ref _jobTypeList, value); }
        }

        /// <summary>
        /// When the value is set to null no handler runs, so SharedObject keeps the previous PjcId
        /// and JobType.
        /// </summary>
        public Lookup SelectedJobType
        {
            get { return _selectedJobType; }
            set
            {
                // This is recorded before Set, so a repeated assignment of the same value still
                // overwrites the previous job type with the current one.
                _previousJobType = _selectedJobType;

                if (Set(() => SelectedJobType, ref _selectedJobType, value))
                {
                    if(SelectedJobType != null)
                    {
                        OnSelectedJobTypeChanged();
                    }
                }
            }
        }

        #endregion

        #region Sub job types

        public List<Lookup> CalendarBasedList
        {
            get { return _calendarBasedList; }
            set { Set(() => CalendarBasedList, ref _calendarBasedList, value); }
        }

        public List<Lookup> CounterBasedList
        {
            get { return _counterBasedList; }
            set { Set(() => CounterBasedList, ref _counterBasedList, value); }
        }

        #endregion

        #region Job Interval Types and Interval Values

        public SpecialisedObservableCollection<MaintenanceAttributeLookup> JobIntervalTypeList
        {
            get { return _jobIntervalTypeList; }
            set { Set(() => JobIntervalTypeList, ref _jobIntervalTypeList, value); }
        }

        /// <summary>
        /// Any real change runs OnSelectedJobIntervalTypeChanged, which wipes every interval row.
        /// Loading code therefore writes _selectedJobIntervalType directly.
        /// </summary>
        public MaintenanceAttributeLookup SelectedJobIntervalType
        {
            get { return _selectedJobIntervalType; }
            set
            {
                if (Set(() => SelectedJobIntervalType, ref _selectedJobIntervalType, value))
                {
                    OnSelectedJobIntervalTypeChanged();
                }
            }
        }

        #endregion

        #region Guideline Template

        public SpecialisedObservableCollection<Lookup> GuidelineTemplateList
        {
            get { return _guidelineTemplateList; }
            set { Set(() => GuidelineTemplateList, ref _guidelineTemplateList, value); }
        }

        /// <summary>
        /// A real change copies the template text and id into SharedObject.JobDescription and
        /// clears its PjdId.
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

        #endregion Guideline Template

        #region Standard Description

        public DocumentDetailCollectionViewModel Attachments
        {
            get { return _attachments; }
            set { Set(() => Attachments, ref _attachments, value); }
        }

        public string GuidelineDescription
        {
            get { return _guidelineDescription; }
            set { Set(() => GuidelineDescription, ref _guidelineDescription, value); }
        }

        /// <summary>
        /// A user edit clears JobDescription.PjdId, unlinking the job from any copied description.
        /// SetCopiedStandardDescription and SetStandardDescription write the field directly to keep
        /// or avoid that.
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

        #endregion Standard Description

        /// <summary>
        /// A change is pushed to SharedObject.ScheduleBasedOnId and marks the tab dirty.
        /// </summary>
        public string ScheduleBasedOnIdentifier
        {
            get { return _scheduleBasedOnIdentifier; }
            set
            {
                if (Set(() => ScheduleBasedOnIdentifier, ref _scheduleBasedOnIdentifier, value))
                {
                    OnScheduleBasedOnIdentifierChanged();
                }
            }
        }

        /// <summary>
        /// This flag and the next three are recomputed by UpdateSubIntervalVisibilities from the
        /// selected interval type. More than one can be true at once, as with calendar-or-counter
        /// types.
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

        #region Job Name

        public string JobName
        {
            get { return _jobName; }
            set
            {
                if (Set(() => JobName, ref _jobName, value))
                {
                    OnJobNameChanged();
                }
            }
        }

        #endregion Job Name

        #region Sub Intervals

        /// <summary>
        /// Holds the single counter value, stored in the first active interval row whose PjiId is
        /// neither Month nor Week.
        /// </summary>
        public int? Counter
        {
            get { return _counter; }
            set
            {
                if (Set(() => Counter, ref _counter, value))
                {
                    OnCounterChanged();
                }
            }
        }

        /// <summary>
        /// Holds the calendar value, stored in the first active interval row whose PjiId is Month
        /// or Week.
        /// </summary>
        public int? Calendar
        {
            get { return _calendar; }
            set
            {
                if (Set(() => Calendar, ref _calendar, value))
                {
                    OnCalendarChanged();
                }
            }
        }

        /// <summary>
        /// The range "from" value goes to IntervalValue of the RunningHours row, and
        /// RunningHoursToValue goes to IntervalToValue of that same row.
        /// </summary>
        public int? RunningHoursFromValue
        {
            get { return _runningHoursFromValue; }
            set
            {
                if (Set(() => RunningHoursFromValue, ref _runningHoursFromValue, value))
                {
                    OnRunningHoursFromValueChanged();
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
                }
            }
        }

        /// <summary>
        /// The multiple-counter values (this one, RevolutionValue and EventsValue) each own one
        /// interval row keyed by their counter type. Clearing a value deletes that row.
        /// </summary>
        public int? RunningHoursValue
        {
            get { return _runningHoursValue; }
            set
            {
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value))
                {
                    OnRunningHoursValueChanged();
                }
            }
        }

        public int? RevolutionValue
        {
            get { return _revolutionValue; }
            set
            {
                if (Set(() => RevolutionValue, ref _revolutionValue, value))
                {
                    OnRevolutionValueChanged();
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
                }
            }
        }

        /// <summary>
        /// Copied into the Description of the active Events interval row, if one exists.
        /// </summary>
        public string DescriptionOfEvent
        {
            get { return _descriptionOfEvent; }
            set
            {
                if (Set(() => DescriptionOfEvent, ref _descriptionOfEvent, value))
                {
                    OnDescriptionOfEventChanged();
                }
            }
        }

        /// <summary>
        /// A change retags the active counter row's PjiId, or creates that row when none exists.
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

        public Lookup SelectedCalendar
        {
            get { return _selectedCalendar; }
            set
            {
                if (Set(() => SelectedCalendar, ref _selectedCalendar, value))
                {
                    OnSelectedCalendarChanged();
                }
            }
        }

        #endregion Sub Intervals

        public bool IsCriticalityEnabled
        {
            get { return _isCriticalityEnabled; }
            set { Set(() => IsCriticalityEnabled, ref _isCriticalityEnabled, value); }
        }

        /// <summary>
        /// When this becomes false, DescriptionOfEvent is set to null through its setter, which
        /// also blanks the Events row's description.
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
        /// Built lazily. RaiseCommandChanges refreshes CanExecute only after the command has been
        /// created.
        /// </summary>
        public RelayCommand ChangeSystemAreaCommand
        {
            get
            {
                return _changeSystemAreaCommand
                    ?? (_changeSystemAreaCommand = new RelayCommand(NavigateSystemArea, CanNavigateSystemArea));
            }
        }

        public RelayCommand CopyDescriptionCommand
        {
            get
            {
                return _copyDescriptionCommand
                    ?? (_copyDescriptionCommand = new RelayCommand(NavigateCopyDescription, CanCopyDescription));
            }
        }

        #endregion Properties

        /// <summary>
        /// Registrations keyed by ID let dialogs opened with this tab's ID send their results back
        /// to this instance. _sharedObject is assigned before OnInitialised because the loading
        /// chain reads it.
        /// </summary>
        public HdmJobDetailsTabViewModel(INavigationContext context, HotelDefectJobDetailViewModel sharedObject,
            bool isInViewMode) : base(context, "JOB DETAILS", true, true)
        {
            Messenger.Default.Register<bool>(this, "HdmCheckIntervalTypes", CheckIntervalTypes);
            Messenger.Default.Register<string>(this, ID, SetCategoryId);
            Messenger.Default.Register<HotelDefectJobDescriptionResponseViewModel>(this, ID, SetCopiedStandardDescription);
            IsInViewMode = isInViewMode;
            _sharedObject = sharedObject;
            OnInitialised();
        }

        /// <summary>
        /// Parameterless constructor for the designer; when IsInDesignMode is true it fills the
        /// lists with sample entries so the bound controls show content.
        /// </summary>
        public HdmJobDetailsTabViewModel() : base(NavigationContext.DesignContext(), "JOB DETAILS", true)
        {
            if (IsInDesignMode)
            {
                IsIntervalTypeEnable = true;
                SharedObject.JobName = "Job Name";

                if (JobIntervalTypeList == null)
                {
                    JobIntervalTypeList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>();
                    JobIntervalTypeList.Add(new MaintenanceAttributeLookup { AttributeId = "GLAS00000015", AttributeName = "Calendar or Multiple Counters" });
                    JobIntervalTypeList.Add(new MaintenanceAttributeLookup { AttributeId = "GLAS00000016", AttributeName = "Multiple Counters" });
                }

                SharedObject.PjcId = "GLAS00000015";

                if (ScheduleList == null)
                {
                    ScheduleList = new SpecialisedObservableCollection<MaintenanceAttributeLookup>();
                    ScheduleList.Add(new MaintenanceAttributeLookup { AttributeName = "Completion Date" });
                    ScheduleList.Add(new MaintenanceAttributeLookup { AttributeName = "Due Date" });
                }

                if (CalendarBasedList == null)
                {
                    CalendarBasedList = new List<Lookup>();
                    CalendarBasedList.Add(new Lookup { Identifier = "1", Description = "Week(s)" });
                    CalendarBasedList.Add(new Lookup { Identifier = "2", Description = "Month(s)" });
                }

                if (CounterBasedList == null)
                {
                    CounterBasedList = new List<Lookup>();
                    CounterBasedList.Add(new Lookup { Identifier = "1", Description = "Running Hours" });
                    CounterBasedList.Add(new Lookup { Identifier = "2", Description = "Revolution" });
                    CounterBasedList.Add(new Lookup { Identifier = "3", Description = "Trigger" });
                }

                if (JobTypeList == null)
                {
                    JobTypeList = new SpecialisedObservableCollection<Lookup>();
                    JobTypeList.Add(new Lookup { Identifier = "1", Description = "Adjust (ADJ)" });
                    JobTypeList.Add(new Lookup { Identifier = "2", Description = "Analysis (ANY)" });
                }

                SharedObject.PjcId = JobTypeList.Select(x => x.Identifier).FirstOrDefault();
                ScheduleBasedOnIdentifier = ScheduleList.Select(x => x.AttributeId).FirstOrDefault();
                SelectedJobIntervalType = JobIntervalTypeList.FirstOrDefault();

                Counter = 12;
                SelectedCounter = CounterBasedList.FirstOrDefault();
                Attachments = new DocumentDetailCollectionViewModel();
            }
        }

        /// <summary>
        /// CheckTwoCountersFilled runs before base.Validate, so its warning dialog can appear even
        /// when other fields are invalid. The combined result is kept in IsTabValid.
        /// </summary>
        public override bool Validate()
        {
            bool areCountersFilled = true;

            if (IsMultipleCounter)
            {
                areCountersFilled = CheckTwoCountersFilled();
            }

            IsTabValid = base.Validate() && areCountersFilled;
            return IsTabValid;
        }

        #region OnInitialised

        /// <summary>
        /// GetDropdowns is not awaited, so the constructor returns while the lookups load; the job
        /// details are applied only after both loads finish.
        /// </summary>
        private void OnInitialised()
        {
            UpdateIntervalValuesEnability();
            CreateValidations();
            Task task = GetDropdowns();
        }

        /// <summary>
        /// Handler for string messages sent under this tab's ID token. It stores the value as the
        /// job's PgrId and notifies the owner without marking the tab dirty.
        /// </summary>
        private void SetCategoryId(string categoryId)
        {
            SharedObject.PgrId = categoryId;
            RaiseExternalChanges();
        }

        /// <summary>
        /// For an existing job (non-blank HjbId) values are written to backing fields so the
        /// setters' handlers do not run. Those handlers would delete intervals, mark the tab dirty
        /// or open dialogs. Property changes are raised by hand instead. A new job only receives
        /// the due-date schedule default.
        /// </summary>
        private void SetJobDetails()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.HjbId))
            {
                _jobName = SharedObject.JobName;
                // Relies on JobTypeList being loaded; GetDropdowns calls this only after
                // GetJobTypes completes.
                _selectedJobType = JobTypeList.FirstOrDefault(type => type.Identifier == _sharedObject.PjcId);

                if (!string.IsNullOrWhiteSpace(_sharedObject.ScheduleBasedOnId))
                {
                    _scheduleBasedOnIdentifier = ScheduleList.FirstOrDefault(schedule =>
                       schedule.AttributeId == _sharedObject.ScheduleBasedOnId).AttributeId;
                }

                _selectedJobIntervalType = JobIntervalTypeList.FirstOrDefault(intervalType =>
                   intervalType.AttributeId == _sharedObject.JobIntervalTypeId);

                // The rounds flag is restored from the stored indication type rather than kept as
                // its own value.
                _isRoundsJob = _sharedObject.IndicationTypeId == EnumsHelper.GetKeyValue(WorkOrderIndicationType.Round);

                RaisePropertyChanged(() => JobName);
                RaisePropertyChanged(() => SelectedJobType);
                RaisePropertyChanged(() => ScheduleBasedOnIdentifier);
                RaisePropertyChanged(() => SelectedJobIntervalType);
                RaisePropertyChanged(() => IsRoundsJob);

                // UpdateSubIntervalVisibilities must run before SetSubIntervalDetails, because
                // that method branches on the Is*Based flags it sets.
                SharedObject.JobType = _selectedJobType.LongDescription;
                UpdateSubIntervalVisibilities();
                SetSubIntervalDetails();
            }
            else
            {
                _scheduleBasedOnIdentifier = ScheduleList.Where(schedule =>
                   schedule.AttributeId == EnumsHelper.GetKeyValue(JobScheduleBasedOn.ScheduleDueDate)).FirstOrDefault().AttributeId;

                RaisePropertyChanged(() => ScheduleBasedOnIdentifier);

                // Written to the entity directly; the ScheduleBasedOnIdentifier handler is
                // bypassed, so the new job is not marked dirty.
                SharedObject.Entity.ScheduleBasedOnId = _scheduleBasedOnIdentifier;
            }
        }

        /// <summary>
        /// Applies a description chosen in the copy dialog, received under this tab's ID. Fields
        /// are written directly so the setters do not clear PjdId; the copied description id is
        /// then stored on both JobDescription and SharedObject.
        /// </summary>
        private void SetCopiedStandardDescription(HotelDefectJobDescriptionResponseViewModel selectedJobDescription)
        {
            if(selectedJobDescription != null)
            {
                InitialiseJobDescription();

                // Line breaks become HTML. For example, "A\r\nB" becomes "A\r<br/>B" and then
                // "A&nbsp;<br/>B".
                _standardDescription = selectedJobDescription.JobDescription.Replace("\n", "<br/>");
                _standardDescription = StandardDescription.Replace("\r", "&nbsp;");
                RaisePropertyChanged(() => StandardDescription);
                SharedObject.JobDescription.Description = _standardDescription;

                // If the copied template id is not in GuidelineTemplateList, the selection becomes
                // null and PgtId is left unchanged below.
                _selectedGuidelineTemplate = GuidelineTemplateList
                    .Where(x => x.Identifier == selectedJobDescription.JobGuidelineTemplateId)
                    .FirstOrDefault();

                RaisePropertyChanged(() => SelectedGuidelineTemplate);

                // Reads SelectedGuidelineTemplate, which now returns the field just assigned. A
                // null template leaves GuidelineDescription and GuidelineText as they were.
                GetSelectedGuidelineDescription();

                if (_selectedGuidelineTemplate != null)
                {
                    SharedObject.JobDescription.PgtId = _selectedGuidelineTemplate.Identifier;
                }

                if (SharedObject != null)
                {
                    if(SharedObject.JobDescription != null)
                    {
                        SharedObject.JobDescription.PjdId = selectedJobDescription.JobDescriptionId;
                    }
                    SharedObject.PjdId = selectedJobDescription.JobDescriptionId;
                }

                AddIsDirty();
                RaiseExternalChanges();
            }
        }

        /// <summary>
        /// In calendar and counter modes the first interval of that kind is read, or the first
        /// entry when there is none.
        /// Multiple-counter values are matched by PjiId. A range reads the from and to values off
        /// the first entry.
        /// </summary>
        private void SetSubIntervalDetails()
        {
            // When the entity has no interval rows, nothing is loaded and the value fields keep
            // their current contents.
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.JobIntervalDetail != null &&
                SharedObject.Entity.JobIntervalDetail.Any())
            {
                // Calendar and counter branches are independent. Under a
                // calendar-or-single-counter type, rows [Month 3, RunningHours 500] give Calendar
                // 3 with Month selected, and Counter 500 with RunningHours selected.
                if (IsCalendarBased)
                {
                    var calendarInterval = SharedObject.Entity.JobIntervalDetail.FirstOrDefault(interval =>
                        CheckIsCalendarBased(interval)) ?? SharedObject.Entity.JobIntervalDetail.FirstOrDefault();

                    // SelectedCalendar stays null when the row's PjiId has no match in
                    // CalendarBasedList; the value is still loaded.
                    _selectedCalendar = CalendarBasedList.FirstOrDefault(subType => subType.Identifier
                          == calendarInterval.PjiId);

                    _calendar = calendarInterval.IntervalValue;
                }

                if (IsCounterBased)
                {
                    var counterInterval = SharedObject.Entity.JobIntervalDetail.FirstOrDefault(interval =>
                        !CheckIsCalendarBased(interval)) ?? SharedObject.Entity.JobIntervalDetail.FirstOrDefault();

                    _selectedCounter = CounterBasedList.FirstOrDefault(subType => subType.Identifier
                       == counterInterval.PjiId);

                    _counter = counterInterval.IntervalValue;
                }

                // Each counter type is looked up by its own PjiId. A type with no row leaves its
                // field unchanged rather than null.
                if (IsMultipleCounter)
                {
                    if (SharedObject.Entity.JobIntervalDetail.Any(interval => interval.PjiId ==
                        EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)))
                    {
                        _runningHoursValue = SharedObject.Entity.JobIntervalDetail.FirstOrDefault(interval =>
                            interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours)).IntervalValue;
                    }

                    if (SharedObject.Entity.JobIntervalDetail.Any(interval => interval.PjiId ==
                        EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)))
                    {
                        _eventsValue = SharedObject.Entity.JobIntervalDetail.FirstOrDefault(interval =>
                            interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)).IntervalValue;
                    }

                    if (SharedObject.Entity.JobIntervalDetail.Any(interval => interval.PjiId ==
                        EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution)))
                    {
                        _revolutionValue = SharedObject.Entity.JobIntervalDetail.FirstOrDefault(interval =>
                            interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution)).IntervalValue;
                    }
                }

                // A range job keeps both ends on one row, so both values come from the first row.
                if (IsRunningHoursRange)
                {
                    _runningHoursFromValue = SharedObject.Entity.JobIntervalDetail.FirstOrDefault().IntervalValue;
                    _runningHoursToValue = SharedObject.Entity.JobIntervalDetail.FirstOrDefault().IntervalToValue;
                }

                // Visibility is decided before the description is loaded. A visibility handler
                // that clears the description therefore cannot wipe the value read next.
                SetDescOfEventsVisibility();
                SetDescriptionOfEvents();
                RaiseSubIntervaTypesPropertyChanged();
            }
        }

        /// <summary>
        /// Takes the first non-blank Description from any interval row, not only from an Events
        /// row.
        /// </summary>
        private void SetDescriptionOfEvents()
        {
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.JobIntervalDetail != null &&
                SharedObject.Entity.JobIntervalDetail.Any(interval => !string.IsNullOrWhiteSpace(interval.Description)))
            {
                _descriptionOfEvent = SharedObject.Entity.JobIntervalDetail
                    .FirstOrDefault(interval => !string.IsNullOrWhiteSpace(interval.Description)).Description;
            }
        }

        /// <summary>
        /// Needed because the loaders write backing fields directly, which raises no notifications
        /// by itself.
        /// </summary>
        private void RaiseSubIntervaTypesPropertyChanged()
        {
            RaisePropertyChanged(() => SelectedCalendar);
            RaisePropertyChanged(() => Calendar);
            RaisePropertyChanged(() => SelectedCounter);
            RaisePropertyChanged(() => Counter);
            RaisePropertyChanged(() => RunningHoursValue);
            RaisePropertyChanged(() => EventsValue);
            RaisePropertyChanged(() => DescriptionOfEvent);
            RaisePropertyChanged(() => RevolutionValue);
            RaisePropertyChanged(() => RunningHoursFromValue);
            RaisePropertyChanged(() => RunningHoursToValue);
        }

        #endregion OnInitialised

        #region Validations

        /// <summary>
        /// Each rule returns a message, or an empty string when the value is valid. Rules for
        /// hidden sections return empty, so only the visible interval fields are checked. For
        /// example, a calendar-based job with Calendar 0 reports "greater than zero", with null
        /// reports blank, and 8 with Week selected gets the weeks limit.
        /// </summary>
        private void CreateValidations()
        {
            //Job name validation
            AddPropertyValidation(() => JobName, () =>
                string.IsNullOrWhiteSpace(JobName) ? "Job name cannot be blank" : string.Empty);

            //Job types validation
            AddPropertyValidation(() => SelectedJobType, () =>
                SelectedJobType == null ? "Job type cannot be blank." : string.Empty);

            //Schedule based on validation
            AddPropertyValidation(() => ScheduleBasedOnIdentifier, () =>
                string.IsNullOrWhiteSpace(ScheduleBasedOnIdentifier) ? "Schedule based on cannot be blank." : string.Empty);

            //Interval type validation
            AddPropertyValidation(() => SelectedJobIntervalType, () =>
                SelectedJobIntervalType == null ? "Interval type cannot be blank." : string.Empty);

            //Calendar validation
            AddPropertyValidation(() => Calendar, () =>
                IsCalendarBased && Calendar != null && Calendar == 0 ?
                    "Calendar value should be greater than zero." :
                IsCalendarBased ?
                    Calendar == null ? "Calendar cannot be blank." : GetMaxValidationForCalendar()
                   : string.Empty);

            //Counter validation
            AddPropertyValidation(() => Counter, () =>
                IsCounterBased && Counter != null && Counter == 0 ?
                    "Counter value should be greater than zero." :
                IsCounterBased ?
                    Counter == null ?  "Counters cannot be blank." : GetMaxEventsValidation()
                    : string.Empty);

            //Calendar Type validation
            AddPropertyValidation(() => SelectedCalendar, () =>
                IsCalendarBased && SelectedCalendar == null ? "Calendar cannot be blank." : string.Empty);

            //Counter Type validation
            AddPropertyValidation(() => SelectedCounter, () =>
                IsCounterBased && SelectedCounter == null ? "Counter cannot be blank." : string.Empty);

            // Multiple Running Hours validation
            AddPropertyValidation(() => RunningHoursValue, () =>
              IsMultipleCounter && RunningHoursValue.HasValue ? RunningHoursValueValidation() : string.Empty);

            //Multiple Revolution validation
            AddPropertyValidation(() => RevolutionValue, () =>
              IsMultipleCounter && RevolutionValue.HasValue ? RevolutionValueValidation() : string.Empty);

            //Multiple Events validation
            AddPropertyValidation(() => EventsValue, () =>
               IsMultipleCounter && EventsValue.HasValue ? EventsValueValidation() : string.Empty);

            //Description of event validation.
            AddPropertyValidation(() => DescriptionOfEvent, () => IsDecriptionOfEventVisible &&
                string.IsNullOrWhiteSpace(DescriptionOfEvent) ? "Description of event cannot be blank." : string.Empty);

            //Guideline template validation
            AddPropertyValidation(() => SelectedGuidelineTemplate, () =>
               SelectedGuidelineTemplate == null ? "Guideline template cannot be blank." : string.Empty);

            //Running hours from validation
            AddPropertyValidation(() => RunningHoursFromValue, () =>
               IsRunningHoursRange ? RunningHoursFromValidation() : string.Empty);

            //Runnning hours to validation
            AddPropertyValidation(() => RunningHoursToValue, () =>
               IsRunningHoursRange ? RunningHoursToValidaton() : string.Empty);
        }

        /// <summary>
        /// Counts the empty multiple-counter values. With RunningHours 500 and the other two empty
        /// the count is 2, so a warning shows and false is returned. With two values filled the
        /// count is 1 and the check passes.
        /// </summary>
        private bool CheckTwoCountersFilled()
        {
            int counter = 0;

            if (!RunningHoursValue.HasValue)
            {
                counter++;
            }

            if (!RevolutionValue.HasValue)
            {
                counter++;
            }

            if (!EventsValue.HasValue)
            {
                counter++;
            }

            if (counter > 1)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "At least two counter values should be filled");
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Checks in order: blank, not positive, then not below the "to" value. From 10 with To 10
        /// gives "between 1 and 10". A blank or zero "to" skips the comparison.
        /// </summary>
        private string RunningHoursFromValidation()
        {
            if (RunningHoursFromValue == null)
            {
                return "Running hours from cannot be blank.";
            }
            else if (RunningHoursFromValue <= 0)
            {
                return "Running hours from should be greater than zero.";
            }
            else if (RunningHoursToValue != null && RunningHoursToValue > 0 && RunningHoursFromValue >= RunningHoursToValue)
            {
                return $"Running hours from should be between 1 and {RunningHoursToValue}.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Allowed range is 2 to 99,999. For example, 1 returns the "greater than 1" message and
        /// 100000 returns the range message.
        /// </summary>
        private string RunningHoursToValidaton()
        {
            if (RunningHoursToValue == null)
            {
                return "Running hours to cannot be blank.";
            }
            else if (RunningHoursToValue <= 1)
            {
                return "Running hours to should be greater than 1.";
            }
            else if (RunningHoursToValue > 99999)
            {
                return $"Running hours to should be between 2 to 99,999";
            }

            return string.Empty;
        }

        /// <summary>
        /// Upper bound only, chosen by subtype: Month allows up to 240 and Week up to 6. With no
        /// subtype selected any value passes.
        /// </summary>
        private string GetMaxValidationForCalendar()
        {
            if (SelectedCalendar != null)
            {
                if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month) && Calendar > 240)
                {
                    return $"Months should be between 1 to {240}.";
                }

                if (SelectedCalendar.Identifier == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week) && Calendar > 6)
                {
                    return $"Weeks should be between 1 to 6.";
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// .Value is read without a check because the rule that calls this runs only when
        /// RunningHoursValue.HasValue; the same holds for the Revolution and Events validators
        /// below.
        /// </summary>
        private string RunningHoursValueValidation()
        {
            if (RunningHoursValue.Value <= 0)
            {
                return "Hours should be greater than zero.";
            }
            else if (RunningHoursValue.Value > 99999)
            {
                return $"Hours should be between 1 to 99,999.";
            }

            return string.Empty;
        }

        private string RevolutionValueValidation()
        {
            if (RevolutionValue.Value <= 0)
            {
                return "Revolution should be greater than zero.";
            }
            else if (RevolutionValue.Value > 999999999)
            {
                return $"Revolution should be between 1 to 999,999,999.";
            }

            return string.Empty;
        }

        private string EventsValueValidation()
        {
            if (EventsValue.Value <= 0)
            {
                return "Event should be greater than zero.";
            }
            else if (EventsValue.Value > 9999)
            {
                return $"Events should be between 1 to 9,999.";
            }

            return string.Empty;
        }

        /// <summary>
        /// Upper bounds for the single counter by subtype: RunningHours 99,999, Revolution
        /// 999,999,999 and Events 9,999. Lower bounds are handled in the Counter rule itself.
        /// </summary>
        private string GetMaxEventsValidation()
        {
            if (SelectedCounter != null)
            {
                if (SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours) && Counter > 99999)
                {
                    return $"Hours should be between 1 to 99,999.";
                }

                if(SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Revolution) && Counter > 999999999)
                {
                    return $"Revolution should be between 1 to 999,999,999.";
                }

                if(SelectedCounter.Identifier == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events) && Counter > 9999)
                {
                    return $"Events should be between 1 to 9,999.";
                }
            }

            return string.Empty;
        }

        #endregion Validations

        #region OnProperty Changed Actions

        #region Standard Description

        /// <summary>
        /// A null description is ignored, so clearing the field leaves the shared description as it
        /// was. Setting PjdId to null marks the text as no longer a copied description.
        /// </summary>
        private void OnStandardDescriptionChanged()
        {
            if (StandardDescription != null)
            {
                InitialiseJobDescription();
                SharedObject.JobDescription.Description = StandardDescription;
                SharedObject.JobDescription.PjdId = null;
                AddIsDirty();
                RaiseExternalChanges();
            }
        }

        #endregion Standard Description

        #region Guideline Template

        /// <summary>
        /// GuidelineText is refreshed first; PgtId is stored and PjdId cleared only for a non-null
        /// template.
        /// </summary>
        private void OnSelectedGuidelineTemplateChanged()
        {
            GetSelectedGuidelineDescription();

            if (_selectedGuidelineTemplate != null)
            {
                InitialiseJobDescription();
                SharedObject.JobDescription.PgtId = _selectedGuidelineTemplate.Identifier;
                SharedObject.JobDescription.PjdId = null;
                AddIsDirty();
                RaiseExternalChanges();
            }
        }

        /// <summary>
        /// Goes through the GuidelineDescription property, so the view is notified, and mirrors the
        /// text into JobDescription.GuidelineText.
        /// </summary>
        private void GetSelectedGuidelineDescription()
        {
            if (SelectedGuidelineTemplate != null)
            {
                GuidelineDescription = SelectedGuidelineTemplate.LongDescription;
                InitialiseJobDescription();
                SharedObject.JobDescription.GuidelineText = GuidelineDescription;
            }
        }

        /// <summary>
        /// Creates the shared JobDescription on first use. SharedObject itself must already be set.
        /// </summary>
        private void InitialiseJobDescription()
        {
            if (SharedObject.JobDescription == null)
            {
                SharedObject.JobDescription = new JobDescription();
            }
        }

        /// <summary>
        /// Runs at load, after GuidelineTemplateList is filled. It restores the selection and text
        /// through fields, so PjdId and the dirty state are not touched. An unknown PgtId leaves
        /// the selection null.
        /// </summary>
        private void SetGuidelineTemplate()
        {
            if (SharedObject != null && SharedObject.JobDescription != null &&
                !string.IsNullOrWhiteSpace(SharedObject.JobDescription.PgtId))
            {
                _selectedGuidelineTemplate = GuidelineTemplateList
                    .FirstOrDefault(guideline => guideline.Identifier == SharedObject.JobDescription.PgtId);

                RaisePropertyChanged(() => SelectedGuidelineTemplate);

                if (_selectedGuidelineTemplate != null)
                {
                    _guidelineDescription = _selectedGuidelineTemplate.LongDescription;
                    RaisePropertyChanged(() => GuidelineDescription);
                }
            }
        }

        /// <summary>
        /// Only an existing job with a JobDescription is loaded. It gets the same newline-to-HTML
        /// conversion used for copied descriptions.
        /// </summary>
        private void SetStandardDescription()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.HjbId) && SharedObject.JobDescription != null)
            {
                _standardDescription = SharedObject.JobDescription.Description;
                _standardDescription = _standardDescription.Replace("\n", "<br/>");
                _standardDescription = _standardDescription.Replace("\r", "&nbsp;");
                RaisePropertyChanged(() => StandardDescription);
            }
        }

        #endregion Guideline Template

        #region IndicationTypeId

        /// <summary>
        /// Priority order: certificate job type, then rounds job, then an unplanned interval type;
        /// otherwise the indication is cleared to null.
        /// </summary>
        private void UpdateIndicationTypeId()
        {
            if (SharedObject == null) { return; }

            if (_isCertificateSelected)
            {
                SharedObject.IndicationTypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.Certificates);
            }
            else if (_isRoundsJob)
            {
                SharedObject.IndicationTypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.Round);
            }
            else if (SharedObject.JobIntervalTypeId == EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType.UnPlanned))
            {
                SharedObject.IndicationTypeId = EnumsHelper.GetKeyValue(WorkOrderIndicationType.UnPlanned);
            }
            else
            {
                SharedObject.IndicationTypeId = null;
            }
        }

        #endregion IndicationTypeId

        #region Counter Change

        /// <summary>
        /// Creates an empty interval list on first use so the handlers below can query and add
        /// rows.
        /// </summary>
        private void InitialiseTaskInterval()
        {
            if (SharedObject != null && SharedObject.Entity != null && SharedObject.Entity.JobIntervalDetail == null)
            {
                SharedObject.Entity.JobIntervalDetail = new List<HotelDefectJobIntervalDetail>();
            }
        }

        /// <summary>
        /// Ensures one active counter row, meaning one whose PjiId is neither Month nor Week. A new
        /// row takes the selected subtype, or RunningHours when none is selected. An existing row
        /// is retagged, and a null selection leaves it unchanged.
        /// </summary>
        private void OnSelectedCounterChanged()
        {
            InitialiseTaskInterval();

            if (!SharedObject.Entity.JobIntervalDetail.Any(interval => !interval.IsIntervalDeleted && !CheckIsCalendarBased(interval)))
            {
                HotelDefectJobIntervalDetail interval = new HotelDefectJobIntervalDetail();
                interval.IsCalenderBased = false;

                if (SelectedCounter != null)
                {
                    interval.PjiId = SelectedCounter.Identifier;
                }
                else
                {
                    interval.PjiId = GetDefaultSubIntervalId(false);
                }

                SharedObject.Entity.JobIntervalDetail.Add(interval);
            }
            else
            {
                var entity = SharedObject.Entity.JobIntervalDetail.FirstOrDefault(interval => !interval.
                 IsIntervalDeleted && !CheckIsCalendarBased(interval));

                if (entity != null && SelectedCounter != null)
                {
                    entity.PjiId = SelectedCounter.Identifier;
                }
            }

            AddIsDirty();
            RaiseExternalChanges();
            SetDescOfEventsVisibility();
        }

        /// <summary>
        /// Calendar counterpart of OnSelectedCounterChanged. A new row with no selection defaults
        /// to Month.
        /// </summary>
        private void OnSelectedCalendarChanged()
        {
            InitialiseTaskInterval();

            if (!SharedObject.Entity.JobIntervalDetail.Any(interval => !interval.IsIntervalDeleted && CheckIsCalendarBased(interval)))
            {
                HotelDefectJobIntervalDetail interval = new HotelDefectJobIntervalDetail();
                interval.IsCalenderBased = true;

                if (SelectedCalendar != null)
                {
                    interval.PjiId = SelectedCalendar.Identifier;
                }
                else
                {
                    interval.PjiId = GetDefaultSubIntervalId(true);
                }

                SharedObject.Entity.JobIntervalDetail.Add(interval);
            }
            else
            {
                var entity = SharedObject.Entity.JobIntervalDetail.FirstOrDefault(interval => !interval.
                 IsIntervalDeleted && CheckIsCalendarBased(interval));

                if (entity != null && SelectedCalendar != null)
                {
                    entity.PjiId = SelectedCalendar.Identifier;
                }
            }

            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Classifies a row by its PjiId (Month or Week), not by its IsCalenderBased flag. A null
        /// row counts as non-calendar.
        /// </summary>
        private bool CheckIsCalendarBased(HotelDefectJobIntervalDetail interval)
        {
            if (interval != null)
            {
                return interval.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month) ||
                    interval.PjiId == EnumsHelper.GetKeyValue(CalendarIntervalTypes.Week);
            }

            return false;
        }

        /// <summary>
        /// Called by the owner before it moves to component mapping. With both kinds enabled, the
        /// non-short-circuit &amp; lets both checks run, so each missing selection shows its own
        /// warning, counter first. Other interval types always allow the move.
        /// </summary>
        public bool CanSelectComponentMappingTab()
        {
            if (IsCalendarBased && IsCounterBased)
            {
                bool isCounterSelected = IsCounterSelected();
                return IsCalendarSelected() & isCounterSelected;
            }
            else if (IsCounterBased)
            {
                return IsCounterSelected();
            }
            else if (IsCalendarBased)
            {
                return IsCalendarSelected();
            }

            return true;
        }

        private bool IsCounterSelected()
        {
            if (SelectedCounter == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Select counter type.");
                return false;
            }

            return true;
        }

        private bool IsCalendarSelected()
        {
            if (SelectedCalendar == null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Select calender type.");
                return false;
            }

            return true;
        }

        #endregion Counter Change

        #region Multiple Counters Change

        /// <summary>
        /// Events value changes also re-evaluate whether the description of event is shown.
        /// </summary>
        private void OnEventsValueChanged()
        {
            InitialiseTaskInterval();
            UpdateMultipleIntervalValue(CounterIntervalTypes.Events, _eventsValue);
            SetDescOfEventsVisibility();
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Shown when an Events value is set (multiple counters), or when the single counter
        /// subtype is the Events entry of CounterBasedList.
        /// </summary>
        private void SetDescOfEventsVisibility()
        {
            IsDecriptionOfEventVisible = _eventsValue != null || (_selectedCounter != null &&
                _selectedCounter == CounterBasedList.FirstOrDefault(counter => counter.Identifier ==
                EnumsHelper.GetKeyValue(CounterIntervalTypes.Events)));
        }

        private void OnIsDecriptionOfEventVisibleChanged()
        {
            if (IsDecriptionOfEventVisible == false)
            {
                DescriptionOfEvent = null;
            }
        }

        private void OnDescriptionOfEventChanged()
        {
            AddIsDirty();
            RaiseExternalChanges();
            UpdateDescriptionOfEvents();
        }

        /// <summary>
        /// Only the active Events row receives the text; when no such row exists the description is
        /// kept only in this view model.
        /// </summary>
        private void UpdateDescriptionOfEvents()
        {
            var entity = SharedObject.Entity.JobIntervalDetail.FirstOrDefault(interval => !interval.IsIntervalDeleted
             && interval.PjiId == EnumsHelper.GetKeyValue(CounterIntervalTypes.Events));
            if (entity != null)
            {
                entity.Description = _descriptionOfEvent;
            }
        }

        private void OnRevolutionValueChanged()
        {
            InitialiseTaskInterval();
            UpdateMultipleIntervalValue(CounterIntervalTypes.Revolution, _revolutionValue);
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnRunningHoursValueChanged()
        {
            InitialiseTaskInterval();
            UpdateMultipleIntervalValue(CounterIntervalTypes.RunningHours, _runningHoursValue);
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Writes the range's upper end to IntervalToValue; the "from" handler below writes
        /// IntervalValue on the same RunningHours row.
        /// </summary>
        private void OnRunningHoursToValueChanged()
        {
            InitialiseTaskInterval();
            UpdateMultipleIntervalValue(CounterIntervalTypes.RunningHours, _runningHoursToValue, isIntervalToSelected: true);
            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnRunningHoursFromValueChanged()
        {
            InitialiseTaskInterval();
            UpdateMultipleIntervalValue(CounterIntervalTypes.RunningHours, _runningHoursFromValue);
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Used by both multiple counters and ranges. With no active row of this type a new row is
        /// added. With one, a null source flags a saved row (non-blank HjvId) deleted or removes an
        /// unsaved one; otherwise the value is updated. Clearing either range end therefore drops
        /// the whole row, both ends together.
        /// </summary>
        private void UpdateMultipleIntervalValue(CounterIntervalTypes counterType, int? source, bool isIntervalToSelected = false)
        {
            if (!SharedObject.Entity.JobIntervalDetail.Any(interval => !interval.IsIntervalDeleted && interval.PjiId ==
             EnumsHelper.GetKeyValue(counterType)))
            {
                HotelDefectJobIntervalDetail interval = new HotelDefectJobIntervalDetail();
                interval.IsCalenderBased = false;

                if (!isIntervalToSelected)
                {
                    interval.IntervalValue = source;
                }
                else
                {
                    interval.IntervalToValue = source;
                }

                interval.PjiId = EnumsHelper.GetKeyValue(counterType);
                SharedObject.Entity.JobIntervalDetail.Add(interval);
            }
            else
            {
                var entity = SharedObject.Entity.JobIntervalDetail.FirstOrDefault(interval => !interval.IsIntervalDeleted &&
                     interval.PjiId == EnumsHelper.GetKeyValue(counterType));

                if (entity != null)
                {
                    if (source == null)
                    {
                        if (!string.IsNullOrWhiteSpace(entity.HjvId))
                        {
                            entity.IsIntervalDeleted = true;
                        }
                        else
                        {
                            SharedObject.Entity.JobIntervalDetail.Remove(entity);
                        }
                    }
                    else
                    {
                        if (!isIntervalToSelected)
                        {
                            entity.IntervalValue = source;
                        }
                        else
                        {
                            entity.IntervalToValue = source;
                        }
                    }
                }
            }
        }

        #endregion Multiple Counters Change

        #region Calendar Change

        /// <summary>
        /// Calendar values use the single-interval path, which keeps the row even when the value is
        /// cleared.
        /// </summary>
        private void OnCalendarChanged()
        {
            InitialiseTaskInterval();
            UpdateSingleIntervalValue(true, _calendar);
            AddIsDirty();
            RaiseExternalChanges();
        }

        #endregion Calendar Change

        #region Counter Change

        private void OnCounterChanged()
        {
            InitialiseTaskInterval();
            UpdateSingleIntervalValue(false, _counter);
            AddIsDirty();
            RaiseExternalChanges();
            // Event visibility is rechecked here as well as in OnSelectedCounterChanged.
            SetDescOfEventsVisibility();
        }

        #endregion Counter Change

        /// <summary>
        /// Unlike UpdateMultipleIntervalValue, a null source is stored as null and no row is
        /// removed. Typing Counter 200 before choosing a subtype adds a RunningHours row; choosing
        /// Revolution afterwards retags that row's PjiId.
        /// </summary>
        private void UpdateSingleIntervalValue(bool isCalendarBased, int? source)
        {
            if (!SharedObject.Entity.JobIntervalDetail.Any(interval => !interval.IsIntervalDeleted && (isCalendarBased ?
             CheckIsCalendarBased(interval) : !CheckIsCalendarBased(interval))))
            {
                HotelDefectJobIntervalDetail interval = new HotelDefectJobIntervalDetail();
                interval.IsCalenderBased = isCalendarBased;
                interval.IntervalValue = source;
                interval.PjiId = GetDefaultSubIntervalId(isCalendarBased);
                SharedObject.Entity.JobIntervalDetail.Add(interval);
            }
            else
            {
                var entity = SharedObject.Entity.JobIntervalDetail.FirstOrDefault(interval => !interval.IsIntervalDeleted &&
                (isCalendarBased ? CheckIsCalendarBased(interval) : !CheckIsCalendarBased(interval)));

                if (entity != null)
                {
                    entity.IntervalValue = source;
                }
            }
        }

        /// <summary>
        /// Month for calendar rows and RunningHours for counter rows, used until the user picks a
        /// subtype.
        /// </summary>
        private string GetDefaultSubIntervalId(bool isCalendarBased)
        {
            return isCalendarBased ? EnumsHelper.GetKeyValue(CalendarIntervalTypes.Month) :
                EnumsHelper.GetKeyValue(CounterIntervalTypes.RunningHours);
        }

        #region Job name

        /// <summary>
        /// The name is copied to SharedObject only when it exists, but the tab is marked dirty
        /// either way.
        /// </summary>
        private void OnJobNameChanged()
        {
            if (SharedObject != null)
            {
                SharedObject.JobName = JobName;
            }

            AddIsDirty();
            RaiseExternalChanges();
        }

        #endregion Onjobname changed

        #region Seleted when ItemInterval / Job Type changed

        /// <summary>
        /// Order matters. Rows are wiped first, then the new id is stored, because
        /// UpdateIndicationTypeId reads SharedObject.JobIntervalTypeId. Flags are recomputed before
        /// the subtype and value fields are cleared.
        /// </summary>
        private void OnSelectedJobIntervalTypeChanged()
        {
            DeleteAllIntervalsFromEntity();
            UpdateJobIntervalTypeId();
            UpdateSubIntervalVisibilities();
            UpdateSubIntervalTypes();
            UpdateSubIntervalValues();
            UpdateIndicationTypeId();
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Rows with a non-blank HjbId are flagged deleted and the others are removed. The removal
        /// list is built with ToList first, so the source list is not changed while it is being
        /// enumerated.
        /// </summary>
        private void DeleteAllIntervalsFromEntity()
        {
            if (_sharedObject.Entity.JobIntervalDetail != null &&
                _sharedObject.Entity.JobIntervalDetail.Any(interval => !interval.IsIntervalDeleted))
            {
                _sharedObject.Entity.JobIntervalDetail.Where(interval => !string.IsNullOrWhiteSpace(interval.HjbId))
                        .ToList().ForEach(interval => interval.IsIntervalDeleted = true);

                List<HotelDefectJobIntervalDetail> hotelDefectJobIntervalDetails = _sharedObject.Entity.JobIntervalDetail
                    .Where(interval => string.IsNullOrWhiteSpace(interval.HjbId)).ToList();

                if (hotelDefectJobIntervalDetails != null)
                {
                    foreach (HotelDefectJobIntervalDetail listItem in hotelDefectJobIntervalDetails)
                    {
                        _sharedObject.Entity.JobIntervalDetail.Remove(listItem);
                    }
                }
            }
        }

        /// <summary>
        /// Fields are cleared directly: going through the setters would run handlers that re-create
        /// the interval rows just deleted.
        /// </summary>
        private void UpdateSubIntervalValues()
        {
            _counter = null;
            _calendar = null;
            _revolutionValue = null;
            _runningHoursValue = null;
            _eventsValue = null;
            _descriptionOfEvent = null;
            _runningHoursFromValue = null;
            _runningHoursToValue = null;
            RaisePropertyChanged(() => Counter);
            RaisePropertyChanged(() => Calendar);
            RaisePropertyChanged(() => RevolutionValue);
            RaisePropertyChanged(() => RunningHoursValue);
            RaisePropertyChanged(() => EventsValue);
            RaisePropertyChanged(() => DescriptionOfEvent);
            RaisePropertyChanged(() => RunningHoursFromValue);
            RaisePropertyChanged(() => RunningHoursToValue);
        }

        private void UpdateJobIntervalTypeId()
        {
            if (SharedObject != null && SelectedJobIntervalType != null)
            {
                SharedObject.JobIntervalTypeId = SelectedJobIntervalType.AttributeId;
            }
        }

        /// <summary>
        /// Subtypes are cleared through fields for the same reason, so no new interval rows are
        /// added.
        /// </summary>
        private void UpdateSubIntervalTypes()
        {
            _selectedCalendar = null;
            _selectedCounter = null;
            RaisePropertyChanged(() => SelectedCalendar);
            RaisePropertyChanged(() => SelectedCounter);
        }

        /// <summary>
        /// Mapping: CounterBased gives counter, CalendarBased gives calendar,
        /// CalendarOrSingleCounter gives both, MultipleCounters gives multiple,
        /// CalendarOrMultipleCounters gives calendar plus multiple, and RunningHoursRange gives
        /// range. No selection turns all of them off.
        /// </summary>
        private void UpdateSubIntervalVisibilities()
        {
            if (SelectedJobIntervalType == null)
            {
                IsCalendarBased = IsCounterBased = IsMultipleCounter = IsRunningHoursRange = IsDecriptionOfEventVisible = false;
                return;
            }

            string jobIntervalTypeId = SelectedJobIntervalType.AttributeId;

            IsCounterBased = jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CounterBased) ||
                jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrSingleCounter);

            IsCalendarBased = jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased) ||
                jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrSingleCounter) ||
                jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters);

            IsMultipleCounter = jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.MultipleCounters) ||
                jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters);

            IsRunningHoursRange = jobIntervalTypeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.RunningHoursRange);

            IsDecriptionOfEventVisible = false;
        }

        #endregion Seleted when ItemInterval / Job Type changed

        #endregion OnProperty Changed Actions

        #region Set Details

        /// <summary>
        /// Called by the owner after IsInViewMode changes, because that setter does not recompute
        /// enablement or command state on its own.
        /// </summary>
        public void UpdateViewMode()
        {
            SetRadioButtonsEnability();
            SetDropDownsEnability();
            UpdateIntervalValuesEnability();
            RaiseCommandChanges();
        }

        private void UpdateIntervalValuesEnability()
        {
            IsIntervalValuesEnabled = !_isInViewMode;
        }

        private void SetSharedObject()
        {
            if (SharedObject != null && !string.IsNullOrWhiteSpace(SharedObject.HjbId))
            {
                JobName = SharedObject.JobName;
            }
        }

        /// <summary>
        /// A previous load is cancelled before a new token is made. Both lookups run together; the
        /// steps after the await need them. SetJobDetails needs JobTypeList, enablement needs the
        /// restored rounds flag, and SetGuidelineTemplate needs GuidelineTemplateList.
        /// </summary>
        private async Task GetDropdowns()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            var parallelTasks = new List<Task>
            {
                GetJobTypes(token),
                GetGuidelineList(token)
            };

            await Task.WhenAll(parallelTasks);
            InitialiseAttachments();
            SetJobDetails();
            SetRadioButtonsEnability();
            SetDropDownsEnability();
            SetStandardDescription();
            SetGuidelineTemplate();
        }

        /// <summary>
        /// Attachments are created once with fixed parameters; vessel and source ids are refreshed
        /// on each call. Edit events are subscribed only after refresh, in OnRefreshComplete.
        /// </summary>
        private void InitialiseAttachments()
        {
            if (Attachments == null)
            {
                Attachments = new DocumentDetailCollectionViewModel(NavigationContext, new AttachmentParameters()
                {
                    DocumentSubModule = SubModule.HOT,
                    Category = DocumentCategory.HDM,
                    EtxId = "GLAS00000084"
                });
            }

            if (Attachments != null && Attachments.Parameters != null)
            {
                Attachments.Parameters.VesselId = SharedObject.VesId;
                Attachments.Parameters.SourceId = SharedObject != null ? SharedObject.HjbId : null;
            }

            Attachments.Refresh();
            Attachments.OnRefreshComplete += new Action(OnRefreshComplete);
            Attachments.OnDocumentCollectionChanged += RaiseExternalChanges;
        }

        /// <summary>
        /// Property edits in attachments count as tab changes only when the tab is editable.
        /// </summary>
        private void OnRefreshComplete()
        {
            if (Attachments != null && !_isInViewMode)
            {
                Attachments.OnPropertyValuesChanged += RaiseExternalChanges;
            }
        }

        private void MakeTabDirty()
        {
            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// A cancelled or empty result leaves GuidelineTemplateList unchanged. The busy counter is
        /// released in finally whatever the outcome.
        /// </summary>
        private async Task GetGuidelineList(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> guidelineList = null;

            try
            {
                guidelineList = await VMService.DataService.VesselServiceCoreAPI.GetJobDescriptionGuideline(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (guidelineList != null && guidelineList.Any())
            {
                GuidelineTemplateList = new SpecialisedObservableCollection<Lookup>(guidelineList);
            }
        }

        /// <summary>
        /// When the unmap dialog is needed, UpdateValuesAndEnabilities waits for its answer in
        /// OnUnmapComponentDialogClosed. The tab is marked dirty right away on either path.
        /// </summary>
        private void OnSelectedJobTypeChanged()
        {
            if (ShouldOpenUnmapPopup())
            {
                VMService.DialogService.Confirm(GetUnmapComponentsDialogue());
            }
            else
            {
                UpdateValuesAndEnabilities();
            }

            AddIsDirty();
            RaiseExternalChanges();
        }

        private void OnScheduleBasedOnIdentifierChanged()
        {
            if (SharedObject != null)
            {
                SharedObject.ScheduleBasedOnId = _scheduleBasedOnIdentifier;
            }

            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// Rounds and certificate jobs are forced to a due-date schedule and a calendar-based
        /// interval. Both go through the setters, so a changed interval type also wipes the
        /// interval rows.
        /// </summary>
        private void SetDefaultDropdownValues()
        {
            if (_isRoundsJob || _isCertificateSelected)
            {
                ScheduleBasedOnIdentifier = ScheduleList.Where(schedule =>
                    schedule.AttributeId == EnumsHelper.GetKeyValue(JobScheduleBasedOn.ScheduleDueDate)).FirstOrDefault().AttributeId;

                SelectedJobIntervalType = JobIntervalTypeList.Where(interval =>
                    interval.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased)).FirstOrDefault();
            }
        }

        /// <summary>
        /// Component mapping also locks these dropdowns. The HdmCheckIntervalTypes message re-runs
        /// this method when the mapping changes elsewhere.
        /// </summary>
        private void SetDropDownsEnability()
        {
            IsScheduleTaskBasedOnEnabled = !_isCertificateSelected && !_isRoundsJob && !SharedObject.IsComponentsMapped && !_isInViewMode;
            IsIntervalTypeEnable = !_isCertificateSelected && !_isRoundsJob && !SharedObject.IsComponentsMapped && !_isInViewMode;
        }

        /// <summary>
        /// Certificate and rounds jobs lock the approval and assessment options. Only a certificate
        /// job type blocks the rounds choice.
        /// </summary>
        private void SetRadioButtonsEnability()
        {
            IsCriticalityEnabled = !_isInViewMode;
            CanSelectRoundsJob = !_isCertificateSelected && !_isInViewMode;
            IsVesselApproverEnabled = !_isCertificateSelected && !_isRoundsJob && !_isInViewMode;
            IsOfficeApproverEnabled = !_isCertificateSelected && !_isRoundsJob && !_isInViewMode;
            IsHSEAssesmentEnabled = !_isCertificateSelected && !_isRoundsJob && !_isInViewMode;
        }

        /// <summary>
        /// Only switching rounds on, while components are mapped and not all of them are calendar
        /// based, asks for confirmation. Switching it off applies at once.
        /// </summary>
        private void OnIsRoundsJobChanged()
        {
            if (_isRoundsJob && SharedObject.IsComponentsMapped && !SharedObject.IsAllComponentsCalendarBased)
            {
                VMService.DialogService.Confirm(GetUnmapComponentsDialogue());
            }
            else
            {
                SetComponentsRoundsIndicationId();
                UpdateValuesAndEnabilities();
            }

            AddIsDirty();
            RaiseExternalChanges();
        }

        /// <summary>
        /// The flag is broadcast under a fixed token rather than this tab's ID, so every recipient
        /// registered for that token and bool type receives it.
        /// </summary>
        private void SetComponentsRoundsIndicationId()
        {
            if (IsRoundsJob)
            {
                _isCertificateSelected = false;
            }

            Messenger.Default.Send(IsRoundsJob, "HdmRoundsJobChangedToken");
        }

        /// <summary>
        /// The bool payload is ignored; the message only triggers a recomputation.
        /// </summary>
        private void CheckIntervalTypes(bool result)
        {
            SetDropDownsEnability();
        }

        /// <summary>
        /// True only when switching from another non-blank job type to Certificates while
        /// components are mapped and not all are calendar based. The first selection, with no
        /// previous type, never asks.
        /// </summary>
        private bool ShouldOpenUnmapPopup()
        {
            string previousJobTypeId = _previousJobType == null ? null : _previousJobType.Identifier;
            string jobTypeId = _selectedJobType == null ? null : _selectedJobType.Identifier;
            string certificateJobTypId = EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobType.Certificates);

            if (string.IsNullOrWhiteSpace(previousJobTypeId) || string.IsNullOrWhiteSpace(jobTypeId))
            {
                return false;
            }
            else if (previousJobTypeId != certificateJobTypId && jobTypeId == certificateJobTypId)
            {
                return SharedObject.IsComponentsMapped && !SharedObject.IsAllComponentsCalendarBased;
            }

            return false;
        }

        private DialogParameters GetUnmapComponentsDialogue()
        {
            return new DialogParameters()
            {
                Content = "All data for mapped components will be removed and will be required to be updated on the  Schedule Task level. Would you like to continue with Job type change?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = OnUnmapComponentDialogClosed
            };
        }

        /// <summary>
        /// Yes broadcasts removal of all components. Any other answer, including closing the dialog
        /// (null), reverts the rounds flag or the job type. The revert uses fields so the setters
        /// do not reopen the dialog. Both paths then recompute the dependent values.
        /// </summary>
        private void OnUnmapComponentDialogClosed(bool? isYes)
        {
            if (isYes == true)
            {
                Messenger.Default.Send(true, "HdmRemoveAllComponentsToken");
                AddIsDirty();
                RaiseExternalChanges();
            }
            else
            {
                if (_isRoundsJob)
                {
                    _isRoundsJob = false;
                    RaisePropertyChanged(() => IsRoundsJob);
                }
                else
                {
                    _selectedJobType = _previousJobType;
                    RaisePropertyChanged(() => SelectedJobType);
                }
            }

            SetComponentsRoundsIndicationId();
            UpdateValuesAndEnabilities();
        }

        /// <summary>
        /// The certificate flag is set before the radio values, which can turn rounds off.
        /// Enablement and indication use the settled flags, and the defaults are applied last.
        /// </summary>
        private void UpdateValuesAndEnabilities()
        {
            UpdateJobType();
            SetCertificateSelection();
            UpdateRadioButtonValues();
            SetRadioButtonsEnability();
            SetDropDownsEnability();
            UpdateIndicationTypeId();
            SetDefaultDropdownValues();
        }

        private void UpdateJobType()
        {
            if (SharedObject != null && SelectedJobType != null)
            {
                SharedObject.PjcId = SelectedJobType.Identifier;
                SharedObject.JobType = SelectedJobType.LongDescription;
            }
        }

        private void SetCertificateSelection()
        {
            _isCertificateSelected = SelectedJobType != null && SelectedJobType.Identifier ==
                EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Vessel.JobType.Certificates);
        }

        /// <summary>
        /// Certificate wins over rounds: the rounds flag is cleared, and both cases set the three
        /// approval and assessment flags to false.
        /// </summary>
        private void UpdateRadioButtonValues()
        {
            if (_isCertificateSelected)
            {
                _isRoundsJob = false;
                RaisePropertyChanged(() => IsRoundsJob);
                SetRadioButtonsToNo();
            }
            else if (_isRoundsJob)
            {
                SetRadioButtonsToNo();
            }
        }

        private void SetRadioButtonsToNo()
        {
            SharedObject.IsHODApprovalRequired = false;
            SharedObject.IsHSEAssessmentRequired = false;
            SharedObject.IsOfficeApprovalRequired = false;
        }

        /// <summary>
        /// Starts from an empty list, so a cancelled call leaves JobTypeList unchanged, as an empty
        /// result does.
        /// </summary>
        private async Task GetJobTypes(CancellationToken token)
        {
            AddIsBusy();
            List<Lookup> jobTypeList = new List<Lookup>();

            try
            {
                jobTypeList = await VMService.DataService.VesselServiceCoreAPI.GetJobType
                    (MaintenanceType.FormalProcess, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (jobTypeList != null && jobTypeList.Any())
            {
                JobTypeList = new SpecialisedObservableCollection<Lookup>(NavigationContext, jobTypeList);
            }
        }

        #endregion Set Details

        #region Change Notifications

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        /// <summary>
        /// The fields are checked first so that refreshing does not create commands no one has used
        /// yet.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_copyDescriptionCommand != null)
            {
                CopyDescriptionCommand.RaiseCanExecuteChanged();
            }

            if (_changeSystemAreaCommand != null)
            {
                ChangeSystemAreaCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion Change Notifications

        #region Commands

        /// <summary>
        /// Passing ID lets the dialog's reply reach SetCopiedStandardDescription through the
        /// ID-keyed registration.
        /// </summary>
        private void NavigateCopyDescription()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateCopyDescriptionDialog(NavigationContext,
                _selectedVessel.Identifier, ID, _selectedJobType?.Identifier);
        }

        private bool CanCopyDescription()
        {
            return !_isInViewMode;
        }

        /// <summary>
        /// Passing ID and the current PgrId lets a string reply under this ID reach SetCategoryId.
        /// </summary>
        private void NavigateSystemArea()
        {
            VMService.ModuleNavigationService.HotelDefectManager.NavigateSystemAreaTreeDialog(NavigationContext, _selectedVessel,
                ID, SharedObject.PgrId, false, "", "", false);
        }

        private bool CanNavigateSystemArea()
        {
            return !_isInViewMode;
        }

        #endregion Commands

        /// <summary>
        /// Removes the three constructor registrations, detaches attachment handlers, releases
        /// lists and shared state, and calls base.Cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "HdmCheckIntervalTypes", CheckIntervalTypes);
            Messenger.Default.Unregister<string>(this, ID, SetCategoryId);
            Messenger.Default.Unregister<HotelDefectJobDescriptionResponseViewModel>(this, ID, SetCopiedStandardDescription);

            _copyDescriptionCommand = null;
            _changeSystemAreaCommand = null;

            if (_previousJobType != null)
            {
                _previousJobType = null;
            }

            if (_scheduleList != null)
            {
                _scheduleList.Cleanup();
                _scheduleList = null;
            }

            if (_jobTypeList != null)
            {
                _jobTypeList.Cleanup();
                _jobTypeList = null;
            }

            if (_selectedJobType != null)
            {
                _selectedJobType = null;
            }

            if (_calendarBasedList != null)
            {
                _calendarBasedList.Clear();
                _calendarBasedList = null;
            }

            if (_counterBasedList != null)
            {
                _counterBasedList.Clear();
                _counterBasedList = null;
            }

            if (_jobIntervalTypeList != null)
            {
                _jobIntervalTypeList.Cleanup();
                _jobIntervalTypeList = null;
            }

            if (_selectedJobIntervalType != null)
            {
                _selectedJobIntervalType = null;
            }


            if (_scheduleList != null)
            {
                _scheduleList.Cleanup();
                _scheduleList = null;
            }

            if (_guidelineTemplateList != null)
            {
                _guidelineTemplateList.Cleanup();
                _guidelineTemplateList = null;
            }

            if (_sharedObject != null)
            {
                _sharedObject.Cleanup();
                _sharedObject = null;
            }

            if (_selectedGuidelineTemplate != null)
            {
                _selectedGuidelineTemplate = null;
            }

            if (_attachments != null)
            {
                _attachments.OnDocumentCollectionChanged -= MakeTabDirty;
                _attachments.OnPropertyValuesChanged -= MakeTabDirty;
                _attachments.OnRefreshComplete -= OnRefreshComplete;
                _attachments.Cleanup();
                _attachments = null;
            }

            _selectedCalendar = null;
            _selectedCounter = null;
            _selectedGuidelineTemplate = null;
            ExternalChanges = null;
            _selectedVessel = null;
            base.Cleanup();
        }
    }
}
