/*
 * Runs the spare parts page for one vessel. A side filter picks the vessel, a category and
 * component tree narrows the scope, and a scrolling spare list, a details panel, ribbon menus,
 * report exports and basket badges are built on top of that selection. RefreshAsync settles the
 * vessel and spare filter from the navigation parameter and hands them to the side filter, whose
 * apply action calls GetVesselData. GetVesselData loads the header, position, attributes and
 * counts, rebuilds the tree with a single vessel root and selects that root. Selecting any tree
 * node runs GetChildComponents, which fetches the node's subtree, hierarchy path and catalogue ids
 * on one shared token and then reloads the spare list. The commands read SelectedVessel,
 * SelectedCategoryComponent and the list's selection, RaiseCommandChanges re-queries them whenever
 * those change, and Cleanup unregisters the messenger tokens and list events before it releases
 * the child view models.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.Framework.Resource.Language.Common;
using EvraTo.Framework.Resource.Module.PlannedMaintenance.Language;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;
using ReportMaster = EvraTo.DataServices.Shared.Enumerations.Purchasing.ReportMaster;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    /// <summary>
    /// SparesViewModel
    /// </summary>
    public class SparesViewModel : BaseNavigationViewModel
    {

        #region Field 

        /// <summary>
        /// Entries of the reporting lookup loaded by CreateReportGroup. The list is replaced on
        /// each load, and only the critical listing title is read from it.
        /// </summary>
        private List<Lookup> _reportsName = new List<Lookup>();
        /// <summary>
        /// Title used for the critical listing menu item, its export dialog and the exported file
        /// name. It stays null until CreateReportGroup has run once. After that it holds either the
        /// lookup's long description or the default title.
        /// </summary>
        private string _criticalSpareListReportName;
        /// <summary>
        /// Vessel id resolved in vessel view, either from the navigation parameter for a daughter
        /// craft or from the module's vessel details. RefreshAsync is the only place that writes
        /// it.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Spare search filter carried in by navigation. When set, GetVesselDataAsync uses its ROB
        /// and criticality flags to open the list already filtered, as a landing page would.
        /// </summary>
        private SearchSparePartRequest _spareRequest;
        /// <summary>
        /// Inventory row to target on the landing-page load. It is written only outside vessel
        /// view, and it is null when the parameter carries a blank id.
        /// </summary>
        private string _vesInventoryId;
        /// <summary>
        /// Manage Location menu item created by GetActions. Its Count and ShowCount carry the
        /// unmapped-location badge, and the count methods leave it alone while it is null.
        /// </summary>
        private MenuItem _mapLocation;
        /// <summary>
        /// Top-level hierarchy template id for the current vessel, read by
        /// GetVesselSpecificAttributes. It is sent with every tree request and to the category and
        /// system-area pick dialogs.
        /// </summary>
        private string _hierarchyTemplateId;
        /// <summary>
        /// Landing Basket menu item kept so that GetLandingBasketCount can set its badge without
        /// rebuilding the requisition group.
        /// </summary>
        private MenuItem _landingBasketMenu;
        /// <summary>
        /// Per-vessel tree-version flag set by CheckNewSysteamAreaComponentTreeApplicable and
        /// copied into each tree refresh request. It is false unless the vessel attribute carries a
        /// true bit value.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;
        /// <summary>
        /// Last transformed navigation parameter. RefreshAsync keeps it across calls that pass no
        /// parameter, so a plain refresh reopens the same vessel and filter.
        /// </summary>
        private PMSNavigationParameter _navigationParameters;
        /// <summary>
        /// Request id of the most recent bulk import. Queue responses that carry any other id are
        /// ignored by OnSpareBulkImportResponse.
        /// </summary>
        private string _bulkSpareImportRequestId;
        /// <summary>
        /// Limits failure alerts to one per bulk import. NavigateBulkImport resets it, and it is
        /// set as soon as one alert has been shown.
        /// </summary>
        private bool _bulkSpareImportFailureMessageDisplayed;
        private string _userId;
        /// <summary>
        /// Breadcrumb of the selected node's hierarchy, joined with " &gt; ". It is also sent to
        /// the listing reports as their system area parameter.
        /// </summary>
        private string _systemAreaPath;
        /// <summary>
        /// Export progress indicator. It is non-null only between CreateProgess and CleanupProgess,
        /// and concurrent exports share one instance.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Number of items in the purchase basket for the current vessel, filled by
        /// GetPurchaseBasketCount and copied onto the Purchase Basket badge.
        /// </summary>
        private int _purchaseBasketCount;
        /// <summary>
        /// Scrolling spare list. It is created on the first vessel load in GetVesselDataAsync and
        /// reused for later vessels, and most can-execute checks treat null as nothing selected.
        /// </summary>
        private SparesDetailsScrollCollection _spareDetailsList;
        /// <summary>
        /// Row context menu. RefreshAsync rebuilds it on every visit, so permission changes and a
        /// new details panel are picked up.
        /// </summary>
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// Context operations bound to the view. The constructor fills it with the single Add
        /// Spares entry.
        /// </summary>
        private SpecialisedObservableCollection<MenuItem> _contextOperations;
        /// <summary>
        /// Summary statistic tiles. GetSpareListingStatistic replaces the whole collection each
        /// time rather than editing it in place.
        /// </summary>
        private SpecialisedObservableCollection<SpareSummaryStatResponseViewModel> _sparesStatusList;
        /// <summary>
        /// Toggled by AdvancedFiltersCommand to show or hide the advanced search panel.
        /// </summary>
        private bool _isAdvancedSearch;
        /// <summary>
        /// Details panel for the current spare. Initialise creates it, RaiseCommandChanges enables
        /// it for a single selection, and OnSelectedVesselChanged keeps its vessel in step.
        /// </summary>
        private SparesDetailsViewModel _spareDetailsView;
        /// <summary>
        /// Lazily built requisition ribbon group.
        /// </summary>
        private MenuItem _requisitionActions;
        /// <summary>
        /// Lazily built catalogue ribbon group. It is empty in vessel view.
        /// </summary>
        private MenuItem _catalogueActions;
        /// <summary>
        /// Purchase Basket menu item kept so that count refreshes can update its badge.
        /// </summary>
        private MenuItem _purchaseBasket;
        /// <summary>
        /// Next-position panel model, rebuilt by GetVesselPosition on each vessel load.
        /// </summary>
        private VesselPostionViewModel _vesselNextPosition;
        /// <summary>
        /// Side filter that owns the vessel choice. Its apply action drives the whole vessel load.
        /// </summary>
        private SideFilterViewModel _sideFilterView;
        /// <summary>
        /// Current vessel. RefreshAsync writes this field directly to avoid the setter's side
        /// effects, while GetVesselDataAsync and Cleanup go through the property so that the
        /// details panel and commands follow the change.
        /// </summary>
        private UserMenuItem _selectedVessel;
        /// <summary>
        /// Tree roots. After each vessel load this holds one root named after the vessel, or no
        /// root when no vessel is selected.
        /// </summary>
        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        /// <summary>
        /// Selected tree node. FilterListing writes this field directly so that the setter's reload
        /// does not run.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        /// <summary>
        /// Hierarchy of the selected node ordered from the top down. It is handed to the add, edit,
        /// bulk import and inventory update dialogs.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _componentAreaHierarchyList;
        /// <summary>
        /// Lazily built actions ribbon group. Its permissions are checked once, when it is first
        /// built.
        /// </summary>
        private MenuItem _actions;
        /// <summary>
        /// Reports ribbon group, replaced by CreateReportGroup on every refresh.
        /// </summary>
        private MenuItem _reportsGroup;
        /// <summary>
        /// Vessel header model, created once and re-pointed at each new vessel.
        /// </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        /// <summary>
        /// The system area tree panel starts open.
        /// </summary>
        private bool _isSystemAreaTreeOpen = true;
        /// <summary>
        /// Landing basket count. Only GetLandingBasketCount writes it, and it writes the field
        /// directly.
        /// </summary>
        private int _landingBasketCount;
        /// <summary>
        /// Sentinel value panel model. It is left unchanged in vessel view because
        /// GetVesselSentinelValue returns early there.
        /// </summary>
        private VesselSentinelValueViewModel _vesselSentinelValue;
        /// <summary>
        /// Lazily built search ribbon group. It can stay null when the user lacks the global search
        /// permission.
        /// </summary>
        private MenuItem _searchActions;

        #endregion Field

        #region Property

        /// <summary>
        /// Breadcrumb shown above the list and passed to the listing reports.
        /// GetComponentAreaHierarcyPath sets it on every node change.
        /// </summary>
        public string SystemAreaPath
        {
            get { return _systemAreaPath; }
            set { Set(() => SystemAreaPath, ref _systemAreaPath, value); }
        }

        /// <summary>
        /// Bound to the export progress display. CreateProgess and CleanupProgess are the only code
        /// that swaps it.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public int PurchaseBasketCount
        {
            get { return _purchaseBasketCount; }
            set
            {
                // Set returns true only when the value actually changed, so the dependent
                // visibility flag is raised only then.
                if (Set(() => PurchaseBasketCount, ref _purchaseBasketCount, value))
                {
                    RaisePropertyChanged(() => IsShowPurchaseBasketCount);
                }
            }
        }

        /// <summary>
        /// This is computed and has no backing field, so it relies on the PurchaseBasketCount
        /// setter to announce its changes.
        /// </summary>
        public bool IsShowPurchaseBasketCount { get { return PurchaseBasketCount > 0; } }

        /// <summary>
        /// Spare list bound to the grid. The setter runs only on creation and in Cleanup, and
        /// filter and reload changes happen inside the collection.
        /// </summary>
        public SparesDetailsScrollCollection SpareDetailsList
        {
            get { return _spareDetailsList; }
            set { Set(() => SpareDetailsList, ref _spareDetailsList, value); }
        }

        /// <summary>
        /// Read-only. RefreshAsync replaces the backing list and raises the change by hand, because
        /// there is no setter to do it.
        /// </summary>
        public List<MenuItem> ContextMenu
        {
            get { return this._contextMenu; }
        }

        /// <summary>
        /// Operations list bound to the view, holding the Add Spares entry.
        /// </summary>
        public SpecialisedObservableCollection<MenuItem> ContextOperations
        {
            get { return _contextOperations; }
            set { Set(() => ContextOperations, ref _contextOperations, value); }
        }

        /// <summary>
        /// Statistic tiles bound to the summary strip. Clicking a tile runs FilterCommand with that
        /// tile's label.
        /// </summary>
        public SpecialisedObservableCollection<SpareSummaryStatResponseViewModel> SparesStatusList
        {
            get { return _sparesStatusList; }
            set { Set(() => SparesStatusList, ref _sparesStatusList, value); }
        }

        /// <summary>
        /// Shows or hides the advanced search panel.
        /// </summary>
        public bool IsAdvancedSearch
        {
            get { return _isAdvancedSearch; }
            set { Set(() => IsAdvancedSearch, ref _isAdvancedSearch, value); }
        }

        /// <summary>
        /// Details panel. It is null before Initialise and after Cleanup, and most code checks for
        /// that.
        /// </summary>
        public SparesDetailsViewModel SpareDetailsView
        {
            get { return _spareDetailsView; }
            set { Set(() => SpareDetailsView, ref _spareDetailsView, value); }
        }

        public MenuItem RequisitionActions
        {
            // The group is built on first read. GetRequisitionActions also stores the two basket
            // items in fields, and their badges start from the counts known at that moment.
            get { return _requisitionActions ?? (_requisitionActions = GetRequisitionActions()); }
        }

        public MenuItem CatalogueActions
        {
            // The group is built on first read, so IsVesselView is checked only once, at that
            // time.
            get { return _catalogueActions ?? (_catalogueActions = GetCatalogueActions()); }
        }

        /// <summary>
        /// Next-position panel. GetVesselPosition cleans up the previous model before it assigns a
        /// new one.
        /// </summary>
        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }

        /// <summary>
        /// Side filter. RefreshAsync creates it on the first visit, and Cleanup nulls it.
        /// </summary>
        public SideFilterViewModel SideFilterView
        {
            get { return _sideFilterView; }
            set { Set(() => SideFilterView, ref _sideFilterView, value); }
        }

        /// <summary>
        /// Current vessel. Assigning it through the property pushes the vessel into the details
        /// panel and re-queries every command.
        /// </summary>
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    // This runs only when Set reports a change, so assigning the vessel that is
                    // already selected does nothing.
                    OnSelectedVesselChanged();
                }
            }
        }

        /// <summary>
        /// Tree roots bound to the system area tree. GetVesselDataAsync clears and refills them on
        /// each vessel load.
        /// </summary>
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        /// <summary>
        /// Tree selection that scopes the spare list, the reports and most commands. Both a user
        /// click and GetVesselDataAsync's root selection go through this setter.
        /// </summary>
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    // The returned task is not awaited. The property setter returns at once while
                    // the tree, hierarchy path, catalogue ids and spare list load in the
                    // background.
                    GetChildComponents();
                }
            }
        }

        /// <summary>
        /// Hierarchy of the selected node. It is null when the hierarchy call returns nothing, and
        /// a single entry for a top-level system area node.
        /// </summary>
        public List<ComponentHierarchyResponseViewModel> ComponentAreaHierarchyList
        {
            get { return _componentAreaHierarchyList; }
            set { Set(() => ComponentAreaHierarchyList, ref _componentAreaHierarchyList, value); }
        }

        public MenuItem Actions
        {
            // The group is built on first read, and the permission checks inside GetActions are
            // not repeated later.
            get { return _actions ?? (_actions = GetActions()); }
        }

        /// <summary>
        /// Reports ribbon group. CreateReportGroup assigns a freshly built group on each refresh.
        /// </summary>
        public MenuItem ReportsGroup
        {
            get { return _reportsGroup; }
            set { Set(() => ReportsGroup, ref _reportsGroup, value); }
        }

        /// <summary>
        /// Vessel header. Its VesselId gates CreateRequisition and ManageLocations, so those stay
        /// disabled until the header has been loaded.
        /// </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// Bound to the open state of the system area tree panel. It starts open.
        /// </summary>
        public bool IsSystemAreaTreeOpen
        {
            get
            {
                return _isSystemAreaTreeOpen;
            }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        /// <summary>
        /// No setter exists, so a change to the landing basket count does not notify the view
        /// through this property.
        /// </summary>
        public int LandingBasketCount
        {
            get
            {
                // This returns the field that GetLandingBasketCount writes directly.
                return _landingBasketCount;
            }
        }

        /// <summary>
        /// Computed from the count. Because the count raises no change, the view relies on the menu
        /// badge instead.
        /// </summary>
        public bool IsShowLandingBasketCount { get { return LandingBasketCount > 0; } }

        /// <summary>
        /// Sentinel value panel, rebuilt for each vessel outside vessel view.
        /// </summary>
        public VesselSentinelValueViewModel VesselSentinelValue
        {
            get { return _vesselSentinelValue; }
            set { Set(() => VesselSentinelValue, ref _vesselSentinelValue, value); }
        }

        public MenuItem SearchActions
        {
            // When GetSearchActions returns null, the field stays null, so every read of this
            // property calls it again and re-checks the permission.
            get { return _searchActions ?? (_searchActions = GetSearchActions()); }
        }

        #endregion

        #region Command

        /// <summary>
        /// Each command below is created on first read and paired with its can-execute check.
        /// RaiseCommandChanges asks them to re-query that check when the vessel, node or selection
        /// changes.
        /// </summary>
        private RelayCommand _editCommand;
        public RelayCommand EditCommand
        {
            get
            {
                // Editing opens the add-or-edit form for the current row. CanEditSpares also
                // checks the edit permission.
                return this._editCommand ?? (this._editCommand = new RelayCommand(
                    this.EditSpares, this.CanEditSpares));
            }
        }

        private RelayCommand _viewSpareCommand;
        public RelayCommand ViewSpareCommand
        {
            get
            {
                // Viewing opens the same form as editing, without a permission check.
                return this._viewSpareCommand ?? (this._viewSpareCommand = new RelayCommand(
                    this.ViewSpares, this.CanViewSpares));
            }
        }

        private RelayCommand _addToPurchaseBasketCommand;
        public RelayCommand AddToPurchaseBasketCommand
        {
            get
            {
                // Enabled as soon as at least one row is checked.
                return this._addToPurchaseBasketCommand ?? (this._addToPurchaseBasketCommand = new RelayCommand(
                    this.NavigateAddToPurchaseDialog, this.CanNavigateAddToPurchaseDialog));
            }
        }

        private RelayCommand _manageLocationCommand;
        public RelayCommand ManageLocationCommand
        {
            get
            {
                // Enabled once the vessel header has a vessel id.
                return this._manageLocationCommand ?? (this._manageLocationCommand = new RelayCommand(
                    this.ManageLocations, this.CanManageLocations));
            }
        }

        private RelayCommand _navigateInventoryUpdateByLocationCommand;
        public RelayCommand NavigateInventoryUpdateByLocationCommand
        {
            get
            {
                // Always enabled. The vessel check happens when the command runs.
                return this._navigateInventoryUpdateByLocationCommand ?? (this._navigateInventoryUpdateByLocationCommand = new RelayCommand(
                    this.NavigateInventoryUpdateByLocation, this.CanNavigateInventoryUpdateByLocation));
            }
        }

        private RelayCommand _addCommand;
        public RelayCommand AddCommand
        {
            get
            {
                // This is the command behind the Add Spares entry in ContextOperations.
                return this._addCommand ?? (this._addCommand = new RelayCommand(
                    this.AddSpares, this.CanAddSpares));
            }
        }

        private RelayCommand _advancedFiltersCommand;
        public RelayCommand AdvancedFiltersCommand
        {
            get
            {
                // This command has no can-execute check, so it is always enabled. Each run flips
                // the advanced search panel.
                return this._advancedFiltersCommand ?? (this._advancedFiltersCommand = new RelayCommand(
                    () => this.IsAdvancedSearch = !this.IsAdvancedSearch));
            }
        }

        private RelayCommand _bulkImportCommand;
        public RelayCommand BulkImportCommand
        {
            get
            {
                // Enabled whenever a tree node is selected. NavigateBulkImport then picks the
                // dialog from the node type.
                return this._bulkImportCommand ?? (this._bulkImportCommand = new RelayCommand(
                    this.NavigateBulkImport, this.CanNavigateBulkImport));
            }
        }

        private RelayCommand _importCommand;
        public RelayCommand ImportCommand
        {
            get
            {
                // Enabled only on component nodes.
                return this._importCommand ?? (this._importCommand = new RelayCommand(
                    this.Import, this.CanImport));
            }
        }

        private RelayCommand _downloadTemplateCommand;
        public RelayCommand DownloadTemplateCommand
        {
            get
            {
                return this._downloadTemplateCommand ?? (this._downloadTemplateCommand = new RelayCommand(
                    this.DownloadTemplate));
            }
        }

        private RelayCommand _navigateInventoryUpdateByComponentCommand;
        public RelayCommand NavigateInventoryUpdateByComponentCommand
        {
            get
            {
                // This is wrapped in a lambda with no can-execute check. The method itself alerts
                // when no vessel is selected.
                return this._navigateInventoryUpdateByComponentCommand ?? (this._navigateInventoryUpdateByComponentCommand = new RelayCommand(
                    () => this.NavigateInventoryUpdateByComponent()));
            }
        }

        private RelayCommand _moveSparesCommand;
        public RelayCommand MoveSparesCommand
        {
            get
            {
                // Always enabled. MoveSpares alerts when no vessel is selected.
                return this._moveSparesCommand ?? (this._moveSparesCommand = new RelayCommand(
                    this.MoveSpares, this.CanMoveSpares));
            }
        }

        private RelayCommand _downloadInventoryValueReportCommand;
        public RelayCommand DownloadInventoryValueReportCommand
        {
            get
            {
                // Always enabled. It opens a PDF bundled with the module rather than a generated
                // report.
                return this._downloadInventoryValueReportCommand ?? (this._downloadInventoryValueReportCommand = new RelayCommand(
                    () => this.DownloadInventoryValueReport()));
            }
        }

        private RelayCommand _navigatePurchaseBasketCommand;
        public RelayCommand NavigatePurchaseBasketCommand
        {
            get
            {
                // Always enabled. NavigatePurchaseBasket does nothing without a vessel.
                return this._navigatePurchaseBasketCommand ?? (this._navigatePurchaseBasketCommand = new RelayCommand(
                    () => this.NavigatePurchaseBasket()));
            }
        }

        public RelayCommand _inventoryByLocationCommand;
        public RelayCommand InventoryByLocationCommand
        {
            get
            {
                // Enabled with any selected vessel.
                return this._inventoryByLocationCommand ?? (this._inventoryByLocationCommand = new RelayCommand(
                    this.NavigateInventoryByLocation, this.CanNavigateInventoryByLocation));
            }
        }

        public RelayCommand _inventoryByComponentCommand;
        public RelayCommand InventoryByComponentCommand
        {
            get
            {
                // Enabled with any selected vessel. The component is added only when a component
                // node is selected.
                return this._inventoryByComponentCommand ?? (this._inventoryByComponentCommand = new RelayCommand(
                    this.NavigateInventoryByComponentReport, this.CanNavigateInventoryByComponentReport));
            }
        }

        private RelayCommand _inventoryValueReportCommand;
        public RelayCommand InventoryValueReportCommand
        {
            get
            {
                // Enabled with any selected vessel.
                return this._inventoryValueReportCommand ?? (this._inventoryValueReportCommand = new RelayCommand(
                    this.PrintInventoryValueReport, this.CanPrintInventoryValueReport));
            }
        }

        private RelayCommand _createRequisitionCommand;
        public RelayCommand CreateRequisitionCommand
        {
            get
            {
                // Enabled once the vessel header has a vessel id and a tree node is selected.
                return this._createRequisitionCommand ?? (this._createRequisitionCommand = new RelayCommand(
                    this.CreateRequisition, this.CanCreateRequisition));
            }
        }

        private RelayCommand _spareListingReportCommand;
        public RelayCommand SpareListingReportCommand
        {
            get
            {
                // These report commands all require a vessel with a non-blank identifier.
                return this._spareListingReportCommand ?? (this._spareListingReportCommand = new RelayCommand(
                    this.SpareListingReport, this.CanSpareListingReport));
            }
        }

        private RelayCommand _spareBarcodeReportCommand;
        public RelayCommand SpareBarcodeReportCommand
        {
            get
            {
                return this._spareBarcodeReportCommand ?? (this._spareBarcodeReportCommand = new RelayCommand(
                    this.SpareBarcodeReport, this.CanSpareBarcodeReport));
            }
        }

        private RelayCommand _spareLabelReportCommand;
        public RelayCommand SpareLabelReportCommand
        {
            get
            {
                return this._spareLabelReportCommand ?? (this._spareLabelReportCommand = new RelayCommand(
                    this.SpareLabelReport, this.CanSpareLabelReport));
            }
        }

        private RelayCommand _criticalSpareListingReportCommand;
        public RelayCommand CriticalSpareListingReportCommand
        {
            get
            {
                // The critical listing shares the vessel check of the other listing reports.
                return this._criticalSpareListingReportCommand ?? (this._criticalSpareListingReportCommand = new RelayCommand(
                    this.PrintCriticalSpareListingReport, this.CanPrintCriticalSpareListingReport));
            }
        }

        private RelayCommand _refreshSparesCommand;
        public RelayCommand RefreshSparesCommand
        {
            get
            {
                // Enabled only when the page is not busy and a node is selected.
                return this._refreshSparesCommand ?? (this._refreshSparesCommand = new RelayCommand(
                    this.Refresh, this.CanRefresh));
            }
        }

        private RelayCommand _deleteCommand;
        public RelayCommand DeleteCommand
        {
            get
            {
                // Needs a single selected row and the delete permission.
                return this._deleteCommand ?? (this._deleteCommand = new RelayCommand(
                    this.DeleteSpare, this.CanDeleteSpare));
            }
        }

        private RelayCommand _validateInCatalogueCommand;
        public RelayCommand ValidateInCatalogueCommand
        {
            get
            {
                // Needs the validate permission and a node that already has catalogue ids.
                return this._validateInCatalogueCommand ?? (this._validateInCatalogueCommand = new RelayCommand(
                    this.ValidateInCatalogue, this.CanValidateInCatalogue));
            }
        }

        private RelayCommand _importFromCatalogueCommand;
        public RelayCommand ImportFromCatalogueCommand
        {
            get
            {
                return this._importFromCatalogueCommand ?? (this._importFromCatalogueCommand = new RelayCommand(
                    this.ImportFromCatalogue, this.CanImportFromCatalogue));
            }
        }

        private RelayCommand _copySparesCommand;
        public RelayCommand CopySparesCommand
        {
            get
            {
                // Enabled only on component nodes.
                return this._copySparesCommand ?? (this._copySparesCommand =
                  new RelayCommand(this.CopySpares, this.CanCopySpares));
            }
        }

        private RelayCommand _navigateBarcodeCommand;
        public RelayCommand NavigateBarcodeCommand
        {
            get
            {
                // Enabled with any selected vessel.
                return this._navigateBarcodeCommand ?? (this._navigateBarcodeCommand = new RelayCommand(
                    this.NavigateBarcode, this.CanNavigateBarcode));
            }
        }

        private RelayCommand _printSpareBarcodeCommand;
        public RelayCommand PrintSpareBarcodeCommand
        {
            get
            {
                // Needs a vessel and exactly one selected row.
                return this._printSpareBarcodeCommand ?? (this._printSpareBarcodeCommand = new RelayCommand(
                    this.PrintSpareBarcode, this.CanPrintSpareBarcode));
            }
        }

        private RelayCommand<SearchSparePartResponseViewModel> _searchSparesCommand;
        public RelayCommand<SearchSparePartResponseViewModel> SearchSparesCommand
        {
            get
            {
                // This command takes the spare as its parameter rather than reading the list
                // selection, and its can-execute check always returns true.
                return this._searchSparesCommand ?? (this._searchSparesCommand = new RelayCommand<SearchSparePartResponseViewModel>(
                    this.SearchSpares, this.CanSearchSpares));
            }
        }

        public RelayCommand _hazardousGoodsReportCommand;
        public RelayCommand HazardousGoodsReportCommand
        {
            get
            {
                // Enabled with a vessel that has a non-blank identifier.
                return this._hazardousGoodsReportCommand ?? (this._hazardousGoodsReportCommand = new RelayCommand(
                   this.NavigateHazardousGoodsReport, this.CanNavigateHazardousGoodsReport));
            }
        }

        public RelayCommand _calculateConsumptionRateCommand;
        public RelayCommand CalculateConsumptionRateCommand
        {
            get
            {
                // Enabled with a vessel that has a non-blank identifier.
                return this._calculateConsumptionRateCommand ?? (this._calculateConsumptionRateCommand = new RelayCommand(
                   this.CalculateConsumptionRate, this.CanCalculateConsumptionRate));
            }
        }

        private RelayCommand _viewSpareForecastCommand;
        public RelayCommand ViewSpareForecastCommand
        {
            get
            {
                // Gated only by the forecast permission.
                return this._viewSpareForecastCommand ?? (this._viewSpareForecastCommand = new RelayCommand(
                    this.NavigateToSpareForecast, this.CanNavigateToSpareForecast));
            }
        }

        private RelayCommand<string> _filterCommand;
        public RelayCommand<string> FilterCommand
        {
            get
            {
                // The parameter is the label of the statistic tile that was clicked. FilterListing
                // matches substrings of it.
                return this._filterCommand ?? (this._filterCommand = new RelayCommand<string>(
                    this.FilterListing));
            }
        }

        private RelayCommand _addToLandingBasketCommand;
        public RelayCommand AddToLandingBasketCommand
        {
            get
            {
                // Needs at least one checked row.
                return this._addToLandingBasketCommand ?? (this._addToLandingBasketCommand = new RelayCommand(
                    this.NavigateAddToLandingBasket, this.CanNavigateAddToLandingBasket));
            }
        }

        private RelayCommand _navigateLandingBasketCommand;
        public RelayCommand NavigateLandingBasketCommand
        {
            get
            {
                // Enabled with a vessel that has a non-blank identifier.
                return this._navigateLandingBasketCommand ?? (this._navigateLandingBasketCommand = new RelayCommand(
                    this.NavigateLandingBasket, this.CanNavigateLandingBasket));
            }
        }

        private RelayCommand _operationalMinimumSparesListReportCommand;
        public RelayCommand OperationalMinimumSparesListReportCommand
        {
            get
            {
                // Enabled with any selected vessel.
                return this._operationalMinimumSparesListReportCommand ?? (this._operationalMinimumSparesListReportCommand = new RelayCommand(
                    this.OperationalMinimumSparesListReport, this.CanOperationalMinimumSparesListReport));
            }
        }

        private RelayCommand _navigateToSpareUsageListReportCommand;
        public RelayCommand NavigateToSpareUsageListReportCommand
        {
            get
            {
                // Enabled with a vessel that has a non-blank identifier.
                return this._navigateToSpareUsageListReportCommand ?? (this._navigateToSpareUsageListReportCommand = new RelayCommand(
                    this.NavigateToSpareUsageListReport, this.CanNavigateToSpareUsageListReport));
            }
        }

        private RelayCommand _partsGlobalSearchCommand;
        public RelayCommand PartsGlobalSearchCommand
        {
            get
            {
                // The ribbon search needs the permission and a vessel.
                return this._partsGlobalSearchCommand ?? (this._partsGlobalSearchCommand = new RelayCommand(
                    this.PartsGlobalSearch, this.CanPartsGlobalSearch));
            }
        }
        /// <summary>
        /// Both global search commands run PartsGlobalSearch and differ only in their can-execute
        /// check. This row-level one needs a current row with at most one row checked.
        /// </summary>
        private RelayCommand _selectedPartGlobalSearchCommand;
        public RelayCommand SelectedPartGlobalSearchCommand
        {
            get
            {
                return this._selectedPartGlobalSearchCommand ?? (this._selectedPartGlobalSearchCommand = new RelayCommand(
                    this.PartsGlobalSearch, this.CanSelectedPartGlobalSearch));
            }
        }
        #endregion
        #region Constructor

        /// <summary>
        /// SparesViewModel Constructor
        /// </summary>
        public SparesViewModel() : base("Parts", "Parts", new ResourceIcon("PartsGeometry"))
        {
            // The purchase basket and location tokens are global, so any sender can refresh this
            // view's counts.
            Messenger.Default.Register<bool>(this, "RefreshPurchaseBasketCountToken", RefreshPurchaseBasketCount);
            // With a true payload, any sender can make this view recount its unmapped locations.
            Messenger.Default.Register<bool>(this, "RefreshManageLocationCountToken", RefreshManageLocationCount);

            // The closing of the add-to-purchase-basket dialog triggers
            // OnAddToPurchaseBasketClosed, which clears the row checks.
            Messenger.Default.Register<string>(this, "SparesAddedToPurchaseBasketToken", OnAddToPurchaseBasketClosed);
            // The landing basket tokens are prefixed with this view's ID, so only messages aimed
            // at this instance reach it.
            Messenger.Default.Register<bool>(this, ID + "RefreshLandingBasketCountToken", UpdateLandingBasketCount);
            // This one carries the item list for a new landing form from the landing basket back
            // to this view.
            Messenger.Default.Register<List<LandingFormItemDetail>>(this, ID + "CreateLandingFormToken", CreateLandingForm);
            // This one both recounts the landing basket and reopens it.
            Messenger.Default.Register<bool>(this, ID + "RefreshLandingBasketCountAndMoveToBasketToken", UpdateLandingBasketCountAndOpenLandingBasket);
            // The single Add Spares operation is created here through the AddCommand getter, so
            // that command exists before the first RaiseCommandChanges.
            ContextOperations = new SpecialisedObservableCollection<MenuItem> {
                new MenuItem()
                {
                    Label = "Add Spares",
                    Command = AddCommand,
                    Icon = new ResourceIcon("PlusGeometry")
                }
            };


            // This design-time sample data is used only by the designer and never at runtime.
            if (this.IsInDesignMode)
            {
                // The design context stands in for a real navigation context so that the tree,
                // list and header render in the designer.
                var vmService = NavigationContext.DesignContext();
                this.IsAdvancedSearch = true;
                this.CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                var categoryComponent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "CHAMPION PRINCESS"
                }, vmService)
                {
                    ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(),
                };

                categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "Category",
                }, vmService));

                categoryComponent.ChildCategoryComponent.Add(new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse()
                {
                    Name = "Component",
                    ComponentId = "GLAS000001"
                }, vmService));

                this.CategoryComponent.Add(categoryComponent);

                // The designer list is built from the design service, with no vessel load behind
                // it.
                this.SpareDetailsList = new SparesDetailsScrollCollection(vmService);
                SelectedVessel = new UserMenuItem()
                {
                    DisplayText = "ABIELLE"
                };
                // The details panel is forced visible so that its layout shows at design time.
                this.SpareDetailsView = new SparesDetailsViewModel() { IsVisible = true };
                // Setting the count through the property also raises IsShowPurchaseBasketCount, so
                // the badge appears in the designer.
                PurchaseBasketCount = 3;
            }
        }
        #endregion

        #region CommandMethods

        /// <summary>
        /// Runs on each navigation to the page. It settles the vessel and spare filter from the
        /// navigation parameter, pushes them into the side filter, rebuilds the context menu, and
        /// starts the location count and the report menu. Loading the vessel's data is left to
        /// GetVesselData, which the side filter's apply action calls.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // _param stays null until the side filter branch below sets it.
            PlannedMaintenanceStartParameter _param = null;
            UserMenuItem userMenuItem = null;
            // The user id is read again on each visit and later sent to the listing reports.
            _userId = VMService.ModuleService.VesselUserDetail.UsrId;
            if (parameter != null)
            {
                // A raw navigation parameter is turned into the typed PMS parameter. When no
                // parameter is passed, the parameters from the previous visit are kept and reused
                // below.
                _navigationParameters = await ViewModelLocator.ParameterTransform.Transform(parameter);
            }

            if (IsVesselView)
            {
                // In vessel view with daughter craft, the vessel comes from the navigation
                // parameter rather than the module's current vessel. This lets a craft other than
                // the logged-in vessel be opened.
                if (IsDaughterCraftApplicable && this._navigationParameters != null)
                {
                    // In this branch the vessel id is taken unchecked from the parameter, so a
                    // blank id there yields a vessel item with a blank identifier.
                    _vesselId = _navigationParameters.VesselId;
                    // The backing field is assigned, not the property, so OnSelectedVesselChanged
                    // does not run yet. The vessel is applied through the side filter later.
                    _selectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    // userMenuItem is what the side filter receives below.
                    userMenuItem = _selectedVessel;
                }
                else if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    // This is the ordinary vessel view path: the module's own vessel, used only
                    // when its id is not blank.
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    _selectedVessel = new UserMenuItem { Identifier = _vesselId, UserMenuItemType = UserMenuItemType.Vessel };
                    // This reads the property, which returns the _selectedVessel just assigned on
                    // the line above.
                    userMenuItem = this.SelectedVessel;
                }

                // In vessel view only the spare filter is taken from the parameter, and
                // _vesInventoryId keeps whatever it held before.
                if (this._navigationParameters != null)
                {
                    _spareRequest = _navigationParameters.SpareDetail;
                }
            }
            else
            {
                if (_navigationParameters != null)
                {
                    // Outside vessel view a vessel is known only when the parameter carries one.
                    // Otherwise userMenuItem stays null and the vessel picker opens below.
                    if (_navigationParameters.SelectedVessel != null)
                    {
                        userMenuItem = _navigationParameters.SelectedVessel;
                    }
                    // The spare filter is replaced whenever a parameter exists, and it becomes
                    // null when the parameter has none.
                    _spareRequest = _navigationParameters.SpareDetail;

                    // A blank inventory id is normalised to null, so the landing-page load treats
                    // it as "no specific spare".
                    _vesInventoryId = !string.IsNullOrWhiteSpace(_navigationParameters.VesselInventoryId) ? _navigationParameters.VesselInventoryId : null;
                }
            }
            // The side filter is created once, on first refresh. Later refreshes reuse its
            // existing Filter object instead of building a new parameter.
            if (SideFilterView == null)
            {
                // On this path _param is always null, so a fresh parameter is built around the
                // resolved vessel.
                if (_param == null)
                {
                    _param = new PlannedMaintenanceStartParameter();
                    _param.SetUserMenuItem(userMenuItem);
                }
                // The side filter receives this view's navigation context and ID.
                this.SideFilterView = new SideFilterViewModel(_param, NavigationContext, this.ID);
                // The filter's Apply action drives the whole vessel load through GetVesselData.
                SideFilterView.ApplyFilterAction += GetVesselData;
            }
            else
                _param = SideFilterView.Filter;
            // IMPORTANT despite doing below methods from Filter param as we passed value to it, still needed to pass for clarity.
            if (_param != null)
            {
                // The resolved vessel, or null, is written into whichever parameter the side
                // filter will refresh from.
                _param.SetUserMenuItem(userMenuItem);
            }

            // Refresh is always called, so a vessel arriving from navigation is pushed into the
            // existing filter even when the filter was built on an earlier visit.
            this.SideFilterView.Refresh(_param);

            if (userMenuItem == null)
            {
                // With no vessel known, the vessel picker opens automatically, but only outside
                // vessel view, where the vessel is fixed.
                this.SideFilterView.IsVesselsOpen = !IsVesselView;
            }
            // The context menu is rebuilt on every refresh because one entry depends on a
            // permission check and another on the current details view.
            _contextMenu = null;
            // InitialiseContextMenu dereferences SpareDetailsView, which Initialise creates.
            _contextMenu = this.InitialiseContextMenu();
            // ContextMenu has no setter, so its change is raised here by hand.
            this.RaisePropertyChanged(() => this.ContextMenu);
            // The current token is read, not replaced, so these two loads run on whatever token is
            // current and stop when that token is next released.
            var token = GetCurrentCancellationToken();
            // The unmapped-location count and the report menu load in parallel with one shared
            // token.
            await Task.WhenAll(
                    GetUnmappedLocationCount(token),
                    CreateReportGroup(token)
                    );
        }

        /// <summary>
        /// Creates the details panel with the navigation context. The context menu built in
        /// RefreshAsync takes one entry from this panel.
        /// </summary>
        protected override void Initialise()
        {
            SpareDetailsView = new SparesDetailsViewModel(NavigationContext);
        }

        /// <summary>
        /// Asks each command to re-query its can-execute check and keeps the details panel in step
        /// with the selection and vessel. It runs on vessel change, on tree or list selection, and
        /// through the callback the spare list is created with. Reading each command property
        /// creates its command on first use.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AddToPurchaseBasketCommand != null)
            {
                AddToPurchaseBasketCommand.RaiseCanExecuteChanged();
            }

            if (ValidateInCatalogueCommand != null)
            {
                ValidateInCatalogueCommand.RaiseCanExecuteChanged();
            }

            if (EditCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }

            if (DeleteCommand != null)
            {
                DeleteCommand.RaiseCanExecuteChanged();
            }

            if (ViewSpareCommand != null)
            {
                ViewSpareCommand.RaiseCanExecuteChanged();
            }

            if (MoveSparesCommand != null)
            {
                MoveSparesCommand.RaiseCanExecuteChanged();
            }

            if (AddCommand != null)
            {
                AddCommand.RaiseCanExecuteChanged();
            }

            if (RefreshSparesCommand != null)
            {
                RefreshSparesCommand.RaiseCanExecuteChanged();
            }

            if (BulkImportCommand != null)
            {
                BulkImportCommand.RaiseCanExecuteChanged();
            }

            if (ImportCommand != null)
            {
                ImportCommand.RaiseCanExecuteChanged();
            }

            if (DownloadTemplateCommand != null)
            {
                DownloadTemplateCommand.RaiseCanExecuteChanged();
            }

            if (SpareDetailsView != null && SpareDetailsList != null)
            {
                // The details panel is enabled only when exactly one spare is selected, and it
                // follows the current vessel.
                SpareDetailsView.IsEnabled = this.SpareDetailsList.SelectedItemCount == 1;
                // The panel gets the vessel id, or null when no vessel is selected.
                SpareDetailsView.VesselId = SelectedVessel != null ? SelectedVessel.Identifier : null;
            }

            if (ManageLocationCommand != null)
            {
                ManageLocationCommand.RaiseCanExecuteChanged();
            }

            if (InventoryByLocationCommand != null)
            {
                InventoryByLocationCommand.RaiseCanExecuteChanged();
            }

            if (CreateRequisitionCommand != null)
            {
                CreateRequisitionCommand.RaiseCanExecuteChanged();
            }

            if (SpareListingReportCommand != null)
            {
                SpareListingReportCommand.RaiseCanExecuteChanged();
            }

            if (SpareBarcodeReportCommand != null)
            {
                SpareBarcodeReportCommand.RaiseCanExecuteChanged();
            }

            if (SpareLabelReportCommand != null)
            {
                SpareLabelReportCommand.RaiseCanExecuteChanged();
            }

            if (CriticalSpareListingReportCommand != null)
            {
                CriticalSpareListingReportCommand.RaiseCanExecuteChanged();
            }
            if (InventoryByComponentCommand != null)
            {
                InventoryByComponentCommand.RaiseCanExecuteChanged();
            }
            if (InventoryValueReportCommand != null)
            {
                InventoryValueReportCommand.RaiseCanExecuteChanged();
            }

            if (CopySparesCommand != null)
            {
                CopySparesCommand.RaiseCanExecuteChanged();
            }
            if (NavigateBarcodeCommand != null)
            {
                NavigateBarcodeCommand.RaiseCanExecuteChanged();
            }
            if (PrintSpareBarcodeCommand != null)
            {
                PrintSpareBarcodeCommand.RaiseCanExecuteChanged();
            }
            // This command is raised without a null check. Its getter creates it on first access.
            this.SearchSparesCommand.RaiseCanExecuteChanged();

            if (HazardousGoodsReportCommand != null)
            {
                HazardousGoodsReportCommand.RaiseCanExecuteChanged();
            }

            if (CalculateConsumptionRateCommand != null)
            {
                CalculateConsumptionRateCommand.RaiseCanExecuteChanged();
            }
            if (AddToLandingBasketCommand != null)
            {
                AddToLandingBasketCommand.RaiseCanExecuteChanged();
            }

            if (NavigateLandingBasketCommand != null)
            {
                NavigateLandingBasketCommand.RaiseCanExecuteChanged();
            }
            if (OperationalMinimumSparesListReportCommand != null)
            {
                OperationalMinimumSparesListReportCommand.RaiseCanExecuteChanged();
            }
            if (NavigateToSpareUsageListReportCommand != null)
            {
                NavigateToSpareUsageListReportCommand.RaiseCanExecuteChanged();
            }

            if (HazardousGoodsReportCommand != null)
            {
                HazardousGoodsReportCommand.RaiseCanExecuteChanged();
            }

            // The two global search commands are raised through their fields, so they are only
            // notified once their getters have created them.
            if (_partsGlobalSearchCommand != null)
            {
                _partsGlobalSearchCommand.RaiseCanExecuteChanged();
            }

            if (_selectedPartGlobalSearchCommand != null)
            {
                _selectedPartGlobalSearchCommand.RaiseCanExecuteChanged();
            }
            // The base view model's own command refresh runs last.
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Builds the row context menu with View, Edit and Delete, the first entry of the details
        /// panel's menu, and Global Part Search when the permission is granted.
        /// </summary>
        private List<MenuItem> InitialiseContextMenu()
        {
            // The fourth entry is the first item of the details panel's ShowDetailsMenu, so it
            // follows whatever that panel offers.
            var menu = new List<MenuItem>() {
                new MenuItem
                {
                    // Each entry reuses the lazily created command, so the menu and the ribbon
                    // share enabled state.
                    Label = "View",
                    Command = ViewSpareCommand,
                    Icon = new ResourceIcon("ViewGeometry")
                },
                new MenuItem()
                {
                    Label = "Edit",
                    Command = EditCommand,
                    Icon = new ResourceIcon("EditGeometry"),
                    EllipseSize = 15
                },
                new MenuItem()
                {
                    Label = "Delete",
                    Command = DeleteCommand,
                    Icon = new ResourceIcon("DeleteGeometry"),
                },
                this.SpareDetailsView.ShowDetailsMenu.ToList().FirstOrDefault()
            };

            // The same permission key gates the search ribbon group and CanPartsGlobalSearch, so
            // the row entry and the ribbon button appear together.
            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "7C7BFFCD-781B-445F-A210-6E9F0A60454A").Permission)
            {
                menu.Add(new MenuItem()
                {
                    Label = "Global Part Search",
                    Command = this.SelectedPartGlobalSearchCommand,
                    Icon = new ResourceIcon("SearchGeometry")
                });
            }
            // The list is returned as built. RefreshAsync then raises ContextMenu.
            return menu;
        }

        /// <summary>
        /// Only a vessel is needed, because the QR code view works on the whole vessel's inventory
        /// list.
        /// </summary>
        private bool CanNavigateBarcode()
        {
            return this.SelectedVessel != null;
        }

        private void NavigateBarcode()
        {
            // This view's ID goes along as the parent, and the vessel id is null when no vessel is
            // selected.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateQrCodeView(NavigationContext, this.ID, QrCodeType.InventoryList, this.SelectedVessel != null ? SelectedVessel.Identifier : null);
        }

        private bool CanDeleteSpare()
        {
            // Delete needs exactly one selected spare and the delete permission. A multi-selection
            // disables it even though SelectedItem is set.
            return this.SpareDetailsList != null && this.SpareDetailsList.SelectedItem != null && this.SpareDetailsList.SelectedItems != null && this.SpareDetailsList.SelectedItems.Count == 1 && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6397FB86-4FAB-40B7-8548-06DC806FCEFC").Permission;
        }
        /// <summary>
        /// Asks for confirmation first. The delete itself runs only from the dialog's Closed
        /// callback.
        /// </summary>
        private void DeleteSpare()
        {
            var currentDialog = new DialogParameters
            {
                Content = "Are you sure you want to delete the selected item?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // The dialog result is boxed, so Equals(true) treats a null or cancelled
                    // result as No.
                    if (value.Equals(true))
                    {
                        // This is fire-and-forget. Failures other than cancellation surface from
                        // the task and are not observed here.
                        var task = DeleteSpareAsync();
                    }
                },
            };

            // Confirm shows the dialog and returns. The callback above runs when the user closes
            // it.
            VMService.DialogService.Confirm(currentDialog);
        }

        /// <summary>
        /// Deletes the selected spare through the vessel service and reloads the list on success.
        /// Any earlier load still on the current token is cancelled first.
        /// </summary>
        private async Task DeleteSpareAsync()
        {
            // Busy is raised before the token swap so that the page shows as working for the whole
            // call.
            AddIsBusy();
            // Deleting cancels any load still running on the current token before starting its
            // own.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            // The id is captured before the await, so a selection change during the call does not
            // change which spare is deleted.
            var vesselInventoryId = this.SpareDetailsList.SelectedItem.VivId;
            // Only cancellation is caught here. Other errors leave the method after the finally
            // block has cleared busy.
            try
            {
                // When the row has no inventory id or no vessel is selected, the call is skipped,
                // response stays null and no message is shown.
                if (!string.IsNullOrWhiteSpace(vesselInventoryId) && _selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    DeleteSpareRequest request = new DeleteSpareRequest()
                    {
                        VesselInventoryId = vesselInventoryId,
                        VesselId = SelectedVessel.Identifier
                    };
                    // The vessel id is read through the property, which returns the same object
                    // that was checked on the field just above.
                    response = await VMService.DataService.VesselServiceCoreAPI.DeleteSpare(request, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Busy is cleared before the success check, so Refresh below can raise its own
                // busy count.
                RemoveIsBusy();
            }
            // On success the list is reloaded through Refresh, which also refreshes the basket and
            // location counts when it completes.
            if (response != null && response.OperationSuccess)
            {
                // The success message is shown before the list reload starts.
                VMService.DialogService.AlertOnUI(MessageType.Success, "Spare deleted successfully.");
                // Refresh is called directly rather than through RefreshSparesCommand, so its
                // can-execute check is not consulted.
                Refresh();
            }
        }

        private bool CanImportFromCatalogue()
        {
            return false;
        }

        private void ImportFromCatalogue()
        {

        }

        private bool CanCopySpares()
        {
            // Copying is limited to component nodes, because the copy dialog is given a component
            // id.
            return this.SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId);
        }
        /// <summary>
        /// Opens the copy dialog for the selected component. Once spares are copied, the dialog
        /// calls RefreshSparesList so that the new rows appear.
        /// </summary>
        private void CopySpares()
        {
            var parameter = new PMSNavigationParameter()
            {
                VesselId = this.SelectedVessel != null ? SelectedVessel.Identifier : null,
                ParentId = this.ID,
                ComponentId = SelectedCategoryComponent.ComponentId,
                IsFromComponent = false,
                OnSparesCopied = RefreshSparesList
            };
            // The dialog gets this view's ID as its parent and is told the copy was not started
            // from a component screen.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCopySparesDialog(NavigationContext, parameter);
        }

        /// <summary>
        /// A plain reload of the list. Unlike Refresh, it raises no busy flag and does not refresh
        /// the basket or location counts.
        /// </summary>
        private void RefreshSparesList()
        {
            if (this.SpareDetailsList != null)
            {
                this.SpareDetailsList.Refresh();
            }
        }

        private bool CanValidateInCatalogue()
        {
            // Validation is allowed only for category or component nodes below a top-level system
            // area (SyaId empty, CategoryId and TopLevelSystemAreaId set), and only when
            // GetCatalogueIds has already found at least one catalogue for that node.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "AEA8B6BF-1E89-471B-A8AF-CF608BB6ACE4").Permission && SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.TopLevelSystemAreaId) && (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) || !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) || !string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId)) && SelectedCategoryComponent.CatalogIdList != null && this.SelectedCategoryComponent.CatalogIdList.Any();
        }

        /// <summary>
        /// Builds the catalogue validation request for the selected node and starts the check
        /// without awaiting it.
        /// </summary>
        private void ValidateInCatalogue()
        {
            ValidateCatalogueRequest request = new ValidateCatalogueRequest();
            // The vessel id comes from the property at the moment the command runs.
            request.VesselId = SelectedVessel.Identifier;
            // The request is scoped to the most specific level the node has. A component sends
            // only PtrId. A category sends PgrId. Only when both are empty is the top-level system
            // area sent.
            if (string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
            {
                // Example: a node with CategoryId C1 and no ComponentId sends PgrId C1, while a
                // node with ComponentId P1 leaves PgrId unset.
                request.PgrId = SelectedCategoryComponent.CategoryId;
            }
            if (string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) && string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId))
            {
                request.SyaId = SelectedCategoryComponent.TopLevelSystemAreaId;
            }

            // PtrId is always assigned, so for a category node it carries that node's blank
            // ComponentId.
            request.PtrId = SelectedCategoryComponent.ComponentId;
            // Only the ids of the catalogues that GetCatalogueIds stored on the node are sent.
            request.CatalogueIds = SelectedCategoryComponent.CatalogIdList.Select(x => x.CatId).ToList();
            // The scan type is passed through to the catalogue validation service unchanged.
            request.ScanType = 2;
            // The check runs without being awaited, so the command returns at once and the busy
            // flag shows progress.
            var task = CheckAndValidateSpares(request);
        }
        /// <summary>
        /// Asks the purchasing service for catalogue matches for the request. It opens the validate
        /// view when any match comes back and shows an alert otherwise.
        /// </summary>
        private async Task CheckAndValidateSpares(ValidateCatalogueRequest request)
        {
            AddIsBusy();
            // result stays null when the call is cancelled, which sends the method to the alert
            // branch.
            PagedResponse<List<ValidateCatalogueResponse>> result = null;
            try
            {
                // Only the first page of matches is requested, and the whole page is handed to the
                // validate view.
                result = await VMService.DataService.PurchasingDataserviceAPI.ValidateCatalogue(new CorePagedRequest<ValidateCatalogueRequest>(new PagedRequest { PageNumber = 1 }, request), GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // An empty or cancelled result shows the "no matches" alert. A cancelled call
            // therefore also shows that alert.
            if (result != null && result.Result != null && result.Result.Any())
            {
                // The original request and the matches are both passed on, so the validate view
                // knows the scope that produced them.
                VMService.ModuleNavigationService
                               .PlannedMaintenance
                               .NavigateValidateSparesView(NavigationContext, request, result.Result, true, false, null, false, false, false);
            }
            else
            {
                // A plain alert is used here, not AlertOnUI like most other messages on this page.
                VMService.DialogService.Alert("No potential matches found to validate");
            }
        }

        #endregion

        #region Helper method

        /// <summary>
        /// Builds the requisition ribbon group with Create Requisition and the purchase and landing
        /// basket buttons, each basket showing a count badge.
        /// </summary>
        private MenuItem GetRequisitionActions()
        {
            MenuItem _requisitionActions = new MenuItem();

            // Create Requisition is enabled once the header has a vessel id and a node is
            // selected.
            var _createRequisition = new MenuItem("Create Requisition", "Create Requisition", "RequisitionGeometry", CreateRequisitionCommand)
            {
                DisplaySize = Framework.Common.ViewModel.Menu.DisplaySize.Large
            };

            // The basket menu items are kept in fields so later count refreshes can update their
            // badges without rebuilding the menu.
            _purchaseBasket = new MenuItem("Purchase Basket", "Purchase Basket", "PurchaseBasketGeometry", NavigatePurchaseBasketCommand)
            {
                DisplaySize = DisplaySize.Large,
                ShowCount = true,
                Count = PurchaseBasketCount
            };

            // The landing basket badge starts from the count known when the group is first read.
            _landingBasketMenu = new MenuItem("Landing Basket", "Landing Basket", "PurchaseBasketGeometry", NavigateLandingBasketCommand)
            {
                DisplaySize = DisplaySize.Large,
                ShowCount = true,
                Count = LandingBasketCount
            };

            // The order of the Items calls is the order of the buttons in the group.
            _requisitionActions.Items.Add(_createRequisition);
            _requisitionActions.Items.Add(_purchaseBasket);
            _requisitionActions.Items.Add(_landingBasketMenu);

            return _requisitionActions;
        }

        /// <summary>
        /// Builds the search ribbon group. It holds Global Parts Search only when the permission is
        /// granted.
        /// </summary>
        private MenuItem GetSearchActions()
        {
            var searchActions = new MenuItem();
            // This is the same permission key that CanPartsGlobalSearch and the context menu
            // check.
            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "7C7BFFCD-781B-445F-A210-6E9F0A60454A").Permission)
            {
                var globalPartssearch = new MenuItem("Global Parts Search", "Global Parts Search", "SearchGeometry", PartsGlobalSearchCommand)
                {
                    DisplaySize = DisplaySize.Large
                };
                searchActions.Items.Add(globalPartssearch);
            }
            // Null is returned when the user lacks the global search permission, so the view can
            // hide the whole search group instead of showing an empty one.
            return searchActions != null && searchActions.Items != null && searchActions.Items.Any() ? searchActions : null;
        }

        /// <summary>
        /// Builds the catalogue ribbon group with Validate In Catalogue and Import From Catalogue
        /// outside vessel view.
        /// </summary>
        private MenuItem GetCatalogueActions()
        {
            MenuItem catalgoueActions = new MenuItem();
            // Catalogue actions appear only outside vessel view. Inside vessel view an empty group
            // is returned.
            if (!IsVesselView)
            {
                // The validate button's enabled state comes from CanValidateInCatalogue.
                catalgoueActions.Items.Add(new MenuItem("Validate In Catalogue", "Validate In Catalogue", "ValidateInCatalogGeometry", ValidateInCatalogueCommand)
                {
                    DisplaySize = DisplaySize.Large
                });
                catalgoueActions.Items.Add(new MenuItem("Import From Catalogue", "Import From Catalogue", "ImportFromCatalogGeometry", ImportFromCatalogueCommand)
                {
                    DisplaySize = DisplaySize.Large
                });
            }
            // In vessel view the returned group has no items.
            return catalgoueActions;
        }

        #endregion

        #region Create Requisition

        /// <summary>
        ///  Determines whether this instance can create requisition.
        /// </summary>
        /// <returns>
        /// true if this instance can create requisition; otherwise, false.
        /// </returns>
        private bool CanCreateRequisition()
        {
            // A requisition needs header details with a vessel id and any tree node selected.
            return (VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselId) && this.SelectedCategoryComponent != null);
        }

        /// <summary>
        /// Opens the create-requisition screen scoped to the header's vessel and the selected node.
        /// It is always a new requisition, not an edit.
        /// </summary>
        private void CreateRequisition()
        {

            // The parameters are built on the navigation context so that the new screen opens
            // within this page's context.
            OrderLineParameters parameter = new OrderLineParameters(NavigationContext);
            // The vessel comes from the header detail, not from SelectedVessel, which matches the
            // check in CanCreateRequisition.
            parameter.VesselId = this.VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(this.VesselHeaderDetail.VesselId) ? this.VesselHeaderDetail.VesselId : null;
            // For a category node with no component id, the parent component and the category are
            // sent together. For a component node only the component is sent and SystemAreaId
            // stays null.
            parameter.ComponentId = this.SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.ParentComponentId : this.SelectedCategoryComponent.ComponentId;
            // Example: a category node with ParentComponentId P7 and CategoryId C3 sends
            // ComponentId P7 and SystemAreaId C3. A component node P9 sends ComponentId P9 and
            // SystemAreaId null.
            parameter.SystemAreaId = this.SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.CategoryId : null;
            // The fields below mark it as a new requisition: no order number yet, not in edit
            // mode, and the order line step is not opened directly.
            parameter.OrderType = PurchaseOrderType.Requisition;
            parameter.OrderNumber = null;
            parameter.IsEditMode = false;
            parameter.NavigateToOrderLine = false;
            // NavigateCreateRequisition takes only the parameter object, because the context is
            // already inside it.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(parameter);
        }

        #endregion
        #region InventoryByLocation

        /// <summary>
        /// CanNavigateInventoryByLocation
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateInventoryByLocation()
        {
            // Any selected vessel enables the report, whatever node is selected.
            return this.SelectedVessel != null;
        }

        /// <summary>
        ///NavigateInventoryByLocation
        /// </summary>
        private void NavigateInventoryByLocation()
        {
            // The whole vessel menu item is passed, not just its id.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateInventoryByLocationReport(NavigationContext, SelectedVessel);
        }

        #endregion

        #region Refresh

        /// <summary>
        /// CanRefresh
        /// </summary>
        /// <returns></returns>
        private bool CanRefresh()
        {
            // The busy check also keeps a second refresh from starting while one is running,
            // because Refresh raises busy itself.
            return this.IsBusy == false && (this.SelectedCategoryComponent != null);
        }

        /// <summary>
        /// Refresh
        /// </summary>
        private void Refresh()
        {
            // Busy is raised here and cleared by RemoveSparesIsBusy once the list reports
            // completion.
            AddIsBusy();
            // The completion handler is attached for one refresh only. RemoveSparesIsBusy detaches
            // itself, so repeated refreshes do not stack handlers.
            this.SpareDetailsList.OnRefreshComplete += this.RemoveSparesIsBusy;
            // This reload reuses the list's current filters and scope.
            this.SpareDetailsList.Refresh();
        }

        /// <summary>
        /// RemoveSparesIsBusy
        /// </summary>
        private async void RemoveSparesIsBusy()
        {
            // The handler is removed before anything else, so it runs once per Refresh call.
            this.SpareDetailsList.OnRefreshComplete -= this.RemoveSparesIsBusy;
            // The token is read after the list has finished, so the counts use the token that is
            // current at that moment.
            var token = GetCurrentCancellationToken();
            // Busy is cleared before the counts are fetched, so the list becomes usable while the
            // counts finish.
            RemoveIsBusy();

            // The purchase basket and location counts refresh together. The landing basket count
            // is not part of this refresh.
            await Task.WhenAll(
                 GetPurchaseBasketCount(token),
                 GetUnmappedLocationCount(token));
        }
        #endregion
        #region PurchaseBasketCount

        /// <summary>
        /// Handler for the global purchase basket refresh token. A false payload is ignored.
        /// </summary>
        private void RefreshPurchaseBasketCount(bool result)
        {
            if (result)
            {
                // The count starts without being awaited and on the current token, so a later
                // token release cancels it.
                var task = GetPurchaseBasketCount(GetCurrentCancellationToken());
            }
        }

        /// <summary>
        /// Handler for the basket-closed token. The payload is not inspected.
        /// </summary>
        private void OnAddToPurchaseBasketClosed(string obj)
        {
            if (SpareDetailsList != null)
            {
                // The spares sent to the basket are deselected after the basket dialog closes,
                // whatever string the message carries.
                SpareDetailsList.Where(spare => spare.IsSelected).ToList().ForEach((spare) => spare.IsSelected = false);
            }
        }
        #endregion
        #region ManageLocationCount

        /// <summary>
        /// Handler for the global location refresh token. A false payload is ignored.
        /// </summary>
        private void RefreshManageLocationCount(bool result)
        {
            if(result)
            {
                // Like the basket refresh, this runs without being awaited on the current token.
                var task = GetUnmappedLocationCount(GetCurrentCancellationToken());
            }
        }
        #endregion

        #region AddSpares
        /// <summary>
        /// Starts adding spares for the selected node. A component node opens the add form
        /// directly, and any other node first asks for a category or system area.
        /// </summary>
        private void AddSpares()
        {
            // When the node is not a component, the user must first pick a category or system area
            // in a tree dialog. Only a component node opens the add form directly.
            if (SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
            {
                // The tree dialog gets the vessel and a PopUpOrigin value of AddSpares. Bulk
                // import opens the same dialog with BulkImport.
                Dictionary<string, object> param = new Dictionary<string, object>()
                {
                    { "SelectedVessel", this.SelectedVessel },
                    { "PopUpOrigin", "AddSpares" }
                };

                // The hierarchy template id is passed only when the vessel has one, so the tree
                // dialog can show the vessel's template.
                if (!string.IsNullOrWhiteSpace(_hierarchyTemplateId))
                {
                    param.Add("HierarchyTemplateId", this._hierarchyTemplateId);
                }
                // This dialog is the only route for a non-component node.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateSparesCategorySystemAreaTree(NavigationContext, param);
            }
            else
            {
                // For a component node the form opens with no inventory id, the node's component
                // and the current hierarchy.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, this.SelectedVessel, null, SelectedCategoryComponent.ComponentId, this.ComponentAreaHierarchyList);
            }
        }

        private bool CanAddSpares()
        {
            // Adding spares needs any tree node and the add permission. A non-component node
            // routes through the tree dialog.
            return SelectedCategoryComponent != null && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "FDF45A03-CE48-434F-8642-060F4A87C871").Permission;
        }
        #endregion
        #region EditSpares

        /// <summary>
        /// Opens the same form as AddSpares, but with the current row's inventory id and component
        /// id and the current hierarchy.
        /// </summary>
        private void EditSpares()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, this.SelectedVessel, this.SpareDetailsList.SelectedItem.VivId, this.SpareDetailsList.SelectedItem.PtrId, ComponentAreaHierarchyList);
        }

        /// <summary>
        /// CanEditSpares
        /// </summary>
        /// <returns></returns>
        private bool CanEditSpares()
        {
            // Edit needs a current item, at most one checked row, and the edit permission. Zero
            // checked rows with a focused item still counts.
            return (this.SpareDetailsList != null && this.SpareDetailsList.SelectedItem != null && this.SpareDetailsList.Count(x => x.IsSelected) <= 1 && VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "A66AE81D-EEDD-4372-BB77-E5BA08C2254A").Permission);
        }
        #endregion

        #region ViewSpares
        /// <summary>
        /// ViewSpares
        /// </summary>
        private void ViewSpares()
        {
            // The same form as editing. The extra trailing true is what sets this call apart from
            // EditSpares.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, this.SelectedVessel, this.SpareDetailsList.SelectedItem.VivId, this.SpareDetailsList.SelectedItem.PtrId, ComponentAreaHierarchyList, true);
        }

        /// <summary>
        /// CanViewSpares
        /// </summary>
        /// <returns></returns>
        private bool CanViewSpares()
        {
            // Like CanEditSpares but without a permission check: any user may view the current row
            // when at most one row is checked.
            return (this.SpareDetailsList != null && this.SpareDetailsList.SelectedItem != null && this.SpareDetailsList.Count(x => x.IsSelected) <= 1);
        }
        #endregion
        #region AddToPurchaseBasket

        private bool CanNavigateAddToPurchaseDialog()
        {
            // Any checked row enables it. SelectedItem alone does not count here.
            return this.SpareDetailsList != null && this.SpareDetailsList.Any(x => x.IsSelected);
        }

        private void NavigateAddToPurchaseDialog()
        {
            // The guard repeats the vessel check because CopySpare stamps each copy with
            // SelectedVessel.Identifier.
            if (this.SelectedVessel != null && this.SpareDetailsList != null && this.SpareDetailsList.Any())
            {
                var sparesList = new List<SearchSparePartResponse>();
                // Only the checked rows are sent, each copied into a plain response object stamped
                // with the current vessel id.
                this.SpareDetailsList.Where(spare => spare.IsSelected).ToList().ForEach((spare) => sparesList.Add(CopySpare(spare)));
                // The basket dialog receives plain responses, not the row view models.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddToPurchaseBasket(NavigationContext, sparesList);
            }
        }

        /// <summary>
        /// Copies the listed fields of a row into a plain response for the basket dialog. Fields
        /// that are not listed keep their defaults, and VesId comes from the current vessel rather
        /// than from the row.
        /// </summary>
        private SearchSparePartResponse CopySpare(SearchSparePartResponseViewModel spare)
        {
            return new SearchSparePartResponse()
            {
                ComponentName = spare.ComponentName,
                DrawingPosition = spare.DrawingPosition,
                MakerReferenceNumber = spare.MakerReferenceNumber,
                EstimatedPrice = spare.EstimatedPrice,
                IsCertificateRequired = spare.IsCertificateRequired,
                IsConsumable = spare.IsConsumable,
                IsCritical = spare.IsCritical,
                IsDangerousGoods = spare.IsDangerousGoods,
                IsOperationalCritical = spare.IsOperationalCritical,
                IsTechnicalCritical = spare.IsTechnicalCritical,
                MappedComponentsCount = spare.MappedComponentsCount,
                MeasurementUnit = spare.MeasurementUnit,
                MinimumReorderLevel = spare.MinimumReorderLevel,
                MinimumStock = spare.MinimumStock,
                NewStockValue = spare.NewStockValue,
                NumberFitted = spare.NumberFitted,
                OperationalMinimumStock = spare.OperationalMinimumStock,
                ParentPtrId = spare.ParentPtrId,
                ParId = spare.ParId,
                PendingSparesCount = spare.PendingSparesCount,
                PlateSheetNumber = spare.PlateSheetNumber,
                PtrId = spare.PtrId,
                RecommendedROB = spare.RecommendedROB,
                ReconditionedStockValue = spare.ReconditionedStockValue,
                RemainingOnBoard = spare.RemainingOnBoard,
                TechnicalMinimumStock = spare.TechnicalMinimumStock,
                UsedStockValue = spare.UsedStockValue,
                VesId = this.SelectedVessel.Identifier,
                VesselInventoryName = spare.VesselInventoryName,
                VivId = spare.VivId,
            };
        }

        #endregion

        #region Generate SpareLisitingReport

        /// <summary>
        /// Needs a vessel with a non-blank identifier. The node check happens when the report
        /// starts.
        /// </summary>
        private bool CanSpareListingReport()
        {
            return this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier);
        }

        private void SpareListingReport()
        {
            // The name reads oddly, but this check is true when the root vessel node is selected
            // (no system area, category or component). The report then asks for a system area
            // instead.
            if (ValidateIsVesselSelected())
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Select system area");
            }
            else
            {
                // The export dialog offers PDF and Excel and calls back with the chosen format.
                VMService.ModuleNavigationService
                                .Common
                                .NavigateToExportToPdfAndExcelView(NavigationContext, "Spare Listing",
                                             new List<ReportExportTypes>()
                                             {
                                                    ReportExportTypes.Pdf, ReportExportTypes.Excel
                                             }
                                , SpareListingExportToPdfAndExcelFormat);
            }

        }

        /// <summary>
        /// Callback from the export dialog. The export starts without being awaited.
        /// </summary>
        private void SpareListingExportToPdfAndExcelFormat(ReportExportTypes reportFormat)
        {
            var task = SpareListingReportAsync(reportFormat);
        }

        private bool ValidateIsVesselSelected()
        {
            // True only for the vessel root node, where every id on the node is blank.
            return SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) && string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) && string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId);
        }
        #endregion
        #region Generate SpareLabelReport
        /// <summary>
        /// Needs a vessel with a non-blank identifier.
        /// </summary>
        private bool CanSpareLabelReport()
        {
            return this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier);
        }
        /// <summary>
        /// Starts the label export without awaiting it.
        /// </summary>
        private void SpareLabelReport()
        {
            var task = SpareLabelReportAsync();
        }

        /// <summary>
        /// Exports the spare label report as PDF with the same filters as the list on screen. The
        /// request built by SetRequestParameters is mapped onto the report definition's parameters
        /// by name.
        /// </summary>
        private async Task SpareLabelReportAsync()
        {
            AddIsBusy();
            // Starting a report cancels any load still using the current token, such as a tree
            // fetch, and then makes a new token for the export.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            // The filter is captured before the first await, so filter changes made while the
            // definition loads do not affect this export.
            var requestParams = SetRequestParameters();
            try
            {
                // The report definition, with its parameter list, is looked up by its file name
                // key.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.Spare_Part_Label_Report.GetKeyValue(), token);
                // The report runs only when its definition was found. The request parameters are
                // always built, so the null check on them never blocks.
                if (reportRequest != null && requestParams != null)
                {
                    // The label report is always PDF, with no format dialog.
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    // Parameters that match none of the names below keep whatever value the
                    // definition supplied.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Parameters are matched by substring, and a name can match more than one
                        // check. Each match overwrites the previous value, so the last matching
                        // check in this list wins.
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            // Example: a vessel with identifier V1 gives @sVES_ID the single value
                            // V1. Every parameter is set as a one-element list.
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.VesId };
                        }
                        if (reportParameter.ParameterName.Contains("@sPGR_ID"))
                        {
                            // The category filter is dropped when a top-level system area is set,
                            // so the report filters by one scope only.
                            reportParameter.ValueToSet = new List<dynamic>() { (string.IsNullOrWhiteSpace(requestParams.TopSystemAreaId) ? requestParams.PgrId : null) };
                        }
                        if (reportParameter.ParameterName.Contains("@sPTR_ID"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.PtrId };
                        }
                        if (reportParameter.ParameterName.Contains("@sPAR_Name"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.PartName };
                        }
                        if (reportParameter.ParameterName.Contains("@sFullTextSearch"))
                        {
                            // IsFullTextSearch is always true in the request built by
                            // SetRequestParameters.
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.IsFullTextSearch };
                        }
                        if (reportParameter.ParameterName.Contains("@sSpareType"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.SpareType };
                        }
                        if (reportParameter.ParameterName.Contains("@sPartTypeId"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.PartTypeId };
                        }
                        if (reportParameter.ParameterName.Contains("@sPartTypeValue"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.PartTypeValue };
                        }
                        if (reportParameter.ParameterName.Contains("@sMakerRef"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.MakerReferenceNumber };
                        }
                        if (reportParameter.ParameterName.Contains("@sDrawingPos"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.DrawingPosition };
                        }
                        if (reportParameter.ParameterName.Contains("@sPlateSheetNo"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.PlateSheetNumber };
                        }
                        if (reportParameter.ParameterName.Contains("@sCritical"))
                        {
                            // Critical carries the list's criticality key value, or -1 when no
                            // list exists yet.
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.Critical };
                        }
                        if (reportParameter.ParameterName.Contains("@sROBLessThanOprMin"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.ROBLessThanOprMin };
                        }
                        if (reportParameter.ParameterName.Contains("@sROBLessThanMin"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.ROBLessThanMin };
                        }
                        if (reportParameter.ParameterName.Contains("@sIsIncludeInStockReport"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.IsIncludeInStockReport };
                        }
                        if (reportParameter.ParameterName.Contains("@sIsDangerousGoods"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.IsDangerousGoods };
                        }
                        if (reportParameter.ParameterName.Contains("@TopSystemArea"))
                        {
                            // With a top-level system area selected, this parameter gets SyaId
                            // while @sPGR_ID above is set to null.
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.TopSystemAreaId };
                        }
                        if (reportParameter.ParameterName.Contains("@ROBGreaterThanZero"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.ROBGreaterThanZero };
                        }
                        if (reportParameter.ParameterName.Contains("@IsCertificateRequired"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.IsCertificateRequired };
                        }
                        if (reportParameter.ParameterName.Contains("@sLocationId"))
                        {
                            // LocationId is set only when the advanced filter has a location
                            // selected.
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.LocationId };
                        }
                    }

                    // The progress indicator is created just before export and disposed in
                    // finally, whether the export succeeds, is cancelled or throws.
                    CreateProgess();
                    // The export runs on the same token, so a later token release cancels it.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // This alert appears when the report definition could not be found.
                    VMService.DialogService.AlertOnUI(MessageType.Info, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                // CleanupProgess runs after busy is cleared. It does nothing when the
                // progress-complete handler has already removed the indicator.
                CleanupProgess();
            }
        }
        #endregion

        #region Generate SpareBarcodeReport
        /// <summary>
        /// Needs a vessel with a non-blank identifier.
        /// </summary>
        private bool CanSpareBarcodeReport()
        {
            return this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier);
        }
        private void SpareBarcodeReport()
        {
            // The vessel is checked again when the command runs.
            if (CanSpareBarcodeReport())
            {
                var task = SpareBarcodeReportAsync();
            }
        }
        /// <summary>
        /// Follows the same flow and parameter mapping as SpareLabelReportAsync, using the barcode
        /// listing definition.
        /// </summary>
        private async Task SpareBarcodeReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            var requestParams = SetRequestParameters();
            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.Spare_Barcode_Listing_Report.GetKeyValue(), token);
                // The request parameters are always built, so only the definition lookup can lead
                // to the alert.
                if (reportRequest != null && requestParams != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.VesId };
                        }
                        if (reportParameter.ParameterName.Contains("@sPGR_ID"))
                        {
                            // Example: with TopSystemAreaId S1 and PgrId C1 the report gets null
                            // for @sPGR_ID and S1 for @TopSystemArea. With no system area it gets
                            // C1 and null.
                            reportParameter.ValueToSet = new List<dynamic>() { (string.IsNullOrWhiteSpace(requestParams.TopSystemAreaId) ? requestParams.PgrId : null) };
                        }
                        if (reportParameter.ParameterName.Contains("@sPTR_ID"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.PtrId };
                        }
                        if (reportParameter.ParameterName.Contains("@sPAR_Name"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.PartName };
                        }
                        if (reportParameter.ParameterName.Contains("@sFullTextSearch"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.IsFullTextSearch };
                        }
                        if (reportParameter.ParameterName.Contains("@sSpareType"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.SpareType };
                        }
                        if (reportParameter.ParameterName.Contains("@sPartTypeId"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.PartTypeId };
                        }
                        if (reportParameter.ParameterName.Contains("@sPartTypeValue"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.PartTypeValue };
                        }
                        if (reportParameter.ParameterName.Contains("@sMakerRef"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.MakerReferenceNumber };
                        }
                        if (reportParameter.ParameterName.Contains("@sDrawingPos"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.DrawingPosition };
                        }
                        if (reportParameter.ParameterName.Contains("@sPlateSheetNo"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.PlateSheetNumber };
                        }
                        if (reportParameter.ParameterName.Contains("@sCritical"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.Critical };
                        }
                        if (reportParameter.ParameterName.Contains("@sROBLessThanOprMin"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.ROBLessThanOprMin };
                        }
                        if (reportParameter.ParameterName.Contains("@sROBLessThanMin"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.ROBLessThanMin };
                        }
                        if (reportParameter.ParameterName.Contains("@sIsIncludeInStockReport"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.IsIncludeInStockReport };
                        }
                        if (reportParameter.ParameterName.Contains("@sIsDangerousGoods"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.IsDangerousGoods };
                        }
                        if (reportParameter.ParameterName.Contains("@TopSystemArea"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.TopSystemAreaId };
                        }
                        if (reportParameter.ParameterName.Contains("@ROBGreaterThanZero"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.ROBGreaterThanZero };
                        }
                        if (reportParameter.ParameterName.Contains("@IsCertificateRequired"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.IsCertificateRequired };
                        }
                        if (reportParameter.ParameterName.Contains("@sLocationId"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { requestParams.LocationId };
                        }
                    }

                    CreateProgess();
                    // Progress is created only after all parameters are set, just before the
                    // export starts.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Builds the report filter from the tree selection and the list's current filter state.
        /// Each blank tree id becomes null, so the report treats it as unset.
        /// </summary>
        private SearchSparePartRequest SetRequestParameters()
        {
            // -1 is used throughout as "no filter" for the tri-state report flags. 1 switches a
            // filter on.
            SearchSparePartRequest request = new SearchSparePartRequest
            {
                VesId = (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier) ? this.SelectedVessel.Identifier : null),
                PtrId = (this.SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.ComponentId : null),
                PgrId = (this.SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.CategoryId) ? this.SelectedCategoryComponent.CategoryId : null),
                TopSystemAreaId = (this.SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.SyaId) ? this.SelectedCategoryComponent.SyaId : null),
                IsFullTextSearch = true,
                TechnicalCritical = -1,
                OperationalCritical = -1,
                Critical = -1,
                ROBLessThanMin = -1,
                ROBLessThanOprMin = -1,
                ROBGreaterThanZero = -1,
                IsDangerousGoods = -1,
                IsCertificateRequired = -1,
                IsIncludeInStockReport = -1,
            };
            // Without a list every flag stays -1, and only the tree ids filter the report.
            if (this.SpareDetailsList != null)
            {
                // The criticality enum's key value is converted to the short flag the report
                // expects.
                request.Critical = Convert.ToInt16(this.SpareDetailsList.SelectedCriticality.GetKeyValue());

                // Several ROB statuses may be selected, and each one sets its own flag. Unselected
                // statuses leave their flag at -1.
                if (this.SpareDetailsList.RobStatus != null && this.SpareDetailsList.RobStatus.Any(x => x.IsSelected))
                {
                    // Only three ROB statuses map to flags. Any other selected status has no
                    // effect here.
                    foreach (var status in this.SpareDetailsList.RobStatus)
                    {
                        if (status.Item == EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ROBStatus.BelowTechnicalMin && status.IsSelected)
                        {
                            request.ROBLessThanMin = 1;
                        }
                        else if (status.Item == EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ROBStatus.BelowOperationalMin && status.IsSelected)
                        {
                            request.ROBLessThanOprMin = 1;
                        }
                        else if (status.Item == EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ROBStatus.GreaterThanZero && status.IsSelected)
                        {
                            request.ROBGreaterThanZero = 1;
                        }
                    }
                }

                // The four text filters come straight from the list's search request and may be
                // null.
                if (this.SpareDetailsList.SparePartRequest != null)
                {
                    request.PartName = this.SpareDetailsList.SparePartRequest.PartName;
                    request.MakerReferenceNumber = this.SpareDetailsList.SparePartRequest.MakerReferenceNumber;
                    request.PlateSheetNumber = this.SpareDetailsList.SparePartRequest.PlateSheetNumber;
                    request.DrawingPosition = this.SpareDetailsList.SparePartRequest.DrawingPosition;
                }

                // Stock-report, part-type, dangerous-goods, certificate and location filters apply
                // only when advanced filtering is on. Otherwise they stay at -1 or null.
                if (this.SpareDetailsList.IsAdvancedFilterApplied)
                {
                    // The stock-report flag comes from the list's selected option, converted like
                    // the criticality above.
                    request.IsIncludeInStockReport = Convert.ToInt16(this.SpareDetailsList.SelectedIncludeStockReport.GetKeyValue());
                    if (this.SpareDetailsList.SparePartRequest != null)
                    {
                        request.PartTypeId = this.SpareDetailsList.SparePartRequest.PartTypeId;
                        request.PartTypeValue = this.SpareDetailsList.SparePartRequest.PartTypeValue;
                        // An unchecked box becomes -1 (no filter), not 0, so the report never
                        // filters for "not dangerous" or "not certificate required".
                        request.IsDangerousGoods = this.SpareDetailsList.SparePartRequest.IsDangerousGoodsSearch ? 1 : -1;
                        request.IsCertificateRequired = this.SpareDetailsList.SparePartRequest.IsCertificateRequiredSearch ? 1 : -1;
                    }
                    // The location filter is set only when the lookup has a selected entity with a
                    // non-blank identifier. Otherwise LocationId keeps its default.
                    if (this.SpareDetailsList.LocationLookup != null && this.SpareDetailsList.LocationLookup.SelectedItem != null && this.SpareDetailsList.LocationLookup.SelectedItem.Entity != null && !string.IsNullOrWhiteSpace(this.SpareDetailsList.LocationLookup.SelectedItem.Entity.Identifier))
                    {
                        request.LocationId = this.SpareDetailsList.LocationLookup.SelectedItem.Entity.Identifier;
                    }
                }
            }
            // The request is returned even when no list exists, carrying only the vessel and tree
            // ids.
            return request;
        }
        /// <summary>
        /// Exports the spare listing in the chosen format. It reads the tree node, the list's ROB
        /// flags and the breadcrumb directly rather than going through SetRequestParameters.
        /// </summary>
        private async Task SpareListingReportAsync(ReportExportTypes reportFormat)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest;
                // Excel and PDF use separate report definitions. Any format other than Excel uses
                // the PDF definition.
                if (reportFormat == ReportExportTypes.Excel)
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SpareListingExcelReport.GetKeyValue(), token);
                }
                else
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SpareListingPdfReport.GetKeyValue(), token);
                }
                // Only a missing definition leads to the alert. The parameter mapping below
                // assumes a node and a list exist.
                if (reportRequest != null)
                {
                    // The chosen format is written onto the definition so that the export service
                    // produces PDF or Excel.
                    reportRequest.ReportFormat = reportFormat;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            // The vessel id is read directly. The command is enabled only when a
                            // vessel id exists.
                            reportParameter.ValueToSet = new List<dynamic>() { this.SelectedVessel.Identifier };
                        }
                        if (reportParameter.ParameterName.Contains("@sPGR_ID"))
                        {
                            // Like the label report, the category is dropped when a top-level
                            // system area is selected.
                            reportParameter.ValueToSet = new List<dynamic>() { string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.SyaId) ? this.SelectedCategoryComponent.CategoryId : null };
                        }
                        if (reportParameter.ParameterName.Contains("@sPTR_ID"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { this.SelectedCategoryComponent.ComponentId };
                        }
                        if (reportParameter.ParameterName.Contains("@SystemArea"))
                        {
                            // The breadcrumb built by GetComponentAreaHierarcyPath is sent as
                            // text.
                            reportParameter.ValueToSet = new List<dynamic>() { this.SystemAreaPath };
                        }
                        // This bare "SystemArea" match also covers "@SystemArea" and
                        // "@TopSystemArea". Because "@TopSystemArea" is checked next and later,
                        // its value is still SyaId.
                        if (reportParameter.ParameterName.Contains("SystemArea"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { this.SystemAreaPath };
                        }
                        if (reportParameter.ParameterName.Contains("@TopSystemArea"))
                        {
                            // This last match wins for @TopSystemArea and sends the node's SyaId,
                            // which is blank for nodes below a system area.
                            reportParameter.ValueToSet = new List<dynamic>() { this.SelectedCategoryComponent.SyaId };
                        }
                        if (reportParameter.ParameterName.Contains("@SparesCritical"))
                        {
                            // This is a boolean, true only when the list's criticality filter is
                            // Critical, unlike the short flag that the label and barcode reports
                            // receive.
                            reportParameter.ValueToSet = new List<dynamic>() { (this.SpareDetailsList.SelectedCriticality == Framework.Common.Module.ViewModel.Data.Enumerations.SpareCriticality.Critical) };
                        }
                        if (reportParameter.ParameterName.Contains("@sROBLessThanMin"))
                        {
                            // Example: with only the below-technical-minimum filter on,
                            // @sROBLessThanMin gets 1 and the other ROB flags get -1.
                            reportParameter.ValueToSet = new List<dynamic>() { (this.SpareDetailsList.RobBelowTechnicalMin ? 1 : -1) };
                        }
                        if (reportParameter.ParameterName.Contains("@sROBLessThanOprMin"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { (this.SpareDetailsList.RobBelowOperationalMin ? 1 : -1) };
                        }
                        if (reportParameter.ParameterName.Contains("@ROBGreaterThanZero"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { (this.SpareDetailsList.RobGreaterThanZero? 1 : -1) };
                        }
                        if (reportParameter.ParameterName.Contains("@bRobBelowAllocatedQuantity"))
                        {
                            // This flag uses 0 rather than -1 as its off value.
                            reportParameter.ValueToSet = new List<dynamic>() { (this.SpareDetailsList.SparePartRequest.RobBelowAllocatedQuantity == true ? 1 : 0) };
                        }
                        // The menu type and filter id are sent blank for this report.
                        if (reportParameter.ParameterName.Contains("@MENUTYPE"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { string.Empty };
                        }
                        if (reportParameter.ParameterName.Contains("@USR_ID"))
                        {
                            // The user id was captured on the last RefreshAsync.
                            reportParameter.ValueToSet = new List<dynamic>() { this._userId };
                        }
                        if (reportParameter.ParameterName.Contains("@FLT_ID"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { string.Empty };
                        }
                    }

                    CreateProgess();
                    // The export uses the chosen format and the current token.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        #endregion

        #region Generate PrintCriticalSpareListingReport
        private bool CanPrintCriticalSpareListingReport()
        {
            return this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier);
        }

        private void PrintCriticalSpareListingReport()
        {
            // The dialog title and report name come from the reporting lookup loaded in
            // CreateReportGroup, with "Critical Spare Listing" as the default.
            VMService.ModuleNavigationService.Common.NavigateToExportToPdfAndExcelView(NavigationContext, this._criticalSpareListReportName, new List<ReportExportTypes>()
            {
                ReportExportTypes.Pdf, ReportExportTypes.Excel
            }, Tech14BExportToPdfAndExcelFormat);
        }

        /// <summary>
        /// Callback from the export dialog. It starts the critical listing export in the chosen
        /// format without awaiting it.
        /// </summary>
        private void Tech14BExportToPdfAndExcelFormat(ReportExportTypes reportFormat)
        {
            var task = PrintCriticalSpareListingReportAsync(reportFormat);
        }

        /// <summary>
        /// Exports the critical spare listing. The structure matches SpareListingReportAsync, with
        /// the criticality filter forced on and the configurable title written into the name and
        /// the parameters.
        /// </summary>
        private async Task PrintCriticalSpareListingReportAsync(ReportExportTypes reportFormat)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest;
                if (reportFormat == ReportExportTypes.Excel)
                {
                    // Excel and PDF again use separate definitions. Any other format uses the PDF
                    // one.
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SpareCriticalListingExcelReport.GetKeyValue(), token);
                }
                else
                {
                    reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.SpareCriticalListingPdfReport.GetKeyValue(), token);
                }
                // Only a missing definition leads to the alert.
                if (reportRequest != null)
                {
                    // The file name and report name both take the configurable title plus "
                    // Report".
                    reportRequest.FriendlyFileName = this._criticalSpareListReportName + " Report";
                    // Example: a lookup title of Critical Items gives both the file name and the
                    // report name "Critical Items Report".
                    reportRequest.Name = this._criticalSpareListReportName + " Report";
                    reportRequest.ReportFormat = reportFormat;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { this.SelectedVessel.Identifier };
                        }
                        if (reportParameter.ParameterName.Contains("@sPGR_ID"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.SyaId) ? this.SelectedCategoryComponent.CategoryId : null };
                        }
                        if (reportParameter.ParameterName.Contains("@sPTR_ID"))
                        {
                            // A category node has no component id, so its parent component is sent
                            // instead. This differs from the plain listing report, which sends the
                            // blank component id.
                            reportParameter.ValueToSet = new List<dynamic>() { string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.ParentComponentId : this.SelectedCategoryComponent.ComponentId };
                        }
                        // This bare substring also matches @TopSystemArea, which the next check
                        // overwrites with SyaId.
                        if (reportParameter.ParameterName.Contains("SystemArea"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { this.SystemAreaPath };
                        }
                        if (reportParameter.ParameterName.Contains("@TopSystemArea"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { this.SelectedCategoryComponent.SyaId };
                        }
                        if (reportParameter.ParameterName.Contains("@SparesCritical"))
                        {
                            // This report always filters to critical spares, whatever the list's
                            // criticality filter says.
                            reportParameter.ValueToSet = new List<dynamic>() { true};
                        }
                        if (reportParameter.ParameterName.Contains("ReportTitle"))
                        {
                            // Any parameter whose name contains ReportTitle gets the configurable
                            // title.
                            reportParameter.ValueToSet = new List<dynamic>() { _criticalSpareListReportName };
                        }
                        if(reportParameter.ParameterName.Contains("@sROBLessThanOprMin"))
                        {
                            // Each ROB flag defaults to -1 and becomes 1 only when the list exists
                            // and that filter is on. A list that has not loaded yet gives an
                            // unfiltered report.
                            var rob = -1;
                            // The backing field is read, so a list that does not exist yet gives
                            // -1 instead of an error.
                            if(this._spareDetailsList != null && this._spareDetailsList.RobBelowOperationalMin)
                            {
                                rob = 1;
                            }

                            reportParameter.ValueToSet = new List<dynamic>() { rob };
                        }
                        if (reportParameter.ParameterName.Contains("@sROBLessThanMin"))
                        {
                            var rob = -1;
                            if (this._spareDetailsList != null && this._spareDetailsList.RobBelowTechnicalMin)
                            {
                                rob = 1;
                            }

                            reportParameter.ValueToSet = new List<dynamic>() { rob };
                        }
                        if (reportParameter.ParameterName.Contains("@ROBGreaterThanZero"))
                        {
                            var rob = -1;
                            if (this._spareDetailsList != null && this._spareDetailsList.RobGreaterThanZero)
                            {
                                rob = 1;
                            }

                            reportParameter.ValueToSet = new List<dynamic>() { rob };
                        }
                        if (reportParameter.ParameterName.Contains("@bRobBelowAllocatedQuantity"))
                        {
                            // The allocated-quantity flag defaults to 0, not -1, and becomes 1
                            // only when the list's request has it set to true.
                            var rob = 0;
                            if (this._spareDetailsList != null && this._spareDetailsList.SparePartRequest != null && this._spareDetailsList.SparePartRequest.RobBelowAllocatedQuantity == true)
                            {
                                rob = 1;
                            }

                            reportParameter.ValueToSet = new List<dynamic>() { rob };
                        }
                        if (reportParameter.ParameterName.Contains("@MENUTYPE"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { string.Empty };
                        }
                        if (reportParameter.ParameterName.Contains("@USR_ID"))
                        {
                            // The user id goes with the report just as in the plain listing
                            // report.
                            reportParameter.ValueToSet = new List<dynamic>() { this._userId };
                        }
                        if (reportParameter.ParameterName.Contains("@FLT_ID"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { string.Empty };
                        }
                    }

                    CreateProgess();
                    // The export shares the token with the definition lookup above.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        #endregion

        /// <summary>
        /// CreateProgess
        /// </summary>
        private void CreateProgess()
        {
            // Only one indicator is created, so concurrent exports share it. The first one to
            // finish or clean up removes it for all.
            if (Progress == null)
            {
                // A new indicator is created only when none exists.
                Progress = new ProgressIndicator();
                // The completion handler is detached again in CleanupProgess before the indicator
                // is dropped.
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// ProgressIndicatorOnProgressComplete
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="eventArgs">EventArgs</param>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // The indicator is torn down as soon as it reports completion, not only when the
            // export task ends.
            CleanupProgess();
        }

        /// <summary>
        /// OnSelectedVesselChanged
        /// </summary>
        private void OnSelectedVesselChanged()
        {
            // The details panel follows the selected vessel, and every command's can-execute is
            // re-evaluated for the new vessel.
            if (SpareDetailsView != null)
                SpareDetailsView.SelectedVessel = _selectedVessel;
            // Commands are re-queried after the panel has been updated.
            this.RaiseCommandChanges();
        }

        #region CategoryComponent
        /// <summary>
        /// GetChildComponents
        /// </summary>
        /// <returns></returns>
        private async Task GetChildComponents()
        {
            // Loads everything that depends on the selected node and then reloads the spare list.
            // With no node selected, only the command refresh at the end runs.
            if (this.SelectedCategoryComponent != null)
            {
                // Releasing the current token first cancels any fetch still running for the
                // previous node. Rapid clicks through the tree therefore end with only the last
                // node's data applied.
                ReleaseCurrentCancelationToken();
                // This token is shared by the three fetches below.
                var token = GetCurrentCancellationToken();

                // Without a vessel nothing is fetched, but the list below is still cleared and, if
                // its request validates, reloaded.
                if (this.SelectedVessel != null)
                {
                    AddIsBusy();

                    // ShowMasterTree and RefreshTree are false. The vessel's template id and
                    // tree-version flag loaded in GetVesselDataAsync shape the request.
                    SystemAreaTreeSearchRequest searchRequest = new SystemAreaTreeSearchRequest
                    {
                        VesselId = this.SelectedVessel.Identifier,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        HierarchyTemplateId = this._hierarchyTemplateId,
                        UseTreeWithComponentHierarchy = this._useTreeWithComponentHierarchy
                    };
                    try
                    {
                        // The tree refresh, the hierarchy path and the catalogue ids are fetched
                        // together and all share one token, so a newer selection that releases the
                        // token cancels all three at once. The spare list is then rebuilt from
                        // whatever state they left behind.
                        await Task.WhenAll(this.SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest, token),
                           GetComponentAreaHierarcyPath(token),
                           GetCatalogueIds(token)
                           );

                    }
                    catch (OperationCanceledException) { }
                    finally { RemoveIsBusy(); }
                }

                // The list may not exist yet on the very first root selection, because
                // GetVesselDataAsync creates it after selecting the root.
                if (this.SpareDetailsList != null)
                {
                    // The list is cleaned and cleared before the reload, so rows from the previous
                    // node never mix with the new results. The busy flag brackets the whole
                    // rebuild.
                    this.SpareDetailsList.AddIsBusy();
                    this.SpareDetailsList.CleanupItems();
                    this.SpareDetailsList.Clear();
                    // The spare list is reloaded only when the search request passes its own
                    // validation. Otherwise the list stays empty after the clear above, instead of
                    // showing spares from the previous node.
                    if (this.SpareDetailsList != null && this.SpareDetailsList.SparePartRequest != null && this.SpareDetailsList.SparePartRequest.Validate())
                    {
                        // A category or system area node has no component id of its own, so its
                        // parent component id stands in. The list is then scoped to the nearest
                        // component above the node.
                        this.SpareDetailsList.RefreshSparesDetails(this.SelectedCategoryComponent.SyaId, this.SelectedCategoryComponent.CategoryId, this.SelectedCategoryComponent.ComponentId ?? this.SelectedCategoryComponent.ParentComponentId);
                    }
                    // Busy on the list is cleared once the reload has been started.
                    this.SpareDetailsList.RemoveIsBusy();
                }
            }
            // Commands are re-queried once the new node's data is in place, even when no node is
            // selected.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Looks up the catalogues that apply to the selected node and stores them on the node for
        /// CanValidateInCatalogue and ValidateInCatalogue.
        /// </summary>
        private async Task GetCatalogueIds(CancellationToken token)
        {
            // Catalogue ids are fetched only once per node, for category or component nodes below
            // a top-level system area. A node that already has a non-empty list is not fetched
            // again.
            if (this.SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.SyaId) && (this.SelectedCategoryComponent.CatalogIdList == null || (this.SelectedCategoryComponent.CatalogIdList != null && !this.SelectedCategoryComponent.CatalogIdList.Any())) && this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier) && (!string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.CategoryId) || !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId)))
            {
                // The page-level busy flag covers the catalogue call alongside the other node
                // fetches.
                AddIsBusy();
                try
                {
                    // A category node falls back to its top-level parent id as the component, and
                    // also sends its category as the system area.
                    var componentId = (!string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.ComponentId : this.SelectedCategoryComponent.TopLevelParentId);
                    // Example: a category node with CategoryId C2, no ComponentId and
                    // TopLevelParentId P1 sends ComponentId P1, SystemAreaId C2 and a blank
                    // TopSystemAreaId. A component node P4 sends ComponentId P4 and null for both
                    // area ids.
                    var request = new AvailableCatalogRequest() { VesselId = SelectedVessel.Identifier, ComponentId = componentId, SystemAreaId = string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.CategoryId : null, TopSystemAreaId = string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.SyaId : null };
                    // The result is stored on the node itself, so returning to the node reuses it
                    // as long as it is not empty.
                    this.SelectedCategoryComponent.CatalogIdList = await VMService.DataService.PurchasingDataserviceAPI.GetApplicableCatalogIds(request, token);
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
            }
        }

        /// <summary>
        /// SelectedItemsChanged
        /// </summary>
        /// <param name="selectedItems"></param>
        private void SelectedItemsChanged(List<SearchSparePartResponseViewModel> selectedItems)
        {
            // The details panel is enabled only for exactly one selected spare, and it is hidden
            // once more than one is selected.
            if (this.SpareDetailsView != null)
                SpareDetailsView.IsEnabled = this.SpareDetailsList.SelectedItemCount == 1;

            // This hides the panel for a multi-selection, and nothing here shows it again.
            if (selectedItems != null && selectedItems.Any() && selectedItems.Count() > 1)
            {
                SpareDetailsView.IsVisible = false;
            }

            if (this.SpareDetailsList != null)
            {
                // Selection changes re-query every command, which also re-enables the details
                // panel for a single selection.
                RaiseCommandChanges();
                // The first checked spare, or null, is broadcast on this view's navigation id so
                // linked panels follow the selection.
                Messenger.Default.Send(new SelectionMessage<SearchSparePartResponseViewModel>(this.SpareDetailsList.Where(x => x.IsSelected).FirstOrDefault(), this.NavigationContext.ID));
            }
            else Messenger.Default.Send(new SelectionMessage<SearchSparePartResponseViewModel>(null, this.NavigationContext.ID));
        }
        #endregion

        #region Vessel Position

        /// <summary>
        /// Loads the vessel's next port call for the header panel. The previous position model is
        /// cleaned up first, so the panel is empty while the fetch runs.
        /// </summary>
        private async Task GetVesselPosition()
        {
            AddIsBusy();
            VesselPosition nextPosition = null;
            // The current token is read, not replaced, so this call runs on the token that the
            // surrounding vessel load created.
            var token = GetCurrentCancellationToken();
            // The old model is cleaned up before it is replaced, so its resources are released
            // even when the fetch fails.
            if (this.VesselNextPosition != null)
            {
                this.VesselNextPosition.Cleanup();
                this.VesselNextPosition = null;
            }
            try
            {
                // Of all current positions, the one with the earliest arrival date is used as the
                // next position.
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                    nextPosition = (await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { SelectedVessel.Identifier }, token)).OrderBy(x => x.DateOfArrival).FirstOrDefault();
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }

            // With no position found, a placeholder model carries just the vessel id and name.
            this.VesselNextPosition = nextPosition != null ? new VesselPostionViewModel(nextPosition, this.NavigationContext) : new VesselPostionViewModel(this.NavigationContext, SelectedVessel.Identifier, SelectedVessel.DisplayText);
        }
        #endregion

        /// <summary>
        /// Handler for the side filter's apply action. It records the filter in the page URL and
        /// starts the vessel load.
        /// </summary>
        private void GetVesselData(PlannedMaintenanceStartParameter parameter)
        {
            // The page URL is updated with the filter before loading, so the current vessel and
            // filter can be restored from it.
            SetURL(new PageSourceParameters
            {
                PageTags = ContextDataHelper.GenerateSourceTags(parameter),
                NavigationDetails = new PageSourceNavigationDetails
                {
                    ModuleName = "PlannedMaintenance",
                    ViewName = "SparesView",
                    Param = parameter
                }
            });
            // The load runs without being awaited, so the apply action returns at once.
            var task = GetVesselDataAsync(parameter);
        }

        #region GetPurchaseBasketCount

        /// <summary>
        /// Fetches the purchase basket count for the current vessel and copies it onto the basket
        /// badge.
        /// </summary>
        private async Task GetPurchaseBasketCount(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Without a vessel the count keeps its last value, and the badge below is set from
                // it.
                if (_selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    // The property setter also raises IsShowPurchaseBasketCount when the count
                    // changes.
                    PurchaseBasketCount = await VMService.DataService.VesselPMSService.GetPurchaseBasketCount(SelectedVessel.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The badge is updated even when the call was cancelled, in which case it shows the
            // previous count.
            if(this._purchaseBasket != null)
            {
                this._purchaseBasket.Count = PurchaseBasketCount;
            }
        }
        #endregion
        #region GetUnmappedLocationCount

        /// <summary>
        /// Fetches the number of inventory locations not yet mapped and shows it as a badge on
        /// Manage Location.
        /// </summary>
        private async Task GetUnmappedLocationCount(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The count is only fetched once the actions menu has created the Manage Location
                // item.
                if (_mapLocation != null && _selectedVessel != null && !string.IsNullOrWhiteSpace(_selectedVessel.Identifier))
                {
                    // The count is written straight onto the menu item. No property on this view
                    // model holds it.
                    _mapLocation.Count = await VMService.DataService.VesselServiceCoreAPI.GetUnmappedInvLocationCount(SelectedVessel.Identifier, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (_mapLocation != null)
            {
                // The badge is shown only when at least one location is unmapped.
                this._mapLocation.ShowCount = _mapLocation.Count > 0;
            }
        }
        #endregion

        /// <summary>
        /// GetVesselDataAsync
        /// </summary>
        /// <param name="parameter">PlannedMaintenanceStartParameter</param>
        /// <returns></returns>
        private async Task GetVesselDataAsync(PlannedMaintenanceStartParameter parameter)
        {
            // Nothing is loaded until the side filter holds either a vessel list or a
            // daughter-craft tree. In that case only the command refresh at the end runs.
            if (SideFilterView != null && (SideFilterView.Vessels != null || SideFilterView.DaughterTree != null))
            {
                // The vessel picker closes as soon as a load starts.
                SideFilterView.IsVesselsOpen = false;

                // The vessel picked in the side filter becomes the selected vessel. Its setter
                // pushes the vessel into the details view and re-evaluates every command.
                if (SideFilterView.Filter != null)
                    SelectedVessel = SideFilterView.Filter.MenuItem;
                // A new load cancels anything still running on the previous token, including
                // fetches for an earlier vessel, and starts a fresh token shared by both batches
                // below.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                try
                {
                    // The header, position and sentinel calls each guard against a blank id, while
                    // the header call is given the identifier as is.
                    if (SelectedVessel != null)
                    {
                        // The header, the next position, the tree-version flag and the sentinel
                        // value are awaited before the second batch starts. The tree flag
                        // (_useTreeWithComponentHierarchy) must be known before the root is
                        // selected further down and its children are requested.
                        await Task.WhenAll(GetVesselHeaderDetail(SelectedVessel.Identifier), GetVesselPosition(), CheckNewSysteamAreaComponentTreeApplicable(SelectedVessel.Identifier, token), GetVesselSentinelValue(SelectedVessel.Identifier, token));
                    }
                    // This batch only runs when the filter carried a menu item. The statistics are
                    // fetched by that menu item's identifier, not by SelectedVessel.
                    if (parameter != null && parameter.MenuItem != null)
                    {
                        // Picking a vessel in the filter passes its menu item, so all five fetches
                        // run together. The basket, location, landing and attribute calls read
                        // SelectedVessel.
                        await Task.WhenAll(GetPurchaseBasketCount(token),
                                           GetUnmappedLocationCount(token),
                                           GetVesselSpecificAttributes(token),
                                           GetSpareListingStatistic(parameter.MenuItem.Identifier, token),
                                           GetLandingBasketCount(token)
                                          );
                    }
                }
                catch (OperationCanceledException) { }
                finally { RemoveIsBusy(); }
                // The tree collection is created once on the navigation context and then reused.
                if (CategoryComponent == null)
                    CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>(this.NavigationContext);

                // CleanupItems releases each node before Clear removes them, so the old vessel's
                // tree nodes are not left holding references.
                this.CategoryComponent.CleanupItems();
                this.CategoryComponent.Clear();
                // The root carries only the vessel's display name, so all its ids are blank.
                // ValidateIsVesselSelected relies on that, and the name is the one refreshed by
                // GetVesselHeaderDetail in the batch awaited above.
                if (_selectedVessel != null && this._categoryComponent != null)
                {
                    var topLevelParent = new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse() { Name = this.SelectedVessel.DisplayText }, this.NavigationContext);
                    this.CategoryComponent.Add(topLevelParent);
                    topLevelParent = null;
                }

                // The tree is always rebuilt with a single root named after the vessel. Selecting
                // it fires GetChildComponents through the setter, which loads that root's
                // children.
                this.SelectedCategoryComponent = this.CategoryComponent.FirstOrDefault();

                // The list is set up only when both a vessel and the root exist.
                if (this.SelectedVessel != null && this.SelectedCategoryComponent != null)
                {
                    if (this.SpareDetailsList == null)
                    {
                        // The list is created once per view model. Its callback and the two event
                        // handlers below are detached again in Cleanup.
                        this.SpareDetailsList = new SparesDetailsScrollCollection(this.NavigationContext, () => this.RaiseCommandChanges())
                        {
                            SelectedVessel = this.SelectedVessel
                        };
                        // Row selection changes reach SelectedItemsChanged, which updates the
                        // panel and commands and broadcasts the selection.
                        this.SpareDetailsList.OnSelectedItemsChange += this.SelectedItemsChanged;
                        // The list asks for new statistics through this event, for example after
                        // its data changes.
                        this.SpareDetailsList.UpdateSummaryStats += this.RefrehsSummaryStats;
                    }
                    // The root's ids are blank, so the list starts unscoped within the vessel.
                    this.SpareDetailsList.ComponentId = this.SelectedCategoryComponent.ComponentId;
                    this.SpareDetailsList.CategoryId = this.SelectedCategoryComponent.CategoryId;
                    this.SpareDetailsList.SelectedVessel = this.SelectedVessel;
                    // A navigation spare filter turns this load into a landing-page load for that
                    // filter.
                    if (_spareRequest != null)
                    {
                        this.SpareDetailsList.NotOrderedSpares = _spareRequest.NotOrderedSpares;

                        // The landing-page filter arrives as flags on the navigation request.
                        // Technical minimum wins over operational minimum when both are 1. Any
                        // other value loads with no ROB status.
                        if (_spareRequest.ROBLessThanMin == 1)
                        {
                            // Example: a request with ROBLessThanMin 1 and ROBLessThanOprMin 1
                            // loads the list with BelowTechnicalMin, because that branch is
                            // checked first.
                            this.SpareDetailsList.GetLandingPageDetails(_spareRequest.VesId, ROBStatus.BelowTechnicalMin, _vesInventoryId, _spareRequest.Critical);
                        }
                        else if (_spareRequest.ROBLessThanOprMin == 1)
                        {
                            this.SpareDetailsList.GetLandingPageDetails(_spareRequest.VesId, ROBStatus.BelowOperationalMin, _vesInventoryId, _spareRequest.Critical);
                        }
                        else this.SpareDetailsList.GetLandingPageDetails(_spareRequest.VesId, null, _vesInventoryId, _spareRequest.Critical);
                    }

                    // CategoryId was set a few lines above, and here it is overwritten. When the
                    // node is a top-level system area (SyaId set), the category is cleared so the
                    // list is scoped by TopSystemAreaId alone.
                    this.SpareDetailsList.CategoryId = string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null;
                    // The list's top-level system area mirrors the node's SyaId, which is blank
                    // for the vessel root.
                    this.SpareDetailsList.TopSystemAreaId = this.SelectedCategoryComponent.SyaId;

                    // Only a vessel change resets the collection. Setting VesselId after the reset
                    // is presumably what triggers the first load for the new vessel. When the
                    // vessel is the same and already known, a plain Refresh keeps the current
                    // collection instance.
                    if (!object.Equals(this.SpareDetailsList.VesselId, this.SelectedVessel.Identifier))
                    {
                        this.SpareDetailsList.ResetCollection();
                        this.SpareDetailsList.VesselId = this.SelectedVessel.Identifier;
                    }
                    else if (!string.IsNullOrWhiteSpace(this.SpareDetailsList.VesselId))
                    {
                        // The same vessel with an id already set reloads in place. A list whose
                        // VesselId is blank and equal to the vessel's is left untouched.
                        this.SpareDetailsList.Refresh();
                    }
                }
                // The local copy is reset to default. The shared cancellation source stays owned
                // by the base class.
                token = default(CancellationToken);
            }
            // Commands are re-queried at the end whether or not a load ran.
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Handler for the list's UpdateSummaryStats event. It starts the statistics reload without
        /// awaiting it.
        /// </summary>
        private void RefrehsSummaryStats()
        {
            var task = RefreshSummary();
        }

        /// <summary>
        ///  RefreshSummary
        /// </summary>
        /// <returns></returns>
        private async Task RefreshSummary()
        {
            // Without a vessel the tiles are left as they are.
            if (this.SelectedVessel != null)
            {
                // Summary stats start a new token without releasing the current one, so they run
                // independently of other loads.
                await GetSpareListingStatistic(this.SelectedVessel.Identifier, this.CreateCurrentCancelationToken());
            }
        }

        /// <summary>
        /// GetSpareListingStatistic
        /// </summary>
        /// <param name="vesselId">string</param>
        /// <param name="token">CancellationToken</param>
        /// <returns></returns>
        private async Task GetSpareListingStatistic(string vesselId, CancellationToken token)
        {
            // Loads the summary statistics for a vessel and replaces the tile collection with the
            // result.
            AddIsBusy();
            List<SpareSummaryStatResponse> result = null;
            try
            {
                // A blank vessel id skips the call, and the tiles become empty below.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    result = await VMService.DataService.VesselPMSService.GetSpareSummaryStats(vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // A non-empty result becomes one tile view model per statistic row.
            if (result != null && result.Any())
            {
                // An empty or cancelled result still replaces the collection with an empty one, so
                // the stat tiles from the previous vessel disappear.
                SparesStatusList = new SpecialisedObservableCollection<SpareSummaryStatResponseViewModel>(NavigationContext, result.Select(x => new SpareSummaryStatResponseViewModel(x, NavigationContext)));
            }
            else
            {
                // The else branch covers a cancelled call, an empty result and a blank vessel id.
                SparesStatusList = new SpecialisedObservableCollection<SpareSummaryStatResponseViewModel>(NavigationContext);
            }
        }
        #region Bulk Import
        /// <summary>
        /// CanNavigateBulkImport
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateBulkImport()
        {
            // Any selected node enables bulk import. The vessel check happens when it runs.
            return this.SelectedCategoryComponent != null;
        }

        /// <summary>
        /// NavigateBulkImport
        /// </summary>
        private void NavigateBulkImport()
        {
            // The failure flag is reset per import, so each import can show at most one failure
            // alert.
            _bulkSpareImportFailureMessageDisplayed = false;
            // Both branches pass the same delegate. It records the import request id and
            // subscribes to the queue response for it.
            Action<string> toOpenSparesAdditionDialog = OnSpareBulkImport;
            // A component node opens the bulk import directly. Other nodes first ask for a
            // category or system area in the tree dialog, which receives the same callback.
            if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier) && !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId))
            {
                // The dialog receives the vessel, its name, the current hierarchy under the key
                // SystemAreaKey, and the component.
                Dictionary<string, object> bulkImportParameters = new Dictionary<string, object>
                    {
                        { "VesselId", this.SelectedVessel.Identifier },
                        { "VesselName", this.SelectedVessel.DisplayText },
                        { "SystemAreaKey", this.ComponentAreaHierarchyList },
                        { "SparesList", null },
                        { "ComponentId", this.SelectedCategoryComponent.ComponentId },
                        { "SpareBulkImportAction", toOpenSparesAdditionDialog }
                    };

                VMService.ModuleNavigationService
                         .PlannedMaintenance
                         .NavigateBulkImport(NavigationContext, bulkImportParameters);
            }
            else if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier) && string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId))
            {
                // A non-component node opens the category and system area tree first and passes
                // the callback on through it.
                Dictionary<string, object> param = new Dictionary<string, object>()
                {
                    { "SelectedVessel", this.SelectedVessel },
                    { "PopUpOrigin", "BulkImport" }
                 ,{ "SpareBulkImportAction",toOpenSparesAdditionDialog}
                };
                // The template id is added only when the vessel has one, as in AddSpares.
                if (!string.IsNullOrWhiteSpace(this._hierarchyTemplateId))
                {
                    param.Add("HierarchyTemplateId", this._hierarchyTemplateId);
                }
                VMService
                    .ModuleNavigationService
                    .PlannedMaintenance
                    .NavigateSparesCategorySystemAreaTree(NavigationContext, param);
            }
        }
        #endregion
        #region HierarchyPath
        /// <summary>
        /// GetComponentHierarcyPath
        /// </summary>
        private async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            // The hierarchy is fetched only for nodes with a category id. A top-level system area
            // node instead gets a one-level path built locally below.
            if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier) && this.SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.CategoryId))
            {
                // Starting from an empty list means that a cancelled call leaves no entries, so
                // the hierarchy becomes null and the path becomes empty.
                List<ComponentHierarchyResponse> componentHierarchy = new List<ComponentHierarchyResponse>();
                try
                {
                    // A category node asks by its parent component and its category, while a
                    // component node asks by itself with no system area.
                    componentHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                    {
                        VesselId = SelectedVessel.Identifier,
                        ComponentId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.ParentComponentId : this.SelectedCategoryComponent.ComponentId,
                        SystemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.CategoryId : null
                    }, cancelToken);
                }
                catch (OperationCanceledException) { }
                if (componentHierarchy != null && componentHierarchy.Any())
                {
                    // Each response row becomes a view model on this page's navigation context.
                    this.ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(componentHierarchy.Select(x => new ComponentHierarchyResponseViewModel(x, this.NavigationContext)));
                    // Entries are sorted by Index descending, so the path reads from the highest
                    // index down. For example, indexes 3, 2, 1 named A, B, C give "A > B > C".
                    this.ComponentAreaHierarchyList = this.ComponentAreaHierarchyList.OrderByDescending(x => x.Index).ToList();
                }
                else
                    this.ComponentAreaHierarchyList = null;
                // The path is rebuilt from scratch, so an empty response clears the previous
                // breadcrumb.
                string _systemAreaPathAppending = "";
                if (componentHierarchy != null && componentHierarchy.Any())
                {
                    int hirerachialCount = componentHierarchy.Count;
                    // Example: Index 3 named Engine, Index 2 named Pumps and Index 1 named Seals
                    // give "Engine > Pumps > Seals".
                    _systemAreaPathAppending = String.Join(" > ", componentHierarchy.OrderByDescending(x => x.Index).Select(y => y.Name).ToList());

                }
                // The breadcrumb is updated only after the hierarchy list, so both describe the
                // same node.
                this.SystemAreaPath = _systemAreaPathAppending;
            }
            else
            {
                // The vessel root node has neither SyaId nor CategoryId, so it gets an empty path
                // and keeps the previous hierarchy list.
                if (!string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.SyaId))
                {
                    // A top-level system area node gets a one-entry hierarchy with its name and
                    // its SyaId as the top system area.
                    this.ComponentAreaHierarchyList = new List<ComponentHierarchyResponseViewModel> {
                        new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse() {
                            Name = this.SelectedCategoryComponent.Name,
                            TopSystemAreaId = this.SelectedCategoryComponent.SyaId
                        }, this.NavigationContext)};

                    // The breadcrumb for a system area node is just its own name.
                    this.SystemAreaPath = this.SelectedCategoryComponent.Name;
                }
                else
                {
                    // The vessel root node leaves the breadcrumb empty.
                    this.SystemAreaPath = "";
                }
            }
        }
        #endregion
        #region Actions Menu
        /// <summary>
        /// GetActions
        /// </summary>
        /// <returns></returns>
        private MenuItem GetActions()
        {
            // Builds the actions ribbon group. Each permission is checked once, when Actions is
            // first read.
            MenuItem actions = new MenuItem();
            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "15DD9422-81A5-447E-B302-DBB8D153175A").Permission)
            {
                // Bulk Import is a drop-down with a single Bulk Entry item.
                actions.Items.Add(new MenuItemDropDownButton("Bulk Import", new ResourceIcon("BulkImportGeometry"),
                new MenuItem("Bulk Entry", "Bulk Entry", new ResourceIcon("BulkEntryGeometry"), BulkImportCommand, null))
                {
                    DisplaySize = DisplaySize.Large
                });
            }

            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "D702D4F7-1B51-4C17-A498-FAD636C43971").Permission)
            {
                // The inventory update drop-down groups update by location, update by component,
                // and move spares.
                actions.Items.Add(new MenuItemDropDownButton("Inventory Update", "InventoryUpdateGeometry", new MenuItem("By Location", "By Location", "ArrowRightGeometry", this.NavigateInventoryUpdateByLocationCommand, null),
                    new MenuItem("By Component", "By Component", "ArrowRightGeometry", this.NavigateInventoryUpdateByComponentCommand, null),
                    new MenuItem("Move Spares", "Move Spares", "ArrowRightGeometry", this.MoveSparesCommand, null))
                {
                    DisplaySize = DisplaySize.Large
                });
            }
            // The Manage Location item is always added and kept in a field, so the
            // unmapped-location count can update its badge.
            _mapLocation = new MenuItem(Constant.ManageLocationLabel, Constant.ManageLocationLabel, Constant.ManageLocationGeometry, this.ManageLocationCommand)
            {
                DisplaySize = DisplaySize.Large
            };
            // Manage Location is added without a permission check. Its command checks for the
            // vessel header instead.
            actions.Items.Add(_mapLocation);
            // Calculate Consumption Rate appears only with its own permission.
            if (VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "115E6700-1593-47E6-9BC3-55BE182AB119").Permission)
            {
                actions.Items.Add(new MenuItem("Calculate Consumption Rate", "Calculate Consumption Rate", new ResourceIcon("ConsumptionRateGeometry"), CalculateConsumptionRateCommand)
                {
                    DisplaySize = DisplaySize.Large
                });
            }
            // Spares Forecast Summary is always added. Its command checks the forecast permission
            // instead.
            actions.Items.Add(new MenuItem("Spares Forecast Summary", "Spares Forecast Summary", "SpareForecastGeometry", ViewSpareForecastCommand)
            {
                DisplaySize = DisplaySize.Large
            });
            // Refresh is last in the group. It is enabled only when the page is idle and a node is
            // selected.
            actions.Items.Add(new MenuItem("Refresh", "Refresh", "RefreshGeometry", this.RefreshSparesCommand)
            {
                DisplaySize = DisplaySize.Large
            });
            return actions;
        }
        #endregion

        #region Get Reports

        /// <summary>
        /// Rebuilds the reports ribbon group on every refresh. The old group's items are cleared
        /// first, and the group is replaced only after the lookup has returned.
        /// </summary>
        private async Task CreateReportGroup(CancellationToken token)
        {
            if (ReportsGroup != null && ReportsGroup.Items != null)
            {
                // Clearing the old items first removes stale report entries while the lookup runs.
                ReportsGroup.Items.Clear();
            }

            // The list is reset so that a failed lookup leaves it empty rather than holding the
            // previous lookup's entries.
            _reportsName = new List<Lookup>();

            AddIsBusy();
            try
            {
                // Any failure of the lookup is swallowed. The report menu is still built, using
                // the default critical-listing title.
                _reportsName = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.Reporting_Report, token);
            }
            catch (Exception) { }
            finally
            { RemoveIsBusy(); }

            // The critical listing title can be renamed per installation through the reporting
            // lookup. This identifier selects that entry.
            _criticalSpareListReportName = _reportsName != null && _reportsName.Any(a => a.Identifier == "MRAA00000086") ? _reportsName.FirstOrDefault(a => a.Identifier == "MRAA00000086").LongDescription : "Critical Spare Listing";

            // The returned group holds a single drop-down with every report.
            MenuItem actions = new MenuItem();

            // Ten report entries, each bound to its command. The critical listing entry uses the
            // configurable title for both its label and its tooltip.
            MenuItem report = new MenuItemDropDownButton("Consumables and Spare Parts", "PrintGeometry",
                new MenuItem("Inventory By Location", "Inventory By Location", "ArrowRightGeometry", this.InventoryByLocationCommand, null),
                new MenuItem("Inventory By Component", "Inventory By Component", "ArrowRightGeometry", this.InventoryByComponentCommand, null),
                new MenuItem("Inventory Value Report", "Inventory Value Report", "ArrowRightGeometry", this.InventoryValueReportCommand, null),
                 new MenuItem("Spare Listing", "Spare Listing", null, this.SpareListingReportCommand, null),
                new MenuItem(_criticalSpareListReportName, _criticalSpareListReportName, null, this.CriticalSpareListingReportCommand, null),
                new MenuItem("Spare Barcode Listing", "Spare Barcode Listing", "ScannedBarcodeGeometry", this.SpareBarcodeReportCommand, null),
                new MenuItem("Spare Part Label", "Spare Part Label", "ScannedBarcodeGeometry", this.SpareLabelReportCommand, null),
                new MenuItem("Hazardous Goods Report", "Hazardous Goods Report", "AlertGeometry", this.HazardousGoodsReportCommand, null),
                new MenuItem("Operational Minimum Spares List Report", "Operational Minimum Spares List Report", null, this.OperationalMinimumSparesListReportCommand, null),
                new MenuItem("Spare Usage List Report", "Spare Usage List Report", null, this.NavigateToSpareUsageListReportCommand, null))
            {
                DisplaySize = DisplaySize.Large
            };

            actions.Items.Add(report);

            // The new group is assigned through the property, so the ribbon rebinds.
            ReportsGroup = actions;
        }

        #endregion
        #region ManageLocationsCommand
        /// <summary>
        /// CanNavigateInventoryUpdateByLocation
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateInventoryUpdateByLocation()
        {
            // Always enabled. The vessel check happens when the command runs.
            return true;
        }

        /// <summary>
        /// NavigateInventoryUpdateByLocation
        /// </summary>
        private void NavigateInventoryUpdateByLocation()
        {
            // Only a vessel is checked here before the component and hierarchy are passed on.
            if (this.SelectedVessel != null)
            {
                // SelectedCategoryComponent is read without a null check here.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateInventoryByLocationView(SelectedVessel, SelectedCategoryComponent.ComponentId, ComponentAreaHierarchyList);
            }
            else
            {
                // Without a vessel the user is told to pick one instead.
                VMService.DialogService.AlertOnUI(MessageType.Info, "Please select a vessel.");
            }
        }
        #endregion

        #region Physical Inventory
        /// <summary>
        /// CanImport
        /// </summary>
        /// <returns></returns>
        public bool CanImport()
        {
            // Import is enabled only on component nodes.
            return this.SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId);
        }

        /// <summary>
        /// DownloadTemplate
        /// </summary>
        private void DownloadTemplate()
        {
        }

        /// <summary>
        /// Import
        /// </summary>
        private void Import()
        {
            string errorMessage;

            var workbook = Common.Module.Model.SharedFunctions.ImportExcelFile(out errorMessage);

            if (!string.IsNullOrEmpty(errorMessage))
            {
                // Any error from reading the file is shown as a plain alert.
                VMService.DialogService.Alert(errorMessage);
            }
        }
        #endregion

        #region VesselHeaderDetail
        /// <summary>
        /// Creates the header model once, points it at the given vessel and refreshes it. It then
        /// copies the refreshed vessel name onto SelectedVessel.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            // Craft details are always shown, so daughter crafts appear in the header.
            VesselHeaderDetail.ShowCraftDetails = true;
            // The header's craft switch is routed into the side filter, so choosing a daughter
            // craft reloads the page the same way as picking a vessel.
            VesselHeaderDetail.SelectedVesselChanged = OnSelectedCraftChanged;
            AddIsBusy();
            // This awaits the header's own refresh, with no cancellation token passed.
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
            // The vessel's display name is replaced with the name from the header detail, so the
            // tree root and dialogs show the latest name.
            if (SelectedVessel != null && VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
                this.SelectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
        }

        /// <summary>
        /// OnSelectedCraftChanged
        /// </summary>
        /// <param name="vessel">CraftHeaderDetailsResponseViewModel</param>
        private void OnSelectedCraftChanged(CraftHeaderDetailsResponseViewModel vessel)
        {
            // A craft switch is ignored until the side filter exists.
            if (SideFilterView != null && vessel != null)
            {
                SideFilterView.OnSelectedCraftChanged(vessel);
            }
        }
        #endregion

        #region EditPart
        /// <summary>
        /// EditPart
        /// </summary>
        private void EditPart()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditSpares(NavigationContext, this.SelectedVessel, this.SpareDetailsList.SelectedItem.VivId, null, ComponentAreaHierarchyList);
        }

        #endregion
        #region ManageLocations
        /// <summary>
        /// Uses the header's vessel id rather than SelectedVessel, so the command stays disabled
        /// until the header has been loaded.
        /// </summary>
        private bool CanManageLocations()
        {
            return this.VesselHeaderDetail != null && !string.IsNullOrWhiteSpace(this.VesselHeaderDetail.VesselId);
        }
        private void ManageLocations()
        {
            // The check is repeated when the command runs, and nothing happens when it fails.
            if (CanManageLocations())
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateMapLocation(NavigationContext, this.VesselHeaderDetail.VesselId);
            }
        }
        #endregion

        #region AddSparesLocation
        /// <summary>
        /// CanEditPart
        /// </summary>
        /// <returns></returns>
        private bool CanEditPart()
        {
            return (this.SpareDetailsList != null && this.SpareDetailsList.SelectedItem != null);
        }
        #endregion
        #region InventoryUpdateByComponent
        /// <summary>
        /// NavigateInventoryUpdateByComponent
        /// </summary>
        private void NavigateInventoryUpdateByComponent()
        {
            // Without a component node selected, the user picks a component first in a separate
            // dialog.
            if (this.SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId))
            {
                if (this.SelectedVessel != null)
                {
                    // The component id, its category id and its parent component id go along with
                    // this view's ID.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateInventoryUpdateByComponent(this.SelectedVessel, this.SelectedCategoryComponent.ComponentId, SelectedCategoryComponent.CategoryId, this.ID, false, SelectedCategoryComponent.ParentComponentId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Please select a vessel.");
                }
            }
            else
            {
                if (this.SelectedVessel != null)
                {
                    // The component picker is told that the request comes from the spare details
                    // module.
                    VMService.ModuleNavigationService.PlannedMaintenance.NavigateInventoryUpdateSelectComponent(NavigationContext, this.SelectedVessel, this.ID, VesselModules.SpareDetails.GetKeyValue());
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "Please select a vessel.");
                }
            }

        }
        #endregion

        #region MoveSpares
        /// <summary>
        /// CanMoveSpares
        /// </summary>
        /// <returns></returns>
        private bool CanMoveSpares()
        {
            // Always enabled. MoveSpares alerts when no vessel is selected.
            return true;
        }

        /// <summary>
        /// MoveSpares
        /// </summary>
        private void MoveSpares()
        {
            if (this.SelectedVessel != null)
            {
                // The backing field holds the same object that the property check above read.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateMoveSparesView(this._selectedVessel);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Please select a vessel.");
            }
        }
        #endregion

        #region NavigateInventoryByComponentReport
        private void NavigateInventoryByComponentReport()
        {
            // The component id and name are sent only for a component node. Category, system area
            // and root nodes send null for both.
            var param = new PMSNavigationParameter()
            {
                SelectedVessel = this.SelectedVessel,
                ComponentId = this.SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.ComponentId : null,
                ComponentName = this.SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(this.SelectedCategoryComponent.ComponentId) ? this.SelectedCategoryComponent.Name : null
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateInventoryByComponentReport(NavigationContext, param);
        }

        /// <summary>
        /// Any selected vessel enables the report.
        /// </summary>
        private bool CanNavigateInventoryByComponentReport()
        {
            return this.SelectedVessel != null;
        }
        #endregion
        #region InventoryValueReport

        /// <summary>
        /// Any selected vessel enables the report.
        /// </summary>
        private bool CanPrintInventoryValueReport()
        {
            return this.SelectedVessel != null;
        }

        private void PrintInventoryValueReport()
        {
            // The report screen receives the vessel id and this view's ID as a keyed dictionary.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateInventoryValueReport(NavigationContext, GetInventoryValueReportParameters());
        }

        /// <summary>
        /// Returns the vessel id, or null without a vessel, together with this view's ID as the
        /// parent.
        /// </summary>
        private Dictionary<string, object> GetInventoryValueReportParameters()
        {
            return new Dictionary<string, object>
            {
                { "VesselId", this._selectedVessel != null ? this._selectedVessel.Identifier : null },
                { "ParentId", this.ID }
            };
        }

        /// <summary>
        /// Opens the purchase basket for the current vessel. Without a vessel nothing happens.
        /// </summary>
        private void NavigatePurchaseBasket()
        {
            if (this.SelectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigatePurchaseBasket(NavigationContext, this.SelectedVessel.Identifier, null);
            }
        }

        private void DownloadInventoryValueReport()
        {
            // The pack URI addresses a PDF embedded as a resource in this module's assembly.
            string resourceLocator = "pack://application:,,,/EvraTo.Framework.PlannedMaintenance;component/View/Start/InventoryDemoReport/MarineSparesInventoryValueReport.pdf";
            Uri uri = new Uri(resourceLocator);
            try
            {
                if (uri != null)
                {
                    using (Stream stream = Application.GetResourceStream(uri).Stream)
                    {
                        // The demo PDF is copied into the user's Downloads folder and opened with
                        // the default viewer. Any failure is swallowed silently.
                        string folder = Environment.GetFolderPath(System.Environment.SpecialFolder.UserProfile);
                        // The Downloads folder is taken to be under the user profile.
                        string fileName = Path.Combine(folder, @"Downloads\");
                        // The file name is fixed, so each run writes to the same path.
                        var downLoadFilePath = fileName + "MarineSparesInventoryValueReport.pdf";
                        using (FileStream stmWrite = File.OpenWrite(downLoadFilePath))
                        {
                            // The whole resource is read into one buffer sized from the stream's
                            // length and then written out.
                            byte[] Buffer = new Byte[stream.Length];
                            stream.Read(Buffer, 0, Buffer.Length);
                            stmWrite.Write(Buffer, 0, Buffer.Length);
                            stmWrite.Close();
                        }

                        if (File.Exists(downLoadFilePath))
                        {
                            // Process.Start with a file path opens the file in the application
                            // registered for its type.
                            Process.Start(downLoadFilePath);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }
        #endregion
        #region Generate Barcode Report

        /// <summary>
        /// CanPrintSpareBarcode
        /// </summary>
        /// <returns></returns>
        private bool CanPrintSpareBarcode()
        {
            // Barcode printing needs a vessel and exactly one selected spare.
            return this.SelectedVessel != null && this.SpareDetailsList != null && this.SpareDetailsList.SelectedItem != null && this.SpareDetailsList.SelectedItems != null && this.SpareDetailsList.SelectedItems.Count == 1;
        }

        #endregion Generate Barcode Report

        #region PrintSpareBarcode

        /// <summary>
        /// PrintSpareBarcode
        /// </summary>
        private void PrintSpareBarcode()
        {
            // The selection is checked again when the command runs, just before the export starts.
            if (CanPrintSpareBarcode())
            {
                var task = PrintSpareBarcodeAsync();
            }
        }

        /// <summary>
        /// PrintSpareBarcode Report
        /// </summary>
        private async Task PrintSpareBarcodeAsync()
        {
            // Prints the barcode for the single selected spare, using the barcode listing
            // definition narrowed to one inventory row.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.Spare_Barcode_Listing_Report.GetKeyValue(), token);
                // Only one spare is printed: the report's vessel and VivId parameters are set to
                // the current vessel and the selected item.
                if (reportRequest != null && !string.IsNullOrWhiteSpace(this._selectedVessel.Identifier))
                {
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // else-if: a parameter name that matches both substrings gets only the
                        // vessel id.
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            reportParameter.ValueToSet = new List<dynamic>() { this._selectedVessel.Identifier };
                        }
                        else if (reportParameter.ParameterName.Contains("@sVivId"))
                        {
                            // The row is read when the parameters are set, after the definition
                            // lookup has returned.
                            reportParameter.ValueToSet = new List<dynamic>() { this.SpareDetailsList.SelectedItem.VivId };
                        }
                    }

                    CreateProgess();
                    // The export shares the token created at the start of this method.
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        #endregion PrintSpareBarcode

        private bool CanSearchSpares(SearchSparePartResponseViewModel selectedSpare)
        {
            // Always enabled. SearchSpares reads the vessel field directly.
            return true;
        }

        /// <summary>
        /// SearchSpares
        /// </summary>
        /// <param name="selectedSpare">SearchSparePartResponseViewModel</param>        
        private void SearchSpares(SearchSparePartResponseViewModel selectedSpare)
        {
            // A null spare leaves the name and maker reference null. The vessel, however, must be
            // selected.
            Dictionary<string, string> param = new Dictionary<string, string>
               {
                    {"VesselId", this._selectedVessel.Identifier },
                   { "PartName", selectedSpare?.VesselInventoryName },
                   { "MakerReferenceNumber", selectedSpare?.MakerReferenceNumber }
               };
            // The vessel-owner part search in purchasing opens with string parameters only.
            VMService.ModuleNavigationService.Purchasing.PurchasingNavigationVesselOwnerPartSearch(NavigationContext, param);
        }

        #region Hazardous Goods Report

        /// <summary>
        /// Needs a vessel with a non-blank identifier.
        /// </summary>
        private bool CanNavigateHazardousGoodsReport()
        {
            return this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier);
        }

        private void NavigateHazardousGoodsReport()
        {
            // The whole vessel menu item is passed to the report.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateHazardousGoodsReport(NavigationContext, SelectedVessel);
        }
        #endregion

        /// <summary>
        /// Reads the vessel's top-level hierarchy template into _hierarchyTemplateId for the tree
        /// requests and dialogs.
        /// </summary>
        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            AddIsBusy();

            List<VesselSpecificAttribute> vesselSpecificAttributes = null;

            // Only the top-level hierarchy template attribute is requested.
            var vesselSpecificAttributeTypes = new List<VesselSpecificAttributeType>() { VesselSpecificAttributeType.TopLevelHierarchyTemplate };

            try
            {
                if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier))
                {
                    vesselSpecificAttributes = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest
                    {
                        VesselId = this.SelectedVessel.Identifier,
                        AttributeType = vesselSpecificAttributeTypes
                    }, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // An empty or cancelled result takes the else branch and clears the template id, so
            // the tree dialogs get no template for this vessel.
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                // Only the top-level hierarchy template attribute is read. When the attribute has
                // no detail, the previous template id is kept.
                var vesselAttributeHierarchyTemplateDetail = vesselSpecificAttributes.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.TopLevelHierarchyTemplate.GetKeyValue());

                if (vesselAttributeHierarchyTemplateDetail != null && vesselAttributeHierarchyTemplateDetail.AttributeDetail != null)
                {
                    this._hierarchyTemplateId = vesselAttributeHierarchyTemplateDetail.AttributeDetail.AttributeValue;
                }
            }
            else
                this._hierarchyTemplateId = null;
        }
        #region CalculateConsumptionRate
        /// <summary>
        /// Needs a vessel with a non-blank identifier.
        /// </summary>
        private bool CanCalculateConsumptionRate()
        {
            return this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier);
        }

        private void CalculateConsumptionRate()
        {
            // The calculation starts without being awaited.
            var task = CalculateConsumptionRateAsync();
        }
        /// <summary>
        /// Asks the service to recalculate spare consumption rates for the current vessel,
        /// cancelling loads on the previous token first.
        /// </summary>
        private async Task CalculateConsumptionRateAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            UpdateResponse<bool> response = null;
            try
            {
                if (this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier))
                {
                    // The service returns an update response, and only its success flag is read.
                    response = await VMService.DataService.VesselPMSService.CalculateSparesConsumptionRate(this.SelectedVessel.Identifier, token);
                }


            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            // Failures and cancellations finish silently, and only success shows a message.
            if (response != null && response.OperationSuccess)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Consumption rate calculation completed.");
            }
        }
        #endregion
        #region Spare Forecast View

        #region Command Methods

        /// <summary>
        /// CanNavigateToSpareForecast
        /// </summary>
        /// <returns></returns>
        private bool CanNavigateToSpareForecast()
        {
            // Depends only on the permission. NavigateToSpareForecast does nothing without a
            // vessel.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "9FB29639-8335-4D9B-A27A-0CCD0556BE94").Permission;
        }

        /// <summary>
        /// NavigateToSpareForecast
        /// </summary>
        private void NavigateToSpareForecast()
        {
            if (this._selectedVessel != null)
            {
                // The forecast view gets both the vessel id and the vessel item.
                PMSNavigationParameter param = new PMSNavigationParameter
                {
                    VesselId = this.SelectedVessel.Identifier,
                    SelectedVessel = this.SelectedVessel
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSpareForecastView(param);
            }
        }

        #endregion Command Methods

        #endregion Spare Forecast View
        #region RobStatusFilter
        /// <summary>
        /// FilterListing
        /// </summary>
        /// <param name="statisticLabel"></param>
        private void FilterListing(string statisticLabel)
        {
            // Applies a statistic tile's ROB filter to the list and reloads it from the vessel
            // root. A blank label or a missing list does nothing.
            if (!string.IsNullOrWhiteSpace(statisticLabel) && (SpareDetailsList != null))
            {
                // The label is matched by substring and the checks run in order, so a label
                // containing both "Tech" and "Opr" is treated as technical-minimum. Each branch
                // switches on exactly one ROB filter and clears the other three.
                if (statisticLabel.Contains("Tech"))
                {
                    // Example: a tile label containing Tech sets RobBelowTechnicalMin true and
                    // clears the operational, allocated and greater-than-zero filters.
                    SpareDetailsList.RobBelowTechnicalMin = true;
                    SpareDetailsList.RobBelowOperationalMin = false;
                    if (SpareDetailsList.SparePartRequest != null)
                    {
                        SpareDetailsList.SparePartRequest.RobBelowAllocatedQuantity = false;
                    }
                    SpareDetailsList.RobGreaterThanZero = false;
                }
                else if (statisticLabel.Contains("Opr"))
                {
                    SpareDetailsList.RobBelowTechnicalMin = false;
                    SpareDetailsList.RobBelowOperationalMin = true;
                    if (SpareDetailsList.SparePartRequest != null)
                    {
                        SpareDetailsList.SparePartRequest.RobBelowAllocatedQuantity = false;
                    }
                    SpareDetailsList.RobGreaterThanZero = false;
                }
                else if (statisticLabel.Contains("Allocated"))
                {
                    SpareDetailsList.RobBelowTechnicalMin = false;
                    SpareDetailsList.RobBelowOperationalMin = false;
                    if (SpareDetailsList.SparePartRequest != null)
                    {
                        SpareDetailsList.SparePartRequest.RobBelowAllocatedQuantity = true;
                    }
                    SpareDetailsList.RobGreaterThanZero = false;
                }
                else if (statisticLabel.Contains("Greater"))
                {
                    SpareDetailsList.RobBelowTechnicalMin = false;
                    SpareDetailsList.RobBelowOperationalMin = false;
                    if (SpareDetailsList.SparePartRequest != null)
                    {
                        SpareDetailsList.SparePartRequest.RobBelowAllocatedQuantity = false;
                    }
                    SpareDetailsList.RobGreaterThanZero = true;
                }
                if (CategoryComponent != null)
                {
                    // The backing field is set directly so the setter's GetChildComponents reload
                    // is skipped. The raise below still moves the tree highlight back to the root,
                    // and the spare list is rebuilt just below with the new ROB filter.
                    this._selectedCategoryComponent = this.CategoryComponent.FirstOrDefault();
                    RaisePropertyChanged(() => this.SelectedCategoryComponent);
                }

                this.SpareDetailsList.AddIsBusy();
                this.SpareDetailsList.CleanupItems();
                this.SpareDetailsList.Clear();
                // The reload runs only when the list's search request validates. Otherwise the
                // list stays empty after the clear.
                if (this.SpareDetailsList != null && this.SpareDetailsList.SparePartRequest != null  && this.SpareDetailsList.SparePartRequest.Validate())
                {
                    // This mirrors the reload in GetChildComponents. A category or system area
                    // node falls back to its parent component id.
                    this.SpareDetailsList.RefreshSparesDetails(this.SelectedCategoryComponent.SyaId, this.SelectedCategoryComponent.CategoryId, this.SelectedCategoryComponent.ComponentId ?? this.SelectedCategoryComponent.ParentComponentId);
                }
                // Busy on the list is cleared after the reload has been started.
                this.SpareDetailsList.RemoveIsBusy();
            }
        }
        #endregion
        #region AddToLandingBasketCommand
        private bool CanNavigateAddToLandingBasket()
        {
            // At least one checked row is required before spares can be added to the landing
            // basket.
            return this.SpareDetailsList != null && this.SpareDetailsList.Any(x => x.IsSelected);
        }
        private void NavigateAddToLandingBasket()
        {
            // Only the inventory ids of checked rows are sent, tagged with the spare-details UI
            // source and this view's ID.
            LandingBasketNavigationParameter parameter = new LandingBasketNavigationParameter()
            {
                VesselId = this.SelectedVessel != null ? SelectedVessel.Identifier : null,
                ParentId = this.ID,
                MlaIdUISource = LandingBasketUISource.SpareDetails.GetKeyValue(),
                VivIds = this.SpareDetailsList.Where(x => x.IsSelected).Select(y => y.VivId).ToList()
            };

            // The landing basket dialog opens on this page's navigation context.
            VMService.ModuleNavigationService.Common.NavigateToAddToLandingBasketView(NavigationContext, parameter);
        }
        #endregion
        #region Landing Basket
        /// <summary>
        /// Fetches the landing basket count for the current vessel and copies it onto the badge.
        /// </summary>
        private async Task GetLandingBasketCount(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // The count field is written directly, so no property-change notification fires.
                // The menu badge is updated below instead.
                this._landingBasketCount = await VMService.DataService.VesselPMSService.GetLandingBasketCount(this.SelectedVessel.Identifier, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            if (this._landingBasketMenu != null)
            {
                // The badge takes the stored count even when the call was cancelled.
                this._landingBasketMenu.Count = this._landingBasketCount;
            }
        }
        private bool CanNavigateLandingBasket()
        {
            // Needs a vessel with a non-blank identifier.
            return this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier);
        }
        private void NavigateLandingBasket()
        {
            // The basket opens with CreateLandingFormFlag set and this view's ID as the parent.
            LandingBasketNavigationParameter parameter = new LandingBasketNavigationParameter()
            {
                VesselId = this.SelectedVessel != null ? SelectedVessel.Identifier : null,
                ParentId = this.ID,
                CreateLandingFormFlag = true,
            };
            VMService.ModuleNavigationService.Common.NavigateToLandingBasketView(NavigationContext, parameter);
        }
        #endregion
        #region UpdateLandingBasketCount
        /// <summary>
        /// UpdateLandingBasketCount
        /// </summary>
        /// <param name="refreshLandingBasketCount"></param>
        private void UpdateLandingBasketCount(bool refreshLandingBasketCount)
        {
            // Unlike the purchase basket refresh, this releases the current token first, which
            // cancels other loads before counting.
            if (refreshLandingBasketCount)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();
                var task = GetLandingBasketCount(token);
            }
        }
        #endregion
        #region CreateLandingForm
        /// <summary>
        /// CreateLandingForm
        /// </summary>
        /// <param name="landingItems"></param>
        private void CreateLandingForm(List<LandingFormItemDetail> landingItems)
        {
            // Handler for the ID-prefixed CreateLandingFormToken. It opens the landing form start
            // view with the items that the message carried.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateLandingFormStartView(NavigationContext, new LandingFormNavigationParameter()
            {
                ParentId = this.ID,
                VesselId = this.SelectedVessel != null ? SelectedVessel.Identifier : null,
                SelectedVessel = this.SelectedVessel,
                LandingItems = landingItems
            });
        }
        #endregion
        #region UpdateLandingBasketCountAndOpenLandingBasket
        /// <summary>
        /// UpdateLandingBasketCountAndOpenLandingBasket
        /// </summary>
        /// <param name="refreshLandingBasketCountAndOpenLandingBasket"></param>
        private void UpdateLandingBasketCountAndOpenLandingBasket(bool refreshLandingBasketCountAndOpenLandingBasket)
        {
            // The basket is opened immediately and does not wait for the count refresh.
            UpdateLandingBasketCount(refreshLandingBasketCountAndOpenLandingBasket);
            // NavigateLandingBasket runs even when the payload is false.
            NavigateLandingBasket();
        }
        #endregion
        #region Check And Set New Tree Version Applicable
        /// <summary>
        /// Reads the vessel's tree-version attribute and sets _useTreeWithComponentHierarchy for
        /// later tree requests.
        /// </summary>
        private async Task CheckNewSysteamAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;
            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // Only the tree-version attribute is requested.
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                    {
                        VesselId = vesselId,
                        AttributeType =
                        new List<VesselSpecificAttributeType>()
                        {
                            VesselSpecificAttributeType.UseTreeWithComponentHierarchy
                        }
                    }, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // The component-hierarchy tree flag defaults to false when the attribute is missing or
            // has no bit value. It feeds every later tree request.
            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x => x.VlkIdLookupCode == VesselSpecificAttributeType.UseTreeWithComponentHierarchy.GetKeyValue()))
            {
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x => x.VlkIdLookupCode == VesselSpecificAttributeType.UseTreeWithComponentHierarchy.GetKeyValue());
                if (specificAttribute != null && specificAttribute.ValueBit.HasValue)
                {
                    // Example: an attribute with a bit value of true makes later tree requests use
                    // the component hierarchy tree.
                    _useTreeWithComponentHierarchy = specificAttribute.ValueBit.Value;
                }
                else
                {
                    _useTreeWithComponentHierarchy = false;
                }
            }
            else
                _useTreeWithComponentHierarchy = false;
        }
        #endregion
        #region Vessel Sentinel Vessel

        /// <summary>
        /// Loads the sentinel value for the vessel outside vessel view. A missing value becomes an
        /// empty model.
        /// </summary>
        private async Task GetVesselSentinelValue(string vesselId, CancellationToken token)
        {
            // Sentinel values are not loaded in vessel view.
            if(IsVesselView)
            {
                return;
            }
            AddIsBusy();
            VesselSentinelValue vesselSentinelValue = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // A blank vessel id skips the call, and the panel gets an empty model below.
                    vesselSentinelValue = await VMService.DataService.SSSentinelAPI.GetVesselSentinelValueById(vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            // A missing value gives an empty model, so the bound panel clears rather than keeping
            // the previous vessel's value.
            if (vesselSentinelValue != null)
            {
                VesselSentinelValue = new VesselSentinelValueViewModel(vesselSentinelValue, this.NavigationContext);
            }
            else
            {

                VesselSentinelValue = new VesselSentinelValueViewModel(this.NavigationContext);
            }
        }
        #endregion
        #region OperationalMinimumSparesListReport
        /// <summary>
        /// Any selected vessel enables the report.
        /// </summary>
        private bool CanOperationalMinimumSparesListReport()
        {
            return this.SelectedVessel != null;
        }

        private void OperationalMinimumSparesListReport()
        {
            // The export starts without being awaited.
            var task = PrintOperationalMinimumSparesListReportAsync();
        }

        private async Task PrintOperationalMinimumSparesListReportAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.OMinSparesReport.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    // This report is always exported as Excel and filtered only by vessel.
                    reportRequest.ReportFormat = ReportExportTypes.Excel;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@sVES_ID"))
                        {
                            // The vessel id is the only parameter set. Every other parameter keeps
                            // the definition's value.
                            reportParameter.ValueToSet = new List<dynamic>() { this.SelectedVessel.Identifier };
                        }
                    }

                    CreateProgess();
                    await new VesselReportServices().ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, "No details found.");
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
                CleanupProgess();
            }
        }
        #endregion

        #region UsageListReport
        /// <summary>
        /// Needs a vessel with a non-blank identifier.
        /// </summary>
        private bool CanNavigateToSpareUsageListReport()
        {
            return this.SelectedVessel != null && !string.IsNullOrWhiteSpace(this.SelectedVessel.Identifier);
        }

        private void NavigateToSpareUsageListReport()
        {
            // The vessel is checked again when the command runs.
            if (this.SelectedVessel != null)
            {
                PMSNavigationParameter param = new PMSNavigationParameter
                {
                    VesselId = this.SelectedVessel.Identifier
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToSpareUsageListReportView(NavigationContext, param);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Please select a vessel.");
            }
        }
        #endregion
        #region GlobalPartsSearch
        private bool CanPartsGlobalSearch()
        {
            // Global search needs the permission and a selected vessel with an identifier.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "7C7BFFCD-781B-445F-A210-6E9F0A60454A").Permission && this._selectedVessel != null && !string.IsNullOrWhiteSpace(this._selectedVessel.Identifier);
        }
        private bool CanSelectedPartGlobalSearch()
        {
            // The row-level global search needs a current item with at most one checked row.
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "7C7BFFCD-781B-445F-A210-6E9F0A60454A").Permission && SpareDetailsList != null && SpareDetailsList.SelectedItem != null && SpareDetailsList.Count(x => x.IsSelected) <= 1;
        }
        private void PartsGlobalSearch()
        {
            // The dialog receives this view's ID and the vessel id, or null without a vessel.
            var param = new PMSNavigationParameter()
            {
                ParentId = this.ID,
                VesselId = this._selectedVessel != null ? this._selectedVessel.Identifier : null
            };
            // The maker reference and name of the selected part are prefilled only when at most
            // one row is checked. Otherwise the search opens blank.
            if (this.SpareDetailsList != null && this.SpareDetailsList.SelectedItem != null && SpareDetailsList.Count(x => x.IsSelected) <= 1)
            {
                var selectedPart = this.SpareDetailsList.SelectedItem;
                param.MakerRefNo = selectedPart.MakerReferenceNumber;
                param.PartName = selectedPart.VesselInventoryName;
            }
            // The global search dialog opens on this page's navigation context.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateGlobalPartsSearchDialog(NavigationContext, param);
        }
        #endregion

        #region OnSpareBulkImport
        private void OnSpareBulkImport(string bulkSpareImportRequestId)
        {
            // The id is stored before the subscription is added, so the first response can be
            // matched against it.
            _bulkSpareImportRequestId = bulkSpareImportRequestId;
            // This handler is added on each import and never removed in the shown code. Responses
            // are matched by request id, so only the latest import's result is alerted.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += OnSpareBulkImportResponse;
        }

        private void OnSpareBulkImportResponse(object sender, CustomQueueResponse reportResponse)
        {
            // Responses that belong to other requests, and null responses, are ignored.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _bulkSpareImportRequestId))
            {
                // Only failures with a message are shown, and only the first one per import.
                if (!reportResponse.IsSuccess && !string.IsNullOrWhiteSpace(reportResponse.MessageContent) && !_bulkSpareImportFailureMessageDisplayed)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Info, reportResponse.MessageContent);
                    _bulkSpareImportFailureMessageDisplayed = true;
                }
            }
        }

        #endregion
        /// <summary>
        /// Detaches the completion handler and drops the indicator. Calling it again once Progress
        /// is null does nothing.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Clean up object.
        /// </summary>
        public override void Cleanup()
        {
            // The tokens built with ID must be unregistered with the same ID, otherwise the
            // handlers stay registered on the messenger.
            Messenger.Default.Unregister<bool>(this, "RefreshManageLocationCountToken",  RefreshManageLocationCount);
            Messenger.Default.Unregister<bool>(this, "RefreshPurchaseBasketCountToken", RefreshPurchaseBasketCount);
            Messenger.Default.Unregister<string>(this, "SparesAddedToPurchaseBasketToken", OnAddToPurchaseBasketClosed);
            Messenger.Default.Unregister<bool>(this, ID + "RefreshLandingBasketCountToken", UpdateLandingBasketCount);
            Messenger.Default.Unregister<List<LandingFormItemDetail>>(this, ID + "CreateLandingFormToken", CreateLandingForm);
            Messenger.Default.Unregister<bool>(this, ID + "RefreshLandingBasketCountAndMoveToBasketToken", UpdateLandingBasketCountAndOpenLandingBasket);
            // The context menu list is emptied before it is dropped.
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if (this.VesselNextPosition != null)
            {
                this.VesselNextPosition.Cleanup();
                this.VesselNextPosition = null;
            }

            if (this._actions != null)
            {
                this._actions.Cleanup();
                this._actions = null;
            }
            if (this._catalogueActions != null)
            {
                this._catalogueActions.Cleanup();
                this._catalogueActions = null;
            }
            if (this.SideFilterView != null)
            {
                this.SideFilterView.Cleanup();
                this.SideFilterView = null;
            }
            if (this.SpareDetailsView != null)
            {
                this.SpareDetailsView.Cleanup();
                this.SpareDetailsView = null;
            }
            // Assigning null through the setter still runs GetChildComponents, which for a null
            // node only re-queries the commands.
            if (this.SelectedCategoryComponent != null)
            {
                this.SelectedCategoryComponent.Cleanup();
                this.SelectedCategoryComponent = null;
            }
            if (this.SelectedVessel != null)
            {
                // Going through the setter runs OnSelectedVesselChanged once more.
                // SpareDetailsView is already null by then, so it only re-queries the commands.
                this.SelectedVessel = null;
            }

            if (this.ComponentAreaHierarchyList != null)
            {
                // Each hierarchy entry is cleaned up before the list is cleared and dropped.
                this.ComponentAreaHierarchyList.ForEach(x => x.Cleanup());
                this.ComponentAreaHierarchyList.Clear();
                this.ComponentAreaHierarchyList = null;
            }

            if (this.SpareDetailsList != null)
            {
                // The list's events are detached before it is cleaned up, so a late event cannot
                // call back into this disposed view model.
                this.SpareDetailsList.OnSelectedItemsChange -= this.SelectedItemsChanged;
                this.SpareDetailsList.UpdateSummaryStats -= this.RefrehsSummaryStats;
                this.SpareDetailsList.Cleanup();
                this.SpareDetailsList = null;
            }

            if (this.CategoryComponent != null)
            {
                this.CategoryComponent.Cleanup();
                this.CategoryComponent = null;
            }

            if (this.SparesStatusList != null)
            {
                this.SparesStatusList.Cleanup();
                this.SparesStatusList = null;
            }

            if (this.ContextOperations != null)
            {
                this.ContextOperations.Cleanup();
                this.ContextOperations = null;
            }

            if (this.VesselHeaderDetail != null)
            {
                this.VesselHeaderDetail.Cleanup();
                this.VesselHeaderDetail = null;
            }

            if (_spareRequest != null)
            {
                _spareRequest = null;
            }

            if (_requisitionActions != null)
            {
                _requisitionActions.Cleanup();
                _requisitionActions = null;
            }

            if (_purchaseBasket != null)
            {
                _purchaseBasket.Cleanup();
                _purchaseBasket = null;
            }

            if (_reportsGroup != null)
            {
                _reportsGroup.Cleanup();
                _reportsGroup = null;
            }

            if (_landingBasketMenu != null)
            {
                _landingBasketMenu.Cleanup();
                _landingBasketMenu = null;
            }

            if (_vesselSentinelValue != null)
            {
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }

            if(_searchActions != null)
            {
                _searchActions.Cleanup();
                _searchActions = null;
            }
            // The progress indicator is released before the command fields are dropped.
            CleanupProgess();
            // Dropping the command fields means their getters would build fresh commands if they
            // were read again.
            _editCommand = null;
            _viewSpareCommand = null;
            _moveSparesCommand = null;
            _addCommand = null;
            _addCommand = null;
            _importCommand = null;
            _validateInCatalogueCommand = null;
            _importFromCatalogueCommand = null;
            _bulkImportCommand = null;
            _downloadTemplateCommand = null;
            _downloadInventoryValueReportCommand = null;
            _inventoryByLocationCommand = null;
            _inventoryByComponentCommand = null;
            _createRequisitionCommand = null;
            _navigatePurchaseBasketCommand = null;
            _spareListingReportCommand = null;
            _spareBarcodeReportCommand = null;
            _spareLabelReportCommand = null;
            _refreshSparesCommand = null;
            _criticalSpareListingReportCommand = null;
            _deleteCommand = null;
            _inventoryValueReportCommand = null;
            _addToPurchaseBasketCommand = null;
            _copySparesCommand = null;
            _navigateBarcodeCommand = null;
            _printSpareBarcodeCommand = null;
            _hazardousGoodsReportCommand = null;
            _calculateConsumptionRateCommand = null;
            _viewSpareForecastCommand = null;
            _filterCommand = null;
            _addToLandingBasketCommand = null;
            _navigateLandingBasketCommand = null;
            _operationalMinimumSparesListReportCommand = null;
            _searchSparesCommand = null;
            _selectedPartGlobalSearchCommand = null;
            if (_navigateToSpareUsageListReportCommand != null)
            {
                _navigateToSpareUsageListReportCommand = null;
            }
            // The base class cleanup runs last, after this view model's own handlers and child
            // view models have been released.
            base.Cleanup();
        }
    }
}
