/*
 * Supplies a bank account lookup control for one accounting company and payment type. In preloaded
 * mode GetData fetches the company's bank list once, and GetItems then filters that list in
 * memory. Otherwise each GetItems call asks the accounts service for rows that match the search
 * text, using it as both account code and description. Both modes store their rows in
 * _bankDetailList, and Lookup hands that list to the BankAccountLookupViewModel dialog. The bank
 * picked there comes back through OnChartSelection as this control's SelectedItem.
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
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class BankLookupControlViewModel : BaseLookupViewModel<BankLookupWrapper>
    {
        #region private variables
        string _coyId;
        bool _preLoaded;
        InvoicePaymentTypeEnum _selectedPaymentType;
        /// <summary>
        /// Holds the last fetched rows in either mode; it stays null until a fetch returns a list.
        /// </summary>
        List<AccountingCompanyBankDetail> _bankDetailList;
        string _coyFunctionalCurrency;
        /// <summary>
        /// Invoked when a preloaded fetch ends, but only when it is set and the control is in
        /// preloaded mode.
        /// </summary>
        Action _onPreloadedDataCompletion;
        #endregion

        #region public values

        public InvoicePaymentTypeEnum SelectedPaymentType
        {
            get { return _selectedPaymentType; }
        }

        public List<AccountingCompanyBankDetail> BankDetailList
        {
            get { return _bankDetailList; }
        }

        public System.Action OnPreloadedDataCompletion
        {
            get
            {
                return _onPreloadedDataCompletion;
            }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// A null payment type leaves the enum's default value.
        /// When preloaded, the fetch starts before the currency is stored and is not
        /// awaited.
        /// </summary>
        public BankLookupControlViewModel(INavigationContext context, Action<BankLookupWrapper> selectionAction, string accountingCompanyId, InvoicePaymentTypeEnum? selectedPaymentType = null, bool isPreLoaded = false, string coyFunctionalCurrency = null)
            : base(context, selectionAction, false)
        {
            _coyId = accountingCompanyId;
            if (selectedPaymentType.HasValue)
            {
                _selectedPaymentType = selectedPaymentType.Value;
            }

            // Enables the button that opens the full bank dialog.
            AllowLookup = true;

            _preLoaded = isPreLoaded;

            if (_preLoaded)
            {
                GetData(_selectedPaymentType, null);
            }
            _coyFunctionalCurrency = coyFunctionalCurrency;
        }

        public BankLookupControlViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, false)
        {
            // Design-time sample selection so the control shows a value in the designer.
            _selectedItem = new BankLookupWrapper(new AccountingCompanyBankDetail() { ChartDetailAccountNo = "1210080", AccountDesc = "City Bank - London (USD)" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            AllowLookup = true;
        }
        #endregion

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // The dialog gets the rows currently held: the whole preloaded list, the last
                // search's results, or null if nothing has loaded yet.
                var vm = new BankAccountLookupViewModel(NavigationContext, this.BankDetailList, _coyFunctionalCurrency);
                vm.OnBankSelection += OnChartSelection;
                VMService.DialogService.ShowInContext("Common", "BankAccountLookupView", vm, NavigationContext);
            }
        }

        /// <summary>
        /// The bank chosen in the dialog becomes this control's selection; none leaves it as it
        /// is.
        /// </summary>
        private void OnChartSelection(BankLookupWrapper selectedBank)
        {
            if (selectedBank != null)
            {
                SelectedItem = selectedBank;
            }
        }

        /// <summary>
        /// Both branches report one page: total pages 1, the row count, page size 100 and page
        /// number 1, the same argument order the chart lookup fills from the service response.
        /// </summary>
        protected override async Task<ScrollResult<List<BankLookupWrapper>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            if (_preLoaded)
            {
                // Matching is case-insensitive. For example, "121" matches account number
                // "1210080" by prefix, and "city" matches description "City Bank - London (USD)"
                // as a substring.
                if (BankDetailList != null && BankDetailList.Any() && !string.IsNullOrEmpty(searchText.Trim()) && searchText.Trim() != "%")
                {
                    var filteredBankDetailList = BankDetailList.Where(item =>
                                                              item.ChartDetailAccountNo.ToUpper().StartsWith(searchText.Trim().ToUpper()) ||
                                                              item.AccountDesc.ToUpper().Contains(searchText.Trim().ToUpper())).ToList();
                    return new ScrollResult<List<BankLookupWrapper>>(filteredBankDetailList.Select(entity => new BankLookupWrapper(entity, NavigationContext)).ToList(),
                        1, filteredBankDetailList.Count, 100, 1);
                }
                else
                {
                    // "%" lists every preloaded row. Blank text, or a list that has not loaded or
                    // is empty, gives an empty page.
                    if (BankDetailList != null && BankDetailList.Any() && !string.IsNullOrEmpty(searchText.Trim()) && searchText.Trim() == "%")
                    {
                        return new ScrollResult<List<BankLookupWrapper>>(BankDetailList.Select(entity => new BankLookupWrapper(entity, NavigationContext)).ToList(),
                        1, BankDetailList.Count, 100, 1);
                    }
                    return ScrollResult<List<BankLookupWrapper>>.EmptyResult();
                }
            }
            else
            {
                // Fetch the matching rows and wait for them before building the page.
                var bankList = await VMService.DataService.AccountsServiceCoreAPI.GetBankDetailByCoyIdAndPayType(new GetBankDetailByCoyIdAndPayTypeRequest()
                {
                    AccountingCompanyId = _coyId,
                    PaymentType = _selectedPaymentType,
                    SearchAccountCode = searchText,
                    SearchAccountDescription = searchText
                }, token);
                // A failed call answers null: the page is empty rather than the previous search's
                // rows, or a crash when nothing has loaded yet.
                if (bankList == null)
                {
                    return ScrollResult<List<BankLookupWrapper>>.EmptyResult();
                }
                // Kept so that Lookup opens the dialog on the rows from this latest search.
                _bankDetailList = bankList;
                return new ScrollResult<List<BankLookupWrapper>>(BankDetailList.Select(entity => new BankLookupWrapper(entity, NavigationContext)).ToList(),
                                           1, BankDetailList.Count, 100, 1);
            }
        }

        /// <summary>
        /// Loads the company's banks for the given payment type into _bankDetailList. The
        /// constructor calls it in preloaded mode with no search text.
        /// </summary>
        public async void GetData(InvoicePaymentTypeEnum selectedPaymentType, string searchText)
        {
            // Any fetch still running is cancelled before the new token is created, so only the
            // newest request can finish normally.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = new GetBankDetailByCoyIdAndPayTypeRequest()
            {
                AccountingCompanyId = _coyId,
                PaymentType = selectedPaymentType,
                SearchAccountCode = searchText,
                SearchAccountDescription = searchText
            };
            // Busy is marked before the call, and the finally block clears it.
            AddIsBusy();
            try
            {
                var bankList = await VMService.DataService.AccountsServiceCoreAPI.GetBankDetailByCoyIdAndPayType(request, token);
                // A null answer keeps the rows already held.
                if (bankList != null)
                {
                    _bankDetailList = bankList;
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception) { }
            finally
            {
                // The completion callback runs even after cancellation or failure.
                // The busy indicator is cleared in every case.
                if (OnPreloadedDataCompletion != null && _preLoaded)
                {
                    OnPreloadedDataCompletion();
                }
                RemoveIsBusy();
            }
        }

        public override void Cleanup()
        {
            // Clear empties the list object itself, not just this reference, before the field is
            // dropped.
            if (BankDetailList != null)
            {
                BankDetailList.Clear();
                _bankDetailList = null;
            }

            if (OnPreloadedDataCompletion != null)
            {
                _onPreloadedDataCompletion = null;
            }
            base.Cleanup();
        }
    }
}
