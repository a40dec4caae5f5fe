/*
 * Runs a server-side paged search of the account master by code and/or description, and turns each
 * hit into a row view model for a scrollable list. Callers set AccountCode and AccountDesc before
 * a refresh. GetItems reads them on each page load, passes the page request through and returns
 * the paging figures that the server reports. Selection changes are passed on through the
 * OnSelectedItemChange callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class AccountLibraryPreviewViewModel : BaseScrollCollection<AccountMasterSearchResponseViewModel>
    {
        #region Member Variables
        private string _accountCode;
        private string _accountDesc;
        public Action OnSelectedItemChange;
        #endregion

        #region Properties
        public string AccountCode
        {
            get { return _accountCode; }
            set { _accountCode = value; }
        }

        public string AccountDesc
        {
            get { return _accountDesc; }
            set { _accountDesc = value; }
        }        
        #endregion

        protected async override System.Threading.Tasks.Task<ScrollResult<List<AccountMasterSearchResponseViewModel>>> GetItems(PagedRequest request, System.Threading.CancellationToken token)
        {
            if (request != null)
            {
                // At least one filter must contain non-whitespace text; if both are blank, the
                // result is empty and the service is never called.
                if (!string.IsNullOrWhiteSpace(AccountCode) || !string.IsNullOrWhiteSpace(AccountDesc))
                {
                    // The busy counter is paired with RemoveIsBusy in the finally block, so it is
                    // lowered whether the call succeeds, is cancelled or throws.
                    AddIsBusy();
                    PagedResponse<List<AccountMasterSearchResponse>> items = null;
                    try
                    {
                        items = await VMService.DataService.AccountsServiceCoreAPI.SearchAccountMasterCode(new CorePagedRequest<AccountMasterSearchRequest>(request , new AccountMasterSearchRequest() { AccountCode= AccountCode, AccountName= AccountDesc}), token);
                    }
                    catch (System.OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // A cancelled search leaves items null and falls through to the empty result
                    // at the end of the method.
                    if (items != null && items.Result != null)
                    {
                        var services = items.Result.Select(x => new AccountMasterSearchResponseViewModel(x, NavigationContext)).ToList();
                        // Total pages, record count, page size and page number are copied from the
                        // server response unchanged.
                        return new ScrollResult<List<AccountMasterSearchResponseViewModel>>(services, items.TotalPages, items.TotalRecords,items.PageSize,items.PageNumber);
                    }
                }
                else
                    return ScrollResult<List<AccountMasterSearchResponseViewModel>>.EmptyResult();
            }
            return ScrollResult<List<AccountMasterSearchResponseViewModel>>.EmptyResult();
        }
        protected override void OnSelectedItemChanged()
        {
            OnSelectedItemChange?.Invoke();
        }
    }
}
