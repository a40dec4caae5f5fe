/*
 * Fetches sales quote and order search results page by page for the criteria held in Input, as an
 * auto-paging scroll collection. GetItems pairs Input with the page request, calls the sales order
 * API while flagged busy, and wraps each result in a view model. A cancelled call or missing
 * result gives an empty page rather than an error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase.EntitySalesOrders;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySearchSalesQuotesAndOrder
{
    #region Constructors

    public class SalesQuotesAndOrderResponseCollection: BaseScrollCollection<BaseScrollItem<SearchSalesQuotesAndOrderResponseViewModel>>
    {
        private SearchSalesQuotesAndOrderRequest _input;

        public SearchSalesQuotesAndOrderRequest Input
        {
            get => _input;
            set => Set(() => Input, ref _input, value);
        }

        public SalesQuotesAndOrderResponseCollection(): base(false) => AutoPage = true;
    #endregion //Constructors

        #region Overrides
        protected override async Task<ScrollResult<List<BaseScrollItem<SearchSalesQuotesAndOrderResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            var searchRequest = new SearchSalesQuotesAndOrderPagedRequest
            {
                Request = Input,
                PageRequest = request
            };

            // Stays null when the call is cancelled, which sends control to the empty-result
            // branch.
            PagedResponse<List<SearchSalesQuotesAndOrderResponse>> data = null;

            // Paired with RemoveIsBusy in the finally block, so the busy flag is undone even when
            // the call throws; exceptions other than cancellation still propagate.
            AddIsBusy();

            try
            {
                data = await VMService.DataService.SalesOrderServiceCoreAPI.GetSearchSalesQuotesAndOrderPaged(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (data != null && data.Result != null)
            {
                // Each response gets its own view model sharing this collection's
                // NavigationContext.
                var vms = data.Result.Select(x => new BaseScrollItem<SearchSalesQuotesAndOrderResponseViewModel>(new SearchSalesQuotesAndOrderResponseViewModel(x, NavigationContext))).ToList();           
                // Paging totals come from the server response, not from the request.
                return new ScrollResult<List<BaseScrollItem<SearchSalesQuotesAndOrderResponseViewModel>>>(vms,
                   data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                
            }
            else
            {
                return ScrollResult<List<BaseScrollItem<SearchSalesQuotesAndOrderResponseViewModel>>>.EmptyResult();
            }
        }

        public override void Cleanup()
        {
            // Input is cleared before base cleanup, dropping the search criteria.
            Input = null;
            base.Cleanup();
        }
        #endregion //Overrides
    }
}
