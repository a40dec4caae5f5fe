/*
 * Loads invoice basic service items page by page from the accounts service into a scrolling
 * collection of item view models. The base scroll collection calls GetItems with a paged request,
 * which is paired with the search criteria given at construction. Each returned item is wrapped
 * with this collection's navigation context, and the service's paging totals are passed back
 * unchanged. Cleanup releases the criteria before the base class cleans up.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class InvoiceBasicLinesCollectionViewModel : BaseScrollCollection<InvoiceBasicServiceItemMainViewModel>
    {
        private BasicLineItemSearchRequest _searchRequest;


        public InvoiceBasicLinesCollectionViewModel(
            INavigationContext context, BasicLineItemSearchRequest searchRequest
            )
            : base(context)
        {
            AutoPage = true;
            // The same criteria object is sent with every page request, so any change to it
            // affects the pages fetched after that.
            _searchRequest = searchRequest;
            
        }

        protected override async Task<ScrollResult<List<InvoiceBasicServiceItemMainViewModel>>> GetItems(EvraTo.DataServices.Shared.Contracts.PagedRequest request, CancellationToken token)
        {
            var data = await VMService.DataService.AccountsServiceCoreAPI.SearchInvoiceBasicServiceItemsPaged(new CorePagedRequest<BasicLineItemSearchRequest>(request, _searchRequest), token);
            // A null response, a null result list or an empty list all produce an empty scroll
            // result rather than an error.
            if (data != null && data.Result != null && data.Result.Any())
            {
                return new ScrollResult<List<InvoiceBasicServiceItemMainViewModel>>(
                    data.Result.Select(x => new InvoiceBasicServiceItemMainViewModel(x, NavigationContext)).ToList(),
                    data.TotalPages,
                    data.TotalRecords,
                    data.PageSize,
                    data.PageNumber
                );
            }
            else
            {
                return ScrollResult<List<InvoiceBasicServiceItemMainViewModel>>.EmptyResult();
            }

        }

        #region BaseClass
        public override void Cleanup()
        {
            // After this runs, GetItems would send null criteria, so no further pages should be
            // requested.
            _searchRequest = null;
            base.Cleanup();
        }
        #endregion
    }
}
