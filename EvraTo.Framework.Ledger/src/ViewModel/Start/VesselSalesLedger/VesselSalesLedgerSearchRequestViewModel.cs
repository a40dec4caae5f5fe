/*
 * Holds the criteria for the vessel sales ledger invoice search by wrapping a
 * VesselSalesLedgerInvoiceSearchRequest entity that most properties read and write directly. The
 * chosen status category drives the rest. Its setter writes the category into the request, resets
 * the default dates and raises the flags that decide which date fields, bank lookup and currency
 * list are shown. For receipts or credit notes it also loads currencies and builds a bank lookup.
 * The account and bank lookups report selections through callbacks that copy the chosen values
 * into the request, and status code details are fetched once and then filtered per category on
 * command.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedger
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Ledger.Model;
    using System.Linq;

    public class VesselSalesLedgerSearchRequestViewModel : BaseWrapper<VesselSalesLedgerInvoiceSearchRequest>
    {
        /// <summary>
        /// Last bank wrapper reported by the bank lookup callback, kept here so Cleanup can release
        /// it.
        /// </summary>
        private BankLookupWrapper _bankSelectedItem;
        /// <summary>
        /// Chart header that BindData uses to filter the account lookup. The constructor assigns it
        /// before BindData runs.
        /// </summary>
        private string _chartHeaderId;
        private int _agedInvoiceDays = 0;
        /// <summary>
        /// Cache of all ledger status codes from the accounts service. It stays null until a fetch
        /// returns at least one row.
        /// </summary>
        private List<InvoiceLedgerStatusCodeViewModel> _clientInvoiceStatusCategoryList;
        private List<InvoiceLedgerStatusCodeViewModel> _selectedclientInvoiceStatusCategoryList;

        /// <summary>
        /// Subset of the cached status codes that matches the current category, filled by
        /// ShowClientInvoiceStatusDetails.
        /// </summary>
        public List<InvoiceLedgerStatusCodeViewModel> SelectedclientInvoiceStatusCategoryList
        {
            get { return _selectedclientInvoiceStatusCategoryList; }
            set
            {
                Set(() => SelectedclientInvoiceStatusCategoryList, ref _selectedclientInvoiceStatusCategoryList, value);
            }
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
            set
            {
                Set(() => BankCodeLookup, ref _BankCodeLookup, value);
            }
        }

        private List<string> _currencyList;
        public List<string> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        /// <summary>
        /// Reads and writes the request's destination currency directly, with no backing field, so
        /// the change notification is raised by hand.
        /// </summary>
        public string SelectedCurrency
        {
            get { return this.Entity.DestinationCurrencyId; }
            set
            {
                Entity.DestinationCurrencyId = value;
                RaisePropertyChanged(() => SelectedCurrency);
            }
        }

        private ChartDetailAccountLookupControlViewModel _havingAccountLookup;
        public ChartDetailAccountLookupControlViewModel HavingAccountLookup
        {
            get { return _havingAccountLookup; }
            set { Set(() => HavingAccountLookup, ref _havingAccountLookup, value); }
        }

        /// <summary>
        /// Every value of the category enum, built once in the constructor. The field is readonly,
        /// so Cleanup empties the list instead of replacing it.
        /// </summary>
        private readonly List<SalesInvoiceStatusViewCategory> _clientInvoiceStatusList;
        public List<SalesInvoiceStatusViewCategory> ClientInvoiceStatusList
        {
            get { return _clientInvoiceStatusList; }
        }

        private SalesInvoiceStatusViewCategory? _selectedClientInvoiceStatus;
        /// <summary>
        /// Choosing a category writes it into the request and refreshes the dependent dates and
        /// visibility flags. A null value is never kept: it falls back to Outstanding.
        /// </summary>
        public SalesInvoiceStatusViewCategory? SelectedClientInvoiceStatus
        {
            get { return _selectedClientInvoiceStatus; }
            set
            {
                if (value != null)
                {
                    Set(() => SelectedClientInvoiceStatus, ref _selectedClientInvoiceStatus, value);
                    Entity.StatusCategory = value.Value;

                    // Bank and currency lookups need an accounting company, so without one they
                    // are neither loaded nor shown. Each qualifying selection builds a new bank
                    // lookup and starts a currency load that is not awaited.
                    if ((value == SalesInvoiceStatusViewCategory.InvoiceReceipts || value == SalesInvoiceStatusViewCategory.CreditNotes) && Entity.AccountingCompanyId != null)
                    {
                        GetCurrencies();
                        BankCodeLookup = new BankLookupControlViewModel(NavigationContext, OnSelectedBankChanged, Entity.AccountingCompanyId);
                    }
                }
                else
                {
                    Entity.StatusCategory = SalesInvoiceStatusViewCategory.Outstanding;
                    _selectedClientInvoiceStatus = SalesInvoiceStatusViewCategory.Outstanding;
                    RaisePropertyChanged(() => SelectedClientInvoiceStatus);
                }
                // Runs on every assignment, so switching category also replaces any dates already
                // entered with the defaults.
                SetDefaultDates();
                RaisePropertyChanged(() => AreFromToDatesVisible);
                RaisePropertyChanged(() => IsAtDateVisible);
                RaisePropertyChanged(() => IsReceiptBankLookupVisible);
                RaisePropertyChanged(() => IsReceiptCurrencyVisible);
            }
        }
        /// <summary>
        /// True for Cancelled, CreditNotes, InvoiceReceipts and Aged. Outstanding uses the single
        /// as-at date instead, see IsAtDateVisible.
        /// </summary>
        public bool AreFromToDatesVisible
        {
            get { return SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.InvoiceCancelled || SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.CreditNotes || SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.InvoiceReceipts || SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Aged; }
        }

        public DateTime? FromDate
        {
            get { return Entity.FromEffectiveDate; }
            set
            {
                // Only calendar dates are compared, so a From Date on the same day as To Date is
                // accepted. On a conflict the alert is shown and the start date is cleared instead
                // of keeping the previous value.
                if (value.HasValue && ToDate.HasValue && value.Value.Date > ToDate.Value.Date)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "From Date should be less than or equal to To Date.");
                    Entity.FromEffectiveDate = null;
                }
                else
                {
                    Entity.FromEffectiveDate = value;
                }
                this.RaisePropertyChanged(() => FromDate);
            }
        }
        public DateTime? ToDate
        {
            // Moves the stored end date to 23:59:59 of its day so a range covers the whole last
            // day. For example, a stored 09:30 value reads back as 23:59:59 on the same date, and
            // null stays null.
            get { return Entity.ToEffectiveDate.HasValue ? Entity.ToEffectiveDate.Value.Date.Add(new TimeSpan(23, 59, 59)) : Entity.ToEffectiveDate; }
            set
            {
                // Mirror of the FromDate check: a To Date on an earlier day than From Date raises
                // an alert and clears the stored end date.
                if (value.HasValue && FromDate.HasValue && value.Value.Date < FromDate.Value.Date)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "To Date should be greater than or equal to From Date.");
                    Entity.ToEffectiveDate = null;
                }
                else
                {
                    Entity.ToEffectiveDate = value;
                }
                this.RaisePropertyChanged(() => ToDate);
            }
        }

        public bool IsAtDateVisible
        {
            get { return SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Outstanding; }
        }

        public bool IsReceiptBankLookupVisible
        {
            // Uses the same condition that builds the bank lookup in the category setter, so the
            // lookup is shown only when it was created.
            get { return (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.InvoiceReceipts || SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.CreditNotes) && Entity.AccountingCompanyId != null; }
        }

        public bool IsReceiptCurrencyVisible
        {
            // Same condition as the bank lookup flag, matching when GetCurrencies is started.
            get { return (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.InvoiceReceipts || SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.CreditNotes) && Entity.AccountingCompanyId != null; }
        }

        private RelayCommand _showClientInvoiceStatusDetailsCommand;
        public RelayCommand ShowClientInvoiceStatusDetailsCommand
        {
            // Created on first read and reused afterwards.
            get { return _showClientInvoiceStatusDetailsCommand ?? (_showClientInvoiceStatusDetailsCommand = new RelayCommand(ShowClientInvoiceStatusDetails)); }
        }
        public DateTime? AsAtDate
        {
            get { return Entity.AsAtDate; }
            set
            {
                Entity.AsAtDate = value;
                this.RaisePropertyChanged(() => AsAtDate);
            }
        }

        public VesselSalesLedgerSearchRequestViewModel(INavigationContext context, string accountingCompanyId, string chartHeaderId)
            : base(context)
        {
            Entity = new VesselSalesLedgerInvoiceSearchRequest();
            Entity.AccountingCompanyId = accountingCompanyId;
            _clientInvoiceStatusList = EnumsHelper.GetValues<SalesInvoiceStatusViewCategory>().ToList();
            // SetDefaultParameters below sets the category to null, which brings it back to
            // Outstanding.
            SelectedClientInvoiceStatus = SalesInvoiceStatusViewCategory.Outstanding;
            // Must be set before BindData, whose account filter reads it.
            _chartHeaderId = chartHeaderId;
            BindData();
            SetDefaultParameters();
            // Rules are registered last, once the default dates are in place.
            AddValidationRules();
        }

        /// <summary>
        /// First ensures the status codes are loaded, then picks the subset for the current
        /// category. Cancelled and Aged take every code, CreditNotes keeps codes whose
        /// StatusCategory matches the credit note key, Outstanding keeps the sales invoice key, and
        /// InvoiceReceipts keeps codes whose StatusCode equals the Settled key as an integer. If
        /// nothing was loaded, the previous selection is left unchanged.
        /// </summary>
        private async void ShowClientInvoiceStatusDetails()
        {
            await GetClientInvoiceStatusDetails();
            if (_clientInvoiceStatusCategoryList != null)
            {
                if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.InvoiceCancelled)
                {
                    // Select(x => x).ToList() builds a new list that holds the same items.
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Select(x => x).ToList();
                }
                if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Aged)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Select(x => x).ToList();
                }
                if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.CreditNotes)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == InvoiceStatusCategory.CreditNote.GetKeyValue()).Select(x => x).ToList();
                }
                if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Outstanding)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == InvoiceStatusCategory.SalesInvoice.GetKeyValue()).Select(x => x).ToList();
                }
                if (SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.InvoiceReceipts)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x =>  x.StatusCode == Convert.ToInt32(InvoiceStatus.Settled.GetKeyValue())).Select(x => x).ToList();
                }
            }
        }

        /// <summary>
        /// Sends a request only while the cache is null. A cancelled, null or empty result leaves
        /// the cache null, so the next command tries again.
        /// </summary>
        async System.Threading.Tasks.Task GetClientInvoiceStatusDetails()
        {
            if (_clientInvoiceStatusCategoryList == null)
            {

                // Releases the previous cancellation token before taking the current one for this
                // request.
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                AddIsBusy();
                List<InvoiceLedgerStatusCode> entity = null;
                try
                {                   
                    entity = await VMService.DataService.AccountsServiceCoreAPI.GetInvoiceLedgerStatusCode(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    // Runs in finally so the busy indicator is removed whether the request
                    // succeeds, is cancelled or throws.
                    RemoveIsBusy();
                }
                
                if (entity != null && entity.Any())
                {
                   _clientInvoiceStatusCategoryList = new List<InvoiceLedgerStatusCodeViewModel>(entity.Select(e => new InvoiceLedgerStatusCodeViewModel(e, NavigationContext)).ToList());
                }
            }
        }

        private void AddValidationRules()
        {
            // Each rule returns an empty string when valid and the blank-date message otherwise. A
            // date is required only while its field is visible. For example, with Outstanding,
            // From and To may be empty but As At Date may not.
            AddPropertyValidation(() => FromDate,
           () =>
           {
               if (AreFromToDatesVisible && FromDate == null)
                   return Model.Messages.BlankDateMessage;
               return "";
           });

            AddPropertyValidation(() => ToDate,
            () =>
            {
                if (AreFromToDatesVisible && ToDate == null)
                    return Model.Messages.BlankDateMessage;
                return "";
            });

            AddPropertyValidation(() => AsAtDate,
           () =>
           {
               if (IsAtDateVisible && AsAtDate == null)
                   return Model.Messages.BlankDateMessage;
               return "";
           });
        }

        public void SetDefaultParameters()
        {
            // Null is turned into Outstanding by the category setter, which also resets the dates,
            // so SetDefaultDates below runs a second time.
            SelectedClientInvoiceStatus = null;
            SetDefaultDates();
            // The lookups may already exist when this runs again after construction, so their
            // selections are reset here.
            if (HavingAccountLookup != null)
            {
                HavingAccountLookup.SelectedItem = null;
            }
            if (BankCodeLookup != null)
            {
                BankCodeLookup.SelectedItem = null;
            }
            // Drops currencies loaded for a receipt or credit note search.
            CurrencyList = null;
        }

        /// <summary>
        /// The held ToDate is cleared first, so FromDate is not checked against it. The defaults
        /// are January 1 of this year up to now.
        /// </summary>
        private void SetDefaultDates()
        {
            Entity.ToEffectiveDate = null;
            // Starts on January 1 of the current year. ToDate is assigned afterwards as now, which
            // is never on an earlier day, so neither date check fires.
            FromDate = new System.DateTime(System.DateTime.Now.Year, 1, 1);
            AsAtDate = DateTime.Now;
            ToDate = DateTime.Now;
        }

        /// <summary>
        /// Copies the chosen account's AccountId into the request's AccountCode, and a null
        /// selection clears it.
        /// </summary>
        void HavingAccountLookupSelectedItemChanged(ChartAccountDetailResponseViewModel item)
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

        void BindData()
        {
            // An existing lookup is kept, so calling this again does not replace it.
            if (HavingAccountLookup == null)
            {
                // The filter limits the lookup to the stored chart header and the SpecialAccount
                // posting key, with IsPayingAccount and FetchOnlyActiveAccounts both false.
                HavingAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, HavingAccountLookupSelectedItemChanged, "LEDGER") 
                { Filter = new ChartAccountDetailRequest() { ChartHeaderId = _chartHeaderId, ChdPosting = AccountType.SpecialAccount.GetKeyValue(), IsPayingAccount = false, FetchOnlyActiveAccounts = false } };
            }
        }

        /// <summary>
        /// Loads the accounting company's currencies into CurrencyList. Cancellation is swallowed,
        /// and a null result leaves the previous list in place.
        /// </summary>
        public async void GetCurrencies()
        {
            AddIsBusy();
            try
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var lookups = await VMService.DataService.ShipsureMaintainerService.GetCompanyCurrencyListByCoyId(Entity.AccountingCompanyId, token);
                if (lookups != null)
                {
                    CurrencyList = lookups.ToList();
                }
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Stores the wrapper for Cleanup and writes its ChartDetailAccountNo into
        /// DestinationBankAccount. A null wrapper, entity or number clears the destination account.
        /// </summary>
        void OnSelectedBankChanged(BankLookupWrapper selectedItem)
        {
            _bankSelectedItem = selectedItem;

            if (selectedItem != null
                && selectedItem.Entity != null
                && selectedItem.Entity.ChartDetailAccountNo != null)
            {
                Entity.DestinationBankAccount = selectedItem.Entity.ChartDetailAccountNo;
            }
            else
            {
                Entity.DestinationBankAccount = null;
            }
        }

        /// <summary>
        /// The bank lookup, currency list and category are reset through their fields, so no change
        /// notification is raised for them, while HavingAccountLookup goes through its setter.
        /// Resetting the category field directly skips the setter, so the default dates are not
        /// reapplied.
        /// </summary>
        public override void Cleanup()
        {
            if (HavingAccountLookup != null)
            {
                HavingAccountLookup.Cleanup();
                HavingAccountLookup = null;
            }

            if (_bankSelectedItem != null)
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

            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }
            if (_clientInvoiceStatusList != null)
            {
                _clientInvoiceStatusList.Clear();
            }
            if (_selectedClientInvoiceStatus != null)
            {
                _selectedClientInvoiceStatus = null;
            }       
        }
    }
}
