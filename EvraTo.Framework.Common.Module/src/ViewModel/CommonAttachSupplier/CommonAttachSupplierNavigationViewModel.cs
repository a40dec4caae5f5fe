/*
 * Runs a dialog that searches suppliers by filter fields, lets the user pick one with a currency
 * and optional technical and purchasing offices, and sends the result to the opener. RefreshAsync
 * must run first: it reads the parent id and the already-attached supplier ids from the navigation
 * parameter, builds both office lookups and loads the three filter dropdowns in parallel.
 * SearchSupplier copies the form fields into one shared CompanySearchRequest and builds or
 * refreshes the supplier list, which reports the picked row through SetSelectedSupplier. Office
 * ids mapped on a separate screen arrive as a List<string> message keyed by this view model's ID.
 * Save builds a MakerSupplierDetail, sends it keyed by the parent id and closes the dialog;
 * Cleanup unregisters the message and releases the dropdown lists, supplier list, lookups and
 * currency list.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.MakerMaintainer;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModel.CommonAttachSupplier
{
    public partial class CommonAttachSupplierNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Variables

        /// <summary>
        /// Token used when sending the finished supplier detail. It is set from the navigation
        /// parameter in RefreshAsync.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// When this is false and the office list is non-null but empty, saving shows an alert
        /// instead of attaching. RefreshAsync, a picked supplier and a null office message all set
        /// it to true.
        /// </summary>
        private bool _isApplicable;
        private int _selectedCompanyCount;
        /// <summary>
        /// Ids of suppliers the parent already has; they are passed to the supplier list only when
        /// that list is first created.
        /// </summary>
        private List<string> _selectedSuppliers;
        private ProgressIndicator _progress;
        private string _commodityType;
        private string _companyName;
        private string _contractType;
        public string _countryId;
        private SupplierContractType? _supplierType;
        private List<Lookup> _countries;
        private List<Lookup> _contractTypes;
        private List<Lookup> _commodityTypes;
        private List<SupplierContractType> _supplierContractTypes;

        private CompanySearchResponseViewModel _selectedSupplier;
        private AttachSupplier.AttachSupplierCollectionViewModel _supplierList;
        /// <summary>
        /// One request object is reused for every search. SearchSupplier overwrites its fields each
        /// time, and the supplier list is passed this same object.
        /// </summary>
        private CompanySearchRequest _selectedCompanyFilters;
        private CompanyLookupControlViewModel _companyLookup;
        private CompanyLookupControlViewModel _purchasingOffice;
        private SpecialisedObservableCollection<CmpCurrDetail> _currencyList;
        private CmpCurrDetail _selectedCurrency;
        /// <summary>
        /// Office ids received by message. Null and empty are handled differently when saving.
        /// </summary>
        private List<string> _selectedOffices;


        #endregion
        #region Public Variables

        private RelayCommand _saveCommand;
        private RelayCommand _resetSearchFiltersCommand;
        private RelayCommand _searchSupplierCommand;
        /// <summary>
        /// Commands are created lazily on first access. RaiseCommandChanges notifies only those
        /// already created, and Cleanup nulls the backing fields so a later access builds new ones.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        public RelayCommand ResetSearchFiltersCommand => _resetSearchFiltersCommand ?? (_resetSearchFiltersCommand = new RelayCommand(ResetSearchFilters));
        public RelayCommand SearchSupplierCommand => _searchSupplierCommand ?? (_searchSupplierCommand = new RelayCommand(SearchSupplier, CanSearchSupplier));
        private RelayCommand<string> _viewDocumentCommand;
        /// <summary>
        /// Opens a compliance document by its identifier. A blank identifier is ignored.
        /// </summary>
        public RelayCommand<string> ViewDocumentCommand => _viewDocumentCommand ?? (_viewDocumentCommand = new RelayCommand<string>(ViewComplianceDocument));
        #endregion

        #region Constructor

        public CommonAttachSupplierNavigationViewModel() : base("Attach Supplier", "Attach Supplier", new EvraTo.Framework.Common.Model.Icons.ResourceIcon("SupplierAttachGeometry"))
        {
            // Office-id lists sent with this view model's ID as the token go to
            // SetSelectedOffices. NavigateMappedOffice passes the same ID as ParentId.
            Messenger.Default.Register<List<string>>(this, ID, SetSelectedOffices);

            // Design-time sample data: a filled search form, both lookups and a first search.
            if (IsInDesignMode)
            {
                SelectedCompanyFilters = new CompanySearchRequest();
                SelectedCompanyFilters.CompanyName = "Harbor Provisions Ltd";
                CompanyName = "Harbor Provisions Ltd";
                SupplierContractTypes = new List<SupplierContractType>();
                SupplierContractTypes.Add(SupplierContractType.Supplier);
                Countries = new List<Lookup> { new Lookup { Description = "India", Identifier = "IND" } };
                CommodityTypes = new List<Lookup> { new Lookup { Description = "Consumer Service", Identifier = "SYST00000014" } };
                ContractTypes = new List<Lookup> { new Lookup { Description = "Agent", Identifier = "GLAS00000001" } };
                SelectedCompanyFilters.CountryId = Countries.FirstOrDefault().Identifier;
                SelectedCompanyFilters.ContractType = ContractTypes.FirstOrDefault().Identifier;
                SelectedCompanyFilters.CommodityType = CommodityTypes.FirstOrDefault().Identifier;
                var parameters = new CompanyLookupParameters();
                parameters.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Agent, CompanyTypeEnum.Office };
                parameters.IsFullTextSearch = true;
                CompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                              parameters, CompanyLookupSelectionChanged);
                PurchasingOffice = new CompanyLookupControlViewModel(NavigationContext,
                              parameters, CompanyLookupSelectionChanged);
                // CompanyName is set just above, so CanSearchSupplier passes here and the supplier
                // list is built.
                SearchSupplier();
            }

            // These lines also run in design mode and replace the sample request with an empty
            // one. Supplier is the only contract type offered.
            SupplierContractTypes = new List<SupplierContractType>() { SupplierContractType.Supplier };
            SelectedCompanyFilters = new CompanySearchRequest();
        }
        #endregion


        #region Navigations

        /// <summary>
        /// Opens the screen for mapping responsible offices. The current office ids go in as
        /// existing ones and the picked supplier as a shared detail. Nothing happens until a
        /// supplier is picked, and GetSelectedSupplier relies on that check.
        /// </summary>
        private void NavigateMappedOffice()
        {
            if (SelectedSupplier == null)
            {
                return;
            }
            var parameter = new MarineMaintenanceParameter
            {
                ParentId = ID,
                ExistingIds = SelectedOffices,
                IsInViewMode = false,
                IsFromAttach = true,
                SharedObject = GetSelectedSupplier()
            };
            VMService.ModuleNavigationService.MarineMaintenance.NavigateToMapResponsibleOfficeNavigationView(NavigationContext, parameter);
        }
        /// <summary>
        /// Reads SelectedSupplier without a null check, so callers check first that a supplier
        /// has been picked.
        /// </summary>
        private object GetSelectedSupplier()
        {
            return new MakerSupplierDetailViewModel(new MakerSupplierDetail()
            {
                CountryId = SelectedSupplier.CountryId,
                CountryName = SelectedSupplier.Country,
                SupplierName = SelectedSupplier.CompanyName,
                SupplierType = SelectedSupplier.SupplierType,
                Town = SelectedSupplier.Town
            }, NavigationContext, false);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// There is no can-execute check on this command; NavigateMappedOffice itself ignores it
        /// while no supplier is selected.
        /// </summary>
        public RelayCommand _mappedOfficeCommand;
        public RelayCommand MappedOfficeCommand => _mappedOfficeCommand ?? (_mappedOfficeCommand = new RelayCommand(NavigateMappedOffice));

        #endregion

        #region Private Methods
        /// <summary>
        /// DownloadFile is started without awaiting, so the command returns at once while the
        /// download handles its own errors and busy state.
        /// </summary>
        private void ViewComplianceDocument(string documentIdentifier)
        {
            if (!string.IsNullOrWhiteSpace(documentIdentifier))
            {
                DownloadFile(documentIdentifier);
            }
        }
        /// <summary>
        /// Downloads a cloud document under the Tasklist category, reporting through the shared
        /// progress indicator, then opens the file with its default handler. The busy count is
        /// raised, and the current cancellation token is released and replaced by a new one before
        /// the call.
        /// </summary>
        private async Task DownloadFile(string documentIdentifier)
        {
            string documentPath = null;
            if (!string.IsNullOrWhiteSpace(documentIdentifier))
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                CreateProgess();
                try
                {
                    documentPath = await VMService.DataService.DocumentService.DownloadCloudDocument(documentIdentifier, null, DocumentCategory.Tasklist, Progress, cancelToken);

                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                    // Any failure other than cancellation shows this alert and leaves documentPath
                    // null.
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Document could not be downloaded.");
                }
            }

            // A null path, left when the download was cancelled or failed, opens nothing and only
            // clears the busy state.
            if (!string.IsNullOrWhiteSpace(documentPath))
            {
                // The returned path is checked on disk first, since Process.Start throws for a
                // file that does not exist.
                if (System.IO.File.Exists(documentPath))
                {
                    Process.Start(documentPath);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Document does not exist.");
                }
            }

            // Runs after success, cancellation and a failed download, so the progress indicator
            // and busy count are always reset.
            CleanupProgess();
            RemoveIsBusy();
        }
        /// <summary>
        /// An existing indicator is reused. A new one is hooked to ProgressComplete so it removes
        /// itself once it reports completion.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        /// <summary>
        /// Each dropdown loader assigns its own property, so RefreshAsync can run all three at once
        /// with Task.WhenAll.
        /// </summary>
        private async Task GetCountriesForDropdown(CancellationToken cancelToken)
        {
            Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, cancelToken);
        }

        private async Task GetContractSupplierTypesForDropdown(CancellationToken cancelToken)
        {
            ContractTypes = await VMService.DataService.PurchasingDataserviceAPI.GetContractSupplierTypes(cancelToken);
        }

        private async Task GetSupplierCommodityTypesForDropdown(CancellationToken cancelToken)
        {
            CommodityTypes = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierCommodityTypes(cancelToken);
        }

        /// <summary>
        /// For a picked supplier, marks the form applicable and starts reloading that supplier's
        /// currencies under a fresh cancellation token. Command states are refreshed whether or not
        /// a supplier is set.
        /// </summary>
        private async Task OnSelectedSupplierChanged()
        {
            if (SelectedSupplier != null)
            {
                IsApplicable = true;
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                try
                {
                    LoadSelectedSupplierCurrency(cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                RemoveIsBusy();
            }
            RaiseCommandChanges();
        }

        /// <summary>
        /// Clears every filter field and drops the result list and the selection.
        /// SelectedCompanyFilters keeps its old values until the next search copies the fields in
        /// again.
        /// </summary>
        private void ResetSearchFilters()
        {
            CommodityType = null;
            CompanyName = "";
            ContractType = null;
            CountryId = null;
            SupplierType = null;

            SelectedSupplier = null;
            CleanupSupplierList();
        }

        /// <summary>
        /// Copies the form fields into the shared request and fixes the company type to Supplier.
        /// It also asks for the default currency, supplier assessment, compliance flag and default
        /// credit. The first search builds the supplier list and subscribes to its selection event;
        /// later searches point the list at the request and refresh it.
        /// </summary>
        private void SearchSupplier()
        {
            if (CanSearchSupplier())
            {
                SelectedCompanyFilters.CompanyTypeIds = new List<string> { EnumsHelper.GetKeyValue(CompanyTypeEnum.Supplier) };
                SelectedCompanyFilters.FetchDefaultCurrency = true;
                SelectedCompanyFilters.FetchSupplierAssessment = true;
                SelectedCompanyFilters.CommodityType = CommodityType;
                SelectedCompanyFilters.CompanyName = CompanyName;
                SelectedCompanyFilters.ContractType = ContractType;
                SelectedCompanyFilters.CountryId = CountryId;
                SelectedCompanyFilters.SupplierType = SupplierType;
                SelectedCompanyFilters.FetchIsSupplierCompliance = true;
                SelectedCompanyFilters.FetchDefaultCredit = true;
                if (SupplierList == null)
                {
                    SupplierList = new AttachSupplier.AttachSupplierCollectionViewModel(NavigationContext, SelectedCompanyFilters, _selectedSuppliers);

                    SupplierList.SetSelectedSupplierInParent += SetSelectedSupplier;
                }
                else
                {
                    SupplierList.CurrentCompanySearchRequest = SelectedCompanyFilters;

                    SupplierList.Refresh();
                }
            }
        }

        /// <summary>
        /// At least one filter must be set: any non-blank text field or a chosen supplier type. For
        /// example, only CountryId set passes, while all fields blank or whitespace with no
        /// supplier type fails.
        /// </summary>
        private bool CanSearchSupplier()
        {
            return (!string.IsNullOrWhiteSpace(CommodityType) || !string.IsNullOrWhiteSpace(CompanyName) || !string.IsNullOrWhiteSpace(ContractType) ||
                !string.IsNullOrWhiteSpace(CountryId) || SupplierType != null);

        }

        /// <summary>
        /// Clears the old currency selection and list first, so no currency from a previous
        /// supplier stays selected. It fetches currencies for the single picked supplier and
        /// preselects the entry whose CurId equals the supplier's Currency, or none if nothing
        /// matches.
        /// </summary>
        private async Task LoadSelectedSupplierCurrency(CancellationToken cancelToken)
        {
            SelectedCurrency = null;
            CleanupCurrencyList();

            List<CmpCurrDetail> currencyList = null;
            try
            {
                currencyList = await VMService.DataService.AccountsServiceCoreAPI.GetCurrencyListForSupplier(new List<string>() { SelectedSupplier.CompanyId }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            // If the load was cancelled currencyList is null and nothing more is set.
            if (currencyList == null)
            {
                return;
            }
            CurrencyList = new SpecialisedObservableCollection<CmpCurrDetail>(currencyList);
            SelectedCurrency = currencyList.Where(x => x.CurId == SelectedSupplier.Currency).FirstOrDefault();
            RaisePropertyChanged("LoadSelectedSupplierCurrency");
        }

        /// <summary>
        /// Called by the supplier list when a row is picked. A non-null supplier gets a
        /// PropertyChanged handler, which CleanupSupplierList later removes.
        /// </summary>
        public void SetSelectedSupplier(CompanySearchResponseViewModel supplier)
        {
            SelectedSupplier = supplier;
            if (SelectedSupplier != null)
            {
                SelectedSupplier.PropertyChanged += SupplierPropertiesChanged;
            }
        }

        /// <summary>
        /// Any property change on the picked supplier runs this check. A blank Currency clears the
        /// selected currency, which makes CanSave false.
        /// </summary>
        private void SupplierPropertiesChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (string.IsNullOrWhiteSpace(SelectedSupplier.Currency))
            {
                SelectedCurrency = null;
            }
        }

        /// <summary>
        /// CanSave is checked again before attaching, and AttachSupplierOrder is started without
        /// awaiting.
        /// </summary>
        private void Save()
        {
            if (CanSave())
            {
                AttachSupplierOrder();
            }
        }

        /// <summary>
        /// When IsApplicable is false, a non-null but empty office list stops the save with the
        /// MapOfficeAlert message; a null list does not. Otherwise, with a supplier entity present,
        /// the mapped-maker count is fetched and the detail is sent, and the dialog then closes.
        /// </summary>
        private async Task AttachSupplierOrder()
        {
            if (!IsApplicable && SelectedOffices != null && !SelectedOffices.Any())
            {
                VMService.DialogService.Alert("MapOfficeAlert");
            }
            else if (SelectedSupplier != null && SelectedSupplier.Entity != null)
            {
                var mappedmakerCount = await GetMappedMakerCount();
                // Each office name and id stays null unless its lookup, its selected item and that
                // item's entity are all present. The currency id likewise stays null when no
                // currency is selected.
                var detail = new MakerSupplierDetail()
                {
                    Address = SelectedSupplier.Address,
                    CountryId = SelectedSupplier.CountryId,
                    CountryName = SelectedSupplier.Country,
                    CurrencyId = SelectedCurrency != null ? SelectedCurrency.CurId : null,
                    Email = SelectedSupplier.Email,
                    Fax = SelectedSupplier.Fax,
                    IsBELVITO = SelectedSupplier.IsBELVITO,
                    ProcurementType = SelectedSupplier.SupplierType,
                    TechnicalOffice = CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null ? CompanyLookup.SelectedItem.Entity.CompanyName : null,
                    TechnicalOfficeId = CompanyLookup != null && CompanyLookup.SelectedItem != null && CompanyLookup.SelectedItem.Entity != null ? CompanyLookup.SelectedItem.Entity.CompanyId : null,
                    PurchasingOffice = PurchasingOffice != null && PurchasingOffice.SelectedItem != null && PurchasingOffice.SelectedItem.Entity != null ? PurchasingOffice.SelectedItem.Entity.CompanyName : null,
                    PurchasingOfficeId = PurchasingOffice != null && PurchasingOffice.SelectedItem != null && PurchasingOffice.SelectedItem.Entity != null ? PurchasingOffice.SelectedItem.Entity.CompanyId : null,
                    SupplierId = SelectedSupplier.CompanyId,
                    SupplierName = SelectedSupplier.CompanyName,
                    SupplierType = SelectedSupplier.SupplierType,
                    Telephone = SelectedSupplier.Telephone,
                    Town = SelectedSupplier.Town,
                    Web = SelectedSupplier.WebAddress,
                    MappedMakerCount = mappedmakerCount
                };
                // The detail is sent with _parentId as the token and carries SelectedOffices along
                // with it, so the receiver also gets the mapped office ids.
                Messenger.Default.Send(new MakerSupplierDetailViewModel(detail, NavigationContext, false) { SelectedOffices = SelectedOffices }, _parentId);

                CloseAfterSave();
            }
        }
        /// <summary>
        /// Returns 0 when the count request is cancelled. It reuses the current cancellation token
        /// rather than creating a new one. The finally block restores the busy count even when
        /// another exception propagates to the caller.
        /// </summary>
        private async Task<int> GetMappedMakerCount()
        {
            int count = 0;
            AddIsBusy();
            try
            {
                count = await VMService.DataService.MaintainerService.GetMappedSupplierMakerCount(SelectedSupplier.Entity.CompanyId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            return count;
        }
        /// <summary>
        /// Requires a supplier with an entity, a selected currency with a non-blank CurId, and no
        /// busy work in progress. The save command's can-execute uses it as well.
        /// </summary>
        public bool CanSave()
        {
            return SelectedSupplier != null && SelectedSupplier.Entity != null && SelectedCurrency != null &&
                !string.IsNullOrWhiteSpace(SelectedCurrency.CurId) && !IsBusy;
        }
        /// <summary>
        /// Both office lookups report here. The chosen offices are read from the lookups when
        /// saving, so a change only refreshes the commands.
        /// </summary>
        private void CompanyLookupSelectionChanged(BaseScrollItem<CompanySearchResponse> item)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// A null list resets IsApplicable to true and the count to zero. An empty list also gives
        /// a count of zero but leaves IsApplicable as it was.
        /// </summary>
        private void SetSelectedOffices(List<string> selectedOffices)
        {
            SelectedOffices = selectedOffices;
            SetSelectedOfficeCount();
            if (selectedOffices == null)
            {
                IsApplicable = true;
            }
        }
        private void SetSelectedOfficeCount()
        {
            SelectedCompanyCount = SelectedOffices != null ? SelectedOffices.Count : 0;
        }
        /// <summary>
        /// Only commands that already exist are notified, so raising changes never creates a
        /// command as a side effect.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            if (_searchSupplierCommand != null)
            {
                _searchSupplierCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        #endregion

        #region Overrides

        /// <summary>
        /// The parameter must be a CommonViewNavigationParameter. Both lookups share one parameter
        /// object limited to agent and office companies with full-text search. The office selection
        /// starts as an empty list. The three dropdowns load together under one fresh token,
        /// cancellation is swallowed, and the busy state is cleared afterwards.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            var param = parameter as CommonViewNavigationParameter;
            _selectedSuppliers = param.ExistingIds;
            _parentId = param.ParentId;

            var parameters = new CompanyLookupParameters();
            parameters.CompanyTypes = new List<CompanyTypeEnum>() { CompanyTypeEnum.Agent, CompanyTypeEnum.Office };
            parameters.IsFullTextSearch = true;
            CompanyLookup = new CompanyLookupControlViewModel(NavigationContext,
                          parameters, CompanyLookupSelectionChanged);
            PurchasingOffice = new CompanyLookupControlViewModel(NavigationContext,
                          parameters, CompanyLookupSelectionChanged);

            SelectedOffices = new List<string>();
            SetSelectedOfficeCount();
            IsApplicable = true;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                await Task.WhenAll(GetCountriesForDropdown(cancelToken),
                            GetContractSupplierTypesForDropdown(cancelToken), GetSupplierCommodityTypesForDropdown(cancelToken)).WithCatchCancellation();
            }
            catch (OperationCanceledException)
            {
            }
            RemoveIsBusy();
        }
        /// <summary>
        /// The office message is unregistered first, so no later message reaches
        /// SetSelectedOffices. Lists are cleared before they are dropped, the lookups, supplier
        /// list and currency list each get their own Cleanup, and the base Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<List<string>>(this, ID, SetSelectedOffices);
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
            if (SelectedCompanyFilters != null)
            {
                SelectedCompanyFilters = null;
            }

            if (CompanyLookup != null)
            {
                CompanyLookup.Cleanup();
                CompanyLookup = null;
            }
            if (PurchasingOffice != null)
            {
                PurchasingOffice.Cleanup();
                PurchasingOffice = null;
            }
            CleanupCurrencyList();

            if (SupplierContractTypes != null)
            {
                SupplierContractTypes.Clear();
                SupplierContractTypes = null;
            }

            SelectedCurrency = null;
            SupplierType = null;
            _saveCommand = null;
            _resetSearchFiltersCommand = null;
            _searchSupplierCommand = null;
            CleanupProgess();
            _viewDocumentCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Detaches the selection event before cleaning the list, so the list no longer calls
        /// SetSelectedSupplier. The selected supplier is then released the same way.
        /// </summary>
        private void CleanupSupplierList()
        {
            if (SupplierList != null)
            {
                SupplierList.SetSelectedSupplierInParent -= SetSelectedSupplier;
                SupplierList.Cleanup();
                SupplierList = null;
            }

            if (SelectedSupplier != null)
            {
                SelectedSupplier.PropertyChanged -= SupplierPropertiesChanged;
                SelectedSupplier.Cleanup();
                SelectedSupplier = null;
            }
        }
        /// <summary>
        /// The work is marshalled to the UI dispatcher, so this can be called from any thread,
        /// including the ProgressComplete handler. Invoke blocks until the indicator is released.
        /// </summary>
        private  void CleanupProgess()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (Progress != null)
                {
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }
        /// <summary>
        /// Runs before each currency reload and again in Cleanup.
        /// </summary>
        private void CleanupCurrencyList()
        {
            if (CurrencyList != null)
            {
                CurrencyList.Cleanup();
                CurrencyList = null;
            }
        }

        #endregion

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                _parentId = value;
                RaisePropertyChanged(() => ParentId);
            }
        }

        public bool IsApplicable
        {
            get { return _isApplicable; }
            set
            {
                _isApplicable = value;
                RaisePropertyChanged(() => IsApplicable);
            }
        }

        public int SelectedCompanyCount
        {
            get { return _selectedCompanyCount; }
            set
            {
                _selectedCompanyCount = value;
                RaisePropertyChanged(() => SelectedCompanyCount);
            }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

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

        /// <summary>
        /// Nullable, so that no selection can be told apart from a chosen value. A chosen value
        /// alone is enough to pass CanSearchSupplier.
        /// </summary>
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
        /// The setter attaches and detaches no handler itself; SetSelectedSupplier and
        /// CleanupSupplierList do that.
        /// </summary>
        public CompanySearchResponseViewModel SelectedSupplier
        {
            get { return _selectedSupplier; }
            set
            {
                _selectedSupplier = value;
                RaisePropertyChanged(() => SelectedSupplier);
            }
        }

        public AttachSupplier.AttachSupplierCollectionViewModel SupplierList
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

        public CompanyLookupControlViewModel CompanyLookup
        {
            get { return _companyLookup; }
            set
            {
                _companyLookup = value;
                RaisePropertyChanged(() => CompanyLookup);
            }
        }

        public CompanyLookupControlViewModel PurchasingOffice
        {
            get { return _purchasingOffice; }
            set
            {
                _purchasingOffice = value;
                RaisePropertyChanged(() => PurchasingOffice);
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

        public CmpCurrDetail SelectedCurrency
        {
            get { return _selectedCurrency; }
            set
            {
                _selectedCurrency = value;
                RaisePropertyChanged(() => SelectedCurrency);
            }
        }

        public List<string> SelectedOffices
        {
            get { return _selectedOffices; }
            set
            {
                _selectedOffices = value;
                RaisePropertyChanged(() => SelectedOffices);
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

        /// <summary>
        /// Drops the indicator as soon as it reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // CleanupProgess unhooks this handler as well, so it runs at most once for each
            // indicator.
            CleanupProgess();
        }
    }
}
