/*
 * Builds a step-by-step progress timeline for one purchase order from data fetched through the
 * purchasing data service. Refresh copies the order's status, stage, company id and number into
 * private fields, which later steps read. It then loads tracker details, then delivery history,
 * then checks for pending authorisation, and only then builds the list of OrderStatus stages. That
 * order matters: delivery history reads OrderTrackerData.OrderDate, and the authorisation flag is
 * copied into the Authorised stage. SetData numbers the stages, and SetCurrentStage marks each one
 * as complete, in progress or not started relative to the current stage.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using PurchaseOrderStatus = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderStatus;

namespace EvraTo.Framework.Common.Module.ViewModel.PurchaseOrderTracker
{
    /// <summary>
    /// Holds one order's timeline at a time; each Refresh clears the previous order's stages and
    /// detail before loading the next.
    /// </summary>
    public class CommonOrderTrackingDetailViewModel : BaseViewModel
    {
        #region Private Properties

        /// <summary>
        /// Private mutable of Order Details
        /// </summary>
        private OrderTrackerDetailViewModel _orderTrackerData;

        /// <summary>
        /// Private mutable of List of OrderTracks
        /// </summary>
        private SpecialisedObservableCollection<OrderStatus> _orderTrackList;

        /// <summary>
        /// Private mutable of OrderStatus
        /// </summary>
        private PurchaseOrderStatus? _orderStatus;

        /// <summary>
        /// Private mutable of OrderStage
        /// </summary>
        private PurchaseOrderStage _orderStage;

        /// <summary>
        /// Order Delivery History
        /// </summary>
        private List<OrderDeliveryDetailsViewModel> _deliveryHistory;
        
        /// <summary>
        /// Private Mutable of Account Company Id
        /// </summary>
        private string _accountingCompanyId;

        /// <summary>
        /// Private Mutable of Order Number
        /// </summary>
        private string _orderNumber;
        #endregion

        #region Public
        /// <summary>
        /// Public Order Details property
        /// </summary>
        public OrderTrackerDetailViewModel OrderTrackerData
        {
            get
            {
                return _orderTrackerData;
            }

            set
            {
                // Assigns through the base class Set helper rather than writing the field, so
                // change notification for the new detail object is handled there.
                Set(() => OrderTrackerData, ref _orderTrackerData, value);
            }
        }

        /// <summary>
        /// Public list of OrderTracks
        /// </summary>
        public SpecialisedObservableCollection<OrderStatus> OrderTrackList
        {
            get
            {
                return _orderTrackList;
            }

            set
            {
                Set(() => OrderTrackList, ref _orderTrackList, value);
            }
        }

        /// <summary>
        /// Value for Order Authorisation Pending
        /// </summary>
        private bool _isOrderAuthorisationPending = false;
        #endregion

        #region "Constructor"
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        public CommonOrderTrackingDetailViewModel(INavigationContext context) : base(context)
        {
            // Created once here so SetData always has a collection to add to; ResetProperties
            // empties this same instance, and only Cleanup sets it to null.
            OrderTrackList = new SpecialisedObservableCollection<OrderStatus>();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Runs before the references are dropped so the stage list is cleaned and emptied and
            // the detail view model gets its own Cleanup while still reachable.
            ResetProperties();
            OrderTrackerData = null;
            OrderTrackList = null;
            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// With a null order only the reset happens, leaving an empty timeline; the status, stage,
        /// company id and number fields then keep the values from the previous call.
        /// </summary>
        public async Task Refresh(OrderPreviewViewModel order, CancellationToken token)
        {
            ResetProperties();

            if (order != null)
            {
                _orderStatus = order.OrderStatus;
                _orderStage = order.OrderStage;
                _accountingCompanyId = order.AccountingCompanyId;
                _orderNumber = order.OrderNumber;

                // Raised only after _orderStage is assigned, because IsVisible is computed from
                // that field and has no setter of its own.
                RaisePropertyChanged(() => IsVisible);
                // Both service calls need a non-blank company id and order number, and nothing is
                // loaded for a soft-deleted order. When skipped, OrderTrackerData stays null after
                // ResetProperties and no stage list is built.
                if (!string.IsNullOrWhiteSpace(order.AccountingCompanyId) && !string.IsNullOrWhiteSpace(order.OrderNumber) && IsVisible)
                {
                    // Must finish first: it always leaves OrderTrackerData non-null when it
                    // returns normally, and GetDeliveryHistory dereferences it.
                    await GetVesselOrderTracker(order.AccountingCompanyId, order.OrderNumber, token);
                    await GetDeliveryHistory(order.AccountingCompanyId, order.OrderNumber, token);
                }

                // This check runs whether or not the two loads ran; if they were skipped,
                // OrderTrackerData is still null and SetupOrderTrackerDetail builds nothing.
                if (_orderStage == PurchaseOrderStage.Authorisation || _orderStage == PurchaseOrderStage.Delivery)
                {
                    // Awaited before SetupOrderTrackerDetail because the resulting flag is copied
                    // into the Authorised stage's IsAuthOrdTrack.
                    await CheckOrderAuthorisationPending(token);
                }
                else
                {
                    // Cleared explicitly so a flag set for an earlier order in one of those stages
                    // does not carry over to this one.
                    _isOrderAuthorisationPending = false;
                }
                // Builds the stage list from whatever was loaded above; it does nothing when
                // OrderTrackerData is null.
                SetupOrderTrackerDetail();
            }
        }

        /// <summary>
        /// Sets _isOrderAuthorisationPending from the service result; on blank ids or cancellation
        /// the flag keeps whatever value it had before the call.
        /// </summary>
        private async Task CheckOrderAuthorisationPending(CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_accountingCompanyId) && !string.IsNullOrWhiteSpace(_orderNumber))
            {
                // Paired with RemoveIsBusy in the finally block, so the busy count is restored
                // even when the call is cancelled or throws.
                AddIsBusy();
                try
                {
                    PendingOrderAuthorisationDetail CurrentPendingOrderAuthorisationDetail = await
                        VMService.DataService.PurchasingDataserviceAPI.CheckOrderAuthorisationPending(
                            new CheckOrderAuthorisationPendingRequest()
                            {
                                AccountingCompanyId = _accountingCompanyId,
                                OrderNumber = _orderNumber
                            }, token);

                    // True when the stage is Authorisation or Delivery, a detail came back, and
                    // either any of the three boolean flags is set or
                    // IsProformaAuthorisationProcessed is non-null, whatever its value. Example:
                    // all three flags false and the proforma value false still gives true, because
                    // only its presence is tested; a null detail gives false.
                    bool isAuthbuttonVisible = ((_orderStage == PurchaseOrderStage.Authorisation || _orderStage == PurchaseOrderStage.Delivery) && CurrentPendingOrderAuthorisationDetail != null &&
                                            (((CurrentPendingOrderAuthorisationDetail.IsOrderAuthorisationProcessed || CurrentPendingOrderAuthorisationDetail.IsClientAuthorisationRequired ||
                                            CurrentPendingOrderAuthorisationDetail.IsClientAuthorisationProcessed) ||
                                            CurrentPendingOrderAuthorisationDetail.IsProformaAuthorisationProcessed != null)));
                    if (isAuthbuttonVisible)
                    {
                        _isOrderAuthorisationPending = true;
                    }
                    else
                    {
                        _isOrderAuthorisationPending = false;
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Any exception other than cancellation still propagates after this runs.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Set the progress
        /// </summary>
        /// <param name="statisticCollection">statisticCollection of type List<OrderStatus></param>
        /// <param name="currentStats">currentStats</param>
        public void SetData(List<OrderStatus> statisticCollection, string currentStats)
        {
            // Walks the stages in list order. Example: three stages get AlterationCount 0, 1, 0
            // and StatusNumber 1, 2, 3, replacing any StatusNumber set when the stage was built.
            bool isEven = false;
            int statusNumber = 1;
            foreach (OrderStatus orderStatus in statisticCollection)
            {
                orderStatus.AlterationCount = isEven ? 1 : 0;
                orderStatus.StatusNumber = statusNumber++;
                // Appends without clearing, so it relies on ResetProperties having emptied the
                // collection first; a second call without a reset would duplicate the stages.
                OrderTrackList.Add(orderStatus);
                isEven = !isEven;
            }

            // Runs only after every stage is in the list, because marking depends on each stage's
            // position relative to the current one.
            SetCurrentStage(currentStats);
        }

        /// <summary>
        /// Set the current order progress stage
        /// </summary>
        /// <param name="currentStats">currentStats of type string</param>
        private void SetCurrentStage(string currentStats)
        {
            // When no stage carries a date, the current stage is null and every TrackerStatus is
            // left at its default.
            if (!string.IsNullOrWhiteSpace(currentStats))
            {
                if (OrderTrackList != null && OrderTrackList.Any())
                {
                    bool isTrackerInProgress = false;

                    // Marks stages by position. Example: stages A, B, C, D with current C give A
                    // and B Complete, C InProgress and D NotStarted. Matching is by the Status
                    // description text, so every stage sharing that text is marked InProgress, and
                    // non-matching stages after the first match are NotStarted.
                    foreach (var track in OrderTrackList)
                    {
                        if (track.Status != currentStats)
                        {
                            if (isTrackerInProgress)
                            {
                                track.TrackerStatus = TrackerStatus.NotStarted;
                            }
                            else
                            {
                                track.TrackerStatus = TrackerStatus.Complete;
                            }
                        }
                        else
                        {
                            track.TrackerStatus = TrackerStatus.InProgress;
                            isTrackerInProgress = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get order detail
        /// </summary>
        /// <param name="accountingCompanyId">accounting company id of type string</param>
        /// <param name="orderNumber">order number of type string</param>
        /// <returns>Task</returns>
        private async Task GetVesselOrderTracker(string accountingCompanyId, string orderNumber, CancellationToken token)
        {
            // Stays null if the request is cancelled, which leads to the empty view model below
            // instead of a failure.
            Contracts.Custom.PlannedMaintenance.OrderTrackerDetail response = null;

            AddIsBusy();

            try
            {
                // Cancellation is swallowed. Any other exception propagates after RemoveIsBusy,
                // leaving OrderTrackerData null and skipping the rest of Refresh.
                response = await VMService.DataService.PurchasingDataserviceAPI.GetOrderTrackerDetail(new GetOrderTrackerDetailRequest()
                {
                    CoyId = accountingCompanyId,
                    OrderNumber = orderNumber
                }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // Either branch assigns a non-null OrderTrackerData, which GetDeliveryHistory and
            // SetupOrderTrackerDetail rely on.
            if (response != null)
            {
                OrderTrackerData = new OrderTrackerDetailViewModel(response, NavigationContext);
            }
            else
            {
                OrderTrackerData = new OrderTrackerDetailViewModel(NavigationContext);
            }
        }

        /// <summary>
        /// Get order delivery history
        /// </summary>
        /// <param name="accountingCompanyId">accounting company id of type string</param>
        /// <param name="orderNumber">order number of type string</param>
        /// <param name="cancelToken">cancel token of type CancellationToken</param>
        /// <returns>Task</returns>
        private async Task GetDeliveryHistory(string accountingCompanyId, string orderNumber, CancellationToken cancelToken)
        {
            // History is fetched only when an order date exists, matching the branch of
            // SetupOrderTrackerDetail that reads _deliveryHistory.
            if (OrderTrackerData.OrderDate != null)
            {
                List<OrderDeliveryDetails> deliveryHistory = null;

                try
                {
                    deliveryHistory = await VMService.DataService.PurchasingDataserviceAPI.GetOrderDeliveryHistory(new GetOrderDeliveryHistoryRequest()
                    {
                        AccountingCompanyId = accountingCompanyId,
                        OrderNumber = orderNumber
                    }, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }

                // Runs even when the fetch was cancelled or returned nothing, so old entries are
                // cleaned and removed rather than shown for this order; the cleared list instance
                // is kept.
                CleanUpDeliveryHistory();

                if (deliveryHistory != null && deliveryHistory.Any())
                {
                    // Builds one view model per record, in the order the service returned them.
                    _deliveryHistory = new List<OrderDeliveryDetailsViewModel>(deliveryHistory.Select(x => new OrderDeliveryDetailsViewModel(x, NavigationContext)));
                    // Marks the final entry; this is reached only when Any() confirmed the list is
                    // non-empty.
                    _deliveryHistory.Last().IsLastIndex = true;
                }
            }
        }

        /// <summary>
        /// Setup order tracker detail
        /// </summary>
        private void SetupOrderTrackerDetail()
        {
            if (OrderTrackerData != null)
            {
                // The order in which stages are added becomes their display order and their
                // StatusNumber sequence in SetData. A cancelled order shows no Requested date, so
                // that stage cannot become current.
                List<OrderStatus> lstStatus = new List<OrderStatus>();

                //create order
                lstStatus.Add(new OrderStatus(NavigationContext)
                {
                    Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.Created),
                    StatusDate = OrderTrackerData.CreatedDate,
                    StatusBy = OrderTrackerData.CreatedBy,
                    StatusByLabel = !string.IsNullOrWhiteSpace(OrderTrackerData.CreatedBy) ? "By " : "",
                    StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.Created)),
                    LabelVisible = ((OrderTrackerData.CreatedDate.HasValue) || (!string.IsNullOrWhiteSpace(OrderTrackerData.CreatedBy)))
                });

                //create request
                lstStatus.Add(new OrderStatus(NavigationContext)
                {
                    Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.Requested),
                    StatusDate = _orderStatus == PurchaseOrderStatus.Cancelled ? null : OrderTrackerData.RequestedDate,
                    StatusBy = OrderTrackerData.RequestedBy,
                    StatusByLabel = !string.IsNullOrWhiteSpace(OrderTrackerData.RequestedBy) ? "By " : "",
                    StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.Requested)),
                    LabelVisible = ((_orderStatus == PurchaseOrderStatus.Cancelled ? null : OrderTrackerData.RequestedDate) != null || (!string.IsNullOrWhiteSpace(OrderTrackerData.RequestedBy)))
                });

                //convert to enquiry
                lstStatus.Add(new OrderStatus(NavigationContext)
                {
                    Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.ConvertToEnquiry),
                    StatusDate = OrderTrackerData.ConvertToEnquiryDate,
                    StatusBy = OrderTrackerData.ConvertToEnquiryBy,
                    StatusByLabel = !string.IsNullOrWhiteSpace(OrderTrackerData.ConvertToEnquiryBy) ? "By " : "",
                    StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.ConvertToEnquiry)),
                    LabelVisible = (OrderTrackerData.ConvertToEnquiryDate != null) || (!string.IsNullOrWhiteSpace(OrderTrackerData.ConvertToEnquiryBy))
                });
                //enquiry progress
                lstStatus.Add(new OrderStatus(NavigationContext)
                {
                    Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.EnquiryInProgress),
                    StatusDate = OrderTrackerData.EnquiryInProgressDate,
                    StatusBy = OrderTrackerData.EnquiryInProgressBy,
                    StatusByLabel = !string.IsNullOrWhiteSpace(OrderTrackerData.EnquiryInProgressBy) ? "By " : "",
                    StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.EnquiryInProgress)),
                    LabelVisible = (OrderTrackerData.EnquiryInProgressDate != null) || (!string.IsNullOrWhiteSpace(OrderTrackerData.EnquiryInProgressBy))
                });

                //Quote Available
                lstStatus.Add(new OrderStatus(NavigationContext)
                {
                    Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.QuoteAvailable),
                    StatusDate = OrderTrackerData.QuoteAvailableDate,
                    StatusBy = OrderTrackerData.QuoteAvailableBy,
                    StatusByLabel = !string.IsNullOrWhiteSpace(OrderTrackerData.QuoteAvailableBy) ? "By " : "",
                    StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.QuoteAvailable)),
                    LabelVisible = (OrderTrackerData.QuoteAvailableDate != null) || (!string.IsNullOrWhiteSpace(OrderTrackerData.QuoteAvailableBy))
                });

                //authorisation
                lstStatus.Add(new OrderStatus(NavigationContext)
                {
                    Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.Authorised),
                    StatusDate = OrderTrackerData.AuthoriseDate,
                    StatusBy = OrderTrackerData.AuthoriseBy,
                    StatusByLabel = !string.IsNullOrWhiteSpace(OrderTrackerData.AuthoriseBy) ? "By " : "",
                    StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.Authorised)),
                    LabelVisible = (OrderTrackerData.AuthoriseDate != null) || (!string.IsNullOrWhiteSpace(OrderTrackerData.AuthoriseBy)),
                    IsAuthOrdTrack = _isOrderAuthorisationPending
                });

                //order items
                if (OrderTrackerData.OrderDate == null)
                {
                    // Placeholder stages with no date or author, so they can never be picked as
                    // the current stage.
                    lstStatus.Add(new OrderStatus(NavigationContext)
                    {
                        Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.Ordered),
                        StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.Ordered))
                    });

                    //expected delivery
                    lstStatus.Add(new OrderStatus(NavigationContext)
                    {
                        Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.ExpectedDelivery),
                        StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.ExpectedDelivery))
                    });
                }
                else
                {
                    //Order
                    lstStatus.Add(new OrderStatus(NavigationContext)
                    {
                        Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.Ordered),
                        StatusDate = OrderTrackerData.OrderDate,
                        StatusBy = OrderTrackerData.OrderedBy,
                        StatusByLabel = !string.IsNullOrWhiteSpace(OrderTrackerData.OrderedBy) ? "By " : "",
                        StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.Ordered)),
                        LabelVisible = (OrderTrackerData.OrderDate != null) || (!string.IsNullOrWhiteSpace(OrderTrackerData.OrderedBy)),

                    });

                    //expected delivery
                    if (_deliveryHistory != null)
                    {
                        // One stage per delivery record. Example: no received date but an expected
                        // date gives that expected date with the label "Expected Date"; a received
                        // date, when present, takes precedence.
                        foreach (OrderDeliveryDetailsViewModel delivery in _deliveryHistory)
                        {
                            // StatusNumber = 1 marks these delivery rows so the current-stage
                            // query below skips them; SetData renumbers them afterwards.
                            lstStatus.Add(new OrderStatus(NavigationContext)
                            {
                                Status = delivery.CompanyType != null ? EnumsHelper.GetDescription(delivery.CompanyType.Value) : "",
                                StatusBy = !string.IsNullOrWhiteSpace(delivery.CompanyName) ? delivery.CompanyName : "",
                                StatusDate = delivery.ReceivedDate != null ? delivery.ReceivedDate : delivery.ExpectedDate,
                                StatusDateLabel = (delivery.ReceivedDate != null ? "Received Date" : (delivery.ExpectedDate != null ? "Expected Date" : "")),
                                StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.ExpectedDelivery)),
                                SubStatus = delivery,
                                StatusNumber = 1,
                                LabelVisible = ((delivery.ReceivedDate != null ? delivery.ReceivedDate : delivery.ExpectedDate) != null) || (!string.IsNullOrWhiteSpace(delivery.CompanyName))
                            });
                        }
                    }

                    //due for delivery
                    lstStatus.Add(new OrderStatus(NavigationContext)
                    {
                        Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.ExpectedDelivery),
                        StatusDate = OrderTrackerData.DueForDeliveryDate,
                        StatusBy = OrderTrackerData.ExpectedDeliveryBy,
                        StatusByLabel = !string.IsNullOrWhiteSpace(OrderTrackerData.ExpectedDeliveryBy) ? "By " : "",
                        StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.ExpectedDelivery)),
                        LabelVisible = (OrderTrackerData.DueForDeliveryDate != null) || (!string.IsNullOrWhiteSpace(OrderTrackerData.ExpectedDeliveryBy)),
                    });
                }

                // For RepairsReceived, a PartiallyReceived stage dated with ReceivedDate takes the
                // place of the Closed stage; the inner status test is always true in this branch.
                if (_orderStatus == PurchaseOrderStatus.RepairsReceived)
                {
                    lstStatus.Add(new OrderStatus(NavigationContext)
                    {
                        Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.PartiallyReceived),
                        StatusDate = _orderStatus == PurchaseOrderStatus.RepairsReceived ? OrderTrackerData.ReceivedDate : null,
                        StatusBy = OrderTrackerData.ClosedBy,
                        StatusByLabel = !string.IsNullOrWhiteSpace(OrderTrackerData.ClosedBy) ? "By " : "",
                        StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.PartiallyReceived)),
                        LabelVisible = (_orderStatus == PurchaseOrderStatus.RepairsReceived ? OrderTrackerData.ReceivedDate : null) != null || (!string.IsNullOrWhiteSpace(OrderTrackerData.ClosedBy))
                    });
                }
                else
                {
                    // The Closed stage carries ReceivedDate only when the status is Closed;
                    // otherwise it has no date and cannot be the current stage.
                    lstStatus.Add(new OrderStatus(NavigationContext)
                    {
                        Status = EnumsHelper.GetDescription(Data.Enumerations.OrderTracker.Closed),
                        StatusDate = _orderStatus == PurchaseOrderStatus.Closed ? OrderTrackerData.ReceivedDate : null,
                        StatusBy = OrderTrackerData.ClosedBy,
                        StatusByLabel = !string.IsNullOrWhiteSpace(OrderTrackerData.ClosedBy) ? "By " : "",
                        StagePriority = Convert.ToInt32(EnumsHelper.GetKeyValue(Data.Enumerations.OrderTracker.Closed)),
                        LabelVisible = (_orderStatus == PurchaseOrderStatus.Closed ? OrderTrackerData.ReceivedDate : null) != null || (!string.IsNullOrWhiteSpace(OrderTrackerData.ClosedBy))
                    });
                }
                // The current stage's text is computed before SetData runs, while the delivery
                // rows still carry StatusNumber 1, so they are excluded. Among the remaining
                // stages that have a date, the one with the highest StagePriority wins; on a tie
                // the first one added wins, since OrderByDescending keeps the original order.
                // Example: Created, Requested and Authorised dated and nothing later gives
                // whichever of those has the highest priority.
                SetData(lstStatus, lstStatus.Where(z => z.StatusDate != null && z.StatusNumber != 1).OrderByDescending(x => x.StagePriority).Select(y => y.Status).FirstOrDefault());
            }
        }

        /// <summary>
        /// Used internally to clean up and clear the properties
        /// </summary>
        private void ResetProperties()
        {
            // Empties the collection in place rather than replacing it, after calling the
            // collection's Cleanup.
            if (OrderTrackList != null)
            {
                OrderTrackList.Cleanup();
                OrderTrackList.Clear();
            }

            // Set to null through the property so bindings are notified. The order fields and
            // _deliveryHistory are not reset here; Refresh overwrites the fields, and
            // GetDeliveryHistory clears the history.
            if (OrderTrackerData != null)
            {
                OrderTrackerData.Cleanup();
                OrderTrackerData = null;
            }
        }

        /// <summary>
        /// Cleanup the appropriate delivery history
        /// </summary>
        private void CleanUpDeliveryHistory()
        {
            // Null until the first history load has produced entries.
            if (_deliveryHistory != null)
            {
                // Each entry's Cleanup runs before the list drops its reference to it.
                _deliveryHistory.ForEach(x => x.Cleanup());
                _deliveryHistory.Clear();
            }
        }
        /// <summary>
        /// Derived from _orderStage with no setter, so Refresh raises its change notification by
        /// hand after assigning the stage.
        /// </summary>
        public bool IsVisible
        {
            get { return _orderStage != PurchaseOrderStage.SoftDelete; }
        }

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            // Writes the same field Refresh fills and CheckOrderAuthorisationPending reads; a
            // notification is raised on every assignment, even when the value is unchanged.
            set
            {
                _accountingCompanyId = value;
                RaisePropertyChanged(() => AccountingCompanyId);
            }
        }

        public string OrderNumber
        {
            get { return _orderNumber; }
            // Shares its field with Refresh and CheckOrderAuthorisationPending. Refresh writes the
            // field directly, so assigning there raises no OrderNumber notification.
            set
            {
                _orderNumber = value;
                RaisePropertyChanged(() => OrderNumber);
            }
        }
    }
}
