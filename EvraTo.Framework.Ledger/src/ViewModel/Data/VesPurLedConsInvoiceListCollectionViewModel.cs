/*
 * Loads consolidated purchase-ledger invoices one page at a time as scrollable rows, and offers a
 * View action and a document download for them. When the base scroll collection asks for a page,
 * GetItems writes the paging into SearchRequest and GetInvoiceListDetailsAsync sends that whole
 * request to the finance API while the busy indicator is up. SearchRequest has to be assigned
 * before any page is requested, or every page comes back empty. Changing the selection
 * re-evaluates the View command. The download fetches a file path from the document service and
 * opens that path through the OS shell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Diagnostics;
using System.Threading;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using DownloadInvoiceDocument = EvraTo.Contracts.Custom.Accounts.DownloadInvoiceDocument;


namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class VesPurLedConsInvoiceListCollectionViewModel : BaseScrollCollection<VesPurLedConsInvoiceListWrapperViewModel>
    {
        private List<MenuItem> _contextMenu;
        /// <summary>
        /// This is the filter supplied by the owner, and GetItems overwrites its PagedRequest on
        /// every fetch. While it is null, every page is an empty result.
        /// </summary>
        public VesPurchaseLedgerGroupedInvConsSearchResquest SearchRequest { get; set; }

        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
            set { Set(() => ContextMenu, ref _contextMenu, value); }
        }

        private RelayCommand _displayInvoiceDetailCommand;
        public RelayCommand DisplayInvoiceDetailCommand
        {
            get
            {
                // The command is created lazily, once, so the context menu and any bindings share
                // one instance. RaiseCommandChanges only has work to do after this has run.
                return _displayInvoiceDetailCommand
                    ?? (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail));
            }
        }

        private RelayCommand<VesPurLedConsInvoiceListResponse> _downloadInvoiceDocumentCommand;
        public RelayCommand<VesPurLedConsInvoiceListResponse> DownloadInvoiceDocumentCommand
        {
            get
            {
                return _downloadInvoiceDocumentCommand
                    ?? (_downloadInvoiceDocumentCommand = new RelayCommand<VesPurLedConsInvoiceListResponse>(DownloadInvoiceDocument));
            }
        }

        public VesPurLedConsInvoiceListCollectionViewModel(INavigationContext context)
            : base(context, false)
        {
            AutoPage = true;

            // The View entry reuses DisplayInvoiceDetailCommand, so the entry is enabled or
            // disabled according to CanShowInvoiceDetail, which is refreshed on each selection
            // change.
            ContextMenu = new List<MenuItem>()
            {
                new MenuItem()
                {
                    Label = "View",
                    Command = DisplayInvoiceDetailCommand,
 					Icon = "ViewGeometry"
                }
            };
        }

        protected override async Task<ScrollResult<List<VesPurLedConsInvoiceListWrapperViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            if (SearchRequest != null)
            {
                // The page goes onto the shared request object because GetInvoiceListDetailsAsync
                // sends SearchRequest as a whole.
                SearchRequest.PagedRequest = request;
                var details = await GetInvoiceListDetailsAsync();

                // A null response (from a swallowed cancellation) and an empty list both fall
                // through to EmptyResult, so a cancelled fetch looks the same as no data.
                if (details != null && details.Result != null && details.Result.Any())
                {
                    var vms = details.Result.Select(x => new VesPurLedConsInvoiceListWrapperViewModel(x, NavigationContext)).ToList();

                    // The server's paging figures are passed through unchanged for the base
                    // collection to use.
                    return new ScrollResult<List<VesPurLedConsInvoiceListWrapperViewModel>>(vms, details.TotalPages, details.TotalRecords, details.PageSize, details.PageNumber);
                }
            }

            return ScrollResult<List<VesPurLedConsInvoiceListWrapperViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // Re-evaluates CanExecute so the View menu entry follows the new selection.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        private async Task<PagedResponse<List<VesPurLedConsInvoiceListResponse>>> GetInvoiceListDetailsAsync()
        {
            PagedResponse<List<VesPurLedConsInvoiceListResponse>> result = null;

            // AddIsBusy is paired with RemoveIsBusy in the finally block, so the indicator is
            // released on success, cancellation or error. Only cancellation is swallowed, and it
            // yields null.
            this.AddIsBusy();

            try
            {
                // The call cancels with the view model's current token, which is the one
                // GetInvoiceDocument replaces.
                result = await VMService.DataService.SSFinanceAPI.GetVesPurchLedgerConsolidatedInvoiceList(SearchRequest, this.GetCurrentCancellationToken());
            }
            catch (System.OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            return result;
        }
        public bool CanShowInvoiceDetail()
        {
            // This is true whenever a row is selected. ShowInvoiceDetail also requires the row's
            // Entity.
            return SelectedItem != null && SelectedItem != null;
        }

        public void ShowInvoiceDetail()
        {
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                // Editable access is read from the module's security key on every click and passed
                // to the dialog, so the dialog opens read-only or editable according to the
                // current permission.
                bool hasEditableAccess = VMService.ModuleService.GetSecurityKey("Ledger", "CACC30FD-D84A-4D22-AAE1-01C89862811F").Permission;
                VMService.ModuleNavigationService.Common.InvoiceMainDialogView(NavigationContext, SelectedItem.Entity.CoyId, SelectedItem.Entity.VoucherNumber, SelectedItem.Entity.InhId, hasEditableAccess);
            }
        }

        private void DownloadInvoiceDocument(VesPurLedConsInvoiceListResponse selectedDocument)
        {
            // Starts the asynchronous download and returns at once; the busy indicator covers the
            // wait.
            var task = GetInvoiceDocument(selectedDocument);
        }

        private async Task GetInvoiceDocument(VesPurLedConsInvoiceListResponse selectedDocument)
        {
            if (selectedDocument != null)
            {
                AddIsBusy();

                try
                {
                    string path = string.Empty;
                    // Swaps in a new current cancellation token before the request, so this
                    // download runs under its own token.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    // The document is identified by its entity id, company and voucher number.
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    {
                        EttId = selectedDocument.DocumentEttId,
                        CoyId = selectedDocument.CoyId,
                        InhVoucher = selectedDocument.VoucherNumber
                    }, null, cancelToken);

                    // A blank path means there is nothing to open. Otherwise Process.Start hands
                    // the path to the shell, which opens it with the associated application.
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // In a finally, so the busy indicator is released on any outcome.
                    this.RemoveIsBusy();
                }
            }
        }

        private void RaiseCommandChanges()
        {
            // Before the command is first read it does not exist, so there is nothing to refresh.
            if (_displayInvoiceDetailCommand != null)
            {
                _displayInvoiceDetailCommand.RaiseCanExecuteChanged();
            }
        }

        public override void Cleanup()
        {
            // Drops references so the lazily built commands would be recreated if they were read
            // again after cleanup.
            if (SearchRequest != null)
                SearchRequest = null;
            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }
            _displayInvoiceDetailCommand = null;
            _downloadInvoiceDocumentCommand = null;

            base.Cleanup();
        }
    }
}
