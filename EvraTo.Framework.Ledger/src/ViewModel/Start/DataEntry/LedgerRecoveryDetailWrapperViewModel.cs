/*
 * A view model for one recovery detail line of a ledger transaction. It lets the user pick a
 * recovery company type, a company of that type, a ledger account and an amount, plus the
 * auxiliary codes that the chosen account requires. Picking an account fetches that account's
 * auxiliary flags. Assigning the flags counts them, shows the auxiliary lookups when any apply,
 * and swaps in the per-code validation rules. Flag fields pass state between the account callback,
 * the restore path in BindLookControls and the count setter. Validation flags only ever switch to
 * true, so they show whether any rule has failed since construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq.Expressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using EvraTo.Contracts;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    /// <summary>
    /// Recovery Detail ViewModel
    /// </summary>
    public class LedgerRecoveryDetailWrapperViewModel : GeneralLedgerTransactionDetailRecoveryMainViewModel
    {
        private decimal? _recoveryAmount;
        /// <summary>
        /// The getter reads AmountCurrency, not the backing field, so the base entity's amount is
        /// the real store. Assigning null writes 0 into AmountCurrency, and the getter then returns
        /// that 0.
        /// </summary>
        public decimal? RecoveryAmount
        {
            get => AmountCurrency;
            set
            {
                Set(() => RecoveryAmount, ref _recoveryAmount, value);
                if (value != null)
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
        /// Set only for an existing line. It makes the first account selection skip fetching
        /// auxiliary flags, because the constructor builds those flags from the stored entity
        /// codes.
        /// </summary>
        private bool _isAuxValuesLoadedFromDB;

        private bool _isAuxiliaryVisible;
        /// <summary>
        /// The lookups are rebuilt on every assignment of true, even when the value does not
        /// change, so each CheckAuxCount with a count above zero replaces them. Building them reads
        /// _accountLookup.SelectedItem.AccountId, so an account must be selected whenever this
        /// turns true.
        /// </summary>
        public bool IsAuxiliaryVisible
        {
            get => _isAuxiliaryVisible;
            set
            {
                Set(ref _isAuxiliaryVisible, value);
                if (value)
                {
                    AuxiliaryLookups?.Cleanup();
                    // The voucher auxiliary detail is seeded from the line's current codes.
                    // Several codes fill two slots, e.g. AuxNationality goes to both NationalityId
                    // and Aux7Id, and AuxGeneral1 to both General1Id and DepartmentId. Selections
                    // are reported back through Auxiliary_SelectedChanged.
                    AuxiliaryLookups = new AuxiliaryLookupsViewModel(_coyId, new GeneralLedgerVoucherAccount()
                    {
                        AccountId = _accountLookup.SelectedItem.AccountId,
                        Auxiliary = new AuxiliaryDetail
                        {
                            ClaimsId = AuxClaims,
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
                            ProjectId = AuxGeneral3
                        }
                    }, _accountAuxFlags, NavigationContext, Auxiliary_SelectedChanged, "Aux Code", true);
                }
            }
        }

        private AuxiliaryLookupsViewModel _auxiliaryLookups;
        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get => _auxiliaryLookups;
            set => Set(ref _auxiliaryLookups, value);
        }

        /// <summary>
        /// True only while AccountCodeLookupSelectedItemChanged runs. It gates the AuxiliaryCount
        /// setter.
        /// </summary>
        private bool _isAuxCountUpdateOnAccountChange;

        private int _auxiliaryCount;
        /// <summary>
        /// Outside the account-change callback, assignments are ignored. CheckAuxCount writes the
        /// field directly and raises the change itself.
        /// </summary>
        public int AuxiliaryCount
        {
            get => _auxiliaryCount;
            set
            {
                if (_isAuxCountUpdateOnAccountChange)
                {
                    Set(() => AuxiliaryCount, ref _auxiliaryCount, value);
                }
            }
        }

        private ApplicableAccountAuxiliariesViewModel _accountAuxFlags;
        /// <summary>
        /// Every assignment recomputes the auxiliary count, may fill default codes, and may rebuild
        /// the lookups via IsAuxiliaryVisible.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get => _accountAuxFlags;
            set
            {
                _accountAuxFlags = value;
                CheckAuxCount();
            }
        }

        private CompanyTypeEnum? _selectedCompanyType;
        /// <summary>
        /// The old value is captured before Set so that a later switch of type can be told apart
        /// from the first assignment during restore.
        /// </summary>
        public CompanyTypeEnum? SelectedCompanyType
        {
            get => _selectedCompanyType;
            set
            {
                var previousCompanyType = _selectedCompanyType;
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    if (value != null)
                    {
                        // The stored RecoveryType is the TypeCode from the enum's
                        // RechargeRecoveryType metadata. BindLookControls matches on this same
                        // code to restore the type.
                        RecoveryType = value.Value.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>().TypeCode;
                        // A new company lookup is built for each type, limited to that single type
                        // and to activated accounting companies.
                        CompanyLookup = new CompanyLookupControlViewModel(NavigationContext, new CompanyLookupParameters
                        {
                            CompanyType = value,
                            CompanyTypes = new List<CompanyTypeEnum>() { value.Value },
                            FetchAPValid = true,
                            FetchOnlyActivatedAccountingCompanies = true
                        }, CompanyLookup_SelectedItemChanged, false);
                        // The company is cleared only when switching from one type to another. The
                        // first assignment, during restore, keeps the stored company. For example,
                        // null to Customer keeps it, while Customer to Supplier clears
                        // RecoverFromCmpId and RecoverFromCmpName.
                        if (previousCompanyType != null)
                        {
                            CompanyLookup_SelectedItemChanged(null);
                        }
                    }
                    else
                    {
                        // With no type, only the current selection is dropped. The lookup object
                        // itself stays.
                        if (CompanyLookup != null)
                        {
                            CompanyLookup.SelectedItem = null;
                        }
                    }
                }
            }
        }
        private CompanyLookupControlViewModel _companyLookup;
        public CompanyLookupControlViewModel CompanyLookup
        {
            get => _companyLookup;
            set => Set(() => CompanyLookup, ref _companyLookup, value);
        }
        private readonly string _chhId;
        private readonly string _coyId;
        private readonly string _curId;
        private readonly List<CompanyTypeEnum> _companyTypeList;
        /// <summary>
        /// Compared with RecoverFromCmpId in validation, so a line cannot recover from this
        /// company.
        /// </summary>
        private string _customerCompany;
        private ChartDetailAccountLookupControlViewModel _accountLookup;
        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get => _accountLookup;
            set => Set(() => AccountLookup, ref _accountLookup, value);
        }
        /// <summary>
        /// True only while BindLookControls restores the stored account. It stops the account
        /// callback from wiping the restored auxiliary codes.
        /// </summary>
        private bool _isManuallyAccountSelectionChanged = false;
        /// <summary>
        /// Checks if any aux mandatory details are missing
        /// </summary>
        public bool IsAuxMandatoryDetailsMissing { get; private set; }
        /// <summary>
        /// Checks if any non aux mandatory details are missing
        /// </summary>
        public bool IsNonAuxMandatoryDetailsMissing { get; private set; }
        /// <summary>
        /// The fields are assigned first because BindLookControls reads _chhId and
        /// _companyTypeList. The auxiliary flags built from the entity's codes set the count and
        /// the visibility. The auxiliary rules are added only when the count is above zero, and the
        /// general rules come last.
        /// </summary>
        public LedgerRecoveryDetailWrapperViewModel(GeneralLedgerTransactionDetailRecoveryMain entity, INavigationContext context, string chhId, string coyId, List<CompanyTypeEnum> companyTypeList, string curId, bool isNew,string customerCompany)
            : base(entity, context, false)
        {
            _coyId = coyId;
            _chhId = chhId;
            _curId = curId;
            _companyTypeList = companyTypeList;
            _customerCompany = customerCompany;

            if (!isNew)
            {
                _isAuxValuesLoadedFromDB = true;
            }

            BindLookControls();
            SetStartMarkDirty();

            if (entity != null)
            {
                // These flags are built from the codes already stored on the line, not fetched
                // from the service. For an existing line, the account callback during
                // BindLookControls skips the fetch and leaves these in place.
                AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(new AuxiliaryDetailViewModel(new AuxiliaryDetail()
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
                    ClaimsId = entity.AuxClaims,
                    SeasonalId = entity.AuxSeasonal,
                    NationalityId = entity.AuxNationality,
                    CrewRankId = entity.AuxRank,
                    EntityVesselId = Vessel,
                    General1Id = AuxGeneral1,
                    General3Id = AuxGeneral3
                }, context), context, AccountingCompanyType.Customer);
                // Removing first and then adding only for a positive count leaves an account
                // without auxiliaries with none of the nine per-code rules.
                RemoveAuxiliaryValidationRules();
                if (AuxiliaryCount > 0)
                {
                    AddAuxiliaryValidationRules();
                }
            }
            AddValidationRules();
        }
        /// <summary>
        /// Sets no fields or lookups. Every field stays at its default and no validation rules are
        /// added.
        /// </summary>
        public LedgerRecoveryDetailWrapperViewModel()
        {
        }
        /// <summary>
        /// Mirrors the chosen company's id and name onto the line. A null item, or an item with no
        /// entity, clears both.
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
        /// Builds the account lookup and, for an existing entity, restores the company type, then
        /// the company, then the account, in that order. The company step depends on the lookup
        /// created when the type is set.
        /// </summary>
        public void BindLookControls()
        {
            AccountLookup = new ChartDetailAccountLookupControlViewModel(
                NavigationContext, AccountCodeLookupSelectedItemChanged, "LEDGER");
            // RestrictControlAccounts is false when the security key is not found. Otherwise it is
            // the inverse of its Permission, so control accounts are restricted when the
            // permission is false.
            AccountLookup.Filter = new ChartAccountDetailRequest
            {
                ChartHeaderId = _chhId,
                ChdPosting = EnumsHelper.GetKeyValue(AccountType.AccountRangeHeader),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
                IsZPDiscarded = true,
                RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") == null ? false : !VMService.ModuleService.GetSecurityKey("Ledger", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission
            };

            if (Entity != null)
            {
                if (RecoveryType != null)
                {
                    // The first list entry whose metadata TypeCode equals the stored RecoveryType
                    // is selected. If none matches, SelectedCompanyType and CompanyLookup stay
                    // unset.
                    foreach (CompanyTypeEnum companyType in _companyTypeList)
                    {
                        RechargeRecoveryType rechargeRecoveryType = companyType.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>();
                        if (rechargeRecoveryType != null && string.Equals(rechargeRecoveryType.TypeCode, RecoveryType))
                        {
                            SelectedCompanyType = companyType;
                            break;
                        }
                    }
                }
                // The company is restored only when both id and name are stored and the type above
                // was matched, which is when CompanyLookup exists.
                if (CompanyLookup != null && !string.IsNullOrEmpty(RecoverFromCmpId) && !string.IsNullOrEmpty(RecoverFromCmpName))
                {
                    CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
                    {
                        CompanyId = RecoverFromCmpId,
                        CompanyName = RecoverFromCmpName
                    });
                }
                if (AccountId != null)
                {
                    // The callback reads this flag before its first await. So when the lookup
                    // raises the callback during this assignment, the stored auxiliary codes are
                    // kept. The flag is reset right after.
                    _isManuallyAccountSelectionChanged = true;
                    // A minimal item carrying only the account id and chart header id is used to
                    // show the stored account.
                    AccountLookup.SelectedItem =
                        new ChartAccountDetailResponseViewModel(
                            new ChartAccountDetailResponse { AccountId = AccountId, ChartHeaderId = _chhId },
                            NavigationContext);
                    _isManuallyAccountSelectionChanged = false;
                }
            }
        }

        /// <summary>
        /// Callback method to execute when there is a change in selected account code
        /// </summary>
        /// <param name="selectedItem">Selected Item to Execute</param>
        private async void AccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            // Any account change made by the user clears all ten auxiliary codes, since they
            // belong to the previous account.
            if (!_isManuallyAccountSelectionChanged)
            {
                ClearAuxValues();
            }

            // Opens the window in which AuxiliaryCount assignments take effect. It closes only
            // after the awaited fetch finishes.
            _isAuxCountUpdateOnAccountChange = true;

            if (selectedItem != null)
            {
                AccountId = selectedItem.AccountId;

                // The first selection for a loaded line consumes the flag without fetching. Every
                // later selection fetches fresh flags.
                if (_isAuxValuesLoadedFromDB)
                {
                    _isAuxValuesLoadedFromDB = false;
                }
                else
                {
                    AddIsBusy();
                    await GetAccountAuxiliaryFlag(selectedItem);
                    RemoveIsBusy();
                }
            }
            else
            {
                AccountId = null;
            }
            _isAuxCountUpdateOnAccountChange = false;
        }

        /// <summary>
        /// Clears the ten entity-level auxiliary codes. The lookups' own detail is not touched.
        /// </summary>
        private void ClearAuxValues()
        {
            AuxVessel = null;
            AuxGeneral1 = null;
            AuxGeneral3 = null;
            AuxNationality = null;
            AuxRank = null;
            AuxSeasonal = null;
            AuxClaims = null;
            AuxGeneral2 = null;
            Vessel = null;
            AuoShortCode = null;
        }

        /// <summary>
        /// Callback method to Execute when Aux Details are Changed
        /// </summary>
        /// <param name="auxType">Aux Type</param>
        /// <param name="auxSelected">Aux Selected</param>
        private void Auxiliary_SelectedChanged(Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            // A selection writes its short code both to the line property and to the matching slot
            // of the lookups' voucher detail, so the two stay in step. Kinds not listed here are
            // ignored.
            if (auxSelected != null)
            {
                switch (auxSelected.AuxType)
                {
                    case Auxiliary.Department:
                        AuxGeneral1 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = AuxGeneral1;
                        break;
                    case Auxiliary.MiscGeneral1:
                        AuxGeneral2 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = AuxGeneral2;
                        break;
                    case Auxiliary.MiscGeneral2:
                        AuxGeneral3 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = AuxGeneral3;
                        break;
                    case Auxiliary.AuxiliaryGroup:
                        AuxVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = AuxVessel;
                        break;
                    case Auxiliary.Aux6:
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
                    case Auxiliary.Entity:
                        Vessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = Vessel;
                        break;
                }
            }
            else
            {
                // A cleared selection has no entity to inspect, so the reported auxType decides
                // which code and slot become null.
                switch (auxType)
                {
                    case Auxiliary.Department:
                        AuxGeneral1 = null;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = null;
                        break;
                    case Auxiliary.MiscGeneral1:
                        AuxGeneral2 = null;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = null;
                        break;
                    case Auxiliary.MiscGeneral2:
                        AuxGeneral3 = null;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = null;
                        break;
                    case Auxiliary.AuxiliaryGroup:
                        AuxVessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = null;
                        break;
                    case Auxiliary.Aux6:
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
                    case Auxiliary.Entity:
                        Vessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Gets the aux flags for the selected account
        /// </summary>
        /// <param name="chartdetail">Chart detail</param>
        private async Task GetAccountAuxiliaryFlag(ChartAccountDetailResponseViewModel chartdetail)
        {
            // The wait is bracketed by AddIsBusy and the RemoveIsBusy in finally, so the busy
            // count is restored even when the call fails or is cancelled.
            var cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                // The account and the accounting company are always sent. The customer pair is
                // added only when the selected company carries both a company id and an accounting
                // company id.
                AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();
                auxRequest.AccountId = chartdetail.AccountId;
                auxRequest.AccountingCompanyId = _coyId;

                if (CompanyLookup != null && CompanyLookup.SelectedItem != null &&
                    !string.IsNullOrEmpty(CompanyLookup.SelectedItem.Entity.CompanyId) && !string.IsNullOrEmpty(CompanyLookup.SelectedItem.Entity.AccountingCompanyId))
                {
                    auxRequest.CustomerCompanyId = CompanyLookup.SelectedItem.Entity.CompanyId;
                    auxRequest.CustomerAccountingCompanyId = CompanyLookup.SelectedItem.Entity.AccountingCompanyId;
                }
                ApplicableAccountAuxiliaries accountAuxFlagsEntity =
                    await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, cancelToken);

                // Assigning the flags runs CheckAuxCount, which may rebuild the lookups. The rules
                // are then rebuilt so that they read the new required flags.
                AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(accountAuxFlagsEntity, NavigationContext, false);
                RemoveAuxiliaryValidationRules();
                if (AuxiliaryCount > 0)
                {
                    AddAuxiliaryValidationRules();
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Counts the flags that are set to true. A null flag and a false flag both count as off,
        /// and sixteen flags are checked. For example, with Vessel and Department true and the rest
        /// null, the count is 2, IsAuxiliaryVisible becomes true and the lookups are rebuilt. With
        /// no flags object, the count becomes 0, but no change is raised and visibility is left as
        /// it was.
        /// </summary>
        public void CheckAuxCount()
        {
            _auxiliaryCount = 0;
            if (AccountAuxFlags != null)
            {
                if ((AccountAuxFlags.Vessel != null && AccountAuxFlags.Vessel != false))
                {
                    // An empty Vessel code is defaulted from the flags' VesselId. A code already
                    // entered is kept.
                    if (string.IsNullOrEmpty(Vessel))
                    {
                        Vessel = AccountAuxFlags.VesselId;
                    }
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.Department != null && AccountAuxFlags.Department != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.Employee != null && AccountAuxFlags.Employee != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.Project != null && AccountAuxFlags.Project != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.Group != null && AccountAuxFlags.Group != false))
                {
                    // In the same way, an empty AuxVessel is defaulted from the flags' AuxGroupId.
                    if (string.IsNullOrEmpty(AuxVessel))
                    {
                        AuxVessel = AccountAuxFlags.AuxGroupId;
                    }
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.Expense != null && AccountAuxFlags.Expense != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.Aux7 != null && AccountAuxFlags.Aux7 != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.Aux8 != null && AccountAuxFlags.Aux8 != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.Aux9 != null && AccountAuxFlags.Aux9 != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.AuxClaims != null && AccountAuxFlags.AuxClaims != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.AuxGeneral1 != null && AccountAuxFlags.AuxGeneral1 != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.AuxGeneral3 != null && AccountAuxFlags.AuxGeneral3 != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.AuxNationality != null && AccountAuxFlags.AuxNationality != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.AuxRank != null && AccountAuxFlags.AuxRank != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.AuxSeasonal != null && AccountAuxFlags.AuxSeasonal != false))
                {
                    _auxiliaryCount++;
                }
                if ((AccountAuxFlags.AuxVessel != null && AccountAuxFlags.AuxVessel != false))
                {
                    _auxiliaryCount++;
                }
                // Raised by hand because the field was written directly, bypassing the gated
                // setter.
                RaisePropertyChanged(() => AuxiliaryCount);
                IsAuxiliaryVisible = AuxiliaryCount > 0;
            }
        }

        /// <summary>
        /// Each rule makes IsAuxMandatoryDetailsMissing sticky: once true it stays true, while each
        /// aux rule reports an error only for its own empty required code. The rules read
        /// _auxiliaryLookups, which must be built before validation runs.
        /// </summary>
        private void AddAuxiliaryValidationRules()
        {
            // Each rule pairs a property with the required flag on the lookups and with the
            // Auxiliary kind whose message it shows. The pairs match those in
            // Auxiliary_SelectedChanged, e.g. AuxGeneral1 with Department and AuoShortCode with
            // Aux9.
            AddPropertyValidation(() => Vessel, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(Vessel));
                return _auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(Vessel) ? _auxiliaryLookups.GetValidationError(Auxiliary.Entity) : null;
            });

            AddPropertyValidation(() => AuxGeneral1, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(AuxGeneral1));
                return _auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(AuxGeneral1) ? _auxiliaryLookups.GetValidationError(Auxiliary.Department) : null;
            });

            AddPropertyValidation(() => AuxGeneral2, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(AuxGeneral2));
                return _auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(AuxGeneral2) ? _auxiliaryLookups.GetValidationError(Auxiliary.MiscGeneral1) : null;
            });

            AddPropertyValidation(() => AuxGeneral3, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(AuxGeneral3));
                return _auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(AuxGeneral3) ? _auxiliaryLookups.GetValidationError(Auxiliary.MiscGeneral2) : null;
            });

            AddPropertyValidation(() => AuxVessel, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(AuxVessel));
                return _auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(AuxVessel) ? _auxiliaryLookups.GetValidationError(Auxiliary.AuxiliaryGroup) : null;
            });

            AddPropertyValidation(() => AuxSeasonal, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(AuxSeasonal));
                return _auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(AuxSeasonal) ? _auxiliaryLookups.GetValidationError(Auxiliary.Aux6) : null;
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
        }

        /// <summary>
        /// Drops all nine per-code rules so that the set added next reflects only the current
        /// account.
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
        }

        /// <summary>
        /// The general rules. Each one also feeds the sticky IsNonAuxMandatoryDetailsMissing, which
        /// nothing in this class sets back to false.
        /// </summary>
        private void AddValidationRules()
        {
            // A single summary error is reported when the account needs auxiliaries and any
            // required code is empty. CheckAuxiliaryAccount reads the lookups, which exist here
            // because a positive count makes CheckAuxCount build them.
            AddPropertyValidation(() => AuxiliaryCount, () =>
            {
                if (AuxiliaryCount > 0)
                {
                    if (!CheckAuxiliaryAccount())
                    {
                        return $"Mandatory aux fields are missing at detail level.";
                    }
                }
                return null;
            });

            AddPropertyValidation(() => AccountId, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(AccountId);
                return string.IsNullOrWhiteSpace(AccountId) ? "Account is missing." : null;
            });

            // Empty or whitespace gives "Company is missing.". An id equal to the customer
            // company, e.g. both "C1", gives the same-company error. Any other value passes.
            AddPropertyValidation(() => RecoverFromCmpId, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(RecoverFromCmpId);
                return string.IsNullOrWhiteSpace(RecoverFromCmpId) ? "Company is missing."
                    : !string.IsNullOrWhiteSpace(RecoverFromCmpId) && RecoverFromCmpId == _customerCompany ? "Recovery company cannot be same as customer company."
                    : null;
            });

            // Added straight to the ValidationRules dictionary. The key check keeps a second call
            // from adding the same key twice.
            if (!ValidationRules.ContainsKey(GetPropertyName(() => SelectedCompanyType)))
            {
                ValidationRules.Add(GetPropertyName(() => SelectedCompanyType), () =>
                {
                    IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || !SelectedCompanyType.HasValue;
                    return !SelectedCompanyType.HasValue ? "Recovery type is missing." : null;
                });
            }

            // The missing flag treats both null and 0 as missing, while the message is tied to a
            // value of 0.
            AddPropertyValidation(() => RecoveryAmount, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || (!RecoveryAmount.HasValue || RecoveryAmount.Value == 0);
                return RecoveryAmount.Value == 0 ? "Amount is missing." : null;
            });

            // A text made only of whitespace counts as missing.
            AddPropertyValidation(() => RecoveryText, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(RecoveryText);
                return string.IsNullOrWhiteSpace(RecoveryText) ? "Text is missing." : null;
            });
        }

        /// <summary>
        /// Checks the same nine pairs as the per-code rules, in a fixed order. It returns false at
        /// the first required code that is empty, and true when none is missing.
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
            return true;
        }

        /// <summary>
        /// The company type list is the caller's instance, so clearing it empties the caller's list
        /// too. Each child view model is cleaned up and its field nulled before the base cleanup
        /// runs.
        /// </summary>
        public override void Cleanup()
        {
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
            base.Cleanup();
        }
    }
}
