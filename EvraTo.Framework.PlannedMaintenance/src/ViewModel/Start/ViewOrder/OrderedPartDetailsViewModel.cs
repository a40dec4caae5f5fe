using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewOrder
{
    /// <summary>
    /// Class to get the details for Order Part and its Components location
    /// </summary>
    public class OrderedPartDetailsViewModel : BaseDetailsViewModel<OrderLineDetailViewModel>
    {
        /// <summary>
        /// To save the respective parameter
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// To store the Accounting company id
        /// </summary>
        private string _accountingCompanyId;

        /// <summary>
        /// To store the order number
        /// </summary>
        private string _orderNo;

        /// <summary>
        /// Part of the inventory
        /// </summary>
        private OrderLineDetailViewModel _selectedPart;

        /// <summary>
        /// Planned maintenance order lines
        /// </summary>
        private SpecialisedObservableCollection<OrderLineDetailViewModel> _plannedMaintenance;

        /// <summary>
        /// Backing variable for MaximumCostPerUnit
        /// </summary>
        private decimal _maximumCostPerUnit;

        /// <summary>
        /// Backing variable for AverageCostPerUnit
        /// </summary>
        private decimal _averageCostPerUnit;

        /// <summary>
        /// Backing variable for MinimumCostPerUnit
        /// </summary>
        private decimal _minimumCostPerUnit;

        /// <summary>
        /// Backing variable for VesselCurrency
        /// </summary>
        private string _vesselCurrency;

        /// <summary>
        /// Component detail for particular part
        /// </summary>
        private ComponentSearchResponseViewModel _componentDetail;

        /// <summary>
        /// Scheduled job usage for particular part
        /// </summary>
        private SpecialisedObservableCollection<InventoryRequiredInJobDetailViewModel> _plannedMaintenanceDetail;

        /// <summary>
        /// Selected Order line part
        /// </summary>
        private OrderLineDetailViewModel _selectedOrderLineItem;

        /// <summary>
        /// Barcode for particular part part
        /// </summary>
        private string _barcodeText;

        /// <summary>
        /// Orderline Audit logs for selected part
        /// </summary>
        private SpecialisedObservableCollection<OrderlineAuditLogResponseViewModel> _orderlineAuditLogs;

        /// <summary>
        /// Gets or sets the selected part.
        /// </summary>
        /// <value>
        /// The selected part.
        /// </value>
        public OrderLineDetailViewModel SelectedPart { get => _selectedPart; set => Set(() => SelectedPart, ref _selectedPart, value); }

        /// <summary>
        /// Gets or sets the planned maintenance order lines.
        /// </summary>
        /// <value>
        /// The planned maintenance order lines.
        /// </value>
        public SpecialisedObservableCollection<OrderLineDetailViewModel> PlannedMaintenance { get => _plannedMaintenance; set => Set(() => PlannedMaintenance, ref _plannedMaintenance, value); }

        /// <summary>
        /// Gets or sets the maximum cost per unit.
        /// </summary>
        /// <value>
        /// The maximum cost per unit.
        /// </value>
        public decimal MaximumCostPerUnit { get => _maximumCostPerUnit; set => Set(() => MaximumCostPerUnit, ref _maximumCostPerUnit, value); }

        /// <summary>
        /// Gets or sets the average cost per unit.
        /// </summary>
        /// <value>
        /// The average cost per unit.
        /// </value>
        public decimal AverageCostPerUnit { get => _averageCostPerUnit; set => Set(() => AverageCostPerUnit, ref _averageCostPerUnit, value); }

        /// <summary>
        /// Gets or sets the minimum cost per unit.
        /// </summary>
        /// <value>
        /// The minimum cost per unit.
        /// </value>
        public decimal MinimumCostPerUnit { get => _minimumCostPerUnit; set => Set(() => MinimumCostPerUnit, ref _minimumCostPerUnit, value); }

        /// <summary>
        /// Gets or sets the vessel currency.
        /// </summary>
        /// <value>
        /// The vessel currency.
        /// </value>
        public string VesselCurrency { get => _vesselCurrency; set => Set(() => VesselCurrency, ref _vesselCurrency, value); }

        /// <summary>
        /// Gets or sets the component detail.
        /// </summary>
        /// <value>
        /// The component detail.
        /// </value>
        public ComponentSearchResponseViewModel ComponentDetail { get => _componentDetail; set => Set(() => ComponentDetail, ref _componentDetail, value); }

        /// <summary>
        /// Gets or sets the Planned Maintenance detail.
        /// </summary>
        /// <value>
        /// The Planned Maintenance detail.
        /// </value>
        public SpecialisedObservableCollection<InventoryRequiredInJobDetailViewModel> PlannedMaintenanceDetail { get => _plannedMaintenanceDetail; set => Set(() => PlannedMaintenanceDetail, ref _plannedMaintenanceDetail, value); }

        /// <summary>
        /// Gets or sets the orderline part.
        /// </summary>
        /// <value>
        /// The orderline part.
        /// </value>
        public OrderLineDetailViewModel SelectedOrderLineItem { get => _selectedOrderLineItem; set => Set(() => SelectedOrderLineItem, ref _selectedOrderLineItem, value); }

        /// <summary>
        /// Gets or sets the barcode text.
        /// </summary>
        /// <value>
        /// The barcode text.
        /// </value>
        public string BarcodeText { get => _barcodeText; set => Set(() => BarcodeText, ref _barcodeText, value); }

        /// <summary>
        /// Gets or sets the orderline audit logs.
        /// </summary>
        /// <value>
        /// The orderline audit logs.
        /// </value>
        public SpecialisedObservableCollection<OrderlineAuditLogResponseViewModel> OrderlineAuditLogs { get => _orderlineAuditLogs; set => Set(() => OrderlineAuditLogs, ref _orderlineAuditLogs, value); }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderedPartDetailsViewModel"/> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="isVisible">to get the visibilty of window</param>
        /// <param name="vesselId">to get vessel Id</param>
        /// <param name="accountingCompanyId">to get accounting company Id</param>
        /// <param name="orderNo">to get order number</param>
        public OrderedPartDetailsViewModel(INavigationContext context, bool isVisible, string vesselId, string accountingCompanyId, string orderNo)
            : base(context)
        {
            // The vessel id, company id and order number are kept for the history and audit log
            // requests made on each Refresh.
            IsVisible = isVisible;
            this._vesselId = vesselId;
            this._accountingCompanyId = accountingCompanyId;
            this._orderNo = orderNo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OrderedPartDetailsViewModel"/> class.
        /// </summary>
        public OrderedPartDetailsViewModel()
            : base(NavigationContext.DesignContext())
        {
            // If in design mode show the design data from here
            if (IsInDesignMode)
            {
                // Design-time data is loaded only in the designer. At run time this constructor
                // leaves every section empty.
                GetDummyData();
            }
        }

        /// <summary>
        /// Gets the dummy data.
        /// </summary>
        private void GetDummyData()
        {
            // A fixed price is used for the design-time order line.
            var price = 50;
            SelectedPart = new OrderLineDetailViewModel(new OrderLineDetail { MinimumReorderLevel = 2, ROB = 10, QuantityRequested = 3, QuantityEnquired = 3, UnitPrice = price, QuantityOrdered = 3 }, NavigationContext.DesignContext());
            SelectedOrderLineItem = new OrderLineDetailViewModel(new OrderLineDetail { MakerReference = "NOVENCO" }, NavigationContext.DesignContext());
            MaximumCostPerUnit = 10;
            AverageCostPerUnit = 20;
            MinimumCostPerUnit = 30;
            VesselCurrency = "USD";
            ComponentDetail = new ComponentSearchResponseViewModel(new ComponentSearchResponse { ComponentName = "NOVENCO, DENMARK", SerialNo = "41016A/04/016-200", Model = "SUC-C100", Designer = "TRANTER INTL AB", MakerName = "Ford" }, NavigationContext.DesignContext());
            PlannedMaintenanceDetail = new SpecialisedObservableCollection<InventoryRequiredInJobDetailViewModel>(NavigationContext.DesignContext());
            PlannedMaintenanceDetail.Add(new InventoryRequiredInJobDetailViewModel(new InventoryRequiredInJobDetail { JobName = "ME Torsional vibration damper - 20,000hrs", JobDueDate = new DateTime(2017, 12, 1), QuantityRequired = 10 }, NavigationContext.DesignContext()));
            PlannedMaintenanceDetail.Add(new InventoryRequiredInJobDetailViewModel(new InventoryRequiredInJobDetail { JobName = "CPP Lub Oil - Send LO for Analysis", JobDueDate = new DateTime(2017, 12, 2), QuantityRequired = 20 }, NavigationContext.DesignContext()));
            PlannedMaintenanceDetail.Add(new InventoryRequiredInJobDetailViewModel(new InventoryRequiredInJobDetail { JobName = "Main Laundry - Ironer & Folder - 4 yearly", JobDueDate = new DateTime(2017, 12, 3), QuantityRequired = 30 }, NavigationContext.DesignContext()));
        }

        /// <summary>
        /// To get the detail of order line
        /// </summary>
        /// <param name="selectedOrderLine">Selected Order line to get the details</param>
        /// <param name="token">The token.</param>
        /// <returns>Task</returns>
        private async Task GetDetail(OrderLineDetailViewModel selectedOrderLine, CancellationToken token)
        {
            if (selectedOrderLine != null)
            {
                // The four loads run at the same time and each raises and lowers its own busy
                // count. A cancelled load ends quietly and leaves its section empty. Any other
                // exception from one load comes out of this await after all four have finished.
                await Task.WhenAll(
                    GetComponentDetail(selectedOrderLine.ComponentId, token),
                    GetPlannedMaintenanceDetail(selectedOrderLine.VesselInventoryId, token),
                    GetOrderLineHistoryDetail(selectedOrderLine.VesselInventoryId, _vesselId, _accountingCompanyId, token),
                    GetOrderlineAuditLogs(selectedOrderLine.OrderLineId, token));
            }
        }

        /// <summary>
        /// To get the component detail
        /// </summary>
        /// <param name="componentId">To get component Id</param>
        /// <param name="token">The token.</param>
        /// <returns>Task</returns>
        private async Task GetComponentDetail(string componentId, CancellationToken token)
        {
            // A blank component id skips the lookup and leaves ComponentDetail as it was.
            if (!string.IsNullOrWhiteSpace(componentId))
            {
                // Stays null when the call is cancelled, which then leads to the empty component
                // view model below.
                ComponentSearchResponse response = null;
                AddIsBusy();
                try
                {
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetComponentHeaderDetails(componentId, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing. token cancelled.
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    ComponentDetail = new ComponentSearchResponseViewModel(response, this.NavigationContext);
                }
                else
                {
                    // A cancelled or empty lookup replaces any earlier component with a blank one,
                    // so a previous part's details are not left on screen.
                    ComponentDetail = new ComponentSearchResponseViewModel(this.NavigationContext);
                }
            }
        }

        /// <summary>
        /// To get the Scheduled job usage
        /// </summary>
        /// <param name="inventoryId">To get Inventory Id</param>
        /// <param name="token">The token.</param>
        /// <returns>Task</returns>
        private async Task GetPlannedMaintenanceDetail(string inventoryId, CancellationToken token)
        {
            // A blank inventory id skips the lookup and shows an empty job list.
            if (!string.IsNullOrWhiteSpace(inventoryId))
            {
                // Stays null when the call is cancelled, which then leads to the empty list below.
                var response = default(System.Collections.Generic.List<InventoryRequiredInJobDetail>);
                AddIsBusy();
                try
                {
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetScheduledJobByInvId(inventoryId, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing. token cancelled.
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    // Each job row is wrapped in its own view model tied to this navigation
                    // context.
                    PlannedMaintenanceDetail = new SpecialisedObservableCollection<InventoryRequiredInJobDetailViewModel>(this.NavigationContext, response.Select(x => new InventoryRequiredInJobDetailViewModel(x, this.NavigationContext)));
                }
                else
                {
                    PlannedMaintenanceDetail = new SpecialisedObservableCollection<InventoryRequiredInJobDetailViewModel>(this.NavigationContext);
                }
            }
            else
            {
                PlannedMaintenanceDetail = new SpecialisedObservableCollection<InventoryRequiredInJobDetailViewModel>(this.NavigationContext);
            }
        }

        /// <summary>
        /// To get the order line history Detail
        /// </summary>
        /// <param name="vesselInventoryId">To check the vessel Inventory</param>
        /// <param name="vesselId">To check the vessel Id</param>
        /// <param name="coyId">To check accounting company Id</param>
        /// <param name="token">The token.</param>
        /// <returns>Task</returns>
        private async Task GetOrderLineHistoryDetail(string vesselInventoryId, string vesselId, string coyId, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(vesselInventoryId))
            {
                var orderLineHistoryDetail = default(System.Collections.Generic.List<DataServices.Shared.Contracts.Purchasing.OrderLineHistory>);
                this.AddIsBusy();
                try
                {
                    orderLineHistoryDetail = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrderLineHistory(
                        new GetOrderLineHistoryRequest
                        {
                            VesselPartId = vesselInventoryId,
                            VesselId = vesselId,
                            CoyId = coyId
                        }, token);
                }
                catch (OperationCanceledException)
                {
                    // <- Do Nothing -> Operation is cancelled
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null or empty history leaves currency and costs unchanged from before. Reset
                // and Cleanup zero them through CleanupPoperties, so a fresh selection does not
                // show stale figures.
                if (orderLineHistoryDetail != null)
                {
                    if (orderLineHistoryDetail.Any())
                    {
                        // The currency is taken from the first row only, so every row is assumed
                        // to share the vessel's currency.
                        VesselCurrency = orderLineHistoryDetail[0].VesselCurrencyId;
                        // Example: base costs 10, 20 and 30 give maximum 30, average 20 and
                        // minimum 10. All three come from BaseCostPerUnit, so they match
                        // VesselCurrency.
                        MaximumCostPerUnit = orderLineHistoryDetail.Max(x => x.BaseCostPerUnit);
                        AverageCostPerUnit = orderLineHistoryDetail.Average(x => x.BaseCostPerUnit);
                        MinimumCostPerUnit = orderLineHistoryDetail.Min(x => x.BaseCostPerUnit);
                        // The rows are not kept after the three figures are worked out.
                        orderLineHistoryDetail.Clear();
                    }
                }
            }
            else
            {
                // A blank inventory id means there is no history to query, so the figures are
                // shown as zero with no currency.
                VesselCurrency = string.Empty;
                MaximumCostPerUnit = 0.00M;
                AverageCostPerUnit = 0.00M;
                MinimumCostPerUnit = 0.00M;
            }
        }

        /// <summary>
        /// To get orderline audit log
        /// </summary>
        /// <param name="orderlineId">To get orderline id</param>
        /// <param name="token">The token.</param>
        /// <returns>Task</returns>
        private async Task GetOrderlineAuditLogs(string orderlineId, CancellationToken token)
        {
            // The busy count is raised before the request is built. This keeps it paired with the
            // RemoveIsBusy in finally even when no call is made.
            AddIsBusy();
            var result = default(System.Collections.Generic.List<OrderlineAuditLogResponse>);
            var request = GetOrderlineAuditLogRequest(orderlineId);
            try
            {
                // A blank order line id gives a null request, so the service is not called and the
                // list stays empty.
                if (request != null)
                {
                    result = await this.VMService.DataService.PurchasingDataserviceAPI.GetOrderlineAuditLogs(request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // <- Do Nothing -> Operation is cancelled
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null, empty or cancelled result still gives an empty collection rather than null,
            // so bound grids always have a list.
            if (result != null && result.Any())
            {
                OrderlineAuditLogs = new SpecialisedObservableCollection<OrderlineAuditLogResponseViewModel>(
                                NavigationContext,
                                result.Select(l => new OrderlineAuditLogResponseViewModel(l, NavigationContext)));
            }
            else
            {
                OrderlineAuditLogs = new SpecialisedObservableCollection<OrderlineAuditLogResponseViewModel>(this.NavigationContext);
            }
        }

        /// <summary>
        /// To get the orderline audit log request
        /// </summary>
        /// <param name="orderlineId">To get orderline id</param>
        /// <returns>OrderlineAuditLogRequest</returns>
        private OrderlineAuditLogRequest GetOrderlineAuditLogRequest(string orderlineId)
        {
            // Returns null for a blank id. The company id and order number come from the
            // constructor, so they are null when the design-time constructor was used.
            return !string.IsNullOrWhiteSpace(orderlineId) ? new OrderlineAuditLogRequest()
            {
                OrderlineId = orderlineId,
                CoyId = this._accountingCompanyId,
                OrderNumber = this._orderNo,
            } : null;
        }

        /// <summary>
        /// Reset this instance.
        /// </summary>
        protected override void Reset()
        {
            // ComponentDetail is cleaned up before the reference is dropped, so its own resources
            // are released. The other sections are replaced on the next Refresh.
            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }

            // Zeroes the cost figures so a part with no history does not inherit the previous
            // part's numbers.
            CleanupPoperties();
        }

        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        /// <param name="entity">The entity for which refresh is initiated</param>
        /// <param name="token">To cancel the operation</param>
        /// <returns>Task</returns>
        protected override async Task Refresh(OrderLineDetailViewModel entity, CancellationToken token)
        {
            if (entity != null)
            {
                // The same entity backs both SelectedPart and SelectedOrderLineItem, so Cleanup
                // disposes it only once, through SelectedPart.
                SelectedPart = entity;
                SelectedOrderLineItem = entity;
                // The barcode is the fixed prefix plus the inventory id. A null id gives only the
                // prefix, because string concatenation treats null as empty.
                BarcodeText = "SPK" + entity?.VesselInventoryId;
                // Loads run only after the selection and barcode are set, so the header shows at
                // once while the detail sections fill in.
                await GetDetail(entity, token);
            }
        }

        /// <summary>
        /// Cleanup this instance of <see cref="OrderedPartDetailsViewModel"/> class
        /// </summary>
        public override void Cleanup()
        {
            // Each owned view model is cleaned up and then nulled. base.Cleanup runs last, after
            // all child objects are released.
            CleanupPoperties();

            if (SelectedPart != null)
            {
                SelectedPart.Cleanup();
                SelectedPart = null;
            }

            // PlannedMaintenance is never filled in this class, but it is still released if it was
            // set from outside.
            if (PlannedMaintenance != null)
            {
                this.PlannedMaintenance.Cleanup();
                this.PlannedMaintenance = null;
            }

            if (ComponentDetail != null)
            {
                ComponentDetail.Cleanup();
                ComponentDetail = null;
            }

            if (PlannedMaintenanceDetail != null)
            {
                PlannedMaintenanceDetail.Cleanup();
                PlannedMaintenanceDetail = null;
            }

            if (SelectedOrderLineItem != null)
            {
                // This is the same instance as SelectedPart after Refresh, which was already
                // cleaned up above. So it is only dropped here, not cleaned up a second time.
                SelectedOrderLineItem = null;
            }

            // The backing field is used here, so this change raises no property-changed
            // notification for OrderlineAuditLogs.
            if (_orderlineAuditLogs != null)
            {
                _orderlineAuditLogs.Cleanup();
                _orderlineAuditLogs = null;
            }

            base.Cleanup();
        }

        /// <summary>
        /// Cleanup poperties
        /// </summary>
        private void CleanupPoperties()
        {
            MaximumCostPerUnit = decimal.Zero;
            MinimumCostPerUnit = decimal.Zero;
            AverageCostPerUnit = decimal.Zero;
            // Cleared to null here, while a blank inventory id sets it to string.Empty. Bindings
            // see both as no currency.
            VesselCurrency = null;
        }
    }
}
