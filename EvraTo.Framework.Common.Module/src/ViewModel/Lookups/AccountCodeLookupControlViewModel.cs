/*
 * Account codes for one vessel and accounting company are quick-searched here as the user types,
 * and a full account-code lookup screen can be opened through navigation. Either constructor
 * stores the vessel id, accounting company id and purchasing-management flag. GetItems reads those
 * fields on every call. Lookup sends the same values to the full screen, together with
 * SelectedItemChanged as a callback. That callback is how the user's choice on that screen comes
 * back into SelectedItem.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// AccountCode Lookup ViewModel
    /// </summary>
    public class AccountCodeLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<AccountLookupWrapper>>
    {
        /// <summary>
        /// VesselId stays writable after construction, and GetItems reads the field on each call,
        /// so a new value takes effect on the next search.
        /// </summary>
        private string _vesselId;
        public string VesselId { get { return _vesselId; } set { _vesselId = value; } }

        private string _accountingCompanyId;
        public string AccountingCompanyId { get { return _accountingCompanyId; } }

        private bool _isVesselsInPurchasingManagement;
        public bool IsVesselsInPurchasingManagement { get { return _isVesselsInPurchasingManagement; } }

        public AccountCodeLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<AccountLookupWrapper>> selectedVesselChanged, string vesselId, string accountingCompanyId) 
            : base(context, selectedVesselChanged, false)
        {
            AllowLookup = true;
            _vesselId = vesselId;
            _accountingCompanyId = accountingCompanyId;
        }

        /// <summary>
        /// If the parameter is null, both ids stay null and the flag stays false. GetItems then
        /// returns the empty result until VesselId is set.
        /// </summary>
        public AccountCodeLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<AccountLookupWrapper>> selectedVesselChanged, AccountCodeLookupParameter parameter)
            : base(context, selectedVesselChanged, false)
        {
            AllowLookup = true;
            if (parameter != null)
            {
                this._vesselId = parameter.VesselId;
                this._accountingCompanyId = parameter.AccountingCompanyId;
                this._isVesselsInPurchasingManagement = parameter.IsVesselsInPurchasingManagement;
            }
        }        

        protected override async Task<ScrollResult<List<BaseScrollItem<AccountLookupWrapper>>>> GetItems(PagedRequest request, string searchText, CancellationToken cancellationToken)
        {
            // A search runs only when both the vessel id and the search text are non-blank. For
            // example, vessel "V1" with text "  " makes no service call and returns EmptyResult.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(searchText))
            {
                string textToSearch = searchText.ToLower();
                var accountCodeRequest = new SearchAccountCodeRequest();
                accountCodeRequest.VesselId = _vesselId;
                accountCodeRequest.AccountingCompanyId = _accountingCompanyId;
                // The same raw text goes in as both AccountName and AccountCode, with
                // IsQuickSearch set. The service decides how those two fields are combined.
                accountCodeRequest.AccountName = searchText;
                accountCodeRequest.AccountCode = searchText;
                accountCodeRequest.IsVesselInPurchasingManagement = _isVesselsInPurchasingManagement;
                accountCodeRequest.IsQuickSearch = true;
                var items = await VMService.DataService.AccountsServiceCoreAPI.GetAccountCodesForVessel(accountCodeRequest, cancellationToken);
                // A null reply from the service falls through to the empty result below.
                if (items != null)
                {
                    // Every match comes back as a single page: TotalPages is 1, TotalRecords is
                    // the match count, and PageNumber keeps the default of a new PagedResponse.
                    // For example, 7 matches give one page holding all 7.
                    var data = new PagedResponse<List<BaseScrollItem<AccountLookupWrapper>>>();
                    data.Result = items.Select(x => new BaseScrollItem<AccountLookupWrapper>(new AccountLookupWrapper(x))).ToList();
                    data.TotalPages = 1;
                    data.TotalRecords = items.Count();
                    data.PageSize = 1;

                    return new ScrollResult<List<BaseScrollItem<AccountLookupWrapper>>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }
            return ScrollResult<List<BaseScrollItem<AccountLookupWrapper>>>.EmptyResult();
        }

        protected override void Lookup()
        {
            // Navigation happens only when CanLookup allows it. Otherwise the call does nothing.
            if (CanLookup())
            {
                AccountCodeLookupParameter parameters = new AccountCodeLookupParameter();
                parameters.IsVesselsInPurchasingManagement = this.IsVesselsInPurchasingManagement;
                // The full lookup screen receives SelectedItemChanged as its SelectedItemChange
                // callback, so its selection is written back into this control.
                parameters.SelectedItemChange = new Action<object>(SelectedItemChanged);
                parameters.VesselId = VesselId;
                parameters.AccountingCompanyId = AccountingCompanyId;

                VMService.ModuleNavigationService.Common.NavigateAccountCodeLookup(NavigationContext, parameters);
            }
        }

        /// <summary>
        /// The callback is typed object. A null argument, or an object of any other type, is
        /// ignored and the current SelectedItem is kept.
        /// </summary>
        private void SelectedItemChanged(object selectedAccountCode)
        {
            if (selectedAccountCode is BaseScrollItem<AccountLookupWrapper> selectedAccount)
            {
                SelectedItem = selectedAccount;
            }
        }
    }
}
