using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewFreightOrder
{
    /// <summary>
    /// Represents the view model of the delivery tab.
    /// </summary>
    public class FreightOrderDeliveryTabViewModel : TabItemViewModel<ViewOrderParamters>
    {
        #region Fields

        /// <summary>
        /// Represents the company identifier.
        /// </summary>
        private string _coyId;

        /// <summary>
        /// Represents the freight order number.
        /// </summary>
        private string _freightOrderNumber;

        /// <summary>
        /// Represents the supplier id.
        /// </summary>
        private string _supplierId;

        /// <summary>
        /// Represents the company information.
        /// </summary>
        private SupplierViewModel _companyInfo;

        /// <summary>
        /// Represents the delivery company details.
        /// </summary>
        private OrderDeliveryDetailsViewModel _deliveryCompanyDetails;

        /// <summary>
        /// Represents the delivery history details.
        /// </summary>
        private List<OrderDeliveryDetailsViewModel> _deliveryHistory;

        /// <summary>
        /// Represents the pickup company details.
        /// </summary>
        private OrderPickUpFromDetails _pickupCompanyDetails;

        /// <summary>
        /// Represents the invoice delivery details.
        /// </summary>
        private OrderInvoiceDeliveryDetailViewModel _invoiceDeliveryDetail;

        /// <summary>
        /// Represents the remaining days for delivery.
        /// </summary>
        private int? _remainingDeliveryDays;

        /// <summary>
        /// Represents a value whether the status is in expected status list.
        /// </summary>
        private bool _isExpectedOrderStatus;

        /// <summary>
        /// Represents the list of expected order status for the re-edit delivery button visibility.
        /// </summary>
        private List<PurchaseOrderStatus> _expectedStatusList = new List<PurchaseOrderStatus>()
        {
            PurchaseOrderStatus.POReceived,
            PurchaseOrderStatus.SentToSupplier,
            PurchaseOrderStatus.NotReIssued,
            PurchaseOrderStatus.ACKReceived
        };

        /// <summary>
        /// Represents the list of not re-issued po status.
        /// </summary>
        private List<PurchaseOrderStatus> _notReIssuedPOStatusList = new List<PurchaseOrderStatus>() 
        {
            PurchaseOrderStatus.GoodsReceived,
            PurchaseOrderStatus.InvoiceReceived,
            PurchaseOrderStatus.InvoiceApproved,
            PurchaseOrderStatus.SentToAccounting,
            PurchaseOrderStatus.GoodsReturned
        };

        #endregion

        #region Properties

        /// <summary>
        /// Represents the company detail view information.
        /// </summary>
        public SupplierViewModel CompanyInfo
        {
            get { return _companyInfo; }
            set { Set(() => CompanyInfo, ref _companyInfo, value); }
        }

        /// <summary>
        /// Represents the delivery company details.
        /// </summary>
        public OrderDeliveryDetailsViewModel DeliveryCompanyDetails
        {
            get { return _deliveryCompanyDetails; }
            set { Set(() => DeliveryCompanyDetails, ref _deliveryCompanyDetails, value); }
        }

        /// <summary>
        /// Represents the delivery history details.
        /// </summary>
        public List<OrderDeliveryDetailsViewModel> DeliveryHistory
        {
            get { return _deliveryHistory; }
            set { Set(() => DeliveryHistory, ref _deliveryHistory, value); }
        }

        /// <summary>
        /// Represents the pickup company details.
        /// </summary>
        public OrderPickUpFromDetails PickupCompanyDetails
        {
            get { return _pickupCompanyDetails; }
            set { Set(() => PickupCompanyDetails, ref _pickupCompanyDetails, value); }
        }

        /// <summary>
        /// Represents the invoice delivery details.
        /// </summary>
        public OrderInvoiceDeliveryDetailViewModel InvoiceDeliveryDetail
        {
            get { return _invoiceDeliveryDetail; }
            set { Set(() => InvoiceDeliveryDetail, ref _invoiceDeliveryDetail, value); }
        }

        /// <summary>
        /// Represents the remaining days for delivery.
        /// </summary>
        public int? RemainingDeliveryDays
        {
            get { return _remainingDeliveryDays; }
            set { Set(() => RemainingDeliveryDays, ref _remainingDeliveryDays, value); }
        }

        /// <summary>
        /// Represents a value indicating whether the order status is in the expected status.
        /// </summary>
        public bool IsExpectedOrderStatus
        {
            get { return _isExpectedOrderStatus; }
            set { Set(() => IsExpectedOrderStatus, ref _isExpectedOrderStatus, value); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FreightOrderDeliveryTabViewModel"/> class.
        /// </summary>
        public FreightOrderDeliveryTabViewModel(INavigationContext context, string freightOrderNumber, string accountingCompanyId, string supplierId) : base(context, "DELIVERY")
        {
            _coyId = accountingCompanyId;
            _freightOrderNumber = freightOrderNumber;
            _supplierId = supplierId;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FreightOrderDeliveryTabViewModel"/> class.
        /// </summary>
        public FreightOrderDeliveryTabViewModel() : base(NavigationContext.DesignContext(), "")
        {
            if (IsInDesignMode)
            {
                
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Initialises the details.
        /// </summary>
        public override void Initialise()
        {
            // Earlier results are cleared first, so details from a previous order are never shown
            // while the new ones load.
            CleanupDeliveryDetails();

            try
            {
                // This catch never sees a cancellation from the load, because the task is not
                // awaited; cancellations are handled inside each fetch.
                if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_freightOrderNumber))
                    _ = GetItemsAsync();
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            CleanupDeliveryDetails();

            // The status lists are cleared here, so Cleanup must run after any delivery fetch that
            // may still read them.
            if (_expectedStatusList != null)
            {
                _expectedStatusList.Clear();
                _expectedStatusList = null;
            }

            if (_notReIssuedPOStatusList != null)
            {
                _notReIssuedPOStatusList.Clear();
                _notReIssuedPOStatusList = null;
            }

            base.Cleanup();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Gets the items asynchronously.
        /// </summary>
        private async Task GetItemsAsync()
        {
            // All five fetches share one cancellation token, so starting a new load cancels every
            // fetch of the previous one together.
            AddIsBusy();

            try
            {
                // signal to cancel the current command token if warranted
                ReleaseCurrentCancelationToken();

                //create a new cancelation token
                var cancelToken = CreateCurrentCancelationToken();

                if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_freightOrderNumber))
                {
                    // The fetches run in parallel and each handles its own cancellation, so WhenAll
                    // completes normally when cancelled. Any other exception escapes here, and the
                    // finally block still calls RemoveIsBusy.
                    await Task.WhenAll(GetDeliveryHistory(cancelToken), GetSupplier(cancelToken), GetDeliveryDetails(cancelToken), GetPickupDetails(cancelToken), GetOrderInvoiceDeliveryDetail(cancelToken));
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Gets the order invoice delivery detail.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetOrderInvoiceDeliveryDetail(System.Threading.CancellationToken cancelToken)
        {
            OrderInvoiceDeliveryDetail invoiceDeliveryDetail = null;
            try
            {
                invoiceDeliveryDetail = await VMService.DataService.PurchasingDataserviceAPI.GetOrderInvoiceDeliveryDetail(new GetOrderInvoiceDeliveryDetailRequest() { AccountingCompanyId = _coyId, OrderNumber = _freightOrderNumber }, cancelToken);
            }
            catch (OperationCanceledException) { }

            // Default value
            RemainingDeliveryDays = 0;

            // Show details
            if (invoiceDeliveryDetail != null)
            {
                InvoiceDeliveryDetail = new OrderInvoiceDeliveryDetailViewModel(invoiceDeliveryDetail, NavigationContext);

                if (invoiceDeliveryDetail.DeliveryDate.HasValue)
                {
                    // Days are counted between calendar dates, ignoring the time of day, and a
                    // past date is clamped to zero. For example, a delivery on the 10th seen on
                    // the 7th gives 3, and one seen on the 12th gives 0.
                    RemainingDeliveryDays = System.Math.Max((InvoiceDeliveryDetail.DeliveryDate.Value.Date - System.DateTime.Now.Date).Days, 0);
                }
            }
        }

        /// <summary>
        /// Gets the delivery details.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetDeliveryDetails(System.Threading.CancellationToken cancelToken)
        {
            OrderDeliveryDetails deliveryCompanyDetail = null;
            try
            {
                deliveryCompanyDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCurrentOrderDeliveryDetail(new GetCurrentOrderDeliveryDetailRequest() { AccountingCompanyId = _coyId, OrderNumber = _freightOrderNumber }, cancelToken);
            }
            catch (OperationCanceledException) { }

            if (deliveryCompanyDetail != null)
            {
                DeliveryCompanyDetails = new OrderDeliveryDetailsViewModel(deliveryCompanyDetail, NavigationContext);
                // The flag is true when the current status is in the expected list or is
                // SendToSupplier. It is also true when the status is PostedInARManager or
                // POReceivedIntoStock and the previous status meets that same test. The previous
                // status therefore counts only after one of those two steps. When no details are
                // returned the flag keeps its earlier value.
                IsExpectedOrderStatus = (DeliveryCompanyDetails != null && 
                    ((DeliveryCompanyDetails.OrderStatus == PurchaseOrderStatus.PostedInARManager || DeliveryCompanyDetails.OrderStatus == PurchaseOrderStatus.POReceivedIntoStock) && _expectedStatusList.Any(x => x == DeliveryCompanyDetails.OrderPreviousStatus || DeliveryCompanyDetails.OrderPreviousStatus == PurchaseOrderStatus.SendToSupplier) || _expectedStatusList.Any(x => x == DeliveryCompanyDetails.OrderStatus || DeliveryCompanyDetails.OrderStatus == PurchaseOrderStatus.SendToSupplier)));
            }
        }

        /// <summary>
        /// Gets the delivery history.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetDeliveryHistory(System.Threading.CancellationToken cancelToken)
        {
            List<OrderDeliveryDetails> deliveryHistory = null;

            try
            {
                deliveryHistory = await VMService.DataService.PurchasingDataserviceAPI.GetOrderDeliveryHistory(new GetOrderDeliveryHistoryRequest() { AccountingCompanyId = _coyId, OrderNumber = _freightOrderNumber }, cancelToken);
            }
            catch (OperationCanceledException) { }

            // The old history entries are cleaned up even when the new fetch returns nothing, so
            // an empty result leaves an empty list rather than stale rows.
            CleanUpDeliveryHistory();
            if (deliveryHistory != null && deliveryHistory.Any())
            {
                DeliveryHistory = new List<OrderDeliveryDetailsViewModel>(deliveryHistory.Select(x => new OrderDeliveryDetailsViewModel(x, NavigationContext)));
                // Only the final entry is marked, so the view can treat the last row differently;
                // the Any check above guarantees that Last does not throw.
                DeliveryHistory.Last().IsLastIndex = true;
            }
        }

        /// <summary>
        /// Gets the pickup details.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetPickupDetails(System.Threading.CancellationToken cancelToken)
        {
            try
            {
                // The result is assigned directly, so a null reply clears the pickup panel; on
                // cancellation the property keeps its value.
                PickupCompanyDetails = await VMService.DataService.PurchasingDataserviceAPI.GetPickUpFromDetailsByOrder(new GetPickUpFromDetailsByOrderRequest() { AccountingCompanyId = _coyId, OrderNumber = _freightOrderNumber }, cancelToken);
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Gets the supplier details.
        /// </summary>
        /// <param name="cancelToken">The cancel token.</param>
        private async Task GetSupplier(System.Threading.CancellationToken cancelToken)
        {
            try
            {
                // With no supplier id nothing is requested and CompanyInfo stays null after the
                // clean-up in Initialise.
                if (!string.IsNullOrWhiteSpace(_supplierId))
                {
                    var request = new CompanyInfoDetail()
                    {
                        CmpId = _supplierId,
                    };

                    CompanyInfoDetail supplier = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierDetailById(request, cancelToken);

                    if(supplier != null)
                    {
                        CompanyInfo = new SupplierViewModel(supplier, NavigationContext, true, true);
                    }
                }
            }
            catch (OperationCanceledException) { }
        }

        /// <summary>
        /// Cleanups the delivery details.
        /// </summary>
        private void CleanupDeliveryDetails()
        {
            // Each history entry is cleaned up before the list is dropped, because setting the
            // list to null alone would not release its item view models.
            CleanUpDeliveryHistory();
            DeliveryHistory = null;

            if (DeliveryCompanyDetails != null)
            {
                DeliveryCompanyDetails.Cleanup();
                DeliveryCompanyDetails = null;
            }

            // Pickup details are a plain model with no Cleanup, so they are only dropped.
            PickupCompanyDetails = null;

            if (InvoiceDeliveryDetail != null)
            {
                InvoiceDeliveryDetail.Cleanup();
                InvoiceDeliveryDetail = null;
            }

            if (CompanyInfo != null)
            {
                CompanyInfo.Cleanup();
                CompanyInfo = null;
            }
        }

        /// <summary>
        /// Cleanups the delivery history.
        /// </summary>
        private void CleanUpDeliveryHistory()
        {
            if (DeliveryHistory != null)
            {
                DeliveryHistory.ForEach(x => x.Cleanup());
                DeliveryHistory.Clear();
            }
        }

        #endregion
    }
}
