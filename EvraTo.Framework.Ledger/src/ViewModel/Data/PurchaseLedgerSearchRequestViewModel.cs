/*
 * Holds the criteria for a purchase ledger invoice search as a bindable wrapper around a
 * PurchaseLedgerInvoiceSearchRequest that it creates and fills as the user edits. A constructor
 * picks a client or an agent status list and defaults the status to Outstanding. It then builds
 * the two chart account lookups, resets every criterion, and starts an unawaited load of status
 * codes from the accounts service. Status setters rewrite the dates, the date label and the
 * visibility flags. The criteria setters then call the owner's SearchParameterChanged callback, so
 * the owner hears of each edit only after Entity already holds it. Validation rules exist only
 * once AddValidationRules is called, and Cleanup empties the lists and lookups before the base
 * class is cleaned up.
 */
namespace EvraTo.Framework.Ledger.ViewModel.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Telerik.Windows.Data;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.DataServices.Shared.Contracts.Accounts;
    using EvraTo.DataServices.Shared.Enumerations.Common;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.DataServices.Shared.Enumerations.Accounts;
    using EvraTo.DataServices.Shared.Enumerations;
    using GalaSoft.MvvmLight.Command;

    public class PurchaseLedgerSearchRequestViewModel : BaseWrapper<PurchaseLedgerInvoiceSearchRequest>
    {
        #region Private Variables

        /// <summary>
        /// Client status choices for the drop-down. It is filled only outside the agent view; in
        /// the agent view it stays null, and both AddValidationRules and Cleanup check for that.
        /// </summary>
        private readonly List<InvoiceStatusViewCategory> _clientInvoiceStatusList;
        /// <summary>
        /// Agent status choices, filled only in the agent view. Outside it this stays null, so a
        /// binding in the client view receives null rather than an empty list.
        /// </summary>
        private readonly List<AgentInvoiceStatusViewCategory> _agentInvoiceStatusList;
        /// <summary>
        /// Owner's callback, invoked after a criterion changes. Both constructors assign it before
        /// any setter runs, so the owner already receives calls during construction; Cleanup sets
        /// it to null to stop them.
        /// </summary>
        private Action SearchParameterChanged;
        /// <summary>
        /// Backing field for the client status. Once any value has been assigned through the setter
        /// it is never null, because null input is turned into Outstanding.
        /// </summary>
        private InvoiceStatusViewCategory? _selectedClientInvoiceStatus;
        private AgentInvoiceStatusViewCategory? _selectedAgentInvoiceStatus;
        /// <summary>
        /// Advanced filter flag. Switching it on is the only thing in this class that starts the
        /// currency load.
        /// </summary>
        private bool _isAdvancedFilter;
        /// <summary>
        /// Label for the As At date field, set by the status setters to one of two fixed strings.
        /// The null-input branches of those setters leave it as it was.
        /// </summary>
        private string _atDateLabel;
        private bool _isEntityPurchaseLedger;
        /// <summary>
        /// Header visibility flag. When it is false, IsAccountCodeSearchParameterApplicable is
        /// false in both views, whatever the status.
        /// </summary>
        private bool _headerIsVisible;
        /// <summary>
        /// Selects which status list, which visibility rules and which branch of
        /// ShowClientInvoiceStatusDetails apply. It is set only in the constructors and never
        /// changed afterwards.
        /// </summary>
        private bool _isAgentView;
        /// <summary>
        /// Currency choices for the advanced filter, loaded by GetCurrencyLookup.
        /// </summary>
        private List<Lookup> _currencyList;
        /// <summary>
        /// Cache of every invoice ledger status code returned by the service, filled once by
        /// GetClientInvoiceStatusDetails. Only filtered copies of it are exposed, through
        /// SelectedclientInvoiceStatusCategoryList.
        /// </summary>
        private List<InvoiceLedgerStatusCodeViewModel> _clientInvoiceStatusCategoryList;
        /// <summary>
        /// Codes that match the current status. They are recomputed only when
        /// ShowClientInvoiceStatusDetails runs, not by the status setters, so they can lag behind a
        /// newly chosen status until the command is executed.
        /// </summary>
        private List<InvoiceLedgerStatusCodeViewModel> _selectedclientInvoiceStatusCategoryList;
        private RelayCommand _showClientInvoiceStatusDetailsCommand;
        /// <summary>
        /// Chart header copied into both account lookup filters by BindData. Changing this field
        /// after BindData does not change filters that are already built.
        /// </summary>
        private string _chartHeaderId;
        /// <summary>
        /// Company type choices, built only for the entity purchase ledger.
        /// </summary>
        private List<Lookup> _typeList;
        /// <summary>
        /// Crew ledger flag. Only the second constructor sets it, and it does so before the status
        /// list is built; the first constructor leaves it false.
        /// </summary>
        private bool _isCrewLedgerView;

        #endregion

        #region Constructor
        /// <summary>
        /// A call that passes all nine arguments binds to this constructor rather than to the
        /// optional-parameter one below, because C# prefers the overload that needs no default
        /// values. Such a call never sets IsCrewLedgerView, so the crew status list cannot be
        /// chosen through it.
        /// </summary>
        public PurchaseLedgerSearchRequestViewModel(INavigationContext context, string accountingCompanyId, string chartHeaderId, Action searchParameterChanged, bool isEntityPurchaseLedger, UserMenuItem userMenuItem, bool headerIsVisible, bool isAgentView, bool isForAdvances)
            : base(context)
        {
            // The callback is stored first, so the setters called below already invoke it. Each
            // status assignment runs SetDefaultDates, whose FromDate, AsAtDate and ToDate setters
            // call it three times, and the status setter itself then adds a fourth call.
            SearchParameterChanged = searchParameterChanged;
            this._headerIsVisible = headerIsVisible;
            this._isAgentView = isAgentView;
            // Entity must exist before any setter below runs, because every one of them writes
            // into it. Moving this line down would make the first status assignment dereference a
            // null Entity.
            Entity = new PurchaseLedgerInvoiceSearchRequest();
            _isEntityPurchaseLedger = isEntityPurchaseLedger;
            Entity.AccountingCompanyId = accountingCompanyId;
            // The menu item is attached only when no accounting company id is supplied.
            if (string.IsNullOrEmpty(this.Entity.AccountingCompanyId))
            {
                // Because the check is IsNullOrEmpty, an empty accounting company id also attaches
                // the menu item, exactly as null does.
                Entity.MenuItem = userMenuItem;
            }
            if (isAgentView)
            {
                // GetValues lists every agent status in declared order. The agent view offers all
                // of them, with no filtering.
                this._agentInvoiceStatusList = EnumsHelper.GetValues<AgentInvoiceStatusViewCategory>().ToList();
                // Besides storing the value, this setter writes Entity.AgentStatusCategory, sets
                // AtDateLabel to the plain As At wording and resets the dates. The agent view
                // therefore starts with its label and dates in place.
                SelectedAgentInvoiceStatus = AgentInvoiceStatusViewCategory.Outstanding;
            }
            else
            {
                if (isEntityPurchaseLedger)
                {
                    // The entity ledger drops AllAndNoBalance and AmountByPayDate and sorts by the
                    // key value. The other lists keep the enum's declared order.
                    this._clientInvoiceStatusList = EnumsHelper.GetValues<InvoiceStatusViewCategory>().Where(x => !x.Equals(InvoiceStatusViewCategory.AllAndNoBalance) && !x.Equals(InvoiceStatusViewCategory.AmountByPayDate)).OrderBy(x => EnumsHelper.GetKeyValue<InvoiceStatusViewCategory>(x)).ToList();
                    // TypeList is created empty before the loop, so it exists even if the enum
                    // yields no values.
                    TypeList = new List<Lookup>();
                    var companyTypeList = EnumsHelper.GetValues<CompanyTypePriorityEnum>().ToList();
                    if (companyTypeList != null && companyTypeList.Any())
                    {
                        foreach (var item in companyTypeList)
                        {
                            // Every company type except OwnerAndOperator is offered. TypeList
                            // stays null outside the entity purchase ledger.
                            if (!item.Equals(CompanyTypePriorityEnum.OwnerAndOperator))
                            {
                                TypeList.Add(new Lookup() { Identifier = EnumsHelper.GetKeyValue<CompanyTypePriorityEnum>(item), Description = EnumsHelper.GetDescription<CompanyTypePriorityEnum>(item) });
                            }
                        }
                    }
                }
                else
                {
                    // Example: the plain client ledger offers every InvoiceStatusViewCategory
                    // except PrePayment, including AllAndNoBalance and AmountByPayDate, in
                    // declared order.
                    this._clientInvoiceStatusList = EnumsHelper.GetValues<InvoiceStatusViewCategory>().Where(x => !x.Equals(InvoiceStatusViewCategory.PrePayment)).ToList();
                }
                // None of the filters above removes Outstanding, so this default is always a
                // member of whichever client list was built.
                SelectedClientInvoiceStatus = InvoiceStatusViewCategory.Outstanding;
            }
            // The chart header id must be set before BindData, because the account lookup filters
            // copy it when they are built.
            _chartHeaderId = chartHeaderId;
            // BindData builds a lookup only while it is null, so this single call per instance
            // creates each lookup exactly once.
            BindData();
            // SetDefaultParameters resets the status that was chosen just above to Outstanding
            // again, with the same result. It also sets the dates and clears the supplier and
            // type.
            SetDefaultParameters();
            // This call is not awaited, so the constructor returns before the status codes arrive.
            // SelectedclientInvoiceStatusCategoryList is set later, when the service replies, and
            // it reflects the status selected at that moment: Outstanding, unless a binding has
            // changed it in between.
            ShowClientInvoiceStatusDetails();

        }

        public bool IsForEntity { get; }

        /// <summary>
        /// The same setup as the constructor above, with a crew ledger option added.
        /// IsCrewLedgerView is set first, so the status list below can use it.
        /// </summary>
        public PurchaseLedgerSearchRequestViewModel(INavigationContext context, string accountingCompanyId = null, string chartHeaderId = null, Action searchParameterChanged = null, bool isEntityPurchaseLedger = false, UserMenuItem userMenuItem = null, bool headerIsVisible = false, bool isAgentView = false, bool isForAdvances = false, bool isCrewLedgerView = false, bool isForEntity = false)
          : base(context)
        {
            IsForEntity = isForEntity;
            IsCrewLedgerView = isCrewLedgerView;
            SearchParameterChanged = searchParameterChanged;
            this._headerIsVisible = headerIsVisible;
            this._isAgentView = isAgentView;
            Entity = new PurchaseLedgerInvoiceSearchRequest();
            _isEntityPurchaseLedger = isEntityPurchaseLedger;
            Entity.AccountingCompanyId = accountingCompanyId;
            if (string.IsNullOrEmpty(this.Entity.AccountingCompanyId))
            {
                Entity.MenuItem = userMenuItem;
            }
            if (isAgentView)
            {
                this._agentInvoiceStatusList = EnumsHelper.GetValues<AgentInvoiceStatusViewCategory>().ToList();
                SelectedAgentInvoiceStatus = AgentInvoiceStatusViewCategory.Outstanding;
            }
            else
            {
                // The branches are exclusive, and the entity purchase ledger is tested first.
                // Passing both isEntityPurchaseLedger and isCrewLedgerView therefore yields the
                // entity list.
                if (isEntityPurchaseLedger)
                {
                    this._clientInvoiceStatusList = EnumsHelper.GetValues<InvoiceStatusViewCategory>().Where(x => !x.Equals(InvoiceStatusViewCategory.AllAndNoBalance) && !x.Equals(InvoiceStatusViewCategory.AmountByPayDate)).OrderBy(x => EnumsHelper.GetKeyValue<InvoiceStatusViewCategory>(x)).ToList();
                    TypeList = new List<Lookup>();
                    var companyTypeList = EnumsHelper.GetValues<CompanyTypePriorityEnum>().ToList();
                    if (companyTypeList != null && companyTypeList.Any())
                    {
                        foreach (var item in companyTypeList)
                        {
                            if (!item.Equals(CompanyTypePriorityEnum.OwnerAndOperator))
                            {
                                TypeList.Add(new Lookup() { Identifier = EnumsHelper.GetKeyValue<CompanyTypePriorityEnum>(item), Description = EnumsHelper.GetDescription<CompanyTypePriorityEnum>(item) });
                            }
                        }
                    }
                }
                else if (isCrewLedgerView)
                {
                    // The crew ledger hides PrePayment and AllAndNoBalance. The plain client
                    // ledger hides only PrePayment.
                    List<InvoiceStatusViewCategory> statusViewList = new List<InvoiceStatusViewCategory>() { InvoiceStatusViewCategory.PrePayment, InvoiceStatusViewCategory.AllAndNoBalance };
                    // Except returns the remaining values in their original order and drops
                    // duplicates, so the crew list keeps the enum's declared order.
                    this._clientInvoiceStatusList = EnumsHelper.GetValues<InvoiceStatusViewCategory>().Except(statusViewList).ToList();
                }
                else
                {
                    this._clientInvoiceStatusList = EnumsHelper.GetValues<InvoiceStatusViewCategory>().Where(x => !x.Equals(InvoiceStatusViewCategory.PrePayment)).ToList();
                }
                SelectedClientInvoiceStatus = InvoiceStatusViewCategory.Outstanding;
            }
            // Same order as in the first constructor: chart header, then BindData, then the reset,
            // then the status details load.
            _chartHeaderId = chartHeaderId;
            BindData();
            SetDefaultParameters();
            ShowClientInvoiceStatusDetails();

        }
        #endregion

        #region Properties

        /// <summary>
        /// Toggling this flag neither writes to Entity nor calls SearchParameterChanged. Its only
        /// side effect is the currency load.
        /// </summary>
        public bool IsAdvancedFilter
        {
            get
            {
                return _isAdvancedFilter;
            }
            set
            {
                // The currency list is loaded lazily, the first time the advanced filter is
                // switched on. It is loaded again only if the list is still null or empty.
                if (Set(() => IsAdvancedFilter, ref _isAdvancedFilter, value))
                {
                    if (_isAdvancedFilter)
                    {
                        // Turning the filter off never loads. Turning it back on loads again only
                        // while the list is null or empty, for example after a cancelled request
                        // or an empty reply.
                        if (CurrencyList == null || !CurrencyList.Any())
                        {
                            GetCurrencyLookup();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Status codes that fit the selected status, computed by ShowClientInvoiceStatusDetails.
        /// Null means either that no codes were loaded or that the status has no branch there.
        /// </summary>
        public List<InvoiceLedgerStatusCodeViewModel> SelectedclientInvoiceStatusCategoryList
        {
            get
            {
                return _selectedclientInvoiceStatusCategoryList;
            }
            set
            {
                Set(() => SelectedclientInvoiceStatusCategoryList, ref _selectedclientInvoiceStatusCategoryList, value);
            }
        }

        private ChartDetailAccountLookupControlViewModel _havingAccountLookup;
        /// <summary>
        /// Lookup for the start of the account range. Its selection reaches Entity.FromAccountCode
        /// through HavingAccountLookupSelectedItemChanged.
        /// </summary>
        public ChartDetailAccountLookupControlViewModel HavingAccountLookup
        {
            get
            {
                return _havingAccountLookup;
            }
            set
            {
                Set(() => HavingAccountLookup, ref _havingAccountLookup, value);
            }
        }

        private ChartDetailAccountLookupControlViewModel _toAccountLookup;
        /// <summary>
        /// Lookup for the end of the account range. Its selection reaches Entity.ToAccountCode
        /// through ToAccountLookupSelectedItemChanged.
        /// </summary>
        public ChartDetailAccountLookupControlViewModel ToAccountLookup
        {
            get
            {
                return _toAccountLookup;
            }
            set
            {
                Set(() => ToAccountLookup, ref _toAccountLookup, value);
            }
        }

        /// <summary>
        /// Example: in the client view with the header visible, status Paid gives true and status
        /// AllAndNoBalance gives false. With the header hidden, every status gives false.
        /// </summary>
        public bool IsAccountCodeSearchParameterApplicable
        {
            get
            {
                // In the client view the account range does not apply to AllAndNoBalance. In the
                // agent view it depends only on whether the header is visible.
                return this._isAgentView ? _headerIsVisible : (this.SelectedClientInvoiceStatus != InvoiceStatusViewCategory.AllAndNoBalance && _headerIsVisible);
            }
        }

        /// <summary>
        /// Read-only only as a reference. The list itself can still be changed in place, as Cleanup
        /// does with Clear.
        /// </summary>
        public List<InvoiceStatusViewCategory> ClientInvoiceStatusList
        {
            get
            {
                return _clientInvoiceStatusList;
            }
        }

        public List<AgentInvoiceStatusViewCategory> AgentInvoiceStatusList
        {
            get
            {
                return _agentInvoiceStatusList;
            }
        }

        /// <summary>
        /// Set suppresses only the change notification for an unchanged value; the lines after it
        /// still run. Reselecting the current status therefore still overwrites typed dates,
        /// rewrites the label and calls the callback. The agent setter behaves the same way.
        /// </summary>
        public InvoiceStatusViewCategory? SelectedClientInvoiceStatus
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
                    // Entity.StatusCategory is read back from the property after Set, so it
                    // receives the non-null value that was just stored.
                    Entity.StatusCategory = SelectedClientInvoiceStatus.Value;
                    // Only PostingDate switches the label to the posted-date wording. Every other
                    // client status, Outstanding included, uses the plain As At wording.
                    if (SelectedClientInvoiceStatus.Value == InvoiceStatusViewCategory.PostingDate)
                    {
                        AtDateLabel = "As At Posted Date";
                    }
                    else
                    {
                        AtDateLabel = "As At Date";
                    }
                }
                else
                {
                    // A null value is turned into Outstanding instead of being stored. The field
                    // is written directly and the change is raised by hand, because Set would
                    // store the null.
                    Entity.StatusCategory = InvoiceStatusViewCategory.Outstanding;
                    _selectedClientInvoiceStatus = InvoiceStatusViewCategory.Outstanding;
                    RaisePropertyChanged(() => SelectedClientInvoiceStatus);
                }
                // The visibility flags depend on the selected status, so they are raised after the
                // new value is in place. The search callback fires last, once Entity holds the new
                // status and dates.
                SetDefaultDates();
                RaisePropertyChanged(() => AreFromToDatesVisible);
                RaisePropertyChanged(() => IsAtDateVisible);
                RaisePropertyChanged(() => IsAccountCodeSearchParameterApplicable);
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// Empty string when no agent status is selected, otherwise the enum member's description
        /// text. Only the agent setter raises its change.
        /// </summary>
        public string AgentInvoiceStatusText
        {
            get
            {
                return SelectedAgentInvoiceStatus.HasValue ? EnumsHelper.GetDescription<AgentInvoiceStatusViewCategory>(SelectedAgentInvoiceStatus.Value) : string.Empty;
            }
        }

        public AgentInvoiceStatusViewCategory? SelectedAgentInvoiceStatus
        {
            get
            {
                return _selectedAgentInvoiceStatus;
            }
            set
            {
                if (value != null)
                {
                    Set(() => SelectedAgentInvoiceStatus, ref _selectedAgentInvoiceStatus, value);
                    Entity.AgentStatusCategory = SelectedAgentInvoiceStatus.Value;
                    // Two agent statuses, OutstandingPaidByDate and TotalInvoicedByDate, take the
                    // posted-date label; all others take the plain one.
                    if (SelectedAgentInvoiceStatus.Value == AgentInvoiceStatusViewCategory.OutstandingPaidByDate
                        || SelectedAgentInvoiceStatus.Value == AgentInvoiceStatusViewCategory.TotalInvoicedByDate)
                    {
                        AtDateLabel = "As At Posted Date";
                    }
                    else
                    {
                        AtDateLabel = "As At Date";
                    }
                }
                else
                {
                    // Same null-to-Outstanding rule as the client status: the field is assigned
                    // directly and the change is raised by hand.
                    Entity.AgentStatusCategory = AgentInvoiceStatusViewCategory.Outstanding;
                    _selectedAgentInvoiceStatus = AgentInvoiceStatusViewCategory.Outstanding;
                    RaisePropertyChanged(() => SelectedAgentInvoiceStatus);
                }
                SetDefaultDates();
                RaisePropertyChanged(() => AreFromToDatesVisible);
                RaisePropertyChanged(() => IsAtDateVisible);
                RaisePropertyChanged(() => IsAccountCodeSearchParameterApplicable);
                // The agent setter raises one notification more than the client setter, because
                // AgentInvoiceStatusText is derived from this value.
                RaisePropertyChanged(() => AgentInvoiceStatusText);
                if (SearchParameterChanged != null)
                {
                    SearchParameterChanged();
                }
            }
        }

        public string AtDateLabel
        {
            get
            {
                return _atDateLabel;
            }
            set
            {
                Set(() => AtDateLabel, ref _atDateLabel, value);
            }
        }

        /// <summary>
        /// Only the branch for the current view is tested. In the client view the agent selection
        /// is ignored, even though SetDefaultParameters also sets it to Outstanding. Example:
        /// client status Paid shows From and To, Outstanding hides them and shows the As At date,
        /// and Balance shows neither.
        /// </summary>
        public bool AreFromToDatesVisible
        {
            get
            {
                return this._isAgentView ? this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.ReserveReleasePayments ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.ReserveReleaseReceipts ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.UnallocatedPayments ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.AllPostedCost ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.SupplierInvoice ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.SupplierCreditNote ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.TotalInvoiced ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.SupplierAdvanceReceived ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PrePayment ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.AdvancePayments ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.AdvanceRecoveries
                                            : this.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Paid ||
                                                this.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.BalanceBroughtForward ||
                                                this.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Invoiced ||
                                                this.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.SupplierCreditNote ||
                                                this.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.PrePayment;
            }
        }

        /// <summary>
        /// FromDate reads the stored value unchanged; only ToDate adds a time of day when read.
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
                    // This compares against the ToDate getter, which carries 23:59:59, but both
                    // sides use .Date, so a From equal to the To day passes. On a conflict the
                    // From date is cleared and the user is warned.
                    if (ToDate != null && value.Value.Date > ToDate.Value.Date)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "From Date should be less than or equal to To Date.");
                        // After the warning the From date is stored as null, and the callback and
                        // PropertyChanged still run below, so the view shows the cleared field.
                        Entity.FromEffectiveDate = null;
                    }
                    else
                    {
                        // The time part is dropped: a From date chosen as some day at 14:30 is
                        // stored as that day at midnight.
                        Entity.FromEffectiveDate = value.Value.Date;
                    }
                }
                else
                {
                    // Null skips the range check entirely and clears the stored From date.
                    Entity.FromEffectiveDate = value;
                }
                // Here the callback runs before PropertyChanged, while in ToDate it runs after it.
                // A listener that handles both sees the two dates notify in different orders.
                if (SearchParameterChanged != null)
                {
                    this.SearchParameterChanged();
                }
                RaisePropertyChanged(() => FromDate);
            }
        }

        public DateTime? ToDate
        {
            get
            {
                // The getter adds 23:59:59 to the stored date, so a To date of 10 May reads back
                // as 10 May 23:59:59. Later comparisons and range checks therefore include the
                // whole last day. The setter strips the time again with .Date.
                return Entity.ToEffectiveDate != null ? Entity.ToEffectiveDate.Value.Add(new TimeSpan(23, 59, 59)) : Entity.ToEffectiveDate;
            }
            set
            {
                if (value != null)
                {
                    // Only the date part is compared, so From and To on the same day are accepted.
                    // If To falls before From, the user is warned and the stored To date is
                    // cleared instead of keeping the rejected value.
                    if (FromDate != null && value.Value.Date < FromDate.Value.Date)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "To Date should be greater than or equal to From Date.");
                        Entity.ToEffectiveDate = null;
                    }
                    else
                    {
                        // Stored without its time; the 23:59:59 is added only when the getter
                        // reads it back.
                        Entity.ToEffectiveDate = value.Value.Date;
                    }
                }
                else
                {
                    Entity.ToEffectiveDate = value;
                }
                RaisePropertyChanged(() => ToDate);
                if (SearchParameterChanged != null)
                {
                    this.SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// Example: client status PostingDate shows the As At date with the posted-date label, and
        /// agent status OutstandingPaid shows it with the plain label.
        /// </summary>
        public bool IsAtDateVisible
        {
            get
            {
                return this._isAgentView ? this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.AccruedByDate ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.EstimateCostByDate ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.UnAllocatedByDate ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PostedCostByDate ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.OutstandingPaidByDate ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.TotalInvoicedByDate ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.Outstanding ||
                                                this.SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.OutstandingPaid
                                            : this.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AmountByDueDate ||
                                            this.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AmountByPostDate ||
                                            this.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.PostingDate ||
                                            this.SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Outstanding;
            }
        }

        /// <summary>
        /// Unlike From and To, the As At date keeps its time of day. SetDefaultDates passes
        /// DateTime.Now, so the default carries the current clock time, not midnight.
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
                    this.SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// Written straight into Entity with no trimming or check. SetDefaultParameters sets it to
        /// string.Empty rather than null.
        /// </summary>
        public string SupplierName
        {
            get
            {
                return Entity.SupplierName;
            }
            set
            {
                Entity.SupplierName = value;
                RaisePropertyChanged(() => SupplierName);
                if (SearchParameterChanged != null)
                {
                    this.SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// Null until the advanced filter is first switched on, and an empty list while a currency
        /// load is running.
        /// </summary>
        public List<Lookup> CurrencyList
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

        /// <summary>
        /// No check that the value appears in CurrencyList is made here; any string is stored as
        /// given.
        /// </summary>
        public string InvoiceCurrency
        {
            get
            {
                return Entity.InvoiceCurrency;
            }
            set
            {
                Entity.InvoiceCurrency = value;
                RaisePropertyChanged(() => InvoiceCurrency);
                if (SearchParameterChanged != null)
                {
                    this.SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// This setter does no range check against InvoiceToDate. The only check is the
        /// InvoiceFromDate rule added by AddValidationRules, and InvoiceToDate below has none of
        /// its own.
        /// </summary>
        public DateTime? InvoiceFromDate
        {
            get
            {
                return Entity.InvoiceFromDate;
            }
            set
            {
                Entity.InvoiceFromDate = value;
                RaisePropertyChanged(() => InvoiceFromDate);
                if (SearchParameterChanged != null)
                {
                    this.SearchParameterChanged();
                }
            }
        }

        public DateTime? InvoiceToDate
        {
            get
            {
                return Entity.InvoiceToDate;
            }
            set
            {
                Entity.InvoiceToDate = value;
                RaisePropertyChanged(() => InvoiceToDate);
                if (SearchParameterChanged != null)
                {
                    this.SearchParameterChanged();
                }
            }
        }

        public DateTime? InvPayDueDate
        {
            get
            {
                return Entity.InvPayDueDate;
            }
            set
            {
                Entity.InvPayDueDate = value;
                RaisePropertyChanged(() => InvPayDueDate);
                if (SearchParameterChanged != null)
                {
                    this.SearchParameterChanged();
                }
            }
        }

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
                if (SearchParameterChanged != null)
                {
                    this.SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// The setters accept the two totals in any order; only the InvTotalFrom validation rule
        /// compares them.
        /// </summary>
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
                if (SearchParameterChanged != null)
                {
                    this.SearchParameterChanged();
                }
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
                if (SearchParameterChanged != null)
                {
                    this.SearchParameterChanged();
                }
            }
        }

        /// <summary>
        /// Null outside the entity purchase ledger. Cleanup clears and nulls the backing field
        /// directly, so no change is raised for it.
        /// </summary>
        public List<Lookup> TypeList
        {
            get
            {
                return _typeList;
            }
            set
            {
                Set(() => TypeList, ref _typeList, value);
            }
        }

        /// <summary>
        /// Holds the Identifier of a TypeList entry, which is the enum key value. Both
        /// SetDefaultParameters and ResetAdvFilters set it to null.
        /// </summary>
        public string TypeIdentifier
        {
            get
            {
                return Entity.TypeIdentifier;
            }
            set
            {
                Entity.TypeIdentifier = value;
                RaisePropertyChanged(() => TypeIdentifier);
                if (SearchParameterChanged != null)
                {
                    this.SearchParameterChanged();
                }
            }
        }

        public bool IsCrewLedgerView
        {
            get
            {
                return _isCrewLedgerView;
            }
            set
            {
                Set(() => IsCrewLedgerView, ref _isCrewLedgerView, value);
            }
        }

        public bool IsAsAtDateAmount
        {
            get
            {
                // A null Entity or a null flag reads as false.
                return Entity == null || !Entity.IsAsAtDateAmount.HasValue ? false : Entity.IsAsAtDateAmount.Value;
            }
            set
            {
                if (Entity != null)
                {
                    // The value is written only when it actually changes, but the property change
                    // is raised every time.
                    if (!Object.Equals(Entity.IsAsAtDateAmount, value))
                    {
                        // Example: on a fresh request the flag is null, and Object.Equals of null
                        // with false is false, so setting false stores false instead of leaving
                        // null.
                        Entity.IsAsAtDateAmount = value;
                    }
                    RaisePropertyChanged(() => IsAsAtDateAmount);
                }
            }
        }

        public RelayCommand ShowClientInvoiceStatusDetailsCommand
        {
            get
            {
                // Created on first access and reused afterwards. Cleanup nulls the field, so
                // reading the property after Cleanup creates a new command.
                return _showClientInvoiceStatusDetailsCommand ?? (_showClientInvoiceStatusDetailsCommand = new RelayCommand(ShowClientInvoiceStatusDetails));
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Neither constructor calls this, so the rules exist only after the owner calls it. Each
        /// rule returns string.Empty when its value passes and a message when it fails.
        /// </summary>
        public void AddValidationRules()
        {
            // A missing status is reported only when there is a client status list to choose from.
            // In the agent view this rule never fires.
            AddPropertyValidation(() => SelectedClientInvoiceStatus, () =>
            {
                var message = string.Empty;
                if (this.ClientInvoiceStatusList != null && this.ClientInvoiceStatusList.Any() &&
                        this.SelectedClientInvoiceStatus == null)
                {
                    message = "Invoice Status is missing";
                }
                return message;
            }
            );
            AddPropertyValidation(() => AsAtDate, () =>
            {
                var message = string.Empty;
                // Date fields are required only while they are visible for the selected status.
                // Hidden dates are never validated.
                if (this.IsAtDateVisible &&
                        this.AsAtDate == null)
                {
                    message = "As at date is missing";
                }
                return message;
            }
            );
            // From and To are checked by separate rules, so a visible but empty pair reports two
            // messages, one on each field.
            AddPropertyValidation(() => FromDate, () =>
            {
                var message = string.Empty;
                if (this.AreFromToDatesVisible &&
                        this.FromDate == null)
                {
                    message = "From date is missing";
                }
                return message;
            }
            );
            AddPropertyValidation(() => ToDate, () =>
            {
                var message = string.Empty;
                if (this.AreFromToDatesVisible &&
                        this.ToDate == null)
                {
                    message = "To date is missing";
                }
                return message;
            }
            );
            // Example: an Invoice From on day 5 with an Invoice To on day 1 of the same month
            // fails, the same day on both sides passes, and a From with no To passes. The message
            // is attached to InvoiceFromDate only.
            AddPropertyValidation(() => InvoiceFromDate, () =>
            {
                var message = string.Empty;
                // Range checks apply only when both ends are given. An open-ended range is valid.
                if ((this.InvoiceToDate != null && this.InvoiceFromDate != null) &&
                        this.InvoiceFromDate > this.InvoiceToDate)
                {
                    message = "Invoice From date should be less than or equal to Invoice To date";
                }
                return message;
            }
            );
            AddPropertyValidation(() => InvTotalFrom, () =>
            {
                var message = string.Empty;
                // Example: a From total of 500 with a To total of 100 fails, 100 to 100 passes,
                // and either side left empty passes.
                if ((this.InvTotalFrom != null && this.InvTotalTo != null) &&
                        this.InvTotalFrom > this.InvTotalTo)
                {
                    message = "Invoice total from should be less than or equal to Invoice total to value.";
                }
                return message;
            }
            );
        }


        /// <summary>
        /// Runs in the constructor and from ShowClientInvoiceStatusDetailsCommand. Because it is
        /// async void, the constructor does not wait for it, and callers cannot catch its
        /// exceptions. It clears the selected categories first, so a status with no matching branch
        /// below ends with a null list.
        /// </summary>
        private async void ShowClientInvoiceStatusDetails()
        {
            // The status codes are fetched from the service only on the first call; later calls
            // reuse the cached list. If the fetch is cancelled or returns nothing, the cache stays
            // null and the selection stays null.
            await GetClientInvoiceStatusDetails();
            // The list is cleared only after the await, so the earlier selection stays in place
            // while the service call runs.
            SelectedclientInvoiceStatusCategoryList = null;
            if (_clientInvoiceStatusCategoryList != null)
            {
                // The view flag picks the set of branches, then the selected status picks one
                // branch within it. Each branch builds a new list, so the cache itself is never
                // handed out.
                if (_isAgentView)
                {
                    if (SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.SupplierInvoice ||
                       SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.SupplierCreditNote)
                    {
                        // Supplier invoice and credit note show every status code. The Select(x =>
                        // x).ToList() makes a new list, so the cached list is never exposed for
                        // change.
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Select(x => x).ToList();
                    }
                    else if (SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.TotalInvoiced ||
                       SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.SupplierAdvanceReceived)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Select(x => x).ToList();
                    }
                    else if (SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.EstimateCost
                        || SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.According)
                    {
                        // Matching compares each code's StatusCategory with the key value of an
                        // InvoiceStatusCategory member, not with the enum member itself. Example:
                        // EstimateCost and According keep only the Estimate and InvoiceApproved
                        // codes.
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Estimate)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.InvoiceApproved)).Select(x => x).ToList();
                    }
                    else if (SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PostedCost
                        || SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PostedCostUnInvoiced)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PostedCostUnInvoiced)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.InvoiceApproved)).Select(x => x).ToList();
                    }
                    else if (SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.ReserveReleasePayments
                        || SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.ReserveReleaseReceipts)
                    {
                        // Reserve release payments and receipts keep only ReserveReleased codes.
                        // PrePayment, AdvancePayments and AdvanceRecoveries further down use the
                        // same single-category filter.
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.ReserveReleased)).Select(x => x).ToList();
                    }
                    else if (SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.UnAllocatedByDate
                        || SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PostedCostByDate)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Outstanding)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PartPaid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Paid)).Select(x => x).ToList();
                    }
                    else if (SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.UnallocatedPayments
                        || SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.AllPostedCost)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.ReserveReleased)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Invoice)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Outstanding)).Select(x => x).ToList();
                    }
                    else if (SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.OutstandingPaidByDate
                        || SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.TotalInvoicedByDate)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Outstanding)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Paid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Invoice)).Select(x => x).ToList();
                    }
                    else if (SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.Outstanding
                        || SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.OutstandingPaid)
                    {
                        // The agent Outstanding filter keeps the same seven categories as the
                        // client Outstanding filter further down.
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Claim)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.InvoiceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PostedCostUnInvoiced)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PreviousAllocatedCost)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Outstanding)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PartPaid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Paid)).Select(x => x).ToList();
                    }
                    else if (SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.AccruedByDate
                        || SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.EstimateCostByDate)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Claim)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.InvoiceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PostedCostUnInvoiced)).Select(x => x).ToList();
                    }
                    else if (SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.PrePayment
                        || SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.AdvancePayments
                        || SelectedAgentInvoiceStatus == AgentInvoiceStatusViewCategory.AdvanceRecoveries)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.ReserveReleased)).Select(x => x).ToList();
                    }
                }
                else
                {
                    // No client branch handles AllAndNoBalance, so choosing it leaves the list
                    // null.
                    if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Invoiced
                        || SelectedClientInvoiceStatus == InvoiceStatusViewCategory.SupplierCreditNote)
                    {
                        // Invoiced and SupplierCreditNote keep every code, as a fresh copy of the
                        // cache.
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Select(x => x).ToList();
                    }
                    else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.PrePayment)
                    {
                        // Of the three client lists, only the entity purchase ledger list offers
                        // PrePayment, so this branch is reached from that list.
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.ReserveReleased)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Invoice)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Paid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Outstanding)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PartPaid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PrePaid)).Select(x => x).ToList();
                    }
                    else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Balance)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Estimate)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.InvoiceApproved)).Select(x => x).ToList();
                    }
                    else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AsAtDateAmount)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PostedCostUnInvoiced)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.InvoiceApproved)).Select(x => x).ToList();
                    }
                    else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Paid)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.ReserveReleased)).Select(x => x).ToList();
                    }
                    else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AmountByPostDate)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Outstanding)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PartPaid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Paid)).Select(x => x).ToList();
                    }
                    else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.BalanceBroughtForward)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.ReserveReleased)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Invoice)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Paid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Outstanding)).Select(x => x).ToList();
                    }
                    else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.PostingDate)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Outstanding)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Paid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PartPaid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Invoice)).Select(x => x).ToList();
                    }
                    else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.Outstanding)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Claim)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.InvoiceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PostedCostUnInvoiced)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PreviousAllocatedCost)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Outstanding)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PartPaid)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Paid)).Select(x => x).ToList();
                    }
                    else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AmountByDueDate)
                    {
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.Claim)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.InvoiceApproved)
                        || x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PostedCostUnInvoiced)).Select(x => x).ToList();
                    }
                    else if (SelectedClientInvoiceStatus == InvoiceStatusViewCategory.AmountByPayDate)
                    {
                        // The entity ledger list removes AmountByPayDate, so this branch is
                        // reached from the plain and crew lists.
                        SelectedclientInvoiceStatusCategoryList = _clientInvoiceStatusCategoryList.Where(x => x.StatusCategory == EnumsHelper.GetKeyValue<InvoiceStatusCategory>(InvoiceStatusCategory.PreviousOutstanding)).Select(x => x).ToList();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the invoice ledger status codes once. Any earlier pending request is released
        /// before a new token is taken, and the busy indicator is always removed in the finally
        /// block.
        /// </summary>
        private async Task GetClientInvoiceStatusDetails()
        {
            // A cache that is already filled skips the request entirely, so after the first
            // successful load neither the token nor the busy indicator is touched.
            if (_clientInvoiceStatusCategoryList == null)
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();

                AddIsBusy();
                List<EvraTo.Contracts.Custom.Accounts.InvoiceLedgerStatusCode> entity = null;
                try
                {
                    
                    // A cancelled request is swallowed and leaves entity null. Any other exception
                    // leaves this method after RemoveIsBusy runs and then surfaces in
                    // ShowClientInvoiceStatusDetails, which is async void.
                    entity = await this.VMService.DataService.AccountsServiceCoreAPI.GetInvoiceLedgerStatusCode(token);
                
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty result is treated like a failure and is not cached, so the service is
                // asked again next time.
                if (entity != null && entity.Any())
                {
                    // Each contract item is wrapped in its own view model bound to the navigation
                    // context. Wrapping ToList in a new List copies the list again but keeps the
                    // same items.
                    _clientInvoiceStatusCategoryList = new List<InvoiceLedgerStatusCodeViewModel>(entity.Select(e => new InvoiceLedgerStatusCodeViewModel(e, this.NavigationContext)).ToList());
                }
            }
        }

        /// <summary>
        /// Public, so the owner can restore the start-up criteria; both constructors call it as
        /// well. Advanced fields such as InvoiceNumber and InvoiceCurrency are left alone here and
        /// are reset by ResetAdvFilters.
        /// </summary>
        public void SetDefaultParameters()
        {
            // Assigning null does not leave the status empty. The setter treats null as "reset to
            // Outstanding" and also resets the dates and raises SearchParameterChanged, so each
            // property reset here can fire the callback several times.
            SelectedClientInvoiceStatus = null;
            // This runs for both views, even though only one of the two status lists is filled.
            // The unused category is still written to Entity as Outstanding.
            SelectedAgentInvoiceStatus = null;
            // Worked count: the two status resets each call the callback four times, SupplierName
            // once, SetDefaultDates three times and TypeIdentifier once. One reset therefore fires
            // SearchParameterChanged thirteen times from the setters in this class;
            // IsAsAtDateAmount adds none.
            SupplierName = string.Empty;
            // This third SetDefaultDates call repeats what the status resets already did and
            // yields the same dates, apart from a slightly later DateTime.Now.
            SetDefaultDates();
            if (HavingAccountLookup != null)
            {
                // This line does not write Entity.FromAccountCode directly. That code is written
                // only by HavingAccountLookupSelectedItemChanged, the handler the lookup was given
                // in BindData.
                this.HavingAccountLookup.SelectedItem = null;
            }
            if (ToAccountLookup != null)
            {
                this.ToAccountLookup.SelectedItem = null;
            }
            TypeIdentifier = null;
            IsAsAtDateAmount = false;
        }

        /// <summary>
        /// Runs on every status change as well as on reset. So switching status always overwrites
        /// any From, To or As At date the user typed: From becomes 1 January of the current year,
        /// and To and As At become now.
        /// </summary>
        private void SetDefaultDates()
        {
            // The stored To date is cleared first so that the FromDate setter below sees a null
            // ToDate and skips its range check. Otherwise a saved To date in December of the
            // previous year would be earlier than the new 1 January From date, which would raise
            // the warning and clear the new From date.
            Entity.ToEffectiveDate = null;
            FromDate = new DateTime(DateTime.Now.Year, 1, 1);
            AsAtDate = DateTime.Now;
            // ToDate is set after FromDate so that its range check compares against the new From
            // date. On a reset from, say, From = 1 Mar 2030 to From = 1 Jan of the current year,
            // To = today passes the check.
            ToDate = DateTime.Now;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Copies the chosen account id into the From account code. Clearing the lookup clears the
        /// code.
        /// </summary>
        private void HavingAccountLookupSelectedItemChanged(ChartAccountDetailResponseViewModel item)
        {
            if (item != null)
            {
                // Only the AccountId is kept. No PropertyChanged or SearchParameterChanged is
                // raised here, so an account change does not reach the owner through this class.
                Entity.FromAccountCode = item.AccountId;
            }
            else
            {
                Entity.FromAccountCode = null;
            }
        }

        /// <summary>
        /// Counterpart of the handler above for the end of the range, writing Entity.ToAccountCode.
        /// </summary>
        private void ToAccountLookupSelectedItemChanged(ChartAccountDetailResponseViewModel item)
        {
            if (item != null)
            {
                Entity.ToAccountCode = item.AccountId;
            }
            else
            {
                Entity.ToAccountCode = null;
            }
        }

        /// <summary>
        /// The two lookups receive separate filter objects with equal values, so a later change to
        /// one filter leaves the other as it is.
        /// </summary>
        private void BindData()
        {
            if (this.HavingAccountLookup == null)
            {
                // The lookups are created only once and are limited to posting accounts, not
                // paying accounts, for the chart header, inactive accounts included.
                this.HavingAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, HavingAccountLookupSelectedItemChanged, "LEDGER");
                this.HavingAccountLookup.Filter = new EvraTo.Contracts.Custom.Accounts.ChartAccountDetailRequest()
                {
                    ChartHeaderId = _chartHeaderId,
                    ChdPosting = EnumsHelper.GetKeyValue<AccountType>(AccountType.Posting),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
            }
            if (this.ToAccountLookup == null)
            {
                this.ToAccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, ToAccountLookupSelectedItemChanged, "LEDGER");
                this.ToAccountLookup.Filter = new EvraTo.Contracts.Custom.Accounts.ChartAccountDetailRequest()
                {
                    ChartHeaderId = _chartHeaderId,
                    ChdPosting = EnumsHelper.GetKeyValue<AccountType>(AccountType.Posting),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = false
                };
            }
        }

        /// <summary>
        /// Starts a currency load without being awaited, from the IsAdvancedFilter setter. The list
        /// is replaced with an empty one first, so a second advanced-filter toggle while this load
        /// is running does not start another load.
        /// </summary>
        private async void GetCurrencyLookup()
        {
            var token = GetCurrentCancellationToken();
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> lookups = null;
            // CurrencyList is an empty list while the request runs. The IsAdvancedFilter setter
            // loads when the list is empty as well as when it is null, so switching the filter off
            // and on again during the wait starts another request.
            CurrencyList = new List<Lookup>();
            AddIsBusy();
            try
            {
               
                lookups = await this.VMService.DataService.AccountsServiceCoreAPI.GetCurrenciesForLookup(token);
            
            }
            catch (OperationCanceledException)
            {
            }
            // RemoveIsBusy is not in a finally block. A non-cancellation exception from the
            // service call skips it.
            RemoveIsBusy();
            // A cancelled or empty reply leaves the empty placeholder in place, so the next
            // switch-on of the advanced filter tries again.
            if (lookups != null && lookups.Any())
            {
                // Both Identifier and Description take the currency identifier, so the drop-down
                // shows the code itself.
                CurrencyList = lookups.Select(l => new Lookup()
                {
                    Identifier = l.Identifier,
                    Description = l.Identifier
                }).ToList();
            }
        }

        /// <summary>
        /// Only the From account lookup is cleared here. The To account lookup and the status and
        /// main dates keep their values.
        /// </summary>
        public void ResetAdvFilters()
        {
            if (this.HavingAccountLookup != null)
            {
                this.HavingAccountLookup.SelectedItem = null;
            }
            // Each of the eight criteria setters from here to TypeIdentifier calls
            // SearchParameterChanged, so one reset notifies the owner eight times.
            // IsAsAtDateAmount only raises PropertyChanged.
            InvoiceNumber = null;
            InvoiceCurrency = null;
            InvTotalFrom = null;
            InvTotalTo = null;
            InvoiceFromDate = null;
            InvoiceToDate = null;
            InvPayDueDate = null;
            TypeIdentifier = null;
            IsAsAtDateAmount = false;
        }

        #endregion

        /// <summary>
        /// The lists are cleared and then set to null. Assigning null to the statuses runs their
        /// setters, which reset to Outstanding and call the callback before it is dropped below.
        /// </summary>
        public override void Cleanup()
        {
            if (_clientInvoiceStatusCategoryList != null)
            {
                // Clear empties the list object itself before the reference is dropped. The
                // selected list below is a separate copy, so clearing this one does not touch it.
                _clientInvoiceStatusCategoryList.Clear();
                _clientInvoiceStatusCategoryList = null;
            }
            if (_selectedclientInvoiceStatusCategoryList != null)
            {
                _selectedclientInvoiceStatusCategoryList.Clear();
                _selectedclientInvoiceStatusCategoryList = null;
            }
            _showClientInvoiceStatusDetailsCommand = null;
            if (HavingAccountLookup != null)
            {
                // Each lookup gets its own Cleanup before its reference is dropped, and assigning
                // null through the property raises PropertyChanged for it.
                HavingAccountLookup.Cleanup();
                HavingAccountLookup = null;
            }
            if (ToAccountLookup != null)
            {
                ToAccountLookup.Cleanup();
                ToAccountLookup.Clear();
                ToAccountLookup = null;
            }
            if (this.ClientInvoiceStatusList != null)
            {
                // The status lists are readonly fields, so they can only be emptied here, not set
                // to null. The status assignment after Clear still runs SetDefaultDates and writes
                // into Entity.
                ClientInvoiceStatusList.Clear();
                SelectedClientInvoiceStatus = null;
            }
            if (this.AgentInvoiceStatusList != null)
            {
                AgentInvoiceStatusList.Clear();
                SelectedAgentInvoiceStatus = null;
            }
            // The callback is dropped after the status resets above, so those resets still notify
            // the owner.
            if (this.SearchParameterChanged != null)
            {
                this.SearchParameterChanged = null;
            }
            if (this.CurrencyList != null)
            {
                CurrencyList.Clear();
                // Assigning null through the property raises PropertyChanged; the next
                // GetCurrencyLookup would start from null again.
                CurrencyList = null;
            }
            if (_typeList != null)
            {
                _typeList.Clear();
                _typeList = null;
            }
            // The callback is already null at this point, so this setter only clears
            // Entity.InvoiceCurrency and raises PropertyChanged.
            InvoiceCurrency = null;

            // The base class is cleaned up last, after all the setters above that still write into
            // Entity have run.
            base.Cleanup();
        }
    }
}
