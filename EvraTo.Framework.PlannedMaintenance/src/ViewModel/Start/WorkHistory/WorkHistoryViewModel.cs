/*
 * Drives the maintenance history screen for one vessel. It works out which vessel to show from the
 * navigation parameter, builds the side filter, and loads the vessel header, position,
 * configuration and purchase basket data. It then fills a component/system area tree and the list
 * of closed work order history for the chosen node and date range. Selecting a tree node starts a
 * chain that refreshes the node's children, its system area path and the history list, so vessel
 * settings such as the hierarchy template and the tree mode must be loaded before the root node is
 * selected. The side filter's apply action calls back into RefreshListing, report commands copy
 * filter and node state into named report parameters, and the export command writes the visible
 * grid to an xlsx workbook.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Telerik.Windows.Controls;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using System.Windows.Media;
using System.IO;
using System.Linq.Expressions;
using System.Diagnostics;
using System.Collections;
using System.Globalization;
using EvraTo.Contracts;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkHistory
{
    /// <summary>
    /// Relies on BaseNavigationViewModel for the busy counter (AddIsBusy/RemoveIsBusy), the current
    /// cancellation token and NavigationContext. Add and Remove calls here come in pairs, mostly
    /// inside try/finally, so the busy state can return to idle after parallel loads finish.
    /// </summary>
    public class WorkHistoryViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Vessel id used for report parameters, the history request and the attribute lookups.
        /// RefreshAsync sets it from the navigation parameter, and GetVesselDataAsync sets it again
        /// from SelectedVessel after the header detail loads. When the user picks another vessel it
        /// can briefly lag behind SelectedVessel.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Token taken in GetChildComponents and shared by the tree refresh and the system area
        /// path lookup that start together there.
        /// </summary>
        private CancellationToken _cancelToken;

        /// <summary>
        /// _componentId, _categoryId and _topSystemAreaId are filled by SetParameterForReport from
        /// the selected tree node just before a list or cost report is printed. At most one of the
        /// three is set and the others stay null.
        /// </summary>
        private string _componentId;
        private string _categoryId;
        private string _topSystemAreaId;
        private bool _isSystemAreaTreeOpen = true;
        /// <summary>
        /// Hierarchy template id read from the vessel specific attributes and passed into both
        /// system area tree search requests.
        /// </summary>
        private string _hierarchyTemplateId;
        /// <summary>
        /// Set by RefreshListing when the filter names a vessel different from SelectedVessel.
        /// GetVesselDataAsync then reloads the responsibility and rank filters for that vessel.
        /// </summary>
        private bool _isVesselChanged;
        /// <summary>
        /// The _report fields are filled by SetParameterForMaintainanceHistoryListReport just
        /// before the list report is printed. The id lists hold comma-joined strings. A list is
        /// cleared on each call and only set when its filter is a real subset.
        /// </summary>
        private bool _reportCritical;
        private string _reportDeptIds;
        private string _reportRespIds;
        private string _reportJobtypeIds;
        private string _reportRescheduleTypeIds;
        private string _reportDoneByRankIds;

        /// <summary>
        /// Purchase basket menu item created by GetOtherActions and kept so that
        /// GetPurchaseBasketCount can update its badge when the count arrives. It stays null until
        /// OtherActions is first read.
        /// </summary>
        MenuItem _purchaseBasket;
        /// <summary>
        /// True when the vessel's attribute enables the component tree hierarchy. It is copied into
        /// both tree search requests, so it must be set before a node is selected.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Mirror of the filter's ShowUnplannedTasks flag for the list report. Only a true value is
        /// written into the report parameter.
        /// </summary>
        private bool _reportUnplannedTask;
        /// <summary>
        /// Start parameters taken from the navigation dictionary in fleet view. Their dates
        /// override the filter dates. LocateComponent together with PtrId/PgrId asks
        /// GetChildComponents to walk the tree down to that component once.
        /// </summary>
        PlannedMaintenanceStartParameter _parameter;

        /// <summary>
        /// Ancestor levels of the component or category being located, sorted by Index descending,
        /// which TraverseThroughHierarchy walks from the root. It is null when the lookup found
        /// nothing.
        /// </summary>
        List<ComponentHierarchyResponseViewModel> _areaPathList;

        /// <summary>
        /// Thin black border shared by all instances and recreated by each construction. The Excel
        /// export uses it for the bottom rules under the header rows.
        /// </summary>
        private static CellBorder borderBlack;
        #endregion

        #region Properties
        /// <summary>
        /// System area names of the selected node joined with " &gt; ". The same text goes to the
        /// list report's SystemArea parameter and to the export header.
        /// </summary>
        private string _systemAreaPath;
        public string SystemAreaPath
        {
            get
            {
                return _systemAreaPath;
            }
            set
            {
                Set(() => SystemAreaPath, ref _systemAreaPath, value);
            }
        }
        /// <summary>
        /// Indicator handed to VesselReportServices during a report export. It is null between
        /// prints and is created on demand by CreateProgess.
        /// </summary>
        private ProgressIndicator _progress;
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

        /// <summary>
        /// Side filter panel, created once by RefreshAsync. Its Filter object holds the live date
        /// range, flags and vessel that every request and report reads.
        /// </summary>
        private WorkHistorySideFilterViewModel _workHistoryFilterView;
        public WorkHistorySideFilterViewModel WorkHistoryFilterView
        {
            get
            {
                return _workHistoryFilterView;
            }
            set
            {
                Set(() => WorkHistoryFilterView, ref _workHistoryFilterView, value);
            }
        }
        /// <summary>
        /// Only a real change re-evaluates command availability, since most commands need a vessel.
        /// RefreshAsync writes the backing field directly, so those writes raise neither the
        /// property change nor the command refresh.
        /// </summary>
        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get
            {
                return _selectedVessel;
            }
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Built on first read. Building it also stores the purchase basket item in
        /// _purchaseBasket.
        /// </summary>
        private MenuItem _otherActions;
        public MenuItem OtherActions
        {
            get
            {
                return _otherActions ?? (_otherActions = GetOtherActions());
            }
        }

        /// <summary>
        /// Built on first read with the four report entries. Cleanup drops it so that a later read
        /// rebuilds it.
        /// </summary>
        private MenuItem _reportsGroup;
        public MenuItem ReportsGroup
        {
            get
            {
                return _reportsGroup ?? (_reportsGroup = CreateReportGroup());
            }
        }
        /// <summary>
        /// Ancestor system areas of the selected node, highest Index first. GetSystemAreaPath fills
        /// it and sets it to null when no hierarchy is known.
        /// </summary>
        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList;
        public List<SystemAreaHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get
            {
                return _systemAreaHierarchyList;
            }
            set
            {
                Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value);
            }
        }

        /// <summary>
        /// One header view model reused across vessel changes. GetVesselDataAsync treats a loaded
        /// VesselDetail as the signal to build the tree.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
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
        /// Tree roots for the current vessel. After a vessel load it holds exactly one root named
        /// after the vessel, whose children are loaded on selection.
        /// </summary>
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get
            {
                return _categoryComponent;
            }
            set
            {
                Set(() => CategoryComponent, ref _categoryComponent, value);
            }
        }

        ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get
            {
                return _selectedCategoryComponent;
            }
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // Starts the child tree load, the system area path and the history listing
                    // without awaiting them, so the setter returns before the list is filled.
                    // Writing the backing field directly, as TraverseThroughHierarchy does, skips
                    // this chain.
                    var l = GetChildComponents();
                }
            }
        }

        /// <summary>
        /// List object reused across listings. GetWorkHistoryListing clears and refills it instead
        /// of replacing it, so bindings to it stay valid.
        /// </summary>
        private WorkHistoryScrollCollectionViewModel _workHistoryList;
        public WorkHistoryScrollCollectionViewModel WorkHistoryList
        {
            get
            {
                return _workHistoryList;
            }
            set
            {
                Set(() => WorkHistoryList, ref _workHistoryList, value);
            }
        }
        /// <summary>
        /// Next port call of the vessel. Any change also re-evaluates RemainingDaysStatus.
        /// </summary>
        VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }
            set
            {
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => RemainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Turns the remaining days into text. Zero or negative gives "Arrived", 1 gives "1 Day to
        /// go", 14 gives "14 Days to go", and a missing position or entity gives an empty string.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                return VesselNextPosition != null && VesselNextPosition.Entity != null ?
                           (VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived" : VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? $"{VesselNextPosition.Entity.RemainingDaysforArrival} Day to go" : $"{VesselNextPosition.Entity.RemainingDaysforArrival} Days to go") : "";
            }
        }

        public bool IsSystemAreaTreeOpen
        {
            get
            {
                return _isSystemAreaTreeOpen;
            }
            set
            {
                Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value);
            }
        }

        /// <summary>
        /// Changing the count also re-evaluates IsShowPurchaseBasketCount, which is true for any
        /// count above zero.
        /// </summary>
        int _purchaseBasketCount;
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
                    RaisePropertyChanged(() => IsShowPurchaseBasketCount);
                }
            }
        }

        public bool IsShowPurchaseBasketCount
        {
            get
            {
                return PurchaseBasketCount > 0;
            }
        }

        /// <summary>
        /// Culture to put back after an export. It is non-null only between SetCulture changing the
        /// thread culture and RestoreCulture.
        /// </summary>
        private CultureInfo cultureToRestore;

        /// <summary>
        /// One wrapper per additional grid column, each with a selection flag. SetAdditionalColumns
        /// replaces it on every RefreshAsync.
        /// </summary>
        private SpecialisedObservableCollection<WorkHistoryAdditionalColumnsWrapper> _additionalColumnsWrapper;
        public SpecialisedObservableCollection<WorkHistoryAdditionalColumnsWrapper> AdditionalColumnsWrapper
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
        /// Set by SetSelectedColumnsNumber when the equipment category additional column is checked
        /// or unchecked.
        /// </summary>
        private bool _isEquipmentCategoryVisible;
        public bool IsEquipmentCategoryVisible
        {
            get
            {
                return _isEquipmentCategoryVisible;
            }
            set
            {
                Set(() => IsEquipmentCategoryVisible, ref _isEquipmentCategoryVisible, value);
            }
        }

        /// <summary>
        /// Comes from the vessel configuration and is copied into WorkHistoryList each time the
        /// listing is rebuilt, so a change shows on the next listing.
        /// </summary>
        private bool _hasWorkPlanningAccess;
        public bool HasWorkPlanningAccess
        {
            get
            {
                return _hasWorkPlanningAccess;
            }
            set
            {
                Set(() => HasWorkPlanningAccess, ref _hasWorkPlanningAccess, value);
            }
        }
        #endregion

        #region constructor
        /// <summary>
        /// Passes two display texts and the icon resource to the base. In the designer it fills the
        /// tree, list, position and hierarchy with sample values so the view can render without
        /// services.
        /// </summary>
        public WorkHistoryViewModel() : base("Maintenance History", "Maintenance History", new ResourceIcon("WorkHistoryGeometry"))
        {
            if (IsInDesignMode)
            {
                var navigationContext = Framework.Common.Services.Default.NavigationContext.DesignContext();

                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();

                ComponentCategoryTreeResponseViewModel catComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "All" }, navigationContext);
                catComponent.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                catComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "Category" }, navigationContext));
                catComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = "Component", ComponentId = "GLAS000001" }, navigationContext));
                CategoryComponent.Add(catComponent);

                WorkHistoryList = new WorkHistoryScrollCollectionViewModel();

                VesselNextPosition = new VesselPostionViewModel(new VesselPosition() { VesId = "MUMB00008428", VesName = "ATHENIAN PHOENIX", CountryName = "Australia", RemainingDaysforArrival = 14, FromPort = "Port Walcott", DateOfArrival = System.DateTime.Now, Status = "ACT" }, navigationContext);

                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>()
                {
                    new SystemAreaHierarchyResponseViewModel(new SystemAreaHierarchyResponse(){SystemArea="Main Propulsion"}, navigationContext),
                    new SystemAreaHierarchyResponseViewModel(new SystemAreaHierarchyResponse(){SystemArea="Main Engine"}, navigationContext)
                };
            }
            // Runs on every construction, designer or not, and replaces the shared static border.
            borderBlack = new CellBorder(CellBorderStyle.Thin, new ThemableColor(Color.FromArgb(255, 0, 0, 0)));
        }
        #endregion

        #region Command Methods

        #region Properties Comands

        /// <summary>
        /// Each command is created on first read together with its CanExecute method.
        /// RaiseCommandChanges asks them to re-query when the vessel, the selection or the list
        /// changes.
        /// </summary>
        private RelayCommand _printMaintenanceHistoryListReportCommand;
        public RelayCommand PrintMaintenanceHistoryListReportCommand
        {
            get
            {
                return _printMaintenanceHistoryListReportCommand ?? (_printMaintenanceHistoryListReportCommand = new RelayCommand(PrintMaintenanceHistoryListReport, CanPrintMaintenanceHistoryListReport));
            }
        }

        private RelayCommand _refreshMaintenanceHistoryCommand;
        public RelayCommand RefreshMaintenanceHistoryCommand
        {
            get
            {
                return _refreshMaintenanceHistoryCommand ?? (_refreshMaintenanceHistoryCommand = new RelayCommand(Refresh, CanRefresh));
            }
        }

        private RelayCommand _printMaintenanceHistoryDetailReportCommand;
        public RelayCommand PrintMaintenanceHistoryDetailReportCommand
        {
            get
            {
                return _printMaintenanceHistoryDetailReportCommand ?? (_printMaintenanceHistoryDetailReportCommand = new RelayCommand(PrintMaintenanceHistoryDetailReport, CanPrintMaintenanceHistoryDetailReport));
            }
        }

        private RelayCommand _printWorkCostSummaryReportCommand;
        public RelayCommand PrintWorkCostSummaryReportCommand
        {
            get
            {
                return _printWorkCostSummaryReportCommand ?? (_printWorkCostSummaryReportCommand = new RelayCommand(PrintWorkCostSummaryReport, CanPrintWorkCostSummaryReport));
            }
        }

        private RelayCommand _printSpareUsedInReportCommand;
        public RelayCommand PrintSpareUsedInReportCommand
        {
            get
            {
                return _printSpareUsedInReportCommand ?? (_printSpareUsedInReportCommand = new RelayCommand(PrintSpareUsedInReport, CanPrintSpareUsedInReport));
            }
        }

        /// <summary>
        /// Takes the grid control as its parameter so the export can read its columns, group
        /// descriptors and items. It is enabled only when a grid is passed and the list has rows.
        /// </summary>
        private RelayCommand<VGridView> _exportMaintenanceHistoryCommand;
        public RelayCommand<VGridView> ExportMaintenanceHistoryCommand
        {
            get
            {
                return _exportMaintenanceHistoryCommand ?? (_exportMaintenanceHistoryCommand = new RelayCommand<VGridView>(ExportMaintenanceHistory, CanMaintenanceHistory));
            }
        }

        /// <summary>
        /// Needs only a selected vessel. The menu shows it as Reset WO History.
        /// </summary>
        private RelayCommand _viewRejectedRWDCommand;
        public RelayCommand ViewRejectedRWDCommand
        {
            get
            {
                return _viewRejectedRWDCommand ?? (_viewRejectedRWDCommand = new RelayCommand(ViewRejectedRWD, CanViewRejectedRWD));
            }
        }

        private RelayCommand _navigatePurchaseBasketCommand;
        public RelayCommand NavigatePurchaseBasketCommand
        {
            get
            {
                return _navigatePurchaseBasketCommand ?? (_navigatePurchaseBasketCommand = new RelayCommand(NavigatePurchaseBasket, CanNavigatePurchaseBasket));
            }
        }

        /// <summary>
        /// Has no CanExecute, so MvvmLight treats it as always enabled. It recounts the selected
        /// additional columns after a check box toggles.
        /// </summary>
        private RelayCommand<object> _additionalColumnCheckUncheckedCommand;
        public RelayCommand<object> AdditionalColumnCheckUncheckedCommand
        {
            get
            {
                return _additionalColumnCheckUncheckedCommand ?? (_additionalColumnCheckUncheckedCommand = new RelayCommand<object>(this.SetSelectedColumnsNumber));
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Works out the vessel and start parameters from the navigation parameter, creates the
        /// side filter once, and starts the vessel load. A string parameter is transformed into a
        /// vessel id. A dictionary may carry VesselId, UserMenuItemParam and Parameters. In vessel
        /// view the vessel comes from the string, the dictionary or the module's current vessel
        /// details. In fleet view it comes from UserMenuItemParam. When no vessel is known, nothing
        /// else loads until the filter is applied.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            PlannedMaintenanceStartParameter _startParam = null;
            UserMenuItem userMenuItem = null;
            Dictionary<string, object> param = null;
            if (parameter is string)
            {
                var navigationParam = await ViewModelLocator.ParameterTransform.Transform(parameter);
                if (navigationParam != null && !string.IsNullOrWhiteSpace(navigationParam.VesselId))
                    userMenuItem = new UserMenuItem() { Identifier = navigationParam.VesselId, UserMenuItemType = UserMenuItemType.Vessel };
            } 
            else
                param = parameter as Dictionary<string, object>;


            if (IsVesselView)
            {
                // When IsDaughterCraftApplicable is true and a parameter was passed, that
                // parameter's vessel wins over the module's current vessel details.
                if (IsDaughterCraftApplicable && (userMenuItem != null || param != null))
                {
                    if (userMenuItem != null && !string.IsNullOrWhiteSpace(userMenuItem.Identifier))
                    {
                        _vesselId = userMenuItem.Identifier;
                        // Writing the fields skips the SelectedVessel setter, so the command
                        // refresh happens later in GetVesselDataAsync.
                        _selectedVessel = userMenuItem;
                    }
                    else if (param != null)
                    {
                        // A dictionary without VesselId gives a null id and a vessel item with a
                        // null Identifier, which still counts as a known vessel further down.
                        _vesselId = param.ContainsKey("VesselId") ? param["VesselId"] as string : null;
                        _selectedVessel = new UserMenuItem()
                        {
                            Identifier = _vesselId,
                            UserMenuItemType = UserMenuItemType.Vessel
                        };
                        // Reads back the item just stored in the field, so userMenuItem and
                        // SelectedVessel are the same object.
                        userMenuItem = SelectedVessel;
                    }
                }
                else if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    _selectedVessel = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                    userMenuItem = SelectedVessel;
                }
            }
            else
            {
                if (param != null)
                {
                    // Missing keys, or values of another type, give null. An absent
                    // UserMenuItemParam leaves the screen without a vessel.
                    userMenuItem = param.ContainsKey("UserMenuItemParam") ? param["UserMenuItemParam"] as UserMenuItem : null;
                    _parameter = param.ContainsKey("Parameters") ? param["Parameters"] as PlannedMaintenanceStartParameter : null;
                }
            }
            // The filter view is created only on the first refresh. Later refreshes reuse it and
            // take its current Filter, so the user's filter choices survive.
            if (WorkHistoryFilterView == null)
            {
                if (_startParam == null)
                {
                    // By default the range covers about one month ending today, both ends at
                    // midnight. On the 15th of a month the start is the 16th of the previous
                    // month. At a month end the start comes from AddMonths clamping to the shorter
                    // month, then one day added. Dates from _parameter replace either end when
                    // present.
                    PlannedMaintenanceStartParameter wo = new PlannedMaintenanceStartParameter()
                    {
                        StartDate = _parameter == null || !_parameter.StartDate.HasValue ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddMonths(-1).AddDays(1) : _parameter.StartDate,
                        EndDate = _parameter == null || !_parameter.EndDate.HasValue ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day) : _parameter.EndDate,
                        ShowCritical = false,
                        MenuItem = userMenuItem,
                        ShowUnplannedTasks = false
                    };
                    _startParam = wo;
                }
                // The filter view keeps _startParam as its Filter. Filter lists are loaded here
                // only when a vessel is known; otherwise GetVesselDataAsync loads them once a
                // vessel has been picked.
                WorkHistoryFilterView = new WorkHistorySideFilterViewModel(_startParam, NavigationContext);
                if (userMenuItem != null)
                {
                    AddIsBusy();
                    try
                    {
                        await WorkHistoryFilterView.GetFilters();
                        await WorkHistoryFilterView.GetResponsibilityAndHistoryRankFilter();
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                // Applying the side filter calls RefreshListing with the filter's parameter.
                // Cleanup removes this handler.
                WorkHistoryFilterView.ApplyFilterAction += RefreshListing;
            }
            else
            {
                // On later refreshes the dates and the vessel below are written into this live
                // filter object.
                _startParam = WorkHistoryFilterView.Filter;
            }

            if (_startParam != null)
            {
                // Overwrites the vessel even when userMenuItem is null, so a fleet-view refresh
                // without UserMenuItemParam clears it.
                _startParam.MenuItem = userMenuItem;
                if (_parameter != null)
                {
                    if (_parameter.StartDate.HasValue)
                    {
                        _startParam.StartDate = _parameter.StartDate.Value;
                    }
                    if (_parameter.EndDate.HasValue)
                    {
                        _startParam.EndDate = _parameter.EndDate.Value;
                    }
                }
            }

            // GetVesselData is not awaited, so WorkHistoryFilterView.Refresh and
            // SetAdditionalColumns run while the vessel data is still loading.
            if (userMenuItem != null)
                GetVesselData(null);
            else
            {
                // Without a vessel, fleet view opens the vessel picker and vessel view keeps it
                // closed.
                WorkHistoryFilterView.IsVesselsOpen = !IsVesselView;
            }

            WorkHistoryFilterView.Refresh(_startParam);
            // Runs on every refresh, so all additional columns return to unselected whenever the
            // screen is refreshed.
            SetAdditionalColumns();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Asks each command to re-query CanExecute. Commands checked through their backing fields
        /// are skipped until they are first created. Those checked through their properties are
        /// created by the check itself, so that check never finds null.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_printMaintenanceHistoryListReportCommand != null)
            {
                _printMaintenanceHistoryListReportCommand.RaiseCanExecuteChanged();
            }
            if (RefreshMaintenanceHistoryCommand != null)
            {
                RefreshMaintenanceHistoryCommand.RaiseCanExecuteChanged();
            }
            if (_printMaintenanceHistoryDetailReportCommand != null)
            {
                _printMaintenanceHistoryDetailReportCommand.RaiseCanExecuteChanged();
            }
            if (_printWorkCostSummaryReportCommand != null)
            {
                _printWorkCostSummaryReportCommand.RaiseCanExecuteChanged();
            }
            if (_printSpareUsedInReportCommand != null)
            {
                _printSpareUsedInReportCommand.RaiseCanExecuteChanged();
            }
            if (ExportMaintenanceHistoryCommand != null)
            {
                ExportMaintenanceHistoryCommand.RaiseCanExecuteChanged();
            }
            if (ViewRejectedRWDCommand != null)
            {
                ViewRejectedRWDCommand.RaiseCanExecuteChanged();
            }
            if (NavigatePurchaseBasketCommand != null)
            {
                NavigatePurchaseBasketCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Creates one progress indicator per report run. Its completion handler clears it, and the
        /// report methods also clear it in finally, so the next print gets a new one.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        #endregion
        #region Progress Indicator Events

        /// <summary>
        /// Unhooks and drops the indicator as soon as the export reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        #endregion

        #region Maintenance History List Report
        /// <summary>
        /// Picks one filter from the selected node. A system area id takes precedence, then a
        /// component id; otherwise the category id is used, which may itself be null. For a node
        /// with SyaId set only _topSystemAreaId is filled, whatever its component or category ids.
        /// With no selected node all three stay null.
        /// </summary>
        private void SetParameterForReport()
        {
            _componentId = null;
            _categoryId = null;
            _topSystemAreaId = null;
            
            if (SelectedCategoryComponent != null)
            {
                if (string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
                {
                    if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
                    {
                        _componentId = SelectedCategoryComponent.ComponentId;
                    }
                    else
                    {
                        _categoryId = SelectedCategoryComponent.CategoryId;
                    }
                }
                else
                {
                    _topSystemAreaId = SelectedCategoryComponent.SyaId;
                }
            }
        }

        /// <summary>
        /// Enabled only with a vessel and a selected node, because the report needs the
        /// node-derived ids.
        /// </summary>
        bool CanPrintMaintenanceHistoryListReport()
        {
            return SelectedVessel != null && SelectedCategoryComponent != null;
        }
        /// <summary>
        /// Both parameter steps run before the print starts, so the report sees the node and filter
        /// state at click time. The print is not awaited; its busy state and cancellation are
        /// handled inside it.
        /// </summary>
        void PrintMaintenanceHistoryListReport()
        {
            SetParameterForReport();
            SetParameterForMaintainanceHistoryListReport();
            var l = PrintMaintenanceHistoryListReportAsync();
        }

        /// <summary>
        /// Fetches the report definition by its key, fills the parameters it recognises by name,
        /// and exports a PDF through VesselReportServices with a progress indicator. A parameter
        /// matching none of the names keeps whatever ValueToSet the definition came with. A null
        /// definition shows a warning. Cancellation ends quietly, and busy state and progress are
        /// cleared either way.
        /// </summary>
        async private Task PrintMaintenanceHistoryListReportAsync()
        {
            AddIsBusy();
            // Swaps in a fresh current cancellation token for this print. The fetch and the export
            // both use it.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.MaintainanceHistory.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Names are compared with string.Equals, which is ordinal and
                        // case-sensitive, so the definition must use exactly these spellings. The
                        // category parameter is matched with Contains instead.
                        if (reportParameter.ParameterName.Equals("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }
                        if (reportParameter.ParameterName.Equals("@dFromDate"))
                        {
                            // The live filter dates are passed as they are, time part included,
                            // without the whole-day widening that GetWorkHistoryRequest applies.
                            reportParameter.ValueToSet = new List<object>() { WorkHistoryFilterView.Filter.StartDate };
                        }
                        if (reportParameter.ParameterName.Equals("@dToDate"))
                        {
                            reportParameter.ValueToSet = new List<object>() { WorkHistoryFilterView.Filter.EndDate };
                        }
                        if (reportParameter.ParameterName.Equals("SystemArea"))
                        {
                            reportParameter.ValueToSet = new List<object>() { SystemAreaPath };
                        }
                        if (reportParameter.ParameterName.Contains("@sPGR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _categoryId };
                        }
                        if (reportParameter.ParameterName.Equals("@sPTR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _componentId };
                        }
                        if (reportParameter.ParameterName.Equals("@TopSystemArea"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _topSystemAreaId };
                        }
                        if (reportParameter.ParameterName.Equals("@DepartmentIds"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _reportDeptIds };
                        }
                        if (reportParameter.ParameterName.Equals("@ResponsibilityIds"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _reportRespIds };
                        }
                        if (reportParameter.ParameterName.Equals("@JobTypeIds"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _reportJobtypeIds };
                        }
         
                        // The criticality and unplanned flags are written only when true. When
                        // false, the parameter keeps the definition's own value.
                        if (reportParameter.ParameterName.Equals("@Critical"))
                        {
                            if (_reportCritical == true)
                            {
                                reportParameter.ValueToSet = new List<object>() { _reportCritical };
                            }
                        }
                        if (reportParameter.ParameterName.Equals("@sRescheduleTypeIds"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _reportRescheduleTypeIds };
                        }
                        if (reportParameter.ParameterName.Equals("@DoneByRankIds"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _reportDoneByRankIds };
                        }
                        if (reportParameter.ParameterName.Equals("@bShowUnplannedTasks"))
                        {
                            if (_reportUnplannedTask == true)
                            {
                                reportParameter.ValueToSet = new List<object>() { _reportUnplannedTask };
                            }
                        }

                    }

                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Converts the filter state into the report fields. A multi-select filter restricts only
        /// when it is a real subset. With 6 job types and 4 checked, the 4 ids are joined as
        /// "a,b,c,d". With all 6 checked the field stays null, which means no restriction.
        /// Responsibility and done-by-rank lists compare their count against the filter's totals in
        /// the same way. The flags are read only when Filter exists.
        /// </summary>
        private void SetParameterForMaintainanceHistoryListReport()
        {
            List<string> jobTypeIds = null;
            List<string> _rescheduleTypeIds = null;

            if (this.WorkHistoryFilterView != null)
            {
                if (this.WorkHistoryFilterView.Filter != null)
                {
                    if (this.WorkHistoryFilterView.Filter.ShowCritical == true)
                    {
                        _reportCritical = true;
                    }
                    else
                    {
                        _reportCritical = false;
                    }
                    if (WorkHistoryFilterView.Filter.ShowUnplannedTasks == true)
                    {
                        _reportUnplannedTask = true;
                    }
                    else
                    {
                        _reportUnplannedTask = false;
                    }

                }
                if (this.WorkHistoryFilterView.WorkHistoryFilters != null)
                {
                    // Filters are found by type and label. Only the multi-selection item labelled
                    // with the type filter constant is used, and its items are cast to Lookup
                    // checkboxes.
                    var jobtypesMenuItem = WorkHistoryFilterView.WorkHistoryFilters.FirstOrDefault(x => x is MenuItemMultiSelection && ((MenuItem)x).Label == Constant.TypeFilterName);
                    if (jobtypesMenuItem != null && ((MenuItem)jobtypesMenuItem).Items != null && ((MenuItem)jobtypesMenuItem).Items.Any())
                    {
                        if (((MenuItem)jobtypesMenuItem).Items.Count() != ((MenuItem)jobtypesMenuItem).Items.Where(x => x.IsChecked).Count())
                            jobTypeIds = ((MenuItem)jobtypesMenuItem).Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier).ToList<string>();
                    }

                    var rescheduletypesMenuItem =
                            WorkHistoryFilterView.WorkHistoryFilters.FirstOrDefault(x => x is MenuItemMultiSelection && ((MenuItem)x).Label == Constant.RescheduleFilterName);
                    if (rescheduletypesMenuItem != null)
                    {
                        // An empty reschedule list gives counts of 0 and 0, so no ids are sent.
                        // Checked items are cast to MaintenanceAttributeLookup checkboxes and
                        // contribute their AttributeId.
                        if (((MenuItem)rescheduletypesMenuItem).Items.Count() != ((MenuItem)rescheduletypesMenuItem).Items.Where(x => x.IsChecked).Count())
                            _rescheduleTypeIds =
                                ((MenuItem)rescheduletypesMenuItem).Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>)y).Entity.AttributeId).ToList<string>();
                    }

                    // These ids are reset only inside the WorkHistoryFilters check, right before
                    // each list is rebuilt from the current filter.
                    _reportJobtypeIds = null;
                    _reportRespIds = null;
                    _reportRescheduleTypeIds = null;
                    _reportDoneByRankIds = null;

                    var jobs = jobTypeIds;
                    if (jobs != null)
                    {
                        _reportJobtypeIds = string.Join(",", jobs.ToArray());
                    }

                    // Responsibility ids restrict only when their count differs from
                    // TotalResponsibilities. A full selection is sent as no restriction.
                    var roles = WorkHistoryFilterView != null && WorkHistoryFilterView.ResponsibilityIdList != null && WorkHistoryFilterView.ResponsibilityIdList.Count != WorkHistoryFilterView.TotalResponsibilities ?
                        WorkHistoryFilterView.ResponsibilityIdList : null;
                    if (roles != null)
                    {
                        _reportRespIds = string.Join(",", roles.ToArray());
                    }

                    var reschedule = _rescheduleTypeIds;
                    if (reschedule != null)
                    {
                        _reportRescheduleTypeIds = string.Join(",", reschedule.ToArray());
                    }
                    // Same rule for done-by ranks: 3 of 8 selected gives "x,y,z", and 8 of 8 gives
                    // null.
                    var doneBy = WorkHistoryFilterView != null && WorkHistoryFilterView.DoneByRankIdList != null && WorkHistoryFilterView.DoneByRankIdList.Count != WorkHistoryFilterView.TotalWorkOrderHistoryRanks
                            ? WorkHistoryFilterView.DoneByRankIdList : null;
                    if (doneBy != null)
                    {
                        _reportDoneByRankIds = string.Join(",", doneBy.ToArray());
                    }
                }
            }
        }
        #endregion

        #region Maintenance History Detail Report
        /// <summary>
        /// The detail report covers a single history record, so it needs a selected row in the
        /// list.
        /// </summary>
        bool CanPrintMaintenanceHistoryDetailReport()
        {
            return SelectedVessel != null && WorkHistoryList != null && WorkHistoryList.SelectedItem != null;
        }

        void PrintMaintenanceHistoryDetailReport()
        {
            // Not awaited. Busy state and cancellation are handled inside the print.
            var l = PrintMaintenanceHistoryDetailReportAsync();
        }

        /// <summary>
        /// Same flow as the list report, with only two parameters: the vessel id and the selected
        /// history record id. Names here are matched with Contains, so any parameter whose name
        /// includes these strings is filled.
        /// </summary>
        async private Task PrintMaintenanceHistoryDetailReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.MaintenanceHistoryDetails.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }
                        if (reportParameter.ParameterName.Contains("@PWH_ID"))
                        {
                            // Reads the selected row when the parameters are filled, after the
                            // report definition has been fetched.
                            reportParameter.ValueToSet = new List<object>() { WorkHistoryList.SelectedItem.Entity.WorkOrderHistoryId };
                        }
                    }

                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        #endregion

        #region Work Cost Summary
        /// <summary>
        /// Same node requirement as the list report, since both use the node-derived ids.
        /// </summary>
        bool CanPrintWorkCostSummaryReport()
        {
            return SelectedVessel != null && SelectedCategoryComponent != null;
        }

        /// <summary>
        /// Captures only the node ids. Unlike the list report, it does not read the job type,
        /// responsibility or rank filters.
        /// </summary>
        void PrintWorkCostSummaryReport()
        {
            SetParameterForReport();
            var l = PrintWorkCostSummaryReportAsync();
        }

        /// <summary>
        /// Needs only a vessel. The dates may be null when no filter exists.
        /// </summary>
        bool CanPrintSpareUsedInReport()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the spare-used report dialog instead of exporting directly, passing the vessel and
        /// the current filter dates. The null-conditional reads give null dates when the filter
        /// view or its Filter is missing.
        /// </summary>
        void PrintSpareUsedInReport()
        {
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter()
            {
                VesselId = SelectedVessel.Identifier,
                FromDate = WorkHistoryFilterView?.Filter?.StartDate,
                ToDate = WorkHistoryFilterView?.Filter?.EndDate,
                IsMapSpare = false,
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSpareUsedListReportDialogView(NavigationContext, navigationParameter);
        }

        async private Task PrintWorkCostSummaryReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.WorkCostSummary.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;

                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Equals("@sVes_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _vesselId };
                        }
                        if (reportParameter.ParameterName.Equals("@dDateFrom"))
                        {
                            reportParameter.ValueToSet = new List<object>() { WorkHistoryFilterView.Filter.StartDate };
                        }
                        if (reportParameter.ParameterName.Equals("@dDateTo"))
                        {
                            reportParameter.ValueToSet = new List<object>() { WorkHistoryFilterView.Filter.EndDate };
                        }
                        if (reportParameter.ParameterName.Equals("@sPGR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _categoryId };
                        }
                        if (reportParameter.ParameterName.Equals("@sPTR_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _componentId };
                        }
                        if (reportParameter.ParameterName.Equals("@TopSystemArea"))
                        {
                            reportParameter.ValueToSet = new List<object>() { _topSystemAreaId };
                        }
                    }

                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Warning, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        #endregion

        /// <summary>
        /// Returns the first day of the month two months back, wrapping into the previous year in
        /// January and February. In January the month is 12 - (2 - 1) = 11 of last year, in
        /// February 12 - 0 = 12 of last year, and in March it is month 1 of this year.
        /// </summary>
        private DateTime GetDefaultDateTime()
        {
            DateTime dtsStartDate;
            int month;
            int year;

            if (DateTime.Now.Month < 3)
            {
                month = 12 - (2 - DateTime.Now.Month);
                year = DateTime.Now.Year - 1;
            }
            else
            {
                month = DateTime.Now.Month - 2;
                year = DateTime.Now.Year;
            }

            dtsStartDate = new DateTime(year, month, 1);

            return dtsStartDate;
        }

        /// <summary>
        /// Handler for the side filter's apply action. When the filter still names the current
        /// vessel, only the list reloads; otherwise the whole vessel load runs again with the
        /// filter's parameter. If SelectedVessel is null, the comparison short-circuits and the
        /// vessel branch runs.
        /// </summary>
        private void RefreshListing(PlannedMaintenanceStartParameter parameter)
        {
            if (SelectedVessel != null && SelectedVessel.Identifier == parameter.MenuItem.Identifier)
            {
                GetWorkHistoryListing();
            }
            else
            {
                // The flag makes GetVesselDataAsync reload the vessel-dependent responsibility and
                // rank filters before anything else.
                _isVesselChanged = true;
                GetVesselData(parameter);
            }
        }

        /// <summary>
        /// Refresh is disabled while any load holds the busy counter, and until a tree node exists.
        /// </summary>
        bool CanRefresh()
        {
            return !IsBusy && SelectedCategoryComponent != null;
        }

        /// <summary>
        /// Reloads the list for the current node and filter. The listing is not awaited.
        /// </summary>
        void Refresh()
        {
            GetWorkHistoryListing();
        }

        /// <summary>
        /// Builds the secondary action menu. The purchase basket item takes the count known at
        /// build time; later counts are pushed into it by GetPurchaseBasketCount.
        /// </summary>
        MenuItem GetOtherActions()
        {
            MenuItem actionMenu = new MenuItem();
            actionMenu.Items.Add(new MenuItem("Reset WO History", "Reset WO History", "RejectedRWDGeometry", ViewRejectedRWDCommand) { DisplaySize = DisplaySize.IconAndText });
            _purchaseBasket = new MenuItem("Purchase Basket", "Purchase Basket", "PurchaseBasketGeometry", NavigatePurchaseBasketCommand) { DisplaySize = DisplaySize.IconAndText, Count = PurchaseBasketCount, ShowCount = true };
            actionMenu.Items.Add(_purchaseBasket);
            actionMenu.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", RefreshMaintenanceHistoryCommand) { DisplaySize = DisplaySize.IconAndText });
            return actionMenu;
        }
        /// <summary>
        /// Groups the four report commands under one drop-down button.
        /// </summary>
        MenuItem CreateReportGroup()
        {
            MenuItem reportsGroup = new MenuItem();
            MenuItemDropDownButton reportsGroupDownButton = new MenuItemDropDownButton("Maintenance History", "PrintGeometry", new MenuItem("Maintenance History List Report", "Maintenance History List Report", null, PrintMaintenanceHistoryListReportCommand)
                , new MenuItem("Maintenance History Detail Report", "Maintenance History Detail Report", null, PrintMaintenanceHistoryDetailReportCommand)
                , new MenuItem("Work Cost Summary Report", "Work Cost Summary Report", null, PrintWorkCostSummaryReportCommand)
                , new MenuItem("Marine Spare Used In Work Order Report", "Marine Spare Used In Work Order Report", null, PrintSpareUsedInReportCommand)
                )
            { DisplaySize = DisplaySize.IconAndText, EllipseSize = 18 };

            reportsGroup.Items.Add(reportsGroupDownButton);
            return reportsGroup;
        }

        private void GetVesselData(PlannedMaintenanceStartParameter parameter)
        {
            // The task is kept in a local and not awaited, so callers continue at once.
            var l = GetVesselDataAsync(parameter);
        }
        /// <summary>
        /// Loads everything tied to the selected vessel. It runs only when the filter view has a
        /// vessel list or craft tree, then closes the picker and takes the vessel from the filter.
        /// The header detail, position, tree mode, purchase basket count and configuration load in
        /// parallel. Only after the header detail arrives does it set _vesselId, load the hierarchy
        /// template and replace the tree with one root named after the vessel. Command state is
        /// refreshed at the end.
        /// </summary>
        async private Task GetVesselDataAsync(PlannedMaintenanceStartParameter parameter)
        {
            if (WorkHistoryFilterView != null && (WorkHistoryFilterView.Vessels != null || WorkHistoryFilterView.DaughterTree != null))
            {
                WorkHistoryFilterView.IsVesselsOpen = false;

                if (WorkHistoryFilterView.Filter != null)
                {
                    // Goes through the setter, so command availability is re-evaluated. A null
                    // Filter keeps the previous vessel.
                    SelectedVessel = WorkHistoryFilterView.Filter.MenuItem;
                }
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                try
                {
                    // Responsibility and rank lists depend on the vessel, so they are reloaded
                    // when RefreshListing flagged a vessel change.
                    if (parameter != null && parameter.MenuItem != null && _isVesselChanged)
                    {
                        await WorkHistoryFilterView.GetResponsibilityAndHistoryRankFilter();
                    }

                    if (WorkHistoryFilterView.WorkHistoryFilters == null)
                    {
                        await WorkHistoryFilterView.GetFilters();
                    }

                    if (SelectedVessel != null)
                    {
                        // All five calls run inside one busy scope. Awaiting WhenAll makes sure
                        // the tree-mode flag from CheckNewSysteamAreaComponentTreeApplicable is
                        // ready before the root node is selected below.
                        await Task.WhenAll(
                                GetVesselHeaderDetail(SelectedVessel.Identifier),
                                GetVesselPosition(token),
                                CheckNewSysteamAreaComponentTreeApplicable(SelectedVessel.Identifier, token),
                                GetPurchaseBasketCount(GetCurrentCancellationToken()),
                                GetVesselConfigurationDetails(SelectedVessel.Identifier,token)
                                );
                    }
                }
                finally
                {
                    // Released before the tree is rebuilt, so the busy count covers only the
                    // parallel loads. The node selection below adds its own busy scope.
                    RemoveIsBusy();
                }

                if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
                {
                    // Set before GetVesselSpecificAttributes, which reads _vesselId rather than
                    // taking a parameter.
                    _vesselId = SelectedVessel.Identifier;
                    await GetVesselSpecificAttributes(GetCurrentCancellationToken());

                    ComponentCategoryTreeResponseViewModel categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = VesselHeaderDetail.VesselDetail.Name }, NavigationContext);
                    if (CategoryComponent == null)
                    {
                        CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                    }
                    // Old nodes are cleaned up before removal. After this block the tree holds a
                    // single root.
                    CategoryComponent.CleanupItems();
                    CategoryComponent.Clear();

                    CategoryComponent.Add(categoryComponent);
                    // Goes through the setter on purpose, which starts GetChildComponents for the
                    // new root. The template id and tree mode set earlier are already in place
                    // when that load builds its request.
                    SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                }
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Loads the children of the selected node and its system area path together, optionally
        /// walks to a requested component, then reloads the history list. Nothing happens without a
        /// selected node or a vessel. The busy state is released only after the listing finishes.
        /// </summary>
        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                // The new token is shared by the two parallel loads below through _cancelToken.
                ReleaseCurrentCancelationToken();
                _cancelToken = GetCurrentCancellationToken();
                if (SelectedVessel != null)
                {
                    AddIsBusy();
                    // Search request for the node's children. It uses the template id and tree
                    // mode loaded with the vessel, and asks for the vessel tree, not the master
                    // tree.
                    SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest() { VesselId = SelectedVessel.Identifier, ShowMasterTree = false, RefreshTree = false, HierarchyTemplateId = _hierarchyTemplateId, UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy };

                    await Task.WhenAll(SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, _cancelToken),
                        GetSystemAreaPath(SelectedCategoryComponent.CategoryId, _cancelToken));
                    // Locating runs once per start parameter. The flag is cleared afterwards so
                    // later node selections do not jump back.
                    if(_parameter != null && _parameter.LocateComponent)
                    {
                        await LocateComponentAsync();
                        _parameter.LocateComponent = false;
                    }    
                    // Runs after locating, so the list reflects the located node rather than the
                    // root.
                    await GetWorkHistoryListing();

                    RemoveIsBusy();
                }
            }
        }
        /// <summary>
        /// Fetches the ancestry of the requested component or category, then walks the tree down to
        /// it. The walk needs the ancestry list, so the two run one after the other.
        /// </summary>
        private async Task LocateComponentAsync()
        {
            await GetAreaPathList(_parameter.PtrId, _parameter.PgrId);
            await TraverseThroughHierarchy();
        }
        /// <summary>
        /// Asks for the hierarchy of a component when ptrId is given, otherwise of the system area
        /// given by pgrId; the other id is sent as null. With both blank it returns without
        /// touching _areaPathList. Results are sorted by Index descending so the walk starts at the
        /// outermost level, and an empty or cancelled result clears the list.
        /// </summary>
        private async Task GetAreaPathList(string ptrId, string pgrId)
        {
            if (string.IsNullOrWhiteSpace(ptrId) && string.IsNullOrWhiteSpace(pgrId))
            {
                return;
            }
            string systemAreaId = null;
            string componentId = ptrId;
            if (string.IsNullOrWhiteSpace(componentId))
            {
                systemAreaId = pgrId;
            }
            AddIsBusy();
            var token = GetCurrentCancellationToken();
            List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
            try
            {
                // A cancelled request keeps the empty list created above, which leads to
                // _areaPathList being cleared.
                componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest() { VesselId = SelectedVessel.Identifier, ComponentId = componentId, SystemAreaId = systemAreaId }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (componentHierarchy != null && componentHierarchy.Any())
            {
                // Each response is wrapped, then ordered with the highest Index first, the same
                // order GetSystemAreaPath uses for display.
                _areaPathList = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                _areaPathList = _areaPathList.OrderByDescending(x => x.Index).ToList();
            }
            else
            {
                _areaPathList = null;
            }
        }

        /// <summary>
        /// Walks from the root down one level per entry in _areaPathList. At each level it loads
        /// the current node's children, then moves into the child matching the entry's top system
        /// area (when the entry has no PgrId), its component id or its category id. It moves
        /// through the backing field, so intermediate nodes do not each start a listing.
        /// </summary>
        private async Task TraverseThroughHierarchy()
        {
            if (_areaPathList == null || !_areaPathList.Any())
            {
                return;
            }
            // Restarts from the root node, whatever the current selection is.
            _selectedCategoryComponent = CategoryComponent.FirstOrDefault();
            foreach (var areaPath in _areaPathList)
            {
                await RefreshSystemAreaTree();
                //refresh the system area tree if topsystem area then choose the corresponding node   and then refesh the category component tree and choose selected 

                if (!string.IsNullOrWhiteSpace(areaPath.TopSystemAreaId) && string.IsNullOrWhiteSpace(areaPath.PgrId))
                {
                    // The walk stops here when no child matches, as it does in the other branches.
                    var topAreaChild = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.SyaId == areaPath.TopSystemAreaId);
                    if (topAreaChild == null)
                    {
                        break;
                    }
                    _selectedCategoryComponent = topAreaChild;
                }
                else if (!string.IsNullOrWhiteSpace(areaPath.PtrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(child => child.ComponentId == areaPath.PtrId))
                {
                    // Any and FirstOrDefault use the same predicate, so the match found here is
                    // never null. The category branch below works the same way.
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.ComponentId == areaPath.PtrId);
                }
                else if (!string.IsNullOrWhiteSpace(areaPath.PgrId) && _selectedCategoryComponent.ChildCategoryComponent.Any(child => child.CategoryId == areaPath.PgrId))
                {
                    _selectedCategoryComponent = _selectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(child => child.CategoryId == areaPath.PgrId);
                }
                else
                {
                    break;
                }

            }
            // Raises the change without running the setter, so GetChildComponents is not started
            // again. The caller goes on to the listing for the node reached.
            RaisePropertyChanged(() => SelectedCategoryComponent);

        }

        /// <summary>
        /// Loads the children of the node currently being walked. Unlike the request in
        /// GetChildComponents, this one names the planned maintenance jobs module and calls the
        /// defect variant of the tree refresh. Cancellation is swallowed and the busy scope is
        /// always closed.
        /// </summary>
        private async Task RefreshSystemAreaTree()
        {
            AddIsBusy();
            SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest() { VesselId = SelectedVessel.Identifier, ShowMasterTree = false, RefreshTree = false, HierarchyTemplateId = _hierarchyTemplateId, ModuleId = VesselModules.PlannedMaintenanceJobs.GetKeyValue(), UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy };
            try
            {
                await _selectedCategoryComponent.RefreshDefectComponentSystemAreaTree(searchRequest, GetCurrentCancellationToken());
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
        /// Rebuilds the history list from paged service calls of 2000 rows each. The request is
        /// built once from the filter and node, and pages are fetched until the page number passes
        /// the page count from the first response. Any exception ends the loop silently, but pages
        /// already collected are still shown. Rows are sorted newest closed first and the first row
        /// is selected.
        /// </summary>
        async Task GetWorkHistoryListing()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            List<WorkHistoryResponse> detailResult = new List<WorkHistoryResponse>();
            int? pageCount = null;
            // Built once before paging. Only the page number and size change between calls.
            WorkHistoryRequest workHistoryRequest = GetWorkHistoryRequest();
            PagedRequest pageRequest = new PagedRequest()
            {
                PageNumber = 1,
                PageSize = 2000
            };

            //clean up if previous list...
            if (WorkHistoryList == null)
            {
                // Created once and reused afterwards. CleanupItems releases the old row view
                // models before the list is cleared.
                WorkHistoryList = new WorkHistoryScrollCollectionViewModel(NavigationContext);
            }
            else
            {
                WorkHistoryList.CleanupItems();
                WorkHistoryList.Clear();
            }

            //Set additional data required by the child list item
            WorkHistoryList.HasWorkPlanningAccess = _hasWorkPlanningAccess;
            WorkHistoryList.SelectedVessel = SelectedVessel;
            WorkHistoryList.SelectedCategoryComponent = SelectedCategoryComponent;
            // Selection and collection changes re-evaluate commands such as the detail report,
            // which needs a selected row.
            WorkHistoryList.OnSelectionChaged += RaiseCommandChanges;
            WorkHistoryList.CollectionChanged += (sender, e) =>
            {
                RaiseCommandChanges();
            };
            try
            {
                // No request is sent when the vessel id is blank, which leaves an empty list.
                while (workHistoryRequest != null && !string.IsNullOrWhiteSpace(workHistoryRequest.VesselId))
                {
                    workHistoryRequest.PageNumber = pageRequest.PageNumber;
                    workHistoryRequest.PageSize = pageRequest.PageSize;
                    var result = await VMService.DataService.VesselPMSService.GetClosedWorkOrderHistory(workHistoryRequest, cancelToken);

                    if (result != null && result.Result != null)
                    {
                        detailResult.AddRange(result.Result);

                        // The page count comes from the first successful response only. With 4500
                        // records at 2000 per page the count is 3, so pages 1, 2 and 3 are
                        // requested. After the third the page number is 4, which is past 3, and
                        // the loop ends.
                        if (!pageCount.HasValue)
                        {
                            pageCount = result.TotalPages;
                            pageRequest.TotalRecords = result.TotalRecords;
                        }
                    }
                    else
                    {
                        // A null result sets the count to zero, so the check below ends the loop
                        // after that page.
                        pageCount = 0;
                    }

                    pageRequest.PageNumber++;
                    result = null;

                    // The exit is taken only while the token has not been cancelled.
                    if (pageCount != null && pageRequest.PageNumber > pageCount && !cancelToken.IsCancellationRequested)
                    {
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (detailResult != null && detailResult.Any())
            {
                // Sorted by closed date, newest first, before the view models are created, so the
                // first row is the latest closure.
                detailResult = detailResult.OrderByDescending(x => x.WOClosedDate).ToList();
                detailResult.ForEach(x =>
                {
                    // Intervals whose part before the slash is blank are cleared: "/30" becomes
                    // null while "2/30" stays. A value without a slash is left alone.
                    if (!string.IsNullOrWhiteSpace(x.Interval) && x.Interval.Contains("/") && string.IsNullOrWhiteSpace(x.Interval.Split('/')[0]))
                    {
                        x.Interval = null;
                    }
                });
                // Each row gets the vessel id. All rows are added in one batch after sorting.
                WorkHistoryList.AddRange(detailResult.Select(x => new WorkHistoryResponseViewModel(x, NavigationContext) { VesselId = _vesselId }));
                // Selecting the first row enables the detail report once the list has data.
                WorkHistoryList.SelectedItem = WorkHistoryList.FirstOrDefault();
            }


        }

        /// <summary>
        /// Builds the listing request from _vesselId, the filter and the selected node.
        /// Multi-select filters send ids only when a real subset is checked, as in the list report.
        /// For the node, a system area id wins. Otherwise a component id fills both ComponentId and
        /// ParentComponentId, and failing that the category id is sent with the node's parent
        /// component id.
        /// </summary>
        private WorkHistoryRequest GetWorkHistoryRequest()
        {
            List<string> jobTypeIds = null;
            List<string> _rescheduleTypeIds = null;
            WorkHistoryRequest workHistoryRequest = new WorkHistoryRequest()
            {
                VesselId = _vesselId,
            };
            if (this.WorkHistoryFilterView != null)
            {
                if (this.WorkHistoryFilterView.Filter != null)
                {
                    // StartDate.Value and EndDate.Value require both filter dates to be set.
                    DateTime dtsFromDate = this.WorkHistoryFilterView.Filter.StartDate.Value;
                    workHistoryRequest.FromDate = new DateTime(dtsFromDate.Year, dtsFromDate.Month, dtsFromDate.Day);
                    DateTime dtsendDate = this.WorkHistoryFilterView.Filter.EndDate.Value;
                    // Dates are widened to whole days: the start at 00:00:00 and the end at
                    // 23:59:59 of its day, so records closed any time on the end date are
                    // included.
                    workHistoryRequest.ToDate = new DateTime(dtsendDate.Year, dtsendDate.Month, dtsendDate.Day,23,59,59);
                    // Criticality is set only when the filter says true, and is set to null when
                    // the filter has no value.
                    if (this.WorkHistoryFilterView.Filter.ShowCritical == null)
                    {
                        workHistoryRequest.Criticality = null;
                    }
                    else
                    {
                        if (this.WorkHistoryFilterView.Filter.ShowCritical == true)
                        {
                            workHistoryRequest.Criticality = true;
                        }
                    }
                    // The unplanned and e-form flags are sent as true or as null, so a false
                    // filter value never narrows the query.
                    if (WorkHistoryFilterView.Filter.ShowUnplannedTasks == true)
                    {
                        workHistoryRequest.ShowUnplannedTasks = true;
                    }
                    else
                    {
                        workHistoryRequest.ShowUnplannedTasks = null;
                    }

                    if (WorkHistoryFilterView.Filter.ShowHistoryWithReportedEform)
                    {
                        workHistoryRequest.ShowHistoryWithReportedEform = true;
                    }
                    else
                    {
                        workHistoryRequest.ShowHistoryWithReportedEform = null;
                    }
                }
                if (this.WorkHistoryFilterView.WorkHistoryFilters != null)
                {
                    var jobtypesMenuItem = WorkHistoryFilterView.WorkHistoryFilters.FirstOrDefault(x => x is MenuItemMultiSelection && ((MenuItem)x).Label == Constant.TypeFilterName);

                    if (jobtypesMenuItem != null && ((MenuItem)jobtypesMenuItem).Items != null && ((MenuItem)jobtypesMenuItem).Items.Any())
                    {
                        if (((MenuItem)jobtypesMenuItem).Items.Count() != ((MenuItem)jobtypesMenuItem).Items.Where(x => x.IsChecked).Count())
                            jobTypeIds = ((MenuItem)jobtypesMenuItem).Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<EvraTo.DataServices.Shared.Contracts.Common.Lookup>)y).Entity.Identifier).ToList<string>();
                    }

                    var rescheduletypesMenuItem =
                            WorkHistoryFilterView.WorkHistoryFilters.FirstOrDefault(x => x is MenuItemMultiSelection && ((MenuItem)x).Label == Constant.RescheduleFilterName);
                    if (rescheduletypesMenuItem != null)
                    {
                        if (((MenuItem)rescheduletypesMenuItem).Items.Count() != ((MenuItem)rescheduletypesMenuItem).Items.Where(x => x.IsChecked).Count())
                            _rescheduleTypeIds =
                                ((MenuItem)rescheduletypesMenuItem).Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<MaintenanceAttributeLookup>)y).Entity.AttributeId).ToList<string>();
                    }
                    // This request always clears department ids.
                    workHistoryRequest.DepartmentIds = null;

                    workHistoryRequest.JobTypeIds = jobTypeIds;

                    // Sent only when the selection count differs from the total, so a full
                    // selection means no restriction.
                    workHistoryRequest.ResponsibilityIds = WorkHistoryFilterView != null && WorkHistoryFilterView.ResponsibilityIdList != null && WorkHistoryFilterView.ResponsibilityIdList.Count != WorkHistoryFilterView.TotalResponsibilities ?
                        WorkHistoryFilterView.ResponsibilityIdList : null;

                    workHistoryRequest.ReschedueTypeIds = _rescheduleTypeIds;

                    workHistoryRequest.DoneByRankIds = WorkHistoryFilterView != null && WorkHistoryFilterView.DoneByRankIdList != null && WorkHistoryFilterView.DoneByRankIdList.Count != WorkHistoryFilterView.TotalWorkOrderHistoryRanks
                            ? WorkHistoryFilterView.DoneByRankIdList : null;
                }
            }
            if (SelectedCategoryComponent != null)
            {
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId))
                {
                    workHistoryRequest.TopSystemAreaId = SelectedCategoryComponent.SyaId;
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
                    {
                        workHistoryRequest.ComponentId = SelectedCategoryComponent.ComponentId;
                        // A component node sends its own id as both the component and the parent,
                        // so the service can match the component and its children.
                        workHistoryRequest.ParentComponentId = SelectedCategoryComponent.ComponentId;
                    }
                    else
                    {
                        // A category node carries its parent component id into both component
                        // fields alongside the category id.
                        workHistoryRequest.CategoryId = SelectedCategoryComponent.CategoryId;
                        workHistoryRequest.ParentComponentId = SelectedCategoryComponent.ParentComponentId;
                        workHistoryRequest.ComponentId = SelectedCategoryComponent.ParentComponentId;
                    }
                }
            }
        
            return workHistoryRequest;
        }

        /// <summary>
        /// Re-sorts the current rows, newest closed first, by rebuilding the collection in place.
        /// </summary>
        private void WorkOrderHistoryRefreshComplete()
        {
            if (WorkHistoryList != null && WorkHistoryList.Any())
            {
                var l = WorkHistoryList.OrderByDescending(x => x.WOClosedDate).ToList();
                WorkHistoryList.Clear();
                WorkHistoryList.AddRange(l);
            }
        }

        /// <summary>
        /// Loads the ancestor system areas of a category and builds the display path. A blank id
        /// skips the call, and cancellation leaves the list empty.
        /// </summary>
        private async Task GetSystemAreaPath(string componentCategoryId, CancellationToken cancelToken)
        {
            List<Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse> areaPathList = new List<Contracts.Custom.PlannedMaintenance.SystemAreaHierarchyResponse>();
            try
            {
                if (!string.IsNullOrWhiteSpace(componentCategoryId))
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(componentCategoryId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (areaPathList != null && areaPathList.Any())
            {
                // Levels are sorted by Index descending. With Main Engine at Index 1 and Main
                // Propulsion at Index 2, the path reads "Main Propulsion > Main Engine".
                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>(areaPathList.Select(x => new SystemAreaHierarchyResponseViewModel(x, NavigationContext)));
                SystemAreaHierarchyList = SystemAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
                string _systemAreaPathAppending = "";
                if (areaPathList != null && areaPathList.Any())
                {
                    int hirerachialCount = areaPathList.Count;
                    _systemAreaPathAppending = string.Join(" > ", areaPathList.OrderByDescending(x => x.Index).Select(y => y.SystemArea).ToList());
                }
                SystemAreaPath = _systemAreaPathAppending;
            }
            else
            {
                SystemAreaHierarchyList = null;
                // Without hierarchy data, a system area node falls back to its own name and any
                // other node to an empty string. A blank category id always ends up here because
                // no call is made.
                SystemAreaPath = !string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.Name : "";
            }
        }

        /// <summary>
        /// Reuses one header view model, points it at the vessel and refreshes it. The craft-change
        /// callback forwards a craft selection to the filter view.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            VesselHeaderDetail.ShowCraftDetails = true;
            // Reassigned on each call, so only this view model receives the callback.
            VesselHeaderDetail.SelectedVesselChanged = OnSelectedCraftChanged;

            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();

            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
            {
                //If the selected vessel is main vessel then the display text will be null...if null set nam from vesselheaderdetail
                SelectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
            }
        }

        /// <summary>
        /// Ignores a null craft, or a missing filter view as after Cleanup.
        /// </summary>
        void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel vessel)
        {
            if (WorkHistoryFilterView != null && vessel != null)
                WorkHistoryFilterView.OnSelectedCraftChanged(vessel);
        }

        /// <summary>
        /// Drops the old position first, which also clears RemainingDaysStatus. It then asks for
        /// the vessel's current positions and keeps the one with the earliest DateOfArrival. When
        /// nothing comes back, a view model built from the vessel id and display text is used
        /// instead of null.
        /// </summary>
        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            List<VesselPosition> vesselPositions = null;
            VesselPosition nextPosition = null;
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            try
            {
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    vesselPositions = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { SelectedVessel.Identifier }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            // Earliest arrival first: arrivals in 3 and 10 days pick the 3-day one.
            if (vesselPositions != null && vesselPositions.Any())
                nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();

            VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext)
                : new VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);
        }

        /// <summary>
        /// Asks the service whether the selected history record may be edited, and returns false
        /// when cancelled. It needs a selected row in WorkHistoryList.
        /// </summary>
        private async Task<bool> ValidateEditClosedWorkOrder()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            bool result = false;
            try
            {
                result = await VMService.DataService.VesselPMSService.ValidateEditClosedWorkOrder(WorkHistoryList.SelectedItem.WorkOrderId, WorkHistoryList.SelectedItem.WorkOrderHistoryId, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            return result;
        }

        #region Report Management
        private bool CanMaintenanceHistory(VGridView dataGrid) => (dataGrid != null) && (WorkHistoryList != null) && (WorkHistoryList.Any());
        /// <summary>
        /// Writes the grid to an .xlsx file the user picks. The file name is built from the current
        /// short date, with slashes and backslashes replaced by hyphens since neither is valid in a
        /// file name, plus the hour, minute and second without zero padding. After saving, a
        /// message is shown and the file is opened.
        /// </summary>
        private void ExportMaintenanceHistory(VGridView dataGrid)
        {
            // Synchronize the grid culture with the exported data to avoid all the modification needed to fit the different cultures
            SetCulture(dataGrid);

            IWorkbookFormatProvider provider = new XlsxFormatProvider();
            System.Windows.Forms.SaveFileDialog dialog = new System.Windows.Forms.SaveFileDialog()
            {
                FileName = $"MaintenanceHistory_{DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-")} {DateTime.Now.Hour}-{DateTime.Now.Minute}-{DateTime.Now.Second}",
                Filter = $" Excel Files|*{provider.SupportedExtensions.First()}"
            };
            // Any result other than Cancel, including OK, writes the workbook to the chosen
            // stream.
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
                using (Stream stream = dialog.OpenFile())
                {
                    var workbook = CreateWorkbook(dataGrid);
                    provider.Export(workbook, stream);
                }
            }
            else
            {
                // Clearing the name on cancel makes the success message and the file launch below
                // skip.
                dialog.FileName = string.Empty;
            }

            // Restore the grid culture to keep the language unchanged
            RestoreCulture();

            // The message and the launch happen only when a file name remains, which means a file
            // was saved.
            if (dialog != null && !string.IsNullOrEmpty(dialog.FileName))
            {
                VMService.DialogService.AlertOnUI(Framework.Common.Model.MessageType.Data, "Data exported succesfully");
                System.Diagnostics.Process.Start(dialog.FileName);
            }
        }

        /// <summary>
        /// Builds one worksheet with a header image, column widths and formats from
        /// SpreadsheetHelper, the vessel block in rows 4 to 10 and the column header row at row 12.
        /// Data follows from row 13 when headers are shown. Only visible bound columns are
        /// exported, in display order, so the sheet matches what the user sees.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();

            // Disable the formatting history to improve the performance
            workbook.History.IsEnabled = false;

            // Columns are sorted by DisplayIndex so reordered grid columns export in their
            // on-screen order. Hidden ones are dropped before any index is computed.
            IList<GridViewBoundColumnBase> columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            columns.RemoveAll(x => x.IsVisible == false);

            // Add header image
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);

            // Widths are offset by the group descriptor count, matching the shifted header and
            // data columns.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            // Modify the width size of different columns
            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            // Determine the row index to start insert values
            int startRowIndex = 0;
            // startRowIndex moves the data one row down when a header row exists: row 12 holds the
            // headers and data starts at row 13. Without headers the data starts at row 12.
            if (grid.ShowColumnHeaders)
            {
                AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startRowIndex = 1;
            }
            // The vessel block is placed from column 0 and is not shifted by group descriptors.
            SetHeaderDetail(worksheet, startRowIndex, 0, grid.Items, columns);
            AddDataRows(workbook, worksheet, startRowIndex, grid.GroupDescriptors.Count, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Writes the column titles into row 12, shifted right by one column per group descriptor.
        /// A TextBlock header contributes its Text and any other header uses ToString. The named
        /// style is registered here and applied to each header cell.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Add group descriptor headers if groups are used
            int startColumnIndex = numberOfGroupDescriptors;
            // 30.75 points become 41 pixels through PointToPixelConverter. The true flag marks the
            // height as custom.
            worksheet.Rows[12].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));

            CellStyle groupDescriptorHeaderStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);

            groupDescriptorHeaderStyle = SpreadsheetHelper.SetGridHeaderRowStyle(groupDescriptorHeaderStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[12, startColumnIndex + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[12, startColumnIndex + i].SetValue(columns[i].Header.ToString());
                }
                worksheet.Cells[12, startColumnIndex + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Lays out the title block above the grid. Several cells sit relative to the column count,
        /// so the block stretches with the number of exported columns. With 20 columns the title
        /// spans columns 0 to 9, the Vessel label is in 10 and the vessel name spans 11 to 19. From
        /// is at 10 with its date at 11, and To is at 12 with its date at 13. The layout needs at
        /// least eleven columns to keep these indexes non-negative.
        /// </summary>
        private void SetHeaderDetail(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new RowHeight(PointToPixelConverter(20.75), true));

            // Column 0 is set to 80 points, and columns 5 and 7 to 100 points, after
            // SpreadsheetHelper has set the others.
            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(80.00), false));

            worksheet.Columns[0].SetWidth(new ColumnWidth(PointToPixelConverter(80.00), false));

            worksheet.Columns[5].SetWidth(new ColumnWidth(PointToPixelConverter(100.00), false));

            worksheet.Columns[7].SetWidth(new ColumnWidth(PointToPixelConverter(100.00), false));

            // The title merges row 4 from column 0 up to eleven columns before the end, leaving
            // room for the vessel label and name on the right.
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 11)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 11)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 11)].SetFontSize(PointToPixelConverter(11));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 11)].SetValue("MAINTENANCE HISTORY");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 11)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count - 11)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(4, columns.Count - 10)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, columns.Count - 10)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(4, columns.Count - 10)].SetValue("Vessel");
            worksheet.Cells[new CellIndex(4, columns.Count - 10)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(4, columns.Count - 10)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(5, columns.Count - 10)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, columns.Count - 10)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(5, columns.Count - 10)].SetValue("From");
            worksheet.Cells[new CellIndex(5, columns.Count - 10)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, columns.Count - 10)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[new CellIndex(5, columns.Count - 8)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, columns.Count - 8)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(5, columns.Count - 8)].SetValue("To");
            worksheet.Cells[new CellIndex(5, columns.Count - 8)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(5, columns.Count - 8)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            // Bottom border (the fourth CellBorders argument) under row 5 across all columns,
            // separating the title block from the vessel details.
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, columns.Count - 1)].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));

            // "Vessel Details" merges row 6 up to five columns before the end. With 20 columns
            // that is columns 0 to 15.
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].Merge();
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].SetIsBold(true);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].SetValue("Vessel Details");
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, columns.Count - 5)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            // Fixed label cells: IMO and Type in row 7, Built and Age in row 8, each value placed
            // one column to the right.
            worksheet.Cells[7, 0].SetIsBold(true);
            worksheet.Cells[7, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 0].SetValue("IMO Number");
            worksheet.Cells[7, 0].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[7, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[7, 4].SetIsBold(true);
            worksheet.Cells[7, 4].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[7, 4].SetValue("Type");
            worksheet.Cells[7, 4].SetVerticalAlignment(RadVerticalAlignment.Center);
            worksheet.Cells[7, 4].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[8, 0].SetIsBold(true);
            worksheet.Cells[8, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 0].SetValue("Built");
            worksheet.Cells[8, 0].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[8, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            worksheet.Cells[8, 4].SetIsBold(true);
            worksheet.Cells[8, 4].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[8, 4].SetValue("Age");
            worksheet.Cells[8, 4].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[8, 4].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            // Same bottom rule under row 8, closing the vessel details block.
            worksheet.Cells[new CellIndex(8, 0), new CellIndex(8, columns.Count - 1)].SetBorders(new CellBorders(null, null, null, borderBlack, null, null, null, null));

            worksheet.Cells[10, 0].SetIsBold(true);
            worksheet.Cells[10, 0].SetFontSize(PointToPixelConverter(10));
            worksheet.Cells[10, 0].SetValue("System Area");
            worksheet.Cells[10, 0].SetVerticalAlignment(RadVerticalAlignment.Top);
            worksheet.Cells[10, 0].SetHorizontalAlignment(RadHorizontalAlignment.Left);

            // Written only when a path exists. An empty path still merges the row.
            if (SystemAreaPath != null)
            {
                worksheet.Cells[new CellIndex(10, 1), new CellIndex(10, columns.Count - 1)].Merge();
                worksheet.Cells[10, 1].SetIsBold(false);
                worksheet.Cells[10, 1].SetFontSize(PointToPixelConverter(8));
                worksheet.Cells[10, 1].SetValue(SystemAreaPath);
                worksheet.Cells[10, 1].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[10, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }
            // Dates use the short date pattern of the current culture, which SetCulture has
            // aligned with the grid.
            if (WorkHistoryFilterView != null && WorkHistoryFilterView.Filter != null)
            {
                worksheet.Cells[new CellIndex(5, columns.Count - 9)].SetFontSize(PointToPixelConverter(9));
                worksheet.Cells[new CellIndex(5, columns.Count - 9)].SetValue(String.Format("{0:d}", WorkHistoryFilterView.Filter.StartDate));
                worksheet.Cells[new CellIndex(5, columns.Count - 9)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(5, columns.Count - 9)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(5, columns.Count - 7)].SetFontSize(PointToPixelConverter(9));
                worksheet.Cells[new CellIndex(5, columns.Count - 7)].SetValue(String.Format("{0:d}", WorkHistoryFilterView.Filter.EndDate));
                worksheet.Cells[new CellIndex(5, columns.Count - 7)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(5, columns.Count - 7)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }
            // Vessel values appear only after the header detail has loaded. The labels are written
            // regardless.
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                worksheet.Cells[new CellIndex(4, columns.Count - 9), new CellIndex(4, columns.Count - 1)].Merge();
                worksheet.Cells[new CellIndex(4, columns.Count - 9)].SetFontSize(PointToPixelConverter(9));
                worksheet.Cells[new CellIndex(4, columns.Count - 9)].SetValue(_vesselHeaderDetail != null ? _vesselHeaderDetail.VesselDetail.Name : "");
                worksheet.Cells[new CellIndex(4, columns.Count - 9)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(4, columns.Count - 9)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(7, 1), new CellIndex(7, 2)].Merge();
                worksheet.Cells[7, 1].SetIsBold(false);
                worksheet.Cells[7, 1].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[7, 1].SetValue(_vesselHeaderDetail != null ? _vesselHeaderDetail.VesselDetail.Imo : "");
                worksheet.Cells[7, 1].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[7, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(7, 5), new CellIndex(7, 6)].Merge();
                worksheet.Cells[7, 5].SetIsBold(false);
                worksheet.Cells[7, 5].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[7, 5].SetValue(_vesselHeaderDetail != null ? _vesselHeaderDetail.VesselDetail.Type : "");
                worksheet.Cells[7, 5].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[7, 5].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[new CellIndex(8, 1), new CellIndex(8, 2)].Merge();
                worksheet.Cells[8, 1].SetIsBold(false);
                worksheet.Cells[8, 1].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[8, 1].SetValue(_vesselHeaderDetail != null ? String.Format("{0:d}", _vesselHeaderDetail.VesselDetail.VesselBuiltDate) : "");
                worksheet.Cells[8, 1].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[8, 1].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                worksheet.Cells[8, 5].SetIsBold(false);
                worksheet.Cells[8, 5].SetFontSize(PointToPixelConverter(10));
                // Age is the number followed by " years", so 12 becomes "12 years".
                worksheet.Cells[8, 5].SetValue(_vesselHeaderDetail != null ? _vesselHeaderDetail.VesselDetail.VesselAge.ToString() + " years" : "");
                worksheet.Cells[8, 5].SetVerticalAlignment(RadVerticalAlignment.Top);
                worksheet.Cells[8, 5].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// Writes one row per grid item starting at row 12 plus startRowIndex, shifted right by the
        /// group descriptor count. Values come from each column's binding for the item, so the
        /// sheet holds the bound values, not the grid's cell formatting. Dates become short dates
        /// and nulls become empty strings.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex,
                                 IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle dataCellStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            dataCellStyle = SpreadsheetHelper.SetGridDataRowStyle(dataCellStyle);

            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    // Row heights are set from row 13 downward at 20 points (about 26.67 pixels)
                    // each.
                    worksheet.Rows[13 + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                    for (int j = 0; j < columns.Count; j++)
                    {
                        object cellValue = columns[j].GetValueForItem(items[i]);

                        // With headers shown, item 0 lands on row 13, directly under the header
                        // row.
                        int rowIndex = startRowIndex + i + 12;
                        int columnIndex = startColumnIndex + j;

                        // A boxed DateTime passes this test. A null value does not, and falls
                        // through to the empty-string branch.
                        if ((cellValue is DateTime?))
                        {
                            worksheet.Cells[rowIndex, columnIndex].SetValue(String.Format("{0:d}", cellValue));
                        }
                        else
                        {
                            worksheet.Cells[rowIndex, columnIndex].SetValue(cellValue?.ToString() ?? string.Empty);
                        }

                        worksheet.Cells[rowIndex, columnIndex].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// Treats one pixel as 0.75 points, i.e. 96 pixels per 72-point inch: 30.75 gives 41 and 20
        /// gives about 26.67.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }
        /// <summary>
        /// Switches the thread culture only when the grid respects its localization language and
        /// that language's culture differs by name, ignoring case. The previous culture is saved
        /// for RestoreCulture.
        /// </summary>
        private void SetCulture(VGridView dataGrid)
        {
            // Synchronize the grid culture with the exported data to avoid all the modification needed to fit the different cultures
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo culture = null;
                culture = dataGrid.Language.GetSpecificCulture();
                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    this.cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }
        /// <summary>
        /// Puts back the saved culture once. A second call does nothing.
        /// </summary>
        private void RestoreCulture()
        {
            if (cultureToRestore != null)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }

        #endregion

        /// <summary>
        /// Reads the vessel's hierarchy template attribute. Only the hierarchy template entry is
        /// used. A non-empty list without that entry keeps the previous _hierarchyTemplateId, while
        /// a null, empty or cancelled result clears it. A blank _vesselId skips the call and clears
        /// it too.
        /// </summary>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            AddIsBusy();
            List<Contracts.Custom.Common.VesselSpecificAttribute> vesselSpecificAttributes = null;
            List<VesselSpecificAttributeType> vesselSpecificAttributeTypes = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.HierarchyTemplate };
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI.
                        GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest() { VesselId = _vesselId, AttributeType = vesselSpecificAttributeTypes }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                var vesselAttributeHierarchyTemplateDetail = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.HierarchyTemplate.GetKeyValue());
                if (vesselAttributeHierarchyTemplateDetail != null && vesselAttributeHierarchyTemplateDetail.AttributeDetail != null)
                {
                    _hierarchyTemplateId = vesselAttributeHierarchyTemplateDetail.AttributeDetail.AttributeValue;
                }
            }
            else
            {
                _hierarchyTemplateId = null;
            }
        }

        /// <summary>
        /// Reads the vessel's switch for the component tree hierarchy. A returned attribute with
        /// ValueBit uses that value. A missing attribute, a missing ValueBit, a blank id or a
        /// cancellation all give false.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<Contracts.Custom.Common.VesselSpecificAttribute> vesselSpecificAttribute = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.
                        GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest() { VesselId = vesselId, AttributeType = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.EnableMaintenanceHistoryWithComponentTreeHierarchy } }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.EnableMaintenanceHistoryWithComponentTreeHierarchy.GetKeyValue()))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.EnableMaintenanceHistoryWithComponentTreeHierarchy.GetKeyValue());
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                    _useTreeWithComponentHierarchy = false;

            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }

        bool CanViewRejectedRWD()
        {
            return SelectedVessel != null;
        }

        /// <summary>
        /// Opens the RWD dialog for the selected vessel through the module navigation service.
        /// </summary>
        void ViewRejectedRWD()
        {
            PMSNavigationParameter navigationParameter = new PMSNavigationParameter()
            {
                SelectedVessel = SelectedVessel
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateToRejectedRWDDialogView(NavigationContext, navigationParameter);
        }

        /// <summary>
        /// The extra null check repeats the guard, since CanNavigatePurchaseBasket also requires a
        /// non-blank identifier.
        /// </summary>
        private void NavigatePurchaseBasket()
        {
            if (SelectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigatePurchaseBasket(NavigationContext, SelectedVessel.Identifier, null);
            }
        }

        bool CanNavigatePurchaseBasket()
        {
            if (SelectedVessel != null && !String.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                return true;
            return false;
        }

        /// <summary>
        /// Loads in parallel with the other vessel data. A cancelled call keeps the previous count.
        /// The menu badge is updated only when the action menu already exists; otherwise the menu
        /// reads the count when it is built.
        /// </summary>
        async Task GetPurchaseBasketCount(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                PurchaseBasketCount = await VMService.DataService.VesselPMSService.GetPurchaseBasketCount(SelectedVessel.Identifier, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
       
            if (_purchaseBasket != null)
            {
                _purchaseBasket.Count = PurchaseBasketCount;
                _purchaseBasket.ShowCount = PurchaseBasketCount > 0;
            }
        }

        /// <summary>
        /// One wrapper per MaintenanceHistoryAdditionalColumns value. Replacing the whole
        /// collection forgets previously checked columns.
        /// </summary>
        private void SetAdditionalColumns()
        {
            AdditionalColumnsWrapper = new SpecialisedObservableCollection<WorkHistoryAdditionalColumnsWrapper>(
                EnumsHelper.GetValues<MaintenanceHistoryAdditionalColumns>().Select(x => new WorkHistoryAdditionalColumnsWrapper() { IsSelected = false, AdditionalColumn = x }).ToList()
                );
        }

        /// <summary>
        /// Called by the check box command with the toggled wrapper. It recounts the selected
        /// wrappers, so three checked give SelectedItemCount 3, and copies the equipment category
        /// wrapper's state into IsEquipmentCategoryVisible. A null item or one of another type
        /// changes nothing.
        /// </summary>
        private void SetSelectedColumnsNumber(object item)
        {
            WorkHistoryAdditionalColumnsWrapper columnsWrapper = null;
            if (item != null)
            {
                columnsWrapper = item as WorkHistoryAdditionalColumnsWrapper;
            }
            if (AdditionalColumnsWrapper != null && columnsWrapper != null)
            {
                AdditionalColumnsWrapper.SelectedItemCount = AdditionalColumnsWrapper.Where(x => x.IsSelected == true).Count();
                if (columnsWrapper.AdditionalColumn is MaintenanceHistoryAdditionalColumns && (MaintenanceHistoryAdditionalColumns)columnsWrapper.AdditionalColumn == MaintenanceHistoryAdditionalColumns.EquipmentCategory)
                {
                    IsEquipmentCategoryVisible = columnsWrapper.IsSelected;
                }
            }
        }

        /// <summary>
        /// Work planning access is true only when the configuration loads and grants it. A blank id
        /// or a cancellation gives false.
        /// </summary>
        private async Task GetVesselConfigurationDetails(string vesId, CancellationToken cancellationToken)
        {
            AddIsBusy();
            Contracts.Custom.Vessel.VesselConfigurationDetails response = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(vesId))
                {
                    response = await VMService.DataService.VesselServiceCoreAPI.GetVesselConfigurationDetailsByVesselId(vesId, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            HasWorkPlanningAccess = response != null && response.HasAccessToWorkPlanningMenu;
        }

        /// <summary>
        /// Unhooks before dropping the indicator, so a later completion event from it does not
        /// reach this view model.
        /// </summary>
        private void CleanupProgess()
        {
            // Cleanup progress.
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #region Cleanup
        /// <summary>
        /// Releases child view models, menus and commands. The filter's apply handler and the
        /// list's selection handler are removed so no callback runs against released state. The
        /// cached commands and menus are dropped, so the lazy getters would rebuild them on a later
        /// read.
        /// </summary>
        public override void Cleanup()
        {
            if (WorkHistoryFilterView != null)
            {
                WorkHistoryFilterView.ApplyFilterAction -= RefreshListing;
                WorkHistoryFilterView.Cleanup();
                WorkHistoryFilterView = null;
            }
            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }
            if (_otherActions != null)
            {
                _otherActions.Cleanup();
                _otherActions = null;
            }
            if (SelectedVessel != null)
            {
                // Goes through the setter, so the commands re-query and see no vessel.
                SelectedVessel = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                // Goes through the setter. The null value starts GetChildComponents, which returns
                // at once.
                SelectedCategoryComponent = null;
            }
            if (CategoryComponent != null)
            {
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }
            if (WorkHistoryList != null)
            {
                // Removes the selection handler added by GetWorkHistoryListing before the list
                // itself is cleaned up.
                WorkHistoryList.OnSelectionChaged -= this.RaiseCommandChanges;
                WorkHistoryList.CleanupItems();
                WorkHistoryList.Clear();
                WorkHistoryList.Cleanup();
                WorkHistoryList = null;
            }
            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }
            if (cultureToRestore != null)
            {
                cultureToRestore = null;
            }

            if(_additionalColumnsWrapper != null)
            {
                _additionalColumnsWrapper.Cleanup();
                _additionalColumnsWrapper = null;
            }
            if(_additionalColumnCheckUncheckedCommand !=null)
            {
                _additionalColumnCheckUncheckedCommand = null;
            }           

            if (_areaPathList != null)
            {
                _areaPathList = null;
            }
            if(_parameter != null)
            {
                _parameter = null;
            }
            CleanupProgess();
            _printMaintenanceHistoryListReportCommand = null;
            _refreshMaintenanceHistoryCommand = null;
            _printMaintenanceHistoryDetailReportCommand = null;
            _printWorkCostSummaryReportCommand = null;
            _exportMaintenanceHistoryCommand = null;
            _viewRejectedRWDCommand = null;
            _navigatePurchaseBasketCommand = null;
            base.Cleanup();
        }
        #endregion
        #endregion
    }
}
