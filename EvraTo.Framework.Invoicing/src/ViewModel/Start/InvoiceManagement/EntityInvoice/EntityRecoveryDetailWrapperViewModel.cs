/*
 * Edits one recovery line of an entity invoice by wrapping the base recovery response view model
 * with lookups for the account, the company to recover from and the auxiliary codes, plus
 * validation rules. The constructor stores the chart, company and currency context and then calls
 * BindLookControls, which builds the account lookup and restores any saved recovery type, company
 * and account while IsDataLoading and _isManuallyAccountSelectionChanged keep the restore from
 * wiping values. Picking an account clears the auxiliary codes and starts an asynchronous fetch of
 * that account's auxiliary flags and the company's HFM defaults. Assigning AccountAuxFlags
 * recounts the required auxiliaries, which can rebuild AuxiliaryLookups through
 * IsAuxiliaryVisible, and the per-code validation rules are removed and re-added after each such
 * assignment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.EntityInvoice
{
    /// <summary>
    /// Recovery Detail Wrapper View Model
    /// </summary>
    public class EntityRecoveryDetailWrapperViewModel : RecoveryEditEntityResponseViewModel
    {
        #region Property Bindings
        /// <summary>
        /// Backing store for RecoveryAmount; the getter never reads it, because the displayed value
        /// always comes from IndAmountCurr.
        /// </summary>
        private decimal? _recoveryAmount;
        /// <summary>
        /// Property to bind to Recovery Amount display
        /// </summary>
        public decimal? RecoveryAmount
        {
            // Reads through to IndAmountCurr, so an amount set by the constructor or the base
            // entity shows here without this setter having run.
            get { return IndAmountCurr; }
            set
            {
                // Raises the change for RecoveryAmount before IndAmountCurr is updated, so the
                // amount rule in AddValidationRules re-checks on the assignment below.
                Set(() => RecoveryAmount, ref _recoveryAmount, value);

                if (value != null)
                {
                    IndAmountCurr = value.Value;
                }
                else
                {
                    // A cleared amount becomes zero, not null; for example, setting null stores 0
                    // in IndAmountCurr, and the amount rule then reports "Amount is missing."
                    IndAmountCurr = Decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Flips to true from CheckAuxCount whenever at least one auxiliary applies to the account,
        /// and that transition is what builds a fresh AuxiliaryLookups.
        /// </summary>
        private bool _isAuxiliaryVisible;
        /// <summary>
        /// Property to bind to Auxiliary is Visible
        /// </summary>
        public bool IsAuxiliaryVisible
        {
            get { return _isAuxiliaryVisible; }
            set
            {
                // The lookups are rebuilt on every assignment of true, even when the value was
                // already true. Assigning false only stores the flag and leaves any existing
                // lookups in place.
                Set(ref _isAuxiliaryVisible, value);

                if (value)
                {
                    //Clean up the existing lookup First
                    if (AuxiliaryLookups != null)
                    {
                        // Releases the previous lookup before it is replaced, since each account
                        // change can build a new one.
                        AuxiliaryLookups.Cleanup();
                    }

                    // Seeds the lookup from the line's current codes. Several codes feed two slots
                    // each: IndAuxVessel fills GroupId and VesselManagementId, IndSeasonal fills
                    // ExpenseId and SeasonalId, IndNationality fills Aux7Id and NationalityId,
                    // IndRank fills Aux8Id and CrewRankId, IndAuxGen1 fills DepartmentId and
                    // General1Id, and IndAuxgen3 fills ProjectId and General3Id.
                    AuxiliaryDetail entity = new AuxiliaryDetail()
                    {
                        Aux7Id = IndNationality,
                        Aux8Id = IndRank,
                        Aux9Id = AuoShortCode,
                        ExpenseId = IndSeasonal,
                        GroupId = IndAuxVessel,
                        ProjectId = IndAuxgen3,
                        EmployeeId = IndAuxgen2,
                        DepartmentId = IndAuxGen1,
                        VesselManagementId = IndAuxVessel,
                        ClaimsId = IndClaims,
                        SeasonalId = IndSeasonal,
                        NationalityId = IndNationality,
                        CrewRankId = IndRank,
                        EntityVesselId = IndVessel,
                        General1Id = IndAuxGen1,
                        General3Id = IndAuxgen3,
                        Hfmc1ShortCode = IndHfmc1,
                        Hfmc3ShortCode = IndHfmc3
                    };

                    //Set Default Hfmc if Hfmc field is empty for the updated values
                    if (CompanyHFMAuxDetail != null && AccountAuxFlags != null && entity != null)
                    {
                        // A default is used only when the account requires Hfmc1 and no code has
                        // been chosen. A code that is already present is kept.
                        if (AccountAuxFlags.Hfmc1 == true && string.IsNullOrWhiteSpace(entity.Hfmc1ShortCode))
                        {
                            // The chained assignment writes the company default into both the
                            // bound IndHfmc1 and the lookup entity, so the Hfmc1 validation rule
                            // sees the filled value. The default id goes to Hfmc1Id as well.
                            IndHfmc1 = entity.Hfmc1ShortCode = CompanyHFMAuxDetail.Hfmc1ShortCode;
                            entity.Hfmc1Id = CompanyHFMAuxDetail.DefaultHfmc1;
                        }

                        // Same defaulting as Hfmc1, driven by the Hfmc3 flag and the company's
                        // Hfmc3 default.
                        if (AccountAuxFlags.Hfmc3 == true && string.IsNullOrWhiteSpace(entity.Hfmc3ShortCode))
                        {
                            IndHfmc3 = entity.Hfmc3ShortCode = CompanyHFMAuxDetail.Hfmc3ShortCode;
                            entity.Hfmc3Id = CompanyHFMAuxDetail.DefaultHfmc3;
                        }
                    }

                    // Needs an account to be selected in _accountLookup, because its AccountId is
                    // passed in. Selections made in the new lookup come back through
                    // Auxiliary_SelectedChanged.
                    AuxiliaryLookups = new AuxiliaryLookupsViewModel(_coyId,
                        new GeneralLedgerVoucherAccount
                        {
                            AccountId = _accountLookup.SelectedItem.AccountId,
                            Auxiliary = entity
                        },
                        _accountAuxFlags,
                        NavigationContext,
                        Auxiliary_SelectedChanged, "Aux Code", true
                        );
                }
            }
        }

        /// <summary>
        /// Also read directly by every rule in AddAuxiliaryValidationRules to decide which codes
        /// are required and which error text to show.
        /// </summary>
        private AuxiliaryLookupsViewModel _auxiliaryLookups;
        /// <summary>
        /// Property to bind to Auxiliary Detail field
        /// </summary>
        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get { return _auxiliaryLookups; }
            set { Set(ref _auxiliaryLookups, value); }
        }

        /// <summary>
        /// Gate for the AuxiliaryCount setter; AccountCodeLookupSelectedItemChanged sets it to true
        /// only while its own synchronous body runs.
        /// </summary>
        bool _isAuxCountUpdateOnAccountChange = false;
        private int _auxiliaryCount;
        /// <summary>
        /// Property to bind to Auxiliary Count
        /// </summary>
        public int AuxiliaryCount
        {
            get { return _auxiliaryCount; }
            // Outside an account change, writes through this setter are ignored. CheckAuxCount
            // bypasses the setter and writes _auxiliaryCount directly, then raises the change
            // itself.
            set
            {
                if (_isAuxCountUpdateOnAccountChange)
                {
                    Set(() => AuxiliaryCount, ref _auxiliaryCount, value);
                }
            }
        }

        /// <summary>
        /// Holds which auxiliaries apply to the selected account. It is replaced rather than
        /// mutated, both in the constructor and after each account fetch.
        /// </summary>
        private ApplicableAccountAuxiliariesViewModel _accountAuxFlags;
        /// <summary>
        /// Property to bind to Account AuxFlags
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get { return _accountAuxFlags; }
            set
            {
                // The setter raises no change notification of its own, so every caller follows the
                // assignment with RaisePropertyChanged.
                _accountAuxFlags = value;
                // Recounting here means every new set of flags immediately updates AuxiliaryCount
                // and may rebuild the auxiliary lookups.
                CheckAuxCount();
            }
        }

        private CompanyTypeEnum? _selectedCompanyType;
        /// <summary>
        /// Property to bind to the Recovery Type
        /// </summary>
        public CompanyTypeEnum? SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                // Set returns whether the value actually changed, so choosing the same type again
                // neither rebuilds the company lookup nor clears the chosen company.
                var isChanged = Set(() => SelectedCompanyType, ref _selectedCompanyType, value);

                if (isChanged && value != null)
                {
                    // Stores the recovery type as the TypeCode from the enum's
                    // RechargeRecoveryType metadata. BindLookControls uses that same code to map a
                    // saved line back to its enum value.
                    IdrRechargeType = value.Value.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>().TypeCode;

                    // The new company lookup searches only companies of the chosen type, and its
                    // selection comes back through CompanyLookup_SelectedItemChanged.
                    CompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                        new CompanyLookupParameters
                        {
                            CompanyType = value,
                            CompanyTypes = new List<CompanyTypeEnum> { value.Value },
                            FetchAPValid = true,
                            FetchOnlyActivatedAccountingCompanies = true
                        },
                        CompanyLookup_SelectedItemChanged, false);

                    // While BindLookControls restores a saved line, the stored company is kept.
                    // After a user changes the type, the company is cleared so that a company of
                    // the old type does not remain.
                    if (!IsDataLoading)
                    {
                        IdrRechargeCode = null;
                        IdrRecoverFromCmpId = null;
                    }
                }

                // Raised on every assignment, including null, because IsReadOnlyCompanyLookup
                // depends on whether a type is chosen.
                RaisePropertyChanged(() => IsReadOnlyCompanyLookup);
            }
        }

        private CompanyLookupControlViewModel _companyLookup;
        /// <summary>
        /// Property to bind to the Company
        /// </summary>
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set { Set(() => CompanyLookup, ref _companyLookup, value); }
        }

        private ChartDetailAccountLookupControlViewModel _accountLookup;
        /// <summary>
        /// Property to bind to the Account
        /// </summary>
        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return _accountLookup; }
            set { Set(() => AccountLookup, ref _accountLookup, value); }
        }
        #endregion

        #region Properties
        //List of types for Recovery From key value pair
        private readonly List<CompanyTypeEnum> _companyTypeList;
        /// <summary>
        /// Chart header id; it is used to filter the account lookup and is stamped onto the account
        /// that gets restored.
        /// </summary>
        private readonly string _chhId;
        /// <summary>
        /// Accounting company id; it is sent with the auxiliary and HFM requests and is passed to
        /// AuxiliaryLookupsViewModel.
        /// </summary>
        private readonly string _coyId;
        /// <summary>
        /// Line currency passed into the account lookup filter together with the company's base
        /// currency.
        /// </summary>
        private readonly string _curId;

        /// <summary>
        /// Customer company of the invoice; the IdrRechargeCode rule rejects a recovery company
        /// that equals this value.
        /// </summary>
        private string _customerCompany;

        // For Lookup res
        private string _baseCurrency;

        //To filter crew specific account within payables
        List<FNAttributeLookupCodeDetails> _crewSpecificAccountType;

        /// <summary>
        /// True only while BindLookControls assigns the saved account, so that
        /// AccountCodeLookupSelectedItemChanged keeps the restored auxiliary codes instead of
        /// clearing them.
        /// </summary>
        private bool _isManuallyAccountSelectionChanged;

        /// <summary>
        /// Display text for the intercompany flag: null or false gives "No", true gives "Yes", and
        /// no entity gives null.
        /// </summary>
        public string IsIntercompany
        {
            get
            {
                if (Entity != null)
                {
                    if (Entity.IsIntercompanyFlag == null || Entity.IsIntercompanyFlag == false)
                        return "No";
                    else
                        return "Yes";
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// True for the span of BindLookControls; SelectedCompanyType reads it to avoid clearing a
        /// restored company.
        /// </summary>
        private bool IsDataLoading { get; set; }
        /// <summary>
        /// Each auxiliary rule ORs its own outcome into this flag, so a rule that passes does not
        /// undo a miss already reported by another rule.
        /// </summary>
        public bool IsAuxMandatoryDetailsMissing { get; private set; }
        /// <summary>
        /// Accumulated the same way by the rules in AddValidationRules for the account, company,
        /// type, amount and text.
        /// </summary>
        public bool IsNonAuxMandatoryDetailsMissing { get; private set; }

        /// <summary>
        /// Company HFM defaults loaded by GetCompanyHFMAux. IsAuxiliaryVisible uses them to fill an
        /// empty Hfmc1 or Hfmc3 code.
        /// </summary>
        public CompanyHFMAuxDetails _companyHFMAuxDetail;
        public CompanyHFMAuxDetails CompanyHFMAuxDetail
        {
            get { return _companyHFMAuxDetail; }
            set
            {
                Set(() => CompanyHFMAuxDetail, ref _companyHFMAuxDetail, value);
            }
        }
        #endregion
        #region Readonly Properties
        /// <summary>
        /// The line counts as read-only once the entity carries a non-blank FcrId.
        /// </summary>
        public bool IsReadOnlyRecovery
        {
            get
            {
                if (Entity != null)
                    return !string.IsNullOrWhiteSpace(Entity.FcrId);

                return false;
            }
        }

        /// <summary>
        /// The company lookup is locked until a recovery type is chosen, and it stays locked once
        /// FcrId is set; with no entity it is editable.
        /// </summary>
        public bool IsReadOnlyCompanyLookup
        {
            get
            {
                if (Entity != null)
                    return !SelectedCompanyType.HasValue || !string.IsNullOrWhiteSpace(Entity.FcrId);

                return false;
            }
        }

        /// <summary>
        /// Set as a side effect of the IdrRechargeCode rule, so it reflects the most recent
        /// validation of that property.
        /// </summary>
        public bool IsCompanySameAsSupplier { get; private set; }
        #endregion
        #region Constructor
        /// <summary>
        /// Builds the editable line from a saved response, overriding its description and amount
        /// with the values passed in.
        /// </summary>
        public EntityRecoveryDetailWrapperViewModel(RecoveryEditEntityResponse entity, INavigationContext context, string chhId, string coyId, List<CompanyTypeEnum> companyTypeList,
            string curId, string coyCurId, string description, decimal? amount, string customerCompany,
            List<FNAttributeLookupCodeDetails> crewSpecificAccountType) : base(entity, context, false)
        {
            // The context fields must be assigned before BindLookControls, which reads _chhId,
            // _curId, _baseCurrency and _companyTypeList.
            _coyId = coyId;
            _chhId = chhId;
            _curId = curId;
            _baseCurrency = coyCurId;
            _companyTypeList = companyTypeList;
            _crewSpecificAccountType = crewSpecificAccountType;
            // Copied before binding, because the restored account item is built from
            // AccountDescription, CrewType and IsIntercompanyFlag.
            AccountDescription = entity.AccountDescription;
            CrewType = entity.CrewType;
            IsIntercompanyFlag = entity.IsIntercompanyFlag;

            BindLookControls();

            //Set New to be false as this record is loaded from existing entity
            SetStartMarkDirty();

            // The passed description and amount replace whatever the entity held. A null amount
            // becomes 0, which the amount rule then reports as missing.
            IndText2 = description;

            IndAmountCurr = amount.HasValue ? amount.Value : (decimal) 0.00;

            _customerCompany = customerCompany;

            //Check all the Auxiliary details and check if the auxiliary details are available
            if (entity != null)
            {
                //Geting Aux values

                AuxiliaryDetailViewModel aux = new AuxiliaryDetailViewModel(new AuxiliaryDetail()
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
                    ClaimsId = entity.IndClaims,
                    SeasonalId = entity.IndSeasonal,
                    NationalityId = entity.IndNationality,
                    CrewRankId = entity.IndRank,
                    EntityVesselId = IndVessel,
                    General1Id = IndAuxGen1,
                    General3Id = IndAuxgen3,
                    Hfmc1ShortCode = IndHfmc1,
                    Hfmc3ShortCode = IndHfmc3
                }, context);

                // Assigning the flags runs CheckAuxCount, which can set IsAuxiliaryVisible and
                // build AuxiliaryLookups from the account restored by BindLookControls.
                AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(
                    aux,
                    context,
                    AccountingCompanyType.AgentRecovery);
                // The crew service type values come from the saved entity, because the flags
                // object built from the auxiliary detail does not carry them.
                AccountAuxFlags.CrewServiceTypeDesc = entity.CrewServiceTypeDescription;
                AccountAuxFlags.CrewServiceTypeId = entity.CrewServiceTypeId;
                RaisePropertyChanged(() => AccountAuxFlags);

                // Rules are removed before any are added, so the auxiliary rules match the current
                // count; with a count of zero, none remain.
                RemoveAuxiliaryValidationRules();
                if (AuxiliaryCount > 0)
                {
                    AddAuxiliaryValidationRules();
                }
            }

            // Non-auxiliary rules are added once here; the auxiliary rules are re-added whenever
            // the account flags change.
            AddValidationRules();

            RaisePropertyChanged(() => IsReadOnlyRecovery);
            RaisePropertyChanged(() => IsReadOnlyCompanyLookup);
        }

        /// <summary>
        /// Creates an instance with no entity, lookups or context fields, and only raises the
        /// read-only properties, which return false without an entity.
        /// </summary>
        public EntityRecoveryDetailWrapperViewModel()
        {
            RaisePropertyChanged(() => IsReadOnlyRecovery);
            RaisePropertyChanged(() => IsReadOnlyCompanyLookup);
        }

        #endregion

        #region Lookup Methods
        /// <summary>
        /// Handles company picks from CompanyLookup by copying the company id into both
        /// IdrRechargeCode and IdrRecoverFromCmpId.
        /// </summary>
        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                IdrRechargeCode = selectedItem.Entity.CompanyId;
                IdrRecoverFromCmpId = selectedItem.Entity.CompanyId;
                CompanyName = selectedItem.Entity.CompanyName;
            }
            else
            {
                // Clearing the selection nulls both ids but leaves CompanyName as it was.
                IdrRechargeCode = null;
                IdrRecoverFromCmpId = null;
            }
        }

        /// <summary>
        /// Creates the account lookup and, for an existing entity, restores its recovery type,
        /// company and account. IsDataLoading stays true for the whole body so that the restore
        /// does not clear values.
        /// </summary>
        public void BindLookControls()
        {
            IsDataLoading = true;

            //Bind Lookups
            AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCodeLookupSelectedItemChanged, "EDIT");

            // Restricts the lookup to active posting expense accounts for recovery lines in the
            // line and base currencies.
            AccountLookup.Filter = new ChartAccountDetailRequest
            {
                ChartHeaderId = _chhId,
                ChdPosting = AccountType.Posting.GetKeyValue(),
                IsPayingAccount = false,
                CurrencyId = _curId,
                BaseCurrencyId = _baseCurrency,
                IsRecoveryLine = true,
                FetchOnlyActiveAccounts = true,
                RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("Invoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null ? !VMService.ModuleService.GetSecurityKey("Invoicing", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false,
                IsForEntityCrewInvoice = true,
                ChartAccountType = ChartDetailAccountType.Expense,
                IsDebtorAccountRequired = true,
                RestrictRetEarningsAccounts = VMService.ModuleService.GetSecurityKey("Invoicing", "844EF946-B5AF-4E6F-835A-74704F38C778") != null ? !VMService.ModuleService.GetSecurityKey("Invoicing", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false
            };

            if (Entity != null)
            {
                // Maps the stored type code back to its enum value by checking each allowed
                // company type's metadata, stopping at the first match. Setting
                // SelectedCompanyType then creates CompanyLookup.
                if (IdrRechargeType != null)
                {
                    foreach (var item in _companyTypeList)
                    {
                        RechargeRecoveryType rechargeRecoveryType = item.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>();
                        if (rechargeRecoveryType != null && string.Equals(rechargeRecoveryType.TypeCode, IdrRechargeType))
                        {
                            SelectedCompanyType = item;
                            break;
                        }
                    }
                }

                // The company is restored only when both its id and name are present. If no type
                // matched above, a lookup with no type filter is created so that the saved company
                // can still be shown.
                if (!string.IsNullOrWhiteSpace(IdrRecoverFromCmpId) && !string.IsNullOrWhiteSpace(CompanyName))
                {
                    if (CompanyLookup != null)
                        CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse
                        {
                            CompanyId = IdrRecoverFromCmpId,
                            CompanyName = CompanyName
                        });
                    else
                    {
                        CompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                        new CompanyLookupParameters
                        {
                            CompanyType = SelectedCompanyType,
                            CompanyTypes = SelectedCompanyType == null ? null : new List<CompanyTypeEnum> { SelectedCompanyType.Value },
                            FetchAPValid = true,
                            FetchOnlyActivatedAccountingCompanies = true
                        },
                        CompanyLookup_SelectedItemChanged, false);

                        CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse
                        {
                            CompanyId = IdrRecoverFromCmpId,
                            CompanyName = CompanyName
                        });
                    }
                }

                // The flag is raised around the assignment so that the selection handler, if it
                // fires, skips ClearAuxValues and keeps the saved auxiliary codes.
                if (AccId != null)
                {
                    _isManuallyAccountSelectionChanged = true;
                    AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                    {
                        AccountId = AccId,
                        ChartHeaderId = _chhId,
                        ChartDescription = AccountDescription,
                        CrewType = CrewType,
                        IsIntercompany = IsIntercompanyFlag
                    }, NavigationContext);
                    _isManuallyAccountSelectionChanged = false;
                }

            }

            IsDataLoading = false;
        }

        /// <summary>
        /// Reacts to an account pick by copying the account's details onto the line and starting
        /// the fetch of its auxiliary flags.
        /// </summary>
        private void AccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            // A user-driven change clears every auxiliary code, because codes chosen for the
            // previous account may not apply to the new one.
            if (!_isManuallyAccountSelectionChanged)
            {
                ClearAuxValues();
            }

            // Opens the AuxiliaryCount setter gate for the rest of this synchronous handler.
            _isAuxCountUpdateOnAccountChange = true;
            if (selectedItem != null)
            {
                AccId = selectedItem.AccountId;
                AccountDescription = selectedItem.ChartDescription;

                // Finding Crew Type
                if (_crewSpecificAccountType != null && _crewSpecificAccountType.Any()
                    && !String.IsNullOrWhiteSpace(selectedItem.CrewType))
                {
                    foreach (FNAttributeLookupCodeDetails crewItem in _crewSpecificAccountType)
                    {
                        if (crewItem.FlnId == selectedItem.CrewType)
                        {
                            CrewType = crewItem.FlnDescription;
                        }
                    }
                }
                else
                {
                    // An empty list or a blank crew type on the account resets CrewType to null.
                    CrewType = null;
                }
                IsIntercompanyFlag = selectedItem.IsIntercompany;

                //Get Auxiliary flags
                Task auxiliaryFlagTask = GetAccountAuxiliaryFlag(selectedItem);
            }
            else
            {
                // Clearing the account nulls only AccId; the description, crew type and
                // intercompany flag keep their last values.
                AccId = null;
            }

            _isAuxCountUpdateOnAccountChange = false;
        }

        /// <summary>
        /// Method to clear all the auxiliaries
        /// </summary>
        private void ClearAuxValues()
        {
            // Nulls all twelve auxiliary codes, including IndClaims, which no lookup callback in
            // this class sets.
            IndAuxVessel = null;
            IndAuxGen1 = null;
            IndAuxgen3 = null;
            IndNationality = null;
            IndRank = null;
            IndSeasonal = null;
            IndClaims = null;
            IndAuxgen2 = null;
            IndVessel = null;
            AuoShortCode = null;
            IndHfmc1 = null;
            IndHfmc3 = null;
        }

        /// <summary>
        /// Called back by AuxiliaryLookups; it writes the picked short code to the line's bound
        /// property and mirrors it into the lookup's entity so that both stay in step. It requires
        /// AuxiliaryLookups to be non-null.
        /// </summary>
        private void Auxiliary_SelectedChanged(Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            if (auxSelected != null)
            {
                // With a selection, the case is chosen from the selection's own AuxType; any type
                // not listed here is ignored.
                switch (auxSelected.AuxType)
                {
                    case Auxiliary.General1:
                        IndAuxGen1 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = IndAuxGen1;
                        break;

                    case Auxiliary.General2:
                        IndAuxgen2 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = IndAuxgen2;
                        break;

                    case Auxiliary.General3:
                        IndAuxgen3 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = IndAuxgen3;
                        break;

                    case Auxiliary.VesselManagement:
                        IndAuxVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = IndAuxVessel;
                        break;

                    case Auxiliary.Claims:
                        // The Claims pick is stored in IndSeasonal and ExpenseId, the same slots
                        // that IsAuxiliaryVisible seeds from IndSeasonal.
                        IndSeasonal = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = IndSeasonal;
                        break;

                    case Auxiliary.Nationality:
                        IndNationality = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7Id = IndNationality;
                        break;

                    case Auxiliary.CrewRank:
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

                    case Auxiliary.VesselRecorded:
                        IndVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = IndVessel;
                        break;
                }
            }
            else
            {
                // With no selection, the auxType argument says which code to clear, and both the
                // line property and the lookup entity are set to null.
                switch (auxType)
                {
                    case Auxiliary.General1:
                        IndAuxGen1 = null;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = null;
                        break;

                    case Auxiliary.General2:
                        IndAuxgen2 = null;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = null;
                        break;

                    case Auxiliary.General3:
                        IndAuxgen3 = null;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = null;
                        break;

                    case Auxiliary.VesselManagement:
                        IndAuxVessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = null;
                        break;

                    case Auxiliary.Claims:
                        IndSeasonal = null;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = null;
                        break;

                    case Auxiliary.Nationality:
                        IndNationality = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7Id = null;
                        break;

                    case Auxiliary.CrewRank:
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

                    case Auxiliary.VesselRecorded:
                        IndVessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = null;
                        break;
                }
            }
        }

        /// <summary>
        /// To fetch the Payable/Recovery Auxiliary flag based sent account and auxiliary selected.
        /// </summary>
        /// <param name="chartdetail"></param>
        /// <returns></returns>
        private async Task GetAccountAuxiliaryFlag(ChartAccountDetailResponseViewModel chartdetail)
        {
            // Both helper calls share this token, so a cancellation stops the two fetches
            // together.
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            // Each helper adds and removes its own busy entry, so the busy state stays on until
            // this method's finally block runs.
            AddIsBusy();
            try
            {
                var auxRequest = new AuxiliarySearchRequest();
                auxRequest.AccountId = chartdetail.AccountId;
                auxRequest.AccountingCompanyId = _coyId;

                // The customer company is sent only when a company is selected. VesselAuxCompanyId
                // is sent only for the ManagementCompany type and is otherwise null.
                if (CompanyLookup != null && CompanyLookup.SelectedItem != null && !string.IsNullOrEmpty(CompanyLookup.SelectedItem.Entity.CompanyId))
                {
                    auxRequest.CustomerCompanyId = CompanyLookup.SelectedItem.Entity.CompanyId;
                    auxRequest.VesselAuxCompanyId = SelectedCompanyType == CompanyTypeEnum.ManagementCompany ? CompanyLookup.SelectedItem.Entity.CompanyId : null;
                }

                var accountAuxFlagsEntity = GetAuxiliaryByAccountCodes(auxRequest, cancelToken);

                // The account flags and the HFM defaults load concurrently. The flags are assigned
                // only after both finish, so IsAuxiliaryVisible can use the HFM defaults when it
                // rebuilds the lookups.
                await Task.WhenAll(accountAuxFlagsEntity, GetCompanyHFMAux(_coyId, cancelToken));

                if (accountAuxFlagsEntity != null)
                {
                    // Assigning the flags recounts the auxiliaries and may rebuild
                    // AuxiliaryLookups before the rules below read it.
                    AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(accountAuxFlagsEntity.Result, NavigationContext, false);
                    RaisePropertyChanged(() => AccountAuxFlags);
                }

                // Swaps the rule set for the new account: the old rules are always removed, and
                // new ones are added only when some auxiliary applies.
                RemoveAuxiliaryValidationRules();
                if (AuxiliaryCount > 0)
                {
                    AddAuxiliaryValidationRules();
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// To fetch the Company HFM Details
        /// </summary>
        /// <param name="coyid"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task GetCompanyHFMAux(string coyid, CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Looks up HFM defaults by the accounting company alone, with CmpId null; on
                // cancellation the previous value is kept.
                CompanyHFMAuxDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyHFMAuxDetails(new GetCompanyHFMAuxDetailsRequest { CmpId = null, CmpCoyId = coyid }, token);
            }
            catch (OperationCanceledException){ }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// To fetch the account auxiliary flag from the service
        /// </summary>
        /// <param name="auxRequest"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private async Task<ApplicableAccountAuxiliaries> GetAuxiliaryByAccountCodes(AuxiliarySearchRequest auxRequest, CancellationToken token)
        {
            // Returns null when the request is cancelled, because the cancellation is caught here
            // instead of being passed on to Task.WhenAll.
            ApplicableAccountAuxiliaries accountAuxFlagEntity = null;
            AddIsBusy();
            try
            {
                accountAuxFlagEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return accountAuxFlagEntity;
        }

        /// <summary>
        /// To check the count of each auxiliary visible for account knockoff
        /// </summary>
        public void CheckAuxCount()
        {
            // Recomputes from zero each time, counting one for every flag that is true; for
            // example, Vessel and Hfmc1 true with all others false gives 2, which makes
            // IsAuxiliaryVisible true. When the flags are null, the count is zeroed silently and
            // visibility is left unchanged.
            _auxiliaryCount = 0;
            if (AccountAuxFlags != null)
            {
                if (AccountAuxFlags.Vessel == true)
                {
                    // An empty vessel code is prefilled with the account's VesselId; a code that
                    // is already chosen is kept.
                    if (String.IsNullOrEmpty(IndVessel))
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
                    // An empty IndAuxVessel is prefilled with the account's AuxGroupId in the same
                    // way.
                    if (String.IsNullOrEmpty(IndAuxVessel))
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

                // Notifies after all eighteen flags have been checked, so bindings see only the
                // final count.
                RaisePropertyChanged(() => AuxiliaryCount);
                // Reads the field through the getter; a count of zero assigns false, which leaves
                // any existing lookups in place.
                IsAuxiliaryVisible = AuxiliaryCount > 0;
            }

        }

        /// <summary>
        /// Method to Add dynamic validations
        /// </summary>
        private void AddAuxiliaryValidationRules()
        {
            // Each rule adds to the shared missing flag and returns the lookup's error text when its
            // own required code is empty. Whether a code is required is taken from _auxiliaryLookups.
            AddPropertyValidation(() => IndVessel, () =>
            {
                // For example, if the entity vessel is required and IndVessel is empty, the flag
                // becomes true and the rule returns the lookup's VesselRecorded error; once a code
                // is chosen, the rule returns null but the flag stays as it was.
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(IndVessel));

                return _auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(IndVessel) ? _auxiliaryLookups.GetValidationError(Auxiliary.VesselRecorded) : null;
            });

            AddPropertyValidation(() => IndAuxGen1, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(IndAuxGen1));

                return _auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(IndAuxGen1) ? _auxiliaryLookups.GetValidationError(Auxiliary.General1) : null;
            });

            AddPropertyValidation(() => IndAuxgen2, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(IndAuxgen2));

                return _auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(IndAuxgen2) ? _auxiliaryLookups.GetValidationError(Auxiliary.General2) : null;
            });

            AddPropertyValidation(() => IndAuxgen3, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(IndAuxgen3));

                return _auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(IndAuxgen3) ? _auxiliaryLookups.GetValidationError(Auxiliary.General3) : null;
            });

            AddPropertyValidation(() => IndAuxVessel, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(IndAuxVessel));

                return _auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(IndAuxVessel) ? _auxiliaryLookups.GetValidationError(Auxiliary.VesselManagement) : null;
            });

            AddPropertyValidation(() => IndSeasonal, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(IndSeasonal));

                // This rule checks the seasonal requirement but takes its error text from the
                // Claims auxiliary, matching the slot that Auxiliary_SelectedChanged fills for
                // Claims.
                return _auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(IndSeasonal) ? _auxiliaryLookups.GetValidationError(Auxiliary.Claims) : null;
            });

            AddPropertyValidation(() => IndNationality, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(IndNationality));

                return _auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(IndNationality) ? _auxiliaryLookups.GetValidationError(Auxiliary.Nationality) : null;
            });

            AddPropertyValidation(() => IndRank, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(IndRank));

                return _auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(IndRank) ? _auxiliaryLookups.GetValidationError(Auxiliary.CrewRank) : null;
            });

            AddPropertyValidation(() => AuoShortCode, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(AuoShortCode));

                return _auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(AuoShortCode) ? _auxiliaryLookups.GetValidationError(Auxiliary.Aux9) : null;
            });

            AddPropertyValidation(() => IndHfmc1, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryHfmc1Required && string.IsNullOrEmpty(IndHfmc1));

                return _auxiliaryLookups.IsAuxiliaryHfmc1Required && string.IsNullOrEmpty(IndHfmc1) ? _auxiliaryLookups.GetValidationError(Auxiliary.Hfmc1) : null;
            });

            AddPropertyValidation(() => IndHfmc3, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryHfmc3Required && string.IsNullOrEmpty(IndHfmc3));

                return _auxiliaryLookups.IsAuxiliaryHfmc3Required && string.IsNullOrEmpty(IndHfmc3) ? _auxiliaryLookups.GetValidationError(Auxiliary.Hfmc3) : null;
            });
        }

        /// <summary>
        /// Method to Remove dynamic validations
        /// </summary>
        private void RemoveAuxiliaryValidationRules()
        {
            // Removes the rules for the eleven codes covered by AddAuxiliaryValidationRules;
            // IndClaims has no rule in either method.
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
        /// Adds the fixed rules for the line; each one returns the text shown for its property and
        /// ORs its miss into IsNonAuxMandatoryDetailsMissing.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => AccId, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(AccId);

                return string.IsNullOrWhiteSpace(AccId) ? "Account is missing." : null;
            });

            AddPropertyValidation(() => IdrRechargeCode, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(IdrRechargeCode);

                // For example, with _customerCompany "A" and IdrRechargeCode "A", this sets the
                // flag to true and the rule returns the same-company message; a blank code returns
                // "Company is missing." instead.
                IsCompanySameAsSupplier = (!string.IsNullOrWhiteSpace(IdrRechargeCode)) && IdrRechargeCode == _customerCompany;

                return string.IsNullOrWhiteSpace(IdrRechargeCode) ? "Company is missing." : 
                    (!string.IsNullOrWhiteSpace(IdrRechargeCode)) && IdrRechargeCode == _customerCompany ? "Recovery company cannot be same as customer company." : null;
            });

            AddPropertyValidation(() => IdrRechargeType, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(IdrRechargeType);

                return string.IsNullOrWhiteSpace(IdrRechargeType) ? "Recovery type is missing." : null;
            });

            AddPropertyValidation(() => IndAmountCurr, () =>
            {
                // Only exactly zero fails this rule; negative amounts pass.
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || IndAmountCurr == decimal.Zero;

                return IndAmountCurr == decimal.Zero ? "Amount is missing." : null;
            });

            AddPropertyValidation(() => IndText2, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(IndText2);

                return string.IsNullOrWhiteSpace(IndText2) ? "Text is missing." : null;
            });
        }

        #endregion

        #region Cleanup Members

        /// <summary>
        /// Method to cleanup members
        /// </summary>
        public override void Cleanup()
        {
            // Clears the list passed into the constructor itself, so the caller's list is emptied
            // as well.
            if (_companyTypeList != null)
            {
                _companyTypeList.Clear();
            }

            // The fields are nulled directly, without raising change notifications, after each
            // child view model has been cleaned up.
            if (_accountLookup != null)
            {
                _accountLookup.Cleanup();
                _accountLookup = null;
            }

            if (_auxiliaryLookups != null)
            {
                _auxiliaryLookups.Cleanup();
                _auxiliaryLookups = null;
            }

            if (_accountAuxFlags != null)
            {
                _accountAuxFlags.Cleanup();
                _accountAuxFlags = null;
            }

            if (_selectedCompanyType.HasValue)
            {
                _selectedCompanyType = null;
            }

            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }

            if (_companyHFMAuxDetail != null)
            {
                _companyHFMAuxDetail = null;
            }

            // The base cleanup runs last, after this class has released its own lookups and flags.
            base.Cleanup();
        }
        #endregion

    }
}
