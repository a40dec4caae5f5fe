/*
 * Loads and shows the delivery side of one purchase order in a tab: the order summary, the
 * supplier, the deliver-to company, the delivery history and the pick-up details. Refresh clears
 * what is shown and stores the accounting company, order number and supplier id from its
 * parameter. It then starts GetDeliveryDetails without awaiting it, which runs five service calls
 * at once under one cancellation token. Each call writes its own bound property when a result
 * comes back, and the deliver-to load also works out IsExpectedOrderStatus from the order's
 * current and previous status. CopyCommand turns the deliver-to details into text on the
 * clipboard, and Cleanup releases the loaded view models.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    // Class to create tab containing other specific tabs to check Delivery details on an order
    internal class ViewOrderDeliveryTabViewModel : TabItemViewModel
    {
        #region private variables

        /// <summary>
        /// Keys taken from the last ViewOrderParamters passed to Refresh; every load reads them, so
        /// they must be set before GetDeliveryDetails starts.
        /// </summary>
        private string _accountingCompanyId;
        private string _orderNumber;
        private string _supplierId;

        private SupplierViewModel _companyInfo;
        private OrderInvoiceDeliveryDetail _invoiceDeliveryDetail;
        private OrderDeliveryDetailsViewModel _deliveryCompanyDetails;
        private List<OrderDeliveryDetailsViewModel> _deliveryHistory;
        private OrderPickUpFromDetails _pickupCompanyDetails;
        private int? _remainingDeliveryDays;

        /// <summary>
        /// Set only by GetDeliveryToInformation, and ClearDeliveryDetails does not reset it, so it
        /// keeps the previous order's value until a new deliver-to result arrives.
        /// </summary>
        private bool _isExpectedOrderStatus;
        private RelayCommand _copyCommand;

        #endregion private variables

        #region public properties

        // Supplier information
        public SupplierViewModel CompanyInfo
        {
            get => _companyInfo;
            set => Set(() => CompanyInfo, ref _companyInfo, value);
        }

        // Order summary information
        public OrderInvoiceDeliveryDetail InvoiceDeliveryDetail
        {
            get => _invoiceDeliveryDetail;
            set => Set(() => InvoiceDeliveryDetail, ref _invoiceDeliveryDetail, value);
        }

        public OrderDeliveryDetailsViewModel DeliveryCompanyDetails
        {
            get => _deliveryCompanyDetails;
            set => Set(() => DeliveryCompanyDetails, ref _deliveryCompanyDetails, value);
        }

        public List<OrderDeliveryDetailsViewModel> DeliveryHistory
        {
            get => _deliveryHistory;
            set => Set(() => DeliveryHistory, ref _deliveryHistory, value);
        }

        public OrderPickUpFromDetails PickupCompanyDetails
        {
            get => _pickupCompanyDetails;
            set => Set(() => PickupCompanyDetails, ref _pickupCompanyDetails, value);
        }

        public int? RemainingDeliveryDays
        {
            get => _remainingDeliveryDays;
            set => Set(() => RemainingDeliveryDays, ref _remainingDeliveryDays, value);
        }

        public bool IsExpectedOrderStatus
        {
            get => _isExpectedOrderStatus;
            set => Set(() => IsExpectedOrderStatus, ref _isExpectedOrderStatus, value);
        }

        /// <summary>
        /// Created on first read and reused afterwards; running it copies the deliver-to details to
        /// the clipboard.
        /// </summary>
        public RelayCommand CopyCommand => _copyCommand ?? (_copyCommand = new RelayCommand(() => CopyDeliveryDetail()));

        #endregion public properties

        /// <summary>
        /// Statuses that count as expected, both for the current status and, for a cancelled or
        /// closed order, for the previous status; Authorised is tested next to this list in
        /// GetDeliveryToInformation.
        /// </summary>
        private List<PurchaseOrderStatus> _expectedStatusList = new List<PurchaseOrderStatus>() { PurchaseOrderStatus.Sent, PurchaseOrderStatus.Submitted, PurchaseOrderStatus.Approved, PurchaseOrderStatus.Unapproved };

        #region constructor & deconstructor

        /// <summary>
        /// Only passes the navigation context, the tab key "DELIVERY" and the dirty-tab flag to the
        /// base; no data is loaded until Refresh is called.
        /// </summary>
        public ViewOrderDeliveryTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty) : base(navigtionContext, "DELIVERY", canChangeTabOnDirty, false)
        {
        }

        // this ctor is used 4 design mode only
        public ViewOrderDeliveryTabViewModel() : base(NavigationContext.DesignContext(), "DELIVERY", false)
        {
            // Sample numbers for the designer preview; some feed more than one field, e.g.
            // deliveryCost (150) fills both DeliveryCost and TotalCubicMeters.
            int deliveryCost = 150;
            int orderAmount = 400;
            int outstandingDeliveryCost = 100;
            int outstandingOrderAmount = 200;
            int outstandingTotalAmount = 300;
            int weight = 5;

            // Sample data is built only when the designer reports design mode; otherwise this
            // constructor leaves every property null.
            if (IsInDesignMode)
            {
                // Supplier information
                CompanyInfo = new SupplierViewModel(new CompanyInfoDetail { CmpName = "Supplier 1", CmpAddr = "Address", CmpTown = "Glasgow", CmpPostCode = "G1 1ZA", CmpTelephone = "0100 000 0001", CmpFax = "0100 000 0002", CmpWww = "www.supplier.example", CmpBelvito = true, CntId = "CND" }, NavigationContext.DesignContext(), true, true);

                // Order details
                DeliveryCompanyDetails = new OrderDeliveryDetailsViewModel(new OrderDeliveryDetails
                {
                    PortName = "Rio",
                    Country = "Brazil",
                    DefaultCurrency = "US",
                    IsBELVITO = true,
                    Telephone = "0100 000 0001",
                    CompanyType = CompanyTypeEnum.Port,
                    CompanyName = "XYZ",
                    Address = "Address",
                    Town = "Glasgow",
                    State = "London",
                    PostalCode = "G1 1ZA",
                    Fax = "0100 000 0002",
                    Email = "contact@example.com"
                }, NavigationContext.DesignContext());

                // Order summary information
                InvoiceDeliveryDetail = new OrderInvoiceDeliveryDetail
                {
                    AccountId = "840500",
                    AccountingCompanyId = "3487",
                    TotalOrderBaseAmount = 200,
                    BaseOrderAmount = 200,
                    CurrencyId = "USD",
                    DeliveryCost = deliveryCost,
                    DeliveryDate = DateTime.Now,
                    DeliveryDays = 4,
                    ExpectedDeliveryDate = DateTime.Now,
                    NumberOfPieces = 5,
                    OrderAmount = orderAmount,
                    OrderAuthorisedDate = DateTime.Now,
                    OrderConfirmedDate = DateTime.Now,
                    OrderDate = DateTime.Now,
                    OrderExpectedOnPort = "Uran",
                    OrderNumber = "90172",
                    OrderReceivedDate = DateTime.Now,
                    OrderReceivedOnPort = "Uran",
                    OutstandingDeliveryCost = outstandingDeliveryCost,
                    OutstandingOrderAmount = outstandingOrderAmount,
                    OutstandingTotalAmount = outstandingTotalAmount,
                    RequisitionDate = DateTime.Now,
                    SupplierReferenceNumber = "JANE DOE",
                    WeightInKG = weight,
                    TotalCubicMeters = deliveryCost,
                    TransportMode = "Air"
                };

                // History Details
                DeliveryHistory = new List<OrderDeliveryDetailsViewModel>() { DeliveryCompanyDetails };
            }
        }

        #endregion constructor & deconstructor

        #region override/base methods

        /// <summary>
        /// Reloads the tab for the order described by the parameter.
        /// </summary>
        public override void Refresh(object parameter)
        {
            // Clearing comes first so the previous order's data is not shown while the new calls
            // run; if the parameter is not a ViewOrderParamters, the tab stays empty and the
            // stored keys keep their old values.
            ClearDeliveryDetails();

            if (parameter is ViewOrderParamters viewOrderParameter)
            {
                _accountingCompanyId = viewOrderParameter.AccountingCompanyId;
                _orderNumber = viewOrderParameter.OrderNumber;
                _supplierId = viewOrderParameter.SupplierId;

                // The returned task is kept in a local and not awaited, so Refresh returns at once
                // and the properties fill in as each call completes.
                var t = GetDeliveryDetails();
            }
        }

        /// <summary>
        /// Async method to get the delivery details of the order
        /// </summary>
        /// <returns></returns>
        private async Task GetDeliveryDetails()
        {
            // Raises the busy state before any call starts; the matching RemoveIsBusy is in the
            // finally below.
            AddIsBusy();

            // The previous token is released before a new one is created, so this run's five calls
            // share a token separate from any earlier run's.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            // The five loads run together and all share one token. Each one catches
            // OperationCanceledException and assigns only a non-null result, so a cancelled or
            // empty load leaves its property as ClearDeliveryDetails left it. Any other exception
            // faults the WhenAll, and RemoveIsBusy still runs so the busy count is lowered.
            try
            {
                await Task.WhenAll(GetOrderDeliveryDetails(token), GetSupplierInformation(token), GetDeliveryToInformation(token), GetDeliveryHistoryDetails(token), GetPickupFromDetails(token));
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Loads where the order is picked up from; unlike the order-summary and deliver-to loads,
        /// it sends the request even when the order number or accounting company id is blank.
        /// </summary>
        private async Task GetPickupFromDetails(CancellationToken token)
        {
            OrderPickUpFromDetails pickupFromDetails = null;
            try
            {
                pickupFromDetails = await VMService.DataService.PurchasingDataserviceAPI.GetPickUpFromDetailsByOrder(new GetPickUpFromDetailsByOrderRequest
                {
                    AccountingCompanyId = _accountingCompanyId,
                    OrderNumber = _orderNumber
                }, token);
            }
            catch (OperationCanceledException) { } // this is not an error

            // A null result, from a cancelled call or an empty reply, leaves PickupCompanyDetails
            // as Refresh cleared it.
            if (pickupFromDetails != null)
            {
                PickupCompanyDetails = pickupFromDetails;
            }
        }

        /// <summary>
        /// Loads the order's past delivery addresses and wraps each row in its own view model.
        /// </summary>
        private async Task GetDeliveryHistoryDetails(CancellationToken token)
        {
            List<OrderDeliveryDetails> deliveryHistory = null;

            try
            {
                deliveryHistory = await VMService.DataService.PurchasingDataserviceAPI.GetOrderDeliveryHistory(new GetOrderDeliveryHistoryRequest
                {
                    AccountingCompanyId = _accountingCompanyId,
                    OrderNumber = _orderNumber
                }, token);
            }
            catch (OperationCanceledException) { } // this is not an error
            // The old history is cleared only after the request has finished, even if it was
            // cancelled. When no rows come back, an empty list stays assigned.
            ClearDeliveryHistory();

            // Because of the Any check, an empty reply keeps whatever ClearDeliveryHistory left,
            // and Last below is never called on an empty list.
            if (deliveryHistory != null && deliveryHistory.Any())
            {
                // Rows keep the order in which the service returned them; with three rows, only
                // the third is flagged as the last index.
                DeliveryHistory = new List<OrderDeliveryDetailsViewModel>(deliveryHistory.Select(x => new OrderDeliveryDetailsViewModel(x, NavigationContext)));

                //Set last history index
                DeliveryHistory.Last().IsLastIndex = true;
            }
        }

        /// <summary>
        /// Loads the current deliver-to company; it is skipped when the order number or accounting
        /// company id is blank, so the property stays null.
        /// </summary>
        private async Task GetDeliveryToInformation(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_orderNumber) && !string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                OrderDeliveryDetails delieveryToInformation = null;
                try
                {
                    delieveryToInformation = await VMService.DataService.PurchasingDataserviceAPI.GetCurrentOrderDeliveryDetail(new GetCurrentOrderDeliveryDetailRequest
                    {
                        AccountingCompanyId = _accountingCompanyId,
                        OrderNumber = _orderNumber,
                    }, token);
                }
                catch (OperationCanceledException) { } // this is not an error

                if (delieveryToInformation != null)
                {
                    DeliveryCompanyDetails = new OrderDeliveryDetailsViewModel(delieveryToInformation, NavigationContext);

                    // True when the current status is Sent, Submitted, Approved, Unapproved or
                    // Authorised, or when it is Cancelled or Closed and the previous status was
                    // one of those five. For example, Cancelled after Sent gives true, and
                    // Cancelled after Cancelled gives false.
                    IsExpectedOrderStatus = DeliveryCompanyDetails != null &&
                                            (((DeliveryCompanyDetails.OrderStatus == PurchaseOrderStatus.Cancelled ||
                                               DeliveryCompanyDetails.OrderStatus == PurchaseOrderStatus.Closed) &&
                                              (_expectedStatusList.Any(x => x == DeliveryCompanyDetails.OrderPreviousStatus) ||
                                               DeliveryCompanyDetails.OrderPreviousStatus == PurchaseOrderStatus.Authorised)) ||
                                             _expectedStatusList.Any(x => x == DeliveryCompanyDetails.OrderStatus) ||
                                             DeliveryCompanyDetails.OrderStatus == PurchaseOrderStatus.Authorised);
                }
            }
        }

        

        // Method to get supplier information
        private async Task GetSupplierInformation(CancellationToken token)
        {
            // Skipped when no supplier id is known; CompanyInfo then keeps the view model it
            // already held, because ClearDeliveryDetails only cleans it up.
            if (!string.IsNullOrWhiteSpace(_supplierId))
            {
                // The request is a CompanyInfoDetail that carries only the supplier id.
                CompanyInfoDetail request = new CompanyInfoDetail
                {
                    CmpId = _supplierId
                };

                CompanyInfoDetail supplierDetails = null;
                try
                {
                    supplierDetails = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierDetailById(request, token);
                }
                catch (OperationCanceledException)
                { }

                if (supplierDetails != null)
                {
                    // A new view model replaces the old one instead of the old one being updated.
                    CompanyInfo = new SupplierViewModel(supplierDetails, NavigationContext, true, true);
                }
            }
        }

        // Method to get Order delevery information
        private async Task GetOrderDeliveryDetails(CancellationToken token)
        {
            // Both keys are required; if either is blank, no call is made and
            // InvoiceDeliveryDetail stays null.
            if (!string.IsNullOrWhiteSpace(_orderNumber) && !string.IsNullOrWhiteSpace(_accountingCompanyId))
            {
                OrderInvoiceDeliveryDetail orderDelieveryDetails = null;

                try
                {
                    orderDelieveryDetails = await VMService.DataService.PurchasingDataserviceAPI.GetOrderInvoiceDeliveryDetail(new GetOrderInvoiceDeliveryDetailRequest
                    {
                        AccountingCompanyId = _accountingCompanyId,
                        OrderNumber = _orderNumber
                    }, token);
                }
                catch (OperationCanceledException) { } // this is not an error

                if (orderDelieveryDetails != null)
                {
                    InvoiceDeliveryDetail = orderDelieveryDetails;
                }
            }
        }

        // Method to copy Address
        private void CopyDeliveryDetail()
        {
            // Builds the address text part by part, adding each part only when it has content and
            // putting a line break before each new line.
            string sCopy = "";

            if (DeliveryCompanyDetails != null)
            {
                // The port name comes from the view model itself, while the other parts are read
                // from its Entity; the null-conditional checks make a missing Entity simply drop
                // those parts.
                sCopy += !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.PortName) ? "Port " + DeliveryCompanyDetails.PortName : "";
                sCopy += DeliveryCompanyDetails.Entity?.CompanyType != null ? System.Environment.NewLine + DeliveryCompanyDetails.Entity.CompanyType.Value.ToString() : "";
                sCopy += !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.Entity?.CompanyName) ? System.Environment.NewLine + DeliveryCompanyDetails.Entity.CompanyName : "";
                // Tabs and line breaks inside the address are removed so that the whole address
                // sits on one line of the copy.
                sCopy += !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.Entity?.Address) ? System.Environment.NewLine + Regex.Replace(DeliveryCompanyDetails.Entity.Address, @"\t|\n|\r", "") : "";
                // Town, state and postal code share one line, started here if any of them is
                // present; e.g. Town "Glasgow" and PostalCode "G1 1ZA" with no state give "Glasgow
                // G1 1ZA".
                sCopy += !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.Entity?.Town) || !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.Entity?.State) || !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.Entity?.PostalCode) ? System.Environment.NewLine : "";
                sCopy += !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.Entity?.Town) ? DeliveryCompanyDetails.Entity.Town + " " : "";
                sCopy += !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.Entity?.State) ? DeliveryCompanyDetails.Entity.State + " " : "";
                sCopy += !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.Entity?.PostalCode) ? DeliveryCompanyDetails.Entity.PostalCode : "";
                sCopy += !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.Entity?.Telephone) ? System.Environment.NewLine + "Telephone " + DeliveryCompanyDetails.Entity.Telephone : "";
                sCopy += !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.Entity?.Fax) ? System.Environment.NewLine + "Fax " + DeliveryCompanyDetails.Entity.Fax : "";
                sCopy += !string.IsNullOrWhiteSpace(DeliveryCompanyDetails.Entity?.Email) ? System.Environment.NewLine + "Email " + DeliveryCompanyDetails.Entity.Email : "";
            }

            // When nothing was collected, including when there are no deliver-to details, the
            // clipboard is left unchanged.
            if (!string.IsNullOrWhiteSpace(sCopy))
                System.Windows.Clipboard.SetText(sCopy);
        }

        /// <summary>
        /// Clears the loaded details, then drops the history list and the supplier view model
        /// entirely before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            ClearDeliveryDetails();

            // ClearDeliveryDetails leaves an empty history list and a cleaned-up CompanyInfo in
            // place; setting both to null here means a later ClearDeliveryHistory has no list to
            // clear.
            if (DeliveryHistory != null)
            {
                DeliveryHistory = null;
            }

            if (CompanyInfo != null)
            {
                CompanyInfo = null;
            }
            base.Cleanup();
        }

        #endregion override/base methods

        #region private methods

        /// <summary>
        /// Resets the tab before a reload or cleanup: history items and CompanyInfo are cleaned up,
        /// and the deliver-to, pick-up and order summary properties are set to null, while
        /// CompanyInfo itself stays assigned.
        /// </summary>
        private void ClearDeliveryDetails()
        {
            ClearDeliveryHistory();

            if (DeliveryCompanyDetails != null)
            {
                DeliveryCompanyDetails = null;
            }

            PickupCompanyDetails = null;
            InvoiceDeliveryDetail = null;

            if (CompanyInfo != null)
            {
                CompanyInfo.Cleanup();
            }
        }

        /// <summary>
        /// Does nothing while DeliveryHistory is null, so after Cleanup the history stays null
        /// until a load with rows assigns a new list.
        /// </summary>
        private void ClearDeliveryHistory()
        {
            if (DeliveryHistory != null)
            {
                // ToList takes a snapshot before calling Cleanup on each item, and the list is
                // cleared afterwards. A new empty list is assigned so that a change notification
                // is raised.
                DeliveryHistory.ToList().ForEach(x => x.Cleanup());
                DeliveryHistory.Clear();
                DeliveryHistory = new List<OrderDeliveryDetailsViewModel>();
            }
        }

        #endregion private methods
    }
}
