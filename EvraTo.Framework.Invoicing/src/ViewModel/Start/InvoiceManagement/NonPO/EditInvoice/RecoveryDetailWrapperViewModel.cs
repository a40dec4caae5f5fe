/*
 * Edits one recovery line of a non-PO invoice: an account, a recovery company type and company, an
 * amount, a text and the account's auxiliary codes, all kept in the inherited recharge entity
 * properties. The constructor builds the account lookup, puts any saved type, company and account
 * back into the lookups, then loads the auxiliary flags and adds validation rules. Picking an
 * account clears the old auxiliary codes and fetches, without awaiting, which auxiliaries the new
 * account uses. CheckAuxCount turns those flags into AuxiliaryCount, which sets IsAuxiliaryVisible
 * and rebuilds AuxiliaryLookups. Codes chosen there come back through Auxiliary_SelectedChanged,
 * and the auxiliary validation rules read the lookups' required flags.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Threading;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;


namespace EvraTo.Framework.Invoicing.ViewModel.Start.InvoiceManagement.NonPO.EditInvoice
{
    public class RecoveryDetailWrapperViewModel : InvoiceDetailRechargeEntityViewModel
    {
        /// <summary>
        /// Chart header id; it scopes the account lookup filter and the account that is put back
        /// into the lookup.
        /// </summary>
        private readonly string _chhId;
        /// <summary>
        /// Accounting company id, passed to the auxiliary lookups and to the auxiliary flag
        /// request.
        /// </summary>
        private readonly string _coyId;
        private readonly string _curId;
        /// <summary>
        /// Candidate company types searched to find the one whose type code matches the saved
        /// IdrRechargeType; Cleanup empties this same list object, which is the caller's list since
        /// the constructor stores the reference.
        /// </summary>
        private readonly List<CompanyTypeEnum> _companyTypeList;
        /// <summary>
        /// Company id that the recovery company must differ from; only the IdrRechargeCode
        /// validation rule reads it.
        /// </summary>
        private string _customerCompany;

        private decimal? _recoveryAmount;
        /// <summary>
        /// Nullable view of the line amount; reads and writes both go to IndAmountCurr, and
        /// _recoveryAmount is only the backing value for the change notification.
        /// </summary>
        public decimal? RecoveryAmount
        {
            get
            {
                // Returns IndAmountCurr rather than _recoveryAmount, so an amount set elsewhere,
                // such as in the constructor, is also what this property shows.
                return IndAmountCurr;
            }

            set
            {
                // Set raises the change for RecoveryAmount first, then the value is copied into
                // the entity amount.
                Set(() => RecoveryAmount, ref _recoveryAmount, value);
                if (value.HasValue)
                {
                    IndAmountCurr = value.Value;
                }
                else
                {
                    // A cleared amount becomes zero, which the IndAmountCurr rule reports as
                    // "Amount is missing."
                    IndAmountCurr = decimal.Zero;
                }
            }


        }

        /// <summary>
        /// Set only by the auxiliary validation rules and never cleared by them; see the note in
        /// AddAuxiliaryValidationRules.
        /// </summary>
        public bool IsAuxMandatoryDetailsMissing { get; private set; }
        /// <summary>
        /// Set the same way as the auxiliary flag, but by the five rules in AddValidationRules;
        /// once true it stays true.
        /// </summary>
        public bool IsNonAuxMandatoryDetailsMissing { get; private set; }

        #region Auxiliary

        private bool _isAuxiliaryVisible;
        /// <summary>
        /// Setting this to true rebuilds the auxiliary lookups; setting it to false only changes
        /// the flag and leaves the existing lookups in place.
        /// </summary>
        public bool IsAuxiliaryVisible
        {
            get
            {
                return _isAuxiliaryVisible;
            }

            set
            {
                // The return value of Set is not checked, so assigning true again, even when
                // already true, still builds a new AuxiliaryLookups.
                Set(ref _isAuxiliaryVisible, value, "IsAuxiliaryVisible");
                if (value)
                {
                    // The previous lookups are cleaned up before they are replaced, so only one
                    // instance is alive at a time.
                    if (AuxiliaryLookups != null)
                    {
                        AuxiliaryLookups.Cleanup();
                    }
                    // The new lookups take the account from the account lookup's selected item, so
                    // an account must be selected before this runs. They are seeded with the
                    // current codes, and several codes fill two fields; for example,
                    // IndNationality feeds both NationalityId and Aux7Id, and IndAuxVessel feeds
                    // both VesselManagementId and GroupId.
                    AuxiliaryLookups = new AuxiliaryLookupsViewModel(_coyId, new GeneralLedgerVoucherAccount
                    {
                        AccountId = _accountLookup.SelectedItem.AccountId,
                        Auxiliary = new AuxiliaryDetail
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
                            ProjectId = IndAuxgen3
                        }
                    }, _accountAuxFlags, NavigationContext, Auxiliary_SelectedChanged, "Aux Code", true);
                }
            }
        }

        private AuxiliaryLookupsViewModel _auxiliaryLookups;
        public AuxiliaryLookupsViewModel AuxiliaryLookups
        {
            get
            {
                return _auxiliaryLookups;
            }

            set
            {
                Set(ref _auxiliaryLookups, value, "AuxiliaryLookups");
            }
        }

        private int _auxiliaryCount;
        /// <summary>
        /// Number of auxiliaries that are switched on in AccountAuxFlags, as counted by
        /// CheckAuxCount.
        /// </summary>
        public int AuxiliaryCount
        {
            get
            {
                return _auxiliaryCount;
            }

            set
            {
                // Outside an account change, assignments are ignored; CheckAuxCount writes the
                // backing field directly and raises the change itself, so it does not pass through
                // this gate.
                if (_isAuxCountUpdateOnAccountChange)
                {
                    Set(() => AuxiliaryCount, ref _auxiliaryCount, value);
                }
            }

        }


        private ApplicableAccountAuxiliariesViewModel _accountAuxFlags;
        /// <summary>
        /// Which auxiliaries apply to the current account; the setter raises no change for this
        /// property.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel AccountAuxFlags
        {
            get
            {
                return _accountAuxFlags;
            }
            set
            {
                // The field is assigned before CheckAuxCount, so both the count and any
                // AuxiliaryLookups rebuilt through IsAuxiliaryVisible use the new flags.
                _accountAuxFlags = value;
                CheckAuxCount();
            }
        }

        /// <summary>
        /// True only while AccountCodeLookupSelectedItemChanged runs, which lets the AuxiliaryCount
        /// setter store values.
        /// </summary>
        private bool _isAuxCountUpdateOnAccountChange;
        #endregion

        #region BindingProperties
        private CompanyTypeEnum? _selectedCompanyType;
        /// <summary>
        /// Choosing a type sets the recharge type code and replaces the company lookup; setting
        /// null clears only this field and keeps IdrRechargeType and the old lookup.
        /// </summary>
        public CompanyTypeEnum? SelectedCompanyType
        {
            get
            {
                return _selectedCompanyType;
            }
            set
            {
                // The old value is kept to tell the first assignment, made while restoring a saved
                // line, apart from a later change made by the user.
                var previousCompanyType = _selectedCompanyType;
                if (Set(() => SelectedCompanyType, ref _selectedCompanyType, value))
                {
                    if (value != null)
                    {
                        // The enum's RechargeRecoveryType metadata gives the type code stored on
                        // the entity; BindLookControls matches saved lines by the same TypeCode.
                        IdrRechargeType = EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(value.Value).TypeCode;
                        // The new lookup is limited to the chosen company type and to activated
                        // accounting companies. It replaces the old lookup, so any company picked
                        // before is no longer shown in it; a change from an earlier type also
                        // clears that company.
                        CompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                                                                           new CompanyLookupParameters
                                                                           {
                                                                               CompanyType = value,
                                                                               CompanyTypes = new List<CompanyTypeEnum> { value.Value },
                                                                               FetchAPValid = true,
                                                                               FetchOnlyActivatedAccountingCompanies = true
                                                                           }, CompanyLookup_SelectedItemChanged, false);
                        // On the first assignment (previous value null), the saved company codes
                        // are kept so BindLookControls can put them back into the new lookup.
                        if (previousCompanyType != null)
                        {
                            // Passing null runs the else branch of the callback, which clears
                            // IdrRechargeCode and IdrRecoverFromCmpId.
                            CompanyLookup_SelectedItemChanged(null);
                        }
                    }
                }
            }
        }
        private CompanyLookupControlViewModel _companyLookup;
        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set { Set(() => CompanyLookup, ref _companyLookup, value); }
        }

        private ChartDetailAccountLookupControlViewModel _accountLookup;
        public ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return _accountLookup; }
            set { Set(() => AccountLookup, ref _accountLookup, value); }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// The base receives false as its third argument; the rest of the setup depends on the
        /// order of the steps below.
        /// </summary>
        public RecoveryDetailWrapperViewModel(InvoiceDetailRechargeEntity entity,
            INavigationContext context,
            string chhId,
            string coyId,
            List<CompanyTypeEnum> companyTypeList,
            string curId,
            string description,
            decimal? amount,
            string customerCompany)
            : base(entity, context, false)
        {
            // These fields are stored before BindLookControls because its account filter reads
            // _chhId and its type matching loops over _companyTypeList.
            _coyId = coyId;
            _chhId = chhId;
            _curId = curId;
            _companyTypeList = companyTypeList;
            BindLookControls();
            SetStartMarkDirty();
            IndText2 = description;
            // new decimal(0, 0, 0, false, 2) is zero with scale 2, that is 0.00; it still equals
            // decimal.Zero, so a line created without an amount fails the amount rule.
            IndAmountCurr = amount.HasValue ? amount.Value : new decimal(0, 0, 0, false, 2);
            _customerCompany = customerCompany;


            if (entity != null)
            {
                // Wraps the saved auxiliary codes, read partly from the entity and partly from
                // this view model's own properties.
                AuxiliaryDetailViewModel aux = new AuxiliaryDetailViewModel(new AuxiliaryDetail() { Aux7Id = entity.IndNationality, Aux8Id = entity.IndRank, Aux9Id = entity.AuoShortCode, ExpenseId = entity.IndSeasonal, GroupId = entity.IndAuxVessel, ProjectId = this.IndAuxgen3, EmployeeId = this.IndAuxgen2, DepartmentId = this.IndAuxGen1, VesselManagementId = this.IndAuxVessel, ClaimsId = entity.IndClaims, SeasonalId = entity.IndSeasonal, NationalityId = entity.IndNationality,CrewRankId=entity.IndRank,EntityVesselId=this.IndVessel,General1Id=this.IndAuxGen1,General3Id=this.IndAuxgen3}, context);
                // The setter runs CheckAuxCount; if any flag is true, IsAuxiliaryVisible becomes
                // true and AuxiliaryLookups is built, which the auxiliary rules need.
                AccountAuxFlags = new ApplicableAccountAuxiliariesViewModel(aux, context, default(AccountingCompanyType));
                // Old auxiliary rules are removed first, and new ones are added only when the
                // account has at least one auxiliary.
                RemoveAuxiliaryValidationRules();
                if (AuxiliaryCount > 0)
                {
                    AddAuxiliaryValidationRules();
                }
            }
            // The general rules are added last and are added even when there is no entity.
            AddValidationRules();
        }
        /// <summary>
        /// Leaves every field and lookup unset and adds no validation rules.
        /// </summary>
        public RecoveryDetailWrapperViewModel() : base()
        {

        }
        #endregion

        #region Private Methods to Bind Lookups
        /// <summary>
        /// Callback from the company lookup; it is also called with null to clear the company.
        /// </summary>
        private void CompanyLookup_SelectedItemChanged(BaseScrollItem<CompanySearchResponse> selectedItem)
        {
            if (selectedItem != null && selectedItem.Entity != null)
            {
                // The recharge code and the recover-from id both take the same company id.
                IdrRechargeCode = selectedItem.Entity.CompanyId;
                IdrRecoverFromCmpId = selectedItem.Entity.CompanyId;
                // Company keeps the name so that BindLookControls can show the saved company in a
                // new lookup without searching for it.
                Company = new CompanyEntity
                {
                    CmpName = selectedItem.Entity.CompanyName,
                    CmpId = selectedItem.Entity.CompanyId
                };
            }
            else
            {
                // Only the two codes are cleared; Company keeps its last value.
                IdrRechargeCode = null;
                IdrRecoverFromCmpId = null;
            }
        }

        /// <summary>
        /// Called by the constructor; each call builds a new account lookup and, when an entity
        /// exists, puts its saved type, company and account back into the lookups.
        /// </summary>
        public void BindLookControls()
        {
            AccountLookup = new ChartDetailAccountLookupControlViewModel(NavigationContext, AccountCodeLookupSelectedItemChanged, "EDIT");
            // Only active, non-paying detail-posting accounts of this chart header are listed.
            // Control accounts are restricted only when the security key exists and its Permission
            // is false; when the key is missing they are not restricted.
            AccountLookup.Filter = new ChartAccountDetailRequest
            {
                ChartHeaderId = _chhId,
                ChdPosting = EnumsHelper.GetKeyValue<AccountType>(AccountType.Detail),
                IsPayingAccount = false,
                FetchOnlyActiveAccounts = true,
                RestrictControlAccounts = VMService.ModuleService.GetSecurityKey("Invoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE") != null ? !VMService.ModuleService.GetSecurityKey("Invoicing", "E7EB0122-3D97-4ADF-8706-8BB0ED37F5CE").Permission : false
            };
            

            if (Entity != null)
            {
                // The first type in _companyTypeList whose metadata TypeCode equals the saved code
                // is chosen. With no match, SelectedCompanyType and CompanyLookup stay null and
                // the company is not put back.
                if(IdrRechargeType!=null)
                {
                    foreach (var rechargeType in _companyTypeList)
                    {
                        RechargeRecoveryType metadata = EnumsHelper.GetEnumMetadata<CompanyTypeEnum, RechargeRecoveryType>(rechargeType);
                        if (metadata != null && string.Equals(metadata.TypeCode, IdrRechargeType))
                        {
                            SelectedCompanyType = rechargeType;
                            break;
                        }
                    }
                }
                
                // The company can be put back only when a matching type has already created
                // CompanyLookup.
                if (IdrRechargeCode != null && Company != null && CompanyLookup != null)
                {
                    CompanyLookup.SelectedItem = new BaseScrollItem<CompanySearchResponse>(new CompanySearchResponse()
                    {
                        CompanyId = IdrRechargeCode,
                        CompanyName = Company.CmpName
                    });
                }
                if (AccId != null)
                {
                    // While this flag is true, the account change callback skips ClearAuxValues,
                    // so the auxiliary codes loaded from the entity survive when the saved account
                    // is set.
                    _isManuallyAccountSelectionChanged = true;
                    AccountLookup.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                    {
                        AccountId = AccId,
                        ChartHeaderId = _chhId
                    }, NavigationContext);
                    _isManuallyAccountSelectionChanged = false;
                }
            }
        }

        private bool _isManuallyAccountSelectionChanged;
        /// <summary>
        /// Runs when an account is picked or set; it updates AccId and, when AccountMaster is null,
        /// starts loading the account's auxiliary flags.
        /// </summary>
        private void AccountCodeLookupSelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            if (!_isManuallyAccountSelectionChanged)
            {
                // When the user picks a different account, its old auxiliary codes are cleared;
                // they are kept only while a saved account is being put back.
                ClearAuxValues();
            }
            _isAuxCountUpdateOnAccountChange = true;
            if (selectedItem != null)
            {
                this.AccId = selectedItem.AccountId;
                if (AccountMaster == null)
                {
                    // The returned task is not awaited, so this handler resets the count flag
                    // below while the fetch may still be running; the count itself is then written
                    // by CheckAuxCount.
                    GetAccountAuxiliaryFlag(selectedItem);
                }
            }
            else
            {
                // Clearing the account clears only AccId; the current auxiliary flags and codes
                // stay.
                this.AccId = null;
            }
            _isAuxCountUpdateOnAccountChange = false;
        }


        /// <summary>
        /// Nulls all ten auxiliary code properties of the entity; the values held inside
        /// AuxiliaryLookups are not touched.
        /// </summary>
        private void ClearAuxValues()
        {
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
        /// Callback from AuxiliaryLookups; it copies a picked short code into the entity property
        /// and into the lookups' own Auxiliary detail, so both stay in step.
        /// </summary>
        private void Auxiliary_SelectedChanged(EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary auxType, AuxiliaryListLookupWrapper auxSelected)
        {
            if (auxSelected != null)
            {
                // The case is chosen by the picked item's AuxType; auxiliary types without a case
                // are ignored, and IndClaims is never set here.
                switch (auxSelected.AuxType)
                {
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.AuxGen1:
                        IndAuxGen1 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = IndAuxGen1;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.AuxGen2:
                        IndAuxgen2 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = IndAuxgen2;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.AuxGen3:
                        IndAuxgen3 = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = IndAuxgen3;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Group:
                        IndAuxVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = IndAuxVessel;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Expense:
                        IndSeasonal = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = IndSeasonal;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux7:
                        IndNationality = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7Id = IndNationality;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux8:
                        IndRank = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = IndRank;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux9:
                        AuoShortCode = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = AuoShortCode;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.EntityVessel:
                        IndVessel = auxSelected.Entity.ShortCode;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = IndVessel;
                        break;
                }
            }
            else
            {
                // With nothing picked, the auxType argument tells which code to clear.
                switch (auxType)
                {
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.AuxGen1:
                        IndAuxGen1 = null;
                        AuxiliaryLookups.Entity.Auxiliary.DepartmentId = null;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.AuxGen2:
                        IndAuxgen2 = null;
                        AuxiliaryLookups.Entity.Auxiliary.EmployeeId = null;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.AuxGen3:
                        IndAuxgen3 = null;
                        AuxiliaryLookups.Entity.Auxiliary.ProjectId = null;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Group:
                        IndAuxVessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.GroupId = null;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Expense:
                        IndSeasonal = null;
                        AuxiliaryLookups.Entity.Auxiliary.ExpenseId = null;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux7:
                        IndNationality = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux7Id = null;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux8:
                        IndRank = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux8Id = null;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux9:
                        AuoShortCode = null;
                        AuxiliaryLookups.Entity.Auxiliary.Aux9Id = null;
                        break;
                    case EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.EntityVessel:
                        IndVessel = null;
                        AuxiliaryLookups.Entity.Auxiliary.EntityVesselId = null;
                        break;
                }
            }
        }


        /// <summary>
        /// Loads which auxiliaries the account uses, stores them through AccountAuxFlags, and
        /// rebuilds the auxiliary validation rules to match.
        /// </summary>
        private async Task GetAccountAuxiliaryFlag(ChartAccountDetailResponseViewModel chartdetail)
        {
            var cancelToken = CreateCurrentCancelationToken();
            // The busy counter is decremented in the finally block, so it is balanced on success,
            // on cancellation and on error.
            AddIsBusy();
            try
            {
                AuxiliarySearchRequest auxRequest = new AuxiliarySearchRequest();
                auxRequest.AccountId = chartdetail.AccountId;
                auxRequest.AccountingCompanyId = _coyId;
                // Customer company ids are sent only when a company is selected and both its
                // company id and its accounting company id are non-empty.
                if (CompanyLookup != null && CompanyLookup.SelectedItem != null && !string.IsNullOrEmpty(CompanyLookup.SelectedItem.Entity.CompanyId)
                    && !string.IsNullOrEmpty(CompanyLookup.SelectedItem.Entity.AccountingCompanyId))
                {
                    auxRequest.CustomerCompanyId = CompanyLookup.SelectedItem.Entity.CompanyId;
                    auxRequest.CustomerAccountingCompanyId = CompanyLookup.SelectedItem.Entity.AccountingCompanyId;
                }

                // If the call is cancelled, the exception is swallowed and the previous flags and
                // rules stay in place.
                ApplicableAccountAuxiliaries accountAuxFlagsEntity = await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryByAccountCode(auxRequest, cancelToken);
                // The setter runs CheckAuxCount, which may rebuild AuxiliaryLookups before the
                // rules below read it.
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

        #endregion

        #region Helper method to calculate the no of auxiliaries the account is linked to.
        /// <summary>
        /// Counts the flags that are true, fills default vessel and group codes, then sets
        /// IsAuxiliaryVisible from the count.
        /// </summary>
        public void CheckAuxCount()
        {
            // Writes the backing field directly so the count does not depend on the AuxiliaryCount
            // setter's account-change gate.
            _auxiliaryCount = 0;
            // With no flags, the count is zeroed without a change notification and
            // IsAuxiliaryVisible keeps its value.
            if (AccountAuxFlags != null)
            {
                // Only Vessel and Group supply defaults, and only when the code is empty, so a
                // saved or picked code is never overwritten.
                if (AccountAuxFlags.Vessel == true)
                {
                    if (string.IsNullOrEmpty(IndVessel))
                    {
                        IndVessel = AccountAuxFlags.VesselId;
                    }
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.Department == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.Employee == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.Project == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.Group == true)
                {
                    if (string.IsNullOrEmpty(IndAuxVessel))
                    {
                        IndAuxVessel = AccountAuxFlags.AuxGroupId;
                    }
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.Expense == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.Aux7 == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.Aux8 == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.Aux9 == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.AuxClaims == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.AuxSeasonal == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.AuxNationality == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.AuxRank == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.AuxGeneral1 == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.AuxGeneral3 == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                if (AccountAuxFlags.AuxVessel == true)
                {
                    _auxiliaryCount = _auxiliaryCount + 1;
                }
                // Example: with Vessel and Project true and every other flag false, the count is
                // 2, the change is raised and IsAuxiliaryVisible becomes true, which builds a new
                // AuxiliaryLookups.
                RaisePropertyChanged(() => AuxiliaryCount);
                IsAuxiliaryVisible = AuxiliaryCount > 0;
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// These rules dereference _auxiliaryLookups; they are added only when AuxiliaryCount is
        /// above zero, and in that case CheckAuxCount has set IsAuxiliaryVisible to true and built
        /// the lookups.
        /// </summary>
        private void AddAuxiliaryValidationRules()
        {
            AddPropertyValidation(() => IndVessel, () =>
            {
                // IsAuxMandatoryDetailsMissing only ever moves from false to true here, and it is
                // never reset. Each auxiliary rule returns its error only for its own empty
                // required code.
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(IndVessel));
                return _auxiliaryLookups.IsAuxiliaryEntityVesselRequired && string.IsNullOrEmpty(IndVessel) ? _auxiliaryLookups.GetValidationError(EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.EntityVessel) : null;
            });
            AddPropertyValidation(() => IndAuxGen1, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(IndAuxGen1));
                return _auxiliaryLookups.IsAuxiliaryDepartmentRequired && string.IsNullOrEmpty(IndAuxGen1) ? _auxiliaryLookups.GetValidationError(EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.AuxGen1) : null;
            });

            AddPropertyValidation(() => IndAuxgen2, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(IndAuxgen2));
                return _auxiliaryLookups.IsAuxiliaryEmployeeRequired && string.IsNullOrEmpty(IndAuxgen2) ? _auxiliaryLookups.GetValidationError(EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.AuxGen2) : null;
            });

            AddPropertyValidation(() => IndAuxgen3, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(IndAuxgen3));
                return _auxiliaryLookups.IsAuxiliaryProjectRequired && string.IsNullOrEmpty(IndAuxgen3) ? _auxiliaryLookups.GetValidationError(EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.AuxGen3) : null;
            });

            AddPropertyValidation(() => IndAuxVessel, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(IndAuxVessel));
                return _auxiliaryLookups.IsAuxiliaryGroupRequired && string.IsNullOrEmpty(IndAuxVessel) ? _auxiliaryLookups.GetValidationError(EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Group) : null;
            });

            // IndSeasonal holds the Expense code (see Auxiliary_SelectedChanged), so its error
            // text is requested for Expense.
            AddPropertyValidation(() => IndSeasonal, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(IndSeasonal));
                return _auxiliaryLookups.IsAuxiliarySeasonalRequired && string.IsNullOrEmpty(IndSeasonal) ? _auxiliaryLookups.GetValidationError(EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Expense) : null;
            });

            AddPropertyValidation(() => IndNationality, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(IndNationality));
                return _auxiliaryLookups.IsAuxiliaryAux7Required && string.IsNullOrEmpty(IndNationality) ? _auxiliaryLookups.GetValidationError(EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux7) : null;
            });

            AddPropertyValidation(() => IndRank, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(IndRank));
                return _auxiliaryLookups.IsAuxiliaryAux8Required && string.IsNullOrEmpty(IndRank) ? _auxiliaryLookups.GetValidationError(EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux8) : null;
            });

            AddPropertyValidation(() => AuoShortCode, () =>
            {
                IsAuxMandatoryDetailsMissing = IsAuxMandatoryDetailsMissing || (_auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(AuoShortCode));
                return _auxiliaryLookups.IsAuxiliaryAux9Required && string.IsNullOrEmpty(AuoShortCode) ? _auxiliaryLookups.GetValidationError(EvraTo.DataServices.Shared.Enumerations.Accounts.Auxiliary.Aux9) : null;
            });
        }
        /// <summary>
        /// Removes all nine auxiliary rules so that rules from an earlier account do not remain;
        /// when the new account has no auxiliaries, none are added back.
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
        }

        /// <summary>
        /// Rules for the five fields every recovery line needs, whatever the account.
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
                // Example: with _customerCompany "C1", choosing company C1 returns the
                // same-company error. That case does not set IsNonAuxMandatoryDetailsMissing; only
                // a blank code does.
                return string.IsNullOrWhiteSpace(IdrRechargeCode) ? "Company is missing." : !string.IsNullOrWhiteSpace(IdrRechargeCode) && IdrRechargeCode == _customerCompany ? "Recovery company cannot be same as customer company." : null;
            });
            AddPropertyValidation(() => IdrRechargeType, () =>
            {
                IsNonAuxMandatoryDetailsMissing = IsNonAuxMandatoryDetailsMissing || string.IsNullOrWhiteSpace(IdrRechargeType);
                return string.IsNullOrWhiteSpace(IdrRechargeType) ? "Recovery type is missing." : null;
            });
            AddPropertyValidation(() => IndAmountCurr, () =>
            {
                // Only exactly zero counts as missing; 0.00 equals zero, while negative amounts
                // pass.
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

        /// <summary>
        /// Releases the child lookups and flags and nulls their fields without raising changes,
        /// then calls the base cleanup last.
        /// </summary>
        public override void Cleanup()
        {
            if (_companyTypeList != null)
            {
                // This empties the list object the caller passed in, not a copy.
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
