/*
 * Loads and shows the pending freight orders for one vessel, each order carrying its cargo
 * entries, and lets the user open the order details of a chosen cargo. RefreshAsync takes the
 * vessel id as its parameter and stores it. It then fetches the orders from the purchasing data
 * service under a fresh cancellation token and wraps each result in a FreightOrderDetailViewModel.
 * NavigateOrder later reuses the stored vessel id. Changing SelectedOrder re-evaluates whether
 * printing is allowed, and Cleanup releases the child view models and commands.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Orders
{
    /// <summary>
    /// Viewmodel for included pending freight order for a vessel
    /// </summary>
    public class PendingFreightOrdersViewModel : BaseNavigationViewModel
    {
        #region FIELDS
        /// <summary>
        /// Written only by RefreshAsync, from its parameter; while it is null or whitespace,
        /// NavigateOrder ignores every request.
        /// </summary>
        private string _vesselId;       // Vessel id of the vessel for freight order

        /// <summary>
        /// Replaced with a new collection on each refresh rather than edited in place; Cleanup
        /// calls Cleanup on it and then drops it.
        /// </summary>
        private SpecialisedObservableCollection<FreightOrderDetailViewModel> _freightOrdersDetailsList;
        /// <summary>
        /// Backing field for SelectedOrder; Cleanup cleans up the referenced cargo view model and
        /// clears this field.
        /// </summary>
        private FreightCargoDetailViewModel _selectedOrder;

        // COMMANDS
        private RelayCommand<FreightCargoDetailViewModel> _navigateOrderCommand;
        /// <summary>
        /// Created lazily by the PrintCommand getter, with CanPrint as its availability check.
        /// </summary>
        private RelayCommand _printCommand;
        #endregion

        #region PUBLIC PROPERTIES
        /// <summary>
        /// List of freight order with its cargos for the vessel
        /// </summary>
        public SpecialisedObservableCollection<FreightOrderDetailViewModel> FreightOrdersDetailsList
        {
            get { return _freightOrdersDetailsList; }
            set
            {
                // Set raises the change notification only when the reference differs, so assigning
                // a new collection always refreshes the bound view.
                Set(() => FreightOrdersDetailsList, ref _freightOrdersDetailsList, value);
            }
        }

        /// <summary>
        /// Currently selcted cargo for navigation purpose
        /// </summary>
        public FreightCargoDetailViewModel SelectedOrder
        {
            get { return _selectedOrder; }
            set
            {
                // Set returns true only on an actual change, and only then is the print command
                // re-queried. For example, going from null to a cargo enables printing, while
                // assigning the same cargo again does nothing.
                if (Set(() => SelectedOrder, ref _selectedOrder, value))
                    RaiseCommandChanges();
            }
        }
        #endregion

        #region COMMANDS

        /// <summary>
        /// Command to navigate to the details of the selected cargo order
        /// </summary>
        public RelayCommand<FreightCargoDetailViewModel> NavigateOrderCommand
        {
            // Created on first access and then cached. It has no availability check, so it is
            // always enabled, and the null and vessel checks happen inside NavigateOrder. The
            // cargo arrives as the command parameter, not from SelectedOrder.
            get { return _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<FreightCargoDetailViewModel>(NavigateOrder)); }
        }

        /// <summary>
        /// Command to print the selected order
        /// </summary>
        public RelayCommand PrintCommand
        {
            // Cached after first access; its enabled state comes from CanPrint and is refreshed
            // through RaiseCommandChanges.
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print, CanPrint)); }
        }
        #endregion
        #region CONSTRUCTOR
        /// <summary>
        /// At run time the list stays null until RefreshAsync is called, since nothing is loaded
        /// here.
        /// </summary>
        public PendingFreightOrdersViewModel()
             : base("Freight Orders", "Freight Orders", new EvraTo.Framework.Common.Model.Icons.ResourceIcon("PlannedMaintenanceGeometry"))
        { 
            // Only the designer gets sample rows, so the view has something to render without a
            // data service.
            if (IsInDesignMode)
            {
                LoadDummyData();
            }       
        }
        #endregion

        #region COMMAND EVENT RELATED METHODS

        /// <summary>
        /// Printing is allowed only while a cargo is selected.
        /// </summary>
        private bool CanPrint()
        {
            return SelectedOrder != null;
        }

        private void Print()
        {

        }

        /// <summary>
        /// Invokes when a cargo order is selected for navigation
        /// </summary>
        /// <param name="selectedOrder"> </param>
        private void NavigateOrder(FreightCargoDetailViewModel selectedOrder)
        {
            // Both a cargo and a vessel id from an earlier refresh are required; otherwise the
            // request is silently dropped. The vessel id, this view model's ID and the cargo's
            // order number, company id, component id and system area id are passed to the
            // navigation service.
            if (selectedOrder != null &&  !string.IsNullOrWhiteSpace(_vesselId))
                VMService.ModuleNavigationService.PlannedMaintenance.NavigateViewVesselOrderDetails(_vesselId, selectedOrder.OrderNumber, selectedOrder.CoyId, ID,
           selectedOrder.ComponentId, selectedOrder.SystemAreaId);
        }

        /// <summary>
        /// Builds three sample orders: the first two carry two cargo entries each, and the third
        /// has no cargo collection set.
        /// </summary>
        private void LoadDummyData()
        {
            // Supplies the random dates and quantities. Next(1, 10) gives a date 1 to 9 days
            // ahead, and Next(1, 50) gives a value from 1 to 49.
            Random width = new Random();
          
                SpecialisedObservableCollection<FreightOrderDetailViewModel> freightOrders = new SpecialisedObservableCollection<FreightOrderDetailViewModel>();
                freightOrders.Add(new FreightOrderDetailViewModel(new FreightOrderDetail(), NavigationContext)
                    { 
                        OrderNumber="90465",
                        CoyId="3480",
                        DeliveryTo="Harbour Agency Inc (Agent)",
                        ExpectedDeliveryDate=DateTime.Now.AddDays(width.Next(1, 10)),
                        AccountId="5430900",
                        FreightCode="FREIGHT FORWARDING",
                        FreightSupplier="Swift Cargo Logistics",
                        Pieces=width.Next(1,50),
                        CBM=width.Next(1, 50),
                        Weight=width.Next(1, 50),
                        FreightCargoDetail =new SpecialisedObservableCollection<FreightCargoDetailViewModel>() 
                        {
                            new FreightCargoDetailViewModel(
                            new FreightCargoDetail
                            {
                                CoyId="3488",
                                 OrderNumber = "90214",
                            OrderTitle = "SAMPLE REFINERY ORDER",
                            RequestedDate = DateTime.Now.AddDays(width.Next(1, 10)),
                            OrderDate = DateTime.Now.AddDays(width.Next(1, 10)),
                            ComponentId = "APHO00000001",
                            SystemAreaId = "GLAS00000853",
                            Weight=width.Next(1, 50),
                            Pieces=width.Next(1, 50),
                            CBM=width.Next(1, 50)
                            },NavigationContext),
                            new FreightCargoDetailViewModel(
                             new FreightCargoDetail
                             {
                                 CoyId="3488",
                                OrderNumber = "90213",
                                OrderTitle = "SAMPLE REFINERY ORDER",
                                RequestedDate = DateTime.Now.AddDays(width.Next(1, 10)),
                                OrderDate = DateTime.Now.AddDays(width.Next(1, 10)),
                                ComponentId = "APHO00000001",
                                SystemAreaId = "GLAS00000853",
                                Weight=width.Next(1, 50),
                                Pieces=width.Next(1, 50),
                                CBM=width.Next(1, 50)
                            },NavigationContext)
                        }
                    });
                freightOrders.Add(new FreightOrderDetailViewModel(new FreightOrderDetail(), NavigationContext)
                  {
                      OrderNumber = "90461",
                      CoyId="3480",
                      DeliveryTo = "Northwind Machinery Corp (Supplier)",
                      ExpectedDeliveryDate = DateTime.Now.AddDays(width.Next(1, 10)),
                      AccountId="5430900",
                      FreightCode="FREIGHT FORWARDING",
                      FreightSupplier="Bluewater Shipping AG",
                      Pieces=width.Next(1, 50),
                      CBM=width.Next(1, 50),
                      Weight=width.Next(1, 50),
                      FreightCargoDetail =new SpecialisedObservableCollection<FreightCargoDetailViewModel>() 
                        {
                            new FreightCargoDetailViewModel(
                            new FreightCargoDetail
                            {
                                CoyId="3488",
                                 OrderNumber = "90212",
                            OrderTitle = "2016 TONNAGE TAX",
                            RequestedDate = DateTime.Now.AddDays(width.Next(1, 10)),
                            OrderDate = DateTime.Now.AddDays(width.Next(1, 10)),
                            ComponentId = "APHO00000001",
                            SystemAreaId = "GLAS00000853",
                                Weight=width.Next(1, 50),
                                Pieces=width.Next(1, 50),
                                CBM=width.Next(1, 50)
                            },NavigationContext),
                            new FreightCargoDetailViewModel(
                             new FreightCargoDetail
                             {
                                 CoyId="3488",
                                OrderNumber = "90211",
                                OrderTitle = "MAIN ENGINE INSTRUMENTS",
                                RequestedDate = DateTime.Now.AddDays(width.Next(1, 10)),
                                OrderDate = DateTime.Now.AddDays(width.Next(1, 10)),
                                ComponentId = "APHO00000001",
                                SystemAreaId = "GLAS00000853",
                                Weight=width.Next(1, 50),
                                Pieces=width.Next(1, 50),
                                CBM=width.Next(1, 50)
                            },NavigationContext)
                        }
                  });
                freightOrders.Add(new FreightOrderDetailViewModel(new FreightOrderDetail(), NavigationContext)
                  {
                      OrderNumber= "90462",
                       CoyId="3480",
                        DeliveryTo="Eastport Storage Inc (Warehouse)",
                        ExpectedDeliveryDate=DateTime.Now.AddDays(width.Next(1, 10)),
                         AccountId="5430900",
                            FreightCode="FREIGHT FORWARDING",
                      FreightSupplier="Seaway Logistics",
                      Pieces=width.Next(1, 50),
                      CBM=width.Next(1, 50),
                      Weight=width.Next(1, 50)
                  });
                // Assigned through the property so the designer's bindings receive the change
                // notification.
                FreightOrdersDetailsList = freightOrders;
        }
        #endregion
        /// <summary>
        /// Reloads the list for the vessel whose id is passed as a string.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            // A non-string or missing parameter yields null. Nothing is then loaded and the
            // current list stays, but the stored id is cleared, so navigation stops working until
            // a valid refresh.
            _vesselId = parameter as string;

            if (!string.IsNullOrWhiteSpace(_vesselId))
            {
                // The previous token is released before a new one is created, so each refresh
                // works with its own token.
                ReleaseCurrentCancelationToken();
                System.Threading.CancellationToken cancellationToken = CreateCurrentCancelationToken();

                System.Collections.Generic.List<FreightOrderDetail> detail = null;

                // Paired with RemoveIsBusy in the finally block, so the busy state is undone
                // whether the request succeeds, is cancelled or throws.
                AddIsBusy();
                try
                {
                    // Only cancellation is caught here; in that case detail stays null. Any other
                    // exception propagates to the caller after the busy state is removed.
                    detail = await VMService.DataService.PurchasingDataserviceAPI.GetPendingFreightOrderDetail(new GetPendingFreightOrderDetailRequest() { VesselId = _vesselId }, cancellationToken);
                }
                catch (OperationCanceledException)
                {
                    /* Do Nothing */
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null (cancelled) or empty result both replace the list with an empty
                // collection. For example, a cancelled refresh clears the orders that were shown
                // before.
                if (detail != null && detail.Any())
                {
                    // Each fetched order is wrapped in its own view model that shares this view
                    // model's navigation context.
                    FreightOrdersDetailsList = new SpecialisedObservableCollection<FreightOrderDetailViewModel>(NavigationContext,
                        detail.Select(x => new FreightOrderDetailViewModel(x, NavigationContext)));
                }
                else
                    FreightOrdersDetailsList = new SpecialisedObservableCollection<FreightOrderDetailViewModel>(NavigationContext);  // Empty the list
            }
        }

        /// <summary>
        /// Only the print command has an availability check, so it is the only one that needs
        /// re-querying.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The getter creates the command when it is missing, so this check also instantiates
            // it on the first call.
            if (PrintCommand != null)
                PrintCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Child view models are cleaned before the base class so that they are released while this
        /// instance is still intact.
        /// </summary>
        public override void Cleanup()
        {
            // Cleanup all the child viewmodels
            if (_freightOrdersDetailsList != null)
            {
                // The field is nulled afterwards, so a second Cleanup call skips the collection.
                _freightOrdersDetailsList.Cleanup();
                _freightOrdersDetailsList = null;
            }

            if (_selectedOrder != null)
            {
                // The selected cargo is cleaned separately, and its field is cleared so it is not
                // cleaned again.
                _selectedOrder.Cleanup();
                _selectedOrder = null;
            }

            // Dropping the cached commands means that any later access to the command properties
            // builds new ones.
            _navigateOrderCommand = null;
            _printCommand = null;

            // Base cleanup runs last, after this view model's own state is released.
            base.Cleanup();
        }
    }
}
