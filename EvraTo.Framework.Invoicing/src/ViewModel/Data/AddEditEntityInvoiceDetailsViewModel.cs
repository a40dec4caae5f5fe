/*
 * Backs one editable invoice detail line: it keeps the line's amount in its original currency and
 * derives USD, euro, base and local amounts from a rate table, reporting old and new values to the
 * owner through a callback. Choosing an account in the account lookup clears the line's auxiliary
 * codes, then fetches the account's applicable auxiliaries and the company's HFM defaults
 * together; that recounts the required auxiliaries, rebuilds the auxiliary lookups and
 * re-registers per-field validation. Auxiliary picks flow back from the lookups into the line's
 * fields and into the lookups' own entity. Amount snapshots taken at construction and on each
 * commit let OnCommit detect a changed amount on a line that has recovery lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModelBase;
using Telerik.Windows.Documents.Spreadsheet.Model;
using System.Runtime.InteropServices.WindowsRuntime;
using EvraTo.Framework.Common.Model;
using System.Threading;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Model.Admin;

namespace EvraTo.Framework.Invoicing.ViewModel.Data
{
    /// <summary>
    /// Implements after commit feature
    /// </summary>
    public class AddEditEntityInvoiceDetailsViewModel : InvoiceDetailEditEntityResponseViewModel
    {
        /// <summary>
        /// Stays false until a constructor finishes, so GetAccountAuxiliaryFlag makes no service
        /// calls for account selections raised while the object is still being built.
        /// </summary>
        private bool _isLoaded;
        private readonly string _accountingCompanyChhId;
        private readonly string _accountingCompanyBaseCurrency;
        private readonly string _accountingCompanyLocalCurrency;
        /// <summary>
        /// Owner callback that receives old and new amounts after each recalculation in
        /// CalculateCurrencyConversions; dropped in Cleanup.
        /// </summary>
        private Action<CurrencyValues> _onDetailAmountChanged;
        private ChartDetailAccountLookupControlViewModel _accountLookup;
        private bool _isAuxiliaryVisible;
        /// <summary>
        /// Gate for the AuxiliaryCount setter. It is true only while Account_SelectedChanged runs,
        /// so assignments to AuxiliaryCount outside that window are ignored, and CheckAuxCount
        /// writes the backing field directly instead.
        /// </summary>
        private bool _isAuxCountUpdateOnAccountChange;
        private int _auxiliaryCount;
        /// <summary>
        /// Rate table keyed by currency id: an amount divided by its currency's rate gives USD, and
        /// USD times a rate gives that currency. It is null until SetCurrencyRates is called, and
        /// while it is null no conversion happens.
        /// </summary>
        private Dictionary<string, float?> _currencyRates;
        /// <summary>
        /// Raised around the programmatic selection in BindLookControls, so that
        /// Account_SelectedChanged keeps the line's existing auxiliary codes instead of clearing
        /// them.
        /// </summary>
        private bool _isManuallyAccountSelectionChanged = false;
        private bool _isAccountReadOnly = false;
        /// <summary>
        /// When true, detail text is not required by validation, and a newly built auxiliary lookup
        /// loads its auxiliaries straight away.
        /// </summary>
        private bool _fromReplaceAccountCodes;
        /// <summary>
        /// Owner callback invoked after each account or auxiliary selection change; dropped in
        /// Cleanup.
        /// </summary>
        private Action _raiseCommandChanges;
        /// <summary>
        /// Maps a chart account's crew type id to the description shown in CrewType.
        /// </summary>
        private List<FNAttributeLookupCodeDetails> _crewSpecificAccountType;
        public CompanyHFMAuxDetails _companyHFMAuxDetail;
        public bool _isSeafarerRecoverySelected;
        public bool _isSeafarerSuspenseSelected;
        public bool _isTextReadOnly;
        public bool _isAmountReadOnly;
        /// <summary>
        /// Set only by the first constructor; when true, SetTextAmountAccountReadOnly locks both
        /// text and amount.
        /// </summary>
        private bool _isQuickAllocation;
        private bool _isServiceTypeInSupplierCrewAdmin = false;
        private bool _isExcelRecoveryTemplate = false;
        private List<OCRRecoveryFileStatusResponse> _ocrRecoveryFileStatusResponseData;
        private bool _showRcyFileStatusIcon;

        /// <summary>
        /// After commit values
        /// </summary>
        public decimal? IndAmountCurrBeforeCommit { get; private set; }
        public decimal? IndAmountBaseCurrBeforeCommit { get; private set; }
        public decimal? IndAmountUsdBeforeCommit { get; private set; }
        public decimal? IndAmountEuroBeforeCommit { get; private set; }
        public decimal? IndAmountLocalBeforeCommit { get; private set; }

        /// <summary>
        /// The temp values of original amount and base currency amount calculated
        /// Required for calculating the difference with the values for the header
        /// </summary>
        public decimal? IndAmountCurrTemp { get; private set; }
        public decimal? IndAmountBaseCurrTemp { get; private set; }
        public decimal? IndAmountUsdTemp { get; private set; }
        public decimal? IndAmountEuroTemp { get; private set; }
        public decimal? IndAmountLocalTemp { get; private set; }

        /// <summary>
        /// Gets or sets the account lookup view model.
        /// </summary>
        /// <value>The account lookup.</value>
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

        /// <summary>
        /// Gets or sets a value indicating whether [is auxiliary visible].
        /// </summary>
        /// <value><c>true</c> if [is auxiliary visible]; otherwise, <c>false</c>.</value>
        public bool IsAuxiliaryVisible
        {
            get
            {
                return _isAuxiliaryVisible;
            }
            // Setting true rebuilds AuxiliaryLookups from scratch for the selected account: the
            // old instance is cleaned up, and a new one is seeded with the line's current codes
            // and wired to Auxiliary_SelectedChanged. Setting false only stores the value and
            // leaves any existing lookups in place. AccountLookup.SelectedItem must already be set
            // when true is assigned, because its AccountId seeds the new lookups.
            set
            {
                Set(ref _isAuxiliaryVisible, value);
                if (value)
                {
                    if (AuxiliaryLookups != null)
                    {
                        AuxiliaryLookups.Cleanup();
                    }
                    // Several auxiliary slots share one line field, so each pair gets the same
                    // value: department and general 1 take IndAuxGen1, project and general 3 take
                    // IndAuxgen3, group and vessel management take IndAuxVessel, expense and
                    // seasonal take IndSeasonal, aux 7 and nationality take IndNationality, and
                    // aux 8 and rank take IndRank.
                    var aux = new AuxiliaryDetail
                    {
                        CrewRankId = IndRank,
                        General1Id = IndAuxGen1,
                        General3Id = IndAuxgen3,
                        NationalityId = IndNationality,
                        SeasonalId = IndSeasonal,
                        VesselManagementId = IndAuxVessel,
                        Aux7Id = IndNationality,
                        Aux8Id = IndRank,
                        Aux9Id = AuoShortCode,
                        DepartmentId = IndAuxGen1,
                        EmployeeId = IndAuxgen2,
                        EntityVesselId = IndVessel,
                        GroupId = IndAuxVessel,
                        ExpenseId = IndSeasonal,
                        ProjectId = IndAuxgen3,
                        Hfmc1ShortCode = IndHfmc1,
                        Hfmc3ShortCode = IndHfmc3
                    };

                    // Fills an HFM code from the company defaults only when the account requires
                    // it and the line has none. Both the lookup seed and the line's own IndHfmc1
                    // or IndHfmc3 receive the default short code, while the default id goes to the
                    // seed only. CompanyHFMAuxDetail is loaded by CompanyChanged, which
                    // GetAccountAuxiliaryFlag awaits before it replaces AccountAuxFlags.
                    if (CompanyHFMAuxDetail != null && AccountAuxFlags != null)
                    {
                        if (AccountAuxFlags.Hfmc1 == true && string.IsNullOrWhiteSpace(aux.Hfmc1ShortCode))
                        {
                            IndHfmc1 = aux.Hfmc1ShortCode = CompanyHFMAuxDetail.Hfmc1ShortCode;
                            aux.Hfmc1Id = CompanyHFMAuxDetail.DefaultHfmc1;
                        }

                        if (AccountAuxFlags.Hfmc3 == true && string.IsNullOrWhiteSpace(aux.Hfmc3ShortCode))
                        {
                            IndHfmc3 = aux.Hfmc3ShortCode = CompanyHFMAuxDetail.Hfmc3ShortCode;
                            aux.Hfmc3Id = CompanyHFMAuxDetail.DefaultHfmc3;
                        }
                    }


                    AuxiliaryLookups = new AuxiliaryLookupsViewModel(CoyId,
                                                                     new GeneralLedgerVoucherAccount
                                                                     {
                                                                         AccountId = _accountLookup.SelectedItem.AccountId,
                                                                         Auxiliary = aux
                                                                     },
                                                                     AccountAuxFlags, NavigationContext, Auxiliary_SelectedChanged);

                    // In replace-account-codes mode the new lookups fetch their auxiliary lists
                    // immediately.
                    if (_fromReplaceAccountCodes)
                    {
                        AuxiliaryLookups.GetAuxiliaries();
                    }
                }
            }
        }
        /// <summary>
        /// Rebuilt by IsAuxiliaryVisible. It is also where the validation rules read the required
        /// flags and error texts.
        /// </summary>
        private AuxiliaryLookupsViewModel _auxiliaryLookups;
        /// <summary>
        /// Gets or sets the auxiliary lookups.
        /// </summary>
        /// <value>The auxiliary lookups.</value>
        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get
            {
                return _auxiliaryLookups;
            }
            set
            {
                Set(ref _auxiliaryLookups, value);
            }
        }

        /// <summary>
        /// Gets or sets the auxiliary count. This value helps identify weather the account has atleast one auxiliary.
        /// </summary>
        /// <value>The auxiliary count.</value>
        public int AuxiliaryCount
        {
            get
            {
                return _auxiliaryCount;
            }
            set
            {
                // Assignments outside an account change are dropped silently. For example,
                // AuxiliaryCount = 0 in Account_SelectedChanged takes effect because the gate is
                // open there, but the same assignment anywhere else leaves the count unchanged.
                if (_isAuxCountUpdateOnAccountChange)
                {
                    Set(() => AuxiliaryCount, ref _auxiliaryCount, value);
                }
            }
        }

        /// <summary>
        /// Entity that represents the auxiliary applicable flags of the account number
        /// </summary>
        private ApplicableAccountAuxiliariesViewModel _accountAuxFlags;
        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get
            {
                return _accountAuxFlags;
            }
            set
            {
                // Each new flag set runs CheckAuxCount. That may prefill the vessel and group
                // codes, recount required auxiliaries and rebuild the auxiliary lookups through
                // IsAuxiliaryVisible.
                _accountAuxFlags = value;
                CheckAuxCount();
            }
        }

        /// <summary>
        /// Gets a value indicating whether [is non aux mandatory details missing].
        /// </summary>
        /// <value><c>true</c> if [is non aux mandatory details missing]; otherwise, <c>false</c>.</value>
        public bool IsNonAuxMandatoryDetailsMissing { get; private set; }

        /// <summary>
        /// Gets a value indicating whether [is aux mandatory details missing].
        /// </summary>
        /// <value><c>true</c> if [is aux mandatory details missing]; otherwise, <c>false</c>.</value>
        public bool IsAuxMandatoryDetailsMissing { get; private set; }

        public string CustomerId { get; set; }

        /// <summary>
        ///Added the HasRecovery Lines check   
        /// </summary>
        public bool IsRecovery
        {
            get
            {
                // A null IndHasRecoveryLines counts as no recovery.
                return IndHasRecoveryLines != null && IndHasRecoveryLines.Value == true;
            }
        }

        public bool IsAccountReadOnly
        {
            get { return _isAccountReadOnly; }
            set { Set(() => IsAccountReadOnly, ref _isAccountReadOnly, value); }
        }

        public string IsIntercompany
        {
            get
            {
                if (Entity != null)
                {
                    // A null intercompany flag reads as No; without an entity the property returns
                    // null.
                    return (Entity.IsIntercompanyFlag.HasValue && Entity.IsIntercompanyFlag.Value ? "Yes" : "No");
                }
                return null;
            }
        }

        /// <summary>
        /// Filled by CompanyChanged and read for HFM defaults whenever the auxiliary lookups are
        /// rebuilt.
        /// </summary>
        public CompanyHFMAuxDetails CompanyHFMAuxDetail
        {
            get => _companyHFMAuxDetail;
            set
            {
                Set(() => CompanyHFMAuxDetail, ref _companyHFMAuxDetail, value);
            }
        }
        /// <summary>
        /// Property to bind the Seafarer Recovery Service Checkox style change
        /// </summary>
        public bool IsSeafarerRecoverySelected
        {
            get => _isSeafarerRecoverySelected;
            set
            {
                Set(() => IsSeafarerRecoverySelected, ref _isSeafarerRecoverySelected, value);
            }
        }
        /// <summary>
        /// Property to bind the Seafarer Suspense Service Checkox style change
        /// </summary>
        public bool IsSeafarerSuspenseSelected
        {
            get => _isSeafarerSuspenseSelected;
            set { Set(() => IsSeafarerSuspenseSelected, ref _isSeafarerSuspenseSelected, value); }
        }

        /// <summary>
        /// Disable the description ie text 
        /// </summary>
        public bool IsTextReadOnly
        {
            get => _isTextReadOnly;
            set { Set(() => IsTextReadOnly, ref _isTextReadOnly, value); }
        }

        /// <summary>
        /// Disable the amount field ie amount 
        /// </summary>
        public bool IsAmountReadOnly
        {
            get => _isAmountReadOnly;
            set { Set(() => IsAmountReadOnly, ref _isAmountReadOnly, value); }
        }

        /// <summary>
        /// Computed value with no setter of its own, so each constructor raises its change
        /// notification explicitly once the entity is in place.
        /// </summary>
        public bool IsShowSeafarerRecovery => IsSeafarerRecoveryAvailable && !IsSeafarerRecoveryConsumed;

        public bool IsServiceTypeInSupplierCrewAdmin
        {
            get { return _isServiceTypeInSupplierCrewAdmin; }
            set { Set(() => IsServiceTypeInSupplierCrewAdmin, ref _isServiceTypeInSupplierCrewAdmin, value); }
        }

        public bool IsExcelRecoveryTemplate
        {
            get => _isExcelRecoveryTemplate;
            set { Set(() => IsExcelRecoveryTemplate, ref _isExcelRecoveryTemplate, value); }
        }

        public List<OCRRecoveryFileStatusResponse> OcrRecoveryFileStatusResponseData
        {
            get { return _ocrRecoveryFileStatusResponseData; }
            set { Set(() => OcrRecoveryFileStatusResponseData, ref _ocrRecoveryFileStatusResponseData, value); }
        }
        /// <summary>
        /// Set only by the second constructor; the other two leave it false.
        /// </summary>
        public bool HasReadOnlyAccessForEntityInvoice { get; }

        public bool ShowRcyFileStatusIcon
        {
            get { return _showRcyFileStatusIcon; }
            set { Set(() => ShowRcyFileStatusIcon, ref _showRcyFileStatusIcon, value); }
        }

        /// <summary>
        /// Wraps an existing detail entity, and the order of steps matters. Amounts are negated,
        /// when required, before the before-commit snapshot, so the snapshot matches what the line
        /// shows. Lookups are bound before the auxiliary flags are built, because setting
        /// AccountAuxFlags can rebuild AuxiliaryLookups from the selected account. _isLoaded is set
        /// only near the end, so no service lookup runs during construction.
        /// </summary>
        public AddEditEntityInvoiceDetailsViewModel(InvoiceDetailEditEntityResponse entity, INavigationContext context, Action<CurrencyValues> onDetailAmountChanged, string accountingCompanyChhId, string baseCurrency, string localCurrency, bool isCopyCreditNote, bool isQuickAllocation, List<FNAttributeLookupCodeDetails> crewSpecificAccountType)
            : base(entity, context, false)
        {
            // Copying into a credit note flips the sign of each amount (250.00 becomes -250.00)
            // and drops recovery and recharge data, so the copy starts without recoveries.
            if (isCopyCreditNote)
            {
                int convertFactor = -1;

                IndAmountCurr *= convertFactor;

                IndAmountBase *= convertFactor;

                IndAmountUsd *= convertFactor;

                IndAmountEuro *= convertFactor;

                if (IndAmountLocal != null)
                    IndAmountLocal *= convertFactor;

                IndHasRecoveryLines = false;
                Entity.RecoveryDetails = null;
                RecoveryTotal = null;
                IndRechargeType = null;
                IndRechargeCode = null;
            }

            // Snapshot compared in OnCommit to detect a changed amount on a line with recovery
            // lines.
            IndAmountCurrBeforeCommit = IndAmountCurr;
            IndAmountBaseCurrBeforeCommit = IndAmountBase;
            IndAmountUsdBeforeCommit = IndAmountUsd;
            IndAmountEuroBeforeCommit = IndAmountEuro;
            IndAmountLocalBeforeCommit = IndAmountLocal;

            _onDetailAmountChanged = onDetailAmountChanged;
            _accountingCompanyChhId = accountingCompanyChhId;
            _accountingCompanyBaseCurrency = baseCurrency;
            _accountingCompanyLocalCurrency = localCurrency;

            _crewSpecificAccountType = crewSpecificAccountType;

            // Account description, crew type and intercompany flag come from the entity's chart
            // details, so the preselected account built in BindLookControls can show them.
            if (entity != null && entity.ChartDetails != null)
            {
                AccountDescription = entity.ChartDetails.AccountDescription;
                CrewType = entity.ChartDetails.CrewType;
                IsIntercompanyFlag = entity.ChartDetails.IsIntercompany;
            }

            CrewServiceTypeDesc = entity.CrewServiceTypeDesc;
            BindLookControls();

            SetStartMarkDirty();

            if (entity != null)
            {
                // Seeds the applicable-auxiliary flags from the line's stored codes rather than
                // from a service call, using the same shared-field pairing as IsAuxiliaryVisible.
                var aux = new AuxiliaryDetailViewModel(new AuxiliaryDetail
                {
                    Aux7Id = entity.IndNationality,
                    Aux8Id = entity.IndRank,
                    Aux9Id = entity.AuoShortCode,
                    ExpenseId = entity.IndSeasonal,
                    GroupId = entity.IndAuxVessel,
                    ProjectId = IndAuxgen3,
                    EmployeeId = IndAuxgen2,
                    DepartmentId = IndAuxGen1,
                    VesselManagementId = IndAuxVessel,
                    SeasonalId = entity.IndSeasonal,
                    NationalityId = entity.IndNationality,
                    CrewRankId = entity.IndRank,
                    EntityVesselId = IndVessel,
                    General1Id = IndAuxGen1,
                    General3Id = IndAuxgen3,
                    Hfmc1ShortCode = IndHfmc1,
                    Hfmc3ShortCode = IndHfmc3
                }, context);
                // Going through the property runs CheckAuxCount, which sets the AuxiliaryCount
                // tested just below.
                AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(aux, context);

                // Rules are removed before they are added, so each auxiliary field ends up with a
                // single registration. They are added only when the account has at least one
                // auxiliary.
                RemoveAuxiliaryValidationRules();

                if (AuxiliaryCount > 0)
                {
                    AddAuxiliaryValidationRules();
                }
            }

            _isLoaded = true;
            _isQuickAllocation = isQuickAllocation;
            // Read-only state is derived after _isQuickAllocation is stored, since that flag feeds
            // it.
            SetTextAmountAccountReadOnly();
            RaisePropertyChanged(() => this.IsShowSeafarerRecovery);
        }

        /// <summary>
        /// Builds an empty new line for the given company and header currency. The amount and every
        /// before-commit snapshot start at zero, so the first OnCommit compares the entered amount
        /// against zero.
        /// </summary>
        public AddEditEntityInvoiceDetailsViewModel(INavigationContext context, Action<CurrencyValues> onDetailAmountChanged, string accountingCompanyChhId, string accountingCompanyId, string baseCurrency, string localCurrency, string headerCurrency, Action raiseCommandChanges, bool fromReplaceAccountCodes = false, bool startMarkingDirty = false, List<FNAttributeLookupCodeDetails> crewSpecificAccountType = null, bool hasReadOnlyAccessForEntityInvoice = false)
            : base(context)
        {
            HasReadOnlyAccessForEntityInvoice = hasReadOnlyAccessForEntityInvoice;
            IndAmountCurr = 0;
            IndAmountCurrBeforeCommit = 0;
            IndAmountBaseCurrBeforeCommit = 0;
            IndAmountUsdBeforeCommit = 0;
            IndAmountEuroBeforeCommit = 0;
            IndAmountLocalBeforeCommit = 0;
            _onDetailAmountChanged = onDetailAmountChanged;
            _accountingCompanyChhId = accountingCompanyChhId;
            _accountingCompanyBaseCurrency = baseCurrency;
            _accountingCompanyLocalCurrency = localCurrency;
            // Company and currency ids go onto the entity, where GetAccountAuxiliaryFlag reads
            // them as CoyId and CalculateCurrencyConversions reads them as CurId.
            CoyId = accountingCompanyId;
            CurId = headerCurrency;
            _fromReplaceAccountCodes = fromReplaceAccountCodes;
            _raiseCommandChanges = raiseCommandChanges;
            _crewSpecificAccountType = crewSpecificAccountType;

            BindLookControls();
            _isLoaded = true;
            SetTextAmountAccountReadOnly();
            RaisePropertyChanged(() => this.IsShowSeafarerRecovery);
        }

        /// <summary>
        /// The parameterless form skips bindings, callbacks and validation setup. With
        /// _isQuickAllocation false, only the seafarer states can make fields read-only.
        /// </summary>
        public AddEditEntityInvoiceDetailsViewModel() : base()
        {
            SetTextAmountAccountReadOnly();
            RaisePropertyChanged(() => this.IsShowSeafarerRecovery);
        }

        /// <summary>
        /// Mostly turns read-only flags on, and later checks win. For example, a quick-allocation
        /// line that is also a seafarer expense line with an empty IndId ends with its text
        /// editable, because the last block sets IsTextReadOnly to false. Account and amount flags
        /// are never reset to false here, so calling it again after a state change cannot unlock
        /// those fields.
        /// </summary>
        public void SetTextAmountAccountReadOnly()
        {
            if (_isQuickAllocation)
            {
                IsTextReadOnly = true;
                IsAmountReadOnly = true;
            }
            if (IsSeafarerRecoverySelected)
            {
                IsAmountReadOnly = true;
            }

            if (IsSeafarerRecoveryConsumed)
            {
                IsAccountReadOnly = true;
                IsTextReadOnly = true;
                IsAmountReadOnly = true;
            }
            if (IsSeafarerExpenseLine)
            {
                IsAccountReadOnly = true;
                IsTextReadOnly = !string.IsNullOrWhiteSpace(IndId);
                IsAmountReadOnly = true;
            }
        }

        /// <summary>
        /// Adds the validation rules.
        /// </summary>
        private void AddValidationRules()
        {
            // IsNonAuxMandatoryDetailsMissing is OR-ed with its previous value, so within this
            // class it only moves from false to true. Once any check finds the account or the text
            // missing, it stays true.
            AddPropertyValidation(() => AccId, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(AccId);
                return string.IsNullOrWhiteSpace(AccId) ? "Account is missing." : null;
            });

            // Text is optional in replace-account-codes mode.
            AddPropertyValidation(() => IndText1, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || (string.IsNullOrWhiteSpace(IndText1) && !_fromReplaceAccountCodes);
                return string.IsNullOrWhiteSpace(IndText1) && !_fromReplaceAccountCodes ? "Invoice detail text is missing." : null;
            });

            // A single rule keyed on AuxiliaryCount reports missing required auxiliaries as a
            // whole, using the same check as the per-field rules.
            AddPropertyValidation(() => AuxiliaryCount, () =>
            {
                if (AuxiliaryCount > 0)
                {
                    if (!CheckAuxiliaryAccount())
                    {
                        return "Mandatory aux fields are missing at detail level.";
                    }
                }
                return null;
            });
        }

        /// <summary>
        /// Returns false at the first required auxiliary whose line field is null or empty,
        /// checking in a fixed order, and returns true when none is missing. The required flags
        /// come from _auxiliaryLookups, so the result depends on the lookups built by
        /// IsAuxiliaryVisible. For example, if Hfmc1 is required and IndHfmc1 is empty, the result
        /// is false whatever the later fields hold.
        /// </summary>
        private bool CheckAuxiliaryAccount()
        {

            if (_auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(IndNationality))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(IndRank))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(AuoShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryHfmc1Required && string.IsNullOrEmpty(IndHfmc1))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryHfmc3Required && string.IsNullOrEmpty(IndHfmc3))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(IndAuxGen1))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(IndAuxgen2))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(IndVessel))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(IndSeasonal))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(IndAuxVessel))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(IndAuxgen3))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Pairs each line field with the auxiliary type whose error text it shows: IndAuxVessel
        /// with Group, IndSeasonal with Expense, IndNationality with Aux7, IndRank with Aux8 and
        /// AuoShortCode with Aux9. These match the required flags tested in CheckAuxiliaryAccount.
        /// </summary>
        private void AddAuxiliaryValidationRules()
        {
            AddPropertyValidation(() => IndVessel, () =>
            {
                // The flag reflects whether any required auxiliary is currently missing, and each
                // rule returns an error only for its own field.
                IsAuxMandatoryDetailsMissing = !CheckAuxiliaryAccount();
                return (_auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(IndVessel)) ? _auxiliaryLookups.GetValidationError(Auxiliary.Vessel) : null;
            });

            AddPropertyValidation(() => IndAuxGen1, () =>
            {
                IsAuxMandatoryDetailsMissing = !CheckAuxiliaryAccount();
                return (_auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(IndAuxGen1)) ? _auxiliaryLookups.GetValidationError(Auxiliary.Department) : null;
            });

            AddPropertyValidation(() => IndAuxgen2, () =>
            {
                IsAuxMandatoryDetailsMissing = !CheckAuxiliaryAccount();
                return (_auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(IndAuxgen2)) ? _auxiliaryLookups.GetValidationError(Auxiliary.Employee) : null;
            });

            AddPropertyValidation(() => IndAuxgen3, () =>
            {
                IsAuxMandatoryDetailsMissing = !CheckAuxiliaryAccount();
                return (_auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(IndAuxgen3)) ? _auxiliaryLookups.GetValidationError(Auxiliary.Project) : null;
            });

            AddPropertyValidation(() => IndAuxVessel, () =>
            {
                IsAuxMandatoryDetailsMissing = !CheckAuxiliaryAccount();
                return (_auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(IndAuxVessel)) ? _auxiliaryLookups.GetValidationError(Auxiliary.Group) : null;
            });

            AddPropertyValidation(() => IndSeasonal, () =>
            {
                IsAuxMandatoryDetailsMissing = !CheckAuxiliaryAccount();
                return (_auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(IndSeasonal)) ? _auxiliaryLookups.GetValidationError(Auxiliary.Expense) : null;
            });

            AddPropertyValidation(() => IndNationality, () =>
            {
                IsAuxMandatoryDetailsMissing = !CheckAuxiliaryAccount();
                return (_auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(IndNationality)) ? _auxiliaryLookups.GetValidationError(Auxiliary.Aux7) : null;
            });

            AddPropertyValidation(() => IndRank, () =>
            {
                IsAuxMandatoryDetailsMissing = !CheckAuxiliaryAccount();
                return (_auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(IndRank)) ? _auxiliaryLookups.GetValidationError(Auxiliary.Aux8) : null;
            });

            AddPropertyValidation(() => AuoShortCode, () =>
            {
                IsAuxMandatoryDetailsMissing = !CheckAuxiliaryAccount();
                return (_auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(AuoShortCode)) ? _auxiliaryLookups.GetValidationError(Auxiliary.Aux9) : null;
            });

            AddPropertyValidation(() => IndHfmc1, () =>
            {
                IsAuxMandatoryDetailsMissing = !CheckAuxiliaryAccount();
                return (_auxiliaryLookups.IsAuxiliaryHfmc1Required && string.IsNullOrEmpty(IndHfmc1)) ? _auxiliaryLookups.GetValidationError(Auxiliary.Hfmc1) : null;
            });

            AddPropertyValidation(() => IndHfmc3, () =>
            {
                IsAuxMandatoryDetailsMissing = !CheckAuxiliaryAccount();
                return (_auxiliaryLookups.IsAuxiliaryHfmc3Required && string.IsNullOrEmpty(IndHfmc3)) ? _auxiliaryLookups.GetValidationError(Auxiliary.Hfmc3) : null;
            });
        }

        /// <summary>
        /// Removes the auxiliary validation rules.
        /// </summary>
        private void RemoveAuxiliaryValidationRules()
        {
            // Removes the same eleven properties that AddAuxiliaryValidationRules registers, so
            // remove-then-add leaves exactly one rule per field.
            RemovePropertyValidation(() => IndVessel);
            RemovePropertyValidation(() => IndAuxGen1);
            RemovePropertyValidation(() => IndAuxgen2);
            RemovePropertyValidation(() => IndAuxgen3);
            RemovePropertyValidation(() => IndAuxVessel);
            RemovePropertyValidation(() => IndSeasonal);
            RemovePropertyValidation(() => IndNationality);
            RemovePropertyValidation(() => IndRank);
            RemovePropertyValidation(() => AuoShortCode);
            RemovePropertyValidation(() => IndHfmc1);
            RemovePropertyValidation(() => IndHfmc3);

        }

        /// <summary>
        /// Stores the account id first, so the rebuilt lookup preselects it.
        /// </summary>
        public void CallBindLookupControls(string accountId)
        {
            AccId = accountId;
            BindLookControls();
        }

        /// <summary>
        /// Binds the lookup controls.
        /// </summary>
        private void BindLookControls()
        {
            // Creates a fresh lookup whose selection callback is Account_SelectedChanged.
            AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, Account_SelectedChanged, "EDIT");
            // Limits choices to active posting accounts of this company's chart and base currency
            // that are not paying accounts. Control and retained-earnings accounts are restricted
            // only when the matching security key exists and denies permission; a missing key
            // leaves them unrestricted.
            AccountLookup.Filter = new ChartAccountDetailRequest
            {
                ChartHeaderId = _accountingCompanyChhId,
                ChdPosting = EnumsHelper.GetKeyValue(AccountType.Posting),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
                BaseCurrencyId = _accountingCompanyBaseCurrency,
                RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("Invoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null && !VMService.ModuleService.GetSecurityKey("Invoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission,
                IsForEntityCrewInvoice = true,
                RestrictRetEarningsAccounts = (VMService.ModuleService.GetSecurityKey("Invoicing", "844EF946-B5AF-4E6F-835A-74704F38C778")) != null && !(VMService.ModuleService.GetSecurityKey("Invoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission)
            };

            // When the line already has an account, the lookup is preselected with the stored
            // description, crew type and intercompany flag. The flag set around this keeps
            // Account_SelectedChanged, if the lookup calls it, from wiping the line's auxiliary
            // codes.
            if (AccId != null)
            {
                _isManuallyAccountSelectionChanged = true;
                AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                {
                    AccountId = AccId,
                    ChartHeaderId = _accountingCompanyChhId,
                    ChartDescription = AccountDescription,
                    CrewType = CrewType,
                    IsIntercompany = IsIntercompanyFlag
                }, NavigationContext);
                _isManuallyAccountSelectionChanged = false;
            }
        }

        /// <summary>
        /// Handles the selected changed event of the account lookup.
        /// </summary>
        /// <param name="chartDetail">The chart detail.</param>
        private void Account_SelectedChanged(ChartAccountDetailResponseViewModel chartDetail)
        {
            // Any selection not made inside BindLookControls clears every auxiliary code before
            // the new account's flags arrive.
            if (!_isManuallyAccountSelectionChanged)
            {
                ClearAuxValues();
            }
            // Opens the AuxiliaryCount gate for the length of this handler.
            _isAuxCountUpdateOnAccountChange = true;
            if (chartDetail != null)
            {
                AccId = chartDetail.AccountId;
                AccountDescription = chartDetail.ChartDescription;

                // Translates the account's crew type id to its description; when several entries
                // match, the last one wins. Without a list or a crew type, CrewType is cleared.
                if (_crewSpecificAccountType != null && _crewSpecificAccountType.Any() && !string.IsNullOrWhiteSpace(chartDetail.CrewType))
                {
                    foreach ( var option in _crewSpecificAccountType)
                    {
                        if (option.FlnId == chartDetail.CrewType)
                        {
                            CrewType = option.FlnDescription;
                        }
                    }
                }
                else
                {
                    CrewType = null;
                }
                IsIntercompanyFlag = chartDetail.IsIntercompany;
                // Starts the auxiliary-flag fetch, and this handler does not wait for it. The new
                // flags, count and validation rules are applied whenever the fetch completes.
                var value = GetAccountAuxiliaryFlag(chartDetail);
            }
            else
            {
                // Clearing the account clears the id and, through the open gate, resets
                // AuxiliaryCount to zero. AccountAuxFlags and the lookups stay as they were.
                AccId = null;
                AuxiliaryCount = 0;
            }
            _isAuxCountUpdateOnAccountChange = false;
            // Lets the owner refresh after the account change.
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }
        }

        public void SetAccountSelectedItemBasedOnAccId()
        {
            // Reselects only when the lookup has no selection or holds a different account, so a
            // matching selection is left untouched. The new item carries only the id and the chart
            // header. _isManuallyAccountSelectionChanged is not raised here, so if the lookup
            // reports this selection through Account_SelectedChanged, the auxiliary codes are
            // cleared.
            if(AccountLookup != null && (AccountLookup.SelectedItem == null || AccountLookup.SelectedItem.Entity.AccountId!=AccId))
            {
                AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                {
                    AccountId = AccId,
                    ChartHeaderId = _accountingCompanyChhId
                }, NavigationContext);
            }
        }

        /// <summary>
        /// Nulls all eleven auxiliary fields on the line; the auxiliary lookups' own entity is not
        /// touched.
        /// </summary>
        private void ClearAuxValues()
        {
            IndAuxVessel = null;
            IndAuxGen1 = null;
            IndAuxgen3 = null;
            IndNationality = null;
            IndRank = null;
            IndSeasonal = null;
            IndAuxgen2 = null;
            IndVessel = null;
            AuoShortCode = null;
            IndHfmc1 = null;
            IndHfmc3 = null;
        }

        /// <summary>
        /// Handles the selected changed event of the auxiliary.
        /// </summary>
        /// <param name="auxType">Type of the aux.</param>
        /// <param name="auxSelected">The aux selected.</param>
        private void Auxiliary_SelectedChanged(Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            // Copies the picked code both to the line field and to the lookups' entity, keeping
            // the two in step for later rebuilds and CloneAuxiliary. Nationality and Rank take the
            // entity's Identifier, and every other type takes its ShortCode. Several types share
            // one line field (Department and General1 both write IndAuxGen1, for example), so the
            // last pick wins.
            if (auxSelected != null)
            {
                switch (auxSelected.AuxType)
                {
                    case Auxiliary.General1:
                        IndAuxGen1 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.General1Id = IndAuxGen1;
                        break;

                    case Auxiliary.General3:
                        IndAuxgen3 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.General3Id = IndAuxgen3;
                        break;

                    case Auxiliary.Nationality:
                        IndNationality = auxSelected.Entity.Identifier;
                        AuxiliaryLookups.Entity.Auxiliary.NationalityId = IndNationality;
                        break;

                    case Auxiliary.Rank:
                        IndRank = auxSelected.Entity.Identifier;
                        AuxiliaryLookups.Entity.Auxiliary.CrewRankId = IndRank;
                        break;

                    case Auxiliary.Seasonal:
                        IndSeasonal = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.SeasonalId = IndSeasonal;
                        break;

                    case Auxiliary.VesselManagement:
                        IndAuxVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.VesselManagementId = IndAuxVessel;
                        break;

                    case Auxiliary.Department:
                        IndAuxGen1 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = IndAuxGen1;
                        break;

                    case Auxiliary.Employee:
                        IndAuxgen2 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = IndAuxgen2;
                        break;

                    case Auxiliary.Project:
                        IndAuxgen3 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = IndAuxgen3;
                        break;

                    case Auxiliary.Group:
                        IndAuxVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = IndAuxVessel;
                        break;

                    case Auxiliary.Expense:
                        IndSeasonal = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = IndSeasonal;
                        break;

                    case Auxiliary.Aux7:
                        IndNationality = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7Id = IndNationality;
                        break;

                    case Auxiliary.Aux8:
                        IndRank = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = IndRank;
                        break;

                    case Auxiliary.Aux9:
                        AuoShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = AuoShortCode;
                        break;

                    case Auxiliary.Hfmc1:
                        IndHfmc1 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = IndHfmc1;
                        break;

                    case Auxiliary.Hfmc3:
                        IndHfmc3 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc3ShortCode = IndHfmc3;
                        break;

                    case Auxiliary.Vessel:
                        IndVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = IndVessel;
                        break;

                }
            }
            else
            {
                // With no selection, auxType picks which field to null, both on the line and in
                // the lookups' entity.
                switch (auxType)
                {
                    case Auxiliary.General1:
                        IndAuxGen1 = null;
                        AuxiliaryLookups.Entity.Auxiliary.General1Id = null;
                        break;

                    case Auxiliary.General3:
                        IndAuxgen3 = null;
                        AuxiliaryLookups.Entity.Auxiliary.General3Id = null;
                        break;

                    case Auxiliary.Nationality:
                        IndNationality = null;
                        AuxiliaryLookups.Entity.Auxiliary.NationalityId = null;
                        break;

                    case Auxiliary.Rank:
                        IndRank = null;
                        AuxiliaryLookups.Entity.Auxiliary.CrewRankId = null;
                        break;

                    case Auxiliary.Seasonal:
                        IndSeasonal = null;
                        AuxiliaryLookups.Entity.Auxiliary.SeasonalId = null;
                        break;

                    case Auxiliary.VesselManagement:
                        IndAuxVessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.VesselManagementId = null;
                        break;

                    case Auxiliary.Department:
                        IndAuxGen1 = null;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = null;
                        break;

                    case Auxiliary.Employee:
                        IndAuxgen2 = null;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = null;
                        break;

                    case Auxiliary.Project:
                        IndAuxgen3 = null;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = null;
                        break;

                    case Auxiliary.Group:
                        IndAuxVessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = null;
                        break;

                    case Auxiliary.Expense:
                        IndSeasonal = null;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = null;
                        break;

                    case Auxiliary.Aux7:
                        IndNationality = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7Id = null;
                        break;

                    case Auxiliary.Aux8:
                        IndRank = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = null;
                        break;

                    case Auxiliary.Aux9:
                        AuoShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = null;
                        break;

                    case Auxiliary.Hfmc1:
                        IndHfmc1 = null;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = null;
                        break;

                    case Auxiliary.Hfmc3:
                        IndHfmc3 = null;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc3ShortCode = null;
                        break;

                    case Auxiliary.Vessel:
                        IndVessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = null;
                        break;
                }
            }
            // Lets the owner refresh after each auxiliary change.
            if (_raiseCommandChanges != null)
            {
                _raiseCommandChanges();
            }

        }

        /// <summary>
        /// Gets an auxiliary applicable flag for an account number.
        /// </summary>
        /// <param name="chartDetail">The chart detail.</param>
        /// <returns>Task.</returns>
        private async Task GetAccountAuxiliaryFlag(ChartAccountDetailResponseViewModel chartdetail)
        {
            // Does nothing until a constructor has finished.
            if (_isLoaded)
            {
                // Cancels the token of any fetch still running for an earlier selection and
                // creates a new one, so an earlier fetch can stop and only the latest selection's
                // request carries a live token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    var auxRequest = new AuxiliarySearchRequest();

                    auxRequest.AccountId = chartdetail.AccountId;
                    auxRequest.AccountingCompanyId = CoyId;
                    // The recharge code always becomes the customer company. It also becomes the
                    // vessel-aux company, but only when the recharge type equals the
                    // recovery-from-house type code.
                    if (!string.IsNullOrWhiteSpace(IndRechargeCode))
                    {
                        auxRequest.VesselAuxCompanyId = IndRechargeType == EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(CompanyTypeEnum.RECOVERY_FROM_HOUSE).TypeCode ? IndRechargeCode : null;
                        auxRequest.CustomerCompanyId = IndRechargeCode;
                    }

                    // Account auxiliaries and company HFM defaults load in parallel, and both
                    // finish before AccountAuxFlags is replaced. That way the HFM defaults used by
                    // IsAuxiliaryVisible are current when CheckAuxCount runs.
                    var accountAuxFlagsEntity = GetAuxiliaryByAccountCodes(auxRequest, token);
                    var cmyDetail = CompanyChanged(CoyId, token);
                    await Task.WhenAll(new Task[] { accountAuxFlagsEntity, cmyDetail });
                    
                    if (accountAuxFlagsEntity != null)
                    {
                        // Assigning the property recounts auxiliaries and may rebuild the lookups;
                        // the validation rules are then re-registered against the new count.
                        AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(accountAuxFlagsEntity.Result, NavigationContext, false);
                    }

                    RemoveAuxiliaryValidationRules();

                    if (AuxiliaryCount > 0)
                    {
                        AddAuxiliaryValidationRules();
                    }

                    CrewServiceTypeDesc = AccountAuxFlags.CrewServiceTypeDesc;
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Returns null when the call is cancelled, because the cancellation is caught here rather
        /// than passed to the caller.
        /// </summary>
        private async Task<ApplicableAccountAuxiliaries> GetAuxiliaryByAccountCodes(AuxiliarySearchRequest auxRequest, CancellationToken token)
        {
            ApplicableAccountAuxiliaries accountAuxFlagEntity = null;
            // AddIsBusy is paired with RemoveIsBusy in finally, so the busy state is released on
            // success, cancellation or error.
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

        private async Task CompanyChanged(string coyid, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Looks up HFM defaults by accounting company alone, with no company id.
                var request = new GetCompanyHFMAuxDetailsRequest
                {
                    CmpId = null,
                    CmpCoyId = coyid
                };
                // Stored through the property so that bindings are notified.
                CompanyHFMAuxDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyHFMAuxDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Recounts the account's applicable auxiliaries from the eighteen flags on
        /// AccountAuxFlags; each counts only when exactly true, so null means not applicable. It
        /// writes _auxiliaryCount directly because the setter accepts values only during an account
        /// change. Vessel and Group also prefill the line's code from the flags' defaults when the
        /// line has none. For example, Vessel and Hfmc1 true with all others false gives a count of
        /// 2 and makes IsAuxiliaryVisible true. With null flags, the count is zeroed without any
        /// notification.
        /// </summary>
        public void CheckAuxCount()
        {
            _auxiliaryCount = 0;

            if (AccountAuxFlags != null)
            {
                if (AccountAuxFlags.Vessel == true)
                {
                    if (string.IsNullOrEmpty(IndVessel))
                    {
                        IndVessel = AccountAuxFlags.VesselId;
                    }
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.Department == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.Employee == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.Project == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.Group == true)
                {
                    if (string.IsNullOrEmpty(IndAuxVessel))
                    {
                        IndAuxVessel = AccountAuxFlags.AuxGroupId;
                    }
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.Expense == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.Aux7 == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.Aux8 == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.Aux9 == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.Hfmc1 == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.Hfmc3 == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.AuxClaims == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.AuxSeasonal == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.AuxNationality == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.AuxRank == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.AuxGeneral1 == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.AuxGeneral3 == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.AuxVessel == true)
                {
                    _auxiliaryCount++;
                }

                // Raised by hand because the backing field was changed without going through the
                // setter.
                RaisePropertyChanged(() => AuxiliaryCount);

                IsAuxiliaryVisible = AuxiliaryCount > 0;
            }
        }

        /// <summary>
        /// Executes a block of commands after the record has been committed
        /// </summary>
        public void OnCommit()
        {
            // Prompts about recovery only when the line has recovery lines and its
            // original-currency amount differs from the last snapshot. A snapshot of 100.00 with a
            // current 120.00 shows the prompt; an unchanged amount does not.
            if (IndHasRecoveryLines != null && IndHasRecoveryLines.Value == true && IndAmountCurrBeforeCommit != IndAmountCurr)
            {
                var parameters = new DialogParameters
                {
                    Content = "A detail line amount with recovery has changed. Do you need to change the recovery?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = value =>
                    {
                    }
                };

                VMService.DialogService.Confirm(parameters);
            }

            // Snapshots move forward on each commit, so the next commit compares against these
            // values.
            IndAmountCurrBeforeCommit = IndAmountCurr;
            IndAmountBaseCurrBeforeCommit = IndAmountBase;
            IndAmountUsdBeforeCommit = IndAmountUsd;
            IndAmountEuroBeforeCommit = IndAmountEuro;
            IndAmountLocalBeforeCommit = IndAmountLocal;

            if (AuxiliaryLookups != null)
            {
                AuxiliaryLookups.CloneAuxiliary();
            }
        }

        /// <summary>
        /// Sets the currency rates.
        /// </summary>
        /// <param name="refreshedRates">The refreshed rates.</param>
        public void SetCurrencyRates(Dictionary<string, float?> refreshedRates)
        {
            // Only stores the table; amounts are recalculated at the next IndAmountCurr change,
            // not here.
            _currencyRates = refreshedRates;
        }

        /// <summary>
        /// Converts the original amount through USD: USD is the amount divided by CurId's rate, and
        /// euro is USD times the EUR rate. Local and base reuse USD, euro or the original amount
        /// when their currency matches one of those, and otherwise take USD times their own rate.
        /// With rates CurId 0.8, EUR 0.9 and local 1.5, an amount of 100.00 gives USD 125.00, euro
        /// 112.50 and local 187.50.
        /// </summary>
        private void CalculateCurrencyConversions(string accountingCompanyBaseCurrency, string accountingCompanyLocalCurrency)
        {
            if (_currencyRates != null)
            {
                // A null amount is stored as zero on the entity before the comparison below.
                if (IndAmountCurr == null)
                {
                    Entity.IndAmountCurr = 0.00m;
                }

                // A zero amount, or a missing header or base currency, zeroes every derived amount
                // instead.
                if (IndAmountCurr != 0.00m && !string.IsNullOrWhiteSpace(CurId) && !string.IsNullOrWhiteSpace(accountingCompanyBaseCurrency))
                {
                    var usd = EnumsHelper.GetKeyValue(CurrencyConstants.USD);
                    var eur = EnumsHelper.GetKeyValue(CurrencyConstants.EUR);

                    // CurId, EUR and any other local or base currency used must be keys in the
                    // table, since the indexer is read without checking first.
                    var originalCurrencyRate = _currencyRates[CurId];

                    // A null rate for the original currency leaves the derived amounts as they
                    // were, though the owner is still notified below.
                    if (originalCurrencyRate != null)
                    {
                        IndAmountUsd = IndAmountCurr / Decimal.Parse(originalCurrencyRate.ToString(), System.Globalization.NumberStyles.Float);
                        IndAmountEuro = IndAmountUsd * Decimal.Parse(_currencyRates[eur].ToString(), System.Globalization.NumberStyles.Float);

                        if (accountingCompanyLocalCurrency == usd)
                        {
                            IndAmountLocal = IndAmountUsd;
                        }
                        else if (accountingCompanyLocalCurrency == eur)
                        {
                            IndAmountLocal = IndAmountEuro;
                        }
                        else if (accountingCompanyLocalCurrency == CurId)
                        {
                            // When the currencies match, the original amount is used, rounded to
                            // two places.
                            IndAmountLocal = decimal.Round(IndAmountCurr.Value, 2);
                        }
                        else
                        {
                            IndAmountLocal = IndAmountUsd * Decimal.Parse(_currencyRates[accountingCompanyLocalCurrency].ToString(), System.Globalization.NumberStyles.Float);
                            IndAmountLocal = decimal.Round(IndAmountLocal.Value, 2);
                        }

                        if (accountingCompanyBaseCurrency == usd)
                        {
                            IndAmountBase = IndAmountUsd;
                        }
                        else if (accountingCompanyBaseCurrency == eur)
                        {
                            IndAmountBase = IndAmountEuro;
                        }
                        else if (accountingCompanyBaseCurrency == CurId)
                        {
                            IndAmountBase = decimal.Round(IndAmountCurr.Value, 2);
                        }
                        else
                        {
                            IndAmountBase = IndAmountUsd * Decimal.Parse(_currencyRates[accountingCompanyBaseCurrency].ToString(), System.Globalization.NumberStyles.Float);
                            IndAmountBase = decimal.Round(IndAmountBase.Value, 2);
                        }

                        // Rounding comes last, so local and base are derived from unrounded USD
                        // and euro. decimal.Round defaults to banker's rounding: 0.125 becomes
                        // 0.12 and 0.135 becomes 0.14.
                        IndAmountUsd = decimal.Round(IndAmountUsd.Value, 2);
                        IndAmountEuro = decimal.Round(IndAmountEuro.Value, 2);
                        IndAmountBase = decimal.Round(IndAmountBase.Value, 2);
                        IndAmountLocal = decimal.Round(IndAmountLocal.Value, 2);
                    }
                }
                else
                {
                    IndAmountUsd = 0;
                    IndAmountEuro = 0;
                    IndAmountLocal = 0;
                    IndAmountBase = 0;
                }

                // Old values are the temps captured in AfterIndAmountCurrChanging, and new values
                // are the ones just computed. The callback fires whenever rates are set, even when
                // nothing was converted.
                if (_onDetailAmountChanged != null)
                {
                    var currencyValues = new CurrencyValues
                    {
                        OldOriginalAmount = IndAmountCurrTemp,
                        NewOriginalAmount = IndAmountCurr,
                        OldBaseAmount = IndAmountBaseCurrTemp,
                        NewBaseAmount = IndAmountBase,
                        OldUsdAmount = IndAmountUsdTemp,
                        NewUsdAmount = IndAmountUsd,
                        OldEuroAmount = IndAmountEuroTemp,
                        NewEuroAmount = IndAmountEuro,
                        OldLocalAmount = IndAmountLocalTemp,
                        NewLocalAmount = IndAmountLocal
                    };

                    _onDetailAmountChanged(currencyValues);
                }
            }
        }

        /// <summary>
        /// Loads the recovery-file status for one header and detail id into
        /// OcrRecoveryFileStatusResponseData; a cancellation is swallowed and leaves the previous
        /// data in place.
        /// </summary>
        public async Task RcyUploadStatusByHeaderAndDetailId(string inhId, string indId)
        {
            AddIsBusy();
            try
            {
                OcrRecoveryFileStatusResponseData = await VMService.DataService.DocumentProcessingClient.GetAttachmentByHeaderAndDetailId(inhId, indId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Calculates the currency conversions.
        /// </summary>
        protected override void AfterIndAmountCurrChanged()
        {
            // Runs after each original-amount change, so the temp snapshot must already have been
            // taken by AfterIndAmountCurrChanging.
            CalculateCurrencyConversions(_accountingCompanyBaseCurrency, _accountingCompanyLocalCurrency);
        }

        /// <summary>
        /// Prepares for the currency conversions.
        /// </summary>
        protected override void AfterIndAmountCurrChanging(ref decimal? value)
        {
            // Rounds the incoming amount to two places before it is stored, and a null value
            // becomes 0.00 through Convert.ToDecimal. Under the default banker's rounding, 10.005
            // becomes 10.00 and 10.015 becomes 10.02.
            value = decimal.Round(Convert.ToDecimal(value), 2);

            // Captures the amounts as they stand before the change; these form the old side of the
            // CurrencyValues sent after recalculation.
            IndAmountCurrTemp = IndAmountCurr;
            IndAmountBaseCurrTemp = IndAmountBase;
            IndAmountUsdTemp = IndAmountUsd;
            IndAmountEuroTemp = IndAmountEuro;
            IndAmountLocalTemp = IndAmountLocal;
        }

        protected override void AfterIndHasRecoveryLinesChanged()
        {
            // IsRecovery has no backing field, so its notification has to follow
            // IndHasRecoveryLines.
            RaiseIsRecovery();
        }

        public void RaiseIsRecovery()
        {
            RaisePropertyChanged(() => IsRecovery);
        }
        /// <summary>
        /// Perform an action after the entity has been initialized.
        /// </summary>
        protected override void AfterInitialized()
        {
            // Null derived amounts become zero, so after initialization none of them is null.
            IndAmountUsd = IndAmountUsd.HasValue ? IndAmountUsd.Value : 0.00m;
            IndAmountEuro = IndAmountEuro.HasValue ? IndAmountEuro.Value : 0.00m;
            IndAmountLocal = IndAmountLocal.HasValue ? IndAmountLocal.Value : 0.00m;
            IndAmountBase = IndAmountBase.HasValue ? IndAmountBase.Value : 0.00m;

            // Validation is registered here, after the amounts are normalised.
            AddValidationRules();

            // Clearing dirty state last keeps these zero defaults from counting as edits.
            ClearIsDirty();
        }

        /// <summary>
        /// Cleans the up composite view model objects.
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned and released, and both owner callbacks are dropped so
            // nothing calls back into the owner after cleanup; base cleanup runs last.
            if (AccountLookup != null)
            {
                AccountLookup.Cleanup();
                AccountLookup = null;
            }

            if (AuxiliaryLookups != null)
            {
                AuxiliaryLookups.Cleanup();
                AuxiliaryLookups = null;
            }

            // Uses the field directly, so the AccountAuxFlags setter, and with it CheckAuxCount,
            // is not triggered.
            if (_accountAuxFlags != null)
            {
                _accountAuxFlags.Cleanup();
                _accountAuxFlags = null;
            }

            if (_companyHFMAuxDetail != null)
            {
                _companyHFMAuxDetail = null;
            }

            if (_ocrRecoveryFileStatusResponseData != null)
            {
                _ocrRecoveryFileStatusResponseData.Clear();
                _ocrRecoveryFileStatusResponseData = null;
            }

            _onDetailAmountChanged = null;
            _raiseCommandChanges = null;
            base.Cleanup();
        }
    }
}
