/*
 * Supplies pages of pay-run invoices to a scrolling list, fetching purchase invoices or sales
 * invoices depending on a flag fixed at construction, and wraps each returned record in a
 * ViewInvoiceConsWrapperViewModel. The base collection calls GetItems with its paging request, and
 * the stored search request is attached to every call, so all pages share one company and pay-run
 * filter. Selection changes go to a callback supplied by the owning dialog before the base
 * handling runs. Cleanup stops auto paging and drops the request and the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.ViewModel.Data;

namespace EvraTo.Framework.Ledger.ViewModel.Start.TransactionConsolidated
{
    public class ViewInvoiceConsCollectionViewModel : BaseScrollCollection<ViewInvoiceConsWrapperViewModel>
    {
        private Action _onSelectedItemChanged;
        private ViewInvoiceConsolidatedRequest _searchRequest;
        private bool _isViewPurchaseInvoice;

        public ViewInvoiceConsCollectionViewModel(INavigationContext navigationContext, ViewInvoiceConsolidatedRequest searchRequest, Action onSelectedItemChanged, bool isViewPurchaseInvoice) : base(navigationContext)
        {
            _searchRequest = searchRequest;
            _onSelectedItemChanged = onSelectedItemChanged;
            _isViewPurchaseInvoice = isViewPurchaseInvoice;
            AutoPage = true;
        }

        /// <summary>
        /// A null response, a null Result and an empty Result all return EmptyResult. Otherwise the
        /// total pages, total records, page size and page number are copied from the service
        /// response, not from the incoming request.
        /// </summary>
        protected override async Task<ScrollResult<List<ViewInvoiceConsWrapperViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            var data = _isViewPurchaseInvoice ? await VMService.DataService.AccountsServiceCoreAPI.GetVesselPurchaseInvoicesForPayrun(new CorePagedRequest<ViewInvoiceConsolidatedRequest>(request, _searchRequest), token) : await VMService.DataService.AccountsServiceCoreAPI.GetVesselSalesInvoicesForPayrun(new CorePagedRequest<ViewInvoiceConsolidatedRequest>(request, _searchRequest), token);

            if (data != null && data.Result != null && data.Result.Any())
            {
                var vms = data.Result.Select(x => new ViewInvoiceConsWrapperViewModel(x, NavigationContext)).ToList();
                return new ScrollResult<List<ViewInvoiceConsWrapperViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<ViewInvoiceConsWrapperViewModel>>.EmptyResult();
        }

        /// <summary>
        /// The callback is null after Cleanup, so the check keeps a late selection change from
        /// throwing.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (_onSelectedItemChanged != null)
                _onSelectedItemChanged();

            base.OnSelectedItemChanged();
        }

        public override void Cleanup()
        {
            // Auto paging is switched off before the references are cleared and the base cleanup
            // runs.
            AutoPage = false;

            if (_searchRequest != null)
                _searchRequest = null;

            if (_onSelectedItemChanged != null)
                _onSelectedItemChanged = null;

            base.Cleanup();
        }
    }
}
