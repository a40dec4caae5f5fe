/*
 * Shows the purchase-order history of one vessel component as a tab. The main constructor copies
 * the vessel, component and system-area ids from the shared component object and starts in spares
 * mode. Refresh and the three commands all go through GetOrderListing, which loads every order
 * into a throwaway collection and, once that load completes, filters it by order type and
 * component and copies the result into the bound OrderList. The completion handler also starts
 * GetChildComponents, which sets HasChildComponents from a data-service check. The parameterless
 * constructor exists for the designer and fills OrderList with sample rows only in design mode.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.DataServices.CoreApiServices;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddEditComponent.SubTabViewModel
{
    public class PurchaseSubTabViewModel : TabItemViewModel
    {
        #region Fields
        /// <summary>
        /// Ids copied once in the constructor; every later search and child check uses them
        /// unchanged.
        /// </summary>
        private string _vesselId;
        private string _componentId;
        private string _systemAreaId;
        /// <summary>
        /// True selects spares and demand orders; false selects PMS-task orders. Set to true in the
        /// main constructor and flipped by the two search commands before reloading.
        /// </summary>
        private bool _isSparesSearch;
        /// <summary>
        /// Written only by GetChildComponents; it stays false unless the service reports children.
        /// </summary>
        private bool _hasChildComponents;
        /// <summary>
        /// Only takes effect together with HasChildComponents, when deciding whether orders for
        /// child components are kept.
        /// </summary>
        private bool _isChildIncluded;
        private RelayCommand _searchBySparesCommand; 
        private RelayCommand _searchByServicesCommand;
        private RelayCommand _searchIncludingChildCommand;
        /// <summary>
        /// The bound list is kept and refilled in place on each search; a new instance is not
        /// assigned after the first load.
        /// </summary>
        private VesselOrdersScrollCollectionViewModel _orderList;
        #endregion

        #region Properties
        public bool IsSparesSearch
        {
            get
            {
                return this._isSparesSearch;
            }
            set
            {
                this.Set(() => this.IsSparesSearch, ref this._isSparesSearch, value);
            }
        }

        public bool HasChildComponents
        {
            get
            {
                return this._hasChildComponents;
            }
            set
            {
                this.Set(() => this.HasChildComponents, ref this._hasChildComponents, value);
            }
        }

        public bool IsChildIncluded
        {
            get
            {
                return this._isChildIncluded;
            }
            set
            {
                this.Set(() => this.IsChildIncluded, ref this._isChildIncluded, value);
            }
        }

        public VesselOrdersScrollCollectionViewModel OrderList
        {
            get
            {
                return this._orderList;
            }
            set
            {
                this.Set(() => this.OrderList, ref this._orderList, value);
            }
        }

        public RelayCommand SearchBySparesCommand
        {
            // Created on first access and cached, so bindings always get the same command
            // instance; the other two commands follow the same pattern.
            get { return this._searchBySparesCommand ?? (this._searchBySparesCommand = new RelayCommand(this.GetOrdersBySpares)); }
        }

        public RelayCommand SearchByServicesCommand
        {
            get { return this._searchByServicesCommand ?? (this._searchByServicesCommand = new RelayCommand(this.GetOrdersByService)); }
        }

        public RelayCommand SearchIncludingChildCommand
        {
            // Reloads without changing IsSparesSearch, so the current spares or services mode is
            // kept and only the child-inclusion filter is applied again.
            get { return this._searchIncludingChildCommand ?? (this._searchIncludingChildCommand = new RelayCommand(this.GetOrderListing)); }
        }
        #endregion

        #region Constructor
        public PurchaseSubTabViewModel(INavigationContext context, ComponentMainViewModel sharedObject)
            : base(context, "PURCHASE  HISTORY", true, false)
        {
            this._vesselId = sharedObject.VesId;
            this._componentId = sharedObject.PtrId;
            this._systemAreaId = sharedObject.PgrId;
            this.IsSparesSearch = true;
            // The component id is exposed as the tab's Parameter.
            this.Parameter = this._componentId;
        }

        public PurchaseSubTabViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext(), "PURCHASE HISTORY", false)
        {
            // The sample orders and filter values below exist only for the designer preview; at
            // runtime this constructor leaves OrderList null.
            if (this.IsInDesignMode)
            {
                this.OrderList = new VesselOrdersScrollCollectionViewModel(Common.Services.Default.NavigationContext.DesignContext(), true);
                this.OrderList.Add(new EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel(new Common.Model.Marine.PMSOrders.VesselOrderSearchResponse { OrderNumber = "01358", DepartmentName = "E/Radio", AccountCodeDescription = "5412200", CoyId = "3486", PurchaseOrderStatus = PurchaseOrderStatus.Approved, OrderName = "UTI Meter annual shore calibaration", RequisitionDate = new DateTime(2016, 10, 28), ExpectDeliveryDate = new DateTime(2016, 12, 28), OrderReceivedDate = null, PurchaseOrderType = PurchaseOrderType.Spares, ExpectedDeliveryPort = "MYS - s'pore", PurchaseOrderPriority = PurchaseOrderPriority.VeryUrgent, DepartmentId = "Engineering", AccountId = "1568", RequestedDate = DateTime.Now.AddDays(4), OrderDate = DateTime.Now.AddDays(4), ReceivedAtPort = "ABC" }, this.NavigationContext));
                this.OrderList.Add(new EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel(new Common.Model.Marine.PMSOrders.VesselOrderSearchResponse { OrderNumber = "90328", DepartmentName = "E/Radio", AccountCodeDescription = "AO0060", CoyId = "3486", PurchaseOrderStatus = PurchaseOrderStatus.Delivered, OrderName = "Victualling", RequisitionDate = new DateTime(2016, 09, 2), ExpectDeliveryDate = null, OrderReceivedDate = null, PurchaseOrderType = PurchaseOrderType.Spares, ExpectedDeliveryPort = "MYS - s'pore", PurchaseOrderPriority = PurchaseOrderPriority.Urgent, DepartmentId = "Catering/Galley", AccountId = "8568", RequestedDate = DateTime.Now, OrderDate = DateTime.Now.AddDays(4), ReceivedAtPort = "Oman" }, this.NavigationContext));
                this.OrderList.Add(new EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel(new Common.Model.Marine.PMSOrders.VesselOrderSearchResponse { OrderNumber = "01304", DepartmentName = "Eng", AccountCodeDescription = "5412200", CoyId = "3486", PurchaseOrderStatus = PurchaseOrderStatus.Approved, OrderName = "Motorola", RequisitionDate = new DateTime(2015, 06, 12), ExpectDeliveryDate = new DateTime(2015, 06, 26), OrderReceivedDate = new DateTime(2015, 06, 26), PurchaseOrderType = PurchaseOrderType.Spares, ExpectedDeliveryPort = "JPN - Ina", PurchaseOrderPriority = PurchaseOrderPriority.Urgent, DepartmentId = "Dev/Navigation", AccountId = "8987", RequestedDate = DateTime.Now.AddDays(8), OrderDate = DateTime.Now.AddDays(4), ReceivedAtPort = "Kochi" }, this.NavigationContext));
                this.OrderList.Add(new EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel(new Common.Model.Marine.PMSOrders.VesselOrderSearchResponse { OrderNumber = "90330", DepartmentName = "Eng", AccountCodeDescription = "5413500", CoyId = "3486", PurchaseOrderStatus = PurchaseOrderStatus.Delivered, OrderName = "PAINTS", RequisitionDate = new DateTime(2017, 06, 12), ExpectDeliveryDate = new DateTime(2017, 10, 12), OrderReceivedDate = new DateTime(2015, 12, 26), PurchaseOrderType = PurchaseOrderType.Spares, ExpectedDeliveryPort = "JPN - Ina", PurchaseOrderPriority = PurchaseOrderPriority.Urgent, DepartmentId = "Medical", AccountId = "8987", RequestedDate = DateTime.Now.AddDays(5), OrderDate = DateTime.Now.AddDays(4), ReceivedAtPort = "Mumbai" }, this.NavigationContext));
                this.OrderList.OrderNumber = "1234";
                this.OrderList.PurchaseOrderType = PurchaseOrderType.Demands;
                this.OrderList.SelectedItem = this.OrderList.FirstOrDefault();
            }
        }
        #endregion

        public override void Refresh(object parameter)
        {
            this.GetOrderListing();
        }

        private void GetOrderListing()
        {
            try
            {
                // Created lazily on the first load so the bound list exists before busy state is
                // shown on it.
                if (this.OrderList == null)
                {
                    this.OrderList = new VesselOrdersScrollCollectionViewModel(this.NavigationContext, true);
                }

                // Results are fetched into a separate collection so the visible list is not
                // touched until filtering is done.
                var tempOrderList = new VesselOrdersScrollCollectionViewModel(this.NavigationContext, true)
                {
                    VesselId = this._vesselId,
                    SystemAreaId = this._systemAreaId,
                    ComponentId = this._componentId,
                    PurchaseOrderStatus = new List<PurchaseOrderStatus>()
                };

                // Adds every PurchaseOrderStatus value to the request so no order is left out by
                // status; only type and component filter the results later.
                foreach (PurchaseOrderStatus orderStatus in Enum.GetValues(typeof(PurchaseOrderStatus)))
                {
                    tempOrderList.PurchaseOrderStatus.Add(orderStatus);
                }

                tempOrderList.Refresh();

                // Marks the bound list busy; the matching RemoveIsBusy runs at the end of the
                // completion handler.
                this.OrderList.AddIsBusy();

                tempOrderList.OnRefreshComplete += () =>
                {
                    // Starts the child-component check without waiting for it.
                    Task.WhenAll(this.GetChildComponents());

                    if (tempOrderList != null)
                    {
                        // Clears the old rows before adding the filtered ones, so repeated
                        // searches replace rather than append.
                        this.OrderList.Clear();

                        List<EvraTo.Framework.Common.Module.ViewModel.PMSOrders.VesselOrderSearchResponseViewModel> orders;

                        // Example: with orders of types Demands, Spares and PMSTasks, spares mode
                        // keeps the first two and services mode keeps only the PMSTasks one.
                        if (this.IsSparesSearch)
                        {
                            orders = tempOrderList.Where(x => x.PurchaseOrderType == PurchaseOrderType.Demands || x.PurchaseOrderType == PurchaseOrderType.Spares).ToList();
                        }
                        else
                        {
                            orders = tempOrderList.Where(x => x.PurchaseOrderType == PurchaseOrderType.PMSTasks).ToList();
                        }

                        foreach (var item in orders)
                        {
                            // Each kept order is given the tab's vessel id.
                            item.VesselId = this._vesselId;
                        }
                        
                        // Orders for child components are shown only when both flags are true; if
                        // either is false, e.g. no children were found, only orders whose
                        // ComponentId equals this component's id remain.
                        if (this.HasChildComponents
                            && this.IsChildIncluded)
                        {
                            this.OrderList.AddRange(orders);
                        }
                        else
                        {
                            this.OrderList.AddRange(orders.Where(x => x.ComponentId == this._componentId));
                        }

                        this.OrderList.RemoveIsBusy();
                    }
                };
            }
            catch (OperationCanceledException)
            {

            }
        }

        private async Task GetChildComponents()
        {
            // The current token is released before a new one is obtained, and that new token is
            // passed to the service call.
            this.ReleaseCurrentCancelationToken();

            var token = this.GetCurrentCancellationToken();

            try
            {
                // With a blank vessel or component id no request is sent and HasChildComponents
                // keeps its previous value.
                if (!string.IsNullOrWhiteSpace(this._vesselId)
                    && !string.IsNullOrWhiteSpace(this._componentId))
                {
                    // The awaited result directly replaces HasChildComponents, raising a property
                    // change for bindings that show the include-children option.
                    this.HasChildComponents = await this.VMService.DataService.VesselServiceCoreAPI.CheckIfChildComponentsExist(
                        new CheckIfChildComponentsExistRequest()
                        {
                            VesselId = this._vesselId,
                            ComponentId = this._componentId,
                        },
                        token);
                }
            }
            catch (OperationCanceledException)
            {

            }
        }

        private void GetOrdersByService()
        {
            // The mode is set before reloading because the completion handler reads IsSparesSearch
            // when it filters.
            this.IsSparesSearch = false;
            this.GetOrderListing();
        }

        private void GetOrdersBySpares()
        {
            // Switches back to spares and demand orders, the same mode the main constructor starts
            // in.
            this.IsSparesSearch = true;
            this.GetOrderListing();
        }

        public override void Cleanup()
        {
            base.Cleanup();
        }
    }
}
