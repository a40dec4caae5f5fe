/*
 * Backs the freight details tab for one freight order, identified by the company id and order
 * number given to the constructor. Initialise turns these into the selected order identifier, and
 * the property setter then starts the load. The load builds a transport entry list view model for
 * the order and fetches the invoice and delivery detail from the purchasing data service, with the
 * busy count held for the whole call. Cleanup releases the list view model and clears the
 * selection and the detail before the base cleanup.
 */
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.DataServiceContracts.Custom;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ViewFreightOrder
{
	public class FreightOrderFreightDetailsTabViewModel : TabItemViewModel<ViewOrderParamters>
	{
        /// <summary>
        /// Both values are only stored by the constructor and are read by Initialise, which
        /// combines them into the selected order identifier.
        /// </summary>
        private string _freightOrder;
        private string _coyId;
		PurchaseOrderIdentifier _selectedFreightOrderNumber;
        public PurchaseOrderIdentifier SelectedFreightOrderNumber
		{
			get { return _selectedFreightOrderNumber; }
			set
			{
				// The reload runs only when Set reports that the stored value changed, so
				// assigning a value Set treats as equal does not fetch the details again.
				if (Set<PurchaseOrderIdentifier>(() => this.SelectedFreightOrderNumber, ref _selectedFreightOrderNumber, value))
				{
					GetFreightDetails();
				}
			}
        }
        FreightOrderFreightDetailsListViewModel _orderTransportEntryList;

        public FreightOrderFreightDetailsListViewModel OrderTransportEntryList
        {
            get { return _orderTransportEntryList; }
            set { Set<FreightOrderFreightDetailsListViewModel>(() => this.OrderTransportEntryList, ref _orderTransportEntryList, value); }
        }
        OrderInvoiceDeliveryDetail _invoiceDeliveryDetail;
        public OrderInvoiceDeliveryDetail InvoiceDeliveryDetail
		{
			get { return _invoiceDeliveryDetail; }
			set	{ Set<OrderInvoiceDeliveryDetail>(() => this.InvoiceDeliveryDetail, ref _invoiceDeliveryDetail, value);	}
		}
		
		/// <summary>
		/// The constructor only stores the identifiers and starts no data access; loading begins
		/// when Initialise assigns SelectedFreightOrderNumber.
		/// </summary>
		public FreightOrderFreightDetailsTabViewModel(INavigationContext context, string freightOrder, string coyId) : base(context,"FREIGHT DETAILS",false)
		{
            this._freightOrder = freightOrder;
            this._coyId = coyId;
        }

		/// <summary>
		/// Parameterless constructor for the designer: it fills sample values only when
		/// IsInDesignMode is true, and leaves the view model empty otherwise.
		/// </summary>
		public FreightOrderFreightDetailsTabViewModel() : base( EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),"",false)
		{
			if (this.IsInDesignMode)
			{
				const int numericVariable = 10;

                const int numericVariableOne = 1;

                InvoiceDeliveryDetail = new OrderInvoiceDeliveryDetail()
				{
					TotalCubicMeters = numericVariable,
					WeightInKG = numericVariable,
                    OrderReceivedDate = DateTime.Now,
                    NumberOfPieces = 10,
					OrderExpectedOnPort = "Mumbai",
					AccountId = "5430900",
					AccountCodeDescription = "FREIGHT FORWARDING",
					OutstandingDeliveryCost = numericVariableOne,
                    ExpectedDeliveryDate =DateTime.Now,
				};

				SelectedFreightOrderNumber = new PurchaseOrderIdentifier()
				{
					AccountingCompanyId = "3487",
					OrderNumber = "90129"
				};				
				OrderTransportEntryList = new FreightOrderFreightDetailsListViewModel();
			}
		}

        public override void Initialise()
        {
            // A new identifier is built from the stored constructor values, and assigning it
            // through the property setter triggers GetFreightDetails.
            this.SelectedFreightOrderNumber = new PurchaseOrderIdentifier { AccountingCompanyId = this._coyId, OrderNumber = this._freightOrder };
        }

        /// <summary>
		/// Gets the freight details.
		/// </summary>
		private void GetFreightDetails()
		{

			// The task is not awaited, so the setter returns as soon as the load reaches its first
			// await, while the load finishes in the background.
			Task taskGetFreightDetailsAsync = this.GetFreightDetailsAsync(this.SelectedFreightOrderNumber);
			
		}

		/// <summary>
		/// Gets the freight details asynchronous.
		/// </summary>
		/// <param name="selectedFreightOrderNumber">The selected freight order number.</param>
		private async Task GetFreightDetailsAsync(PurchaseOrderIdentifier selectedFreightOrderNumber)
		{
			// Every AddIsBusy here is matched by the RemoveIsBusy in the finally block, so the
			// busy count comes back down even when the call is cancelled or throws.
			base.AddIsBusy();

			// The token is taken before the first await, so this request is tied to the
			// cancellation scope that is current when the load starts.
			var cancelToken = base.GetCurrentCancellationToken();
		

			try
			{
				if (selectedFreightOrderNumber != null)
				{
					// The list view model gets its own copy of the identifier rather than the
					// selected instance itself.
					this.OrderTransportEntryList = new FreightOrderFreightDetailsListViewModel(base.NavigationContext,
						new PurchaseOrderIdentifier()
						{
							AccountingCompanyId = selectedFreightOrderNumber.AccountingCompanyId,
							OrderNumber = selectedFreightOrderNumber.OrderNumber
						});

					// The delivery detail is requested with the same company id and order number
					// as the list; a cancelled call leaves the previous detail in place.
					this.InvoiceDeliveryDetail = await VMService.DataService.PurchasingDataserviceAPI.GetOrderInvoiceDeliveryDetail(new GetOrderInvoiceDeliveryDetailRequest()
					{
						AccountingCompanyId = selectedFreightOrderNumber.AccountingCompanyId,
						OrderNumber = selectedFreightOrderNumber.OrderNumber
					}, cancelToken);
				}
				else
				{
					// With no selection the list view model is still rebuilt, this time with a
					// null identifier, and the delivery detail is cleared so the tab shows nothing
					// for the order.
					this.OrderTransportEntryList = new FreightOrderFreightDetailsListViewModel(base.NavigationContext,null);

					this.InvoiceDeliveryDetail = null;

				}


			}
			catch (OperationCanceledException e) { } // dont worry normal if token is cancelled upon. i.e. fast scolling
			
			finally
			{
				base.RemoveIsBusy();

			}

		}

        /// <summary>
        /// This tab's own members are released first and the base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            this.CleanupFreightDetails();
            base.Cleanup();
        }

        /// <summary>
        /// Cleanup is called on the list view model before the reference is dropped; the null check
        /// keeps this safe when no load ever ran.
        /// </summary>
        void CleanupFreightDetails()
        {
            if (this.OrderTransportEntryList != null)
            {
                this.OrderTransportEntryList.Cleanup();
                this.OrderTransportEntryList = null;
            }
            this.SelectedFreightOrderNumber = null;
            this.InvoiceDeliveryDetail = null;
        }
    
	}
}
