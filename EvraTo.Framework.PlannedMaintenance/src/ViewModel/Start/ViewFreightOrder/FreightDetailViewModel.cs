/*
 * Loads and shows one freight order. RefreshAsync reads the order number, accounting company and
 * vessel id from a navigation dictionary, then runs four loads at once: the vessel's next
 * position, the order header, the account code description and the vessel header. InitialiseTab
 * runs only after all four finish, because it reads their results to build the shared
 * ViewOrderParamters and the seven tabs. The summary tab gets RaiseChanges as a callback so it can
 * switch to the memo or cargo tab, which is why those two tabs are also kept in fields. Each load
 * raises and lowers the busy count as a pair, and Cleanup tears down every child view model held
 * here.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using static EvraTo.Framework.PlannedMaintenance.ViewModel.Data.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewFreightOrder
{
    public class FreightDetailViewModel : Common.ViewModel.BaseNavigationViewModel
    {
        #region Private Varaibles

        /// <summary>
        /// Navigation arguments from the last RefreshAsync, kept so that Cleanup can clear them.
        /// </summary>
        private Dictionary<string, object> _parameters;
        private string _accountingCompanyId;
        private string _freightOrderNumber;
        private string _vesselId;
        /// <summary>
        /// Whether the memo tab should start selected. It comes from the optional OpenMemoTab key
        /// and is applied in InitialiseTab.
        /// </summary>
        private bool _isOpenMemoTab;
        /// <summary>
        /// These two tabs are held outside Items so that RaiseChanges can select them and Cleanup
        /// can release them.
        /// </summary>
        private FreightOrderMemoViewModel _memoTab;
        private FreightOrderCargoViewModel _cargoTab;
        private TabCollectionViewModel _items; 
        private VesselPostionViewModel _vesselNextPosition;
        private OrderPreviewViewModel _orderHeaderDetail;
        private string _accountCodeDescription;
        /// <summary>
        /// Values shared by all tabs through Items.Refresh. A new instance is built on each
        /// InitialiseTab.
        /// </summary>
        private ViewOrderParamters _parameter;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        #endregion

        #region Constructor

        public FreightDetailViewModel() : base("Freight Order Details", "Freight Order Details", new ResourceIcon("OrdersGeometry"))
        {
            // In design mode the view gets three tabs and fixed sample values to draw. At run time
            // the constructor leaves Items and Parameter null until RefreshAsync.
            if (IsInDesignMode)
            {
                var context = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                Items = new TabCollectionViewModel(context, true, new TabItemViewModel[] {
                                                                                                new FreightOrderSummaryViewModel(),
                                                                                                _cargoTab = new FreightOrderCargoViewModel(),
                                                                                                _memoTab = new FreightOrderMemoViewModel(),
                });

                Parameter = new ViewOrderParamters
                {
                    AccountingCompanyId = "3584",
                    DateRequested = DateTime.Now,
                    OrderId = "00454",
                    Title = "Screw bolts",
                    OrderPriority = PurchaseOrderPriority.Medium,
                    OrderStatus = PurchaseOrderStatus.ApprovalProcess,
                    SystemAreaHierarchyList = new List<ComponentHierarchyResponseViewModel>() {
                                                                                                        new ComponentHierarchyResponseViewModel() { Name = "Engine"},
                                                                                                        new ComponentHierarchyResponseViewModel() { Name = "Engine"}
                                                                                                    },
                    OrderNumber = "00457",
                    VesselName = "Sea Harmony",
                    AccountId = "0001",
                    AccountCodeDescription = "Description",

                };
            }
        }
        #endregion

        #region Public Properties

        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            private set
            {
                Set(() => Items, ref _items, value);
            }
        }
        public VesselPostionViewModel VesselNextPosition
        {
            get
            {
                return _vesselNextPosition;
            }
            set
            {
                Set(() => VesselNextPosition, ref _vesselNextPosition, value);
            }
        }        
        public OrderPreviewViewModel OrderHeaderDetail
        {
            get
            {
                return _orderHeaderDetail;
            }
            set
            {
                Set(() => OrderHeaderDetail, ref _orderHeaderDetail, value);
            }
        }
        public string AccountCodeDescription
        {
            get
            {
                return _accountCodeDescription;
            }
            set
            {
                Set(() => AccountCodeDescription, ref _accountCodeDescription, value);
            }
        }
        public ViewOrderParamters Parameter
        {
            get
            {
                return _parameter;
            }
            set
            {
                Set(() => Parameter, ref _parameter, value);
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return _vesselHeaderDetail;
            }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        #endregion


        public async override Task RefreshAsync(object parameter)
        {
            _parameters = parameter as Dictionary<string, object>;
            if (parameter != null)
            {
                // The keys FreightOrderNumber, AccountingCompanyId and VesselId are read with the
                // indexer, so each must be present or a KeyNotFoundException is thrown.
                // OpenMemoTab is optional and defaults to false; any value Convert.ToBoolean
                // accepts works, e.g. the string "true".
                _freightOrderNumber = _parameters["FreightOrderNumber"] as string;
                _accountingCompanyId = _parameters["AccountingCompanyId"] as string;
                _vesselId = _parameters["VesselId"] as string;
                _isOpenMemoTab = _parameters.ContainsKey("OpenMemoTab") ? Convert.ToBoolean(_parameters["OpenMemoTab"]) : false;

                // Cancels the token a previous refresh created before making a new one. Loads
                // started for an earlier order then stop instead of overwriting this order's
                // results.
                ReleaseCurrentCancelationToken();
                var currentToken = CreateCurrentCancelationToken();

                // The four loads run together and are awaited as a group. A cancelled load still
                // completes normally because each one catches OperationCanceledException. Any
                // other exception surfaces here, and InitialiseTab is then skipped.
                await Task.WhenAll(
                    GetVesselNextPosition(_vesselId, currentToken),
                    GetVesselOrderHeaderDetail(_accountingCompanyId, _freightOrderNumber, currentToken),
                    GetAccountCodeDescription(_accountingCompanyId, _freightOrderNumber, currentToken),
                    GetVesselHeaderDetail(_vesselId, currentToken)
                    );

                // Runs last because it reads OrderHeaderDetail and VesselHeaderDetail, which the
                // loads above have just set.
                InitialiseTab(_freightOrderNumber, _accountingCompanyId);
            }
        }

        private void InitialiseTab(string freightOrderNumber, string coyId)
        {
            // OrderHeaderDetail cannot be null here, since GetVesselOrderHeaderDetail falls back
            // to an empty view model. The vessel name is guarded because VesselDetail may be
            // missing. DateRequested is today's date with the time part removed.
            Parameter = new ViewOrderParamters
            {
                ParentId = ID,
                VesselId = _vesselId,
                OrderNumber = _freightOrderNumber,
                AccountingCompanyId = _accountingCompanyId,
                Title = OrderHeaderDetail.OrderTitle,
                VesselName = VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Name : null,
                DateRequested = DateTime.Now.Date,
                OrderStatus = OrderHeaderDetail.OrderStatus,
                OrderPriority = OrderHeaderDetail.OrderPriority,
                OrderType = OrderHeaderDetail.OrderType,
                OrderStage = OrderHeaderDetail.OrderStage
            };

            // Tab order is summary, freight details, cargo, delivery, memo, attachments, logs.
            // Only the summary tab receives RaiseChanges, and only the delivery tab receives the
            // supplier id from the order header.
            Items = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[] {
                                                                                                new FreightOrderSummaryViewModel(NavigationContext, freightOrderNumber, coyId, RaiseChanges),
                                                                                                new FreightOrderFreightDetailsTabViewModel(NavigationContext, freightOrderNumber, coyId),
                                                                                                _cargoTab = new FreightOrderCargoViewModel(NavigationContext, freightOrderNumber, coyId),
                                                                                                new FreightOrderDeliveryTabViewModel(NavigationContext, freightOrderNumber, coyId, OrderHeaderDetail.SupplierId),
                                                                                                _memoTab = new FreightOrderMemoViewModel(NavigationContext, freightOrderNumber, coyId),
                                                                                                new FreightOrderAttachmentsTabViewModel(NavigationContext, _freightOrderNumber, coyId),
                                                                                                new FreightOrderLogsTabViewModel(NavigationContext, freightOrderNumber, coyId),
            });
            // The memo tab starts selected only when OpenMemoTab was true, so a caller can open
            // the order directly on its memos.
            if (_memoTab != null)
            {
                _memoTab.IsSelected = _isOpenMemoTab;
            }


            // Passes the shared parameters to the tab collection once every tab exists.
            Items.Refresh(Parameter);
        }
        
        /// <summary>
        /// Releases the previous position view model before a new one is loaded, so repeated
        /// refreshes don't keep old ones alive.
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
        /// Callback handed to the summary tab. Memos and Cargo select the matching tab, and any
        /// other value is ignored. It relies on InitialiseTab having already set both tab fields.
        /// </summary>
        private void RaiseChanges(VesselOrderTabs selectedTab)
        {
            if (selectedTab == VesselOrderTabs.Memos)
            {
                _memoTab.IsSelected = true;
            }
            else if (selectedTab == VesselOrderTabs.Cargo)
            {
                _cargoTab.IsSelected = true;
            }
        }

        private async Task GetVesselNextPosition(string vesselId, CancellationToken token)
        {
            VesselPosition vesselNextPosition = null;

            AddIsBusy();

            Reset();

            try
            {
                // Requests the vessel's current positions and keeps the one with the earliest
                // DateOfArrival. An empty result gives null.
                vesselNextPosition = (await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { vesselId }, token))
                                             .OrderBy(x => x.DateOfArrival)
                                             .FirstOrDefault();
            }
            catch (OperationCanceledException)
            {
                // We ok 
            }
            finally
            {
                RemoveIsBusy();
            }

            // A found position is wrapped directly. When nothing came back or the load was
            // cancelled, a placeholder is built from the vessel id alone, and its name is null on
            // that branch.
            VesselNextPosition = vesselNextPosition != null ? new VesselPostionViewModel(vesselNextPosition, NavigationContext) : new VesselPostionViewModel(NavigationContext, vesselId, vesselNextPosition?.VesName);
        }

        private async Task GetVesselOrderHeaderDetail(string coyId, string orderNumber, CancellationToken token)
        {
            OrderPreview orderHeaderDetail = null;

            AddIsBusy();

            try
            {
                orderHeaderDetail = await VMService.DataService.PurchasingDataserviceAPI.GetOrdersByAccountingCompanyIdAndOrderNumber(new GetOrdersByAccountingCompanyIdAndOrderNumberRequest() { AccountingCompanyId = coyId, OrderNumber = orderNumber }, token);
            }
            catch (OperationCanceledException)
            {
                // We ok 
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null or cancelled result still yields an empty view model, so InitialiseTab can
            // read OrderTitle, OrderStatus and the other fields without a null check.
            if (orderHeaderDetail != null)
            {
                OrderHeaderDetail = new OrderPreviewViewModel(orderHeaderDetail, NavigationContext);
            }
            else
            {
                OrderHeaderDetail = new OrderPreviewViewModel(NavigationContext);
            }
        }

        private async Task GetAccountCodeDescription(string coyId, string orderNumber, CancellationToken token)
        {
            AddIsBusy();

            try
            {
                // If the call is cancelled, the property keeps its previous value rather than
                // being cleared.
                AccountCodeDescription = await VMService.DataService.PurchasingDataserviceAPI.GetOrderAccountCodeDescription(new GetOrderAccountCodeDescriptionRequest { AcocuntingCompanyId = coyId, OrderNumber = orderNumber }, token);
            }
            catch (OperationCanceledException)
            {
                // We ok 
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId, CancellationToken cancelToken)
        {

            // The vessel header view model is created once and reused on later refreshes; only its
            // VesselId changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            // This method does not take the token, so this load is not cancelled with the others.
            // RemoveIsBusy runs in finally, so an exception here still lowers the busy count.
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// True only when the current parameters carry a non-blank vessel name, which InitialiseTab
        /// fills from the vessel header.
        /// </summary>
        bool CanNavigateVessel()
        {
            return Parameter != null && !string.IsNullOrWhiteSpace(Parameter.VesselName);
        }

        /// <summary>
        /// Tears down the tabs, position, order header, parameters, vessel header and the two tab
        /// fields, dropping each reference. It then clears the navigation dictionary before the
        /// base class runs its own cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            if (OrderHeaderDetail != null)
            {
                OrderHeaderDetail.Cleanup();
                OrderHeaderDetail = null;
            }
            if (Parameter != null)
            {
                Parameter.Cleanup();
                Parameter = null;
            }
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
            if (_memoTab != null)
            {
                _memoTab.Cleanup();
                _memoTab = null;
            }

            if (_cargoTab != null)
            {
                _cargoTab.Cleanup();
                _cargoTab = null;
            }

            if (_parameters != null)
            {
                _parameters.Clear();
                _parameters = null;
            }

            base.Cleanup();
        }
    }
}
