/*
 * Holds the criteria for a sales ledger invoice search and writes each one straight into the
 * wrapped SalesLedgerInvoiceSearchRequest held in Entity. Date, currency, status and bank changes
 * call back through a caller-supplied Action so the owning screen can react. The selected status
 * category decides which date fields and receipt-only lookups are visible, and it resets the
 * default dates. It also triggers currency loading and a new bank lookup for ReceiptStatus.
 * Company currencies, invoice currencies and ledger status codes are fetched asynchronously with a
 * busy count and cancellation tokens, and Cleanup releases the lookups and lists.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Ledger.Model;

namespace EvraTo.Framework.Ledger.ViewModel.Start.EntitySalesLedger
{
    /// <summary>
    /// Entity must exist before any property setter runs, because nearly every setter reads or
    /// writes it; both constructors create it first.
    /// </summary>
    public class SalesLedgerSearchRequestViewModel : BaseWrapper<SalesLedgerInvoiceSearchRequest>
    {
        /// <summary>
        /// Callback fired after most criteria changes. It stays null when the single-argument
        /// constructor is used, so every call site checks for null, and Cleanup clears it.
        /// </summary>
        private Action SearchParameterChanged;

        /// <summary>
        /// Last item reported by the bank lookup, kept only so Cleanup can release it.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.BankLookupWrapper _bankSelectedItem;
        /// <summary>
        /// Chart header used by BindData when it builds the account lookup filter; set by the
        /// four-argument constructor or SetReportValues.
        /// </summary>
        private string _chartHeaderId;
        private int _agedInvoiceDays;
        /// <summary>
        /// Cache of ledger status codes, filled once by GetClientInvoiceStatusDetails. It stays
        /// null after a failed, cancelled or empty load, so the next request tries again.
        /// </summary>
        private List<InvoiceLedgerStatusCodeViewModel> _clientInvoiceStatusCategoryList;
        /// <summary>
        /// Subset of the cached status codes chosen by ShowClientInvoiceStatusDetails for the
        /// current status category.
        /// </summary>
        private List<InvoiceLedgerStatusCodeViewModel> _selectedclientInvoiceStatusCategoryList;

        public List<InvoiceLedgerStatusCodeViewModel> SelectedclientInvoiceStatusCategoryList
        {
            get { return _selectedclientInvoiceStatusCategoryList; }
            set { Set(() => SelectedclientInvoiceStatusCategoryList, ref _selectedclientInvoiceStatusCategoryList, value); }
        }

        public int AgedInvoiceDays
        {
            get { return _agedInvoiceDays; }
            set { Set(() => AgedInvoiceDays, ref _agedInvoiceDays, value); }
        }
        private BankLookupControlViewModel _BankCodeLookup;
        public BankLookupControlViewModel BankCodeLookup
        {
            get
            {
                return _BankCodeLookup;
            }
            set { Set(() => BankCodeLookup, ref _BankCodeLookup, value); }
        }

        private List<string> _currencyList;
        public List<string> CurrencyList
        {
            get
            {
                return _currencyList;
            }
            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        private List<Lookup> _invCurrencyList;
        public List<Lookup> InvCurrencyList
        {
            get
            {
                return _invCurrencyList;
            }
            set
            {
                Set(() => InvCurrencyList, ref _invCurrencyList, value);
            }
        }

        /// <summary>
        /// Receipt currency chosen from CurrencyList. There is no equality check, so setting the
        /// same value still raises the notification and the callback.
        /// </summary>
        public string SelectedCurrency
        {
            get
            {
                return  Entity.ReceiptCurrencyId;
            }
            set
            {
                Entity.ReceiptCurrencyId = value;

                RaisePropertyChanged(() => SelectedCurrency);
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        private EvraTo.Framework.Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel _havingAccountLookup;
        public EvraTo.Framework.Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel HavingAccountLookup
        {
            get { return _havingAccountLookup; }
            set { Set(() => HavingAccountLookup, ref _havingAccountLookup, value); }
        }

        /// <summary>
        /// Filled with every SalesInvoiceStatusViewCategory value in both constructors; because it
        /// is readonly, Cleanup can only clear it.
        /// </summary>
        private readonly List<SalesInvoiceStatusViewCategory> _clientInvoiceStatusList;
        public List<SalesInvoiceStatusViewCategory> ClientInvoiceStatusList
        {
            get { return _clientInvoiceStatusList; }
        }

        private SalesInvoiceStatusViewCategory? _selectedClientInvoiceStatus;
        /// <summary>
        /// A non-null value is stored and copied into Entity.StatusCategory, while null falls back
        /// to AtDate. Either way the dates are reset, the four visibility flags are re-announced
        /// and the callback fires.
        /// </summary>
        public SalesInvoiceStatusViewCategory? SelectedClientInvoiceStatus
        {
            get
            {
                return _selectedClientInvoiceStatus;
            }
            set
            {
                if (value != null)
                {
                    Set(() => SelectedClientInvoiceStatus, ref _selectedClientInvoiceStatus, value);
                    // Runs even when Set found the value unchanged, so Entity always matches the
                    // selection.
                    Entity.StatusCategory = value.Value;
                    if (value == SalesInvoiceStatusViewCategory.ReceiptStatus)
                    {
                        // With the single-argument constructor there is no company yet, so this
                        // block is skipped; SetReportValues does the same loading later.
                        if (Entity != null && Entity.AccountingCompanyId != null)
                        {
                            GetCurrencies();
                            // A new bank lookup is built each time ReceiptStatus is chosen, scoped
                            // to the current accounting company.
                            BankCodeLookup = new EvraTo.Framework.Common.Module.ViewModel.Lookups.BankLookupControlViewModel(NavigationContext, OnSelectedBankChanged, Entity.AccountingCompanyId, null, true, null);
                        }

                    }
                }
                else
                {
                    Entity.StatusCategory = SalesInvoiceStatusViewCategory.AtDate;
                    // Written to the field directly and then announced, because going through the
                    // setter again would repeat the whole reset.
                    _selectedClientInvoiceStatus = SalesInvoiceStatusViewCategory.AtDate;
                    RaisePropertyChanged(() => SelectedClientInvoiceStatus);
                }

                // Runs on every selection, even a repeated one, so dates the user entered are
                // lost. For example, choosing InvoiceStatus sets FromDate to 1 January of the
                // current year and ToDate and AsAtDate to now.
                SetDefaultDates();
                RaisePropertyChanged(() => AreFromToDatesVisible);
                RaisePropertyChanged(() => IsAtDateVisible);
                RaisePropertyChanged(() => IsReceiptBankLookupVisible);
                RaisePropertyChanged(() => IsReceiptCurrencyVisible);
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// The four range-based categories show From/To dates, while AtDate shows AsAtDate instead.
        /// The validation rules read these flags, so hidden dates are never reported blank.
        /// </summary>
        public bool AreFromToDatesVisible
        {
            get
            {
                return SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Alldays ||
                    SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.LedgerBreakdownStatus ||
                SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.InvoiceStatus ||
                SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptStatus;
            }
        }


        /// <summary>
        /// The setter compares only date parts. For example, with ToDate on 10 May, setting 12 May
        /// shows an alert and stores null, which the blank-date rule then flags. The callback fires
        /// before the property notification.
        /// </summary>
        public DateTime? FromDate
        {
            get
            {
                return Entity.FromEffectiveDate;
            }
            set
            {
                if (value != null)
                {
                    if (ToDate != null && value.Value.Date > ToDate.Value.Date)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.INFO, "From Date should be less than or equal to To Date.");
                        Entity.FromEffectiveDate = null;
                    }
                    else
                    {
                        Entity.FromEffectiveDate = value;
                    }
                }
                else
                {
                    Entity.FromEffectiveDate = value;
                }

                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }

                RaisePropertyChanged(() => FromDate);
            }
        }

        public DateTime? ToDate
        {
            // Reports the stored day's last second, so a stored 10 May 08:00 reads as 10 May
            // 23:59:59; null stays null.
            get { return Entity.ToEffectiveDate == null ? Entity.ToEffectiveDate : Entity.ToEffectiveDate.Value.Date.Add(new TimeSpan(23, 59, 59)); }
            set
            {
                if (value != null)
                {
                    // Same-day values pass because only date parts are compared; a rejected value
                    // clears the stored date.
                    if (FromDate != null && value.Value.Date < FromDate.Value.Date)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.INFO, "To Date should be greater than or equal to From Date.");
                        Entity.ToEffectiveDate = null;
                    }
                    else
                    {
                        Entity.ToEffectiveDate = value;
                    }
                }
                else
                {
                    Entity.ToEffectiveDate = value;
                }
                RaisePropertyChanged(() => ToDate);
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }
        public bool IsAtDateVisible
        {
            get
            {
                return SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.AtDate;
            }
        }

        public bool IsReceiptBankLookupVisible
        {
            get
            {
                return SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptStatus;
            }
        }
        public bool IsReceiptCurrencyVisible
        {
            get
            {
                return SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptStatus;
            }
        }
        /// <summary>
        /// No range check against From/To; only the blank-date rule applies, and only while AtDate
        /// is selected.
        /// </summary>
        public DateTime? AsAtDate
        {
            get
            {
                return Entity.AsAtDate;
            }
            set
            {
                Entity.AsAtDate = value;
                RaisePropertyChanged(() => AsAtDate);
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        public string SelectedInvCurrency
        {
            get
            {
                return Entity.InvoiceCurrency;
            }
            set
            {
                Entity.InvoiceCurrency = value;
                RaisePropertyChanged(() => SelectedInvCurrency);
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// InvoiceNumber and the two amount bounds below raise only property notifications, not
        /// SearchParameterChanged.
        /// </summary>
        public string InvoiceNumber
        {
            get
            {
                return Entity.InvoiceNumber;
            }
            set
            {
                Entity.InvoiceNumber = value;
                RaisePropertyChanged(() => InvoiceNumber);
            }
        }

        public decimal? InvTotalFrom
        {
            get
            {
                return Entity.InvTotalFrom;
            }
            set
            {
                Entity.InvTotalFrom = value;
                RaisePropertyChanged(() => InvTotalFrom);
            }
        }

        public decimal? InvTotalTo
        {
            get
            {
                return Entity.InvTotalTo;
            }
            set
            {
                Entity.InvTotalTo = value;
                RaisePropertyChanged(() => InvTotalTo);
            }
        }

        private bool _isAdvancedFilter;

        /// <summary>
        /// Turning the flag off clears every advanced filter. Turning it on loads invoice
        /// currencies only when the list is null or empty, so an earlier failed load is retried.
        /// </summary>
        public bool IsAdvancedFilter
        {
            get
            {
                return _isAdvancedFilter;
            }
            set
            {
                Set(() => IsAdvancedFilter, ref _isAdvancedFilter, value);
                if (!_isAdvancedFilter)
                {
                    ResetAdvFilters();
                }
                else
                    if (InvCurrencyList == null || !InvCurrencyList.Any())
                {
                    GetCurrencyLookup();
                }                
            }
        }

        /// <summary>
        /// A null Entity or null flag reads as false. The setter does nothing without an Entity,
        /// writes only a changed value, and always notifies.
        /// </summary>
        public bool IsAsAtDateAmount
        {
            get
            {
                return Entity?.IsAsAtDateAmount != null ? Entity.IsAsAtDateAmount.Value : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsAsAtDateAmount, value))
                    {
                        Entity.IsAsAtDateAmount = value;
                    }
                    RaisePropertyChanged(() => IsAsAtDateAmount);
                }
            }
        }

        private RelayCommand _showClientInvoiceStatusDetailsCommand;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        public RelayCommand ShowClientInvoiceStatusDetailsCommand
        {
            get { return _showClientInvoiceStatusDetailsCommand ?? (_showClientInvoiceStatusDetailsCommand = new RelayCommand(ShowClientInvoiceStatusDetails)); }
        }

        /// <summary>
        /// The callback is assigned before the status is set on the next lines, so that first
        /// selection already notifies the owner. Setting AtDate resets the dates, and
        /// SetDefaultParameters then sets null, which falls back to AtDate and resets them again.
        /// </summary>
        public SalesLedgerSearchRequestViewModel(INavigationContext context, string accountingCompanyId, string chartHeaderId, Action searchParameterChanged) : base(context)
        {
            SearchParameterChanged = searchParameterChanged;
            Entity = new SalesLedgerInvoiceSearchRequest();
            Entity.AccountingCompanyId = accountingCompanyId;
            _clientInvoiceStatusList = EnumsHelper.GetValues<SalesInvoiceStatusViewCategory>().ToList();
            this.SelectedClientInvoiceStatus = SalesInvoiceStatusViewCategory.AtDate;
            _chartHeaderId = chartHeaderId;
            BindData();
            SetDefaultParameters();
            AddValidationRules();
        }

        /// <summary>
        /// Leaves the company, chart header, account lookup and callback unset; SetReportValues has
        /// to supply them before the lookups can load.
        /// </summary>
        public SalesLedgerSearchRequestViewModel(INavigationContext context) : base(context)
        {
            Entity = new SalesLedgerInvoiceSearchRequest();
            _clientInvoiceStatusList = EnumsHelper.GetValues<SalesInvoiceStatusViewCategory>().ToList();
            this.SelectedClientInvoiceStatus = SalesInvoiceStatusViewCategory.AtDate;
            AddValidationRules();
        }

        /// <summary>
        /// BindData builds the account lookup only when none exists, so a second call with another
        /// chart header keeps the first filter. The currencies and bank lookup are loaded here
        /// regardless of the selected status.
        /// </summary>
        public void SetReportValues(string coyId, string chhId)
        {
            this.Entity.AccountingCompanyId = coyId;
            this._chartHeaderId = chhId;
            BindData();
            GetCurrencies();
            BankCodeLookup = new EvraTo.Framework.Common.Module.ViewModel.Lookups.BankLookupControlViewModel(NavigationContext, OnSelectedBankChanged, Entity.AccountingCompanyId, null, true, null);

        }

        /// <summary>
        /// Runs from the command as async void. It loads the codes once, then filters them by
        /// category. AllDays and LedgerBreakdownStatus keep MasterInvoice, MasterDebit and
        /// CreditNote; InvoiceStatus keeps MasterDebit; ReceiptStatus keeps CreditNote and
        /// MasterDebit; AtDate keeps MasterInvoice and MasterDebit.
        /// </summary>
        private async void ShowClientInvoiceStatusDetails()
        {
            await GetClientInvoiceStatusDetails();
            // If the load produced nothing, the previous selection is left untouched.
            if(_clientInvoiceStatusCategoryList != null)
            { 
            if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Alldays)
            {
                SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.MasterInvoice) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.MasterDebit) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.CreditNote)).Select(x => x).ToList();
            }
            else if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.LedgerBreakdownStatus)
            {
                SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.MasterInvoice) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.MasterDebit) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.CreditNote)).Select(x => x).ToList();
            }
            else if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.InvoiceStatus)
            {
                SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.MasterDebit)).Select(x => x).ToList();
            }
            else if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.ReceiptStatus)
            {
                SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.CreditNote) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.MasterDebit)).Select(x => x).ToList();
            }
            else if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.AtDate)
            {
                SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.MasterInvoice) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.MasterDebit)).Select(x => x).ToList();
            }
        }
        }

        /// <summary>
        /// Only loads while the cache is null. The previous token is released first, and the busy
        /// count is always decremented in finally.
        /// </summary>
        private async Task GetClientInvoiceStatusDetails()
        {
            if (_clientInvoiceStatusCategoryList == null)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                AddIsBusy();

                List<InvoiceLedgerStatusCode> entity = null;
                try
                {
                    entity = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceLedgerStatusCode(token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                if (entity != null && entity.Any())
                {
                    _clientInvoiceStatusCategoryList = new List<InvoiceLedgerStatusCodeViewModel>(entity.Select(e => new InvoiceLedgerStatusCodeViewModel(e, NavigationContext)).ToList());
                }
            }
        }

        /// <summary>
        /// Each rule is a lambda evaluated at validation time, so it sees the current visibility
        /// and values. The amount range is checked on InvTotalFrom only; for example, from 500 with
        /// to 200 yields the message.
        /// </summary>
        private void AddValidationRules()
        {
            this.AddPropertyValidation(() => FromDate, () => AreFromToDatesVisible && FromDate == null ? Messages.BlankDateMessage : string.Empty);
            this.AddPropertyValidation(() => ToDate, () => AreFromToDatesVisible && ToDate == null ? Messages.BlankDateMessage : string.Empty);
            this.AddPropertyValidation(() => AsAtDate, () => IsAtDateVisible && AsAtDate == null ? Messages.BlankDateMessage : string.Empty);
            this.AddPropertyValidation(() => InvTotalFrom, () =>
            {
                string message = string.Empty;

                if (InvTotalFrom != null && InvTotalTo != null && InvTotalFrom > InvTotalTo)
                {
                    message = "Amount from should be less than or equal to Amount to value.";
                }
                return message;
            });
        }

        /// <summary>
        /// Setting the status to null goes through the fallback to AtDate, which already resets the
        /// dates; the explicit call below repeats that reset. It also clears both lookup
        /// selections, the currency list and the as-at-amount flag.
        /// </summary>
        public void SetDefaultParameters()
        {
            SelectedClientInvoiceStatus = null;
            SetDefaultDates();
            if (HavingAccountLookup != null)
            {
                HavingAccountLookup.SelectedItem = null;
            }
            if (BankCodeLookup != null)
            {
                BankCodeLookup.SelectedItem = null;
            }
            CurrencyList = null;
            IsAsAtDateAmount = false;
        }

        /// <summary>
        /// The stored ToDate is cleared first so the FromDate setter cannot reject the new start
        /// date against an older end date. For example, an old ToDate of last June would otherwise
        /// make 1 January fail the comparison. Each of the three setters then fires the callback.
        /// </summary>
        private void SetDefaultDates()
        {
            Entity.ToEffectiveDate = null;
            FromDate = new DateTime(DateTime.Now.Year, 1, 1);
            AsAtDate = DateTime.Now;
            ToDate = DateTime.Now;
        }

        /// <summary>
        /// Maps the account lookup's selection to Entity.AccountCode, or null when the selection is
        /// cleared; no callback fires.
        /// </summary>
        private void HavingAccountLookupSelectedItemChanged(ChartAccountDetailResponseViewModel item)
        {
            if (item != null)
            {
                Entity.AccountCode = item.AccountId;
            }
            else
            {
                Entity.AccountCode = null;
            }
        }

        /// <summary>
        /// Creates the account lookup once. Its filter covers posting accounts under the current
        /// chart header and includes inactive accounts, with IsPayingAccount false.
        /// </summary>
        private void BindData()
        {
            if (HavingAccountLookup == null)
            {
                HavingAccountLookup = new EvraTo.Framework.Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel(NavigationContext, HavingAccountLookupSelectedItemChanged, "LEDGER");
                this.HavingAccountLookup.Filter = new ChartAccountDetailRequest { ChartHeaderId = this._chartHeaderId, ChdPosting = EnumsHelper.GetKeyValue(AccountType.Posting), IsPayingAccount = false, FetchOnlyActiveAccounts = false };

            }
        }

        /// <summary>
        /// Public async void. It replaces the current cancellation token, then stores the company's
        /// currency list. A cancelled or null result leaves CurrencyList as it was.
        /// </summary>
        public async void GetCurrencies()
        {
            this.AddIsBusy();
            try
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                var lookups = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyCurrencyListByCoyId(this.Entity.AccountingCompanyId, token);

                if (lookups != null)
                {
                    this.CurrencyList = lookups.ToList();
                }
            }
            catch (OperationCanceledException)
            { }
            this.RemoveIsBusy();
        }

        /// <summary>
        /// Empties InvCurrencyList before the call, so a failed or empty fetch leaves an empty
        /// list, which IsAdvancedFilter treats as not loaded.
        /// </summary>
        private async void GetCurrencyLookup()
        {
            var token = GetCurrentCancellationToken();
            List<Lookup> lookups = null;
            InvCurrencyList = new List<Lookup>();
            AddIsBusy();
            try
            {
                lookups = await VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            if (lookups != null && lookups.Any())
            {
                // Description is filled with the identifier too, so the identifier is what gets
                // displayed.
                InvCurrencyList = lookups.Select(l => new Lookup()
                {
                    Identifier = l.Identifier,
                    Description = l.Identifier
                }).ToList();
            }
        }

        /// <summary>
        /// Takes the bank's chart detail account number as the receipt bank account, or null when
        /// the selection, its entity or its number is missing, then notifies the owner.
        /// </summary>
        private void OnSelectedBankChanged(EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.BankLookupWrapper selectedItem)
        {

            _bankSelectedItem = selectedItem;
            if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.ChartDetailAccountNo != null)
            {
                Entity.ReceiptBankAccount = selectedItem.Entity.ChartDetailAccountNo;
            }
            else
            {
                Entity.ReceiptBankAccount = null;
            }

            if (SearchParameterChanged != null)
            {
                SearchParameterChanged();
            }
        }

        /// <summary>
        /// Clears the fields through their setters, so clearing SelectedInvCurrency also fires the
        /// callback.
        /// </summary>
        public void ResetAdvFilters()
        {
            if (HavingAccountLookup != null)
            {
                HavingAccountLookup.SelectedItem = null;
            }
            InvoiceNumber = null;
            SelectedInvCurrency = null;
            InvTotalFrom = null;
            InvTotalTo = null;
            IsAsAtDateAmount = false;
        }

        /// <summary>
        /// The callback is nulled before the lists and lookups are released, so nothing below
        /// notifies the owner. The status field is nulled without a notification.
        /// </summary>
        public override void Cleanup()
        {
            if (HavingAccountLookup != null)
            {
                HavingAccountLookup.Cleanup();
                HavingAccountLookup = null;
            }
            if (SearchParameterChanged != null)
            {
                SearchParameterChanged = null;
            }
            if(_bankSelectedItem != null)
            {
                _bankSelectedItem.Cleanup();
                _bankSelectedItem = null;
            }
            if (_BankCodeLookup != null)
            {
                _BankCodeLookup.CleanupItems();
                _BankCodeLookup.Cleanup();
                _BankCodeLookup.Clear();
                _BankCodeLookup = null;
            }
            if(_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }
            if(_clientInvoiceStatusList != null)
            {
                _clientInvoiceStatusList.Clear();
            }

            if (_selectedClientInvoiceStatus != null)
            {
                _selectedClientInvoiceStatus = null;
            }

            if(_invCurrencyList != null)
            {
                _invCurrencyList.Clear();
                _invCurrencyList = null;
            }

        }
    }
}
