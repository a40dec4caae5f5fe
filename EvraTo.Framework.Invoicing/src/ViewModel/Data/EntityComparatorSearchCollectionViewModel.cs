/*
 * Loads entity comparator invoice search results page by page for a scrolling list. The base
 * collection calls GetItems with a paging request. The current SearchRequest is paired with that
 * request in a CorePagedRequest and sent to the accounts service. Each returned row is wrapped in
 * a response view model inside a scroll item. SearchRequest must be set before any page is
 * fetched, and Cleanup drops it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    public class EntityComparatorSearchCollectionViewModel : BaseScrollCollection<BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>>
    {
        private EntityInvoiceSearchRequest _searchRequest;
        public EntityInvoiceSearchRequest SearchRequest
        {
            get => _searchRequest;
            set => Set(() => SearchRequest, ref _searchRequest, value);
        }

        public EntityComparatorSearchCollectionViewModel() : base(false)
        {
            AutoPage = true;
        }

        /// <summary>
        /// Returns an empty result when either the paging request or SearchRequest is null, so
        /// nothing is fetched until a search has been set up.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (request != null && SearchRequest != null)
            {
                PagedResponse<List<EntityComparatorInvoiceSearchResponse>> data = null;
                try
                {
                    // Cancellation through token is swallowed below, leaving data null so the
                    // method falls through to an empty result; any other exception propagates to
                    // the caller.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetEntityComparatorInvoiceSearchList(new CorePagedRequest<EntityInvoiceSearchRequest>(request, SearchRequest), token);
                }
                catch (System.OperationCanceledException)
                {
                }

                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>(new EntityComparatorInvoiceSearchResponseViewModel(x, NavigationContext))).ToList();

                    // Paging totals are copied from the service response rather than computed from
                    // vms.Count.
                    return new ScrollResult<List<BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
                // Reached when the call was cancelled or the response carried no Result list.
                return ScrollResult<List<BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>>>.EmptyResult();
            }
            else
            {
                return ScrollResult<List<BaseScrollItem<EntityComparatorInvoiceSearchResponseViewModel>>>.EmptyResult();
            }
        }

        public override void Cleanup()
        {
            // Clears the field directly, so the SearchRequest setter and its Set call are not
            // involved.
            if (_searchRequest != null)
                _searchRequest = null;

            base.Cleanup();
        }
    }
}
