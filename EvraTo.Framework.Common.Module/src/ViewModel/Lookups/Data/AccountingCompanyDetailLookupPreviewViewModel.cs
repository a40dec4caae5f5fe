/*
 * Looks up accounting companies by name or id, fetching the whole matching set in one call and
 * showing it as a single-page scrollable list of preview view models. The search request is
 * supplied at construction and read by GetItems each time the list loads. The parameterless
 * constructor passes false to the base collection and refreshes only in design mode. Selection
 * changes are passed on through OnSelectedItemChange, and Cleanup drops both the request and the
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class AccountingCompanyDetailLookupPreviewViewModel : BaseScrollCollection<AccountingCompanyPreviewViewModel>
    {
        public AccountingCompanyDetailLookupPreviewViewModel(AccountingCompanySearchRequest searchRequest)
        {
            _searchRequest = searchRequest;
        }

        private AccountingCompanySearchRequest _searchRequest;
        private string _searchText;

        public Action OnSelectedItemChange;

        public AccountingCompanySearchRequest SearchRequest { get => _searchRequest; }
        public string SearchText { get => _searchText; }

        public AccountingCompanyDetailLookupPreviewViewModel() : base(false)
        {
            if (IsInDesignMode)
            {
                Refresh();
            }
        }

        protected async override System.Threading.Tasks.Task<ScrollResult<List<AccountingCompanyPreviewViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            // A search needs a request with a non-empty company name or id; otherwise no call is
            // made and the result is empty.
            if (_searchRequest != null && (!string.IsNullOrEmpty(_searchRequest.AccountingCompanyName) || !string.IsNullOrEmpty(_searchRequest.AccountingCompanyId)))
            {
                List<AccountingCompanyPreview> accountingCompanyList = null;
                // Busy state is raised before the call and lowered in the finally block, so a
                // cancelled or failing call still clears it. A cancellation is swallowed and
                // leaves the list null.
                AddIsBusy();
                try
                {
                    accountingCompanyList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAccCompanyByUser(_searchRequest, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty list is treated like no result and gives the empty result. A non-empty
                // list becomes one page: for example, 5 companies give TotalPages 1, TotalRecords
                // 5 and PageSize 1.
                if (accountingCompanyList != null && accountingCompanyList.Any())
                {
                    var data = new PagedResponse<List<AccountingCompanyPreviewViewModel>>() { Result = accountingCompanyList.Select(x => new AccountingCompanyPreviewViewModel(x, NavigationContext, false)).ToList(), TotalPages = 1, TotalRecords = accountingCompanyList.Count(), PageSize = 1 };
                    return new ScrollResult<List<AccountingCompanyPreviewViewModel>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<AccountingCompanyPreviewViewModel>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }

        public override void Cleanup()
        {
            if (_searchRequest != null)
            {
                _searchRequest= null;
            }
            
            
            OnSelectedItemChange = null;
            base.Cleanup();
        }
    }
}
