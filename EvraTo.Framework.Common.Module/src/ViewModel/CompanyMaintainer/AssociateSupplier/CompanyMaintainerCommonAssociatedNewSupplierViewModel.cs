/*
 * Backs a dialog that searches supplier-workshop companies and links one of them to the company
 * passed in the parameters, with a chosen currency and an optional posting account. Construction
 * starts loading the country, contract-type and commodity-type lists in parallel. The search
 * command copies the filter properties into SelectedCompanyFilters and refreshes an
 * AttachSupplierCollectionViewModel, which calls SetSelectedSupplier back when a row is picked.
 * Picking a supplier clears the account choice and reloads that supplier's currencies. Save first
 * asks the service whether the same company, associate, currency and account combination already
 * exists, upserts only when it does not, then reports the outcome and closes.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModel.AttachSupplier;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.AssociateSupplier
{
    public partial class CompanyMaintainerCommonAssociatedNewSupplierViewModel : BaseNavigationViewModel
    {
        #region Private Variables 
        /// <summary>
        /// Called with this instance when the Closed event fires; may be null, in which case
        /// closing does nothing extra.
        /// </summary>
        private Action<object> _closeAction;
        /// <summary>
        /// Company the new link is made for; sent as CmpId in both the duplicate check and the
        /// upsert.
        /// </summary>
        private string _companyId;
        private string _commodityType;
        private string _companyName;
        private string _contractType;
        /// <summary>
        /// Backing field for the CountryId search filter.
        /// </summary>
        public string _countryId;
        /// <summary>
        /// Search filter; null means no supplier-type filter, and any non-null value on its own is
        /// enough to enable the search command.
        /// </summary>
        private SupplierContractType? _supplierType;
        private List<Lookup> _countries;
        private List<Lookup> _contractTypes;
        private List<Lookup> _commodityTypes;
        /// <summary>
        /// Set by the constructor to a list holding only None.
        /// </summary>
        private List<SupplierContractType> _supplierContractTypes; 
        private CompanySearchResponseViewModel _selectedCompany;
        private AttachSupplierCollectionViewModel _supplierList;
        /// <summary>
        /// One request object is reused for every search and updated in place by SearchSupplier, so
        /// the results list always holds the same instance.
        /// </summary>
        private CompanySearchRequest _selectedCompanyFilters;
        private AllPostingAccountCodeLookupControlViewModel _accountLookupControl;
        /// <summary>
        /// Filled by LoadSelectedSupplierCurrency only when the service returns at least one
        /// currency; otherwise it stays null.
        /// </summary>
        private SpecialisedObservableCollection<CmpCurrDetail> _currencyList;
        private CmpCurrDetail _selectedCurrency;
        #endregion

        #region Commands
        private RelayCommand _resetSearchFiltersCommand;
        private RelayCommand _searchSupplierCommand;
        private RelayCommand _saveCommand;
        /// <summary>
        /// Each command is created on first access and kept in its field; Cleanup nulls the fields,
        /// so a later access builds a new command.
        /// </summary>
        public RelayCommand ResetSearchFiltersCommand => _resetSearchFiltersCommand ?? (_resetSearchFiltersCommand = new RelayCommand(ResetSearchFilters));
        public RelayCommand SearchSupplierCommand => _searchSupplierCommand ?? (_searchSupplierCommand = new RelayCommand(SearchSupplier, CanSearchSupplier));
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        #endregion

        #region Constructor
        public CompanyMaintainerCommonAssociatedNewSupplierViewModel() : base("Associate Supplier", "Associate Supplier", new ResourceIcon("PlusGeometry"))
        {
            // The lookup loads are started but not awaited, so the dropdown lists can arrive after
            // the constructor returns; InitialiseAsync sets the busy flag for that time.
            _ = InitialiseAsync();
            SupplierContractTypes = new List<SupplierContractType>() { SupplierContractType.None };
            SelectedCompanyFilters = new CompanySearchRequest();
            // Closing the dialog is forwarded to the caller through ViewModel_Closed.
            this.Closed += ViewModel_Closed;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the lookup loads and the filter request are
        /// set up before the company id and close action are stored.
        /// </summary>
        public CompanyMaintainerCommonAssociatedNewSupplierViewModel(CompanyMaintainerCommonAssociatedSupplierParameters companyMaintainerCommonAssociatedSupplierParameters) : this()
        {
            _companyId = companyMaintainerCommonAssociatedSupplierParameters.CompanyId;
            _closeAction = companyMaintainerCommonAssociatedSupplierParameters.CloseAction;
        }
    
        #endregion

        /// <summary>
        /// Returns true only when both a currency and a company are selected and the service
        /// reports a match; in that case it also shows an alert. With either selection missing, or
        /// when the call is cancelled, it returns false.
        /// </summary>
        private async Task<bool> CheckCmpGroupAssociateExists()
        {
            string accountCode = null;

            // The account code is optional; with no lookup, no selected item or no identifier it
            // stays null.
            if (this.AccountLookupControl != null && this.AccountLookupControl.SelectedItem != null && this.AccountLookupControl.SelectedItem.Identifier != null)
            {
                accountCode = this.AccountLookupControl.SelectedItem.Identifier;
            }
            bool isCompanyCurrencyCombinationExist = false;
            if (this.SelectedCurrency != null && this.SelectedCompany != null)
            {
                var CompanyAssociateRequest = new CompanyAssociate()
                {
                    AccId = accountCode,
                    CmpId = _companyId,
                    AssociateCompanyId = this.SelectedCompany != null ? this.SelectedCompany.CompanyId : null,
                    CurId = this.SelectedCurrency != null ? this.SelectedCurrency.CurId : null,
                    IsDeleted = false,
                };
                this.ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                // A cancelled request is swallowed and leaves the flag false, so it reads as no
                // duplicate.
                try
                {
                    isCompanyCurrencyCombinationExist = await this.VMService.DataService.PurchasingDataserviceAPI.CheckCmpGroupAssociateExists(CompanyAssociateRequest, cancelToken);
                }
                catch (OperationCanceledException) { }
                if (isCompanyCurrencyCombinationExist)
                {
                    this.VMService.DialogService.Alert("Company with selected currency and account code already exist.");
                }
            }
            return isCompanyCurrencyCombinationExist;
        }

        private void ViewModel_Closed(object? sender, EventArgs e)
        {
            _closeAction?.Invoke(this);
        }

        /// <summary>
        /// Runs after a new supplier is picked: it marks the dialog dirty, clears any posting
        /// account picked for the previous supplier, and starts reloading currencies without
        /// awaiting.
        /// </summary>
        private void OnSelectedSupplierChanged()
        {
            this.AddIsDirty();
            if (this.AccountLookupControl != null && this.AccountLookupControl.SelectedItem != null)
            {
                this.AccountLookupControl.SelectedItem = null;
            }
            
            _ = LoadSelectedSupplierCurrency();
        }

        /// <summary>
        /// Takes the supplier picked in the search results as the company to associate.
        /// </summary>
        private void SetSelectedSupplier(CompanySearchResponseViewModel supplier)
        {
            // The property setter alone does not reload currencies; that happens only through this
            // path.
            this.SelectedCompany = supplier;
            OnSelectedSupplierChanged();
            // Lets the save and search commands re-evaluate now that SelectedCompany has changed.
            RaiseCommandChanges();
        }

        /// <summary>
        /// A posting account picked in the lookup is a change to save.
        /// </summary>
        private void OnPostingAccountCodeSelectionChanged(LookupViewModel account)
        {
            // The picked account itself is not stored here; SaveAsync and the duplicate check read
            // it from AccountLookupControl.SelectedItem.
            this.AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Does nothing when no company is selected. Otherwise it clears the current currency and
        /// list first, so CanSave fails until a currency is chosen again. It then fetches the
        /// supplier's currencies and preselects the first one whose CurId equals the company's
        /// Currency.
        /// </summary>
        private async Task LoadSelectedSupplierCurrency()
        {
            if (this.SelectedCompany != null)
            {
                SelectedCurrency = null;
                CleanupCurrencyList();
                this.ReleaseCurrentCancelationToken();
                var canceltoken = this.GetCurrentCancellationToken();
                List<CmpCurrDetail>? currencyList = null;
                try
                {
                    currencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(new List<string> { this.SelectedCompany.CompanyId }, canceltoken);
                }
                catch (OperationCanceledException) { }
                // An empty or cancelled result leaves CurrencyList null instead of an empty
                // collection.
                if(currencyList != null && currencyList.Any())
                {
                    CurrencyList = new SpecialisedObservableCollection<CmpCurrDetail>(currencyList);
                }
                // With no match, or a null list, SelectedCurrency ends up null and saving stays
                // disabled.
                SelectedCurrency = currencyList?.Where(x => x.CurId == this.SelectedCompany.Currency).FirstOrDefault();
            }
        }

        /// <summary>
        /// Requires a selected company that has an Entity, and a currency with a non-blank CurId.
        /// It returns false while IsBusy is set, which covers the initial load and a save in
        /// progress.
        /// </summary>
        private bool CanSave()
        {
            return this.SelectedCompany != null &&
                   this.SelectedCompany.Entity != null &&
                   this.SelectedCurrency != null &&
                   !string.IsNullOrWhiteSpace(SelectedCurrency.CurId) && !IsBusy;
        }

        private void Save()
        {
            // Re-checks CanSave because Execute can be invoked without the command's own check;
            // the save is started without awaiting.
            if (CanSave())
                _ = this.SaveAsync();
        }
        /// <summary>
        /// The busy flag is set before the duplicate check, so the dialog is marked busy
        /// during the check itself.
        /// </summary>
        private async Task SaveAsync()
        {
            this.AddIsBusy();
            var exists = await CheckCmpGroupAssociateExists();
            // On the duplicate path the busy flag is cleared here and the dialog stays open; on
            // the other path it is cleared after the upsert returns.
            if (exists)
                this.RemoveIsBusy();
            if(!exists)
            {
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                // The associate id is read from the search list's selected item, not from
                // SelectedCompany. The account id is read from the lookup item's
                // Entity.Identifier, whereas the duplicate check uses SelectedItem.Identifier.
                var companyAssociate = new CompanyAssociate()
                {
                    CmpId = _companyId,
                    AssociateCompanyId = this.SupplierList.SelectedItem.Entity.CompanyId,
                    AccId = this.AccountLookupControl != null && this.AccountLookupControl.SelectedItem != null && this.AccountLookupControl.SelectedItem.Entity != null ? this.AccountLookupControl.SelectedItem.Entity.Identifier : null,
                    CurId = this.SelectedCurrency != null ? this.SelectedCurrency.CurId : null
                };
                // Stays null if the upsert is cancelled, and that is then reported as a failure.
                UpdateResponse<CompanyAssociate>? response = null;
                try
                {
                    // RefetchAfterSave asks the service to return the saved record after the
                    // upsert.
                    var request = new UpsertCompanyAssociateRequest()
                    {
                        CompanyAssociate = companyAssociate,
                        RefetchAfterSave = true
                    };
                    response = await this.VMService.DataService.PurchasingDataserviceAPI.UpsertCompanyAssociate(request, token);
                }
                catch (OperationCanceledException) { }
                this.RemoveIsBusy();
                // Only a positive RecordsAffected counts as success; a null response or zero
                // affected records shows the error message.
                if (response?.RecordsAffected > 0)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Success, string.Format("{0} saved successfully", "Associated Supplier"));
                }
                else
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, string.Format("{0} save failed", "Associated Supplier"));
                }
                // The dialog closes after both success and failure; only the duplicate path keeps
                // it open.
                this.CloseAfterSave();
            }
        }

        /// <summary>
        /// Runs the three dropdown loads concurrently with one shared token; a cancellation is
        /// swallowed and the busy flag is then removed.
        /// </summary>
        private async Task InitialiseAsync()
        {
            this.AddIsBusy();
            var cancelToken = this.CreateCurrentCancelationToken();
            try
            {
                await Task.WhenAll(
                    this.GetCountriesForDropdown(cancelToken),
                    this.GetContractSupplierTypesForDropdown(cancelToken),
                    this.GetSupplierCommodityTypesForDropdown(cancelToken));
            }
            catch (OperationCanceledException) { }

            this.RemoveIsBusy();
        }

        private async Task GetCountriesForDropdown(System.Threading.CancellationToken cancelToken)
        {
            Countries = await this.VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, cancelToken);
        }

        private async Task GetContractSupplierTypesForDropdown(System.Threading.CancellationToken cancelToken)
        {
            ContractTypes = await this.VMService.DataService.PurchasingDataserviceAPI.GetContractSupplierTypes(cancelToken);
        }

        private async Task GetSupplierCommodityTypesForDropdown(System.Threading.CancellationToken cancelToken)
        {
            CommodityTypes = await this.VMService.DataService.PurchasingDataserviceAPI.GetSupplierCommodityTypes(cancelToken);
        }

        /// <summary>
        /// Blank and null both count as empty in CanSearchSupplier, so setting CompanyName to an
        /// empty string clears that filter. The results list and the selected company are also
        /// disposed, so the next search builds a new collection.
        /// </summary>
        private void ResetSearchFilters()
        {
            CommodityType = null;
            CompanyName = "";
            ContractType = null;
            CountryId = null;
            SupplierType = null;
            CleanupSupplierList();
        }

        /// <summary>
        /// The company type is always fixed to supplier workshop, and default-currency and
        /// assessment data are requested. The remaining filter values are copied from the bound
        /// properties.
        /// </summary>
        private void SearchSupplier()
        {
            if (CanSearchSupplier())
            {
                SelectedCompanyFilters.CompanyTypeIds = new List<string>() { EnumsHelper.GetKeyValue(CompanyTypeEnum.Supplier_workshop) };
                SelectedCompanyFilters.FetchDefaultCurrency = true;
                SelectedCompanyFilters.FetchSupplierAssessment = true;
                SelectedCompanyFilters.CommodityType = CommodityType;
                SelectedCompanyFilters.CompanyName = CompanyName;
                SelectedCompanyFilters.ContractType = ContractType;
                SelectedCompanyFilters.CountryId = CountryId;
                SelectedCompanyFilters.SupplierType = SupplierType;

                // The first search creates the results list and subscribes to its selection
                // callback; later searches reuse it with the updated request.
                if (SupplierList == null)
                {
                    SupplierList = new AttachSupplierCollectionViewModel(this.NavigationContext, SelectedCompanyFilters);
                    SupplierList.SetSelectedSupplierInParent += SetSelectedSupplier;
                  
                }
                else
                {
                    SupplierList.CurrentCompanySearchRequest = SelectedCompanyFilters;
                }
                SupplierList.Refresh();
                
            }
        }

        /// <summary>
        /// Enabled when any of the four text filters is non-blank or SupplierType is set. With all
        /// four blank and SupplierType null it returns false; with only CountryId set it returns
        /// true.
        /// </summary>
        private bool CanSearchSupplier()
        {
            return !(string.IsNullOrWhiteSpace(CommodityType) && string.IsNullOrWhiteSpace(CompanyName)
                && string.IsNullOrWhiteSpace(ContractType) && string.IsNullOrWhiteSpace(CountryId)) || SupplierType != null;
        }

        protected override void Initialise()
        {
            // The account lookup is built here rather than in the constructor, and it reports
            // selections through OnPostingAccountCodeSelectionChanged.
            this.AccountLookupControl = new AllPostingAccountCodeLookupControlViewModel(this.NavigationContext, OnPostingAccountCodeSelectionChanged);
        }

        public override void RaiseCommandChanges()
        {
            // Null-conditional because the commands may not have been created yet, or may have
            // been nulled by Cleanup.
            _saveCommand?.RaiseCanExecuteChanged();
            _searchSupplierCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Empties and releases the lookup lists, unhooks and disposes the search results and
        /// selected company, disposes the account lookup and currencies, and drops the filter
        /// request and commands before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (Countries != null)
            {
                Countries.Clear();
                Countries = null;
            }

            if (ContractTypes != null)
            {
                ContractTypes.Clear();
                ContractTypes = null;
            }

            if (CommodityTypes != null)
            {
                CommodityTypes.Clear();
                CommodityTypes = null;
            }

            CleanupSupplierList();

            if (AccountLookupControl != null)
            {
                AccountLookupControl.Cleanup();
                AccountLookupControl = null;
            }

            if (SupplierContractTypes != null)
            {
                SupplierContractTypes.Clear();
                SupplierContractTypes = null;
            }

            CleanupCurrencyList();
            
            SelectedCompanyFilters = null;
            _resetSearchFiltersCommand = null;
            _searchSupplierCommand = null;
            SupplierType = null;
            _saveCommand = null;
            base.Cleanup();
        }

        private void CleanupSupplierList()
        {
            if (SupplierList != null)
            {
                // Unsubscribing before Cleanup stops the disposed collection from calling
                // SetSelectedSupplier on this instance.
                SupplierList.SetSelectedSupplierInParent -= SetSelectedSupplier;
                SupplierList.Cleanup();
                SupplierList = null;
            }

            if (SelectedCompany != null)
            {
                // The selected company belongs to the results, so it is disposed together with
                // them.
                SelectedCompany.Cleanup();
                SelectedCompany = null;
            }
        }

        private void CleanupCurrencyList()
        {
            if (CurrencyList != null)
            {
                CurrencyList.Cleanup();
                CurrencyList = null;
            }
        }

        /// <summary>
        /// Search filter bound to the view; like the other filters, its setter raises the change
        /// notification on every assignment, even when the value is unchanged.
        /// </summary>
        public string CommodityType
        {
            get { return _commodityType; }
            set
            {
                _commodityType = value;
                RaisePropertyChanged(() => CommodityType);
            }
        }

        public string CompanyName
        {
            get { return _companyName; }
            set
            {
                _companyName = value;
                RaisePropertyChanged(() => CompanyName);
            }
        }

        public string ContractType
        {
            get { return _contractType; }
            set
            {
                _contractType = value;
                RaisePropertyChanged(() => ContractType);
            }
        }

        public SupplierContractType? SupplierType
        {
            get { return _supplierType; }
            set
            {
                _supplierType = value;
                RaisePropertyChanged(() => SupplierType);
            }
        }

        public List<Lookup> Countries
        {
            get { return _countries; }
            set
            {
                _countries = value;
                RaisePropertyChanged(() => Countries);
            }
        }

        public List<Lookup> ContractTypes
        {
            get { return _contractTypes; }
            set
            {
                _contractTypes = value;
                RaisePropertyChanged(() => ContractTypes);
            }
        }

        public List<Lookup> CommodityTypes
        {
            get { return _commodityTypes; }
            set
            {
                _commodityTypes = value;
                RaisePropertyChanged(() => CommodityTypes);
            }
        }

        public List<SupplierContractType> SupplierContractTypes
        {
            get { return _supplierContractTypes; }
            set
            {
                _supplierContractTypes = value;
                RaisePropertyChanged(() => SupplierContractTypes);
            }
        }

        /// <summary>
        /// The supplier picked from the search results; CanSave and CheckCmpGroupAssociateExists
        /// read it.
        /// </summary>
        public CompanySearchResponseViewModel SelectedCompany
        {
            get { return _selectedCompany; }
            set
            {
                _selectedCompany = value;
                RaisePropertyChanged(() => SelectedCompany);
            }
        }

        public AttachSupplierCollectionViewModel SupplierList
        {
            get { return _supplierList; }
            set
            {
                _supplierList = value;
                RaisePropertyChanged(() => SupplierList);
            }
        }

        public CompanySearchRequest SelectedCompanyFilters
        {
            get { return _selectedCompanyFilters; }
            set
            {
                _selectedCompanyFilters = value;
                RaisePropertyChanged(() => SelectedCompanyFilters);
            }
        }

        public AllPostingAccountCodeLookupControlViewModel AccountLookupControl
        {
            get { return _accountLookupControl; }
            set
            {
                _accountLookupControl = value;
                RaisePropertyChanged(() => AccountLookupControl);
            }
        }

        public SpecialisedObservableCollection<CmpCurrDetail> CurrencyList
        {
            get { return _currencyList; }
            set
            {
                _currencyList = value;
                RaisePropertyChanged(() => CurrencyList);
            }
        }

        /// <summary>
        /// CanSave requires this to be set with a non-blank CurId; LoadSelectedSupplierCurrency
        /// resets it whenever the supplier changes.
        /// </summary>
        public CmpCurrDetail SelectedCurrency
        {
            get { return _selectedCurrency; }
            set
            {
                _selectedCurrency = value;
                RaisePropertyChanged(() => SelectedCurrency);
            }
        }

        public string CountryId
        {
            get { return _countryId; }
            set
            {
                _countryId = value;
                RaisePropertyChanged(() => CountryId);
            }
        }
    }
}
