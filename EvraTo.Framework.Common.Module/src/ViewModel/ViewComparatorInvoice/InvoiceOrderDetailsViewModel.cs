namespace EvraTo.Framework.Common.Module.ViewModel.ViewComparatorInvoice
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.Contracts.Custom.Common;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Model.DocumentAPI;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using InvoiceOrderDetailsViewModelBase = EvraTo.Framework.Common.Module.ViewModelBase.InvoiceOrderDetailsViewModel;

    /// <summary>
    /// Represents the view model class for the Invoice Order Details.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />.
    public class InvoiceOrderDetailsViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The module list.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.Module> _moduleList;

        /// <summary>
        /// The order invoice details.
        /// </summary>
        private InvoiceOrderDetailsViewModelBase _orderInvoiceDetails;

        /// <summary>
        /// The order lines details.
        /// </summary>
        private List<InvoiceOrderLineDetails> _orderLinesDetails;

        /// <summary>
        /// The full file path.
        /// </summary>
        private string _filePath;

        /// <summary>
        /// The freight order.
        /// </summary>
        private bool _isFreightOrder;

        /// <summary>
        /// The is purchasing module access.
        /// </summary>
        private bool _isPurchasingModuleAccess;

        /// <summary>
        /// The navigate order command.
        /// </summary>
        private RelayCommand _navigateOrderCommand;

        /// <summary>
        /// Gets or sets the order invoice details.
        /// </summary>
        /// <value>
        /// The order invoice details.
        /// </value>
        public InvoiceOrderDetailsViewModelBase OrderInvoiceDetails
        {
            get
            {
                return this._orderInvoiceDetails;
            }

            set
            {
                this.Set(() => this.OrderInvoiceDetails, ref this._orderInvoiceDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the order lines details.
        /// </summary>
        /// <value>The order lines details.</value>
        public List<InvoiceOrderLineDetails> OrderLinesDetails
        {
            get
            {
                return this._orderLinesDetails;
            }

            set
            {
                this.Set(() => this.OrderLinesDetails, ref this._orderLinesDetails, value);
            }
        }

        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath
        {
            get
            {
                return this._filePath;
            }

            set
            {
                this.Set(() => this.FilePath, ref this._filePath, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is freight order].
        /// </summary>
        /// <value><c>true</c> if [is freight order]; otherwise, <c>false</c>.</value>
        public bool IsFreightOrder
        {
            get
            {
                return this._isFreightOrder;
            }

            set
            {
                this.Set(() => this.IsFreightOrder, ref this._isFreightOrder, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is purchasing module access].
        /// </summary>
        /// <value><c>true</c> if [is purchasing module access]; otherwise, <c>false</c>.</value>
        public bool IsPurchasingModuleAccess
        {
            get
            {
                return this._isPurchasingModuleAccess;
            }

            set
            {
                this.Set(() => this.IsPurchasingModuleAccess, ref this._isPurchasingModuleAccess, value);
            }
        }

        /// <summary>
        /// Gets the navigate order command.
        /// </summary>
        /// <value>
        /// The navigate order command.
        /// </value>
        public RelayCommand NavigateOrderCommand
        {
            get
            {
                return this._navigateOrderCommand ?? (this._navigateOrderCommand = new RelayCommand(this.NavigateOrder));
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InvoiceOrderDetailsViewModel" /> class.
        /// </summary>
        public InvoiceOrderDetailsViewModel()
            : base("Order Details", "Order Details", null)
        {
            // At design time, sample parameters go through the normal Refresh path so the designer
            // shows data.
            if (this.IsInDesignMode)
            {
                Dictionary<string, object> parameters = new Dictionary<string, object>
                {
                    { "InvoiceId", "GLAS00564788" }
                };
                this.Refresh(parameters);
            }
        }

        /// <summary>
        /// Gets the modules list asynchronous.
        /// </summary>
        private async void GetModulesListAsync()
        {
            await this.GetModulesList();
        }

        /// <summary>
        /// Gets the modules list.
        /// </summary>
        /// <returns>The Task.</returns>
        private async Task GetModulesList()
        {
            // This releases the shared cancellation token, which cancels any call still running on
            // it, including a GetDetails started earlier.
            this.ReleaseCurrentCancelationToken();
            this.AddIsBusy();
            try
            {
                // Until this completes, the module list is null and NavigateOrder does nothing.
                this._moduleList = await this.VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException)
            {
                // do nothing
            }
            finally
            {
                // Busy is removed in finally so a failed call does not leave the view busy.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Checks if assigned.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <returns>Assigned true or false.</returns>
        private bool CheckIfModuleIsAssigned(string moduleName)
        {
            bool assigned = false;
            // With no module list loaded, or no module name, the result is false.
            if (moduleName != null && this._moduleList != null)
            {
                assigned = this._moduleList != null && this._moduleList.Any((x) => x.ModuleName == moduleName);
            }

            return assigned;
        }

        /// <summary>
        /// Navigates the order.
        /// </summary>
        private void NavigateOrder()
        {
            // Navigation needs Purchasing access plus both an order number and an accounting
            // company id; if either is missing, nothing happens.
            if (this.CheckIfModuleIsAssigned("Purchasing"))
            {
                if (this.OrderInvoiceDetails != null && !string.IsNullOrEmpty(this.OrderInvoiceDetails.AccountingCompanyId) && !string.IsNullOrEmpty(this.OrderInvoiceDetails.OrderNumber))
                {
                    this.VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(this.OrderInvoiceDetails.OrderNumber, this.OrderInvoiceDetails.AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// Function is responsible for fetching details of invoices orders.
        /// </summary>
        /// <param name="invoiceId">Id of invoice which is selected.</param>
        /// <returns>The Task.</returns>
        private async Task GetDetails(string invoiceId)
        {
            InvoiceOrderDetails result = null;

            // reset filepath to null
            this.FilePath = null;

            this.AddIsBusy();
            // The previous token is released before a new one is made, so only the latest request
            // can finish and set data.
            this.ReleaseCurrentCancelationToken();
            CancellationToken token = this.CreateCurrentCancelationToken();
            // Cancellation and other errors are caught, so RemoveIsBusy still runs.
            try
            {
                // fetch details from Server
                result = await this.VMService.DataService.AccountsServiceCoreAPI.GetOrderDetailForInvComparator(invoiceId, token);
            }
            catch (Exception)
            {
            }

            // After a cancellation, result stays null and the previous order data is kept.
            if (result != null)
            {
                // Order List
                this.OrderLinesDetails = result.InvoiceOrderLines;

                // Order details
                this.OrderInvoiceDetails = new InvoiceOrderDetailsViewModelBase(result, this.NavigationContext);

                // Download File
                try
                {
                    // Either document id is enough to start a download; both are sent as they are,
                    // even if one is empty.
                    if (!string.IsNullOrWhiteSpace(this.OrderInvoiceDetails.InvoiceDocEttId) || !string.IsNullOrWhiteSpace(this.OrderInvoiceDetails.InvoiceDocumentId))
                    {
                        this.FilePath = await this.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(
                            new DownloadInvoiceDocumentRequest()
                            {
                                EttId = this.OrderInvoiceDetails.InvoiceDocEttId,
                                IndId = this.OrderInvoiceDetails.InvoiceDocumentId
                            },
                            new CustomQueueRequest()
                            {
                                HideDownloadedDocumentOnUI = true
                            },
                            token);
                    }
                }
                catch (Exception)
                {
                }

            }

            this.RemoveIsBusy();
        }

        /// <summary>
        /// Refreshes the view model with the passed parameter.
        /// </summary>
        /// <param name="parameter">The parameter to be used to load the model.</param>
        protected override async void Refresh(object parameter)
        {
            // Any other parameter type is ignored. The dictionary must contain InvoiceId or the
            // indexer throws.
            Dictionary<string, object> parameters = parameter as Dictionary<string, object>;
            if (parameters != null)
            {
                string orderId = (string)parameters["InvoiceId"];

                // get details
                this.GetModulesListAsync();
                await this.GetDetails(orderId);
            }
        }

        /// <summary>
        /// Invoice Order Details Viewmodel get closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void InvoiceOrderDetailsViewModel_Closed(object sender, EventArgs e)
        {
            // delete the downloaded file if exists.
            if (File.Exists(this._filePath))
            {
                // Failure to delete, for example while the file is still open, is ignored.
                try { File.Delete(this._filePath); } catch (Exception) { }
            }
        }

        /// <summary>
        /// Called to run cleanup logic when class is no longer being used, i.e. this class is disposing (IDisposable).
        /// </summary>
        public override void Cleanup()
        {
            if (this.OrderInvoiceDetails != null)
            {
                this.OrderInvoiceDetails.Cleanup();
                this.OrderInvoiceDetails = null;
            }

            if (this.OrderLinesDetails != null)
            {
                this.OrderLinesDetails.Clear();
                this.OrderLinesDetails = null;
            }

            this._navigateOrderCommand = null;

            // Unsubscribing is harmless even if the handler was never attached.
            this.Closed -= this.InvoiceOrderDetailsViewModel_Closed;

            base.Cleanup();
        }
    }
}
