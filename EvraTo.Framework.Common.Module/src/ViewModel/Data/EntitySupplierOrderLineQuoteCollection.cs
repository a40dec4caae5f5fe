/*
 * Loads the quote detail lines of one supplier order page by page for a scrolling list. For each
 * page the base collection asks for, GetItems fetches that page from the purchasing data service
 * using the stored order id. It wraps each returned detail in a view model that carries the shared
 * total-update callback, and returns the paging figures from the response. A blank id, a cancelled
 * call or an empty page all give an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using EvraTo.DataServices.Shared;
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class EntitySupplierOrderLineQuoteCollection : BaseScrollCollection<BaseScrollItem<EntitySupplierOrderLineQuoteDetailViewModel>>
    {
        private string _supplierOrderId;
        private Action _updateTotalAction;

        public EntitySupplierOrderLineQuoteCollection(INavigationContext navigationContext, string supplierOrderId, Action updateTotalAction)
            : base(navigationContext, false)
        {
            _supplierOrderId = supplierOrderId;
            this.AutoPage = true;
            _updateTotalAction = updateTotalAction;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<EntitySupplierOrderLineQuoteDetailViewModel>>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            // With no order id there is nothing to query, so the service is not called and the
            // empty result at the end is returned.
            if (!string.IsNullOrWhiteSpace(_supplierOrderId))
            {
                PagedResponse<List<EvraTo.Contracts.Custom.EntityPurchasing.EntitySupplierOrderLineQuoteDetail>> searchResponse = null;

                AddIsBusy();

                try
                {
                    // The request pairs the caller's paging values with the order id as its
                    // payload.
                    var corePagedRequest = new CorePagedRequest<string>(pageRequest, _supplierOrderId);
                    searchResponse = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierOrderLineDetail(corePagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }

                // A null response, left by a cancelled call, or a page without rows falls through
                // to the empty result.
                if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
                {
                    // Every row gets the same _updateTotalAction, so any row can ask the owner to
                    // recompute its total.
                    List<BaseScrollItem<EntitySupplierOrderLineQuoteDetailViewModel>> orderLineQuotes = searchResponse.Result.Select(x => new BaseScrollItem<EntitySupplierOrderLineQuoteDetailViewModel>(new EntitySupplierOrderLineQuoteDetailViewModel(this.NavigationContext, x, _updateTotalAction))).ToList();
                    return new ScrollResult<List<BaseScrollItem<EntitySupplierOrderLineQuoteDetailViewModel>>>(orderLineQuotes, searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<EntitySupplierOrderLineQuoteDetailViewModel>>>.EmptyResult();
        }
    }
}
