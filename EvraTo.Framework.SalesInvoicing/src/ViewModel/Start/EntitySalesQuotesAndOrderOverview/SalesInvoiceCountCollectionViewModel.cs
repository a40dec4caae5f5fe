/*
 * Loads pages of invoice status counts and hands each page to two places: to the scrolling list as
 * read-only wrapped items, and to a caller-supplied callback as the raw response items. The
 * request object given to the constructor is kept and reused on every page fetch, so a company id
 * set through UpdateRequest applies to all later fetches. Selection changes are forwarded to the
 * public OnSelectedItemsChanged handler until Cleanup clears it.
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
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Helpers;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.EntitySalesQuotesAndOrderOverview
{
    public class SalesInvoiceCountCollectionViewModel : BaseScrollCollection<SalesQuoteOrderInvStatusCountResponseViewModel>
    {
        /// <summary>
        /// Receives the unwrapped result list of each page that comes back with a non-null Result;
        /// it is not called for cancelled fetches or for a null response or Result.
        /// </summary>
        private readonly Action<List<SalesQuoteOrderInvStatusCountResponse>> _addDataToCollection;

        public Action OnSelectedItemsChanged;

        /// <summary>
        /// Shared, mutable request; the same instance is paired with the current paging request on
        /// every GetItems call.
        /// </summary>
        private readonly DashboardSalesQuoteInvDetRequest _apiRequest;

        public SalesInvoiceCountCollectionViewModel(INavigationContext navigationContext,
            DashboardSalesQuoteInvDetRequest apiRequest,
            Action<List<SalesQuoteOrderInvStatusCountResponse>> addDataToCollection)
    : base(navigationContext, autoCheckNumberOfItemsPerPage: false)
        {
            AutoPage = true;

            _apiRequest = apiRequest;
            _addDataToCollection = addDataToCollection;
        }

        protected override async Task<ScrollResult<List<SalesQuoteOrderInvStatusCountResponseViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            try
            {
                var apiResponse = await VMService.DataService.AccountsServiceCoreAPI.GetSalesQuoteOrderInvStatusCount(new CorePagedRequest<DashboardSalesQuoteInvDetRequest>(request, _apiRequest), token);

                if (apiResponse?.Result != null)
                {
                    // Items are wrapped before the callback runs, and the callback gets the
                    // original list rather than the wrappers.
                    var wrappedItems = apiResponse.Result.Select(item => new SalesQuoteOrderInvStatusCountResponseViewModel(item, NavigationContext, isReadOnly: true))
                        .ToList();
                   
                    _addDataToCollection(apiResponse.Result);

                    return new ScrollResult<List<SalesQuoteOrderInvStatusCountResponseViewModel>>(
                        wrappedItems, apiResponse.TotalPages, apiResponse.TotalRecords, apiResponse.PageSize, apiResponse.PageNumber);
                }
            }
            catch (OperationCanceledException) { }

            // Reached on cancellation or when the response or its Result is null; any other
            // exception is not caught here and propagates to the caller.
            return ScrollResult<List<SalesQuoteOrderInvStatusCountResponseViewModel>>.EmptyResult();
        }

        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<SalesQuoteOrderInvStatusCountResponseViewModel> selectedItems)
        {
            // The handler runs before the base class processes the new selection.
            if (OnSelectedItemsChanged != null)
            {
                OnSelectedItemsChanged();
            }

            base.SelectedItemsChanged(selectedItems);
        }

        public void UpdateRequest(string coyId)
        {
            // With no request object this does nothing; otherwise the new id is used from the next
            // page fetch onward.
            if (_apiRequest != null)
            {
                _apiRequest.CoyId = coyId;
            }
        }

        public override void Cleanup()
        {
            // Dropped before base cleanup so the subscriber is no longer invoked by later
            // selection changes.
            OnSelectedItemsChanged = null;
            base.Cleanup();
        }
    }
}
