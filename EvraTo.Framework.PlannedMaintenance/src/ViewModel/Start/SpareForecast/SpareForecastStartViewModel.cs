/*
 * Drives a spare-parts forecast screen for one vessel at a time. RefreshAsync reads the navigation
 * parameters and creates or reuses the side filter panel. Once a vessel is known,
 * GetSpareForecastViewDataAsync loads the vessel header, position, attributes, basket count,
 * statistics and operational minimum types in parallel, then rebuilds a one-node tree. Selecting a
 * tree node loads the tree, the hierarchy path and one of two lists. The list is chosen by the
 * ShowWorkOrders flag, which GetSearchRequestForComponent derives from the grouping flags while it
 * builds the shared request. Export writes the grid's visible bound columns and a vessel header
 * block to an xlsx file, under a culture switched for the duration.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx;
using Telerik.Windows;
using Telerik.Windows.Data;
using Telerik.Windows.Documents.FormatProviders;
using Telerik.Windows.Documents.Selection;
using Telerik.Windows.Documents.Spreadsheet.FormatProviders;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.Model.Printing;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using Telerik.Windows.Documents.Spreadsheet.Search;
using Telerik.Windows.Documents.Spreadsheet.Theming;
using Telerik.Windows.Documents.Spreadsheet.Utilities;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Helpers;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Input;
using CommandManager = System.Windows.Input.CommandManager;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.PlannedMaintenance.View.Start.SpareForecast;
using EvraTo.Framework.Common.Model.Marine.Common;
using Telerik.Windows.Controls;
using Criticality = EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations.Criticality;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.SpareForecast
{
    /// <summary>
    /// Screen state for the spare forecast view. The base constructor receives the title, header
    /// and icon key. Most loading is started without awaiting, so state such as _vesselId,
    /// _selectedVessel and _previousVesselId is read and written by several overlapping
    /// asynchronous calls on the same instance.
    /// </summary>
    public class SpareForecastStartViewModel : BaseNavigationViewModel
    {
        #region Private Fields
        /// <summary>
        /// Vessel identifier sent with every service request here. It is set from the navigation
        /// parameter, from the module's vessel details in the vessel view, or from the side
        /// filter's selected menu item. Loaders skip their call when it is null or whitespace.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Range copied from the navigation parameter. The requests in this class take their dates
        /// from the side filter's Filter instead.
        /// </summary>
        private DateTime? _fromDate;
        private DateTime? _toDate;
        /// <summary>
        /// Filter handed to the side filter panel. On the first refresh it is built with a default
        /// range. On later refreshes it is taken back from the panel's Filter, so the user's
        /// choices survive a refresh.
        /// </summary>
        private Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter _param;
        /// <summary>
        /// Menu item for the vessel being shown. Its Identifier is compared with _previousVesselId
        /// to choose between a full reload and a list refresh. Its DisplayText is replaced by the
        /// header name once that loads, and it then names the tree root.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Hierarchy template read from the vessel attributes and passed into the tree search
        /// request. It is cleared to null when the attribute call returns no rows.
        /// </summary>
        private string _hierarchyTemplateId;
        /// <summary>
        /// Identifier of the vessel whose data was last loaded. An empty value means nothing has
        /// been loaded yet.
        /// </summary>
        private string _previousVesselId;

        /// <summary>
        /// List used when ShowWorkOrders is true, that is, when rows are grouped by job.
        /// </summary>
        private SpareForecastScrollCollection _spareForecast;
        /// <summary>
        /// List used when ShowWorkOrders is false, that is, when rows are grouped by spare.
        /// </summary>
        private SpareForecastPartEditableCollection _partList;

        /// <summary>
        /// Culture that was current before an export switched the thread culture. It is non-null
        /// only between SetCulture and RestoreCulture, and only when a switch actually happened.
        /// </summary>
        private CultureInfo? _cultureToRestore;
        /// <summary>
        /// Static border used as the only non-null edge when the export header draws a line under
        /// rows 5 and 8.
        /// </summary>
        private static CellBorder _borderBlack;
        /// <summary>
        /// Allocated-spares flag from the navigation parameter. On refresh and in ClearSearch, true
        /// is copied to GetAllocatedSpares, while false becomes null so that no allocation filter
        /// is sent.
        /// </summary>
        private bool _isAllocatedSpare;
        /// <summary>
        /// Vessel attribute bit read by CheckNewSysteamAreaComponentTreeApplicable and passed into
        /// the tree search request. It falls back to false whenever the bit is missing.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        #endregion

        #region Public Fields
        private SpareForecastSideDetailViewModel _spareSideDetail;
        /// <summary>
        /// Side detail panel. It is replaced through OnSelectionUpdated each time one of the two
        /// lists reports a new selection.
        /// </summary>
        public SpareForecastSideDetailViewModel? SpareSideDetail
        {
            get { return _spareSideDetail; }
            set { Set(() => this.SpareSideDetail, ref _spareSideDetail, value); }
        }

        private SpareForecastSideFilterViewModel _spareForecastSideView;
        public SpareForecastSideFilterViewModel SpareForecastSideView
        {
            get { return _spareForecastSideView; }
            set { Set(() => this.SpareForecastSideView, ref _spareForecastSideView, value); }
        }

        /// <summary>
        /// The system area tree starts expanded.
        /// </summary>
        private bool _isSystemAreaTreeOpen = true;
        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => this.IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        public SpareForecastScrollCollection SpareForecast
        {
            get { return _spareForecast; }
            set { Set(() => this.SpareForecast, ref _spareForecast, value); }
        }

        public SpareForecastPartEditableCollection PartList
        {
            get { return _partList; }
            set { Set(() => this.PartList, ref _partList, value); }
        }

        /// <summary>
        /// Tree roots bound to the view. After a vessel loads it holds exactly one root, named
        /// after the vessel. The nodes under that root are filled by
        /// RefreshPMSComponentSystemAreaTree.
        /// </summary>
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => this.CategoryComponent, ref _categoryComponent, value); }
        }

        private EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel? _selectedCategoryComponent;
        /// <summary>
        /// Currently selected tree node. It drives the component, category and system-area ids in
        /// every search request and in the hierarchy path lookup.
        /// </summary>
        public EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel? SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // MvvmLight's Set returns false when the value is equal to the current one, so
                // selecting the same node again starts no reload.
                if (Set(() => this.SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // The load task is discarded. The setter returns at once, while the tree, the
                    // hierarchy path and the list keep loading in the background.
                    _ = GetChildComponents();
                }
            }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => this.VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private VesselPostionViewModel? _vesselNextPosition;
        public VesselPostionViewModel? VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                // RemainingDaysStatus is computed from this position, so the view is told to read
                // it again whenever the position changes.
                if (Set(() => this.VesselNextPosition, ref _vesselNextPosition, value))
                {
                    RaisePropertyChanged(() => this.RemainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Text for the days until arrival. For example, 0 or a negative count gives "Arrived", 1
        /// gives "1 Day to go" and 14 gives "14 Days to go". It is empty while there is no position
        /// or the position has no entity.
        /// </summary>
        public string RemainingDaysStatus
        {
            get
            {
                if (this.VesselNextPosition != null && this.VesselNextPosition.Entity != null)
                {
                    return this.VesselNextPosition.Entity.RemainingDaysforArrival <= 0 ? "Arrived"
                        : this.VesselNextPosition.Entity.RemainingDaysforArrival == 1 ? String.Format("{0} Day to go", this.VesselNextPosition.Entity.RemainingDaysforArrival)
                        : String.Format("{0} Days to go", this.VesselNextPosition.Entity.RemainingDaysforArrival);
                }

                return "";
            }
        }

        private string _partName;
        public string? PartName
        {
            get
            {
                return _partName;
            }
            set
            {
                if (Set(() => this.PartName, ref _partName, value))
                {
                    // Re-evaluates the command CanExecute states whenever the part name filter
                    // text changes.
                    RaiseCommandChanges();
                }
            }
        }

        private string _makerReferenceNumber;
        public string? MakerReferenceNumber
        {
            get { return _makerReferenceNumber; }
            set
            {
                if (Set(() => this.MakerReferenceNumber, ref _makerReferenceNumber, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private List<Criticality>? _criticality;
        /// <summary>
        /// All values of the Criticality enum, in the order Enum.GetValues returns them.
        /// GetCriticalityList fills it on every refresh.
        /// </summary>
        public List<Criticality> Criticality
        {
            get { return _criticality; }
            set { Set(() => this.Criticality, ref _criticality, value); }
        }

        private Criticality? _selectedCriticality;
        /// <summary>
        /// Chosen criticality. GetSearchRequestForComponent turns its key value into
        /// PartCriticality: 1 gives true and 0 gives false.
        /// </summary>
        public Criticality? SelectedCriticality
        {
            get { return _selectedCriticality; }
            set
            {
                if (Set(() => this.SelectedCriticality, ref _selectedCriticality, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private List<ComponentHierarchyResponseViewModel>? _componentAreaHierarchyList;
        /// <summary>
        /// Path entries from the top of the hierarchy downwards, sorted by Index in descending
        /// order.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get { return _componentAreaHierarchyList; }
            set { Set(() => this.ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value); }
        }

        private int _purchaseBasketCount;
        public int PurchaseBasketCount
        {
            get { return _purchaseBasketCount; }

            set
            {
                if (Set(() => this.PurchaseBasketCount, ref _purchaseBasketCount, value))
                {
                    // IsShowPurchaseBasketCount is computed from the count, so the view is told to
                    // read it again whenever the count changes.
                    RaisePropertyChanged(() => this.IsShowPurchaseBasketCount);
                }
            }
        }

        public bool IsShowPurchaseBasketCount
        {
            // The badge shows only for positive counts. A count of 0 hides it.
            get { return this.PurchaseBasketCount > 0; }
        }

        private string? _systemAreaPath;
        /// <summary>
        /// Names of the selected node's hierarchy joined with " &gt; ". The export writes it into
        /// row 10. An empty string means there is no path, while null leaves that export cell
        /// unwritten.
        /// </summary>
        public string? SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => this.SystemAreaPath, ref _systemAreaPath, value); }
        }

        private bool _showHeaderAggregates;
        public bool ShowHeaderAggregates
        {
            get { return _showHeaderAggregates; }
            set { Set(() => this.ShowHeaderAggregates, ref _showHeaderAggregates, value); }
        }

        private bool? _getAllocatedSpares;
        /// <summary>
        /// Allocation filter sent as it stands. Null means no allocation filter.
        /// </summary>
        public bool? GetAllocatedSpares
        {
            get { return _getAllocatedSpares; }
            set { Set(() => this.GetAllocatedSpares, ref _getAllocatedSpares, value); }
        }

        private bool _groupByJob;
        /// <summary>
        /// Grouping flag. When GroupBySpare is also true, GroupBySpare decides the mode in
        /// GetSearchRequestForComponent.
        /// </summary>
        public bool GroupByJob
        {
            get { return _groupByJob; }

            set
            {
                if (Set(() => this.GroupByJob, ref _groupByJob, value))
                {
                   OnGroupByJobChanged();
                }
            }
        }

        /// <summary>
        /// Starts as true, so the first search lists spares rather than jobs.
        /// </summary>
        private bool _groupBySpare = true;
        public bool GroupBySpare
        {
            get { return _groupBySpare; }
            set
            {
                if (Set(() => this.GroupBySpare, ref _groupBySpare, value))
                {
                    // Switching the spare grouping also clears the job-at-risk filter.
                    this.OnGroupBySpareChanged();
                }
            }
        }

        private bool _showWorkOrders;
        /// <summary>
        /// Read-only flag set only inside GetSearchRequestForComponent: false when GroupBySpare is
        /// on, true when only GroupByJob is on, unchanged when neither is on. It picks which of the
        /// two lists is refreshed.
        /// </summary>
        public bool ShowWorkOrders
        {
            get { return _showWorkOrders; }
        }

        private bool _robBelowRequiredQuantity;
        /// <summary>
        /// Each ROB flag adds a true filter to the request when set. When cleared, the request's
        /// own default is left in place. FilterListing sets exactly one of them from a statistic
        /// label.
        /// </summary>
        public bool RobBelowRequiredQuantity
        {
            get { return _robBelowRequiredQuantity; }

            set { Set(() => this.RobBelowRequiredQuantity, ref _robBelowRequiredQuantity, value); }
        }

        private bool _robBelowTechnicalMin;
        public bool RobBelowTechnicalMin
        {
            get { return _robBelowTechnicalMin; }

            set { Set(() => this.RobBelowTechnicalMin, ref _robBelowTechnicalMin, value); }
        }

        private bool _robBelowOperationalMin;
        public bool RobBelowOperationalMin
        {
            get { return _robBelowOperationalMin; }

            set { Set(() => this.RobBelowOperationalMin, ref _robBelowOperationalMin, value); }
        }

        private bool _robBelowAllocatedQuantity;
        public bool RobBelowAllocatedQuantity
        {
            get { return _robBelowAllocatedQuantity; }

            set { Set(() => this.RobBelowAllocatedQuantity, ref _robBelowAllocatedQuantity, value); }
        }

        private bool _robBelowConsumptionRate;
        public bool RobBelowConsumptionRate
        {
            get { return _robBelowConsumptionRate; }
            set { Set(() => this.RobBelowConsumptionRate, ref _robBelowConsumptionRate, value); }
        }

        private SpecialisedObservableCollection<SpareForecastStatisticViewModel> _statistic;
        /// <summary>
        /// Statistic tiles. They are replaced by a new collection on each load, which is empty when
        /// nothing was returned.
        /// </summary>
        public SpecialisedObservableCollection<SpareForecastStatisticViewModel> Statistic
        {
            get { return _statistic; }
            set { Set(() => this.Statistic, ref _statistic, value); }
        }

        private bool _showJobAtRisk;
        /// <summary>
        /// Job-at-risk filter. ClearSearch, FilterListing and a change of spare grouping all reset
        /// it to false.
        /// </summary>
        public bool ShowJobAtRisk
        {
            get
            {
                return _showJobAtRisk;
            }

            set
            {
                Set(() => this.ShowJobAtRisk, ref _showJobAtRisk, value);
            }
        }


        private SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.Data.SymptomsWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup>> _operationalMinimumTypeList;
        /// <summary>
        /// Operational minimum types, sorted by AttributeId. The AttributeIds of the selected
        /// entries become MlaIdsOperationType in the request.
        /// </summary>
        public SpecialisedObservableCollection<EvraTo.Framework.Common.Module.ViewModel.Data.SymptomsWrapper<EvraTo.Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup>> OperationalMinimumTypeList
        {
            get { return _operationalMinimumTypeList; }
            set { Set(() => this.OperationalMinimumTypeList, ref _operationalMinimumTypeList, value); }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            // Created on first read. It can run only while a tree exists and a node is selected.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchSpareForecastSummary, CanSearchSpareForecastSummary)); }
        }

        private RelayCommand _clearCommand;
        public RelayCommand ClearCommand
        {
            // Has no CanExecute, so it stays enabled.
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch)); }
        }

        private RelayCommand<RadGridView> _exportSpareForecastSummaryCommand;
        public RelayCommand<RadGridView> ExportSpareForecastSummaryCommand
        {
            get
            {
                // Takes the grid to export as its parameter and is enabled only when the active
                // list has rows.
                return _exportSpareForecastSummaryCommand ?? (_exportSpareForecastSummaryCommand = new RelayCommand<RadGridView>(this.ExportSpareForecastSummary, this.CanExportSpareForecastSummary));
            }
        }

        private RelayCommand _navigatePurchaseBasketCommand;
        public RelayCommand NavigatePurchaseBasketCommand
        {
            get
            {
                // Opens the purchase basket for the current vessel without pointing at a basket
                // item.
                return _navigatePurchaseBasketCommand ?? (_navigatePurchaseBasketCommand = new RelayCommand(this.NavigatePurchaseBasket));
            }
        }

        private RelayCommand<string> _filterCommand;
        public RelayCommand<string> FilterCommand
        {
            // Takes a statistic label and turns it into one ROB filter followed by a search.
            get { return _filterCommand ?? (_filterCommand = new RelayCommand<string>(this.FilterListing)); }
        }

        private RelayCommand<SpareForecastSummaryDetailViewModel> _navigateToPurchaseBasket;
        public RelayCommand<SpareForecastSummaryDetailViewModel> NavigateToPurchaseBasket
        {
            // Opens the purchase basket positioned on the basket item of the clicked summary row.
            get { return _navigateToPurchaseBasket ?? (_navigateToPurchaseBasket = new RelayCommand<SpareForecastSummaryDetailViewModel>(this.NavigatePurchaseBasketOnRequestedQuantity)); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Runs the messenger registration in both design and run mode. Sample data is added only
        /// in design mode.
        /// </summary>
        public SpareForecastStartViewModel() : base("Spares Forecast", "Spares Forecast", new ResourceIcon("SpareForecastGeometry"))
        {
            // A true message published under this token reloads the basket count. Cleanup removes
            // the same token and handler.
            Messenger.Default.Register<bool>(this, "RefreshPurchaseBasketCountToken", RefreshPurchaseBasketCount);

            // Sample tree, position and empty lists for the designer only. At run time these are
            // created by the loaders below.
            if (IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                ComponentCategoryTreeResponseViewModel component = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "All" }, navigationContext);
                component.ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>
                {
                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "Category" }, navigationContext),
                    new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse { Name = "Component", ComponentId = "GLAS000001" }, navigationContext)
                };
                CategoryComponent.Add(component);

                VesselNextPosition = new EvraTo.Framework.Common.Module.ViewModel.Vessel.VesselPostionViewModel(
                    new VesselPosition
                    {
                        VesId = "MUMB00008428",
                        VesName = "SAMPLE CARRIER",
                        CountryName = "Australia",
                        RemainingDaysforArrival = 14,
                        FromPort = "Port Walcott",
                        DateOfArrival = DateTime.Now,
                        Status = "ACT"
                    },
                    navigationContext
                    );

                this.SpareForecast = new SpareForecastScrollCollection();
                this.PartList = new SpareForecastPartEditableCollection();
            }
        }
        #endregion

        #region Implement
        /// <summary>
        /// Runs the steps in order: parameters, criticality list, allocation flag, vessel, side
        /// filter, then data. The returned task is already completed, so callers do not wait for
        /// the data, which keeps loading in the background.
        /// </summary>
        public override Task RefreshAsync(object? parameter)
        {
            this.ExtractParameters(parameter);

            // Rebuilding the list also resets SelectedCriticality to the first value on every
            // refresh.
            this.GetCriticalityList();

            this.GetAllocatedSpares = _isAllocatedSpare;
            // Cleared so that by the end of the branch below it holds either a fresh default
            // (first refresh) or the panel's current Filter.
            _param = null; // Root Parameter
            UserMenuItem? vesselMenu = null;

            // In the vessel view, the module's current vessel replaces any vessel given in the
            // navigation parameter.
            if (this.IsVesselView)
            {
                if (this.VMService.ModuleService.VesselDetails != null && !String.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = this.VMService.ModuleService.VesselDetails.VesselId;
                    _selectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                }
            }

            vesselMenu = _selectedVessel;

            // Runs only on the first refresh. ApplyFilterAction is subscribed here once, so later
            // filter applies go straight to GetSpareForecastViewData.
            if (this.SpareForecastSideView == null)
            {
                if (_param == null)
                {
                    // Default range runs from today at midnight to six months ahead, minus one
                    // day, at 23:59:59. For example, the 10th of a month gives the 9th six months
                    // later. A start on the 31st is clamped by AddMonths to the month's last day
                    // before the day is taken off.
                    _param = new Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter()
                    {
                        StartDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day),
                        EndDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 23, 59, 59).AddMonths(6).AddDays(-1),
                        MenuItem = vesselMenu
                    };
                }

                this.SpareForecastSideView = new SpareForecastSideFilterViewModel(_param, this.NavigationContext);
                this.SpareForecastSideView.ApplyFilterAction += this.GetSpareForecastViewData;
            }
            else
            {
                // Later refreshes keep whatever the user last chose in the panel.
                _param = this.SpareForecastSideView.Filter;
            }

            // The vessel picker is open only outside the vessel view, where the user must choose a
            // vessel.
            this.SpareForecastSideView.IsVesselsOpen = !this.IsVesselView;

            if (_param != null)
            {
                // The menu item is overwritten with the vessel resolved above, even when that is
                // null.
                _param.MenuItem = vesselMenu;
            }

            this.SpareForecastSideView.Refresh(_param);

            // With a known vessel the data loads at once. Otherwise the screen waits for the user
            // to pick a vessel and apply the filter.
            if (vesselMenu != null)
            {
                this.GetSpareForecastViewData(null);
            }
            else
            {
                this.SpareForecastSideView.IsVesselsOpen = !IsVesselView;
            }

            return Task.CompletedTask;
        }

        /// <summary>
        /// Re-evaluates CanExecute for search, clear and export, then for the base class's
        /// commands. It is called from filter setters, tree selection changes and list completion
        /// callbacks.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this.SearchCommand != null)
            {
                this.SearchCommand.RaiseCanExecuteChanged();
            }

            if (this.ClearCommand != null)
            {
                this.ClearCommand.RaiseCanExecuteChanged();
            }

            if (this.ExportSpareForecastSummaryCommand != null)
            {
                this.ExportSpareForecastSummaryCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Both grouping changes call HideSideDetails before anything else.
        /// </summary>
        private void OnGroupByJobChanged()
        {
            this.HideSideDetails();
        }

        private void OnGroupBySpareChanged()
        {
            this.HideSideDetails();
            this.ShowJobAtRisk = false;
        }

        private void HideSideDetails()
        {
        }
        /// <summary>
        /// Only a PMSNavigationParameter is read. Any other type, or null, leaves the fields from
        /// the previous refresh in place.
        /// </summary>
        private void ExtractParameters(object? parameter)
        {
            if (parameter is EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PMSNavigationParameter moduleParameter)
            {
                _vesselId = moduleParameter.VesselId;
                _fromDate = moduleParameter.FromDate;
                _toDate = moduleParameter.ToDate;
                _selectedVessel = moduleParameter.SelectedVessel;
                _isAllocatedSpare = moduleParameter.IsAllocatedSpare;
            }
        }

        /// <summary>
        /// The list is rebuilt from the enum each time, and the first value becomes the selection.
        /// </summary>
        private void GetCriticalityList()
        {
            this.Criticality = Enum.GetValues(typeof(Criticality)).OfType<Criticality>().ToList();

            if (this.Criticality != null && this.Criticality.Any())
            {
                this.SelectedCriticality = this.Criticality.FirstOrDefault();
            }
        }

        /// <summary>
        /// Entry point for both RefreshAsync and the side filter's apply action. It does nothing
        /// until the panel's vessel list exists. Closing the vessel picker comes first, and the
        /// load itself is started without awaiting.
        /// </summary>
        private void GetSpareForecastViewData(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            if (this.SpareForecastSideView != null && this.SpareForecastSideView.Vessels != null)
            {
                this.SpareForecastSideView.IsVesselsOpen = false;

                // Outside the vessel view, the vessel comes from the filter's menu item, so
                // picking another vessel in the panel switches both the id and the menu item used
                // below.
                if (this.SpareForecastSideView.Filter != null && !IsVesselView)
                {
                    _selectedVessel = this.SpareForecastSideView.Filter.MenuItem;
                    _vesselId = _selectedVessel.Identifier;
                }

                _ = this.GetSpareForecastViewDataAsync(parameter);
            }
        }

        /// <summary>
        /// Loads one vessel. The header, attributes, basket count, tree setting and operational
        /// types are loaded only when the vessel identifier differs from the one last loaded; the
        /// statistics also when the filter is applied again. The tree root is then rebuilt, and
        /// selecting it loads the list.
        /// </summary>
        private async Task GetSpareForecastViewDataAsync(EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance.PlannedMaintenanceStartParameter parameter)
        {
            bool isSameVessel = false;

            // Because this flag is true only for a change of vessel, applying the filter again for
            // the same vessel skips the header calls. Its statistics are reloaded further below.
            if (!String.Equals(_previousVesselId, _selectedVessel.Identifier))
            {
                isSameVessel = true;
            }

            if (isSameVessel)
            {
                // A single token is shared by the parallel calls. GetVesselHeaderDetail takes none
                // and so is not cancelled with them.
                this.AddIsBusy();
                CancellationToken cancelToken = this.GetCurrentCancellationToken();

                try
                {
                    // The seven calls run in parallel. A cancel from any of them is swallowed, and
                    // RemoveIsBusy in finally balances the AddIsBusy above.
                    await Task.WhenAll(
                        this.GetVesselHeaderDetail(),
                        this.GetVesselPosition(cancelToken),
                        this.GetVesselSpecificAttributes(cancelToken),
                        this.GetPurchaseBasketCount(cancelToken),
                        this.GetSpareForecastStatistic(cancelToken),
                        this.CheckNewSysteamAreaComponentTreeApplicable(_vesselId,cancelToken),
                        this.GetSpareOperationTypes(cancelToken)
                        );
                }
                catch (OperationCanceledException) { }
                finally
                {
                    this.RemoveIsBusy();
                }
            }

            if (_selectedVessel != null)
            {
                // Created once, with its grouping argument false. OnRefreshComplete routes to
                // OnAllDataLoaded, which also re-enables export once rows exist.
                if (this.SpareForecast == null)
                {
                    this.SpareForecast = new SpareForecastScrollCollection(NavigationContext, _selectedVessel, false)
                    {
                        OnSelectionUpdated = this.OnSelectionUpdated,
                        OnRefreshComplete = this.OnAllDataLoaded,
                        
                    };
                }

                if (this.PartList == null)
                {
                    // Created once, with its grouping argument true. The completion handler is
                    // attached only here, on creation.
                    this.PartList = new SpareForecastPartEditableCollection(NavigationContext, _selectedVessel, true)
                    {
                        OnSelectionUpdated = this.OnSelectionUpdated,
                    };
                    this.PartList.OnRefreshItemsComplete += RaiseCommandChanges;
                }

                // A different vessel clears every search field and empties both lists. The list
                // for the new vessel is loaded afterwards, through the tree selection at the end
                // of this method.
                if (!String.Equals(_previousVesselId, _selectedVessel.Identifier))
                {
                    // Clear managed          
                    this.ClearSearch();
                    this.SpareForecast.Reset();
                    this.PartList.Reset();
                }
                else
                {
                    if (!String.IsNullOrWhiteSpace(_previousVesselId)) // Means reload data
                    {
                        // Applying the filter again for the same vessel reloads the statistics for
                        // the possibly changed date range, without awaiting.
                        _ = this.GetSpareForecastStatistic(this.GetCurrentCancellationToken());

                        // The list for the current grouping mode is reloaded with the current
                        // filter.
                        if (ShowWorkOrders)
                        {
                            this.SpareForecast.RefreshList(GetSearchRequestForComponent());
                        }
                        else
                        {
                            this.PartList.RefreshList(GetSearchRequestForComponent());
                        }
                    }
                }

                // Recorded before the tree rebuild, so that the next call compares against this
                // vessel.
                _previousVesselId = _selectedVessel.Identifier;

                // The root is named after DisplayText, which GetVesselHeaderDetail has already
                // replaced with the header name when the header loaded in this call.
                EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel component = new EvraTo.Framework.Common.Module.ViewModelBase.ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse
                {
                    Name = _selectedVessel.DisplayText,
                }, NavigationContext);

                if (this.CategoryComponent == null)
                {
                    this.CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(NavigationContext);
                }

                // The old nodes are cleaned up and removed before the single new root is added.
                this.CategoryComponent.CleanupItems();
                this.CategoryComponent.Clear();
                this.CategoryComponent.Add(component);
                // The new root is assigned through the property, so its setter starts
                // GetChildComponents whenever the value differs from the old one. That call loads
                // the tree and the list.
                this.SelectedCategoryComponent = this.CategoryComponent.FirstOrDefault();
            }
        }

        /// <summary>
        /// Completion callback of the job-grouped list. It lets the collection finish its own work,
        /// then re-evaluates the commands, because export depends on the list having rows.
        /// </summary>
        private void OnAllDataLoaded()
        {
            if(this.SpareForecast != null)
            {
                this.SpareForecast.OnAllDataLoaded();
            }

            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Keeps the side panel open across selections. The old panel's visibility is read before
        /// it is replaced. If that panel was visible, the new panel is shown even if it arrived
        /// hidden.
        /// </summary>
        private void OnSelectionUpdated(SpareForecastSideDetailViewModel sideDetails)
        {
            bool isVisible = _spareSideDetail != null ? _spareSideDetail.IsVisible : false;
            this.SpareSideDetail = sideDetails;

            if (isVisible && this._spareSideDetail != null)
            {
                _spareSideDetail.IsVisible = true;
            }
        }

        /// <summary>
        /// Creates the header view model once and points it at the current vessel on every call.
        /// AddIsBusy and RemoveIsBusy bracket only the refresh.
        /// </summary>
        private async Task GetVesselHeaderDetail()
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            VesselHeaderDetail.VesselId = _vesselId;
            this.AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            this.RemoveIsBusy();

            // The vessel's display text takes the header name. It then feeds the tree root name
            // and the fallback position.
            if (_selectedVessel != null && this.VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                _selectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
            }
        }

        /// <summary>
        /// Requests only the hierarchy template attribute. The matching row is then found by
        /// comparing its lookup code with the enum's key value.
        /// </summary>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            this.AddIsBusy();

            List<VesselSpecificAttribute>? vesselSpecificAttributes = null;

            List<VesselSpecificAttributeType> vesselSpecificAttributeTypes = new List<VesselSpecificAttributeType>()
            {
                VesselSpecificAttributeType.HierarchyTemplateId
            };

            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSpecificAttributes = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = _vesselId,
                        AttributeType = vesselSpecificAttributeTypes
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // A non-empty result without a matching row keeps the previous template id. A null or
            // empty result clears it.
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                VesselSpecificAttribute? vesselAttributeHierarchyTemplateDetail = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselSpecificAttributeType.HierarchyTemplateId));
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
        /// The old position is cleaned up and removed first, so the status text is blank while the
        /// call runs.
        /// </summary>
        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            List<VesselPosition>? vesselPositions = null;
            VesselPosition? nextPosition = null;

            if (this.VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselPositions = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { _vesselId }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // With several positions, the one with the earliest DateOfArrival is shown.
            if (vesselPositions != null && vesselPositions.Any())
                nextPosition = vesselPositions.OrderBy(x => x.DateOfArrival).FirstOrDefault();

            // When nothing comes back (blank id, cancellation or no rows), a placeholder is built
            // from the vessel's identifier and display text, so the property ends up non-null.
            this.VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, NavigationContext)
                                             : new VesselPostionViewModel(NavigationContext, _selectedVessel.Identifier, _selectedVessel.DisplayText);
        }

        /// <summary>
        /// The count is written only when the call completes with a vessel id. On cancellation the
        /// last count stays.
        /// </summary>
        private async Task GetPurchaseBasketCount(CancellationToken token)
        {
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    this.PurchaseBasketCount = await VMService.DataService.VesselPMSService.GetPurchaseBasketCount(_vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Runs on every change of tree node. It first re-evaluates the commands, because search
        /// depends on the selection. It then loads the subtree and the hierarchy path in parallel,
        /// and finally refreshes the list for the current grouping mode.
        /// </summary>
        private async Task GetChildComponents()
        {
            this.RaiseCommandChanges();

            if (this.SelectedCategoryComponent != null)
            {
                CancellationToken token = this.GetCurrentCancellationToken();

                if (_selectedVessel != null)
                {
                    // The vessel's template id and tree-style bit, loaded by
                    // GetSpareForecastViewDataAsync, shape the tree request.
                    EvraTo.Framework.Common.Module.ViewModel.Data.SystemAreaTreeSearchRequest searchRequest = new EvraTo.Framework.Common.Module.ViewModel.Data.SystemAreaTreeSearchRequest
                    {
                        VesselId = _vesselId,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        HierarchyTemplateId = _hierarchyTemplateId,
                        UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy
                    };

                    await Task.WhenAll(this.SelectedCategoryComponent.RefreshPMSComponentSystemAreaTree(searchRequest, token),
                           this.GetComponentAreaHierarcyPath(token));
                }

                // The branch reads ShowWorkOrders as last computed. GetSearchRequestForComponent
                // may recompute it while the argument is evaluated, after the list has already
                // been chosen.
                if (this.ShowWorkOrders && this.SpareForecast != null)
                {
                    this.SpareForecast.RefreshList(GetSearchRequestForComponent());
                }
                else if (!this.ShowWorkOrders && this.PartList != null)
                {
                    this.PartList.RefreshList(GetSearchRequestForComponent());
                }
            }
        }

        /// <summary>
        /// Resets only the search fields on this class. It leaves the side panel filters, the
        /// operational types and the list contents alone, and it starts no search.
        /// </summary>
        private void ClearSearch()
        {
            this.PartName = null;
            this.MakerReferenceNumber = null;
            // GroupByJob is cleared before GroupBySpare is set. Each setter's change handler runs
            // only if its value actually changes.
            this.GroupByJob = false;
            this.GroupBySpare = true;
            this.RobBelowRequiredQuantity = false;
            this.RobBelowTechnicalMin = false;
            this.RobBelowOperationalMin = false;
            this.RobBelowAllocatedQuantity = false;
            this.RobBelowConsumptionRate = false;
            this.ShowJobAtRisk = false;

            // An allocated-spares entry keeps the filter at true. Otherwise the filter becomes
            // null, which means no allocation filter.
            if (_isAllocatedSpare)
            {
                this.GetAllocatedSpares = _isAllocatedSpare;
            }
            else
            {
                this.GetAllocatedSpares = null;
            }

            // The criticality is reset only when one is selected. A null selection stays null.
            if (this.SelectedCriticality != null)
            {
                if (this.Criticality != null && this.Criticality.Any())
                {
                    this.SelectedCriticality = this.Criticality.FirstOrDefault();
                }
                else
                {
                    this.SelectedCriticality = null;
                }
            }
        }

        private bool CanSearchSpareForecastSummary()
        {
            // Search needs a tree and a selected node, because the request takes its scope from
            // that node.
            return (this.CategoryComponent != null && this.SelectedCategoryComponent != null);
        }

        /// <summary>
        /// Builds the request first, which also fixes ShowWorkOrders. It creates either list if it
        /// is missing, tells each side panel which view it belongs to, and refreshes only the list
        /// for the current mode.
        /// </summary>
        private void SearchSpareForecastSummary()
        {
            EvraTo.Contracts.Custom.SpareForecast.SpareForecastSummaryRequest job = this.GetSearchRequestForComponent();

            if(this.SpareForecast == null)
            {
                // When created here, the list's grouping argument is the spare grouping flag, not
                // the fixed values used in GetSpareForecastViewDataAsync.
                this.SpareForecast = new SpareForecastScrollCollection(NavigationContext, _selectedVessel, _groupBySpare)
                {
                    OnRefreshComplete = this.OnAllDataLoaded,
                };
            }

            if (this.PartList == null)
            {
                this.PartList = new SpareForecastPartEditableCollection(NavigationContext, _selectedVessel, _groupBySpare);
            }

            if(this.SpareForecast.SpareSideDetail != null)
            {
                this.SpareForecast.SpareSideDetail.IsSparesView = false;
            }

            if(this.PartList.SpareSideDetail != null)
            {
                this.PartList.SpareSideDetail.IsSparesView = true;
            }

            // The completion handler is attached before the refresh starts, so the export command
            // is re-evaluated when the rows arrive.
            if (ShowWorkOrders)
            {
                this.SpareForecast.OnRefreshComplete += RaiseCommandChanges;
                this.SpareForecast.RefreshList(job);
            }
            else
            {
                this.PartList.OnRefreshItemsComplete += RaiseCommandChanges;
                this.PartList.RefreshList(job);
            }
        }

        /// <summary>
        /// Collects every filter into one request. This covers the grouping mode, the date range,
        /// the side panel selections, the tree node, text fields, criticality, operational types
        /// and the ROB and job-at-risk flags.
        /// </summary>
        private EvraTo.Contracts.Custom.SpareForecast.SpareForecastSummaryRequest GetSearchRequestForComponent()
        {
            List<string>? departmentIds = null;
            List<string>? jobTypeIds = null;
            List<string>? responsibilityIds = null;
            List<string>? workOrderStatusIds = null;
            bool isCriticalityChecked = false;
            bool isNonCriticalityChecked = false;
            bool? criticality = null;

            // Spare grouping wins when both flags are set. With neither flag set, the previous
            // mode is kept.
            if (GroupBySpare)
            {
                this._showWorkOrders = false;
            }
            else if (GroupByJob)
            {
                this._showWorkOrders = true;
            }

            // ShowWorkOrders has no setter, so the change notice is raised by hand after the field
            // is written.
            this.RaisePropertyChanged(() => this.ShowWorkOrders);

            EvraTo.Contracts.Custom.SpareForecast.SpareForecastSummaryRequest spareForecastRequest = new EvraTo.Contracts.Custom.SpareForecast.SpareForecastSummaryRequest { VesselId = _vesselId };

            if (this.SpareForecastSideView != null)
            {
                if (this.SpareForecastSideView.Filter != null)
                {
                    // Times are dropped from the filter dates: the start becomes 00:00:00 and the
                    // end 23:59:59, both with an unspecified kind. For example, an end of 14:30
                    // becomes 23:59:59 on the same day.
                    spareForecastRequest.FromDate = new DateTime(this.SpareForecastSideView.Filter.StartDate.Value.Year, this.SpareForecastSideView.Filter.StartDate.Value.Month, this.SpareForecastSideView.Filter.StartDate.Value.Day,
                        0, 0, 0, DateTimeKind.Unspecified);
                    spareForecastRequest.ToDate = new DateTime(this.SpareForecastSideView.Filter.EndDate.Value.Year, this.SpareForecastSideView.Filter.EndDate.Value.Month, this.SpareForecastSideView.Filter.EndDate.Value.Day,
                        23, 59, 59, DateTimeKind.Unspecified);
                }

                if (this.SpareForecastSideView.SpareForecastFilters != null)
                {
                    // Each panel section is found by its label. Ids are sent only when some, but
                    // not all, items are checked. For example, 5 of 5 checked sends null (no
                    // filter), 2 of 5 sends two ids and 0 of 5 sends an empty list.
                    MenuItemMultiSelection department = (MenuItemMultiSelection)this.SpareForecastSideView.SpareForecastFilters.FirstOrDefault(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.DepartmentFilterName);
                    if (department != null && department.Items != null && department.Items.Any())
                    {
                        if (department.Items.Count() != department.Items.Where(x => x.IsChecked).Count())
                        {
                            departmentIds = department.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier).ToList();
                        }
                    }

                    MenuItemMultiSelection responsibility = (MenuItemMultiSelection)this.SpareForecastSideView.SpareForecastFilters.FirstOrDefault(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.ResponsibilityFilterName);
                    if (responsibility != null && responsibility.Items != null && responsibility.Items.Any())
                    {
                        if (responsibility.Items.Count() != responsibility.Items.Where(x => x.IsChecked).Count())
                        {
                            responsibilityIds = responsibility.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<ResponsibleRankDetail>)y).Entity.CrewRankId).ToList();
                        }
                    }

                    MenuItemMultiSelection type = (MenuItemMultiSelection)this.SpareForecastSideView.SpareForecastFilters.FirstOrDefault(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.TypeFilterName);
                    if (type != null && type.Items != null && type.Items.Any())
                    {
                        if (type.Items.Count() != type.Items.Where(x => x.IsChecked).Count())
                        {
                            jobTypeIds = type.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier).ToList();
                        }
                    }

                    MenuItemMultiSelection status = (MenuItemMultiSelection)this.SpareForecastSideView.SpareForecastFilters.FirstOrDefault(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.StatusFilterName);
                    if (status != null && status.Items != null && status.Items.Any())
                    {
                        if (status.Items.Count() != status.Items.Where(x => x.IsChecked).Count())
                        {
                            workOrderStatusIds = status.Items.Where(x => x.IsChecked).Select(y => ((MenuItemCheckbox<Lookup>)y).Entity.Identifier).ToList();
                        }
                    }

                    // Each priority item is read as a checkbox over WorkBasketPriority. Only the
                    // Critical and NonCritical entries set the two flags.
                    MenuItemMultiSelection priority = (MenuItemMultiSelection)this.SpareForecastSideView.SpareForecastFilters.FirstOrDefault(x => x is MenuItemMultiSelection && ((MenuItemMultiSelection)x).Label == Constant.PriorityFilterName);
                    if (priority != null && priority.Items != null && priority.Items.Any())
                    {
                        foreach (EvraTo.Framework.Common.ViewModel.Menu.MenuItem child in priority.Items)
                        {
                            MenuItemCheckbox<WorkBasketPriority> childItem = (MenuItemCheckbox<WorkBasketPriority>)child;
                            if (childItem != null)
                            {
                                if (childItem.Entity == WorkBasketPriority.Critical)
                                    isCriticalityChecked = child.IsChecked;
                                else if (childItem.Entity == WorkBasketPriority.NonCritical)
                                    isNonCriticalityChecked = child.IsChecked;
                            }
                        }
                    }

                    // Both checked or neither checked leaves criticality null. Only Critical gives
                    // true, and only NonCritical gives false.
                    if (isCriticalityChecked && isNonCriticalityChecked)
                    {
                        //nothing else needs to be done
                    }
                    else if (isCriticalityChecked)
                    {
                        criticality = true;
                    }
                    else if (isNonCriticalityChecked)
                    {
                        criticality = false;
                    }
                }
            }

            spareForecastRequest.DepartmentIds = null;
            spareForecastRequest.JobTypeIds = jobTypeIds;
            // Responsibility ids come from the panel's own list and are sent only when they are
            // not the full set. For example, 3 of 8 sends three ids, while 8 of 8 sends null.
            spareForecastRequest.ResponsibilityIds = this.SpareForecastSideView != null && this.SpareForecastSideView.ResponsibilityIdList != null && this.SpareForecastSideView.ResponsibilityIdList.Count != this.SpareForecastSideView.TotalResponsibilities ? this.SpareForecastSideView.ResponsibilityIdList : null;
            spareForecastRequest.WorkOrderStatusIds = workOrderStatusIds;
            spareForecastRequest.Criticality = criticality;

            if (SelectedCategoryComponent != null)
            {
                // A node with a system-area id sends that id as TopSystemAreaId and no category.
                // Without one, the node's category id is sent. A parent component id, when
                // present, replaces the node's own component id.
                spareForecastRequest.CategoryId = String.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null;
                spareForecastRequest.ComponentId = SelectedCategoryComponent.ComponentId;
                spareForecastRequest.TopSystemAreaId = SelectedCategoryComponent.SyaId;

                if(!String.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))
                {
                    spareForecastRequest.ComponentId = SelectedCategoryComponent.ParentComponentId;
                }
            }

            // Blank or whitespace-only text sends null, so no text filter is applied.
            spareForecastRequest.PartName = !String.IsNullOrWhiteSpace(PartName) ? PartName : null;
            spareForecastRequest.MakerReferenceNumber = !String.IsNullOrWhiteSpace(MakerReferenceNumber) ? MakerReferenceNumber : null;
            spareForecastRequest.GetAllocatedSpares = GetAllocatedSpares;
            spareForecastRequest.GroupByJob = GroupByJob;
            spareForecastRequest.GroupBySpare = GroupBySpare;

            if (this.SelectedCriticality != null)
            {
                // The enum's key value is converted to a number. 1 sends true and 0 sends false.
                // Any other value leaves PartCriticality at the request's default.
                if (Convert.ToInt16(SelectedCriticality.Value.GetKeyValue()) == 1)
                {
                    spareForecastRequest.PartCriticality = true;
                }
                else if (Convert.ToInt16(SelectedCriticality.Value.GetKeyValue()) == 0)
                {
                    spareForecastRequest.PartCriticality = false;
                }
            }

            // The list is created only when at least one type is selected. Otherwise
            // MlaIdsOperationType keeps its default.
            if (this.OperationalMinimumTypeList != null && this.OperationalMinimumTypeList.Any(x => x.IsSelected))
            {
                spareForecastRequest.MlaIdsOperationType = new List<string>();
                spareForecastRequest.MlaIdsOperationType.AddRange(this.OperationalMinimumTypeList
                    .Where(x => x.IsSelected)
                    .Select(x => x.Symptom.AttributeId)
                    .ToList());
            }

            // Cleared flags are not written at all, so the request's defaults stand for them.
            if (this.RobBelowRequiredQuantity)
            {
                spareForecastRequest.RobBelowRequiredQuantity = true;
            }

            if (this.RobBelowTechnicalMin)
            {
                spareForecastRequest.RobBelowTechnicalMin = true;
            }

            if (this.RobBelowOperationalMin)
            {
                spareForecastRequest.RobBelowOperationalMin = true;
            }

            if (this.RobBelowAllocatedQuantity)
            {
                spareForecastRequest.RobBelowAllocatedQuantity = true;
            }

            if (this.RobBelowConsumptionRate)
            {
                spareForecastRequest.RobBelowConsumptionRate = true;
            }

            if (this.ShowJobAtRisk)
            {
                spareForecastRequest.JobAtRisk = true;
            }

            EvraTo.Contracts.Custom.SpareForecast.SpareForecastSummaryRequest job = spareForecastRequest;

            return job;
        }

        /// <summary>
        /// A node with a component id looks up that component alone. Otherwise the node's category
        /// id is sent as the system area, along with its parent component id. No call is made
        /// without a vessel, or when both ids are blank.
        /// </summary>
        private async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            List<EvraTo.Contracts.Custom.PlannedMaintenance.ComponentHierarchyResponse>? componentHierarchy = null;
            string systemAreaId = null;
            string componentId = null;

            if (this.SelectedCategoryComponent != null)
            {
                if (!String.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId))
                {
                    componentId = this.SelectedCategoryComponent.ComponentId;
                    systemAreaId = null;
                }
                else
                {
                    systemAreaId = this.SelectedCategoryComponent.CategoryId;
                    componentId = this.SelectedCategoryComponent.ParentComponentId;
                }
            }

            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId) && (!String.IsNullOrWhiteSpace(componentId) || !String.IsNullOrWhiteSpace(systemAreaId)))
                {
                    componentHierarchy = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new Common.Model.VesselDetails.GetComponentHierarchyRequest
                    {
                        VesselId = _vesselId,
                        ComponentId = componentId,
                        SystemAreaId = systemAreaId
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // Entries are sorted by Index in descending order before joining. For example, indexes
            // 2, 1 and 0 named A, B and C give the path "A > B > C".
            if (componentHierarchy != null && componentHierarchy.Any())
            {
                ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                ComponentAreaHierarchyList = ComponentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();

                this.SystemAreaPath = String.Join(" > ", componentHierarchy.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());
            }
            else
            {
                // With no hierarchy rows, a node that has a system-area id becomes a one-entry
                // path built from its own name. Any other node gets an empty path and a null list.
                ComponentAreaHierarchyList = null;
                this.SystemAreaPath = String.Empty;

                if(!String.IsNullOrWhiteSpace(this.SelectedCategoryComponent.SyaId))
                {
                    ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>
                    {
                        new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse { Name = this.SelectedCategoryComponent.Name, TopSystemAreaId = this.SelectedCategoryComponent.SyaId }, NavigationContext)
                    };

                    this.SystemAreaPath = this.SelectedCategoryComponent.Name;
                }
            }
        }

        private void NavigatePurchaseBasket()
        {
            if (!String.IsNullOrWhiteSpace(_vesselId))
            {
                // The last argument is null, so the basket opens without a selected item.
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigatePurchaseBasket(this.NavigationContext, _vesselId, null);
            }
        }

        /// <summary>
        /// Messenger handler. A false message is ignored. A true message reloads the count without
        /// awaiting.
        /// </summary>
        private void RefreshPurchaseBasketCount(bool result)
        {
            if (result)
            {
                _ = GetPurchaseBasketCount(this.GetCurrentCancellationToken());
            }

        }

        private bool CanExportSpareForecastSummary(RadGridView dataGrid)
        {
            // Export is allowed only for a grid, and only when the list for the active grouping
            // flag has at least one row. The flags are read directly, not ShowWorkOrders.
            return dataGrid != null && ((this.GroupByJob && this.SpareForecast != null && this.SpareForecast.Any()) || (this.GroupBySpare && PartList != null && PartList.Any()));
        }

        /// <summary>
        /// Switches the culture to the grid's language and asks for a file. On confirmation it
        /// writes the workbook. It then restores the culture, and only when a file was written,
        /// shows a notice and starts the saved file.
        /// </summary>
        private void ExportSpareForecastSummary(RadGridView dataGrid)
        {
            SetCulture(dataGrid);

            IWorkbookFormatProvider provider = new XlsxFormatProvider();

            SaveFileDialog saveFileDialog;
            SaveFileDialog saveFileDialog1 = new SaveFileDialog();
            // The default name uses the short date and the time. The short date's '/' and '\' are
            // not valid in file names and become '-'.
            saveFileDialog1.FileName = string.Format("SpareForecast_{0} {1}-{2}-{3}", DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // String.Format turns the null argument into an empty string. With ".xlsx" as the
            // first supported extension, the filter reads " Excel Files|*.xlsx".
            saveFileDialog1.Filter = string.Format("{0} Excel Files|*{1}", null, provider.SupportedExtensions.First());
            saveFileDialog = saveFileDialog1;

            // Any result other than Cancel writes the file.
            if (saveFileDialog.ShowDialog() != DialogResult.Cancel)
            {
                // The stream is disposed once the workbook has been written.
                using (Stream output = saveFileDialog.OpenFile())
                {
                    Workbook workbook = CreateWorkbook(dataGrid);
                    provider.Export(workbook, output);
                }
            }
            else
            {
                // Clearing the name on cancel makes the check below skip both the notice and the
                // file start.
                saveFileDialog.FileName = string.Empty;
            }

            // The culture is restored whether or not a file was written.
            RestoreCulture();

            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                // The saved path is passed to Process.Start.
                Process.Start(saveFileDialog.FileName);
            }
        }
        private void SetCulture(RadGridView dataGrid)
        {
            // Only grids that respect their localization language switch the culture. Dates
            // written with "{0:d}" during the export then use that language's short date pattern.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                CultureInfo? culture = null;

                culture = dataGrid.Language.GetSpecificCulture();

                // The old culture is recorded only on an actual switch, compared by name and
                // ignoring case. Otherwise RestoreCulture finds nothing to restore.
                if (!String.Equals(Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    _cultureToRestore = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        private void RestoreCulture()
        {
            // The field is cleared after restoring, so a second call does nothing.
            if (_cultureToRestore != null)
            {
                Thread.CurrentThread.CurrentCulture = _cultureToRestore;
                _cultureToRestore = null;
            }
        }

        /// <summary>
        /// Builds a fresh workbook with one sheet, then adds the header block, the column header
        /// row and the data rows. Edits are not recorded in the undo history.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            workbook.History.IsEnabled = false;

            // Only visible bound columns are exported, in display order rather than declaration
            // order.
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            columns.RemoveAll(x => !x.IsVisible);

            // Each helper returns the worksheet that the next step uses. The group descriptor
            // count shifts the grid columns to the right.
            worksheet = worksheet.AddImageHeader(columns.Count);
            worksheet = worksheet.SetWidthOfColumns(grid.GroupDescriptors.Count, columns);
            worksheet = worksheet.SetFormatForColumn(columns);

            // 1 when column headers are shown, 0 otherwise. AddDataRows adds 12, so with headers
            // the first data row is 13, and without headers it is 12, the row the header would
            // have used.
            int startRowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                startRowIndex = 1;
            }

            this.SetHeaderDetail(worksheet, startRowIndex, 0, grid.Items, columns);
            this.AddDataRows(workbook, worksheet, startRowIndex, grid.GroupDescriptors.Count, grid.ItemsSource as IList, columns);

            return workbook;
        }

        /// <summary>
        /// Writes the header texts into fixed row 12, starting at the column after the group
        /// columns. The row height of 30.75 pt is converted to 41 px.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            int startColumnIndex = numberOfGroupDescriptors;

            worksheet.Rows[12].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            CellStyle style = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            style = style.SetGridHeaderRowStyle();

            for (int c = 0; c < columns.Count; c++)
            {
                // The header text is taken from a TextBlock header, from the first TextBlock
                // inside a Grid header, or else from the header's ToString.
                if (columns[c].Header is TextBlock)
                {
                    worksheet.Cells[12, startColumnIndex + c].SetValue((columns[c].Header as TextBlock).Text);
                }
                else if (columns[c].Header is Grid)
                {
                    Grid tx = columns[c].Header as Grid;
                    if (tx != null && tx.Children != null)
                    {
                        TextBlock txBlock = tx.Children.OfType<TextBlock>().FirstOrDefault();
                        if (txBlock != null)
                        {
                            worksheet.Cells[12, startColumnIndex + c].SetValue(txBlock.Text);
                        }
                    }
                }
                else
                {
                    worksheet.Cells[12, startColumnIndex + c].SetValue(columns[c].Header.ToString());
                }

                worksheet.Cells[12, startColumnIndex + c].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Lays out the top block at fixed cells. Row 4 holds the title (columns 0–3) and the
        /// vessel name. Row 5 holds the From and To dates. Row 6 holds "Vessel Details". Rows 7 and
        /// 8 hold the IMO, type, build date and age. Row 10 holds the system area path.
        /// </summary>
        private void SetHeaderDetail(Telerik.Windows.Documents.Spreadsheet.Model.Worksheet worksheet, int startRowIndex, int startColumnIndex, System.Collections.IList items, System.Collections.Generic.IList<GridViewBoundColumnBase> columns)
        {
            worksheet.Rows[4].SetHeight(new Telerik.Windows.Documents.Spreadsheet.Model.RowHeight(PointToPixelConverter(20.75), true));
            // Column widths are given in points and converted to pixels. For example, 80 pt gives
            // about 106.7 px and 100 pt gives about 133.3 px.
            worksheet.Columns[0].SetWidth(new Telerik.Windows.Documents.Spreadsheet.Model.ColumnWidth(PointToPixelConverter(80.0), false));
            worksheet.Columns[0].SetWidth(new Telerik.Windows.Documents.Spreadsheet.Model.ColumnWidth(PointToPixelConverter(80.0), false));
            worksheet.Columns[5].SetWidth(new Telerik.Windows.Documents.Spreadsheet.Model.ColumnWidth(PointToPixelConverter(100.0), false));
            worksheet.Columns[7].SetWidth(new Telerik.Windows.Documents.Spreadsheet.Model.ColumnWidth(PointToPixelConverter(100.0), false));

            int columnCount = columns.Count;

            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].Merge();
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetFontSize(PointToPixelConverter(11.0));
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetValue("SPARE FORECAST");
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Bottom);
            worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, 3)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

            ///vessel name 
            worksheet.Cells[new CellIndex(4, 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(4, 4)].SetFontSize(PointToPixelConverter(10.0));
            worksheet.Cells[new CellIndex(4, 4)].SetValue("Vessel");
            worksheet.Cells[new CellIndex(4, 4)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Bottom);
            worksheet.Cells[new CellIndex(4, 4)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

            //vessel start date 
            worksheet.Cells[new CellIndex(5, 4)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 4)].SetFontSize(PointToPixelConverter(10.0));
            worksheet.Cells[new CellIndex(5, 4)].SetValue("From");
            worksheet.Cells[new CellIndex(5, 4)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Bottom);
            worksheet.Cells[new CellIndex(5, 4)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

            //vessel end date 
            worksheet.Cells[new CellIndex(5, 6)].SetIsBold(true);
            worksheet.Cells[new CellIndex(5, 6)].SetFontSize(PointToPixelConverter(10.0));
            worksheet.Cells[new CellIndex(5, 6)].SetValue("To");
            worksheet.Cells[new CellIndex(5, 6)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Bottom);
            worksheet.Cells[new CellIndex(5, 6)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

            // ship details header start 
            worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, columnCount - 1)].SetBorders(new CellBorders(null, null, null, _borderBlack, null, null, null, null));

            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].Merge();
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].SetIsBold(true);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].SetFontSize(PointToPixelConverter(10.0));
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].SetValue("Vessel Details");
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Bottom);
            worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 9)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

            worksheet.Cells[7, 0].SetIsBold(true);
            worksheet.Cells[7, 0].SetFontSize(PointToPixelConverter(10.0));
            worksheet.Cells[7, 0].SetValue("IMO Number");
            worksheet.Cells[7, 0].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
            worksheet.Cells[7, 0].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

            worksheet.Cells[7, 4].SetIsBold(true);
            worksheet.Cells[7, 4].SetFontSize(PointToPixelConverter(10.0));
            worksheet.Cells[7, 4].SetValue("Type");
            worksheet.Cells[7, 4].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Bottom);
            worksheet.Cells[7, 4].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

            worksheet.Cells[8, 0].SetIsBold(true);
            worksheet.Cells[8, 0].SetFontSize(PointToPixelConverter(10.0));
            worksheet.Cells[8, 0].SetValue("Built");
            worksheet.Cells[8, 0].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
            worksheet.Cells[8, 0].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

            worksheet.Cells[8, 4].SetIsBold(true);
            worksheet.Cells[8, 4].SetFontSize(PointToPixelConverter(10.0));
            worksheet.Cells[8, 4].SetValue("Age");
            worksheet.Cells[8, 4].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
            worksheet.Cells[8, 4].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);


            worksheet.Cells[new CellIndex(8, 0), new CellIndex(8, columnCount - 1)].SetBorders(new Telerik.Windows.Documents.Spreadsheet.Model.CellBorders(null, null, null, _borderBlack, null, null, null, null));

            //header system area 
            worksheet.Cells[10, 0].SetIsBold(true);
            worksheet.Cells[10, 0].SetFontSize(PointToPixelConverter(10.0));
            worksheet.Cells[10, 0].SetValue("System Area");
            worksheet.Cells[10, 0].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
            worksheet.Cells[10, 0].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

            // Null skips the path. An empty string still merges and writes an empty cell.
            if (this.SystemAreaPath != null)
            {
                worksheet.Cells[new CellIndex(10, 1), new CellIndex(10, columnCount-1)].Merge();
                worksheet.Cells[10, 1].SetIsBold(false);
                worksheet.Cells[10, 1].SetFontSize(PointToPixelConverter(8.0));
                worksheet.Cells[10, 1].SetValue(this.SystemAreaPath);
                worksheet.Cells[10, 1].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
                worksheet.Cells[10, 1].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);
            }


            // The "{0:d}" format gives the short date in the current thread culture, which
            // SetCulture may have switched. A null date writes an empty string.
            if (this.SpareForecastSideView != null && this.SpareForecastSideView.Filter != null)
            {
                worksheet.Cells[new CellIndex(5, 5)].SetFontSize(PointToPixelConverter(9.0));
                worksheet.Cells[new CellIndex(5, 5)].SetValue(String.Format("{0:d}", this.SpareForecastSideView.Filter.StartDate));
                worksheet.Cells[new CellIndex(5, 5)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Bottom);
                worksheet.Cells[new CellIndex(5, 5)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(5, 7)].SetFontSize(PointToPixelConverter(9.0));
                worksheet.Cells[new CellIndex(5, 7)].SetValue(String.Format("{0:d}", this.SpareForecastSideView.Filter.EndDate));
                worksheet.Cells[new CellIndex(5, 7)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Bottom);
                worksheet.Cells[new CellIndex(5, 7)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);
            }

            // Every vessel value cell is written only when the header detail has loaded. The inner
            // null checks repeat this outer check.
            if (this.VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {

                //Name
                worksheet.Cells[new CellIndex(4, 5), new CellIndex(4,columnCount-1)].Merge();
                worksheet.Cells[new CellIndex(4, 5)].SetFontSize(PointToPixelConverter(9.0));
                worksheet.Cells[new CellIndex(4, 5)].SetValue(this._vesselHeaderDetail.VesselDetail.Name);
                worksheet.Cells[new CellIndex(4, 5)].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Bottom);
                worksheet.Cells[new CellIndex(4, 5)].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(7, 1), new CellIndex(7, 2)].Merge();
                worksheet.Cells[7, 1].SetIsBold(false);
                worksheet.Cells[7, 1].SetFontSize(PointToPixelConverter(10.0));
                worksheet.Cells[7, 1].SetValue(_vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? this._vesselHeaderDetail.VesselDetail.Imo : "");
                worksheet.Cells[7, 1].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
                worksheet.Cells[7, 1].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(7, 5), new CellIndex(7, 6)].Merge();
                worksheet.Cells[7, 5].SetIsBold(false);
                worksheet.Cells[7, 5].SetFontSize(PointToPixelConverter(10.0));
                worksheet.Cells[7, 5].SetValue(_vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? this._vesselHeaderDetail.VesselDetail.Type : "");
                worksheet.Cells[7, 5].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Bottom);
                worksheet.Cells[7, 5].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

                worksheet.Cells[new CellIndex(8, 1), new CellIndex(8, 2)].Merge();
                worksheet.Cells[8, 1].SetIsBold(false);
                worksheet.Cells[8, 1].SetFontSize(PointToPixelConverter(10.0));
                worksheet.Cells[8, 1].SetValue(_vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? String.Format("{0:d}", this._vesselHeaderDetail.VesselDetail.VesselBuiltDate) : "");
                worksheet.Cells[8, 1].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
                worksheet.Cells[8, 1].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);

                worksheet.Cells[8, 5].SetIsBold(false);
                worksheet.Cells[8, 5].SetFontSize(PointToPixelConverter(10.0));
                // The age is written as a number followed by " years", for example "12 years".
                worksheet.Cells[8, 5].SetValue(_vesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? this._vesselHeaderDetail.VesselDetail.VesselAge.ToString() + " years" : "");
                worksheet.Cells[8, 5].SetVerticalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadVerticalAlignment.Top);
                worksheet.Cells[8, 5].SetHorizontalAlignment(Telerik.Windows.Documents.Spreadsheet.Model.RadHorizontalAlignment.Center);
            }
        }

        /// <summary>
        /// Writes one sheet row per item and one cell per column, offset by the group column count.
        /// A null items list writes nothing, including when ItemsSource is not an IList. Every cell
        /// gets the data style, even when its value is null.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            CellStyle style = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            style = style.SetGridDataRowStyle();

            if (items != null)
            {
                for (int i = 0; i < items.Count; i++)
                {
                    // Heights are set on rows 13 and after, whether or not a header row shifted
                    // the data.
                    worksheet.Rows[13 + i].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                    for (int k = 0; k < columns.Count; k++)
                    {
                        object cellValue = columns[k].GetValueForItem(items[i]);
                        // The data row is startRowIndex plus i plus 12. For example, with headers,
                        // item 0 lands on row 13.
                        int row = startRowIndex + i + 12;
                        int column = startColumnIndex + k;

                        if (cellValue != null)
                        {
                            // A boxed DateTime matches this test and is written as a short date.
                            // Every other value is written through ToString.
                            if (cellValue is DateTime?)
                            {
                                worksheet.Cells[row, column].SetValue(String.Format("{0:d}", cellValue));
                            }
                            else
                            {
                                worksheet.Cells[row, column].SetValue(cellValue.ToString());
                            }
                        }

                        worksheet.Cells[row, column].SetStyleName("GridDataRowStyle");
                    }
                }
            }
        }

        /// <summary>
        /// Converts points to pixels at 72 points and 96 pixels per inch, so pixels equal points
        /// divided by 0.75. For example, 30.75 pt gives 41 px.
        /// </summary>
        double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// Requests statistics for the vessel over the filter range, trimmed the same way as the
        /// search dates. A blank vessel id, a cancellation or no rows all leave an empty
        /// collection.
        /// </summary>
        private async Task GetSpareForecastStatistic(CancellationToken cancelToken)
        {

            EvraTo.Contracts.Custom.SpareForecast.SpareForecastStatisticRequest request = new EvraTo.Contracts.Custom.SpareForecast.SpareForecastStatisticRequest
            {
                VesselId = _vesselId
            };

            if (this.SpareForecastSideView.Filter != null)
            {
                request.FromDate = new DateTime(this.SpareForecastSideView.Filter.StartDate.Value.Year, this.SpareForecastSideView.Filter.StartDate.Value.Month, this.SpareForecastSideView.Filter.StartDate.Value.Day,
                        0, 0, 0, DateTimeKind.Unspecified);
                request.ToDate = new DateTime(this.SpareForecastSideView.Filter.EndDate.Value.Year, this.SpareForecastSideView.Filter.EndDate.Value.Month, this.SpareForecastSideView.Filter.EndDate.Value.Day,
                    23, 59, 59, DateTimeKind.Unspecified);
            }

            List<Contracts.Custom.SpareForecast.SpareForecastStatistic>? statistics = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(_vesselId))
                {
                    statistics = await this.VMService.DataService.VesselPMSService.GetSpareForecastStatistic(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            if (statistics != null && statistics.Any())
            {
                this.Statistic = new SpecialisedObservableCollection<SpareForecastStatisticViewModel>(this.NavigationContext, statistics.Select(x => new SpareForecastStatisticViewModel(x, NavigationContext)));
            }
            else
            {
                this.Statistic = new SpecialisedObservableCollection<SpareForecastStatisticViewModel>(this.NavigationContext);
            }
        }

        /// <summary>
        /// Matches the label against Required, Technical, Operational, Allocated and Consumption in
        /// that order, and the first match wins. A label containing both "Operational" and
        /// "Required" therefore sets only the Required flag. The side panel is then reset, the tree
        /// root is selected and one search runs.
        /// </summary>
        private void FilterListing(string statisticLabel)
        {
            if (!String.IsNullOrWhiteSpace(statisticLabel))
            {
                if (statisticLabel.Contains("Required"))
                {
                    this.RobBelowRequiredQuantity = true;
                    this.RobBelowTechnicalMin = false;
                    this.RobBelowOperationalMin = false;
                    this.RobBelowAllocatedQuantity = false;
                    this.RobBelowConsumptionRate = false;
                    this.ShowJobAtRisk = false;
                }
                else if (statisticLabel.Contains("Technical"))
                {
                    this.RobBelowRequiredQuantity = false;
                    this.RobBelowTechnicalMin = true;
                    this.RobBelowOperationalMin = false;
                    this.RobBelowAllocatedQuantity = false;
                    this.RobBelowConsumptionRate = false;
                    this.ShowJobAtRisk = false;
                }
                else if (statisticLabel.Contains("Operational"))
                {
                    this.RobBelowRequiredQuantity = false;
                    this.RobBelowTechnicalMin = false;
                    this.RobBelowOperationalMin = true;
                    this.RobBelowAllocatedQuantity = false;
                    this.RobBelowConsumptionRate = false;
                    this.ShowJobAtRisk = false;
                }
                else if (statisticLabel.Contains("Allocated"))
                {
                    this.RobBelowRequiredQuantity = false;
                    this.RobBelowTechnicalMin = false;
                    this.RobBelowOperationalMin = false;
                    this.RobBelowAllocatedQuantity = true;
                    this.RobBelowConsumptionRate = false;
                    this.ShowJobAtRisk = false;
                }
                else if (statisticLabel.Contains("Consumption"))
                {
                    this.RobBelowRequiredQuantity = false;
                    this.RobBelowTechnicalMin = false;
                    this.RobBelowOperationalMin = false;
                    this.RobBelowAllocatedQuantity = false;
                    this.RobBelowConsumptionRate = true;
                    this.ShowJobAtRisk = false;
                }

                if (this.SpareForecastSideView != null)
                {
                    // Panel filters are reset so that the statistic's filter alone decides the
                    // rows.
                    this.SpareForecastSideView.ResetFilters();
                }

                if (this.CategoryComponent != null)
                {
                    // The field is set directly and the change raised by hand, bypassing the
                    // setter. The setter would also start GetChildComponents, so the only list
                    // load comes from the search below.
                    this._selectedCategoryComponent = this.CategoryComponent.FirstOrDefault();
                    RaisePropertyChanged(() => this.SelectedCategoryComponent);
                }

                this.SearchSpareForecastSummary();

            }
        }

        private void NavigatePurchaseBasketOnRequestedQuantity(SpareForecastSummaryDetailViewModel selectedItem)
        {
            if (selectedItem != null && !String.IsNullOrWhiteSpace(_vesselId))
            {
                // The clicked row's basket pointer id positions the basket screen.
                this.VMService.ModuleNavigationService.PlannedMaintenance.NavigatePurchaseBasket(this.NavigationContext, _vesselId, selectedItem.Entity.PurchaseBasketPtrId);
            }
        }


        /// <summary>
        /// Checking if the selected spare tree is the new Sys area component tree.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            // Uses the vesselId argument rather than the field, so the caller decides which vessel
            // is checked.
            List<VesselSpecificAttribute>? vesselSpecificAttribute = null;

            this.AddIsBusy();

            List<VesselSpecificAttributeType> vesselSpecificAttributeType = new List<VesselSpecificAttributeType>()
            {
                VesselSpecificAttributeType.PmsJobTreeWithComponentHierarchy
            };
           
            try
            {
                if (!String.IsNullOrWhiteSpace(vesselId))
                {
                    vesselSpecificAttribute = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = vesselId,
                        AttributeType = vesselSpecificAttributeType
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // The flag takes the attribute's ValueBit when the attribute is present and set. A
            // missing row, a null bit, a blank id or a cancellation all give false.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PmsJobTreeWithComponentHierarchy)))
            {
                VesselSpecificAttribute? specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(VesselSpecificAttributeType.PmsJobTreeWithComponentHierarchy));

                if(specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }

        /// <summary>
        /// Fetches the operational minimum lookup. Unlike the other loaders, it does not depend on
        /// _vesselId.
        /// </summary>
        private async Task GetSpareOperationTypes(CancellationToken cancelToken)
        {
            MaintenanceAttributeDetailRequest request = new MaintenanceAttributeDetailRequest
            {
                LookupCodes = new List<string>
                {
                    MaintenanceAttributeLookupCode.OperationalMinimumType.GetKeyValue()
                }
            };

            List<MaintenanceAttributeLookup>? result = null;
            this.AddIsBusy();
            try
            {
                result = await this.VMService.DataService.SSMarineAPI.GetMaintenanceAttributeDetail(request, cancelToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // An empty or cancelled result keeps the existing list. Otherwise each entry is
            // wrapped, sorted by AttributeId and hooked to the selection callback.
            if(result != null && result.Any())
            {
                OperationalMinimumTypeList = new SpecialisedObservableCollection<SymptomsWrapper<MaintenanceAttributeLookup>>(NavigationContext, result.Select(x => new SymptomsWrapper<MaintenanceAttributeLookup> { Symptom = x, OnSelected = OnSelectedOperationalImpactChanged }).OrderBy(x => x.Symptom.AttributeId));
            }
        }

        /// <summary>
        /// Selection callback of each operational type. It re-evaluates the commands and stores the
        /// number of selected entries, for example 2 of 5 gives 2.
        /// </summary>
        private void OnSelectedOperationalImpactChanged()
        {
            this.RaiseCommandChanges();

            if(OperationalMinimumTypeList != null)
            {
                OperationalMinimumTypeList.SelectedItemCount = OperationalMinimumTypeList.Where(s => s.IsSelected).Count();
            }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Removes the messenger registration with the same token and handler, cleans up each child
        /// view model and clears its field. It drops the cached commands, so a later read of a
        /// command property builds a new one. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<bool>(this, "RefreshPurchaseBasketCountToken", RefreshPurchaseBasketCount);

            if (_spareForecast != null)
            {
                _spareForecast.Cleanup();
                _spareForecast = null;
            }

            if (_partList != null)
            {
                _partList.Cleanup();
                _partList = null;
            }

            if (_categoryComponent != null)
            {
                _categoryComponent.Cleanup();
                _categoryComponent = null;
            }

            if (_selectedCategoryComponent != null)
            {
                _selectedCategoryComponent.Cleanup();
                _selectedCategoryComponent = null;
            }

            if (_spareForecastSideView != null)
            {
                _spareForecastSideView.Cleanup();
                _spareForecastSideView = null;
            }

            // The criticality list holds only enum values, so clearing and releasing it is enough.
            if (_criticality != null)
            {
                _criticality.Clear();
                _criticality = null;
            }

            if (_selectedCriticality != null)
            {
                _selectedCriticality = null;
            }

            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            if (_param != null)
            {
                _param = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }

            if (_componentAreaHierarchyList != null)
            {
                _componentAreaHierarchyList.Clear();
                _componentAreaHierarchyList = null;
            }

            if (_statistic != null)
            {
                _statistic.Cleanup();
                _statistic = null;
            }

            if (_spareSideDetail != null)
            {
                _spareSideDetail.Cleanup();
                _spareSideDetail = null;
            }

            this._searchCommand = null;
            this._clearCommand = null;
            this._exportSpareForecastSummaryCommand = null;
            this._navigatePurchaseBasketCommand = null;
            this._filterCommand = null;
            this._navigateToPurchaseBasket = null;

            base.Cleanup();
        }
        #endregion
    }
}
