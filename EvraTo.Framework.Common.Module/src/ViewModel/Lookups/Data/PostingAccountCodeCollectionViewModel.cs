/*
 * Supplies a scrolling lookup of posting account codes, searched by the code and description held
 * on the view model. The base collection calls GetItems with the page it wants, and that page and
 * the current filters go to the service in one request. Each returned lookup becomes a
 * LookupViewModel, and the server's paging numbers are kept. The filters are read at call time, so
 * they must be set before the base fetches. Selection changes are passed on through the host
 * callback.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.DataServices.Shared;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.Model.Accounts;
    using EvraTo.Framework.Common.Model.Common;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Data;
    using EvraTo.Framework.Resource;

    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollCollection&lt;EvraTo.Framework.Common.Module.ViewModelBase.LookupViewModel&gt;" />
    public class PostingAccountCodeCollectionViewModel : BaseScrollCollection<LookupViewModel>
    {
        #region Actions
        /// <summary>
        /// Assigned by the host and invoked on every selection change; while it is null, selection
        /// changes are not reported.
        /// </summary>
        public Action OnSelectedItemChange;
        #endregion

        #region Private Properties
        /// <summary>
        /// Account code filter; a null or empty value is sent to the service as it is.
        /// </summary>
        private string _accountCode;
        private string _accountDesc;

        #endregion

        #region Public Properties
        /// <summary>
        /// Setting either filter neither reloads the list nor raises a change notice, so a new
        /// search only runs on the base's next fetch.
        /// </summary>
        public string AccountCode { get { return _accountCode; } set { _accountCode = value; } }
        public string AccountDesc { get { return _accountDesc; } set { _accountDesc = value; } }
        #endregion

        #region Public Method

        /// <summary>
        /// Builds a full, non-quick search from the current code and description filters and passes
        /// the paging values from the server straight through.
        /// </summary>
        protected override async Task<ScrollResult<List<LookupViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // A null request yields an empty result without calling the service.
            if (request != null)
            {
                PagedResponse<List<Lookup>> data = null;
                try
                {

                    // The base's paged request and the filter body travel together in one wrapper,
                    // and the token lets a cancelled scroll abort the call.
                    data = await VMService.DataService.AccountsServiceCoreAPI.GetAllPostingAccountCode(
                                      new CorePagedRequest<GetAllPostingAccountCodeRequest>(request, new GetAllPostingAccountCodeRequest()
                                      {
                                          AccountCode = AccountCode,
                                          AccountDesc = AccountDesc,
                                          IsQuickSearch = false
                                      }), token);
                }
                catch (OperationCanceledException)
                {

                }

                // A cancelled call leaves data null and returns the empty result, as does a
                // response without a result list.
                if (data != null && data.Result != null)
                {
                    // Paging values are copied unchanged, so a response of 20 items with 3 pages,
                    // 45 records, size 20 and page 2 gives a result with exactly those numbers. A
                    // non-null but empty list still lands here rather than in the empty result.
                    return new ScrollResult<List<LookupViewModel>>(data.Result.Select(x => new LookupViewModel(x, NavigationContext)).ToList(),
                                                               data.TotalPages,
                                                               data.TotalRecords,
                                                               data.PageSize,
                                                               data.PageNumber);
                }
                else
                {
                    return ScrollResult<List<LookupViewModel>>.EmptyResult();
                }
            }
            else
            {
                return ScrollResult<List<LookupViewModel>>.EmptyResult();
            }
        }

        /// <summary>
        /// Forwards the selection change to the host, if one subscribed.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (OnSelectedItemChange != null)
            {
                OnSelectedItemChange();
            }
        }


        #endregion
    }
}
