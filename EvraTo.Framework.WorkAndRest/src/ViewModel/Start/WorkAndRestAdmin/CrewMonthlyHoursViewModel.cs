/*
 * Holds the bindable state of a crew member's monthly work-and-rest hours screen: the chosen
 * vessel, department, crew member and month, the month's record list, hour totals, data-type
 * flags, menus and command fields. Properties store values through the MvvmLight Set helper, which
 * raises PropertyChanged and returns true only when the value actually changes. Several setters do
 * more work. Picking a month reloads data through MonthChanged, picking a department reloads the
 * crew list, and picking a crew member copies vessel and crew dates into WorkAndRestFilterView.
 * The month and department reloads fire only once _isInitialLoad is true, so values assigned
 * during setup load nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Unity;
using System.Windows.Controls;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.Navigation;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.DataServices.Shared.Contracts.Common;

using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Common.Module.ViewModelBase.WorkAndRest;
using EvraTo.Contracts.Custom.WorkAndRest;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.CrewOBTeamStructure;
using EvraTo.Framework.WorkAndRest.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin
{
    /// <summary>
    /// CrewMonthlyHoursViewModel
    /// </summary>
    public partial class CrewMonthlyHoursViewModel : BaseNavigationViewModel
    {

        /// <summary>
        /// Selected Vessel used for next and previous vessel
        /// </summary>
        private ManagementVesselDetail _selectedVessel;

        /// <summary>
        /// Flag for Initial Load
        /// </summary>
        private bool _isInitialLoad = false;

        /// <summary>
        /// Total Day In Month
        /// </summary>
        private int _totalDayInMonth = 0;

        /// <summary>
        /// First Cell Hour State
        /// </summary>
        private WorkAndRestHourState _firstCellHourStat = WorkAndRestHourState.Unknown;
        /// <summary>
        /// indicate if multiple cell selected for collapsed column case
        /// </summary>
        private bool _isMultipleCellSelected = false;

        /// <summary>
        /// Selected cell in crew member records
        /// </summary>
        private CrewMonthHistoryResponseViewModel _selectedCell;
        private bool isCrewMemberActive = false;
        /// <summary>
        /// Held without a property, so no view can bind to it or be notified when it changes.
        /// </summary>
        private VesselLoggedInUserDetail CurrentUser;

        /// <summary>
        /// Crew appraisee Structure or Teams List
        /// </summary>
        private List<TeamResponsibilityDetailsResponse> _crewAppraiseeList;

        #region Properties

        #region Boolean Properties

        private bool _isMouseUp = false;
        /// <summary>
        /// Bindable flag whose setter has no side effect; assigning the value it already holds
        /// raises no notification.
        /// </summary>
        public bool IsMouseUp
        {
            get
            {
                return _isMouseUp;
            }
            set
            {
                Set(() => IsMouseUp, ref _isMouseUp, value);
            }
        }

        private bool _isSelectAllRecords = false;
        public bool IsSelectAllRecords
        {
            get
            {
                return _isSelectAllRecords;
            }
            set
            {
                // SelectAllAction runs only when the value really flips, so assigning the current
                // value again does not re-run the selection.
                if (Set(() => IsSelectAllRecords, ref _isSelectAllRecords, value))
                {
                    SelectAllAction();
                }
            }
        }

        private bool _isThirtyMinutes = false;
        /// <summary>
        /// Plain bindable flag; nothing in this setter reacts to a change.
        /// </summary>
        public bool IsThirtyMinutes
        {
            get
            {
                return _isThirtyMinutes;
            }
            set
            {
                Set(() => IsThirtyMinutes, ref _isThirtyMinutes, value);
            }
        }

        /// <summary>
        /// IsOverTime, IsDrillTime, IsMedicalTime and IsMixedHours are independent flags whose
        /// setters do not clear one another, so more than one can be true at the same time.
        /// </summary>
        private bool _isOverTime = false;
        /// <summary>
        /// Get or set flag if selected data type is over time data
        /// </summary>
        public bool IsOverTime
        {
            get
            {
                return _isOverTime;
            }
            set
            {
                Set(() => IsOverTime, ref _isOverTime, value);
            }
        }

        private bool _isDrillTime = false;
        /// <summary>
        /// Get or set flag if selected data type is drill
        /// </summary>
        public bool IsDrillTime
        {
            get
            {
                return _isDrillTime;
            }
            set
            {
                Set(() => IsDrillTime, ref _isDrillTime, value);
            }
        }

        private bool _isMedicalTime = false;
        /// <summary>
        /// Get or set flag if selected data type is medical
        /// </summary>
        public bool IsMedicalTime
        {
            get
            {
                return _isMedicalTime;
            }
            set
            {
                Set(() => IsMedicalTime, ref _isMedicalTime, value);
            }
        }

        private bool _isMixedHours = false;
        /// <summary>
        /// Get or set flag if selected data type is mixed data
        /// </summary>
        public bool IsMixedHours
        {
            get
            {
                return _isMixedHours;
            }
            set
            {
                Set(() => IsMixedHours, ref _isMixedHours, value);
            }
        }
        #endregion

        #region Double Properties

        /// <summary>
        /// The overtime, total and rest totals start at 24, while the normal-time total starts at
        /// 0. The setters apply no range check, so any double is kept as given.
        /// </summary>
        private double _totalOverTimeHours = 24;
        /// <summary>
        /// Total Selected OverTimeHours
        /// </summary>
        public double TotalOverTimeHours
        {
            get
            {
                return _totalOverTimeHours;
            }
            set
            {
                Set(() => TotalOverTimeHours, ref _totalOverTimeHours, value);
            }
        }

        private double _totalNormalTimeHours = 0;
        /// <summary>
        /// Total Selected NormalTimeHours
        /// </summary>
        public double TotalNormalTimeHours
        {
            get
            {
                return _totalNormalTimeHours;
            }
            set
            {
                Set(() => TotalNormalTimeHours, ref _totalNormalTimeHours, value);
            }
        }

        private double _totalTimeHours = 24;
        /// <summary>
        /// Total Selected TimeHours
        /// </summary>
        public double TotalTimeHours
        {
            get
            {
                return _totalTimeHours;
            }
            set
            {
                Set(() => TotalTimeHours, ref _totalTimeHours, value);
            }
        }

        private double _totalRestTimeHours = 24;
        /// <summary>
        /// Total Selected RestTimeHours
        /// </summary>
        public double TotalRestTimeHours
        {
            get
            {
                return _totalRestTimeHours;
            }
            set
            {
                Set(() => TotalRestTimeHours, ref _totalRestTimeHours, value);
            }
        }

        #endregion

        #region Object Properties

        /// <summary>
        /// SelectedCrew writes into this object without a null check. It must be assigned before a
        /// crew member is selected while a vessel is set, or that setter throws
        /// NullReferenceException.
        /// </summary>
        private SideFilterViewModel _workAndRestFilterView;
        /// <summary>
        /// ShowDetailSideFilterViewModel.
        /// </summary>
        public SideFilterViewModel WorkAndRestFilterView
        {
            get
            {
                return _workAndRestFilterView;
            }
            set
            {
                Set(() => WorkAndRestFilterView, ref _workAndRestFilterView, value);
            }
        }

        private VesselCrewMember _crewDetails;
        public VesselCrewMember CrewDetails
        {
            get
            {
                return _crewDetails;
            }
            set
            {
                Set(() => CrewDetails, ref _crewDetails, value);
            }
        }

        private string _crewName;
        /// <summary>
        /// Get or set selected crew name
        /// </summary>
        public string CrewName
        {
            get
            {
                return _crewName;
            }
            set
            {
                Set(() => CrewName, ref _crewName, value);
            }
        }

        private string _vesselName;
        /// <summary>
        /// SelectedVesselNameName.
        /// </summary>
        public string VesselName
        {
            get
            {
                return _vesselName;
            }
            set
            {
                Set(() => VesselName, ref _vesselName, value);
            }
        }

        private DateTime _selectedMonth;
        /// <summary>
        /// Get or set selected month
        /// </summary>
        public DateTime SelectedMonth
        {
            get
            {
                return _selectedMonth;
            }
            set
            {
                // Any unsaved record blocks the change: a warning is shown, _selectedMonth,
                // _totalDayInMonth and DateSelected keep their old values, and the new month is
                // dropped. The list must already be assigned here, because Any on a null
                // collection throws ArgumentNullException.
                if (WorkAndRestDetailsList.Any(x => x.IsDirty))
                {
                    base.VMService.DialogService.AlertOnUI(MessageType.Warning, "Please save or cancel before performing any action.");
                }
                else
                {
                    // Worked out from the incoming value before Set, so it is refreshed even when
                    // the month is unchanged. For example, any day in February 2024 gives 29 and
                    // any day in April gives 30.
                    _totalDayInMonth = DateTime.DaysInMonth(value.Year, value.Month);                    
                    // MonthChanged runs only for a real change and only after _isInitialLoad is
                    // set, so assigning the first month during setup does not trigger a reload.
                    if (Set(() => SelectedMonth, ref _selectedMonth, value) && _isInitialLoad)
                    {
                        MonthChanged();
                    }
                    // Rebuilt on every accepted assignment with the current culture's short month
                    // name. In an English culture, 15 March 2024 becomes Mar 2024.
                    DateSelected = SelectedMonth.Date.ToString("MMM yyyy");
                }
            }
        }

        private string _dateSelected;
        /// <summary>
        /// DateSelected.
        /// </summary>
        public string DateSelected
        {
            get
            {
                return _dateSelected;
            }
            set
            {
                Set(() => DateSelected, ref _dateSelected, value);
            }
        }

        /// <summary>
        /// Get  details collection based on bound property
        /// </summary>
        private SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel> _workAndRestDetailsList;
        /// <summary>
        /// Each record carries an IsDirty flag that the SelectedMonth setter checks before it
        /// accepts a month change.
        /// </summary>
        public SpecialisedObservableCollection<CrewMonthHistoryResponseViewModel> WorkAndRestDetailsList
        {
            get
            {
                return _workAndRestDetailsList;
            }
            set
            {
                Set(() => WorkAndRestDetailsList, ref _workAndRestDetailsList, value);
            }
        }

        private VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }
            set
            {
                // When the position really changes, a change notification for the arrival status
                // text is also raised so its derived value is read again.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => _remainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Derived text with no backing field. A RemainingDaysforArrival of 0 or less gives
        /// Arrived, 1 gives 1 Day to go and 5 gives 5 Days to go. A missing position or entity
        /// gives an empty string.
        /// </summary>
        private string _remainingDaysStatus
        {
            get
            {
                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                    return VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" : (VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? string.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival) : string.Format("{0} Days to go", VesselNextPosition.Entity.RemainingDaysforArrival));
                else
                    return "";
            }
        }

        /// <summary>
        /// Get departments to which crew need to be mapped
        /// </summary>
        private List<Lookup> _departments;
        public List<Lookup> Departments
        {
            get
            {
                return _departments;
            }
            set
            {
                Set(() => Departments, ref _departments, value);
            }
        }

        private Lookup _selectedDepartment;
        public Lookup SelectedDepartment
        {
            get
            {
                return _selectedDepartment;
            }
            set
            {
                // The result of Set is ignored, so after initial load GetOnBoardCrewList runs on
                // every assignment, including one that repeats the current department or sets
                // null.
                Set(() => SelectedDepartment, ref _selectedDepartment, value);

                if (_isInitialLoad)
                { GetOnBoardCrewList(); }
            }
        }

        private OnboardCrewDetailCollectionViewModel _onBoardCrewList;
        public OnboardCrewDetailCollectionViewModel OnBoardCrewList
        {
            get
            {
                return _onBoardCrewList;
            }
            set
            {
                Set(() => OnBoardCrewList, ref _onBoardCrewList, value);
            }
        }

        private OnboardCrewMemberDetailViewModel _selectedCrew;
        /// <summary>
        /// Get Selected Crew
        /// </summary>
        public OnboardCrewMemberDetailViewModel SelectedCrew
        {
            get
            {
                return _selectedCrew;
            }
            set
            {
                // The filter is refreshed only when the crew member really changes and both vessel
                // and crew are non-null. Clearing the selection leaves the previous vessel, crew
                // id and sign-on and sign-off dates in the filter.
                if (Set(() => SelectedCrew, ref _selectedCrew, value) && _selectedVessel != null && _selectedCrew != null)
                {                       
                        //Prepare filter for selected Crew and its details
                        WorkAndRestFilterView.VesselId = _selectedVessel.VesselId;
                        WorkAndRestFilterView.VesselName = _selectedVessel.VesselName;
                        WorkAndRestFilterView.WrkId = _selectedCrew.WrkId;
                        WorkAndRestFilterView.CrewSignOnDate = _selectedCrew.StartDate;
                        WorkAndRestFilterView.CrewSignOffDate = _selectedCrew.EndDate;
                        // Runs only after all five filter values are written, so anything it
                        // triggers sees the new crew member's values.
                        RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Get or set flag if command is enable
        /// </summary>
        public bool IsCommandEnable
        {
            get
            {
                // Constant true with no backing field and no notification, so bindings to it never
                // change.
                return true;
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// Selected Vessel Head
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }        

        private string _regimeName;
        public string RegimeName
        {
            get
            {
                return _regimeName;
            }
            set
            {
                Set(() => RegimeName, ref _regimeName, value);                
            }
        }

        private MenuItem _functionItems;
        /// <summary>
        /// Get Function Items
        /// </summary>
        public MenuItem FunctionItems
        {
            get
            {
                // Built on first read by CreateFunctionItemsAction and then cached. With no
                // setter, the same menu object serves this view model for its whole lifetime.
                return _functionItems ?? (_functionItems = CreateFunctionItemsAction());
            }
        }

        private MenuItem _reportsGroup;
        public MenuItem ReportsGroup
        {
            get
            {
                // Built by CreateReportGroup on first access and reused after that, in the same
                // way as FunctionItems.
                return _reportsGroup ?? (_reportsGroup = CreateReportGroup());
            }
        }

        private ProgressIndicator _progress;
        /// <summary>
        /// Progress  indicator
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            // Assigning a different indicator raises PropertyChanged. Changes made inside the
            // current indicator are not reported through this property.
            set { Set(() => Progress, ref _progress, value); }
        }

        private DateTime _selectStartDate;

        /// <summary>
        /// Get or set selected Start Date
        /// </summary>
        public DateTime SelectStartDate
        {
            get { return _selectStartDate; }
            // Plain bindable date; the setter does not check it against SelectedMonth or the crew
            // sign-on and sign-off dates.
            set { Set(() => SelectStartDate, ref _selectStartDate, value); }
        }

        /// <summary>
        /// Get or set flag if crew teams structure is accessible
        /// </summary>
        private bool _isCrewTeamsStructureAccessible;
        public bool IsCrewTeamsStructureAccessible
        {
            get
            {
                return _isCrewTeamsStructureAccessible;
            }
            set
            {
                Set(() => IsCrewTeamsStructureAccessible, ref _isCrewTeamsStructureAccessible, value);
            }
        }
        #endregion

        #region Command

        /// <summary>
        /// Backing fields for the screen's commands. The typed ones that follow take a single month
        /// record as their parameter.
        /// </summary>
        private RelayCommand<CrewMonthHistoryResponseViewModel> _addCrewSheduleCommand;
        private RelayCommand<CrewMonthHistoryResponseViewModel> _showWarningCommand;
        private RelayCommand<CrewMonthHistoryResponseViewModel> _showCommentsCommand;
        /// <summary>
        /// This one and the mouse-up command take the grid's selected cells as a sequence of
        /// Telerik GridViewCellInfo, so one call can act on many cells at once.
        /// </summary>
        private RelayCommand<IEnumerable<GridViewCellInfo>> _dataTemplateMouseUpCommand;
        private RelayCommand _clearGridCommand;
        private RelayCommand _commitHoursCommand;
        private RelayCommand<IEnumerable<GridViewCellInfo>> _mouseUpCommand;
        private RelayCommand _selectedItemChangedCommand;
        private RelayCommand _viewRegimeCommand;
        private RelayCommand _importDrillCommand;
        private RelayCommand _undoCommand;
        private RelayCommand _redoCommand;
        private RelayCommand _approveCommand;
        private RelayCommand _unApproveCommand;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _changeRegimeCommand;
        private RelayCommand _editCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _monthlyBlankTemplateReportCommand;
        private RelayCommand _individualMonthlyHoursReportCommand;
        private RelayCommand _printCrewILORestReportCommand;
        private RelayCommand _printCrewILOWorkReportCommand;
        private RelayCommand _setDefaultHorsCommand;
        private RelayCommand _clearHoursAfterSignOffCommand;
        private RelayCommand _removeDrillHoursCommand;

        #endregion

        #endregion
    }
}
