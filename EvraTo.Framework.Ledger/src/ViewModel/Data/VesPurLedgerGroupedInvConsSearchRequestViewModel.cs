/*
 * Holds the search criteria for a grouped, consolidated purchase ledger invoice search and writes
 * each user edit straight into a VesPurchaseLedgerGroupedInvConsSearchResquest entity. Most
 * setters push the value into Entity, raise property change and then call the
 * SearchParameterChanged callback supplied by the owner, so the owner learns of every change to
 * the criteria. The selected status category decides which date inputs are visible, and the
 * validation rules use that same visibility. Data comes from service calls: the company hierarchy
 * is fetched at construction, currencies when the advanced filter is first switched on, and ledger
 * status codes when the details command runs. Cleanup releases the lists, the lookup and the
 * callback.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    public class VesPurLedgerGroupedInvConsSearchRequestViewModel : BaseWrapper<VesPurchaseLedgerGroupedInvConsSearchResquest>
    {
        #region Variable

        /// <summary>
        /// Owner callback, called after a search parameter changes. It is null-checked before every
        /// call and cleared in Cleanup.
        /// </summary>
        Action SearchParameterChanged;
        /// <summary>
        /// Cache of the ledger status codes from the service. It is filled once by
        /// GetClientInvoiceStatusDetails and reused by every later details request.
        /// </summary>
        List<InvoiceLedgerStatusCodeViewModel> _clientInvoiceStatusCategoryList;

        /// <summary>
        /// Chart header used by the account lookup filter in InitializeLookups.
        /// </summary>
        private readonly string _chartHeaderId;
        /// <summary>
        /// Company whose parent and child companies are loaded at construction. When it is null, no
        /// hierarchy fetch happens.
        /// </summary>
        private readonly string _accountingCompanyId;
        private List<InvoiceStatusViewCategory> _clientInvoiceStatusList;
        private InvoiceStatusViewCategory? _selectedClientInvoiceStatus;
        private string _atDateLabel;
        private ChartDetailAccountLookupControlViewModel _havingAccountLookup;
        private List<InvoiceLedgerStatusCodeViewModel> _selectedclientInvoiceStatusCategoryList;
        private List<AccCompanyHierarchyResponse> _parentChildCoyList;
        private AccCompanyHierarchyResponse _selectedAccountingCompanyId;
        private bool _isAdvancedFilter;
        private List<Lookup> _currencyList;
        private RelayCommand _showClientInvoiceStatusDetailsCommand;


        #endregion Variable

        #region Property

        public List<InvoiceStatusViewCategory> ClientInvoiceStatusList
        {
            get { return _clientInvoiceStatusList; }
        }

        /// <summary>
        /// Nullable status category that drives Entity.StatusCategory, the date label, date
        /// visibility and the default dates.
        /// </summary>
        public InvoiceStatusViewCategory? SelectedClientInvoiceStatus
        {
            get { return _selectedClientInvoiceStatus; }
            set
            {
                // A null value is never stored. It is mapped to ALL, so Entity always gets a
                // concrete category.
                if (value != null)
                {
                    // Set raises change only when the value differs, but the rest of the setter
                    // still runs. Reselecting the same status therefore still resets the dates and
                    // notifies the owner.
                    Set(() => SelectedClientInvoiceStatus, ref _selectedClientInvoiceStatus, value);
                    Entity.StatusCategory = (InvoiceStatusViewCategory)(SelectedClientInvoiceStatus);
                    if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.POSTED_INVOICES)
                    { AtDateLabel = "As At Posted Date"; }
                    else
                    { AtDateLabel = "As At Date"; }
                    
                }
                else
                {
                    Entity.StatusCategory = InvoiceStatusViewCategory.ALL;
                    _selectedClientInvoiceStatus = InvoiceStatusViewCategory.ALL; RaisePropertyChanged(() => SelectedClientInvoiceStatus);
                }
                // Each status change restores the default From, To and As At dates.
                // SetDefaultDates goes through those setters, so the owner is notified three times
                // from here, plus once more below.
                SetDefaultDates();
                RaisePropertyChanged(() => AreFromToDatesVisible);
                RaisePropertyChanged(() => IsAtDateVisible);
                if (SearchParameterChanged!=null)
                {
                    SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// True for Paid, HELD_BATCH, POSTED_INVOICES and ALL. This set shares no member with
        /// AreFromToDatesVisible, so the two date groups are never shown together. REJECTED,
        /// PAYMENT_HELD and REQUEST_FOR_DELETION show neither.
        /// </summary>
        public bool IsAtDateVisible { get { return (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Paid || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.HELD_BATCH || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.POSTED_INVOICES || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.ALL); } }

        public string AtDateLabel
        {
            get { return _atDateLabel; }
            set { Set(() => AtDateLabel, ref _atDateLabel, value); }
        }

        public DateTime? AsAtDate
        {
            get { return Entity.AsAtDate; }
            set
            {
                this.Entity.AsAtDate = value;
                RaisePropertyChanged(() => AsAtDate);
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        public string SupplierName
        {
            get { return Entity.SupplierName; }
            set
            {
                this.Entity.SupplierName = value;
                RaisePropertyChanged(() => SupplierName);
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// True for PAYMENT_BATCH, BATCH, PENDING and APPROVED_INVOICES. The From and To date
        /// validation rules only apply when this is true.
        /// </summary>
        public bool AreFromToDatesVisible
        {
            get
            {
                return (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.PAYMENT_BATCH || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.BATCH || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.PENDING || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.APPROVED_INVOICES);
            }
        }

        /// <summary>
        /// Stores only the date part of the value. A value later than the current To date is
        /// refused: a warning is shown and the stored From date becomes null rather than keeping
        /// its old value. For example, with To on the 10th, choosing the 12th leaves From empty.
        /// </summary>
        public DateTime? FromDate
        {
            get { return Entity.FromEffectiveDate; }
            set
            {
                if (value != null)
                {
                    // Comparing .Date values ignores the 23:59:59 that the ToDate getter adds, so
                    // a From date equal to the To date is accepted.
                    if (ToDate != null && value.Value.Date > ToDate.Value.Date)
                    {
                        base.VMService.DialogService.AlertOnUI(MessageType.Warning, "From Date should be less than or equal to To Date.");
                        this.Entity.FromEffectiveDate = null;
                    }
                    else
                    {
                        this.Entity.FromEffectiveDate = value.Value.Date;
                    }
                }
                else
                {
                    this.Entity.FromEffectiveDate = value;
                }
                // Here the owner is notified before the change is raised, which is the reverse of
                // the order in ToDate.
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
                RaisePropertyChanged(() => FromDate);
            }
        }

        /// <summary>
        /// Stored as a midnight date but read back with 23:59:59 added, so a range ending on a day
        /// includes that whole day. A null stored value reads as null.
        /// </summary>
        public DateTime? ToDate
        {
            get { return Entity.ToEffectiveDate == null ? Entity.ToEffectiveDate : Entity.ToEffectiveDate.Value.Add(new TimeSpan(23, 59, 59)); }
            set
            {
                if (value != null)
                {
                    // An earlier To date than the From date is refused the same way FromDate
                    // refuses a later one: a warning is shown and the stored value is cleared.
                    if (FromDate != null && value.Value.Date < FromDate.Value.Date)
                    {
                        base.VMService.DialogService.AlertOnUI(MessageType.Warning, "To Date should be greater than or equal to From Date.");
                        this.Entity.ToEffectiveDate = null;
                    }
                    else
                    {
                        this.Entity.ToEffectiveDate = value.Value.Date;
                    }
                }
                else
                {
                    this.Entity.ToEffectiveDate = value;
                }
                RaisePropertyChanged(() => ToDate);
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// Account picker. Its selection reaches Entity.AccountCode through
        /// AccountCodeSelectedItemChanged, not through this setter.
        /// </summary>
        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return _havingAccountLookup; }
            set
            {
                Set(() => AccountLookup, ref _havingAccountLookup, value);
            }
        }

        /// <summary>
        /// Status codes chosen by ShowClientInvoiceStatusDetails for the current status category.
        /// It is null until that command runs and is reset to null at the start of each run.
        /// </summary>
        public List<InvoiceLedgerStatusCodeViewModel> SelectedclientInvoiceStatusCategoryList
        {
            get { return _selectedclientInvoiceStatusCategoryList; }
            set { Set(() => SelectedclientInvoiceStatusCategoryList, ref _selectedclientInvoiceStatusCategoryList, value); }
        }

        /// <summary>
        /// The invoice date range, amount range, currency, number and due date below are passed to
        /// Entity as entered, with no date trimming. Their ordering is checked only by
        /// AddValidationRules.
        /// </summary>
        public DateTime? InvoiceFromDate
        {
            get { return Entity.InvoiceFromDate; }
            set
            {
                this.Entity.InvoiceFromDate = value;
                RaisePropertyChanged(() => InvoiceFromDate);

                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        public DateTime? InvoiceToDate
        {
            get { return Entity.InvoiceToDate; }
            set
            {
                this.Entity.InvoiceToDate = value;
                RaisePropertyChanged(() => InvoiceToDate);

                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        public decimal? InvTotalFrom
        {
            get { return Entity.InvTotalFrom; }
            set
            {
                this.Entity.InvTotalFrom = value;
                RaisePropertyChanged(() => InvTotalFrom);

                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        public decimal? InvTotalTo
        {
            get { return Entity.InvTotalTo; }
            set
            {
                this.Entity.InvTotalTo = value;
                RaisePropertyChanged(() => InvTotalTo);

                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        public List<AccCompanyHierarchyResponse> ParentChildCoyList
        {
            get { return _parentChildCoyList; }
            set { Set(() => ParentChildCoyList, ref _parentChildCoyList, value); }
        }

        /// <summary>
        /// Company picked from ParentChildCoyList. It is kept only in this view model and is not
        /// copied into Entity here.
        /// </summary>
        public AccCompanyHierarchyResponse SelectedAccountingCompanyId
        {
            get { return _selectedAccountingCompanyId; }
            set { Set(() => SelectedAccountingCompanyId, ref _selectedAccountingCompanyId, value); }
        }

        /// <summary>
        /// Only a real change runs the branches below, because Set returns false when the value is
        /// unchanged. The constructor's assignment of false to a field that is already false
        /// therefore triggers nothing.
        /// </summary>
        public bool IsAdvancedFilter
        {
            get
            {
                return _isAdvancedFilter;
            }
            set
            {
                if (Set(() => IsAdvancedFilter, ref _isAdvancedFilter, value))
                {
                    if (_isAdvancedFilter)//True
                    {
                        // Currencies are loaded on first switch-on. Because GetCurrencyLookup
                        // leaves an empty list when the fetch fails or returns nothing, a later
                        // switch-on tries again.
                        if (this.CurrencyList == null || !this.CurrencyList.Any())
                        {
                            GetCurrencyLookup();
                        }
                    }
                    else
                    {
                        // Switching the advanced filter off clears every advanced criterion, and
                        // each cleared setter notifies the owner.
                        ResetAdvFilters();
                    }
                }
            }
        }

        public List<Lookup> CurrencyList
        {
            get { return _currencyList; }
            set { Set(() => CurrencyList, ref _currencyList, value); }
        }

        public string InvoiceCurrency
        {
            get { return Entity.InvoiceCurrency; }
            set
            {
                this.Entity.InvoiceCurrency = value;
                RaisePropertyChanged(() => InvoiceCurrency);

                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        public string InvoiceNumber
        {
            get { return Entity.InvoiceNumber; }
            set
            {
                this.Entity.InvoiceNumber = value;
                RaisePropertyChanged(() => InvoiceNumber);

                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        public DateTime? InvPayDueDate
        {
            get { return Entity.InvPayDueDate; }
            set
            {
                this.Entity.InvPayDueDate = value;
                RaisePropertyChanged(() => InvPayDueDate);

                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        public RelayCommand ShowClientInvoiceStatusDetailsCommand
        {
            get
            {
                // Created lazily on first access. Cleanup nulls the field, so a later access would
                // build a fresh command.
                return _showClientInvoiceStatusDetailsCommand ?? (_showClientInvoiceStatusDetailsCommand = new RelayCommand(ShowClientInvoiceStatusDetails));
            }
        }
        #endregion Property

        #region "Constructor"

        /// <summary>
        /// The owner's callback is stored before SelectedClientInvoiceStatus is set. That means the
        /// callback already fires several times while the object is being constructed.
        /// </summary>
        public VesPurLedgerGroupedInvConsSearchRequestViewModel(INavigationContext context, string accountingCompanyId, string chartHeaderId, Action searchParameterChanged
            ) : base(context)
        {
            // Entity must exist before any property setter runs, because every setter writes into
            // it.
            Entity = new VesPurchaseLedgerGroupedInvConsSearchResquest();
            SearchParameterChanged = searchParameterChanged;
            _chartHeaderId = chartHeaderId;
            _accountingCompanyId = accountingCompanyId;

            // Every enum value except FILTER_TYPE and CONSOLIDATED_INVOICE, ordered by the key
            // value that EnumsHelper gives each one rather than by declaration order.
            _clientInvoiceStatusList = EnumsHelper.GetValues<InvoiceStatusViewCategory>().Where(x => !x.Equals(InvoiceStatusViewCategory.FILTER_TYPE) && !x.Equals(InvoiceStatusViewCategory.CONSOLIDATED_INVOICE))
                .OrderBy(x => EnumsHelper.GetKeyValue(x)).ToList();

            // Going through the setter sets Entity.StatusCategory, the As At label and the default
            // dates.
            SelectedClientInvoiceStatus = InvoiceStatusViewCategory.ALL;

            InitializeLookups();
            // Fire-and-forget. The constructor returns before the hierarchy arrives, and
            // ParentChildCoyList is filled in later.
            GetParentChildCoyIds();
            IsAdvancedFilter = false;
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// These rules are not registered by the constructor, so the owner has to call this method
        /// for them to apply. The date rules read the visibility flags at evaluation time, so
        /// hidden date fields never report missing values.
        /// </summary>
        public void AddValidationRules()
        {
            base.AddPropertyValidation(() => this.SelectedClientInvoiceStatus, () =>
            {
                var message = String.Empty;
                // The status is required only when the status list has entries. After Cleanup
                // empties the list, this rule returns no message.
                if (this.ClientInvoiceStatusList != null && this.ClientInvoiceStatusList.Any())
                {
                    if (!SelectedClientInvoiceStatus.HasValue)
                    {
                        message = "Invoice Status is missing";
                    }
                }
                return message;
            });

            base.AddPropertyValidation(() => this.AsAtDate, () =>
            {
                var message = String.Empty;
                if (IsAtDateVisible && !AsAtDate.HasValue)
                {
                    message = "As at date is missing";
                }
                return message;
            });

            base.AddPropertyValidation(() => this.FromDate, () =>
            {
                var message = String.Empty;
                if (AreFromToDatesVisible && FromDate == null)
                {
                    message = "From date is missing";
                }
                return message;
            });

            base.AddPropertyValidation(() => this.ToDate, () =>
            {
                var message = String.Empty;
                if (AreFromToDatesVisible && ToDate == null)
                {
                    message = "To date is missing";
                }
                return message;
            });

            // Attached to InvoiceFromDate only, so an inverted invoice date range is reported on
            // the From field. It is checked only when both ends are set.
            base.AddPropertyValidation(() => this.InvoiceFromDate, () =>
            {
                var message = String.Empty;
                if (InvoiceToDate != null && InvoiceFromDate != null && InvoiceFromDate > InvoiceToDate)
                {
                    message = "Invoice From date should be less than or equal to Invoice To date";
                }
                return message;
            });

            // Same as the date rule: the message appears on InvTotalFrom when both totals are set
            // and From is greater than To.
            base.AddPropertyValidation(() => this.InvTotalFrom, () =>
            {
                var message = String.Empty;
                if (InvTotalFrom != null && InvTotalTo != null && InvTotalFrom > InvTotalTo)
                {
                    message = "Invoice total from should be less than or equal to Invoice total to value.";
                }
                return message;
            });
        }

        /// <summary>
        /// Builds the account lookup once. The filter limits it to this chart header and
        /// final-account posting types, includes inactive accounts and sets IsPayingAccount to
        /// false. The "LEDGER" argument is passed through unchanged.
        /// </summary>
        void InitializeLookups()
        {
            if (this.AccountLookup == null)
            {
                this.AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCodeSelectedItemChanged, "LEDGER");
                AccountLookup.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = this._chartHeaderId,
                    ChdPosting = EnumsHelper.GetKeyValue(AccountType.Final_Account),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
            }
        }

        /// <summary>
        /// A null item, meaning the selection was cleared, sets AccountCode to null. This path does
        /// not call SearchParameterChanged.
        /// </summary>
        void AccountCodeSelectedItemChanged(ChartAccountDetailResponseViewModel item)
        {
            Entity.AccountCode = item?.AccountId;
        }

        /// <summary>
        /// Runs from the command as async void. It ensures the status code cache is loaded, then
        /// picks the codes belonging to the current status category. Each check is independent, but
        /// only one can match because the status holds a single value. If none matches, or the
        /// cache is still null after loading, the selection stays null.
        /// </summary>
        private async void ShowClientInvoiceStatusDetails()
        {
            await GetClientInvoiceStatusDetails();

            SelectedclientInvoiceStatusCategoryList = null;
            if (_clientInvoiceStatusCategoryList != null)
            {
                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.PENDING)
                {
                    // PENDING and APPROVED_INVOICES both take every cached code. Select(x =>
                    // x).ToList() builds a new list that holds the same code objects.
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Select(x => x).ToList();
                }
                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.APPROVED_INVOICES)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Select(x => x).ToList();
                }
                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.REJECTED)
                {
                    // The remaining branches keep only the codes whose StatusCategory equals the
                    // key value of one of the listed InvoiceStatusCategory members.
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.REJECTED) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.HOLD)).Select(x => x).ToList();
                }

                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.PAYMENT_HELD)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PAYMENT_HELD) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.HOLD)).Select(x => x).ToList();
                }
                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.PAYMENT_BATCH)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.BATCH)).Select(x => x).ToList();
                }

                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.HELD_BATCH)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.POSTED) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.AUTHORISED)
                                 || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.APPROVED)).Select(x => x).ToList();
                }
                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.BATCH)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.BATCH) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PENDING)
                                 || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.APPROVED) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.POSTED)).Select(x => x).ToList();
                }
                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.POSTED_INVOICES)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.POSTED) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.APPROVED)
                                 || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.AUTHORISED) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PENDING)).Select(x => x).ToList();
                }
                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.ALL)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PAID) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.HOLD)
                                 || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PAYMENT_HELD) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PARTLY_PAID)
                                 || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.POSTED) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.AUTHORISED)
                                 || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.APPROVED)).Select(x => x).ToList();
                }

                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Paid)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PAID) || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.HOLD)
                                 || x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.PAYMENT_HELD)).Select(x => x).ToList();
                }
                if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.REQUEST_FOR_DELETION)
                {
                    SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue(InvoiceStatusCategory.REQUEST_FOR_DELETION)).Select(x => x).ToList();
                }
            }
        }

        /// <summary>
        /// Calls the service only while the cache is null. A cancelled call or an empty result
        /// leaves the cache null, so the next command run asks again.
        /// </summary>
        async Task GetClientInvoiceStatusDetails()
        {
            if (_clientInvoiceStatusCategoryList == null)
            {
                // Releases the current cancellation token before taking a new one, then marks the
                // view model busy. The finally block clears the busy marker even when the call
                // throws. Cancellation is swallowed, and any other exception propagates after the
                // busy marker is removed.
                base.ReleaseCurrentCancelationToken();
                CancellationToken token = base.GetCurrentCancellationToken();

                base.AddIsBusy();
                List<InvoiceLedgerStatusCode> entity = null;

                try
                {
                    entity = await base.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceLedgerStatusCode(token);
                }
                catch (OperationCanceledException) { /* do nothing */ }
                finally { base.RemoveIsBusy(); }

                if (entity != null && entity.Any())
                {
                    // Wraps each service record in an InvoiceLedgerStatusCodeViewModel tied to the
                    // same navigation context.
                    _clientInvoiceStatusCategoryList = new List<InvoiceLedgerStatusCodeViewModel>(entity.Select(e => new InvoiceLedgerStatusCodeViewModel(e, base.NavigationContext)).ToList());
                }
            }
        }

        /// <summary>
        /// Restores the basic criteria. Setting the status to null selects ALL through its setter,
        /// which already resets the dates, so the dates end up reset twice. Advanced filters are
        /// left as they are; ResetAdvFilters clears those.
        /// </summary>
        public void SetDefaultParameters()
        {
            SelectedClientInvoiceStatus = null;

            SupplierName = string.Empty;
            SetDefaultDates();
            if (AccountLookup != null)
            {
                AccountLookup.SelectedItem = null;
            }

            SelectedAccountingCompanyId = null;
        }

        void SetDefaultDates()
        {
            // The stored To date is cleared first so the default From date is not checked against
            // an earlier To date. ToDate is set only after it.
            this.Entity.ToEffectiveDate = null;
            // Defaults are January 1 of the current year for From, and the current moment for As
            // At and To. ToDate stores only the date part of that moment.
            FromDate = new DateTime(DateTime.Now.Year, 01, 01);
            AsAtDate = DateTime.Now;
            ToDate = DateTime.Now;
        }

        /// <summary>
        /// async void wrapper that lets the constructor start the hierarchy load without awaiting
        /// it. It skips the load when no company id was given.
        /// </summary>
        async void GetParentChildCoyIds()
        {
            if (_accountingCompanyId != null)
            {
                await GetParentChildCoyListAsync();
            }
        }

        async Task GetParentChildCoyListAsync()
        {
            // An empty list is assigned first, so bindings see a non-null list while the call
            // runs. A cancelled call leaves it empty.
            ParentChildCoyList = new List<AccCompanyHierarchyResponse>();

            base.ReleaseCurrentCancelationToken();
            CancellationToken token = base.GetCurrentCancellationToken();

            base.AddIsBusy();
            try
            {
                // The second argument is passed to the service as true. The response may be null,
                // which the check below allows for.
                ParentChildCoyList = await base.VMService.DataService.SSFinanceAPI.GetAccCompanyHierarchyDetail(this._accountingCompanyId, true, token);
            }
            catch (OperationCanceledException) { /* do nothing */ }
            finally { base.RemoveIsBusy(); }

            if (ParentChildCoyList != null && ParentChildCoyList.Any())
            {
                // Builds display text as "CoyId - VesselName" on each returned item.
                ParentChildCoyList.ForEach(item => item.DisplayText = item.CoyId + " - " + item.VesselName);
            }
        }

        /// <summary>
        /// Unlike the other loaders, this reuses the current cancellation token without releasing
        /// it first. CurrencyList is reset to an empty list before the call and replaced only when
        /// the service returns entries.
        /// </summary>
        private async void GetCurrencyLookup()
        {
            CancellationToken token = base.GetCurrentCancellationToken();
            List<Lookup> lookups = null;
            this.CurrencyList = new List<Lookup>();

            base.AddIsBusy();
            try
            {
                lookups = await base.VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            }
            catch (OperationCanceledException) { /* do nothing */ }
            finally { base.RemoveIsBusy(); }

            if (lookups != null && lookups.Any())
            {
                CurrencyList = lookups.Select(l => new Lookup()
                {
                    Identifier = l.Identifier,
                    Description = l.Identifier // Both Id and Desc to be Identifier
                }).ToList();
            }
        }

        /// <summary>
        /// Clears each advanced criterion through its property setter, so the owner is notified
        /// once per field. That is seven callbacks, plus whatever the lookup does when its
        /// selection is cleared.
        /// </summary>
        public void ResetAdvFilters()
        {
            //Account
            if (AccountLookup != null)
            {
                this.AccountLookup.SelectedItem = null;
            }
            //Invoice No
            InvoiceNumber = null;
            //Invoice Currency
            InvoiceCurrency = null;
            //Invoice Amount From
            InvTotalFrom = null;
            //Invoice Amount To
            InvTotalTo = null;
            //Invoice From date
            InvoiceFromDate = null;
            //Invoice To date
            InvoiceToDate = null;
            //Invoice Payment Due Date
            InvPayDueDate = null;
        }

        /// <summary>
        /// Empties and drops the cached lists, the command and the account lookup, and cleans up
        /// the lookup first. base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (_clientInvoiceStatusCategoryList != null)
            {
                _clientInvoiceStatusCategoryList.Clear();
                _clientInvoiceStatusCategoryList = null;
            }
            if (_selectedclientInvoiceStatusCategoryList != null)
            {
                _selectedclientInvoiceStatusCategoryList.Clear();
                _selectedclientInvoiceStatusCategoryList = null;
            }

            _showClientInvoiceStatusDetailsCommand = null;

            if (_havingAccountLookup != null)
            {
                _havingAccountLookup.Cleanup();
                _havingAccountLookup = null;
            }

            if (_clientInvoiceStatusList != null)
            {
                _clientInvoiceStatusList.Clear();
                // This goes through the status setter, so Entity.StatusCategory becomes ALL, the
                // dates are reset and SearchParameterChanged still fires, because the callback is
                // cleared only after this point. _clientInvoiceStatusList is emptied but not
                // nulled.
                this.SelectedClientInvoiceStatus = null;
            }

            if (SearchParameterChanged != null)
            {
                // From here on, no setter notifies the owner.
                SearchParameterChanged = null;
            }

            if (_parentChildCoyList != null)
            {
                _parentChildCoyList.Clear();
                _parentChildCoyList = null;
            }
            if (_selectedAccountingCompanyId != null)
            {
                _selectedAccountingCompanyId = null;
            }

            if (_currencyList != null)
            {
                _currencyList.Clear();
                _currencyList = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
