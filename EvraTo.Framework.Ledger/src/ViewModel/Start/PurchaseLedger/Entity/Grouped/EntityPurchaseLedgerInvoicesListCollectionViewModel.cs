/*
 * Supplies a scrolling, paged list of purchase ledger invoices for one search request, with
 * commands to open an invoice's detail dialog and to download its document. The base collection
 * asks GetItems for each page. GetItems copies that page request into one stored wrapper around
 * the search criteria, calls the finance API and wraps each returned row in an item view model.
 * Refresh rebuilds the context menu before the base reload, and each selection change re-queries
 * the detail command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using System.Diagnostics;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;

namespace EvraTo.Framework.Ledger.ViewModel.Start.PurchaseLedger.Entity.Grouped
{
    public class EntityPurchaseLedgerInvoicesListCollectionViewModel : BaseScrollCollection<EntityPurchaseLedgerInvoiceListViewModel>
    {
        /// <summary>
        /// Holds the search criteria together with the current page request. The same instance is
        /// reused for every page, so only PageRequest changes between calls.
        /// </summary>
        private PurchLedgerInvSearchPagedRequest _purchaseLedgerSearchRequest;
        private List<MenuItem> _contextMenu; public List<MenuItem> ContextMenu { get { return _contextMenu; } set { Set(() => ContextMenu, ref _contextMenu, value); } }
        /// <summary>
        /// Created on first access. It can run only while an item is selected, and
        /// RaiseCommandChanges re-queries that when the selection changes.
        /// </summary>
        private RelayCommand _displayInvoiceDetailCommand; public RelayCommand DisplayInvoiceDetailCommand { get { return _displayInvoiceDetailCommand ?? (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail)); } }
        private RelayCommand<EntityPurchaseLedgerInvoiceList> _downloadInvoiceDocumentCommand; public RelayCommand<EntityPurchaseLedgerInvoiceList> DownloadInvoiceDocumentCommand { get { return _downloadInvoiceDocumentCommand ?? (_downloadInvoiceDocumentCommand = new RelayCommand<EntityPurchaseLedgerInvoiceList>(DownloadInvoiceDocument)); } }

        public EntityPurchaseLedgerInvoicesListCollectionViewModel(INavigationContext context, PurchaseLedgerInvoiceSearchRequest purchaseLedgerSearchRequest)
           : base(context, false)
        {
            _purchaseLedgerSearchRequest = new PurchLedgerInvSearchPagedRequest();

            // When no search request is passed, the wrapper keeps its default SearchRequest.
            if (_purchaseLedgerSearchRequest != null && purchaseLedgerSearchRequest != null)
            {
                _purchaseLedgerSearchRequest.SearchRequest = purchaseLedgerSearchRequest;
            }
        }

        private void DownloadInvoiceDocument(EntityPurchaseLedgerInvoiceList selectedDocument)
        {
           // Starts the download without awaiting it, so the command returns at once while the
           // busy indicator tracks the work.
           Task task = GetInvoiceDocument(selectedDocument);
        }

        private async Task GetInvoiceDocument(EntityPurchaseLedgerInvoiceList selectedDocument)
        {
            if (selectedDocument != null)
            {
                AddIsBusy();

                try
                {
                    string path = String.Empty;

                    // Swaps in a fresh cancellation token before the call and passes it to the
                    // download service; a cancelled download is swallowed by the catch below.
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();

                    // The document is identified by the selected row's entity id, company id and
                    // voucher number.
                    var downloadInvoiceDocumentRequest = new DownloadInvoiceDocumentRequest()
                    {                        
                        EttId = selectedDocument.DocumentEttId,
                        CoyId = selectedDocument.CoyId,
                        InhVoucher = selectedDocument.VoucherNumber
                    };

                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(downloadInvoiceDocumentRequest, null, cancelToken);

                    // A blank path means nothing was saved, so nothing is opened; otherwise the
                    // file opens through the shell with its default program.
                    if (!string.IsNullOrWhiteSpace(path))
                    {                        
                        Process.Start(path);
                    }                   
                }
                catch (OperationCanceledException) { }
                RemoveIsBusy();
            }
        }        

        public void ShowInvoiceDetail()
        {
            if (SelectedItem != null)
            {
                // Opens the invoice detail dialog keyed on the selected row's company id, voucher
                // number and invoice id.
                VMService.ModuleNavigationService.Common.EntityInvoiceMainDialogView(NavigationContext, SelectedItem.CoyId, SelectedItem.VoucherNumber, SelectedItem.InhId);
            }
        }

        public bool CanShowInvoiceDetail()
        {
            return SelectedItem != null;
        }

        private void RaiseCommandChanges()
        {
            if (_displayInvoiceDetailCommand != null)
            {
                _displayInvoiceDetailCommand.RaiseCanExecuteChanged();
            }
        }
        private void GetContextMenu()
        {
            ContextMenu = new List<MenuItem>();

            // The menu has a single View entry bound to the same command as the detail action, so
            // it shares that command's enabled state.
            ContextMenu.Add(new MenuItem() { Label = "View", Command = DisplayInvoiceDetailCommand, Icon = "ViewGeometry" });
        }

        /// <summary>
        /// Re-queries the detail command first, so its enabled state follows the new selection
        /// before the base class handles the change.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            RaiseCommandChanges();

            base.OnSelectedItemChanged();
        }

        public override void Refresh()
        {
            GetContextMenu();

            base.Refresh();
        }

        protected override async Task<ScrollResult<List<EntityPurchaseLedgerInvoiceListViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // Automatic paging is switched on with each fetch and switched off again in Cleanup.
            AutoPage = true;

            if (_purchaseLedgerSearchRequest != null)
            {
                // Attaches the page the base class asked for, keeping the original search criteria
                // in the same wrapper.
                _purchaseLedgerSearchRequest.PageRequest = request;
            }

            var data = await VMService.DataService.SSFinanceAPI.GetEntityPurchLedgerInvoiceList(_purchaseLedgerSearchRequest, token);

            // A null response, a null Result or an empty Result each give the base class an empty
            // result rather than an empty page.
            if (data != null && data.Result != null && data.Result.Any())
            {
                var vms = data.Result.Select(x => new EntityPurchaseLedgerInvoiceListViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<EntityPurchaseLedgerInvoiceListViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<EntityPurchaseLedgerInvoiceListViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            AutoPage = false;

            if (_contextMenu != null)
            {
                _contextMenu.Clear();
                _contextMenu = null;
            }

            if (_purchaseLedgerSearchRequest != null)
            {
                _purchaseLedgerSearchRequest = null;
            }

            // With the backing fields cleared, the command getters would build new commands if
            // accessed again.
            _displayInvoiceDetailCommand = null;
            _downloadInvoiceDocumentCommand = null;

            base.Cleanup();
        }
    }
}
