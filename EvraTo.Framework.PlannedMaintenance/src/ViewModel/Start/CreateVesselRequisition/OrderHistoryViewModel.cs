/*
 * A view model that shows the order history of a single spare part on a single vessel. Refresh
 * reads the selected part, currency name and vessel id from a parameter dictionary, then asks the
 * purchasing data service for that part's order lines. Each returned line is wrapped in a row view
 * model, and the rows replace the bound list. Busy state is held for the length of the request,
 * and each new request replaces the cancellation token. In the designer the constructor fills the
 * part and the list with sample values instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Marine.PMSOrders;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    /// <summary>
    /// Shows the past order lines of one spare part on one vessel.
    /// </summary>
    public class OrderHistoryViewModel: BaseNavigationViewModel
    {
        /// <summary>
        /// The selected spare. Its VesselInventoryId is the inventory id sent with the history
        /// request.
        /// </summary>
        private VesselInventoryResponse _partDetails;
        /// <summary>
        /// This collection is replaced as a whole on each successful load, not edited in place.
        /// Cleanup cleans up its rows.
        /// </summary>
        private SpecialisedObservableCollection<OrderLineHistoryResponseViewModel> _orderLineHistoryList;
        /// <summary>
        /// Taken from the CurrencyName entry of the refresh dictionary. This class only stores it
        /// for the view.
        /// </summary>
        private string _currencyName;

        public VesselInventoryResponse PartDetails
        {
            get => _partDetails;
            set => Set(() => PartDetails, ref _partDetails, value);
        }

        public SpecialisedObservableCollection<OrderLineHistoryResponseViewModel> OrderLineHistoryList
        {
            get => _orderLineHistoryList;
            set => Set(() => OrderLineHistoryList, ref _orderLineHistoryList, value);
        }

        public string CurrencyName
        {
            get => _currencyName;
            set => Set(() => CurrencyName, ref _currencyName, value);
        }

        /// <summary>
        /// The same text is passed as both titles, and the third base argument is null.
        /// </summary>
        public OrderHistoryViewModel() : base("View History", "View History", null)
        {
            // Used only as LastPurchaseCost of the sample part.
            var amount = 250;
            // At run time the constructor leaves PartDetails and the list null until Refresh
            // supplies them.
            if (IsInDesignMode)
            {
                PartDetails = new VesselInventoryResponse()
                {
                    PartName = "Exhaust Gas Economizer",
                    PlateSheetNumber = "P90103-0008",
                    LastPurchaseCost = amount,
                    MakerReferenceNumber = "MANB",
                    DrawingPosition = "90801-0212/086",
                    MeasurUnit = "Meter"
                };

                LoadDummyData();
            }
        }

        /// <summary>
        /// Expects a dictionary with the keys SelectedSpare, CurrencyName and VesselId. A missing
        /// key throws. The load is not awaited, so the call returns before the history arrives.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var param = parameter as Dictionary<string, object>;
            // This checks parameter, not param, so a non-dictionary argument gets past it and
            // param is null when it is indexed.
            if (parameter != null)
            {
                // Because of the as-cast, a value of the wrong type becomes null instead of
                // throwing. A null part then makes GetOrderHistory return without making a
                // request.
                PartDetails = param["SelectedSpare"] as VesselInventoryResponse;
                CurrencyName = param["CurrencyName"] as string;
                // A vessel id that is not a string becomes null, and the guard in GetOrderHistory
                // then rejects it.
                GetOrderHistory(param["VesselId"] as string);
            }
        }

        private async Task GetOrderHistory(string vesselId)
        {
            // This stays null if the request is cancelled, so the list update below is skipped.
            List<OrderLineHistoryResponse> data = null;
            // Nothing is fetched without both a part inventory id and a vessel id.
            if (PartDetails != null && !string.IsNullOrWhiteSpace(PartDetails.VesselInventoryId) && !string.IsNullOrWhiteSpace(vesselId))
            {
                // This is paired with RemoveIsBusy in the finally block, so the busy state is
                // released whether the call succeeds, is cancelled or throws.
                AddIsBusy();
                // A refresh cancels any history request still in progress.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                try
                {
                    // The token passed here is the one a later refresh releases to abort this
                    // call. Exceptions other than cancellation propagate once the finally block
                    // has run.
                    data = await VMService.DataService.PurchasingDataserviceAPI.GetOrderLineHistoryByInvId(new OrderLineHistoryRequest()
                    {
                        VES_ID = vesselId,
                        VIV_ID = PartDetails.VesselInventoryId
                    }, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty, null or cancelled result leaves the previous list in place rather than
                // clearing it.
                if (data != null && data.Any()) OrderLineHistoryList = new SpecialisedObservableCollection<OrderLineHistoryResponseViewModel>(data.Select(x=>new OrderLineHistoryResponseViewModel(x, NavigationContext)));
            }
        }

        /// <summary>
        /// Builds three sample rows that all use the design navigation context. Quantities fall
        /// between 5 and 19, and received dates fall 30 to 199 days before now, because the upper
        /// bound of Random.Next is exclusive. The second row has a fixed cost of 250, so it stays
        /// the same between previews while the other costs vary.
        /// </summary>
        private void LoadDummyData()
        {
            // Random values are used for design-time preview only.
            var _random = new Random();
            var orderLineHistoryList = new SpecialisedObservableCollection<OrderLineHistoryResponseViewModel>
            {
                new OrderLineHistoryResponseViewModel(new OrderLineHistoryResponse()
                {
                    OrderNo = "2565-00602",
                    ReceivedQty = _random.Next(5,20),
                    CostPerUnit = _random.Next(100,500),
                    ReceivedPort = "Dalia Terminal",
                    SupplierName = "ABCF",
                    ReceivedDate = DateTime.Now.AddDays(-_random.Next(30, 200))
                },  EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                new OrderLineHistoryResponseViewModel(new OrderLineHistoryResponse()
                {
                    OrderNo = "2565-00702",
                    ReceivedQty = _random.Next(5,20),
                    CostPerUnit = 250,
                    ReceivedPort = "Fujairah",
                    SupplierName = "XYZ",
                    ReceivedDate = DateTime.Now.AddDays(-_random.Next(30, 200))
                },  EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext()),
                new OrderLineHistoryResponseViewModel(new OrderLineHistoryResponse()
                {
                    OrderNo = "2565-00632",
                    ReceivedQty = _random.Next(5,20),
                    CostPerUnit = _random.Next(100,500),
                    SupplierName = "Ford",
                    ReceivedPort = "Galveston Offshore Lightering Area",
                    ReceivedDate = DateTime.Now.AddDays(-_random.Next(30, 200))
                },  EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
            };

            // The whole list is assigned through the property in a single step.
            OrderLineHistoryList = orderLineHistoryList;
        }

        /// <summary>
        /// This clears the backing fields directly, not through the properties, so it raises no
        /// property change notification.
        /// </summary>
        public override void Cleanup()
        {
            if (_partDetails != null)
            {
                _partDetails = null;
            }

            if (_orderLineHistoryList != null)
            {
                // Each row view model is cleaned up before the list is cleared and dropped.
                _orderLineHistoryList.CleanupItems();
                _orderLineHistoryList.Cleanup();
                _orderLineHistoryList.Clear();
                _orderLineHistoryList = null;
            }

            // The base cleanup runs last, after this class has released its own part and rows.
            base.Cleanup();
        }
    }
}
