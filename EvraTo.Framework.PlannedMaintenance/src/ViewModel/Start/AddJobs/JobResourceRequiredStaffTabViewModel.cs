/*
 * Backs a tab where the staff needed for a scheduled maintenance job and its completion details
 * are edited, working on a shared ScheduleTaskViewModel passed in by the caller. The constructor
 * sets the counter visibility and tolerance-window flags, builds the rank pickers and validation
 * rules, and starts an unawaited load that fetches departments and approvers and then copies the
 * saved task values into backing fields. The user then chooses ship staff (department, responsible
 * rank, approver and a list of mapped ranks with man-hours and cost) or shore staff (one man-hours
 * and cost pair), and switching clears the other mode's values and swaps its validation rules.
 * Most edits mark the tab dirty and invoke OnPropertiesChanged. SetSave writes the edited values
 * back into ResourceDetails and its TaskMappedRanks list, then sends the completion-date flag
 * through Messenger to the parent's token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class JobResourceRequiredStaffTabViewModel : TabItemViewModel
    {
        /// <summary>
        /// Callback invoked by RaisePropertiesChanged after the tab is marked dirty. Cleanup sets
        /// it to null, so notifications raised after cleanup reach no listener.
        /// </summary>
        public Action OnPropertiesChanged;
        /// <summary>
        /// True once the user changes CompletionDate or the caller says it was already changed. It
        /// decides the default date in GetStaffRequiredDetails and is copied to ResourceDetails and
        /// broadcast by SetSave.
        /// </summary>
        private bool _isCompletionDateChanged;

        /// <summary>
        /// Calendar type name and id from the caller. They are not edited here and are only copied
        /// into ToleranceType and ToleranceTypeId during SetSave.
        /// </summary>
        private string _calendarType;

        private string _calendarTypeId;

        private DateTime? _completionDate;

        public DateTime? CompletionDate
        {
            get { return _completionDate; }
            set
            {
                // Only a real change (Set returns true) sets the changed flag and dirties the tab.
                // GetStaffRequiredDetails writes _completionDate directly, so the initial load
                // does neither.
                if (Set(() => CompletionDate, ref _completionDate, value))
                {
                    _isCompletionDateChanged = true;
                    MakeTabDirty();
                }
            }
        }

        private bool _isRunningHoursVisible;

        public bool IsRunningHoursVisible
        {
            get { return _isRunningHoursVisible; }
            set { Set(() => IsRunningHoursVisible, ref _isRunningHoursVisible, value); }
        }

        private bool _isRevolutionVisible;

        public bool IsRevolutionVisible
        {
            get { return _isRevolutionVisible; }
            set { Set(() => IsRevolutionVisible, ref _isRevolutionVisible, value); }
        }

        private bool _isEventsVisible;

        public bool IsEventsVisible
        {
            get { return _isEventsVisible; }
            set { Set(() => IsEventsVisible, ref _isEventsVisible, value); }
        }


        /// <summary>
        /// Task being edited, shared with the caller. The counter setters and SetSave write into
        /// it, and most of the class assumes it is not null.
        /// </summary>
        private ScheduleTaskViewModel _resourceDetails;

        public ScheduleTaskViewModel ResourceDetails
        {
            get { return _resourceDetails; }
            set { Set(() => ResourceDetails, ref _resourceDetails, value); }
        }

        /// <summary>
        /// Both window flags are decided together by SetUpBeforeWindowAndAfterWindow from the job
        /// interval type.
        /// </summary>
        private bool _isAfterWindowEnable;
        public bool IsAfterWindowEnable
        {
            get { return _isAfterWindowEnable; }
            set { Set(() => IsAfterWindowEnable, ref _isAfterWindowEnable, value); }
        }
        private bool _isBeforeWindowEnable;
        public bool IsBeforeWindowEnable
        {
            get { return _isBeforeWindowEnable; }
            set { Set(() => IsBeforeWindowEnable, ref _isBeforeWindowEnable, value); }
        }

        /// <summary>
        /// Responsible rank. Picks arrive through the RankLookup callback, and each real change
        /// raises the dirty notification.
        /// </summary>
        private BaseScrollItem<SearchCrewRankResponse> _selectedRankItem;
        public BaseScrollItem<SearchCrewRankResponse> SelectedRankItem
        {
            get { return _selectedRankItem; }
            set
            {
                if (Set(() => SelectedRankItem, ref _selectedRankItem, value))
                {
                    OnSelectedRankItemChanged();
                }
            }
        }

        private RankLookupControlViewModel _rankLookup;
        public RankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        /// <summary>
        /// Ship staff is the starting mode, which matches the ship-staff validation rules installed
        /// in the constructor.
        /// </summary>
        private bool _isShipStaff = true;
        public bool IsShipStaff
        {
            get { return _isShipStaff; }
            set
            {
                // The result of Set is ignored, so the branch below runs again even when true is
                // reassigned, clearing shore values and dirtying the tab each time.
                Set(() => IsShipStaff, ref _isShipStaff, value);
                // Only assigning true switches modes: it forces IsShoreStaff to false (whose
                // setter does nothing further for false), clears the shore values and swaps in the
                // ship rules. Assigning false alone leaves both flags false.
                if (IsShipStaff)
                {
                    IsShoreStaff = false;
                    ClearShoreStaff();
                    CreateShipStaffValidations();
                    MakeTabDirty();
                }
            }
        }

        private bool _isShoreStaff;
        public bool IsShoreStaff
        {
            get { return _isShoreStaff; }
            set
            {
                Set(() => IsShoreStaff, ref _isShoreStaff, value);
                // Mirror of IsShipStaff: assigning true clears the ship-side selections, mapped
                // ranks and tolerance windows, and installs the shore rules.
                if (IsShoreStaff)
                {
                    IsShipStaff = false;
                    ClearShipStaff();
                    CreateShoreStaffValidations();
                    MakeTabDirty();
                }
            }
        }

        private List<Lookup> _departmentList;
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        /// <summary>
        /// Tolerance before the due point. SetSave copies it to ResourceDetails.ToleranceValue only
        /// when it or AfterWindow is positive.
        /// </summary>
        private int? _beforeWindow;
        public int? BeforeWindow
        {
            get { return _beforeWindow; }
            set
            {
                if (Set(() => BeforeWindow, ref _beforeWindow, value))
                {
                    MakeTabDirty();
                }
            }
        }

        private decimal? _runningHoursValue;
        public decimal? RunningHoursValue
        {
            get { return _runningHoursValue; }
            set
            {
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value))
                {
                    // Writes through to the task at once. The cast to int truncates toward zero,
                    // so 12.9 becomes 12 and -0.5 becomes 0; ResourceDetails must not be null when
                    // this runs.
                    if (RunningHoursValue.HasValue)
                    {
                        ResourceDetails.LastRunningHours = (int)value.Value;
                    }
                    else
                    {
                        ResourceDetails.LastRunningHours = null;
                    }
                    MakeTabDirty();
                }
            }
        }

        private decimal? _revolutionValue;
        public decimal? RevolutionValue
        {
            get { return _revolutionValue; }
            set
            {
                if (Set(() => RevolutionValue, ref _revolutionValue, value))
                {
                    // Same write-through and truncation as RunningHoursValue, into LastRevolution.
                    if (RevolutionValue.HasValue)
                    {
                        ResourceDetails.LastRevolution = (int)value.Value;
                    }
                    else
                    {
                        ResourceDetails.LastRevolution = null;
                    }
                    MakeTabDirty();
                }
            }
        }

        private decimal? _eventValue;
        public decimal? EventValue
        {
            get { return _eventValue; }
            set
            {
                if (Set(() => EventValue, ref _eventValue, value))
                {
                    // Same write-through and truncation, into LastEvent.
                    if (EventValue.HasValue)
                    {
                        ResourceDetails.LastEvent = (int)value.Value;
                    }
                    else
                    {
                        ResourceDetails.LastEvent = null;
                    }
                    MakeTabDirty();
                }
            }
        }

        private int? _afterWindow;
        public int? AfterWindow
        {
            get { return _afterWindow; }
            set
            {
                if (Set(() => AfterWindow, ref _afterWindow, value))
                {
                    MakeTabDirty();
                }
            }
        }

        /// <summary>
        /// Shore-mode man hours. They are validated only while the shore rules are installed, and
        /// SetSave stores them as a whole number.
        /// </summary>
        private decimal? _manHoursShore;
        public decimal? ManHoursShore
        {
            get { return _manHoursShore; }
            set
            {
                if (Set(() => ManHoursShore, ref _manHoursShore, value))
                {
                    MakeTabDirty();
                }
            }
        }

        private decimal? _costPerManHoursShore;
        public decimal? CostPerManHoursShore
        {
            get { return _costPerManHoursShore; }
            set
            {
                if (Set(() => CostPerManHoursShore, ref _costPerManHoursShore, value))
                {
                    MakeTabDirty();
                }
            }
        }

        private Lookup _selectedDepartment;
        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                // A real change runs OnSelectedDepartmentChanged, which re-syncs the rank filter,
                // reloads approvers and clears the rank lookup.
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    OnSelectedDepartmentChanged();
                }
            }
        }

        private List<Lookup> _departmentFilterList;
        public List<Lookup> DepartmentFilterList
        {
            get { return _departmentFilterList; }
            set { Set(() => DepartmentFilterList, ref _departmentFilterList, value); }
        }


        /// <summary>
        /// Department whose ranks are loaded into AvailableResourceRequiredList. It is normally set
        /// from SelectedDepartment rather than chosen on its own.
        /// </summary>
        private Lookup _selectedDepartmentFilter;
        public Lookup SelectedDepartmentFilter
        {
            get { return _selectedDepartmentFilter; }
            set
            {
                if (Set(() => SelectedDepartmentFilter, ref _selectedDepartmentFilter, value))
                {
                    OnSelectedDepartmentFilterChanged();
                }
            }
        }

        /// <summary>
        /// Ranks offered for mapping. Their IsSelected flags drive both the select-all state and
        /// whether the add command can run.
        /// </summary>
        private RankScrollCollectionViewModel _availableResourceRequiredList;
        public RankScrollCollectionViewModel AvailableResourceRequiredList
        {
            get { return _availableResourceRequiredList; }
            set { Set(() => AvailableResourceRequiredList, ref _availableResourceRequiredList, value); }
        }

        /// <summary>
        /// Ranks mapped to the job in ship mode, each wrapping a TaskMappedRanks entity. SetSave
        /// merges this list back into ResourceDetails.Entity.TaskMappedRanks.
        /// </summary>
        private SpecialisedObservableCollection<TaskMappedRanksWrapper> _mappedResourceRequiredList;
        public SpecialisedObservableCollection<TaskMappedRanksWrapper> MappedResourceRequiredList
        {
            get { return _mappedResourceRequiredList; }
            set
            {
                // Replacing the collection marks the tab dirty, and that includes the assignment
                // made in the constructor.
                if (Set(() => MappedResourceRequiredList, ref _mappedResourceRequiredList, value))
                {
                    RaisePropertiesChanged();
                }
            }
        }


        private TaskMappedRanksWrapper _selectedMappedResourceRequired;
        public TaskMappedRanksWrapper SelectedMappedResourceRequired
        {
            get { return _selectedMappedResourceRequired; }
            set
            {
                if (Set(() => SelectedMappedResourceRequired, ref _selectedMappedResourceRequired, value))
                {
                    OnSelectedMappedResourceRequiredChanged();
                }
            }
        }


        /// <summary>
        /// When true, the approver validation rule requires SelectedApprover.
        /// </summary>
        private bool _hasHodApproved;
        public bool HasHodApproved
        {
            get { return _hasHodApproved; }
            set { Set(() => HasHodApproved, ref _hasHodApproved, value); }
        }


        private Lookup _selectedApprover;
        public Lookup SelectedApprover
        {
            get { return _selectedApprover; }
            set
            {
                if (Set(() => SelectedApprover, ref _selectedApprover, value))
                {
                    OnSelectedApproverChanged();
                }
            }
        }


        private SpecialisedObservableCollection<Lookup> _approvers;
        public SpecialisedObservableCollection<Lookup> Approvers
        {
            get { return _approvers; }
            set { Set(() => Approvers, ref _approvers, value); }
        }

        private bool _isSelectAll;
        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            set
            {
                // User changes run SelectAllAction, which ticks or unticks every available rank.
                // SelectionChangeAction writes the backing field directly so that reflecting
                // manual ticks does not re-tick every item.
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    SelectAllAction();
                }
            }
        }
        private bool _isSelectAllStaff;
        public bool IsSelectAllStaff
        {
            get { return _isSelectAllStaff; }
            set
            {
                // Same arrangement for the mapped staff list, with SelectAllStaffAction and
                // StaffSelectionChanged.
                if (Set(() => IsSelectAllStaff, ref _isSelectAllStaff, value))
                {
                    SelectAllStaffAction();
                }
            }
        }

        private int _maxValue;
        public int MaxValue
        {
            get { return _maxValue; }
            set { Set(() => MaxValue, ref _maxValue, value); }
        }

        private RelayCommand<IEnumerable<object>> _addResourceMappingCommand;
        public RelayCommand<IEnumerable<object>> AddResourceMappingCommand
        {
            // Created lazily on first access, and Cleanup resets the field so a later access
            // builds a fresh command. CanExecute ignores its parameter and checks the IsSelected
            // flags.
            get { return _addResourceMappingCommand ?? (_addResourceMappingCommand = new RelayCommand<IEnumerable<object>>(AddResourceMapping, CanAddResourceMapping)); }
        }

        private RelayCommand<IEnumerable<object>> _removeResourceMappingCommand;
        public RelayCommand<IEnumerable<object>> RemoveResourceMappingCommand
        {
            // Same lazy creation. Execution receives the chosen wrappers as the parameter, while
            // CanExecute checks IsSelected on the mapped list.
            get { return _removeResourceMappingCommand ?? (_removeResourceMappingCommand = new RelayCommand<IEnumerable<object>>(RemoveResourceMapping, CanRemoveResourceMapping)); }
        }


        public JobResourceRequiredStaffTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty,
            ScheduleTaskViewModel resourceDetails, MaintenanceAttributeLookup selectedJobIntervalType, bool isJobTypeChanged, bool isCalenderBased, bool isRunningHours, bool isRevolution, bool isEvents, bool isCompletionDateChanged, int maxValue, bool hasHodApproved, string calendarType, string calendarTypeId)
            : base(navigtionContext, "STAFF & COMPLETION DETAILS", canChangeTabOnDirty, true)
        {
            // ResourceDetails is assigned first because the visibility flags, the job-type reset
            // and the TaskMappedRanks default below all read it.
            ResourceDetails = resourceDetails;
            HasHodApproved = hasHodApproved;
            MaxValue = maxValue;

            _calendarType = calendarType;
            _calendarTypeId = calendarTypeId;
            if (ResourceDetails != null)
            {
                // A counter is shown only when the task has that counter and the caller also asks
                // for it, with a null counter flag read as false. For example,
                // IsRunningHoursCounter null with isRunningHours true gives false.
                IsRunningHoursVisible = ((ResourceDetails.IsRunningHoursCounter.HasValue ? ResourceDetails.IsRunningHoursCounter.Value : false) & isRunningHours);
                IsRevolutionVisible = ((ResourceDetails.IsRevolutionCounter.HasValue ? ResourceDetails.IsRevolutionCounter.Value : false) & isRevolution);
                IsEventsVisible = ((ResourceDetails.IsEventCounter.HasValue ? ResourceDetails.IsEventCounter.Value : false) & isEvents);

            }

            _isCompletionDateChanged = isCompletionDateChanged;
            // A changed job type discards the old tolerance window both on the tab and on the
            // task, so before and after values from the previous type are not carried over.
            if (isJobTypeChanged)
            {
                AfterWindow = null;
                BeforeWindow = null;
                ResourceDetails.ToleranceValue = null;
                ResourceDetails.ToleranceToValue = null;
            }

            SetUpBeforeWindowAndAfterWindow(selectedJobIntervalType);

            // Guarantees a list, so later code can call Any, Add and Remove without a null check.
            if (ResourceDetails.Entity.TaskMappedRanks == null)
            {
                ResourceDetails.Entity.TaskMappedRanks = new List<TaskMappedRanks>();
            }

            AvailableResourceRequiredList = new RankScrollCollectionViewModel(NavigationContext);
            // Whenever the available list's selected item changes, the add command re-evaluates
            // whether it can run.
            AvailableResourceRequiredList.SelectedItemChanged += SetAvailableResourceSeletedItem;
            // The rank lookup reports picks through OnSelectedRankChanged, which routes them into
            // SelectedRankItem.
            RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged);
            MappedResourceRequiredList = new SpecialisedObservableCollection<TaskMappedRanksWrapper>();
            // Validation Initiation
            CreateShipStaffValidations();
            // The load is started but not awaited, so the constructor returns before departments,
            // approvers and saved values arrive; they are filled in later through backing fields
            // and change notifications. If the saved task is shore staff, that load replaces the
            // ship rules installed just above.
            var taskVal = GetStaffRequiredDetails();
            // The completion-date rule is not touched by either mode switch, so it applies to ship
            // and shore staff alike.
            CreateValidationsForCompletionDetails();
        }

        /// <summary>
        /// Designer constructor: it fills sample data only when IsInDesignMode, and otherwise
        /// leaves the tab empty.
        /// </summary>
        public JobResourceRequiredStaffTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "STAFF", true)
        {
            if (IsInDesignMode)
            {
                // Goes through the setter, so this also runs ClearShoreStaff and the ship-staff
                // validation setup.
                IsShipStaff = true;
                IsShoreStaff = false;
                BeforeWindow = 10;
                AfterWindow = 20;
                if (IsShipStaff)
                {
                    ResourceDetails = new ScheduleTaskViewModel();
                    RankLookup = new RankLookupControlViewModel(NavigationContext, OnSelectedRankChanged) { new BaseScrollItem<SearchCrewRankResponse>() { Entity = new SearchCrewRankResponse() { RankDescription = "1st Asst. Engineer", RankId = "001" } } };
                    SelectedRankItem = RankLookup.FirstOrDefault();
                    AvailableResourceRequiredList = new RankScrollCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                    AvailableResourceRequiredList.SelectedItem = AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any() ? AvailableResourceRequiredList.FirstOrDefault() : null;
                    DepartmentList = new List<Lookup>() { new Lookup() { Description = "Medical", Identifier = "GLASS00001" } };
                    SelectedDepartment = DepartmentList != null && DepartmentList.Any() ? DepartmentList.FirstOrDefault() : null;
                    SelectedDepartmentFilter = DepartmentList != null && DepartmentList.Any() ? DepartmentList.FirstOrDefault() : null;
                    MappedResourceRequiredList = new SpecialisedObservableCollection<TaskMappedRanksWrapper>() { new TaskMappedRanksWrapper(new TaskMappedRanks() { RnkId = "01" }, NavigationContext, "1st Engineer (1E)") { ManHours = 5, Cost = 2.5000M } };
                    HasHodApproved = true;
                    Approvers = new SpecialisedObservableCollection<Lookup>() { new Lookup() { Description = "App1", Identifier = "1", LongDescription = "Approver1" } };
                    SelectedApprover = Approvers.FirstOrDefault();
                    CompletionDate = System.DateTime.Now;
                }
            }

        }

        /// <summary>
        /// Loads departments, then approvers for the task's saved department, under a newly created
        /// cancellation token; the previous current token is released first. Cancellation is
        /// swallowed and the busy marker is removed in finally.
        /// </summary>
        private async Task GetDropdownValues()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                await GetDepartments(cancelToken);
                // Approvers are fetched per department, so they load only when the task already
                // has a department id. GetApproverList picks up the current token created above.
                if (ResourceDetails != null && ResourceDetails.ResponsibleDepartmentId != null)
                {
                    await GetApproverList(ResourceDetails.ResponsibleDepartmentId);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }



        /// <summary>
        /// Installs the ship-mode rules after removing the shore ones. The ContainsKey checks keep
        /// repeated mode switches from adding the same rule twice.
        /// </summary>
        private void CreateShipStaffValidations()
        {
            RemoveShoreStaffValidation();
            var departmentName = PropertyName<JobResourceRequiredStaffTabViewModel>(x => x.SelectedDepartment);
            if (!ValidationRules.ContainsKey(departmentName))
            {
                AddPropertyValidation(() => SelectedDepartment, () => SelectedDepartment == null ? "Responsible department cannot be blank." : string.Empty);
            }

            var rankName = PropertyName<JobResourceRequiredStaffTabViewModel>(x => x.SelectedRankItem);
            if (!ValidationRules.ContainsKey(rankName))
            {
                AddPropertyValidation(() => SelectedRankItem, () => SelectedRankItem == null ? "Responsibility cannot be blank." : string.Empty);
            }

            var approver = PropertyName<JobResourceRequiredStaffTabViewModel>(x => x.SelectedApprover);
            if (!ValidationRules.ContainsKey(approver))
            {
                // With HasHodApproved false this rule always returns an empty message, whatever
                // the approver.
                AddPropertyValidation(() => SelectedApprover, () => HasHodApproved && SelectedApprover == null ? "Approver cannot be blank." : string.Empty);
            }
        }


        /// <summary>
        /// Drops the shore rules, then raises change notifications for both properties so bindings
        /// re-read them.
        /// </summary>
        private void RemoveShoreStaffValidation()
        {
            var manHoursShore = PropertyName<JobResourceRequiredStaffTabViewModel>(x => x.ManHoursShore);
            if (ValidationRules.ContainsKey(manHoursShore))
            {
                ValidationRules.Remove(manHoursShore);
            }
            var costPerHoursShore = PropertyName<JobResourceRequiredStaffTabViewModel>(x => x.CostPerManHoursShore);
            if (ValidationRules.ContainsKey(costPerHoursShore))
            {
                ValidationRules.Remove(costPerHoursShore);
            }
            RaisePropertyChanged(() => ManHoursShore);
            RaisePropertyChanged(() => CostPerManHoursShore);
        }
        /// <summary>
        /// Drops the three ship rules and raises notifications for the affected properties, as
        /// RemoveShoreStaffValidation does for the shore ones.
        /// </summary>
        private void RemoveShipStaffValidation()
        {
            var departmentName = PropertyName<JobResourceRequiredStaffTabViewModel>(x => x.SelectedDepartment);
            if (ValidationRules.ContainsKey(departmentName))
            {
                ValidationRules.Remove(departmentName);
            }
            var rankName = PropertyName<JobResourceRequiredStaffTabViewModel>(x => x.SelectedRankItem);
            if (ValidationRules.ContainsKey(rankName))
            {
                ValidationRules.Remove(rankName);
            }
            var approver = PropertyName<JobResourceRequiredStaffTabViewModel>(x => x.SelectedApprover);
            if (ValidationRules.ContainsKey(approver))
            {
                ValidationRules.Remove(approver);
            }
            RaisePropertyChanged(() => SelectedDepartment);
            RaisePropertyChanged(() => SelectedRankItem);
            RaisePropertyChanged(() => SelectedApprover);
        }
        /// <summary>
        /// Installs the shore rules after removing the ship ones. Unlike RemoveShoreStaffValidation
        /// it raises no notifications itself.
        /// </summary>
        private void CreateShoreStaffValidations()
        {
            RemoveShipStaffValidation();
            var manHoursShore = PropertyName<JobResourceRequiredStaffTabViewModel>(x => x.ManHoursShore);
            if (!ValidationRules.ContainsKey(manHoursShore))
            {
                // For example, null gives the blank message, 0 or -1.5 gives the greater-than-zero
                // message, and 0.5 passes. The cost rule below follows the same pattern.
                AddPropertyValidation(() => ManHoursShore, () => (ManHoursShore == null ? "Man hours cannot be blank." : ManHoursShore <= 0 ? "Man hours should be greater than zero." : string.Empty));
            }
            var costPerHoursShore = PropertyName<JobResourceRequiredStaffTabViewModel>(x => x.CostPerManHoursShore);
            if (!ValidationRules.ContainsKey(costPerHoursShore))
            {
                AddPropertyValidation(() => CostPerManHoursShore, () => (CostPerManHoursShore == null ? "Cost per man hours cannot be blank." : CostPerManHoursShore <= 0 ? "Cost per man should be greater than zero." : string.Empty));
            }
        }

        private void CreateValidationsForCompletionDetails()
        {
            AddPropertyValidation(() => CompletionDate, () => (CompletionDate == null ? "Completion date cannot be blank." : string.Empty));
        }

        /// <summary>
        /// Handler for the available list's SelectedItemChanged event; it only refreshes the add
        /// command's enabled state.
        /// </summary>
        private void SetAvailableResourceSeletedItem()
        {
            if (AddResourceMappingCommand != null)
            {
                AddResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Common path for most edits: it marks the tab dirty, then invokes OnPropertiesChanged if
        /// a listener is attached.
        /// </summary>
        private void RaisePropertiesChanged()
        {
            AddIsDirty();
            if (OnPropertiesChanged != null)
            {
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// Writes the tab's state into ResourceDetails before the task is saved. parentId is the
        /// Messenger token that receives the completion-date flag at the end.
        /// </summary>
        public void SetSave(string parentId)
        {
            // Tolerance values are copied only when at least one window is positive. For example,
            // BeforeWindow 0 and AfterWindow null leave the task's existing tolerance as it was.
            if ((BeforeWindow.HasValue && BeforeWindow.Value > 0) || (AfterWindow.HasValue && AfterWindow.Value > 0))
            {
                ResourceDetails.ToleranceValue = BeforeWindow;
                ResourceDetails.ToleranceToValue = AfterWindow;
            }

            // Without a selected rank, only the entity's short code is cleared here; the rank id
            // and description on the task stay as they were unless the shore branch below clears
            // them.
            if (SelectedRankItem != null && SelectedRankItem.Entity != null)
            {
                ResourceDetails.ResponsibleRankId = SelectedRankItem.Entity.RankId;
                ResourceDetails.ResponsibleRankShortCode = SelectedRankItem.Entity.RankShortCode;
                ResourceDetails.ResponsibleRank = SelectedRankItem.Entity.RankDescription;
            }
            else
            {
                ResourceDetails.Entity.ResponsibleRankShortCode = null;
            }

            if (SelectedApprover != null)
            {
                ResourceDetails.ApproverRankId = SelectedApprover.Identifier;
                ResourceDetails.ApproverRank = SelectedApprover.LongDescription;
                ResourceDetails.ApproverRankShortCode = SelectedApprover.Description;
            }
            else
            {
                ResourceDetails.Entity.ApproverRankShortCode = null;
            }

            if (SelectedDepartment != null)
            {
                ResourceDetails.ResponsibleDepartmentId = SelectedDepartment.Identifier;
                ResourceDetails.ResponsibleDepartment = SelectedDepartment.Identifier;
            }

            // Tolerance type always comes from the constructor arguments, in both staff modes.
            ResourceDetails.ToleranceType = _calendarType;

            ResourceDetails.ToleranceTypeId = _calendarTypeId;

            if (ResourceDetails.Entity.TaskMappedRanks == null)
            {
                ResourceDetails.Entity.TaskMappedRanks = new List<TaskMappedRanks>();
            }

            // The flag is copied on every save, so a task remembers whether its completion date
            // was edited on this tab.
            ResourceDetails.IsCompletionDateChanged = _isCompletionDateChanged;

            if (CompletionDate.HasValue)
            {
                ResourceDetails.LastCompleteDate = CompletionDate.Value;
            }

            // Saved rows (those with a TmrId) that no longer appear in the mapped list are flagged
            // IsDeleted rather than removed, so the deletion travels with the task. For example,
            // saved rows A and B with only A still mapped leaves B flagged.
            if (ResourceDetails != null && ResourceDetails.Entity != null && ResourceDetails.Entity.TaskMappedRanks != null && ResourceDetails.Entity.TaskMappedRanks.Any())
            {
                var taskMapIds =
                    ResourceDetails.Entity.TaskMappedRanks.Where(x => x.TmrId != null)
                        .Select(y => y.TmrId)
                        .ToList();

                foreach (var id in taskMapIds)
                {
                    if (!MappedResourceRequiredList.Any(x => x.Entity.TmrId == id))
                    {
                        var resourceVal = ResourceDetails.Entity.TaskMappedRanks.Where(x => x.TmrId == id).FirstOrDefault();
                        resourceVal.IsDeleted = true;
                    }
                }
            }

            // Shore mode clears every responsible and approver reference on the task before
            // storing the single man-hours and cost row.
            if (IsShoreStaff)
            {
                ResourceDetails.ResponsibleDepartment = null;
                ResourceDetails.ResponsibleDepartmentId = null;
                ResourceDetails.ResponsibleRank = null;
                ResourceDetails.ResponsibleRankId = null;
                ResourceDetails.ResponsibleRankShortCode = null;
                ResourceDetails.ApproverRank = null;
                ResourceDetails.ApproverRankId = null;
                ResourceDetails.ApproverRankShortCode = null;

                // Unsaved rows without a rank are dropped first, so saving again in shore mode
                // does not pile up extra unsaved shore rows.
                if (ResourceDetails.Entity.TaskMappedRanks != null && ResourceDetails.Entity.TaskMappedRanks.Any(x => x.RnkId == null && x.TmrId == null))
                {
                    foreach (TaskMappedRanks removeItem in ResourceDetails.Entity.TaskMappedRanks.Where(x => x.RnkId == null && x.TmrId == null).ToList())
                    {
                        ResourceDetails.Entity.TaskMappedRanks.Remove(removeItem);
                    }
                }

                ResourceDetails.StaffTypeId = EnumsHelper.GetKeyValue(StaffType.ShoreStaff);
                // The first non-deleted row is reused only when it is already saved; otherwise a
                // new row without a rank is appended. Convert.ToInt32 rounds half to even, so 2.5
                // becomes 2 and 3.5 becomes 4.
                var shoreCost = ResourceDetails.Entity.TaskMappedRanks.Where(x => x.IsDeleted == false).FirstOrDefault();
                if (shoreCost != null && !string.IsNullOrWhiteSpace(shoreCost.TmrId))
                {
                    shoreCost.ManHours = Convert.ToInt32(ManHoursShore ?? 0M);
                    shoreCost.Cost = CostPerManHoursShore ?? 0;
                }
                else
                {
                    ResourceDetails.Entity.TaskMappedRanks.Add(new TaskMappedRanks()
                    {
                        ManHours = Convert.ToInt32(ManHoursShore ?? 0M),
                        Cost = CostPerManHoursShore ?? 0,
                    });
                }
            }
            else if (IsShipStaff)
            {
                // Ship mode rebuilds the unsaved part of the list: every row without a TmrId is
                // removed, then the entities of unsaved wrappers are added back. Rows removed from
                // the mapped list since the last save therefore disappear, while saved rows stay
                // in place.
                ResourceDetails.StaffTypeId = EnumsHelper.GetKeyValue(StaffType.ShipStaff);
                List<TaskMappedRanks> removeTaskMapRanksList = ResourceDetails.Entity.TaskMappedRanks.Where(x => x.TmrId == null).ToList();
                foreach (TaskMappedRanks removeTaskMapRank in removeTaskMapRanksList)
                {
                    ResourceDetails.Entity.TaskMappedRanks.Remove(removeTaskMapRank);
                }

                // Add onLy New ManPower
                ResourceDetails.Entity.TaskMappedRanks.AddRange(MappedResourceRequiredList.Where(y => y.Entity.TmrId == null).Select(x => x.Entity).ToList());

                List<TaskMappedRanksWrapper> existingManPower = MappedResourceRequiredList.Where(x => !string.IsNullOrWhiteSpace(x.Entity.TmrId)).ToList();
                foreach (TaskMappedRanksWrapper item in existingManPower)
                {
                    TaskMappedRanks existingMan = ResourceDetails.Entity.TaskMappedRanks.Where(x => x.TmrId == item.Entity.TmrId).FirstOrDefault();
                    if (existingMan != null)
                    {
                        existingMan = item.Entity;
                    }
                }
            }
            // Every row, including rows flagged deleted, gets the currency id
            // Constant.CurrencyUSDId.
            ResourceDetails.Entity.TaskMappedRanks.ForEach(x => x.CurId = Constant.CurrencyUSDId);

            // The date is written to the entity here as well as through
            // ResourceDetails.LastCompleteDate above.
            if (CompletionDate.HasValue)
            {
                ResourceDetails.Entity.LastCompleteDate = CompletionDate.Value;
            }
            // Sends the changed flag to whatever is registered for a bool message under parentId.
            Messenger.Default.Send<bool>(_isCompletionDateChanged, parentId);
        }

        /// <summary>
        /// Initial load: it awaits the dropdown data, then copies saved values from ResourceDetails
        /// into backing fields with explicit notifications, so the setters' dirty marking,
        /// write-through and mode clearing do not run.
        /// </summary>
        private async Task GetStaffRequiredDetails()
        {
            await GetDropdownValues();

            if (ResourceDetails != null)
            {
                // A task without a PstId gets the current date unless the date was already flagged
                // as changed; otherwise the saved LastCompleteDate is shown, which may be null.
                _completionDate = string.IsNullOrWhiteSpace(ResourceDetails.Entity.PstId) && !_isCompletionDateChanged ? System.DateTime.Now : ResourceDetails.Entity.LastCompleteDate;
                RaisePropertyChanged(() => CompletionDate);

                _runningHoursValue = ResourceDetails.Entity.LastRunningHours == null ? null : ResourceDetails.Entity.LastRunningHours;
                RaisePropertyChanged(() => RunningHoursValue);

                _revolutionValue = ResourceDetails.Entity.LastRevolution == null ? null : ResourceDetails.Entity.LastRevolution;
                RaisePropertyChanged(() => RevolutionValue);

                _eventValue = ResourceDetails.Entity.LastEvent == null ? null : ResourceDetails.Entity.LastEvent;
                RaisePropertyChanged(() => EventValue);

                _beforeWindow = ResourceDetails.ToleranceValue;
                RaisePropertyChanged(() => BeforeWindow);

                _afterWindow = ResourceDetails.ToleranceToValue;
                RaisePropertyChanged(() => AfterWindow);

                // Staff mode comes from StaffTypeId, and an id matching neither leaves the current
                // flags, which start as ship staff. Only the shore case swaps validation rules,
                // since the ship rules were installed in the constructor.
                if (ResourceDetails.StaffTypeId == EnumsHelper.GetKeyValue(StaffType.ShipStaff))
                {
                    _isShoreStaff = false;
                    _isShipStaff = true;
                }
                else if (ResourceDetails.StaffTypeId == EnumsHelper.GetKeyValue(StaffType.ShoreStaff))
                {
                    _isShipStaff = false;
                    _isShoreStaff = true;
                    CreateShoreStaffValidations();
                }
                RaisePropertyChanged(() => IsShoreStaff);
                RaisePropertyChanged(() => IsShipStaff);

                // Matching runs after GetDropdownValues has filled the lists; an id with no match
                // leaves the selection null.
                if (DepartmentList != null && DepartmentList.Any())
                {
                    _selectedDepartment = DepartmentList.Where(x => x.Identifier == ResourceDetails.ResponsibleDepartmentId).FirstOrDefault();
                    RaisePropertyChanged(() => SelectedDepartment);
                }

                if (Approvers != null && Approvers.Any())
                {
                    // The approver is first matched against the responsible rank id, then replaced
                    // below when a separate approver id is saved.
                    _selectedApprover = Approvers.Where(x => x.Identifier == ResourceDetails.ResponsibleRankId).FirstOrDefault();
                    RaisePropertyChanged(() => SelectedApprover);
                }

                if (ResourceDetails != null && !string.IsNullOrWhiteSpace(ResourceDetails.ResponsibleRankId))
                {
                    // The responsible rank is rebuilt from the stored id and description rather
                    // than looked up, so it shows even before any rank list is loaded.
                    _selectedRankItem = new BaseScrollItem<SearchCrewRankResponse>(new SearchCrewRankResponse { RankId = ResourceDetails.ResponsibleRankId, RankDescription = ResourceDetails.ResponsibleRank }, NavigationContext);
                    RaisePropertyChanged(() => SelectedRankItem);
                }

                if (ResourceDetails != null && !string.IsNullOrWhiteSpace(ResourceDetails.ApproverRankId) && Approvers != null && Approvers.Any())
                {
                    _selectedApprover = Approvers.Where(x => x.Identifier == ResourceDetails.ApproverRankId).FirstOrDefault();
                    RaisePropertyChanged(() => SelectedApprover);
                }

                // Saved rows feed either the mapped list (ship) or the shore fields, depending on
                // the mode chosen above.
                if (ResourceDetails.Entity.TaskMappedRanks != null && ResourceDetails.Entity.TaskMappedRanks.Any())
                {
                    if (IsShipStaff)
                    {
                        // Rows flagged deleted are skipped. Each wrapper reports value edits to
                        // OnManHoursAndCostValueChanged and selection changes to
                        // StaffSelectionChanged, which is then called once to set the select-all
                        // state.
                        _mappedResourceRequiredList.AddRange(ResourceDetails.Entity.TaskMappedRanks.Where(x => !x.IsDeleted).Select(x => new TaskMappedRanksWrapper(x, NavigationContext, x.Rank) { ValuesChanged = OnManHoursAndCostValueChanged, SelectionChanged = StaffSelectionChanged }).ToList());
                        StaffSelectionChanged();
                    }
                    else if (IsShoreStaff)
                    {
                        // Shore mode reads the first row whatever its IsDeleted flag.
                        var StaffCostDetail = ResourceDetails.Entity.TaskMappedRanks.FirstOrDefault();
                        _manHoursShore = StaffCostDetail.ManHours == null ? null : StaffCostDetail.ManHours;
                        RaisePropertyChanged(() => ManHoursShore);
                        _costPerManHoursShore = StaffCostDetail.Cost;
                        RaisePropertyChanged(() => CostPerManHoursShore);
                    }


                }
            }
        }

        /// <summary>
        /// Called by a mapped wrapper when its man-hours or cost change; it marks the tab dirty and
        /// notifies the listener.
        /// </summary>
        private void OnManHoursAndCostValueChanged()
        {
            AddIsDirty();
            RaisePropertiesChanged();
        }

        /// <summary>
        /// Windows are enabled for calendar-based, calendar-or-single-counter and
        /// calendar-or-multiple-counters interval types and disabled for any other type. A null
        /// type leaves both flags as they were, false on a new tab.
        /// </summary>
        private void SetUpBeforeWindowAndAfterWindow(MaintenanceAttributeLookup selectedJobIntervalType)
        {
            if (selectedJobIntervalType != null)
            {
                if ((selectedJobIntervalType != null &&
                        (selectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased)
                        || selectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrSingleCounter))
                        || selectedJobIntervalType.AttributeId == EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters)))
                {
                    IsBeforeWindowEnable = true;
                    IsAfterWindowEnable = true;
                }
                else
                {
                    IsBeforeWindowEnable = false;
                    IsAfterWindowEnable = false;
                }
            }
        }

        /// <summary>
        /// Returns the member name from a lambda such as x =&gt; x.SelectedDepartment. Value-type
        /// members like ManHoursShore are boxed to object, so the body is a Convert node and the
        /// name is read from its operand.
        /// </summary>
        public static string PropertyName<T>(Expression<Func<T, object>> expression)
        {
            var body = expression.Body as MemberExpression
                            ?? ((UnaryExpression)expression.Body).Operand as
                                MemberExpression;

            return body.Member.Name;
        }

        /// <summary>
        /// Ship-side reset used when switching to shore. The setters run, so clearing
        /// SelectedDepartment also clears the department filter and with it the available ranks.
        /// </summary>
        private void ClearShipStaff()
        {
            BeforeWindow = null;
            AfterWindow = null;
            SelectedDepartment = null;
            SelectedRankItem = null;
            SelectedApprover = null;

            if (MappedResourceRequiredList != null && MappedResourceRequiredList.Any())
            {
                MappedResourceRequiredList.Clear();
                MappedResourceRequiredList.Cleanup();
            }
        }

        /// <summary>
        /// Shore values reset when switching to ship; both setters dirty the tab when the value
        /// actually changes.
        /// </summary>
        private void ClearShoreStaff()
        {
            CostPerManHoursShore = null;
            ManHoursShore = null;
        }

        /// <summary>
        /// Callback from RankLookup; assigning through the property triggers the dirty
        /// notification.
        /// </summary>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            SelectedRankItem = selectedItem;
        }

        /// <summary>
        /// Refreshes whether the remove command can run after the mapped selection changes.
        /// </summary>
        private void OnSelectedMappedResourceRequiredChanged()
        {
            if (RemoveResourceMappingCommand != null)
            {
                RemoveResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Loads departments marked as used in marine. Cancellation is swallowed, and a null or
        /// empty result keeps the current DepartmentList.
        /// </summary>
        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            DepartmentFilter deptFilter = new DepartmentFilter() { IsUsedInMarine = true };
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }
        }

        /// <summary>
        /// Replaces the contents of Approvers with the ranks for departmentId; a cancelled or empty
        /// call leaves the collection empty. It uses whichever token is current, so it is cancelled
        /// together with the dropdown load.
        /// </summary>
        private async Task GetApproverList(string departmentId)
        {
            List<Lookup> approvers = null;
            var cancelToken = GetCurrentCancellationToken();
            try
            {
                approvers = await VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(departmentId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (Approvers == null)
            {
                Approvers = new SpecialisedObservableCollection<Lookup>();
            }

            Approvers.Cleanup();
            if (approvers != null && approvers.Any())
            {
                Approvers.AddRange(approvers);
            }
        }

        /// <summary>
        /// The parameter is ignored; the command can run once any available rank is selected.
        /// </summary>
        private bool CanAddResourceMapping(IEnumerable<object> selectedResource)
        {
            return (AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any(x => x.IsSelected));
        }

        private bool CanRemoveResourceMapping(IEnumerable<object> selectedResource)
        {
            return (MappedResourceRequiredList != null && MappedResourceRequiredList.Any(x => x.IsSelected));
        }

        /// <summary>
        /// Adds every selected available rank as a new unsaved mapping, unless any of them is
        /// already mapped by rank id; then an alert is shown and none are added. For example,
        /// selecting ranks 01 and 02 when 01 is already mapped adds neither.
        /// </summary>
        private void AddResourceMapping(IEnumerable<object> addResource)
        {
            MakeTabDirty();
            if (AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any())
            {
                var selectedResources = AvailableResourceRequiredList.Where(x => x.IsSelected).ToList();
                if (MappedResourceRequiredList.Any(x => selectedResources != null && selectedResources.Select(y => y.RankId).ToList().Contains(x.Entity.RnkId)))
                {
                    VMService.DialogService.AlertOnUI(MessageType.AOK, "Selected Rank(s) are already added to the staff. ");
                }
                else
                {
                    // The foreach casts each selected item to SearchCrewRankResponseViewModel, so
                    // the available list must hold that type.
                    foreach (SearchCrewRankResponseViewModel item in selectedResources)
                    {
                        TaskMappedRanks mappedRank = new TaskMappedRanks();
                        mappedRank.RnkId = item.RankId;
                        mappedRank.Rank = item.RankDescription;
                        TaskMappedRanksWrapper viewModelItem = new TaskMappedRanksWrapper(mappedRank, NavigationContext, item.RankDescription) { ValuesChanged = OnManHoursAndCostValueChanged, SelectionChanged = StaffSelectionChanged };
                        if (MappedResourceRequiredList != null)
                        {
                            MappedResourceRequiredList.Add(viewModelItem);
                        }
                        item.IsSelected = false;
                    }
                }

                // Afterwards the first available rank is ticked again; the Any check above ensures
                // the list is not empty.
                AvailableResourceRequiredList.FirstOrDefault().IsSelected = true;
            }
        }

        private void MakeTabDirty()
        {
            AddIsDirty();
            RaisePropertiesChanged();
        }

        /// <summary>
        /// Removes the wrappers passed as the command parameter, not those with IsSelected set.
        /// Saved task rows for the same rank ids are flagged IsDeleted so SetSave keeps the
        /// deletion, while unsaved ones just leave the list.
        /// </summary>
        private void RemoveResourceMapping(IEnumerable<object> removeResource)
        {
            MakeTabDirty();
            if (removeResource != null)
            {
                List<TaskMappedRanksWrapper> removeItems = removeResource.OfType<TaskMappedRanksWrapper>().ToList();
                if (removeItems != null && removeItems.Any())
                {
                    List<string> tmRankIds = removeItems.Select(x => x.Entity.RnkId).ToList();
                    if (ResourceDetails.Entity.TaskMappedRanks != null && ResourceDetails.Entity.TaskMappedRanks.Any())
                    {
                        foreach (string id in tmRankIds)
                        {
                            // Only the first saved row for each rank id is flagged.
                            var taskVal = ResourceDetails.Entity.TaskMappedRanks.Where(x => x.TmrId != null && x.RnkId == id).FirstOrDefault();
                            if (taskVal != null)
                            {
                                taskVal.IsDeleted = true;
                            }
                        }
                    }
                }

                foreach (TaskMappedRanksWrapper item in removeItems)
                {
                    MappedResourceRequiredList.Remove(item);
                }
            }
        }

        private void OnSelectedApproverChanged()
        {
            RaisePropertiesChanged();
        }

        /// <summary>
        /// Keeps the filter in step with the department, which reloads the available ranks. It also
        /// starts an unawaited approver load and clears the rank lookup's selection.
        /// </summary>
        private void OnSelectedDepartmentChanged()
        {
            if (SelectedDepartment != null)
            {
                // The filter is set to the matching instance from DepartmentList, found by
                // Identifier.
                SelectedDepartmentFilter = DepartmentList.Where(x => x.Identifier == SelectedDepartment.Identifier).FirstOrDefault();
                var approverTask = GetApproverList(SelectedDepartment.Identifier);
            }
            else
            {
                SelectedDepartmentFilter = null;
            }
            if (RankLookup != null)
            {
                RankLookup.SelectedItem = null;
            }
            RaisePropertiesChanged();
        }

        /// <summary>
        /// Loads the ranks for the filter's department; when the filter is null the available list
        /// is emptied instead.
        /// </summary>
        private void OnSelectedDepartmentFilterChanged()
        {
            AddIsDirty();
            RaisePropertiesChanged();

            if (AvailableResourceRequiredList != null && SelectedDepartmentFilter != null)
            {
                AvailableResourceRequiredList.GetRanks(SelectedDepartmentFilter.Identifier);

                // After each collection change, every available item gets SelectionChangeAction
                // attached to its RaiseSelectionChange, keeping select-all in step with manual
                // ticks.
                AvailableResourceRequiredList.CollectionChanged += (sender, eventArgs) =>
                {
                    if (AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any())
                        AvailableResourceRequiredList.ToList().ForEach(x => x.RaiseSelectionChange += SelectionChangeAction);
                };
            }
            else
            {
                if (AvailableResourceRequiredList != null)
                {
                    AvailableResourceRequiredList.CleanupItems();
                    AvailableResourceRequiredList.Clear();
                }
            }
        }

        private void OnSelectedRankItemChanged()
        {
            RaisePropertiesChanged();
        }

        /// <summary>
        /// Applies the select-all box to every available rank. Assigning true again inside the
        /// branch changes nothing, because Set reports no change for the same value.
        /// </summary>
        private void SelectAllAction()
        {
            if (IsSelectAll)
            {
                AvailableResourceRequiredList.ToList().ForEach(x => x.IsSelected = true);
                IsSelectAll = true;
            }
            else
            {
                AvailableResourceRequiredList.ToList().ForEach(x => x.IsSelected = false);
            }
            RaisePropertyChanged(() => IsSelectAll);
            if (_addResourceMappingCommand != null)
            {
                AddResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Applies the staff select-all box to every mapped rank, in the same way as
        /// SelectAllAction.
        /// </summary>
        private void SelectAllStaffAction()
        {
            if (IsSelectAllStaff)
            {
                MappedResourceRequiredList.ToList().ForEach(x => x.IsSelected = true);
                IsSelectAllStaff = true;
            }
            else
            {
                MappedResourceRequiredList.ToList().ForEach(x => x.IsSelected = false);
            }
            RaisePropertyChanged(() => IsSelectAllStaff);
            if (_removeResourceMappingCommand != null)
            {
                RemoveResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Recomputes select-all without invoking SelectAllAction: it is true only when the list is
        /// non-empty and no item is unselected. For 3 items with 2 ticked it is false, with all 3
        /// ticked true, and for an empty list false.
        /// </summary>
        public void SelectionChangeAction()
        {
            _isSelectAll = AvailableResourceRequiredList.Any() && !AvailableResourceRequiredList.Where(x => !x.IsSelected).Any();

            RaisePropertyChanged(() => IsSelectAll);
            if (_addResourceMappingCommand != null)
            {
                AddResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }
        /// <summary>
        /// Same computation for the mapped staff list, refreshing the remove command instead of the
        /// add command.
        /// </summary>
        public void StaffSelectionChanged()
        {
            _isSelectAllStaff = MappedResourceRequiredList.Any() && !MappedResourceRequiredList.Where(x => !x.IsSelected).Any();

            RaisePropertyChanged(() => IsSelectAllStaff);
            if (_removeResourceMappingCommand != null)
            {
                RemoveResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }
        public override void Cleanup()
        {
            // Detached first, so the setters run below raise no dirty callbacks to the owner.
            if (OnPropertiesChanged != null)
            {
                OnPropertiesChanged = null;
            }
            if (SelectedRankItem != null)
            {
                SelectedRankItem.Cleanup();
                SelectedRankItem = null;
            }
            if (RankLookup != null)
            {
                RankLookup.CleanupItems();
                RankLookup.Clear();
                RankLookup.Cleanup();
                RankLookup = null;
            }
            if (_addResourceMappingCommand != null)
            {
                _addResourceMappingCommand = null;
            }
            if (_removeResourceMappingCommand != null)
            {
                _removeResourceMappingCommand = null;
            }
            if (DepartmentList != null)
            {
                DepartmentList.Clear();
                DepartmentList = null;
            }
            if (Approvers != null)
            {
                Approvers.Clear();
                Approvers = null;
            }

            // Assigning null through the setter runs the null branch of
            // OnSelectedDepartmentChanged, which also clears the filter; DepartmentList is already
            // null by then and is not read on that branch.
            if (SelectedDepartment != null)
            {
                SelectedDepartment = null;
            }

            if (SelectedDepartmentFilter != null)
            {
                SelectedDepartmentFilter = null;
            }

            if (SelectedApprover != null)
            {
                SelectedApprover = null;
            }

            if (AvailableResourceRequiredList != null)
            {
                AvailableResourceRequiredList.CleanupItems();
                AvailableResourceRequiredList.Clear();
                AvailableResourceRequiredList.Cleanup();
                AvailableResourceRequiredList = null;
            }

            if (MappedResourceRequiredList != null)
            {
                MappedResourceRequiredList.CleanupItems();
                MappedResourceRequiredList.Clear();
                MappedResourceRequiredList.Cleanup();
                MappedResourceRequiredList = null;
            }

            if (SelectedMappedResourceRequired != null)
            {
                SelectedMappedResourceRequired.Cleanup();
                SelectedMappedResourceRequired = null;
            }
            // Base cleanup runs last, after this tab's own collections and commands are released.
            base.Cleanup();
        }
    }
}
