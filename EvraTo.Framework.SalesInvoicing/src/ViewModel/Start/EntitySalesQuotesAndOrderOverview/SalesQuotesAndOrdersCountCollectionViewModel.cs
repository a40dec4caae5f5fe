/*
 * Loads pages of quote and order status counts and passes each page to two places: to the
 * scrolling list as read-only wrappers, and to a caller-supplied callback as raw items. The
 * constructor's request object is reused for every fetch. GetItems writes the current page request
 * into it before calling the sales order service, and UpdateRequest changes its company id for
 * later fetches. Selection changes are forwarded to OnSelectedItemsChanged until Cleanup clears
 * it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesQuotesAndOrderOverview
{
    public class SalesQuotesAndOrdersCountCollectionViewModel : BaseScrollCollection<SalesQuoteOrderStatusCountResponseViewModel>
    {
        /// <summary>
        /// Called once per page whose response has a non-null Result, after the wrappers are built
        /// and with the unwrapped items.
        /// </summary>
        private readonly Action<List<SalesQuoteOrderStatusCountResponse>> _addDataToCollection;

        public Action OnSelectedItemsChanged;

        private readonly DashboardSalesQuoteDetailsRequest _apiRequest;

        public SalesQuotesAndOrdersCountCollectionViewModel(INavigationContext navigationContext,
            DashboardSalesQuoteDetailsRequest apiRequest,
            Action<List<SalesQuoteOrderStatusCountResponse>> addDataToCollection)
    : base(navigationContext, autoCheckNumberOfItemsPerPage: false)
        {
            AutoPage = true;

            _apiRequest = apiRequest;
            _addDataToCollection = addDataToCollection;
        }

        protected override async Task<ScrollResult<List<SalesQuoteOrderStatusCountResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            try
            {
                // Page number and size travel inside the shared request object, so each fetch
                // overwrites the page request stored by the previous one.
                _apiRequest.PageRequest = request;

                var apiResponse = await VMService.DataService.SalesOrderServiceCoreAPI.GetSalesQuoteOrderStatusCount(_apiRequest, token);

                if (apiResponse?.Result != null)
                {
                    var wrappedItems = apiResponse.Result.Select(item => new SalesQuoteOrderStatusCountResponseViewModel(item, NavigationContext, isReadOnly: true))
                        .ToList();
                   
                    _addDataToCollection(apiResponse.Result);

                    // Paging totals and the page number come from the response, not from the
                    // request.
                    return new ScrollResult<List<SalesQuoteOrderStatusCountResponseViewModel>>(
                        wrappedItems, apiResponse.TotalPages, apiResponse.TotalRecords, apiResponse.PageSize, apiResponse.PageNumber);
                }
            }
            catch (OperationCanceledException) { }

            // Returned on cancellation or on a null response or Result; other exceptions
            // propagate.
            return ScrollResult<List<SalesQuoteOrderStatusCountResponseViewModel>>.EmptyResult();
        }

        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<SalesQuoteOrderStatusCountResponseViewModel> selectedItems)
        {
            // Runs the handler, if one is set, before the base selection handling.
            if (OnSelectedItemsChanged != null)
            {
                OnSelectedItemsChanged();
            }

            base.SelectedItemsChanged(selectedItems);
        }

        public void UpdateRequest(string coyId)
        {
            // A null request makes this a no-op; the new id is sent with the next fetch.
            if (_apiRequest != null)
            {
                _apiRequest.CoyId = coyId;
            }
        }

        public override void Cleanup()
        {
            // Cleared first so selection changes after base cleanup no longer reach the
            // subscriber.
            OnSelectedItemsChanged = null;
            base.Cleanup();
        }
    }
}
