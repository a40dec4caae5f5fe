/*
 * Backs a quick-search accounting company lookup control. Typed text is sent as both company ID
 * and name to a service that returns the user's companies, and the matches are wrapped as
 * read-only preview view models and returned as a single page. The lookup button instead opens a
 * full lookup screen and hands it a callback that writes the chosen company back into
 * SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class AccountingCompanyLookupControlViewModel : BaseLookupViewModel<AccountingCompanyPreviewViewModel>
    {
        public AccountingCompanyLookupControlViewModel(Services.INavigationContext navigationContext, Action<AccountingCompanyPreviewViewModel> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                this.VMService.ModuleNavigationService.Common.NavigateAccountingCompanyLookup(NavigationContext, SelectedItemChanged);
            }
        }

        protected override async Task<ScrollResult<List<AccountingCompanyPreviewViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            var searchRequest = new AccountingCompanySearchRequest
            {
                IsQuickSearch = true,
                IsCalledForLookup = true,
                AccountingCompanyId = searchText,
                AccountingCompanyName = searchText
            };

            List<AccountingCompanyPreview> accountingCompanyList = null;

            // The busy counter is removed in finally, so it stays balanced when the call is
            // cancelled or throws. A cancellation is swallowed, leaves the list null and yields
            // the empty result, while other exceptions still propagate.
            AddIsBusy();
            try
            {
                accountingCompanyList = await this.VMService.DataService.AccountsServiceCoreAPI.GetEntityAccCompanyByUser(searchRequest, token);
            }
            catch (OperationCanceledException)
            {
                // search cancelled.                    
            }
            finally
            {
                RemoveIsBusy();
            }

            if (accountingCompanyList != null && accountingCompanyList.Any())
            {
                // The service returns everything at once, so the result is reported as one page:
                // for 7 companies, TotalPages is 1, TotalRecords is 7 and PageSize is 1, with
                // PageNumber left at the PagedResponse default. The paging values in request are
                // not sent.
                var data = new PagedResponse<List<AccountingCompanyPreviewViewModel>>();
                data.Result = accountingCompanyList.Select(x => new AccountingCompanyPreviewViewModel(x, NavigationContext, isMutable: false)).ToList();
                data.TotalPages = 1;
                data.TotalRecords = accountingCompanyList.Count();
                data.PageSize = 1;
                return new ScrollResult<List<AccountingCompanyPreviewViewModel>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }

            return ScrollResult<List<AccountingCompanyPreviewViewModel>>.EmptyResult();
        }

        private void SelectedItemChanged(object selectedAccountingCompany)
        {
            // Values of any other type are ignored, which leaves the current selection unchanged.
            if (selectedAccountingCompany is AccountingCompanyPreviewViewModel selectedItem)
            {
                SelectedItem = selectedItem;
            }
        }
    }
}
