/*
 * Backs a consolidated sales-ledger search form by wrapping a
 * SalesInvoiceConsolidatedSearchRequest and exposing its filter fields as bindable properties that
 * mark the form dirty only on real changes. The selected status category drives the rest: changing
 * it writes the category into the request, resets the default dates and recomputes which date,
 * bank and currency filters are visible. For Paid or Allocated with a company set, it also loads
 * currencies and builds a fresh bank lookup. Lookup callbacks copy the chosen account and bank
 * account number into the request. Status codes, currencies and the company hierarchy are fetched
 * from data services through the base class's busy counter and cancellation token calls, and
 * Cleanup releases the lookups and lists.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Start.VesselSalesLedgerConsolidated
{
    using GalaSoft.MvvmLight.Command;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Accounts;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.Framework.Common;
    using EvraTo.Framework.Common.Model.Finance;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Client Invoice Search Request view model
    /// </summary>
    public class VesselSalesLedgerConsolidatedSearchRequestViewModel : BaseEntityWrapper<SalesInvoiceConsolidatedSearchRequest>
    {
        #region variables

        /// <summary>
        /// Last bank wrapper passed to OnSelectedBankChanged, held only so that Cleanup can call
        /// Cleanup on it.
        /// </summary>
        private BankLookupWrapper _bankSelectedItem;
        /// <summary>
        /// Chart header id used in the having-account lookup filter; it must be assigned before
        /// BindData runs.
        /// </summary>
        private string _chartHeaderId;
        /// <summary>
        /// Cache of every invoice ledger status code, null until the first load returns a non-empty
        /// result; ShowClientInvoiceStatusDetails filters it.
        /// </summary>
        private List<InvoiceLedgerStatusCodeViewModel> _clientInvoiceStatusCategoryList;
        private List<InvoiceLedgerStatusCodeViewModel> _selectedclientInvoiceStatusCategoryList;
        private BankLookupControlViewModel _BankCodeLookup;
        private List<string> _currencyList;
        private ChartDetailAccountLookupControlViewModel _havingAccountLookup;
        /// <summary>
        /// Every SalesInvoiceStatusViewCategory value, filled by the first constructor; it is
        /// readonly, so Cleanup empties it rather than replacing it.
        /// </summary>
        private readonly List<SalesInvoiceStatusViewCategory> _clientInvoiceStatusList;
        /// <summary>
        /// Backing field kept apart from Entity.StatusCategory; the SelectedClientInvoiceStatus
        /// setter writes both.
        /// </summary>
        private SalesInvoiceStatusViewCategory? _selectedClientInvoiceStatus;
        private bool _isFromToDatesVisible;
        private bool _isAtDateVisible;
        private bool _isReceiptBankLookupVisible;
        private bool _isReceiptCurrencyVisible;
        private List<AccCompanyHierarchyResponse> _parentChildCoyList;
        private RelayCommand _showClientInvoiceStatusDetailsCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Account Code
        /// </summary>
        public string AccountCode
        {
            get { return Entity == null ? default(string) : Entity.AccountCode; }
            set
            {
                // Every request-backed property follows this pattern: with no entity the setter
                // does nothing, the form is marked dirty only when the value really differs, and
                // the change notification is raised even when it does not.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountCode, value))
                    {
                        Entity.AccountCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountCode);
                }
            }
        }

        /// <summary>
        /// Accounting Company
        /// </summary>
        public string AccountingCompanyId
        {
            get { return Entity == null ? default(string) : Entity.AccountingCompanyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AccountingCompanyId, value))
                    {
                        Entity.AccountingCompanyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AccountingCompanyId);
                }
            }
        }

        /// <summary>
        /// As At Date
        /// </summary>
        public DateTime? AsAtDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.AsAtDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.AsAtDate, value))
                    {
                        Entity.AsAtDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => AsAtDate);
                }
            }
        }

        /// <summary>
        /// From Date
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.FromDate; }
            set
            {
                if (Entity != null)
                {
                    // OnFromDateChanging rewrites the value to midnight before the comparison, so
                    // a different time on the stored day is not a change and does not mark the
                    // form dirty; e.g. 14:30 on a day becomes 00:00:00 of that day.
                    OnFromDateChanging(ref value);
                    if (!object.Equals(Entity.FromDate, value))
                    {
                        Entity.FromDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FromDate);
                }
            }
        }

        /// <summary>
        /// To Date
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity == null ? default(DateTime?) : Entity.ToDate; }
            set
            {
                if (Entity != null)
                {
                    // The value is moved to 23:59:59 of the chosen day before comparing, so the
                    // range covers the whole last day to the second; e.g. 08:15 becomes 23:59:59
                    // with zero milliseconds.
                    OnToDateChanging(ref value);
                    if (!object.Equals(Entity.ToDate, value))
                    {
                        Entity.ToDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ToDate);
                }
            }
        }

        /// <summary>
        /// Status Category
        /// </summary>
        public SalesInvoiceStatusViewCategory? StatusCategory
        {
            // With no entity the getter reports All rather than null.
            get { return Entity == null ? SalesInvoiceStatusViewCategory.All : Entity.StatusCategory; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusCategory, value))
                    {
                        Entity.StatusCategory = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => StatusCategory);
                }
            }
        }

        /// <summary>
        /// Receipt Bank Account
        /// </summary>
        public string ReceiptBankAccount
        {
            get { return Entity == null ? default(string) : Entity.ReceiptBankAccount; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceiptBankAccount, value))
                    {
                        Entity.ReceiptBankAccount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReceiptBankAccount);
                }
            }
        }

        /// <summary>
        /// Receipt Currency Id
        /// </summary>
        public string ReceiptCurrencyId
        {
            get { return Entity == null ? default(string) : Entity.ReceiptCurrencyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ReceiptCurrencyId, value))
                    {
                        Entity.ReceiptCurrencyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ReceiptCurrencyId);
                }
            }
        }

        /// <summary>
        /// Parent-child company id
        /// </summary>
        public string ParentChildCoyId
        {
            get { return Entity == null ? default(string) : Entity.ParentChildCoyId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ParentChildCoyId, value))
                    {
                        Entity.ParentChildCoyId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ParentChildCoyId);
                }
            }
        }

        /// <summary>
        /// Status codes shown for the current status; ShowClientInvoiceStatusDetails replaces the
        /// whole list each time it runs.
        /// </summary>
        public List<InvoiceLedgerStatusCodeViewModel> SelectedclientInvoiceStatusCategoryList
        {
            get { return _selectedclientInvoiceStatusCategoryList; }
            set
            {
                Set(() => SelectedclientInvoiceStatusCategoryList, ref _selectedclientInvoiceStatusCategoryList, value);
            }
        }

        public BankLookupControlViewModel BankCodeLookup
        {
            get { return _BankCodeLookup; }
            set
            {
                Set(() => BankCodeLookup, ref _BankCodeLookup, value);
            }
        }

        public List<string> CurrencyList
        {
            get { return _currencyList; }
            set
            {
                Set(() => CurrencyList, ref _currencyList, value);
            }
        }

        public ChartDetailAccountLookupControlViewModel HavingAccountLookup
        {
            get { return _havingAccountLookup; }
            set
            {
                Set(() => HavingAccountLookup, ref _havingAccountLookup, value);
            }
        }

        /// <summary>
        /// Null when the view model is built through the second constructor, which does not fill
        /// the list.
        /// </summary>
        public List<SalesInvoiceStatusViewCategory> ClientInvoiceStatusList { get { return _clientInvoiceStatusList; } }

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
                    // Set raises the notification only on change. The category is then written
                    // straight into the entity, bypassing StatusCategory, so this path neither
                    // marks the form dirty nor raises StatusCategory changed.
                    Set(() => SelectedClientInvoiceStatus, ref _selectedClientInvoiceStatus, value);
                    Entity.StatusCategory = new SalesInvoiceStatusViewCategory?(value.Value);

                    // Only Paid and Allocated searches filter by receipt bank and currency. Each
                    // such selection builds a new bank lookup scoped to the entity's company and
                    // starts GetCurrencies without awaiting it.
                    if ((value == SalesInvoiceStatusViewCategory.Paid || value == SalesInvoiceStatusViewCategory.Allocated) && Entity.AccountingCompanyId != null)
                    {
                        GetCurrencies();
                        BankCodeLookup = new BankLookupControlViewModel(this.NavigationContext, this.OnSelectedBankChanged, Entity.AccountingCompanyId);
                    }
                }
                else
                {
                    // A null selection falls back to Open; the field is assigned directly, so the
                    // notification is raised explicitly and always.
                    Entity.StatusCategory = SalesInvoiceStatusViewCategory.Open;
                    _selectedClientInvoiceStatus = SalesInvoiceStatusViewCategory.Open;
                    RaisePropertyChanged(() => SelectedClientInvoiceStatus);
                }
                // Every status change, including reselecting the same one, resets the From, To and
                // As-at dates to their defaults and overwrites dates the user entered.
                SetDefaultDates();

                SetDateFilterVisibility();
            }
        }

        public bool IsFromToDatesVisible
        {
            get { return _isFromToDatesVisible; }
            set
            {
                // Changing any visibility flag recomputes all four from the status. The nested
                // calls stop because the second pass computes the same values and Set returns
                // false. A flag set against the status, e.g. IsAtDateVisible set to true while
                // Paid is selected, is therefore flipped straight back to false.
                if (Set(() => IsFromToDatesVisible, ref _isFromToDatesVisible, value))
                {
                    SetDateFilterVisibility();
                }
            }
        }
        public bool IsAtDateVisible
        {
            get { return _isAtDateVisible; }
            set
            {
                if (Set(() => IsAtDateVisible, ref _isAtDateVisible, value))
                {
                    SetDateFilterVisibility();
                }
            }
        }
        public bool IsReceiptBankLookupVisible
        {
            get { return _isReceiptBankLookupVisible; }
            set
            {
                if (Set(() => IsReceiptBankLookupVisible, ref _isReceiptBankLookupVisible, value))
                {
                    SetDateFilterVisibility();
                }
            }
        }
        public bool IsReceiptCurrencyVisible
        {
            get { return _isReceiptCurrencyVisible; }
            set
            {
                if (Set(() => IsReceiptCurrencyVisible, ref _isReceiptCurrencyVisible, value))
                {
                    SetDateFilterVisibility();
                }
            }
        }

        /// <summary>
        /// Parent -child coy list
        /// </summary>
        public List<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get { return _parentChildCoyList; }
            set
            {
                Set(() => ParentChildCoyList, ref _parentChildCoyList, value);
            }
        }

        public RelayCommand ShowClientInvoiceStatusDetailsCommand
        {
            get
            {
                // Created lazily on first access; Cleanup nulls the field, so a later access
                // builds a new command.
                return _showClientInvoiceStatusDetailsCommand
                    ?? (_showClientInvoiceStatusDetailsCommand = new RelayCommand(ShowClientInvoiceStatusDetails));
            }
        }

        #endregion

        #region constructor
        public VesselSalesLedgerConsolidatedSearchRequestViewModel(INavigationContext context, string accountingCompanyId, string chartHeaderId) : base(new SalesInvoiceConsolidatedSearchRequest(), context, false, false, true)
        {
            // The entity created here replaces the one handed to the base constructor. The company
            // id is written directly, so the form is not marked dirty.
            Entity = new SalesInvoiceConsolidatedSearchRequest();
            Entity.AccountingCompanyId = accountingCompanyId;
            _clientInvoiceStatusList = EnumsHelper.GetValues<SalesInvoiceStatusViewCategory>().ToList();
            // Selecting Open runs the full status setter, applying default dates and visibility
            // before any lookup exists.
            SelectedClientInvoiceStatus = SalesInvoiceStatusViewCategory.Open;
            // Must be set before BindData, whose lookup filter reads it.
            _chartHeaderId = chartHeaderId;
            BindData();
            // The company hierarchy loads in the background; the task is kept in a local and never
            // awaited, so the constructor returns before ParentChildCoyList is filled.
            var parentChildCoyLoadedTask = GetParentChildCoyListAsync();
            
            // Set Default parameters
            this.SetDefaultParameters();
        }

        /// <summary>
        /// Wraps an existing request without filling the status list, building the account lookup
        /// or loading companies; only the base-class wiring applies, with dirty tracking starting
        /// as the caller chooses.
        /// </summary>
        public VesselSalesLedgerConsolidatedSearchRequestViewModel(SalesInvoiceConsolidatedSearchRequest entity, INavigationContext context, bool isStartMarkingDirty)
                           : base(entity, context, false, isStartMarkingDirty, true)
        {
        }
        #endregion
        /// <summary>
        /// Runs from the command as async void. It awaits the one-time status load, then replaces
        /// SelectedclientInvoiceStatusCategoryList with the codes that match the current status. If
        /// the cache is still null, or the status has no branch here, the previous selection stays.
        /// </summary>
        private async void ShowClientInvoiceStatusDetails()
        {
            // Need to call only first time
            await GetClientInvoiceStatusDetails();

			// apply filter
		    if (this._clientInvoiceStatusCategoryList != null && this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.All)
            {
                // The negated condition reduces to category Cancelled, Paid or Allocated; the
                // Supplementary branch below applies the same predicate.
                this.SelectedclientInvoiceStatusCategoryList = this._clientInvoiceStatusCategoryList.Where(x => !(x.StatusCategory != EnumsHelper.GetKeyValue(InvoiceStatusCategory.Cancelled)
                    && x.StatusCategory != EnumsHelper.GetKeyValue(InvoiceStatusCategory.Paid))
                    || (x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Allocated))).Select(x => x).ToList();
            }

            if (this._clientInvoiceStatusCategoryList != null && this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Supplementary)
            {
                this.SelectedclientInvoiceStatusCategoryList = this._clientInvoiceStatusCategoryList.Where(x => !(x.StatusCategory != EnumsHelper.GetKeyValue(InvoiceStatusCategory.Cancelled)
                    && x.StatusCategory != EnumsHelper.GetKeyValue(InvoiceStatusCategory.Paid))
                    || (x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Allocated))).Select(x => x).ToList();
            }

            if (this._clientInvoiceStatusCategoryList != null && this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Open)
            {
                // For Open, a code matches on category Cancelled or on a status code equal to the
                // integer key of InvoiceStatus.Allocated, so this side compares StatusCode rather
                // than StatusCategory.
                this.SelectedclientInvoiceStatusCategoryList = this._clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Cancelled)
                    || x.StatusCode == Convert.ToInt32(EnumsHelper.GetKeyValue(InvoiceStatus.Allocated))).Select(x => x).ToList();
            }

            if (this._clientInvoiceStatusCategoryList != null && this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Paid)
            {
                // Paid keeps the codes whose category is Paid or Allocated.
                this.SelectedclientInvoiceStatusCategoryList = this._clientInvoiceStatusCategoryList.Where(x => x.StatusCategory== EnumsHelper.GetKeyValue(InvoiceStatusCategory.Paid)
                    || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.Allocated)).Select(x => x).ToList();
            }
            if (this._clientInvoiceStatusCategoryList != null && this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Allocated)
            {
                // Allocated matches on status code alone, not on category.
                this.SelectedclientInvoiceStatusCategoryList = this._clientInvoiceStatusCategoryList.Where(x => x.StatusCode == Convert.ToInt32(EnumsHelper.GetKeyValue(InvoiceStatus.Allocated))).Select(x => x).ToList();
            }
        }

        /// <summary>
        /// Returns GetClientInvoiceStatusDetails entities
        /// </summary>
        /// <returns>Task</returns>
        private async Task GetClientInvoiceStatusDetails()
        {
            //Need to call only first time
            if (this._clientInvoiceStatusCategoryList == null)
            {
                // Uses the same base-class token calls as the other loaders. AddIsBusy is paired
                // with RemoveIsBusy in finally, so the busy count is restored even on
                // cancellation.
                this.ReleaseCurrentCancelationToken();
                var token = this.GetCurrentCancellationToken();
                this.AddIsBusy();
                List<InvoiceLedgerStatusCode> entity = null;

                try
                {
                    entity = await this.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceLedgerStatusCode(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                // A cancelled, null or empty result leaves the cache null, so the next run of the
                // command tries the load again.
                if (entity != null && entity.Any())
                {
                    // Wraps each code in a view model that shares this navigation context.
                    this._clientInvoiceStatusCategoryList = new List<InvoiceLedgerStatusCodeViewModel>(entity.Select(e => new InvoiceLedgerStatusCodeViewModel(e, this.NavigationContext)).ToList());

                }
            }
        }

        /// <summary>
        /// Sets the default search parameters
        /// </summary>
        public void SetDefaultParameters()
        {
            // Setting null goes through the status setter's fallback, which restores Open, the
            // default dates and the visibility flags.
            this.SelectedClientInvoiceStatus = null;
            SetDefaultDates();
            if (HavingAccountLookup != null)
            {
                // Clears the lookup selection; this lookup was created with
                // HavingAccountLookupSelectedItemChanged as its callback.
                this.HavingAccountLookup.SelectedItem = null;
            }
            if (BankCodeLookup != null)
            {
                this.BankCodeLookup.SelectedItem = null;
            }

            // ParentChildCoyId goes through its property, so a change marks the form dirty;
            // AccountCode and the receipt fields are not cleared directly here.
            this.CurrencyList = null;
            this.ParentChildCoyId = null;
        }

        private void SetDefaultDates()
        {
            // From becomes 1 January of the current local year at midnight and To becomes today at
            // 23:59:59; As-at keeps the current time of day because its setter does not normalize.
            this.FromDate = new DateTime(DateTime.Now.Year, 1, 1);
            this.AsAtDate = DateTime.Now;
            this.ToDate = DateTime.Now;
        }

        /// <summary>
        /// Performs actions upon changing the Selected Item in Having Account Lookup
        /// </summary>
        /// <param name="item">ChdAccountCode</param>
        private void HavingAccountLookupSelectedItemChanged(ChartAccountDetailResponseViewModel item)
        {
            // Copies the chosen account's AccountId into the request's AccountCode; a null
            // selection clears it.
            if (item != null)
            {
                AccountCode = item.AccountId;
            }
            else
            {
                AccountCode = null;
            }
        }

        #region Methods
        private void BindData()
        {
            // Builds the lookup only once; a later call keeps the existing lookup and its filter.
            if (HavingAccountLookup == null)
            {
                // The filter limits choices to ledger-posting accounts of the chart header,
                // excludes paying accounts and includes inactive ones.
                HavingAccountLookup = new ChartDetailAccountLookupControlViewModel(this.NavigationContext, this.HavingAccountLookupSelectedItemChanged, "LEDGER");

                // Filtering
                HavingAccountLookup.Filter = new ChartAccountDetailRequest
                {
                    ChartHeaderId = this._chartHeaderId,
                    ChdPosting = EnumsHelper.GetKeyValue<AccountType>(AccountType.Ledger),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
            }
        }

        public async void GetCurrencies()
        {
            // Busy is raised before the try and lowered after it; a cancellation is swallowed and
            // still reaches RemoveIsBusy.
            this.AddIsBusy();

            try
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                List<string> lookups = await this.VMService.DataService.ShipsureMaintainerService.GetCompanyCurrencyListByCoyId(Entity.AccountingCompanyId, token);

                // A null result keeps the previous CurrencyList; a non-null result is copied into
                // a new list.
                if (lookups != null)
                {
                    CurrencyList = lookups.ToList();
                }
            }
            catch (OperationCanceledException) { }

            this.RemoveIsBusy();
        }

        private void OnSelectedBankChanged(BankLookupWrapper selectedItem)
        {
            this._bankSelectedItem = selectedItem;

            // If the bank wrapper, its entity or its account number is null, ReceiptBankAccount is
            // cleared instead of keeping a stale value.
            if (selectedItem != null && selectedItem.Entity != null && selectedItem.Entity.ChartDetailAccountNo != null)
            {
                this.ReceiptBankAccount = selectedItem.Entity.ChartDetailAccountNo;
            }
            else
            {
                this.ReceiptBankAccount = null;
            }
        }
        private async Task GetParentChildCoyListAsync()
        {
            // An empty list is published first so that bindings see a non-null list while the call
            // runs. On cancellation it stays empty, and a null service result replaces it with
            // null.
            ParentChildCoyList = new List<AccCompanyHierarchyResponse>();
            this.ReleaseCurrentCancelationToken();
            var token = this.GetCurrentCancellationToken();
            AddIsBusy();

            try
            {
                ParentChildCoyList = await this.VMService.DataService.SSFinanceAPI.GetAccCompanyHierarchyDetail(this.AccountingCompanyId,true, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            if (ParentChildCoyList != null && ParentChildCoyList.Any())
            {
                // Builds the display text from company id, a spaced hyphen and vessel name; e.g.
                // CoyId X and VesselName Y give "X - Y".
                this.ParentChildCoyList.ForEach(item => item.DisplayText = item.CoyId + " - " + item.VesselName);
            }
        }

        private void SetDateFilterVisibility()
        {
            // From/To dates apply to Paid, Allocated, All and Supplementary, and As-at applies
            // only to Open; any other value shows neither.
            IsFromToDatesVisible = this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Paid 
                || this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Allocated || this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.All || this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Supplementary;
            IsAtDateVisible = this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Open;
            // The bank and currency filters need Paid or Allocated and a company, the same
            // condition under which the status setter builds the bank lookup.
            IsReceiptBankLookupVisible = (this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Paid || this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Allocated) && Entity.AccountingCompanyId != null;
            IsReceiptCurrencyVisible = (this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Paid || this.SelectedClientInvoiceStatus == SalesInvoiceStatusViewCategory.Allocated) && Entity.AccountingCompanyId != null;
        }
        private void OnFromDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                // Kind is set to Unspecified, which drops any Local or Utc marking on the input.
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, 0, 0, 0, DateTimeKind.Unspecified);
            }
        }

        private void OnToDateChanging(ref DateTime? value)
        {
            if (value.HasValue)
            {
                value = new DateTime(value.Value.Year, value.Value.Month, value.Value.Day, 23, 59, 59, DateTimeKind.Unspecified);
            }
        }
        #endregion

        #region Clean Up
        /// <summary>
        /// Releases the bank wrapper and both lookups, then empties and drops the lists. Lists are
        /// cleared in place, so any view still holding one sees it empty. The readonly status list
        /// is only cleared, and base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (this._bankSelectedItem != null)
            {
                this._bankSelectedItem.Cleanup();
                this._bankSelectedItem = null;
            }

            if (this._clientInvoiceStatusCategoryList != null)
            {
                this._clientInvoiceStatusCategoryList.Clear();
                this._clientInvoiceStatusCategoryList = null;
            }

            if (this._selectedclientInvoiceStatusCategoryList != null)
            {
                this._selectedclientInvoiceStatusCategoryList.Clear();
                this._selectedclientInvoiceStatusCategoryList = null;
            }

            if (this._BankCodeLookup != null)
            {
                this._BankCodeLookup.Cleanup();
                this._BankCodeLookup = null;
            }
            if (this._havingAccountLookup != null)
            {
                this._havingAccountLookup.Cleanup();
                this._havingAccountLookup = null;
            }
            if (this._clientInvoiceStatusList != null)
            {
                this._clientInvoiceStatusList.Clear();
            }
            if (this._selectedClientInvoiceStatus != null)
            {
                this._selectedClientInvoiceStatus = null;
            }
            if(this._parentChildCoyList != null)
            {
                this._parentChildCoyList.Clear();
                this._parentChildCoyList = null;
            }
            if (this._currencyList != null)
            {
                this._currencyList.Clear();
                this._currencyList = null;
            }
            // Dropping the command makes a later access create a fresh one.
            this._showClientInvoiceStatusDetailsCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
