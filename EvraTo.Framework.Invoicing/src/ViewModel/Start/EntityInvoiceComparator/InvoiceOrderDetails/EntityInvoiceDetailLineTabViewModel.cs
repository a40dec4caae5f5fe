/*
 * Backs the invoice-details tab of the order comparison dialog by loading, in parallel, the user's
 * module rights, the invoice's line details and its attached invoice document. The constructor
 * takes the order header already fetched by the dialog and wraps it in a view model, and Refresh
 * then uses the invoice id from its parameter dictionary for the three loads under one
 * cancellation token. The module rights gate the two navigation commands, one to the purchase
 * order and one to a ledger voucher. The document is downloaded to a local file, and the dialog's
 * Closed event deletes that file through the public handler.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.EntityPO;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.EntityInvoiceComparator.InvoiceOrderDetails
{
    public class EntityInvoiceDetailLineTabViewModel : TabItemViewModel<Dictionary<string, object>>
    {
        #region Private Members

        private bool _isNavigateVoucher;
        private EntityInvoiceOrderDetailsViewModel _orderInvoiceDetails;
        private bool _isOrderTypeService;
        /// <summary>
        /// Replaced only when the service returns at least one line, so an empty or cancelled load
        /// keeps whatever the previous refresh showed.
        /// </summary>
        private SpecialisedObservableCollection<EntityPOInvoiceOrderLineDetailViewModel> _invoiceDetails;
        private bool _hasPurchasingRights;
        private bool _isOrderTypeConsumables;
        /// <summary>
        /// Local path of the downloaded invoice document, cleared at the start of each document
        /// load and deleted when the owning dialog closes.
        /// </summary>
        private string _filePath;
        private RelayCommand _navigateOrderCommand;
        private RelayCommand<string> _navigateVoucherCommand;

        #endregion Private Members

        #region Public Properties

        public bool IsNavigateVoucher
        {
            get
            {
                return _isNavigateVoucher;
            }
            set
            {
                Set(() => IsNavigateVoucher, ref _isNavigateVoucher, value);
            }
        }

        public EntityInvoiceOrderDetailsViewModel OrderInvoiceDetails
        {
            get
            {
                return _orderInvoiceDetails;
            }
            set
            {
                Set(() => OrderInvoiceDetails, ref _orderInvoiceDetails, value);
            }
        }

        public bool IsOrderTypeService
        {
            get
            {
                return _isOrderTypeService;
            }
            set
            {
                Set(() => IsOrderTypeService, ref _isOrderTypeService, value);
            }
        }

        public SpecialisedObservableCollection<EntityPOInvoiceOrderLineDetailViewModel> InvoiceDetails
        {
            get
            {
                return _invoiceDetails;
            }
            set
            {
                Set(() => InvoiceDetails, ref _invoiceDetails, value);
            }
        }

        public bool HasPurchasingRights
        {
            get
            {
                return _hasPurchasingRights;
            }
            set
            {
                Set(() => HasPurchasingRights, ref _hasPurchasingRights, value);
            }
        }

        public bool IsOrderTypeConsumables
        {
            get
            {
                return _isOrderTypeConsumables;
            }
            set
            {
                Set(() => IsOrderTypeConsumables, ref _isOrderTypeConsumables, value);
            }
        }

        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                Set(() => FilePath, ref _filePath, value);
            }
        }

        public RelayCommand NavigateOrderCommand
        {
            get
            {
                // Created once on first access; Cleanup nulls it, so a later access builds a new
                // command.
                return _navigateOrderCommand ??= new RelayCommand(NavigateOrder);
            }
        }

        public RelayCommand<string> NavigateVoucherCommand
        {
            get
            {
                return _navigateVoucherCommand ??= new RelayCommand<string>(NavigateToVoucher);
            }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// orderInvoiceDetails may be null, for example when the dialog's fetch was cancelled; then
        /// OrderInvoiceDetails stays null and both commands and the document download do nothing.
        /// </summary>
        public EntityInvoiceDetailLineTabViewModel(INavigationContext context, EntityInvoiceOrderDetails orderInvoiceDetails) : base(context, "INVOICE DETAILS", isPrintable: false)
        {
            // Design-time data lets the view render in a designer without calling any services.
            if (IsInDesignMode)
            {
                var parameter = new Dictionary<string, object> { { "InvoiceId", "D90200000122" } };
                OrderInvoiceDetails = new EntityInvoiceOrderDetailsViewModel(
                    new()
                    {
                        AccountingCompanyId = "VPLN",
                        OrderNumber = "00154",
                        OrderTitle = "Test Entity Client",
                        SupplierName = "Test Entity Client",
                        OrderCurrency = "USD",
                        POAmount = 100,
                        OrderFreightAmount = 0,
                        InvoiceNumber = "Test_Sup",
                        InvoiceSupplier = "Test Entity Client",
                        InvoiceCurrency = "USD",
                        InvoiceTotalCost = 107
                    }, Common.Services.Default.NavigationContext.DesignContext());
            }
            else
            {
                if (orderInvoiceDetails is not null)
                {
                    // Compares the order's type id with the key value of the Service purchase
                    // order type, so the view can switch layout for service orders.
                    IsOrderTypeService = (orderInvoiceDetails.OrderTypeId == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Service));
                    OrderInvoiceDetails = new EntityInvoiceOrderDetailsViewModel(orderInvoiceDetails, NavigationContext);
                }
            }
        }

        #endregion Constructor

        #region Command Methods

        /// <summary>
        /// Opens the ledger for the voucher passed as the command parameter, but only once an order
        /// with an accounting company is loaded.
        /// </summary>
        private void NavigateToVoucher(string selectedVoucher)
        {
            if (OrderInvoiceDetails is not null && !string.IsNullOrEmpty(OrderInvoiceDetails.AccountingCompanyId))
            {
                Dictionary<string, object> parameter = new()
                {
                    { "voucherId", selectedVoucher },
                    { "accountingCompanyId", OrderInvoiceDetails.AccountingCompanyId },
                    { "voucherType", EnumsHelper.GetKeyValue(JournalType.PO) }
                };

                // The second argument joins the voucher id and company id with no separator, so
                // voucher V1 in company C1 gives V1C1.
                VMService.ModuleNavigationService.Ledger.CreateVesselAccountLedger(parameter, selectedVoucher + OrderInvoiceDetails.AccountingCompanyId);
            }
        }

        private void NavigateOrder()
        {
            // All four checks must pass; without purchasing rights or an order number the command
            // silently does nothing.
            if (HasPurchasingRights && OrderInvoiceDetails is not null && !string.IsNullOrEmpty(OrderInvoiceDetails.AccountingCompanyId) && !string.IsNullOrEmpty(OrderInvoiceDetails.OrderNumber))
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(OrderInvoiceDetails.OrderNumber, OrderInvoiceDetails.AccountingCompanyId);
            }
        }

        #endregion Command Methods

        #region ViewModel Method

        /// <summary>
        /// Downloads the invoice's attached document without showing or opening it and keeps only
        /// the returned local path in FilePath.
        /// </summary>
        private async Task GetDocumentDetails(CancellationToken token)
        {
            // Reset first so a refresh for an invoice with no document leaves no stale path from
            // an earlier load.
            FilePath = null;
            if (OrderInvoiceDetails is not null)
            {
                if (OrderInvoiceDetails is not null && !string.IsNullOrWhiteSpace(OrderInvoiceDetails.InvoiceDocumentId))
                {
                    var progress = new ProgressIndicator();
                    try
                    {
                        // The request is built from the header's InvoiceDocumentId; if the invoice
                        // has no document id, FilePath stays null.
                        FilePath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new Framework.Common.Model.DocumentAPI.DownloadDocumentRequest
                        {
                            EttId = OrderInvoiceDetails.InvoiceDocumentId,
                            EtxId = "GLAS00000153",
                        }, new Framework.Common.Model.CustomQueueRequest
                        {
                            HideDownloadedDocumentOnUI = true,
                            OpenDownloadedFile = false
                        }, token);
                    }
                    catch (OperationCanceledException)
                    { }
                }
            }
        }

        /// <summary>
        /// Fetches the invoice lines for the given id, which is null when the refresh parameter
        /// lacked InvoiceId, and wraps each line in a row view model.
        /// </summary>
        private async Task GetInvoiceDetails(string eicId, CancellationToken token)
        {
            List<EntityPOInvoiceOrderLineDetail> sortedInvoiceLinesDetails = null;
            AddIsBusy();
            try
            {
                sortedInvoiceLinesDetails = await VMService.DataService.PurchasingDataserviceAPI.GetInvoiceDetailsByEicId(eicId, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // The busy count is released in finally so a cancelled or failing fetch cannot
                // leave the tab stuck busy.
                RemoveIsBusy();
            }

            if (sortedInvoiceLinesDetails != null && sortedInvoiceLinesDetails.Any())
            {
                // True if at least one line has the Consumables order type, not only when all of
                // them do.
                IsOrderTypeConsumables = sortedInvoiceLinesDetails.Any(x => (x.OrderTypeId == EnumsHelper.GetKeyValue(EntityPurchaseOrderType.Consumables)));
                InvoiceDetails = new SpecialisedObservableCollection<EntityPOInvoiceOrderLineDetailViewModel>(NavigationContext, sortedInvoiceLinesDetails.Select(x => new EntityPOInvoiceOrderLineDetailViewModel(NavigationContext, x, true)));
            }
        }

        /// <summary>
        /// Subscribed to the dialog's Closed event; removes the downloaded document so temporary
        /// files do not pile up.
        /// </summary>
        public void EntityInvoiceOrderDialogViewModel_Closed(object sender, EventArgs e)
        {
            if (File.Exists(_filePath))
            {
                try
                {
                    File.Delete(_filePath);
                }
                catch (Exception)
                {
                    //Suppressed as file could be said to occupied by another process and be unable to get deleted
                }
            }
        }

        /// <summary>
        /// Looks up which modules the user can open and derives the two navigation flags from the
        /// names Purchasing and Ledger.
        /// </summary>
        private async Task GetModuleRights(CancellationToken token)
        {
            // Both flags start false so a cancelled or empty lookup leaves navigation disabled.
            HasPurchasingRights = false;
            IsNavigateVoucher = false;
            AddIsBusy();
            try
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Module> moduleList = await VMService.ModuleService.GetModules();

                HasPurchasingRights = moduleList != null && moduleList.Any(x => x.ModuleName == "Purchasing");
                IsNavigateVoucher = moduleList != null && moduleList.Any(x => x.ModuleName == "Ledger");
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion ViewModel Method

        #region IRefreshable Members

        /// <summary>
        /// Async void because it overrides a synchronous Refresh; the base call runs only after all
        /// three loads finish, or straight away when the parameter is null.
        /// </summary>
        public override async void Refresh(Dictionary<string, object> parameter)
        {
            if (parameter is not null)
            {
                string invoiceId = null;

                if (parameter.ContainsKey("InvoiceId"))
                {
                    invoiceId = Convert.ToString(parameter["InvoiceId"]);
                }

                // Cancels any loads still running from a previous refresh before the new token is
                // handed to this round.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                // The three loads share the same token and are independent of each other; document
                // and rights loads use the header set in the constructor, not the fetched lines.
                await Task.WhenAll(GetModuleRights(token), GetInvoiceDetails(invoiceId, token), GetDocumentDetails(token));
            }
            base.Refresh(parameter);
        }

        #endregion IRefreshable Members

        #region Cleanup

        /// <summary>
        /// Cleans up the child view models before the base, and drops the commands so the lazy
        /// getters would rebuild them.
        /// </summary>
        public override void Cleanup()
        {
            if (_invoiceDetails is not null)
            {
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }

            if (_orderInvoiceDetails is not null)
            {
                _orderInvoiceDetails.Cleanup();
                _orderInvoiceDetails = null;
            }
            _navigateOrderCommand = null;
            _navigateVoucherCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
