/*
 * Lookup that quick-searches published accounting companies. The typed text is matched against
 * both company id and company name. Results are wrapped in preview view models and reported as a
 * single page. Cancellation or a null response yields an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Lookups;
using EvraTo.DataServices.Shared;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Lookups
{
    public class PayrollAccountCodeLookupControlViewModel : BaseLookupViewModel<AccountingCompanyPreviewViewModel>
    {
        public PayrollAccountCodeLookupControlViewModel(INavigationContext navigationContext, Action<AccountingCompanyPreviewViewModel> selectionAction)
        : base(navigationContext, selectionAction, false)
        {
        }

        protected override async Task<ScrollResult<List<AccountingCompanyPreviewViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // The same searchText goes into both the id and the name filter.
            AccountingCompanySearchRequest searchRequest = new AccountingCompanySearchRequest()
            {
                IsQuickSearch = true,
                StatusFilters = new List<AccountingCompanyStatus>() { AccountingCompanyStatus.Published },
                AccountingCompanyId = searchText,
                AccountingCompanyName = searchText,
            };
            // RemoveIsBusy runs in finally, so the busy state is cleared on success, cancellation
            // or error.
            AddIsBusy();
            try
            {
                CorePagedRequest<AccountingCompanySearchRequest> corePagedRequest = new CorePagedRequest<AccountingCompanySearchRequest>(request, searchRequest);
                var accountCompanyList = await VMService.DataService.AccountsServiceCoreAPI.GetEntityAccCompanyPaged(corePagedRequest, token);
                // The list is reported as one page. For example, 7 companies give TotalPages 1,
                // TotalRecords 7 and PageSize 1, while PageNumber keeps its default from the new
                // PagedResponse.
                if (accountCompanyList != null && accountCompanyList.Result != null)
                {
                    PagedResponse<List<AccountingCompanyPreviewViewModel>> data = new PagedResponse<List<AccountingCompanyPreviewViewModel>>();
                    data.Result = accountCompanyList.Result.Select(x => new AccountingCompanyPreviewViewModel(x, NavigationContext)).ToList();
                    data.TotalPages = 1;
                    data.TotalRecords = accountCompanyList.Result.Count();
                    data.PageSize = 1;
                    return new ScrollResult<List<AccountingCompanyPreviewViewModel>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
                // A null response clears SelectedItem before the empty result is returned. A
                // cancelled call skips this line.
                SelectedItem = null;
            }
            catch (OperationCanceledException){}
            finally
            {
                RemoveIsBusy();
            }

            return ScrollResult<List<AccountingCompanyPreviewViewModel>>.EmptyResult();
        }
    }
}
