/*
 * Shows the header and line items of one sales shipment. RefreshAsync copies header values from a
 * dictionary of navigation parameters into fields and raises change notifications for each header
 * property. When an identifier is supplied, it then loads the shipment's lines from the sales
 * order service and wraps each one in a line view model bound to the navigation context. The
 * header properties have getters only, so they change only through a refresh.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Threading;
using Telerik.Windows.Controls.Navigation;
using EvraTo.DataServices.Shared.Tokens;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Purchasing;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Resource;
using System.Threading;
#region Models
#endregion
#region ViewModel
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.SalesOrder;
#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.Delivery
{
    public class SalesShipmentDetailNavigationViewModel : BaseNavigationViewModel
    {
        private string _coyId;
        private string _orderNo;
        private string _shipmentNo;
        private string _shipmentType;
        private string _shippingCompany;
        private string _deliveryLocation;
        private decimal? _shippingAmount;
        private string _curId;

        /// <summary>
        /// Created on first load and reused by later loads; disposed in Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<SalesshipmentLineDetailsViewModel> _shipmentLines;

        public string CoyId
        {
            get { return _coyId; }
        }

        public string OrderNo
        {
            get { return _orderNo; }
        }

        public string ShipmentNo
        {
            get { return _shipmentNo; }
        }

        public string ShipmentType
        {
            get { return _shipmentType; }
        }

        /// <summary>
        /// Exposes _shippingCompany, which is filled from the Customer navigation parameter.
        /// </summary>
        public string ShippingtCompany
        {
            get { return _shippingCompany; }
        }
        
        public string DeliveryLocation
        {
            get { return _deliveryLocation; }
        }

        /// <summary>
        /// Exposes _shippingAmount, which stays null until an Amount parameter arrives.
        /// </summary>
        public decimal? ShipmentAmount
        {
            get { return _shippingAmount;}
        }

        public string CurId
        {
            get { return _curId;}
        }

        public SpecialisedObservableCollection<SalesshipmentLineDetailsViewModel> ShipmentLines
        {
            get { return _shipmentLines; }
            set { Set(() => ShipmentLines, ref _shipmentLines, value); }
        }

        public SalesShipmentDetailNavigationViewModel()
            : base(Model.Constant.ShipmentDetailsTitle, Model.Constant.ShipmentDetailsTitle)
        {
            
        }

        /// <summary>
        /// Only a dictionary parameter is processed. A missing key leaves that field at its
        /// previous value. Convert.ToString turns a present null into an empty string, and
        /// Convert.ToDecimal turns a present null Amount into 0 but throws FormatException on
        /// non-numeric text.
        /// </summary>
        public async override Task RefreshAsync(object parameter)
        {
            if (parameter is Dictionary<string, object>)
            {
                Dictionary<string, object> navParams = parameter as Dictionary<string, object>;

                if (navParams != null)
                {
                    string _identifier = null;

                    // This key is the literal "CoyId", not a NavigationParameterConstant, so
                    // callers must pass exactly that string.
                    if(navParams.ContainsKey("CoyId"))
                    {
                        _coyId = Convert.ToString(navParams["CoyId"]);
                    }

                    if(navParams.ContainsKey(NavigationParameterConstant.OrderNumber))
                    {
                        _orderNo = Convert.ToString(navParams[NavigationParameterConstant.OrderNumber]);
                    }

                    if (navParams.ContainsKey(NavigationParameterConstant.ShipReferenceNumber))
                    {
                        _shipmentNo =  Convert.ToString(navParams[NavigationParameterConstant.ShipReferenceNumber]);
                    }

                    if (navParams.ContainsKey(NavigationParameterConstant.Type))
                    {
                        _shipmentType = Convert.ToString(navParams[NavigationParameterConstant.Type]);
                    }

                    if (navParams.ContainsKey(NavigationParameterConstant.Customer))
                    {
                        _shippingCompany = Convert.ToString(navParams[NavigationParameterConstant.Customer]);
                    }

                    if (navParams.ContainsKey(NavigationParameterConstant.CurrencyId))
                    {
                        _curId = Convert.ToString(navParams[NavigationParameterConstant.CurrencyId]);
                    }

                    if (navParams.ContainsKey(NavigationParameterConstant.Amount))
                    {
                        _shippingAmount = Convert.ToDecimal(navParams[NavigationParameterConstant.Amount]);
                    }

                    if (navParams.ContainsKey(NavigationParameterConstant.DeliveryLocation))
                    {
                        _deliveryLocation = Convert.ToString(navParams[NavigationParameterConstant.DeliveryLocation]);
                    }

                    if (navParams.ContainsKey(NavigationParameterConstant.Identifier))
                    {
                        _identifier = Convert.ToString(navParams[NavigationParameterConstant.Identifier]);
                    }

                    // Raised by hand because the header properties have no setters that would
                    // notify.
                    RaisePropertyChanged(() => CoyId);
                    RaisePropertyChanged(() => OrderNo);
                    RaisePropertyChanged(() => ShipmentNo);
                    RaisePropertyChanged(() => ShipmentType);
                    RaisePropertyChanged(() => ShippingtCompany);
                    RaisePropertyChanged(() => DeliveryLocation);
                    RaisePropertyChanged(() => CurId);
                    RaisePropertyChanged(() => ShipmentAmount);

                    // A missing, empty or whitespace identifier skips loading, and any lines
                    // already shown stay.
                    if (!string.IsNullOrWhiteSpace(_identifier))
                    {
                        await GetOrderLines(_identifier);
                    }
                }
            }
        }

        /// <summary>
        /// Releases the current token and creates a new one before the call. Busy state is balanced
        /// in finally, and a cancelled call leaves shipmentOrderLines null, so nothing is added.
        /// </summary>
        private async Task GetOrderLines(string identifier)
        {
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            List<SalesshipmentLineDetails> shipmentOrderLines = null;
            AddIsBusy();

            try
            {
                shipmentOrderLines = await VMService.DataService.SalesOrderServiceCoreAPI.SalesShipmentLines(identifier, token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }

            // Assigning through the property raises its change notification, so bindings pick up
            // the new collection.
            if(_shipmentLines == null)
            {
                ShipmentLines = new SpecialisedObservableCollection<SalesshipmentLineDetailsViewModel>(NavigationContext);
            }

            // Each returned line is wrapped and appended to the existing contents in one AddRange
            // call.
            if(shipmentOrderLines != null && shipmentOrderLines.Any())
            {
                ShipmentLines.AddRange((shipmentOrderLines.Select(x => new SalesshipmentLineDetailsViewModel(x, NavigationContext))).ToList());
            }
        }

        /// <summary>
        /// The collection is cleaned up and dropped before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_shipmentLines != null)
            {
                _shipmentLines.Cleanup();
                _shipmentLines = null;
            }

            base.Cleanup();
        }
    }
}
