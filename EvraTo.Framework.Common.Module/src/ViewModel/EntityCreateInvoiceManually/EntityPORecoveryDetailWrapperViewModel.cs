/*
 * Drives one editable recovery line that charges an amount to a company of a chosen type against a
 * chart account, together with the auxiliary codes that the account uses and a text. Picking an
 * account clears the old aux codes and asks the accounts service which auxiliaries it uses.
 * Assigning that answer to AccountAuxFlags recounts them, and a non-zero count sets
 * IsAuxiliaryVisible, which rebuilds AuxiliaryLookups from the current codes. Choices made in
 * AuxiliaryLookups come back through Auxiliary_SelectedChanged and are written both to the Ind*
 * properties and to the lookup's own auxiliary detail. Validation rules for the fixed fields are
 * added once, while the aux rules are removed and added again each time the account's auxiliaries
 * are known. BindLookControls must run before AccountAuxFlags is first set, because showing the
 * auxiliaries reads AccountLookup.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Constant;
using EvraTo.Contracts.Custom.Common;
using System.Windows.Controls;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityCreateInvoiceManually
{
    public class EntityPORecoveryDetailWrapperViewModel : RecoveryEditEntityResponseViewModel
    {
        #region Variables

        /// <summary>
        /// Written by the RecoveryAmount setter only so that Set raises change notification; the
        /// getter reads IndAmountCurr instead.
        /// </summary>
        private decimal? _recoveryAmount;
        private bool _isAuxiliaryVisible;
        private AuxiliaryLookupsViewModel _auxiliaryLookups;
        /// <summary>
        /// Opens the AuxiliaryCount setter. AccountCodeLookupSelectedItemChanged sets it to true
        /// around its own work, and no other code in this class sets it to true.
        /// </summary>
        private bool _isAuxCountUpdateOnAccountChange = false;
        private int _auxiliaryCount;
        private ApplicableAccountAuxiliariesViewModel _accountAuxFlags;
        private CompanyTypeEnum? _selectedCompanyType;
        private CompanyLookupControlViewModel _companyLookup;
        private ChartDetailAccountLookupControlViewModel _accountLookup;
        /// <summary>
        /// True only while BindLookControls restores the saved account, so that
        /// AccountCodeLookupSelectedItemChanged keeps the aux codes loaded from the entity instead
        /// of clearing them.
        /// </summary>
        private bool _isManuallyAccountSelectionChanged = false;

        private readonly string _chhId;
        private readonly string _coyId;
        private readonly string _curId;
        /// <summary>
        /// Stored as passed, not copied, so Cleanup empties the caller's own list.
        /// </summary>
        private readonly List<CompanyTypeEnum> _companyTypeList;

        /// <summary>
        /// Compared with IdrRechargeCode in validation, because the recovery company may not be the
        /// same as this one.
        /// </summary>
        string _customerCompany;
        /// <summary>
        /// Base currency id for the account lookup filter, taken from the coyCurId constructor
        /// argument.
        /// </summary>
        private String _baseCurrency;

        #endregion

        #region Propeties

        /// <summary>
        /// Thin front for IndAmountCurr: reading returns IndAmountCurr, and writing null stores 0
        /// there, which the amount rule then reports as missing. Example: setting 125.50 makes
        /// IndAmountCurr 125.50, and setting null makes it 0.
        /// </summary>
        public decimal? RecoveryAmount
        {
            get { return IndAmountCurr; }
            set
            {
                Set(() => RecoveryAmount, ref _recoveryAmount, value);
                if (value.HasValue)
                {
                    IndAmountCurr = value.Value;
                }
                else
                {
                    IndAmountCurr = 0;
                }
            }
        }
        /// <summary>
        /// Setting true rebuilds AuxiliaryLookups every time, even when it was already true, from
        /// the selected account and the current Ind* codes, so AccountLookup.SelectedItem must be
        /// set first. Setting false only updates the flag and leaves the old lookups in place.
        /// </summary>
        public bool IsAuxiliaryVisible
        {
            get { return _isAuxiliaryVisible; }
            set
            {
                Set(ref _isAuxiliaryVisible, value, "IsAuxiliaryVisible");
                if (value)
                {
                    //To avoid issue of double loading of lookup as cleanup is async, cleaning up lookup manually.
                    if (AuxiliaryLookups != null)
                    {
                        AuxiliaryLookups.Cleanup();
                    }
                    // Several codes fill two slots each. For example, IndNationality goes to
                    // NationalityId and Aux7Id, and IndAuxGen1 goes to General1Id and
                    // DepartmentId; Auxiliary_SelectedChanged later keeps only the second slot of
                    // such pairs up to date.
                    AuxiliaryLookups = new AuxiliaryLookupsViewModel(_coyId,
                        new GeneralLedgerVoucherAccount()
                        {
                            AccountId = AccountLookup.SelectedItem.AccountId,
                            Auxiliary = new AuxiliaryDetail()
                            {
                                ClaimsId = IndClaims,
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
                            }
                        }, AccountAuxFlags, NavigationContext, Auxiliary_SelectedChanged, "Aux Code", true);
                }
            }
        }

        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get { return _auxiliaryLookups; }
            set { Set(ref _auxiliaryLookups, value, "AuxiliaryLookups"); }
        }
        /// <summary>
        /// Writes from outside are ignored unless _isAuxCountUpdateOnAccountChange is true.
        /// CheckAuxCount bypasses this by writing the backing field directly and raising the
        /// notification itself.
        /// </summary>
        public int AuxiliaryCount
        {
            get { return _auxiliaryCount; }
            set
            {
                if (_isAuxCountUpdateOnAccountChange)
                {
                    Set(() => AuxiliaryCount, ref _auxiliaryCount, value);
                }
            }
        }
        /// <summary>
        /// No change notification is raised here. Every assignment recounts the auxiliaries, which
        /// can set IsAuxiliaryVisible and so rebuild AuxiliaryLookups.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get { return _accountAuxFlags; }
            set
            {
                _accountAuxFlags = value;
                CheckAuxCount();
            }
        }
        /// <summary>
        /// Set returns true only on a real change, so picking the same type again does nothing. A
        /// new non-null type stores its TypeCode metadata in IdrRechargeType and replaces
        /// CompanyLookup with one limited to that type; setting null changes only the field.
        /// </summary>
        public CompanyTypeEnum? SelectedCompanyType
        {
            get { return _selectedCompanyType; }
            set
            {
                var previousCompanyType = _selectedCompanyType;
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    //Creating lookup with new params
                    if (value != null)
                    {
                        IdrRechargeType = value.Value.GetEnumMetadata<RechargeRecoveryType>().TypeCode;

                        //Creating lookup with new params in next lines
                        CompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                                            new CompanyLookupParameters()
                                            {
                                                CompanyType = value,
                                                CompanyTypes = new List<CompanyTypeEnum>() { value.Value },
                                                FetchAPValid = true,
                                                FetchOnlyActivatedAccountingCompanies = true
                                            }, CompanyLookup_SelectedItemChanged,false);
                        // The company is cleared only when moving from one type to another. The
                        // first pick, made from null, keeps IdrRechargeCode and CompanyName, which
                        // lets BindLookControls preselect a saved company right after restoring
                        // the type. Example: changing from Vessel to another type clears
                        // IdrRechargeCode, IdrRecoverFromCmpId and CompanyName.
                        if (previousCompanyType != null)
                        {
                            CompanyLookup_SelectedItemChanged(null);
                        }
                    }
                }
            }
        }
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set { Set(() => CompanyLookup, ref _companyLookup, value); }
        }

        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return _accountLookup; }
            set { Set(() => AccountLookup, ref _accountLookup, value); }
        }

        #endregion Properties

        public bool IsAuxMandatoryDetailsMissing { get; private set; }

        /// <summary>
        /// Only this class can set it, and the rules in AddValidationRules only OR it toward true.
        /// Once an account, company, type, amount or text has been found missing, it stays true for
        /// the life of this object.
        /// </summary>
        public bool IsNonAuxMandatoryDetailsMissing { get; private set; }

        #region Constructor

        /// <summary>
        /// The ids are stored before BindLookControls runs, since it builds the account filter from
        /// _chhId, _curId and _baseCurrency and may restore the company type from _companyTypeList.
        /// </summary>
        public EntityPORecoveryDetailWrapperViewModel(RecoveryEditEntityResponse entity, INavigationContext context,
                                                    string chhId, string coyId,
                                                     List<CompanyTypeEnum> companyTypeList, string curId,
                                                    string coyCurId, string description, decimal? amount, string customerCompany)
            : base(entity, context, isDataFromEntity: false)
        {
            _coyId = coyId;
            _chhId = chhId;
            _curId = curId;
            _baseCurrency = coyCurId;
            _companyTypeList = companyTypeList;
            // Must run before AccountAuxFlags is assigned below, because a non-zero aux count sets
            // IsAuxiliaryVisible, which reads AccountLookup.
            BindLookControls();
            SetStartMarkDirty();

            IndText2 = description;
            // A null amount becomes 0.00, which the amount rule later reports as missing.
            IndAmountCurr = amount ?? 0.00m;

            this._customerCompany = customerCompany;

            if (entity != null)
            {
                // Seeds the auxiliary flags from the saved codes, taking some values straight from
                // entity and others from this view model's own Ind* properties.
                AuxiliaryDetailViewModel auxiliaryDetailViewModel = new AuxiliaryDetailViewModel(new AuxiliaryDetail()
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
                    Hfmc3ShortCode = IndHfmc3,

                }, context);
                // Assigning recounts the auxiliaries through CheckAuxCount, so AuxiliaryCount is
                // current for the test below.
                AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(auxiliaryDetailViewModel, context, 0);
                // Aux rules are removed before any are added, and they are added only when the
                // account uses at least one auxiliary.
                RemoveAuxiliaryValidationRules();
                if (AuxiliaryCount > 0)
                {
                    AddAuxiliaryValidationRules();
                }
            }
            // Rules for the fixed fields are added whether or not an entity was given.
            AddValidationRules();
        }

        /// <summary>
        /// Copies the chosen company's id into both IdrRechargeCode and IdrRecoverFromCmpId and its
        /// name into CompanyName. A null item, or one without an entity, clears all three, which is
        /// how SelectedCompanyType drops a company that belonged to the previous type.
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
                IdrRechargeCode = null;
                IdrRecoverFromCmpId = null;
                CompanyName = null;
            }
        }
        #endregion

        /// <summary>
        /// Builds the account lookup and, for an existing entity, restores the company type, the
        /// company and the account from the saved values. The type is restored first so that
        /// CompanyLookup already exists with the matching filter when the company is preselected.
        /// </summary>
        public void BindLookControls()
        {
            AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCodeLookupSelectedItemChanged, "EntityRecoveryAccount");
            // Limits the account lookup to the given chart header, MaterialCost posting,
            // non-paying accounts in the line and base currencies, recovery lines and active
            // accounts only.
            AccountLookup.Filter = new ChartAccountDetailRequest()
            {
                ChartHeaderId = _chhId,
                ChdPosting = AccountType.MaterialCost.GetKeyValue(),
                IsPayingAccount = false,
                CurrencyId = _curId,
                BaseCurrencyId = _baseCurrency,
                IsRecoveryLine = true,
                FetchOnlyActiveAccounts = true
            };
            //Preselection of lookup value
            if (Entity != null)
            {
                if (IdrRechargeType != null)
                {
                    // Maps the saved IdrRechargeType back to a company type by comparing TypeCode
                    // metadata. The first match in _companyTypeList wins; with no match,
                    // SelectedCompanyType stays null and no CompanyLookup is built here.
                    foreach (CompanyTypeEnum item in _companyTypeList)
                    {
                        RechargeRecoveryType rechargeRecoveryType = item.GetEnumMetadata<RechargeRecoveryType>();
                        if (rechargeRecoveryType != null && string.Equals(rechargeRecoveryType.TypeCode, IdrRechargeType))
                        {
                            SelectedCompanyType = item;
                            break;
                        }
                    }
                }

                // A company is restored only when both its id and its name were saved.
                if (!string.IsNullOrWhiteSpace(IdrRechargeCode) && !string.IsNullOrWhiteSpace(CompanyName))
                {
                    if (CompanyLookup != null)
                    {
                        CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyId = IdrRechargeCode, CompanyName = CompanyName });
                    }
                    else
                    {
                        // Reached when no type was restored; the conditional leaves CompanyTypes
                        // null when SelectedCompanyType is null.
                        CompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                                                new CompanyLookupParameters()
                                                {
                                                    CompanyType = SelectedCompanyType,
                                                    CompanyTypes = SelectedCompanyType == null ? null : new List<CompanyTypeEnum>() { SelectedCompanyType.Value },
                                                    FetchAPValid = true,
                                                    FetchOnlyActivatedAccountingCompanies = true
                                                }, CompanyLookup_SelectedItemChanged, false);
                        CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse() { CompanyId = IdrRechargeCode, CompanyName = CompanyName });
                    }
                }
                // The account is rebuilt from just its id and the chart header id.
                if (AccId != null)
                {
                    // If assigning SelectedItem calls AccountCodeLookupSelectedItemChanged, this
                    // flag stops it from clearing the aux codes just loaded from the entity. The
                    // flag is reset right after.
                    _isManuallyAccountSelectionChanged = true;
                    AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                    { AccountId = AccId, ChartHeaderId = _chhId }, NavigationContext);
                    _isManuallyAccountSelectionChanged = false;
                }
            }
        }

        /// <summary>
        /// Runs when the account changes. A user pick clears every aux code first, since those
        /// codes belong to the old account. For a selected account it stores AccId and starts
        /// GetAccountAuxiliaryFlag without awaiting it, so the flag is already reset by the time
        /// that method's service call is pending.
        /// </summary>
        void AccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if (!_isManuallyAccountSelectionChanged)
            {
                ClearAuxValues();
            }
            _isAuxCountUpdateOnAccountChange = true;
            if (selectedItem != null)
            {
                AccId = selectedItem.AccountId;
                GetAccountAuxiliaryFlag(selectedItem);
            }
            else
            {
                // Clearing the account leaves AccountAuxFlags untouched, so the aux count and
                // lookups of the previous account stay as they are.
                AccId = null;
            }
            _isAuxCountUpdateOnAccountChange = false;
        }

        /// <summary>
        /// Resets the eleven aux codes that the aux validation rules cover; IndClaims is not among
        /// them.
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
        /// Callback from AuxiliaryLookups. A selection is routed by its own AuxType, and its
        /// ShortCode is written both to the matching Ind* property and to the matching slot of
        /// AuxiliaryLookups.Entity.Auxiliary. Aux types not listed are ignored, and
        /// AuxiliaryLookups must be set when this callback runs.
        /// </summary>
        void Auxiliary_SelectedChanged(Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            if (auxSelected != null)
            {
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
                    case Auxiliary.VesselMgmt:
                        IndAuxVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = IndAuxVessel;
                        break;
                    case Auxiliary.Seasonal:
                        IndSeasonal = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = IndSeasonal;
                        break;
                    case Auxiliary.Nationality:
                        IndNationality = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7Id = IndNationality;
                        break;
                    case Auxiliary.Rank:
                        IndRank = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = IndRank;
                        break;
                    case Auxiliary.Aux9:
                        AuoShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = AuoShortCode;
                        break;
                    case Auxiliary.HFMC1:
                        IndHfmc1 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = IndHfmc1;
                        break;
                    case Auxiliary.HFMC3:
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
                // Nothing was picked, so the auxType argument says which code to clear in both
                // places.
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
                    case Auxiliary.VesselMgmt:
                        IndAuxVessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = null;
                        break;
                    case Auxiliary.Seasonal:
                        IndSeasonal = null;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = null;
                        break;
                    case Auxiliary.Nationality:
                        IndNationality = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7Id = null;
                        break;
                    case Auxiliary.Rank:
                        IndRank = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = null;
                        break;
                    case Auxiliary.Aux9:
                        AuoShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = null;
                        break;
                    case Auxiliary.HFMC1:
                        IndHfmc1 = null;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc1ShortCode = null;
                        break;
                    case Auxiliary.HFMC3:
                        IndHfmc3 = null;
                        AuxiliaryLookups.Entity.Auxiliary.Hfmc3ShortCode = null;
                        break;
                    case Auxiliary.Vessel:
                        IndVessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = null;
                        break;
                }
            }
        }

        /// <summary>
        /// Asks the accounts service which auxiliaries the account uses for this accounting company
        /// and, when a company is chosen, for that customer company. Busy state is added before the
        /// call and removed in finally. A cancelled request is swallowed and leaves the flags and
        /// rules as they were.
        /// </summary>
        private async Task GetAccountAuxiliaryFlag(ChartAccountDetailResponseViewModel chartdetail)
        {
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            AddIsBusy();
            try
            {
                AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();
                auxRequest.AccountId = chartdetail.AccountId;
                auxRequest.AccountingCompanyId = _coyId;
                // The selected company is also sent as VesselAuxCompanyId, but only when the
                // recovery type is Vessel. With no company chosen, both ids stay unset.
                if (CompanyLookup != null && CompanyLookup.SelectedItem != null && !string.IsNullOrEmpty(CompanyLookup.SelectedItem.Entity.CompanyId))
                {
                    auxRequest.CustomerCompanyId = CompanyLookup.SelectedItem.Entity.CompanyId;
                    auxRequest.VesselAuxCompanyId = SelectedCompanyType == CompanyTypeEnum.Vessel ? CompanyLookup.SelectedItem.Entity.CompanyId : null;
                }
                var accountAuxFlagsEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, cancelToken);
                // Assigning recounts the auxiliaries and may rebuild AuxiliaryLookups, which the
                // aux rules added below read.
                AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(accountAuxFlagsEntity, NavigationContext,
                    isDataFromEntity: false);
                // Rules from the previous account are removed first, so an account with no
                // auxiliaries ends up with no aux rules at all.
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
        /// Counts one auxiliary for each flag that equals true, so the count runs from 0 to 17, and
        /// shows the aux lookups when it is above 0. Example: with Vessel and Project true and all
        /// others not true, the count is 2 and IsAuxiliaryVisible is set to true. With
        /// AccountAuxFlags null, the count becomes 0 but no notification is raised and
        /// IsAuxiliaryVisible is left unchanged.
        /// </summary>
        public void CheckAuxCount()
        {
            _auxiliaryCount = 0;
            if (AccountAuxFlags != null)
            {
                if (AccountAuxFlags.Vessel == true)
                {
                    // The flags may carry a default vessel. It fills IndVessel only when no vessel
                    // is set yet, so a saved or chosen vessel takes precedence.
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
                    // Same defaulting for the group code, taken from AuxGroupId only when
                    // IndAuxVessel is empty.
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
                // The backing field was written directly, bypassing the guarded setter, so the
                // change is announced here.
                RaisePropertyChanged(() => AuxiliaryCount);
                // Setting true rebuilds AuxiliaryLookups, so the new lookups pick up the defaults
                // filled in above.
                IsAuxiliaryVisible = (AuxiliaryCount > 0);
            }
        }

        /// <summary>
        /// IsAuxMandatoryDetailsMissing is only ever ORed toward true in these rules. Once one
        /// required code is found empty, the flag stays true until something else resets it; each
        /// rule reports an error only for its own empty required code.
        /// </summary>
        private void AddAuxiliaryValidationRules()
        {
            // Each rule checks whether AuxiliaryLookups marks its code as required while the code
            // is empty. The Auxiliary value passed to GetValidationError chooses the message, for
            // example Auxiliary.VesselMgmt for IndAuxVessel. The rules read AuxiliaryLookups each
            // time they run, so it must exist by then.
            AddPropertyValidation(() => IndVessel, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (AuxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(IndVessel));
                return AuxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(IndVessel) ? AuxiliaryLookups.GetValidationError(Auxiliary.Vessel) : null;
            });
            AddPropertyValidation(() => IndAuxGen1, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (AuxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(IndAuxGen1));
                return AuxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(IndAuxGen1) ? AuxiliaryLookups.GetValidationError(Auxiliary.General1) : null;
            });
            AddPropertyValidation(() => IndAuxgen2, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (AuxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(IndAuxgen2));
                return AuxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(IndAuxgen2) ? AuxiliaryLookups.GetValidationError(Auxiliary.General2) : null;
            });
            AddPropertyValidation(() => IndAuxgen3, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (AuxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(IndAuxgen3));
                return AuxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(IndAuxgen3) ? AuxiliaryLookups.GetValidationError(Auxiliary.General3) : null;
            });
            AddPropertyValidation(() => IndAuxVessel, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (AuxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(IndAuxVessel));
                return AuxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(IndAuxVessel) ? AuxiliaryLookups.GetValidationError(Auxiliary.VesselMgmt) : null;
            });
            AddPropertyValidation(() => IndSeasonal, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (AuxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(IndSeasonal));
                return AuxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(IndSeasonal) ? AuxiliaryLookups.GetValidationError(Auxiliary.Seasonal) : null;
            });
            AddPropertyValidation(() => IndNationality, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (AuxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(IndNationality));
                return AuxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(IndNationality) ? AuxiliaryLookups.GetValidationError(Auxiliary.Nationality) : null;
            });
            AddPropertyValidation(() => IndRank, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (AuxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(IndRank));
                return AuxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(IndRank) ? AuxiliaryLookups.GetValidationError(Auxiliary.Rank) : null;
            });
            AddPropertyValidation(() => AuoShortCode, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (AuxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(AuoShortCode));
                return AuxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(AuoShortCode) ? AuxiliaryLookups.GetValidationError(Auxiliary.Aux9) : null;
            });
            AddPropertyValidation(() => IndHfmc1, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (AuxiliaryLookups.IsAuxiliaryHfmc1Required && string.IsNullOrEmpty(IndHfmc1));
                return AuxiliaryLookups.IsAuxiliaryHfmc1Required && string.IsNullOrEmpty(IndHfmc1) ? AuxiliaryLookups.GetValidationError(Auxiliary.HFMC1) : null;
            });
            AddPropertyValidation(() => IndHfmc3, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (AuxiliaryLookups.IsAuxiliaryHfmc3Required && string.IsNullOrEmpty(IndHfmc3));
                return AuxiliaryLookups.IsAuxiliaryHfmc3Required && string.IsNullOrEmpty(IndHfmc3) ? AuxiliaryLookups.GetValidationError(Auxiliary.HFMC3) : null;
            });
        }

        /// <summary>
        /// Drops the rule for each of the eleven aux codes, the same set that
        /// AddAuxiliaryValidationRules adds.
        /// </summary>
        private void RemoveAuxiliaryValidationRules()
        {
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
        /// Rules for the fields that every line needs, whatever the account is.
        /// </summary>
        private void AddValidationRules()
        {
            AddPropertyValidation(() => AccId, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(AccId);
                return string.IsNullOrWhiteSpace(AccId) ? "Account is missing." : null;
            });
            // An empty id reports a missing company; otherwise, an id equal to _customerCompany is
            // rejected. Example: if the chosen company's id matches _customerCompany, the
            // same-company error is shown. Only the empty case sets
            // IsNonAuxMandatoryDetailsMissing.
            AddPropertyValidation(() => IdrRechargeCode, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(IdrRechargeCode);
                return string.IsNullOrWhiteSpace(IdrRechargeCode) ? "Company is missing." : (!string.IsNullOrWhiteSpace(IdrRechargeCode) && IdrRechargeCode == _customerCompany ? "Recovery company cannot be same as customer company." : null);
            });
            AddPropertyValidation(() => SelectedCompanyType, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || !SelectedCompanyType.HasValue;
                return !SelectedCompanyType.HasValue ? "Recovery type is missing." : null;
            });
            // Only exactly zero counts as missing, so a negative amount passes this rule.
            AddPropertyValidation(() => IndAmountCurr, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || IndAmountCurr == decimal.Zero;
                return IndAmountCurr == decimal.Zero ? "Amount is missing." : null;
            });
            AddPropertyValidation(() => IndText2, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(IndText2);
                return string.IsNullOrWhiteSpace(IndText2) ? "Text is missing." : null;
            });
        }

        /// <summary>
        /// Cleans up and drops each owned lookup and the flags, clears the type list and the
        /// company type, and then lets the base clean up. Fields are set directly, so no change
        /// notifications are raised.
        /// </summary>
        public override void Cleanup()
        {
            // This is the list passed to the constructor, so the caller sees it emptied.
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
