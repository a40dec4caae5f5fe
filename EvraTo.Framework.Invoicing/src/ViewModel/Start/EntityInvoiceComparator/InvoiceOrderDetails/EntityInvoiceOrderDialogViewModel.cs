/*
 * Drives the View Order Details dialog by fetching the invoice's order header once and then
 * building two tabs that share it: an order line tab, selected first, and an invoice detail tab.
 * RefreshAsync takes the invoice id from its dictionary parameter, awaits the header fetch, then
 * builds the tabs and passes the same dictionary on to the tab collection's Refresh. The dialog's
 * Closed event is wired to the detail tab so its downloaded document is deleted, and Cleanup
 * unhooks it. Closing is refused while any load keeps the dialog busy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.InvoiceOrderDetails
{
    public class EntityInvoiceOrderDialogViewModel : BaseNavigationViewModel
    {
        #region Private Member Variable

        private EntityInvoiceOrderLineTabViewModel _entityInvoiceOrderLine;
        private EntityInvoiceDetailLineTabViewModel _entityInvoiceDetailLine;
        private EntityInvoiceOrderDetails _orderInvoiceDetails;
        private TabCollectionViewModel _items;

        #endregion Private Member Variable

        #region Public Properties

        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        #endregion Public Properties

        #region Constructor

        public EntityInvoiceOrderDialogViewModel() : base("View Order Details", "View Order Details")
        {
        }
        #endregion Constructor

        #region Private Methods

        private async Task GetDetails(string invoiceId, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // A cancelled fetch is swallowed and leaves the header as it was, so the tabs may
                // then be built with null details.
                _orderInvoiceDetails = await VMService.DataService.AccountsServiceCoreAPI.GetEntityOrderDetailForInvComparator(invoiceId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Must run after GetDetails, since both tabs take the fetched header in their
        /// constructors.
        /// </summary>
        private void InitializeTab(Dictionary<string, object> parameter)
        {
            _entityInvoiceOrderLine = new EntityInvoiceOrderLineTabViewModel(NavigationContext, _orderInvoiceDetails)
            {
                IsSelected = true
            };
            _entityInvoiceDetailLine = new EntityInvoiceDetailLineTabViewModel(NavigationContext, _orderInvoiceDetails);

            Items = new TabCollectionViewModel(NavigationContext, _entityInvoiceOrderLine, _entityInvoiceDetailLine);

            // Hooks the detail tab's file removal to this dialog's close; Cleanup removes the same
            // handler.
            Closed += _entityInvoiceDetailLine.EntityInvoiceOrderDialogViewModel_Closed;
            // The unchanged parameter dictionary is forwarded, so the detail tab's Refresh can
            // read the same InvoiceId key.
            Items.Refresh(parameter);
        }

        #endregion Private Methods

        #region Overriden Methods

        /// <summary>
        /// Prevents closing mid-fetch, which would otherwise build tabs for a dialog already being
        /// closed.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        #endregion Overriden Methods

        #region IRefreshable Members

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter is not null)
            {
                // A non-dictionary or empty dictionary is ignored entirely, leaving the tabs as
                // they were.
                if (parameter is Dictionary<string, object> input && input.Any())
                {
                    string invoiceId = null;
                    if (input.ContainsKey("InvoiceId"))
                    {
                        invoiceId = System.Convert.ToString(input["InvoiceId"]);
                    }

                    ReleaseCurrentCancelationToken();
                    CancellationToken token = CreateCurrentCancelationToken();

                    // Awaited before the tabs are built because their constructors read the header
                    // it sets.
                    await GetDetails(invoiceId, token);

                    RaiseCommandChanges();
                    InitializeTab(input);
                }
            }
        }

        #endregion IRefreshable Members

        #region Cleanup

        /// <summary>
        /// The tab collection is cleaned before the individual tabs, and the Closed handler is
        /// removed before the detail tab is released.
        /// </summary>
        public override void Cleanup()
        {
            if (_items is not null)
            {
                _items.Cleanup();
                _items = null;
            }

            if (_entityInvoiceDetailLine is not null)
            {
                Closed -= _entityInvoiceDetailLine.EntityInvoiceOrderDialogViewModel_Closed;
                _entityInvoiceDetailLine.Cleanup();
                _entityInvoiceDetailLine = null;
            }

            if (_entityInvoiceOrderLine is not null)
            {
                _entityInvoiceOrderLine.Cleanup();
                _entityInvoiceOrderLine = null;
            }

            _orderInvoiceDetails = null;

            base.Cleanup();
        }

        #endregion
    }
}
