/*
 * Wraps a summary-of-accounts entity as an editable row whose account code is picked through a
 * chart-of-accounts lookup and then checked against the client currency. The constructor stores
 * the chart header and client currency, builds the lookup with its filter and preselected item,
 * and registers the validation rule. The lookup's selection callback writes AccountCode and the
 * picked account's currency, and the validation rule reads both. Cleanup releases the lookup
 * before the base cleanup runs.
 */
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Data
{
    public class AccountsResponseCollectionViewModel : SummaryOfAccountsResponseViewModel
    {
        private string _chartHeaderId;
        private ChartDetailAccountLookupControlViewModel _chartDetailAccountLookup;
        private string _cliCurrId;
        /// <summary>
        /// Currency of the last picked account. It is set only for domestic currency accounts and
        /// is null otherwise, and null lets the currency check pass.
        /// </summary>
        private string _selectedAccountCurrId;
        public ChartDetailAccountLookupControlViewModel ChartDetailAccountLookup
        {
            get { return _chartDetailAccountLookup; }
            set { Set(() => ChartDetailAccountLookup, ref _chartDetailAccountLookup , value); }
        }

        public AccountsResponseCollectionViewModel(SummaryOfAccountsResponse entity, INavigationContext context, string chartHeaderId, string cliCurrId) : base(entity, context, false)
        {
            Entity = entity;
            _chartHeaderId = chartHeaderId;
            _cliCurrId = cliCurrId;
            // BindLookupControl reads _chartHeaderId and Entity, so both must be set before it
            // runs.
            BindLookupControl();
            AddValidaionRules();
            SetStartMarkDirty();
        }

        /// <summary>
        /// This constructor builds no lookup and adds no validation rules, so
        /// ChartDetailAccountLookup stays null.
        /// </summary>
        public AccountsResponseCollectionViewModel()
        {

        }

        private void BindLookupControl()
        {
            ChartDetailAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, OnChartHeaderSelectionChanged, "Grosspayroll");
            // The filter limits the lookup to the given chart header and to active, non-paying
            // accounts. ChdPosting takes the key value of AccountType's default member.
            ChartDetailAccountLookup.Filter = new ChartAccountDetailRequest()
            {
                ChartHeaderId = _chartHeaderId,
                ChdPosting = default(AccountType).GetKeyValue(),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
            };
            // With an entity present, the lookup is preselected with an item built from the
            // current AccountCode and AccountDescription. That item carries only the chart header,
            // id and description.
            if(Entity != null)
            {
                ChartDetailAccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                {
                    ChartHeaderId = _chartHeaderId,
                    AccountId = AccountCode,
                    ChartDescription = AccountDescription
                }, NavigationContext);
            }
        }
        /// <summary>
        /// This is the lookup's selection callback. A null selection clears AccountCode, so
        /// validation then reports "Account is missing.".
        /// </summary>
        private void OnChartHeaderSelectionChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if(selectedItem != null)
            {
                // Only domestic currency accounts record a currency; picking another type clears
                // any earlier recorded currency.
                if(selectedItem.ChartCurrencyType != null && selectedItem.ChartCurrencyType == ChartDetailCurrencyType.DomesticCurrency)
                {
                    _selectedAccountCurrId = selectedItem.ChartCurrencyId;
                    AccountCode = selectedItem.AccountId;
                }
                else
                {
                    _selectedAccountCurrId = null;
                    AccountCode = selectedItem.AccountId;
                }
            }
            else
            {
                AccountCode = null;
            }
        }

        /// <summary>
        /// Example: _cliCurrId is "A" and the user picks a domestic account whose currency is "B",
        /// so the mismatch message is returned. A non-domestic account leaves
        /// _selectedAccountCurrId null and passes.
        /// </summary>
        private void AddValidaionRules()
        {
            AddPropertyValidation(() => AccountCode, () =>
            {
                if (string.IsNullOrWhiteSpace(AccountCode)) return "Account is missing.";
                if(!string.IsNullOrWhiteSpace(_selectedAccountCurrId) && _selectedAccountCurrId != _cliCurrId)
                {
                    return $"Account invalid due to client currency and account currency mismatch:{AccountCode}.";
                }
                return null;
            });
        }

        /// <summary>
        /// The lookup is cleaned and its field is nulled before base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if(_chartDetailAccountLookup != null)
            {
                _chartDetailAccountLookup.Cleanup();
                _chartDetailAccountLookup = null;
            }
            base.Cleanup();
        }
    }
}
