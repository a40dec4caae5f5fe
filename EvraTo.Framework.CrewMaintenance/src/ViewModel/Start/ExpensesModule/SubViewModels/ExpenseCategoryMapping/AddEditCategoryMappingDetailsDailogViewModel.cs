/*
 * Drives a dialog for adding or editing one expense activity/category mapping record. RefreshAsync
 * loads all expense categories and splits them into an activity list and a category list. It then
 * takes the record and a save callback from a dictionary parameter, wraps the record in
 * MappingDetails and pre-fills the lookups and selections from it. From then on, the selection
 * setters and lookup callbacks copy each chosen id back into MappingDetails. A company choice also
 * sets the chart header, which rebuilds the account lookup. Save stays enabled only while both the
 * navigation context and MappingDetails are dirty; it adds or updates the record, reports the
 * result, passes the saved id to the callback and closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.CrewExpenses;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ExpensesModule.SubViewModels.ExpenseCategoryMapping
{
    public class AddEditCategoryMappingDetailsDailogViewModel : EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the "OnSaveExecuted" entry of the refresh parameter; after a
        /// successful save it receives the saved EacId.
        /// </summary>
        private Action<int> _onSaveExecuted;
        /// <summary>
        /// Set only at the end of RefreshAsync, after the lookups have been pre-filled from the
        /// loaded record. Until then the company callbacks do nothing, so a callback reached during
        /// the pre-fill leaves MappingDetails and the account lookup as loaded.
        /// </summary>
        private bool _isInitialised;

        /// <summary>
        /// Lookup for the vessel the mapping applies to; its callback writes VesId and VesName into
        /// MappingDetails.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel _userVesselLookup;
        /// <summary>
        /// Used for entity companies when the user has the all-entity permission;
        /// EntityAccountingCompanyLookup is used otherwise. Both report to
        /// OnEntityAccountingCompanySelected.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.AllEntityAccountingCompanyLookupControlViewModel _allEntityAccountingCompany;
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.AccountingCompanyLookupControlViewModel _entityAccountingCompanyLookup;
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel _vesselCompanyLookup;
        /// <summary>
        /// Rebuilt for each chart header and null while there is none, so every use checks it for
        /// null first.
        /// </summary>
        private EvraTo.Framework.Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel _accountLookup;
        private EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance.CrewExpenseManager.ExpenseCategoryMappingDetailsViewModel _mappingDetails;

        private List<EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory> _expensesActivityList;
        private EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory _expensesActivitySelectedItem;

        private List<EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory> _expenseCategoryList;
        private EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory _expensesCategorySelectedItem;

        /// <summary>
        /// Permission flag read in Initialise. When pre-filling an entity company,
        /// SetExpenseCategoryMappingDetails uses it to choose between AllEntityAccountingCompany
        /// and EntityAccountingCompanyLookup.
        /// </summary>
        private bool _accessAllEntityCoyForExpense;

        #region Commands
        private GalaSoft.MvvmLight.Command.RelayCommand _saveCommand;
        #endregion

        #region Property
        public EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel UserVesselLookup
        {
            get { return _userVesselLookup; }
            set { Set<EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel>(() => UserVesselLookup, ref _userVesselLookup, value); }
        }

        public EvraTo.Framework.Common.Module.ViewModel.Lookups.AllEntityAccountingCompanyLookupControlViewModel AllEntityAccountingCompany
        {
            get { return _allEntityAccountingCompany; }
            set { Set<EvraTo.Framework.Common.Module.ViewModel.Lookups.AllEntityAccountingCompanyLookupControlViewModel>(() => AllEntityAccountingCompany, ref _allEntityAccountingCompany, value); }
        }

        public EvraTo.Framework.Common.Module.ViewModel.Lookups.AccountingCompanyLookupControlViewModel EntityAccountingCompanyLookup
        {
            get { return _entityAccountingCompanyLookup; }
            set { Set<EvraTo.Framework.Common.Module.ViewModel.Lookups.AccountingCompanyLookupControlViewModel>(() => EntityAccountingCompanyLookup, ref _entityAccountingCompanyLookup, value); }
        }

        public EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel VesselCompanyLookup
        {
            get { return _vesselCompanyLookup; }
            set { Set<EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel>(() => VesselCompanyLookup, ref _vesselCompanyLookup, value); }
        }

        public EvraTo.Framework.Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel AccountLookup
        {
            get { return _accountLookup; }
            set { Set<EvraTo.Framework.Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel>(() => AccountLookup, ref _accountLookup, value); }
        }

        public EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance.CrewExpenseManager.ExpenseCategoryMappingDetailsViewModel MappingDetails
        {
            get { return _mappingDetails; }
            set { Set<EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance.CrewExpenseManager.ExpenseCategoryMappingDetailsViewModel>(() => MappingDetails, ref _mappingDetails, value); }
        }

        public List<EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory> ExpensesActivityList
        {
            get { return _expensesActivityList; }
            set { Set<List<EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory>>(() => ExpensesActivityList, ref _expensesActivityList, value); }
        }

        public EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory ExpensesActivitySelectedItem
        {
            get { return _expensesActivitySelectedItem; }
            set
            {
                // Set returns true only when the value actually changes, so reselecting the same
                // item neither rewrites ActivityId nor re-evaluates Save. MappingDetails must
                // already exist when this runs.
                if (Set<EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory>(() => ExpensesActivitySelectedItem, ref _expensesActivitySelectedItem, value))
                {
                    if (ExpensesActivitySelectedItem != null)
                    {
                        MappingDetails.ActivityId = ExpensesActivitySelectedItem.Id;
                    }
                    else
                    {
                        // Clearing the selection also clears the stored id, so MappingDetails
                        // never keeps an activity the user has removed.
                        MappingDetails.ActivityId = null;
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public List<EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory> ExpenseCategoryList
        {
            get { return _expenseCategoryList; }
            set { Set<List<EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory>>(() => ExpenseCategoryList, ref _expenseCategoryList, value); }
        }

        public EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory ExpensesCategorySelectedItem
        {
            get { return _expensesCategorySelectedItem; }
            set
            {
                // Same pattern as the activity selection, writing CategoryId. Cleanup depends on
                // this setter still finding a live MappingDetails.
                if (Set<EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory>(() => ExpensesCategorySelectedItem, ref _expensesCategorySelectedItem, value))
                {
                    if (ExpensesCategorySelectedItem != null)
                    {
                        MappingDetails.CategoryId = ExpensesCategorySelectedItem.Id;
                    }
                    else
                    {
                        MappingDetails.CategoryId = null;
                    }
                    RaiseCommandChanges();
                }
            }
        }

        public List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> ExpenseCompanyTypeList
        {
            get
            {
                // Builds a new list on every read, with one entry per
                // CrewExpenseAccountingCompanyTypeShortCode value: its description is shown and
                // its key value is used as the identifier.
                return new List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>(EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetValues<EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseAccountingCompanyTypeShortCode>()
                                                    .Select(x => new EvraTo.DataServices.Shared.Contracts.Common.Lookup { Description = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetDescription(x), Identifier = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(x) }).ToList());
            }
        }

        public bool AccessAllEntityCoyForExpense
        {
            get { return _accessAllEntityCoyForExpense; }
            set
            {
                Set<bool>(() => AccessAllEntityCoyForExpense, ref _accessAllEntityCoyForExpense, value);
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand SaveCommand
        {
            get
            {
                // Created on first access. Until then RaiseCommandChanges has no command to
                // notify.
                return _saveCommand ?? (_saveCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Save, CanSave));
            }
        }
        #endregion

        public AddEditCategoryMappingDetailsDailogViewModel() : base("Category Mapping", "Category Mapping Details", null) { }

        #region Command Methods
        /// <summary>
        /// Loads every expense category once and fills both lists from it. A cancelled request is
        /// swallowed and leaves expenseCategory null. In that case, or when a type has no entries,
        /// the matching list keeps its previous value, which is null on the first load.
        /// </summary>
        private async Task GetExpensesAllCategoryList(CancellationToken cancellationToken)
        {
            List<CrewExpenseCategory> expenseCategory = null;
            // Always paired with RemoveIsBusy in the finally block, so the busy state is released
            // even if the call throws.
            AddIsBusy();

            try
            {
                expenseCategory = await VMService.DataService.CrewExpensesService.GetExpenseCategory(cancellationToken);
            }
            catch (OperationCanceledException) { }
            finally
            {
                RemoveIsBusy();
            }

            if (expenseCategory != null && expenseCategory.Any(x => x.CategoryType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseCategoryTypeEnum.Expense)))
            {
                // Activity entries are new objects carrying only Id, Name and ShortCode, with the
                // code prefixed to the name. For example, ShortCode "TRV" and Name "Travel" give
                // "TRV - Travel".
                ExpensesActivityList = new List<EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory>();
                ExpensesActivityList.AddRange(expenseCategory.Where(x => x.CategoryType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseCategoryTypeEnum.Expense))
                                .Select(item => new EvraTo.Framework.Common.Model.CrewExpenses.CrewExpenseCategory { Id = item.Id, Name = item.ShortCode + " - " + item.Name, ShortCode = item.ShortCode }));
            }

            if (expenseCategory != null && expenseCategory.Any(x => x.CategoryType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseCategoryTypeEnum.Category)))
            {
                // Category entries keep the service objects themselves and are sorted by Name.
                ExpenseCategoryList = expenseCategory.Where(x => x.CategoryType == EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.CrewExpenseCategoryTypeEnum.Category))
                           .OrderBy(x => x.Name)
                           .ToList();
            }
        }

        /// <summary>
        /// Not guarded by _isInitialised, because it only copies the vessel into MappingDetails and
        /// touches no other lookup. A null selection or a selection without an entity clears both
        /// vessel fields.
        /// </summary>
        private void VesselLookup_SelectedItemChanged(EvraTo.Framework.Common.ViewModel.BaseScrollItem<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper> selectedVessel)
        {
            if (selectedVessel != null && selectedVessel.Entity != null)
            {
                MappingDetails.VesId = selectedVessel.Entity.VesselId;
                MappingDetails.VesName = selectedVessel.Entity.VesselName;
            }
            else
            {
                MappingDetails.VesId = null;
                MappingDetails.VesName = null;
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sets the expense category mapping details.
        /// </summary>
        /// <param name="expenseCategoryMappingEntity">The expense category mapping entity.</param>
        private void SetExpenseCategoryMappingDetails(EvraTo.Framework.Common.Model.CrewExpenses.ExpenseCategoryMappingDetails expenseCategoryMappingEntity)
        {
            if (expenseCategoryMappingEntity != null)
            {
                // Pre-fill runs in a fixed order: vessel, activity, category, recharge company,
                // then the account lookup built from the chart header. The account selection comes
                // last because it needs the lookup created just before it.
                if (!string.IsNullOrEmpty(expenseCategoryMappingEntity.VesId))
                {
                    UserVesselLookup.SelectedItem = new EvraTo.Framework.Common.ViewModel.BaseScrollItem<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper>
                    {
                        Entity = new EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Common.ManagementVesselDetail { VesselId = expenseCategoryMappingEntity.VesId, VesselName = expenseCategoryMappingEntity.VesName })
                    };
                }

                // An id of 0 or no id counts as unset. The id must also be present in the loaded
                // list, so a record pointing to an activity that was not returned is left
                // unselected rather than failing on First.
                if (expenseCategoryMappingEntity.ActivityId.HasValue && expenseCategoryMappingEntity.ActivityId.Value != 0 && ExpensesActivityList != null && ExpensesActivityList.Any(x => x.Id == expenseCategoryMappingEntity.ActivityId.Value))
                {
                    ExpensesActivitySelectedItem = this.ExpensesActivityList.First(x => x.Id == expenseCategoryMappingEntity.ActivityId.Value);
                }

                if (expenseCategoryMappingEntity.CategoryId.HasValue && expenseCategoryMappingEntity.CategoryId.Value != 0 && ExpenseCategoryList != null && ExpenseCategoryList.Any(x => x.Id == expenseCategoryMappingEntity.CategoryId.Value))
                {
                    ExpensesCategorySelectedItem = this.ExpenseCategoryList.First(x => x.Id == expenseCategoryMappingEntity.CategoryId.Value);
                }

                // A company is pre-filled only when the recharge type is non-zero and both the
                // company id and the company name are present.
                if (expenseCategoryMappingEntity.RechargeType != 0 && !string.IsNullOrEmpty(expenseCategoryMappingEntity.Coyid) && !string.IsNullOrEmpty(expenseCategoryMappingEntity.CoyName))
                {
                    // The numeric RechargeType is compared as text against the enum key values, so
                    // it only matches when the key value is the decimal digits of that number.
                    if (expenseCategoryMappingEntity.RechargeType.ToString() == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyTypeShortCode.V))
                    {
                        // For vessel recharges the stored company id fills both VesselId and
                        // AccountingCompanyId of the wrapper, and the company name is used as the
                        // vessel name.
                        VesselCompanyLookup.SelectedItem = new EvraTo.Framework.Common.ViewModel.BaseScrollItem<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper>
                            (new EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper(new EvraTo.DataServices.Shared.Contracts.Vessel.VesselDetails { AccountingCompanyId = expenseCategoryMappingEntity.Coyid, VesselName = expenseCategoryMappingEntity.CoyName, VesselId = expenseCategoryMappingEntity.Coyid }, NavigationContext), NavigationContext);
                    }
                    else if (expenseCategoryMappingEntity.RechargeType.ToString() == EnumsHelper.GetKeyValue(CrewExpenseAccountingCompanyTypeShortCode.E))
                    {
                        if (!AccessAllEntityCoyForExpense)
                        {
                            EntityAccountingCompanyLookup.SelectedItem = new EvraTo.Framework.Common.Module.ViewModelBase.AccountingCompanyPreviewViewModel(new EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview { AccountingCompanyId = expenseCategoryMappingEntity.Coyid, AccountingCompanyName = expenseCategoryMappingEntity.CoyName }, NavigationContext, false);
                        }
                        else if (AccessAllEntityCoyForExpense)
                        {
                            AllEntityAccountingCompany.SelectedItem = new EvraTo.Framework.Common.Module.ViewModelBase.AccountingCompanyPreviewViewModel(new EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview { AccountingCompanyId = expenseCategoryMappingEntity.Coyid, AccountingCompanyName = expenseCategoryMappingEntity.CoyName }, NavigationContext, false);
                        }
                    }
                }

                // InitialiseAccountCodeLookup reads ChhId from MappingDetails, not from this
                // entity, so this relies on MappingDetails having been built from the same record
                // just before.
                if (!string.IsNullOrWhiteSpace(expenseCategoryMappingEntity.ChhId))
                {
                    InitialiseAccountCodeLookup();
                }

                // Pre-selects the stored account only when the account lookup exists, that is,
                // only when a chart header was available to build it.
                if (!string.IsNullOrWhiteSpace(expenseCategoryMappingEntity.AccId) && !string.IsNullOrWhiteSpace(expenseCategoryMappingEntity.AccDescription) && AccountLookup != null)
                {
                    AccountLookup.SelectedItem = new EvraTo.Framework.Common.Module.ViewModelBase.ChartAccountDetailResponseViewModel(new EvraTo.Contracts.Custom.Accounts.ChartAccountDetailResponse { AccountId = expenseCategoryMappingEntity.AccId, ChartDescription = expenseCategoryMappingEntity.AccDescription }, NavigationContext, false);
                }
            }
        }

        /// <summary>
        /// Called when [entity accounting company selected].
        /// </summary>
        /// <param name="selectedEntityCompany">The selected entity company.</param>
        private void OnEntityAccountingCompanySelected(EvraTo.Framework.Common.Module.ViewModelBase.AccountingCompanyPreviewViewModel selectedEntityCompany)
        {
            // Handles both entity company lookups. Selecting a company copies its id, name and
            // chart header and rebuilds the account lookup for that header. Clearing it blanks all
            // three fields and removes the account lookup.
            if (this._isInitialised)
            {
                if (selectedEntityCompany != null && selectedEntityCompany.Entity != null)
                {
                    MappingDetails.Coyid = selectedEntityCompany.AccountingCompanyId;
                    MappingDetails.CoyName = selectedEntityCompany.AccountingCompanyName;
                    MappingDetails.ChhId = selectedEntityCompany.ChartHeaderId;

                    InitialiseAccountCodeLookup();
                }
                else
                {
                    MappingDetails.Coyid = null;
                    MappingDetails.CoyName = null;
                    MappingDetails.ChhId = null;

                    CleanupAccountCodeLookup();
                }
            }
        }

        /// <summary>
        /// Initialises the account code lookup.
        /// </summary>
        private void InitialiseAccountCodeLookup()
        {
            // With no chart header there is nothing to filter accounts by, so AccountLookup is
            // left as it is.
            if (MappingDetails != null && !string.IsNullOrWhiteSpace(MappingDetails.ChhId))
            {
                AccountLookup = new EvraTo.Framework.Common.Module.ViewModel.Lookups.ChartDetailAccountLookupControlViewModel(NavigationContext, OnAccountCodeLookupSelectedItemChanged, "CrewExpenseCategoryMappingDetails");
                // Limits the lookup to active posting accounts under the selected chart header,
                // excluding paying accounts.
                AccountLookup.Filter = new EvraTo.Contracts.Custom.Accounts.ChartAccountDetailRequest { ChartHeaderId = MappingDetails.ChhId, ChdPosting = EvraTo.DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue(EvraTo.DataServices.Shared.Enumerations.Accounts.AccountType.Account), IsPayingAccount = false, FetchOnlyActiveAccounts = true };
            }
        }

        /// <summary>
        /// Called when [account code lookup selected item changed].
        /// </summary>
        /// <param name="accountDetails">The account details.</param>
        private void OnAccountCodeLookupSelectedItemChanged(EvraTo.Framework.Common.Module.ViewModelBase.ChartAccountDetailResponseViewModel accountDetails)
        {
            // Keeps the account id and description in MappingDetails in step with the lookup; a
            // selection without an entity clears both.
            if (accountDetails != null && accountDetails.Entity != null)
            {
                MappingDetails.AccId = accountDetails.Entity.AccountId;
                MappingDetails.AccDescription = accountDetails.Entity.ChartDescription;
            }
            else
            {
                MappingDetails.AccId = null;
                MappingDetails.AccDescription = null;
            }
        }

        /// <summary>
        /// Called when [vessel company selected].
        /// </summary>
        /// <param name="selectedVesselCompany">The selected vessel company.</param>
        private async void OnVesselCompanySelected(EvraTo.Framework.Common.ViewModel.BaseScrollItem<EvraTo.Framework.Common.Module.ViewModel.Lookups.Data.VesselLookupWrapper> selectedVesselCompany)
        {
            // Fired by the vessel company lookup. The vessel's accounting company becomes the
            // recharge company, and its chart header is then fetched from the accounts service to
            // rebuild the account lookup.
            if (this._isInitialised)
            {
                if (selectedVesselCompany != null && selectedVesselCompany.Entity != null)
                {
                    MappingDetails.CoyName = selectedVesselCompany.Entity.VesselName;
                    MappingDetails.Coyid = selectedVesselCompany.Entity.AccountingCompanyId;

                    if (!string.IsNullOrWhiteSpace(selectedVesselCompany.Entity.AccountingCompanyId))
                    {
                        // Releasing the current token before creating a new one means a quicker
                        // second selection supersedes the earlier request.
                        ReleaseCurrentCancelationToken();
                        CancellationToken token = CreateCurrentCancelationToken();
                        EvraTo.Contracts.Custom.Accounts.AccCompanyDetail accountingCompany = null;
                        AddIsBusy();
                        try
                        {
                            accountingCompany = await VMService.DataService.AccountsServiceCoreAPI.GetAccountingCompanyById(selectedVesselCompany.Entity.AccountingCompanyId, token);
                        }
                        catch (OperationCanceledException) { }
                        finally
                        {
                            RemoveIsBusy();
                        }

                        // A cancelled or empty fetch leaves accountingCompany null, so the chart
                        // header is cleared and the account lookup removed rather than keeping one
                        // for the previous company.
                        if (accountingCompany != null && !string.IsNullOrWhiteSpace(accountingCompany.ChhId))
                        {
                            MappingDetails.ChhId = accountingCompany.ChhId;
                            InitialiseAccountCodeLookup();
                        }
                        else
                        {
                            MappingDetails.ChhId = null;
                            CleanupAccountCodeLookup();
                        }
                    }
                }
                else
                {
                    MappingDetails.CoyName = null;
                    MappingDetails.Coyid = null;
                    MappingDetails.ChhId = null;

                    CleanupAccountCodeLookup();
                }
            }
        }

        /// <summary>
        /// Any change to a mapping field may change its dirty state, so Save is re-evaluated on
        /// every change.
        /// </summary>
        private void MappingDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Determines whether this instance can save.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance can save; otherwise, <c>false</c>.
        /// </returns>
        private bool CanSave()
        {
            // Both the dialog context and the mapping must be dirty. Before RefreshAsync has built
            // MappingDetails this returns false.
            return NavigationContext != null && NavigationContext.IsDirty && MappingDetails != null && MappingDetails.IsDirty;
        }

        /// <summary>
        /// Saves this instance.
        /// </summary>
        private async void Save()
        {
            // Validation runs before any request, so invalid input never reaches the service.
            if (MappingDetails != null && MappingDetails.Validate() && MappingDetails.Entity != null)
            {
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                AddIsBusy();
                EvraTo.Framework.Common.Model.CrewExpenses.SaveAccountCodeMappingResponse response = null;
                try
                {
                    // An EacId of 0 marks a record that has never been saved, so it is added; any
                    // other id is updated in place.
                    if (MappingDetails.Entity.EacId == 0)
                    {
                        response = await VMService.DataService.CrewExpensesService.AddExpenseCategoryMappingDetails(MappingDetails.Entity, token);
                    }
                    else
                    {
                        response = await VMService.DataService.CrewExpensesService.UpdateExpenseCategoryMappingDetails(MappingDetails.Entity, token);
                    }
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (response != null)
                {
                    // Success needs three things together: the saved flag, an empty error message
                    // and a non-zero id. The dialog then alerts, passes the id to the caller's
                    // callback and closes.
                    if (response.IsSavedSuccessfully && string.IsNullOrWhiteSpace(response.ErrorMessage) && response.EacId != 0)
                    {
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Expense Activity/Category Mapping details saved successfully");
                        if (_onSaveExecuted != null)
                        {
                            _onSaveExecuted(response.EacId);
                        }
                        CloseAfterSave();
                    }
                    // A failure with a message shows that message as is.
                    if (!response.IsSavedSuccessfully && !string.IsNullOrWhiteSpace(response.ErrorMessage))
                    {
                        VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Critical, response.ErrorMessage);
                    }
                }
                else
                {
                    // A null response, which also follows a cancelled request, shows the generic
                    // failure alert.
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Critical, "Failed to save Expense Activity/Category Mapping details");
                }
            }
        }

        /// <summary>
        /// Clears the selection before cleaning up and nulls the property, so the null checks
        /// elsewhere treat the account lookup as absent until InitialiseAccountCodeLookup builds a
        /// new one.
        /// </summary>
        private void CleanupAccountCodeLookup()
        {
            if (AccountLookup != null)
            {
                AccountLookup.SelectedItem = null;
                AccountLookup.Cleanup();
                AccountLookup = null;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// This function initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            // Read before the lookups are created, so the flag is already set when the entity
            // company lookup is chosen during pre-fill.
            AccessAllEntityCoyForExpense = VMService.ModuleService.GetSecurityKey("CrewMaintenance", "0151F6F2-1C1A-4946-A906-D2877E7977A1").Permission;

            UserVesselLookup = new EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel(NavigationContext, VesselLookup_SelectedItemChanged, true);
            // Both entity company lookups are created and share one callback; only the one
            // matching AccessAllEntityCoyForExpense is pre-filled.
            AllEntityAccountingCompany = new EvraTo.Framework.Common.Module.ViewModel.Lookups.AllEntityAccountingCompanyLookupControlViewModel(NavigationContext, OnEntityAccountingCompanySelected);
            EntityAccountingCompanyLookup = new EvraTo.Framework.Common.Module.ViewModel.Lookups.AccountingCompanyLookupControlViewModel(NavigationContext, OnEntityAccountingCompanySelected);
            // The second vessel lookup serves as the recharge company picker and is separate from
            // UserVesselLookup, which holds the mapping's own vessel.
            VesselCompanyLookup = new EvraTo.Framework.Common.Module.ViewModel.Lookups.VesselLookupControlViewModel(NavigationContext, OnVesselCompanySelected, false, false, false, true, true);
            base.Initialise();
        }

        public override void RaiseCommandChanges()
        {
            // Null until SaveCommand is first read, and nulled again in Cleanup.
            if (_saveCommand != null)
            {
                _saveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Refreshes this instance asynchronously.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        public override async Task RefreshAsync(object parameter)
        {
            // Categories are loaded before the record is applied, because
            // SetExpenseCategoryMappingDetails looks up the activity and category ids in those
            // lists.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            await GetExpensesAllCategoryList(token);

            EvraTo.Framework.Common.Model.CrewExpenses.ExpenseCategoryMappingDetails expenseCategoryMappingEntity = null;
            if (parameter != null)
            {
                // Only a dictionary parameter sets up the dialog. A null or other parameter leaves
                // MappingDetails null and _isInitialised false, so Save stays disabled.
                if (parameter is Dictionary<string, object>)
                {
                    Dictionary<string, object> param = parameter as Dictionary<string, object>;
                    if (param != null)
                    {
                        // Both keys must be present, or the indexer throws KeyNotFoundException.
                        // The callback entry must be null or an Action<int>, or the cast throws
                        // InvalidCastException.
                        expenseCategoryMappingEntity = param["ExpenseCategoryMappingEntity"] as EvraTo.Framework.Common.Model.CrewExpenses.ExpenseCategoryMappingDetails;
                        _onSaveExecuted = (Action<int>)param["OnSaveExecuted"];
                    }
                    if (expenseCategoryMappingEntity != null)
                    {
                        MappingDetails = new EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance.CrewExpenseManager.ExpenseCategoryMappingDetailsViewModel(expenseCategoryMappingEntity, NavigationContext, false);
                        // Pre-fill runs after MappingDetails exists, because the setters and
                        // callbacks it triggers write into MappingDetails.
                        SetExpenseCategoryMappingDetails(expenseCategoryMappingEntity);
                    }
                    else
                    {
                        MappingDetails = new EvraTo.Framework.Common.Module.ViewModelBase.CrewMaintenance.CrewExpenseManager.ExpenseCategoryMappingDetailsViewModel(NavigationContext, false);
                    }

                    // Called after pre-fill, so values written while applying the loaded record
                    // come before this call.
                    MappingDetails.SetStartMarkDirty();
                    MappingDetails.PropertyChanged += MappingDetails_PropertyChanged;
                    // Set last, so the company callbacks start reacting only once loading is done.
                    _isInitialised = true;
                }
            }
            base.RefreshAsync(parameter);
        }

        public override void Cleanup()
        {
            if (UserVesselLookup != null)
            {
                UserVesselLookup.Cleanup();
                UserVesselLookup = null;
            }

            // Cleared while MappingDetails still exists, because this setter writes CategoryId
            // into MappingDetails, which is cleaned up further down.
            if (ExpensesCategorySelectedItem != null)
            {
                ExpensesCategorySelectedItem.Cleanup();
                ExpensesCategorySelectedItem = null;
            }

            if (ExpenseCategoryList != null)
            {
                ExpenseCategoryList.Clear();
                ExpenseCategoryList = null;
            }

            if (VesselCompanyLookup != null)
            {
                VesselCompanyLookup.Cleanup();
                VesselCompanyLookup = null;
            }

            if (EntityAccountingCompanyLookup != null)
            {
                EntityAccountingCompanyLookup.Cleanup();
                EntityAccountingCompanyLookup = null;
            }

            if (AllEntityAccountingCompany != null)
            {
                AllEntityAccountingCompany.Cleanup();
                AllEntityAccountingCompany = null;
            }

            // The account lookup is removed before MappingDetails is cleaned up.
            CleanupAccountCodeLookup();

            // Nulling the command makes any later RaiseCommandChanges skip it.
            _saveCommand = null;

            if (MappingDetails != null)
            {
                MappingDetails.Cleanup();
                MappingDetails = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
