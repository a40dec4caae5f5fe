/*
 * Shows one purchase order for a vessel component. It reads vessel, component, company and order
 * keys from navigation parameters and loads header data from several services in parallel. It then
 * builds a tab set whose members depend on the order's stage, status, type and permissions.
 * Commands for close, authorise, cancel, copy, edit, print, receipt and link viewing are gated by
 * security keys and the loaded order status, and RaiseCommandChanges re-evaluates them after each
 * reload. Messenger registrations made in the constructor let other views select a tab, trigger a
 * reload or pass an authorisation comment, and Cleanup removes each of them. Most commands read
 * the private key fields and OrderHeaderDetail that RefreshAsync fills, so they have nothing to
 * act on until it has run.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Contracts;
using CefSharp.Wpf;
using PurchaseOrderPriority = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderPriority;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;
using ReportMaster = EvraTo.DataServices.Shared.Enumerations.Purchasing.ReportMaster;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    /// <summary>
    /// Navigation view model for an order detail page. The inherited ID serves as the Messenger
    /// token for the tab and authorise registrations and as the parent id handed to dialogs and
    /// tabs, so those messages are scoped to this instance.
    /// </summary>
    public class VesselViewOrderDetailsViewModel : BaseNavigationViewModel
    {
        #region Variables

        /// <summary>
        /// Filled by GetAccountingCompany from the vessel id. AuthoriseOrder and
        /// CheckValidAccoutingCoyBeforeEdit compare its COY_ID with the order's company; while it
        /// is null, both return without navigating or alerting.
        /// </summary>
        private AccountCompanyInfo _accountCompanyInfo;

        private ViewOrderLinesTabViewModel _orderLines;
        private ViewOrderMemoTabViewModel _memosTab;
        private ViewOrderAttachmentsTabViewModel _attachmentsTab;
        /// <summary>
        /// Parameter dictionary from the last RefreshAsync. AuthoriseRequisitionOrders and
        /// InvokeCancelOrder pass it back into RefreshAsync to reload, and it is stored in the page
        /// URL as the navigation parameter.
        /// </summary>
        private Dictionary<string, object> _parameters;

        /// <summary>
        /// The key fields below are assigned together in RefreshAsync with "as string", so a value
        /// that is present but not a string becomes null rather than throwing.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _orderNumber;
        private string _accountingCompanyId;
        /// <summary>
        /// Comes from the "CategoryId" parameter key, not from a key named after system areas.
        /// </summary>
        private string _systemAreaId;
        /// <summary>
        /// Taken from the optional "OpenMemoTab" parameter. It is false when the key is absent, and
        /// it is applied as the initial IsSelected of the memo tab when that tab is created.
        /// </summary>
        private bool _isToSelectMemoTab;


        /// <summary>
        /// Reloaded on every RefreshAsync. It is copied into the tab Parameter and is the source of
        /// BelvitoCatalogTagText, which is taken from the first entry whose VlkId matches the
        /// PD_Submit_Order key.
        /// </summary>
        private List<MarketPlaceTextResponse> _marketPlaceTexts;

        #endregion
        #region Properties

        /// <summary>
        /// Exists only while PrintDetailAsync exports a report. CreateProgess creates it and hooks
        /// ProgressComplete, and CleanupProgess unhooks it and sets it back to null.
        /// </summary>
        private ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Built once by GetOtherActions in the constructor and holds a print drop-down and an Edit
        /// item bound to this view model's commands.
        /// </summary>
        private MenuItemGroup _otherActions;
        public MenuItemGroup OtherActions
        {
            get { return _otherActions; }
            set { Set(() => OtherActions, ref _otherActions, value); }
        }

        /// <summary>
        /// Loaded only for service orders by GetServiceDetails. Both the summary and the lines tabs
        /// receive it, and for other order types it keeps whatever it last held, which is null on a
        /// fresh instance.
        /// </summary>
        private VesselServiceRequest _serviceDetails;
        public VesselServiceRequest ServiceDetails
        {
            get { return _serviceDetails; }
            set { Set(() => ServiceDetails, ref _serviceDetails, value); }
        }

        /// <summary>
        /// Set in InitializeSubTabs from the loaded order type, so it stays false until the header
        /// has loaded.
        /// </summary>
        private bool _isServiceOrder = false;
        public bool IsServiceOrder
        {
            get { return _isServiceOrder; }
            set { Set(() => IsServiceOrder, ref _isServiceOrder, value); }
        }

        /// <summary>
        /// Written by CheckOrderlinesExist and CheckServiceOrderlinesExist and read right after
        /// both finish in CheckForCopyOrder and CheckCanEditOrder. If a check is cancelled, its
        /// flag keeps the value from the previous check.
        /// </summary>
        private bool _isOrderlinesExists = false;
        private bool _isServiceOrderlinesExists = false;

        /// <summary>
        /// Replaced as a whole by each InitializeSubTabs call. The setter is private, so no other
        /// code can swap the tab set.
        /// </summary>
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get { return _items; }
            private set { Set(() => Items, ref _items, value); }
        }

        /// <summary>
        /// Built in InitializeSubTabs from the loaded header and shared with the analysis tab and
        /// with Items.Refresh, so every tab reads the same order context.
        /// </summary>
        private ViewOrderParamters _parameter;
        public ViewOrderParamters Parameter
        {
            get { return _parameter; }
            set { Set(() => Parameter, ref _parameter, value); }
        }

        private VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }

        /// <summary>
        /// Filled by GetSystemAreaPath, which sets it to null when the service returns nothing. The
        /// same list instance is copied into Parameter, so tabs see it as it was when the tabs were
        /// built.
        /// </summary>
        private List<ComponentHierarchyResponseViewModel> _systemAreaHierarchyList;
        public List<ComponentHierarchyResponseViewModel> SystemAreaHierarchyList
        {
            get { return _systemAreaHierarchyList; }
            set { Set(() => SystemAreaHierarchyList, ref _systemAreaHierarchyList, value); }
        }

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private OrderPreviewViewModel _orderHeaderDetail;
        public OrderPreviewViewModel OrderHeaderDetail
        {
            get { return _orderHeaderDetail; }
            set { Set(() => OrderHeaderDetail, ref _orderHeaderDetail, value); }
        }

        private ComponentSearchResponse _componentDetails;
        public ComponentSearchResponse ComponentDetails
        {
            get { return _componentDetails; }
            set { Set(() => ComponentDetails, ref _componentDetails, value); }
        }

        private string _accountCodeDescription;
        public string AccountCodeDescription
        {
            get { return _accountCodeDescription; }
            set { Set(() => AccountCodeDescription, ref _accountCodeDescription, value); }
        }
        /// <summary>
        /// True only for pending-distribution or request-for-vessel orders, and false while no
        /// header is loaded. It has no backing field, so GetVesselOrderHeaderDetail raises its
        /// change notice by hand after each header load.
        /// </summary>
        public bool IsPDorRVStage
        {
            get
            {
                return OrderHeaderDetail != null && (OrderHeaderDetail.OrderStatus == PurchaseOrderStatus.PendingDistribution || OrderHeaderDetail.OrderStatus == PurchaseOrderStatus.RequestForVessel);
            }
        }

        /// <summary>
        /// Filled by GetTotalLinkCount, which RefreshAsync calls only when IsLinksPropertyAvailable
        /// is true. Otherwise it keeps its previous value, which is zero on a new instance.
        /// </summary>
        private int _totalLinkCount;
        public int TotalLinkCount
        {
            get { return _totalLinkCount; }
            set { Set(() => TotalLinkCount, ref _totalLinkCount, value); }
        }

        /// <summary>
        /// Holds the VlkDescription of the matching market place text. GetMarketPlaceTexts writes
        /// the field directly and leaves it unchanged when no match is found.
        /// </summary>
        private string _belvitoCatalogTagText;
        public String BelvitoCatalogTagText
        {
            get
            {
                return _belvitoCatalogTagText;
            }
        }

        private CatalogueHeaderDetailViewModel _catalogHeaderDetail;
        public CatalogueHeaderDetailViewModel CatalogHeaderDetail
        {
            get { return _catalogHeaderDetail; }
            set { Set(() => CatalogHeaderDetail, ref _catalogHeaderDetail, value); }
        }

        /// <summary>
        /// Set only by GetCatalogHeaderDetail: true when a catalogue header came back, false
        /// otherwise. Until that method runs it stays false.
        /// </summary>
        private bool _showCatalogHeaderDetail;
        public bool ShowCatalogHeaderDetail
        {
            get
            {
                return _showCatalogHeaderDetail;
            }
        }
        #endregion
        #region Command

        /// <summary>
        /// Backing field for the lazily created navigation command. Cleanup sets it to null, and
        /// the getter recreates the command on the next access.
        /// </summary>
        public RelayCommand _navigateComponentDetailCommand;

        public RelayCommand NavigateComponentDetailCommand
        {
            get { return _navigateComponentDetailCommand ?? (_navigateComponentDetailCommand = new RelayCommand(NavigateComponentDetail)); }
        }


        private RelayCommand _closePDOrderCommand;
        public RelayCommand ClosePDOrderCommand
        {
            // Each command below is created on first access with its CanExecute method.
            // RaiseCommandChanges raises CanExecuteChanged for those already created so bound
            // buttons re-query after data loads.
            get { return (_closePDOrderCommand ?? (_closePDOrderCommand = new RelayCommand(this.CloseOrder, this.CanCloseOrder))); }
        }

        private RelayCommand _authoriseOrderCommand;
        public RelayCommand AuthoriseOrderCommand
        {
            get { return (_authoriseOrderCommand ?? (_authoriseOrderCommand = new RelayCommand(this.AuthoriseOrder, this.CanAuthoriseOrder))); }
        }

        private RelayCommand _cancelOrderCommand;
        public RelayCommand CancelOrderCommand
        {
            get { return (_cancelOrderCommand ?? (_cancelOrderCommand = new RelayCommand(this.CancelOrder, this.CanCancelOrder))); }
        }

        private RelayCommand _copyOrderCommand;
        public RelayCommand CopyOrderCommand
        {
            get { return (_copyOrderCommand ?? (_copyOrderCommand = new RelayCommand(this.CopyOrder, this.CanCopyOrder))); }
        }

        private RelayCommand _editOrderDetailCommand;
        public RelayCommand EditOrderDetailCommand
        {
            get { return (_editOrderDetailCommand ?? (_editOrderDetailCommand = new RelayCommand(this.EditOrderDetail, this.CanEditOrderDetail))); }
        }

        private RelayCommand _printOrderCommand;
        public RelayCommand PrintOrderCommand
        {
            // Created without a CanExecute method, so printing is always enabled, even before the
            // order keys are loaded.
            get { return (_printOrderCommand ?? (_printOrderCommand = new RelayCommand(this.PrintDetail))); }
        }



        private RelayCommand _receiptOfOrderCommand;
        public RelayCommand ReceiptOfOrderCommand
        {
            get { return (_receiptOfOrderCommand ?? (_receiptOfOrderCommand = new RelayCommand(this.ReceiptOfOrder, this.CanReceiptOfOrder))); }
        }

        private RelayCommand _openSSLinkViewCommand;
        public RelayCommand OpenSSLinkViewCommand
        {
            get { return (_openSSLinkViewCommand ?? (_openSSLinkViewCommand = new RelayCommand(this.OpenSSLinkView, this.CanOpenSSLinkView))); }
        }

        #endregion

        /// <summary>
        /// Registers Messenger handlers and builds the action menu. Outside design mode no data is
        /// loaded here; loading starts when the navigation framework calls RefreshAsync.
        /// </summary>
        public VesselViewOrderDetailsViewModel()
            : base("Order Details", "Order details", new ResourceIcon("OrdersGeometry"))
        {
            // Keyed by this instance's ID, so only senders that know the ID can switch the
            // selected tab.
            Messenger.Default.Register<VesselOrderTabs>(this, this.ID, this.SetSelectedTab);

            // The same token is registered for two payload types. A bool true reloads the header
            // and rebuilds the tabs, and a non-blank string reloads the header. InvokeCancelOrder
            // and AuthoriseRequisitionOrders send a string on this token, so this instance also
            // receives its own broadcast.
            Messenger.Default.Register<bool>(this, "Create Requisition", this.RefreshOrderDetails);

            Messenger.Default.Register<string>(this, "Create Requisition", this.RefreshOrderDetails);

            // The token is the ID plus a suffix; a string sent on it is treated as the
            // authorisation comment and starts AuthoriseRequisitionOrders.
            Messenger.Default.Register<string>(this, this.ID + "AuthoriseOrderToken", this.AuthoriseRequisition);

            // Runs before the design-mode branch, so the menu exists both at design time and at
            // run time.
            GetOtherActions();

            // At design time the view gets a fixed tab list and sample header, hierarchy, position
            // and component data. No service is called in this branch.
            if (this.IsInDesignMode)
            {
                IsServiceOrder = false;
                this.Items = new TabCollectionViewModel(NavigationContext.DesignContext(), new TabItemViewModel[]
                {
                    new ViewOrderSummaryTabViewModel(),
                    new ViewOrderLinesTabViewModel(),
                    new ViewOrderSuppliersTabViewModel(),
                    new ViewOrderMemoTabViewModel(),
                    new ViewOrderAttachmentsTabViewModel(),
                    new ViewOrderDeliveryTabViewModel(),
                    new ViewOrderLogsTabViewModel()
                });
                AccountCodeDescription = "Description";

                OrderHeaderDetail = new OrderPreviewViewModel(new OrderPreview
                {
                    OrderStatus = PurchaseOrderStatus.PendingDistribution,
                    OrderPriority = PurchaseOrderPriority.High,
                    OrderStage = PurchaseOrderStage.PurchasingPhase,
                    AccountingCompanyId = "3486",
                    OrderNumber = "1234",
                    OrderTitle = "Order 1",
                    VesselName = "Alice",
                    RequisitionDate = DateTime.Now,
                    OrderType = PurchaseOrderType.Regular,
                    AccountId = "12345",
                    CertificateReceived = true
                }, NavigationContext.DesignContext());
                SystemAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>();
                SystemAreaHierarchyList.Add(new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse
                {
                    Name = "Main Engine"
                }, NavigationContext.DesignContext()));
                SystemAreaHierarchyList.Add(new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse
                {
                    Name = "Cylinder Units"
                }, NavigationContext.DesignContext()));
                SystemAreaHierarchyList.Add(new ComponentHierarchyResponseViewModel(new ComponentHierarchyResponse
                {
                    Name = "Cylinder Cover"
                }, NavigationContext.DesignContext()));

                VesselNextPosition = new VesselPostionViewModel(new VesselPosition()
                {
                    VesId = "MUMB00008428",
                    VesName = "ATHENIAN PHOENIX",
                    CountryName = "Australia",
                    RemainingDaysforArrival = 14,
                    FromPort = "Port Walcott",
                    DateOfArrival = DateTime.Now,
                    Status = "ACT"
                }, NavigationContext.DesignContext());

                ComponentDetails = new ComponentSearchResponse
                {
                    ComponentCode = "Comp",
                    ComponentName = "Main Engine",
                    ComponentPosition = "DF54",
                    Designer = "Heavy Hundai INd ELctro EL.",
                    MakerName = "HYUNDAI HEAVY INDUSTRIES CO. LTD",
                    Model = "6570MC-C7",
                    SerialNo = "DF125",
                    IsCritical = true,
                    WarrantyDate = DateTime.Now

                };
                
            }

        }

        /// <summary>
        /// Opens the component editor for the order's component. It does nothing unless
        /// ComponentDetails has loaded and a component id was given. The system area id comes from
        /// the loaded component rather than from _systemAreaId.
        /// </summary>
        private void NavigateComponentDetail()
        {
            // The menu item's Identifier carries the vessel id for the navigated view.
            var usermenu = new UserMenuItem();
            usermenu.Identifier = _vesselId;
            if (this.ComponentDetails != null && !string.IsNullOrWhiteSpace(_componentId))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddOrEditComponent(ID, ComponentDetails.SystemAreaId, _componentId, null, usermenu, null, true, false, false);
            }
        }

        /// <summary>
        /// Loads service request details for the order. It is skipped when the company id or the
        /// order number is blank, and on cancellation ServiceDetails keeps its previous value.
        /// </summary>
        private async Task GetServiceDetails(CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                AddIsBusy();
                try
                {
                    GetServiceDetailByCoyIdOrderNoRequest request = new GetServiceDetailByCoyIdOrderNoRequest();
                    request.CoyId = _accountingCompanyId;
                    request.OrderNo = _orderNumber;
                    request.ComponentId = _componentId;
                    ServiceDetails = await VMService.DataService.PurchasingDataserviceAPI.GetServiceDetailByCoyIdOrderNo(request, cancelToken);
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

        /// <summary>
        /// Requires the receipt security key, all four key fields, and a loaded header. The double
        /// negation reduces to "status is one of Received, ReceivedForInspection, Open,
        /// UnderProcessing, UnderReview, PartiallyCancelled, PartiallyReceived or Cancelled", with
        /// PendingDistribution also allowed by the final OR. For example, an order at Confirmed is
        /// refused and one at PartiallyReceived is accepted.
        /// </summary>
        private bool CanReceiptOfOrder()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "722CA198-2F56-47DD-A8F7-7C580A9DBA9F").Permission
                && !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId) &&
              !string.IsNullOrWhiteSpace(_orderNumber) && !string.IsNullOrWhiteSpace(_accountingCompanyId) && OrderHeaderDetail != null
              && (!(OrderHeaderDetail.OrderStatus != PurchaseOrderStatus.Received && OrderHeaderDetail.OrderStatus != PurchaseOrderStatus.ReceivedForInspection
              && OrderHeaderDetail.OrderStatus != PurchaseOrderStatus.Open && OrderHeaderDetail.OrderStatus != PurchaseOrderStatus.UnderProcessing
              && OrderHeaderDetail.OrderStatus != PurchaseOrderStatus.UnderReview && OrderHeaderDetail.OrderStatus != PurchaseOrderStatus.PartiallyCancelled
              && OrderHeaderDetail.OrderStatus != PurchaseOrderStatus.PartiallyReceived && OrderHeaderDetail.OrderStatus != PurchaseOrderStatus.Cancelled)
              || OrderHeaderDetail.OrderStatus == PurchaseOrderStatus.PendingDistribution);
        }

        /// <summary>
        /// Opens goods receipt for this order. It reads OrderHeaderDetail without a null check,
        /// relying on CanReceiptOfOrder, which requires a loaded header before the command can run.
        /// </summary>
        private void ReceiptOfOrder()
        {
            OrderLineParameters param = new OrderLineParameters()
            {
                VesselId = _vesselId,
                OrderNumber = _orderNumber,
                AccountingCompanyId = _accountingCompanyId,
                ComponentId = _componentId,
                SystemAreaId = _systemAreaId,
                OrderType = OrderHeaderDetail.OrderType,
                RequestedDate = OrderHeaderDetail.RequisitionDate,
                OrderId = OrderHeaderDetail.OrderId,
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddGoodsReceipt(param);
        }

        /// <summary>
        /// True only when Parameter exists and carries a non-blank vessel name; Parameter is built
        /// only by InitializeSubTabs.
        /// </summary>
        private bool CanNavigateVessel()
        {
            return Parameter != null && !string.IsNullOrWhiteSpace(Parameter.VesselName);
        }

        #region Methods

        /// <summary>
        /// Fetches the order header by company id and order number. On cancellation the local value
        /// stays null, so the existing OrderHeaderDetail is kept instead of being cleared.
        /// </summary>
        private async Task GetVesselOrderHeaderDetail(string coyId, string orderNumber, CancellationToken token)
        {
            OrderPreview orderHeaderDetail = null;
            this.AddIsBusy();
            try
            {

                orderHeaderDetail = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrdersByAccountingCompanyIdAndOrderNumber(new GetOrdersByAccountingCompanyIdAndOrderNumberRequest()
                {
                    AccountingCompanyId = coyId,
                    OrderNumber = orderNumber
                }, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (orderHeaderDetail != null)
            {
                // Marks the order as a market place order only when CatalogueSource is non-blank
                // and equals the key value of CatalogSource.MarketPlace.
                OrderHeaderDetail = new OrderPreviewViewModel(orderHeaderDetail, this.NavigationContext)
                {
                    IsMarketPlaceOrder = !string.IsNullOrWhiteSpace(orderHeaderDetail.CatalogueSource) && (orderHeaderDetail.CatalogueSource == EnumsHelper.GetKeyValue(CatalogSource.MarketPlace))
                };
            }
            // Raised even when no header came back, so bindings re-read the computed stage flag
            // after every attempt.
            RaisePropertyChanged(() => IsPDorRVStage);
        }

        /// <summary>
        /// Loads the order's account code description into AccountCodeDescription. On cancellation
        /// the previous description stays.
        /// </summary>
        private async Task GetAccountCodeDescription(string coyId, string orderNumber, CancellationToken token)
        {
            this.AddIsBusy();
            try
            {

                this.AccountCodeDescription = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrderAccountCodeDescription(new GetOrderAccountCodeDescriptionRequest()
                {
                    AcocuntingCompanyId = coyId,
                    OrderNumber = orderNumber
                }, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                this.RemoveIsBusy();
            }

        }

        /// <summary>
        /// Disposes the current position view model before dropping it, the same step
        /// GetVesselNextPosition and Cleanup perform.
        /// </summary>
        private void Reset()
        {
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
        }

        /// <summary>
        /// Loads the component's hierarchy path for the header breadcrumb. When systemAreaId is
        /// blank, nothing runs and SystemAreaHierarchyList keeps its previous contents.
        /// </summary>
        private async Task GetSystemAreaPath(string vesselId, string componentCategoryId, string systemAreaId, CancellationToken cancelToken)
        {
            if (!string.IsNullOrWhiteSpace(systemAreaId))
            {
                List<ComponentHierarchyResponse> systemAreaPath = null;

                this.AddIsBusy();
                try
                {
                    // The component id goes in as ComponentId and SystemAreaId is sent as null;
                    // the system area id only decides whether the call is made at all.
                    systemAreaPath = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHierarchy(new GetComponentHierarchyRequest
                    {
                        VesselId = vesselId,
                        ComponentId = componentCategoryId,
                        SystemAreaId = null,
                    }, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (systemAreaPath != null && systemAreaPath.Any())
                {
                    // Sorted by Index, highest first, before wrapping. For example, entries with
                    // Index 0, 1 and 2 become a list in the order 2, 1, 0.
                    SystemAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>(systemAreaPath.OrderByDescending(y => y.Index).Select(x => new ComponentHierarchyResponseViewModel(x, NavigationContext)));
                }
                else
                {
                    SystemAreaHierarchyList = null;
                }
            }
        }

        /// <summary>
        /// Finds the vessel's next position. The old position view model is disposed first, so the
        /// property is null while the call is in flight.
        /// </summary>
        private async Task GetVesselNextPosition(string vesselId, CancellationToken token)
        {
            VesselPosition vesselNextPosition = null;
            List<VesselPosition> vesselPositionList = null;
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            this.AddIsBusy();
            try
            {

                // A blank vessel id skips the service call, which leads to the placeholder view
                // model below.
                if (!string.IsNullOrWhiteSpace(vesselId))
                {
                    vesselPositionList = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { vesselId }, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (vesselPositionList != null && vesselPositionList.Any())
                vesselNextPosition = vesselPositionList.OrderBy(x => x.DateOfArrival).FirstOrDefault();

            // A view model is always assigned. When nothing was found, a placeholder is built from
            // the vessel id, and the name argument is null in that branch because
            // vesselNextPosition is null.
            VesselNextPosition = vesselNextPosition != null
                ? new VesselPostionViewModel(vesselNextPosition, this.NavigationContext)
                : new VesselPostionViewModel(this.NavigationContext, vesselId, vesselNextPosition?.VesName);
        }

        /// <summary>
        /// Reuses a single header view model across refreshes and only swaps its vessel id before
        /// reloading. It takes no token and catches nothing, so any exception from RefreshDetail
        /// reaches the Task.WhenAll in RefreshAsync.
        /// </summary>
        private async Task GetVesselHeaderDetail(string vesselId)
        {
            if (this.VesselHeaderDetail == null)
            {
                this.VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, this.ID);
            }

            this.VesselHeaderDetail.VesselId = vesselId;
            this.AddIsBusy();
            try
            {
                await this.VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }



        /// <summary>
        /// Selects a tab on request from other views. Both AttachMents and Notes map to the
        /// attachments tab. Memos is checked for null because that tab is created only for orders
        /// whose status is not Confirmed.
        /// </summary>
        private void SetSelectedTab(VesselOrderTabs selectedTab)
        {
            if (selectedTab == VesselOrderTabs.OrderLines)
            {
                _orderLines.IsSelected = true;
            }
            else if (selectedTab == VesselOrderTabs.AttachMents || selectedTab == VesselOrderTabs.Notes)
            {
                _attachmentsTab.IsSelected = true;
            }
            else if (selectedTab == VesselOrderTabs.Memos && _memosTab != null)
            {
                _memosTab.IsSelected = true;
            }
        }


        /// <summary>
        /// Close is offered only with the close security key and a loaded header whose status is
        /// PendingDistribution.
        /// </summary>
        private bool CanCloseOrder()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "0828DAE4-C6E5-48E9-870B-BA2BC8F169C7").Permission
                  && OrderHeaderDetail != null && this.OrderHeaderDetail != null && this.OrderHeaderDetail.OrderStatus == PurchaseOrderStatus.PendingDistribution;
        }


        /// <summary>
        /// Starts the certificate check without awaiting it, so the command returns at once and the
        /// dialog or alert follows when the check finishes.
        /// </summary>
        private void CloseOrder()
        {
            var task = ValidateAndCloseOrder();
        }

        /// <summary>
        /// Opens the close-order wizard only if the service reports that all certificates were
        /// received. If the call is cancelled, result stays false and the "cannot be closed" alert
        /// is shown.
        /// </summary>
        private async Task ValidateAndCloseOrder()
        {
            var result = false;
            this.AddIsBusy();
            try
            {
                var request = new CheckOrderCertificatesReceivedRequest()
                {
                    CoyId = this._accountingCompanyId,
                    OrderNo = this._orderNumber,
                    OrderType = this.OrderHeaderDetail.OrderType
                };

                result = await this.VMService.DataService.PurchasingDataserviceAPI.CheckOrderCertificatesReceived(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (result)
            {
                // ParentId and SendMessageForRefresh are set only for the close wizard, unlike the
                // goods receipt parameters, so the wizard can report back to this instance.
                OrderLineParameters param = new OrderLineParameters()
                {
                    VesselId = _vesselId,
                    OrderNumber = _orderNumber,
                    AccountingCompanyId = _accountingCompanyId,
                    ComponentId = _componentId,
                    SystemAreaId = _systemAreaId,
                    OrderType = OrderHeaderDetail.OrderType,
                    RequestedDate = OrderHeaderDetail.RequisitionDate,
                    OrderId = OrderHeaderDetail.OrderId,
                    ParentId = ID,
                    SendMessageForRefresh = true
                };

                VMService.ModuleNavigationService.PlannedMaintenance.NavigateCloseOrderWizardViewDialog(NavigationContext, param);
            }
            else
            {
                VMService.DialogService.Alert("This order cannot be closed because all certificates have not been received.");
            }
        }



        /// <summary>
        /// Authorise needs its security key and a loaded header at status Confirmed.
        /// </summary>
        private bool CanAuthoriseOrder()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "58A9485F-A958-4A61-AE2A-9B7A4CA29734").Permission
                  && OrderHeaderDetail != null && this.OrderHeaderDetail.OrderStatus == PurchaseOrderStatus.Confirmed;
        }


        /// <summary>
        /// Reopens the requisition editor in edit mode, but only when the vessel's current
        /// accounting company still matches the order's company. The authorisation request itself
        /// is made by AuthoriseRequisitionOrders when a comment arrives on the ID-based token.
        /// </summary>
        private void AuthoriseOrder()
        {
            if (_accountCompanyInfo != null)
            {
                if (_accountCompanyInfo.COY_ID == OrderHeaderDetail.AccountingCompanyId)

                {
                    NavigateCreateRequisition(true);
                }
                else
                {
                    VMService.DialogService.Alert("The coy id has been changed for this vessel. You can cancel this order and use Copy Order to create a new order");
                }
            }
        }

        /// <summary>
        /// Sends the authorisation with the given comment, using a freshly created current token.
        /// Nothing is sent unless the header has a company id and an order number.
        /// </summary>
        private async Task AuthoriseRequisitionOrders(string comment)
        {
            UpdateResponse<bool> response = null;
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            try
            {
                if (this.OrderHeaderDetail != null && !string.IsNullOrWhiteSpace(this.OrderHeaderDetail.AccountingCompanyId) && !string.IsNullOrWhiteSpace(this.OrderHeaderDetail.OrderNumber))
                {

                    var request = new AuthoriseRequisitionRequest
                    {
                        CoyId = this.OrderHeaderDetail.AccountingCompanyId,
                        OrderNumber = this.OrderHeaderDetail.OrderNumber,
                        AuthoriseComment = comment
                    };

                    response = await this.VMService.DataService.PurchasingDataserviceAPI.AuthoriseRequisition(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //do nothing for now.
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Any non-null response counts as success: the confirmation is shown, the whole view
            // reloads with the stored parameters, and other listeners on "Create Requisition" are
            // told the order number.
            if (response != null)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Ok, "Authorise requisition done successfully.");
                var task = RefreshAsync(this._parameters);
                Messenger.Default.Send(_orderNumber, "Create Requisition");
            }


        }



        /// <summary>
        /// Cancel has the same status rule as authorise, Confirmed only, but uses its own security
        /// key.
        /// </summary>
        private bool CanCancelOrder()
        {
            return VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6C09EAA8-CC7A-4759-BD4C-9044D2BA3078").Permission
                  && OrderHeaderDetail != null && this.OrderHeaderDetail.OrderStatus == PurchaseOrderStatus.Confirmed;
        }

        /// <summary>
        /// Asks for confirmation first. Only an explicit Yes (value true) starts InvokeCancelOrder;
        /// No or closing the dialog does nothing.
        /// </summary>
        private void CancelOrder()
        {

            var dialogParams = new DialogParameters()
            {
                Content = @"Are you sure you want to cancel order?",
                CancelButtonContent = @"No",
                Header = @"Cancel Order",
                OkButtonContent = @"Yes",
                Closed = (value) =>
                {
                    if (value == true)
                    {
                        // The cancel request is started without awaiting, so the dirty flags are
                        // cleared right away rather than after the service replies.
                        var task = InvokeCancelOrder();
                        ClearIsDirty();
                        if (NavigationContext != null)
                            NavigationContext.ClearIsDirty();
                    }
                }
            };

            this.VMService.DialogService.Confirm(dialogParams);
        }


        /// <summary>
        /// Copy is allowed for any loaded order not at Confirmed. VesselHeaderDetail is required
        /// because NavigateCreateRequisition reads its VesselId.
        /// </summary>
        private bool CanCopyOrder()
        {
            return this.OrderHeaderDetail != null && VesselHeaderDetail != null
                && OrderHeaderDetail.OrderStatus != PurchaseOrderStatus.Confirmed;
        }

        private void CopyOrder()
        {
            CopyOrderAsync();
        }

        /// <summary>
        /// Runs synchronously despite its name. A deleted or inactive main component blocks copying
        /// with an alert. When ComponentDetails is null, for example when no component id was
        /// given, the component checks are skipped.
        /// </summary>
        private void CopyOrderAsync()
        {
            if (ComponentDetails != null)
            {
                if (ComponentDetails.IsDeleted == true)
                    VMService.DialogService.Alert("The selected order cannot be copied as the main component has been marked as deleted.\nPlease create a new order.");
                else if (ComponentDetails.IsActive == false)
                    VMService.DialogService.Alert("The selected order cannot be copied as the main component has been marked as inactive.\nPlease create a new order.");
                else
                {
                    var task = CheckForCopyOrder();
                }

            }
            else
            {
                var task = CheckForCopyOrder();
            }
        }

        /// <summary>
        /// Service orders are copied only if they have both service order lines and ordinary order
        /// lines, checked in parallel. Other order types go straight to the requisition editor in
        /// copy mode.
        /// </summary>
        private async Task CheckForCopyOrder()
        {
            if (this.OrderHeaderDetail != null)
            {
                if (this.OrderHeaderDetail.OrderType == PurchaseOrderType.Service)
                {
                    // Both checks write shared flags and are awaited together, so the flags are
                    // read only after both calls have completed.
                    await Task.WhenAll(CheckServiceOrderlinesExist(), CheckOrderlinesExist());
                    if (_isServiceOrderlinesExists)
                    {
                        if (_isOrderlinesExists)
                        {
                            NavigateCreateRequisition(false);
                        }
                        else
                        {
                            VMService.DialogService.Alert("The selected order cannot be copied as it does not have any orderlines.\nPlease create a new order.");
                        }
                    }
                    else
                    {
                        VMService.DialogService.Alert("The selected order cannot be copied as it does not have any service orderlines.\nPlease create a new order.");
                    }
                }
                else
                {
                    NavigateCreateRequisition(false);
                }
            }
        }

        /// <summary>
        /// Asks the service whether the order has ordinary order lines and stores the answer in
        /// _isOrderlinesExists.
        /// </summary>
        private async Task CheckOrderlinesExist()
        {
            if (this.OrderHeaderDetail != null)
            {
                AddIsBusy();
                try
                {
                    var request = new CheckOrderLinesExistRequest()
                    {
                        CoyId = OrderHeaderDetail.AccountingCompanyId,
                        OrderNo = OrderHeaderDetail.OrderNumber
                    };
                    _isOrderlinesExists = await this.VMService.DataService.PurchasingDataserviceAPI.CheckOrderLinesExist(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Asks the service whether the order has service order lines and stores the answer in
        /// _isServiceOrderlinesExists.
        /// </summary>
        private async Task CheckServiceOrderlinesExist()
        {
            if (this.OrderHeaderDetail != null)
            {
                AddIsBusy();
                try
                {
                    var request = new CheckServiceOrderLinesExistRequest()
                    {
                        CoyId = OrderHeaderDetail.AccountingCompanyId,
                        OrderNo = OrderHeaderDetail.OrderNumber
                    };
                    _isServiceOrderlinesExists = await this.VMService.DataService.PurchasingDataserviceAPI.CheckServiceOrderLinesExist(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    this.RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Opens the requisition editor for edit (isForEdit true) or copy (false). Retail, Service
        /// and Regular map to themselves, and any other order type falls back to Regular. It reads
        /// VesselHeaderDetail.VesselId, so RefreshAsync must have created the header view model
        /// first.
        /// </summary>
        private void NavigateCreateRequisition(bool isForEdit)
        {
            PurchaseOrderType type = PurchaseOrderType.Regular;

            switch (OrderHeaderDetail.OrderType)
            {
                case PurchaseOrderType.Retail:
                    type = PurchaseOrderType.Retail;
                    break;
                case PurchaseOrderType.Service:
                    type = PurchaseOrderType.Service;
                    break;
                case PurchaseOrderType.Regular:
                    type = PurchaseOrderType.Regular;
                    break;
                default:
                    break;
            }

            // IsCopyOrder is always the opposite of IsEditMode, and NavigateToOrderLine is false,
            // so the editor opens on its header rather than on the lines.
            OrderLineParameters orderLineParameters = new OrderLineParameters(this.NavigationContext)
            {
                VesselId = VesselHeaderDetail.VesselId,
                ComponentId = _componentId,
                OrderType = type,
                SystemAreaId = _systemAreaId,
                OrderNumber = _orderNumber,
                CoyId = _accountingCompanyId,
                IsEditMode = isForEdit,
                IsCopyOrder = !isForEdit,
                NavigateToOrderLine = false
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(orderLineParameters);
        }

        /// <summary>
        /// Edit has no security key and is enabled for any loaded order at status Confirmed.
        /// </summary>
        private bool CanEditOrderDetail()
        {
            return this.OrderHeaderDetail != null && this.OrderHeaderDetail.OrderStatus == PurchaseOrderStatus.Confirmed;
        }

        /// <summary>
        /// Starts the edit checks without awaiting them, so the command returns immediately.
        /// </summary>
        private void EditOrderDetail()
        {
            var task = this.CheckCanEditOrder();
        }

        /// <summary>
        /// Uses the same line checks as copying for service orders. Every path that passes then
        /// goes through the accounting company check in edit mode.
        /// </summary>
        private async Task CheckCanEditOrder()
        {
            if (OrderHeaderDetail.OrderType == PurchaseOrderType.Service)
            {
                await Task.WhenAll(CheckServiceOrderlinesExist(), CheckOrderlinesExist());
                if (_isServiceOrderlinesExists)
                {
                    if (_isOrderlinesExists)
                    {
                        CheckValidAccoutingCoyBeforeEdit(true);
                    }
                    else
                    {
                        VMService.DialogService.Alert("The selected order cannot be edited as it does not have any orderlines.\nPlease create a new order.");
                    }
                }
                else
                {
                    VMService.DialogService.Alert("The selected order cannot be edited as it does not have any service orderlines.\nPlease create a new order.");
                }
            }
            else
            {
                CheckValidAccoutingCoyBeforeEdit(true);
            }
        }

        /// <summary>
        /// Navigates only when the vessel's accounting company still equals the order's company,
        /// and otherwise explains that the order must be cancelled and copied. While
        /// _accountCompanyInfo is null, nothing happens.
        /// </summary>
        private void CheckValidAccoutingCoyBeforeEdit(bool isForEdit)
        {
            if (_accountCompanyInfo != null)
            {
                if (_accountCompanyInfo.COY_ID == OrderHeaderDetail.AccountingCompanyId)

                {
                    NavigateCreateRequisition(isForEdit);
                }
                else
                {
                    VMService.DialogService.Alert("The coy id has been changed for this vessel. You can cancel this order and use Copy Order to create a new order");
                }
            }
        }

        /// <summary>
        /// Loads the vessel's current accounting company info. It is skipped for a blank vessel id,
        /// and on cancellation the previous value stays.
        /// </summary>
        private async Task GetAccountingCompany(CancellationToken token)
        {
            this.AddIsBusy();
            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    _accountCompanyInfo = await this.VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(_vesselId, token);
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }


        /// <summary>
        /// Message handler for the authorisation comment. It starts the request without awaiting,
        /// then clears the dirty marks at once.
        /// </summary>
        private void AuthoriseRequisition(string comment)
        {
            var task = this.AuthoriseRequisitionOrders(comment);
            ClearIsDirty();
            if (NavigationContext != null)
                NavigationContext.ClearIsDirty();
        }

        /// <summary>
        /// Hands the company id and order number to the navigation service, which opens the order
        /// details report.
        /// </summary>
        private void PrintDetail()
        {
            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToOrderDetailsReport(NavigationContext, _accountingCompanyId, _orderNumber);
        }
       
        /// <summary>
        /// Exports the order details report as PDF. It looks up the report definition, fills the
        /// company and order number parameters, and reports progress through Progress. If no
        /// definition is found, a warning is shown instead.
        /// </summary>
        private async Task PrintDetailAsync()
        {
            AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            try
            {
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(ReportMaster.OrderDetailReport), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.PDF;
                    // Parameters are matched with Contains on the name, so any parameter whose
                    // name includes "@orderNumber" receives the order number.
                    foreach (var param in reportRequest.ReportParameters)
                    {
                        if (param.ParameterName.Contains("@accountingCompanyId"))
                        {
                            param.ValueToSet = new List<object> { _accountingCompanyId };
                        }
                        if (param.ParameterName.Contains("@orderNumber"))
                        {
                            param.ValueToSet = new List<object> { _orderNumber };
                        }
                    }
                    // Progress must exist before the export starts because it is passed into
                    // ExportVesselReport.
                    CreateProgess();

                    await new VesselReportServices()
                                .ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Report details not found.");
                }
            }
            catch (OperationCanceledException)
            {
                //Do nothing.
            }
            finally
            {
                RemoveIsBusy();
                // CleanupProgess checks for null, so it is harmless if ProgressComplete has
                // already cleared the indicator.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Creates the indicator only once. Re-entering while it exists keeps the same instance, so
        /// the completion handler is never attached twice.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Drops the indicator as soon as the export signals completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            this.CleanupProgess();
        }

        /// <summary>
        /// Handler for a bool on "Create Requisition". True starts a header reload without awaiting
        /// it and rebuilds the tabs at once from the current header; UpdateOrderHeaderDetail
        /// rebuilds them again once the reload completes.
        /// </summary>
        private void RefreshOrderDetails(bool isOrderUpdates)
        {
            if (isOrderUpdates)
            {
                var task = UpdateOrderHeaderDetail();
                InitializeSubTabs();
            }
        }

        /// <summary>
        /// Handler for a string on "Create Requisition". Any non-blank value triggers a header
        /// reload; the value itself is not compared with this view's order number.
        /// </summary>
        private void RefreshOrderDetails(string orderNumber)
        {
            if (!string.IsNullOrWhiteSpace(orderNumber))
            {
                var task = UpdateOrderHeaderDetail();
            }
        }

        /// <summary>
        /// Reloads only the header, using the existing current token instead of creating a new one,
        /// then rebuilds the tabs and re-evaluates the commands against the new status.
        /// </summary>
        private async Task UpdateOrderHeaderDetail()
        {
            var token = GetCurrentCancellationToken();

            await GetVesselOrderHeaderDetail(_accountingCompanyId, _orderNumber, token);

            InitializeSubTabs();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Runs at the start of every RefreshAsync. It clears dirty and busy state on this view,
        /// its navigation context and every existing tab before new data arrives.
        /// </summary>
        private void ClearDirtyMark()
        {
            ClearIsDirty();
            if (NavigationContext != null)
                NavigationContext.ClearIsDirty();
            ClearIsBusy();
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(y => y.ClearIsDirty());
            }
        }

        /// <summary>
        /// Builds a new tab set on every call once the order header has loaded. The order of Add
        /// calls is the display order. Summary
        /// and lines always appear, then tabs that depend on stage and status, then attachments,
        /// links, chat when permitted, and logs last.
        /// </summary>
        private void InitializeSubTabs()
        {
            if (OrderHeaderDetail == null)
                return;

            // The shared tab parameter is rebuilt from the header on every call. VesselName falls
            // back to an empty string when the vessel detail is missing, and DateRequested is
            // today's date.
            Parameter = new ViewOrderParamters
            {
                ParentId = ID,
                VesselId = _vesselId,
                OrderNumber = _orderNumber,
                AccountingCompanyId = _accountingCompanyId,
                Title = OrderHeaderDetail.OrderTitle,
                VesselName = (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(VesselHeaderDetail.VesselDetail.Name)) ? VesselHeaderDetail.VesselDetail.Name : "",
                DateRequested = DateTime.Now.Date,
                SystemAreaHierarchyList = SystemAreaHierarchyList,
                OrderStatus = OrderHeaderDetail.OrderStatus,
                OrderPriority = OrderHeaderDetail.OrderPriority,
                OrderType = OrderHeaderDetail.OrderType,
                OrderStage = OrderHeaderDetail.OrderStage,
                SupplierId = OrderHeaderDetail.SupplierId,
                MarketPlaceTexts = _marketPlaceTexts
            };

            // Kept in step with the header each time the tabs are rebuilt.
            this.IsServiceOrder = (OrderHeaderDetail.OrderType == PurchaseOrderType.Service) ? true : false;

            // Commands are re-queried before the tabs are built, so buttons follow the newly
            // loaded status right away.
            RaiseCommandChanges();
            var isSubItem = false;
            // The summary and lines tabs form the initial collection. _orderLines is assigned
            // inline so SetSelectedTab can reach the lines tab later.
            Items = new TabCollectionViewModel(this.NavigationContext, true, new ViewOrderSummaryTabViewModel(this.NavigationContext, isSubItem, this.ID, _vesselId, _accountingCompanyId, _orderNumber, _componentId, _systemAreaId, OrderHeaderDetail, ServiceDetails),
                _orderLines = new ViewOrderLinesTabViewModel(this.NavigationContext, isSubItem, this.ID, _accountingCompanyId, _orderNumber, _componentId, _vesselId, _systemAreaId,Parameter.OrderType, ServiceDetails)
                );

            // Show these sub items only if the stage is past order administration.
            if (OrderHeaderDetail.OrderStage != PurchaseOrderStage.OrderAdministration)
            {
                Items.Add(new ViewOrderSuppliersTabViewModel(this.NavigationContext, isSubItem));
                Items.Add(new ViewOrderAnalysisTabViewModel(this.NavigationContext, isSubItem, _accountingCompanyId, _orderNumber, _componentId, Parameter));
            }

            // The delivery tab appears only in the receiving and investigation stages.
            if (OrderHeaderDetail.OrderStage == PurchaseOrderStage.ReceivingPhase || OrderHeaderDetail.OrderStage == PurchaseOrderStage.OrderInvestigation)
            {
                Items.Add(new ViewOrderDeliveryTabViewModel(this.NavigationContext, isSubItem));
            }
          
            // The memo tab, and therefore _memosTab, is created only when the status is not
            // Confirmed; _isToSelectMemoTab decides whether it opens selected.
            if (this.OrderHeaderDetail.OrderStatus != PurchaseOrderStatus.Confirmed )
            {
                Items.Add(this._memosTab = new ViewOrderMemoTabViewModel(this.NavigationContext, isSubItem, _accountingCompanyId, _orderNumber) { IsSelected = this._isToSelectMemoTab });
            }

            // _attachmentsTab is kept so SetSelectedTab can select it for both attachment and note
            // requests.
            Items.Add(this._attachmentsTab = new ViewOrderAttachmentsTabViewModel(this.NavigationContext, isSubItem));

            // The links tab gets its own PMS parameter built from the key fields rather than the
            // shared Parameter.
            var parameter = new PMSNavigationParameter
            {
                VesselId = this._vesselId,
                OrderNumber = _orderNumber,
                AccountingCompanyId = _accountingCompanyId,
                ParentId = ID,
                ComponentId = _componentId,
                SystemAreaId = this._systemAreaId
            };

            Items.Add(new ViewOrderLinksTabViewModel(this.NavigationContext, parameter));

            // The chat tab needs its security key. The vessel variant is used when IsVesselView is
            // true, and the office variant otherwise.
            if (this.VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "F8F0E038-3AD6-4C10-8FF6-4159DCB1C460").Permission)
            {
                if (this.IsVesselView)
                {
                    Items.Add(new OrderVesselVChatViewModel(this.NavigationContext, _accountingCompanyId, _orderNumber));
                }
                else
                {
                    Items.Add(new OrderVChatViewModel(this.NavigationContext, _accountingCompanyId, _orderNumber));
                }
            }

            Items.Add(new ViewOrderLogsTabViewModel(this.NavigationContext, isSubItem));
            // Pushes the shared Parameter to the collection once all tabs have been added.
            Items.Refresh(Parameter);
        }

        /// <summary>
        /// Loads component header data for the copy checks and component navigation. It is skipped
        /// for a blank component id, which leaves ComponentDetails as it was.
        /// </summary>
        private async Task GetComponentHeaderDetails(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_componentId))
            {
                AddIsBusy();
                try
                {
                    ComponentDetails = await VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(_componentId, token);
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Builds the action menu: a Print drop-down whose only entry runs PrintOrderCommand, and
        /// an Edit item bound to EditOrderDetailCommand.
        /// </summary>
        private void GetOtherActions()
        {
            OtherActions = new MenuItemGroup("Other Actions");
            var orderDetails = new MenuItem("Order Details", "", null, PrintOrderCommand, null);

            var printMenuItem = new MenuItemDropDownButton("Print", "PrintGeometry", new[] { orderDetails })
            {
                DisplaySize = DisplaySize.Large,
                EllipseSize = 18
            };

            OtherActions.Items.Add(printMenuItem);

            OtherActions.Items.Add(new MenuItem
            {
                Command = EditOrderDetailCommand,
                Label = "Edit",
                Icon = "EditGeometry",
                DisplaySize = DisplaySize.Large
            });
        }
        /// <summary>
        /// Sends the cancel request with a freshly created current token. It is skipped unless both
        /// the order number and the company id are non-empty.
        /// </summary>
        private async Task InvokeCancelOrder()
        {
            UpdateResponse<bool> response = null;
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var cancelToken = this.CreateCurrentCancelationToken();
            try
            {
                if (!String.IsNullOrEmpty(_orderNumber) && !String.IsNullOrEmpty(_accountingCompanyId))
                {

                    var request = new CancelPLOrderRequest
                    {
                        OrderNo = _orderNumber,
                        CoyId = _accountingCompanyId
                    };
                    response = await this.VMService.DataService.PurchasingDataserviceAPI.CancelPLOrder(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
                //do nothing for now.
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // Any non-null response is taken as success; the view then reloads with the stored
            // parameters.
            if (response != null)
            {
                this.VMService.DialogService.AlertOnUI(MessageType.Ok, "Order cancelled successfully.");
                var task = RefreshAsync(this._parameters);
                // Other views listening on "Create Requisition" are notified. This instance also
                // receives the string, which reloads its header once more.
                Messenger.Default.Send(_orderNumber, "Create Requisition");
            }
        }

        /// <summary>
        /// Opens the link dialog for this order, passing the same key fields the links tab uses.
        /// </summary>
        private void OpenSSLinkView()
        {
            PMSNavigationParameter module = new PMSNavigationParameter
            {
                VesselId = _vesselId,
                OrderNumber = _orderNumber,
                AccountingCompanyId = _accountingCompanyId,
                ParentId = ID,
                ComponentId = _componentId,
                SystemAreaId = _systemAreaId
            };

            this.VMService.ModuleNavigationService.PlannedMaintenance.NavigateToOpenViewSSLinkDialog(this.NavigationContext, module);
        }

        /// <summary>
        /// Requires the system area id as well as the vessel, company, component and order keys,
        /// unlike IsLinksPropertyAvailable, which does not need it.
        /// </summary>
        private bool CanOpenSSLinkView()
        {
            return !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_accountingCompanyId)
                && !string.IsNullOrWhiteSpace(_systemAreaId) && !string.IsNullOrWhiteSpace(_componentId)
                && !string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_orderNumber);
        }

        /// <summary>
        /// Gate for loading the link count; the system area id is not required here.
        /// </summary>
        private bool IsLinksPropertyAvailable()
        {
            return !string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_accountingCompanyId)
                && !string.IsNullOrWhiteSpace(_componentId) && !string.IsNullOrWhiteSpace(_orderNumber) ;
        }

        /// <summary>
        /// Public so it can be called outside the refresh. The order id is null when no header is
        /// loaded, and the request is still sent with the other keys.
        /// </summary>
        public async Task GetTotalLinkCount(CancellationToken token)
        {
            this.AddIsBusy();
            var request = new OrderTotalLinkCountRequest()
            {
                CoyId = _accountingCompanyId,
                OrderId = _orderHeaderDetail?.OrderId,
                OrderNumber = _orderNumber,
                VesselId = _vesselId
            };

            try
            {
                TotalLinkCount = await this.VMService.DataService.SSMarineAPI.GetLinkOrdersTotalCount(request, token);
            }
            catch (OperationCanceledException)
            {
                //do nothing 
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads market place texts with a newly created current token. On cancellation the list
        /// keeps its previous contents. The tag text is updated only when an entry matches the
        /// PD_Submit_Order key.
        /// </summary>
        private async Task GetMarketPlaceTexts()
        {
                var token = CreateCurrentCancelationToken();
                try
                { 
                    _marketPlaceTexts = await VMService.DataService.SSMarineAPI.GetMarketPlaceText(token);
                }
                catch (OperationCanceledException)
                {
                }
                if (_marketPlaceTexts != null && _marketPlaceTexts.Any())
                {
                    var marketPlaceEnabledTag = _marketPlaceTexts.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(MarketPlaceTextEnum.PD_Submit_Order));
                    if (marketPlaceEnabledTag != null)
                    {
                        _belvitoCatalogTagText = marketPlaceEnabledTag.VlkDescription;
                    // Raised by hand because BelvitoCatalogTagText has no setter.
                    RaisePropertyChanged(() => BelvitoCatalogTagText);
                    }
                }
           
        }

        /// <summary>
        /// Loads the catalogue header for an order that names a catalogue. ShowCatalogHeaderDetail
        /// becomes true only when data comes back; otherwise CatalogHeaderDetail keeps its previous
        /// value but is reported as hidden.
        /// </summary>
        private async Task GetCatalogHeaderDetail(string catalogId)
        {
            EvraTo.Contracts.DtoClasses.CatalogueHeaderDetail catalogHeaderDetail = null;
            // A default CancellationToken cannot be cancelled, so this call is not tied to the
            // view's current token.
            var cancellationToken = new CancellationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(catalogId))
                {
                    catalogHeaderDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCatalogueDetailById(new GetCatalogueDetailByIdRequest() { CatalogueId = catalogId }, cancellationToken);
                }
            }
            catch (OperationCanceledException)
            {
            }

            if (catalogHeaderDetail != null)
            {
                _showCatalogHeaderDetail = true;
                CatalogHeaderDetail = new CatalogueHeaderDetailViewModel(catalogHeaderDetail, NavigationContext);
            }
            else
            {
                _showCatalogHeaderDetail = false;
            }
            // Raised by hand because ShowCatalogHeaderDetail has no setter.
            RaisePropertyChanged(() => ShowCatalogHeaderDetail);
        }
        #endregion
        #region Overrides

        /// <summary>
        /// Entry point for loading the page. It accepts either a serialised string or a dictionary
        /// of parameters, loads all header data, then builds the tabs and records the page URL.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            ClearDirtyMark();
            // A string parameter is parsed against default values, so each key read below is
            // present even if the string omits it.
            if (parameter != null && parameter is string)
            {
                var jobParams = new Dictionary<string, object>
                {
                    {"VesselId", string.Empty},
                    {"ComponentId", string.Empty},
                    {"OrderNumber", string.Empty},
                    {"AccountingCompanyId", string.Empty},
                    {"showTags", false},
                    {"showUtc", false},
                    {"CategoryId", string.Empty},
                };
                _parameters = ContextDataHelper.GetAllSourceParameters(jobParams, parameter as string) as Dictionary<string, object>;
            }
            else
            {
                // A dictionary is used as given, so it must already contain the five key entries
                // read below, and showTags and showUtc are forced to false in the caller's own
                // dictionary.
                _parameters = parameter as Dictionary<string, object>;
                _parameters["showTags"] = false;
                _parameters["showUtc"] = false; ;
            }

            if (parameter != null)
            {
                _vesselId = _parameters["VesselId"] as string;
                _componentId = _parameters["ComponentId"] as string;
                _orderNumber = _parameters["OrderNumber"] as string;
                _accountingCompanyId = _parameters["AccountingCompanyId"] as string;
                this._systemAreaId = _parameters["CategoryId"] as string;
                // OpenMemoTab is optional and may hold any value that Convert.ToBoolean accepts,
                // such as a bool or "true".
                this._isToSelectMemoTab = _parameters.ContainsKey("OpenMemoTab") ? Convert.ToBoolean(_parameters["OpenMemoTab"]) : false;
                // A new current token is created for this load, and the loaders below share it.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                // The seven loads run in parallel and share state only through separate
                // properties. Each one except GetVesselHeaderDetail catches its own cancellation,
                // so the rest of the method still runs after a cancel.
                await Task.WhenAll(GetVesselHeaderDetail(_vesselId), GetSystemAreaPath(_vesselId, _componentId, _systemAreaId, token), GetVesselNextPosition(_vesselId, token),
                    GetVesselOrderHeaderDetail(_accountingCompanyId, _orderNumber, token), GetAccountCodeDescription(_accountingCompanyId, _orderNumber, token),
                    GetComponentHeaderDetails(token), GetAccountingCompany(token));

                // The catalogue lookup has to wait for the header, because the catalogue id comes
                // from it.
                if (OrderHeaderDetail != null && !string.IsNullOrWhiteSpace(OrderHeaderDetail.CatalogId))
                {
                    await GetCatalogHeaderDetail(OrderHeaderDetail.CatalogId);
                }

                // Market place texts are loaded after the header and before the tabs, since
                // InitializeSubTabs copies them into Parameter.
                await GetMarketPlaceTexts();


                // Service details depend on the order type from the header and must be present
                // before the summary and lines tabs are built.
                if (this.OrderHeaderDetail != null && OrderHeaderDetail.OrderType == PurchaseOrderType.Service)
                {
                    await GetServiceDetails(token);
                }

                // The link count needs the order id from the header, so it runs after the parallel
                // loads.
                if (IsLinksPropertyAvailable())
                {
                    await GetTotalLinkCount(token);
                }



                // Tabs are built last so that every value they read (header, hierarchy, vessel
                // name, market place texts, service details) has been loaded. InitializeSubTabs
                // does nothing while OrderHeaderDetail is null.
                InitializeSubTabs();
            }

            // Page tags use empty strings in place of blank keys and take the vessel name from the
            // header detail when one is loaded.
            var pageTags = new { VesselId = !string.IsNullOrWhiteSpace(_vesselId) ? _vesselId : string.Empty, OrderNumber = !string.IsNullOrWhiteSpace(_orderNumber) ? _orderNumber : string.Empty,
                AccountingcompanyId = !string.IsNullOrWhiteSpace(_accountingCompanyId) ? _accountingCompanyId : string.Empty, VesselName= (_vesselHeaderDetail != null && _vesselHeaderDetail.VesselDetail != null && !string.IsNullOrWhiteSpace(_vesselHeaderDetail.VesselDetail.Name)) ?_vesselHeaderDetail.VesselDetail.Name : string.Empty };
            // The page URL is recorded even when no parameter was given, using whatever keys the
            // view already holds.
            SetURL(new PageSourceParameters()
            {
                PageTags = ContextDataHelper.GenerateSourceTags(pageTags),
                NavigationDetails = new PageSourceNavigationDetails()
                {
                    ModuleName = "PlannedMaintenance",
                    ViewName = "VesselViewOrderDetailsView",
                    Param = _parameters
                }
            });
        }

        /// <summary>
        /// Re-queries CanExecute only for commands created so far. The navigate and print commands
        /// have no CanExecute method, so they are left out.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (this._cancelOrderCommand != null)
                this._cancelOrderCommand.RaiseCanExecuteChanged();

            if (this._authoriseOrderCommand != null)
                this._authoriseOrderCommand.RaiseCanExecuteChanged();

            if (this._closePDOrderCommand != null)
                this._closePDOrderCommand.RaiseCanExecuteChanged();

            if (this._copyOrderCommand != null)
                this._copyOrderCommand.RaiseCanExecuteChanged();

            if (this._editOrderDetailCommand != null)
                this._editOrderDetailCommand.RaiseCanExecuteChanged();

            if (this._receiptOfOrderCommand != null)
                this._receiptOfOrderCommand.RaiseCanExecuteChanged();

            if (this._openSSLinkViewCommand != null)
            {
                this._openSSLinkViewCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Unhooks the completion handler before dropping the indicator, so a late ProgressComplete
        /// event does not reach this view model.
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
        /// Releases everything RefreshAsync and the constructor created. Each Unregister call
        /// matches one Register call in the constructor, with the same token and handler.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<VesselOrderTabs>(this, this.ID, this.SetSelectedTab);
            Messenger.Default.Unregister<bool>(this, "Create Requisition", this.RefreshOrderDetails);
            Messenger.Default.Unregister<string>(this, "Create Requisition", this.RefreshOrderDetails);
            Messenger.Default.Unregister<string>(this, this.ID + "AuthoriseOrderToken", this.AuthoriseRequisition);


            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }

            // The tab collection is cleaned up first; the separately held tab fields are then
            // cleaned and cleared one by one below.
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }

            // Command fields are only set to null; because each getter recreates its command on
            // access, any later binding gets a fresh instance.
            if (this._closePDOrderCommand != null)
            {
                this._closePDOrderCommand = null;
            }

            if (this._authoriseOrderCommand != null)
            {
                this._authoriseOrderCommand = null;
            }

            if (this._cancelOrderCommand != null)
            {
                this._cancelOrderCommand = null;
            }

            if (this._copyOrderCommand != null)
            {
                this._copyOrderCommand = null;
            }

            if (this._editOrderDetailCommand != null)
            {
                this._editOrderDetailCommand = null;
            }

            if (this._printOrderCommand != null)
            {
                this._printOrderCommand = null;
            }
            if (_orderLines != null)
            {
                _orderLines.Cleanup();
                _orderLines = null;
            }

            if (_memosTab != null)
            {
                _memosTab.Cleanup();
                _memosTab = null;
            }

            if (Parameter != null)
            {
                Parameter.Cleanup();
                Parameter = null;
            }

            if (_attachmentsTab != null)
            {
                _attachmentsTab.Cleanup();
                _attachmentsTab = null;
            }

            if (SystemAreaHierarchyList != null)
            {
                SystemAreaHierarchyList.Clear();
                SystemAreaHierarchyList = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            if (OrderHeaderDetail != null)
            {
                OrderHeaderDetail.Cleanup();
                OrderHeaderDetail = null;
            }

            if (OtherActions != null)
            {
                OtherActions.Cleanup();
                OtherActions = null;
            }

            if (this._openSSLinkViewCommand != null)
            {
                this._openSSLinkViewCommand = null;
            }

            if (_marketPlaceTexts != null)
            {
                _marketPlaceTexts.Clear();
                _marketPlaceTexts = null;
            }

            if (_catalogHeaderDetail != null)
            {
                _catalogHeaderDetail.Cleanup();
                _catalogHeaderDetail = null;
            }

            this._receiptOfOrderCommand = null;

            this._navigateComponentDetailCommand = null;
            // Progress is cleared last, before the base cleanup, so an export still running cannot
            // keep the handler attached.
            CleanupProgess();
            base.Cleanup();
        }
        #endregion
    }
}
