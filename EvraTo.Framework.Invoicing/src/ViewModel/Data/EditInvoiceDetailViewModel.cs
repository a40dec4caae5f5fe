/*
 * Holds the editable state of one invoice detail line. Choosing an account clears the line's
 * auxiliary codes and fetches which auxiliaries that account applies. It then recounts them and,
 * when any apply, rebuilds the auxiliary lookup and the per-field validation rules for the company
 * type. A change to the invoice-currency amount is rounded, the old amounts are snapshotted, and
 * the base, USD, EUR, local and group-currency amounts are derived from a rate dictionary or a
 * company rate helper and reported through the creator's callback. Conversions need rates from the
 * rate-taking constructor or from SetCurrencyRates.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using CommonLookup = EvraTo.Framework.Common.Module.ViewModelBase;
using CommonVM = EvraTo.Framework.Common.Module.ViewModel;
using CommonViewModel = EvraTo.Framework.Common.ViewModel;
using ContractsAccounts = EvraTo.Contracts.Custom.Accounts;
using CommonContracts = EvraTo.DataServices.Shared.Contracts.Accounts;
using ContractsCommon = EvraTo.DataServices.Shared.Contracts.Common;
using CommonModel = EvraTo.Framework.Common.Model.Common;
using DataLookupModels = EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using CommonEnums = EvraTo.DataServices.Shared.Enumerations.Accounts;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Helpers;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    /// <summary>
    /// Builds on CommonLookup.InvoiceDetailEntityDetailViewModel, which supplies the line
    /// properties used throughout (IndAmountCurr and the other amount columns, AccId, CurId, CoyId,
    /// the Ind* auxiliary codes), the After* change hooks overridden below, and the
    /// AddPropertyValidation and RemovePropertyValidation calls that the validation methods rely
    /// on.
    /// </summary>
    public class EditInvoiceDetailViewModel : CommonLookup.InvoiceDetailEntityDetailViewModel
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EditInvoiceDetailViewModel" /> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The context.</param>
        /// <param name="onDetailAmountChanged">Raises when detail amount changes.</param>
        /// <param name="accountingCompanyChhId">The accounting company chh id.</param>
        public EditInvoiceDetailViewModel(InvoiceDetailEntityDetail entity, INavigationContext context, Action<CurrencyValues> onDetailAmountChanged, string accountingCompanyChhId, string baseCurrency, string localCurrency, AccountingCompanyType coyType, bool isCopyCreditNote, bool isQuickAllocation, bool isMultiInvoiceNonPo, AccCompanyCurrencyRateHelper accCmpCurrRateHelper)
            : base(entity, context)
        {
            // A copied credit note takes the source line's amounts with the sign flipped, so every
            // amount column is multiplied by -1 and 250.00 becomes -250.00. The local and
            // group-currency amounts are checked for null first, and they are flipped only when
            // they hold a value.
            if (isCopyCreditNote)
            {
                int factor = -1;
                this.IndAmountCurr = this.IndAmountCurr * factor;
                this.IndAmountBase = this.IndAmountBase * factor;
                this.IndAmountUsd = this.IndAmountUsd * factor;
                this.IndAmountEuro = this.IndAmountEuro * factor;

                if (this.IndAmountLocal != null)
                {
                    this.IndAmountLocal = this.IndAmountLocal * factor;
                }

                if (this.IndAmountGrpCurr != null)
                {
                    this.IndAmountGrpCurr = this.IndAmountGrpCurr * factor;
                }
            }

            // Records the amounts as they stand after any sign flip as the before-commit snapshot.
            // These six properties have private setters, and apart from the constructors only
            // OnCommit writes them, so they describe the state at construction or at the last
            // commit.
            this.IndAmountCurrBeforeCommit = this.IndAmountCurr;
            this.IndAmountBaseCurrBeforeCommit = this.IndAmountBase;
            this.IndAmountUsdBeforeCommit = this.IndAmountUsd;
            this.IndAmountEuroBeforeCommit = this.IndAmountEuro;
            this.IndAmountLocalBeforeCommit = this.IndAmountLocal;
            this.IndAmountGrpCurrBeforeCommit = this.IndAmountGrpCurr;
            // This callback receives a CurrencyValues record of old and new amounts each time
            // CalculateCurrencyConversions runs with a rate dictionary present.
            this._onDetailAmountChanged = onDetailAmountChanged;
            this._accountingCompanyChhId = accountingCompanyChhId;
            this._accountingCompanyBaseCurrency = baseCurrency;
            this._accountingCompanyLocalCurrency = localCurrency;
            this._isMultiInvoiceNonPo = isMultiInvoiceNonPo;
            this._accCmpCurrRateHelper = accCmpCurrRateHelper;

            // The order matters. The company-id rule reads _isMultiInvoiceNonPo, so that field is
            // set first. BindLookControls must run before AccountAuxFlags is assigned below,
            // because that assignment can set IsAuxiliaryVisible, and its setter reads the account
            // lookup's selected item.
            this.IndLineCoyIdValidation();
            this.BindLookControls();

            this._coyType = coyType;
            if (entity != null)
            {
                // Seeds the auxiliary view model with the codes already stored on the line.
                // Several slots share one source field: Aux7Id and NationalityId both come from
                // IndNationality, Aux8Id and CrewRankId from IndRank, DepartmentId and General1Id
                // from IndAuxGen1, GroupId and VesselManagementId from IndAuxVessel, and ExpenseId
                // and SeasonalId from IndSeasonal. CheckAuxiliaryAccount uses the same field for
                // the vessel and non-vessel auxiliaries in the same way.
                AuxiliaryDetailViewModel auxiliaryDetails = new AuxiliaryDetailViewModel(new AuxiliaryDetail() { Aux7Id = entity.IndNationality, Aux8Id = entity.IndRank, Aux9Id = entity.AuoShortCode, ExpenseId = entity.IndSeasonal, GroupId = entity.IndAuxVessel, ProjectId = this.IndAuxgen3, EmployeeId = this.IndAuxgen2, DepartmentId = this.IndAuxGen1, VesselManagementId = this.IndAuxVessel, ClaimsId = entity.IndClaims, SeasonalId = entity.IndSeasonal, NationalityId = entity.IndNationality, CrewRankId = entity.IndRank, EntityVesselId = this.IndVessel, General1Id = this.IndAuxGen1, General3Id = this.IndAuxgen3 }, context);
                // Assigning AccountAuxFlags runs CheckAuxCount, which recounts the applicable
                // auxiliaries. The auxiliary rules are then cleared, and they are re-added only
                // when at least one auxiliary applies. A line whose account needs none therefore
                // carries no per-field auxiliary rules.
                this.AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(auxiliaryDetails, context, this._coyType);
                this.RemoveAuxiliaryValidationRules();
                if (this.AuxiliaryCount > 0)
                {
                    this.AddAuxiliaryValidationRules();
                }
            }

            // Takes the advance amount from the entity. The account is then locked only when the
            // line has an advance voucher number and it was opened for quick allocation. For
            // example, a line with a voucher number and isQuickAllocation false keeps an editable
            // account.
            this.AdvanceAmount = entity.AdvDetailLineAmountCurr;

            // if it is the recovery line (i.e advance amount > 0)
            this.IsAccountReadOnly = !string.IsNullOrWhiteSpace(this.AdvanceVoucherNo) & isQuickAllocation;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditInvoiceDetailViewModel" /> class.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="onDetailAmountChanged">Raises when detail amount changes.</param>
        /// <param name="accountingCompanyChhId">The accounting company chh id.</param>
        /// <param name="accountingCompanyId">Accounting company Id.</param>
        /// <param name="headerCurrency">The header currency</param>
        /// <param name="startMarkingDirty">To disable the action stack on loading of controls.</param>
        /// <param name="raiseCommandChanges">To raise command changes</param>
        /// <param name="fromReplaceAccountCodes">To determine if the user is trying to do a replace while adding a new line ?</param>
        /// <param name="isMultiInvoiceNonPo">indicates that coyline is enabled or not</param>
        public EditInvoiceDetailViewModel(INavigationContext context, Action<CurrencyValues> onDetailAmountChanged, string accountingCompanyChhId, string accountingCompanyId, string baseCurrency, string localCurrency, AccountingCompanyType coyType, string headerCurrency, Action raiseCommandChanges, bool fromReplaceAccountCodes, bool startMarkingDirty, bool isMultiInvoiceNonPo, AccCompanyCurrencyRateHelper accCmpCurrRateHelper)
            : base(context, startMarkingDirty)
        {
            // A new line starts at zero in invoice currency with an all-zero before-commit
            // snapshot. The derived amounts are not set here; AfterInitialized replaces any null
            // derived amount with zero.
            this.IndAmountCurr = 0;
            this.IndAmountCurrBeforeCommit = 0;
            this.IndAmountBaseCurrBeforeCommit = 0;
            this.IndAmountUsdBeforeCommit = 0;
            this.IndAmountEuroBeforeCommit = 0;
            this.IndAmountLocalBeforeCommit = 0;
            this.IndAmountGrpCurrBeforeCommit = 0;
            this._onDetailAmountChanged = onDetailAmountChanged;
            this._accountingCompanyChhId = accountingCompanyChhId;
            this._accountingCompanyBaseCurrency = baseCurrency;
            this._accountingCompanyLocalCurrency = localCurrency;
            this._coyType = coyType;
            // The new line takes its company id and currency from the invoice header, so its
            // conversions start from the header currency.
            this.CoyId = accountingCompanyId;
            this.CurId = headerCurrency;
            // For a line created while replacing account codes, the detail-text rule is waived,
            // and a newly built auxiliary lookup loads its auxiliaries at once (see the
            // IsAuxiliaryVisible setter).
            this._fromReplaceAccountCodes = fromReplaceAccountCodes;
            this._raiseCommandChanges = raiseCommandChanges;
            this._isMultiInvoiceNonPo = isMultiInvoiceNonPo;
            this._accCmpCurrRateHelper = accCmpCurrRateHelper;

            this.IndLineCoyIdValidation();
            this.BindLookControls();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EditInvoiceDetailViewModel" /> class.
        /// </summary>
        public EditInvoiceDetailViewModel()
            : base()
        {
        }

        /// <summary>
        /// Used when the caller already has an advance amount and a rate dictionary. It chains to
        /// the entity constructor with quick allocation and multi-invoice non-PO both off. This is
        /// the only constructor that supplies _currencyRates. Lines made by the other constructors
        /// perform no conversion until SetCurrencyRates is called.
        /// </summary>
        public EditInvoiceDetailViewModel(InvoiceDetailEntityDetail entity, INavigationContext context, Action<CurrencyValues> onDetailAmountChanged, string accountingCompanyChhId, string baseCurrency, string localCurrency, AccountingCompanyType coyType, bool isCopyCreditNote, decimal? advanceAmount, Dictionary<string, float?> currencyRates, AccCompanyCurrencyRateHelper accCmpCurrRateHelper)
            : this(entity, context, onDetailAmountChanged, accountingCompanyChhId, baseCurrency, localCurrency, coyType, isCopyCreditNote, false, false, accCmpCurrRateHelper)
        {
            // Replaces the advance amount that the chained constructor read from the entity. The
            // read-only flag below is recomputed without the quick-allocation condition, so any
            // line with an advance voucher number gets a locked account.
            this.AdvanceAmount = advanceAmount;
            this._currencyRates = currencyRates;

            // if it is the recovery line (i.e advance amount > 0)
            this.IsAccountReadOnly = !string.IsNullOrWhiteSpace(this.AdvanceVoucherNo);
            this._accCmpCurrRateHelper = accCmpCurrRateHelper;
        }
        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Gets the indicator amount currency before commit.
        /// </summary>
        /// <value>
        /// The indicator amount currency before commit.
        /// </value>
        public decimal? IndAmountCurrBeforeCommit { get; private set; }

        /// <summary>
        /// Gets the indicator amount base currency before commit.
        /// </summary>
        /// <value>
        /// The indicator amount base currency before commit.
        /// </value>
        public decimal? IndAmountBaseCurrBeforeCommit { get; private set; }

        /// <summary>
        /// Gets the indicator amount usd before commit.
        /// </summary>
        /// <value>
        /// The indicator amount usd before commit.
        /// </value>
        public decimal? IndAmountUsdBeforeCommit { get; private set; }

        /// <summary>
        /// Gets the indicator amount euro before commit.
        /// </summary>
        /// <value>
        /// The indicator amount euro before commit.
        /// </value>
        public decimal? IndAmountEuroBeforeCommit { get; private set; }

        /// <summary>
        /// Gets the indicator amount local before commit.
        /// </summary>
        /// <value>
        /// The indicator amount local before commit.
        /// </value>
        public decimal? IndAmountLocalBeforeCommit { get; private set; }

        /// <summary>
        /// Gets the indicator amount grp currency before commit.
        /// </summary>
        /// <value>
        /// The indicator amount grp currency before commit.
        /// </value>
        public decimal? IndAmountGrpCurrBeforeCommit { get; private set; }

        /// <summary>
        /// Gets the indicator amount currency temporary.
        /// </summary>
        /// <value>
        /// The indicator amount currency temporary.
        /// </value>
        public decimal? IndAmountCurrTemp { get; private set; }

        /// <summary>
        /// Gets the indicator amount base currency temporary.
        /// </summary>
        /// <value>
        /// The indicator amount base currency temporary.
        /// </value>
        public decimal? IndAmountBaseCurrTemp { get; private set; }

        /// <summary>
        /// Gets the indicator amount usd temporary.
        /// </summary>
        /// <value>
        /// The indicator amount usd temporary.
        /// </value>
        public decimal? IndAmountUsdTemp { get; private set; }

        /// <summary>
        /// Gets the indicator amount euro temporary.
        /// </summary>
        /// <value>
        /// The indicator amount euro temporary.
        /// </value>
        public decimal? IndAmountEuroTemp { get; private set; }

        /// <summary>
        /// Gets the indicator amount local temporary.
        /// </summary>
        /// <value>
        /// The indicator amount local temporary.
        /// </value>
        public decimal? IndAmountLocalTemp { get; private set; }

        /// <summary>
        /// Gets the indicator amount grp currency temporary.
        /// </summary>
        /// <value>
        /// The indicator amount grp currency temporary.
        /// </value>
        public decimal? IndAmountGrpCurrTemp { get; private set; }

        #region LookupControlViewModels
        /// <summary>
        /// The account lookup
        /// </summary>
        private CommonVM.Lookups.ChartDetailAccountLookupControlViewModel _accountLookup;

        /// <summary>
        /// Gets or sets the account lookup.
        /// </summary>
        /// <value>
        /// The account lookup.
        /// </value>
        public CommonVM.Lookups.ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return this._accountLookup; }
            set { Set(() => AccountLookup, ref this._accountLookup, value); }
        }

        /// <summary>
        /// The is auxiliary visible
        /// </summary>
        private bool _isAuxiliaryVisible;

        /// <summary>
        /// Gets or sets a value indicating whether [is auxiliary visible].
        /// </summary>
        /// <value>
        /// <c>true</c> if [is auxiliary visible]; otherwise, <c>false</c>.
        /// </value>
        public bool IsAuxiliaryVisible
        {
            get
            {
                return this._isAuxiliaryVisible;
            }

            set
            {
                // The flag is stored first. Each assignment of true then runs the code below, even
                // when the flag was already true, because the result of Set is ignored. The old
                // auxiliary lookup is cleaned up and a fresh one is built from the account
                // selected in AccountLookup, which therefore must already hold a selected item.
                // Assigning false leaves the existing lookup in place.
                this.Set(() => this.IsAuxiliaryVisible, ref this._isAuxiliaryVisible, value);
                if (value)
                {
                    if (this.AuxiliaryLookups != null)
                    {
                        this.AuxiliaryLookups.Cleanup();
                    }

                    // Initialize Auxiliary same as AccountLookup
                    var gl = new GeneralLedgerVoucherAccount();
                    // The detail passed to the lookup carries every stored code under both naming
                    // schemes, the same pairs used in the entity constructor. The lookup therefore
                    // finds a value whichever auxiliary set the company type uses.
                    AuxiliaryDetail auxDetails = new AuxiliaryDetail();
                    gl.AccountId = this._accountLookup.SelectedItem.AccountId;

                    auxDetails.ClaimsId = this.IndClaims;
                    auxDetails.CrewRankId = this.IndRank;
                    auxDetails.General1Id = this.IndAuxGen1;
                    auxDetails.General3Id = this.IndAuxgen3;
                    auxDetails.NationalityId = this.IndNationality;
                    auxDetails.SeasonalId = this.IndSeasonal;
                    auxDetails.VesselManagementId = this.IndAuxVessel;

                    auxDetails.Aux7Id = this.IndNationality;
                    auxDetails.Aux8Id = this.IndRank;
                    auxDetails.Aux9Id = this.AuoShortCode;
                    auxDetails.DepartmentId = this.IndAuxGen1;
                    auxDetails.EmployeeId = this.IndAuxgen2;
                    auxDetails.EntityVesselId = this.IndVessel;
                    auxDetails.GroupId = this.IndAuxVessel;
                    auxDetails.ExpenseId = this.IndSeasonal;
                    auxDetails.ProjectId = this.IndAuxgen3;
                    gl.Auxiliary = auxDetails;
                    // The lookup reports picks and clears through Auxiliary_SelectedChanged, and
                    // it takes the account's applicable auxiliaries from _accountAuxFlags.
                    this.AuxiliaryLookups = new CommonVM.AuxiliaryControls.AuxiliaryLookupsViewModel(this.CoyId, gl, this._accountAuxFlags, this.NavigationContext, this.Auxiliary_SelectedChanged, "Aux Code", true);
                    // Only a line opened for replacing account codes asks the new lookup to load
                    // its auxiliaries right away.
                    if (this._fromReplaceAccountCodes)
                    {
                        this.AuxiliaryLookups.GetAuxiliaries();
                    }
                }
            }
        }

        /// <summary>
        /// The auxiliary lookups
        /// </summary>
        private CommonVM.AuxiliaryControls.AuxiliaryLookupsViewModel _auxiliaryLookups;

        /// <summary>
        /// Gets or sets the auxiliary lookups.
        /// </summary>
        /// <value>
        /// The auxiliary lookups.
        /// </value>
        public CommonVM.AuxiliaryControls.AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get
            {
                return this._auxiliaryLookups;
            }

            set
            {
                this.Set(() => this.AuxiliaryLookups, ref this._auxiliaryLookups, value);
            }
        }

        /// <summary>
        /// The is aux count update on account change
        /// </summary>
        private bool _isAuxCountUpdateOnAccountChange;

        /// <summary>
        /// The auxiliary count
        /// </summary>
        private int _auxiliaryCount;

        /// <summary>
        /// Gets or sets the auxiliary count.
        /// </summary>
        /// <value>
        /// The auxiliary count.
        /// </value>
        public int AuxiliaryCount
        {
            get
            {
                return this._auxiliaryCount;
            }

            set
            {
                // Writes from outside an account change are ignored. Account_SelectedChanged opens
                // the setter with _isAuxCountUpdateOnAccountChange around its own update, and
                // CheckAuxCount writes the backing field directly and raises the change itself.
                // For example, assigning AuxiliaryCount = 3 anywhere else leaves the count
                // unchanged.
                if (this._isAuxCountUpdateOnAccountChange)
                {
                    this.Set(() => this.AuxiliaryCount, ref this._auxiliaryCount, value);
                }
            }
        }

        /// <summary>
        /// The account aux flags
        /// </summary>
        private ApplicableAccountAuxiliariesViewModel _accountAuxFlags;

        /// <summary>
        /// Gets or sets the account aux flags.
        /// </summary>
        /// <value>
        /// The account aux flags.
        /// </value>
        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get
            {
                return this._accountAuxFlags;
            }

            set
            {
                // The new flags are stored without a change notification of their own.
                // CheckAuxCount then recounts, may default the vessel and group codes, and sets
                // IsAuxiliaryVisible. A null value silently resets the count to zero and leaves
                // visibility as it was.
                this._accountAuxFlags = value;
                this.CheckAuxCount();
            }
        }

        /// <summary>
        /// Written by the account, detail-text and line-company rules as they run. Those rules only
        /// OR into the flag, so once any of them finds a missing value it stays true for the life
        /// of this view model.
        /// </summary>
        public bool IsNonAuxMandatoryDetailsMissing { get; private set; }

        /// <summary>
        /// Every per-field auxiliary rule recomputes this flag from CheckAuxiliaryAccount. Unlike
        /// the non-auxiliary flag, it returns to false once all required auxiliaries are filled.
        /// </summary>
        public bool IsAuxMandatoryDetailsMissing { get; private set; }

        /// <summary>
        /// Gets or sets the Cust Shortcode for vessel.
        /// </summary>
        /// <value>
        /// The vessel code.
        /// </value>
        public string CustomerId { get; set; }

        /// <summary>
        /// Gets a value indicating whether the line has recovery lines.
        /// </summary>
        public bool IsRecovery
        {
            get
            {
                // A null IndHasRecoveryLines counts as false. AfterIndHasRecoveryLinesChanged
                // raises the change notification for this derived property.
                return this.IndHasRecoveryLines.HasValue && this.IndHasRecoveryLines.Value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the account is read only.
        /// </summary>
        public bool IsAccountReadOnly
        {
            get
            {
                return this._isAccountReadOnly;
            }

            set
            {
                this.Set(() => this.IsAccountReadOnly, ref this._isAccountReadOnly, value);
            }
        }

        /// <summary>
        /// Gets or sets the vessel lookup control.
        /// </summary>
        public CommonVM.Lookups.VesselLookupControlViewModel VesselLookupControl
        {
            get
            {
                return this._vesselLookupControl;
            }

            set
            {
                this.Set(() => this.VesselLookupControl, ref this._vesselLookupControl, value);
            }
        }
        #endregion LookupControlViewModels
        #endregion Public Properties

        #region Private Member Variable

        /// <summary>
        /// Chart header id that filters the account lookup; it is also sent with a preselected
        /// account.
        /// </summary>
        private readonly string _accountingCompanyChhId;

        /// <summary>
        /// Company base currency. It filters the account lookup and is the base target in currency
        /// conversions.
        /// </summary>
        private readonly string _accountingCompanyBaseCurrency;

        /// <summary>
        /// Company local currency. When it is blank, the non-zero conversion paths leave
        /// IndAmountLocal as it was.
        /// </summary>
        private readonly string _accountingCompanyLocalCurrency;

        /// <summary>
        /// Receives old and new amounts after each conversion. Cleanup sets it to null, and both
        /// call sites check for null.
        /// </summary>
        private Action<CurrencyValues> _onDetailAmountChanged;

        /// <summary>
        /// Rates keyed by currency code. The arithmetic reads each rate as units of that currency
        /// per one USD. While this is null, CalculateCurrencyConversions neither changes nor
        /// reports anything.
        /// </summary>
        private Dictionary<string, float?> _currencyRates;

        /// <summary>
        /// True only while BindLookControls preselects the stored account, so that
        /// Account_SelectedChanged keeps the line's auxiliary codes instead of clearing them.
        /// </summary>
        private bool _isManuallyAccountSelectionChanged;

        /// <summary>
        /// Selects between the vessel set of auxiliaries and the other set in checking, rule
        /// registration and rule removal.
        /// </summary>
        private AccountingCompanyType _coyType;

        private bool _isAccountReadOnly;

        /// <summary>
        /// Set only by the new-line constructor. It waives the detail-text rule and makes each new
        /// auxiliary lookup load its auxiliaries at once.
        /// </summary>
        private bool _fromReplaceAccountCodes;

        /// <summary>
        /// Called after account and auxiliary changes so the creator can refresh its commands.
        /// Cleanup sets it to null.
        /// </summary>
        private Action _raiseCommandChanges;

        /// <summary>
        /// Created by BindLookControls only for multi-invoice non-PO lines, and stays null
        /// otherwise.
        /// </summary>
        private CommonVM.Lookups.VesselLookupControlViewModel _vesselLookupControl;

        /// <summary>
        /// Turns on the line-company rule and the vessel lookup.
        /// </summary>
        private bool _isMultiInvoiceNonPo;

        /// <summary>
        /// Optional company-level rate source. Only the USD-group conversion path consults it, and
        /// there it is preferred for each currency pair it has a rate for.
        /// </summary>
        private AccCompanyCurrencyRateHelper _accCmpCurrRateHelper;
        #endregion Private Member Variable

        /// <summary>
        /// Registers the standing rules; AfterInitialized calls this. Account and detail text are
        /// required. The rule on AuxiliaryCount checks the whole auxiliary set at once and returns
        /// one message, while AddAuxiliaryValidationRules adds the per-field messages.
        /// </summary>
        private void AddValidationRules()
        {
            this.AddPropertyValidation(() => this.AccId, () =>
            {
                this.IsNonAuxMandatoryDetailsMissing = this.IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(this.AccId);
                return string.IsNullOrWhiteSpace(this.AccId) ? "Account is missing." : null;
            });

            this.AddPropertyValidation(() => this.IndText1, () =>
            {
                // A blank text counts as missing only on lines that are not replacing account
                // codes. For example, blank text with _fromReplaceAccountCodes true gives no error
                // and leaves the flag untouched.
                this.IsNonAuxMandatoryDetailsMissing = this.IsNonAuxMandatoryDetailsMissing || (string.IsNullOrWhiteSpace(this.IndText1) && !this._fromReplaceAccountCodes);
                return !string.IsNullOrWhiteSpace(this.IndText1) || (this._fromReplaceAccountCodes) ? null : "Invoice detail text is missing.";
            });

            this.AddPropertyValidation(() => this.AuxiliaryCount, () =>
            {
                // With no applicable auxiliaries the rule passes without calling
                // CheckAuxiliaryAccount, so the auxiliary lookup is not needed then.
                if (this.AuxiliaryCount > 0)
                {
                    if (!this.CheckAuxiliaryAccount())
                    {
                        return "Mandatory aux fields are missing at detail level.";
                    }
                }

                return null;
            });
        }

        /// <summary>
        /// Adds the company-id rule only for multi-invoice non-PO lines; other lines never validate
        /// IndLineCoyId. Both main constructors call this after setting _isMultiInvoiceNonPo,
        /// because the check reads that field.
        /// </summary>
        private void IndLineCoyIdValidation()
        {
            if (this._isMultiInvoiceNonPo)
            {
                this.AddPropertyValidation(() => this.IndLineCoyId, () =>
                {
                    this.IsNonAuxMandatoryDetailsMissing = this.IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(this.IndLineCoyId);
                    return string.IsNullOrWhiteSpace(this.IndLineCoyId) ? "Coy id is missing." : null;
                });
            }
        }

        /// <summary>
        /// Returns false at the first required auxiliary whose stored code is empty, and true
        /// otherwise. Vessel companies test nine requirement flags and other companies seven. One
        /// stored field can serve two auxiliaries: IndNationality is Aux7 for vessels and
        /// Nationality elsewhere, IndRank is Aux8 or Rank, IndAuxGen1 is Department or General1,
        /// IndAuxgen3 is Project or General3, and IndAuxVessel is Group or Vessel. It reads
        /// _auxiliaryLookups for the requirement flags.
        /// </summary>
        private bool CheckAuxiliaryAccount()
        {
            if (this._coyType == CommonEnums.AccountingCompanyType.Vessel)
            {
                if (this._auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(this.IndNationality))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(this.IndRank))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(this.AuoShortCode))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(this.IndAuxGen1))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(this.IndAuxgen2))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(this.IndVessel))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(this.IndSeasonal))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(this.IndAuxVessel))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(this.IndAuxgen3))
                {
                    return false;
                }
            }
            else
            {
                if (this._auxiliaryLookups.IsAuxiliaryInsuranceClaimRequired && string.IsNullOrEmpty(this.IndClaims))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(this.IndSeasonal))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryNationalityRequired && string.IsNullOrEmpty(this.IndNationality))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryRankRequired && string.IsNullOrEmpty(this.IndRank))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryVesselRequired && string.IsNullOrEmpty(this.IndAuxVessel))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryGeneral1Required && string.IsNullOrEmpty(this.IndAuxGen1))
                {
                    return false;
                }

                if (this._auxiliaryLookups.IsAuxiliaryGeneral3Required && string.IsNullOrEmpty(this.IndAuxgen3))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds one rule per auxiliary field of the company type. Each rule returns the lookup's
        /// message for its own field, and only when that field is required and empty. For example,
        /// on a vessel line where only Department is required and IndAuxGen1 is empty, just
        /// IndAuxGen1 shows an error and every other rule returns null.
        /// </summary>
        private void AddAuxiliaryValidationRules()
        {
            if (this._coyType == CommonEnums.AccountingCompanyType.Vessel)
            {
                this.AddPropertyValidation(() => this.IndVessel, () =>
                {
                    // The flag reflects whether any required auxiliary is currently missing, and
                    // each rule returns an error only for its own field.
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(this.IndVessel)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.EntityVessel) : null;
                });

                this.AddPropertyValidation(() => this.IndAuxGen1, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(this.IndAuxGen1)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Department) : null;
                });

                this.AddPropertyValidation(() => this.IndAuxgen2, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(this.IndAuxgen2)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Employee) : null;
                });

                this.AddPropertyValidation(() => this.IndAuxgen3, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(this.IndAuxgen3)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Project) : null;
                });

                this.AddPropertyValidation(() => this.IndAuxVessel, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(this.IndAuxVessel)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Group) : null;
                });

                this.AddPropertyValidation(() => this.IndSeasonal, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(this.IndSeasonal)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Expense) : null;
                });

                this.AddPropertyValidation(() => this.IndNationality, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(this.IndNationality)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Aux7) : null;
                });

                this.AddPropertyValidation(() => this.IndRank, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(this.IndRank)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Aux8) : null;
                });

                this.AddPropertyValidation(() => this.AuoShortCode, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(this.AuoShortCode)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Aux9) : null;
                });
            }
            else
            {
                // Non-vessel companies get no rules on IndVessel, IndAuxgen2 or AuoShortCode, and
                // only they get one on IndClaims. This matches the non-vessel branch of
                // CheckAuxiliaryAccount.
                this.AddPropertyValidation(() => this.IndClaims, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryInsuranceClaimRequired && string.IsNullOrEmpty(this.IndClaims)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.InsuranceClaim) : null;
                });

                this.AddPropertyValidation(() => this.IndAuxVessel, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryVesselRequired && string.IsNullOrEmpty(this.IndAuxVessel)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Vessel) : null;
                });

                this.AddPropertyValidation(() => this.IndAuxGen1, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryGeneral1Required && string.IsNullOrEmpty(this.IndAuxGen1)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.General1) : null;
                });

                this.AddPropertyValidation(() => this.IndAuxgen3, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryGeneral3Required && string.IsNullOrEmpty(this.IndAuxgen3)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.General3) : null;
                });

                this.AddPropertyValidation(() => this.IndNationality, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryNationalityRequired && string.IsNullOrEmpty(this.IndNationality)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Nationality) : null;
                });

                this.AddPropertyValidation(() => this.IndRank, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliaryRankRequired && string.IsNullOrEmpty(this.IndRank)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Rank) : null;
                });

                this.AddPropertyValidation(() => this.IndSeasonal, () =>
                {
                    this.IsAuxMandatoryDetailsMissing = !this.CheckAuxiliaryAccount();
                    return (this._auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(this.IndSeasonal)) ? this._auxiliaryLookups.GetValidationError(CommonEnums.Auxiliary.Seasonal) : null;
                });
            }
        }

        /// <summary>
        /// Removes the rules from exactly the properties that AddAuxiliaryValidationRules uses for
        /// the current company type. Callers run it before re-adding, so rules built for a previous
        /// account's flags do not remain.
        /// </summary>
        private void RemoveAuxiliaryValidationRules()
        {
            if (this._coyType == CommonEnums.AccountingCompanyType.Vessel)
            {
                this.RemovePropertyValidation(() => this.IndVessel);
                this.RemovePropertyValidation(() => this.IndAuxGen1);
                this.RemovePropertyValidation(() => this.IndAuxgen2);
                this.RemovePropertyValidation(() => this.IndAuxgen3);
                this.RemovePropertyValidation(() => this.IndAuxVessel);
                this.RemovePropertyValidation(() => this.IndSeasonal);
                this.RemovePropertyValidation(() => this.IndNationality);
                this.RemovePropertyValidation(() => this.IndRank);
                this.RemovePropertyValidation(() => this.AuoShortCode);
            }
            else
            {
                this.RemovePropertyValidation(() => this.IndClaims);
                this.RemovePropertyValidation(() => this.IndAuxVessel);
                this.RemovePropertyValidation(() => this.IndAuxGen1);
                this.RemovePropertyValidation(() => this.IndAuxgen3);
                this.RemovePropertyValidation(() => this.IndNationality);
                this.RemovePropertyValidation(() => this.IndRank);
                this.RemovePropertyValidation(() => this.IndSeasonal);
            }
        }

        /// <summary>
        /// Creates the account lookup and sends its selection changes to Account_SelectedChanged.
        /// The filter limits it to the company's chart and base currency, to active posting
        /// accounts, and excludes paying accounts.
        /// </summary>
        private void BindLookControls()
        {
            this.AccountLookup = new CommonVM.Lookups.ChartDetailAccountLookupControlViewModel(this.NavigationContext, this.Account_SelectedChanged, "EDIT");
            // Control accounts are restricted only when the Invoicing security key exists and its
            // Permission is false. A missing key leaves them unrestricted.
            this.AccountLookup.Filter = new ChartAccountDetailRequest()
            {
                ChartHeaderId = this._accountingCompanyChhId,
                ChdPosting = EnumsHelper.GetKeyValue(AccountType.Active),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
                BaseCurrencyId = this._accountingCompanyBaseCurrency,
                RestrictControlAccounts = this.VMService.ModuleService.GetSecurityKey("Invoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") == null ? false : !this.VMService.ModuleService.GetSecurityKey("Invoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission
            };

            // A stored account becomes the lookup's selection with
            // _isManuallyAccountSelectionChanged raised around the assignment. If the lookup
            // reports this selection through Account_SelectedChanged, the line's auxiliary codes
            // are kept.
            if (this.AccId != null)
            {
                this._isManuallyAccountSelectionChanged = true;
                this.AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse() { AccountId = this.AccId, ChartHeaderId = this._accountingCompanyChhId }, this.NavigationContext);
                this._isManuallyAccountSelectionChanged = false;
            }

            // Multi-invoice non-PO lines also get a vessel lookup. A stored IndLineCoyId becomes
            // its initial selection, wrapped as a vessel record that carries only the company id,
            // and picks go to VesselLookupControl_SelectedItemChanged.
            if (this._isMultiInvoiceNonPo)
            {
                CommonViewModel.BaseScrollItem<VesselLookupWrapper> selectedVessel = null;
                if (!string.IsNullOrWhiteSpace(this.IndLineCoyId))
                {
                    selectedVessel = new CommonViewModel.BaseScrollItem<VesselLookupWrapper>()
                    {
                        Entity = new VesselLookupWrapper(new ContractsCommon.ManagementVesselDetail()
                        {
                            AccountingCompanyId = this.IndLineCoyId
                        })
                    };
                }

                this.VesselLookupControl = new CommonVM.Lookups.VesselLookupControlViewModel(this.NavigationContext, this.VesselLookupControl_SelectedItemChanged, false, false, false, true, selectedVessel);
            }
        }

        /// <summary>
        /// Accounts the selected changed.
        /// </summary>
        /// <param name="chartDetail">The chart detail.</param>
        private void Account_SelectedChanged(CommonLookup.ChartAccountDetailResponseViewModel chartDetail)
        {
            // && binds tighter than ||. The cached AccountMaster is therefore dropped when the
            // selection is cleared, or when a different account is picked while one is cached.
            // Picking the same account again keeps it, and the fetch below is then skipped.
            if (this.AccountMaster != null && chartDetail != null && chartDetail.AccountId != this.AccountMaster.AccId ||
                chartDetail == null)
            {
                this.AccountMaster = null;
            }

            // A user pick clears every auxiliary code, so no code chosen for the previous account
            // stays on the line. The programmatic preselection in BindLookControls keeps the
            // codes.
            if (!this._isManuallyAccountSelectionChanged)
            {
                this.ClearAuxValues();
            }

            // Opens the AuxiliaryCount setter for this handler only, so that clearing the
            // selection can reset the count to zero.
            this._isAuxCountUpdateOnAccountChange = true;
            if (chartDetail != null)
            {
                // The picked account id becomes AccId, which the standing account rule validates.
                this.AccId = chartDetail.AccountId;

                if (this.AccountMaster == null)
                {
                    // The fetch is started but not awaited. This handler returns and raises
                    // command changes before the flags arrive. The count and visibility are
                    // updated later through the AccountAuxFlags setter, which writes the count
                    // field directly and does not need the open setter.
                    Task task = this.GetAccountAuxiliaryFlag(chartDetail);
                }
            }
            else
            {
                // With no selection, the account and the count are cleared. Visibility and the
                // existing auxiliary lookup are not touched here.
                this.AccId = null;
                this.AuxiliaryCount = 0;
            }

            // The setter is closed again right away, so any later count change comes through
            // CheckAuxCount.
            this._isAuxCountUpdateOnAccountChange = false;

            if (this._raiseCommandChanges != null)
            {
                this._raiseCommandChanges();
            }
        }

        /// <summary>
        /// Handles a pick in the vessel lookup. A vessel is accepted into IndLineCoyId only when
        /// its company has an inter-company account. Otherwise the user is alerted with the company
        /// id, and both the line's company id and the lookup selection are cleared. A cleared
        /// selection, or one without a company id, just clears IndLineCoyId.
        /// </summary>
        private async void VesselLookupControl_SelectedItemChanged(CommonViewModel.BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            if (selectedVessel != null && selectedVessel.Entity != null && !string.IsNullOrWhiteSpace(selectedVessel.Entity.AccountingCompanyId))
            {
                EvraTo.Framework.Common.Model.Finance.AccCompanyAutoAccountResponse result = null;

                // The current cancellation token is released and a new one created for this
                // request.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();

                // The busy indicator is removed in finally, so it is undone when the request
                // completes, is cancelled or throws.
                this.AddIsBusy();
                try
                {
                    // The auto-account details for the picked vessel's company decide whether it
                    // can be used as the line company.
                    result = await this.VMService.DataService.SSFinanceAPI.GetAccCompanyAutoAccountDetail(selectedVessel.Entity.AccountingCompanyId, token);
                }
                catch (OperationCanceledException)
                {
                    // ignore
                }
                finally
                {
                    this.RemoveIsBusy();
                }

                if (result != null && !string.IsNullOrWhiteSpace(result.InterCompanyAccount))
                {
                    this.IndLineCoyId = selectedVessel.Entity.AccountingCompanyId;
                }
                else
                {
                    // Alert the user if the Inter Company Account is not registered for the selected Vessel
                    // Also mention the Missing Vessel Code in the Message so that the Accountant can take a look at the same!
                    this.VMService.DialogService.AlertOnUI(MessageType.Exclamation, string.Format("Inter company account code does not exists for {0}.", selectedVessel.Entity.AccountingCompanyId));
                    this.IndLineCoyId = null;
                    this.VesselLookupControl.SelectedItem = null;
                }
            }
            else
            {
                this.IndLineCoyId = null;
            }
        }

        /// <summary>
        /// Clears the aux values.
        /// </summary>
        private void ClearAuxValues()
        {
            // Empties all ten stored auxiliary codes, covering both the vessel set and the
            // non-vessel set.
            this.IndAuxVessel = null;
            this.IndAuxGen1 = null;
            this.IndAuxgen3 = null;
            this.IndNationality = null;
            this.IndRank = null;
            this.IndSeasonal = null;
            this.IndClaims = null;
            this.IndAuxgen2 = null;
            this.IndVessel = null;
            this.AuoShortCode = null;
        }

        /// <summary>
        /// Auxiliaries the selected changed.
        /// </summary>
        /// <param name="auxType">Type of the aux.</param>
        /// <param name="auxSelected">The aux selected.</param>
        private void Auxiliary_SelectedChanged(CommonEnums.Auxiliary auxType, DataLookupModels.AuxiliaryListLookupWrapper auxSelected)
        {
            // On a pick, the target field comes from the wrapper's AuxType, not from the auxType
            // argument. The code is copied both to the line property and to the lookup's own
            // AuxiliaryDetail, so the two stay in step. Nationality and Rank store the entity's
            // Identifier, and every other type stores its ShortCode. Paired types write the same
            // property; for example, both Aux7 and Nationality set IndNationality, from different
            // source fields.
            if (auxSelected != null)
            {
                switch (auxSelected.AuxType)
                {
                    case Auxiliary.InsuranceClaim:
                        this.IndClaims = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.ClaimsId = this.IndClaims;
                        break;
                    case Auxiliary.General1:
                        this.IndAuxGen1 = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.General1Id = this.IndAuxGen1;
                        break;
                    case Auxiliary.General3:
                        this.IndAuxgen3 = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.General3Id = this.IndAuxgen3;
                        break;
                    case Auxiliary.Nationality:
                        this.IndNationality = auxSelected.Entity.Identifier;
                        this.AuxiliaryLookups.Entity.Auxiliary.NationalityId = this.IndNationality;
                        break;
                    case Auxiliary.Rank:
                        this.IndRank = auxSelected.Entity.Identifier;
                        this.AuxiliaryLookups.Entity.Auxiliary.CrewRankId = this.IndRank;
                        break;
                    case Auxiliary.Seasonal:
                        this.IndSeasonal = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.SeasonalId = this.IndSeasonal;
                        break;
                    case Auxiliary.Vessel:
                        this.IndAuxVessel = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.VesselManagementId = this.IndAuxVessel;
                        break;
                    case Auxiliary.Department:
                        this.IndAuxGen1 = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.DepartmentId = this.IndAuxGen1;
                        break;
                    case Auxiliary.Employee:
                        this.IndAuxgen2 = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.EmployeeId = this.IndAuxgen2;
                        break;
                    case Auxiliary.Project:
                        this.IndAuxgen3 = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.ProjectId = this.IndAuxgen3;
                        break;
                    case Auxiliary.Group:
                        this.IndAuxVessel = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.GroupId = this.IndAuxVessel;
                        break;
                    case Auxiliary.Expense:
                        this.IndSeasonal = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.ExpenseId = this.IndSeasonal;
                        break;
                    case Auxiliary.Aux7:
                        this.IndNationality = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.Aux7Id = this.IndNationality;
                        break;
                    case Auxiliary.Aux8:
                        this.IndRank = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.Aux8Id = this.IndRank;
                        break;
                    case Auxiliary.Aux9:
                        this.AuoShortCode = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.Aux9Id = this.AuoShortCode;
                        break;
                    case Auxiliary.EntityVessel:
                        this.IndVessel = auxSelected.Entity.ShortCode;
                        this.AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = this.IndVessel;
                        break;
                }
            }
            else
            {
                // A cleared pick carries no wrapper, so the auxType argument says which field to
                // empty, both on the line and in the lookup's detail.
                switch (auxType)
                {
                    case Auxiliary.InsuranceClaim:
                        this.IndClaims = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.ClaimsId = null;
                        break;
                    case Auxiliary.General1:
                        this.IndAuxGen1 = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.General1Id = null;
                        break;
                    case Auxiliary.General3:
                        this.IndAuxgen3 = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.General3Id = null;
                        break;
                    case Auxiliary.Nationality:
                        this.IndNationality = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.NationalityId = null;
                        break;
                    case Auxiliary.Rank:
                        this.IndRank = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.CrewRankId = null;
                        break;
                    case Auxiliary.Seasonal:
                        this.IndSeasonal = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.SeasonalId = null;
                        break;
                    case Auxiliary.Vessel:
                        this.IndAuxVessel = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.VesselManagementId = null;
                        break;
                    case Auxiliary.Department:
                        this.IndAuxGen1 = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.DepartmentId = null;
                        break;
                    case Auxiliary.Employee:
                        this.IndAuxgen2 = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.EmployeeId = null;
                        break;
                    case Auxiliary.Project:
                        this.IndAuxgen3 = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.ProjectId = null;
                        break;
                    case Auxiliary.Group:
                        this.IndAuxVessel = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.GroupId = null;
                        break;
                    case Auxiliary.Expense:
                        this.IndSeasonal = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.ExpenseId = null;
                        break;
                    case Auxiliary.Aux7:
                        this.IndNationality = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.Aux7Id = null;
                        break;
                    case Auxiliary.Aux8:
                        this.IndRank = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.Aux8Id = null;
                        break;
                    case Auxiliary.Aux9:
                        this.AuoShortCode = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.Aux9Id = null;
                        break;
                    case Auxiliary.EntityVessel:
                        this.IndVessel = null;
                        this.AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = null;
                        break;
                }
            }

            // Command availability is refreshed after every pick or clear.
            if (this._raiseCommandChanges != null)
            {
                this._raiseCommandChanges();
            }
        }

        /// <summary>
        /// Get Account Auxiliary flag
        /// </summary>
        /// <param name="chartdetail">The chart detail.</param>
        /// <returns>The task.</returns>
        private async Task GetAccountAuxiliaryFlag(CommonLookup.ChartAccountDetailResponseViewModel chartdetail)
        {
            // Asks the accounts service which auxiliaries apply to the picked account in this
            // company, then stores them and rebuilds the cached AccountMaster and the per-field
            // rules. Cancellation is caught and ignored, which leaves the previous flags and rules
            // in place.
            var cancelToken = this.CreateCurrentCancelationToken();

            this.AddIsBusy();
            try
            {
                AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();
                auxRequest.AccountId = chartdetail.AccountId;
                auxRequest.AccountingCompanyId = this.CoyId;
                // A line with a recharge code also sends that code as the customer company,
                // together with CustomerId as the customer's accounting company.
                if (!string.IsNullOrWhiteSpace(this.Entity.IndRechargeCode))
                {
                    auxRequest.CustomerCompanyId = this.Entity.IndRechargeCode;
                    auxRequest.CustomerAccountingCompanyId = this.CustomerId;
                }

                ApplicableAccountAuxiliaries accountAuxFlagsEntity = await this.VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, cancelToken);
                // Assigning the flags runs CheckAuxCount. It recounts, may default IndVessel and
                // IndAuxVessel, and builds a new auxiliary lookup when any auxiliary applies.
                this.AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(accountAuxFlagsEntity, this.NavigationContext, false);
                this.Entity.AccountMaster = null;

                this.Entity.AccountMaster = new AccountMasterEntityDetail()
                {
                    AccId = chartdetail.AccountId,
                };

                // The rebuilt AccountMaster holds a single chart-detail row with this account's
                // flags stored as bytes: a true flag becomes 1 and false becomes 0.
                this.Entity.AccountMaster.ChartDetails.Add(new ChartDetDetail()
                {
                    AccId = chartdetail.AccountId,
                    ChhId = chartdetail.ChartHeaderId,
                    ChdAuxClaims = Convert.ToByte(this.AccountAuxFlags.AuxClaims),
                    ChdAuxGen1 = Convert.ToByte(this.AccountAuxFlags.AuxGeneral1),
                    ChdAuxgen3 = Convert.ToByte(this.AccountAuxFlags.AuxGeneral3),
                    ChdAuxNationality = Convert.ToByte(this.AccountAuxFlags.AuxNationality),
                    ChdAuxRank = Convert.ToByte(this.AccountAuxFlags.AuxRank),
                    ChdAuxSeasonal = Convert.ToByte(this.AccountAuxFlags.AuxSeasonal),
                    ChdAuxVessel = Convert.ToByte(this.AccountAuxFlags.AuxVessel),
                    ChdAux = Convert.ToByte(this.AccountAuxFlags.Aux9),
                    ChdVesSubAcc = Convert.ToByte(this.AccountAuxFlags.Vessel),
                    ChdAuxgen2 = Convert.ToByte(this.AccountAuxFlags.Employee)
                });

                // The rules are rebuilt against the freshly counted auxiliaries, which drops any
                // rules left from the previous account.
                this.RemoveAuxiliaryValidationRules();
                if (this.AuxiliaryCount > 0)
                {
                    this.AddAuxiliaryValidationRules();
                }
            }
            catch (OperationCanceledException)
            {
                //// ignore
            }
            finally
            {
                // Busy state is removed in finally, whether the fetch succeeded, was cancelled or
                // threw.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Checks the aux count.
        /// </summary>
        public void CheckAuxCount()
        {
            // Counts the applicable auxiliaries by testing sixteen flags against true, so a null
            // flag counts as not applicable. For example, Vessel, Group and AuxClaims set to true
            // give a count of 3. The field is written directly because the AuxiliaryCount setter
            // ignores writes outside an account change. The count is reset even when
            // AccountAuxFlags is null, but the change notification and IsAuxiliaryVisible are set
            // only when flags exist.
            this._auxiliaryCount = 0;
            if (this.AccountAuxFlags != null)
            {
                if (this.AccountAuxFlags.Vessel == true)
                {
                    // An applicable vessel auxiliary is filled from the flags' VesselId only when
                    // the line has no vessel code yet.
                    if (string.IsNullOrEmpty(this.IndVessel))
                    {
                        this.IndVessel = this.AccountAuxFlags.VesselId;
                    }

                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.Department == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.Employee == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.Project == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.Group == true)
                {
                    // In the same way, an applicable group auxiliary is filled into IndAuxVessel
                    // from AuxGroupId only when that field is empty.
                    if (string.IsNullOrEmpty(this.IndAuxVessel))
                    {
                        this.IndAuxVessel = this.AccountAuxFlags.AuxGroupId;
                    }

                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.Expense == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.Aux7 == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.Aux8 == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.Aux9 == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.AuxClaims == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.AuxSeasonal == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.AuxNationality == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.AuxRank == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.AuxGeneral1 == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.AuxGeneral3 == true)
                {
                    this._auxiliaryCount++;
                }

                if (this.AccountAuxFlags.AuxVessel == true)
                {
                    this._auxiliaryCount++;
                }

                this.RaisePropertyChanged(() => this.AuxiliaryCount);
                // A count above zero sets IsAuxiliaryVisible to true, which rebuilds the auxiliary
                // lookup each time. A count of zero hides it but keeps the old lookup object.
                this.IsAuxiliaryVisible = this.AuxiliaryCount > 0;
            }
        }

        /// <summary>
        /// Called when [commit].
        /// </summary>
        public void OnCommit()
        {
            // Makes the current amounts the new before-commit snapshot.
            this.IndAmountCurrBeforeCommit = this.IndAmountCurr;
            this.IndAmountBaseCurrBeforeCommit = this.IndAmountBase;
            this.IndAmountUsdBeforeCommit = this.IndAmountUsd;
            this.IndAmountEuroBeforeCommit = this.IndAmountEuro;
            this.IndAmountLocalBeforeCommit = this.IndAmountLocal;
            this.IndAmountGrpCurrBeforeCommit = this.IndAmountGrpCurr;

            if (this.AuxiliaryLookups != null)
            {
                // The auxiliary detail is cloned only when a lookup has been built. Lines whose
                // account applies no auxiliaries skip this step.
                this.AuxiliaryLookups.CloneAuxiliary();
            }
        }

        public void SetCurrencyRates(Dictionary<string, float?> refreshedRates)
        {
            // Nothing is recalculated here. The amounts change only at the next IndAmountCurr
            // change or the next call to CustomTriggerIndAmountCurrChanged.
            this._currencyRates = refreshedRates;
        }

        /// <summary>
        /// Calculates the currency conversions.
        /// </summary>
        /// <param name="accountingCompanyBaseCurrency">Base currency of the accounting company</param>
        /// <param name="accountingCompanyLocalCurrency">Local currency of the accounting company</param>
        private void CalculateCurrencyConversions(string accountingCompanyBaseCurrency, string accountingCompanyLocalCurrency)
        {
            // Derives every other amount from IndAmountCurr and CurId, rounding each to two
            // places, and then reports old and new values to _onDetailAmountChanged. Each currency
            // looked up must be a key of _currencyRates, because the dictionary indexer is used
            // directly and throws for a missing key.
            if (this._currencyRates != null)
            {
                // If the invoice currency amount is missing, force it to 0
                if (this.IndAmountCurr == null)
                {
                    // A null amount is written as 0.00 straight onto the entity, not through the
                    // IndAmountCurr setter.
                    this.Entity.IndAmountCurr = 0.00M;
                }

                // A zero amount, a blank line currency or a blank base currency sets all five
                // derived amounts to 0. The callback below still reports the change.
                if (this.IndAmountCurr == 0 || string.IsNullOrWhiteSpace(this.CurId) || string.IsNullOrWhiteSpace(accountingCompanyBaseCurrency))
                {
                    this.IndAmountUsd = 0;
                    this.IndAmountEuro = 0;
                    this.IndAmountLocal = 0;
                    this.IndAmountBase = 0;
                    this.IndAmountGrpCurr = 0;
                }
                else
                {
                    // The USD and EUR codes come from the currency constants. They are used both
                    // for comparisons and as dictionary keys below.
                    string usdCurrency = EnumsHelper.GetKeyValue(CurrencyConstants.USD);
                    string eurCurrency = EnumsHelper.GetKeyValue(CurrencyConstants.EUR);

                    // A null rate for the line currency skips every conversion and leaves the
                    // derived amounts as they were. The callback still reports them.
                    if (this._currencyRates[this.CurId] != null)
                    {
                        // The group currency falls back to USD when the global settings or their
                        // group currency are missing. Comparisons against the group currency
                        // ignore case through ToUpper; those against the base and local currencies
                        // are exact.
                        string groupCurrency = this.VMService.ModuleService.GlobalSettings != null && !string.IsNullOrWhiteSpace(this.VMService.ModuleService.GlobalSettings.GroupCurrency) ? this.VMService.ModuleService.GlobalSettings.GroupCurrency : usdCurrency;

                        // USD-group path. USD is the amount divided by the line currency's rate,
                        // and other currencies are the USD amount times their own rate. For
                        // example, 150.00 at a line rate of 1.5 gives 100.00 USD, and an EUR rate
                        // of 0.9 then gives 90.00 EUR.
                        if (groupCurrency.ToUpper() == usdCurrency.ToUpper())
                        {
                            // Calculate Usd Amount when group currency is USD - start
                            decimal? usdCurrencyAmount = this.IndAmountCurr / decimal.Parse(this._currencyRates[this.CurId].ToString(), System.Globalization.NumberStyles.Float);
                            // usdCurrencyAmount always comes from the dictionary, rounded to two
                            // places. It is the starting point for EUR, local and base whenever
                            // the company helper is applicable but has no rate for that pair.
                            usdCurrencyAmount = decimal.Round(usdCurrencyAmount.Value, 2);
                            // The company helper is preferred for USD when it exists, is
                            // applicable and has a rate for the current date. It converts the
                            // invoice amount directly, rounded to two places.
                            if (this._accCmpCurrRateHelper != null && this._accCmpCurrRateHelper.IsAccCompanyRateApplicable && this._accCmpCurrRateHelper.CheckIfRateAvailable(this.CurId, usdCurrency, DateTime.Now))
                            {
                                this.IndAmountUsd = this._accCmpCurrRateHelper.ConvertAmountInToCurrency(this.CurId, usdCurrency, DateTime.Now, this.IndAmountCurr, 2);
                            }
                            else
                            {
                                // Dictionary fallback for USD: the amount divided by the line rate
                                // and rounded, which equals usdCurrencyAmount.
                                this.IndAmountUsd = this.IndAmountCurr / decimal.Parse(this._currencyRates[this.CurId].ToString(), System.Globalization.NumberStyles.Float);
                                this.IndAmountUsd = decimal.Round(this.IndAmountUsd.Value, 2);
                            }
                            // Calculate Usd Amount when group currency is USD - end
                            this.IndAmountGrpCurr = this.IndAmountUsd;

                            // With an applicable helper, a missing EUR pair falls back to
                            // usdCurrencyAmount. Without one, EUR is built from IndAmountUsd,
                            // which in that case already equals usdCurrencyAmount.
                            if (this._accCmpCurrRateHelper != null && this._accCmpCurrRateHelper.IsAccCompanyRateApplicable)
                            {
                                if (this._accCmpCurrRateHelper.CheckIfRateAvailable(this.CurId, eurCurrency, DateTime.Now))
                                {
                                    this.IndAmountEuro = this._accCmpCurrRateHelper.ConvertAmountInToCurrency(this.CurId, eurCurrency, DateTime.Now, this.IndAmountCurr, 2);
                                }
                                else
                                {
                                    this.IndAmountEuro = usdCurrencyAmount * decimal.Parse(this._currencyRates[eurCurrency].ToString(), System.Globalization.NumberStyles.Float);
                                    this.IndAmountEuro = decimal.Round(this.IndAmountEuro.Value, 2);
                                }
                            }
                            else
                            {
                                this.IndAmountEuro = this.IndAmountUsd * decimal.Parse(this._currencyRates[eurCurrency].ToString(), System.Globalization.NumberStyles.Float);
                                this.IndAmountEuro = decimal.Round(this.IndAmountEuro.Value, 2);
                            }

                            // The local amount reuses an already computed value when the local
                            // currency is USD, EUR or the line currency. Otherwise it converts in
                            // the same order as EUR: helper rate first, then the dictionary.
                            if (!string.IsNullOrWhiteSpace(accountingCompanyLocalCurrency))
                            {
                                if (accountingCompanyLocalCurrency == usdCurrency)
                                {
                                    this.IndAmountLocal = this.IndAmountUsd;
                                }
                                else if (accountingCompanyLocalCurrency == eurCurrency)
                                {
                                    this.IndAmountLocal = this.IndAmountEuro;
                                }
                                else if (accountingCompanyLocalCurrency == this.CurId)
                                {
                                    // When the local currency is the line currency, the local
                                    // amount is simply the invoice amount rounded.
                                    this.IndAmountLocal = decimal.Round(this.IndAmountCurr.Value, 2);
                                }
                                else
                                {
                                    if (this._accCmpCurrRateHelper != null && this._accCmpCurrRateHelper.IsAccCompanyRateApplicable)
                                    {
                                        if (this._accCmpCurrRateHelper.CheckIfRateAvailable(this.CurId, accountingCompanyLocalCurrency, DateTime.Now))
                                        {
                                            this.IndAmountLocal = this._accCmpCurrRateHelper.ConvertAmountInToCurrency(this.CurId, accountingCompanyLocalCurrency, DateTime.Now, this.IndAmountCurr, 2);
                                        }
                                        else
                                        {
                                            this.IndAmountLocal = usdCurrencyAmount * decimal.Parse(this._currencyRates[accountingCompanyLocalCurrency].ToString(), System.Globalization.NumberStyles.Float);
                                            this.IndAmountLocal = decimal.Round(this.IndAmountLocal.Value, 2);
                                        }
                                    }
                                    else
                                    {
                                        this.IndAmountLocal = this.IndAmountUsd * decimal.Parse(this._currencyRates[accountingCompanyLocalCurrency].ToString(), System.Globalization.NumberStyles.Float);
                                        this.IndAmountLocal = decimal.Round(this.IndAmountLocal.Value, 2);
                                    }
                                }
                            }

                            // The base amount follows the same order of reuse and conversion. For
                            // example, a base currency of EUR copies IndAmountEuro.
                            if (accountingCompanyBaseCurrency == usdCurrency)
                            {
                                this.IndAmountBase = this.IndAmountUsd;
                            }
                            else if (accountingCompanyBaseCurrency == eurCurrency)
                            {
                                this.IndAmountBase = this.IndAmountEuro;
                            }
                            else if (accountingCompanyBaseCurrency == this.CurId)
                            {
                                this.IndAmountBase = decimal.Round(this.IndAmountCurr.Value, 2);
                            }
                            else
                            {
                                if (this._accCmpCurrRateHelper != null && this._accCmpCurrRateHelper.IsAccCompanyRateApplicable)
                                {
                                    if (this._accCmpCurrRateHelper.CheckIfRateAvailable(this.CurId, accountingCompanyBaseCurrency, DateTime.Now))
                                    {
                                        this.IndAmountBase = this._accCmpCurrRateHelper.ConvertAmountInToCurrency(this.CurId, accountingCompanyBaseCurrency, DateTime.Now, this.IndAmountCurr, 2);
                                    }
                                    else
                                    {
                                        this.IndAmountBase = usdCurrencyAmount * decimal.Parse(this._currencyRates[accountingCompanyBaseCurrency].ToString(), System.Globalization.NumberStyles.Float);
                                        this.IndAmountBase = decimal.Round(this.IndAmountBase.Value, 2);
                                    }
                                }
                                else
                                {
                                    this.IndAmountBase = this.IndAmountUsd * decimal.Parse(this._currencyRates[accountingCompanyBaseCurrency].ToString(), System.Globalization.NumberStyles.Float);
                                    this.IndAmountBase = decimal.Round(this.IndAmountBase.Value, 2);
                                }
                            }
                        }
                        else
                        {
                            // Other group currencies. Each target is the amount times the target's
                            // rate over the line currency's rate, and the company helper is not
                            // consulted. For example, 150.00 with a line rate of 1.5 and an EUR
                            // rate of 0.9 gives 150 × 0.6 = 90.00 EUR.
                            if (this.CurId != usdCurrency)
                            {
                                this.IndAmountUsd = this.IndAmountCurr * (decimal.Parse(this._currencyRates[usdCurrency].ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(this._currencyRates[this.CurId].ToString(), System.Globalization.NumberStyles.Float));
                                this.IndAmountUsd = decimal.Round(this.IndAmountUsd.Value, 2);
                            }
                            else
                            {
                                // When the line currency is USD itself, the USD amount is just the
                                // rounded invoice amount; the same holds for EUR below.
                                this.IndAmountUsd = decimal.Round(this.IndAmountCurr.Value, 2);
                            }

                            if (this.CurId != eurCurrency)
                            {
                                this.IndAmountEuro = this.IndAmountCurr * (decimal.Parse(this._currencyRates[eurCurrency].ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(this._currencyRates[this.CurId].ToString(), System.Globalization.NumberStyles.Float));
                                this.IndAmountEuro = decimal.Round(this.IndAmountEuro.Value, 2);
                            }
                            else
                            {
                                this.IndAmountEuro = decimal.Round(this.IndAmountCurr.Value, 2);
                            }

                            if (accountingCompanyBaseCurrency == usdCurrency)
                            {
                                this.IndAmountBase = this.IndAmountUsd;
                            }
                            else if (accountingCompanyBaseCurrency == eurCurrency)
                            {
                                this.IndAmountBase = this.IndAmountEuro;
                            }
                            else if (accountingCompanyBaseCurrency == this.CurId)
                            {
                                this.IndAmountBase = decimal.Round(this.IndAmountCurr.Value, 2);
                            }
                            else
                            {
                                // A base currency other than USD, EUR or the line currency is
                                // converted from the rates, for example 150.00 × (2.0 / 1.5) =
                                // 200.00 for a base rate of 2.0.
                                this.IndAmountBase = this.IndAmountCurr * (decimal.Parse(this._currencyRates[accountingCompanyBaseCurrency].ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(this._currencyRates[this.CurId].ToString(), System.Globalization.NumberStyles.Float));
                                this.IndAmountBase = decimal.Round(this.IndAmountBase.Value, 2);
                            }

                            if (!string.IsNullOrWhiteSpace(accountingCompanyLocalCurrency))
                            {
                                if (accountingCompanyLocalCurrency == usdCurrency)
                                {
                                    this.IndAmountLocal = this.IndAmountUsd;
                                }
                                else if (accountingCompanyLocalCurrency == eurCurrency)
                                {
                                    this.IndAmountLocal = this.IndAmountEuro;
                                }
                                else if (accountingCompanyLocalCurrency == this.CurId)
                                {
                                    this.IndAmountLocal = decimal.Round(this.IndAmountCurr.Value, 2);
                                }
                                else if (accountingCompanyLocalCurrency == accountingCompanyBaseCurrency)
                                {
                                    // Only this path lets the local amount copy the base amount
                                    // when the two currencies match. That check comes after the
                                    // USD, EUR and line-currency checks.
                                    this.IndAmountLocal = this.IndAmountBase;
                                }
                                else
                                {
                                    this.IndAmountLocal = this.IndAmountCurr * (decimal.Parse(this._currencyRates[accountingCompanyLocalCurrency].ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(this._currencyRates[this.CurId].ToString(), System.Globalization.NumberStyles.Float));
                                    this.IndAmountLocal = decimal.Round(this.IndAmountLocal.Value, 2);
                                }
                            }

                            // The group amount reuses the line, EUR, base or local amount when the
                            // group currency matches one of them, checked in that order. It is
                            // computed from the rates only when none match.
                            if (groupCurrency.ToUpper() == this.CurId.ToUpper())
                            {
                                this.IndAmountGrpCurr = decimal.Round(this.IndAmountCurr.Value, 2);
                            }
                            else if (groupCurrency.ToUpper() == eurCurrency.ToUpper())
                            {
                                this.IndAmountGrpCurr = this.IndAmountEuro;
                            }
                            else if (groupCurrency.ToUpper() == accountingCompanyBaseCurrency.ToUpper())
                            {
                                this.IndAmountGrpCurr = this.IndAmountBase;
                            }
                            else if (!string.IsNullOrWhiteSpace(accountingCompanyLocalCurrency) && groupCurrency.ToUpper() == accountingCompanyLocalCurrency.ToUpper())
                            {
                                this.IndAmountGrpCurr = this.IndAmountLocal;
                            }
                            else
                            {
                                this.IndAmountGrpCurr = this.IndAmountCurr * (decimal.Parse(this._currencyRates[groupCurrency].ToString(), System.Globalization.NumberStyles.Float) / decimal.Parse(this._currencyRates[this.CurId].ToString(), System.Globalization.NumberStyles.Float));
                                this.IndAmountGrpCurr = decimal.Round(this.IndAmountGrpCurr.Value, 2);
                            }
                        }
                    }
                }

                // The old values come from the Temp snapshot taken in AfterIndAmountCurrChanging.
                // After a call to CustomTriggerIndAmountCurrChanged without an amount change, they
                // are whatever that last snapshot held.
                if (this._onDetailAmountChanged != null)
                {
                    // Pairs each Temp amount with its newly derived value for all six currency
                    // columns.
                    CurrencyValues currenyTempValue = new CurrencyValues()
                    {
                        OldOriginalAmount = this.IndAmountCurrTemp,
                        NewOriginalAmount = this.IndAmountCurr,
                        OldBaseAmount = this.IndAmountBaseCurrTemp,
                        NewBaseAmount = this.IndAmountBase,
                        OldUsdAmount = this.IndAmountUsdTemp,
                        NewUsdAmount = this.IndAmountUsd,
                        OldEuroAmount = this.IndAmountEuroTemp,
                        NewEuroAmount = this.IndAmountEuro,
                        OldLocalAmount = this.IndAmountLocalTemp,
                        NewLocalAmount = this.IndAmountLocal,
                        OldGrpCurrAmount = this.IndAmountGrpCurrTemp,
                        NewGrpCurrAmount = this.IndAmountGrpCurr
                    };

                    this._onDetailAmountChanged(currenyTempValue);
                }
            }
        }

        /// <summary>
        /// Called when [indicator amount currency after changed].
        /// </summary>
        protected override void AfterIndAmountCurrChanged()
        {
            // Runs after the invoice-currency amount has changed and recomputes every derived
            // amount against the company's base and local currencies.
            CalculateCurrencyConversions(this._accountingCompanyBaseCurrency, this._accountingCompanyLocalCurrency);
        }

        /// <summary>
        /// Called when [indicator amount currency changing].
        /// </summary>
        /// <param name="value">The value.</param>
        protected override void AfterIndAmountCurrChanging(ref decimal? value)
        {
            // The incoming value is rounded to two places with decimal.Round's default banker's
            // rounding, so 12.345 becomes 12.34 and 12.355 becomes 12.36. Convert.ToDecimal turns
            // null into 0. The current amounts are then kept as the Temp snapshot, which
            // CalculateCurrencyConversions reports as the old values.
            value = decimal.Round(Convert.ToDecimal(value), 2);
            this.IndAmountCurrTemp = this.IndAmountCurr;
            this.IndAmountBaseCurrTemp = this.IndAmountBase;
            this.IndAmountUsdTemp = this.IndAmountUsd;
            this.IndAmountEuroTemp = this.IndAmountEuro;
            this.IndAmountLocalTemp = this.IndAmountLocal;
            this.IndAmountGrpCurrTemp = this.IndAmountGrpCurr;
        }

        /// <summary>
        /// Called when [has recovery lines flag changed].
        /// </summary>
        protected override void AfterIndHasRecoveryLinesChanged()
        {
            // IsRecovery is derived from IndHasRecoveryLines, so it needs its own change
            // notification.
            this.RaisePropertyChanged(() => this.IsRecovery);
        }

        /// <summary>
        /// Called when [model is initialized].
        /// </summary>
        protected override void AfterInitialized()
        {
            // Null derived amounts become zero.
            this.IndAmountUsd = this.IndAmountUsd.HasValue ? this.IndAmountUsd.Value : decimal.Zero;
            this.IndAmountEuro = this.IndAmountEuro.HasValue ? this.IndAmountEuro.Value : decimal.Zero;
            this.IndAmountLocal = this.IndAmountLocal.HasValue ? this.IndAmountLocal.Value : decimal.Zero;
            this.IndAmountBase = this.IndAmountBase.HasValue ? this.IndAmountBase.Value : decimal.Zero;
            this.IndAmountGrpCurr = this.IndAmountGrpCurr.HasValue ? this.IndAmountGrpCurr.Value : decimal.Zero;

            // The standing rules are registered, and the dirty flag is then cleared so that this
            // initial normalisation does not leave the line marked as changed.
            this.AddValidationRules();
            this.ClearIsDirty();
        }

        public void CustomTriggerIndAmountCurrChanged()
        {
            // Lets callers recompute the conversions without changing the amount. The dirty flag
            // is then cleared so the recalculation alone does not count as an edit.
            CalculateCurrencyConversions(this._accountingCompanyBaseCurrency, this._accountingCompanyLocalCurrency);
            this.ClearIsDirty();
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public override void Cleanup()
        {
            // Cleans up and releases each child view model this line holds: the account lookup,
            // auxiliary lookup, auxiliary flags and vessel lookup.
            if (this.AccountLookup != null)
            {
                this.AccountLookup.Cleanup();
                this.AccountLookup = null;
            }

            if (this.AuxiliaryLookups != null)
            {
                this.AuxiliaryLookups.Cleanup();
                this.AuxiliaryLookups = null;
            }

            if (this._accountAuxFlags != null)
            {
                this._accountAuxFlags.Cleanup();
                this._accountAuxFlags = null;
            }

            if (this.VesselLookupControl != null)
            {
                this.VesselLookupControl.Cleanup();
                this.VesselLookupControl = null;
            }

            // The callbacks are dropped after the children are released. Both call sites check for
            // null, so no conversion report or command refresh reaches the creator after this
            // point.
            this._onDetailAmountChanged = null;
            this._raiseCommandChanges = null;
            base.Cleanup();
        }
    }
}
