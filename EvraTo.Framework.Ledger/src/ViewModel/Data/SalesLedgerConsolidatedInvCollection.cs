/*
 * Pages consolidated sales invoices for one customer search into view models for a scrolling list,
 * and lets the user download an invoice document or open an invoice's detail dialog. SetRequest
 * stores the search criteria that GetItems, the download handler and ShowInvoiceDetail all read;
 * until it is set, GetItems returns an empty result. Each fetched row becomes a
 * SalesInvoiceConsolidatedDetailViewModel sharing this collection's navigation context. A change
 * of selection re-evaluates whether the detail command can run, and Cleanup switches off auto
 * paging and drops the request and the cached commands.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Diagnostics;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts;
using SalesInvoiceConsolidatedDetailViewModel = EvraTo.Framework.Ledger.ViewModel.Data.SalesInvoiceConsolidatedDetailViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module;
using DownloadInvoiceDocument = EvraTo.Contracts.Custom.Accounts.DownloadInvoiceDocument;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class SalesLedgerConsolidatedInvCollection : BaseScrollCollection<SalesInvoiceConsolidatedDetailViewModel>
    {
        #region FIELDS
        /// <summary>
        /// Search criteria from SetRequest; null means no search has been set, and Cleanup returns
        /// it to null.
        /// </summary>
        private SalesGroupedInvoiceConsolidatedSearchRequest _searchRequest;

        #endregion

        #region COMMAND
        private RelayCommand<SalesInvoiceConsolidatedDetail> _downloadInvoiceDocumentCommand;
        public RelayCommand<SalesInvoiceConsolidatedDetail> DownloadInvoiceDocumentCommand
        {
            get
            {
                // Built on first access and then reused; Cleanup nulls the field, so a later
                // access builds a new command.
                return _downloadInvoiceDocumentCommand ??
                       (_downloadInvoiceDocumentCommand =
                           new RelayCommand<SalesInvoiceConsolidatedDetail>(DownloadInvoiceDocument));
            }
        }

        private RelayCommand _displayInvoiceDetailCommand;
        public RelayCommand DisplayInvoiceDetailCommand
        {
            get
            {
                // The command uses CanShowInvoiceDetail, so it is enabled only while an item is
                // selected; RaiseCommandChanges re-evaluates it.
                return _displayInvoiceDetailCommand ??
                       (_displayInvoiceDetailCommand = new RelayCommand(ShowInvoiceDetail, CanShowInvoiceDetail));
            }
        }

        #endregion

        #region CONSTRUCTOR
        public SalesLedgerConsolidatedInvCollection(INavigationContext context)
            : base(context, false)
        {
            // Auto paging is switched on here and switched off again in Cleanup.
            AutoPage = true;
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Only the page number comes from the base request; the page size is fixed at 3000
        /// whatever the caller asked for, so page 2 becomes PageNumber 2, PageSize 3000. A
        /// cancelled call is swallowed and leaves result null, which ends in the empty result
        /// below.
        /// </summary>
        protected override async Task<ScrollResult<List<SalesInvoiceConsolidatedDetailViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (_searchRequest != null)
            {
                PagedResponse<List<SalesInvoiceConsolidatedDetail>> result = null;
                var pagedRequest = new SalesGroupedInvoiceConsolidatedPagedRequest
                {
                    SalesGroupedInvoiceConsolidatedSearchRequest = _searchRequest,
                    PagedRequest = new EvraTo.DataServices.Shared.Contracts.PagedRequest
                    {
                        PageNumber = request.PageNumber,
                        PageSize = 3000
                    }
                };

                try
                {
                    result = await    VMService.DataService.SSFinanceAPI.GetSalesLedgerConsolidatedInvByCustomer(pagedRequest, token);
                }
                catch (OperationCanceledException) { }

                // A null response, a null list and a zero-row list all give the empty result;
                // otherwise the paging figures come from the server response, not from the
                // request.
                if (result?.Result != null && result.Result.Any())
                {
                     var invoiceList = result.Result.Select(x => new SalesInvoiceConsolidatedDetailViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<SalesInvoiceConsolidatedDetailViewModel>>(invoiceList
                        , result.TotalPages
                        , result.TotalRecords
                        , result.PageSize
                        , result.PageNumber);
                }
            }
            return ScrollResult<List<SalesInvoiceConsolidatedDetailViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // Runs before the base handler so the detail command's enabled state already matches
            // the new selection.
            RaiseCommandChanges();
            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// Async void because it runs as a command handler; exceptions are caught and written to the
        /// debug output here. It reads _searchRequest, so it assumes SetRequest has been called.
        /// </summary>
        private async void DownloadInvoiceDocument(SalesInvoiceConsolidatedDetail selectedDocument)
        {
            // A null argument does nothing and never touches the busy count.
            if (selectedDocument != null)
            {
                AddIsBusy();
                try
                {
                    string path = string.Empty;
                    // Swaps the collection's current cancellation token for a fresh one that this
                    // download passes to the service.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest()
                    {
                        EttId = selectedDocument.DocumentEttId,
                        CoyId = _searchRequest.AccountingCompanyId,
                        InhVoucher = selectedDocument.VoucherNumber
                    }, null, cancelToken);
                    // A blank or empty path means there is nothing to open; a non-blank path is
                    // opened with Process.Start.
                    if (!string.IsNullOrWhiteSpace(path))
                    {
                        Process.Start(path);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception ex)
                {
                    Debug.WriteLine(ex);
                }
                finally
                {
                    // The busy count is decremented however the download ends.
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Only stores the reference; it does not start a fetch itself.
        /// </summary>
        public void SetRequest(SalesGroupedInvoiceConsolidatedSearchRequest searchRequest)
        {
            _searchRequest = searchRequest;
        }

        private void RaiseCommandChanges()
        {
            _displayInvoiceDetailCommand?.RaiseCanExecuteChanged();
        }


        public void ShowInvoiceDetail()
        {
            if (CanShowInvoiceDetail())
            {
                // The Permission of this Ledger security key is passed to the dialog as
                // AllowToCreateOrReplyToMemo.
                var secKey = VMService.ModuleService.GetSecurityKey("Ledger", "CA6A45C9-B5D0-4FB9-93B1-C69B81A2F940");
                var allowToCreateOrReplyToIndividualInvoiceMemoParam = secKey.Permission;
                // The company comes from the stored search request, and the voucher number and
                // invoice header id come from the selected row.
                var param = new Dictionary<string, object> { { "AccountingCompanyId", _searchRequest.AccountingCompanyId }, { "VoucherNo", SelectedItem.VoucherNumber }, { "InvoiceHeaderId", SelectedItem.InvoiceHeaderId }, { "AllowToCreateOrReplyToMemo", allowToCreateOrReplyToIndividualInvoiceMemoParam } };

                VMService.ModuleNavigationService.Common.VesselConsolidatedARInvoiceDialog(NavigationContext, param);
            }
        }

        public bool CanShowInvoiceDetail()
        {
            return
              SelectedItem != null;
        }

        /// <summary>
        /// Auto paging is switched off before the base cleanup runs. Nulling the command fields
        /// means the properties would build new commands on their next access.
        /// </summary>
        public override void Cleanup()
        {
            AutoPage = false;
            if (_searchRequest != null)
            {
                _searchRequest = null;
            }

            _downloadInvoiceDocumentCommand = null;
            _displayInvoiceDetailCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
