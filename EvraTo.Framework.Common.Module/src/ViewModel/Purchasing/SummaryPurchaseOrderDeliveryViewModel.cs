/*
 * Loads and shows the delivery section of a purchase order summary for one order. Refresh stores
 * the order keys and status, fetches the pick-up details (receive stage only) and the delivery
 * detail in turn, then derives the display flags and receiving port from the result. It raises
 * notifications itself for IsVisible and IsOverdue, which are computed without setters, and for
 * the edit command, whose availability depends on the stored keys. Busy state is raised at the
 * start of Refresh and lowered on every exit path.
 */
using System.Diagnostics.CodeAnalysis;
using GalaSoft.MvvmLight.Command;
using System;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using System.Collections.Generic;

namespace EvraTo.Framework.Common.Module.ViewModel.Purchasing
{
    public class SummaryPurchaseOrderDeliveryViewModel : BaseViewModel
    {
        /// <summary>
        /// A null status makes IsVisible false, which stops Refresh from fetching anything.
        /// </summary>
        protected PurchaseOrderStatus? _orderStatus;
        string _accountingCompanyId;
        string _orderNumber;

        private OrderPickUpFromDetails _pickUpFromDetail;
        private PurchaseOrderSummaryDeliveryDetail _deliveryDetail;

        private bool _isExpectedOrderStatus;
        private bool _isOrderReadyExWorksStatus;
        private string _recPort;
        private RelayCommand _editDeliveryDetailCommand;

