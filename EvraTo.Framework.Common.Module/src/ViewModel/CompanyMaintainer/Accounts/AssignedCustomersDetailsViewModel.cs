/*
 * Wraps an AssignedCustomersDetails entity as a bindable row where a user picks a company type,
 * then a company, then an account code from that company's chart. The company comes from either a
 * vessel lookup or an accounting-company lookup. Both constructors run OnInitialised, which adds
 * validation rules, builds the two company lookups and seeds their selections and the account-code
 * lookup from values already stored in the entity. Picking a company clears the chart header and
 * account, stores the company id and name, and rebuilds the account-code lookup for the chart
 * header that company yields; picking an account copies its id and description back. The company
 * handlers do nothing until SetIsInitialised(true) is called, and Cleanup tears down every lookup
 * before the base cleanup.
 */
using System;
using System.Linq;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using CompanyType = EvraTo.Contracts.DtoClasses.CompanyType;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Accounts
{
    public partial class AssignedCustomersDetailsViewModel : BaseEntityWrapper<AssignedCustomersDetails>
    {
        /// <summary>
        /// Wraps an existing entity; OnInitialised then seeds the lookups from its stored company
        /// and account values.
        /// </summary>
        public AssignedCustomersDetailsViewModel(AssignedCustomersDetails entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            this.OnInitialised();
        }

        #region Properties

        /// <summary>
        /// Gate for the two company selection handlers and ResetCompanyLookupSelectedItems; it
        /// stays false until SetIsInitialised(true), so lookup selections seeded during
        /// construction cannot wipe the stored ids.
        /// </summary>
        private bool _isInitialised;
        private bool _isCompanyTypeSelectedEntity;
        private VesselLookupControlViewModel _VesselCompanyLookup;
        public AllEntityAccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        /// <summary>
        /// Company type picked in the UI; OnCompanyTypeIdSelectionChanged copies its Identifier
        /// into CompanyTypeId.
        /// </summary>
        private EvraTo.DataServices.Shared.Contracts.Common.Lookup _companyTypeSelectedItem;
        /// <summary>
        /// Null whenever there is no chart header to list accounts for; built by
        /// InitialiseAccountCodeLookup and disposed and nulled by CleanupAccountCodeLookup.
        /// </summary>
        private ChartDetailAccountLookupControlViewModel _accountLookupControl;
        private bool _isAccountCodeLookUpVisible;



        #region this is just for load the selected account code(chh_id)
        private void InitialiseAccountCodeLookup()
        {
            // With a blank CHH_ID nothing is built, and AccountLookupControl stays null in every
            // caller, because the handlers run CleanupAccountCodeLookup first and OnInitialised
            // only calls this when CHH_ID is non-blank.
            if (!string.IsNullOrWhiteSpace(this.CHH_ID))
            {
                // The callback routes the user's account pick back into
                // AccountCodeLookup_SelectedItemChanged.
                AccountLookupControl = new ChartDetailAccountLookupControlViewModel(
                 this.NavigationContext, AccountCodeLookup_SelectedItemChanged, "CrewExpenseLineDetails");
                // Limits the list to active accounts of the current chart header with posting type
                // Both and IsPayingAccount false, so CHH_ID must be set before this runs.
                AccountLookupControl.Filter = new ChartAccountDetailRequest()
                {
                    ChartHeaderId = this.CHH_ID,
                    ChdPosting = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(AccountType.Both),
                    IsPayingAccount=false,
                    FetchOnlyActiveAccounts = true
                };
            }
        }
        public void AccountCodeLookup_SelectedItemChanged(ChartAccountDetailResponseViewModel selectedItem)
        {
            // Unlike the company handlers this one is not gated by _isInitialised.
            if (selectedItem != null && selectedItem.Entity != null &&  selectedItem.Entity.AccountId != null)
            {
                // Re-picking the current account changes nothing, so an item seeded in
                // OnInitialised with the stored AccountId leaves the account fields and dirty
                // state as they are.
                if (!selectedItem.Entity.AccountId.Equals(this.AccountId))
                {
                    AccountId = selectedItem.Entity.AccountId;
                    AccountDescription = selectedItem.Entity.ChartDescription;
                }
            }
            else
            {
                // A cleared selection, or one with no AccountId, empties both account fields,
                // which then fails the AccountId validation.
                AccountId = null;
                AccountDescription = null;
            }
        }
        #endregion



        #region these both methods are used for set the selected company type
        private void AccountingCompanyLookup_SelectedItemChanged(AccountingCompanyPreviewViewModel accountingCompany)
        {
            // Ignored until SetIsInitialised(true), so the accounting-company selection seeded in
            // OnInitialised does not reset CoyId or the account.
            if (_isInitialised)
            {
                // A null selection leaves the stored company and account untouched;
                // ResetCompanyLookupSelectedItems relies on this.
                if (accountingCompany != null)
                {
                    // The account values belong to the previous company's chart, so they are
                    // cleared before the new company is stored.
                    this.CHH_ID = null;
                    this.AccountId = null;
                    this.AccountDescription = null;
                    this.CoyId = accountingCompany.AccountingCompanyId;
                    this.CoyCompanyDescription = accountingCompany.AccountingCompanyName;
                    // The old account lookup is disposed before any new one is built, so it cannot
                    // keep listing the previous chart's accounts.
                    CleanupAccountCodeLookup();
                    if (accountingCompany.Entity != null)
                    {
                        // If ChartHeaderId is blank, InitialiseAccountCodeLookup builds nothing,
                        // yet the flag below is still set true.
                        this.CHH_ID = accountingCompany.ChartHeaderId;
                        InitialiseAccountCodeLookup();
                        IsAccountCodeLookUpVisible = true;
                    }
                }
            }
        }
        /// <summary>
        /// Switching the company type clears the company and account, so a company of the new type
        /// must then be picked.
        /// </summary>
        public void OnCompanyTypeIdSelectionChanged()
        {
            if (this.CompanyTypeSelectedItem != null)
            {
                // With no selected item, the existing CompanyTypeId is kept and still drives the
                // branches below.
                this.CompanyTypeId = CompanyTypeSelectedItem.Identifier;
            }
            // Compared against CompanyCoyType keys; an id matching neither key leaves every field
            // and flag unchanged.
            if (this.CompanyTypeId == EnumsHelper.GetKeyValue(CompanyCoyType.EntityCOY))
            {
                // Set to empty strings rather than null; the IsNullOrWhiteSpace validations treat
                // both as blank, so the row stays invalid until a new company and account are
                // chosen.
                this.CoyId = ""; this.CoyCompanyDescription = ""; this.AccountId = ""; this.AccountDescription = "";
                
                // False marks the entity company type and true the vessel company type, matching
                // what OnInitialised seeds for EntityCompany and CoyCompany.
                IsCompanyTypeSelectedEntity = false;
                // Only this branch clears the lookup selections; the vessel branch keeps them.
                ResetCompanyLookupSelectedItems();
            }
            else if (this.CompanyTypeId == EnumsHelper.GetKeyValue(CompanyCoyType.VesselCOY))
            {
                this.CoyId = ""; this.CoyCompanyDescription = ""; this.AccountId = ""; this.AccountDescription = "";
                IsCompanyTypeSelectedEntity = true;
            }
        }
        private void ResetCompanyLookupSelectedItems()
        {
            // Before initialisation the lookups keep whatever selections OnInitialised seeded.
            if (_isInitialised)
            {
                // Both company handlers ignore a null selection, so clearing these leaves the
                // blanked CoyId and account fields as they are.
                if (VesselCompanyLookup != null && VesselCompanyLookup.SelectedItem != null)
                {
                    VesselCompanyLookup.SelectedItem = null;
                }
                if (AccountingCompanyLookup != null && AccountingCompanyLookup.SelectedItem != null)
                {
                    AccountingCompanyLookup.SelectedItem = null;
                }
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Declared async void to match the callback handed to VesselLookupControlViewModel;
        /// control returns to the lookup at the await, before the chart header is known.
        /// </summary>
        public async void VesselLookup_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedVessel)
        {
            if (_isInitialised)
            {
                if (selectedVessel != null)
                {
                    this.CHH_ID = null;
                    this.AccountId = null;
                    this.AccountDescription = null;
                    // A vessel without an Entity stores null for both CoyId and its description,
                    // skips the fetch and ends with no account lookup.
                    this.CoyId = selectedVessel.Entity != null ? selectedVessel.Entity.AccountingCompanyId : null;
                    this.CoyCompanyDescription = selectedVessel.Entity != null ? selectedVessel.Entity.VesselName : null;
                    CleanupAccountCodeLookup();
                    // This is for easily identifying that vessel has any chart header either it can be its own or its own group chart header.
                    AccCompanyDetail chartHeaderDetails = null;
                    // Balanced by RemoveIsBusy in the finally block, whether the fetch completes,
                    // is canceled or throws.
                    base.AddIsBusy();

                    try
                    {
                        // selectedVessel.Entity is checked again here before it is dereferenced.
                        if (selectedVessel.Entity != null)
                        {
                            // Uses the current cancellation token; a cancellation lands in the
                            // catch below and leaves chartHeaderDetails null.
                            chartHeaderDetails = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(selectedVessel.Entity.AccountingCompanyId, GetCurrentCancellationToken());
                        }
                        // Skipped when the fetch is canceled, so the visibility flag then keeps
                        // its previous value.
                        IsAccountCodeLookUpVisible = true;
                    }
                    catch (OperationCanceledException)
                    {
                        // Do nothing
                    }
                    finally
                    {
                        base.RemoveIsBusy();
                    }

                    // The account lookup is built only when a chart header came back; otherwise
                    // CHH_ID stays null and AccountLookupControl stays null after the cleanup
                    // above.
                    if (chartHeaderDetails != null && chartHeaderDetails.ChhId != null)
                    {
                        this.CHH_ID = chartHeaderDetails.ChhId;
                        InitialiseAccountCodeLookup();
                    }
                }
            }
        }
        /// <summary>
        /// Each rule returns an error message when its value is null, empty or whitespace and null
        /// otherwise. CompanyType and CompanyTypeId share a message, and CHH_ID and
        /// AccountDescription have no rule.
        /// </summary>
        public void AddPropertyValidations()
        {
          
            AddPropertyValidation(() => CompanyType,
                                  () =>
                                  {
                                      if (string.IsNullOrWhiteSpace(CompanyType))
                                      {
                                          return "Company type cannot be blank";
                                      }
                                      return null;
                                  });

            AddPropertyValidation(() => CompanyTypeId,
                                  () =>
                                  {
                                      if (string.IsNullOrWhiteSpace(CompanyTypeId))
                                      {
                                          return "Company type cannot be blank";
                                      }
                                      return null;
                                  });

            AddPropertyValidation(() => CoyId,
                                  () =>
                                  {
                                      if (string.IsNullOrWhiteSpace(CoyId))
                                      {
                                          return "Coy Id cannot be blank";
                                      }
                                      return null;
                                  });
            AddPropertyValidation(() => CoyCompanyDescription,
                                  () =>
                                  {
                                      if (string.IsNullOrWhiteSpace(CoyCompanyDescription))
                                      {
                                          return "Coy Id cannot be blank";
                                      }
                                      return null;
                                  });
            AddPropertyValidation(() => AccountId,
                                  () =>
                                  {
                                      if (string.IsNullOrWhiteSpace(AccountId))
                                      {
                                          return "Account code cannot be blank";
                                      }
                                      return null;
                                  });
        }
        /// <summary>
        /// Clears the type selection and disposes each lookup before nulling it, then calls
        /// base.Cleanup last so the wrapper's own teardown follows its children.
        /// </summary>
        public override void Cleanup()
        {
            if (CompanyTypeSelectedItem != null) { CompanyTypeSelectedItem = null; }
            if (VesselCompanyLookup != null) { VesselCompanyLookup.Cleanup(); VesselCompanyLookup = null; }
            if (AccountingCompanyLookup != null) { AccountingCompanyLookup.Cleanup(); AccountingCompanyLookup = null; }
            CleanupAccountCodeLookup();
            base.Cleanup();
        }

        /// <summary>
        /// A second call finds AccountLookupControl null and does nothing, so the handlers can call
        /// this before every rebuild.
        /// </summary>
        private void CleanupAccountCodeLookup()
        {
            if (this.AccountLookupControl != null)
            {
                this.AccountLookupControl.Cleanup();
                AccountLookupControl = null;
            }
        }
        #endregion

        #region Data Binding Properties
        /// <summary>
        /// Pattern for every entity-backed property below: the getter returns null (false for
        /// booleans) when there is no entity, and the setter ignores writes then. It calls
        /// AddConditionalIsDirty only when Object.Equals sees a real change, and it raises
        /// PropertyChanged even when the value is unchanged.
        /// </summary>
        public string CacId
        {
            get
            {
                return Entity == null ? null : Entity.CacId;
            }
            set
            {
                if (Entity != null)
                {
                    // Object.Equals treats two nulls as equal, so assigning null to a null id does
                    // not mark the row dirty.
                    if (!Object.Equals(Entity.CacId, value))
                    {
                        Entity.CacId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CacId);
                }
            }
        }

        public string CompanyId
        {
            get
            {
                return Entity == null ? null : Entity.CompanyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyId, value))
                    {
                        Entity.CompanyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyId);
                }
            }
        }

        public string CompanyTypeId
        {
            get
            {
                return Entity == null ? null : Entity.CompanyTypeId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyTypeId, value))
                    {
                        Entity.CompanyTypeId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyTypeId);
                }
            }
        }
        public string CompanyType
        {
            get
            {
                return Entity == null ? null : Entity.CompanyType;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CompanyType, value))
                    {
                        Entity.CompanyType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CompanyType);
                }
            }
        }

        public string CoyId
        {
            get
            {
                return Entity == null ? null : Entity.CoyId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyId, value))
                    {
                        Entity.CoyId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CoyId);
                }
            }
        }

        public string CoyCompanyDescription
        {
            get
            {
                return Entity == null ? null : Entity.CoyCompanyDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CoyCompanyDescription, value))
                    {
                        Entity.CoyCompanyDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CoyCompanyDescription);
                }
            }
        }

        /// <summary>
        /// Chart header whose accounts the account lookup lists; both company handlers null it
        /// before a new company is stored.
        /// </summary>
        public string CHH_ID
        {
            get
            {
                return Entity == null ? null : Entity.CHH_ID;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CHH_ID, value))
                    {
                        Entity.CHH_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CHH_ID);
                }
            }
        }

        /// <summary>
        /// Kept paired with AccountDescription; AccountCodeLookup_SelectedItemChanged sets or
        /// clears both together.
        /// </summary>
        public string AccountId
        {
            get
            {
                return Entity == null ? null : Entity.AccountId;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountId, value))
                    {
                        Entity.AccountId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountId);
                }
            }
        }
        public string AccountDescription
        {
            get
            {
                return Entity == null ? null : Entity.AccountDescription;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.AccountDescription, value))
                    {
                        Entity.AccountDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.AccountDescription);
                }
            }
        }



        /// <summary>
        /// Reads false when there is no entity, so a missing entity looks like a non-default row.
        /// </summary>
        public bool IsDefault
        {
            get
            {
                return Entity == null ? false : Entity.IsDefault;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDefault, value))
                    {
                        Entity.IsDefault = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDefault);
                }
            }
        }

        public bool IsDeleted
        {
            get
            {
                return Entity == null ? false : Entity.IsDeleted;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsDeleted);
                }
            }
        }

        public string CreatedBy
        {
            get
            {
                return Entity == null ? null : Entity.CreatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedBy);
                }
            }
        }

        /// <summary>
        /// Nullable, so it reads null both when the entity is missing and when the date was never
        /// set.
        /// </summary>
        public DateTime? CreatedOn
        {
            get
            {
                return Entity == null ? null : Entity.CreatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedOn);
                }
            }
        }

        public string UpdatedBy
        {
            get
            {
                return Entity == null ? null : Entity.UpdatedBy;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedBy);
                }
            }
        }

        public DateTime? UpdatedOn
        {
            get
            {
                return Entity == null ? null : Entity.UpdatedOn;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedOn, value))
                    {
                        Entity.UpdatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.UpdatedOn);
                }
            }
        }
        #endregion

        /// <summary>
        /// Starts from a fresh AssignedCustomersDetails, passing true as the third base argument
        /// where the other constructor passes false, then runs the same OnInitialised.
        /// </summary>
        public AssignedCustomersDetailsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new AssignedCustomersDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        private void OnInitialised()
        {
            var isDirty = NavigationContext.IsDirty;

            AddPropertyValidations();

            // Both lookups are created whatever the stored company type; their callbacks are the
            // handlers above, which stay inert until SetIsInitialised(true).
            VesselCompanyLookup = new VesselLookupControlViewModel(NavigationContext, this.VesselLookup_SelectedItemChanged, false, false, false, true,true);
            AccountingCompanyLookup = new AllEntityAccountingCompanyLookupControlViewModel(NavigationContext, this.AccountingCompanyLookup_SelectedItemChanged);
            // A row loaded with a stored chart header shows the account lookup at once; a new row
            // starts with it hidden.
            IsAccountCodeLookUpVisible = !string.IsNullOrWhiteSpace(CHH_ID);

            if (Entity != null)
            {
                // Seeding happens only for a CompanyTypeId that is a valid
                // OCRConfigurationAccountingCompanyType id, and each branch also needs both CoyId
                // and its description.
                if (Entity.CompanyTypeId != null && EnumsHelper.HasValidEnumById<OCRConfigurationAccountingCompanyType>(Entity.CompanyTypeId.ToString()))
                {
                if (Entity.CompanyTypeId.ToString() == EnumsHelper.GetKeyValue(OCRConfigurationAccountingCompanyType.CoyCompany) && !string.IsNullOrEmpty(CoyId) && !string.IsNullOrEmpty(CoyCompanyDescription))
                {
                    IsCompanyTypeSelectedEntity = true;
                    // Rebuilt from stored values alone, with CoyId serving as both vessel id and
                    // accounting company id and the description as the vessel name, so no fetch is
                    // needed.
                    VesselCompanyLookup.SelectedItem = new BaseScrollItem<VesselLookupWrapper>(new VesselLookupWrapper(new VesselDetails()
                    {
                        AccountingCompanyId = CoyId,
                        VesselName = CoyCompanyDescription,
                        VesselId = CoyId
                    }, NavigationContext), NavigationContext);
                }
                else if (Entity.CompanyTypeId.ToString() == EnumsHelper.GetKeyValue(OCRConfigurationAccountingCompanyType.EntityCompany) && !string.IsNullOrEmpty(CoyId) && !string.IsNullOrEmpty(CoyCompanyDescription))
                {
                    IsCompanyTypeSelectedEntity = false;
                    if (AccountingCompanyLookup != null)
                    {
                        // Rebuilt from the stored CoyId and description, as in the vessel branch,
                        // without fetching the company.
                        AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel(new AccountingCompanyPreview()
                        {
                            AccountingCompanyId = CoyId,
                            AccountingCompanyName = CoyCompanyDescription
                        }, NavigationContext, false);
                    }
                }
                // Built after the company lookups are seeded so that AccountLookupControl exists
                // before the stored account is preselected below.
                if (!string.IsNullOrWhiteSpace(CHH_ID))
                {
                    InitialiseAccountCodeLookup();
                }
                if (!string.IsNullOrWhiteSpace(AccountId) && !string.IsNullOrWhiteSpace(AccountDescription))
                {
                    // Null when CHH_ID is blank, and in that case the stored account is not shown
                    // in any lookup.
                    if (AccountLookupControl != null)
                    {
                        AccountLookupControl.SelectedItem = new ChartAccountDetailResponseViewModel(new ChartAccountDetailResponse()
                        {
                            AccountId = AccountId,
                            ChartDescription = AccountDescription
                        }, NavigationContext, false);
                    }
                }

             }
        }
       }

        /// <summary>
        /// True after a vessel company type is chosen or seeded, false for the entity type; only
        /// OnCompanyTypeIdSelectionChanged and OnInitialised set it.
        /// </summary>
        public bool IsCompanyTypeSelectedEntity
        {
            get { return _isCompanyTypeSelectedEntity; }
            set
            {
                _isCompanyTypeSelectedEntity = value;
                RaisePropertyChanged(() => IsCompanyTypeSelectedEntity);
            }
        }

        /// <summary>
        /// These UI-state setters raise PropertyChanged on every assignment without comparing
        /// values, and they never touch the dirty state.
        /// </summary>
        public VesselLookupControlViewModel VesselCompanyLookup
        {
            get { return _VesselCompanyLookup; }
            set
            {
                _VesselCompanyLookup = value;
                RaisePropertyChanged(() => VesselCompanyLookup);
            }
        }

        public EvraTo.DataServices.Shared.Contracts.Common.Lookup CompanyTypeSelectedItem
        {
            get { return _companyTypeSelectedItem; }
            set
            {
                _companyTypeSelectedItem = value;
                RaisePropertyChanged(() => CompanyTypeSelectedItem);
            }
        }

        public ChartDetailAccountLookupControlViewModel AccountLookupControl
        {
            get { return _accountLookupControl; }
            set
            {
                _accountLookupControl = value;
                RaisePropertyChanged(() => AccountLookupControl);
            }
        }

        /// <summary>
        /// Set true by both company handlers after a company pick; its initial value comes from
        /// OnInitialised.
        /// </summary>
        public bool IsAccountCodeLookUpVisible
        {
            get { return _isAccountCodeLookUpVisible; }
            set
            {
                _isAccountCodeLookUpVisible = value;
                RaisePropertyChanged(() => IsAccountCodeLookUpVisible);
            }
        }

        public AllEntityAccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set
            {
                _accountingCompanyLookup = value;
                RaisePropertyChanged(() => AccountingCompanyLookup);
            }
        }

        /// <summary>
        /// Turns the selection handlers on once the row is built.
        /// </summary>
        public void SetIsInitialised(bool isInitialised)
        {
            // Only the two company handlers and ResetCompanyLookupSelectedItems read this flag;
            // the account-code handler runs regardless, and passing false makes the gated ones
            // inert again.
            _isInitialised = isInitialised;
        }
    }
}
#endregion
