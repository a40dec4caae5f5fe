/*
 * Backs an account lookup control. Typed text is copied into a parameters object, the paged
 * account service is queried with it, and each returned account is wrapped in a scroll item for
 * the list. The search runs only when the parameters carry a chart type; otherwise the list is
 * empty. Cleanup also cleans the parameters object, including one passed in by the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class AccountMasterLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<AccountMasterReposonse>>
    {
        /// <summary>
        /// Starts as a fresh parameters object, and the constructor replaces it only when a
        /// non-null one is supplied, so a null argument searches with default settings.
        /// </summary>
        public readonly AccountMasterRequestViewModel AccountSearchParameters = new AccountMasterRequestViewModel();

        /// <summary>
        /// Creates the lookup; it searches with the given parameters (chart type, posting summary
        /// type) and the text typed.
        /// </summary>
        public AccountMasterLookupControlViewModel(EvraTo.Framework.Common.Services.INavigationContext context, System.Action<BaseScrollItem<AccountMasterReposonse>> selectionAction, AccountMasterRequestViewModel accountSearchParameters)
            : base(context, selectionAction)
        {
            if (accountSearchParameters != null)
            {
                AccountSearchParameters = accountSearchParameters;
            }
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<AccountMasterReposonse>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // The text is stored on the parameters object, so it stays there between searches.
            AccountSearchParameters.SearchText = searchText;
            // Without a chart type no request is sent and the empty result below is returned; for
            // example, text typed before a chart type is set shows nothing.
            if(AccountSearchParameters.Entity.ChartType != null)
            {
                PagedResponse<List<AccountMasterReposonse>> items = await this.VMService.DataService.AccountsServiceCoreAPI.GetAccountMasterPaged(new CorePagedRequest<AccountMasterRequest>(request, AccountSearchParameters.Entity), token);

                if (items != null && items.Result != null)
                {
                    return new ScrollResult<List<BaseScrollItem<AccountMasterReposonse>>>(items.Result.Select(a => new BaseScrollItem<AccountMasterReposonse>(a, NavigationContext)).ToList(),
                        items.TotalPages, items.TotalRecords, items.PageSize, items.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<AccountMasterReposonse>>>.EmptyResult();
        }

        public override void Cleanup()
        {
            if (AccountSearchParameters != null)
            {
                AccountSearchParameters.Cleanup();
            }
            base.Cleanup();
        }
    }
}