        /// <summary>
        /// False for no status and for enquiry, quotation-declined and cancelled orders; any other
        /// status shows the section.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return _orderStatus != null
                          && _orderStatus.Value != PurchaseOrderStatus.QuotationDecline
                          && _orderStatus.Value != PurchaseOrderStatus.CreateEnquiry
                          && _orderStatus.Value != PurchaseOrderStatus.SendEnquiry
                          && _orderStatus.Value != PurchaseOrderStatus.IncompleteEnquiry
                          && _orderStatus.Value != PurchaseOrderStatus.Cancelled
                          && _orderStatus.Value != PurchaseOrderStatus.CancelPO;
            }
        }


        public OrderPickUpFromDetails PickUpFromDetail
        {
            get { return _pickUpFromDetail; }
            set { Set(() => PickUpFromDetail, ref _pickUpFromDetail, value); }

        }

        public PurchaseOrderSummaryDeliveryDetail DeliveryDetail
        {
            get { return _deliveryDetail; }
            set { Set(() => DeliveryDetail, ref _deliveryDetail, value); }
        }

        public bool IsExpectedOrderStatus
        {
            get { return _isExpectedOrderStatus; }
            set { Set(() => IsExpectedOrderStatus, ref _isExpectedOrderStatus, value); }
        }

        /// <summary>
        /// Compares the expected date with the local current time; a detail with no expected date
        /// is never overdue.
        /// </summary>
        public bool IsOverdue
        {
            get
            {
                return DeliveryDetail != null && DeliveryDetail.ExpectedDate != null && DeliveryDetail.ExpectedDate.Value < DateTime.Now;
            }
        }

        public bool IsOrderReadyExWorksStatus
        {
            get { return _isOrderReadyExWorksStatus; }
            set { Set(() => IsOrderReadyExWorksStatus, ref _isOrderReadyExWorksStatus, value); }
        }

        public string RecPort
        {
            get { return _recPort; }
            set { Set(() => RecPort, ref _recPort, value); }
        }

        /// <summary>
        /// Statuses that count as expected either as the current status or as the status an on-hold
        /// or suspended order had before.
        /// </summary>
        protected List<PurchaseOrderStatus> _expectedStatusList = new List<PurchaseOrderStatus>()
        {
            PurchaseOrderStatus.PendingDelivery,
            PurchaseOrderStatus.PartialDelivery,
            PurchaseOrderStatus.Confirmed,
            PurchaseOrderStatus.ConfirmedDeviations
        };


        public RelayCommand EditDeliveryDetailCommand
        {
            get
            {
                // Created on first access and reused; its CanExecute reads the keys stored by
                // Refresh.
                return _editDeliveryDetailCommand ?? (
                        _editDeliveryDetailCommand = new RelayCommand(EditDeliveryDetail, CanEditDeliveryDetail));
            }
        }


        public SummaryPurchaseOrderDeliveryViewModel(INavigationContext context)
            : base(context)
        {
            if (IsInDesignMode)
            {
                // Sample keys and status so the designer shows a populated view; the returned task
                // is not awaited.
                Refresh("1001", "11111", PurchaseOrderStatus.Awaiting, PurchaseOrderStage.Delivery, CreateCurrentCancelationToken());
            }
        }

        public virtual async Task Refresh(string accountingCompanyId, string orderNumber, PurchaseOrderStatus? status, PurchaseOrderStage orderStage, CancellationToken token)
        {
            // Keys and status are stored before the visibility check, so the command and IsVisible
            // reflect this call even when nothing is fetched.
            _orderStatus = status;
            _accountingCompanyId = accountingCompanyId;
            _orderNumber = orderNumber;
            // To display the busy bar
            AddIsBusy();

            // Fetches only with both keys present and a visible status; otherwise DeliveryDetail
            // is cleared and PickUpFromDetail keeps its previous value.
            if (!string.IsNullOrWhiteSpace(accountingCompanyId) && !string.IsNullOrWhiteSpace(orderNumber) && IsVisible)
            {
                try
                {
                    if (orderStage == PurchaseOrderStage.Receive)
                    {
                        // Pick-up details are requested only at the receive stage and are cleared
                        // for every other stage.
                        PickUpFromDetail = await VMService.DataService.PurchasingDataserviceAPI.GetPickUpFromDetailsByOrder(
                            new EvraTo.Framework.Common.Model.Purchasing.GetPickUpFromDetailsByOrderRequest { AccountingCompanyId = accountingCompanyId, OrderNumber = orderNumber }, token);
                    }
                    else
                    {
                        PickUpFromDetail = null;
                    }
                    // Requested after the pick-up call completes, with the same keys and token.
                    DeliveryDetail = await VMService.DataService.PurchasingDataserviceAPI.GetPOSummaryDeliveryDetail(
                        new EvraTo.Framework.Common.Model.Purchasing.GetPOSummaryDeliveryDetail { AccountingCompanyId = accountingCompanyId, OrderNumber = orderNumber }, token);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                    // Any error other than cancellation lowers the busy count here and is
                    // rethrown, so the flags below are not recalculated.
                    RemoveIsBusy();
                    throw;
                }
            }
            else
            {
                DeliveryDetail = null;
            }

            // Raised unconditionally so bindings refresh even when the properties have no setter
            // or Set found no change.
            RaisePropertyChanged(() => DeliveryDetail);
            RaisePropertyChanged(() => IsVisible);
            RaisePropertyChanged(() => IsOverdue);
            EditDeliveryDetailCommand.RaiseCanExecuteChanged();

            // True when the order is in an expected status or PartialItem, or is on hold or
            // suspended after one of those: OnHold with previous status Confirmed gives true,
            // OnHold after Cancelled gives false, and no detail gives false.
            IsExpectedOrderStatus = (DeliveryDetail != null 
                                    && (((DeliveryDetail.OrderStatus == PurchaseOrderStatus.OnHold
                                          || DeliveryDetail.OrderStatus == PurchaseOrderStatus.Suspended)
                                        && (_expectedStatusList.Any(x => x == DeliveryDetail.OrderPreviousStatus)
                                            || DeliveryDetail.OrderPreviousStatus == PurchaseOrderStatus.PartialItem))
                                    || _expectedStatusList.Any(x => x == DeliveryDetail.OrderStatus)
                                    || DeliveryDetail.OrderStatus == PurchaseOrderStatus.PartialItem));

            IsOrderReadyExWorksStatus = (DeliveryDetail != null && DeliveryDetail.OrderStatus == PurchaseOrderStatus.ReadyforPickup);

            // Before receipt the order's port is shown, after receipt the receiving port; with no
            // detail the result is null.
            RecPort = DeliveryDetail == null || DeliveryDetail.ReceivedDate == null ? (DeliveryDetail == null ? null : DeliveryDetail.PortName) : DeliveryDetail.RecPortName;
            // Not reached if a request fails with anything other than cancellation; that case
            // lowers the busy count in its own catch block.
            RemoveIsBusy();
        }

        private bool CanEditDeliveryDetail()
        {
            // Depends only on both keys being non-blank, not on the order status.
            return !string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber);
        }

        private void EditDeliveryDetail()
        {
            // Checked again because Execute can be called without consulting CanExecute.
            if (CanEditDeliveryDetail())
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateEditDelivery(NavigationContext, _accountingCompanyId, _orderNumber, false);
            }
        }

        public override void Cleanup()
        {
            // Cleared through the setters so bound views are notified before teardown.
            if (PickUpFromDetail != null)
            {
                PickUpFromDetail = null;
            }

            if (DeliveryDetail != null)
            {
                DeliveryDetail = null;
            }

            if (_expectedStatusList != null)
            {
                _expectedStatusList.Clear();
                _expectedStatusList = null;
            }

            // Dropping the command means a later access of EditDeliveryDetailCommand builds a new
            // one.
            _editDeliveryDetailCommand = null;

            base.Cleanup();
        }
    }
}
