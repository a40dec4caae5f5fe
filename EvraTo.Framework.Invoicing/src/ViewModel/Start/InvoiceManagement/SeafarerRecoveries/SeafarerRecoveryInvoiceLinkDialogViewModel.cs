/*
 * Shows an accounting invoice (header, detail lines and attached document) and links a set of
 * seafarer recoveries to one chosen detail line. Refresh reads CoyId, VoucherNumber and
 * RecoveryList from a parameter dictionary and loads the header through GetData. Only when a
 * header comes back does it build the detail-lines collection, which reports changes through
 * RaiseCommandChanges. Linking is enabled for a selected line that has an id and no recharge or
 * recovery. LinkInvoiceDetail rejects a line that listed recoveries already use, then sends one
 * link request, closes and broadcasts "RefreshSeafarerRecovery" with the CoyId. Download fetches
 * the invoice document to a path and opens it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModel.EntityInvoiceDetails;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.SeafarerRecoveries
{
    public class SeafarerRecoveryInvoiceLinkDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        #region recovery invoice link
        /// <summary>
        /// Item1 is a recovery id, which is sent in the link request. Item2 is compared with detail
        /// line ids to find recoveries already on the selected line.
        /// </summary>
        private List<Tuple<string,string>> _recoveryId;
        #endregion
        #region invoice details
        private bool _canNavigatePurchaseOrder;
        private EntityInvoiceHeader _invoiceHeader;
        private string _coyId;
        private string _voucherNumber;
        private EntityInvoiceDetailsLinesCollectionViewModel _invoiceDetails;

        #endregion
        #endregion

        #region Properties
        #region recovery invoice link
        public List<Tuple<string, string>> RecoveryId
        {
            get { return _recoveryId; }
            set { Set<List<Tuple<string, string>>>(() => this.RecoveryId, ref _recoveryId, value); }
        }
        #endregion
        #region invoice details
        public bool CanNavigatePurchaseOrder
        {
            get { return _canNavigatePurchaseOrder; }
            set { Set<bool>(() => this.CanNavigatePurchaseOrder, ref _canNavigatePurchaseOrder, value); }
        }

        public EntityInvoiceHeader InvoiceHeader
        {
            get { return _invoiceHeader; }
            set { Set<EntityInvoiceHeader>(() => this.InvoiceHeader, ref _invoiceHeader, value); }
        }

        public string CoyId
        {
            get { return _coyId; }
            set { Set<string>(() => this.CoyId, ref _coyId, value); }
        }

        public string VoucherNumber
        {
            get { return _voucherNumber; }
            set { Set<string>(() => this.VoucherNumber, ref _voucherNumber, value); }
        }

        public EntityInvoiceDetailsLinesCollectionViewModel InvoiceDetails
        {
            get { return _invoiceDetails; }
            set { Set(ref _invoiceDetails, value); }
        }
        #endregion
        #endregion

        #region Command
        #region invoice details
        private RelayCommand<EntityInvoiceHeader> _navigateToOrderCommand;

        public RelayCommand<EntityInvoiceHeader> NavigateToOrderCommand
        {
            // Has no CanExecute, so it is always enabled; NavigateOrder does its own checks.
            get { return _navigateToOrderCommand ?? (_navigateToOrderCommand = new RelayCommand<EntityInvoiceHeader>(NavigateOrder)); }
        }
        #endregion

        #region recovery invoice link
        private RelayCommand _linkCommand;

        public RelayCommand LinkCommand
        {
            get { return _linkCommand ?? (_linkCommand = new RelayCommand(LinkInvoiceDetail, CanLinkInvoiceDetail)); }
        }
        #endregion

        #region download document
        private RelayCommand _downloadDocumentCommand;

        public RelayCommand DownloadDocumentCommand
        {
            get { return _downloadDocumentCommand ?? (_downloadDocumentCommand = new RelayCommand(DownloadDocument, CanDownloadDocument)); }
        }
        #endregion
        #endregion

        #region Constructors

        public SeafarerRecoveryInvoiceLinkDialogViewModel()
            : base("Invoice Details", "Invoice Details")
        {

        }

        #endregion

        #region Methods
        #region Base
        /// <summary>
        /// async void, so the caller does not wait for the header and detail lines to load. With
        /// CoyId "100" the title becomes "Invoice Details - 100".
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var param = parameter as Dictionary<string, object>;

                if (param.ContainsKey("CoyId"))
                {
                    CoyId = param["CoyId"].ToString();
                    Title = string.Format("{0} - {1}", Title, CoyId);
                }

                if(param.ContainsKey("VoucherNumber"))
                {
                    VoucherNumber = param["VoucherNumber"].ToString();
                }

                if (param.ContainsKey("RecoveryList"))
                {
                    // Direct cast, so the dialog keeps the caller's list instance rather than a
                    // copy.
                    RecoveryId = (List<Tuple<string,string>>)param["RecoveryList"];
                }

                await GetData();

                if (InvoiceHeader != null)
                {
                    // True only when the purchase order number is non-blank and the voucher type
                    // equals the DebitCredit description.
                    CanNavigatePurchaseOrder = !string.IsNullOrWhiteSpace(InvoiceHeader.PurchaseOrderNumber) && (InvoiceHeader.VoucherType == EnumsHelper.GetDescription<AccountsSourceType>(AccountsSourceType.DebitCredit)) ? true : false;
                    // Passing RaiseCommandChanges lets the collection requery Link and Download,
                    // for example when the selection changes.
                    InvoiceDetails = new EntityInvoiceDetailsLinesCollectionViewModel(this.NavigationContext, CoyId, VoucherNumber, RaiseCommandChanges);
                    await InvoiceDetails.RefreshAsync();
                }
            }
            // Runs even when the parameter is not a dictionary or no header was returned, so the
            // commands reflect the final state.
            RaiseCommandChanges();
        }


        /// <summary>
        /// Raises only for commands already created; a command created later evaluates CanExecute
        /// on first use.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_downloadDocumentCommand != null)
            {
                _downloadDocumentCommand.RaiseCanExecuteChanged();
            }
            if (_linkCommand != null)
            {
                _linkCommand.RaiseCanExecuteChanged();
            }
        }
        #endregion

        #region invoice details
        /// <summary>
        /// Navigates only when the invoice, its purchase order number and its accounting company id
        /// are all present.
        /// </summary>
        private void NavigateOrder(EntityInvoiceHeader invoice)
        {
            if (invoice != null && !string.IsNullOrEmpty(invoice.PurchaseOrderNumber) && !string.IsNullOrEmpty(invoice.AccountingCompanyID))
            {
                VMService.ModuleNavigationService.Purchasing.NavigateEntityProcurementItemView(invoice.PurchaseOrderNumber, invoice.AccountingCompanyID);
            }
        }

        /// <summary>
        /// Releases the current token and creates a new one before the call. On cancellation
        /// InvoiceHeader keeps its earlier value. Other exceptions pass through to the awaiting
        /// Refresh.
        /// </summary>
        public async Task GetData()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                InvoiceHeader = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceHeader(new Framework.Common.Model.Finance.GetEntityInvoiceHeaderRequest()
                {
                    AccountingCompanyId = CoyId,
                    VoucherNumber = VoucherNumber
                }, token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
        }


        /// <summary>
        /// Enabled only once a header is loaded that carries a document id.
        /// </summary>
        private bool CanDownloadDocument()
        {
            return InvoiceHeader != null && !string.IsNullOrEmpty(InvoiceHeader.InvoiceDocumentId);
        }

        private void DownloadDocument()
        {
            // The task is discarded; GetInvoiceDocument handles its own errors and the busy state.
            var t = GetInvoiceDocument(InvoiceHeader);
        }

        /// <summary>
        /// Uses the current token rather than creating one. An empty path opens nothing and shows
        /// no message. Cancellation is silent, and any other exception shows its message as a
        /// warning.
        /// </summary>
        private async Task GetInvoiceDocument(EntityInvoiceHeader invoice)
        {
            if (invoice != null)
            {
                AddIsBusy();

                string path = string.Empty;
                try
                {
                    // Call the invoice document download API
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new Framework.Common.Model.DocumentAPI.DownloadInvoiceDocumentRequest()
                    {
                        EttId = invoice.EttId,
                        CoyId = invoice.AccountingCompanyID,
                        InhVoucher = invoice.VoucherNumber
                    }, null, GetCurrentCancellationToken());

                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        // Process.Start with a file path opens it with the application the system
                        // associates with its type.
                        System.Diagnostics.Process.Start(path);
                    }
                }
                catch (OperationCanceledException)
                {

                }
                catch (Exception ex)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, ex.Message);
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }
        #endregion

        #region recovery invoice link
        /// <summary>
        /// Also warns the user whenever it is evaluated for a selected line that already has
        /// recovery lines or a recharge code, so requeries after a selection change can show the
        /// warning.
        /// </summary>
        private bool CanLinkInvoiceDetail()
        {
            var canLink = InvoiceDetails != null && InvoiceDetails.SelectedItem != null && !string.IsNullOrWhiteSpace(InvoiceDetails.SelectedItem.IndId)
                && RecoveryId != null;

            if (canLink)
            {
                if (InvoiceDetails.SelectedItem.HasRecoveryLines || !string.IsNullOrWhiteSpace(InvoiceDetails.SelectedItem.RechargeCode))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot link to the invoice detail that already has Recharge/Recovery!");
                    return false;
                }
            }

            return canLink;
        }

        public async void LinkInvoiceDetail()
        {
            // For example, if two tuples have Item2 equal to the selected IndId, the message
            // starts "2 seafarer recoverie(s)..." and no request is sent.
            if(RecoveryId.Any(x => x.Item2 == InvoiceDetails.SelectedItem.IndId))
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, RecoveryId.Where(x => x.Item2 == InvoiceDetails.SelectedItem.IndId).Count().ToString() + " seafarer recoverie(s) already linked to the selected Invoice Detail. Please select another detail.");
            }
            else
                await SeafarerRecoveryLinkInvoiceDetail();
        }

        // Links the selected recoveries to the selected invoice detail line and closes the dialog
        public async Task SeafarerRecoveryLinkInvoiceDetail()
        {
            // Stays false when the call is cancelled, so cancellation shows the failure warning.
            bool result = false;
            SeafarerRecoveriesLinkRequest request = new SeafarerRecoveriesLinkRequest();
            request.InvoiceDetailLineId = InvoiceDetails.SelectedItem.IndId;
            // Sends every recovery id in the list, including any whose Item2 points to a different
            // line.
            request.SeafarerRecoveryIds = RecoveryId.Select(x => x.Item1).ToList();            

            AddIsBusy();

            ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                result = await VMService.DataService.SSFinanceAPI.LinkSeafarerRecoveriesToInvDetails(request, cancelToken);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }

            if (result)
            {
                VMService.DialogService.AlertOnUI(MessageType.Info, "Recovery line(s) successfully linked to Invoice Detail Line.");
                CloseAfterSave();

                // Listeners registered for the "RefreshSeafarerRecovery" token receive the company
                // id after the dialog closes.
                Messenger.Default.Send<string>(CoyId, "RefreshSeafarerRecovery");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "Recovery line(s) failed fo link to Invoice Detail Line.");
            }
        }
        #endregion
        /// <summary>
        /// Clearing RecoveryId empties the list instance passed in by the caller, since Refresh
        /// stored that reference without copying.
        /// </summary>
        public override void Cleanup()
        {
            if (InvoiceHeader != null)
            {
                InvoiceHeader = null;
            }

            if (_invoiceDetails != null)
            {
                _invoiceDetails.CleanupItems();
                _invoiceDetails.Cleanup();
                _invoiceDetails = null;
            }

            if (RecoveryId != null)
            {
                _recoveryId.Clear();
                _recoveryId = null;
            }
            _downloadDocumentCommand = null;
            _linkCommand = null;
            _navigateToOrderCommand = null;
            base.Cleanup();
        }

        #endregion

    }
}
