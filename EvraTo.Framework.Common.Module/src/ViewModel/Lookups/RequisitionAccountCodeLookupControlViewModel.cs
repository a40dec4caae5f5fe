/*
 * Backs an inline account-code lookup tied to one vessel and one accounting company. Typed text
 * triggers GetItems. When both a vessel id and text are present, GetItems runs a quick search on
 * the accounts service and returns all matches as a single page. Lookup opens the full account
 * code lookup with the same vessel, company and purchasing-management flag. It also passes a
 * callback that writes the item chosen there back into SelectedItem. Only the constructors set the
 * filter fields, and the fields are exposed read-only.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{

    /// <summary>
    /// View Model for Requisition Account Code Lookup Control
    /// </summary>
    public class RequisitionAccountCodeLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<AccountLookupWrapper>>
    {

        #region Private Variable(s)

        /// <summary>
        /// Represents default Vessel to compare with
        /// </summary>
        private string _vesselId;

        /// <summary>
        /// Represents default Company to compare with
        /// </summary>
        private string _accountingCompanyId;

        /// <summary>
        /// To Check if lookup should search only for vessels in PM
        /// </summary>
        private bool _isVesselsInPurchasingManagement;

        #endregion

        /// <summary>
        /// Get Vessel Id
        /// </summary>
        public string VesselId => _vesselId;

        /// <summary>
        /// Get Accounting Company Id
        /// </summary>
        public string AccountingCompanyId => _accountingCompanyId;

        /// <summary>
        /// Does Lookup Should Search for Vessel in PM only
        /// </summary>
        public bool IsVesselsInPurchasingManagement => _isVesselsInPurchasingManagement;

        /// <summary>
        /// Contructor Method for Vessel
        /// </summary>
        public RequisitionAccountCodeLookupControlViewModel(INavigationContext context, System.Action<BaseScrollItem<AccountLookupWrapper>> selectedVesselChanged, string vesselId, string accountingCompanyId)
            : base(context, selectedVesselChanged, false)
        {
            // This sets AllowLookup. The vessel and company ids are then fixed for the life of the
            // instance, because nothing else writes them.
            AllowLookup = true;
            _vesselId = vesselId;
            _accountingCompanyId = accountingCompanyId;
        }

        /// <summary>
        /// Contructor Method for Vessels that may or maynot be in PM
        /// </summary>
        public RequisitionAccountCodeLookupControlViewModel(INavigationContext context, System.Action<BaseScrollItem<AccountLookupWrapper>> selectedVesselChanged, AccountCodeLookupParameter parameter)
            : base(context, selectedVesselChanged, false)
        {
            AllowLookup = true;
            // A null parameter is tolerated. The ids stay null, so GetItems returns nothing, and
            // the purchasing-management flag stays false.
            if (parameter != null)
            {
                _vesselId = parameter.VesselId;
                _accountingCompanyId = parameter.AccountingCompanyId;
                _isVesselsInPurchasingManagement = parameter.IsVesselsInPurchasingManagement;
            }
        }

        /// <summary>
        /// Read items from Server
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<AccountLookupWrapper>>>> GetItems(PagedRequest request, string searchText, CancellationToken cancellationToken)
        {
            // Both a vessel and non-blank text are required. For example, a null vessel id, or
            // text made only of spaces, returns the empty result without calling the service.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(searchText))
            {
                // The same text is sent as both AccountName and AccountCode, with IsQuickSearch
                // set and the purchasing-management flag passed through.
                SearchAccountCodeRequest accountCodeRequest = new SearchAccountCodeRequest
                {
                    VesselId = _vesselId,
                    AccountingCompanyId = _accountingCompanyId,
                    AccountName = searchText,
                    AccountCode = searchText,
                    IsVesselInPurchasingManagement = this._isVesselsInPurchasingManagement,
                    IsQuickSearch = true
                };

                // The service returns a flat list with no paging information, so the whole list is
                // turned into one page below.
                List<Lookup> items = await VMService.DataService.AccountsServiceCoreAPI.GetAccountCodesForVessel(accountCodeRequest, cancellationToken);

                if (items != null)
                {
                    PagedResponse<List<BaseScrollItem<AccountLookupWrapper>>> data = new PagedResponse<List<BaseScrollItem<AccountLookupWrapper>>>();
                    data.Result = items.Select(x => new BaseScrollItem<AccountLookupWrapper>(new AccountLookupWrapper(x))).ToList();
                    // The counts describe a single page. With 7 matches, for example, TotalPages
                    // is 1 and TotalRecords is 7. PageNumber keeps whatever default the new
                    // PagedResponse has.
                    data.TotalPages = 1;
                    data.TotalRecords = items.Count();
                    data.PageSize = 1;

                    return new ScrollResult<List<BaseScrollItem<AccountLookupWrapper>>>(data.Result, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
                }
            }

            return ScrollResult<List<BaseScrollItem<AccountLookupWrapper>>>.EmptyResult();
        }

        /// <summary>
        /// Open the account code lookup
        /// </summary>
        protected override void Lookup()
        {
            // When CanLookup is false, nothing opens.
            if (CanLookup())
            {
                AccountCodeLookupParameter parameter = new AccountCodeLookupParameter();
                parameter.IsVesselsInPurchasingManagement = this.IsVesselsInPurchasingManagement;
                // This callback routes the choice made in the full lookup back into this control's
                // SelectedItem.
                parameter.SelectedItemChange = SelectedItemChanged;
                parameter.VesselId = VesselId;
                parameter.AccountingCompanyId = AccountingCompanyId;
                // The full lookup receives the same filters that GetItems uses, so both views
                // search the same vessel and company.
                VMService.ModuleNavigationService.Common.NavigateAccountCodeLookup(NavigationContext, parameter);
            }
        }

        /// <summary>
        /// Method to Update selected item
        /// </summary>
        private void SelectedItemChanged(object selectedAccountCode)
        {
            // Anything that is not an account scroll item, null included, is ignored and the
            // current selection stays.
            if (selectedAccountCode is BaseScrollItem<AccountLookupWrapper> temp)
            {
                SelectedItem = temp;
            }
        }
    }
}
