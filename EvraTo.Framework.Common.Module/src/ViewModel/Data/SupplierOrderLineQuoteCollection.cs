/*
 * Loads the quote lines of a supplier order, filtered by a quote type, as pages for a scrolling
 * list. For each page the base collection asks for, GetItems sends the order id and quote type
 * with the paging values to the purchasing data service. Each returned line is wrapped in a view
 * model holding a running sequence number and the shared total-update callback. Both filter values
 * can be changed through notifying properties and are read at the next page request. A blank id,
 * cancellation or an empty page returns an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

using EvraTo.DataServices.Shared;
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class SupplierOrderLineQuoteCollection : BaseScrollCollection<BaseScrollItem<SupplierOrderLineQuoteDetailViewModel>>
    {
        private string _supplierOrderId;
        private OrderLineQuoteType _orderLineQuoteType;
        /// <summary>
        /// Running line number handed to each created row; it starts at 1 and nothing in this class
        /// resets it, so numbering continues across pages: a first page of 3 rows gets 1 to 3 and
        /// the next page starts at 4.
        /// </summary>
        private int _sequeceNumber = 1;
        private Action _updateTotalAction;
        public SupplierOrderLineQuoteCollection(INavigationContext navigationContext, string supplierOrderId, OrderLineQuoteType orderLineQuoteType, Action updateTotalAction)
            : base(navigationContext, false)
        {
            _supplierOrderId = supplierOrderId;
            _orderLineQuoteType = orderLineQuoteType;
            _updateTotalAction = updateTotalAction;
            this.AutoPage = true;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<SupplierOrderLineQuoteDetailViewModel>>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            // Without an order id the service call is skipped and an empty result is returned.
            if (!string.IsNullOrWhiteSpace(_supplierOrderId))
            {
                PagedResponse<List<SupplierOrderLineQuoteDetail>> searchResponse = null;

                AddIsBusy();

                try
                {
                    // The payload carries both filters, so the request asks only for lines of the
                    // chosen quote type.
                    var corePagedRequest = new CorePagedRequest<GetSupplierOrderlineQuotesRequest>(pageRequest, new GetSupplierOrderlineQuotesRequest { SupplierOrderId = _supplierOrderId, OrderLineQuoteType = _orderLineQuoteType });
                    searchResponse = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierOrderlineQuotes(corePagedRequest, token);
                }
                catch (OperationCanceledException)
                {
                    // do nothing
                }
                finally
                {
                    // Busy is removed in finally, so it runs whether the call completes, is
                    // cancelled or throws.
                    RemoveIsBusy();
                }

                // Cancellation leaves searchResponse null, which ends here as an empty result
                // rather than an exception.
                if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
                {
                    // The post-increment runs once per row in list order, because ToList
                    // enumerates the projection at once.
                    List<BaseScrollItem<SupplierOrderLineQuoteDetailViewModel>> orderLineQuotes = searchResponse.Result.Select(x => new BaseScrollItem<SupplierOrderLineQuoteDetailViewModel>(new SupplierOrderLineQuoteDetailViewModel(this.NavigationContext, _sequeceNumber++, x, _updateTotalAction))).ToList();
                    return new ScrollResult<List<BaseScrollItem<SupplierOrderLineQuoteDetailViewModel>>>(orderLineQuotes, searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<SupplierOrderLineQuoteDetailViewModel>>>.EmptyResult();
        }

        /// <summary>
        /// The setter stores the id and raises change notification; it does not itself reload
        /// pages, and the new value is used by the next GetItems call.
        /// </summary>
        public string SupplierOrderId
        {
            get { return _supplierOrderId; }
            set
            {
                _supplierOrderId = value;
                RaisePropertyChanged(() => SupplierOrderId);
            }
        }

        public OrderLineQuoteType OrderLineQuoteType
        {
            get { return _orderLineQuoteType; }
            set
            {
                _orderLineQuoteType = value;
                RaisePropertyChanged(() => OrderLineQuoteType);
            }
        }
    }
}
