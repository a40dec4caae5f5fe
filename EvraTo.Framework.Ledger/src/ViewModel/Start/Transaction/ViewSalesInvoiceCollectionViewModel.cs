/*
 * Loads paged invoice detail rows for one company and pay-run search request, and wraps each row
 * in a detail view model. A flag set at construction decides whether rows come from the
 * purchase-invoice call or the sales-invoice call. Each call pairs the paging request it is given
 * with the stored search request. Selection changes run a callback supplied by the owner before
 * the base handling. Cleanup releases the search request and the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Ledger.ViewModel.Start.Transaction
{
    public class ViewSalesInvoiceCollectionViewModel : BaseScrollCollection<ViewSalesInvoiceDetailViewModel>
    {
        private Action _onSelectedItemChanged = null;
        /// <summary>
        /// Built once by the owner and reused unchanged for every page request.
        /// </summary>
        private ViewSalesInvoiceRequest _searchRequest;
        private bool _isViewPurchaseInvoice = false;

        public ViewSalesInvoiceCollectionViewModel(
            INavigationContext navigationContext,
            ViewSalesInvoiceRequest searchRequest,
            Action onSelectedItemChanged,
            bool isViewPurchaseInvoice)
            : base(navigationContext, false)
        {
            _searchRequest = searchRequest;
            _onSelectedItemChanged = onSelectedItemChanged;
            _isViewPurchaseInvoice = isViewPurchaseInvoice;
            AutoPage = true;
        }

        /// <summary>
        /// Both branches build the same combined request and map rows the same way; only the
        /// service method differs.
        /// </summary>
        protected override async System.Threading.Tasks.Task<ScrollResult<List<ViewSalesInvoiceDetailViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            if (_isViewPurchaseInvoice == true)
            {
                var data = await VMService.DataService.AccountsServiceCoreAPI.GetViewPurchaseInvoiceDetail(new CorePagedRequest<ViewSalesInvoiceRequest>(request, _searchRequest), token);
                // A null response, a null result list or an empty page all fall through to the
                // empty result below.
                if (data != null
                    && data.Result != null
                    && data.Result.Any())
                {
                    var vms = data.Result.Select(x => new ViewSalesInvoiceDetailViewModel(x, NavigationContext)).ToList();
                    // Paging totals are copied straight from the service response, so the
                    // collection follows the server's counts.
                    return new ScrollResult<List<ViewSalesInvoiceDetailViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            else
            {
                var data = await VMService.DataService.AccountsServiceCoreAPI.GetViewSalesInvoiceDetail(new CorePagedRequest<ViewSalesInvoiceRequest>(request, _searchRequest), token);
                if (data != null
                    && data.Result != null
                    && data.Result.Any())
                {
                    var vms = data.Result.Select(x => new ViewSalesInvoiceDetailViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<ViewSalesInvoiceDetailViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
           
            // Reached for purchase and sales alike whenever the page has no usable rows.
            return ScrollResult<List<ViewSalesInvoiceDetailViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // The owner's callback runs first; it is skipped once Cleanup has cleared it.
            _onSelectedItemChanged?.Invoke();
            base.OnSelectedItemChanged();
        }

        public override void Cleanup()
        {
            // Cleared so this collection no longer holds the owner's callback or request once
            // disposed.
            _searchRequest = null;
            _onSelectedItemChanged = null;

            base.Cleanup();
        }
    }
}
