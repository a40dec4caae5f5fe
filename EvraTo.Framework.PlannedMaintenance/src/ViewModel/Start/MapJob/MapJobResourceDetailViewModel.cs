#region References

using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.Framework.Resource;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs;
using EvraTo.Framework.Common.Module.Patterns.Wizard;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using ScheduleJobIntervalType = EvraTo.DataServices.Shared.Enumerations.Vessel.ScheduleJobIntervalType;
#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.MapJob
{
    /// <summary>
    /// Wizard step that records who does the job and when it was last completed, then writes these
    /// onto the shared ComponentScheduleTaskViewModel. Staff is either ship staff (ranks with
    /// man-hours and cost, a department, a responsible rank and an optional approver) or shore
    /// staff (one man-hours and cost pair). The two are kept mutually exclusive. CanGoNext both
    /// validates the step and, only on success, saves to the shared job.
    /// </summary>
    public class MapJobResourceDetailViewModel : WizardStepViewModel
    {
        #region Variables

        private bool _isRunningHours;
        private bool _isRevolution;
        private bool _isEvents;
        public Action OnPropertiesChanged;

        #region Properties

        private bool _isCompletionDateChanged = false;
        private string _previousJobId = null;

        #endregion

        #region Private

        /// <summary>
        /// The _job intervals shared data
        /// </summary>
        private ComponentScheduleTaskViewModel _sharedData;

        /// <summary>
        /// The _completion date
        /// </summary>
        private DateTime? _completionDate;

        /// <summary>
        /// The _is running hours visible
        /// </summary>
        private bool _isRunningHoursVisible;

        /// <summary>
        /// The _is revolution visible
        /// </summary>

        private bool _isRevolutionVisible;

        /// <summary>
        /// The _is events visible
        /// </summary>
        private bool _isEventsVisible;

        /// <summary>
        /// The _is after window enable
        /// </summary>
        private bool _isAfterWindowEnable;

        /// <summary>
        /// The _is before window enable
        /// </summary>
        private bool _isBeforeWindowEnable;

        /// <summary>
        /// The _selected rank item
        /// </summary>
        private BaseScrollItem<SearchCrewRankResponse> _selectedRankItem;

        /// <summary>
        /// The _rank lookup
        /// </summary>
        private MarineRankLookupControlViewModel _rankLookup;

        /// <summary>
        /// The _is ship staff
        /// </summary>
        private bool _isShipStaff = true;

        /// <summary>
        /// The _is shore staff
        /// </summary>
        private bool _isShoreStaff;

        /// <summary>
        /// The _department list
        /// </summary>
        private List<Lookup> _departmentList;

        /// <summary>
        /// The before window
        /// </summary>
        private int? _beforeWindow;

        /// <summary>
        /// The _running hours value
        /// </summary>
        private decimal? _runningHoursValue;

        /// <summary>
        /// The _revolution value
        /// </summary>
        private decimal? _revolutionValue;

        /// <summary>
        /// The _event value
        /// </summary>
        private decimal? _eventValue;

        /// <summary>
        /// The _after window
        /// </summary>
        private int? _afterWindow;

        /// <summary>
        /// The _man hours shore
        /// </summary>
        private decimal? _manHoursShore;

        /// <summary>
        /// The _cost per man hours shore
        /// </summary>
        private decimal? _costPerManHoursShore;

        /// <summary>
        /// The _selected department
        /// </summary>
        private Lookup _selectedDepartment;

        /// <summary>
        /// The _department
        /// </summary>
        private List<Lookup> _departmentFilterList;

        /// <summary>
        /// The _selected department
        /// </summary>
        private Lookup _selectedDepartmentFilter;

        /// <summary>
        /// The _available resource required list
        /// </summary>
        private RankScrollCollectionViewModel _availableResourceRequiredList;

        /// <summary>
        /// The _mapped resource required list
        /// </summary>
        private SpecialisedObservableCollection<TaskMappedRanksWrapper> _mappedResourceRequiredList;

        /// <summary>
        /// The _selected mapped resource required
        /// </summary>
        private TaskMappedRanksWrapper _selectedMappedResourceRequired;

        /// <summary>
        /// The _has hod approved
        /// </summary>
        private bool _hasHodApproved;

        /// <summary>
        /// The _selected approver
        /// </summary>
        private Lookup _selectedApprover;

        /// <summary>
        /// The _approvers
        /// </summary>
        private List<Lookup> _approvers;

        /// <summary>
        /// The _is select all
        /// </summary>
        private bool _isSelectAll;

        /// <summary>
        /// The _is select all staff
        /// </summary>
        private bool _isSelectAllStaff;

        /// <summary>
        /// The _maximum value
        /// </summary>
        private int _maxValue;

        /// <summary>
        /// The _add resource mapping command
        /// </summary>
        private RelayCommand<IEnumerable<object>> _addResourceMappingCommand;

        /// <summary>
        /// The _remove resource mapping command
        /// </summary>
        private RelayCommand<IEnumerable<object>> _removeResourceMappingCommand;

        #endregion Private

        #region Public

        /// <summary>
        /// Gets or sets the completion date.
        /// </summary>
        /// <value>
        /// The completion date.
        /// </value>
        public DateTime? CompletionDate
        {
            get { return _completionDate; }
            set
            {
                // The flag is set only when the date actually changes through this setter.
                if (Set(() => CompletionDate, ref _completionDate, value))
                {
                    _isCompletionDateChanged = true;
                    ValuesChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is running hours visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is running hours visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRunningHoursVisible
        {
            get { return _isRunningHoursVisible; }
            set { Set(() => IsRunningHoursVisible, ref _isRunningHoursVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is revolution visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is revolution visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRevolutionVisible
        {
            get { return _isRevolutionVisible; }
            set { Set(() => IsRevolutionVisible, ref _isRevolutionVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is events visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is events visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsEventsVisible
        {
            get { return _isEventsVisible; }
            set { Set(() => IsEventsVisible, ref _isEventsVisible, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is after window enable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is after window enable; otherwise, <c>false</c>.
        /// </value>
        public bool IsAfterWindowEnable
        {
            get { return _isAfterWindowEnable; }
            set { Set(() => IsAfterWindowEnable, ref _isAfterWindowEnable, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is before window enable.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is before window enable; otherwise, <c>false</c>.
        /// </value>
        public bool IsBeforeWindowEnable
        {
            get { return _isBeforeWindowEnable; }
            set { Set(() => IsBeforeWindowEnable, ref _isBeforeWindowEnable, value); }
        }

        /// <summary>
        /// Gets or sets the selected rank item.
        /// </summary>
        /// <value>
        /// The selected rank item.
        /// </value>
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

        /// <summary>
        /// Gets or sets the rank lookup.
        /// </summary>
        /// <value>
        /// The rank lookup.
        /// </value>
        public MarineRankLookupControlViewModel RankLookup
        {
            get { return _rankLookup; }
            set { Set(() => RankLookup, ref _rankLookup, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is ship staff.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is ship staff; otherwise, <c>false</c>.
        /// </value>
        public bool IsShipStaff
        {
            get
            {
                return _isShipStaff;
            }
            set
            {
                Set(() => IsShipStaff, ref _isShipStaff, value);

                // Setting one staff type to true sets the other to false and clears the other
                // type's inputs. Setting it to false does nothing else.
                if (IsShipStaff)
                {
                    IsShoreStaff = false;
                    ClearShoreStaff();
                    ValuesChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is shore staff.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is shore staff; otherwise, <c>false</c>.
        /// </value>
        public bool IsShoreStaff
        {
            get
            {
                return _isShoreStaff;
            }
            set
            {
                Set(() => IsShoreStaff, ref _isShoreStaff, value);

                // Choosing shore staff clears the windows, department, rank, approver and mapped
                // ranks.
                if (IsShoreStaff)
                {
                    IsShipStaff = false;
                    ClearShipStaff();
                    ValuesChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the department list.
        /// </summary>
        /// <value>
        /// The department list.
        /// </value>
        public List<Lookup> DepartmentList
        {
            get { return _departmentList; }
            set { Set(() => DepartmentList, ref _departmentList, value); }
        }

        /// <summary>
        /// Gets or sets the before window.
        /// </summary>
        /// <value>
        /// The before window.
        /// </value>
        public int? BeforeWindow
        {
            get { return _beforeWindow; }
            set
            {
                if (Set(() => BeforeWindow, ref _beforeWindow, value))
                {
                    ValuesChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the running hours value.
        /// </summary>
        /// <value>
        /// The running hours value.
        /// </value>
        public decimal? RunningHoursValue
        {
            get { return _runningHoursValue; }
            set
            {
                if (Set(() => RunningHoursValue, ref _runningHoursValue, value))
                {
                    if (RunningHoursValue.HasValue)
                    {
                        // The decimal is truncated toward zero for the shared job, so 12.7 is
                        // stored as 12. The view keeps 12.7.
                        _sharedData.LastRunningHours = (int)value.Value;
                    }
                    else
                    {
                        _sharedData.LastRunningHours = null;
                    }

                    ValuesChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the revolution value.
        /// </summary>
        /// <value>
        /// The revolution value.
        /// </value>
        public decimal? RevolutionValue
        {
            get { return _revolutionValue; }
            set
            {
                if (Set(() => RevolutionValue, ref _revolutionValue, value))
                {
                    if (RevolutionValue.HasValue)
                    {
                        // This is the same truncation: a revolution value of 99.9 is stored as 99.
                        _sharedData.LastRevolution = (int)value.Value;
                    }
                    else
                    {
                        _sharedData.LastRevolution = null;
                    }

                    ValuesChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the event value.
        /// </summary>
        /// <value>
        /// The event value.
        /// </value>
        public decimal? EventValue
        {
            get { return _eventValue; }
            set
            {
                if (Set(() => EventValue, ref _eventValue, value))
                {
                    if (EventValue.HasValue)
                    {
                        // This is the same truncation: an event value of 3.5 is stored as 3.
                        _sharedData.LastEvent = (int)value.Value;
                    }
                    else
                    {
                        _sharedData.LastEvent = null;
                    }

                    ValuesChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the after window.
        /// </summary>
        /// <value>
        /// The after window.
        /// </value>
        public int? AfterWindow
        {
            get { return _afterWindow; }
            set
            {
                if (Set(() => AfterWindow, ref _afterWindow, value))
                {
                    ValuesChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the man hours shore.
        /// </summary>
        /// <value>
        /// The man hours shore.
        /// </value>
        public decimal? ManHoursShore
        {
            get { return _manHoursShore; }
            set
            {
                if (Set(() => ManHoursShore, ref _manHoursShore, value))
                {
                    ValuesChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the cost per man hours shore.
        /// </summary>
        /// <value>
        /// The cost per man hours shore.
        /// </value>
        public decimal? CostPerManHoursShore
        {
            get { return _costPerManHoursShore; }
            set
            {
                if (Set(() => CostPerManHoursShore, ref _costPerManHoursShore, value))
                {
                    ValuesChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected department.
        /// </summary>
        /// <value>
        /// The selected department.
        /// </value>
        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            set
            {
                if (Set(() => SelectedDepartment, ref _selectedDepartment, value))
                {
                    OnSelectedDepartmentChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the department.
        /// </summary>
        /// <value>
        /// The department.
        /// </value>
        public List<Lookup> DepartmentFilterList
        {
            get { return _departmentFilterList; }
            set { Set(() => DepartmentFilterList, ref _departmentFilterList, value); }
        }

        /// <summary>
        /// Gets or sets the selected department.
        /// </summary>
        /// <value>
        /// The selected department.
        /// </value>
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
        /// Gets or sets the available resource required list.
        /// </summary>
        /// <value>
        /// The available resource required list.
        /// </value>
        public RankScrollCollectionViewModel AvailableResourceRequiredList
        {
            get { return _availableResourceRequiredList; }
            set { Set(() => AvailableResourceRequiredList, ref _availableResourceRequiredList, value); }
        }

        /// <summary>
        /// Gets or sets the mapped resource required list.
        /// </summary>
        /// <value>
        /// The mapped resource required list.
        /// </value>
        public SpecialisedObservableCollection<TaskMappedRanksWrapper> MappedResourceRequiredList
        {
            get
            {
                return _mappedResourceRequiredList;
            }
            set
            {
                if (Set(() => MappedResourceRequiredList, ref _mappedResourceRequiredList, value))
                {
                    RaisePropertiesChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets the selected mapped resource required.
        /// </summary>
        /// <value>
        /// The selected mapped resource required.
        /// </value>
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
        /// Gets or sets a value indicating whether [has hod approved].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [has hod approved]; otherwise, <c>false</c>.
        /// </value>
        public bool HasHodApproved
        {
            get { return _hasHodApproved; }
            set { Set(() => HasHodApproved, ref _hasHodApproved, value); }
        }

        /// <summary>
        /// Gets or sets the selected approver.
        /// </summary>
        /// <value>
        /// The selected approver.
        /// </value>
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

        /// <summary>
        /// Gets or sets the approvers.
        /// </summary>
        /// <value>
        /// The approvers.
        /// </value>
        public List<Lookup> Approvers
        {
            get { return _approvers; }
            set { Set(() => Approvers, ref _approvers, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is select all.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is select all; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelectAll
        {
            get
            {
                return _isSelectAll;
            }
            set
            {
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    SelectAllAction();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is select all staff.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is select all staff; otherwise, <c>false</c>.
        /// </value>
        public bool IsSelectAllStaff
        {
            get
            {
                return _isSelectAllStaff;
            }
            set
            {
                if (Set(() => IsSelectAllStaff, ref _isSelectAllStaff, value))
                {
                    SelectAllStaffAction();
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>
        /// The maximum value.
        /// </value>
        public int MaxValue
        {
            get { return _maxValue; }
            set { Set(() => MaxValue, ref _maxValue, value); }
        }

        /// <summary>
        /// Gets the add resource mapping command.
        /// </summary>
        /// <value>
        /// The add resource mapping command.
        /// </value>
        public RelayCommand<IEnumerable<object>> AddResourceMappingCommand => _addResourceMappingCommand ?? (_addResourceMappingCommand = new RelayCommand<IEnumerable<object>>(AddResourceMapping, CanAddResourceMapping));

        /// <summary>
        /// Gets the remove resource mapping command.
        /// </summary>
        /// <value>
        /// The remove resource mapping command.
        /// </value>
        public RelayCommand<IEnumerable<object>> RemoveResourceMappingCommand => _removeResourceMappingCommand ?? (_removeResourceMappingCommand = new RelayCommand<IEnumerable<object>>(RemoveResourceMapping, CanRemoveResourceMapping));

        #endregion Public

        #endregion Variables

        /// <summary>
        /// The design-time constructor fills in sample values only when running in the designer.
        /// </summary>
        public MapJobResourceDetailViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "Staff Details", null, null)
        {
            if (IsInDesignMode)
            {
                IsShipStaff = true;
                IsShoreStaff = false;
                BeforeWindow = 10;
                AfterWindow = 20;

                if (IsShipStaff)
                {
                    _sharedData = new ComponentScheduleTaskViewModel();
                    RankLookup = new MarineRankLookupControlViewModel(base.NavigationContext, OnSelectedRankChanged);
                    RankLookup.Add(new BaseScrollItem<SearchCrewRankResponse>()
                    {
                        Entity = new SearchCrewRankResponse()
                        {
                            RankDescription = "1st Asst. Engineer",
                            RankId = "001"
                        }
                    });

                    SelectedRankItem = RankLookup.FirstOrDefault();
                    AvailableResourceRequiredList = new RankScrollCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                    AvailableResourceRequiredList.SelectedItem = (AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any()) ? AvailableResourceRequiredList.FirstOrDefault() : null;
                    DepartmentList = new List<Lookup>()
                    {
                        new Lookup()
                        {
                            Description = "Medical",
                            Identifier = "GLASS00001"
                        }
                    };

                    SelectedDepartment = (DepartmentList != null && DepartmentList.Any()) ? DepartmentList.FirstOrDefault() : null;
                    SelectedDepartmentFilter = (DepartmentList != null && DepartmentList.Any()) ? DepartmentList.FirstOrDefault() : null;
                    MappedResourceRequiredList = new SpecialisedObservableCollection<TaskMappedRanksWrapper>();
                    MappedResourceRequiredList.Add(new TaskMappedRanksWrapper(new TaskMappedRanks() { RnkId = "01" }, base.NavigationContext, "1st Engineer (1E)")
                    {
                        ManHours = 5,
                        Cost = 2.5000m
                    });

                    HasHodApproved = true;
                    Approvers = new List<Lookup>()
                    {
                        new Lookup()
                        {
                            Description = "App1",
                            Identifier = "1",
                            LongDescription = "Approver1"
                        }
                    };
                    SelectedApprover = Approvers.FirstOrDefault();

                    CompletionDate = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MapJobResourceDetailViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        public MapJobResourceDetailViewModel(INavigationContext context, Action valuesChanged, ComponentScheduleTaskViewModel sharedData)
            : base(context, "Staff & Completion Details", valuesChanged, sharedData)
        {
            // The add command's can-execute state is refreshed whenever the available list's
            // selected item changes.
            AvailableResourceRequiredList = new RankScrollCollectionViewModel(NavigationContext);
            AvailableResourceRequiredList.SelectedItemChanged += SetAvailableResourceSeletedItem;
            RankLookup = new MarineRankLookupControlViewModel(base.NavigationContext, OnSelectedRankChanged);
            MappedResourceRequiredList = new SpecialisedObservableCollection<TaskMappedRanksWrapper>();
            // The dropdown load is started but not awaited, so departments may arrive after the
            // view is shown.
            var task = GetDropdownValues();
        }

        /// <summary>
        /// Sets up data.
        /// </summary>
        /// <param name="isRunningHours">if set to <c>true</c> [is running hours].</param>
        /// <param name="isRevolution">if set to <c>true</c> [is revolution].</param>
        /// <param name="isEvents">if set to <c>true</c> [is events].</param>
        public void SetUpData(bool isRunningHours, bool isRevolution, bool isEvents)
        {
            _isEvents = isEvents;
            _isRunningHours = isRunningHours;
            _isRevolution = isRevolution;
        }

        #region Events

        /// <summary>
        /// Sets the available resource seleted item.
        /// </summary>
        private void SetAvailableResourceSeletedItem()
        {
            if (AddResourceMappingCommand != null)
            {
                AddResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Private Methods

        private void RaisePropertiesChanged()
        {
            if (OnPropertiesChanged != null)
            {
                OnPropertiesChanged();
            }
        }

        /// <summary>
        /// Gets the dropdown values.
        /// </summary>
        /// <returns></returns>
        private async Task GetDropdownValues()
        {
            base.AddIsBusy();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Cancellation of the dropdown load is ignored, and the busy indicator is removed
                // in all cases.
                await Task.WhenAll(GetDepartments(cancelToken));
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
        /// Sets the save.
        /// </summary>
        private void SetSave()
        {
            // The tolerance values are copied only if at least one window is above zero. When both
            // are null or 0, the shared job keeps whatever tolerance it already had.
            if ((BeforeWindow != null && BeforeWindow > 0) || (AfterWindow != null && AfterWindow > 0))
            {
                _sharedData.ToleranceValue = BeforeWindow;
                _sharedData.ToleranceToValue = AfterWindow;
            }

            // With no responsible rank selected, only the entity's short code is nulled. The id
            // and description stay as they were on the shared data.
            if (SelectedRankItem != null && SelectedRankItem.Entity != null)
            {
                _sharedData.ResponsibleRankId = SelectedRankItem.Entity.RankId;
                _sharedData.ResponsibleRankShortCode = SelectedRankItem.Entity.RankShortCode;
                _sharedData.ResponsibleRank = SelectedRankItem.Entity.RankDescription;
            }
            else
            {
                _sharedData.Entity.ResponsibleRankShortCode = null;
            }

            if (SelectedApprover != null)
            {
                _sharedData.ApproverRankId = SelectedApprover.Identifier;
                _sharedData.ApproverRank = SelectedApprover.LongDescription;
                _sharedData.ApproverRankShortCode = SelectedApprover.Description;
            }
            else
            {
                _sharedData.Entity.ApproverRankShortCode = null;
            }

            if (SelectedDepartment != null)
            {
                _sharedData.ResponsibleDepartmentId = SelectedDepartment.Identifier;
                _sharedData.ResponsibleDepartment = SelectedDepartment.Description;
            }

            // The mapped-ranks list is created if missing, so every later step can add to it or
            // enumerate it without a null check.
            if (_sharedData.Entity.TaskMappedRanks == null)
            {
                _sharedData.Entity.TaskMappedRanks = new List<TaskMappedRanks>();
            }

            if (CompletionDate != null)
            {
                _sharedData.LastCompleteDate = CompletionDate.Value;
            }

            // Rows that were already saved (those with a TmrId) but are no longer in the mapped
            // list are flagged IsDeleted rather than removed. This keeps them in the list so the
            // deletion can be persisted.
            if (_sharedData.Entity != null && _sharedData.Entity.TaskMappedRanks != null && _sharedData.Entity.TaskMappedRanks.Any())
            {
                var mapRankIds = _sharedData.Entity.TaskMappedRanks.Where(x => x.TmrId != null)
                .Select(y => y.TmrId).ToList();
                foreach (var id in mapRankIds)
                {
                    if (!MappedResourceRequiredList.Any(x => x.Entity.TmrId == id))
                    {
                        var task = _sharedData.Entity.TaskMappedRanks.Where(x => x.TmrId == id).FirstOrDefault();
                        task.IsDeleted = true;
                    }
                }
            }

            /////////////////Set Up Mapped Raks//////////////////////////
            if (IsShoreStaff)
            {
                _sharedData.ResponsibleDepartment = null;
                _sharedData.ResponsibleDepartmentId = null;
                _sharedData.ResponsibleRank = null;
                _sharedData.ResponsibleRankId = null;
                _sharedData.ResponsibleRankShortCode = null;
                _sharedData.ApproverRank = null;
                _sharedData.ApproverRankId = null;
                _sharedData.ApproverRankShortCode = null;

                // For shore staff, unsaved rows with no rank are dropped before the single shore
                // row is written. This avoids a duplicate row each time the step is passed.
                if (_sharedData.Entity.TaskMappedRanks != null && _sharedData.Entity.TaskMappedRanks.Any(x => x.RnkId == null && x.TmrId == null))
                {
                    foreach (var item in _sharedData.Entity.TaskMappedRanks.Where(x => x.RnkId == null && x.TmrId == null).ToList())
                    {
                        _sharedData.Entity.TaskMappedRanks.Remove(item);
                    }
                }

                _sharedData.StaffTypeId = EnumsHelper.GetKeyValue(StaffType.ShoreStaff);

                // An existing saved row that is not deleted is reused for the shore figures.
                // Otherwise a new rank-less row is added.
                var addTaskMapRank = _sharedData.Entity.TaskMappedRanks.Where(x => !x.IsDeleted).FirstOrDefault();

                if (addTaskMapRank != null && !string.IsNullOrWhiteSpace(addTaskMapRank.TmrId))
                {
                    // Convert.ToInt32 rounds halves to the nearest even number, so 2.5 man-hours
                    // becomes 2 and 3.5 becomes 4. Fractions are not kept.
                    addTaskMapRank.ManHours = Convert.ToInt32(ManHoursShore ?? 0);
                    addTaskMapRank.Cost = CostPerManHoursShore ?? 0;
                }
                else
                {
                    _sharedData.Entity.TaskMappedRanks.Add(new TaskMappedRanks() { ManHours = Convert.ToInt32(ManHoursShore ?? 0), Cost = CostPerManHoursShore ?? 0 });
                }
            }
            else if (IsShipStaff)
            {
                _sharedData.StaffTypeId = EnumsHelper.GetKeyValue(StaffType.ShipStaff);
                // add new records

                var removeRecords = _sharedData.Entity.TaskMappedRanks.Where(x => x.TmrId == null).ToList();

                foreach (var item in removeRecords)
                {
                    _sharedData.Entity.TaskMappedRanks.Remove(item);
                }

                // Only wrappers without a TmrId are new. Saved rows are matched by TmrId below.
                _sharedData.Entity.TaskMappedRanks.AddRange(MappedResourceRequiredList.Where(y => y.Entity.TmrId == null).Select(x => x.Entity).ToList());
                var 
                updateRecord = MappedResourceRequiredList.Where(x => !string.IsNullOrWhiteSpace(x.Entity.TmrId)).ToList();
                foreach (var item in updateRecord)
                {
                    var sharedRecord = _sharedData.Entity.TaskMappedRanks.Where(x => x.TmrId == item.Entity.TmrId).FirstOrDefault();
                    if (sharedRecord != null)
                    {
                        sharedRecord = item.Entity;
                    }
                }
            }

            // Every row gets the USD currency id, including rows flagged deleted and the shore
            // row.
            _sharedData.Entity.TaskMappedRanks.ForEach(x => x.CurId = Constant.CurrencyUSDId);

            // Set Completion Date
            if (this.CompletionDate != null)
            {
                _sharedData.Entity.LastCompleteDate = CompletionDate.Value;
            }
        }

        /// <summary>
        /// Ons the man hours and cost value changed.
        /// </summary>
        private void OnManHoursAndCostValueChanged()
        {
            // A man-hour or cost edit marks the step dirty and re-runs validation.
            AddIsDirty();
            RaisePropertiesChanged();
            ValuesChanged();
        }

        /// <summary>
        /// Sets up before window and after window.
        /// </summary>
        /// <param name="selectedJobIntervalTypeId">The selected job interval type identifier.</param>
        private void SetUpBeforeWindowAndAfterWindow(string selectedJobIntervalTypeId)
        {
            // A null interval type leaves both window flags as they were.
            if (selectedJobIntervalTypeId != null)
            {
                if (selectedJobIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarBased) ||
                    selectedJobIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrSingleCounter) ||
                    selectedJobIntervalTypeId == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(ScheduleJobIntervalType.CalendarOrMultipleCounters))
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
        /// Properties the name.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="expression">The expression.</param>
        /// <returns></returns>
        public static string PropertyName<T>(System.Linq.Expressions.Expression<Func<T, object>> expression)
        {
            // For a value-type member, the lambda body is a Convert around the member access. For
            // example, x => x.ManHours is unwrapped to reach "ManHours".
            var body = expression.Body as System.Linq.Expressions.MemberExpression;

            if (body == null)
            {
                body = ((System.Linq.Expressions.UnaryExpression)expression.Body).Operand as System.Linq.Expressions.MemberExpression;
            }

            return body.Member.Name;
        }

        /// <summary>
        /// Clears the ship staff.
        /// </summary>
        private void ClearShipStaff()
        {
            BeforeWindow = null;
            AfterWindow = null;
            // Setting SelectedDepartment to null also clears the filter and the rank lookup
            // through OnSelectedDepartmentChanged.
            SelectedDepartment = null;
            SelectedRankItem = null;
            SelectedApprover = null;

            // The mapped list is cleared and cleaned up only when it has items.
            if (MappedResourceRequiredList != null && MappedResourceRequiredList.Any())
            {
                MappedResourceRequiredList.Clear();
                MappedResourceRequiredList.Cleanup();
            }
        }

        /// <summary>
        /// Clears the shore staff.
        /// </summary>
        private void ClearShoreStaff()
        {
            CostPerManHoursShore = null;
            ManHoursShore = null;
        }

        /// <summary>
        /// Ons the selected rank changed.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void OnSelectedRankChanged(BaseScrollItem<SearchCrewRankResponse> selectedItem)
        {
            SelectedRankItem = selectedItem;
        }

        /// <summary>
        /// Ons the selected mapped resource required changed.
        /// </summary>
        private void OnSelectedMappedResourceRequiredChanged()
        {
            if (RemoveResourceMappingCommand != null)
            {
                RemoveResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets the departments.
        /// </summary>
        /// <returns></returns>
        private async Task GetDepartments(CancellationToken cancelToken)
        {
            List<Lookup> departments = null;
            // Only departments used in marine are requested.
            DepartmentFilter deptFilter = new DepartmentFilter() { IsUsedInMarine = true };

            // Get list of departments
            try
            {
                departments = await VMService.DataService.SSSharedAPI.GetDepartmentList(deptFilter, true, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // Set departments
            if (departments != null && departments.Any())
            {
                DepartmentList = new List<Lookup>(departments);
            }
        }

        /// <summary>
        /// Gets the approver list.
        /// </summary>
        /// <param name="departmentId">The department identifier.</param>
        /// <returns></returns>
        private async Task GetApproverList(string departmentId)
        {
            List<Lookup> approvers = null;

            // Get list of approvers
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Cancellation is swallowed. A cancelled or empty result leaves the current
                // Approvers list in place.
                approvers = await VMService.DataService.VesselServiceCoreAPI.GetCrewRanks(departmentId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Set approvers
            if (approvers != null && approvers.Any())
            {
                Approvers = new List<Lookup>(approvers);
            }
        }

        #endregion Private Methods

        #region Command Methods

        /// <summary>
        /// Determines whether this instance [can add resource mapping] the specified selected resource.
        /// </summary>
        /// <param name="selectedResource">The selected resource.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can add resource mapping] the specified selected resource; otherwise, <c>false</c>.
        /// </returns>
        private bool CanAddResourceMapping(IEnumerable<object> selectedResource)
        {
            // The add command is enabled only while at least one available rank is selected. The
            // command parameter is not used.
            return AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Determines whether this instance [can remove resource mapping] the specified selected resource.
        /// </summary>
        /// <param name="selectedResource">The selected resource.</param>
        /// <returns>
        ///   <c>true</c> if this instance [can remove resource mapping] the specified selected resource; otherwise, <c>false</c>.
        /// </returns>
        private bool CanRemoveResourceMapping(IEnumerable<object> selectedResource)
        {
            // The remove command is enabled only while at least one mapped rank is selected.
            return MappedResourceRequiredList != null && MappedResourceRequiredList.Any(x => x.IsSelected);
        }

        /// <summary>
        /// Adds the resource mapping.
        /// </summary>
        /// <param name="addResource">The add resource.</param>
        private void AddResourceMapping(IEnumerable<object> addResource)
        {
            // Add selected resource into mapped resource list
            if (AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any())
            {
                var selectedResources = AvailableResourceRequiredList.Where(x => x.IsSelected).ToList();

                // If any selected rank is already mapped, the whole add is refused with a message.
                // None of the selected ranks are added, not even the ones that are new.
                if (MappedResourceRequiredList.Where(x => selectedResources != null && selectedResources.Select(y => y.RankId).ToList().Contains(x.Entity.RnkId)).Any())
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Selected Rank(s) are already added to the staff. ");
                }
                else
                {
                    foreach (var assignResourceRequiredTo in selectedResources)
                    {
                        // Copy the items into selected scope
                        TaskMappedRanks newMappedRank = new TaskMappedRanks();
                        newMappedRank.RnkId = assignResourceRequiredTo.RankId;
                        newMappedRank.Rank = assignResourceRequiredTo.RankDescription;

                        // Each wrapper reports man-hour and cost edits and selection changes back
                        // here. This keeps the dirty flag, validation and select-all state up to
                        // date.
                        TaskMappedRanksWrapper mappedRank = new TaskMappedRanksWrapper(newMappedRank, base.NavigationContext, assignResourceRequiredTo.RankDescription)
                        {
                            ValuesChanged = OnManHoursAndCostValueChanged,
                            SelectionChanged = StaffSelectionChanged
                        };

                        if (MappedResourceRequiredList != null)
                        {
                            MappedResourceRequiredList.Add(mappedRank);
                        }

                        // Added ranks are deselected in the available list so they are not added
                        // twice by a repeated command.
                        assignResourceRequiredTo.IsSelected = false;
                    }
                }
                // Set first item in available scope
                AvailableResourceRequiredList.FirstOrDefault().IsSelected = true;
            }
            ValuesChanged();
        }

        /// <summary>
        /// Raises the values changed as action.
        /// </summary>
        private void ValuesChanged()
        {
            // This notifies the owner through OnPropertiesChanged and refreshes the command
            // states.
            RaisePropertiesChanged();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Removes the resource mapping.
        /// </summary>
        /// <param name="removeResource">The remove resource.</param>
        private void RemoveResourceMapping(IEnumerable<object> removeResource)
        {
            // Remove selected resource from mapped resource list
            if (removeResource != null)
            {
                // Only TaskMappedRanksWrapper items from the passed selection are removed. Other
                // objects are ignored.
                var selectedResources = removeResource.OfType<TaskMappedRanksWrapper>().ToList();
                if (selectedResources != null && selectedResources.Any())
                {
                    var ids = selectedResources.Select(x => x.Entity.RnkId).ToList();
                    if (_sharedData.Entity.TaskMappedRanks != null && _sharedData.Entity.TaskMappedRanks.Any())
                    {
                        foreach (var id in ids)
                        {
                            // Saved rows are matched by rank id and flagged deleted. Unsaved rows
                            // need no flag, because SetSave rebuilds them from the mapped list.
                            var sharedRecord = _sharedData.Entity.TaskMappedRanks.Where(x => x.TmrId != null && x.RnkId == id).FirstOrDefault();
                            if (sharedRecord != null)
                            {
                                sharedRecord.IsDeleted = true;
                            }
                        }
                    }
                }

                foreach (TaskMappedRanksWrapper item in selectedResources)
                {
                    MappedResourceRequiredList.Remove(item);
                }
            }
            ValuesChanged();
        }

        /// <summary>
        /// Ons the selected approver changed.
        /// </summary>
        /// <returns></returns>
        private void OnSelectedApproverChanged()
        {
            ValuesChanged();
        }

        /// <summary>
        /// Ons the selected department changed.
        /// </summary>
        private void OnSelectedDepartmentChanged()
        {
            // The department filter follows the selected department so the available ranks match
            // it. Approvers for that department are then loaded without waiting for the request to
            // finish.
            if (SelectedDepartment != null)
            {
                SelectedDepartmentFilter = DepartmentList.Where(x => x.Identifier == SelectedDepartment.Identifier).FirstOrDefault();
                var task = GetApproverList(SelectedDepartment.Identifier);

            }
            else
            {
                SelectedDepartmentFilter = null;
            }

            // The responsible rank is cleared because it may not belong to the new department.
            if (RankLookup != null)
            {
                RankLookup.SelectedItem = null;
            }

            ValuesChanged();
        }

        /// <summary>
        /// Ons the selected department filter changed.
        /// </summary>
        private void OnSelectedDepartmentFilterChanged()
        {
            // A filter change marks the step dirty before the ranks are reloaded.
            AddIsDirty();
            RaisePropertiesChanged();

            // Available ranks are reloaded for the filter department. Each time the collection
            // changes, every item's selection event is hooked to SelectionChangeAction.
            if (AvailableResourceRequiredList != null && SelectedDepartmentFilter != null)
            {
                AvailableResourceRequiredList.GetRanks(SelectedDepartmentFilter.Identifier);
                AvailableResourceRequiredList.CollectionChanged += (sender, eventArgs) =>
                {
                    if (AvailableResourceRequiredList != null && AvailableResourceRequiredList.Any())
                    {
                        AvailableResourceRequiredList.ToList().ForEach(x => x.RaiseSelectionChange += SelectionChangeAction);
                    }
                };
            }
            else
            {
                // Without a filter, the available ranks are cleaned up and emptied.
                if (AvailableResourceRequiredList != null)
                {
                    AvailableResourceRequiredList.CleanupItems();
                    AvailableResourceRequiredList.Clear();
                }
            }

            RaiseCommandChanges();
        }

        /// <summary>
        /// Ons the selected rank item changed.
        /// </summary>
        private void OnSelectedRankItemChanged()
        {
            ValuesChanged();
        }

        /// <summary>
        /// Selects all action.
        /// </summary>
        private void SelectAllAction()
        {
            // Every available rank is selected or cleared to match IsSelectAll. The add command is
            // then re-evaluated.
            if (IsSelectAll)
            {
                AvailableResourceRequiredList.ToList().ForEach(x => x.IsSelected = true);
                IsSelectAll = true;
            }
            else
            {
                AvailableResourceRequiredList.ToList().ForEach(x => x.IsSelected = false);
            }

            this.RaisePropertyChanged(() => IsSelectAll);

            if (_addResourceMappingCommand != null)
            {
                AddResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Selects all staff action.
        /// </summary>
        private void SelectAllStaffAction()
        {
            // Every mapped rank is selected or cleared to match IsSelectAllStaff. The remove
            // command is then re-evaluated.
            if (IsSelectAllStaff)
            {
                MappedResourceRequiredList.ToList().ForEach(x => x.IsSelected = true);
                IsSelectAllStaff = true;
            }
            else
            {
                MappedResourceRequiredList.ToList().ForEach(x => x.IsSelected = false);
            }

            this.RaisePropertyChanged(() => IsSelectAllStaff);

            if (_removeResourceMappingCommand != null)
            {
                RemoveResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Selections the change action.
        /// </summary>
        public void SelectionChangeAction()
        {
            // The backing field is used so that SelectAllAction does not run and select every
            // item. Select-all is true only for a non-empty list whose items are all selected, so
            // an empty list gives false.
            _isSelectAll = AvailableResourceRequiredList.Any() && !AvailableResourceRequiredList.Where(x => !x.IsSelected).Any();
            this.RaisePropertyChanged(() => IsSelectAll);

            if (_addResourceMappingCommand != null)
            {
                AddResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Resources the mapped staff selection changed.
        /// </summary>
        public void StaffSelectionChanged()
        {
            // This works the same way for mapped staff: the field is set so that
            // SelectAllStaffAction is not triggered, and an empty list gives false.
            _isSelectAllStaff = MappedResourceRequiredList.Any() && !MappedResourceRequiredList.Where(x => !x.IsSelected).Any();
            this.RaisePropertyChanged(() => IsSelectAllStaff);

            if (_removeResourceMappingCommand != null)
            {
                RemoveResourceMappingCommand.RaiseCanExecuteChanged();
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Determines whether this instance can go next.
        /// </summary>
        /// <returns>
        /// 	<c>true</c> if this instance can go next; otherwise, <c>false</c>.
        /// </returns>
        public override bool CanGoNext()
        {
            bool result = true;

            // _sharedData is taken from SharedData here, and the counter setters write through to
            // it. RunningHoursValue, RevolutionValue and EventValue therefore need this assignment
            // (or the design constructor) to have run before they are set.
            _sharedData = (ComponentScheduleTaskViewModel)SharedData;

            if (_sharedData != null)
            {
                // A counter is shown only when the job uses that counter type (see SetUpData) and
                // the earlier step gave it a positive value. Nothing here sets it back to hidden.
                if (_isRunningHours && _sharedData.RunningHoursFromValue.HasValue && _sharedData.RunningHoursFromValue.Value > 0)
                {
                    IsRunningHoursVisible = true;
                }

                if (_isRevolution && _sharedData.RevolutionValue.HasValue && _sharedData.RevolutionValue.Value > 0)
                {
                    IsRevolutionVisible = true;
                }

                if (_isEvents && _sharedData.EventsValue.HasValue && _sharedData.EventsValue.Value > 0)
                {
                    IsEventsVisible = true;
                }

                // The approver requirement follows the shared job on every call, not only on the
                // first visit.
                HasHodApproved = _sharedData.IsApproverRequired;

                // Form state is reset only when the shared job id differs from the one last seen.
                // Returning to this step for the same job keeps what the user entered, while
                // picking another job on an earlier step starts from a clean form.
                if (_sharedData.PjbId != _previousJobId)
                {
                    if (_sharedData.Entity.TaskMappedRanks == null)
                    {
                        _sharedData.Entity.TaskMappedRanks = new List<TaskMappedRanks>();
                    }

                    // The backing field is written directly so that the default date does not set
                    // _isCompletionDateChanged and does not raise ValuesChanged. The property
                    // change is then raised by hand so the view still shows the date.
                    _completionDate = DateTime.Now;
                    this.RaisePropertyChanged(() => CompletionDate);

                    // The counter readings are cleared through their fields, not their setters.
                    // This leaves LastRunningHours, LastRevolution and LastEvent on the shared job
                    // untouched during the reset.
                    ClearCompletionDetails();
                    ClearShipStaff();
                    ClearShoreStaff();

                    //// First time visit via previous page
                    _previousJobId = _sharedData.PjbId;
                    // The field is set directly rather than through IsShipStaff, so the setter's
                    // clearing and ValuesChanged do not run a second time. The staff lists were
                    // already cleared just above.
                    _isShipStaff = true;
                    this.RaisePropertyChanged(() => IsShipStaff);
                    // Tolerance windows can be edited only for calendar-based interval types. The
                    // type comes from an earlier step, so it is evaluated once per job.
                    SetUpBeforeWindowAndAfterWindow(_sharedData.JobIntervalTypeId);
                    // MaxValue is the upper bound offered to the view's inputs. It is taken from
                    // the shared job's maximum interval value.
                    MaxValue = _sharedData.MaxIntervalValue;
                }

                // Ship staff needs a department, a responsible rank and a completion date. Every
                // mapped rank must also have man-hours above zero, and an approver is required
                // when the job requires HOD approval.
                if (IsShipStaff)
                {
                    if (!(SelectedDepartment != null && SelectedRankItem != null && CompletionDate != null))
                    {
                        result = false;
                    }

                    if (result)
                    {
                        if (MappedResourceRequiredList != null && MappedResourceRequiredList.Any())
                        {
                            // Null man-hours count as missing, the same as zero or negative, so
                            // one such row blocks the step. An empty mapped list passes this
                            // check.
                            result = !MappedResourceRequiredList.Any(x => x.ManHours <= 0 || x.ManHours == null);
                        }
                    }

                    if (result && HasHodApproved)
                    {
                        // Approver Check
                        result = SelectedApprover != null;
                    }
                }
                else if (IsShoreStaff)
                {
                    // Shore staff needs both man-hours and cost per man-hour strictly above zero.
                    // A value of 0 or null fails the check.
                    result = ManHoursShore != null && ManHoursShore > 0 && CostPerManHoursShore != null && CostPerManHoursShore > 0;
                }

                // Alternate Job performs the last completion date etc
                if (result)
                {
                    // A counter reading is required, and must be above zero, only when that
                    // counter is shown. Counters that are hidden are ignored.
                    if ((!IsRunningHoursVisible || (RunningHoursValue != null && RunningHoursValue > 0)) &&
                        (!IsRevolutionVisible || (RevolutionValue != null && RevolutionValue > 0)) &&
                        (!IsEventsVisible || (EventValue != null && EventValue > 0)))
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
            }
            else
            {
                result = false;
            }
            // Saving is a side effect of a successful CanGoNext. The shared job is never updated
            // while the step is invalid.
            if (result)
            {
                // Save Settings
                SetSave();
            }

            return result;
        }
        #endregion Public Methods

        #region Private Methods

        private void ClearCompletionDetails()
        {
            // Fields are set directly so the shared job's last counter values are not nulled. Only
            // the view is refreshed.
            _runningHoursValue = null;
            this.RaisePropertyChanged(() => RunningHoursValue);

            _revolutionValue = null;
            this.RaisePropertyChanged(() => RevolutionValue);

            _eventValue = null;
            this.RaisePropertyChanged(() => EventValue);
        }
        #endregion Private Methods
    }
}
