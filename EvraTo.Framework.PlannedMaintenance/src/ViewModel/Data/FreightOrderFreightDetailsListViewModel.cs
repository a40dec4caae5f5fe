/*
 * Loads the freight details of one purchase order together with the list of transport modes they
 * can refer to. The constructor copies the company and order number from the given
 * PurchaseOrderIdentifier and immediately starts a refresh; without both keys, Refresh loads
 * nothing. Refresh fetches the transport modes and the freight header in parallel, and wraps each
 * detail line of the header in an OrderFreightEntityDetailsViewModel. The parameterless
 * constructor fills the collection with generated sample rows for the designer.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Common;
using EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance;



namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class FreightOrderFreightDetailsListViewModel : BaseEntityCollection<OrderFreightEntityDetailsViewModel>
    {
        private List<Lookup> _transportModeList;
        private readonly string _accountingCompanyIdentifier;
        private readonly string _orderNumber;

        /// <summary>
        /// Holds the last loaded header so its detail lines stay reachable until Cleanup.
        /// </summary>
        private OrderFreightHeaderEntityDetails _orderFreightHeader;

        /// <summary>
        /// Set raises PropertyChanged, so a view bound to this list updates once the transport
        /// modes arrive.
        /// </summary>
        public List<Lookup> TransportModeList
        {
            get { return _transportModeList; }
            set { Set(() => TransportModeList, ref _transportModeList, value); }
        }

        public FreightOrderFreightDetailsListViewModel(INavigationContext navigationContext, PurchaseOrderIdentifier order)
            : base(navigationContext)
        {
            // A null order leaves both keys null, which makes Refresh skip loading.
            if (order != null)
            {
                _accountingCompanyIdentifier = order.AccountingCompanyId;
                _orderNumber = order.OrderNumber;
            }

            // Runs the base refresh from the constructor, so data starts loading as soon as the
            // object is created.
            Refresh();
        }

        public FreightOrderFreightDetailsListViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                var oderFreightDetails = new SpecialisedObservableCollection<OrderFreightEntityDetailsViewModel>();

                var random = new System.Random();
                // Next(1, 10) gives 1 to 9, and the loop below stops before count, so 0 to 8 rows
                // are made; a count of 1 yields none.
                int count = random.Next(1, 10);

                for (var cnt = 1; cnt < count; cnt++)
                {
                    var item = new OrderFreightEntityDetails
                    {
                        OtdMasterAwb = "07" + cnt.ToString() + " - 4352267" + cnt.ToString(),
                        OtdHouseAwb = "AWB - " + cnt.ToString(),
                        OtdWeight = cnt * 10,
                        OtdPieces = cnt,
                        OtdTotalCbm = cnt * 100,
                        OtdNotes = "Design Time Notes",
                        TmdId = "GLAS000" + (cnt % 5)
                    };

                    oderFreightDetails.Add(new OrderFreightEntityDetailsViewModel(item, NavigationContext));
                }

                AddRange(oderFreightDetails);
            }
        }

        #region Implement BaseEntityCollection

        private async Task LoadTransportList(CancellationToken token)
        {
            TransportModeList = await VMService.DataService.PurchasingDataserviceAPI.GetTransportModes(token);
        }

        private async Task LoadTransportDetails(CancellationToken token)
        {
            var request = new GetOrderFreightHeaderRequest
            {
                AccountingCompanyId = _accountingCompanyIdentifier,
                OrderNumber = _orderNumber
            };

            _orderFreightHeader = await VMService.DataService.PurchasingDataserviceAPI.GetOrderFreightHeader(request, token);

            if (_orderFreightHeader != null)
            {
                // Select is lazy; the view models are created only when AddRange enumerates the
                // sequence.
                var wrappers = _orderFreightHeader.OrderFreightDetails.Select(x => new OrderFreightEntityDetailsViewModel(x, NavigationContext));

                AddRange(wrappers);
            }
        }

        protected override async Task Refresh(CancellationToken token)
        {
            if (_accountingCompanyIdentifier != null && _orderNumber != null)
            {
                // Both requests share the cancellation token and run at the same time; if either
                // one fails, awaiting WhenAll rethrows its exception.
                await Task.WhenAll(
                    LoadTransportList(token),
                    LoadTransportDetails(token)
                    );
            }
        }

        public override void Cleanup()
        {
            if (TransportModeList != null)
            {
                // The list is emptied before the property is cleared, and the setter then raises a
                // change so bindings let go of it.
                TransportModeList.Clear();
                TransportModeList = null;
            }

            if (_orderFreightHeader != null)
            {
                _orderFreightHeader = null;
            }

            base.Cleanup();
        }

        #endregion Implement BaseEntityCollection
    }
}
