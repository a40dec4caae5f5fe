/*
 * Backs an accounting company lookup control that searches across all entities with server-side
 * paging. The typed text is sent as both company ID and name together with the control's page
 * request. The returned page is mapped to read-only preview view models, and the service's page
 * counts are kept.
 */
using GalaSoft.MvvmLight.Command;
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
    public class AllEntityAccountingCompanyLookupControlViewModel : BaseLookupViewModel<AccountingCompanyPreviewViewModel>
    {
        public AllEntityAccountingCompanyLookupControlViewModel(Services.INavigationContext navigationContext, Action<AccountingCompanyPreviewViewModel> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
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

            PagedResponse<List<AccountingCompanyPreview>> accountingCompanyList = null;

            // RemoveIsBusy runs in finally, which keeps the busy counter balanced. A cancelled
            // search is swallowed and ends in the empty result, while other exceptions propagate.
            AddIsBusy();
            try
            {
                accountingCompanyList = await this.VMService.DataService.AccountsServiceCoreAPI.GetAllEntityAccCompanyPaged(new EvraTo.Framework.Common.Model.Common.CorePagedRequest<AccountingCompanySearchRequest>(request, searchRequest), token);
            }
            catch (OperationCanceledException)
            {
                // search cancelled.                    
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null response, a null list or an empty page all return the empty result.
            if (accountingCompanyList != null && accountingCompanyList.Result != null && accountingCompanyList.Result.Any())
            {
                var result = accountingCompanyList.Result.Select(x => new AccountingCompanyPreviewViewModel(x, NavigationContext, isMutable: false)).ToList();
                // The paging figures come from the service, so a request for the second page is
                // answered with that page's own number and totals.
                return new ScrollResult<List<AccountingCompanyPreviewViewModel>>(result, accountingCompanyList.TotalPages, accountingCompanyList.TotalRecords, accountingCompanyList.PageSize, accountingCompanyList.PageNumber);
            }

            return ScrollResult<List<AccountingCompanyPreviewViewModel>>.EmptyResult();
        }

        private void SelectedItemChanged(object selectedAccountingCompany)
        {
            // Only a preview view model becomes the selection; other values are ignored.
            if (selectedAccountingCompany is AccountingCompanyPreviewViewModel selectedItem)
            {
                SelectedItem = selectedItem;
            }
        }
    }
}
