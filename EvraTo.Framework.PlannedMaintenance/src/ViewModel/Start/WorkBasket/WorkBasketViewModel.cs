/*
 * Holds the state and bindable properties of a planned-maintenance work basket screen for one
 * vessel: its work-order rows, the current selection, summary counts, Gantt chart settings, side
 * panels, column visibility flags and the vessel's next port position. Each settable property
 * stores its value through Set, and some then act on a change: they raise notifications for
 * properties derived from them, re-query command availability, or run a selection or access
 * handler. Counter properties such as TotalWorkOrders have only getters, so their backing fields
 * are written elsewhere in the class. Commands and the action, report and crew menus are created
 * on first read and kept in their fields afterwards.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;


using Newtonsoft.Json;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;

using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using EvraTo.DataServices.Shared.Contracts;
using Telerik.Windows.Controls.Scheduling;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Contracts;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Shapes;
using System;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Module.ViewModel.Documents;
using EvraTo.Framework.Common.Module.ViewModel.HierarchyExplorer;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using Telerik.Windows.Controls.ScheduleView;
using MenuItem = EvraTo.Framework.Common.ViewModel.Menu.MenuItem;
using EvraTo.Framework.Common.Module.ViewModel.Crew;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkBasket
{
    public partial class WorkBasketViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Flags that track whether the defect being handled is a reschedule approval and whether
        /// the defect edit action was started; _editedDefectId pairs with the edit flag to hold
        /// which defect is being edited.
        /// </summary>
        private bool _isApproveRescheduleDefect, _isEditDefectButtonClicked;
        private string _editedDefectId;
        private string _breadCrumbString;
        /// <summary>
        /// _isGanttChartVisible is a separate field from _showGanttChart, which backs the
        /// ShowGanttChart property; changing the property does not touch this field.
        /// </summary>
        private bool _isGanttChartVisible;
        /// <summary>
        /// Filter value lists for status, reschedule and type; they are kept as plain lists, so
        /// replacing their contents raises no change notification by itself.
        /// </summary>
        private List<string> _statusFilterList;
        private List<string> _rescheduleFilterList;
        private List<string> _typeFilterList;
        private bool _isCritical;
        private bool _isNonCritical;
        private string _vesselId;
        private PlannedMaintenanceStartParameter _param;
        /// <summary>
        /// Null means no postponement period has been chosen; a number holds the chosen period.
        /// </summary>
        private int? _postponePeriod = null;
        /// <summary>
        /// _workBasketList holds the raw service responses, while WorkOrders holds the row view
        /// models bound to the grid; _request is the request object those responses answer.
        /// </summary>
        private List<WorkBasketDetailResponse> _workBasketList;
        private WorkBasketDetailRequest _request;
        private string _workOrderId;

        /// <summary>
        /// Stays null until a culture is stored here; nothing in this class sets it.
        /// </summary>
        CultureInfo cultureToRestore = null;

        /// <summary>
        /// These borders are static, so one pair of CellBorder objects is shared by every instance
        /// of this view model and is not recreated per screen.
        /// </summary>
        private static CellBorder borderWhite;
        private static CellBorder borderBlack;
        private bool _checkComponentCounters;
        private bool _isComponentCounterUpdated;
        private int _critical;
        private MenuItem _menuItemPendingRequest;
        private MenuItem _menuItemAwaitingApproval;
        private string _hierarchyTemplateId;
        private MenuItem _menuItemPurchaseBasket;
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Configuration details of the selected vessel, read from the vessel contracts namespace
        /// and written in full here to avoid a clash with another type of the same name.
        /// </summary>
        private EvraTo.Contracts.Custom.Vessel.VesselConfigurationDetails _vesselConfiguration;
        private string _vesselName;
        private bool _canCheckDefectRescheduleRule;
        /// <summary>
        /// Separate lists of action right keys for work basket actions and for the COW actions;
        /// menu and command availability can be checked against them.
        /// </summary>
        private List<string> _availableActionRights;
        private List<string> _availableCOWActionRights;
        private bool _cbmExternalReportsAvailable;
        private bool _locateComponent;
        private List<ComponentHierarchyResponseViewModel> _areaPathList;
        private bool _hasControlOfWorkMenuAccess;
        private bool _isCOWNavigationFromReportWorkDone;
        private COWNavigationDetail _parentCOWDetails;
        private bool _defectRiskAndSafetyMandatory;
        private bool _refreshViewOnCancellingRescheduleRequestInOffice;
        private int _reportEformInDraftCount;
        /// <summary>
        /// _orderIds and _systemAreaPath carry the current selection context; SystemAreaPath
        /// exposes the path for binding.
        /// </summary>
        private List<string> _orderIds;
        private string _systemAreaPath;
        private ProgressIndicator _progress;
        private SpecialisedObservableCollection<MenuItem> _contextMenu;
        /// <summary>
        /// Written only by the ShowGanttChart setter, so it stays null until ShowGanttChart changes
        /// for the first time.
        /// </summary>
        private string _toggleGanntChartLabel;
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        /// <summary>
        /// Summary counters of the basket; they back read-only properties, so a bound view sees a
        /// new value only after a change notification is raised for that property name.
        /// </summary>
        private int _totalWorkOrders;
        private int _scheduledJobsCount;
        private int _completedJobsCount;
        private int _overdueJobsCount;
        private int _reportedJobsCount;
        private int _shipsWorkOrderCount;
        private int _defectWorkOrderCount;
        private int _plannedForCount;
        private int _rescheduleRequestCount;
        private VesselPostionCollection _positions;
        /// <summary>
        /// Unlike the other fields this one has no leading underscore; it backs
        /// TimeRulerCustomBehavior.
        /// </summary>
        private ITimeRulerVisualizationBehavior timeRulerCustomBehavior;
        private SideFilterViewModel _workBasketFilterView;
        private WorkOrderSideDetailsViewModel _workOrderJobDetailView;
        private UserMenuItem _selectedVessel;
        private bool _isSystemAreaTreeOpen;
        /// <summary>
        /// Rows shown in the basket grid and Gantt chart; _selectedWorkOrder must be one of these
        /// rows or null.
        /// </summary>
        private SpecialisedObservableCollection<WorkBasketJobDetailViewModel> _workOrders;
        private WorkBasketJobDetailViewModel _selectedWorkOrder;
        private GanttChartVisibleRange _visibleRange;
        /// <summary>
        /// Time span drawn per pixel on the Gantt time line; with _visibleRange and
        /// _ganttTimeRulerTickInterval it sets the chart zoom.
        /// </summary>
        private TimeSpan _pixelLength;
        private int _jobsDue;
        private TimeRulerTickInterval _ganttTimeRulerTickInterval;
        private ITimeLineVisualizationBehavior _timeLineRecurrenceBehavior;
        private ComponentSystemAreaHierarchyViewModel _componentSystemAreaTree;
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        private VesselPostionViewModel _vesselNextPosition;
        private bool _showGanttChart;
        private MenuItemGroup _actionFilter;
        private MenuItem _reportsGroup;
        private bool _isShowDetails;
        private MenuItem _crew;
        private List<WorkOrderStatisticsViewModel> _statistics;
        /// <summary>
        /// Badge counts for the pending request, awaiting approval and purchase basket menu items;
        /// each has a bool property that is true only when the count is above zero.
        /// </summary>
        private int _pendingRequestCount;
        private int _awaitingApprovaCount;
        private int _purchaseBasketCount;
        private SpecialisedObservableCollection<WorkBasketAdditionalColumnsWrapper> _additionalColumnsWrapper;
        private bool _isJobSurveyCodeVisible;
        private bool _isClassCodeVisible;
        private bool _isAlternativeNumberVisible;
        private bool _isEquipmentCategoryVisible;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _pmsWorkOrdersCanUseRiskAssessment;
        private bool _hasWorkPlanningAccess;
        private bool _enableHseAndSafetyPrecautionsInSWO;
        private bool _showComponentCodeColumn;
        private EvraTo.Framework.Common.Module.ViewModel.Documents.GuidanceDocumentDetailViewModel _guidanceDocumentDetail;
        private bool _isViewMoreOpen;

        #region Properties

        /// <summary>
        /// Path of the selected system area, bound for display; Set raises the change notification
        /// only when the string differs.
        /// </summary>
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set
            {
                Set(() => SystemAreaPath, ref _systemAreaPath, value);
            }
        }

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

        public SpecialisedObservableCollection<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set
            {
                Set(() => ContextMenu, ref _contextMenu, value);
            }
        }

        /// <summary>
        /// Read-only label for the Gantt toggle. The ShowGanttChart setter writes the field and
        /// raises the notification, so this property has no setter of its own.
        /// </summary>
        public string ToggleGanntChartLabel
        {
            get { return _toggleGanntChartLabel; }
        }

        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get
            {
                return _componentAreaHierarchyList;
            }
            set
            {
                Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value);
            }
        }

        /// <summary>
        /// Read-only counters; their backing fields are assigned directly, not through these
        /// properties.
        /// </summary>
        public int TotalWorkOrders
        {
            get { return _totalWorkOrders; }
        }

        public int ScheduledJobsCount
        {
            get { return _scheduledJobsCount; }
        }

        public int CompletedJobsCount
        {
            get { return _completedJobsCount; }
        }

        public int OverdueJobsCount
        {
            get { return _overdueJobsCount; }
        }

        public int ReportedJobsCount
        {
            get { return _reportedJobsCount; }
        }

        public int ShipsWorkOrderCount
        {
            get { return _shipsWorkOrderCount; }
        }

        public int DefectWorkOrderCount
        {
            get { return _defectWorkOrderCount; }
        }

        public int PlannedForCount
        {
            get { return _plannedForCount; }
        }

        public int RescheduleRequestCount
        {
            get { return _rescheduleRequestCount; }
        }

        public VesselPostionCollection Positions
        {
            get { return _positions; }
            set
            {
                Set(() => Positions, ref _positions, value);
            }
        }

        /// <summary>
        /// Time ruler behavior handed to the Gantt control for drawing its ruler; the property name
        /// has no matching underscore field.
        /// </summary>
        public ITimeRulerVisualizationBehavior TimeRulerCustomBehavior
        {
            get { return timeRulerCustomBehavior; }
            set
            {
                Set(() => TimeRulerCustomBehavior, ref timeRulerCustomBehavior, value);
            }
        }

        public SideFilterViewModel WorkBasketFilterView
        {
            get
            {
                return _workBasketFilterView;
            }
            set
            {
                Set(() => WorkBasketFilterView, ref _workBasketFilterView, value);
            }
        }

        public WorkOrderSideDetailsViewModel WorkOrderJobDetailView
        {
            get
            {
                return _workOrderJobDetailView;
            }
            set
            {
                Set(() => WorkOrderJobDetailView, ref _workOrderJobDetailView, value);
            }
        }

        /// <summary>
        /// A different vessel can change which commands may run, so RaiseCommandChanges is called,
        /// but only when Set reports a real change; assigning the same item does nothing.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set
            {
                Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
            }
        }

        public SpecialisedObservableCollection<WorkBasketJobDetailViewModel> WorkOrders
        {
            get { return _workOrders; }
            set
            {
                Set(() => WorkOrders, ref _workOrders, value);
            }
        }

        /// <summary>
        /// OnSelectedWorkOrderChanged runs only when the selection actually changes, so assigning
        /// the row that is already selected, or null twice, does not run it again.
        /// </summary>
        public WorkBasketJobDetailViewModel SelectedWorkOrder
        {
            get
            {
                return _selectedWorkOrder;
            }
            set
            {
                if (Set(() => SelectedWorkOrder, ref _selectedWorkOrder, value))
                {
                    OnSelectedWorkOrderChanged();
                }
            }
        }

        /// <summary>
        /// Date range the Gantt chart shows; paired with PixelLength and GanttTimeRulerTickInterval
        /// to control zoom and ruler ticks.
        /// </summary>
        public GanttChartVisibleRange VisibleRange
        {
            get
            {
                return _visibleRange;
            }
            set
            {
                Set(() => VisibleRange, ref _visibleRange, value);
            }
        }

        public TimeSpan PixelLength
        {
            get
            {
                return _pixelLength;
            }
            set
            {
                Set(() => PixelLength, ref _pixelLength, value);
            }
        }

        /// <summary>
        /// Plain settable count of jobs due; unlike the read-only counters it is set through this
        /// property and raises its own notification.
        /// </summary>
        public int JobsDue
        {
            get
            {
                return _jobsDue;
            }
            set
            {
                Set(() => JobsDue, ref _jobsDue, value);
            }
        }

        public TimeRulerTickInterval GanttTimeRulerTickInterval
        {
            get
            {
                return _ganttTimeRulerTickInterval;
            }
            set
            {
                Set(() => GanttTimeRulerTickInterval, ref _ganttTimeRulerTickInterval, value);
            }
        }

        /// <summary>
        /// Compares by reference and returns when the same behavior object is assigned again,
        /// before Set is reached.
        /// </summary>
        public ITimeLineVisualizationBehavior TimeLineRecurrenceBehavior
        {
            get { return _timeLineRecurrenceBehavior; }
            set
            {
                if (_timeLineRecurrenceBehavior == value)
                    return;

                Set(() => TimeLineRecurrenceBehavior, ref _timeLineRecurrenceBehavior, value);
            }
        }

        public ComponentSystemAreaHierarchyViewModel ComponentSystemAreaTree
        {
            get { return _componentSystemAreaTree; }
            set
            {
                Set(() => ComponentSystemAreaTree, ref _componentSystemAreaTree, value);
            }
        }

        /// <summary>
        /// RemainingDaysStatus is computed from this value, so its notification is raised here;
        /// without it the bound status text would keep the previous position's days.
        /// </summary>
        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Builds the arrival text from RemainingDaysforArrival. For example 0 or -2 gives
        /// "Arrived", 1 gives "1 Day to go", 5 gives "5 Days to go", and a null position or null
        /// Entity gives an empty string. The number is formatted with the current culture.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {
                    if (VesselNextPosition.Entity.RemainingDaysforArrival <= 0)
                        return "Arrived";
                    else if (VesselNextPosition.Entity.RemainingDaysforArrival == 1)
                        return string.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival);
                    else return string.Format("{0} Days to go", VesselNextPosition.Entity.RemainingDaysforArrival);
                }
                else return "";
            }
        }

        /// <summary>
        /// Toggles the Gantt chart; on a real change it rewrites the button label, notifies
        /// ToggleGanntChartLabel and re-queries the commands.
        /// </summary>
        public bool ShowGanttChart
        {
            get { return _showGanttChart; }
            set
            {
                if (Set(() => ShowGanttChart, ref _showGanttChart, value))
                {
                    // The label names the next action: when the chart becomes hidden (false) the
                    // button offers to show it, and when it becomes shown (true) it offers to hide
                    // it.
                    if (value == false)
                    {
                        _toggleGanntChartLabel = "Show Gantt Chart";
                    }
                    else
                    {
                        _toggleGanntChartLabel = "Hide Gantt Chart";
                    }
                    RaisePropertyChanged(() => ToggleGanntChartLabel);
                    // Commands that depend on chart visibility are refreshed after the label is
                    // updated.
                    RaiseCommandChanges();
                }
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Ids of the currently selected component and system area. They sit in this region but
        /// have no public property here.
        /// </summary>
        private string _componentId;

        private string _systemAreaId;

        /// <summary>
        /// Wrappers for the optional grid columns the user can switch on or off;
        /// _additionalColumnCheckUncheckedCommand receives one of these wrappers as its parameter.
        /// </summary>
        public SpecialisedObservableCollection<WorkBasketAdditionalColumnsWrapper> AdditionalColumnsWrapper
        {
            get
            {
                return _additionalColumnsWrapper;
            }
            set
            {
                Set(() => AdditionalColumnsWrapper, ref _additionalColumnsWrapper, value);
            }
        }

        /// <summary>
        /// Visibility flags for optional grid columns; each raises its own notification through Set
        /// and has no side effects.
        /// </summary>
        public bool IsJobSurveyCodeVisible
        {
            get { return _isJobSurveyCodeVisible; }
            set { Set(() => IsJobSurveyCodeVisible, ref _isJobSurveyCodeVisible, value); }
        }

        public bool IsClassCodeVisible
        {
            get { return _isClassCodeVisible; }
            set { Set(() => IsClassCodeVisible, ref _isClassCodeVisible, value); }
        }

        public bool IsAlternativeNumberVisible
        {
            get { return _isAlternativeNumberVisible; }
            set { Set(() => IsAlternativeNumberVisible, ref _isAlternativeNumberVisible, value); }
        }

        public bool IsEquipmentCategoryVisible
        {
            get { return _isEquipmentCategoryVisible; }
            set { Set(() => IsEquipmentCategoryVisible, ref _isEquipmentCategoryVisible, value); }
        }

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

        /// <summary>
        /// Setting that controls whether PMS work orders can use risk assessment; stored as a plain
        /// flag and raises only its own notification.
        /// </summary>
        public bool PmsWorkOrdersCanUseRiskAssessment
        {
            get { return _pmsWorkOrdersCanUseRiskAssessment; }
            set { Set(() => PmsWorkOrdersCanUseRiskAssessment, ref _pmsWorkOrdersCanUseRiskAssessment, value); }
        }

        /// <summary>
        /// When work planning access changes, SetControlOfWorkAction runs so the COW actions follow
        /// the new access; it does not run when the value is unchanged.
        /// </summary>
        public bool HasWorkPlanningAccess
        {
            get
            {
                return _hasWorkPlanningAccess;
            }

            set
            {
                if (Set(() => HasWorkPlanningAccess, ref _hasWorkPlanningAccess, value))
                {
                    SetControlOfWorkAction();
                }
            }
        }

        /// <summary>
        /// Flag that controls whether HSE and safety precautions are shown in ship work orders;
        /// written in expression-bodied form, but stored with Set like the others.
        /// </summary>
        public bool EnableHseAndSafetyPrecautionsInSWO { get => _enableHseAndSafetyPrecautionsInSWO; set => Set(() => EnableHseAndSafetyPrecautionsInSWO, ref _enableHseAndSafetyPrecautionsInSWO, value); }

        /// <summary>
        /// Read-only; the field is assigned directly, so any binding needs a separate notification
        /// after that write.
        /// </summary>
        public bool ShowComponentCodeColumn
        {
            get { return _showComponentCodeColumn; }
        }

        /// <summary>
        /// Guidance document details shown for the current context; the type is written in full to
        /// select the documents namespace.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModel.Documents.GuidanceDocumentDetailViewModel GuidanceDocumentDetail
        {
            get
            {
                return _guidanceDocumentDetail;
            }
            set
            {
                Set(() => GuidanceDocumentDetail, ref _guidanceDocumentDetail, value);
            }
        }

        public bool IsViewMoreOpen
        {
            get { return _isViewMoreOpen; }
            set
            {
                Set(() => IsViewMoreOpen, ref _isViewMoreOpen, value);
            }
        }

        #region Commands

        /// <summary>
        /// Backing fields for the lazily created navigation commands below.
        /// </summary>
        private RelayCommand _pendingRequestCommand;
        private RelayCommand _awaitingApprovalCommand;


        /// <summary>
        /// The command is created on the first read and cached, so every later read returns the
        /// same instance. CanNavigatePendinRequest is kept as the can-execute check of that
        /// instance.
        /// </summary>
        public RelayCommand PendingRequestCommand
        {
            get
            {
                return _pendingRequestCommand ??
                    (_pendingRequestCommand = new RelayCommand(
                    NavigatePendingRequest, CanNavigatePendinRequest));
            }
        }

        /// <summary>
        /// Created once on first read like PendingRequestCommand, with CanNavigateAwaitingApproval
        /// as its can-execute check.
        /// </summary>
        public RelayCommand AwaitingApprovalCommand
        {
            get
            {
                return _awaitingApprovalCommand ??
                    (_awaitingApprovalCommand = new RelayCommand(
                    NavigateAwaitingApproval, CanNavigateAwaitingApproval));
            }
        }

        #endregion


        #region Menu & Actions
        /// <summary>
        /// GetActions runs only on the first read; later reads return the cached group, so it is
        /// not rebuilt when rights or the selection change.
        /// </summary>
        public MenuItemGroup ActionFilter
        {
            get { return _actionFilter ?? (_actionFilter = GetActions()); }
        }



        /// <summary>
        /// CreateReportGroup runs once on first read and the result is reused afterwards.
        /// </summary>
        public MenuItem ReportsGroup
        {
            get
            {
                return _reportsGroup ?? (_reportsGroup = CreateReportGroup());
            }
        }

        /// <summary>
        /// Whether the details panel is open; bound two-way through Set.
        /// </summary>
        public bool IsShowDetails { get => _isShowDetails; set => Set(() => IsShowDetails, ref _isShowDetails, value); }

        //Surveys
        private RelayCommand _surveyScheduleCommand;

        //Reactivation
        private RelayCommand _reactivationWOCommand;

        //WorkOrder Planning 

        private RelayCommand _workOrderPlanningCommand;

        /// <summary>
        /// Built by GetWorkOrderPlanningMenu on first read and cached in _crew afterwards.
        /// </summary>
        public MenuItem Crew
        {
            get
            {
                return _crew ?? (_crew = GetWorkOrderPlanningMenu());
            }
        }
        #endregion

        /// <summary>
        /// Per-category work order statistics; replacing the list raises a notification, but
        /// changing items inside it does not.
        /// </summary>
        public List<WorkOrderStatisticsViewModel> Statistics { get => _statistics; set => Set(() => Statistics, ref _statistics, value); }

        /// <summary>
        /// Backing field for the refresh command.
        /// </summary>
        private RelayCommand _refreshWorkBasket;

        #region Work Orders Bind Properties
        /// <summary>
        /// IsPendingRequestCount depends on this value, so its notification is raised as well when
        /// the count changes.
        /// </summary>
        public int PendingRequestCount
        {
            get
            {
                return _pendingRequestCount ;
            }
            set
            {
                if (Set(() => PendingRequestCount, ref _pendingRequestCount, value))
                {
                    RaisePropertyChanged(() => IsPendingRequestCount);
                }
            }
        }

        /// <summary>
        /// True only for a positive count: 0 gives false and 3 gives true.
        /// </summary>
        public bool IsPendingRequestCount
        {
            get
            {
                return PendingRequestCount > 0;
            }
        }

        /// <summary>
        /// Raises IsAwaitingApprovaCount too, so the badge visibility follows the count.
        /// </summary>
        public int AwaitingApprovaCount
        {
            get
            {
                return _awaitingApprovaCount;
            }
            set
            {
                if (Set(() => AwaitingApprovaCount, ref _awaitingApprovaCount, value))
                {
                    RaisePropertyChanged(() => IsAwaitingApprovaCount);
                }
            }
        }

        /// <summary>
        /// True only when AwaitingApprovaCount is above zero.
        /// </summary>
        public bool IsAwaitingApprovaCount
        {
            get
            {
                return AwaitingApprovaCount > 0;
            }
        }


        /// <summary>
        /// A change also notifies ShowPurchaseBasketCount so the badge appears or hides with the
        /// count.
        /// </summary>
        public int PurchaseBasketCount
        {
            get 
            { 
                return _purchaseBasketCount;
            }
            set
            {
                if (Set(() => PurchaseBasketCount, ref _purchaseBasketCount, value))
                {
                    RaisePropertyChanged(() => ShowPurchaseBasketCount);
                }
            }
        }

        /// <summary>
        /// True only for a count above zero; 0 hides the badge.
        /// </summary>
        public bool ShowPurchaseBasketCount
        {
            get
            {
                return PurchaseBasketCount > 0;
            }
        }

        /// <summary>
        /// Backing field for the command that opens the purchase basket.
        /// </summary>
        private RelayCommand _viewPurchaseBasketCommand;
        #endregion

        #region Command

        /// <summary>
        /// Backing fields for the work order action commands, each expected to be created on first
        /// use and cached like PendingRequestCommand.
        /// </summary>
        private RelayCommand _bulkPostponementCommand;
        private RelayCommand _viewWorkOrderCommand;

        private RelayCommand _editJobCommand;
        private RelayCommand _editDefectWorkOrderCommand;

        private RelayCommand _reportWorkDoneCommand;
        private RelayCommand _completeWorkDoneCommand;

        private RelayCommand _closeWorkCommand;
        private RelayCommand _reOpenWorkOrderCommand;
        private RelayCommand _rejectRWDCommand;
        private RelayCommand _rescheduleWorkOrderCommand;
        private RelayCommand _approveRescheduleWorkOrderCommand;
        private RelayCommand _changeResponsibilityCommand;
        private RelayCommand _mapJsaCommand;
        private RelayCommand _unmapJsaCommand;
        private RelayCommand _planWorkOrderCommand;
        private RelayCommand _postponeWorkOrderCommand;
        private RelayCommand _deleteWorkOrderCommand;
        private RelayCommand _allocateSpareCommand;
        private RelayCommand _reportPerformanceRangeWOCommand;
        private RelayCommand _processReportedPerformanceRangeWOCommand;
        private RelayCommand _rescheduleViaMocCommand;
        private RelayCommand _viewHseAssessmentCommand;
        private RelayCommand _viewInactiveComponentWorkOrdersCommand;
        /// <summary>
        /// Typed command that receives the row it acts on as its parameter instead of reading
        /// SelectedWorkOrder.
        /// </summary>
        private RelayCommand<WorkBasketJobDetailViewModel> _navigateToHseAssessmentCommand;


        //Report Commands
        private RelayCommand _editReportEformCommand;
        /// <summary>
        /// Backing fields for the report and print commands; these have no public properties in
        /// this region.
        /// </summary>
        private RelayCommand _spareForecastReportCommand;

        private RelayCommand _printWorkBasketDetailsReportCommand;
        private RelayCommand _printShipsWorkOrderReportCommand;
        private RelayCommand _printWorkBasketListingReportCommand;
        private RelayCommand _printWorkBasketListDetailReportCommand;
        private RelayCommand _printRoundJobCommand;
        private RelayCommand _defectManagerDetailsReportCommand;

        /// <summary>
        /// Backing field for the Gantt toggle command; _showDetailsCommand is typed so it receives
        /// the clicked row.
        /// </summary>
        private RelayCommand _toggleGanttChartCommand;
        private RelayCommand<WorkBasketJobDetailViewModel> _showDetailsCommand;
        #endregion

        private RelayCommand _navigateToGuidanceDocumentCommand;
        /// <summary>
        /// Receives the column wrapper that was checked or unchecked as its parameter.
        /// </summary>
        private RelayCommand<WorkBasketAdditionalColumnsWrapper> _additionalColumnCheckUncheckedCommand;

        /// <summary>
        /// Backing field for printing reschedule requests.
        /// </summary>
        private RelayCommand _printWorkBasketRescheduleRequestCommand;

        /// <summary>
        /// Backing fields for linking, unlinking and creating requisitions from the basket.
        /// </summary>
        private RelayCommand _linkRequisitionCommand;

        private RelayCommand _unLinkRequisitionCommand;

        private RelayCommand _createRequisitionCommand;

        /// <summary>
        /// Backing field for the command that exports the work basket.
        /// </summary>
        private RelayCommand _exportWorkBasketCommand;
    }

    #endregion
}
