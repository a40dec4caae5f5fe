/*
 * Loads the purchase history for one component and shows it in a bound, filtered collection.
 * Refresh and the three relay commands all call GetOrderListing. That method builds a temporary
 * collection for the vessel, system area and component across every purchase order status, and
 * starts its refresh. Its completion handler first asks the core API whether the component has
 * children, then refills OrderList. It keeps only orders of the type chosen by IsSparesSearch and,
 * unless child components exist and are included, only orders for this component. Cleanup releases
 * and nulls OrderList.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.ViewModel.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;
using VesselOrderSearchResponseViewModel = EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class HdmPurchaseHistorySubTabViewModel : TabItemViewModel
    {
        #region Variables

        /// <summary>
        /// The three ids are copied from the shared details object in the constructor and used to
        /// build every request; _componentId also filters the results.
        /// </summary>
        string _vesselId;
        string _componentId;
        string _systemAreaId;
        /// <summary>
        /// True keeps vessel and hotel purchase orders, false keeps service orders; the constructor
        /// starts it at true.
        /// </summary>
        bool _isSparesSearch;
        /// <summary>
        /// Set by GetChildComponents on each load; child-component orders are shown only when this
        /// and _isChildIncluded are both true.
        /// </summary>
        bool _hasChildComponents;
        bool _isChildIncluded;

        #endregion

        #region Properties

        public bool IsSparesSearch
        {
            get
            {
                return _isSparesSearch;
            }
            set
            {
                Set(() => IsSparesSearch, ref _isSparesSearch, value);
            }
        }

        public bool HasChildComponents
        {
            get
            {
                return _hasChildComponents;
            }
            set
            {
                Set(() => HasChildComponents, ref _hasChildComponents, value);
            }
        }

        public bool IsChildIncluded
        {
            get
            {
                return _isChildIncluded;
            }
            set
            {
                Set(() => IsChildIncluded, ref _isChildIncluded, value);
            }
        }

        /// <summary>
        /// The collection the view binds to: created on first load, cleared and refilled in each
        /// completion handler, and nulled by Cleanup.
        /// </summary>
        PurchaseHistoryScrollCollection _orderList;
        public PurchaseHistoryScrollCollection OrderList
        {
            get
            {
                return _orderList;
            }
            set
            {
                Set(() => OrderList, ref _orderList, value);
            }
        }

        RelayCommand _searchBySparesCommand;
        public RelayCommand SearchBySparesCommand
        {
            get
            {
                if (_searchBySparesCommand == null)
                    _searchBySparesCommand = new RelayCommand(GetOrdersBySpares);

                return _searchBySparesCommand;
            }
        }

        RelayCommand _searchByServicesCommand;
        public RelayCommand SearchByServicesCommand
        {
            get
            {
                if (_searchByServicesCommand == null)
                    _searchByServicesCommand = new RelayCommand(GetOrdersByService);

                return _searchByServicesCommand;
            }
        }

        /// <summary>
        /// Reloads using the current IsSparesSearch and IsChildIncluded values without changing
        /// either.
        /// </summary>
        RelayCommand _searchIncludingChildCommand;
        public RelayCommand SearchIncludingChildCommand
        {
            get
            {
                if (_searchIncludingChildCommand == null)
                    _searchIncludingChildCommand = new RelayCommand(GetOrderListing);

                return _searchIncludingChildCommand;
            }
        }
        #endregion


        #region ctor

        /// <summary>
        /// The ids come from the shared component details, and the tab opens in spares mode.
        /// </summary>
        public HdmPurchaseHistorySubTabViewModel(INavigationContext context, HDMComponentDetailsViewModel sharedObject) : base(context, "PURCHASE  HISTORY", true, false)
        {
            _vesselId = sharedObject.VesId;
            _componentId = sharedObject.PtrId;
            _systemAreaId = sharedObject.PgrId;
            IsSparesSearch = true;

            Parameter = _componentId;
        }


        /// <summary>
        /// Design-time constructor; only in design mode does it get an empty OrderList to bind to.
        /// </summary>
        public HdmPurchaseHistorySubTabViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "PURCHASE HISTORY", false)
        {
            if (IsInDesignMode)
            {
                OrderList = new PurchaseHistoryScrollCollection();
            }
        }
        #endregion

        #region Methods
        #region Refresh
        public override void Refresh(object parameter)
        {
            GetOrderListing();

        }
        #endregion

        void GetOrderListing()
        {
            try
            {
                if (OrderList == null)
                {
                    OrderList = new PurchaseHistoryScrollCollection(NavigationContext);

                }

                // A new temporary collection is filled on each call, so OrderList keeps its old
                // rows until the new results are filtered in.
                PurchaseHistoryScrollCollection tempOrderList = new PurchaseHistoryScrollCollection(NavigationContext)
                {
                    VesselId = _vesselId,
                    SystemAreaId = _systemAreaId,
                    ComponentId = _componentId,
                    PurchaseOrderStatuses = new List<PurchaseOrderStatus>()
                };


                // Every PurchaseOrderStatus value is added, so the request is not narrowed by
                // status and filtering happens only on order type and component.
                foreach (PurchaseOrderStatus orderStatus in Enum.GetValues(typeof(PurchaseOrderStatus)))
                {
                    tempOrderList.PurchaseOrderStatuses.Add(orderStatus);
                }

                tempOrderList.Refresh();

                // The busy mark is removed only inside the completion handler, after the rows are
                // added.
                OrderList.AddIsBusy();

                tempOrderList.OnRefreshComplete += async () =>
                {
                    // The child check runs before filtering, so the HasChildComponents test below
                    // sees the result for this load.
                    await GetChildComponents();
                    // OrderList can be nulled by Cleanup before this handler runs, so nothing is
                    // touched then.
                    if (tempOrderList != null && OrderList != null)
                    {
                        OrderList.Clear();

                        List<VesselOrderSearchResponseViewModel> templist;

                        if (IsSparesSearch)
                        {
                            // For example, with IsSparesSearch true, a VesselPurchaseOrder and a
                            // VesselHotelPurchaseOrder are kept and a ServiceEngine order is
                            // dropped; false keeps only the ServiceEngine one.
                            templist = tempOrderList.Where(x => x.PurchaseOrderType == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.VesselPurchaseOrder
                                                                || x.PurchaseOrderType == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.VesselHotelPurchaseOrder).ToList();
                        }
                        else
                        {
                            templist = tempOrderList.Where(x => x.PurchaseOrderType == EvraTo.DataServices.Shared.Enumerations.Purchasing.PurchaseOrderType.ServiceEngine).ToList();
                        }

                        foreach (var order in templist)
                        {
                            // Each kept order is given this tab's vessel id before it is shown.
                            order.VesselId = _vesselId;
                        }

                        // If HasChildComponents is false, orders are still limited to those whose
                        // ComponentId equals _componentId, even when IsChildIncluded is true.
                        if (HasChildComponents && IsChildIncluded)
                        {
                            OrderList.AddRange(templist);
                        }
                        else
                        {
                            OrderList.AddRange(templist.Where(x => x.ComponentId == _componentId));
                        }

                        OrderList.RemoveIsBusy();

                    }
                };
            }
            catch (System.OperationCanceledException)
            {
            }

        }

        private async Task GetChildComponents()
        {
            ReleaseCurrentCancelationToken();
            // The token is passed to the core API call; a cancellation is swallowed, and
            // HasChildComponents keeps its previous value.
            var token = GetCurrentCancellationToken();

            try
            {
                // With a blank vessel or component id no request is made, so HasChildComponents
                // stays as it was, false on first load.
                if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(_componentId))
                {
                    var request = new CheckIfChildComponentsExistRequest() { VesselId = _vesselId, ComponentId = _componentId };
                    HasChildComponents = await VMService.DataService.VesselServiceCoreAPI.CheckIfChildComponentsExist(request, token);
                }
            }
            catch (OperationCanceledException)
            {

            }

        }

        /// <summary>
        /// Switches to service orders, then reloads.
        /// </summary>
        void GetOrdersByService()
        {
            IsSparesSearch = false;
            GetOrderListing();
        }

        /// <summary>
        /// Switches back to vessel and hotel purchase orders, then reloads.
        /// </summary>
        void GetOrdersBySpares()
        {
            IsSparesSearch = true;
            GetOrderListing();
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Cleans up the bound collection before the base cleanup; nulling it makes a pending
        /// completion handler skip its update.
        /// </summary>
        public override void Cleanup()
        {
            if(OrderList != null)
            {
                OrderList.Cleanup();
                OrderList = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
