/*
 * Searches account master records by free text for an inline lookup control, and can also open a
 * separate account library lookup view. GetItems sends the typed text to the accounts service and
 * wraps each returned row in a view model. It returns those rows as a paged scroll result. Blank
 * text or a cancelled call produces the empty result instead. Lookup navigates to the lookup view
 * and hands it SelectedItemChanged as the callback, so a choice made there becomes this control's
 * SelectedItem.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Messaging;

using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class AccountLibraryLookupControlViewModel:BaseLookupViewModel<AccountMasterSearchResponseViewModel>
    {
        public AccountLibraryLookupControlViewModel(INavigationContext navigationContext, Action<AccountMasterSearchResponseViewModel> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        #region Methods

        /// <summary>
        /// Passed to the navigation service by Lookup; the argument arrives as object, and a null
        /// or any value that is not an AccountMasterSearchResponseViewModel leaves SelectedItem
        /// unchanged.
        /// </summary>
        private void SelectedItemChanged(object selectedAccountCode)
        {
            var accountPreviewViewModel = selectedAccountCode as AccountMasterSearchResponseViewModel;
            if (accountPreviewViewModel != null)
            {
                SelectedItem = accountPreviewViewModel;
            }
        }

        #endregion

        #region Overrides
        protected async override Task<ScrollResult<List<AccountMasterSearchResponseViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Null or whitespace-only text skips the service call and falls through to the empty
            // result at the end.
            if (!string.IsNullOrWhiteSpace(searchText))
            {
                // The busy count is raised here and lowered in finally, so it stays balanced
                // whether the call returns, is cancelled or throws.
                AddIsBusy();

                PagedResponse<List<AccountMasterSearchResponse>> items = null;
                // Cancellation is swallowed and leaves items null, which leads to the empty
                // result; any other exception propagates after RemoveIsBusy has run.
                try
                {
                    // The same text is sent as both AccountCode and AccountName with IsQuickLookup
                    // set, wrapped together with the caller's paging request and token.
                    items = await VMService.DataService.AccountsServiceCoreAPI.SearchAccountMasterCode(new CorePagedRequest<AccountMasterSearchRequest> (request, new AccountMasterSearchRequest{ AccountCode = searchText,AccountName = searchText, IsQuickLookup=true}), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                if (items != null && items.Result != null)
                {
                    // Each row is bound to this control's navigation context; the paging totals
                    // below are copied unchanged from the response.
                    var services = items.Result.Select(x => new AccountMasterSearchResponseViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<AccountMasterSearchResponseViewModel>>(services, items.TotalPages, items.TotalRecords, items.PageSize, items.PageNumber);
                }
            }

            return ScrollResult<List<AccountMasterSearchResponseViewModel>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                VMService.ModuleNavigationService.Common.NavigateAccountLibraryCodeLookup(NavigationContext, SelectedItemChanged);
            }
        }

        #endregion
    }
}
