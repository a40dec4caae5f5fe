/*
 * Backs a paged, scrolling list of vessel orders with search filters, row commands and spreadsheet
 * export. The filter properties feed GetItems, which builds one search request per page, calls the
 * orders service and wraps each row in a row view model, restoring the previously chosen order
 * where it can. Collection, selection and row-tick changes all funnel into RaiseCommandChanges, so
 * the context-menu commands recheck their predicates against the selected row, permission keys and
 * order status. Edit and authorise compare the row's company with the vessel's accounting company,
 * which loads asynchronously whenever VesselId changes. GetLandingPageDetails must fill the status
 * list before any search can return rows, and Cleanup unregisters the messenger handler and
 * releases child view models.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Documents.Spreadsheet.Model;
using Telerik.Windows.Documents.Spreadsheet.PropertySystem;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.BaseContracts;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Resource.Controls;
using EvraTo.Framework.Resource.Helpers;
using MessageType = EvraTo.Framework.Common.Model.MessageType;
using DialogParameters = EvraTo.Framework.Common.Model.DialogParameters;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using VesselOrderSearchRequest = EvraTo.Framework.Common.Model.Marine.PMSOrders.VesselOrderSearchRequest;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    /// <summary>
    /// Items, SelectedItem, AutoPage, Refresh, ID, the busy counter and the cancellation-token
    /// helpers used below come from the base collection. This class supplies GetItems to fetch
    /// pages and overrides the collection and selection hooks to keep command availability current.
    /// </summary>
    public class VesselOrdersScrollCollectionViewModel: BaseScrollCollection<VesselOrderSearchResponseViewModel>
    {
        #region Members

        /// <summary>
        /// A public delegate field rather than an event, so assigning it replaces any earlier
        /// handler. It is invoked when a row's own tick changes and after select-all pushes state
        /// to the rows. Cleanup nulls it.
        /// </summary>
        public Action OrderListSelectedItemChanged;
        /// <summary>
        /// The Locate command's only effect is to invoke this delegate, so locating does nothing
        /// until a listener assigns it.
        /// </summary>
        public Action OnLocateOrder;
        /// <summary>
        /// Written by CheckOrderlinesExist and read by copy and edit once both line checks finish.
        /// The value persists between calls and starts false.
        /// </summary>
        private bool _isOrderlinesExists = false;
        /// <summary>
        /// Written by CheckServiceOrderlinesExist and read alongside _isOrderlinesExists by copy
        /// and edit. It starts false and keeps its last value between calls.
        /// </summary>
        private bool _isServiceOrderlineExists = false;
        /// <summary>
        /// Filled by GetAccountingCompany. While it is null, AuthoriseOrder and
        /// CheckValidAccoutingCoyBeforeEdit return without acting or showing a message.
        /// </summary>
        private AccountCompanyInfo _accountCompanyInfo;
        /// <summary>
        /// Non-null only between SetCulture and RestoreCulture, and only when SetCulture actually
        /// switched the thread culture.
        /// </summary>
        private System.Globalization.CultureInfo cultureToRestore;
        /// <summary>
        /// Set once in the constructor. It decides which filter fields GetItems sends and which
        /// fields ClearSearch resets.
        /// </summary>
        private bool _isSearchExpanderUsed;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;        
        private List<PurchaseOrderStatus> _purchaseOrderStatus;
        private ComponentLookupControlViewModel _componentNameLookup;
        private AccountCodeLookupControlViewModel _accountLookupControl;
        private CompanyLookupControlViewModel _companyLookupControl;
        private string _orderNumber;
        private PurchaseOrderType? _purchaseOrderType;
        private DateTime? _requestedFromDate;
        private DateTime? _requestedToDate;
        private string _orderTitle;
        private string _vesselId;
        private string _componentId;
        private string _systemAreaId;
        private PurchaseOrderStage? _purchaseOrderStage;
        private string _accountId;
        private string _supplierId;
        private bool _isUrgent;
        private bool _isAdvancedFilterApplied;
        private OrderCertificateStatus _certificateStatus;
        private bool _isApplicableForDryDock;
        private List<MenuItem> _contextMenu;
        private string _topSystemAreaId;        
        /// <summary>
        /// Together with _selectedCoyId, this lets GetItems reselect the same order after a reload.
        /// </summary>
        private string _selectedOrderumber;
        private string _selectedCoyId;       
        private bool _isRequestAdditionalInfo;
        /// <summary>
        /// RaiseIsSelectAll writes this directly to skip the setter's cascade down to the rows.
        /// </summary>
        private bool _isSelectAll;

        #endregion

        #region Attached Properties      

        /// <summary>
        /// The grid is captured in a static field when this attached property is set, so the most
        /// recently attached grid is the one exported, shared across all instances of this view
        /// model.
        /// </summary>
        public static readonly DependencyProperty VGridViewProperty =
           DependencyProperty.RegisterAttached("DataGrid",
           typeof(VGridView),
           typeof(VesselOrdersScrollCollectionViewModel),
           new FrameworkPropertyMetadata(
               OnDataGridChanged));

        /// <summary>
        /// Holds the grid element the attached property was last set on. ExportCertificate reads it
        /// in SetCulture and CreateWorkbook, so a grid must be attached before exporting.
        /// </summary>
        private static VGridView dataGrid = null;

        /// <summary>
        /// The registered name is "DataGrid", which matches the Set/Get accessor names, so XAML can
        /// use it as an attached property.
        /// </summary>
        public static void SetDataGrid(DependencyObject element, VGridView value)
        {
            element.SetValue(VGridViewProperty, value);
        }

        public static VGridView GetDataGrid(DependencyObject element)
        {
            return (VGridView)element.GetValue(VGridViewProperty);
        }

        /// <summary>
        /// obj is the element the property is set on, not the value being set, so the captured grid
        /// is the element itself. The property therefore has to be set on the VGridView; on any
        /// other element the cast gives null.
        /// </summary>
        public static void OnDataGridChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            dataGrid = obj as VGridView;
        }

        #endregion

        #region Properties

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        /// <summary>
        /// GetLandingPageDetails assigns a new list here and then fills it with Add calls; those
        /// in-place adds raise no change notification. GetItems returns an empty result when this
        /// list is null or empty.
        /// </summary>
        public List<PurchaseOrderStatus> PurchaseOrderStatus
        {
            get { return _purchaseOrderStatus; }
            set { Set(() => PurchaseOrderStatus, ref _purchaseOrderStatus, value); }
        }

        public ComponentLookupControlViewModel ComponentNameLookup
        {
            get { return _componentNameLookup; }
            set { Set(() => ComponentNameLookup, ref _componentNameLookup, value); }
        }

        public AccountCodeLookupControlViewModel AccountLookupControl
        {
            get { return _accountLookupControl; }
            set { Set(() => AccountLookupControl, ref _accountLookupControl, value); }
        }

        public CompanyLookupControlViewModel CompanyLookupControl
        {
            get { return _companyLookupControl; }
            set { Set(() => CompanyLookupControl, ref _companyLookupControl, value); }
        }

        /// <summary>
        /// The search command has no can-execute predicate, so these notifications only prompt the
        /// UI to requery; they never disable search.
        /// </summary>
        public string OrderNumber
        {
            get { return _orderNumber; }
            set
            {
                // Set returns true only when the value really changed, so the command is requeried
                // only on a real change to a non-blank number. Clearing the field to null or blank
                // raises nothing. The null check covers the case where SearchCommand has not been
                // read yet.
                if(Set(() => OrderNumber, ref _orderNumber, value) && !string.IsNullOrWhiteSpace(OrderNumber) && _searchCommand!= null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public PurchaseOrderType? PurchaseOrderType
        {
            get { return _purchaseOrderType; }
            set {
                // Only a change to a non-null type requeries the search command. Resetting the
                // type to null, as ClearSearch does, does not.
                if (Set(() => PurchaseOrderType, ref _purchaseOrderType, value) && PurchaseOrderType.HasValue && _searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged(); 
                     
                }

            }
        }

        public DateTime? RequestedFromDate
        {
            get { return _requestedFromDate; }
            set
            {
                // Only a change to a non-null date requeries the search command; clearing the date
                // does not.
                if (Set(() => RequestedFromDate, ref _requestedFromDate, value) && RequestedFromDate.HasValue && _searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public DateTime? RequestedToDate
        {
            get { return _requestedToDate; }
            set
            {
                if (Set(() => RequestedToDate, ref _requestedToDate, value) && RequestedToDate.HasValue && _searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public string OrderTitle
        {
            get { return _orderTitle; }
            set
            {
                if (Set(() => OrderTitle, ref _orderTitle, value) && !string.IsNullOrWhiteSpace(OrderTitle) && _searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Changing the vessel starts an unawaited load of its accounting company, which the edit
        /// and authorise checks depend on.
        /// </summary>
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Runs only when the id actually changes, so setting the same vessel twice does
                // not reload the company info.
                if (Set(() => VesselId, ref _vesselId, value))
                {                   
                    // The load is discarded rather than awaited. If the vessel changes twice in
                    // quick succession, _accountCompanyInfo holds whichever response completes
                    // last.
                    _ = GetAccountingCompany();
                }
            }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set
            {
                if (Set(() => ComponentId, ref _componentId, value) && !string.IsNullOrWhiteSpace(ComponentId) && _searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public string SystemAreaId
        {
            get { return _systemAreaId; }
            set
            {
                // Unlike the other filters, system area and stage never requery the search
                // command. GetItems still sends them on every page.
                Set(() => SystemAreaId, ref _systemAreaId, value);
            }
        }

        public PurchaseOrderStage? PurchaseOrderStage
        {
            get { return _purchaseOrderStage; }
            set
            {
                Set(() => PurchaseOrderStage, ref _purchaseOrderStage, value);
            }
        }

        public string AccountId
        {
            get { return _accountId; }
            set
            {
                if (Set(() => AccountId, ref _accountId, value) && !string.IsNullOrWhiteSpace(AccountId) && _searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public string SupplierId
        {
            get { return _supplierId; }
            set
            {
                if (Set(() => SupplierId, ref _supplierId, value) && !string.IsNullOrWhiteSpace(SupplierId) && _searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool IsUrgent
        {
            get { return _isUrgent; }
            set
            {
                Set(() => IsUrgent, ref _isUrgent, value);
            }
        }

        public bool IsAdvancedFilterApplied
        {
            get { return _isAdvancedFilterApplied; }
            set
            {
                Set(() => IsAdvancedFilterApplied, ref _isAdvancedFilterApplied, value);
            }
        }

        public OrderCertificateStatus CertificateStatus
        {
            get { return _certificateStatus; }
            set
            {
                // Any change requeries the command, including a reset to 0 by ClearSearch.
                if (Set(() => CertificateStatus, ref _certificateStatus, value) && _searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool IsApplicableForDryDock
        {
            get { return _isApplicableForDryDock; }
            set
            {
                if (Set(() => IsApplicableForDryDock, ref _isApplicableForDryDock, value)&& _searchCommand != null)
                {
                    _searchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// Built once by GetContextMenu in the constructor and cleared and released in Cleanup.
        /// </summary>
        public List<MenuItem> ContextMenu { get => _contextMenu; set => Set(() => ContextMenu, ref _contextMenu, value); }

        public string TopSystemAreaId
        {
            get { return _topSystemAreaId; }
            set { Set(() => TopSystemAreaId, ref _topSystemAreaId, value); }
        }

        public string SelectedOrderNumber
        {
            get {return _selectedOrderumber; }
            set { Set(() => SelectedOrderNumber, ref _selectedOrderumber, value); }
        }

        public string SelectedCoyId
        {
            get { return _selectedCoyId; }
            set { Set(() => SelectedCoyId, ref _selectedCoyId, value); }
        }

        public bool IsRequestAdditionalInfo
        {
            get { return _isRequestAdditionalInfo; }
            set { Set(() => IsRequestAdditionalInfo, ref _isRequestAdditionalInfo, value); }
        }

        public bool IsSelectAll
        {
            get { return _isSelectAll; }
            set
            {
                // The cascade runs only on a real change. RaiseIsSelectAll bypasses this setter,
                // so recomputing select-all from the rows never pushes state back down to them.
                if (Set(() => IsSelectAll, ref _isSelectAll, value))
                {
                    OnIsSelectAllChanged();
                }
            }
        }
        #endregion

        #region Commands

        #region Export
        private RelayCommand _exportCertificateCommand;

        public RelayCommand ExportCertificateCommand
        {
            get
            {
                // Each command is created on first read and then cached. GetContextMenu reads most
                // of them in the constructor, so they exist from construction on, while
                // SearchCommand and ClearCommand are created only when first bound.
                return _exportCertificateCommand ?? (_exportCertificateCommand = new RelayCommand(
                    ExportCertificate, CanExportCertificate));
            }
        }
        #endregion

        #region Search
        private RelayCommand _searchCommand;

        public RelayCommand SearchCommand
        {
            get
            {
                // Because this command may not exist yet when filter setters run, those setters
                // check _searchCommand for null before requerying it.
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchOrder));
            }
        }
        #endregion

        #region Clear
        private RelayCommand _clearCommand;

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearSearch));
            }
        }
        #endregion

        #region Navigate Freight Order
        private RelayCommand<VesselOrderSearchResponseViewModel> _navigateFreightOrderCommand;

        public RelayCommand<VesselOrderSearchResponseViewModel> NavigateFreightOrderCommand
        {
            get
            {
                // The command parameter is the row to open, so the freight navigation does not
                // depend on SelectedItem.
                return _navigateFreightOrderCommand ?? (_navigateFreightOrderCommand = new RelayCommand<VesselOrderSearchResponseViewModel>(NavigateFreightOrder));
            }
        }
        #endregion

        #region View Order
        private RelayCommand _viewOrderCommand;
        public RelayCommand ViewOrderCommand
        {
            get
            {
                return _viewOrderCommand ?? (_viewOrderCommand = new RelayCommand(
                    ViewOrder, CanViewOrder));
            }
        }
        #endregion

        #region Edit Order
        private RelayCommand _editOrderCommand;

        public RelayCommand EditOrderCommand
        {
            get
            {
                return _editOrderCommand ?? (_editOrderCommand = new RelayCommand(
                    EditOrder, CanEditOrder));
            }
        }
        #endregion

        #region Copy Order
        private RelayCommand _copyOrderCommand;

        public RelayCommand CopyOrderCommand
        {
            get
            {
                return _copyOrderCommand ?? (_copyOrderCommand = new RelayCommand(
                    CopyOrder, CanCopyOrder));
            }
        }
        #endregion

        #region Authorise Order
        private RelayCommand _authoriseOrderCommand;

        public RelayCommand AuthoriseOrderCommand
        {
            get
            {
                return _authoriseOrderCommand ?? (_authoriseOrderCommand = new RelayCommand(
                    AuthoriseOrder, CanAuthoriseOrder));
            }
        }
        #endregion

        #region Cancel Order
        private RelayCommand _cancelOrderCommand;

        public RelayCommand CancelOrderCommand
        {
            get
            {
                return _cancelOrderCommand ?? (_cancelOrderCommand = new RelayCommand(
                    CancelOrder, CanCancelOrder));
            }
        }
        #endregion

        #region Close Order
        private RelayCommand _closeOrderCommand;

        public RelayCommand CloseOrderCommand
        {
            get
            {
                return _closeOrderCommand ?? (_closeOrderCommand = new RelayCommand(
                    CloseOrder, CanCloseOrder));
            }
        }
        #endregion

        #region Locate Order
        private RelayCommand _locateOrderCommand;

        public RelayCommand LocateOrderCommand
        {
            get
            {
                return _locateOrderCommand ?? (_locateOrderCommand = new RelayCommand(
                    LocateOrder, CanLocateOrder));
            }
        }
        #endregion

        #region Receipt Of Order
        private RelayCommand _receiptOfOrderCommand;

        public RelayCommand ReceiptOfOrderCommand
        {
            get
            {
                return _receiptOfOrderCommand ?? (_receiptOfOrderCommand = new RelayCommand(
                    ReceiptOfOrder, CanReceiptOfOrder));
            }
        }
        #endregion        

        #endregion

        #region Constructor

        /// <summary>
        /// Listens for authorise comments, builds the three filter lookups and the context menu.
        /// isSearchExpanderUsed fixes for the instance's lifetime how filters are sent and cleared.
        /// </summary>
        public VesselOrdersScrollCollectionViewModel(INavigationContext context, bool isSearchExpanderUsed = true) : base(context, false)
        {
            // The authorise comment arrives by message on a token scoped to this instance's id.
            // Cleanup unregisters the same token.
            Messenger.Default.Register<string>(this, ID + "AuthoriseOrderToken", AuthoriseRequisition);
            // VesselId is still null at this point because nothing has set it yet, so the
            // component and account lookups are created without a vessel id.
            ComponentNameLookup = new ComponentLookupControlViewModel(NavigationContext, VesselId, new ComponentDetail(),
               ComponentLookup_SelectedItemChanged) { EnableSearchByTypeDropdown = false };

            AccountLookupControl = new AccountCodeLookupControlViewModel(NavigationContext,
               AccountCodeLookup_SelectedItemChanged, VesselId, null);

            // The supplier lookup is limited to distributor or vendor companies.
            var companyParamater = new CompanyLookupParameters();
            companyParamater.CompanyTypes = new List<CompanyTypeEnum>{ CompanyTypeEnum.DistributorVendor };
            CompanyLookupControl = new CompanyLookupControlViewModel(NavigationContext, companyParamater,
                CompanyLookup_SelectedItemChanged, false);

            _isSearchExpanderUsed = isSearchExpanderUsed;
            AutoPage = true;
            // The menu is built last. Reading each command property inside it creates that
            // command.
            GetContextMenu();           
        }

        #endregion

        #region Method

        /// <summary>
        /// Builds one page of the search from the current filter properties and maps it to row view
        /// models. A cancelled fetch is swallowed and yields an empty result, so a superseded
        /// search never surfaces an error.
        /// </summary>
        protected override async Task<ScrollResult<List<VesselOrderSearchResponseViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {          
            // Stays null unless the service is called and completes, which decides between a real
            // page and the empty result below.
            PagedResponse<List<VesselOrderSearchResponse>> result = null;            
            // UrgentOrder carries the flag as an OwnerType: IsUrgent true gives (OwnerType)1 and
            // false gives (OwnerType)0. Full-text search is always requested, and the system area
            // and component ids go into the PgrId and PtrId fields.
            var searchRequest = new VesselOrderSearchRequest()
            {
                OrderNumber = OrderNumber,
                PurchaseOrderType = PurchaseOrderType,
                PgrId = SystemAreaId,
                VesselId = VesselId,
                PurchaseOrderStage = PurchaseOrderStage,
                PurchaseOrderStatus = PurchaseOrderStatus,
                UrgentOrder = (OwnerType)(IsUrgent ? 1 : 0),
                IsFullTextSearch = true,
                PtrId = ComponentId,
                TopSystemAreaId = TopSystemAreaId,
                IsRequestAdditionalInfo = IsRequestAdditionalInfo
            };

            // With the search expander in use, the advanced fields are sent only while the
            // advanced filter is applied; otherwise they are cleared so hidden values cannot
            // narrow the results. Without the expander, only title, account and the date range are
            // sent, and supplier, certificate status and dry dock are left at their request
            // defaults.
            if (_isSearchExpanderUsed)
            {
                if (IsAdvancedFilterApplied)
                {
                    searchRequest.OrderFromDate = RequestedFromDate;
                    searchRequest.OrderToDate = RequestedToDate;
                    searchRequest.OrderTitle = OrderTitle;
                    searchRequest.AccountId = AccountId;
                    searchRequest.SupplierId = SupplierId;
                    searchRequest.CertificateStatus = CertificateStatus;
                    searchRequest.ApplicableForDryDock = IsApplicableForDryDock;
                }
                else
                {
                    searchRequest.OrderFromDate = null;
                    searchRequest.OrderToDate = null;
                    searchRequest.OrderTitle = null;
                    searchRequest.AccountId = null;
                    searchRequest.SupplierId = null;
                    searchRequest.CertificateStatus = 0;
                    searchRequest.ApplicableForDryDock = false;
                }
            }
            else
            {
                searchRequest.OrderTitle = OrderTitle;
                searchRequest.AccountId = AccountId;
                searchRequest.OrderFromDate = RequestedFromDate;
                searchRequest.OrderToDate = RequestedToDate;
            }

            // A null paged request leaves page number and size at the request defaults.
            if (request != null)
            {
                searchRequest.PageNumber = request.PageNumber;
                searchRequest.PageSize = request.PageSize;
            }

            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy count is restored even
            // when the fetch is cancelled or throws. Exceptions other than cancellation still
            // propagate after the finally block.
            AddIsBusy();
            try
            {
                // The page is fetched only when a status list is set and non-empty and no landing
                // count type is given; otherwise result stays null and an empty scroll result is
                // returned without calling the service.
                if (searchRequest != null && !searchRequest.PMSLandingOrderCountType.HasValue
                    && searchRequest.PurchaseOrderStatus != null && searchRequest.PurchaseOrderStatus.Any())
                {
                    // The base's token is passed through, so cancelling it ends this fetch in the
                    // catch below.
                    result = await VMService.DataService.SSMarinePMSOrdersAPI.GetVesselOrdersPaged(searchRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // A null response, a null row list or zero rows all give the empty result.
            if (result != null && result.Result != null && result.Result.Any())
            {
                // Each row gets the selection callback so ticking a row updates the select-all
                // state and notifies listeners.
                var data = result.Result.Select(x => new VesselOrderSearchResponseViewModel(x, NavigationContext, VesselId)
                {
                    OnSelectionChanged = OnItemSelectionChanged
                }).ToList();

                // Reselects the previously chosen order by number and company together, since an
                // order number alone is matched only with its company id here. If nothing matches,
                // the selection becomes null rather than falling back to the first row.
                if(!string.IsNullOrWhiteSpace(SelectedOrderNumber) && ! string.IsNullOrWhiteSpace(SelectedCoyId))
                {
                    SelectedItem = data.FirstOrDefault(x=>x.OrderNumber == SelectedOrderNumber && x.CoyId == SelectedCoyId);
                }
                else
                {
                    // This runs for every fetched page, so each page load moves the selection to
                    // that page's remembered match or its first row.
                    SelectedItem = data.FirstOrDefault();
                }               

                // The server's page totals are passed on so the scroll collection knows how many
                // pages remain to fetch.
                return new ScrollResult<List<VesselOrderSearchResponseViewModel>>(data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
            }
            else
            {
                return ScrollResult<List<VesselOrderSearchResponseViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// Command predicates such as CanExportCertificate depend on the item count, so they are
        /// requeried before the base handles the change.
        /// </summary>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
            base.OnCollectionChanged(eventArgs);
        }

        /// <summary>
        /// Most command predicates read SelectedItem, so every selection change requeries them.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (ExportCertificateCommand != null)
            {
                ExportCertificateCommand.RaiseCanExecuteChanged();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Called by a row when its tick changes. This is separate from SelectedItem, which tracks
        /// the highlighted row.
        /// </summary>
        protected void OnItemSelectionChanged()
        {
            OrderListSelectedItemChanged?.Invoke();
            RaiseIsSelectAll();
        }

        /// <summary>
        /// Writes the backing field directly so the setter's select-all cascade does not run; only
        /// the change notification is raised. An empty list reports false.
        /// </summary>
        public void RaiseIsSelectAll()
        {
            // For example, with 3 rows of which 2 are ticked the result is false, and with all 3
            // ticked it is true. Any() makes an empty list give false, because All alone would
            // return true.
            _isSelectAll = this.Any() && this.All(i => i.IsSelected);
            RaisePropertyChanged(() => IsSelectAll);
        }

        /// <summary>
        /// Export is enabled whenever at least one row is loaded. No selection is needed.
        /// </summary>
        private bool CanExportCertificate()
        {
            return Items != null && Items.Any();
        }

        /// <summary>
        /// The thread culture is switched to the grid's language for the export and restored
        /// afterwards, so numbers and dates are formatted as the grid shows them. An exception
        /// during export skips the restore.
        /// </summary>
        private void ExportCertificate()
        {
            // Must run before the workbook is built so that any formatting applied during the
            // export uses the grid's culture.
            SetCulture();

            Telerik.Windows.Documents.Spreadsheet.FormatProviders.IWorkbookFormatProvider formatProvider = new Telerik.Windows.Documents.Spreadsheet.FormatProviders.OpenXml.Xlsx.XlsxFormatProvider();

            var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            // Slashes and backslashes in the short date become hyphens. Hour, minute and second
            // are not zero-padded, so 9:05:03 gives the suffix "9-5-3".
            saveFileDialog.FileName = string.Format("VesselOrders_{0} {1}-{2}-{3}",
                DateTime.Now.ToShortDateString().Replace("/", "-").Replace("\\", "-"), DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second);
            // The filter takes the first extension the xlsx provider supports; the leading
            // placeholder is filled with null and so renders as nothing.
            saveFileDialog.Filter = string.Format("{0} Excel Files|*{1}", null, formatProvider.SupportedExtensions.First());

            // Any dialog result other than Cancel goes on to write the file.
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
            {
               // OpenFile opens the chosen file for writing. The using block disposes the stream
               // before the file is opened below.
               using(var stream = saveFileDialog.OpenFile())
                {
                    // Builds the workbook from the statically captured grid, not from this view
                    // model's Items.
                    var workbook = CreateWorkbook(dataGrid);                  
                    formatProvider.Export(workbook, stream);
                }
            }
            else
            {
                // Clearing the file name on cancel is what suppresses the success message and the
                // attempt to open the file below.
                saveFileDialog.FileName = string.Empty;
            }

            // Restores the thread culture before the success message and before the file is
            // launched.
            RestoreCulture();

            if (saveFileDialog != null && !string.IsNullOrEmpty(saveFileDialog.FileName))
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Data exported succesfully");
                // Process.Start with a file path opens the file in the application the shell
                // associates with its extension.
                System.Diagnostics.Process.Start(saveFileDialog.FileName);
            }
        }

        private void SetCulture()
        {
            // When the grid does not respect its localization language, the culture is left as it
            // is and cultureToRestore stays null.
            if (dataGrid.IsLocalizationLanguageRespected)
            {
                System.Globalization.CultureInfo culture = null;

                culture = dataGrid.Language.GetSpecificCulture();

                // The names are compared case-insensitively. When they already match nothing is
                // saved, so RestoreCulture has nothing to do.
                if (!string.Equals(System.Threading.Thread.CurrentThread.CurrentCulture.Name, culture.Name, StringComparison.OrdinalIgnoreCase))
                {
                    cultureToRestore = System.Threading.Thread.CurrentThread.CurrentCulture;
                    System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                }
            }
        }

        private void RestoreCulture()
        {
            //if a culture was set, restore it to the original
            if (cultureToRestore != null)
            {
                // Resetting the field to null makes a second RestoreCulture call do nothing.
                System.Threading.Thread.CurrentThread.CurrentCulture = cultureToRestore;
                cultureToRestore = null;
            }
        }

        /// <summary>
        /// Layout: header image first, vessel details on rows 4 to 6, column headings on row 8 and
        /// data rows from row 8 plus the header offset. Only visible bound columns are exported, in
        /// display order.
        /// </summary>
        private Workbook CreateWorkbook(RadGridView grid)
        {
            Workbook workbook = new Workbook();
            Worksheet worksheet = workbook.Worksheets.Add();
            // Undo history is turned off because the workbook is built once and never edited
            // interactively.
            workbook.History.IsEnabled = false;

            // Only bound columns are exported. For example, columns with display indexes 2, 0 and
            // 1 are written in the order 0, 1, 2.
            var columns = grid.Columns.OfType<GridViewBoundColumnBase>().OrderBy(c => c.DisplayIndex).ToList();
            // Hidden columns are removed after ordering, so the remaining columns keep their
            // relative display order.
            columns.RemoveAll(x => !x.IsVisible);

            //Add header image
            worksheet = SpreadsheetHelper.AddImageHeader(worksheet, columns.Count);

            // The group descriptor count is passed so that widths line up with the column offset
            // used by the header and data rows.
            worksheet = SpreadsheetHelper.SetWidthOfColumns(worksheet, grid.GroupDescriptors.Count, columns);

            worksheet = SpreadsheetHelper.SetFormatForColumn(worksheet, columns);

            //Add row for names
            int startRowIndex = 0;
            if (grid.ShowColumnHeaders)
            {
                this.AddHeaderRow(workbook, worksheet, grid.GroupDescriptors.Count, columns);
                // When headings are shown, data starts one row lower, at row 9, so it does not
                // overwrite the heading row.
                startRowIndex = 1;
            }

            // The vessel header is written at fixed rows 4 to 6, whatever startRowIndex is.
            SetHeaderDetail(worksheet, startRowIndex, 0, grid.Items, columns);

            //Add entries
            this.AddDataRows(workbook, worksheet, startRowIndex, grid.GroupDescriptors.Count, grid.Items, columns);

            return workbook;
        }

        /// <summary>
        /// Writes the vessel name across row 4 and the type and IMO labels with values on rows 5
        /// and 6. Labels span columns 0 to 1 and values span column 2 to the last exported column.
        /// Nothing is written when no vessel detail is loaded.
        /// </summary>
        private void SetHeaderDetail(Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null)
            {

                // This range ends at index columns.Count. With 6 exported columns, cells 0 to 6
                // are merged, which is seven cells. The 11 pt font converts to about 14.67 px.
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].Merge();
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].SetIsBold(true);
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].SetFontSize(PointToPixelConverter(11));
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].SetValue(VesselHeaderDetail.VesselDetail.Name);
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(4, 0), new CellIndex(4, columns.Count)].SetHorizontalAlignment(RadHorizontalAlignment.Left);

                // The label occupies columns 0 and 1. The value range below starts at column 2, so
                // with 6 columns the value spans columns 2 to 5.
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].Merge();
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].SetIsBold(true);
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].SetValue("Vessel Type");
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(5, 0), new CellIndex(5, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].Merge();
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].SetIsBold(false);
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].SetFontSize(10);
                // A null vessel type is written as an empty string.
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].SetValue(_vesselHeaderDetail.VesselDetail.Type != null? _vesselHeaderDetail.VesselDetail.Type : "");
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(5, 2), new CellIndex(5, columns.Count - 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);


                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].Merge();
                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].SetIsBold(true);
                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].SetFontSize(PointToPixelConverter(10));
                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].SetValue("IMO");
                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(6, 0), new CellIndex(6, 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].Merge();
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].SetIsBold(false);
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].SetFontSize(PointToPixelConverter(10));
                // A null IMO is written as an empty string.
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].SetValue(_vesselHeaderDetail.VesselDetail.Imo!=null? _vesselHeaderDetail.VesselDetail.Imo : "");
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].SetVerticalAlignment(RadVerticalAlignment.Center);
                worksheet.Cells[new CellIndex(6, 2), new CellIndex(6, columns.Count - 1)].SetHorizontalAlignment(RadHorizontalAlignment.Left);
            }
        }

        /// <summary>
        /// Headings are shifted right by the number of group descriptors, so grouped grids keep
        /// their columns aligned. A TextBlock header contributes its text; any other header is
        /// written with ToString.
        /// </summary>
        private void AddHeaderRow(Workbook workbook, Worksheet worksheet, int numberOfGroupDescriptors, IList<GridViewBoundColumnBase> columns)
        {
            // Each heading is offset by the number of group descriptors. With one group
            // descriptor, the first exported column's heading goes to column 1.
            var count = numberOfGroupDescriptors;
            // The heading row height is 30.75 pt, which converts to 41 px.
            worksheet.Rows[8].SetHeight(new RowHeight(PointToPixelConverter(30.75), true));
            // The style is registered on the workbook under a name, and each heading cell refers
            // to it by that name below.
            CellStyle gridHeaderRowStyle = workbook.Styles.Add("GridHeaderRowStyle", CellStyleCategory.Custom, true);
            gridHeaderRowStyle = SpreadsheetHelper.SetGridHeaderRowStyle(gridHeaderRowStyle);

            for (int i = 0; i < columns.Count; i++)
            {
                // When the header is a TextBlock, its Text is written instead of the control's
                // type name, which ToString would give.
                if (columns[i].Header is System.Windows.Controls.TextBlock)
                {
                    worksheet.Cells[8, count + i].SetValue((columns[i].Header as System.Windows.Controls.TextBlock).Text);
                }
                else
                {
                    worksheet.Cells[8, count + i].SetValue(columns[i].Header.ToString());
                }
                worksheet.Cells[8, count + i].SetStyleName("GridHeaderRowStyle");
            }
        }

        /// <summary>
        /// Converts points to pixels at 96 DPI, where one point is 0.75 pixels, so 30.75 pt becomes
        /// 41 px and 20 pt becomes about 26.67 px.
        /// </summary>
        private double PointToPixelConverter(double point)
        {
            return point / 0.75;
        }

        /// <summary>
        /// startColumnIndex receives the group descriptor count from CreateWorkbook, so data cells
        /// line up with the shifted headings.
        /// </summary>
        private void AddDataRows(Workbook workbook, Worksheet worksheet, int startRowIndex, int startColumnIndex, IList items, IList<GridViewBoundColumnBase> columns)
        {
            // The data style is registered once per workbook and applied to each cell by name.
            CellStyle gridDataRowStyleRowStyle = workbook.Styles.Add("GridDataRowStyle", CellStyleCategory.Custom, true);
            gridDataRowStyleRowStyle = SpreadsheetHelper.SetGridDataRowStyle(gridDataRowStyleRowStyle);

            for (int rowIndex = 0; rowIndex < items.Count; rowIndex++)
            {
                // The height is set on row 8 plus the index while values go to the row offset by
                // startRowIndex, so with headings shown the heights are applied one row above the
                // data.
                worksheet.Rows[8 + rowIndex].SetHeight(new RowHeight(PointToPixelConverter(20), true));
                for (int columnIndex = 0; columnIndex < columns.Count; columnIndex++)
                {
                    // Values are read through the column binding and written as text; null becomes
                    // an empty string.
                    object cellValue = columns[columnIndex].GetValueForItem(items[rowIndex]);
                    // For example, with headings shown (startRowIndex 1), the first item goes to
                    // row 9. With one group descriptor, column index 2 goes to column 3.
                    var x = startRowIndex + rowIndex + 8;
                    var y = startColumnIndex + columnIndex;
                    worksheet.Cells[x, y].SetValue(cellValue != null ? cellValue.ToString() : string.Empty);
                    worksheet.Cells[x, y].SetStyleName("GridDataRowStyle");
                }
            }
        }

        private void GetContextMenu()
        {
            // The menu order here is the order shown to the user. Reading each command property
            // creates that command if it does not exist yet.
            ContextMenu = new List<MenuItem>();
            ContextMenu.AddRange(new List<MenuItem>()
            {
                new MenuItem {Label="View", Command = ViewOrderCommand, Icon = new ResourceIcon("ViewGeometry") },
                new MenuItem {Label="Edit", Command =EditOrderCommand, Icon= new ResourceIcon("EditGeometry") },
                new MenuItem {Label="Authorise", Command= AuthoriseOrderCommand, Icon= new ResourceIcon("AuthorisedGeometry") },
                new MenuItem {Label="Close PD Order", Command =CloseOrderCommand, Icon= new ResourceIcon("CompleteWorkOrderGeometry") },
                new MenuItem {Label="Copy Order", Command =CopyOrderCommand, Icon= new ResourceIcon("CopyGeometry") },
                new MenuItem {Label="Locate Order", Command =LocateOrderCommand, Icon= new ResourceIcon("LocateOrderGeometry") },
                new MenuItem {Label="Cancel Order", Command  =CancelOrderCommand, Icon= new ResourceIcon("CloseGeometry") },
                new MenuItem {Label="Receipt Of Order", Command  =ReceiptOfOrderCommand, Icon= new ResourceIcon(Constant.ReceiptOfOrderGeometry) }
            });
        }

        /// <summary>
        /// Receipt requires the permission key, a vessel, and a selected row with component, order
        /// number and company, in one of the listed statuses.
        /// </summary>
        private bool CanReceiptOfOrder()
        {
            // The permission is looked up each time the predicate runs, so a change in permissions
            // takes effect on the next requery.
            var isPowerUser = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "722CA198-2F56-47DD-A8F7-7C580A9DBA9F").Permission;
            return isPowerUser && !string.IsNullOrWhiteSpace(VesselId) && SelectedItem != null
                && !string.IsNullOrWhiteSpace(SelectedItem.ComponentId) && !string.IsNullOrWhiteSpace(SelectedItem.OrderNumber) && !string.IsNullOrWhiteSpace(SelectedItem.CoyId)
                && (SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.All_Received
                || SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.AID_Received
                || SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Requisition
                || SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Requested
                || SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Close
                || SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Completed
                || SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Authorization_In_Progress
                || SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Part_Authorized
                || SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Goods_Ordered);
        }

        /// <summary>
        /// The order type is read with .Value, so a row whose order type is null throws here.
        /// </summary>
        private void ReceiptOfOrder()
        {          
            // There is no null check on SelectedItem. The command relies on CanReceiptOfOrder
            // having required a selected row.
            var parameters = new OrderLineParameters()
            {
                VesselId = VesselId,
                OrderNumber = SelectedItem.OrderNumber,
                AccountingCompanyId = SelectedItem.CoyId,
                ComponentId = SelectedItem.ComponentId,
                SystemAreaId = SelectedItem.SystemAreaId,
                OrderType = SelectedItem.PurchaseOrderType.Value,
                RequestedDate = SelectedItem.RequestedDate,
                OrderId = SelectedItem.OrdId,
                
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateAddGoodsReceipt(parameters);            
        }


        private bool CanLocateOrder()
        {
            // Locate needs only a selected row. No permission or status check applies.
            return SelectedItem != null;
        }

        private void LocateOrder()
        {
            OnLocateOrder?.Invoke();
        }

        /// <summary>
        /// Cancelling needs the permission key and a selected order still in progress.
        /// </summary>
        private bool CanCancelOrder()
        {           
            // Cancel and authorise both accept only the Orders_in_progress status, each behind its
            // own permission key.
            var isPowerUser = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "6C09EAA8-CC7A-4759-BD4C-9044D2BA3078").Permission;
            return isPowerUser && SelectedItem != null && SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Orders_in_progress;
        }

        /// <summary>
        /// On confirmation the cancel runs without being awaited, and the dirty flags are cleared
        /// straight away rather than after the service replies.
        /// </summary>
        private void CancelOrder()
        {
            // The cancel runs only from the dialog's Closed callback, and only after the user
            // confirms.
            var dialogParameters = new DialogParameters()
            {
                Content = "Are you sure you want to cancel order?",
                CancelButtonContent = "No",
                Header = "Cancel Order",                
                OkButtonContent = "Yes",
                Closed = (value) =>
                {
                    // Only an explicit true confirms. Any other result leaves the order and the
                    // dirty flags as they are.
                    if (value == true)
                    {
                        _ = InvokeCancelOrder();
                        ClearIsDirty();
                        NavigationContext?.ClearIsDirty();
                    }
                }
            };
            VMService.DialogService.Confirm(dialogParameters);
        }

        /// <summary>
        /// Replaces any running operation's cancellation token before the call. A non-null response
        /// is treated as success, and the order number is broadcast under the requisition token so
        /// other screens can react.
        /// </summary>
        private async Task InvokeCancelOrder()
        {
            UpdateResponse<bool> response = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // With no selection or a blank order number, the service is not called, response
                // stays null and no message is shown.
                if (SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.OrderNumber))
                {
                    var request = new CancelPLOrderRequest()
                    {                     
                        OrderNo = SelectedItem.OrderNumber,
                        CoyId = SelectedItem.CoyId
                    };

                    response = await VMService.DataService.PurchasingDataserviceAPI.CancelPLOrder(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Order cancelled successfully.");
                // Sends the order number under the "Create Requisition" messenger token, so
                // recipients registered for that token receive it.
                Messenger.Default.Send(SelectedItem.OrderNumber, "Create Requisition");
            }
        }

        /// <summary>
        /// Closing needs the permission key and an order whose goods have been ordered.
        /// </summary>
        private bool CanCloseOrder()
        {
            // Only orders in Goods_Ordered status can be closed, behind their own permission key.
            var isPowerUser = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "0828DAE4-C6E5-48E9-870B-BA2BC8F169C7").Permission;
            return isPowerUser && SelectedItem != null && SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Goods_Ordered;
        }

        private void CloseOrder()
        {
            // The check is discarded rather than awaited. Its result is shown through dialogs or
            // navigation.
            _ = ValidateAndCloseOrder();
        }

        /// <summary>
        /// The close wizard opens only when the service confirms all certificates are received. A
        /// cancelled check leaves the result false and shows the certificate message.
        /// </summary>
        private async Task ValidateAndCloseOrder()
        {
            bool result = false;

            AddIsBusy();
            try
            {
                // The order type is read with .Value and SelectedItem is not null-checked. Both
                // are accessed before the service call.
                var request = new CheckOrderCertificatesReceivedRequest()
                {
                    CoyId = SelectedItem.CoyId,
                    OrderNo = SelectedItem.OrderNumber,
                    OrderType = SelectedItem.PurchaseOrderType.Value
                };
                // Reuses the current base cancellation token rather than creating a new one, as
                // the cancel and authorise calls do.
                result = await VMService.DataService.PurchasingDataserviceAPI.CheckOrderCertificatesReceived(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result)
            {
                var parameters = new OrderLineParameters()
                {
                    VesselId = VesselId,
                    OrderNumber = SelectedItem.OrderNumber,
                    AccountingCompanyId = SelectedItem.CoyId,                    
                    ComponentId = SelectedItem.ComponentId,
                    SystemAreaId = SelectedItem.SystemAreaId,
                    OrderType = SelectedItem.PurchaseOrderType.Value,
                    RequestedDate = SelectedItem.RequestedDate,
                    OrderId = SelectedItem.OrdId
                };               

                // Passes NavigationContext so the close wizard opens as a dialog within this
                // view's context.
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateCloseOrderWizardViewDialog(NavigationContext, parameters);                
            }
            else
            {
                VMService.DialogService.Alert("This order cannot be closed because all certificates have not been received.");
            }
        }

        private bool CanAuthoriseOrder()
        {            
            var isPowerUser = VMService.ModuleService.GetSecurityKey("PlannedMaintenance", "58A9485F-A958-4A61-AE2A-9B7A4CA29734").Permission;
            return isPowerUser && SelectedItem != null && SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Orders_in_progress;
        }

        /// <summary>
        /// Authorising is allowed only when the vessel's current accounting company matches the
        /// order's company. If the company info has not loaded yet, nothing happens and no message
        /// is shown.
        /// </summary>
        private void AuthoriseOrder()
        {            
            if (_accountCompanyInfo != null)
            {
                // The companies are compared with ordinal, case-sensitive string equality.
                if (_accountCompanyInfo.COY_ID == SelectedItem.CoyId)
                {
                    // Opens the order in edit mode. Copy uses the same navigation with edit mode
                    // off.
                    NavigateCreateRequisition(true);
                }
                else
                {
                    VMService.DialogService.Alert("The coy id has been changed for this vessel. You can cancel this order and use Copy Order to create a new order");
                }
            }            
        }

        /// <summary>
        /// The authorise call runs without being awaited, and the dirty flags are cleared before it
        /// completes.
        /// </summary>
        private void AuthoriseRequisition(string comment)
        {
            // Handler for the comment message registered in the constructor. The comment is passed
            // straight into the authorise request.
            _ = AuthoriseRequisitionOrders(comment);
            ClearIsDirty();
            NavigationContext?.ClearIsDirty();
        }

        private async Task AuthoriseRequisitionOrders(string comment)
        {
            UpdateResponse<bool> response = null;

            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                // Both the company and the order number must be non-empty. Otherwise no request is
                // sent and no message appears.
                if (SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.CoyId) && !string.IsNullOrEmpty(SelectedItem.OrderNumber))
                {
                    var request = new AuthoriseRequisitionRequest()
                    {
                        CoyId = SelectedItem.CoyId,
                        OrderNumber = SelectedItem.OrderNumber,
                        AuthoriseComment = comment
                    };

                    response = await VMService.DataService.PurchasingDataserviceAPI.AuthoriseRequisition(request, cancelToken);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Authorise requisition done successfully.");
                Messenger.Default.Send(SelectedItem.OrderNumber, "Create Requisition");
            }
        }

        /// <summary>
        /// Copying is allowed for any selected order that is not in progress.
        /// </summary>
        private bool CanCopyOrder()
        {
            // Every status except Orders_in_progress allows copying. That is exactly the
            // complement of the edit predicate.
            return SelectedItem != null
                && SelectedItem.PurchaseOrderStatus != DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Orders_in_progress;
        }

        private void CopyOrder()
        {
            // The copy is discarded rather than awaited. Any outcome is reported by dialogs or
            // navigation.
            _ = CopyOrderAsync();
        }

        /// <summary>
        /// Deleted or inactive main components block copying. Service orders also need both service
        /// order lines and ordinary order lines, which are checked in parallel.
        /// </summary>
        private async Task CopyOrderAsync()
        {
            if (SelectedItem != null)
            {
                // Both component flags are compared against explicit values, so a null flag passes
                // these checks.
                if (SelectedItem.IsComponentDeleted == true)
                {
                    VMService.DialogService.Alert("The selected order cannot be copied as the main component has been marked as deleted.\nPlease create a new order.");
                }
                else if (SelectedItem.IsComponentActive == false)
                {
                    VMService.DialogService.Alert("The selected order cannot be copied as the main component has been marked as inactive.\nPlease create a new order.");
                }
                else if (SelectedItem.PurchaseOrderType == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Service)
                {
                    // Both checks write to shared fields; a cancelled check leaves the value from
                    // the previous check in place.
                    await Task.WhenAll(CheckServiceOrderlinesExist(), CheckOrderlinesExist());
                    // Service order lines are checked first. When they are missing, that message
                    // wins even if ordinary lines are also missing. Only when both kinds exist is
                    // the copy opened.
                    if (_isServiceOrderlineExists)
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
                    // Non-service orders are copied without any line check. Copy never checks the
                    // accounting company.
                    NavigateCreateRequisition(false);
                }
            }
        }

        private bool CanEditOrder()
        {
            // Edit is allowed only for Orders_in_progress, with no permission key, unlike
            // authorise and cancel.
            return SelectedItem != null
                  && SelectedItem.PurchaseOrderStatus == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Orders_in_progress;
        }

        private void EditOrder()
        {
            _ = CheckCanEditOrder();
        }

        /// <summary>
        /// Editing applies the same order-line checks as copying for service orders, then the
        /// accounting-company check.
        /// </summary>
        private async Task CheckCanEditOrder()
        {
            // SelectedItem is not null-checked. The method relies on CanEditOrder having required
            // a row.
            if (SelectedItem.PurchaseOrderType == DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Service)
            {
                // Both checks run concurrently and write separate fields. The branch below reads
                // them only after both finish.
                await Task.WhenAll(CheckServiceOrderlinesExist(), CheckOrderlinesExist());
                if (_isServiceOrderlineExists)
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
                // Non-service orders skip the line checks and go straight to the company check.
                CheckValidAccoutingCoyBeforeEdit(true);
            }
        }

        /// <summary>
        /// When company info has not loaded, nothing happens and no message is shown.
        /// </summary>
        private void CheckValidAccoutingCoyBeforeEdit(bool isForEdit)
        {
            if (_accountCompanyInfo != null)
            {
                // A mismatch means the vessel's current accounting company differs from the
                // company stored on the order.
                if (_accountCompanyInfo.COY_ID == SelectedItem.CoyId)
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
        /// Any order type other than Report or Service, including null, opens as Store. Edit and
        /// copy mode are always opposite.
        /// </summary>
        private void NavigateCreateRequisition(bool isForEdit)
        {
            // Store is the starting value, so a null type opens as Store without entering the
            // switch.
            var orderType = DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Store;
            if (SelectedItem.PurchaseOrderType != null)
            {
                switch (SelectedItem.PurchaseOrderType)
                {

                    case DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Report: orderType = DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Report; break;
                    case DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Service: orderType = DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Service; break;
                    case DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Store:
                    default: orderType = DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.Store; break;
                }
            }
            // This navigation passes NavigationContext into OrderLineParameters, unlike the
            // receipt and close parameters. The row's marketplace flag is passed on as the
            // catalogue flag.
            var parameters = new OrderLineParameters(NavigationContext)
            {
                VesselId = VesselId,
                ComponentId = SelectedItem.ComponentId,
                SystemAreaId = SelectedItem.SystemAreaId,
                OrderType = orderType,
                CoyId = SelectedItem.CoyId,
                OrderNumber = SelectedItem.OrderNumber,
                IsEditMode = isForEdit,
                IsCopyOrder = !isForEdit,                
                NavigateToOrderLine = false,
                IsBelvitoCatalogAvailable = SelectedItem.IsMarketPlaceOrder
            };

            VMService.ModuleNavigationService.PlannedMaintenance.NavigateCreateRequisition(parameters);
        }

        /// <summary>
        /// Without a vessel id the previously loaded company info is kept.
        /// </summary>
        private async Task GetAccountingCompany()
        {
            AddIsBusy();
            try
            {
                // Reads the field when the task runs. A blank id skips the call and keeps any
                // earlier company info.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    // No cancellation token is passed, so this load cannot be cancelled through
                    // the base token.
                    _accountCompanyInfo = await VMService.DataService.PurchasingDataserviceAPI.GetVesselAccountCompanyInfo(_vesselId);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task CheckOrderlinesExist()
        {
            AddIsBusy();
            try
            {
                // Reads SelectedItem without a null check. Callers reach this method only after a
                // selected row has passed the command predicates.
                var request = new CheckOrderLinesExistRequest()
                {
                    CoyId = SelectedItem.CoyId,
                    OrderNo = SelectedItem.OrderNumber
                };
                // A cancelled check leaves the flag unchanged from the previous run.
                _isOrderlinesExists = await VMService.DataService.PurchasingDataserviceAPI.CheckOrderLinesExist(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task CheckServiceOrderlinesExist()
        {
            AddIsBusy();
            try
            {
                var request = new CheckServiceOrderLinesExistRequest()
                {
                    CoyId = SelectedItem.CoyId,
                    OrderNo = SelectedItem.OrderNumber
                };
                // A cancelled check leaves the flag unchanged from the previous run.
                _isServiceOrderlineExists = await VMService.DataService.PurchasingDataserviceAPI.CheckServiceOrderLinesExist(request, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private bool CanViewOrder()
        {
            // Only null is rejected, so an empty vessel id still enables View.
            return VesselId != null && (SelectedItem != null);
        }

        private void ViewOrder()
        {
            // Passes this instance's ID along with the row's keys to the detail view.
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(VesselId, SelectedItem.OrderNumber, SelectedItem.CoyId, ID, SelectedItem.ComponentId, SelectedItem.SystemAreaId);            
        }

        private void AccountCodeLookup_SelectedItemChanged(BaseScrollItem<AccountLookupWrapper> selectedItem)
        {
            // Assigns through the property so a non-blank id requeries search. A cleared lookup
            // sets the id to null.
            AccountId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.Identifier : null;
        }

        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            // The chosen company's id becomes the supplier filter. GetItems sends it only when the
            // advanced filter applies or the expander is not used.
            SupplierId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.CompanyId : null;
        }

        private void ComponentLookup_SelectedItemChanged(BaseScrollItem<ComponentDetail> selectedItem)
        {
            // Assigns through the property so a non-blank id requeries search. Clearing the lookup
            // sets the id to null.
            ComponentId = selectedItem != null && selectedItem.Entity != null ? selectedItem.Entity.ComponentId : null;
        }
        /// <summary>
        /// Refresh reloads from the first page using the current filter properties.
        /// </summary>
        private void SearchOrder()
        {
            // Filter changes take effect only through this call. None of the filter setters reload
            // the list by themselves.
            Refresh();
        }

        /// <summary>
        /// Advanced fields are cleared only when they can affect the search. Account and supplier
        /// ids are reset through the lookups' selection callbacks rather than directly.
        /// </summary>
        private void ClearSearch()
        {            
            // Order number and type are always reset. Clearing does not rerun the search, so the
            // list keeps its rows until the next search.
            OrderNumber = null;
            PurchaseOrderType = null;
            // When the expander is used and the advanced filter is off, the advanced fields are
            // left as they are because GetItems does not send them anyway. Urgent, dry dock,
            // system area and stage are not reset in either case.
            if (IsAdvancedFilterApplied || !_isSearchExpanderUsed)
            {
                RequestedFromDate = null;
                // Each lookup is cleared and then its selection set to null. The null selection
                // fires the callbacks that reset ComponentId, AccountId and SupplierId.
                ComponentNameLookup.Clear();               
                AccountLookupControl.Clear();
                CompanyLookupControl.Clear();
                ComponentNameLookup.SelectedItem = null;
                AccountLookupControl.SelectedItem = null;
                RequestedToDate = null;
                OrderTitle = null;
                CompanyLookupControl.SelectedItem = null;
                CertificateStatus = 0;
            }
        }

        private void RaiseCommandChanges()
        {
            // Requeries every row-level command. Search and clear are not included because they
            // have no can-execute predicate.
            if (LocateOrderCommand != null)
            {
                LocateOrderCommand.RaiseCanExecuteChanged();
            }

            if (CopyOrderCommand != null)
            {
                CopyOrderCommand.RaiseCanExecuteChanged();
            }

            if (AuthoriseOrderCommand != null)
            {
                AuthoriseOrderCommand.RaiseCanExecuteChanged();
            }

            if (CancelOrderCommand != null)
            {
                CancelOrderCommand.RaiseCanExecuteChanged();
            }

            if (CloseOrderCommand != null)
            {
                CloseOrderCommand.RaiseCanExecuteChanged();
            }

            if (EditOrderCommand != null)
            {
                EditOrderCommand.RaiseCanExecuteChanged();
            }

            if (ViewOrderCommand != null)
            {
                ViewOrderCommand.RaiseCanExecuteChanged();
            }

            if (ReceiptOfOrderCommand != null)
            {
                ReceiptOfOrderCommand.RaiseCanExecuteChanged();
            }

            if (ExportCertificateCommand != null)
            {
                ExportCertificateCommand.RaiseCanExecuteChanged();
            }
        }

        private void NavigateFreightOrder(VesselOrderSearchResponseViewModel selectedFreightOrder)
        {
            // Rows without a freight order number are ignored, so the command does nothing for
            // them.
            if (selectedFreightOrder != null && !string.IsNullOrWhiteSpace(selectedFreightOrder.FreightOrderNumber))
            {
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateFreightOrder(NavigationContext, selectedFreightOrder.CoyId, selectedFreightOrder.FreightOrderNumber, _vesselId);
            }
        }

        /// <summary>
        /// Sets the vessel through the backing field, so the accounting company is not loaded here.
        /// The landing page type selects the status set; anything other than the two named types
        /// uses the requisition statuses.
        /// </summary>
        public void GetLandingPageDetails(string vesselId, PlannedMaintenanceType selectedStatus)
        {
            // Writing the field skips the VesselId setter, so neither the change notification nor
            // the accounting-company load runs here.
            _vesselId = vesselId;
            // A fresh list replaces the old one, so statuses from an earlier landing type never
            // carry over.
            PurchaseOrderStatus = new List<PurchaseOrderStatus>();

            // OrdersWithPurchase selects six statuses, CloseInvoiceOutstanding selects four, and
            // any other type selects the four requisition statuses.
            if (selectedStatus == PlannedMaintenanceType.OrdersWithPurchase)
            {
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Resupply_Advice_Sent);
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Goods_Section);
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Ready_For_Goods_Receipt);
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Partial_Delivery);
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Ordered);
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.In_Process);
            }
            else if (selectedStatus == PlannedMaintenanceType.CloseInvoiceOutstanding)
            {
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.All_Received);
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.AID_Received);
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Close);
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Completed);
            }
            else
            {
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Requisition);
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Requested);
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Part_Authorized);
                PurchaseOrderStatus.Add(DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus.Authorization_In_Progress);
            }
        }

        /// <summary>
        /// Pushes the select-all state down to every row, then refreshes command availability
        /// because the selection set has changed.
        /// </summary>
        private void OnIsSelectAllChanged()
        {
            // Rows are only touched when at least one is loaded. Command requery and the listener
            // notification run in either case.
            if (Items.Any())
            {
                // ForEach comes from the Telerik diagrams extension methods and calls
                // ChangeSelection on every loaded row with the new state.
                Telerik.Windows.Diagrams.Core.CommonExtensions.ForEach(Items, i => i.ChangeSelection(_isSelectAll));
            }
            RaiseCommandChanges();
            OrderListSelectedItemChanged?.Invoke();
        }

        /// <summary>
        /// Unregisters the message handler first so a late authorise message cannot reach a
        /// cleaned-up instance. Child lookups and the vessel header are cleaned before being
        /// released.
        /// </summary>
        public override void Cleanup()
        {
            // Uses the same instance-scoped token as the constructor's registration.
            Messenger.Default.Unregister<string>(this, ID + "AuthoriseOrderToken", AuthoriseRequisition);
            if (_accountCompanyInfo != null)
            {
                _accountCompanyInfo = null;
            }

            if(VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                // Assigning null through the property raises a change notification after the child
                // is cleaned up.
                VesselHeaderDetail = null;
            }

            if(PurchaseOrderStatus != null)
            {
                // The list is emptied before being released, so any holder of the same list
                // reference also sees it empty.
                PurchaseOrderStatus.Clear();
                PurchaseOrderStatus = null;
            }

            if(ComponentNameLookup != null)
            {
                ComponentNameLookup.Cleanup();
                ComponentNameLookup = null;
            }

            if(AccountLookupControl != null)
            {
                AccountLookupControl.Cleanup();
                AccountLookupControl = null;
            }

            if(CompanyLookupControl != null)
            {
                CompanyLookupControl.Cleanup();
                CompanyLookupControl = null;
            }

            if(PurchaseOrderType != null)
            {
                // Assigning null through the property raises change notification and, with a null
                // value, does not requery search.
                PurchaseOrderType = null;
            }

            if (PurchaseOrderStage != null)
            {
                PurchaseOrderStage = null;
            }

            if (OrderListSelectedItemChanged != null)
            {
                OrderListSelectedItemChanged = null;
            }

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                // The backing field is cleared directly, so no change notification is raised for
                // the menu.
                _contextMenu = null;
            }

            if(_exportCertificateCommand != null)
            {
                _exportCertificateCommand = null;
            }

            // The command fields are nulled. Reading a command property after Cleanup would create
            // a fresh command.
            _viewOrderCommand = null;
            _editOrderCommand = null;
            _searchCommand = null;
            _clearCommand = null;
            _navigateFreightOrderCommand = null;
            _copyOrderCommand = null;
            _authoriseOrderCommand = null;
            _cancelOrderCommand = null;
            _closeOrderCommand = null;
            _locateOrderCommand = null;
            _receiptOfOrderCommand = null;

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }
        #endregion
    }
}
