/*
 * Pages through consolidated invoice comparator details for a scrolling list, using a
 * SearchRequest that must be set before paging starts. For each page, GetItems writes the paging
 * details into that request. It then fetches through the finance API while counting the view model
 * as busy, and wraps each detail row. A null request, a cancelled or empty fetch gives an empty
 * result. Cleanup drops the request before base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class InvoiceComparatorConsCollectionViewModel : BaseScrollCollection<InvoiceComparatorConsWrapperViewModel>
    {
        #region Properties
        public InvoiceComparatorConsSearchRequest SearchRequest { get; set; }
        #endregion

        public InvoiceComparatorConsCollectionViewModel(INavigationContext context) : base(context, false)
        {
            AutoPage = true;
        }

        protected override async Task<ScrollResult<List<InvoiceComparatorConsWrapperViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (SearchRequest != null)
            {
                // The shared SearchRequest object is changed in place, so the fetch below sends
                // the current page's paging details inside it.
                SearchRequest.PagedRequest = request;

                var details = await GetInvoiceComparatorDetailsAsync();

                // An empty result list is treated the same as no data, giving an empty result.
                if (details != null && details.Result != null && details.Result.Any())
                {
                    List<InvoiceComparatorConsWrapperViewModel> vms = details.Result.Select(x => new InvoiceComparatorConsWrapperViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<InvoiceComparatorConsWrapperViewModel>>(vms, details.TotalPages, details.TotalRecords, details.PageSize, details.PageNumber);
                }
            }

            return ScrollResult<List<InvoiceComparatorConsWrapperViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Returns null when the fetch is cancelled; finally releases the busy count on success,
        /// cancellation or any other exception, and other exceptions still propagate.
        /// </summary>
        private async Task<PagedResponse<List<InvoiceComparatorConsDetailResponse>>> GetInvoiceComparatorDetailsAsync()
        {
            PagedResponse<List<InvoiceComparatorConsDetailResponse>> result = null;

            AddIsBusy();

            try
            {
                // Uses the collection's current cancellation token, not the token GetItems
                // received.
                result = await VMService.DataService.SSFinanceAPI.GetConsInvoiceComparatorInvDetails(SearchRequest, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            return result;
        }

        public override void Cleanup()
        {
            if (SearchRequest != null)
            {
                SearchRequest = null;
            }

            base.Cleanup();
        }
    }
}
