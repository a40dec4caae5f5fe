/*
 * Holds the state and commands behind a monthly grid of crew daily work and rest hours for a
 * vessel. Filter properties such as department, month, team and show-selected call the record
 * loaders only after `_isInitialLoad` is set, so values assigned during setup do not start loads.
 * Changing the month while any row is dirty asks for confirmation first, and a refusal puts the
 * old month back without prompting again. Commands are created lazily and cached, undo and redo
 * history sit in two stacks, and Messenger registrations made in the constructor let other screens
 * trigger refreshes. In the designer the constructor fills the grid with one sample row instead.
 */
using System;
using EvraTo.Framework.Common.ViewModel;
using System.Collections.Generic;
using System.Linq;
using Task = System.Threading.Tasks.Task;
using Telerik.Windows.Controls.GridView;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Icons;
using ViewModelCommand = GalaSoft.MvvmLight.Command;
using NavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.WorkAndRest;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.ViewModel.Menu;
using Newtonsoft.Json;
using System.Collections;
using Telerik.Windows.Controls;
using CommonServiceLocator;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    public partial class CrewDailyHoursViewModel : BaseNavigationViewModel
    {

        #region Fields

        /// <summary>
        /// Undo history. Each entry is a list, so one push can hold several cell changes that are
        /// undone together.
        /// </summary>
        private Stack<List<CrewHoursUndoRedoViewModel>> _undoList = new Stack<List<CrewHoursUndoRedoViewModel>>();
        /// <summary>
        /// Redo history, with the same shape as the undo stack: each entry is a list of cell
        /// changes restored as a unit.
        /// </summary>
        private Stack<List<CrewHoursUndoRedoViewModel>> _redoList = new Stack<List<CrewHoursUndoRedoViewModel>>();
        int saveChunkSize;
        /// <summary>
        /// Gate for the reload side effects in the SelectedDepartment and SelectedMonth setters. It
        /// stays false until set elsewhere, so assignments made before then, including those in
        /// design mode, only store the value.
        /// </summary>
        private bool _isInitialLoad;
        private CrewDailyHoursResponseViewModel _selectedCell;
        private WorkAndRestHourState _firstCellHourStat;
        private bool _isMultipleCellSelected;
        private VesselLoggedInUserDetail CurrentUser;
        private List<TeamResponsibilityDetailsResponse> _crewAppraiseeList;
        private MenuItem _crewDailyHoursFunctionItems;
        private bool _isCrewTeamsStructureAccessible;
        private VesselCrewTeamHierarchyResponseViewModel _selectedTeam;
        private SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel> _crewTeamLists;
        private bool _showFilter;
        private MenuItemGroup _menuItemGroup;
        private bool _showSelected;

        #endregion

        #region UI Properties

        public List<Lookup> Departments
        {
            get
            {
                return _departments;
            }
            set { Set(() => Departments, ref _departments, value); }
        }

        private List<Lookup> _departments;

        public Lookup SelectedDepartment
        {
            get { return _selectedDepartment; }
            // GetCrewDailyHoursRecords is called on every assignment once `_isInitialLoad` is
            // true, whatever Set returns. Assigning the same department again therefore still
            // calls it.
            set { Set(() => SelectedDepartment, ref _selectedDepartment, value);
                if (_isInitialLoad)
                {
                    GetCrewDailyHoursRecords();
                }
            }
        }

        private Lookup _selectedDepartment;

        public SideFilterViewModel WorkAndRestFilterView
        {
            get { return _workAndRestFilterView; }
            set { Set(() => WorkAndRestFilterView, ref _workAndRestFilterView, value); }
        }

        private SideFilterViewModel _workAndRestFilterView;

        public SideFilterViewModel SideListFilter
        {
            get { return _sideListFilter; }
            set { Set(() => SideListFilter, ref _sideListFilter, value); }
        }

        private SideFilterViewModel _sideListFilter;

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // RaiseCommandChanges runs only when Set reports a real change, so assigning the
                // same vessel again does nothing.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private UserMenuItem _selectedVessel;

        public ManagementVesselDetail SelectedVesselPosition
        {
            get { return _selectedVesselPosition; }
            set { Set(() => SelectedVesselPosition, ref _selectedVesselPosition, value); }
        }

        private ManagementVesselDetail _selectedVesselPosition;

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            // The displayed arrival text is computed from this value, so a change notification is
            // raised for it whenever a new position is assigned.
            set { if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => _remainingDaysStatus);
                }
            }
        }

        private VesselPostionViewModel _vesselNextPosition;

        /// <summary>
        /// Text derived from `VesselNextPosition.Entity.RemainingDaysforArrival`. For example, 0 or
        /// -2 gives "Arrived", 1 gives "1 Day to go" and 6 gives "6 Days to go". It returns an
        /// empty string when there is no position or no entity.
        /// </summary>
        private string _remainingDaysStatus
        {
            get
            {
                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {
                    // The checks run in this order so that zero and negative counts read as
                    // arrived before the singular and plural day forms are tried.
                    return VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived"
                        : VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? $"{VesselNextPosition.Entity.RemainingDaysforArrival} Day to go"
                        : $"{VesselNextPosition.Entity.RemainingDaysforArrival} Days to go";
                }
                else return "";
            }
        }

        public CrewMonthHistoryResponseCollectionViewModel CrewDailyHoursList
        {
            get { return _crewDailyHoursList; }
            set { Set(() => CrewDailyHoursList, ref _crewDailyHoursList, value); }
        }

        private CrewMonthHistoryResponseCollectionViewModel _crewDailyHoursList;

        public DateTime SelectedMonth
        {
            get { return _selectedMonth; }
            set
            {
                // The old month is read before Set overwrites the field, because the dialog
                // callback needs it to revert after a "No" answer.
                var _previousDate = SelectedMonth;
                // All three must hold: the value actually changed, the initial load is done, and
                // `_isSelectedMonthChanged` is not cleared. The flag is false only while the
                // callback below is reverting, and that keeps the revert from prompting or
                // reloading.
                if (Set(() => SelectedMonth, ref _selectedMonth, value) && _isInitialLoad && _isSelectedMonthChanged)
                {
                    // Unsaved edits are detected through `IsDirty` on each row's
                    // CrewHoursStatHistory. A single dirty row is enough to show the confirmation.
                    if (CrewDailyHoursList != null && CrewDailyHoursList.Any(x => x.CrewHoursStatHistory.IsDirty))
                    {
                        var diaLogParameter = new EvraTo.Framework.Common.Model.DialogParameters
                        {
                            Content = "Are you sure you want to change date? You will lose all unsaved data.",
                            CancelButtonContent = "No",
                            Header = "Confirm",
                            OkButtonContent = "Yes",
                            Closed = (dialogvalue) =>
                            {
                                // Only a dialog result equal to true counts as Yes and goes on to
                                // RefreshCrewDailyHours. Any other result reverts the month.
                                if (dialogvalue.Equals(true))
                                {
                                    this.RefreshCrewDailyHours();
                                }
                                else
                                {
                                    // Trace of a "No" answer: the flag is cleared and the property
                                    // is set back to the old month. In that nested set, Set
                                    // succeeds but the flag is false, so the else branch runs,
                                    // sets the flag back to true and returns. No second prompt or
                                    // reload happens.
                                    _isSelectedMonthChanged = false;
                                    SelectedMonth = _previousDate;
                                }
                            }
                        };
                        base.VMService.DialogService.Confirm(diaLogParameter);
                    }
                    else
                    {
                        // With no dirty rows the change goes straight to MonthChanged without a
                        // prompt. The confirmed path calls RefreshCrewDailyHours instead.
                        this.MonthChanged();
                    }
                }
                else
                {
                    // This runs for unchanged values, for changes before the initial load and for
                    // the revert. Each of these re-arms the flag so the next real change is
                    // handled normally.
                    _isSelectedMonthChanged = true;
                }
            }
        }

        /// <summary>
        /// Starts true so the first real month change after loading is acted on.
        /// </summary>
        private bool _isSelectedMonthChanged = true;

        private DateTime _selectedMonth;

        public bool IsThirtyMinutes
        {
            get { return _isThirtyMinutes; }
            set { Set(() => IsThirtyMinutes, ref _isThirtyMinutes, value); }
        }

        private bool _isThirtyMinutes;

        public bool IsOverTime
        {
            get { return _isOverTime; }
            set { Set(() => IsOverTime, ref _isOverTime, value); }
        }

        private bool _isOverTime;

        public bool IsDrillTime
        {
            get { return _isDrillTime; }
            set { Set(() => IsDrillTime, ref _isDrillTime, value); }
        }

        private bool _isDrillTime;

        public bool IsMedicalTime
        {
            get { return _isMedicalTime; }
            set { Set(() => IsMedicalTime, ref _isMedicalTime, value); }
        }

        private bool _isMedicalTime;

        public bool IsMixedHours
        {
            get { return _isMixedHours; }
            set { Set(() => IsMixedHours, ref _isMixedHours, value); }
        }

        private bool _isMixedHours;

        public bool IsSelectAllRecords
        {
            get { return _isSelectAllRecords; }
            set
            {
                // SelectAllAction runs only when the value actually flips. Assigning the current
                // value again does not repeat the selection.
                if (Set(() => IsSelectAllRecords, ref _isSelectAllRecords, value))
                {
                    SelectAllAction();
                }
            }
        }

        private bool _isSelectAllRecords;

        public bool IsMouseUp
        {
            get { return _isMouseUp; }
            set { Set(() => IsMouseUp, ref _isMouseUp, value); }
        }

        private bool _isMouseUp;

        public double TotalOverTimeHours
        {
            get { return _totalOverTimeHours; }
            set { Set(() => TotalOverTimeHours, ref _totalOverTimeHours, value); }
        }

        private double _totalOverTimeHours;

        public double TotalNormalTimeHours
        {
            get { return _totalNormalTimeHours; }
            set { Set(() => TotalNormalTimeHours, ref _totalNormalTimeHours, value); }
        }

        private double _totalNormalTimeHours;

        public double TotalTimeHours
        {
            get { return _totalTimeHours; }
            set { Set(() => TotalTimeHours, ref _totalTimeHours, value); }
        }

        private double _totalTimeHours;

        public double TotalRestTimeHours
        {
            get { return _totalRestTimeHours; }
            set { Set(() => TotalRestTimeHours, ref _totalRestTimeHours, value); }
        }

        private double _totalRestTimeHours;

        public string RegimeName
        {
            get { return _regimeName; }
            set { Set(() => RegimeName, ref _regimeName, value); }
        }

        private string _regimeName;
        /// <summary>
        /// Always true. Bindings to this property never disable anything.
        /// </summary>
        public bool IsCommandEnable { get { return true; } }


        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private bool _CanSave = true;

        private bool _isSystemAreaTreeOpen = true;

        private bool _isExpanded = false;

        public MenuItem CrewDailyHoursFunctionItems
        {
            // The menu is built on first read and then cached, so
            // CreateCrewDailyHoursFunctionItems runs at most once per instance.
            get { return _crewDailyHoursFunctionItems ?? (_crewDailyHoursFunctionItems = CreateCrewDailyHoursFunctionItems()); }
        }

        public bool IsCrewTeamsStructureAccessible
        {
            get => _isCrewTeamsStructureAccessible;
            set => Set(() => IsCrewTeamsStructureAccessible, ref _isCrewTeamsStructureAccessible, value);
        }

        public bool IsSystemAreaTreeOpen
        {
            get => _isSystemAreaTreeOpen;
            set => Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
        }

        public VesselCrewTeamHierarchyResponseViewModel SelectedTeam
        {
            get => _selectedTeam;
            set
            {
                // OnSelectedTeamChange runs only for an actual change to a non-null team. Clearing
                // the selection to null stores the null and triggers nothing.
                if (Set(() => SelectedTeam, ref _selectedTeam, value))
                {
                    if (SelectedTeam != null)
                    {
                        OnSelectedTeamChange();
                    }
                }
            }
        }

        public SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel> CrewTeamList
        {
            get => _crewTeamLists;
            set => Set(() => CrewTeamList, ref _crewTeamLists, value);
        }
        public bool IsExpanded
        {
            get => _isExpanded;
            set
            {
                // Expansion is pushed to the team tree only when the value changes and the list
                // has at least one team. An empty or null list just records the flag.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    if (CrewTeamList != null && CrewTeamList.Any())
                    {
                        // ToList passes a snapshot of the current teams, not the observable
                        // collection itself, together with the new expanded state.
                        AutoExpandCollapseSections(CrewTeamList.ToList(), value);
                    }
                }
            }
        }

        public bool ShowFilter
        {
            get { return _showFilter; }
            set { Set(() => ShowFilter, ref _showFilter, value); }
        }

        public MenuItemGroup MenuItemGroup
        {
            get
            {
                return _menuItemGroup;
            }
        }

        public bool ShowSelected
        {
            get { return _showSelected; }
            set
            {
                // Toggling this calls GetCrewDailyHoursRecords on every real change. Unlike
                // SelectedDepartment, it is not gated by `_isInitialLoad`.
                if (Set(() => ShowSelected, ref _showSelected, value))
                {
                    GetCrewDailyHoursRecords();
                }
            }
        }
        #endregion

        #region Commands

        public ViewModelCommand.RelayCommand<Lookup> DeptFilterList
        {
            get
            {
                // Each command is created on first access and cached in its backing field, so
                // every binding gets the same RelayCommand instance. This one passes the chosen
                // department Lookup to FilterListWithDept.
                return _deptFilterList ?? (_deptFilterList = new ViewModelCommand.RelayCommand<Lookup>(FilterListWithDept));
            }
        }

        private ViewModelCommand.RelayCommand<Lookup> _deptFilterList;

        public ViewModelCommand.RelayCommand<CrewDailyHoursResponseViewModel> ShowWarningCommand
        {
            get
            {
                // Passes the clicked row view model to ShowWarning.
                return _showWarningCommand ?? (_showWarningCommand = new ViewModelCommand.RelayCommand<CrewDailyHoursResponseViewModel>(ShowWarning));
            }
        }

        private ViewModelCommand.RelayCommand<CrewDailyHoursResponseViewModel> _showWarningCommand;
        public ViewModelCommand.RelayCommand<CrewDailyHoursResponseViewModel> ShowCommentsCommand
        {
            get
            {
                // Passes the clicked row view model to ShowComments.
                return _showCommentsCommand ?? (_showCommentsCommand = new ViewModelCommand.RelayCommand<CrewDailyHoursResponseViewModel>(ShowComments));
            }
        }

        private ViewModelCommand.RelayCommand<CrewDailyHoursResponseViewModel> _showCommentsCommand;

        public ViewModelCommand.RelayCommand SelectedItemChangedCommand
        {
            get
            {
                // A parameterless command bound to selection changes. It calls SelectItemsChanged.
                return _selectedItemChangedCommand ?? (_selectedItemChangedCommand = new ViewModelCommand.RelayCommand(SelectItemsChanged));
            }
        }

        private ViewModelCommand.RelayCommand _selectedItemChangedCommand;

        public ViewModelCommand.RelayCommand<IEnumerable<GridViewCellInfo>> MouseUpCommand
        {
            get
            {
                // Receives the grid's selected cells as GridViewCellInfo items when the mouse is
                // released and passes them to CellMouseUp.
                return _mouseUpCommand ?? (_mouseUpCommand = new ViewModelCommand.RelayCommand<IEnumerable<GridViewCellInfo>>(CellMouseUp));
            }
        }

        private ViewModelCommand.RelayCommand<IEnumerable<GridViewCellInfo>> _mouseUpCommand;

        private ViewModelCommand.RelayCommand<IEnumerable<GridViewCellInfo>> _dataTemplateMouseUpCommand;

        private ViewModelCommand.RelayCommand _undoCommand;

        private ViewModelCommand.RelayCommand _redoCommand;

        private ViewModelCommand.RelayCommand<CrewDailyHoursResponseViewModel> _navigateCrewHoursCommand;

        private ViewModelCommand.RelayCommand _viewRegimeCommand;

        private ViewModelCommand.RelayCommand _changeRegimeCommand;

        private ViewModelCommand.RelayCommand _editCommand;

        private ViewModelCommand.RelayCommand _approveCommand;

        private ViewModelCommand.RelayCommand _unApproveCommand;

        private ViewModelCommand.RelayCommand _combineCommand;
        
        private ViewModelCommand.RelayCommand _commitHoursCommand;

        private ViewModelCommand.RelayCommand _clearGridCommand;

        private ViewModelCommand.RelayCommand _saveCommand;

        private ViewModelCommand.RelayCommand _cancelCommand;

        private ViewModelCommand.RelayCommand _crewMonthlySummaryReportCommand;

        private ViewModelCommand.RelayCommand _crewDailyHoursReportCommand;

        private ViewModelCommand.RelayCommand _individualMonthlyHoursReportCommand;

        private ViewModelCommand.RelayCommand _monthlyBlankTemplateReportCommand;

        private ViewModelCommand.RelayCommand _crewILORestReportCommand;

        private ViewModelCommand.RelayCommand _crewILOWorkReportCommand;

        private ViewModelCommand.RelayCommand _adminReportCommand;

        private ViewModelCommand.RelayCommand _varianceReportCommand;

        private ViewModelCommand.RelayCommand _navigateResponsibilityCommand;

        private ViewModelCommand.RelayCommand _removeDrillHoursCommand;

        #endregion

        #region Constructor

        /// <summary>
        /// The base constructor receives the title and header text and a ResourceIcon created from
        /// a resource key.
        /// </summary>
        public CrewDailyHoursViewModel() : base("Daily Hours", "Daily Hours", new ResourceIcon("WorkAndRestAdminGeometry"))
        {
            // MVVM Light matches messages by both payload type and token. This handler and the one
            // registered two lines below share the "CommentAdded" token but differ in payload
            // type, so a list of TransactionComments reaches this one and a bool reaches
            // RefreshAfterCommentsAdded.
            Messenger.Default.Register<List<TransactionComments>>(this, "CommentAdded", RefreshCommentsAgainstWarning);
            Messenger.Default.Register<CrewMonthHistoryResponse>(this, "CommentAddedForBlankHours", RefreshCommentsAgainstWarning);
            Messenger.Default.Register<bool>(this, "CommentAdded", RefreshAfterCommentsAdded);
            Messenger.Default.Register<bool>(this, "CrewCombineSuccessfully", UpdateCrewCombineStatus);
            // "CrewAddEdit" (bool) and "CrewUpdated" (VesselCrewMember) both go to
            // RefreshCrewTimeSheet, through overloads chosen by payload type.
            Messenger.Default.Register<bool>(this, "CrewAddEdit", RefreshCrewTimeSheet);
            Messenger.Default.Register<VesselCrewMember>(this, "CrewUpdated", RefreshCrewTimeSheet);
            Messenger.Default.Register<RegimeDetail>(this, "ChangeRegimeSuccessfully", UpdateRegime);
            Messenger.Default.Register<bool>(this, "DrillsRemoved", RefreshAfterDrillsRemoved);

            // Registration above happens in every mode. Everything below runs only in the
            // designer, where it builds one sample row plus header values so the layout can render
            // without a data service.
            if (IsInDesignMode)
            {
                var context = NavigationContext.DesignContext();
                CrewDailyHoursList = new CrewMonthHistoryResponseCollectionViewModel(context);
                // The sample response supplies an end date and a month history with status, one
                // hour count, an approval date and a comment count. This is enough for the status,
                // comment and approval columns to show content.
                var demoData = new CrewDailyHoursResponseViewModel(new CrewDailyHoursResponse()
                {
                    EndDate = DateTime.Now.Date,
                    CrewMonthHistory = new CrewMonthHistoryResponse()
                    {
                        Status = WorkAndRestStatus.N,
                        HourCount1 = 1,
                        ApprovedDate = DateTime.Now.Date,
                        Comment = "Comment",
                        CommentCount = 2
                    }
                }, context);
                // Display fields are set directly on the row's CrewHoursStatHistory after
                // construction, so the amber status colour, short codes and department show in the
                // designer.
                demoData.CrewHoursStatHistory.WorkAndRestStatusColour = KPI.Amber;
                demoData.CrewHoursStatHistory.WorkAndRestStatusShortCode = "A";
                demoData.CrewHoursStatHistory.DepartmentName = "Dept.";
                demoData.CrewHoursStatHistory.RankShortCode = "RSC";
                demoData.CrewHoursStatHistory.ApprovedDate = DateTime.Now.Date;
                // Only Hour00 to Hour16 get a state, each a different WorkAndRestHourState, so
                // several cell styles can be seen side by side. The remaining hours keep whatever
                // state they were constructed with.
                demoData.CrewHoursStatHistory.Hour00.HourStat = WorkAndRestHourState.ILOWorkHoursBlank;
                demoData.CrewHoursStatHistory.Hour01.HourStat = WorkAndRestHourState.RestilorWrapper;
                demoData.CrewHoursStatHistory.Hour02.HourStat = WorkAndRestHourState.RestLandIntervalProwork;
                demoData.CrewHoursStatHistory.Hour03.HourStat = WorkAndRestHourState.RestLandCombinedWrkoverwrp;
                demoData.CrewHoursStatHistory.Hour04.HourStat = WorkAndRestHourState.RestOnlyILONonbridge;
                demoData.CrewHoursStatHistory.Hour05.HourStat = WorkAndRestHourState.RestLandHalfDrill;
                demoData.CrewHoursStatHistory.Hour06.HourStat = WorkAndRestHourState.RestIloBridge;
                demoData.CrewHoursStatHistory.Hour07.HourStat = WorkAndRestHourState.RestLandOverwork;
                demoData.CrewHoursStatHistory.Hour08.HourStat = WorkAndRestHourState.RestLandNonBridge;
                demoData.CrewHoursStatHistory.Hour09.HourStat = WorkAndRestHourState.RestLanProWork;
                demoData.CrewHoursStatHistory.Hour10.HourStat = WorkAndRestHourState.RestLandHalfilorCondition;
                demoData.CrewHoursStatHistory.Hour11.HourStat = WorkAndRestHourState.RestLandWrapupCondition;
                demoData.CrewHoursStatHistory.Hour12.HourStat = WorkAndRestHourState.RestilorBlank;
                demoData.CrewHoursStatHistory.Hour13.HourStat = WorkAndRestHourState.WorkOnly;
                demoData.CrewHoursStatHistory.Hour14.HourStat = WorkAndRestHourState.RestOnlyILO_Bridge;
                demoData.CrewHoursStatHistory.Hour15.HourStat = WorkAndRestHourState.RestLandgBlank;
                demoData.CrewHoursStatHistory.Hour16.HourStat = WorkAndRestHourState.RestLandBlankCondition;

                CrewDailyHoursList.Add(demoData);
                SelectedVesselPosition = new ManagementVesselDetail() { VesselName = "Alice" };
                RegimeName = "ILO Rest";
                VesselNextPosition = new VesselPostionViewModel(
                                    new DataServices.Shared.Contracts.Vessel.VesselPosition
                                    {
                                        FromPort = "Singapore OPL",
                                        CountryName = "Singapore",
                                        DateOfArrival = DateTime.Today.AddDays(6),
                                        Status = "ACT"
                                    },
                                    NavigationContext.DesignContext());
                // A single "Deck" department, so the department filter has one entry to bind and
                // select.
                Departments = new List<Lookup> {  new Lookup() { Description = "Deck",
                    LongDescription = "Deck"
                } };
                // `_isInitialLoad` is still false here, so the SelectedDepartment setter only
                // stores the value and does not call GetCrewDailyHoursRecords.
                SelectedDepartment = Departments.FirstOrDefault();

                WorkAndRestFilterView = new SideFilterViewModel();

                // Set reports a change from the default date, but `_isInitialLoad` is false, so
                // the else branch runs. It leaves `_isSelectedMonthChanged` true and neither loads
                // data nor prompts.
                SelectedMonth = DateTime.Now;
            }
        }

        #endregion
    }
}
