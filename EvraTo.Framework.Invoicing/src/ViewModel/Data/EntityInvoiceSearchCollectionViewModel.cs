/*
 * Loads entity invoice search results for a scrolling list, one page per GetItems call from the
 * base collection. The current SearchRequest is combined with the paging request, sent to the
 * accounts service, and each returned row is wrapped as a response view model inside a scroll
 * item. Nothing is fetched until SearchRequest is set, and Cleanup clears it.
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
    public class EntityInvoiceSearchCollectionViewModel : BaseScrollCollection<BaseScrollItem<EntityInvoiceSearchResponseViewModel>>
    {
        private EntityInvoiceSearchRequest _searchRequest;
        public EntityInvoiceSearchRequest SearchRequest
        {
            get => _searchRequest;
            set => Set(() => SearchRequest, ref _searchRequest, value);
        }

        public EntityInvoiceSearchCollectionViewModel() : base(false)
        {
            AutoPage = true;
        }

        /// <summary>
        /// Either a null paging request or a null SearchRequest short-circuits to an empty result
        /// without calling the service.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<EntityInvoiceSearchResponseViewModel>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            if (request != null && SearchRequest != null)
            {
                PagedResponse<List<EntityInvoiceSearchResponse>> data = null;
                try
                {
                    // A cancelled call is caught below and leaves data null, which leads to the
                    // empty result; other exceptions are not caught here.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetEntityInvoiceSearchList(new CorePagedRequest<EntityInvoiceSearchRequest>(request, SearchRequest), token);
                }
                catch (System.OperationCanceledException)
                {
                }
                if (data != null && data.Result != null)
                {
                    var vms = data.Result.Select(x => new BaseScrollItem<EntityInvoiceSearchResponseViewModel>(new EntityInvoiceSearchResponseViewModel(x, NavigationContext))).ToList();

                    // TotalPages, TotalRecords, PageSize and PageNumber are taken from the service
                    // response as is.
                    return new ScrollResult<List<BaseScrollItem<EntityInvoiceSearchResponseViewModel>>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
                return ScrollResult<List<BaseScrollItem<EntityInvoiceSearchResponseViewModel>>>.EmptyResult();
            }
            else
            {
                return ScrollResult<List<BaseScrollItem<EntityInvoiceSearchResponseViewModel>>>.EmptyResult();
            }
        }

        /// <summary>
        /// Clears through the SearchRequest property, so the reset goes through its Set call.
        /// </summary>
        public override void Cleanup()
        {
            if (SearchRequest != null)
                SearchRequest = null;

            base.Cleanup();
        }
    }
}
