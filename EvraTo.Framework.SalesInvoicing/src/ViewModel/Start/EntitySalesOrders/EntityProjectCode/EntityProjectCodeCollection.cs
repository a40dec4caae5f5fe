/*
 * Supplies pages of entity project details to a scrolling list. The base collection calls GetItems
 * with a paged request; it queries the sales order service only when a request with a company id
 * and at least one status id was given, and wraps each returned record in a view model together
 * with the navigation context. Every other case ends in an empty result. Cleanup drops the stored
 * request, so later fetches also return empty results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Accounts;
using EvraTo.Framework.Common.Model.SalesOrder;
using EvraTo.Framework.Common.Module.ViewModelBase.Accounting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesOrders.EntityProjectCode
{
    public class EntityProjectCodeCollection : BaseScrollCollection<EntityProjectDetailsResponseViewModel>
    {
        private EntityProjectDetailsRequest _projectCodeReq;

        /// <summary>
        /// The request is kept by reference and sent unchanged with every page fetch; only the
        /// paging part differs between calls.
        /// </summary>
        public EntityProjectCodeCollection(INavigationContext context, EntityProjectDetailsRequest projectCodeRequest) : base(context, false)
        {
            _projectCodeReq = projectCodeRequest;
        }

        protected override async Task<ScrollResult<List<EntityProjectDetailsResponseViewModel>>> GetItems(
            PagedRequest request, CancellationToken token)
        {
            PagedResponse<List<EntityProjectDetailsResponse>> result = new PagedResponse<List<EntityProjectDetailsResponse>>();
            // A missing request, a null or empty status list, or a blank company id skips the
            // service call and falls through to the empty result.
            if (_projectCodeReq != null && _projectCodeReq.StatusIds != null && _projectCodeReq.StatusIds.Any()
                && !string.IsNullOrWhiteSpace(_projectCodeReq.CoyId))
            {
                EntityProjectDetailsSearchRequest projectRequest = new EntityProjectDetailsSearchRequest
                {
                    PagedRequest = request,
                    Request = _projectCodeReq,
                };
                // The busy mark is paired with RemoveIsBusy in finally, so it is released even
                // when the call throws; the dialog refuses to export while this collection is
                // busy.
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.SalesOrderServiceCoreAPI.
                      GetEntityProjectsListByCoyPaged(projectRequest, token);
                }
                catch (OperationCanceledException)
                {
                    // Ignore
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Paging totals are taken from the response as they are, so the base collection
                // can tell whether more pages remain.
                if (result != null && result.Result != null)
                {
                    List<EntityProjectDetailsResponseViewModel> data =
                            result.Result.Select(x => new EntityProjectDetailsResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<EntityProjectDetailsResponseViewModel>>(
                        data, result.TotalPages, result.TotalRecords, result.PageSize, result.PageNumber);
                }
            }
            return ScrollResult<List<EntityProjectDetailsResponseViewModel>>.EmptyResult();
        }

        public override void Cleanup()
        {
            if (_projectCodeReq != null)
            {
                // With the request cleared, the guard in GetItems fails and any later fetch yields
                // an empty result.
                _projectCodeReq = null;
            }
            base.Cleanup();
        }
    }
}
