/*
 * Loads and keeps in step everything an orders screen shows for one vessel. When a vessel is
 * chosen, GetVesselDetails fetches the header, next port, status counts, vessel attributes and
 * company account in parallel, and the header load replaces the equipment tree with a single root
 * node. Selecting a tree node loads its children and breadcrumb, refreshes the order listing
 * through GetOrderListing and recomputes which requisition types may be created. Badge counts come
 * from data services and are fetched again on messenger tokens. Private fields such as _vesselId,
 * _syaId and _isLocatingOrder carry state between these async steps, so the order in which they
 * are assigned matters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Catalogue;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.Framework.Resource;
using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using ReportMaster = EvraTo.DataServices.Shared.Enumerations.Purchasing.ReportMaster;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using VesselOrderSearchRequest = EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchRequest;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    /// <summary>
    /// Screen view model for a vessel's purchase orders. It keeps the order list, the side filter,
    /// the status counts, the equipment tree and the requisition menus in step with the selected
    /// vessel.
    /// </summary>
    public class VesselOrdersViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Stored when OtherActions and Reports are first built, so later count fetches can update
        /// the badges in place. Until those menus are read these stay null, and count fetches then
        /// only change the count properties.
        /// </summary>
        private MenuItem _menuItemPendingCertificate;
        private MenuItem _menuItemPurchaseBasket;
        private MenuItem _menuItemFreightOrder;
        /// <summary>
        /// Target system area while an order is being located, also used as the category id for
        /// hierarchy lookups. LocateOrder fills it from the selected order, and
        /// SetSelectedCategoryComponentTree clears it once the walk ends.
        /// </summary>
        private string _selectedSystemAreaId;
        /// <summary>
        /// Order number that OrderListLoaded reselects after each listing refresh. It is set by
        /// LocateOrder and by the string "Create Requisition" message, and it is not cleared when
        /// locating finishes.
        /// </summary>
        private string _selectedOrderNumber;
        /// <summary>
        /// Fallback component id for the hierarchy request in GetComponentAreaHierarcyPath. It is
        /// used when _selectedComponentId is empty, for example for an order that has a parent
        /// component but no component of its own.
        /// </summary>
        private string _selectedParentComponentId;
        private string _selectedComponentId;
        /// <summary>
        /// True while the tree walk toward a located order is running. In that state
        /// GetChildComponents does not refresh the listing, and GetComponentAreaHierarcyPath keeps
        /// the ids LocateOrder stored instead of reading them from the selected node.
        /// </summary>
        private bool _isLocatingOrder;
        /// <summary>
        /// Path returned for the located order. SetSelectedCategoryComponentTree matches the
        /// current node's children against the TopSystemAreaId, ParentId and PgrId values in it to
        /// choose the next step down.
        /// </summary>
        private List<ComponentHierarchyResponse> _componentHierarchy;
        /// <summary>
        /// Vessel whose counts, catalogues and selected-node hierarchy are fetched.
        /// GetVesselOrdersAsync compares it with SelectedVessel.Identifier to tell a vessel change
        /// apart from a plain filter reapply.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Optional request taken from the navigation dictionary. It supplies landing statuses, the
        /// additional-info flag and the order and company to preselect. RefreshAsync sets it to
        /// null when no dictionary is passed.
        /// </summary>
        private VesselOrderSearchRequest _vesselOrderRequest;
        /// <summary>
        /// Remembered between SearchSpare or SearchConsumable and NavigateToCreateRequisition,
        /// which the tree dialog calls back later. Service requisitions pass their type directly
        /// and leave this field unchanged.
        /// </summary>
        private PurchaseOrderType _orderType = PurchaseOrderType.Consumable;
        /// <summary>
        /// Top system area of the selected node. GetSystemAreaPath writes it and
        /// GetCreateRequisitionMenuItems reads it; an empty value enables all three requisition
        /// types.
        /// </summary>
        private string _syaId;
        private bool _isSystemAreaTreeOpen = true;
        /// <summary>
        /// The child that the tree walk last chose through a hierarchy match. Its
        /// OnChildCategoryComponentLoaded handler is removed at the start of the next step.
        /// </summary>
        private ComponentCategoryTreeResponseViewModel _previousSelectedCategoryComponent;



        private bool _isInitialLoad;

        /// <summary>
        /// Backing flags for the CanExecute checks of the three search commands. They start false
        /// and are set only in GetCreateRequisitionMenuItems, so spare, consumable and service
        /// creation stay disabled until a node has been selected.
        /// </summary>
        private bool _isSpare, _isConsumables, _isService;

        /// <summary>
        /// Value of the vessel's ComponentVersionId attribute, passed to tree searches and the tree
        /// dialog. A non-empty attribute list without that attribute leaves the earlier value in
        /// place, while an empty or missing list sets it to null.
        /// </summary>
        private string _hierarchyTemplateId;

        /// <summary>
        /// Catalogue ids that apply to _vesselId. AddFromCatalog passes them unchanged to the
        /// catalogue selection view.
        /// </summary>
        private List<AvailableCatalogResponse> _availableCatalogues;

        /// <summary>
        /// Company account of the selected vessel. GetMarketPlaceFlagForVessel reads its COY_ID and
        /// AddFromCatalog reads its CUR_ID, and both fall back to null when no account is loaded.
        /// </summary>
        private AccountCompanyInfo _companyAccountDetails;

        /// <summary>
        /// Gate for CanAddFromCatalog, recomputed from _availableCatalogues on every catalogue
        /// fetch.
        /// </summary>
        private bool _areCatalogsAvailable;

        /// <summary>
        /// Whether tree searches and the tree dialog use the component-hierarchy form.
        /// CheckNewSystemAreaComponentTreeApplicable sets it, and it is false by default.
        /// </summary>
        private bool _useTreeWithComponentHierarchy;

        /// <summary>
        /// Marketplace texts passed into every set of create-requisition parameters.
        /// GetMarketPlaceTexts also reads two tag texts from them.
        /// </summary>
        private List<MarketPlaceTextResponse> _marketPlaceTexts;

        /// <summary>
        /// Path from the top area down to the selected node. GetSelectedTreeHierarcyPath rebuilds
        /// it just before a requisition or the tree dialog opens, and both receive it.
        /// </summary>
        private List<ComponentHierarchyResponse> _selectedTreeHierarchy;
        /// <summary>
        /// Comma-split system area id lists from the vessel attribute lookup. While the consumable
        /// list is null, any non-empty _syaId falls through every rule in
        /// GetCreateRequisitionMenuItems to the consumable-only case.
        /// </summary>
        private List<string> _consumableSystemArea;
        private List<string> _serviceSystemArea;
        #endregion

        #region Public Properties

        private ProgressIndicator _progress;
        /// <summary>
        /// Progress indicator for the manifest export. CreateProgess creates it, the export service
        /// reports into it, and CleanupProgess detaches and clears it on completion or when the
        /// export ends.
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        private int _pendingCertificateCount;
        public int PendingCertificateCount
        {
            get { return _pendingCertificateCount; }
            set
            {
                // Set returns true only when the value actually changes, so the matching IsShow
                // flag is announced only then. The other count properties below follow the same
                // pattern.
                if (Set(() => PendingCertificateCount, ref _pendingCertificateCount, value))
                    RaisePropertyChanged(() => IsShowPendingCertificateCount);
            }
        }

        /// <summary>
        /// Has no backing field, so bindings learn of a change only through the notification raised
        /// in the PendingCertificateCount setter. For example, a count of 0 gives false and a count
        /// of 3 gives true.
        /// </summary>
        public bool IsShowPendingCertificateCount => PendingCertificateCount > 0;

        private int _pendingDeliveryCount;
        public int PendingDeliveryCount
        {
            get { return _pendingDeliveryCount; }
            set
            {
                if (Set(() => PendingDeliveryCount, ref _pendingDeliveryCount, value))
                    RaisePropertyChanged(() => IsShowPendingDeliveryCount);
            }
        }

        public bool IsShowPendingDeliveryCount => PendingDeliveryCount > 0;

        private int _freightOrderCount;

        public int FreightOrderCount
        {
            get { return _freightOrderCount; }
            set
            {
                if (Set(() => FreightOrderCount, ref _freightOrderCount, value))
                    RaisePropertyChanged(() => IsShowFreightOrderCount);
            }
        }

        public bool IsShowFreightOrderCount => FreightOrderCount > 0;

        private bool _isAdvancedSearch;
        public bool IsAdvancedSearch
        {
            get { return _isAdvancedSearch; }
            set { Set(() => IsAdvancedSearch, ref _isAdvancedSearch, value); }
        }

        private List<PurchaseOrderType> _orderTypeList;
        public List<PurchaseOrderType> OrderTypeList
        {
            get { return _orderTypeList; }
            set { Set(() => OrderTypeList, ref _orderTypeList, value); }
        }

        private List<SystemAreaHierarchyResponseViewModel> _systemAreaHierarchyList;
        public List<SystemAreaHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }

        private VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }

        private OrdersSideFilterViewModel _ordersFilterView;
        public OrdersSideFilterViewModel OrdersFilterView
        {
            get { return _ordersFilterView; }
            set { Set(() => OrdersFilterView, ref _ordersFilterView, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                if (Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value))
                {
                    // Keeps the listing on the same header instance. If OrderList is still null,
                    // GetOrderListing copies the header across later instead.
                    if (OrderList != null) OrderList.VesselHeaderDetail = value;
                }
            }
        }

        private UserMenuItem _selectedVessel;
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Only a changed value goes on. A non-null vessel starts GetVesselDetails without
                // awaiting it, so the setter returns before the header, tree and counts are
                // loaded; RefreshAsync writes the backing field and awaits the load itself
                // instead. Setting null only stores the value.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    if (value != null)
                    {
                        var t = GetVesselDetails(SelectedVessel);
                    }
                }
            }
        }

        private SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> _categoryComponent;
        public SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel> CategoryComponent
        {
            get { return _categoryComponent; }
            set { Set(() => CategoryComponent, ref _categoryComponent, value); }
        }

        private ComponentCategoryTreeResponseViewModel _selectedCategoryComponent;
        public ComponentCategoryTreeResponseViewModel SelectedCategoryComponent
        {
            get { return _selectedCategoryComponent; }
            set
            {
                // Each new node starts GetChildComponents without awaiting it. The order-locating
                // walk depends on this, because selecting a child requests that child's children,
                // which lets the walk take its next step.
                if (Set(() => SelectedCategoryComponent, ref _selectedCategoryComponent, value))
                {
                    var t = GetChildComponents();
                }
            }
        }

        private bool _isSelectedComponentVisible;
        public bool IsSelectedComponentVisible
        {
            get { return _isSelectedComponentVisible; }
            set { Set(() => IsSelectedComponentVisible, ref _isSelectedComponentVisible, value); }
        }

        /// <summary>
        /// Starts true, so the tree panel is open on first display.
        /// </summary>
        public bool IsSystemAreaTreeOpen
        {
            get { return _isSystemAreaTreeOpen; }
            set { Set(() => IsSystemAreaTreeOpen, ref _isSystemAreaTreeOpen, value); }
        }

        private VesselOrdersScrollCollectionViewModel _orderList;
        public VesselOrdersScrollCollectionViewModel OrderList
        {
            get { return _orderList; }
            set { Set(() => OrderList, ref _orderList, value); }
        }

        private SpecialisedObservableCollection<OrderStatusEntity> _orderStatusList;
        public SpecialisedObservableCollection<OrderStatusEntity> OrderStatusList
        {
            get { return _orderStatusList; }
            set { Set(() => OrderStatusList, ref _orderStatusList, value); }
        }

        private MenuItem _manageCreateRequisition;
        public MenuItem ManageCreateRequisition
        {
            get { return _manageCreateRequisition; }
            set { Set(() => ManageCreateRequisition, ref _manageCreateRequisition, value); }
        }

        private List<OrderCertificateStatus> _certificateStatusList;
        public List<OrderCertificateStatus> CertificateStatusList
        {
            get { return _certificateStatusList; }
            set { Set(() => CertificateStatusList, ref _certificateStatusList, value); }
        }

        private int _purchaseBasketCount;
        public int PurchaseBasketCount
        {
            get { return _purchaseBasketCount; }
            set
            {
                if (Set(() => PurchaseBasketCount, ref _purchaseBasketCount, value))
                    RaisePropertyChanged(() => IsShowPurchaseBasketCount);
            }
        }

        public bool IsShowPurchaseBasketCount => PurchaseBasketCount > 0;

        private MenuItem _otherActions;
        public MenuItem OtherActions
        {
            // Built on first access from the counts at that moment. Later count updates are pushed
            // to the stored menu items by hand.
            get { return _otherActions ?? (_otherActions = GetOtherActions()); }
        }

        private MenuItem _reports;
        public MenuItem Reports
        {
            // Built once on first access, like OtherActions. The Orders drop-down holds the two
            // print commands, and the freight entry's badge is updated later through
            // _menuItemFreightOrder.
            get { return _reports ?? (_reports = GetReports()); }
        }

        private bool _isBelvitoCatalogueAvailable;
        /// <summary>
        /// Set from the marketplace flag lookup. It decides whether marketplace texts are fetched
        /// and whether tree searches ask for belvito categories, and it is part of the belvito
        /// decision for each new requisition.
        /// </summary>
        public bool IsBelvitoCatalogueAvailable
        {
            get { return _isBelvitoCatalogueAvailable; }
            set { Set(() => IsBelvitoCatalogueAvailable, ref _isBelvitoCatalogueAvailable, value); }
        }

        private string _belvitoCatalogTagText;
        public string BelvitoCatalogTagText
        {
            // Read-only for bindings. GetMarketPlaceTexts writes the backing field and raises the
            // change notification itself, and MarketPlaceActivatedText below works the same way.
            get { return _belvitoCatalogTagText; }
        }


        private string _marketPlaceActivatedText;
        public string MarketPlaceActivatedText
        {
            get { return _marketPlaceActivatedText; }
        }

        #endregion

        #region Commands

        private RelayCommand _navigateUpdateCertificateCommand;
        public RelayCommand NavigateUpdateCertificateCommand
        {
            get
            {
                // All commands are created lazily on first read. Cleanup sets the backing fields
                // to null, so a read after cleanup builds a fresh command. This command has no
                // CanExecute check, and its action returns without navigating when no vessel is
                // selected.
                return _navigateUpdateCertificateCommand ??
                       (_navigateUpdateCertificateCommand = new RelayCommand(NavigatUpdateCertificate));
            }
        }

        private RelayCommand _printCommand;

        /// <summary>
        /// Enabled only when the listing has a selected order. RaiseCommandChanges is hooked to
        /// OrderListSelectedItemChanged in GetOrderListing, so this is checked again whenever the
        /// selection changes.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint));

        private RelayCommand _printManifestReportCommand;

        /// <summary>
        /// Has no CanExecute check, so it is always enabled. When the next port has no position id,
        /// PrintManifestReport shows a warning instead.
        /// </summary>
        public RelayCommand PrintManifestReportCommand
            => _printManifestReportCommand ?? (_printManifestReportCommand = new RelayCommand(PrintManifestReport));

        private RelayCommand _advancedFiltersCommand;
        public RelayCommand AdvancedFiltersCommand
        {
            get
            {
                return _advancedFiltersCommand ?? (_advancedFiltersCommand =
                           new RelayCommand(SetAdvanceFiltersVisible));
            }
        }

        private RelayCommand _manifestReportCommand;
        public RelayCommand ManifestReportCommand
        {
            get
            {
                // Enabled once a vessel and a next position both exist. For any selected vessel,
                // GetVesselPosition sets either a real position or a placeholder, so after that
                // load this depends only on the vessel.
                return _manifestReportCommand ??
                       (_manifestReportCommand = new RelayCommand(ShowManifestReport, CanShowManifestReport));
            }
        }

        private RelayCommand _searchSpareCommand;
        public RelayCommand SearchSpareCommand
        {
            get
            {
                // The spare, consumable and service commands each need the vessel header plus the
                // matching flag from GetCreateRequisitionMenuItems.
                return _searchSpareCommand ??
                       (_searchSpareCommand = new RelayCommand(SearchSpare, CanSearchSpares));
            }
        }

        private RelayCommand _searchConsumableCommand;
        public RelayCommand SearchConsumableCommand
        {
            get
            {
                return _searchConsumableCommand ?? (_searchConsumableCommand =
                           new RelayCommand(SearchConsumable, CanSearchConsumables));
            }
        }

        private RelayCommand _searchServicesCommand;
        public RelayCommand SearchServicesCommand
        {
            get
            {
                return _searchServicesCommand ?? (_searchServicesCommand =
                           new RelayCommand(NavigateSearchServices, CanSearchServices));
            }
        }

        private RelayCommand _pendingPendingFreightCommand;
        public RelayCommand PendingPendingFreightCommand
        {
            get
            {
                // Enabled whenever a vessel is selected, and opens the freight orders view for it.
                return _pendingPendingFreightCommand ??
                       (_pendingPendingFreightCommand =
                           new RelayCommand(ShowPendingFreightOrders, CanShowPendingFreightOrders));
            }
        }

        private RelayCommand _navigatePurchaseBasketCommand;
        public RelayCommand NavigatePurchaseBasketCommand
        {
            get
            {
                // Requires a selected vessel with a non-empty identifier.
                return _navigatePurchaseBasketCommand ??
                       (_navigatePurchaseBasketCommand =
                           new RelayCommand(NavigatePurchaseBasket, CanNavigatePurchaseBasket));
            }
        }

        private RelayCommand _addFromCatalogCommand;
        public RelayCommand AddFromCatalogCommand
        {
            get
            {
                // Enabled from catalogue availability and the selected node, as CanAddFromCatalog
                // describes.
                return _addFromCatalogCommand ?? (_addFromCatalogCommand =
                           new RelayCommand(AddFromCatalog, CanAddFromCatalog));
            }
        }



        #endregion

        #region Constructors

        /// <summary>
        /// The messenger handlers are registered first. They stay registered until Cleanup
        /// unregisters each one with the same token and handler.
        /// </summary>
        public VesselOrdersViewModel() : base("Orders", "Orders", new ResourceIcon("OrdersGeometry"))
        {
            // The same token carries two messages: a bool reloads the listing, and a string order
            // number also reselects that order after reloading the status counts.
            Messenger.Default.Register<bool>(this, "Create Requisition", RefreshOrderListing);
            Messenger.Default.Register<string>(this, "Create Requisition", RefreshOrderListing);
            // Each of these three tokens fetches one badge count again when the message carries
            // true, and ignores false.
            Messenger.Default.Register<bool>(this, "RefreshFreightOrderCountToken", RefreshGetFreightOrderCount);
            Messenger.Default.Register<bool>(this, "RefreshExpectedCountToken", RefreshExpectedDeliveryCount);
            Messenger.Default.Register<bool>(this, "RefreshPurchaseBasketCountToken", RefreshPurchaseBasketCount);

            // Sample data shown in the visual designer only.
            if (IsInDesignMode)
            {
                IsAdvancedSearch = true;

                SetDummyData();

                // Design-time context for the sample tree, position and menus below. None of this
                // runs outside the designer.
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>()
                {
                    new ComponentCategoryTreeResponseViewModel(
                        new ComponentCategoryTreeResponse()
                        {
                            Name= "ATHENIAN PHOENIX"
                        },
                        context)
                    {
                        ChildCategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>()
                            {
                                new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse(){ Name="PROPULSION PLANTS"},context),
                                new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse(){ Name="ELECTRICAL POWER PLANTS"},context),
                                new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse(){ Name="CARGO HANDLING EQUIPMENT"},context),
                                new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse(){ Name="HULL, DECK, ACCOMMODATION & STRUCTURES"},context),
                                new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse(){ Name="OPERATIONS PLANTS & MACHINERY"},context),
                                new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse(){ Name="HANDLING & NAVIGATION"},context),
                                new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse(){ Name="VESSEL SAFETY & MARPOL"},context),
                                new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse(){ Name="CREW AND PASSENGER EQUIPMENT & FACILITIES"},context),
                                new ComponentCategoryTreeResponseViewModel(new ComponentCategoryTreeResponse(){ Name="AUTOMATION, MONITORING & PROTECTION SYSTEMS"},context)
                            }
                    }
                };

                SelectedVessel = new UserMenuItem()
                {
                    DisplayText = "ATHENIAN PHOENIX - 3486"
                };


                VesselNextPosition = new VesselPostionViewModel(new VesselPosition()
                {
                    VesId = "MUMB00008428",
                    VesName = "ATHENIAN PHOENIX",
                    CountryName = "Australia",
                    RemainingDaysforArrival = 14,

                    FromPort = "Port Walcott",
                    DateOfArrival = DateTime.Now,
                    Status = "ACT"
                },
                    context);

                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>()
                {
                    new SystemAreaHierarchyResponseViewModel(new SystemAreaHierarchyResponse()
                        {
                            SystemArea =  "PROPULSION PLANTS"
                        },
                        NavigationContext),
                    new SystemAreaHierarchyResponseViewModel(new SystemAreaHierarchyResponse()
                        {
                            SystemArea = "Main Engine"

                        },
                        NavigationContext)
                };

                ManageCreateRequisition = new MenuItem();
                // The design-time menu shows only spare and service entries. At run time
                // GetCreateRequisitionMenuItems builds the full menu from the selected node.
                var createMenu = (new MenuItemDropDownButton("Create Requisition", "RequisitionGeometry",
                    new MenuItem()
                    {
                        Command = SearchSpareCommand,
                        Label = PurchaseOrderType.Spare.GetDescription(),
                        Icon = "ArrowRightGeometry"
                    },
                    new MenuItem()
                    {
                        Command = SearchServicesCommand,
                        Label = PurchaseOrderType.Service.GetDescription(),
                        Icon = "ArrowRightGeometry"
                    })
                { DisplaySize = DisplaySize.Descriptive });

                ManageCreateRequisition.Items.Add(createMenu);

                var addToCatalogue = new MenuItem("Service Requisition", "Service Requisition", "PlusGeometry",
                    SearchServicesCommand)
                { DisplaySize = DisplaySize.Descriptive };
                ManageCreateRequisition.Items.Add(addToCatalogue);

                // Parameterless filter view, for the designer only. At run time RefreshAsync
                // creates the filter view with a start parameter and hooks ApplyFilterAction.
                OrdersFilterView = new OrdersSideFilterViewModel();
            }
        }

        protected override void Initialise()
        {
            // The lists are rebuilt, not appended to, on each call. Order types follow the order
            // Enum.GetValues returns, which is sorted by underlying value.
            OrderTypeList = new List<PurchaseOrderType>();

            foreach (PurchaseOrderType value in Enum.GetValues(typeof(PurchaseOrderType)))
            {
                OrderTypeList.Add(value);
            }

            // Certificate statuses are sorted alphabetically by description text rather than by
            // value.
            CertificateStatusList = new List<OrderCertificateStatus>();
            foreach (var value in Enum.GetValues(typeof(OrderCertificateStatus))
                .OfType<OrderCertificateStatus>().OrderBy(x=>x.GetDescription()))
            {
                CertificateStatusList.Add(value);
            }
        }
        #endregion

        /// <summary>
        /// Each property getter creates its command if needed, so these checks never see null and
        /// this call instantiates every command. It is called after node, vessel and
        /// order-selection changes, so the CanExecute results follow the current state.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (ManifestReportCommand != null) ManifestReportCommand.RaiseCanExecuteChanged();
            if (SearchSpareCommand != null) SearchSpareCommand.RaiseCanExecuteChanged();
            if (SearchConsumableCommand != null) SearchConsumableCommand.RaiseCanExecuteChanged();
            if (SearchServicesCommand != null) SearchServicesCommand.RaiseCanExecuteChanged();
            if (PendingPendingFreightCommand != null) PendingPendingFreightCommand.RaiseCanExecuteChanged();
            if (NavigatePurchaseBasketCommand != null) NavigatePurchaseBasketCommand.RaiseCanExecuteChanged();
            if (PrintManifestReportCommand != null) PrintManifestReportCommand.RaiseCanExecuteChanged();
            if (PrintCommand != null) PrintCommand.RaiseCanExecuteChanged();
            if (AddFromCatalogCommand != null) AddFromCatalogCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// _isInitialLoad is false while refreshing and true at the end. In the vessel view it is
        /// set only at the end, so GetVesselOrdersAsync skips reloading children during the refresh
        /// itself.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            _isInitialLoad = false;
            PlannedMaintenanceStartParameter _param = null;
            UserMenuItem userMenuItem = null;

            // The listing is created once and reused by later refreshes and by GetOrderListing.
            if (OrderList == null) OrderList = new VesselOrdersScrollCollectionViewModel(NavigationContext, true);

            if (IsVesselView)
            {
                // In vessel view the vessel comes from the module's current VesselDetails. If that
                // has no id, no vessel is chosen here, and userMenuItem stays null unless the
                // dictionary supplies one.
                if (VMService.ModuleService.VesselDetails != null &&
                    !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;
                    // The backing field is set directly so the setter's vessel-detail load does
                    // not fire. The load is awaited further down in this method instead.
                    _selectedVessel = new UserMenuItem()
                    {
                        Identifier = _vesselId,
                        UserMenuItemType = UserMenuItemType.Vessel
                    };
                    userMenuItem = _selectedVessel;
                }
            }
            else
            {
                // Outside vessel view the flag is set true at once, so the GetVesselOrders call
                // below can reload children when the vessel is unchanged.
                _isInitialLoad = true;
            }

            var param = parameter as Dictionary<string, object>;

            if (param != null)
            {
                // When a dictionary is passed, its UserMenuItemParam replaces the vessel-view
                // item. A missing key sets userMenuItem to null even in vessel view, which then
                // takes the counts-only branch at the end.
                userMenuItem = param.ContainsKey("UserMenuItemParam") ? param["UserMenuItemParam"] as UserMenuItem : null;
                // A value of another type stored under VesselOrderDetail also gives null here,
                // because of the as cast.
                _vesselOrderRequest = param.ContainsKey("VesselOrderDetail")
                    ? param["VesselOrderDetail"] as VesselOrderSearchRequest
                    : null;
            }
            else
            {
                _vesselOrderRequest = null;
            }

            // The filter view is created once. On later refreshes its filter is reused, and
            // landing-page statuses from the incoming request override the defaults.
            if (OrdersFilterView == null)
            {
                if (_param == null)
                {
                    _param = new PlannedMaintenanceStartParameter();

                    if (_vesselOrderRequest != null && _vesselOrderRequest.PurchaseOrderStatus != null &&
                        _vesselOrderRequest.PurchaseOrderStatus.Any())
                    {
                        _param.PurchaseOrderStatus = _vesselOrderRequest.PurchaseOrderStatus;
                    }

                    if (_vesselOrderRequest != null)
                    {
                        _param.IsRequestAdditionalInfo = _vesselOrderRequest.IsRequestAdditionalInfo;
                    }
                }

                // ApplyFilterAction is subscribed only here, when the filter view is first
                // created, so repeated refreshes do not add GetVesselOrders twice. Cleanup removes
                // it again.
                OrdersFilterView = new OrdersSideFilterViewModel(_param, NavigationContext);
                OrdersFilterView.ApplyFilterAction += GetVesselOrders;
            }
            else
            {
                // _param now refers to the filter view's own Filter object, so the assignments
                // below change the live filter.
                _param = OrdersFilterView.Filter;

                if (_param != null && _vesselOrderRequest != null)
                {
                    _param.IsRequestAdditionalInfo = _vesselOrderRequest.IsRequestAdditionalInfo;
                }
                if (_vesselOrderRequest != null && _vesselOrderRequest.PurchaseOrderStatus != null && _vesselOrderRequest.PurchaseOrderStatus.Any())
                {
                    // Assumes OrdersFilterView.Filter is not null whenever a status-filtered
                    // request arrives.
                    _param.PurchaseOrderStatus = _vesselOrderRequest.PurchaseOrderStatus;
                    OrdersFilterView.SelectedStatuses = _vesselOrderRequest.PurchaseOrderStatus;
                    OrdersFilterView.SetLandingPageFilter();
                }
                else
                {
                    // Without landing statuses, the filter falls back to the default paged filter
                    // on every refresh.
                    OrdersFilterView.SetDefaultPagedFilter();
                }
            }

            if (_param != null)
            {
                // Storing the menu item on the filter lets GetVesselOrdersAsync read
                // Filter.MenuItem as the vessel to switch to.
                _param.MenuItem = userMenuItem;
            }

            if (_vesselOrderRequest != null)
            {
                OrdersFilterView.IsRequestAdditionalInfo = _vesselOrderRequest.IsRequestAdditionalInfo;
            }

            // Applied only after _param is complete, so the filter view receives the statuses, the
            // additional-info flag and the vessel together.
            OrdersFilterView.Refresh(_param);

            if (userMenuItem != null)
            {
                if (IsVesselView)
                {
                    // Awaited with the backing field, because SelectedVessel's setter was bypassed
                    // above.
                    await GetVesselDetails(_selectedVessel);
                }
                else
                {
                    // Outside vessel view, GetVesselOrdersAsync takes the vessel from the filter,
                    // and assigning SelectedVessel there may start the detail load.
                    GetVesselOrders(null);
                }
            }
            else
            {
                if (IsVesselView)
                {
                    // In vessel view with no vessel, the picker stays closed and only the counts
                    // and lookups in GetViewDataAsync are loaded.
                    OrdersFilterView.IsVesselsOpen = false;
                    await GetViewDataAsync();
                }
                else
                {
                    // The vessel picker opens only while nothing is selected yet.
                    OrdersFilterView.IsVesselsOpen = SelectedVessel == null;
                }
            }

            _isInitialLoad = true;
        }

        private MenuItem GetOtherActions()
        {
            var menu = new MenuItem();
            // Count and ShowCount are copied from the properties at build time. Later fetches
            // update them through the stored fields.
            _menuItemPendingCertificate = new MenuItem("Pending Certificates", "Pending Certificates",
                 "UpdateCertificateGeometry", NavigateUpdateCertificateCommand, null)
            { Count = PendingCertificateCount, ShowCount = IsShowPendingCertificateCount, DisplaySize = DisplaySize.Descriptive };

            _menuItemPurchaseBasket = new MenuItem("Purchase Basket", "Purchase Basket",
                    "PurchaseBasketGeometry", NavigatePurchaseBasketCommand, null)
            { Count = PurchaseBasketCount, ShowCount = IsShowPurchaseBasketCount, DisplaySize = DisplaySize.Descriptive };

            menu.Items.Add(_menuItemPendingCertificate);
            menu.Items.Add(_menuItemPurchaseBasket);

            return menu;
        }

        private MenuItem GetReports()
        {
            var menu = new MenuItem();

            // The Orders drop-down groups manifest printing and order detail printing under one
            // button.
            var orderMenu = new MenuItemDropDownButton("Orders", "PrintGeometry",
                    new MenuItem("Manifest", "Manifest", "", PrintManifestReportCommand, null),
                    new MenuItem("Order Details", "Order Details", "", PrintCommand, null))
            { DisplaySize = DisplaySize.Descriptive, EllipseSize = 18 };

            menu.Items.Add(orderMenu);


            // Stored so that GetFreightOrderCount can update this badge after the menu exists.
            _menuItemFreightOrder = new MenuItem("Freight Orders", "Freight Orders", "ManifestGeometry",
                    PendingPendingFreightCommand, null)
            { Count = FreightOrderCount, ShowCount = IsShowFreightOrderCount, DisplaySize = DisplaySize.Descriptive };

            menu.Items.Add(_menuItemFreightOrder);

            return menu;
        }

        private void PrintManifestReport()
        {
            // The manifest needs the next port's position id. The export is started without
            // awaiting, and when no id is available a warning is shown instead.
            if (VesselNextPosition != null && VesselNextPosition.Entity != null && !string.IsNullOrWhiteSpace(VesselNextPosition.Entity.PosId))
            {
                _ = PrintManifestReportAsync();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Upcoming port not available.");
            }
        }

        private async Task PrintManifestReportAsync()
        {
            // The busy count is raised here and lowered in the finally block, so it stays balanced
            // on success, cancellation or error.
            AddIsBusy();
            // Starting a new export cancels any earlier token, so only the latest request is live.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // The report definition is looked up by the manifest report key. Null means no
                // definition was found, and an error alert is shown.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.ManifestReport.GetKeyValue(), token);

                if (reportRequest != null)
                {
                    // The format is forced to PDF before the parameters are filled, so the export
                    // is a PDF whatever the stored default is.
                    reportRequest.ReportFormat = ReportExportTypes.Pdf;
                    // Only report parameters whose names contain @sPOS_ID receive the next
                    // position id. Every other parameter keeps its default value.
                    foreach (var param in reportRequest.ReportParameters)
                    {
                        if (param.ParameterName.Contains("@sPOS_ID"))
                        {
                            param.ValueToSet = new List<object>()
                            {
                                VesselNextPosition.Entity.PosId
                            };
                        }
                    }

                    // The indicator exists before the export starts so the service can report into
                    // it. CleanupProgess in the finally block clears it again.
                    CreateProgess();
                    var reportServices = new VesselReportServices();
                    await reportServices.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found.");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Runs on success, cancellation or error. A cancelled export ends with no alert,
                // and CleanupProgess copes with ProgressComplete having already cleared the
                // indicator because it checks for null.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        private void CreateProgess()
        {
            // An existing indicator is reused, so its completion handler is not added twice.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Clears the indicator as soon as it reports completion; CleanupProgess tolerates
            // being called again later.
            CleanupProgess();
        }

        private void Print()
        {
            // Opens the order details report for the selected row's company and order number.
            // Nothing happens without a selection.
            if (OrderList != null && OrderList.SelectedItem != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateToOrderDetailsReport(NavigationContext,
                    OrderList.SelectedItem.CoyId, OrderList.SelectedItem.OrderNumber);
            }
        }
        private bool CanPrint()
        {
            return OrderList != null && OrderList.SelectedItem != null;
        }

        private void RefreshExpectedDeliveryCount(bool result)
        {
            // A false message is ignored. The fetch is started without awaiting, so the handler
            // returns at once.
            if (result)
            {
                var task = GetExpectedDeliveryCount();
            }
        }

        private void RefreshGetFreightOrderCount(bool result)
        {
            // Same pattern as the expected delivery handler, for the freight badge.
            if (result)
            {
                var task = GetFreightOrderCount();
            }
        }



        private void NavigatUpdateCertificate()
        {
            // Opens the certificate update view for the selected vessel's id. Without a vessel
            // nothing happens.
            if (SelectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateCertificate(NavigationContext, SelectedVessel.Identifier);
            }
        }

        private bool CanSearchServices()
        {
            // Needs both the header and the service flag from GetCreateRequisitionMenuItems.
            // Before any node is selected, the flag is false.
            return VesselHeaderDetail != null && _isService;
        }

        private void NavigateSearchServices()
        {
            // Services skip the tree dialog and go straight to CreateRequisition with their own
            // type; _orderType is not touched.
            CreateRequisition(PurchaseOrderType.Service);
        }

        private bool CanSearchConsumables()
        {
            return VesselHeaderDetail != null && _isConsumables;
        }

        private void SearchConsumable()
        {
            // Set first, because NavigateToCreateRequisition reads _orderType when the dialog
            // calls back later.
            _orderType = PurchaseOrderType.Consumable;

            // A selected component creates the requisition directly. Otherwise a tree dialog opens
            // so the user can pick one first.
            if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
            {
                CreateRequisition(_orderType);
            }
            else
            {
                _ = NavigateSearchSpareComponentTreeDialogView(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Consumable);
            }
        }

        private async Task NavigateSearchSpareComponentTreeDialogView(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType orderType)
        {
            // The path to the selected node is fetched first, so the dialog receives it in
            // SelectedTreeHierarchy.
            await GetSelectedTreeHierarcyPath();
            // The dialog gets the vessel's id and name from VesselHeaderDetail.VesselDetail, and
            // NavigateToCreateRequisition as the callback for the component the user picks.
            var navigationParameter = new PMSNavigationParameter()
            {
                VesselId = VesselHeaderDetail.VesselDetail.Id,
                VesselName = VesselHeaderDetail.VesselDetail.Name,
                OrderType = orderType,
                HierarchyTemplateId = _hierarchyTemplateId,
                UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                IsBelvitoCatalogueAvailable = _isBelvitoCatalogueAvailable,
                OnSelectedComponentFromHierarchy = NavigateToCreateRequisition,
                SelectedTreeHierarchy = _selectedTreeHierarchy
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateSearchSpareComponentTreeDialogView(NavigationContext, navigationParameter);
        }

        private void NavigateToCreateRequisition(ComponentCategoryTreeResponse selectedComponent)
        {
            // Wraps the picked response so its belvito flags can be read the same way as for a
            // tree node.
            var selectedComponentCategoryTreeResponseViewModel = new ComponentCategoryTreeResponseViewModel(selectedComponent, NavigationContext);
            // Same settings as CreateRequisitionAsync, except that the type comes from _orderType
            // and the vessel id from VesselDetail.Id.
            var ordelineParametres = new EvraTo.Framework.Common.Module.ViewModel.Data.OrderLineParameters(NavigationContext)
            {
                OrderType = _orderType,
                OrderNumber = null,
                IsEditMode = false,
                NavigateToOrderLine = false,
                MarketPlaceTexts = _marketPlaceTexts,
                IsBelvitoCatalogAvailable = IsBelvitoCatalogueAvailable,
                VesselId = VesselHeaderDetail.VesselDetail.Id,
                SelectedTreeHierarchy = _selectedTreeHierarchy
            };

            if (selectedComponentCategoryTreeResponseViewModel != null)
            {
                // Unlike CreateRequisitionAsync, the picked node's ComponentId and CategoryId are
                // passed as they are, with no parent fallback and no root check. For example, a
                // picked node with ComponentId K1 and CategoryId C2 sends K1 and C2, and a
                // category with an empty ComponentId sends that empty id with C2.
                ordelineParametres.ComponentId = selectedComponent.ComponentId;
                ordelineParametres.SystemAreaId = selectedComponent.CategoryId;
                // The belvito catalogue applies only when the vessel has it and the picked node is
                // either flagged for it or carries a belvito category.
                ordelineParametres.IsBelvitoCatalogAvailable = IsBelvitoCatalogueAvailable && (selectedComponentCategoryTreeResponseViewModel.IsBelvitoCatalogAvailable || !string.IsNullOrWhiteSpace(selectedComponentCategoryTreeResponseViewModel.BelvitoCategoryId));
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(ordelineParametres);
        }

        private bool CanSearchSpares()
        {
            // Needs the header and the spare flag.
            return VesselHeaderDetail != null && _isSpare;
        }

        private void SearchSpare()
        {
            // Same flow as SearchConsumable, for spares.
            _orderType = PurchaseOrderType.Spare;

            if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
            {
                CreateRequisition(_orderType);
            }
            else
            {
                _ = NavigateSearchSpareComponentTreeDialogView(EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Spare);
            }
        }

        private void GetCreateRequisitionMenuItems()
        {
            // Without a selected node, the menu and the three flags keep their previous state.
            if (SelectedCategoryComponent != null)
            {
                var spareMenuItem = new MenuItem()
                {
                    Command = SearchSpareCommand,
                    Label = PurchaseOrderType.Spare.GetDescription(),
                    Icon = "ArrowRightGeometry"
                };
                var consumabaleMenuItem = new MenuItem()
                {
                    Command = SearchConsumableCommand,
                    Label = PurchaseOrderType.Consumable.GetDescription(),
                    Icon = "ArrowRightGeometry"
                };
                var serviceMenuItem = new MenuItem()
                {
                    Command = SearchServicesCommand,
                    Label = PurchaseOrderType.Service.GetDescription(),
                    Icon = "ArrowRightGeometry"
                };
                // The catalogue entry's enabled state is never set here. It follows
                // AddFromCatalogCommand and its CanAddFromCatalog check.
                var addToCatalog = new MenuItem()
                {
                    Command = AddFromCatalogCommand,
                    Label = "Catalogue",
                    Icon = "ArrowRightGeometry"
                };

                var menuItems = new[]
                {
                    spareMenuItem,
                    consumabaleMenuItem,
                    serviceMenuItem,
                    addToCatalog
                };


                var createMenu = new MenuItemDropDownButton("Requisition", "RequisitionGeometry", menuItems)
                { DisplaySize = DisplaySize.Descriptive };

                // A new menu replaces the previous one on each call, so the IsEnabled values below
                // apply to fresh items only.
                ManageCreateRequisition = new MenuItem();
                ManageCreateRequisition.Items.Add(createMenu);


                // Requisition types are chosen by system area. With no _syaId, all three are
                // allowed. Outside the consumable list only spare and service are allowed. A
                // consumable area with no CategoryId allows consumable and service. A consumable
                // area whose top area or category is also in the service list allows service only.
                // Anything else allows consumable only.
                if (string.IsNullOrWhiteSpace(_syaId))
                {
                    // With no top area, all three types are allowed. This also happens when
                    // GetSystemAreaPath finds no root entry.
                    _isSpare = true;
                    _isConsumables = true;
                    _isService = true;
                }
                else if (_consumableSystemArea != null && !_consumableSystemArea.Contains(_syaId))
                {
                    consumabaleMenuItem.IsEnabled = false;
                    _isSpare = true;
                    _isConsumables = false;
                    _isService = true;

                }
                else if (_consumableSystemArea != null && _consumableSystemArea.Contains(_syaId) && string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId))
                {
                    spareMenuItem.IsEnabled = false;
                    _isSpare = false;
                    _isConsumables = true;
                    _isService = true;

                }
                else if (_consumableSystemArea != null && _consumableSystemArea.Contains(_syaId) && _serviceSystemArea != null && (_serviceSystemArea.Contains(SelectedCategoryComponent.TopLevelSystemAreaId) || _serviceSystemArea.Contains(SelectedCategoryComponent.CategoryId)))
                {
                    spareMenuItem.IsEnabled = false;
                    consumabaleMenuItem.IsEnabled = false;
                    _isSpare = false;
                    _isConsumables = false;
                    _isService = true;
                }
                else
                {
                    // Example: consumable list {A, B}, service list {B}, _syaId A, and a node with
                    // CategoryId C. If the node's TopLevelSystemAreaId is B, the service-only
                    // branch above applies; if it is A, neither list matches and this
                    // consumable-only branch applies. With _syaId D, the spare-and-service branch
                    // applies instead.
                    spareMenuItem.IsEnabled = false;
                    serviceMenuItem.IsEnabled = false;
                    _isSpare = false;
                    _isConsumables = true;
                    _isService = false;
                }

                // The CanExecute checks read _isSpare, _isConsumables and _isService, so they must
                // be set before commands are re-queried. Otherwise the menu keeps the previous
                // node's enabled state.
                RaiseCommandChanges();
            }
        }

        private void RefreshOrderListing(bool isOrderCreate)
        {
            // A false message is ignored. True reloads through GetVesselOrders, so the filter's
            // vessel is checked again before the listing refreshes.
            if (isOrderCreate)
            {
                GetVesselOrders(null);
            }
        }

        private void RefreshOrderListing(string orderNumber)
        {
            // An empty or blank order number is ignored.
            if (!string.IsNullOrWhiteSpace(orderNumber))
            {
                // Kept so OrderListLoaded can reselect the new order once the list refreshes.
                _selectedOrderNumber = orderNumber;
                // Status counts are reloaded before the listing, and OrderListLoaded reselects the
                // order once the listing refreshes.
                _ = RefreshOrderStatusList();
            }
        }

        private void LocateOrder()
        {
            // Handler for OrderList.OnLocateOrder. The selected order's parent component, area,
            // component and number become the target of the walk.
            if (OrderList != null && OrderList.SelectedItem != null)
            {
                _selectedParentComponentId = OrderList.SelectedItem.ParentComponentId;
                _selectedSystemAreaId = OrderList.SelectedItem.SystemAreaId;
                _selectedComponentId = OrderList.SelectedItem.ComponentId;
                _selectedOrderNumber = OrderList.SelectedItem.OrderNumber;
                // Set before the root is selected, so the GetChildComponents started by that
                // selection does not refresh the listing and lose the order selection.
                _isLocatingOrder = true;

                // Locating always starts from the root node and walks down. This throws if
                // CategoryComponent is empty.
                SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
                SelectedCategoryComponent.IsSelected = true;
                // A fresh token from the base class is used for the hierarchy fetch that starts
                // the walk.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                _ = GetComponentAreaHierarcyPath(cancelToken);
            }
            else
            {
                // With no selected order, only these three ids are cleared; _selectedOrderNumber
                // and _isLocatingOrder keep their values.
                _selectedParentComponentId = null;
                _selectedSystemAreaId = null;
                _selectedComponentId = null;
            }
        }

        private async Task GetComponentAreaHierarcyPath(CancellationToken cancelToken)
        {
            // Outside locating, the ids come from the selected node: a component node gives its
            // own id, and a category node gives its category and parent component. While locating,
            // the ids from LocateOrder are kept.
            if (!_isLocatingOrder && SelectedCategoryComponent != null)
            {
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
                {
                    _selectedComponentId = SelectedCategoryComponent.ComponentId;
                }
                else
                {
                    _selectedSystemAreaId = SelectedCategoryComponent.CategoryId;
                    _selectedComponentId = SelectedCategoryComponent.ParentComponentId;
                }
            }


            // A hierarchy is fetched only while locating or for nodes without a SyaId. Nodes that
            // carry a SyaId are top-level areas and need no component path.
            if (_isLocatingOrder || (SelectedCategoryComponent != null && string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId)))
            {
                try
                {
                    if (_isLocatingOrder || !string.IsNullOrWhiteSpace(_selectedSystemAreaId))
                    {

                        // SystemAreaId is always sent as null here, and the component id falls
                        // back to the parent component when it is empty. For example, an order
                        // with no component but parent P7 asks for the hierarchy of P7.
                        _componentHierarchy = await VMService.DataService.VesselServiceCoreAPI
                                            .GetComponentHierarchy(new GetComponentHierarchyRequest()
                                            {
                                                VesselId = SelectedVessel.Identifier,
                                                ComponentId = string.IsNullOrWhiteSpace(_selectedComponentId)
                                                    ? _selectedParentComponentId
                                                    : _selectedComponentId,
                                                SystemAreaId = null
                                            }, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }

                // The walk then starts from the current node. If the fetch was cancelled,
                // _componentHierarchy still holds its earlier value.
                if (_isLocatingOrder)
                {
                    SetSelectedCategoryComponentTree();
                }
            }
        }

        /// <summary>
        /// Walks the tree one level at a time toward the located order. When a child node is not
        /// loaded yet, this method hooks itself to that node's OnChildCategoryComponentLoaded event
        /// and runs again once the children arrive.
        /// </summary>
        private void SetSelectedCategoryComponentTree()
        {
            bool forceSelectionSet = false;
            // Reset to true because this method also runs as an event handler at each level of the
            // walk.
            _isLocatingOrder = true;

            // With no hierarchy nothing moves, and _isLocatingOrder stays true.
            if (_componentHierarchy != null && _componentHierarchy.Any())
            {
                if (_previousSelectedCategoryComponent != null)
                {
                    // Unhooks the previously awaited node first, so one load cannot fire this
                    // method twice.
                    _previousSelectedCategoryComponent.OnChildCategoryComponentLoaded -= SetSelectedCategoryComponentTree;
                }

                ComponentCategoryTreeResponseViewModel component = null;

                // A direct child with the target component id is tried first; that match ends the
                // walk below.
                component =
                              SelectedCategoryComponent.ChildCategoryComponent.FirstOrDefault(
                    x => x.ComponentId == _selectedComponentId);
                if (component == null)
                {
                    // If there is no direct component match, the next step down is the child whose
                    // system area, component or category appears anywhere in the fetched hierarchy
                    // path.
                    component = SelectedCategoryComponent.ChildCategoryComponent.Where(x => _componentHierarchy.Select(a => a.TopSystemAreaId).Where(a => !string.IsNullOrWhiteSpace(a)).ToList().Contains(x.SyaId)
                                                                                            || _componentHierarchy.Select(a => a.ParentId).Where(a => !string.IsNullOrWhiteSpace(a)).ToList().Contains(x.ComponentId)
                                                                                            || _componentHierarchy.Select(a => a.PgrId).Where(z => !string.IsNullOrWhiteSpace(z)).ToList().Contains(x.CategoryId)).FirstOrDefault();
                    // Example for the match above: hierarchy rows with TopSystemAreaId S1,
                    // ParentId P1 and PgrId G1 match any child whose SyaId is S1, ComponentId is
                    // P1 or CategoryId is G1, and the first such child in list order is taken. It
                    // is remembered here so its handler can be removed at the next step.
                    _previousSelectedCategoryComponent = component;
                }


                if (component != null)
                {
                    // Reaching the target component ends locating and clears the stored ids, so
                    // later selections behave normally again.
                    if (component.ComponentId == _selectedComponentId)
                    {
                        _selectedSystemAreaId = null;
                        _selectedComponentId = null;
                        _isLocatingOrder = false;
                    }
                    else if (!string.IsNullOrWhiteSpace(component.ComponentId) &&
                        component.ComponentId != _selectedComponentId && component.CategoryId == _selectedSystemAreaId)
                    {
                        // The target's category matched a different component. Locating stops here
                        // and selection stays on the current node instead of moving to that
                        // component.
                        forceSelectionSet = true;
                        _selectedSystemAreaId = null;
                        _selectedComponentId = null;
                        _isLocatingOrder = false;
                    }
                    else
                    {
                        // Not yet at the target, so the walk waits for this child's
                        // OnChildCategoryComponentLoaded before taking the next step.
                        component.OnChildCategoryComponentLoaded += SetSelectedCategoryComponentTree;
                    }

                    // Assigning SelectedCategoryComponent runs GetChildComponents again, which can
                    // load children and raise the event hooked above.
                    if (!forceSelectionSet)
                    {
                        SelectedCategoryComponent = component;
                    }

                    // Marks whichever node is selected now: the new child, or the current node
                    // when forceSelectionSet stopped the move.
                    SelectedCategoryComponent.IsSelected = true;
                }
            }
        }



        private bool CanShowManifestReport()
        {
            // Both a vessel and a next position are needed.
            return SelectedVessel != null && VesselNextPosition != null;
        }

        private void ShowManifestReport()
        {
            // Opens the manifest view for the vessel. Printing the manifest goes through
            // PrintManifestReport instead.
            if (SelectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateManifestReport(NavigationContext, SelectedVessel.Identifier);
            }
        }

        private bool CanShowPendingFreightOrders()
        {
            return SelectedVessel != null;
        }

        private void ShowPendingFreightOrders()
        {
            if (SelectedVessel != null)
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigatePendingFreightOrders(NavigationContext, SelectedVessel.Identifier);
            }
        }

        private void SetAdvanceFiltersVisible()
        {
            // Toggles the advanced filter panel each time the command runs.
            IsAdvancedSearch = !IsAdvancedSearch;
        }

        private void CreateRequisition(PurchaseOrderType orderType)
        {
            // Started without awaiting, so the command returns before navigation happens.
            _ = CreateRequisitionAsync(orderType);
        }

        private async Task CreateRequisitionAsync(PurchaseOrderType orderType)
        {
            // The path is loaded first, so the requisition gets an up-to-date
            // SelectedTreeHierarchy.
            await GetSelectedTreeHierarcyPath();
            // Base settings for a new requisition. The vessel id comes from
            // VesselHeaderDetail.VesselId, while the dialog path in NavigateToCreateRequisition
            // uses VesselDetail.Id.
            var ordelineParametres = new EvraTo.Framework.Common.Module.ViewModel.Data.OrderLineParameters(NavigationContext)
            {
                OrderType = orderType,
                OrderNumber = null,
                IsEditMode = false,
                NavigateToOrderLine = false,
                MarketPlaceTexts = _marketPlaceTexts,
                IsBelvitoCatalogAvailable = IsBelvitoCatalogueAvailable,
                VesselId = VesselHeaderDetail.VesselId,
                SelectedTreeHierarchy = _selectedTreeHierarchy
            };

            // The root node is named after the vessel. If the root is selected, the requisition is
            // created without a component or area.
            if (SelectedCategoryComponent != null && SelectedVessel != null && SelectedCategoryComponent.Name != SelectedVessel.DisplayText)
            {
                // Example: a component node K1 in category C2 sends component K1 and area C2,
                // while a category node C2 under parent P7 sends component P7 and no area.
                ordelineParametres.ComponentId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId)
                        ? SelectedCategoryComponent.ParentComponentId
                        : SelectedCategoryComponent.ComponentId;
                // The system area is passed only together with a component. Category nodes send
                // their parent component instead.
                ordelineParametres.SystemAreaId = !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId) ? SelectedCategoryComponent.CategoryId : null;
                // Same belvito rule as in NavigateToCreateRequisition, applied to the selected
                // node.
                ordelineParametres.IsBelvitoCatalogAvailable = IsBelvitoCatalogueAvailable && (SelectedCategoryComponent.IsBelvitoCatalogAvailable || !string.IsNullOrWhiteSpace(SelectedCategoryComponent.BelvitoCategoryId));
            }

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(ordelineParametres);
        }

        private void SetDummyData()
        {
            // Design-time sample orders. This runs only from the design-mode branch of the
            // constructor.
            OrderList = new VesselOrdersScrollCollectionViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), true);
            OrderList.Add(new VesselOrderSearchResponseViewModel(new VesselOrderSearchResponse()
            {
                OrderNumber = "01358",
                DepartmentName = "E/Radio",
                AccountCodeDescription = "5412200",
                CoyId = "3486",
                PurchaseOrderStatus = PurchaseOrderStatus.Pending,
                OrderName = "UTI Meter annual shore calibaration",
                RequisitionDate = new DateTime(2016, 10, 28),
                ExpectDeliveryDate = new DateTime(2016, 12, 28),
                PurchaseOrderType = default(PurchaseOrderType),
                ExpectedDeliveryPort = "MYS - s'pore",
                PurchaseOrderPriority = PurchaseOrderPriority.Urgent,
                DepartmentId = "Engineering",
                AccountId = "1568",
                RequestedDate = DateTime.Now.AddDays(4),
                OrderDate = DateTime.Now.AddDays(4),
                ReceivedAtPort = "ABC"
            },
                NavigationContext));

            OrderList.Add(new VesselOrderSearchResponseViewModel(new VesselOrderSearchResponse()
            {
                OrderNumber = "90328",
                DepartmentName = "E/Radio",
                AccountCodeDescription = "AO0060",
                CoyId = "3486",
                PurchaseOrderStatus = PurchaseOrderStatus.Open,
                OrderName = "Victualling",
                RequisitionDate = new DateTime(2016, 9, 2),
                PurchaseOrderType = default(PurchaseOrderType),
                ExpectedDeliveryPort = "MYS - s'pore",
                PurchaseOrderPriority = PurchaseOrderPriority.Medium,
                DepartmentId = "Catering/Galley",
                AccountId = "8568",
                RequestedDate = DateTime.Now,
                OrderDate = DateTime.Now.AddDays(4),
                ReceivedAtPort = "Oman",
            },
                 NavigationContext));
            OrderList.Add(new VesselOrderSearchResponseViewModel(new VesselOrderSearchResponse()
            {
                OrderNumber = "01304",
                DepartmentName = "Eng",
                AccountCodeDescription = "5412200",
                CoyId = "3486",
                PurchaseOrderStatus = PurchaseOrderStatus.Pending,
                OrderName = "Motorola",
                RequisitionDate = new DateTime(2015, 6, 12),
                ExpectDeliveryDate = new DateTime(2015, 6, 26),
                OrderReceivedDate = new DateTime(2015, 6, 26),
                PurchaseOrderType = default(PurchaseOrderType),
                ExpectedDeliveryPort = "JPN - Ina",
                PurchaseOrderPriority = PurchaseOrderPriority.Medium,
                DepartmentId = "Dev/Navigation",
                AccountId = "8987",
                RequestedDate = DateTime.Now.AddDays(8),
                OrderDate = DateTime.Now.AddDays(4),
                ReceivedAtPort = "Kochi"
            },
                NavigationContext));

            OrderList.Add(new VesselOrderSearchResponseViewModel(new VesselOrderSearchResponse()
            {
                OrderNumber = "90330",
                DepartmentName = "Eng",
                AccountCodeDescription = "5413500",
                CoyId = "3486",
                PurchaseOrderStatus = PurchaseOrderStatus.Open,
                OrderName = "PAINTS",
                RequisitionDate = new DateTime(2017, 6, 12),
                ExpectDeliveryDate = new DateTime(2017, 10, 12),
                OrderReceivedDate = new DateTime(2015, 12, 26),
                PurchaseOrderType = default(PurchaseOrderType),
                ExpectedDeliveryPort = "JPN - Ina",
                PurchaseOrderPriority = PurchaseOrderPriority.Medium,
                DepartmentId = "Medical",
                AccountId = "8987",
                RequestedDate = DateTime.Now.AddDays(5),
                OrderDate = DateTime.Now.AddDays(4),
                ReceivedAtPort = "Mumbai"
            },
                NavigationContext));

            OrderList.OrderNumber = "1234";
            OrderList.PurchaseOrderType = PurchaseOrderType.Spare;

            // The first sample row is selected so the designer shows a selected order.
            OrderList.SelectedItem = OrderList.FirstOrDefault();
        }

        private async Task GetChildComponents()
        {
            if (SelectedCategoryComponent != null)
            {
                // Uses the screen's current token without replacing it.
                CancellationToken token = GetCurrentCancellationToken();

                // Without a vessel, the children and breadcrumb are not loaded and _syaId keeps
                // its previous value, but the listing and menu still update.
                if (SelectedVessel != null)
                {
                    var searchRequest = new SystemAreaTreeSearchRequest()
                    {
                        VesselId = SelectedVessel.Identifier,
                        ShowMasterTree = false,
                        RefreshTree = false,
                        HierarchyTemplateId = _hierarchyTemplateId,
                        UseTreeWithComponentHierarchy = _useTreeWithComponentHierarchy,
                        GetBelvitoCategory = IsBelvitoCatalogueAvailable,
                    };

                    // The tree children and the breadcrumb path load in parallel. Both must finish
                    // before the menu rules run, because GetSystemAreaPath sets _syaId.
                    await Task.WhenAll(new[]
                    {
                        SelectedCategoryComponent.RefreshInventoryComponentSystemAreaTree(searchRequest,token),
                        GetSystemAreaPath(SelectedCategoryComponent.CategoryId, token)
                    });
                }

                // While an order is being located, the listing is not refreshed at each step of
                // the walk, so the list and its selection stay put.
                if (!_isLocatingOrder)
                {
                    GetOrderListing();
                }

                // The menu is rebuilt on every node change, including each step of a locating
                // walk.
                GetCreateRequisitionMenuItems();


                RaiseCommandChanges();
            }
        }

        private void GetOrderListing()
        {
            // The listing is created here if RefreshAsync has not created it yet.
            if (OrderList == null)
                OrderList = new VesselOrdersScrollCollectionViewModel(NavigationContext, true);

            // These null checks keep each handler from being added twice across repeated
            // refreshes. They assume no other subscriber is attached.
            if (OrderList.OrderListSelectedItemChanged == null)
                OrderList.OrderListSelectedItemChanged += RaiseCommandChanges;

            if (OrderList.OnRefreshComplete == null)
                OrderList.OnRefreshComplete += OrderListLoaded;

            if (OrderList.OnLocateOrder == null)
                OrderList.OnLocateOrder += LocateOrder;

            if (VesselHeaderDetail != null)
            {
                OrderList.VesselHeaderDetail = VesselHeaderDetail;
            }

            if (_vesselOrderRequest != null)
            {
                // The order from the navigation request is preselected on every listing refresh
                // while _vesselOrderRequest is set.
                OrderList.SelectedOrderNumber = _vesselOrderRequest.OrderNumber;
                OrderList.SelectedCoyId = _vesselOrderRequest.CoyId;
            }

            if (OrdersFilterView != null)
            {
                OrderList.PurchaseOrderStage = OrdersFilterView.SelectedPurchaseOrderStage;
                OrderList.PurchaseOrderStatus = OrdersFilterView.SelectedStatuses;
                // Only the Urgent priority is passed on, as a flag. Other selected priorities are
                // not sent to the listing.
                OrderList.IsUrgent = OrdersFilterView.SelectedPriorites != null
                    ? OrdersFilterView.SelectedPriorites.Any(x => x == PurchaseOrderPriority.Urgent)
                    : false;
                OrderList.IsRequestAdditionalInfo = OrdersFilterView.IsRequestAdditionalInfo;
            }

            if (SelectedVessel != null)
            {
                // The listing and its component and account lookups all filter by the same vessel.
                OrderList.VesselId = SelectedVessel.Identifier;
                OrderList.ComponentNameLookup.VesselId = SelectedVessel.Identifier;
                OrderList.AccountLookupControl.VesselId = SelectedVessel.Identifier;
            }

            if (SelectedCategoryComponent != null)
            {
                // Top-level areas filter by TopSystemAreaId (SyaId). Other nodes filter by their
                // category id, so only one of the two area filters is ever set.
                OrderList.SystemAreaId = string.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId) ? SelectedCategoryComponent.CategoryId : null;
                OrderList.ComponentId = SelectedCategoryComponent.ComponentId;
                // Example: a top-level node with SyaId S1 gives SystemAreaId null and
                // TopSystemAreaId S1, and a node with no SyaId and CategoryId C3 gives
                // SystemAreaId C3 and an empty TopSystemAreaId.
                OrderList.TopSystemAreaId = SelectedCategoryComponent.SyaId;
            }

            // All filters are set before Refresh. OrderListLoaded, hooked above to
            // OnRefreshComplete, reselects the remembered order.
            OrderList.Refresh();
        }

        private async Task RefreshOrderStatusList()
        {
            // Nothing is reloaded without a vessel. Otherwise the counts are awaited first, and
            // then the listing reload is started.
            if (SelectedVessel != null)
            {
                await GetOrderStatusList(SelectedVessel.Identifier);
                GetVesselOrders(null);
            }
        }

        private void OrderListLoaded()
        {
            // The remembered order number must match exactly. When no row matches, the selection
            // becomes null.
            if (OrderList != null)
                OrderList.SelectedItem = OrderList.Where(x => x.OrderNumber == _selectedOrderNumber).FirstOrDefault();
        }

        /// <summary>
        /// The parameter shadows the SelectedVessel property. Identifier is read from the argument,
        /// while the called helpers read the property.
        /// </summary>
        private async Task GetVesselDetails(UserMenuItem SelectedVessel)
        {
            // The busy indicator covers the whole load, including the marketplace steps after the
            // parallel block.
            AddIsBusy();
            // A default token, so none of these lookups can be cancelled from here.
            CancellationToken cancelToken = default(CancellationToken);

            try
            {
                // These lookups run in parallel. The marketplace flag runs afterward because it
                // needs COY_ID from GetCompanyAccount.
                await Task.WhenAll(new Task[]
                {
                    GetVesselPosition(cancelToken),
                    GetVesselHeaderDetail(SelectedVessel.Identifier),
                    GetOrderStatusList(SelectedVessel.Identifier),
                    GetVesselSpecificAttributes(cancelToken),
                    CheckNewSystemAreaComponentTreeApplicable(SelectedVessel.Identifier,cancelToken),
                    GetCompanyAccount(cancelToken)
                });
                await GetMarketPlaceFlagForVessel(cancelToken);
                // Marketplace texts are fetched only for vessels where the belvito catalogue is
                // enabled.
                if (IsBelvitoCatalogueAvailable)
                {
                    await GetMarketPlaceTexts();
                }
            }
            finally
            {
                RemoveIsBusy();
            }

            // Checked again once the header, counts and belvito flag are known, since several
            // CanExecute checks read them. The tree root set inside GetVesselHeaderDetail can
            // start its first child load while the attribute lookups are still running.
            RaiseCommandChanges();
        }

        private void GetVesselOrders(object parameter)
        {
            // The parameter exists only to match ApplyFilterAction and is ignored. The load starts
            // without awaiting.
            _ = GetVesselOrdersAsync();
        }

        private async Task GetVesselOrdersAsync()
        {
            // Without a filter view or a vessel list nothing loads, and only the command states
            // are checked again.
            if (OrdersFilterView != null && OrdersFilterView.Vessels != null)
            {
                OrdersFilterView.IsVesselsOpen = false;

                // The vessel chosen in the filter replaces the current one. Setting SelectedVessel
                // loads the vessel details, which in turn rebuild the tree.
                if (SelectedVessel == null || (OrdersFilterView.Filter != null && OrdersFilterView.Filter.MenuItem != null && OrdersFilterView.Filter.MenuItem.Identifier != SelectedVessel.Identifier))
                {
                    // Example: with V1 selected and the filter pointing at V2, SelectedVessel
                    // becomes V2 and its detail load starts.
                    SelectedVessel = OrdersFilterView.Filter.MenuItem;
                }

                // A vessel change only updates _vesselId, because the tree reload is already
                // started by the SelectedVessel setter. When the vessel is unchanged, children are
                // reloaded directly, but only after the first refresh has finished.
                if (SelectedVessel != null && _vesselId != SelectedVessel.Identifier)
                {
                    // Continuing the example, _vesselId becomes V2 and children are not reloaded
                    // here. With the vessel unchanged, GetChildComponents runs only once the
                    // initial load flag is true.
                    _vesselId = SelectedVessel.Identifier;
                }
                else
                {
                    if (_isInitialLoad)
                    {
                        await GetChildComponents();
                    }
                }

                // Counts, catalogues and system area lists are fetched again on every filter
                // apply, using _vesselId.
                await GetViewDataAsync();
            }

            RaiseCommandChanges();
        }

        private async Task GetViewDataAsync()
        {
            try
            {
                // The five fetches run in parallel. Each catches its own cancellation, and other
                // exceptions pass through the outer catch.
                await Task.WhenAll(new Task[]
                {
                    GetPendingCertOrderLineCount(),
                    GetFreightOrderCount(),
                    GetPurchaseBasketCount(),
                    GetAvailableCatalogues(),
                    GetRequisitionSystemAreasToConsider()
                });
            }
            catch (OperationCanceledException)
            {
            }
        }

        private async Task GetPendingCertOrderLineCount()
        {
            AddIsBusy();
            CancellationToken token = default(CancellationToken);
            try
            {
                // Uses _vesselId rather than SelectedVessel, so the count follows the vessel that
                // GetVesselOrdersAsync or RefreshAsync last recorded.
                PendingCertificateCount = await VMService.DataService.PurchasingDataserviceAPI.GetPendingCertOrderLineCount(_vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // The menu item is not bound to the count property, so its badge is updated here.
            if (_menuItemPendingCertificate != null)
            {
                _menuItemPendingCertificate.Count = PendingCertificateCount;
                _menuItemPendingCertificate.ShowCount = PendingCertificateCount > 0;
            }
        }

        private async Task GetExpectedDeliveryCount()
        {
            AddIsBusy();
            CancellationToken token = default(CancellationToken);
            try
            {
                // This count has no menu item; only PendingDeliveryCount and its IsShow flag
                // change. It also uses _vesselId.
                PendingDeliveryCount = await VMService.DataService.PurchasingDataserviceAPI.GetExpectedOrderCount(
                    new GetExpectedOrderCountRequest()
                    {
                        VesselId = _vesselId
                    }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetFreightOrderCount()
        {
            AddIsBusy();
            CancellationToken token = default(CancellationToken);
            try
            {
                // Uses _vesselId. The badge update below runs even after a cancelled fetch,
                // showing the count held before.
                FreightOrderCount = await VMService.DataService.PurchasingDataserviceAPI.GetPendingFreightOrderCount(new GetPendingFreightOrderCountRequest()
                {
                    VesselId = _vesselId
                }, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            if (_menuItemFreightOrder != null)
            {
                _menuItemFreightOrder.Count = FreightOrderCount;
                _menuItemFreightOrder.ShowCount = FreightOrderCount > 0;
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (VesselHeaderDetail == null)
            {
                // Created once and reused. For later vessels only its VesselId changes before the
                // refresh.
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();
            // The header refresh is awaited before the tree is rebuilt, because the root node is
            // named after VesselDetail.Name.
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();

            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {
                // The display name is filled in only when it is missing, so a caller-supplied
                // label is kept.
                if (SelectedVessel != null && string.IsNullOrWhiteSpace(SelectedVessel.DisplayText))
                {
                    SelectedVessel.DisplayText = VesselHeaderDetail.VesselDetail.Name;
                }

                // The root is a plain node holding only the vessel's name, with IsRootNode set.
                // Its children are requested when it is selected and GetChildComponents calls
                // RefreshInventoryComponentSystemAreaTree.
                var categoryComponent = new ComponentCategoryTreeResponseViewModel(
                    new ComponentCategoryTreeResponse
                    {
                        Name = VesselHeaderDetail.VesselDetail.Name
                    },
                    NavigationContext, false)
                { IsRootNode = true };


                // Existing nodes are cleaned up before clearing so their handlers are released.
                if (CategoryComponent == null) CategoryComponent = new SpecialisedObservableCollection<ComponentCategoryTreeResponseViewModel>();
                CategoryComponent.CleanupItems();
                CategoryComponent.Clear();
                CategoryComponent.Add(categoryComponent);
                // Selecting the new root starts GetChildComponents, which requests the top level
                // of the tree and, unless an order is being located, refreshes the listing.
                SelectedCategoryComponent = CategoryComponent.FirstOrDefault();
            }
        }

        private async Task GetOrderStatusList(string vesselId)
        {
            List<VesselOrderStatusStats> result = null;
            CancellationToken cancelToken = default(CancellationToken);

            AddIsBusy();
            try
            {
                // A blank vessel id makes no call, so the list below ends up empty.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    result = await VMService.DataService.PurchasingDataserviceAPI.GetVesselOrderStatusStats(new GetVesselOrderStatusStatsRequest()
                    {
                        VesselId = vesselId
                    }, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (OrderStatusList == null) OrderStatusList = new SpecialisedObservableCollection<OrderStatusEntity>();

            // The list is emptied on every call, including after a cancelled fetch.
            OrderStatusList.CleanupItems();
            OrderStatusList.Clear();
            OrderStatusList.Cleanup();

            if (result != null && result.Any())
            {
                // One entity per statistics row, carrying its count, its label and the statuses it
                // covers.
                OrderStatusList.AddRange(result.Select(x => new OrderStatusEntity(NavigationContext)
                {
                    OrderCount = x.OrderCount,
                    Statistics = x.OrderStatus,
                    OrderStatuses = x.OrderStatuses
                }));
            }

            if (OrderStatusList != null && OrderStatusList.Any())
            {
                // Matches the status label text exactly. A status labelled "Info Req." shows an
                // extra marker.
                var infoRequired = OrderStatusList.Where(x => !String.IsNullOrWhiteSpace(x.Statistics) && x.Statistics.Equals("Info Req.")).FirstOrDefault();
                if (infoRequired != null)
                    infoRequired.IsVisibleInfoReq = true;
            }
        }

        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            if (SelectedVessel != null)
            {
                VesselPosition vesselNextPosition = null;
                List<VesselPosition> vesselPositionList = null;
                if (VesselNextPosition != null)
                {
                    // The old position is released first, so VesselNextPosition is null and
                    // CanShowManifestReport is false while the fetch runs.
                    VesselNextPosition.Cleanup();
                    VesselNextPosition = null;
                }

                AddIsBusy();
                try
                {
                    if (!string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                    {

                        vesselPositionList = await VMService.DataService.VesselServiceCoreAPI
                            .GetVesselCurrentPositions(new[] { SelectedVessel.Identifier }, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The earliest DateOfArrival is taken as the next port. If there is no position, a
                // placeholder with the vessel id and name is used so the manifest command can
                // still enable.
                if (vesselPositionList != null && vesselPositionList.Any())
                    vesselNextPosition =
                        vesselPositionList.OrderBy(x => x.DateOfArrival).FirstOrDefault();

                // Example: positions arriving on the 3rd and the 10th give the 3rd as the next
                // port.
                VesselNextPosition = vesselNextPosition != null
                    ? new VesselPostionViewModel(vesselNextPosition, NavigationContext)
                    : new VesselPostionViewModel(NavigationContext, SelectedVessel.Identifier,
                        SelectedVessel.DisplayText);

                // The expected delivery count starts here without awaiting, and it reads _vesselId
                // rather than SelectedVessel.
                var task = GetExpectedDeliveryCount();
                RaiseCommandChanges();
            }
        }

        private async Task GetSystemAreaPath(string componentCategoryId, CancellationToken cancelToken)
        {
            List<SystemAreaHierarchyResponse> areaPathList = null;
            // _syaId starts from the node, then is replaced below by the root's TopSystemAreaId
            // once a path is fetched.
            _syaId = SelectedCategoryComponent.SyaId;

            // There are three cases. A category id fetches the path; a top-level area with no
            // category shows only its own name as the root crumb; anything else clears the
            // breadcrumb.
            if (!string.IsNullOrWhiteSpace(componentCategoryId))
            {
                AddIsBusy();
                try
                {
                    areaPathList = await VMService.DataService.VesselServiceCoreAPI.GetSystemAreaHierarchy(
                        componentCategoryId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            else if ((SelectedCategoryComponent != null && !String.IsNullOrWhiteSpace(SelectedCategoryComponent.SyaId)))
            {
                SystemAreaHierarchyList = new List<SystemAreaHierarchyResponseViewModel>()
                {
                    new SystemAreaHierarchyResponseViewModel(new SystemAreaHierarchyResponse()
                    {
                        IsRoot = true,
                        SystemArea = SelectedCategoryComponent.Name
                    }, NavigationContext)
                };

            }
            else
            {
                SystemAreaHierarchyList = null;
            }


            // If the fetch returns nothing, the breadcrumb keeps its previous value and _syaId
            // stays the node's SyaId.
            if (areaPathList != null && areaPathList.Any() && SelectedCategoryComponent != null)
            {
                SystemAreaHierarchyList = areaPathList.Select(x =>
                        new SystemAreaHierarchyResponseViewModel(x, NavigationContext))
                    .ToList();
                // The path is shown with the highest Index first.
                SystemAreaHierarchyList = SystemAreaHierarchyList.OrderByDescending(x => x.Index).ToList();

                // With no root entry in the path, _syaId becomes null, which enables all three
                // requisition types.
                _syaId = areaPathList.Where(x => x.IsRoot).FirstOrDefault() != null ? areaPathList.Where(x => x.IsRoot).FirstOrDefault().TopSystemAreaId : null;
            }
        }

        private bool CanNavigatePurchaseBasket()
        {
            // Needs a vessel with a non-empty identifier.
            return SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier);
        }

        private void NavigatePurchaseBasket()
        {
            if (SelectedVessel != null)
            {
                // Opens the basket for the vessel, with null as the last argument.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigatePurchaseBasket(NavigationContext, SelectedVessel.Identifier, null);
            }
        }

        private async Task GetPurchaseBasketCount()
        {
            AddIsBusy();
            CancellationToken token = default(CancellationToken);
            try
            {
                // Unlike the other counts, this reads SelectedVessel.Identifier, so it expects a
                // vessel to be selected.
                PurchaseBasketCount = await VMService.DataService.VesselPMSService.GetPurchaseBasketCount(SelectedVessel.Identifier,
                                       token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (_menuItemPurchaseBasket != null)
            {
                // The badge is updated in place, as for the other stored menu items.
                _menuItemPurchaseBasket.Count = PurchaseBasketCount;
                _menuItemPurchaseBasket.ShowCount = PurchaseBasketCount > 0;
            }
        }

        private void RefreshPurchaseBasketCount(bool result)
        {
            // A false message is ignored, and the fetch is started without awaiting.
            if (result)
            {
                Task task = GetPurchaseBasketCount();
            }
        }


        private async Task GetVesselSpecificAttributes(CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttributes = null;
            // Only the ComponentVersionId attribute is requested.
            List<VesselSpecificAttributeType> vesselSpecificAttributeTypes = new List<VesselSpecificAttributeType>
            {
                VesselSpecificAttributeType.ComponentVersionId
            };
            try
            {
                // No call is made without a vessel id. The null result then sets
                // _hierarchyTemplateId to null below.
                if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
                {
                    vesselSpecificAttributes = await VMService.DataService.VesselServiceCoreAPI
                                                      .GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                                                      {
                                                          VesselId = SelectedVessel.Identifier,
                                                          AttributeType = vesselSpecificAttributeTypes
                                                      }, token);
                }
            }
            catch (OperationCanceledException)
            {

            }
            if (vesselSpecificAttributes != null && vesselSpecificAttributes.Any())
            {
                var vesselAttributeHierarchyTemplateDetail = vesselSpecificAttributes.FirstOrDefault(x =>
                    x.VlkIdLookupCode == VesselSpecificAttributeType.ComponentVersionId.GetKeyValue());
                if (vesselAttributeHierarchyTemplateDetail != null && vesselAttributeHierarchyTemplateDetail.AttributeDetail != null)
                {
                    // Example: a row with the ComponentVersionId lookup code and value T5 sets
                    // _hierarchyTemplateId to T5, while a row without AttributeDetail leaves the
                    // previous value.
                    _hierarchyTemplateId = vesselAttributeHierarchyTemplateDetail.AttributeDetail.AttributeValue;
                }
            }
            else
            {
                _hierarchyTemplateId = null;
            }
        }

        private async Task GetAvailableCatalogues()
        {
            AddIsBusy();
            CancellationToken token = CancellationToken.None;
            AvailableCatalogRequest request = new AvailableCatalogRequest()
            {
                VesselId = _vesselId
            };
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _availableCatalogues = await VMService.DataService.PurchasingDataserviceAPI.GetApplicableCatalogIds(request, token);
                }
                // A vessel with no id keeps the previously loaded catalogues, and availability is
                // worked out from those.
                _areCatalogsAvailable = _availableCatalogues != null && _availableCatalogues.Any();
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetCompanyAccount(CancellationToken cancelToken)
        {
            // Without a vessel id no call is made, and the previous account details stay.
            if (SelectedVessel != null && !string.IsNullOrWhiteSpace(SelectedVessel.Identifier))
            {
                AddIsBusy();
                try
                {
                    _companyAccountDetails = await VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(SelectedVessel.Identifier,
                        cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        private bool CanAddFromCatalog()
        {
            // Adding from a catalogue is offered only when a catalogue exists and the node is not
            // already served by the belvito catalogue.
            return _areCatalogsAvailable && SelectedCategoryComponent != null && !SelectedCategoryComponent.IsBelvitoCatalogAvailable;
        }

        private void AddFromCatalog()
        {
            // Uses the parameterless OrderLineParameters, so no navigation context is set on it
            // here. The currency is null when no account was loaded.
            var parameter = new EvraTo.Framework.Common.Module.ViewModel.Data.OrderLineParameters()
            {
                VesselId = _vesselId,
                CatalogueIds = _availableCatalogues,
                CurrencyName = _companyAccountDetails != null ? _companyAccountDetails.CUR_ID : null
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateSelectCatalogueView(NavigationContext, parameter);
        }

        private async Task CheckNewSystemAreaComponentTreeApplicable(string vesselId, CancellationToken token)
        {
            List<VesselSpecificAttribute> vesselSpecificAttribute = null;

            AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    // Only the ShowInventoryComponentHierarchyAsTree attribute is requested.
                    vesselSpecificAttribute = await VMService.DataService.VesselServiceCoreAPI
                                                        .GetVesselSpecificAttributes(new GetVesselSpecificAttributesRequest()
                                                        {
                                                            VesselId = vesselId,
                                                            AttributeType =
                                                                new List<VesselSpecificAttributeType>()
                                                                {
                                                                    VesselSpecificAttributeType
                                                                        .ShowInventoryComponentHierarchyAsTree
                                                                }
                                                        }, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do Nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (vesselSpecificAttribute != null && vesselSpecificAttribute.Any(x =>
                    x.VlkIdLookupCode == VesselSpecificAttributeType.ShowInventoryComponentHierarchyAsTree.GetKeyValue()))
            {
                // Example: a matching row with ValueBit true sets the flag, and one with ValueBit
                // false clears it.
                var specificAttribute = vesselSpecificAttribute.FirstOrDefault(x =>
                    x.VlkIdLookupCode == VesselSpecificAttributeType.ShowInventoryComponentHierarchyAsTree.GetKeyValue());
                // A missing attribute or a null ValueBit means the plain tree is used.
                _useTreeWithComponentHierarchy = specificAttribute != null && specificAttribute.ValueBit != null ? specificAttribute.ValueBit.Value : false;
            }
            else
            {
                _useTreeWithComponentHierarchy = false;
            }
        }

        private async Task GetMarketPlaceFlagForVessel(CancellationToken token)
        {
            bool? result = null;
            AddIsBusy();
            // Either id may be null, and the call is still made with them.
            string coyId = _companyAccountDetails != null ? _companyAccountDetails.COY_ID : null;
            string vesselId = SelectedVessel != null ? SelectedVessel.Identifier : null;
            try
            {
                result = await VMService.DataService.SSMarinePMSOrdersAPI.GetMarketPlaceFlagForVessel(coyId, vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // A failed or cancelled lookup leaves the catalogue disabled.
            IsBelvitoCatalogueAvailable = result ?? default;
        }

        private async Task GetMarketPlaceTexts()
        {

            // This replaces the screen's current cancellation token.
            CancellationToken token = CreateCurrentCancelationToken();
            try
            {
                // A cancelled fetch leaves the earlier texts in place.
                _marketPlaceTexts = await VMService.DataService.SSMarineAPI.GetMarketPlaceText(token);
            }
            catch (OperationCanceledException)
            {
            }

            if (_marketPlaceTexts != null && _marketPlaceTexts.Any())
            {
                // Each text is applied only when its entry is found; otherwise the previous text
                // stays.
                var marketPlaceEnabledTag = _marketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.MarketPlaceEnabledTag.GetKeyValue());
                if (marketPlaceEnabledTag != null)
                {
                    _belvitoCatalogTagText = marketPlaceEnabledTag.VlkDescription;
                    RaisePropertyChanged(() => BelvitoCatalogTagText);
                }
                var marketPlaceActivatedText = _marketPlaceTexts.FirstOrDefault(x => x.VlkId == MarketPlaceTextEnum.MarketPlaceActivatedDescription.GetKeyValue());
                if (marketPlaceActivatedText != null)
                {
                    _marketPlaceActivatedText = marketPlaceActivatedText.VlkDescription;
                    RaisePropertyChanged(() => MarketPlaceActivatedText);
                }
            }
        }

        private async Task GetSelectedTreeHierarcyPath()
        {
            // Nodes without a CategoryId, such as the root, get no path, and any earlier path is
            // cleared.
            if (SelectedCategoryComponent != null && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId))
            {
                string systemAreaId = null;
                string componentId;
                // Example: a category node C2 under parent P7 requests component P7 in area C2,
                // while a component node K1 requests K1 with no area.
                if (!string.IsNullOrWhiteSpace(SelectedCategoryComponent.ComponentId))
                {
                    componentId = SelectedCategoryComponent.ComponentId;
                }
                else
                {
                    systemAreaId = SelectedCategoryComponent.CategoryId;
                    componentId = SelectedCategoryComponent.ParentComponentId;
                }

                AddIsBusy();
                CancellationToken cancelToken = default(CancellationToken);
                try
                {
                    // Without _vesselId no call is made, and _selectedTreeHierarchy keeps its
                    // earlier contents.
                    if (!string.IsNullOrWhiteSpace(_vesselId))
                    {
                        _selectedTreeHierarchy = await VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest()
                        {
                            VesselId = _vesselId,
                            ComponentId = componentId,
                            SystemAreaId = systemAreaId
                        }, cancelToken);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // The hierarchy returned for the parent does not include the selected node itself,
                // so the node is appended with Index 0 as the last step.
                if (_selectedTreeHierarchy != null && _selectedTreeHierarchy.Any() && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.CategoryId) && !string.IsNullOrWhiteSpace(SelectedCategoryComponent.ParentComponentId))
                {
                    // Example: for category node C2 under P7, the fetched path for P7 gets a final
                    // entry with PgrId C2, the node's name and Index 0.
                    _selectedTreeHierarchy.Add(new ComponentHierarchyResponse()
                    {
                        PtrId = SelectedCategoryComponent.ComponentId,
                        PgrId = SelectedCategoryComponent.CategoryId,
                        TopSystemAreaId = SelectedCategoryComponent.SyaId,
                        Name = SelectedCategoryComponent.Name,
                        Index = 0
                    });
                }
            }
            else
            {
                _selectedTreeHierarchy = null;
            }
        }

        private async Task GetRequisitionSystemAreasToConsider()
        {
            // Only ConsumableSystemArea is requested, but both the consumable and the service ids
            // are read from the response. A list missing from the response keeps its previous
            // value.
            List<string> enumList = new List<string>()
            {
                VesselAttributeLookup.ConsumableSystemArea.GetKeyValue(),
            };

            // Starts as an empty list, so a cancelled lookup changes neither area list.
            List<VesselAttributeLookupResponse> response = new List<VesselAttributeLookupResponse>();
            AddIsBusy();
            try
            {
                response = await VMService.DataService.SSMarineAPI.GetVesselAttributeLookup(enumList);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.Any())
            {
                var consumableSystemAreas = response.FirstOrDefault(x => x.VlkId == VesselSpecificAttributeType.EligibleInventoryConsumableCategoryLibraryIds.GetKeyValue());

                if (consumableSystemAreas != null && !string.IsNullOrWhiteSpace(consumableSystemAreas.Param1))
                {
                    // Example: for the text "A,,B", the consumable list gets A, an empty entry and
                    // B here, while the same text gives the service list A and B below.
                    _consumableSystemArea = new List<string>();
                    // Entries are kept as split, including any blanks. The service list, by
                    // contrast, drops blank entries.
                    _consumableSystemArea.AddRange(consumableSystemAreas.Param1.Split(','));
                }

                var serviceSystemAreas = response.FirstOrDefault(x => x.VlkId == VesselSpecificAttributeType.EligibleInventoryServiceCategoryLibraryIds.GetKeyValue());

                if (serviceSystemAreas != null && !string.IsNullOrWhiteSpace(serviceSystemAreas.Param1))
                {
                    _serviceSystemArea = new List<string>();
                    _serviceSystemArea.AddRange(serviceSystemAreas.Param1.Split(',').Where(x => !string.IsNullOrWhiteSpace(x)));
                }
            }
        }
        #region Helpers

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // The completion handler is detached before clearing, so a released indicator no
                // longer calls back.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Unregisters messages and detaches events before releasing children, so no late callback
        /// reaches a cleaned-up view model.
        /// </summary>
        public override void Cleanup()
        {
            // Each unregister uses the same token and handler as its registration in the
            // constructor.
            Messenger.Default.Unregister<bool>(this, "Create Requisition", RefreshOrderListing);
            Messenger.Default.Unregister<string>(this, "Create Requisition", RefreshOrderListing);
            Messenger.Default.Unregister<bool>(this, "RefreshFreightOrderCountToken", RefreshGetFreightOrderCount);
            Messenger.Default.Unregister<bool>(this, "RefreshExpectedCountToken", RefreshExpectedDeliveryCount);
            Messenger.Default.Unregister<bool>(this, "RefreshPurchaseBasketCountToken", RefreshPurchaseBasketCount);

            if (OrderTypeList != null)
            {
                OrderTypeList.Clear();
                OrderTypeList = null;
            }

            if (_navigateUpdateCertificateCommand != null)
            {
                _navigateUpdateCertificateCommand = null;
            }

            if (CategoryComponent != null)
            {
                CategoryComponent.Cleanup();
                CategoryComponent = null;
            }

            if (SelectedCategoryComponent != null)
            {
                SelectedCategoryComponent.Cleanup();
                // Setting the selection to null starts GetChildComponents through the setter,
                // which returns at once for a null node.
                SelectedCategoryComponent = null;
            }

            if (_selectedVessel != null)
            {
                // The field is cleared directly; the setter would do nothing for null anyway.
                _selectedVessel = null;
            }

            if (OrdersFilterView != null)
            {
                if (OrdersFilterView.ApplyFilterAction != null)
                    OrdersFilterView.ApplyFilterAction -= GetVesselOrders;

                OrdersFilterView.Cleanup();
                OrdersFilterView = null;
            }

            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }

            if (OrderList != null)
            {
                // The three handlers added in GetOrderListing are removed before the listing is
                // cleaned up.
                OrderList.OnLocateOrder -= LocateOrder;
                OrderList.OrderListSelectedItemChanged -= RaiseCommandChanges;
                OrderList.OnRefreshComplete -= OrderListLoaded;
                OrderList.Cleanup();
                OrderList = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (OrderStatusList != null)
            {
                OrderStatusList.Cleanup();
                OrderStatusList = null;
            }



            if (_advancedFiltersCommand != null)
            {
                _advancedFiltersCommand = null;
            }

            if (_manageCreateRequisition != null)
            {
                _manageCreateRequisition.Cleanup();
                _manageCreateRequisition = null;
            }

            if (_certificateStatusList != null)
            {
                _certificateStatusList.Clear();
                _certificateStatusList = null;
            }

            if (_vesselOrderRequest != null)
            {
                _vesselOrderRequest = null;
            }

            if (_availableCatalogues != null)
            {
                _availableCatalogues.Clear();
                _availableCatalogues = null;
            }

            if (_companyAccountDetails != null)
            {
                _companyAccountDetails = null;
            }

            if (_marketPlaceTexts != null)
            {
                _marketPlaceTexts.Clear();
                _marketPlaceTexts = null;
            }

            // Clearing the command fields means a later read of a command property creates a new
            // command.
            _manifestReportCommand = null;
            _searchSpareCommand = null;
            _searchConsumableCommand = null;
            _searchServicesCommand = null;
            _pendingPendingFreightCommand = null;
            _printCommand = null;
            _navigatePurchaseBasketCommand = null;
            _printManifestReportCommand = null;
            _addFromCatalogCommand = null;
            // Any live progress indicator is released before the base cleanup runs.
            CleanupProgess();
            base.Cleanup();
        }
        #endregion
    }
}
