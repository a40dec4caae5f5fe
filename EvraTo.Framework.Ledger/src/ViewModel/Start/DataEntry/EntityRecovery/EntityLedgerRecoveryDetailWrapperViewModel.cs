/*
 * Backs one recovery line of a ledger transaction, where the user picks a recovery company type
 * and company, a posting account, an amount, a text and the auxiliary codes the account requires.
 * The constructor keeps the ids it is given and builds the account lookup. For a stored line it
 * then restores the saved company type, company and account, derives the account's aux flags and
 * registers the validation rules. Picking an account runs AccountCodeLookupSelectedItemChanged. In
 * edit mode that handler fetches the account's applicable auxiliaries and the company HFM
 * defaults; in view mode it fetches a read-only aux list instead. Assigning AccountAuxFlags
 * recounts the required auxiliaries and, when any exist, rebuilds the aux popup lookups, whose
 * callback writes each pick back into the entity fields. The validation rules raise
 * IsAuxMandatoryDetailsMissing and IsNonAuxMandatoryDetailsMissing as they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.EntityPurchasing;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry.EntityRecovery
{
    /// <summary>
    /// Wraps a GeneralLedgerTransactionDetailRecoveryMain entity and adds lookups, aux handling and
    /// validation on top of the base recovery view model.
    /// </summary>
    public class EntityLedgerRecoveryDetailWrapperViewModel : GeneralLedgerTransactionDetailRecoveryMainViewModel
    {
        #region Private Member.

        /// <summary>
        /// Written by the RecoveryAmount setter, but the getter never reads it; the amount shown
        /// always comes from AmountCurrency.
        /// </summary>
        private decimal? _recoveryAmount;
        /// <summary>
        /// True for a line that already exists, so that the first account callback keeps the stored
        /// aux state and does not fetch flags again. The callback clears it after that first pass.
        /// </summary>
        private bool _isAuxValuesLoadedFromDB;
        private bool _isAuxiliaryVisible;
        private AuxiliaryLookupsViewModel _auxiliaryLookups;
        /// <summary>
        /// Gate for the AuxiliaryCount setter. It is true only while
        /// AccountCodeLookupSelectedItemChanged runs, including across its awaits, so assignments
        /// made anywhere else are dropped.
        /// </summary>
        private bool _isAuxCountUpdateOnAccountChange;
        /// <summary>
        /// CheckAuxCount writes this field directly and so bypasses the setter gate; it then raises
        /// the change notification itself.
        /// </summary>
        private int _auxiliaryCount;
        private ApplicableAccountAuxiliariesViewModel _accountAuxFlags;
        private CompanyTypeEnum? _selectedCompanyType;
        private CompanyLookupControlViewModel _companyLookup;
        private ChartDetailAccountLookupControlViewModel _accountLookup;
        /// <summary>
        /// Set only around the restoring assignment in BindLookControls, so the account callback
        /// can tell a restore from a user pick and does not wipe the stored aux codes.
        /// </summary>
        private bool _isManuallyAccountSelectionChanged;

        /// <summary>
        /// Chart header id, used in the account lookup filter and in the restored account item.
        /// </summary>
        private readonly string _chhId;
        private readonly string _coyId;
        /// <summary>
        /// Transaction line currency. It is used in the account filter and in the currency-match
        /// validation.
        /// </summary>
        private readonly string _curId;
        /// <summary>
        /// Holds the company types offered for this line; BindLookControls searches it to restore
        /// the stored recovery type. Cleanup clears this list in place, so the caller's list
        /// instance is emptied too.
        /// </summary>
        private readonly List<CompanyTypeEnum> _companyTypeList;
        /// <summary>
        /// Customer company id; the RecoverFromCmpId rule rejects a recovery company equal to it.
        /// </summary>
        private string _customerCompany;
        /// <summary>
        /// Company base currency. It serves as the filter's base currency and as the reference
        /// value for base-currency accounts in validation.
        /// </summary>
        private string _coyCurrId;
        /// <summary>
        /// Aux labels shown in view mode, filled by GetRecoveryAuxiliaryReadOnly.
        /// </summary>
        private List<Lookup> _auxiliaryList;
        /// <summary>
        /// In view mode CheckAuxCount counts nothing, and the first account callback loads the
        /// read-only aux list instead of fetching the flags.
        /// </summary>
        private bool _isInViewMode;
        /// <summary>
        /// Backing field for CompanyHFMAuxDetail, filled by GetCompanyHFMAux.
        /// </summary>
        public CompanyHFMAuxDetails _companyHFMAuxDetail;
        #endregion

        #region Public Properties.
        /// <summary>
        /// Recovery Amount Property.
        /// </summary>
        public decimal? RecoveryAmount
        {
            // Reads AmountCurrency rather than the backing field, so the value shown follows the
            // entity amount, however it was set.
            get
            {
                return AmountCurrency;
            }
            set
            {
                // Raises the change notification for RecoveryAmount before the entity amount is
                // updated.
                Set(() => RecoveryAmount, ref _recoveryAmount, value);

                // A null amount is stored as 0 in AmountCurrency. For example, clearing the field
                // sets AmountCurrency to 0, and the getter then returns 0 rather than null.
                if (value.HasValue)
                {
                    AmountCurrency = value.Value;
                }
                else
                {
                    AmountCurrency = 0;
                }
            }
        }

        /// <summary>
        /// Auxiliary Popup Visible Property.
        /// </summary>
        public bool IsAuxiliaryVisible
        {
            get
            {
                return _isAuxiliaryVisible;
            }
            // Only assigning true does any work: it rebuilds the aux popup lookups from the
            // current codes. Assigning false only records the flag and leaves the existing lookups
            // in place.
            set
            {
                Set(ref _isAuxiliaryVisible, value, nameof(IsAuxiliaryVisible));

                if (value)
                {
                    // Cleans up the previous lookups before replacing them, since the popup is
                    // rebuilt on each opening.
                    AuxiliaryLookups?.Cleanup();

                    // Seeds the popup from the entity fields. Several detail properties read the
                    // same field: AuxNationality fills both NationalityId and Aux7Id, AuxRank
                    // fills both CrewRankId and Aux8Id, and AuxGeneral1 fills both General1Id and
                    // DepartmentId.
                    var auxiliary = new AuxiliaryDetail
                    {
                        CrewRankId = AuxRank,
                        General1Id = AuxGeneral1,
                        General3Id = AuxGeneral3,
                        NationalityId = AuxNationality,
                        SeasonalId = AuxSeasonal,
                        VesselManagementId = AuxVessel,
                        Aux7Id = AuxNationality,
                        Aux8Id = AuxRank,
                        Aux9Id = AuoShortCode,
                        DepartmentId = AuxGeneral1,
                        EmployeeId = AuxGeneral2,
                        EntityVesselId = Vessel,
                        GroupId = AuxVessel,
                        ExpenseId = AuxSeasonal,
                        ProjectId = AuxGeneral3,
                        Hfmc1ShortCode = GltHfmc1,
                        Hfmc3ShortCode = GltHfmc3
                    };

                    // HFM defaults are applied only when the company HFM details and the aux flags
                    // are both loaded. Each code gets its default only if the account requires it
                    // and the line has no short code for it yet.
                    if (CompanyHFMAuxDetail != null && AccountAuxFlags != null)
                    {
                        if (AccountAuxFlags.Hfmc1 == true && string.IsNullOrWhiteSpace(auxiliary.Hfmc1ShortCode) == true)
                        {
                            // The default short code is written back to GltHfmc1 as well, so the
                            // entity keeps it even if the user never opens that lookup.
                            GltHfmc1 = auxiliary.Hfmc1ShortCode = CompanyHFMAuxDetail.Hfmc1ShortCode;
                            // Hfmc1Id is set only here, when the default is used. An existing
                            // short code leaves Hfmc1Id unset in the detail.
                            auxiliary.Hfmc1Id = CompanyHFMAuxDetail.DefaultHfmc1;
                        }

                        // Same defaulting rule for the third HFM code, using DefaultHfmc3 and the
                        // Hfmc3 short code.
                        if (AccountAuxFlags.Hfmc3 == true && string.IsNullOrWhiteSpace(auxiliary.Hfmc3ShortCode) == true)
                        {
                            GltHfmc3 = auxiliary.Hfmc3ShortCode = CompanyHFMAuxDetail.Hfmc3ShortCode;
                            auxiliary.Hfmc3Id = CompanyHFMAuxDetail.DefaultHfmc3;
                        }
                    }

                    // The popup is tied to the accounting company and to the account currently
                    // selected in the lookup, which may be null. Its selection callback is
                    // Auxiliary_SelectedChanged.
                    AuxiliaryLookups = new AuxiliaryLookupsViewModel(_coyId,
                        new GeneralLedgerVoucherAccount
                        {
                            AccountId = _accountLookup?.SelectedItem?.AccountId,
                            Auxiliary = auxiliary
                        }, AccountAuxFlags, NavigationContext,
                        Auxiliary_SelectedChanged, "Aux Code", true);
                }
            }
        }

        /// <summary>
        /// Auxiliary Look Up Property.
        /// </summary>
        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get
            {
                return _auxiliaryLookups;
            }
            set
            {
                Set(ref _auxiliaryLookups, value, nameof(AuxiliaryLookups));
            }
        }

        /// <summary>
        /// Auxiliary Count Property.
        /// </summary>
        public int AuxiliaryCount
        {
            get
            {
                return _auxiliaryCount;
            }
            set
            {
                // Values are stored only while the account callback runs. For example, assigning 3
                // from elsewhere leaves the count unchanged and raises no notification.
                if (_isAuxCountUpdateOnAccountChange)
                {
                    Set(() => AuxiliaryCount, ref _auxiliaryCount, value);
                }
            }
        }

        /// <summary>
        /// Aux Flags Property.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get { return _accountAuxFlags; }
            set
            {
                // The field is assigned without a change notification. CheckAuxCount then recounts
                // the required auxiliaries and may open the aux popup, which builds new lookups
                // from these flags.
                _accountAuxFlags = value;
                CheckAuxCount();
            }
        }

        /// <summary>
        /// Get and set Company Selection Type.
        /// </summary>
        public CompanyTypeEnum? SelectedCompanyType
        {
            get
            {
                return _selectedCompanyType;
            }
            set
            {
                // The block runs only when the value really changes, so selecting the same type
                // again neither rebuilds the company lookup nor clears the chosen company.
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    if (value.HasValue)
                    {
                        // The recovery type code stored on the entity is read from the enum
                        // value's RechargeRecoveryType metadata.
                        RecoveryType = value.Value.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>().TypeCode;

                        // The stored company is cleared only when a lookup already existed. On the
                        // first assignment during BindLookControls, the saved id and name survive
                        // so that the company selection can be restored from them.
                        if (CompanyLookup != null)
                        {
                            RecoverFromCmpId = null;
                            RecoverFromCmpName = null;
                        }

                        // Each type change creates a new company lookup limited to that single
                        // type, fetching AP-valid companies and only activated accounting
                        // companies.
                        CompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                            new CompanyLookupParameters
                            {
                                CompanyType = value,
                                CompanyTypes = new List<CompanyTypeEnum> { value.Value },
                                FetchAPValid = true,
                                FetchOnlyActivatedAccountingCompanies = true,
                            },
                            CompanyLookup_SelectedItemChanged);

                    }
                    else
                    {
                        // Clearing the type clears only the lookup's selection; the lookup object
                        // itself is kept.
                        if (CompanyLookup != null)
                        {
                            CompanyLookup.SelectedItem = null;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Get and set Company Look Up Property.
        /// </summary>
        public CompanyLookupControlViewModel CompanyLookup
        {
            get
            {
                return _companyLookup;
            }
            set
            {
                Set(() => CompanyLookup, ref _companyLookup, value);
            }
        }
        /// <summary>
        /// Get and set Account Look Up Property.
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

        /// <summary>
        /// Specifies whether any aux details are empty.
        /// </summary>
        public bool IsAuxMandatoryDetailsMissing
        {
            // Set by the validation rules, which OR their results into it. The private setter and
            // all shown code only ever raise it, so once true it stays true for this instance.
            get;
            private set;
        }

        /// <summary>
        /// Specifies whether non aux details are empty.
        /// </summary>
        public bool IsNonAuxMandatoryDetailsMissing
        {
            // Raised by the account, company, type, amount and text rules in the same OR fashion,
            // and likewise never lowered in the shown code.
            get;
            private set;
        }

        /// <summary>
        /// Contains Aux labels for readonly mode
        /// </summary>
        public List<Lookup> AuxiliaryList
        {
            get
            {
                return _auxiliaryList;
            }
            set
            {
                Set(() => AuxiliaryList, ref _auxiliaryList, value);
            }
        }

        /// <summary>
        /// Company HFM defaults for the accounting company, used by the IsAuxiliaryVisible setter
        /// to pre-fill empty HFM short codes.
        /// </summary>
        public CompanyHFMAuxDetails CompanyHFMAuxDetail
        {
            get
            {
                return _companyHFMAuxDetail;
            }
            set
            {
                Set(() => CompanyHFMAuxDetail, ref _companyHFMAuxDetail, value);
            }
        }
        #endregion

        #region Constructors.

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="entity">Entity to bind from.</param>
        /// <param name="context">NavigationContext.</param>
        /// <param name="chhId">Chart Header Id.</param>
        /// <param name="coyId">Company Id.</param>
        /// <param name="companyTypeList">company types.</param>
        /// <param name="curId">CurrencyId.</param>
        /// <param name="isNew">New Entity flag.</param>
        /// <param name="customerCompany">customerCompany.</param>
        /// <param name="coyCurrId">coyCurrId.</param>
        public EntityLedgerRecoveryDetailWrapperViewModel(GeneralLedgerTransactionDetailRecoveryMain entity,
            INavigationContext context, string chhId, string coyId, List<CompanyTypeEnum> companyTypeList, string curId,
            bool isNew, string customerCompany, string coyCurrId, bool notValidForRecovery, bool isInViewMode)
            : base(entity, context)
        {
            // The ids are stored before BindLookControls runs, because the account filter and the
            // restoring steps read them.
            _coyId = coyId;
            _chhId = chhId;
            _curId = curId;
            _coyCurrId = coyCurrId;
            _companyTypeList = companyTypeList;
            _customerCompany = customerCompany;
            _isInViewMode = isInViewMode;

            // An existing line marks its aux values as loaded from the database, so the account
            // restore in BindLookControls does not trigger a flag fetch.
            if (!isNew)
            {
                _isAuxValuesLoadedFromDB = true;
            }

            // Builds the lookups and restores the stored company type, company and account.
            BindLookControls();
            SetStartMarkDirty();

            // For a stored line, the aux detail is built from the entity. Some codes come straight
            // from the entity and others through this wrapper's own properties, which read the
            // same entity.
            if (entity != null)
            {
                var auxiliary = new AuxiliaryDetailViewModel(new AuxiliaryDetail
                {
                    Aux7Id = entity.AuxNationality,
                    Aux8Id = entity.AuxRank,
                    Aux9Id = entity.AuoShortCode,
                    ExpenseId = entity.AuxSeasonal,
                    GroupId = entity.AuxVessel,
                    ProjectId = AuxGeneral3,
                    EmployeeId = AuxGeneral2,
                    DepartmentId = AuxGeneral1,
                    VesselManagementId = AuxVessel,
                    SeasonalId = entity.AuxSeasonal,
                    NationalityId = entity.AuxNationality,
                    CrewRankId = entity.AuxRank,
                    EntityVesselId = Vessel,
                    General1Id = AuxGeneral1,
                    General3Id = AuxGeneral3,
                    Hfmc1ShortCode = GltHfmc1,
                    Hfmc3ShortCode = GltHfmc3
                }, context);

                // Assigning the flags runs CheckAuxCount. That sets the aux count and, when it is
                // above zero, opens the popup, which creates the lookups that the aux rules below
                // read.
                AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(auxiliary, context, default(AccountingCompanyType));

                //Temporarily remove Auxiliary Validation Rules..
                RemoveAuxiliaryValidationRules();

                //Add Aux validation rule if present..
                if (AuxiliaryCount > 0)
                {
                    AddAuxiliaryValidationRules();
                }
            }

            // The non-aux rules are registered once, after any aux rules.
            AddValidationRules();

            // A line already known to be invalid for recovery is validated at once, so its errors
            // and missing-detail flags show as soon as it loads.
            if (notValidForRecovery)
            {
                Validate();
            }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public EntityLedgerRecoveryDetailWrapperViewModel() : base()
        {
        }

        #endregion

        #region Private Methods.


        /// <summary>
        /// Mirrors the picked company into the entity's recovery company id and name; a null
        /// selection or a null entity clears both.
        /// </summary>
        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                RecoverFromCmpId = selectedItem.Entity.CompanyId;
                RecoverFromCmpName = selectedItem.Entity.CompanyName;
            }
            else
            {
                RecoverFromCmpId = null;
                RecoverFromCmpName = null;
            }
        }

        /// <summary>
        /// Bind Look controls.
        /// </summary>
        public void BindLookControls()
        {
            // The account lookup is restricted to active detail posting accounts of this chart,
            // for recovery lines, in the line's currency and base currency.
            AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCodeLookupSelectedItemChanged, "LEDGER")
            {
                Filter = new ChartAccountDetailRequest
                {
                    ChartHeaderId = _chhId,
                    ChdPosting = AccountType.Detail.GetKeyValue<AccountType>(),
                    IsPayingAccount = false,
                    FetchOnlyActiveAccounts = true,
                    IsZPDiscarded = true,
                    RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003") != null ? !VMService.ModuleService.GetSecurityKey("Ledger", "1587BA90-38A1-48A4-ABA2-EC607D3BD003").Permission : false,
                    CurrencyId = _curId,
                    BaseCurrencyId = _coyCurrId,
                    IsRecoveryLine = true,
                    ChartAccountType = ChartDetailAccountType.PositionAccount,
                    RestrictRetEarningsAccounts = VMService.ModuleService.GetSecurityKey("Ledger", "844EF946-B5AF-4E6F-835A-74704F38C778") != null ? !VMService.ModuleService.GetSecurityKey("Ledger", "844EF946-B5AF-4E6F-835A-74704F38C778").Permission : false
                }
            };

            // The remaining steps restore the saved selections of a bound entity.
            if (Entity != null)
            {
                if (RecoveryType != null)
                {
                    // The first listed company type whose metadata TypeCode equals the stored
                    // RecoveryType is selected. That assignment creates the company lookup used
                    // just below.
                    foreach (var companyType in _companyTypeList)
                    {
                        RechargeRecoveryType reType = companyType.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>();

                        if (reType != null && string.Equals(reType.TypeCode, RecoveryType))
                        {
                            SelectedCompanyType = companyType;
                            break;
                        }
                    }
                }

                // The company is restored only when both the id and the name are stored and a
                // stored type matched a listed one, which created CompanyLookup.
                if (CompanyLookup != null && !string.IsNullOrEmpty(RecoverFromCmpId) && !string.IsNullOrEmpty(RecoverFromCmpName))
                {
                    CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse
                    {
                        CompanyId = RecoverFromCmpId,
                        CompanyName = RecoverFromCmpName,
                    });
                }

                // The account is restored only when the entity has one.
                if (AccountId != null)
                {
                    ChartDetailCurrencyType chartCurType;

                    // ChartCurrType holds an enum key. Single and Base are matched explicitly, and
                    // any other stored value, including null, is treated as Multiple.
                    if (ChartCurrType == ChartDetailCurrencyType.Single.GetKeyValue<ChartDetailCurrencyType>())
                    {
                        chartCurType = ChartDetailCurrencyType.Single;
                    }
                    else if (ChartCurrType == ChartDetailCurrencyType.Base.GetKeyValue<ChartDetailCurrencyType>())
                    {
                        chartCurType = ChartDetailCurrencyType.Base;
                    }
                    else
                    {
                        chartCurType = ChartDetailCurrencyType.Multiple;
                    }

                    // The flag tells the account callback that this is a restore, so the callback
                    // keeps the stored aux codes.
                    _isManuallyAccountSelectionChanged = true;

                    // A minimal response carrying the stored account, chart and currency values is
                    // enough to show the selection and drive the account callback.
                    AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse
                    {
                        AccountId = AccountId,
                        ChartHeaderId = _chhId,
                        ChartCurrencyId = ChartCurrId,
                        ChartCurrencyType = chartCurType,
                    }, NavigationContext);

                    _isManuallyAccountSelectionChanged = false;
                }
            }
        }

        /// <summary>
        /// Runs each time the account selection changes, whether through the restore above or a
        /// user pick, and chains into the aux fetch.
        /// </summary>
        private async void AccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            // A user pick clears every aux code, since codes chosen for the previous account may
            // not apply to the new one.
            if (!_isManuallyAccountSelectionChanged)
            {
                ClearAuxValues();
            }

            // Opens the AuxiliaryCount gate until the end of this method, including the awaited
            // calls below.
            _isAuxCountUpdateOnAccountChange = true;

            if (selectedItem != null)
            {
                AccountId = selectedItem.AccountId;

                if (selectedItem.ChartCurrencyType.HasValue)
                {
                    // Stores the enum key of the chart currency type; BindLookControls maps it
                    // back when restoring.
                    ChartCurrType = selectedItem.ChartCurrencyType.Value.GetKeyValue<ChartDetailCurrencyType>();
                }

                ChartCurrId = selectedItem.ChartCurrencyId;

                // On the first callback for a stored line, view mode loads the read-only aux
                // labels and takes the count from them. Edit mode keeps the flags already derived
                // in the constructor. The flag is then cleared, so later account changes fetch the
                // flags.
                if (_isAuxValuesLoadedFromDB)
                {
                    if (_isInViewMode)
                    {
                        AuxiliaryList = await GetRecoveryAuxiliaryReadOnly();
                        AuxiliaryCount = AuxiliaryList != null ? AuxiliaryList.Count : 0;
                    }

                    _isAuxValuesLoadedFromDB = false;
                }
                else
                {
                    // The busy counter covers the whole fetch; GetAccountAuxiliaryFlag adds its
                    // own nested entries.
                    AddIsBusy();
                    await GetAccountAuxiliaryFlag(selectedItem);
                    RemoveIsBusy();
                }
            }
            else
            {
                // Clearing the account selection clears the entity account but leaves the chart
                // currency fields and the flags unchanged.
                AccountId = null;
            }

            _isAuxCountUpdateOnAccountChange = false;
        }

        /// <summary>
        /// Nulls all eleven aux fields that the aux validation rules check.
        /// </summary>
        private void ClearAuxValues()
        {
            AuxVessel = null;
            AuxGeneral1 = null;
            AuxGeneral3 = null;
            AuxNationality = null;
            AuxRank = null;
            AuxSeasonal = null;
            AuxGeneral2 = null;
            Vessel = null;
            AuoShortCode = null;
            GltHfmc1 = null;
            GltHfmc3 = null;
        }

        /// <summary>
        /// Writes a popup pick into both the entity field and the popup's own auxiliary detail,
        /// keeping them in step. With a null pick, the auxType argument decides which field to
        /// clear. Any type not listed is ignored.
        /// </summary>
        private void Auxiliary_SelectedChanged(Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            if (auxSelected != null)
            {
                switch (auxSelected.AuxType)
                {
                    case Auxiliary.Department:
                        AuxGeneral1 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = AuxGeneral1;
                        break;
                    case Auxiliary.Employee:
                        AuxGeneral2 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = AuxGeneral2;
                        break;
                    case Auxiliary.Project:
                        AuxGeneral3 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = AuxGeneral3;
                        break;
                    case Auxiliary.Group:
                        AuxVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = AuxVessel;
                        break;
                    case Auxiliary.Expense:
                        AuxSeasonal = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = AuxSeasonal;
                        break;
                    case Auxiliary.Aux7:
                        AuxNationality = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7Id = AuxNationality;
                        break;
                    case Auxiliary.Aux8:
                        AuxRank = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = AuxRank;
                        break;
                    case Auxiliary.Aux9:
                        AuoShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = AuoShortCode;
                        break;
                    case Auxiliary.EntityVessel:
                        Vessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = Vessel;
                        break;
                    // For the HFM codes, the short code is stored into Hfmc1Id and Hfmc3Id, not
                    // into the short-code properties of the popup detail.
                    case Auxiliary.Hfmc1:
                        GltHfmc1 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1Id = GltHfmc1;
                        break;
                    case Auxiliary.Hfmc3:
                        GltHfmc3 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc3Id = GltHfmc3;
                        break;
                }
            }
            else
            {
                switch (auxType)
                {
                    case Auxiliary.Department:
                        AuxGeneral1 = null;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = null;
                        break;
                    case Auxiliary.Employee:
                        AuxGeneral2 = null;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = null;
                        break;
                    case Auxiliary.Project:
                        AuxGeneral3 = null;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = null;
                        break;
                    case Auxiliary.Group:
                        AuxVessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = null;
                        break;
                    case Auxiliary.Expense:
                        AuxSeasonal = null;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = null;
                        break;
                    case Auxiliary.Aux7:
                        AuxNationality = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7Id = null;
                        break;
                    case Auxiliary.Aux8:
                        AuxRank = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = null;
                        break;
                    case Auxiliary.Aux9:
                        AuoShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = null;
                        break;
                    case Auxiliary.EntityVessel:
                        Vessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = null;
                        break;
                    case Auxiliary.Hfmc1:
                        GltHfmc1 = null;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1Id = null;
                        break;
                    case Auxiliary.Hfmc3:
                        GltHfmc3 = null;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc3Id = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Fetches the account's applicable auxiliaries and the company HFM defaults in parallel,
        /// then rebuilds the flags and the aux validation rules.
        /// </summary>
        private async Task GetAccountAuxiliaryFlag(ChartAccountDetailResponseViewModel chartdetail)
        {
            // One token serves both requests, so a single cancellation stops both.
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                var auxRequest = new AuxiliarySearchRequest()
                {
                    AccountId = chartdetail.AccountId,
                    AccountingCompanyId = _coyId,
                };

                // The customer company is sent only when a company with a non-empty id is
                // selected. It is also sent as the vessel aux company only when the selected type
                // is Vessel.
                if (CompanyLookup?.SelectedItem != null && !string.IsNullOrEmpty(CompanyLookup.SelectedItem.Entity.CompanyId))
                {
                    auxRequest.CustomerCompanyId = CompanyLookup.SelectedItem.Entity.CompanyId;
                    auxRequest.VesselAuxCompanyId = SelectedCompanyType == CompanyTypeEnum.Vessel ? CompanyLookup.SelectedItem.Entity.CompanyId : null;
                }

                var accountAuxFlagsEntity = GetAuxiliaryByAccountCodes(auxRequest, cancelToken);
                // Both requests run concurrently. After WhenAll, reading Result does not block.
                await Task.WhenAll(accountAuxFlagsEntity, GetCompanyHFMAux(_coyId, cancelToken));

                if (accountAuxFlagsEntity != null)
                {
                    // Assigning the new flags recounts the auxiliaries and, when the count is
                    // above zero, rebuilds the popup lookups before the rules below are added.
                    AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(accountAuxFlagsEntity.Result, NavigationContext);
                }

                // The old aux rules are removed first, so that re-adding them does not duplicate
                // the registrations.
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
        /// Recounts the auxiliaries the account requires and pre-fills the vessel and group codes
        /// from the flags when they are empty. In view mode the count is left at zero and nothing
        /// is raised or opened.
        /// </summary>
        public void CheckAuxCount()
        {
            _auxiliaryCount = 0;

            if (_isInViewMode == false && AccountAuxFlags != null)
            {
                // An empty vessel code takes the flag's VesselId default.
                if (AccountAuxFlags.Vessel == true)
                {
                    if (string.IsNullOrEmpty(Vessel))
                    {
                        Vessel = AccountAuxFlags.VesselId;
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

                // An empty group code (AuxVessel) takes the flag's AuxGroupId default.
                if (AccountAuxFlags.Group == true)
                {
                    if (string.IsNullOrEmpty(AuxVessel))
                    {
                        AuxVessel = AccountAuxFlags.AuxGroupId;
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

                if (AccountAuxFlags.AuxGeneral1 == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.AuxGeneral3 == true)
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

                if (AccountAuxFlags.AuxSeasonal == true)
                {
                    _auxiliaryCount++;
                }

                if (AccountAuxFlags.AuxVessel == true)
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

                // The count field was written directly, so the notification is raised here. For
                // example, flags with only Vessel and Hfmc1 set give a count of 2.
                RaisePropertyChanged(() => AuxiliaryCount);
                // A count above zero sets IsAuxiliaryVisible to true, which rebuilds the popup
                // lookups each time.
                IsAuxiliaryVisible = AuxiliaryCount > 0;
            }
        }

        /// <summary>
        /// Each rule ORs into IsAuxMandatoryDetailsMissing, and returns its own error message only
        /// when its own required aux field is empty.
        /// </summary>
        private void AddAuxiliaryValidationRules()
        {
            // Every rule reads its required flag from _auxiliaryLookups, which the
            // IsAuxiliaryVisible setter creates.
            AddPropertyValidation(() => Vessel, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(Vessel));
                return _auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(Vessel) ? _auxiliaryLookups.GetValidationError(Auxiliary.EntityVessel) : null;
            });

            AddPropertyValidation(() => AuxGeneral1, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(AuxGeneral1));
                return _auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(AuxGeneral1) ? _auxiliaryLookups.GetValidationError(Auxiliary.Department) : null;
            });

            AddPropertyValidation(() => AuxGeneral2, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(AuxGeneral2));
                return _auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(AuxGeneral2) ? _auxiliaryLookups.GetValidationError(Auxiliary.Employee) : null;
            });

            AddPropertyValidation(() => AuxGeneral3, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(AuxGeneral3));
                return _auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(AuxGeneral3) ? _auxiliaryLookups.GetValidationError(Auxiliary.Project) : null;
            });

            AddPropertyValidation(() => AuxVessel, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(AuxVessel));
                return _auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(AuxVessel) ? _auxiliaryLookups.GetValidationError(Auxiliary.Group) : null;
            });

            // The AuxSeasonal rule uses the seasonal-required flag and reports the Expense
            // validation message.
            AddPropertyValidation(() => AuxSeasonal, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(AuxSeasonal));
                return _auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(AuxSeasonal) ? _auxiliaryLookups.GetValidationError(Auxiliary.Expense) : null;
            });

            AddPropertyValidation(() => AuxNationality, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(AuxNationality));
                return _auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(AuxNationality) ? _auxiliaryLookups.GetValidationError(Auxiliary.Aux7) : null;
            });

            AddPropertyValidation(() => AuxRank, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(AuxRank));
                return _auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(AuxRank) ? _auxiliaryLookups.GetValidationError(Auxiliary.Aux8) : null;
            });

            AddPropertyValidation(() => AuoShortCode, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(AuoShortCode));
                return _auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(AuoShortCode) ? _auxiliaryLookups.GetValidationError(Auxiliary.Aux9) : null;
            });

            AddPropertyValidation(() => GltHfmc1, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryHfmc1Required && string.IsNullOrEmpty(GltHfmc1));
                return _auxiliaryLookups.IsAuxiliaryHfmc1Required && string.IsNullOrEmpty(GltHfmc1) ? _auxiliaryLookups.GetValidationError(Auxiliary.Hfmc1) : null;
            });

            AddPropertyValidation(() => GltHfmc3, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryHfmc3Required && string.IsNullOrEmpty(GltHfmc3));
                return _auxiliaryLookups.IsAuxiliaryHfmc3Required && string.IsNullOrEmpty(GltHfmc3) ? _auxiliaryLookups.GetValidationError(Auxiliary.Hfmc3) : null;
            });
        }

        /// <summary>
        /// Removes all eleven aux rules, pairing with AddAuxiliaryValidationRules so the rules can
        /// be rebuilt after each flag change.
        /// </summary>
        private void RemoveAuxiliaryValidationRules()
        {
            RemovePropertyValidation(() => Vessel);
            RemovePropertyValidation(() => AuxGeneral1);
            RemovePropertyValidation(() => AuxGeneral2);
            RemovePropertyValidation(() => AuxGeneral3);
            RemovePropertyValidation(() => AuxVessel);
            RemovePropertyValidation(() => AuxSeasonal);
            RemovePropertyValidation(() => AuxNationality);
            RemovePropertyValidation(() => AuxRank);
            RemovePropertyValidation(() => AuoShortCode);
            RemovePropertyValidation(() => GltHfmc1);
            RemovePropertyValidation(() => GltHfmc3);
        }

        /// <summary>
        /// Registers the non-aux rules. The property names are the keys of ValidationRules.
        /// </summary>
        private void AddValidationRules()
        {
            // Checks all required aux fields at once. A count of zero always passes.
            AddPropertyValidation(() => AuxiliaryCount, () =>
            {
                if (AuxiliaryCount > 0)
                {
                    if (!CheckAuxiliaryAccount())
                    {
                        IsAuxMandatoryDetailsMissing = true;
                        return "Mandatory aux fields are missing at detail level.";
                    }
                }

                return null;
            });

            // An empty account reports "Account is missing." and raises the non-aux flag.
            AddPropertyValidation(() => AccountId, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(AccountId);

                if (!string.IsNullOrWhiteSpace(AccountId))
                {
                    if (AccountLookup != null && AccountLookup.SelectedItem != null)
                    {
                        // Single-currency accounts must match the line currency both in the
                        // account and on the line. Base accounts need the line currency equal to
                        // the company base currency. For example, with a base account, _coyCurrId
                        // B and _curId A, the error is returned whatever CurrencyId holds. The
                        // check is skipped if any compared id is empty.
                        if ((AccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.Single &&
                            !string.IsNullOrEmpty(AccountLookup.SelectedItem.ChartCurrencyId) &&
                            !string.IsNullOrEmpty(_curId) &&
                            (AccountLookup.SelectedItem.ChartCurrencyId != _curId || CurrencyId != _curId)) ||
                            (AccountLookup.SelectedItem.ChartCurrencyType == ChartDetailCurrencyType.Base &&
                            !string.IsNullOrEmpty(_coyCurrId) &&
                            !string.IsNullOrEmpty(_curId) &&
                            (_coyCurrId != _curId ||
                            CurrencyId != _coyCurrId)))
                        {
                            return "Transaction line currency should match the recovery account currency if it's a single currency account or base currency account.";
                        }
                    }
                }
                else
                {
                    return "Account is missing.";
                }

                return null;
            });

            // The recovery company must be set and must differ from the customer company.
            AddPropertyValidation(() => RecoverFromCmpId, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(RecoverFromCmpId);
                return string.IsNullOrWhiteSpace(RecoverFromCmpId) ? "Company is missing." :

                        (!string.IsNullOrWhiteSpace(RecoverFromCmpId) && RecoverFromCmpId == _customerCompany) ? "Recovery company cannot be same as customer company." : null;

            });

            // This rule is added straight to ValidationRules, guarded by ContainsKey, so a second
            // call does not add the key twice. The key comes from MvvmLight's property-name
            // helper.
            if (!ValidationRules.ContainsKey(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => SelectedCompanyType)))
            {
                ValidationRules.Add(GalaSoft.MvvmLight.ObservableObject.GetPropertyName(() => SelectedCompanyType), () =>
                {
                    IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || SelectedCompanyType == null;
                    return SelectedCompanyType == null ? "Recovery type is missing." : null;
                });
            }

            // A zero amount reports "Amount is missing."; a null amount also raises the non-aux
            // flag.
            AddPropertyValidation(() => RecoveryAmount, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || RecoveryAmount == null || RecoveryAmount.Value == 0;
                return RecoveryAmount.Value == 0 ? "Amount is missing." : null;
            });

            // Empty or whitespace text is reported as missing.
            AddPropertyValidation(() => RecoveryText, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(RecoveryText);
                return string.IsNullOrWhiteSpace(RecoveryText) ? "Text is missing." : null;
            });
        }

        /// <summary>
        /// Returns false at the first required aux field that is empty. The order of the checks
        /// changes only which check stops the chain, not the result.
        /// </summary>
        private bool CheckAuxiliaryAccount()
        {
            if (_auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(AuxNationality))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(AuxRank))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(AuoShortCode))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(AuxGeneral1))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(AuxGeneral2))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(Vessel))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(AuxSeasonal))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(AuxVessel))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(AuxGeneral3))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryHfmc1Required && string.IsNullOrEmpty(GltHfmc1))
            {
                return false;
            }
            else if (_auxiliaryLookups.IsAuxiliaryHfmc3Required && string.IsNullOrEmpty(GltHfmc3))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the aux labels stored for this recovery line by GlrId. Cancellation or a null
        /// reply gives an empty list, so the result is never null.
        /// </summary>
        private async Task<List<Lookup>> GetRecoveryAuxiliaryReadOnly()
        {
            List<Lookup> result = null;
            // Releases any earlier token before a new one is created for this request.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                result = await VMService.DataService.SSFinanceAPI.GetEntityGLRecoveryAuxDetailsByGlrId(GlrId, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
            return result != null ? result : new List<Lookup>();
        }

        /// <summary>
        /// Loads HFM defaults for the accounting company only, with no company id. On cancellation
        /// the previous CompanyHFMAuxDetail stays in place.
        /// </summary>
        private async Task GetCompanyHFMAux(string coyid, CancellationToken token)
        {
            AddIsBusy();

            try
            {
                var request = new GetCompanyHFMAuxDetailsRequest { CmpId = null, CmpCoyId = coyid };
                CompanyHFMAuxDetail = await VMService.DataService.PurchasingDataserviceAPI.GetCompanyHFMAuxDetails(request, token);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Get aux based on Accountcode and cmpid.
        /// </summary>
        /// <param name="auxRequest">Request to the entity.</param>
        private async Task<ApplicableAccountAuxiliaries> GetAuxiliaryByAccountCodes(AuxiliarySearchRequest auxRequest, CancellationToken token)
        {
            // Returns null when the request is cancelled; other exceptions propagate to the
            // caller.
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
        /// Cleanup Method.
        /// </summary>
        public override void Cleanup()
        {
            // Clears the shared company type list and cleans up each child view model. Fields are
            // nulled directly, without change notifications.
            if (_companyTypeList != null)
            {
                _companyTypeList.Clear();
            }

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

            if (_selectedCompanyType != null)
            {
                _selectedCompanyType = null;
            }

            if (_companyLookup != null)
            {
                _companyLookup.Cleanup();
                _companyLookup = null;
            }

            if (_auxiliaryList != null)
            {
                _auxiliaryList.Clear();
                _auxiliaryList = null;
            }

            if (_companyHFMAuxDetail != null)
            {
                _companyHFMAuxDetail = null;
            }
            // The base cleanup runs last, after this class has released its own lookups.
            base.Cleanup();
        }
        #endregion
    }
}
