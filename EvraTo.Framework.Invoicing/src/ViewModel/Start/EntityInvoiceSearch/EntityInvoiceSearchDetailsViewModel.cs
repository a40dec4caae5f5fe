/*
 * Loads and shows the side details of one invoice picked from search results. Assigning a
 * different SelectedInvoice starts an asynchronous load that cancels any load still running, so
 * details for an earlier pick are abandoned. The load fetches the details by the invoice header
 * id, and a null selection clears them. A command lets the user open the order behind the shown
 * invoice.
 */
using GalaSoft.MvvmLight.Command;

using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;

using System.Threading;
using System.Threading.Tasks;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceSearch
{
    public class EntityInvoiceSearchDetailsViewModel : BaseDetailsViewModel<EntityInvoiceSearchResponse>
    {
        #region Members

        private EntityInvoiceSideDetails _selectedInvoiceDetail;
        private EntityInvoiceSearchResponse _selectedInvoice;

        #endregion Members

        #region Constructors

        /// <summary>
        /// The flag decides at construction whether the details panel is shown.
        /// </summary>
        public EntityInvoiceSearchDetailsViewModel(INavigationContext context, bool isDetailVisible)
            : base(context)
        {
            this.IsVisible = isDetailVisible;
        }

        /// <summary>
        /// Parameterless constructor; in design mode it makes the panel visible so the designer
        /// shows it.
        /// </summary>
        public EntityInvoiceSearchDetailsViewModel()
        {
            if (this.IsInDesignMode)
            {
                this.IsVisible = true;
            }
        }

        #endregion Constructors

        #region Event Handlers

        /// <summary>
        /// Runs for each real change of SelectedInvoice; cancellation means a newer selection took
        /// over, so it is swallowed quietly.
        /// </summary>
        private async Task OnSelectedInvoiceChanged()
        {
            this.AddIsBusy();

            try
            {
                if (this.SelectedInvoice != null)
                {
                    //Release current cancellation token of the next instance has been requested
                    this.ReleaseCurrentCancelationToken();
                    // The new token is created after the old one is released, so only the latest
                    // selection's request can complete.
                    var token = this.CreateCurrentCancelationToken();

                    await this.Refresh(this.SelectedInvoice, token);
                }
                else
                {
                    this.SelectedInvoiceDetails = null;
                }
            }
            catch (System.OperationCanceledException)
            {
                
            }
            finally
            {
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Opens the procurement item view only when both the order number and accounting company
        /// are non-empty; otherwise nothing happens.
        /// </summary>
        private void NavigateOrder(EntityInvoiceSideDetails invoiceDetails)
        {
            this.AddIsBusy();

            if (invoiceDetails != null && !string.IsNullOrEmpty(invoiceDetails.AccountingCompanyId) && !string.IsNullOrEmpty(invoiceDetails.OrderNumber))
            {
                this.VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(invoiceDetails.OrderNumber, invoiceDetails.AccountingCompanyId);
            }

            this.RemoveIsBusy();
        }

        #endregion Event Handlers

        #region Properties

        public EntityInvoiceSideDetails SelectedInvoiceDetails
        {
            get { return _selectedInvoiceDetail; }
            set { this.Set(() => this.SelectedInvoiceDetails, ref _selectedInvoiceDetail, value); }
        }

        public EntityInvoiceSearchResponse SelectedInvoice
        {
            get { return _selectedInvoice; }
            set
            {
                if (this.Set(() => this.SelectedInvoice, ref _selectedInvoice, value))
                    this.OnSelectedInvoiceChanged();
            }
        }

        #endregion Properties

        #region Private Methods

        /// <summary>
        /// A null entity leaves the current details untouched; a cancelled fetch also keeps the
        /// previous details rather than clearing them.
        /// </summary>
        protected async override Task Refresh(EntityInvoiceSearchResponse entity, CancellationToken token)
        {
            if (entity != null)
            {
                try
                {
                    this.SelectedInvoiceDetails = await this.VMService.DataService.AccountsServiceCoreAPI
                    .GetEntityInvoiceDetail(entity.InvoiceHeaderId, token);
                }
                catch (System.OperationCanceledException)
                {

                }
            }
        }

        protected override void Reset()
        {
            
        }

        #endregion Private Methods

        #region Commands

        private RelayCommand<EntityInvoiceSideDetails> _navigateOrderCommand;
        public RelayCommand<EntityInvoiceSideDetails> NavigateOrderCommand
        {
            get
            {
                return _navigateOrderCommand = _navigateOrderCommand ??
                    new RelayCommand<EntityInvoiceSideDetails>(this.NavigateOrder);
            }
        }
        #endregion Commands

        #region Cleanup
        /// <summary>
        /// Clears the fields directly, bypassing the setter, so no change notification or new
        /// detail load is triggered during teardown.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedInvoiceDetail != null)
                _selectedInvoiceDetail = null;

            if (_selectedInvoice != null)
                _selectedInvoice = null;

            base.Cleanup();
        }
        #endregion
    }
}
