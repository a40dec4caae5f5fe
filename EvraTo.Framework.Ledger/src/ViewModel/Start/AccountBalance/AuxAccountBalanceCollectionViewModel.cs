using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.AccountBalance
{
    /// <summary>
    /// Loads the auxiliary breakdown rows page by page from the finance service for one search
    /// request.
    /// </summary>
    public class AuxAccountBalanceCollectionViewModel : BaseScrollCollection<AccountBalanceAuxDetailResponseWrapper>
    {
        private Action _onSelectedItemChanged;

        private AuxDetailPagedRequest _searchRequest;

        public AuxDetailPagedRequest SearchRequest
        {
            get { return _searchRequest; }
            set { Set(() => SearchRequest, ref _searchRequest, value); }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="context"></param>
        /// <param name="searchRequest"></param>
        /// <param name="onSelectedItemChanged"></param>
        public AuxAccountBalanceCollectionViewModel(INavigationContext context, AuxDetailPagedRequest searchRequest, Action onSelectedItemChanged) : base(context, false)
        {
            // AutoPage is on from the start, so further pages load as the user scrolls.
            this.SearchRequest = searchRequest;
            this.AutoPage = true;
            _onSelectedItemChanged = onSelectedItemChanged;
        }

        #region Overrides

        /// <summary>
        /// Returns the result of the scroll
        /// </summary>
        /// <param name="request">Paged Request</param>
        /// <param name="token">Cancellation Token</param>
        /// <returns>Result of the Scrolling</returns>
        protected override async Task<ScrollResult<List<AccountBalanceAuxDetailResponseWrapper>>> GetItems(PagedRequest request, CancellationToken token)
        {
            //If the search request is not null
            if (SearchRequest != null)
            {
                // Each fetch reuses the one request and swaps in the page being asked for, so it
                // always holds the latest page.
                SearchRequest.PagedRequest = request;

                // Turned back on for each fetch, since the base class may have switched it off.
                this.AutoPage = true;

                // A cancelled fetch gives an empty page instead of an error. Other exceptions are
                // not caught here.
                try
                {
                    // A null response or null result also falls through to the empty page.
                    PagedResponse<List<AccountBalanceAuxDetailResponse>> data = await VMService.DataService.SSFinanceAPI.EntityAccBalanceDetByAuxType(SearchRequest, token);

                    //If we have data
                    if (data != null && data.Result != null)
                    {
                        //Creates a list of wrappers for each response
                        List<AccountBalanceAuxDetailResponseWrapper> vms = data.Result.Select(item => new AccountBalanceAuxDetailResponseWrapper(item, NavigationContext)).ToList();
                        //Returns the value
                        return new ScrollResult<List<AccountBalanceAuxDetailResponseWrapper>>(vms.ToList(), data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
            //Returns empty result
            return ScrollResult<List<AccountBalanceAuxDetailResponseWrapper>>.EmptyResult();
        }

        /// <summary>
        /// The owner's callback runs before the base handling of the new selection.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            _onSelectedItemChanged?.Invoke();
            base.OnSelectedItemChanged();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Clearing the request and the callback drops the references to the owner's objects.
        /// </summary>
        public override void Cleanup()
        {
            if (_searchRequest != null)
            {
                _searchRequest = null;
            }
            _onSelectedItemChanged = null;
            base.Cleanup();
        }

        #endregion
    }
}
