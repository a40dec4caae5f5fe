/*
 * Holds the state and commands for an administrative work-and-rest screen that shows a monthly
 * crew hours timesheet for a vessel, with filters for department, team, month and selection. Most
 * properties are backing-field wrappers whose Set call raises change notification, but several
 * setters also trigger work. Changing the month recomputes the day-29/30/31 column flags and calls
 * MonthChanged. Changing the department or team reloads only once _isInitialLoad is true, while
 * ShowSelected reloads on any change. Changing the vessel clears the timesheet. Commands and menu
 * items are built lazily on first access and cached in their fields.
 */
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Marine;
using EvraTo.DataServices.Shared.Contracts.Reporting;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Resources;
using EvraTo.Framework.Resource.Resources.IndependentModuleResources;
using EvraTo.Framework.Resource.Resources.UserManual;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;

using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>        
    /// WorkAndRestAdminViewModel
    /// Module : WorkAndRest         
    /// Class type : ViewModel
    /// Description : View model for WorkAndRestAdmin
    /// </summary>
    public partial class WorkAndRestAdminViewModel : BaseNavigationViewModel
    {
        #region Field
        /// <summary>
        /// Total days For the month
        /// </summary>
        private int _totalDayInMonth;

        /// <summary>
        /// selected month
        /// </summary>
        private string _workAndRestMonth;

        /// <summary>
        /// Gates the reload side effects of SelectedDepartment and SelectedTeam. While it is false,
        /// assigning either property only stores the value, so both can be filled in without each
        /// assignment starting a crew hours fetch.
        /// </summary>
        private bool _isInitialLoad;
        private CrewWorkHistoryResponseViewModel _selectedCrew;
        private VesselLoggedInUserDetail CurrentUser;

        private List<TeamResponsibilityDetailsResponse> _crewAppraiseeList;
        private string _selectedDefaultTeamId;
        private MenuItem _importDrillMenuItem;

        /// <summary>
        /// Backing fields for the lazily built menus exposed by AdminFunctionItems, OtherItems and
        /// DeptFilter. Each stays null until its property is first read.
        /// </summary>
        private MenuItem _adminFunctionItems;
        private MenuItem _otherItems;
        private MenuItem _deptFilter;

        #endregion Field

        #region Properties
        /// <summary>
        /// Gets _remainingDaysStatus
        /// </summary>
        private string _remainingDaysStatus =>
            VesselNextPosition != null && VesselNextPosition.Entity != null ? VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" :
            VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? $"{VesselNextPosition.Entity.RemainingDaysforArrival} Day to go" :
            $"{VesselNextPosition.Entity.RemainingDaysforArrival} Days to go" :
            "";

        /// <summary>
        /// Departments
        /// </summary>
        private List<Lookup> _departments;

        public List<Lookup> Departments
        {
            get => _departments;
            // MVVM Light's Set compares the old and new values, raises PropertyChanged only when
            // they differ, and returns whether a change happened. Several setters below rely on
            // that return value.
            set => Set(() => Departments, ref _departments, value);
        }

        /// <summary>
        /// selected Department
        /// </summary>
        private Lookup _selectedDepartment;

        public Lookup SelectedDepartment
        {
            get => _selectedDepartment;
            set
            {
                // The result of Set is ignored here. Once _isInitialLoad is true, assigning the
                // same department again still calls GetCrewHourDetails.
                Set(() => SelectedDepartment, ref _selectedDepartment, value);
                if (_isInitialLoad)
                {
                    GetCrewHourDetails();
                }
            }
        }

        private bool _isRegimeVisible;

        public bool IsRegimeVisible
        {
            get => _isRegimeVisible;
            set => Set(() => IsRegimeVisible, ref _isRegimeVisible, value);
        }

        private SideFilterViewModel _sideListFilter;

        public SideFilterViewModel SideListFilter
        {
            get => _sideListFilter;
            set => Set(() => SideListFilter, ref _sideListFilter, value);
        }
        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                // The body runs only on a real change. The existing timesheet rows are cleared and
                // RaiseCommandChanges is called, so that commands with can-execute predicates can
                // re-evaluate against the new vessel.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    // CrewTimeSheet may not be assigned yet when the first vessel is selected,
                    // hence the null check.
                    if (CrewTimeSheet != null)
                    {
                        CrewTimeSheet.Clear();
                    }
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets the vessel next position.
        /// </summary>
        /// <value>
        /// The vessel next position.
        /// </value>
        private VesselPostionViewModel _vesselNextPosition;

        public VesselPostionViewModel VesselNextPosition
        {
            get => _vesselNextPosition;
            set
            {
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    // Raises a notification under the name of the computed _remainingDaysStatus
                    // member, whose text depends on VesselNextPosition.Entity. For example,
                    // RemainingDaysforArrival 0 or less gives "Arrived", 1 gives "1 Day to go",
                    // and 5 gives "5 Days to go".
                    RaisePropertyChanged(() => _remainingDaysStatus);
                }
            }
        }
        /// <summary>
        /// Display text for the selected month, written by the SelectedMonth setter rather than
        /// computed here.
        /// </summary>
        public string WorkAndRestMonth
        {
            get => _workAndRestMonth;
            set => Set(() => WorkAndRestMonth, ref _workAndRestMonth, value);
        }

        private HODOverviewCollectionViewModel _crewTimeSheet;

        public HODOverviewCollectionViewModel CrewTimeSheet
        {
            get => _crewTimeSheet;
            set => Set(() => CrewTimeSheet, ref _crewTimeSheet, value);
        }

        /// <summary>
        /// Flags that the grid's day-29, day-30 and day-31 columns exist in the selected month.
        /// SelectedMonth sets them together, so a longer month implies every shorter flag.
        /// </summary>
        private bool _isDay29;
        private bool _isDay30;
        private bool _isDay31;
        private DateTime _selectedMonth;
        private bool _isSelectAllRecords;
        private bool _isSelectAllEnable;
        private CrewWorkHistoryResponseViewModel _currentDateMarker;
        public bool IsDay29
        {
            get => _isDay29;
            set => Set(() => IsDay29, ref _isDay29, value);
        }
        public bool IsDay30
        {
            get => _isDay30;
            set => Set(() => IsDay30, ref _isDay30, value);
        }
        public bool IsDay31
        {
            get => _isDay31;
            set => Set(() => IsDay31, ref _isDay31, value);
        }

        /// <summary>
        /// Gets and sets selected month
        /// </summary>
        public DateTime SelectedMonth
        {
            get { return _selectedMonth; }
            set
            {
                // DaysInMonth returns 28 to 31 for any valid DateTime. The flags are computed
                // before Set, so they are refreshed even when the same month is assigned again.
                _totalDayInMonth = DateTime.DaysInMonth(value.Year, value.Month);
                switch (_totalDayInMonth)
                {
                    // The flags are cumulative. February 2024 has 29 days, so only IsDay29 is
                    // true. April has 30 days, so IsDay29 and IsDay30 are true. January has 31
                    // days, so all three are true.
                    case 29:
                        IsDay29 = true;
                        IsDay30 = false;
                        IsDay31 = false;
                        break;
                    case 30:
                        IsDay29 = true;
                        IsDay30 = true;
                        IsDay31 = false;
                        break;
                    case 31:
                        IsDay29 = true;
                        IsDay30 = true;
                        IsDay31 = true;
                        break;
                    // Only 28 reaches this branch, as in February 2023, and all three extra day
                    // columns are hidden.
                    default:
                        IsDay29 = false;
                        IsDay30 = false;
                        IsDay31 = false;
                        break;
                }
                // The label and MonthChanged run only when the date value actually changes.
                // Assigning the same DateTime does not reload.
                if (Set(() => SelectedMonth, ref _selectedMonth, value))
                {
                    // Uses the current culture's abbreviated month name. In an English culture, 15
                    // April 2024 becomes "Apr 2024".
                    WorkAndRestMonth = SelectedMonth.Date.ToString("MMM yyyy");
                    MonthChanged();
                }
            }
        }

        public bool IsSelectAllRecords
        {
            get => _isSelectAllRecords;
            set
            {
                // SelectAllAction runs only on a real toggle, so assigning the current value back
                // does not repeat the select or deselect.
                if (Set(() => IsSelectAllRecords, ref _isSelectAllRecords, value))
                {
                    SelectAllAction();
                }
            }
        }

        public bool IsSelectAllEnable
        {
            get => _isSelectAllEnable;
            set => Set(() => IsSelectAllEnable, ref _isSelectAllEnable, value);
        }

        public CrewWorkHistoryResponseViewModel CurrentDateMarker
        {
            get => _currentDateMarker;
            set => Set(() => CurrentDateMarker, ref _currentDateMarker, value);
        }

        /// <summary>
        /// Gets and sets the vessel header detail
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }

        /// <summary>
        /// regime name
        /// </summary>
        private string _regimeName;

        public string RegimeName
        {
            get => _regimeName;
            set => Set(() => RegimeName, ref _regimeName, value);
        }

        /// <summary>
        /// Built by CreateAdminFunctionItems on first read and cached in _adminFunctionItems. Later
        /// reads return the same instance, so changes made to it persist for the life of this view
        /// model.
        /// </summary>
        public MenuItem AdminFunctionItems => _adminFunctionItems ?? (_adminFunctionItems = CreateAdminFunctionItems());

        /// <summary> Gets the other items.</summary>
        public MenuItem OtherItems => _otherItems ?? (_otherItems = CreateOtherItems());
        /// <summary>
        /// Same lazy pattern as AdminFunctionItems, using CreateDeptFilterItems and the _deptFilter
        /// field.
        /// </summary>
        public MenuItem DeptFilter => _deptFilter ?? (_deptFilter = CreateDeptFilterItems());
        
        private string _llyordRegisterApprovalMessage;
        public string LlyordRegisterApprovalMessage
        {
            get { return _llyordRegisterApprovalMessage; }
            set { Set(() => LlyordRegisterApprovalMessage, ref _llyordRegisterApprovalMessage, value); }
        }

        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }
        /// <summary>
        /// Is Crew Teams accessible
        /// </summary>
        private bool _isCrewTeamsStructureAccessible;
        public bool IsCrewTeamsStructureAccessible
        {
            get => _isCrewTeamsStructureAccessible;
            set => Set(() => IsCrewTeamsStructureAccessible, ref _isCrewTeamsStructureAccessible, value);
        }

        private VesselCrewTeamHierarchyResponseViewModel _selectedTeam;
        public VesselCrewTeamHierarchyResponseViewModel SelectedTeam
        {
            get { return _selectedTeam; }
            set
            {
                // OnSelectedTeamChange requires three things: an actual change, a non-null team
                // and a finished initial load. Clearing the selection to null therefore triggers
                // no reload.
                if(Set(() => SelectedTeam, ref _selectedTeam, value))
                {
                    if(SelectedTeam!=null && _isInitialLoad )
                        OnSelectedTeamChange();

                }
            }
        }


        private SpecialisedObservableCollection<VesselCrewTeamHierarchyResponseViewModel> _crewTeamLists;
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
                // On a real change, the new expanded state is pushed to every team section through
                // AutoExpandCollapseSections. ToList passes a snapshot of the collection rather
                // than the live collection.
                if (Set(() => IsExpanded, ref _isExpanded, value))
                {
                    // Skipped when the team list has not been loaded or is empty, so toggling
                    // early has no effect on the sections.
                    if (CrewTeamList != null && CrewTeamList.Any())
                    {
                        AutoExpandCollapseSections(CrewTeamList.ToList(), value);
                    }
                }
            }
        }
        private bool _showFilter;
        public bool ShowFilter
        {
            get => _showFilter;
            set => Set(() => ShowFilter, ref _showFilter, value);
        }

        private MenuItemGroup _menuItemGroup;
        /// <summary>
        /// Read-only exposure of _menuItemGroup. No change notification is raised from here, so
        /// replacing the field does not update bindings.
        /// </summary>
        public MenuItemGroup MenuItemGroup => _menuItemGroup;
        private bool _showSelected;
        public bool ShowSelected
        {
            get => _showSelected;
            set
            {
                // Unlike SelectedDepartment and SelectedTeam, this reload is not gated by
                // _isInitialLoad. It runs on every real change of ShowSelected.
                if (Set(() => ShowSelected, ref _showSelected, value))
                {
                    GetCrewHourDetails();
                }
            }
        }
        #endregion Properties

        #region Relaycommands

        private RelayCommand _refreshCommand;
        /// <summary>
        /// Gets back to refresh the Crew Hours
        /// </summary>
        public RelayCommand RefreshCommand => _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshCrewTimeSheet));

        private RelayCommand _viewRegimeCommand;
        /// <summary>
        /// Gets back to view the Crew Hours
        /// </summary>
        public RelayCommand ViewRegimeCommand => _viewRegimeCommand ??
                                (_viewRegimeCommand = new RelayCommand(ViewVesselRegime, CanViewVesselRegime));

        private RelayCommand _changeRegimeCommand;
        /// <summary>
        /// Gets back to change the regime for the selected vessel
        /// </summary>
        public RelayCommand ChangeRegimeCommand => _changeRegimeCommand ??
                                (_changeRegimeCommand = new RelayCommand(ChangeVesselRegime,CanChangeVesselRegime));

        private RelayCommand _printCommand;

        /// <summary>
        /// CanPrintCrewTimeSheetDetails decides whether printing is available. RelayCommand
        /// consults it whenever CanExecute is queried.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ??
                                (_printCommand = new RelayCommand(PrintCrewTimeSheetDetails, CanPrintCrewTimeSheetDetails));


        private RelayCommand<IEnumerable<GridViewCellInfo>> _navigateCrewHoursCommand;
        /// <summary>
        /// Gets back to navigate to individual crew hours
        /// </summary>
        public RelayCommand<IEnumerable<GridViewCellInfo>> NavigateCrewHoursCommand => _navigateCrewHoursCommand ??
                                (_navigateCrewHoursCommand = new RelayCommand<IEnumerable<GridViewCellInfo>>(NavigateCrewHours));

        private RelayCommand<CrewWorkHistoryResponseViewModel> _showWarningCommand;

        /// <summary>
        /// Command to navigate to warning screen
        /// </summary>
        public RelayCommand<CrewWorkHistoryResponseViewModel> ShowWarningCommand
        {
            // Lazily created on first read. The row passed as the command parameter is handed to
            // ShowWarnings.
            get { return _showWarningCommand ?? (_showWarningCommand = new RelayCommand<CrewWorkHistoryResponseViewModel>(ShowWarnings)); }
        }

        private RelayCommand<CrewWorkHistoryResponseViewModel> _showCommentsCommand;

        /// <summary>
        /// Comments command
        /// </summary>
        public RelayCommand<CrewWorkHistoryResponseViewModel> ShowCommentsCommand
        {
            // Same lazy pattern as ShowWarningCommand. The bound row is forwarded to ShowComments.
            get { return _showCommentsCommand ?? (_showCommentsCommand = new RelayCommand<CrewWorkHistoryResponseViewModel>(ShowComments)); }
        }

        private RelayCommand<string> _showDailyHoursCommand;

        public RelayCommand<string> ShowDailyHoursCommand
        {
            // The same string parameter is passed to both CanShowDailyHours and ShowDailyHours, so
            // availability can depend on the value bound from the view.
            get { return _showDailyHoursCommand ?? (_showDailyHoursCommand = new RelayCommand<string>(ShowDailyHours, CanShowDailyHours)); }
        }

        private RelayCommand _crewMonthlySummaryReportCommand;
        /// <summary>
        /// To get Crew Monthly Summary Report.
        /// </summary>
        public RelayCommand CrewMonthlySummaryReportCommand => _crewMonthlySummaryReportCommand ??
                                                               (_crewMonthlySummaryReportCommand = new RelayCommand(PrintCrewMonthlySummaryReport, CanPrintCrewMonthlySummaryReport));


        private RelayCommand _crewDailyHoursReportCommand;
        /// <summary>
        /// To get Crew Daily Hours Report.
        /// </summary>
        public RelayCommand CrewDailyHoursReportCommand => _crewDailyHoursReportCommand ??
                                                               (_crewDailyHoursReportCommand = new RelayCommand(PrintCrewDailyHoursReport, CanCrewDailyHoursReport));

        private RelayCommand _individualMonthlyHoursReportCommand;

        /// <summary>
        ///Individual Monthly Hours Report
        /// </summary>
        public RelayCommand IndividualMonthlyHoursReportCommand => _individualMonthlyHoursReportCommand ??
                                                                   (_individualMonthlyHoursReportCommand = new RelayCommand(PrintIndividualMonthlyHoursReport, CanPrintIndividualMonthlyHoursReport));


        private RelayCommand _monthlyBlankTemplateReportCommand;

        /// <summary>
        /// Monthly Blank Template Report
        /// </summary>
        public RelayCommand MonthlyBlankTemplateReportCommand => _monthlyBlankTemplateReportCommand ??
                                                                 (_monthlyBlankTemplateReportCommand =
                                                                     new RelayCommand(PrintMonthlyBlankTemplateReport,
                                                                         CanPrintMonthlyBlankTemplateReport));


        private RelayCommand _crewILORestReportCommand;

        /// <summary>
        /// Wraps PrintCrewILORestReport. CanPrintCrewILORestReport supplies its enabled state.
        /// </summary>
        public RelayCommand CrewILORestReportCommand => _crewILORestReportCommand ??
                                                        (_crewILORestReportCommand = new RelayCommand(PrintCrewILORestReport, CanPrintCrewILORestReport));




        private RelayCommand _crewILOWorkReportCommand;

        /// <summary>
        /// Wraps PrintCrewILOWorkReport. CanPrintCrewILOWorkReport supplies its enabled state.
        /// </summary>
        public RelayCommand CrewILOWorkReportCommand => _crewILOWorkReportCommand ??
                                                        (_crewILOWorkReportCommand = new RelayCommand(PrintCrewILOWorkReport, CanPrintCrewILOWorkReport));



        private RelayCommand _adminReportCommand;

        /// <summary>
        /// Wraps PrintAdminReport, with CanAdminReport as the can-execute predicate.
        /// </summary>
        public RelayCommand AdminReportCommand => _adminReportCommand ?? (_adminReportCommand = new RelayCommand(PrintAdminReport, CanAdminReport));


        private RelayCommand _varianceReportCommand;

        /// <summary>
        /// Wraps PrintVarianceReport, with CanPrintVarianceReport as the can-execute predicate.
        /// </summary>
        public RelayCommand VarianceReportCommand => _varianceReportCommand ??
                                                     (_varianceReportCommand = new RelayCommand(PrintVarianceReport, CanPrintVarianceReport));



        private RelayCommand _watchHoursCommand;

        /// <summary>
        /// Wraps WatchHours, with CanWatchHours as the can-execute predicate.
        /// </summary>
        public RelayCommand WatchHoursCommand => _watchHoursCommand ??
                                                 (_watchHoursCommand = new RelayCommand(WatchHours, CanWatchHours));



        private RelayCommand<CrewMonthlyDetailViewModel> _showDayCommentsCommand;


        /// <summary>
        /// Takes a single day's detail row as its parameter. There is no predicate, so it can
        /// always run.
        /// </summary>
        public RelayCommand<CrewMonthlyDetailViewModel> ShowDayCommentsCommand => _showDayCommentsCommand ??
                                                                              (_showDayCommentsCommand = new RelayCommand<CrewMonthlyDetailViewModel>(ShowDayComments));

        private RelayCommand _navigateResponsibilityCommand;
        /// <summary>
        /// Created without a can-execute predicate, so it is available whatever the current
        /// selection is.
        /// </summary>
        public RelayCommand NavigateResponsibilityCommand => _navigateResponsibilityCommand ?? (_navigateResponsibilityCommand = new RelayCommand(NavigateResponsibility));


        private RelayCommand _crewMonthlySummaryExcelReportCommand;

        /// <summary>
        /// To get Crew Monthly Summary Excel Report.
        /// </summary>
        public RelayCommand CrewMonthlySummaryExcelReportCommand => _crewMonthlySummaryExcelReportCommand ??
                                                               (_crewMonthlySummaryExcelReportCommand = new RelayCommand(PrintCrewMonthlySummaryExcelReport, CanPrintCrewMonthlySummaryExcelReport));


        private RelayCommand _individualMonthlyHoursExcelReportCommand;

        /// <summary>
        ///Individual Monthly Hours Excel Report
        /// </summary>
        public RelayCommand IndividualMonthlyHoursExcelReportCommand => _individualMonthlyHoursExcelReportCommand ??
                                                                   (_individualMonthlyHoursExcelReportCommand = new RelayCommand(PrintIndividualMonthlyHoursExcelReport, CanPrintIndividualMonthlyHoursExcelReport));

        private RelayCommand<Lookup> _deptFilterList;
        /// <summary>
        /// Command to filter the repeatedtask based on Departmnet
        /// </summary>
        public RelayCommand<Lookup> DeptFilterList => _deptFilterList ?? (_deptFilterList = new RelayCommand<Lookup>(FilterListWithDept));

        private RelayCommand _importDrillCommand;
        /// <summary>
        /// Lazily created, with CanImportDrill deciding whether the import is offered.
        /// </summary>
        public RelayCommand ImportDrillCommand => _importDrillCommand ?? (_importDrillCommand = new RelayCommand(ImportDrill, CanImportDrill));

        #endregion Relaycommands
    }
}
