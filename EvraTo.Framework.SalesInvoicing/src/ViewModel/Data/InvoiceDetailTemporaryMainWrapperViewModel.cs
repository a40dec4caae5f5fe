using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Framework.Common.Model.Purchasing;
using System.Threading;
using EvraTo.Framework.Common.Model;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// Holds the editing state around one invoice line: the account picker, the auxiliary lookups
    /// and their count, the tax code and percentage, the subtotals, the cached currency rates and a
    /// snapshot used by the group-change prompts. Three constructors cover an existing line, a
    /// blank line, and an existing line whose rates and chart currency are already known; each of
    /// the full ones sets _isLoaded last, after which handlers treat changes as user edits.
    /// </summary>
    public class InvoiceDetailTemporaryMainWrapperViewModel : InvoiceDetailTemporaryMainViewModel
    {
        //holds details that are fetched after changing the account lookup selected item
        private GeneralLedgerVoucherAccount _accountEntity;
        //Used to update the account selecteditem
        private bool _isLoaded = false;
        //Checks if the account is updated
        public bool IsMarkDirtySet { get { return base.IsMarkDirty; } }

        /// <summary>
        /// When true, the load-time branch of GetAuxiliaryFlag builds AccountFlag straight from the
        /// entity's stored ApplicableAccountAuxiliaries and then loads lookup data, instead of
        /// rebuilding the flags from the saved auxiliary codes. Only the first and third
        /// constructors set it.
        /// </summary>
        private bool _isDuplicateLine;
        /// <summary>
        /// Read only by the Rate validation: a rate of zero or less is an error only when this is
        /// true and the line is not a tax line. SetIsCreditProperty can change it later, and the
        /// rule uses the new value the next time it runs.
        /// </summary>
        private bool _isCreditInvoice;
        /// <summary>
        /// Accounts that make the service date mandatory. On each account selection
        /// IsServiceDateMandatory becomes true when any entry's AccountCode equals the new
        /// AccountId, and a null list leaves it false. Cleanup empties the list in place before
        /// dropping it.
        /// </summary>
        private List<DefferedMappedAccount> _deferredIncomeAccount;
        /// <summary>
        /// Owner callback run after each account selection that leaves the lookup holding an item,
        /// right after IsServiceDateMandatory is recomputed, so the owner can react to the new
        /// rule. When it is null, nothing is told.
        /// </summary>
        private Action _showServiceDateMandatoryRequired;

        private bool _isTaxLine;
        /// <summary>
        /// Marks the line as a tax line, which changes several rules: a tax code forces a zero
        /// percentage, the account filter can switch to tax-out accounts, and the unit, rate and
        /// tax-code validations are relaxed. The value also feeds
        /// IsCurrencyQuantityRateMultiplyByNotEditable, so the setter raises that property on each
        /// assignment.
        /// </summary>
        public bool IsTaxLine
        {
            get
            {
                return _isTaxLine;
            }
            set
            {
                Set(() => IsTaxLine, ref _isTaxLine, value);

                if (IsTaxLine)
                {
                    // Inside this branch the expression is true, so making a line a tax line locks
                    // its currency. Clearing the flag later leaves IsCurrencyReadOnly as it was.
                    IsCurrencyReadOnly = IsTaxLine || IsRecharge;
                }
                RaisePropertyChanged(() => IsCurrencyQuantityRateMultiplyByNotEditable);
            }
        }

        /// <summary>
        /// Single owner callback, installed by AddTaxAction and replaced on each call. It runs
        /// after a tax code assignment, after every TaxPercentage assignment and after a tax amount
        /// change whose percentage can be computed, so one edit can fire it several times.
        /// </summary>
        private Action _onTaxUpdated;
        private decimal? _taxPercentage;
        /// <summary>
        /// Percentage held as a whole number, for example 20 for 20 %. A null is stored as 0.00.
        /// The result of Set is not checked, so every assignment, even of the same value,
        /// recomputes TaxAmount and fires the tax callback.
        /// </summary>
        public decimal? TaxPercentage
        {
            get
            {
                return _taxPercentage;
            }
            set
            {
                if (!value.HasValue)
                {
                    value = 0.00m;
                }

                Set(() => TaxPercentage, ref _taxPercentage, value);
                OnTaxPercentageChanged();
            }
        }

        private TaxCodeAndRateViewModel _selectedTaxCode;
        /// <summary>
        /// The percentage is recomputed only when the code actually changes, but TaxCode is
        /// synchronized and the tax callback fired on every assignment. SetTaxCode writes the
        /// backing field to show a code without any of these steps.
        /// </summary>
        public TaxCodeAndRateViewModel SelectedTaxCode
        {
            get
            {
                return _selectedTaxCode;
            }
            set
            {
                if (Set(() => SelectedTaxCode, ref _selectedTaxCode, value))
                {
                    AfterTaxCodeChanged();
                }

                if (SelectedTaxCode != null)
                {
                    TaxCode = SelectedTaxCode.TaxCodeId;
                }
                else
                {
                    TaxCode = null;
                }

                if (_onTaxUpdated != null)
                {
                    _onTaxUpdated();
                }
            }
        }

        //To store chart header id to redirect on selecting lookup value for account id.
        private string _chartHeaderId;

        /// <summary>
        /// Accounting company id handed to the auxiliary lookups, the company HFM request, the
        /// auxiliary flag request and the schedule-of-rates request as the source company.
        /// </summary>
        private string _coyId;
        decimal _subTotal1;
        /// <summary>
        /// Quantity × Rate × MultipliedBy rounded to two places, or 0 when any factor is missing;
        /// computed by CalculateSubTotal1.
        /// </summary>
        public decimal SubTotal1
        {
            get
            {
                return _subTotal1;
            }
            set
            {
                Set(() => SubTotal1, ref _subTotal1, value);
            }
        }

        decimal _subTotal2;
        /// <summary>
        /// SubTotal1 less DiscountAmount, rounded to two places; computed by CalculateSubTotal2,
        /// which also copies it into Amount.
        /// </summary>
        public decimal SubTotal2
        {
            get
            {
                return _subTotal2;
            }
            set
            {
                Set(() => SubTotal2, ref _subTotal2, value);
            }
        }

        ChartDetailAccountLookupControlViewModel _accountLookup;
        /// <summary>
        /// Account picker created by BindLookControls. Its selection callback,
        /// AccountCodeLookupSelectedItemChanged, drives the currency lock, the account id, the
        /// service date rule and the auxiliary reload. UpdateTaxFilters and
        /// UpdateAccountSelectedItem dereference it, so BindLookControls must run first.
        /// </summary>
        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get
            {
                return _accountLookup;
            }
            set
            {
                Set(() => AccountLookup, ref _accountLookup, value);
            }
        }

        bool _isAuxiliaryLoaded;
        public bool IsAuxiliaryLoaded
        {
            get
            {
                return _isAuxiliaryLoaded;
            }
            set
            {
                Set(() => IsAuxiliaryLoaded, ref _isAuxiliaryLoaded, value);
            }
        }

        ApplicableAccountAuxiliariesViewModel _accountFlag;
        /// <summary>
        /// Gate for the AuxiliaryCount setter. It is true only while
        /// AccountCodeLookupSelectedItemChanged runs, including its awaited auxiliary reload, so
        /// counts written through the property at other times are ignored.
        /// </summary>
        bool _isAuxCountUpdateOnAccountChange;
        /// <summary>
        /// Flags saying which auxiliaries the selected account requires. Every assignment recounts
        /// them through CheckAccountFlagCount, which can rebuild or drop AuxiliaryLookups, and then
        /// notifies the owner through _onAuxValueChanged.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel AccountFlag
        {
            get
            {
                return _accountFlag;
            }
            set
            {
                Set(() => AccountFlag, ref _accountFlag, value);
                CheckAccountFlagCount();
                if (_onAuxValueChanged != null)
                {
                    _onAuxValueChanged(this);
                }
            }
        }

        int _auxiliaryCount = 0;
        /// <summary>
        /// Number of auxiliaries the account requires. Writes through this setter take effect only
        /// while the account-change gate is open; CheckAccountFlagCount bypasses the gate by
        /// writing the backing field and raising the change itself.
        /// </summary>
        public int AuxiliaryCount
        {
            get
            {
                return _auxiliaryCount;
            }
            set
            {
                if (_isAuxCountUpdateOnAccountChange)
                {
                    Set(() => AuxiliaryCount, ref _auxiliaryCount, value);
                }
            }
        }

        AuxiliaryLookupsViewModel _auxiliaryLookups;
        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get
            {
                return _auxiliaryLookups;
            }
            set
            {
                Set(() => AuxiliaryLookups, ref _auxiliaryLookups, value);
            }
        }

        //to handle the auxiliary visibility based on availability of auxiliaries
        bool _isAuxiliaryVisible;
        /// <summary>
        /// Each true assignment rebuilds the lookups from scratch, even when they are already
        /// visible; a false assignment cleans them up and sets them to null. CheckAccountFlagCount
        /// sets this property whenever AccountFlag is not null.
        /// </summary>
        public bool IsAuxiliaryVisible
        {
            get
            {
                return _isAuxiliaryVisible;
            }
            set
            {
                Set(() => IsAuxiliaryVisible, ref _isAuxiliaryVisible, value);
                //Aux Binding
                if (value)
                {
                    if (AuxiliaryLookups != null)
                    {
                        AuxiliaryLookups.Cleanup();
                    }
                    //if any of the HFM is mandatory default the value.
                    if (CompanyHFMAuxDetail != null && _accountFlag != null && _accountEntity != null && _accountEntity.Auxiliary != null)
                    {
                        // HFM defaults are written into _accountEntity before the lookups are
                        // created, so the new lookups start with them. Example: the account
                        // requires Hfmc1 and the line has no Hfmc1 code, so the company's short
                        // code and default id are copied; a code already present is kept.
                        if (_accountFlag.Hfmc1 == true && string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.Hfmc1ShortCode))
                        {
                            _accountEntity.Auxiliary.Hfmc1ShortCode = CompanyHFMAuxDetail.Hfmc1ShortCode;
                            _accountEntity.Auxiliary.Hfmc1Id = CompanyHFMAuxDetail.DefaultHfmc1;
                        }
                        if (_accountFlag.Hfmc3 == true && string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.Hfmc3ShortCode))
                        {
                            _accountEntity.Auxiliary.Hfmc3ShortCode = CompanyHFMAuxDetail.Hfmc3ShortCode;
                            _accountEntity.Auxiliary.Hfmc3Id = CompanyHFMAuxDetail.DefaultHfmc3;
                        }
                    }
                    // The new lookups share _accountEntity and _accountFlag, and they report each
                    // selection back through OnChangeOfAuxiliarySelectedItem, which copies the
                    // codes onto the line.
                    AuxiliaryLookups = new AuxiliaryLookupsViewModel(_coyId, _accountEntity, _accountFlag, NavigationContext,
                        OnChangeOfAuxiliarySelectedItem, "Aux Codes", false);
                }
                else
                {
                    if (AuxiliaryLookups != null)
                    {
                        AuxiliaryLookups.Cleanup();
                        AuxiliaryLookups = null;
                    }
                }
            }
        }

        //to make auxiliary lookups read only, done in purchasing
        bool _isAuxReadOnly;
        public bool IsAuxReadOnly
        {
            get
            {
                return _isAuxReadOnly;
            }
            set
            {
                Set(() => IsAuxReadOnly, ref _isAuxReadOnly, value);
            }
        }

        /// <summary>
        /// Descriptions of the required auxiliaries, rebuilt by CheckAccountFlagCount in a fixed
        /// order: Vessel, Department, Employee, Project, Group, Expense, Nationality, Rank,
        /// ShortCode, Hfmc1, Hfmc3.
        /// </summary>
        public List<string> AvailableAuxiliary { get; set; }

        private UnitOfMeasureMain _selectedUnitOfMeasure;
        /// <summary>
        /// The first non-null unit selected is kept in _oldUnitOfMeasure, which
        /// AfterUnitOfMeasureChanged restores when the user refuses to break a group. Choosing a
        /// unit copies its description into UnitOfMeasure and hides the unit error marker that the
        /// validation can show.
        /// </summary>
        public UnitOfMeasureMain SelectedUnitOfMeasure
        {
            get
            {
                return _selectedUnitOfMeasure;
            }
            set
            {
                Set(() => SelectedUnitOfMeasure, ref _selectedUnitOfMeasure, value);
                if (_oldUnitOfMeasure == null && SelectedUnitOfMeasure != null)
                {
                    _oldUnitOfMeasure = SelectedUnitOfMeasure;
                }
                if (SelectedUnitOfMeasure != null)
                {
                    UnitOfMeasure = SelectedUnitOfMeasure.UnitOfMeasureDesciption;
                    this.IsErrorTriangleVisible = false;
                }
                else
                {
                    // Outside a group, clearing the unit also clears the copy taken by CloneData.
                    if (!IsMultiPart)
                    {
                        _oldEntity.UnitOfMeasure = null;
                    }
                    UnitOfMeasure = null;
                }
            }
        }

        private string _headerCurrency;
        /// <summary>
        /// Invoice header currency. CalculateAmounts and GetCurrencyRate read the backing field,
        /// and the validation, currency lock and BeforeCurrencyIdChanging compare line and chart
        /// currencies with it. When it is empty the currency checks raise no errors, but account
        /// selection still locks the currency for a single-currency chart.
        /// </summary>
        public string HeaderCurrency
        {
            get
            {
                return _headerCurrency;
            }
            set
            {
                Set(() => HeaderCurrency, ref _headerCurrency, value);
            }
        }

        private string _baseCurrency;
        /// <summary>
        /// Company base currency. It is the target of the BaseAmount conversion and the currency
        /// put on the line for base-currency chart accounts.
        /// </summary>
        public string BaseCurrency
        {
            get
            {
                return _baseCurrency;
            }
            set
            {
                Set(() => BaseCurrency, ref _baseCurrency, value);
            }
        }

        //keep track of available currency rates of saved line.
        List<CurrencyHistoryDetail> _rateEntityList;

        /// <summary>
        /// Snapshot filled by CloneData. The group-change handlers compare each edit with it and
        /// write its value back when the user declines. The blank-line constructor does not call
        /// CloneData, so until the owner does, the snapshot holds default values. Cleanup sets it
        /// to null, which turns the prompts off.
        /// </summary>
        private InvoiceDetailTemporaryMain _oldEntity = null;


        /// <summary>
        /// First unit of measure selected on this line, restored when the user refuses a unit
        /// change on a grouped line.
        /// </summary>
        private UnitOfMeasureMain _oldUnitOfMeasure = null;

        private bool _isMultiPartInvoiceChanged = false;

        /// <summary>
        /// Once true, edits on a grouped line stop asking for confirmation and the discount amount
        /// and percentage are cross-computed again. Each assignment through the property runs the
        /// owner's multi-part callback, even when the value is unchanged;
        /// SetMultipartDetailsChangedWithoutRaiseAction sets it without the callback.
        /// </summary>
        public bool IsMultiPartInvoiceChanged
        {
            get
            {
                return _isMultiPartInvoiceChanged;
            }
            set
            {
                _isMultiPartInvoiceChanged = value;
                if (_onMultipartDetailsChanged != null)
                {
                    _onMultipartDetailsChanged();
                }
            }
        }

        /// <summary>
        /// Set by the owner for lines that belong to a group of invoices. Together with
        /// IsMultiPartInvoiceChanged it decides whether an edit needs the break-the-group
        /// confirmation.
        /// </summary>
        public bool IsMultiPart { get; set; }

        bool _isRecharge;
        public bool IsRecharge
        {
            get
            {
                return _isRecharge;
            }
            set
            {
                Set(() => IsRecharge, ref _isRecharge, value);
                RaisePropertyChanged(() => IsCurrencyQuantityRateMultiplyByNotEditable);
            }
        }

        /// <summary>
        /// True for recharge and tax lines; both of their setters raise this property so bindings
        /// refresh.
        /// </summary>
        public bool IsCurrencyQuantityRateMultiplyByNotEditable
        {
            get
            {
                return IsRecharge || IsTaxLine;
            }
        }

        bool _isRecovery;
        public bool IsRecovery
        {
            get
            {
                return _isRecovery;
            }
            set
            {
                Set(() => IsRecovery, ref _isRecovery, value);
            }
        }

        bool _isGlRecovery;
        /// <summary>
        /// Only the first constructor sets it. Like IsRecharge and IsRecovery, it makes the
        /// load-time auxiliary setup derive the applicable flags from the codes already on the
        /// line.
        /// </summary>
        public bool IsGLRecovery
        {
            get
            {
                return _isGlRecovery;
            }
            set
            {
                Set(() => IsGLRecovery, ref _isGlRecovery, value);
            }
        }

        Action _onMultipartDetailsChanged;
        /// <summary>
        /// Owner callback for auxiliary changes: it runs on AccountFlag assignment, on auxiliary
        /// selection, after account id changes and at the end of an auxiliary reload.
        /// </summary>
        Action<InvoiceDetailTemporaryMainWrapperViewModel> _onAuxValueChanged;

        //method to notify multi invoice creation page on changes in locally stored invoice object
        public void SetMultipartDetailsChangedWithoutRaiseAction()
        {
            // Writes the backing field, so the owner's multi-part callback does not run.
            _isMultiPartInvoiceChanged = true;
        }

        /// <summary>
        /// Finds the TaxCodeEnum member whose key equals TaxCode and returns its description. A
        /// null or empty TaxCode gives an empty string, and if the helper returns a name that is
        /// not a member, Enum.Parse throws.
        /// </summary>
        public string TaxCodeDescription
        {
            get
            {
                return string.IsNullOrEmpty(TaxCode) ? "" : ((Enumerations.TaxCodeEnum)Enum.Parse(typeof(Enumerations.TaxCodeEnum), EnumsHelper.GetEnumItemFromKeyValue(typeof(Enumerations.TaxCodeEnum), TaxCode))).GetDescription();
            }
        }

        /// <summary>
        /// Owner callback run at the end of every CalculateAmounts call, before tax is recomputed.
        /// </summary>
        Action _onLineTotalAmountChange;
        /// <summary>
        /// True while a break-the-group confirmation is open; the dialog's Closed handler resets
        /// it. Edits made while it is true raise no second dialog, and they stay applied unless the
        /// open dialog's refusal restores its own field.
        /// </summary>
        bool _isDialogOpen;

        #region Constuctors

        /// <summary>
        /// Wraps an existing line. The steps run in a set order: callbacks and flags first, then
        /// the account lookup, then the currency, then the snapshot, validations and subtotals, and
        /// _isLoaded last. This way every change handler fired during construction takes its
        /// load-time path, and the snapshot holds the loaded values.
        /// </summary>
        public InvoiceDetailTemporaryMainWrapperViewModel(INavigationContext navigationContext,
            InvoiceDetailTemporaryMain entity, string chartHeaderId, string coyId, string headerCurrency, string baseCurrency, Action onMultiPartDetailsChanged,
            Action<InvoiceDetailTemporaryMainWrapperViewModel> onAuxValueChanged, Action onLineTotalAmountChange, bool isRecharge = false, bool isRecovery = false, bool isGLRecovery = false, bool isCreditInvoice = false, bool isDuplicateLine = false, List<DefferedMappedAccount> deferredIncomeAccount = null, Action showServiceDateMandatoryRequired = null) : base(entity, navigationContext)
        {
            _isCreditInvoice = isCreditInvoice;
            _oldEntity = new InvoiceDetailTemporaryMain();
            _accountEntity = new GeneralLedgerVoucherAccount() { Auxiliary = new AuxiliaryDetail() };
            _onMultipartDetailsChanged = onMultiPartDetailsChanged;
            _onAuxValueChanged = onAuxValueChanged;
            _onLineTotalAmountChange = onLineTotalAmountChange;

            //set values for account detail
            if (entity != null)
            {
                // Seeds the shared account detail with the saved account and auxiliary codes, so
                // the auxiliary lookups built later show the stored selections.
                _accountEntity.AccountId = entity.AccountId;
                //set auxiliary flag value
                if (entity != null)
                {
                    _accountEntity.Auxiliary = SetAuxiliaryDetails(entity);
                }
            }

            _isDuplicateLine = isDuplicateLine;
            // Assigned through the properties so that IsCurrencyQuantityRateMultiplyByNotEditable
            // is raised.
            IsRecharge = isRecharge;
            IsRecovery = isRecovery;
            IsGLRecovery = isGLRecovery;
            if (IsRecharge)
            {
                IsCurrencyReadOnly = true;
            }
            // The description depends on TaxCode, which arrives with the entity, so bindings are
            // told here.
            RaisePropertyChanged(() => TaxCodeDescription);
            BaseCurrency = baseCurrency;
            HeaderCurrency = headerCurrency;
            // A missing or non-positive multiplier becomes 1 so the subtotal is not forced to
            // zero. Example: Quantity 3, Rate 10 and MultipliedBy null give SubTotal1 3 × 10 × 1 =
            // 30.00.
            if (!MultipliedBy.HasValue || MultipliedBy.Value <= 0)
            {
                MultipliedBy = 1;
            }
            _coyId = coyId;
            _chartHeaderId = chartHeaderId;
            _deferredIncomeAccount = deferredIncomeAccount;
            _showServiceDateMandatoryRequired = showServiceDateMandatoryRequired;
            // Builds the account lookup and preselects the saved account, with dirty tracking on
            // the selected item starting at once.
            BindLookControls();
            CurrencyId = entity.CurrencyId;
            CloneData(); // This will make a local copy of the invoice details to perform operations against.
            AddValidations();
            // Runs while _isLoaded is still false, so CalculateSubTotal2 also back-computes
            // TaxPercentage from the stored TaxAmount.
            CalculateSubTotal1();
            // From here on, account selections reset the currency lock and the auxiliaries,
            // auxiliary flags come from the service, and currency changes are checked against the
            // header currency.
            _isLoaded = true;
        }



        /// <summary>
        /// Builds a blank line. The account detail stays null until the first account selection
        /// creates one. CloneData is not called, so the snapshot holds default values until the
        /// owner calls it.
        /// </summary>
        public InvoiceDetailTemporaryMainWrapperViewModel(INavigationContext navigationContext,
            string chartHeaderId, string coyId, string headerCurrency, string baseCurrency, Action onMultiPartDetailsChanged = null,
            Action<InvoiceDetailTemporaryMainWrapperViewModel> onAuxValueChanged = null, Action onLineTotalAmountChange = null, bool isCreditInvoice = false, List<DefferedMappedAccount> deferredIncomeAccount = null, Action showServiceDateMandatoryRequired = null) : base(navigationContext)
        {
            _isCreditInvoice = isCreditInvoice;
            IsCurrencyReadOnly = false;
            _oldEntity = new InvoiceDetailTemporaryMain();
            _onMultipartDetailsChanged = onMultiPartDetailsChanged;
            _onAuxValueChanged = onAuxValueChanged;
            _onLineTotalAmountChange = onLineTotalAmountChange;
            BaseCurrency = baseCurrency;
            HeaderCurrency = headerCurrency;
            if (!MultipliedBy.HasValue || MultipliedBy.Value <= 0)
            {
                MultipliedBy = 1;
            }
            _coyId = coyId;
            _chartHeaderId = chartHeaderId;
            _deferredIncomeAccount = deferredIncomeAccount;
            _showServiceDateMandatoryRequired = showServiceDateMandatoryRequired;
            BindLookControls();
            AddValidations();
            CalculateSubTotal1();
            _isLoaded = true;
        }
        /// <summary>
        /// Parameterless constructor: no lookups, validations or callbacks are set up, and the
        /// fields of this class keep their defaults.
        /// </summary>
        public InvoiceDetailTemporaryMainWrapperViewModel() : base()
        {
        }

        /// <summary>
        /// Wraps an existing line whose currency rates and chart currency are already known. The
        /// lookup is built with dirty tracking off, UpdateAccountSelectedItem copies the chart
        /// currency and type onto the selected account, and only then does dirty tracking start, so
        /// these setup writes do not mark the account as changed.
        /// </summary>
        public InvoiceDetailTemporaryMainWrapperViewModel(INavigationContext navigationContext, List<CurrencyHistoryDetail> rateEntityList,
            InvoiceDetailTemporaryMain entity, string chartHeaderId, string coyId, string headerCurrency, string baseCurrency, Action onMultiPartDetailsChanged,
            Action<InvoiceDetailTemporaryMainWrapperViewModel> onAuxValueChanged, Action onLineTotalAmountChange, bool isRecharge, bool isRecovery, bool isCreditInvoice, int currType, string chartCurrencyId, bool isDuplicateLine = false, List<DefferedMappedAccount> deferredIncomeAccount = null, Action showServiceDateMandatoryRequired = null) : base(entity, navigationContext)
        {
            _isCreditInvoice = isCreditInvoice;
            // Preloaded rates let AfterAmountChanged convert amounts without a fetch, provided all
            // five currencies it looks for are in the list.
            _rateEntityList = rateEntityList;
            ChartCurrrencyId = chartCurrencyId;
            // UpdateAccountSelectedItem maps 0, 1 and 2 to base, single and multi currency; any
            // other value leaves the selected item's type unchanged.
            CurrType = currType;
            _oldEntity = new InvoiceDetailTemporaryMain();
            _accountEntity = new GeneralLedgerVoucherAccount() { Auxiliary = new AuxiliaryDetail() };

            //set values for account detail
            if (entity != null)
            {
                _accountEntity.AccountId = entity.AccountId;
                //set auxiliary flag value
                if (entity != null)
                {
                    _accountEntity.Auxiliary = SetAuxiliaryDetails(entity);
                }
            }

            _isDuplicateLine = isDuplicateLine;
            IsRecharge = isRecharge;
            IsRecovery = isRecovery;
            if (IsRecharge)
            {
                IsCurrencyReadOnly = true;
            }
            RaisePropertyChanged(() => TaxCodeDescription);
            _onMultipartDetailsChanged = onMultiPartDetailsChanged;
            _onAuxValueChanged = onAuxValueChanged;
            _onLineTotalAmountChange = onLineTotalAmountChange;
            BaseCurrency = baseCurrency;
            HeaderCurrency = headerCurrency;
            if (!MultipliedBy.HasValue || MultipliedBy.Value <= 0)
            {
                MultipliedBy = 1;
            }
            _coyId = coyId;
            _chartHeaderId = chartHeaderId;
            _deferredIncomeAccount = deferredIncomeAccount;
            _showServiceDateMandatoryRequired = showServiceDateMandatoryRequired;
            BindLookControls(false);
            CurrencyId = entity.CurrencyId;
            CloneData(); // This will make a local copy of the invoice details to perform operations against.
            AddValidations();
            CalculateSubTotal1();
            // Needs AccountLookup, so it must follow BindLookControls.
            UpdateAccountSelectedItem();
            if (AccountLookup != null && AccountLookup.SelectedItem != null)
            {
                AccountLookup.SelectedItem.SetStartMarkDirty();
            }
            _isLoaded = true;
        }
        #endregion
        
        /// <summary>
        /// Gets called to set credit flag
        /// </summary>
        /// <param name="isCreditInvoice"></param>
        public void SetIsCreditProperty(bool isCreditInvoice)
        {
            // Only changes the flag; the Rate rule reads it the next time it is evaluated.
            _isCreditInvoice = isCreditInvoice;
        }

        /// <summary>
        /// Derives the starting percentage from the stored TaxAmount and HeaderCurrencyAmount, and
        /// acts only before _isLoaded is set. Example: TaxAmount 15 on a header amount of 120 gives
        /// 15 × 100 / 120 = 12.50.
        /// </summary>
        public void CalculateInitailTaxPercentage(decimal taxAmount)
        {
            if (!this._isLoaded)
            {
                decimal taxPercentage = default(decimal);
                if (TaxAmount != null && HeaderCurrencyAmount != null && this.HeaderCurrencyAmount.Value != decimal.Zero)
                {
                    taxPercentage = decimal.Round((TaxAmount.Value * 100) / HeaderCurrencyAmount.Value, 2);
                    if (taxPercentage != TaxPercentage)
                    {
                        TaxPercentage = taxPercentage;
                    }
                }
                // Also reached when the ratio cannot be computed, in which case the percentage
                // ends at 0. If 0 is assigned while the header amount is 0, the chained
                // recomputation also sets TaxAmount to 0.
                if (taxPercentage != TaxPercentage)
                {
                    TaxPercentage = taxPercentage;
                }
            }
        }

        /// <summary>
        /// Replaces any earlier tax callback; only one is kept.
        /// </summary>
        public void AddTaxAction(Action onTaxUpdated)
        {
            _onTaxUpdated = onTaxUpdated;
        }

        /// <summary>
        /// Shared by the TaxPercentage setter and CalculateAmounts: it recomputes the amount first
        /// and then tells the owner.
        /// </summary>
        void OnTaxPercentageChanged()
        {
            AfterTaxPercentageChanged();
            if (_onTaxUpdated != null)
            {
                _onTaxUpdated();
            }
        }

        /// <summary>
        /// Turns the percentage into an amount on HeaderCurrencyAmount, rounded to two places with
        /// decimal.Round's default banker's rounding, then re-derives the percentage from that
        /// rounded amount. Example: 12.5 % of 33.33 is 4.16625, stored as 4.17. Then 4.17 × 100 /
        /// 33.33 rounds to 12.51, which becomes TaxPercentage, and 12.51 % of 33.33 again gives
        /// 4.17, so the loop stops.
        /// </summary>
        protected void AfterTaxPercentageChanged()
        {
            decimal tax = default(decimal);

            if (TaxPercentage.HasValue && HeaderCurrencyAmount.HasValue)
            {
                tax = (TaxPercentage.Value * HeaderCurrencyAmount.Value) / 100;
                tax = decimal.Round(tax, 2);
                if (tax != TaxAmount)
                {
                    TaxAmount = tax;
                    AfterTaxAmountChanged();
                }
            }
        }

        /// <summary>
        /// TaxRate is a fraction, so 0.2 becomes 20. Tax lines and a cleared code get 0, which
        /// through the setter also recomputes TaxAmount.
        /// </summary>
        protected void AfterTaxCodeChanged()
        {
            if (SelectedTaxCode != null && !IsTaxLine)
            {
                TaxPercentage = SelectedTaxCode.TaxRate * 100;
            }
            else
            {
                decimal decimalValue = default(decimal);
                TaxPercentage = decimalValue;
            }
        }

        /// <summary>
        /// Nothing changes and no callback runs when either amount is missing or the header amount
        /// is 0, because the ratio cannot be taken.
        /// </summary>
        protected void AfterTaxAmountChanged()
        {
            decimal taxPercentage = default(decimal);

            if (TaxAmount != null && HeaderCurrencyAmount != null && this.HeaderCurrencyAmount.Value != decimal.Zero)
            {
                taxPercentage = decimal.Round((TaxAmount.Value * 100) / HeaderCurrencyAmount.Value, 2);
                if (taxPercentage != TaxPercentage)
                {
                    TaxPercentage = taxPercentage;
                }
                if (_onTaxUpdated != null)
                {
                    _onTaxUpdated();
                }
            }
        }

        /// <summary>
        /// Writes the backing field, so TaxCode, TaxPercentage and the tax callback are left
        /// untouched; only bindings refresh.
        /// </summary>
        public void SetTaxCode(TaxCodeAndRateViewModel taxCode)
        {
            _selectedTaxCode = taxCode;
            RaisePropertyChanged(() => SelectedTaxCode);
        }

        /// <summary>
        /// Copies the editable values into _oldEntity, the baseline for the group-change prompts.
        /// Wrapper properties supply amounts and codes, and the underlying Entity supplies the
        /// attribute and auxiliary codes. The auxiliary lookups keep their own copy through
        /// CloneAuxiliary, which RestoreAuxiliary later brings back.
        /// </summary>
        public void CloneData()
        {
            if (_oldEntity != null)
            {
                _oldEntity.AccountId = AccountId;
                _oldEntity.Amount = this.Amount;
                _oldEntity.AmountInEuro = this.AmountInEuro;
                _oldEntity.AmountInUsd = this.AmountInUsd;
                _oldEntity.Attribute = this.Entity.Attribute;
                _oldEntity.BaseAmount = this.BaseAmount;
                _oldEntity.CurrencyId = this.CurrencyId;
                _oldEntity.Date = this.Date;
                _oldEntity.DiscountAmount = this.DiscountAmount;
                _oldEntity.DiscountPercentage = this.DiscountPercentage;
                _oldEntity.GoodsOrServicesIndicator = this.GoodsOrServicesIndicator;
                _oldEntity.HeaderCurrencyAmount = this.HeaderCurrencyAmount;
                _oldEntity.InvoiceId = this.InvoiceId;
                _oldEntity.ItemDescription = this.ItemDescription;
                _oldEntity.ItemReference = this.ItemReference;
                _oldEntity.MultipliedBy = this.MultipliedBy;
                _oldEntity.Quantity = this.Quantity;
                _oldEntity.Rate = this.Rate;
                _oldEntity.TaxAmount = this.TaxAmount;
                _oldEntity.TaxCode = this.TaxCode;
                _oldEntity.UnitOfMeasure = this.UnitOfMeasure;
                _oldEntity.AuxiliaryVessel = this.Entity.AuxiliaryVessel;
                _oldEntity.AuxiliaryGeneral1 = this.Entity.AuxiliaryGeneral1;
                _oldEntity.AuxiliaryGeneral2 = this.Entity.AuxiliaryGeneral2;
                _oldEntity.AuxiliaryGeneral3 = this.Entity.AuxiliaryGeneral3;
                _oldEntity.AuxiliaryVesselAux = this.Entity.AuxiliaryVesselAux;
                _oldEntity.AuxiliarySeasonal = this.Entity.AuxiliarySeasonal;
                _oldEntity.AuxiliaryNationality = this.Entity.AuxiliaryNationality;
                _oldEntity.AuxiliaryRank = this.Entity.AuxiliaryRank;
                _oldEntity.AuxiliaryShortCode = this.Entity.AuxiliaryShortCode;
                _oldEntity.AuxiliaryHfmc1 = this.Entity.AuxiliaryHfmc1;
                _oldEntity.AuxiliaryHfmc3 = this.Entity.AuxiliaryHfmc3;

                _oldEntity.AuxiliaryVatable = this.AuxiliaryVatable;
                if (_auxiliaryLookups != null)
                {
                    _auxiliaryLookups.CloneAuxiliary();
                }
            }
        }

        #region To set isAuxMissing

        /// <summary>
        /// Read-only to bindings; SetAuxMissingAttributeValue sets it and raises the change.
        /// </summary>
        bool _isAuxMissing;
        public bool IsAuxMissing
        {
            get
            {
                return _isAuxMissing;
            }
        }

        public void SetAuxMissingAttributeValue(bool value)
        {
            _isAuxMissing = value;
            RaisePropertyChanged(() => IsAuxMissing);
        }
        /// <summary>
        /// Each Attach method replaces the single stored callback, so the one passed to the
        /// constructor is no longer called.
        /// </summary>
        public void AttachMultiPartDetailsChangedAction(Action onMultiPartDetailsChangedAction)
        {
            _onMultipartDetailsChanged = onMultiPartDetailsChangedAction;
        }

        public void AttachOnLineTotalChanged(Action onLineTotalChange)
        {
            _onLineTotalAmountChange = onLineTotalChange;
        }

        public void AttachAuxChangedAction(Action<InvoiceDetailTemporaryMainWrapperViewModel> onAuxChangedAction)
        {
            _onAuxValueChanged = onAuxChangedAction;
        }
        #endregion

        #region Account Code
        /// <summary>
        /// Call this method to set selected item based on selection or change of account code
        /// </summary>
        public void SetAccountSelectedItemBasedOnAccId()
        {
            // A new selected item is built only when the lookup has none or its account differs
            // from AccountId, so applying the same id again leaves the selection alone. A null
            // AccountLookup skips the update.
            if (AccountLookup != null && (AccountLookup.SelectedItem == null || AccountLookup.SelectedItem.Entity.AccountId != AccountId))
            {
                // The item carries only the account id and the chart header; no other chart
                // details are set here.
                AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                {
                    AccountId = AccountId,
                    ChartHeaderId = _chartHeaderId,
                }, NavigationContext);
            }
        }
        #endregion

        #region Auxiliary

        /// <summary>
        /// Call this method to set selected item based on selection or change of account code
        /// </summary>
        /// <param name="invoiceDetail"></param>
        /// <returns></returns>
        private AuxiliaryDetail SetAuxiliaryDetails(InvoiceDetailTemporaryMain invoiceDetail)
        {
            // Maps the line's auxiliary fields to the account-detail names: Vessel to
            // EntityVesselId, General1 to DepartmentId, General2 to EmployeeId, General3 to
            // ProjectId, VesselAux to GroupId, Seasonal to ExpenseId, Nationality to Aux7Id, Rank
            // to Aux8Id, ShortCode to Aux9Id, and the two HFM fields to their short codes. Null or
            // empty fields stay null on the result.
            AuxiliaryDetail auxiliaryDetail = new AuxiliaryDetail();
            if (!string.IsNullOrEmpty(invoiceDetail.AuxiliaryVessel))
            {
                auxiliaryDetail.EntityVesselId = invoiceDetail.AuxiliaryVessel;
            }
            if (!string.IsNullOrEmpty(invoiceDetail.AuxiliaryGeneral1))
            {
                auxiliaryDetail.DepartmentId = invoiceDetail.AuxiliaryGeneral1;
            }
            if (!string.IsNullOrEmpty(invoiceDetail.AuxiliaryGeneral2))
            {
                auxiliaryDetail.EmployeeId = invoiceDetail.AuxiliaryGeneral2;
            }
            if (!string.IsNullOrEmpty(invoiceDetail.AuxiliaryGeneral3))
            {
                auxiliaryDetail.ProjectId = invoiceDetail.AuxiliaryGeneral3;
            }
            if (!string.IsNullOrEmpty(invoiceDetail.AuxiliaryVesselAux))
            {
                auxiliaryDetail.GroupId = invoiceDetail.AuxiliaryVesselAux;
            }
            if (!string.IsNullOrEmpty(invoiceDetail.AuxiliarySeasonal))
            {
                auxiliaryDetail.ExpenseId = invoiceDetail.AuxiliarySeasonal;
            }
            if (!string.IsNullOrEmpty(invoiceDetail.AuxiliaryNationality))
            {
                auxiliaryDetail.Aux7Id = invoiceDetail.AuxiliaryNationality;
            }
            if (!string.IsNullOrEmpty(invoiceDetail.AuxiliaryRank))
            {
                auxiliaryDetail.Aux8Id = invoiceDetail.AuxiliaryRank;
            }
            if (!string.IsNullOrEmpty(invoiceDetail.AuxiliaryShortCode))
            {
                auxiliaryDetail.Aux9Id = invoiceDetail.AuxiliaryShortCode;
            }
            if (!string.IsNullOrEmpty(invoiceDetail.AuxiliaryHfmc1))
            {
                auxiliaryDetail.Hfmc1ShortCode = invoiceDetail.AuxiliaryHfmc1;
            }
            if (!string.IsNullOrEmpty(invoiceDetail.AuxiliaryHfmc3))
            {
                auxiliaryDetail.Hfmc3ShortCode = invoiceDetail.AuxiliaryHfmc3;
            }
            return auxiliaryDetail;
        }
        #endregion
        /// <summary>
        /// Converts Amount into USD, EUR, header and base currency as Amount × target rate ÷ line
        /// rate, each rounded to two places. Example: Amount 100 in a currency with rate 2.0 and a
        /// USD rate of 1.0 gives 100 × 1.0 ÷ 2.0 = 50.00. When the line currency is the target, the
        /// amount is copied. A target missing its own rate or the line rate keeps its previous
        /// value, and a null or empty list skips every conversion.
        /// </summary>
        public void CalculateAmounts(List<CurrencyHistoryDetail> rateEntityList)
        {
            if (rateEntityList != null && rateEntityList.Any())
            {
                // Rates are matched by currency id; FirstOrDefault takes the first record when the
                // list holds several for one currency.
                CurrencyHistoryDetail usdCurRate = rateEntityList.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.Usd)).FirstOrDefault();

                CurrencyHistoryDetail eurCurRate = rateEntityList.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.Eur)).FirstOrDefault();

                CurrencyHistoryDetail lineCurRate = rateEntityList.Where(x => x.CurId == this.CurrencyId).FirstOrDefault();

                CurrencyHistoryDetail hdrCurRate = rateEntityList.Where(x => x.CurId == _headerCurrency).FirstOrDefault();

                CurrencyHistoryDetail baseCurRate = rateEntityList.Where(x => x.CurId == _baseCurrency).FirstOrDefault();

                if (this.CurrencyId == EnumsHelper.GetKeyValue(CurrencyConstants.Usd))
                {
                    this.AmountInUsd = decimal.Round(Convert.ToDecimal(this.Amount), 2);
                }
                else if (usdCurRate != null && usdCurRate.CrhRate != null && lineCurRate != null && lineCurRate.CrhRate != null)
                {
                    // Rates go through ToString and decimal.Parse with NumberStyles.Float under
                    // the current culture. A null Amount makes the product null, and
                    // Convert.ToDecimal turns that null into 0, so the result is 0.00. A line rate
                    // of zero makes the decimal division throw.
                    decimal? lineEqAmount = (this.Amount * decimal.Parse(usdCurRate.CrhRate.ToString(),
                            System.Globalization.NumberStyles.Float));

                    decimal? usdAmount = (lineEqAmount / decimal.Parse(lineCurRate.CrhRate.ToString(),
                        System.Globalization.NumberStyles.Float));

                    this.AmountInUsd = decimal.Round(Convert.ToDecimal(usdAmount), 2);
                }

                if (this.CurrencyId == EnumsHelper.GetKeyValue(CurrencyConstants.Eur))
                {
                    this.AmountInEuro = decimal.Round(Convert.ToDecimal(this.Amount), 2);
                }
                else if (eurCurRate != null && eurCurRate.CrhRate != null && lineCurRate != null && lineCurRate.CrhRate != null)
                {
                    decimal? lineEqAmount = (this.Amount * decimal.Parse(eurCurRate.CrhRate.ToString(),
                        System.Globalization.NumberStyles.Float));

                    decimal? eurAmount = (lineEqAmount / decimal.Parse(lineCurRate.CrhRate.ToString(),
                        System.Globalization.NumberStyles.Float));

                    this.AmountInEuro = decimal.Round(Convert.ToDecimal(eurAmount), 2);
                }

                if (this.CurrencyId == _headerCurrency)
                {
                    this.HeaderCurrencyAmount = decimal.Round(Convert.ToDecimal(this.Amount), 2);
                }
                else if (hdrCurRate != null && hdrCurRate.CrhRate != null && lineCurRate != null && lineCurRate.CrhRate != null)
                {
                    decimal? lineEqAmount = (this.Amount * decimal.Parse(hdrCurRate.CrhRate.ToString(),
                                System.Globalization.NumberStyles.Float));

                    decimal? hdrAmount = (lineEqAmount / decimal.Parse(lineCurRate.CrhRate.ToString(),
                        System.Globalization.NumberStyles.Float));


                    this.HeaderCurrencyAmount = decimal.Round(Convert.ToDecimal(hdrAmount), 2);
                }

                if (this.CurrencyId == _baseCurrency)
                {
                    this.BaseAmount = decimal.Round(Convert.ToDecimal(this.Amount), 2);
                }
                else if (baseCurRate != null && baseCurRate.CrhRate != null && lineCurRate != null && lineCurRate.CrhRate != null)
                {
                    decimal? lineEqAmount = (this.Amount * decimal.Parse(baseCurRate.CrhRate.ToString(),
                                    System.Globalization.NumberStyles.Float));

                    decimal? baseAmount = (lineEqAmount / decimal.Parse(lineCurRate.CrhRate.ToString(),
                        System.Globalization.NumberStyles.Float));

                    this.BaseAmount = decimal.Round(Convert.ToDecimal(baseAmount), 2);
                }
            }

            // Runs even when no conversion happened, so owner totals and tax refresh after every
            // call. Tax is recomputed last because HeaderCurrencyAmount may just have changed.
            if (_onLineTotalAmountChange != null)
            {
                _onLineTotalAmountChange();
            }
            //to update tax amount
            OnTaxPercentageChanged();
        }

        #region Get and Set Auxiliaries

        /// <summary>
        /// Method to get invoice sr schedule rate
        /// </summary>
        /// 

        private async void GetInvSRDetails()
        {
            // Fetches the schedule-of-rates entry for this account and date, using the customer
            // and client details from SetCustomerDetails and the Rank code when one is selected.
            // Without an account or a date nothing is requested. The rate is applied only when the
            // reply names the current account and differs from the current Rate, so a reply for an
            // account the user has since left is ignored.
            if (!string.IsNullOrEmpty(AccountId) && this.Date.HasValue)
            {
                InvoiceIssuerSRDetailsRequest request = new InvoiceIssuerSRDetailsRequest();

                request.AccountId = AccountId;
                request.SourceCoyId = _coyId;
                request.DestinationCoyId = _customerAccountingCompanyId;
                request.ClientCoyId = _clientCoyId;
                request.ClientCmpId = _clientCompanyId;
                // Date is set here; without one the lookup is skipped above.
                request.InvoiceDate = (DateTime)this.Date;
                request.DestinationCmpId = _customerId;
                if (AuxiliaryLookups != null && AuxiliaryLookups.Aux8Lookup != null && AuxiliaryLookups.Aux8Lookup.SelectedItem != null
                    && AuxiliaryLookups.Aux8Lookup.SelectedItem.Entity != null && AuxiliaryLookups.Aux8Lookup.SelectedItem.Entity.ShortCode != null)
                {
                    request.Aux8Lookup = AuxiliaryLookups.Aux8Lookup.SelectedItem.Entity.ShortCode;
                }
                _invSRDetails = await VMService.DataService.AccountsServiceCoreAPI.GetIssueInvoiceSRDetails(request, CreateCurrentCancelationToken());
                if (_invSRDetails != null && _invSRDetails.Ar_Acc_Id == AccountId)
                {
                    if (Rate != _invSRDetails.LineItemRate)
                    {
                        //prompt message
                        if (IsShowRateApplyWarning)
                        {
                            // Asks first when the warning flag is on, and declining keeps the
                            // current rate. With the flag off, the rate is applied silently once
                            // and the flag is turned back on, so later differing rates ask first.
                            VMService.DialogService.Confirm($"Apply the rate of {_invSRDetails.LineItemRate} from the Schedule of Rates?", result =>
                            {
                                if (result == true)
                                {
                                    Rate = _invSRDetails.LineItemRate;
                                }
                            });
                        }
                        else
                        {
                            //set selected rate
                            Rate = _invSRDetails.LineItemRate;
                            IsShowRateApplyWarning = true;

                        }
                    }
                }
            }
        }


        #region To set Account Code SelectedItem Value
        /// <summary>
        /// Switches the account filter from debtor accounts to tax-out accounts for tax lines.
        /// Nothing here switches it back when IsTaxLine is cleared, and AccountLookup must already
        /// exist.
        /// </summary>
        public void UpdateTaxFilters()
        {
            if (AccountLookup.Filter != null && IsTaxLine)
            {
                AccountLookup.Filter.IsDebtorAccountRequired = false;
                AccountLookup.Filter.IsAccountTaxOutRequired = true;
            }
        }
        #endregion

        /// <summary>
        /// Copies the chart currency and its type onto the selected account, mapping CurrType 0, 1
        /// and 2 to base, single and multi currency. It does nothing without a selection, but
        /// AccountLookup itself must exist.
        /// </summary>
        public void UpdateAccountSelectedItem()
        {
            if (AccountLookup.SelectedItem != null)
            {
                AccountLookup.SelectedItem.ChartCurrencyId = this.ChartCurrrencyId;
                if (this.CurrType == 0)
                {
                    AccountLookup.SelectedItem.ChartCurrencyType = ChartDetailCurrencyType.BaseCurrency;
                }
                else if (this.CurrType == 1)
                {
                    AccountLookup.SelectedItem.ChartCurrencyType = ChartDetailCurrencyType.SingleCurrency;
                }
                else if (this.CurrType == 2)
                {
                    AccountLookup.SelectedItem.ChartCurrencyType = ChartDetailCurrencyType.MultiCurrency;
                }
                // Locks the line currency in three cases: the chart currency is set and equals the
                // header currency (or there is no header currency), the account is a base-currency
                // account, or the line is a recharge. This method only locks; unlocking happens on
                // account selection.
                if ((!string.IsNullOrEmpty(AccountLookup.SelectedItem.ChartCurrencyId)
                    && (string.IsNullOrEmpty(HeaderCurrency) || AccountLookup.SelectedItem.ChartCurrencyId == HeaderCurrency))
                    || AccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.BaseCurrency || IsRecharge)
                {
                    IsCurrencyReadOnly = true;
                }
            }
        }

        /// <summary>
        /// Method to get company hfm aux based on defined coyId
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>

        private async Task GetCompanyHFMAux(string coyid, CancellationToken token)
        {
            // Loads the company's HFM auxiliary defaults by company id alone. The busy counter is
            // raised here and always lowered in finally. A cancellation is swallowed and leaves
            // the previous CompanyHFMAuxDetail in place.
            AddIsBusy();
            try
            {
                GetCompanyHFMAuxDetailsRequest request = new GetCompanyHFMAuxDetailsRequest()
                {
                    CmpId = null,
                    CmpCoyId = coyid
                };

                CompanyHFMAuxDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyHFMAuxDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Account lookup methods
        /// </summary>
        public void BindLookControls(bool startMarkingDirty = true)
        {
            // Replaces AccountLookup with a new one whose filter limits choices to active posting
            // debtor accounts of this chart. Each security key restricts its class of accounts
            // only when the key exists and its Permission is false; a missing key leaves that
            // class allowed.
            AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCodeLookupSelectedItemChanged, "Sales Invoicing");

            this.AccountLookup.Filter = new ChartAccountDetailRequest()
            {
                ChartHeaderId = _chartHeaderId,
                ChdPosting = EnumsHelper.GetKeyValue(AccountType.Posting),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
                IsDebtorAccountRequired = true,
                IsZPDiscarded = true,
                RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null ? !VMService.ModuleService.GetSecurityKey("SalesInvoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false,
                RestrictRetEarningsAccounts = VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") != null ? !VMService.ModuleService.GetSecurityKey("SalesInvoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false
            };
            // Takes effect only if IsTaxLine is already set when this runs; UpdateTaxFilters
            // applies the same switch later.
            if (AccountLookup.Filter != null && IsTaxLine)
            {
                AccountLookup.Filter.IsDebtorAccountRequired = false;
                AccountLookup.Filter.IsAccountTaxOutRequired = true;
            }
            // Preselects the line's saved account. startMarkingDirty is passed to the selected
            // item; the third constructor passes false and starts dirty tracking itself
            // afterwards.
            if (this.AccountId != null)
            {
                AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                {
                    AccountId = this.AccountId,
                    ChartHeaderId = _chartHeaderId,
                }, NavigationContext, startMarkingDirty);
            }
        }

        private string _customerId;
        private string _customerAccountingCompanyId;
        private string _clientCoyId;
        private string _clientCompanyId;
        private bool _isCustomerCompanyTypeVessel, _isClientCompanyTypeVessel;

        /// <summary>
        /// Stores the customer and client identities used by the schedule-of-rates and
        /// auxiliary-flag requests. Missing vessel-type flags count as false.
        /// </summary>
        public void SetCustomerDetails(string customerId, string customerAccountingCompanyId, string clientCoyId = null,
            string clientCompanyId = null, bool? isCustomerCompanyTypeVessel = null, bool? isClientCompanyTypeVessel = null)
        {
            _customerId = customerId;
            _customerAccountingCompanyId = customerAccountingCompanyId;
            _clientCoyId = clientCoyId;
            _clientCompanyId = clientCompanyId;
            _isCustomerCompanyTypeVessel = isCustomerCompanyTypeVessel.HasValue ? isCustomerCompanyTypeVessel.Value : false;
            _isClientCompanyTypeVessel = isClientCompanyTypeVessel.HasValue ? isClientCompanyTypeVessel.Value : false;
        }

        /// <summary>
        /// Public switch read by GetInvSRDetails: true asks before a schedule rate is applied,
        /// false applies it silently once.
        /// </summary>
        public bool IsShowRateApplyWarning = true;
        private IndirectInvoiceDetails _invSRDetails;
        /// <summary>
        /// Method to get aux status
        /// </summary>
        private async Task GetAuxiliaryFlag()
        {
            // Builds AccountFlag in one of two ways. After load, it clears the line's auxiliaries,
            // fetches the account's flags and the company HFM defaults together, assigns
            // AccountFlag (which recounts and may rebuild the lookups), stores the flags on the
            // entity, reloads the lookup data and notifies the owner. During construction it
            // builds the flags from data already on the line, without calling the service.
            if (this._isLoaded)
            {
                try
                {
                    // Cleared before the fetch so a newly chosen account does not carry over the
                    // previous account's codes.
                    ClearAuxiliaries();
                    if (!string.IsNullOrEmpty(AccountId))
                    {
                        var token = GetCurrentCancellationToken();
                        AddIsBusy();
                        AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();

                        auxRequest.AccountId = AccountId;
                        auxRequest.AccountingCompanyId = _coyId;
                        auxRequest.CustomerCompanyId = _customerId;
                        // Vessel auxiliaries come from the client company when it is a vessel
                        // company and has an id; otherwise from the customer when it is a vessel
                        // company; otherwise from none.
                        auxRequest.VesselAuxCompanyId = _isClientCompanyTypeVessel && !string.IsNullOrWhiteSpace(_clientCompanyId)
                        ? _clientCompanyId : (_isCustomerCompanyTypeVessel ? _customerId : null);

                        Task<ApplicableAccountAuxiliaries> accountAuxFlagsEntity = GetAuxiliaryByAccountCodes(auxRequest, token);
                        // Waiting for both keeps the HFM defaults loaded before AccountFlag is
                        // assigned, because showing the auxiliaries reads those defaults to
                        // prefill mandatory HFM codes.
                        await Task.WhenAll(accountAuxFlagsEntity, GetCompanyHFMAux(_coyId, token));

                        // Both tasks have completed here, so reading Result does not block; a
                        // cancelled flag fetch yields null.
                        if (accountAuxFlagsEntity != null)
                        {
                            AccountFlag = new ApplicableAccountAuxiliariesViewModel(accountAuxFlagsEntity.Result, NavigationContext, false);
                        }
                        // Written to the entity even when null, replacing the flags of the
                        // previous account.
                        this.Entity.ApplicableAccountAuxiliaries = accountAuxFlagsEntity.Result;
                    }
                }
                catch (OperationCanceledException)
                {
                }

                RemoveIsBusy();
                // Runs after AccountFlag is assigned so it loads data into the lookups that
                // assignment may have just rebuilt.
                if (AuxiliaryLookups != null)
                {
                    await AuxiliaryLookups.GetAuxiliaries();
                }

                if (_onAuxValueChanged != null)
                {
                    _onAuxValueChanged(this);
                }
            }
            else
            {
                if (_accountEntity != null && _accountEntity.Auxiliary != null && this.Entity != null)
                {
                    // For recharge and recovery lines the applicable flags are rebuilt from which
                    // codes are filled, replacing whatever the entity held.
                    if (IsRecharge || IsRecovery || IsGLRecovery)
                    {
                        SetApplicableAccountAuxiliaries();
                    }
                    ApplicableAccountAuxiliaries accountFlagEntity = this.Entity.ApplicableAccountAuxiliaries;
                    // A duplicated line takes the stored flags as they are and loads lookup data
                    // when any auxiliary is required.
                    if (_isDuplicateLine)
                    {
                        AccountFlag = new ApplicableAccountAuxiliariesViewModel(accountFlagEntity, NavigationContext, false);
                        GetAuxiliaryDetails();
                    }
                    else
                    {
                        if (accountFlagEntity != null)
                        {
                            // Other lines rebuild the auxiliary detail from the saved codes and
                            // copy each stored flag onto the new view-model. With no stored flags,
                            // AccountFlag stays as it was and the owner is not notified.
                            AuxiliaryDetailViewModel invAuxDetail = new AuxiliaryDetailViewModel(NavigationContext, false)
                            {
                                EntityVesselId = this.Entity.AuxiliaryVessel,
                                ProjectId = this.Entity.AuxiliaryGeneral3,
                                GroupId = this.Entity.AuxiliaryVesselAux,
                                ExpenseId = this.Entity.AuxiliarySeasonal,
                                EmployeeId = this.Entity.AuxiliaryGeneral2,
                                DepartmentId = this.Entity.AuxiliaryGeneral1,
                                Aux7Id = this.Entity.AuxiliaryNationality,
                                Aux8Id = this.Entity.AuxiliaryRank,
                                Aux9Id = this.Entity.AuxiliaryShortCode,
                                Hfmc1ShortCode = this.Entity.AuxiliaryHfmc1,
                                Hfmc3ShortCode = this.Entity.AuxiliaryHfmc3
                            };
                            AccountFlag = new ApplicableAccountAuxiliariesViewModel(invAuxDetail, NavigationContext, AccountingCompanyType.Accounting)
                            {
                                Aux7 = accountFlagEntity.Aux7,
                                Aux8 = accountFlagEntity.Aux8,
                                Aux9 = accountFlagEntity.Aux9,
                                Expense = accountFlagEntity.Expense,
                                Group = accountFlagEntity.Group,
                                Project = accountFlagEntity.Project,
                                Employee = accountFlagEntity.Employee,
                                Department = accountFlagEntity.Department,
                                Vessel = accountFlagEntity.Vessel,
                                Hfmc1 = accountFlagEntity.Hfmc1,
                                Hfmc3 = accountFlagEntity.Hfmc3
                            };
                            if (_onAuxValueChanged != null)
                            {
                                _onAuxValueChanged(this);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method to get aux based on passsed account code
        /// </summary>
        /// <param name="auxRequest"></param>
        /// <returns></returns>
        private async Task<ApplicableAccountAuxiliaries> GetAuxiliaryByAccountCodes(AuxiliarySearchRequest auxRequest, CancellationToken token)
        {
            // Wraps the service call with the busy counter; a cancellation returns null instead of
            // throwing.
            ApplicableAccountAuxiliaries accountAuxFlagEntity = null;
            AddIsBusy();
            try
            {
                accountAuxFlagEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return accountAuxFlagEntity;
        }

        /// <summary>
        /// Marks an auxiliary applicable exactly when its code is filled. Example: with only
        /// ProjectId and Aux8Id set, Project and Aux8 are true and the other nine flags are false.
        /// </summary>
        private void SetApplicableAccountAuxiliaries()
        {
            if (Entity != null && _accountEntity != null && _accountEntity.Auxiliary != null)
            {
                Entity.ApplicableAccountAuxiliaries = new ApplicableAccountAuxiliaries()
                {
                    Vessel = !string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.EntityVesselId),
                    Project = !string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.ProjectId),
                    Group = !string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.GroupId),
                    Expense = !string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.ExpenseId),
                    Employee = !string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.EmployeeId),
                    Department = !string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.DepartmentId),
                    Aux7 = !string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.Aux7Id),
                    Aux8 = !string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.Aux8Id),
                    Aux9 = !string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.Aux9Id),
                    Hfmc1 = !string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.Hfmc1ShortCode),
                    Hfmc3 = !string.IsNullOrWhiteSpace(_accountEntity.Auxiliary.Hfmc3ShortCode)
                };
            }
        }

        /// <summary>
        /// Empties every auxiliary id and name on the shared account detail and every auxiliary
        /// code on the line, AuxiliaryClaims included. The account detail part is skipped when it
        /// is null, but the line fields are cleared regardless.
        /// </summary>
        public void ClearAuxiliaries()
        {
            if (_accountEntity != null && _accountEntity.Auxiliary != null)
            {
                _accountEntity.Auxiliary.SeasonalId = null;
                _accountEntity.Auxiliary.SeasonalDescription = null;
                _accountEntity.Auxiliary.NationalityId = null;
                _accountEntity.Auxiliary.NationalityDescription = null;
                _accountEntity.Auxiliary.VesselManagementId = null;
                _accountEntity.Auxiliary.VesselName = null;
                _accountEntity.Auxiliary.CrewRankId = null;
                _accountEntity.Auxiliary.CrewRankDescription = null;
                _accountEntity.Auxiliary.General1Id = null;
                _accountEntity.Auxiliary.General1Description = null;
                _accountEntity.Auxiliary.General3Id = null;
                _accountEntity.Auxiliary.General3Description = null;
                _accountEntity.Auxiliary.EntityVesselId = null;
                _accountEntity.Auxiliary.EntityVesselName = null;
                _accountEntity.Auxiliary.DepartmentId = null;
                _accountEntity.Auxiliary.DepartmentName = null;
                _accountEntity.Auxiliary.EmployeeId = null;
                _accountEntity.Auxiliary.EmployeeName = null;
                _accountEntity.Auxiliary.ProjectId = null;
                _accountEntity.Auxiliary.ProjectName = null;
                _accountEntity.Auxiliary.GroupId = null;
                _accountEntity.Auxiliary.GroupName = null;
                _accountEntity.Auxiliary.ExpenseId = null;
                _accountEntity.Auxiliary.ExpenseName = null;
                _accountEntity.Auxiliary.Aux7Id = null;
                _accountEntity.Auxiliary.Aux7Name = null;
                _accountEntity.Auxiliary.Aux8Id = null;
                _accountEntity.Auxiliary.Aux8Name = null;
                _accountEntity.Auxiliary.Aux9Id = null;
                _accountEntity.Auxiliary.Aux9Name = null;
                _accountEntity.Auxiliary.Hfmc1ShortCode = null;
                _accountEntity.Auxiliary.Hfmc1Name = null;
                _accountEntity.Auxiliary.Hfmc3ShortCode = null;
                _accountEntity.Auxiliary.Hfmc3Name = null;
            }
            AuxiliaryClaims = null;
            AuxiliaryGeneral1 = null;
            AuxiliaryGeneral2 = null;
            AuxiliaryGeneral3 = null;
            AuxiliaryHfmc1 = null;
            AuxiliaryHfmc3 = null;
            AuxiliaryNationality = null;
            AuxiliaryRank = null;
            AuxiliarySeasonal = null;
            AuxiliaryShortCode = null;
            AuxiliaryVessel = null;
            AuxiliaryVesselAux = null;
        }

        /// <summary>
        /// Method to check the number of auxiliaries
        /// </summary>
        private void CheckAccountFlagCount()
        {
            // Counts the required auxiliaries into the backing field and refills
            // AvailableAuxiliary, defaulting empty Vessel and Group codes from the flag's ids.
            // Example: with Vessel, Project and Hfmc1 required, the count is 3 and the list holds
            // those three descriptions, so the auxiliaries become visible and the lookups are
            // rebuilt. A null AccountFlag leaves the count at 0 and the list empty without
            // touching visibility.
            _auxiliaryCount = 0;
            AvailableAuxiliary = new List<string>();
            if (AccountFlag != null)
            {
                if (AccountFlag.Vessel.HasValue && AccountFlag.Vessel.Value != false)
                {
                    if (_accountEntity != null && _accountEntity.Auxiliary != null && string.IsNullOrEmpty(_accountEntity.Auxiliary.EntityVesselId))
                    {
                        _accountEntity.Auxiliary.EntityVesselId = AccountFlag.VesselId;
                    }
                    AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Vessel));
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountFlag.Department.HasValue && AccountFlag.Department.Value != false)
                {
                    AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Department));
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountFlag.Employee.HasValue && AccountFlag.Employee.Value != false)
                {
                    AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Employee));
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountFlag.Project.HasValue && AccountFlag.Project.Value != false)
                {
                    AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Project));
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountFlag.Group.HasValue && AccountFlag.Group.Value != false)
                {
                    if (_accountEntity != null && _accountEntity.Auxiliary != null && string.IsNullOrEmpty(_accountEntity.Auxiliary.GroupId))
                    {
                        _accountEntity.Auxiliary.GroupId = AccountFlag.AuxGroupId;
                    }
                    AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Group));
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountFlag.Expense.HasValue && AccountFlag.Expense.Value != false)
                {
                    AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Expense));
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountFlag.Aux7.HasValue && AccountFlag.Aux7.Value != false)
                {
                    AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Nationality));
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountFlag.Aux8.HasValue && AccountFlag.Aux8.Value != false)
                {
                    AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Rank));
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountFlag.Aux9.HasValue && AccountFlag.Aux9.Value != false)
                {
                    AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.ShortCode));
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountFlag.Hfmc1.HasValue && AccountFlag.Hfmc1.Value != false)
                {
                    AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Hfmc1));
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountFlag.Hfmc3.HasValue && AccountFlag.Hfmc3.Value != false)
                {
                    AvailableAuxiliary.Add(EnumsHelper.GetDescription(Auxiliary.Hfmc3));
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                RaisePropertyChanged(() => AuxiliaryCount);
                IsAuxiliaryVisible = _auxiliaryCount > 0 ? true : false;
            }
        }

        /// <summary>
        /// Returns true when any applicable auxiliary has no code on the entity. The flags are read
        /// with Value, so each flag the expression reaches must be non-null; evaluation stops at
        /// the first missing code. Without an entity or flags the answer is false.
        /// </summary>
        public bool CheckIsAuxMissing()
        {
            if (Entity != null && ApplicableAccountAuxiliaries != null)
            {
                return ((ApplicableAccountAuxiliaries.Aux7.Value && string.IsNullOrEmpty(Entity.AuxiliaryNationality))
                || (ApplicableAccountAuxiliaries.Aux8.Value && string.IsNullOrEmpty(Entity.AuxiliaryRank))
                || (ApplicableAccountAuxiliaries.Aux9.Value && string.IsNullOrEmpty(Entity.AuxiliaryShortCode))
                || (ApplicableAccountAuxiliaries.Expense.Value && string.IsNullOrEmpty(Entity.AuxiliarySeasonal))
                || (ApplicableAccountAuxiliaries.Group.Value && string.IsNullOrEmpty(Entity.AuxiliaryVesselAux))
                || (ApplicableAccountAuxiliaries.Project.Value && string.IsNullOrEmpty(Entity.AuxiliaryGeneral3))
                || (ApplicableAccountAuxiliaries.Employee.Value && string.IsNullOrEmpty(Entity.AuxiliaryGeneral2))
                || (ApplicableAccountAuxiliaries.Department.Value && string.IsNullOrEmpty(Entity.AuxiliaryGeneral1))
                || (ApplicableAccountAuxiliaries.Vessel.Value && string.IsNullOrEmpty(Entity.AuxiliaryVessel))
                || (ApplicableAccountAuxiliaries.Hfmc1.Value && string.IsNullOrEmpty(Entity.AuxiliaryHfmc1))
                || (ApplicableAccountAuxiliaries.Hfmc3.Value && string.IsNullOrEmpty(Entity.AuxiliaryHfmc3)));
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// async void, so callers do not wait for it. Lookup data is loaded only when a chart is
        /// known, at least one auxiliary is required and the lookups exist.
        /// </summary>
        private async void GetAuxiliaryDetails()
        {
            if (!string.IsNullOrEmpty(_chartHeaderId) && _accountEntity != null && AuxiliaryCount > 0 && _auxiliaryLookups != null)
            {
                await _auxiliaryLookups.GetAuxiliaries();
            }
        }

        /// <summary>
        /// Returns the lookups to the state copied by CloneData's CloneAuxiliary call.
        /// </summary>
        public void RestoreAuxiliary()
        {
            if (_auxiliaryLookups != null)
            {
                _auxiliaryLookups.RestoreAuxiliary();
            }
        }

        /// <summary>
        /// Counts the same eleven flags as CheckAccountFlagCount but through the setter. The count
        /// therefore changes only while an account change is in progress, and neither the list nor
        /// visibility is touched.
        /// </summary>
        public void CheckAuxiliaryCount()
        {
            AuxiliaryCount = 0;
            if (AccountFlag != null)
            {
                if (AccountFlag.Aux7.HasValue && AccountFlag.Aux7.Value)
                {
                    AuxiliaryCount++;
                }
                if (AccountFlag.Aux8.HasValue && AccountFlag.Aux8.Value)
                {
                    AuxiliaryCount++;
                }
                if (AccountFlag.Aux9.HasValue && AccountFlag.Aux9.Value)
                {
                    AuxiliaryCount++;
                }
                if (AccountFlag.Expense.HasValue && AccountFlag.Expense.Value)
                {
                    AuxiliaryCount++;
                }
                if (AccountFlag.Group.HasValue && AccountFlag.Group.Value)
                {
                    AuxiliaryCount++;
                }
                if (AccountFlag.Project.HasValue && AccountFlag.Project.Value)
                {
                    AuxiliaryCount++;
                }
                if (AccountFlag.Employee.HasValue && AccountFlag.Employee.Value)
                {
                    AuxiliaryCount++;
                }
                if (AccountFlag.Department.HasValue && AccountFlag.Department.Value)
                {
                    AuxiliaryCount++;
                }
                if (AccountFlag.Vessel.HasValue && AccountFlag.Vessel.Value)
                {
                    AuxiliaryCount++;
                }
                if (AccountFlag.Hfmc1.HasValue && AccountFlag.Hfmc1.Value)
                {
                    AuxiliaryCount++;
                }
                if (AccountFlag.Hfmc3.HasValue && AccountFlag.Hfmc3.Value)
                {
                    AuxiliaryCount++;
                }
            }
        }
        #endregion
        #region Lookup

        /// <summary>
        /// Runs when the account lookup's selection changes. After load, it resets the currency
        /// lock for the line type and starts a fresh account detail. A chosen account can then set
        /// the line currency from its chart (single-currency charts use their own currency,
        /// base-currency charts the base currency), copies the account id, recomputes the service
        /// date rule and reloads the auxiliaries. A cleared selection only clears AccountId.
        /// </summary>
        private async void AccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            //allow aux count update to make aux tab visible
            _isAuxCountUpdateOnAccountChange = true;
            //reset values when the object is not loaded and user changes the selection for account code
            if (_isLoaded)
            {
                // Tax and recharge lines keep the currency locked; other lines are unlocked until
                // the chart type decides otherwise.
                if (IsTaxLine || IsRecharge)
                {
                    IsCurrencyReadOnly = true;
                }
                else
                {
                    IsCurrencyReadOnly = false;
                }
                _accountEntity = new GeneralLedgerVoucherAccount()
                {
                    Auxiliary = new AuxiliaryDetail()
                };
            }

            if (selectedItem != null)
            {
                //if currency id has value
                if (!string.IsNullOrEmpty(selectedItem.ChartCurrencyId) && selectedItem.ChartCurrencyType == ChartDetailCurrencyType.SingleCurrency)
                {
                    // A single-currency chart locks the currency only when it matches the header
                    // or there is no header. A mismatch stays editable, and the AccountId
                    // validation reports it.
                    CurrencyId = selectedItem.ChartCurrencyId;
                    //if single account currency type matches with header,disable currency
                    if (string.IsNullOrEmpty(HeaderCurrency) || selectedItem.ChartCurrencyId == HeaderCurrency)
                    {
                        IsCurrencyReadOnly = true;
                    }
                }
                else if (selectedItem.ChartCurrencyType == ChartDetailCurrencyType.BaseCurrency)
                {
                    IsCurrencyReadOnly = true;
                    CurrencyId = BaseCurrency;
                }
                // Checks the lookup's current item rather than the argument, so the id is copied
                // only while the lookup still holds a selection.
                if (AccountLookup.SelectedItem != null)
                {
                    _accountEntity.AccountId = selectedItem.AccountId;

                    AccountId = selectedItem.AccountId;

                    if (_deferredIncomeAccount != null &&
                          _deferredIncomeAccount.Any(x => x.AccountCode == AccountId))
                    {
                        IsServiceDateMandatory = true;
                    }
                    else
                    {
                        IsServiceDateMandatory = false;
                    }
                    if (_showServiceDateMandatoryRequired != null)
                    {
                        _showServiceDateMandatoryRequired();
                    }


                }
                else
                {
                    _accountEntity.AccountId = null;
                    AccountId = null;
                }

                //get auxiliary flags
                await GetAuxiliaryFlag();
            }
            else
            {
                AccountId = null;
            }
            RaisePropertyChanged(() => IsCurrencyReadOnly);
            // The gate closes only after the awaited reload, so counts written while the flags
            // load still apply.
            _isAuxCountUpdateOnAccountChange = false;
        }
        #endregion

        /// <summary>
        /// Auxiliary lookups call this on each selection. A selected item copies its short code
        /// onto the matching line field and onto the lookups' own account detail. Choosing a Rank
        /// also requests the schedule rate, because that request includes the Rank code. A cleared
        /// selection re-reads every lookup, and the owner is notified in both cases.
        /// </summary>
        private void OnChangeOfAuxiliarySelectedItem(Auxiliary auxType, AuxiliaryListLookupWrapper selectedAux)
        {
            if (selectedAux != null)
            {
                switch (selectedAux.AuxType)
                {
                    case Auxiliary.Vessel:
                        this.AuxiliaryVessel = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = selectedAux.Entity.ShortCode;
                        break;
                    case Auxiliary.Department:
                        this.AuxiliaryGeneral1 = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = selectedAux.Entity.ShortCode;
                        break;
                    case Auxiliary.Employee:
                        this.AuxiliaryGeneral2 = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = selectedAux.Entity.ShortCode;
                        break;
                    case Auxiliary.Project:
                        this.AuxiliaryGeneral3 = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = selectedAux.Entity.ShortCode;
                        break;
                    case Auxiliary.Group:
                        this.AuxiliaryVesselAux = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = selectedAux.Entity.ShortCode;
                        break;
                    case Auxiliary.Expense:
                        this.AuxiliarySeasonal = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = selectedAux.Entity.ShortCode;
                        break;
                    case Auxiliary.Nationality:
                        this.AuxiliaryNationality = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.NationalityId = selectedAux.Entity.ShortCode;
                        break;
                    case Auxiliary.Rank:
                        this.AuxiliaryRank = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = selectedAux.Entity.ShortCode;
                        GetInvSRDetails();
                        break;
                    case Auxiliary.ShortCode:
                        this.AuxiliaryShortCode = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = selectedAux.Entity.ShortCode;
                        break;
                    case Auxiliary.Hfmc1:
                        this.AuxiliaryHfmc1 = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = selectedAux.Entity.ShortCode;
                        break;
                    case Auxiliary.Hfmc3:
                        this.AuxiliaryHfmc3 = selectedAux.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc3ShortCode = selectedAux.Entity.ShortCode;
                        break;
                }
            }
            else
            {
                // Each field falls back to null when the lookups, that lookup or its selection is
                // missing.
                this.AuxiliaryVessel = AuxiliaryLookups != null && AuxiliaryLookups.EntityVesselLookup != null && AuxiliaryLookups.EntityVesselLookup.SelectedItem != null ? AuxiliaryLookups.EntityVesselLookup.SelectedItem.Entity.ShortCode : null;
                this.AuxiliaryGeneral1 = AuxiliaryLookups != null && AuxiliaryLookups.DepartmentLookup != null && AuxiliaryLookups.DepartmentLookup.SelectedItem != null ? AuxiliaryLookups.DepartmentLookup.SelectedItem.Entity.ShortCode : null;
                this.AuxiliaryGeneral2 = AuxiliaryLookups != null && AuxiliaryLookups.EmployeeLookup != null && AuxiliaryLookups.EmployeeLookup.SelectedItem != null ? AuxiliaryLookups.EmployeeLookup.SelectedItem.Entity.ShortCode : null;
                this.AuxiliaryGeneral3 = AuxiliaryLookups != null && AuxiliaryLookups.ProjectLookup != null && AuxiliaryLookups.ProjectLookup.SelectedItem != null ? AuxiliaryLookups.ProjectLookup.SelectedItem.Entity.ShortCode : null;
                this.AuxiliaryVesselAux = AuxiliaryLookups != null && AuxiliaryLookups.GroupLookup != null && AuxiliaryLookups.GroupLookup.SelectedItem != null ? AuxiliaryLookups.GroupLookup.SelectedItem.Entity.ShortCode : null;
                this.AuxiliarySeasonal = AuxiliaryLookups != null && AuxiliaryLookups.ExpenseLookup != null && AuxiliaryLookups.ExpenseLookup.SelectedItem != null ? AuxiliaryLookups.ExpenseLookup.SelectedItem.Entity.ShortCode : null;
                this.AuxiliaryNationality = AuxiliaryLookups != null && AuxiliaryLookups.Aux7Lookup != null && AuxiliaryLookups.Aux7Lookup.SelectedItem != null ? AuxiliaryLookups.Aux7Lookup.SelectedItem.Entity.ShortCode : null;
                this.AuxiliaryRank = AuxiliaryLookups != null && AuxiliaryLookups.Aux8Lookup != null && AuxiliaryLookups.Aux8Lookup.SelectedItem != null ? AuxiliaryLookups.Aux8Lookup.SelectedItem.Entity.ShortCode : null;
                this.AuxiliaryShortCode = AuxiliaryLookups != null && AuxiliaryLookups.Aux9Lookup != null && AuxiliaryLookups.Aux9Lookup.SelectedItem != null ? AuxiliaryLookups.Aux9Lookup.SelectedItem.Entity.ShortCode : null;
                this.AuxiliaryHfmc1 = AuxiliaryLookups != null && AuxiliaryLookups.Hfmc1Lookup != null && AuxiliaryLookups.Hfmc1Lookup.SelectedItem != null ? AuxiliaryLookups.Hfmc1Lookup.SelectedItem.Entity.ShortCode : null;
                this.AuxiliaryHfmc3 = AuxiliaryLookups != null && AuxiliaryLookups.Hfmc3Lookup != null && AuxiliaryLookups.Hfmc3Lookup.SelectedItem != null ? AuxiliaryLookups.Hfmc3Lookup.SelectedItem.Entity.ShortCode : null;
            }
            if (_onAuxValueChanged != null)
            {
                _onAuxValueChanged(this);
            }
        }

        #region Validation

        /// <summary>
        /// Registers the field rules. The account rule needs a selected account whose currency
        /// fits: for a single-currency chart, its currency must equal both the header and the line
        /// currency, and for a base-currency chart, the base, header and line currencies must all
        /// be the same. Example: header USD with a single-currency EUR account gives the currency
        /// error. Several rules also set error markers and messages as a side effect.
        /// </summary>
        private void AddValidations()
        {
            AddPropertyValidation(() => this.AccountId, () =>
            {
                if (!string.IsNullOrWhiteSpace(this.AccountId))
                {
                    if (AccountLookup != null && AccountLookup.SelectedItem != null && AccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.SingleCurrency && !string.IsNullOrEmpty(AccountLookup.SelectedItem.ChartCurrencyId)
                        && !string.IsNullOrEmpty(HeaderCurrency) && (AccountLookup.SelectedItem.ChartCurrencyId != HeaderCurrency || AccountLookup.SelectedItem.ChartCurrencyId != this.CurrencyId))
                    {
                        return "Invoice detail line currency should be same as header currency for single & base currency account type";
                    }
                    else if (AccountLookup != null && AccountLookup.SelectedItem != null && AccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.BaseCurrency
                        && !string.IsNullOrEmpty(BaseCurrency) && !string.IsNullOrEmpty(HeaderCurrency) && (BaseCurrency != HeaderCurrency || this.CurrencyId != BaseCurrency))
                    {
                        return "Invoice detail line currency should be same as header currency for single & base currency account type";
                    }
                }
                else
                {
                    return "Account Code is missing.";
                }
                return null;
            });

            AddPropertyValidation(() => this.CurrencyId, () =>
            {
                if (string.IsNullOrWhiteSpace(this.CurrencyId))
                {
                    return "Currency is Missing.";
                }
                return null;
            });

            AddPropertyValidation(() => this.Date, () =>
            {
                if (!this.Date.HasValue)
                {
                    return "Date is missing.";
                }
                return null;
            });

            AddPropertyValidation(() => this.ItemDescription, () =>
            {
                if (string.IsNullOrWhiteSpace(this.ItemDescription))
                {
                    return "Description is missing.";
                }
                return null;
            });

            AddPropertyValidation(() => this.Quantity, () =>
            {
                // The quantity marker and message are set here, and the marker is hidden again
                // once the value is valid.
                if (!this.Quantity.HasValue)
                {
                    this.IsErrorQuantityTriangleVisible = true;
                    this.ErrorQuantityMessage = "Quantity is Missing.";
                    return "Quantity is Missing.";
                }
                else if ((this.Quantity.HasValue && this.Quantity.Value <= 0))
                {
                    this.IsErrorQuantityTriangleVisible = true;
                    this.ErrorQuantityMessage = "Quantity should be greater than 0.";
                    return "Quantity should be greater than 0.";
                }
                else
                {
                    this.IsErrorQuantityTriangleVisible = false;
                    return null;
                }
            });

            AddPropertyValidation(() => this.Rate, () =>
            {
                if (!this.Rate.HasValue)
                {
                    this.IsErrorRateTriangleVisible = true;
                    this.ErrorRateMessage = "Rate is Missing.";
                    return "Rate is Missing.";
                }
                else if (this.Rate.HasValue && (this.Rate.Value <= 0 && this._isCreditInvoice) && this.IsTaxLine == false)
                {
                    // Reached only for credit invoices on non-tax lines; elsewhere any present
                    // rate passes.
                    this.IsErrorRateTriangleVisible = true;
                    this.ErrorRateMessage = "Rate cannot be less than or equal to 0.";
                    return "Rate cannot be less than or equal to 0.";
                }
                else
                {
                    this.IsErrorRateTriangleVisible = false;
                    return null;
                }
            });

            AddPropertyValidation(() => this.UnitOfMeasure, () =>
            {
                // Tax lines need no unit. The marker shown here is hidden by SelectedUnitOfMeasure
                // when a unit is chosen.
                if (string.IsNullOrWhiteSpace(this.UnitOfMeasure) && !this.IsTaxLine)
                {
                    this.IsErrorTriangleVisible = true;
                    this.ErrorUOMMessage = "Unit of Measure is Missing.";
                    return "Unit of Measure is Missing.";
                }
                return null;
            });

            AddPropertyValidation(() => this.MultipliedBy, () =>
            {
                if (!this.MultipliedBy.HasValue)
                {
                    return "Multiplied By is Missing.";
                }
                if (this.MultipliedBy <= 0)
                {
                    return "Multiply By cannot be less than or equal to 0.";
                }
                return null;
            });

            AddPropertyValidation(() => this.DiscountPercentage, () =>
            {
                // A null percentage compares false and passes, and exactly 100 is allowed.
                if (this.DiscountPercentage > 100)
                {
                    return "Discount percentage cannot be greater than 100.";
                }
                return null;
            });

            AddPropertyValidation(() => SelectedTaxCode, () =>
            {
                // A tax code is required only when a non-tax line carries a non-zero tax amount; a
                // null amount counts as 0.
                if (TaxAmount.GetValueOrDefault() != 0 && !IsTaxLine && SelectedTaxCode == null)
                {
                    return "Tax code is missing.";
                }
                return null;
            });
        }
        #endregion

        #region RelayCommands

        private RelayCommand _getAuxiliariesCommand;

        public RelayCommand GetAuxiliariesCommand
        {
            get
            {
                // Created on first use and cached; it runs GetAuxiliaryDetails.
                return _getAuxiliariesCommand ?? (_getAuxiliariesCommand = new RelayCommand(GetAuxiliaryDetails));
            }
        }

        #endregion


        /// <summary>
        /// Releases the lookups, flags, callbacks and cached data. With _oldEntity null, later
        /// edits raise no group prompts, and with the account detail null, showing auxiliaries
        /// skips the HFM defaults.
        /// </summary>
        public override void Cleanup()
        {
            _oldEntity = null;
            _oldUnitOfMeasure = null;
            if (_accountLookup != null)
            {
                _accountLookup.Cleanup();
                _accountLookup = null;
            }
            if (_selectedUnitOfMeasure != null)
            {
                _selectedUnitOfMeasure = null;
            }
            _onMultipartDetailsChanged = null;
            _accountEntity = null;
            if (_accountFlag != null)
            {
                _accountFlag.Cleanup();
                _accountFlag = null;
            }

            _getAuxiliariesCommand = null;
            _onLineTotalAmountChange = null;
            if (_auxiliaryLookups != null)
            {
                _auxiliaryLookups.Cleanup();
                _auxiliaryLookups = null;
            }

            if(_companyHFMAuxDetail != null)
            {
                _companyHFMAuxDetail = null;
            }

            if (_deferredIncomeAccount != null)
            {
                _deferredIncomeAccount.Clear();
                _deferredIncomeAccount = null;
            }

            if (_showServiceDateMandatoryRequired != null)
            {
                _showServiceDateMandatoryRequired = null;
            }
            _rateEntityList = null;
            _onTaxUpdated = null;
            base.Cleanup();
        }

        #region HFM
        /// <summary>
        /// Public backing field; Cleanup clears it directly, without a change notification.
        /// </summary>
        public CompanyHFMAuxDetails _companyHFMAuxDetail;

        /// <summary>
        /// Filled by GetCompanyHFMAux and read when auxiliaries are shown, to prefill mandatory HFM
        /// codes.
        /// </summary>
        public CompanyHFMAuxDetails CompanyHFMAuxDetail
        {
            get { return _companyHFMAuxDetail; }
            set
            {
                Set(() => CompanyHFMAuxDetail, ref _companyHFMAuxDetail, value);
            }
        }
        #endregion

        private bool _isServiceDateMandatory;
        /// <summary>
        /// Recomputed on each account selection from the deferred income account list.
        /// </summary>
        public bool IsServiceDateMandatory
        {
            get
            {
                return _isServiceDateMandatory;
            }
            set
            {
                Set(() => IsServiceDateMandatory, ref _isServiceDateMandatory, value);
            }
        }

        /// <summary>
        /// Error markers and messages written by the validation rules and by SelectedUnitOfMeasure.
        /// </summary>
        private bool _isErrorTriangleVisible;
        private bool _isErrorRateTriangleVisible;
        private bool _isErrorQuantityTriangleVisible;
        private string _errorUOMMessage;
        private string _errorRateMessage;
        private string _errorQuantityMessage;

        public bool IsErrorTriangleVisible
        {
            get
            {
                return _isErrorTriangleVisible;
            }
            set
            {
                Set(() => IsErrorTriangleVisible, ref _isErrorTriangleVisible, value);
            }
        }

        public bool IsErrorRateTriangleVisible
        {
            get
            {
                return _isErrorRateTriangleVisible;
            }
            set
            {
                Set(() => IsErrorRateTriangleVisible, ref _isErrorRateTriangleVisible, value);
            }
        }

        public bool IsErrorQuantityTriangleVisible
        {
            get
            {
                return _isErrorQuantityTriangleVisible;
            }
            set
            {
                Set(() => IsErrorQuantityTriangleVisible, ref _isErrorQuantityTriangleVisible, value);
            }
        }

        public string ErrorUOMMessage
        {
            get
            {
                return _errorUOMMessage;
            }
            set
            {
                Set(() => ErrorUOMMessage, ref _errorUOMMessage, value);
            }
        }

        public string ErrorRateMessage
        {
            get
            {
                return _errorRateMessage;
            }
            set
            {
                Set(() => ErrorRateMessage, ref _errorRateMessage, value);
            }
        }

        public string ErrorQuantityMessage
        {
            get
            {
                return _errorQuantityMessage;
            }
            set
            {
                Set(() => ErrorQuantityMessage, ref _errorQuantityMessage, value);
            }
        }



        /// <summary>
        /// Fetches the rates effective now, not at the line date, for USD, EUR and the line, header
        /// and base currencies, with duplicates removed, then converts the amounts. Example: a line
        /// in EUR with header EUR and base USD requests only USD and EUR. The list is emptied
        /// before the call, so a cancelled or null reply still runs CalculateAmounts, which then
        /// only refreshes totals and tax.
        /// </summary>
        public async Task GetCurrencyRate()
        {
            //update rates
            List<string> currencyIds = new List<string>();
            currencyIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.Usd));
            currencyIds.Add(EnumsHelper.GetKeyValue(CurrencyConstants.Eur));
            if (!string.IsNullOrEmpty(this.CurrencyId))
            {
                currencyIds.Add(CurrencyId);
            }
            if (!string.IsNullOrEmpty(_headerCurrency))
            {
                currencyIds.Add(_headerCurrency);
            }
            if (!string.IsNullOrEmpty(_baseCurrency))
            {
                currencyIds.Add(_baseCurrency);
            }
            currencyIds = currencyIds.Distinct().ToList();
            _rateEntityList = new List<CurrencyHistoryDetail>();

            try
            {
                var result = await VMService.DataService.AccountsServiceCoreAPI.GetEffectiveCurrHistoryByDate(currencyIds, DateTime.Now);
                if (result != null)
                {
                    _rateEntityList = result.ToList();
                }
            }
            catch (OperationCanceledException) { }

            CalculateAmounts(_rateEntityList);
        }

        #region Amounts

        /// <summary>
        /// Recomputes the line from quantity, rate and multiplier. Example: Quantity 2, Rate 12.345
        /// and MultipliedBy 1 give 24.69. Amount is set to SubTotal1 as an intermediate value; when
        /// it already equals it, AfterAmountChanged is called directly so conversions still
        /// refresh. The discount is then recomputed from its percentage on the new subtotal, and
        /// SubTotal2 follows.
        /// </summary>
        public void CalculateSubTotal1()
        {
            if (this.Quantity.HasValue && this.Rate.HasValue && MultipliedBy.HasValue)
            {
                //calculate subtotal1
                SubTotal1 = decimal.Round((decimal)this.Quantity.Value * this.Rate.Value * this.MultipliedBy.Value, 2);
            }
            else
            {
                SubTotal1 = 0;
            }

            if (Amount == (SubTotal1))
            {
                AfterAmountChanged();
            }
            else
            {
                Amount = SubTotal1;
            }

            //update negative line value
            {
                // Flags a negative line total.
                this.IsLineTotalNeg = this.Amount < 0;
            }

            // Uses 0 for missing factors, so it equals SubTotal1; discounts are measured against
            // it.
            MaxDiscountAmount = decimal.Round(Convert.ToDecimal(Quantity.GetValueOrDefault()) * Rate.GetValueOrDefault() * MultipliedBy.GetValueOrDefault(), 2);
            // Keeps the discount percentage and rescales the amount. Example: 10 % on a new
            // SubTotal1 of 200 gives DiscountAmount 20.00. This call also computes SubTotal2, and
            // the call below then recomputes it from the result.
            AfterDiscountPercentageChanged();

            //calculate subtotal2
            CalculateSubTotal2();
        }

        /// <summary>
        /// Call this method in the corresponding costructor after setting the values, If any values are not getting applied. Only discount can be changed after this.
        /// </summary>
        public void CalculateSubTotal2()
        {
            // A zero SubTotal1 ignores any discount. Example: SubTotal1 200.00 less DiscountAmount
            // 20.00 gives 180.00, which becomes Amount.
            if (SubTotal1 != 0)
            {
                if (DiscountAmount.HasValue)
                {
                    SubTotal2 = decimal.Round(SubTotal1 - DiscountAmount.Value, 2);
                }
                else
                {
                    SubTotal2 = SubTotal1;
                }
            }
            else
            {
                SubTotal2 = 0;
            }
            //set the value to amount on second execution
            this.Amount = SubTotal2;

            // Acts only before load, deriving the starting tax percentage from the saved tax
            // amount.
            CalculateInitailTaxPercentage(TaxAmount.GetValueOrDefault());

            // The tax amount is recomputed and Amount is reset to SubTotal2; tax is kept in
            // TaxAmount and is not added to Amount.
            CalculateTaxAmount();

            CalculateFinalTotal();
        }

        /// <summary>
        /// Routes through the AfterTaxAmountChagnged override, which resets Amount and re-derives
        /// the percentage from TaxAmount.
        /// </summary>
        private void CalculateTaxAmount()
        {
            AfterTaxAmountChagnged();
        }

        /// <summary>
        /// The final line total is SubTotal2; tax stays separate.
        /// </summary>
        public void CalculateFinalTotal()
        {
            Amount = SubTotal2;
        }

        #endregion

        #region Overrides - Data changers

        /// <summary>
        /// Unlike the other overrides, a date edit raises no group prompt and triggers no rate or
        /// schedule lookup here.
        /// </summary>
        protected override void AfterDateChanged()
        {
            //Do nothing on Date change
        }

        /// <summary>
        /// On a grouped line, a new non-null account asks whether to break the group. Yes marks the
        /// group changed, syncs the lookup and notifies the owner; No writes the snapshot's account
        /// back. Other lines sync the lookup and notify at once, and while a prompt is pending the
        /// new id stays on the line. Non-tax lines then request the schedule rate for the account.
        /// </summary>
        protected override void AfterAccountIdChanged()
        {
            if (IsMultiPart && !IsMultiPartInvoiceChanged && _oldEntity != null && AccountId != _oldEntity.AccountId && AccountId != null)
            {
                DialogParameters dialogParameter = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                            SetAccountSelectedItemBasedOnAccId();
                            if (_onAuxValueChanged != null)
                            {
                                _onAuxValueChanged(this);
                            }
                        }
                        else
                        {
                            // The restored id matches the snapshot, so if this override runs again
                            // it takes the branch that syncs the lookup.
                            AccountId = _oldEntity.AccountId;
                        }
                        _isDialogOpen = false;
                    }
                };
                if ((!_isDialogOpen))
                {
                    VMService.DialogService.Confirm(dialogParameter);
                    _isDialogOpen = true;
                }
            }
            else
            {
                SetAccountSelectedItemBasedOnAccId();
                if (_onAuxValueChanged != null)
                {
                    _onAuxValueChanged(this);
                }
            }
            if (IsTaxLine == false)
            {
                GetInvSRDetails();
            }
        }

        /// <summary>
        /// After load, rejects a move away from the header currency when the selected account's
        /// chart pins another currency: either a single-currency chart whose currency is not the
        /// header, or a base-currency chart whose base differs from the header. The value is
        /// swapped for the current CurrencyId and an alert is shown. Example: header USD with a
        /// single-currency EUR account; picking GBP keeps the line's currency, while picking USD is
        /// allowed.
        /// </summary>
        protected override void BeforeCurrencyIdChanging(ref string value)
        {
            if (_isLoaded && !string.IsNullOrEmpty(value) && (!string.IsNullOrEmpty(HeaderCurrency) && value != HeaderCurrency) &&
                (AccountLookup != null && AccountLookup.SelectedItem != null && ((AccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.SingleCurrency
                && !string.IsNullOrEmpty(AccountLookup.SelectedItem.ChartCurrencyId)
                && AccountLookup.SelectedItem.ChartCurrencyId != HeaderCurrency)
                || (AccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.BaseCurrency
                && !string.IsNullOrEmpty(BaseCurrency) && BaseCurrency != HeaderCurrency))))
            {
                value = CurrencyId;
                VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Invoice detail line currency should be same as header currency for single & base currency account type");
            }
        }

        /// <summary>
        /// async void: rates are fetched and amounts reconverted before the group prompt is
        /// considered. A null currency does neither.
        /// </summary>
        protected override async void AfterCurrencyIdChanged()
        {
            if (CurrencyId != null)
            {
                await GetCurrencyRate(); //Get currency rates again
                if (IsMultiPart && !IsMultiPartInvoiceChanged && _oldEntity != null && CurrencyId != _oldEntity.CurrencyId)
                {
                    DialogParameters parameter = new DialogParameters()
                    {
                        OkButtonContent = "Yes",
                        CancelButtonContent = "No",
                        Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                        Closed = userSelection =>
                        {
                            if (userSelection.HasValue && userSelection.Value)
                            {
                                IsMultiPartInvoiceChanged = true;
                            }
                            else
                            {
                                // Declining writes the old currency back; because it then matches
                                // the snapshot, no new prompt is opened for it.
                                CurrencyId = _oldEntity.CurrencyId;
                            }
                            _isDialogOpen = false;
                        }
                    };
                    //Show dialog only when there is no dialog
                    if ((!_isDialogOpen))
                    {
                        VMService.DialogService.Confirm(parameter);
                        _isDialogOpen = true;
                    }
                }
            }
        }

        /// <summary>
        /// Same prompt as the other fields, but the subtotal is recomputed straight away, before
        /// the user answers.
        /// </summary>
        protected override void AfterMultipliedByChanged()
        {
            if (IsMultiPart && !IsMultiPartInvoiceChanged && _oldEntity != null && MultipliedBy != _oldEntity.MultipliedBy)
            {
                DialogParameters dialogParameter = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                        }
                        else
                        {
                            MultipliedBy = _oldEntity.MultipliedBy;
                        }
                        _isDialogOpen = false;
                    }
                };
                if ((!_isDialogOpen))
                {
                    VMService.DialogService.Confirm(dialogParameter);
                    _isDialogOpen = true;
                }
            }

            CalculateSubTotal1();
        }

        /// <summary>
        /// Description and reference edits only prompt; nothing is recalculated.
        /// </summary>
        protected override void AfterDescriptionChanged()
        {
            if (IsMultiPart && !IsMultiPartInvoiceChanged && _oldEntity != null && ItemDescription != _oldEntity.ItemDescription)
            {
                DialogParameters dialogParameter = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                        }
                        else
                        {
                            ItemDescription = _oldEntity.ItemDescription;
                        }
                        _isDialogOpen = false;
                    }
                };
                if ((!_isDialogOpen))
                {
                    VMService.DialogService.Confirm(dialogParameter);
                    _isDialogOpen = true;
                }
            }
        }

        protected override void AfterReferenceChanged()
        {
            if (IsMultiPart && !IsMultiPartInvoiceChanged && _oldEntity != null && ItemReference != _oldEntity.ItemReference)
            {
                DialogParameters dialogParameter = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                        }
                        else
                        {
                            ItemReference = _oldEntity.ItemReference;
                        }
                        _isDialogOpen = false;
                    }
                };
                if ((!_isDialogOpen))
                {
                    VMService.DialogService.Confirm(dialogParameter);
                    _isDialogOpen = true;
                }
            }
        }

        /// <summary>
        /// Declining restores the first unit selected on this line, or clears the unit when the
        /// snapshot has none. Outside the prompt case, the unit text is resynced from the selected
        /// unit.
        /// </summary>
        protected override void AfterUnitOfMeasureChanged()
        {
            if (IsMultiPart && !IsMultiPartInvoiceChanged && _oldEntity != null && UnitOfMeasure != _oldEntity.UnitOfMeasure)
            {
                DialogParameters dialogParameter = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                        }
                        else
                        {
                            if (_oldEntity.UnitOfMeasure == null)
                            {
                                SelectedUnitOfMeasure = null;
                            }
                            else if (_oldUnitOfMeasure != null)
                            {
                                SelectedUnitOfMeasure = _oldUnitOfMeasure;
                            }
                        }
                        _isDialogOpen = false;
                    }
                };
                if ((!_isDialogOpen))
                {
                    VMService.DialogService.Confirm(dialogParameter);
                    _isDialogOpen = true;
                }
            }
            else
            {
                if (SelectedUnitOfMeasure != null)
                {
                    UnitOfMeasure = SelectedUnitOfMeasure.UnitOfMeasureDesciption;
                }
            }
        }

        /// <summary>
        /// As with the multiplier, quantity and rate prompt on grouped lines and recompute the
        /// subtotal at once.
        /// </summary>
        protected override void AfterQuantityChanged()
        {
            if (IsMultiPart && !IsMultiPartInvoiceChanged && _oldEntity != null && Quantity != _oldEntity.Quantity)
            {
                DialogParameters dialogParameter = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                        }
                        else
                        {
                            Quantity = _oldEntity.Quantity;
                        }
                        _isDialogOpen = false;
                    }
                };
                if ((!_isDialogOpen))
                {
                    VMService.DialogService.Confirm(dialogParameter);
                    _isDialogOpen = true;
                }
            }
            CalculateSubTotal1();
        }

        protected override void AfterRateChanged()
        {
            if (IsMultiPart && !IsMultiPartInvoiceChanged && _oldEntity != null && Rate != _oldEntity.Rate)
            {
                DialogParameters dialogParameter = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                        }
                        else
                        {
                            Rate = _oldEntity.Rate;
                        }
                        _isDialogOpen = false;
                    }
                };
                if ((!_isDialogOpen))
                {
                    VMService.DialogService.Confirm(dialogParameter);
                    _isDialogOpen = true;
                }
            }
            CalculateSubTotal1();
        }

        /// <summary>
        /// On a grouped line whose group is still intact, the percentage is left as it is and only
        /// the amount moves; otherwise the percentage follows the amount. Example: DiscountAmount
        /// 25 on SubTotal1 250 gives 25 × 100 / 250 = 10.00 %. A zero subtotal or a null amount
        /// gives 0 %.
        /// </summary>
        protected override void AfterDiscountAmountChanged()
        {
            if (IsMultiPart && !IsMultiPartInvoiceChanged && _oldEntity != null && DiscountAmount != _oldEntity.DiscountAmount)
            {
                DialogParameters dialogParameter = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                        }
                        else
                        {
                            DiscountAmount = _oldEntity.DiscountAmount;
                        }
                        _isDialogOpen = false;
                    }
                };
                if ((!_isDialogOpen))
                {
                    VMService.DialogService.Confirm(dialogParameter);
                    _isDialogOpen = true;
                }
            }

            if ((IsMultiPart && IsMultiPartInvoiceChanged) || !IsMultiPart)
            {
                decimal discountPercentage = default(decimal);
                if (SubTotal1 != 0 && DiscountAmount != null)
                {
                    discountPercentage = decimal.Round((DiscountAmount.Value * 100) / SubTotal1, 2);
                }
                if (discountPercentage != DiscountPercentage)
                {
                    DiscountPercentage = discountPercentage;
                }
            }

            CalculateSubTotal2();
        }

        /// <summary>
        /// Mirror of the amount handler: the amount follows the percentage unless the group is
        /// still intact. Example: 10 % of SubTotal1 200 is 20.00, and a null percentage gives 0.
        /// </summary>
        protected override  void AfterDiscountPercentageChanged()
        {
            if (IsMultiPart && !IsMultiPartInvoiceChanged && _oldEntity != null && DiscountPercentage != _oldEntity.DiscountPercentage)
            {
                DialogParameters dialogParameter = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                        }
                        else
                        {
                            DiscountPercentage = _oldEntity.DiscountPercentage;
                        }
                        _isDialogOpen = false;
                    }
                };
                if ((!_isDialogOpen))
                {
                    VMService.DialogService.Confirm(dialogParameter);
                    _isDialogOpen = true;
                }
            }

            if ((IsMultiPart && IsMultiPartInvoiceChanged) || !IsMultiPart)
            {
                decimal discountAmount = default(decimal);
                if (DiscountPercentage != null)
                {
                    discountAmount = decimal.Round((DiscountPercentage.Value * SubTotal1) / 100, 2);
                }
                if (discountAmount != DiscountAmount)
                {
                    DiscountAmount = discountAmount;
                }
            }
            CalculateSubTotal2();
        }

        /// <summary>
        /// Tax code changes are handled by the SelectedTaxCode setter, so nothing happens here.
        /// </summary>
        protected override void AfterTaxCodeChagnged()
        {
        }

        /// <summary>
        /// Keeps Amount at SubTotal2, then recomputes the percentage from the new tax amount.
        /// </summary>
        protected override void AfterTaxAmountChagnged()
        {
            CalculateFinalTotal();
            AfterTaxAmountChanged();
        }

        /// <summary>
        /// Reuses the cached rates only when all five currencies it looks for are present;
        /// otherwise GetCurrencyRate refetches them and converts. The group prompt comes after the
        /// await, so conversions are finished by the time the user is asked, and declining writes
        /// the snapshot amount back.
        /// </summary>
        protected override async void AfterAmountChanged()
        {
            if (_rateEntityList != null && _rateEntityList.Any())
            {
                CurrencyHistoryDetail usdCurRate = _rateEntityList.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.Usd)).FirstOrDefault();

                CurrencyHistoryDetail eurCurRate = _rateEntityList.Where(x => x.CurId == EnumsHelper.GetKeyValue(CurrencyConstants.Eur)).FirstOrDefault();

                CurrencyHistoryDetail lineCurRate = _rateEntityList.Where(x => x.CurId == this.CurrencyId).FirstOrDefault();

                CurrencyHistoryDetail hdrCurRate = _rateEntityList.Where(x => x.CurId == _headerCurrency).FirstOrDefault();

                CurrencyHistoryDetail baseCurRate = _rateEntityList.Where(x => x.CurId == _baseCurrency).FirstOrDefault();

                if (usdCurRate != null && eurCurRate != null && lineCurRate != null && hdrCurRate != null && baseCurRate != null)
                {
                    CalculateAmounts(_rateEntityList);
                }
                else
                {
                    await GetCurrencyRate();
                }
            }
            else
            {
                await GetCurrencyRate();
            }
            if (IsMultiPart && !IsMultiPartInvoiceChanged && _oldEntity != null && Amount != _oldEntity.Amount)
            {
                DialogParameters parameter = new DialogParameters()
                {
                    OkButtonContent = "Yes",
                    CancelButtonContent = "No",
                    Content = "Selected invoice is part of group.\nChanges made will break the group & delete all non-issued invoices in the group.\nAre you sure you want to make changes?",
                    Closed = userSelection =>
                    {
                        if (userSelection.HasValue && userSelection.Value)
                        {
                            IsMultiPartInvoiceChanged = true;
                        }
                        else
                        {
                            this.Amount = _oldEntity.Amount;
                        }
                        _isDialogOpen = false;
                    }
                };
                //Show dialog only when there is no dialog
                if ((!_isDialogOpen))
                {
                    VMService.DialogService.Confirm(parameter);
                    _isDialogOpen = true;
                }
            }
        }
        #endregion
    }
}
