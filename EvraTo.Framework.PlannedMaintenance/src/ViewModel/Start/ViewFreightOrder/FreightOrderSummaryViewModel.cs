/*
 * Drives the summary tab of a freight order: Refresh records the order stage flags and starts
 * GetDetail, which swaps in a fresh cancellation token, copies the order status, loads order
 * details, cargo and delivery data in parallel, and then refreshes the supplier wrapper with the
 * same token. The visibility properties are all derived from that copied status, so it must be set
 * before the loads read them. Each load brackets its work with AddIsBusy and RemoveIsBusy so the
 * busy state covers all parallel calls. A separate command fetches the supplier's rating breakdown
 * and computes its average, and Cleanup releases every child view model before the base class.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using PurchaseOrderType = EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

#endregion

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewFreightOrder
{
    public class FreightOrderSummaryViewModel : TabItemViewModel<ViewOrderParamters>
    {
        #region Variables
        /// <summary>
        /// Statuses that make IsExpectedOrderStatus true, either as the order's current status or
        /// as the previous status of a reverted or cargo-accepted order.
        /// </summary>
        protected List<PurchaseOrderStatus> _expectedStatusList = new List<PurchaseOrderStatus>()
                                                              {
                                                                  PurchaseOrderStatus.Inmarket,
                                                                  PurchaseOrderStatus.Inpurchase,
                                                                  PurchaseOrderStatus.Enquiry,
                                                                  PurchaseOrderStatus.Quoted
                                                              };

        /// <summary>
        /// Callback supplied by the owner; ShowTab forwards the chosen tab to it, and Cleanup
        /// clears it.
        /// </summary>
        private Action<VesselOrderTabs> _raiseCommandChanges;
        private ViewOrderParamters _paramter;
        /// <summary>
        /// Copied from the parameters on each load; null means no status is known, which hides
        /// cargo, deliveries and the freight company but keeps lines visible.
        /// </summary>
        private PurchaseOrderStatus? _status;
        private PurchaseOrderStage _orderStage;
        private string _freightOrderNumber;
        private string _coyId;
        private SummaryPurchaseOrderDetailsViewModel _orderDetail;
        private SummaryPurchaseOrderFreightCargoViewModel _cargoDetail;
        private SummaryFreightCompanyDetailWrapper _supplier;
        private OrderPickUpFromDetails _pickUpFromDetail;
        private PurchaseOrderSummaryDeliveryDetail _deliveryDetail;
        private bool _isFreightOrderStage;
        private bool _isPurchaseOrderStage;
        private bool _isOrderIssued;
        private bool _isExpectedOrderStatus;

        #endregion
        #region Constructor
        /// <summary>
        /// No data is loaded here; the tab stays empty until Refresh is called with parameters.
        /// </summary>
        public FreightOrderSummaryViewModel(INavigationContext context, string freightOrderNumber, string coyId, Action<VesselOrderTabs> raiseCommandChanges)
            : base(context, "SUMMARY", true)
        {
            _raiseCommandChanges = raiseCommandChanges;
            _freightOrderNumber = freightOrderNumber;
            _supplier = new SummaryFreightCompanyDetailWrapper(context);
            _coyId = coyId;
        }

        /// <summary>
        /// Parameterless constructor for the designer: it fills sample values only when
        /// IsInDesignMode is true, otherwise every detail, including Supplier, stays null.
        /// </summary>
        public FreightOrderSummaryViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "SUMMARY", true)
        {
            int totalBaseAmount = 110;
            int weight = 1;
            if (IsInDesignMode)
            {
                OrderDetail = new SummaryPurchaseOrderDetailsViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                OrderDetail.AttachmentCount = 5;
                OrderDetail.MemoCount = 2;
                OrderDetail.ExpectedDate = DateTime.Now;
                OrderDetail.PortName = "Mumbai";
                Parameter = new ViewOrderParamters();
                Parameter.OrderType = PurchaseOrderType.Freight;
                Parameter.OrderPriority = PurchaseOrderPriority.Emergency;
                RaisePropertyChanged(() => IsCargoVisible);
                CargoDetail = new SummaryPurchaseOrderFreightCargoViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                CargoDetail.TotalBaseAmount = totalBaseAmount;
                CargoDetail.TotalWeight = weight;
                CargoDetail.TotalPieces = 5;
                CargoDetail.TotalCBM = 2.5M;
                _supplier = new SummaryFreightCompanyDetailWrapper(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
                RaisePropertyChanged(() => Supplier.IsVisible);
            }
        }
        #endregion
        #region Public Properties
        public SummaryPurchaseOrderDetailsViewModel OrderDetail
        {
            get { return _orderDetail; }
            set { Set(() => OrderDetail, ref _orderDetail, value); }
        }
        public SummaryPurchaseOrderFreightCargoViewModel CargoDetail
        {
            get { return _cargoDetail; }
            set { Set(() => CargoDetail, ref _cargoDetail, value); }
        }
        /// <summary>
        /// Read-only because the wrapper is created once in the constructor and refreshed in place
        /// rather than replaced.
        /// </summary>
        public SummaryFreightCompanyDetailWrapper Supplier
        {
            get { return _supplier; }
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
       
        /// <summary>
        /// True when no status is known or the status is anything except Closed, e.g. null gives
        /// true and Closed gives false.
        /// </summary>
        public bool AreLinesVisible
        {
            get { return (!_status.HasValue || _status.Value != PurchaseOrderStatus.Closed); }
        }

        /// <summary>
        /// Closed is listed on its own but also passes the exclusion test, so the result is true
        /// for any known status except Cancelled, Rejected, Completed and Released; e.g. Quoted
        /// gives true, Cancelled false, null false.
        /// </summary>
        public bool IsFreightCompanyVisible
        {
            get
            {
                return _status.HasValue && (_status.Value == PurchaseOrderStatus.Closed || (_status.Value != PurchaseOrderStatus.Cancelled && _status.Value != PurchaseOrderStatus.Rejected && _status.Value != PurchaseOrderStatus.Completed && _status.Value != PurchaseOrderStatus.Released));
            }
        }

        public bool IsCargoVisible
        {
            // Only a Closed order shows cargo, and GetCargoDetail skips its request in every other
            // case.
            get { return _status.HasValue && _status.Value == PurchaseOrderStatus.Closed; }
        }

        public bool IsDeliveriesVisible
        {
            // Same exclusions as IsFreightCompanyVisible plus AwaitingCI, and null also gives
            // false; GetDeliveriesDetail uses it to decide whether to call the service.
            get { return (_status.HasValue && _status.Value != PurchaseOrderStatus.Cancelled && _status.Value != PurchaseOrderStatus.Rejected && _status.Value != PurchaseOrderStatus.Completed && _status.Value != PurchaseOrderStatus.Released && _status.Value != PurchaseOrderStatus.AwaitingCI); }
        }


        public bool IsFreightOrderStage
        {
            get { return _isFreightOrderStage; }
            set { Set(() => IsFreightOrderStage, ref _isFreightOrderStage, value); }
        }

        public bool IsPurchaseOrderStage
        {
            get { return _isPurchaseOrderStage; }
            set { Set(() => IsPurchaseOrderStage, ref _isPurchaseOrderStage, value); }
        }

        public bool IsOrderIssued
        {
            get { return _isOrderIssued; }
            set { Set(() => IsOrderIssued, ref _isOrderIssued, value); }
        }
        public bool IsExpectedOrderStatus
        {
            get { return _isExpectedOrderStatus; }
            set { Set(() => IsExpectedOrderStatus, ref _isExpectedOrderStatus, value); }
        }

        public bool IsOverdue
        {
            // Compares against the local clock at the time of reading, so the value can change
            // without any new data; it is raised again only after deliveries load.
            get { return DeliveryDetail != null && DeliveryDetail.ExpectedDate.HasValue && DeliveryDetail.ExpectedDate.Value < DateTime.Now; }
        }

        /// <summary>
        /// Memos and Cargo always return the fixed values held in the private fields at the end of
        /// the class.
        /// </summary>
        public VesselOrderTabs Memos
        {
            get
            {
                return _memos;
            }
        }

        public VesselOrderTabs Cargo
        {
            get
            {
                return _cargo;
            }
        }
        #endregion
        #region Commands
        /// <summary>
        /// Both commands are created lazily on first access and dropped again in Cleanup.
        /// </summary>
        public RelayCommand GetRatingsBreakdownCommand => _getRatingsBreakdownCommand ?? (_getRatingsBreakdownCommand = new RelayCommand(GetRatingsBreakdown));
        private RelayCommand _getRatingsBreakdownCommand;
       
        public RelayCommand<VesselOrderTabs> SelectedTabCommand => _selectedTabCommand ?? (_selectedTabCommand = new RelayCommand<VesselOrderTabs>(ShowTab));
        private RelayCommand<VesselOrderTabs> _selectedTabCommand;

        #endregion   
        #region Public Methods

        public override void Refresh(ViewOrderParamters parameter)
        {
            _paramter = parameter;
            if (_paramter != null)
            {
                // The two stage flags are exclusive, while IsOrderIssued is true for either stage;
                // any other stage clears all three.
                IsFreightOrderStage = _paramter.OrderStage == PurchaseOrderStage.ArrangeFreight;
                IsPurchaseOrderStage = _paramter.OrderStage == PurchaseOrderStage.MakePurchase;
                IsOrderIssued = (_paramter.OrderStage == PurchaseOrderStage.MakePurchase || _paramter.OrderStage == PurchaseOrderStage.ArrangeFreight);
                _orderStage = _paramter.OrderStage;
                // The task is started and not awaited, so Refresh returns at once and the loaded
                // data reaches the view through property-change notifications; a null parameter
                // leaves all previous data in place.
                var getDetails = GetDetail(_paramter);
            }
        }

        private async Task GetDetail(ViewOrderParamters parameter)
        {
            // The previous token is released and a new one created before any load starts, so the
            // three loads and the supplier refresh all share one token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Must come before the loads, because GetCargoDetail and GetDeliveriesDetail read
            // IsCargoVisible and IsDeliveriesVisible, which depend on this status.
            _status = parameter.OrderStatus;
            await Task.WhenAll(GetOrderDetail(token), GetCargoDetail(token), GetDeliveriesDetail(token));
            // Runs only after all three loads have finished, passing the same status and token.
            if (Supplier != null)
            {
                await Supplier.Refresh(_coyId, _freightOrderNumber, _status, token);
            }
        }

        private async Task GetOrderDetail(CancellationToken token)
        {
            AddIsBusy();
            RaisePropertyChanged(() => AreLinesVisible);
            // Without both a company id and an order number no request is made and OrderDetail is
            // cleared.
            if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_freightOrderNumber))
            {
                SummaryPurchaseOrderDetails entity = null;
                try
                {
                    entity = await VMService.DataService.PurchasingDataserviceAPI.GetSummaryPoDetails(new GetSummaryPoDetailsRequest()
                    {
                        AccountingCompanyId = _coyId,
                        OrderNumber = _freightOrderNumber
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                // If the request is cancelled, entity stays null and the view model is still built
                // from that null entity.
                OrderDetail = new SummaryPurchaseOrderDetailsViewModel(entity, NavigationContext);
            }
            else
            {
                OrderDetail = null;
            }
            RemoveIsBusy();
        }
        private async Task GetCargoDetail(CancellationToken token)
        {
            AddIsBusy();
            RaisePropertyChanged(() => IsCargoVisible);
            // IsCargoVisible is checked here as well, so cargo is fetched only for Closed orders;
            // every other status clears CargoDetail.
            if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_freightOrderNumber) && IsCargoVisible)
            {
                SummaryPurchaseOrderFreightCargo entity = null;
                try
                {
                    entity = await VMService.DataService.PurchasingDataserviceAPI.GetSummaryPoFreightCargo(new GetSummaryPoFreightCargoRequest()
                    {
                        AccountingCompanyId = _coyId,
                        OrderNo = _freightOrderNumber
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                CargoDetail = new SummaryPurchaseOrderFreightCargoViewModel(entity, NavigationContext);
            }
            else
            {
                CargoDetail = null;
            }
            RemoveIsBusy();
        }

        private async Task GetDeliveriesDetail(CancellationToken token)
        {
            AddIsBusy();

            if (!string.IsNullOrWhiteSpace(_coyId) && !string.IsNullOrWhiteSpace(_freightOrderNumber) && IsDeliveriesVisible)
            {
                try
                {
                    // Pick-up details exist only in the ArrangeFreight stage; other stages clear
                    // them before the delivery request.
                    if (_orderStage == PurchaseOrderStage.ArrangeFreight)
                    {
                        PickUpFromDetail = await VMService.DataService.PurchasingDataserviceAPI.GetPickUpFromDetailsByOrder(new GetPickUpFromDetailsByOrderRequest()
                        {
                            AccountingCompanyId = _coyId,
                            OrderNumber = _freightOrderNumber
                        }, token);
                    }
                    else
                    {
                        PickUpFromDetail = null;
                    }
                    // If cancellation hits the first request, this one never runs and both
                    // PickUpFromDetail and DeliveryDetail keep whatever they held before.
                    DeliveryDetail = await VMService.DataService.PurchasingDataserviceAPI.GetPOSummaryDeliveryDetail(new GetPOSummaryDeliveryDetail()
                    {
                        AccountingCompanyId = _coyId,
                        OrderNumber = _freightOrderNumber
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
            }
            else
            {
                DeliveryDetail = null;
            }
            // Raised explicitly because IsDeliveriesVisible and IsOverdue have no setters and
            // change only with the status or DeliveryDetail.
            RaisePropertyChanged(() => DeliveryDetail);
            RaisePropertyChanged(() => IsDeliveriesVisible);
            RaisePropertyChanged(() => IsOverdue);
            // Reads statuses from DeliveryDetail, not _status. Examples: Revert with previous
            // status Quoted gives true, CargoAccepted with previous Completed gives false,
            // Inmarket or Closed gives true, and a null DeliveryDetail gives false.
            IsExpectedOrderStatus = DeliveryDetail != null && (((DeliveryDetail.OrderStatus == PurchaseOrderStatus.Revert || DeliveryDetail.OrderStatus == PurchaseOrderStatus.CargoAccepted) &&
                                       (_expectedStatusList.Any(x => x == DeliveryDetail.OrderPreviousStatus) || DeliveryDetail.OrderPreviousStatus == PurchaseOrderStatus.Closed)) ||
                                       _expectedStatusList.Any(x => x == DeliveryDetail.OrderStatus) ||
                                       DeliveryDetail.OrderStatus == PurchaseOrderStatus.Closed);
            RemoveIsBusy();
        }

        private void GetRatingsBreakdown()
        {
            // Starts the fetch without awaiting it, so the command returns before the ratings
            // arrive.
            var getRatings=GetRatingsBreakdownDetails();
        }

        private async Task GetRatingsBreakdownDetails()
        {
            if (Supplier != null)
            {
                AddIsBusy();
                 // Falls back to string.Empty when the supplier's company details are not loaded
                 // yet.
                 var CmpId = (Supplier != null && Supplier.Details != null && Supplier.Details.CompanyDetails != null) ? Supplier.Details.CompanyDetails.CompanyId : string.Empty;
                // A default token can never be cancelled, so this request is not tied to the tab's
                // load token and is not stopped by a later Refresh.
                CancellationToken token = default(CancellationToken);
                try
                {
                    Supplier.RatingsBreakdown = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierRatingBreakdown(CmpId,token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // The busy count is dropped in finally so it stays balanced even if the
                    // request throws.
                    RemoveIsBusy();
                }
                // A null breakdown, including after a cancelled request, sets the average to 0.
                if (Supplier.RatingsBreakdown == null)
                {
                    Supplier.AverageRating = 0;
                }
                else
                {
                    // Weighted mean over one to four stars; e.g. OneStar 1, TwoStar 0, ThreeStar
                    // 1, FourStar 1 gives 8 / 3 = 2.67, rounded to 2.7. With no responses the
                    // average is 0, so the division by zero is never reached.
                    double scoretotal=Supplier.RatingsBreakdown.OneStar +(Supplier.RatingsBreakdown.TwoStar*2)+(Supplier.RatingsBreakdown.ThreeStar*3)+(Supplier.RatingsBreakdown.FourStar*4);
                    double responsetotal = Supplier.RatingsBreakdown.OneStar + Supplier.RatingsBreakdown.TwoStar + Supplier.RatingsBreakdown.ThreeStar + Supplier.RatingsBreakdown.FourStar;
                    Supplier.AverageRating = responsetotal > 0 ? Math.Round(scoretotal / responsetotal, 1) : 0;
                }
            }
        }

        private void ShowTab(VesselOrderTabs selectedTab)
        {
            // With no callback, for example after Cleanup, selecting a tab does nothing.
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges(selectedTab);
            }
        }

        /// <summary>
        /// Each child view model is cleaned up before its reference is cleared, and base.Cleanup
        /// runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (OrderDetail != null)
            {
                OrderDetail.Cleanup();
                OrderDetail = null;
            }
            if (CargoDetail != null)
            {
                CargoDetail.Cleanup();
                CargoDetail = null;
            }
            if (_supplier != null)
            {
                _supplier.Cleanup();
                _supplier = null;
            }
            if (PickUpFromDetail != null)
            {
                PickUpFromDetail = null;
            }
            if (DeliveryDetail != null)
            {
                DeliveryDetail = null;
            }
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges = null;
            }
            if (_expectedStatusList != null)
            {
                _expectedStatusList.Clear();
                _expectedStatusList = null;
            }
            if (_getRatingsBreakdownCommand != null)
            {
                _getRatingsBreakdownCommand = null;
            }
            if (_selectedTabCommand != null)
            {
                _selectedTabCommand = null;
            }
            base.Cleanup();
        }
        #endregion
        #region Private Properties

        VesselOrderTabs _memos = VesselOrderTabs.Memos;
        VesselOrderTabs _cargo = VesselOrderTabs.Cargo;
        #endregion
    }
}
