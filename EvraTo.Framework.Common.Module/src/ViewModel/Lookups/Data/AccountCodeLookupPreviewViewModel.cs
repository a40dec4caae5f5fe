/*
 * Loads every account code for one vessel in a single request and shows them as a one-page
 * scrollable list of wrapped items. Selection changes are passed on to a callback that the caller
 * supplies. The search request is fixed at construction and read by GetItems on each load, and
 * Cleanup drops the request together with the callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class AccountCodeLookupPreviewViewModel : BaseScrollCollection<BaseScrollItem<AccountLookupWrapper>>
    {
        public AccountCodeLookupPreviewViewModel(SearchAccountCodeRequest accountCodeRequest)
        {
            _accountCodeRequest = accountCodeRequest;
        }

        private SearchAccountCodeRequest _accountCodeRequest;
        /// <summary>
        /// The owner assigns this, and OnSelectedItemChanged invokes it; while it is null,
        /// selection changes are simply not passed on.
        /// </summary>
        public Action OnSelectedItemChange;

        public SearchAccountCodeRequest AccountCodeRequest
        {
            get { return _accountCodeRequest; }
        }

        protected async override System.Threading.Tasks.Task<ScrollResult<List<BaseScrollItem<AccountLookupWrapper>>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // The paging request is ignored here, and without a vessel id nothing is fetched, so
            // an empty result comes back.
            if (_accountCodeRequest != null && !string.IsNullOrEmpty(_accountCodeRequest.VesselId))
            {
                var items = await VMService.DataService.AccountsServiceCoreAPI.GetAccountCodesForVessel(_accountCodeRequest,token);
                if (items != null)
                {
                    // Everything arrives at once, so it is reported as a single page: for 12 codes
                    // that is TotalPages 1, TotalRecords 12 and PageSize 1, with PageNumber left
                    // at its default.
                    var data = new PagedResponse<List<BaseScrollItem<AccountLookupWrapper>>>() { Result = items.Select(x => new BaseScrollItem<AccountLookupWrapper>(new AccountLookupWrapper(x))).ToList(), TotalPages = 1, TotalRecords = items.Count(), PageSize = 1 };
                    return new ScrollResult<List<BaseScrollItem<AccountLookupWrapper>>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
                    
            }
            return ScrollResult<List<BaseScrollItem<AccountLookupWrapper>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }

        public override void Cleanup()
        {
            _accountCodeRequest = null;
            OnSelectedItemChange = null;
            base.Cleanup();
        }
    }
}
