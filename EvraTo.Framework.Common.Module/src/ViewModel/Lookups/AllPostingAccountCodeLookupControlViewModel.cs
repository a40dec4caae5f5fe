/*
 * Runs a paged quick search for posting account codes and wraps each returned Lookup row in a
 * LookupViewModel for the scrolling list. The base class supplies GetItems with the paging
 * request, search text and cancellation token. Lookup instead opens a navigation dialog, and the
 * choice made there comes back through SelectedItemChanged. Each service call is bracketed by a
 * busy marker.
 */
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
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class AllPostingAccountCodeLookupControlViewModel : BaseLookupViewModel<LookupViewModel>
    {
        public AllPostingAccountCodeLookupControlViewModel(Services.INavigationContext navigationContext, Action<LookupViewModel> selectionAction = null)
            : base(navigationContext, selectionAction)
        {
        }

        /// <summary>
        /// Callback handed to the dialog in Lookup; a value that is not a LookupViewModel leaves
        /// SelectedItem unchanged.
        /// </summary>
        private void SelectedItemChanged(object selectedAccountCode)
        {
            if (selectedAccountCode is LookupViewModel selectedItem)
            {
                SelectedItem = selectedItem;
            }
        }
        protected override async Task<ScrollResult<List<LookupViewModel>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // Blank or whitespace text returns the empty result without calling the service.
            if (string.IsNullOrWhiteSpace(searchText) == false)
            {
                AddIsBusy();
                // Stays null when the call is cancelled, so the code below falls through to the
                // empty result.
                PagedResponse<List<Lookup>> items = null;
                try
                {
                    // One text is matched against both code and description.
                    items = await VMService.DataService.AccountsServiceCoreAPI.GetAllPostingAccountCode(new CorePagedRequest<GetAllPostingAccountCodeRequest>(request,
                        new GetAllPostingAccountCodeRequest { AccountCode = searchText, AccountDesc = searchText, IsQuickSearch = true }), token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs in finally, so the busy marker added above is removed even when the
                    // call throws or is cancelled.
                    RemoveIsBusy();
                }

                // An empty but non-null result still builds a ScrollResult carrying the service's
                // paging figures.
                if (items != null && items.Result != null)
                {
                    // Paging figures are passed through from the service response, so the list can
                    // keep requesting further pages.
                    var services = items.Result.Select(x => new LookupViewModel(x, NavigationContext)).ToList();
                    return new ScrollResult<List<LookupViewModel>>(services, items.TotalPages, items.TotalRecords, items.PageSize, items.PageNumber);
                }
            }

            return ScrollResult<List<LookupViewModel>>.EmptyResult();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                VMService.ModuleNavigationService.Common.NavigateAllPostingAccountCodeLookup(NavigationContext, SelectedItemChanged);
            }
        }
    }
}
