/*
 * Drives a dialog that searches for supplier companies and returns the chosen one as a default
 * spare or service supplier. RefreshAsync reads the caller's parameters, builds the port lookup
 * and loads the country, contract-type and commodity-type lists in parallel. SearchSupplier copies
 * the filter properties into a shared CompanySearchRequest and hands it to an
 * AttachSupplierCollectionViewModel, which reports a picked row back through SetSelectedSupplier.
 * Selecting a supplier clears the port and asks the purchasing service whether a port is required.
 * Save rejects a company already in the caller's list, then publishes a
 * ComponentSupplierDetailsViewModel on the messenger and closes.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Services;
using System.Collections.Generic;
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Model;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.PMSComponent;
using EvraTo.Framework.Common.Module.ViewModel.AttachSupplier;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using System.Linq.Expressions;
using EvraTo.Framework.Common.Model.Marine.PMSComponent;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AttachSupplier
{
    /// <summary>
    /// Add/Edit Default Supplier dialog ViewModel.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class AddEditDefaultSupplierViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Read from the IsAddSupplier parameter; only chooses between "Add" and "Edit" in the
        /// dialog title.
        /// </summary>
        private bool _isAddSupplier = false;

        #region Variables

        /// <summary>
        /// Read from the IsDefaultSpareSelected parameter; picks the spare or service id list for
        /// the duplicate check in Save and the word "Spare" or "Service" in the title.
        /// </summary>
        private bool _isSpareDefaultSupplier = false;
        private string _parentId;
      
        /// <summary>
        /// Company ids of suppliers already attached, taken from the CompanyId parameter when the
        /// dialog runs in spare mode; Save checks the selected supplier against it.
        /// </summary>
        private List<string> spareSuppliersCompanyIds;

        /// <summary>
        /// Same as the spare list, but filled from the CompanyId parameter when the dialog runs in
        /// service mode.
        /// </summary>
        private List<string> serviceSuppliersCompanyIds;
        string _commodityType;
        string _companyName;
        string _contractType;
        public string _countryId;
        SupplierContractType? _supplierType;
        private List<Lookup> _countries;
        private List<Lookup> _contractTypes;
        private List<Lookup> _commodityTypes;
        List<SupplierContractType> _supplierContractTypes;
        CompanySearchResponseViewModel _selectedSupplier;
        /// <summary>
        /// Created on the first search and reused for later searches; its
        /// SetSelectedSupplierInParent event is wired to SetSelectedSupplier until
        /// CleanupSupplierList unhooks it.
        /// </summary>
        AttachSupplierCollectionViewModel _supplierList;
        /// <summary>
        /// One request object kept for the dialog's lifetime; SearchSupplier overwrites its fields
        /// on each search instead of creating a new one.
        /// </summary>
        CompanySearchRequest _selectedCompanyFilters;
        PortLookupControlViewModel _portLookupControl;
        /// <summary>
        /// Set from the server's answer for the selected supplier and reset to false by
        /// ResetSearchFilters.
        /// </summary>
        bool _isPortRequired = false;
        #endregion
        #region Declarations
        RelayCommand _saveCommand;
        RelayCommand _resetSearchFiltersCommand;
        RelayCommand _searchSupplierCommand;
        #endregion

        #region Properties
        /// <summary>
        /// Each search filter setter re-evaluates the commands only when the value really changes,
        /// so the Search button enables as soon as any filter has content.
        /// </summary>
        public string CommodityType
        {
            get => _commodityType;
            set
            {
                if (Set(() => CommodityType, ref _commodityType, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public string CompanyName
        {
            get => _companyName;
            set
            {
                if (Set(() => CompanyName, ref _companyName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }
        public string ContractType
        {
            get => _contractType;
            set
            {
                if (Set(() => ContractType, ref _contractType, value))
                {
                    RaiseCommandChanges();

                }
            }
        }
        public string CountryId
        {
            get => _countryId;
            set
            {
                if (Set(() => CountryId, ref _countryId, value))
                {
                    RaiseCommandChanges();

                }
            }
        }
        public SupplierContractType? SupplierType
        {
            get => _supplierType;
            set
            {
                if (Set(() => SupplierType, ref _supplierType, value))
                {
                    RaiseCommandChanges();

                }
            }
        }
        public List<Lookup> Countries
        {
            get => _countries;

            set
            {
                Set(() => Countries, ref _countries, value);
            }
        }      



        public List<Lookup> ContractTypes
        {
            get => _contractTypes;

            set
            {
                Set(() => ContractTypes, ref _contractTypes, value);
            }
        }

        public List<Lookup> CommodityTypes
        {
            get => _commodityTypes;

            set
            {
                Set(() => CommodityTypes, ref _commodityTypes, value);
            }
        }

        public List<SupplierContractType> SupplierContractTypes
        {
            get => _supplierContractTypes;

            set
            {
                Set(() => SupplierContractTypes, ref _supplierContractTypes, value);
            }
        }
        /// <summary>
        /// The setter starts OnSelectedSupplierChanged without awaiting it, so the port check runs
        /// in the background while the UI goes on.
        /// </summary>
        public CompanySearchResponseViewModel SelectedSupplier 
        {
            get => _selectedSupplier;
            set
            {
                if (Set(() => SelectedSupplier, ref _selectedSupplier, value))
                {
                    _ = OnSelectedSupplierChanged();
                    
                }
            }
        }
        public AttachSupplierCollectionViewModel SupplierList
        {
            get => _supplierList;
            set
            {
                Set(() => SupplierList, ref _supplierList, value);
            }
        }
        public CompanySearchRequest SelectedCompanyFilters
        {
            get => _selectedCompanyFilters;
            set
            {
                Set(() => SelectedCompanyFilters, ref _selectedCompanyFilters, value);

            }
        }
        public PortLookupControlViewModel PortLookupControl
        {
            get => _portLookupControl;
            set
            {
                Set(() => PortLookupControl, ref _portLookupControl, value);
            }
        }


        /// <summary>
        /// Exposes the CommercialManager value as a bindable property.
        /// </summary>
        public SupplierContractType Belvito { get => SupplierContractType.CommercialManager; }


        public bool IsPortRequired
        {
            get => _isPortRequired;
            set
            {
                Set(() => IsPortRequired, ref _isPortRequired, value);
            }
        }
        /// <summary>
        /// Gets the save command.
        /// </summary>
        /// <value>The save command.</value>
        public RelayCommand SaveCommand =>
            _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
        public RelayCommand ResetSearchFiltersCommand =>
            _resetSearchFiltersCommand ?? (_resetSearchFiltersCommand = new RelayCommand(ResetSearchFilters));
        /// <summary>
        /// Search can only run while CanSearchSupplier returns true.
        /// </summary>
        public RelayCommand SearchSupplierCommand =>
            _searchSupplierCommand ?? (_searchSupplierCommand = new RelayCommand(SearchSupplier, CanSearchSupplier));
        #endregion
        #region Constructors
        /// <summary>
        /// Sets up the contract-type list and an empty search request; all data loading waits until
        /// RefreshAsync.
        /// </summary>
        public AddEditDefaultSupplierViewModel() : base("", "", null)
        {
            OnInitialised();
        }
        #endregion
        #region Methods

        void OnInitialised()
        {
            // The only contract type offered is CommercialManager.
            SupplierContractTypes = new List<SupplierContractType>(new[]{
                SupplierContractType.CommercialManager
            });
            SelectedCompanyFilters = new CompanySearchRequest();
        }
        /// <summary>
        /// Passed to PortLookupControlViewModel as its selection callback, so picking a port
        /// re-evaluates the commands.
        /// </summary>
        private void OnSelectedPortChanged(PortLookupWrapper portLookupWrapper)
        {
            RaiseCommandChanges();
        }




        async Task GetCountriesForDropdown(CancellationToken cancelToken)
        {
            Countries = await VMService.DataService.SSSharedAPI.GetCountriesForLookup("", "", false, cancelToken);
        }
        async Task GetContractSupplierTypesForDropdown(CancellationToken cancelToken)
        {
            ContractTypes = await VMService.DataService.PurchasingDataserviceAPI.GetContractSupplierTypes(cancelToken);
        }
        async Task GetSupplierCommodityTypesForDropdown(CancellationToken cancelToken)
        {
                CommodityTypes = await VMService.DataService.PurchasingDataserviceAPI.GetSupplierCommodityTypes(cancelToken);
        }
        /// <summary>
        /// PortLookupControl must already exist, since it is used even when the supplier is
        /// cleared; RefreshAsync creates it.
        /// </summary>
        async Task OnSelectedSupplierChanged()
        {
            // Any port picked for the previous supplier is cleared before the new supplier is
            // checked.
            PortLookupControl.SelectedItem = null;
            if(SelectedSupplier!=null)
            {
                AddIsBusy();
                // Cancels a port check still running for a previously selected supplier, so a late
                // answer cannot set IsPortRequired for the wrong company.
                ReleaseCurrentCancelationToken();
                CancellationToken cancelToken = CreateCurrentCancelationToken();
                try
                {
                    // A cancelled call leaves IsPortRequired unchanged; the busy counter is
                    // released in every case.
                    IsPortRequired = await VMService.DataService.PurchasingDataserviceAPI
                        .CheckPortRequiredForSupplier(SelectedSupplier.CompanyId, cancelToken);
                }
                catch (OperationCanceledException)
                {
                    //nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
            // Runs also when the supplier was cleared, so Save is disabled at once.
            RaiseCommandChanges();
        }
        /// <summary>
        /// Clears the filters, the selection and the result list; setting SelectedSupplier to null
        /// also clears the chosen port through OnSelectedSupplierChanged.
        /// </summary>
        void ResetSearchFilters()
        {
            CommodityType = null;
            CompanyName = "";
            ContractType = null;
            CountryId = null;
            SupplierType = null;
            SelectedSupplier = null;
            IsPortRequired = false;
            CleanupSupplierList();
        }
        /// <summary>
        /// Re-checks CanSearchSupplier because the method can also be called outside the command.
        /// </summary>
        void SearchSupplier()
        {
            if (CanSearchSupplier())
            {
                // Results are limited to companies of the Supplier type, and each result includes
                // its default currency and supplier assessment.
                SelectedCompanyFilters.CompanyTypeIds = new List<string> { EnumsHelper.GetKeyValue(CompanyTypeEnum.Supplier) };
                SelectedCompanyFilters.FetchDefaultCurrency = true;
                SelectedCompanyFilters.FetchSupplierAssessment = true;

                SelectedCompanyFilters.CommodityType = CommodityType;
                SelectedCompanyFilters.CompanyName = CompanyName;
                SelectedCompanyFilters.ContractType = ContractType;
                SelectedCompanyFilters.CountryId = CountryId;
                SelectedCompanyFilters.SupplierType = SupplierType;

                // On the first search the collection is built from the request; later searches
                // point it at the same updated request and refresh it.
                if (SupplierList == null)
                {
                    SupplierList = new
                        AttachSupplierCollectionViewModel(NavigationContext, SelectedCompanyFilters);
                    // Ties a row picked in the result list to SelectedSupplier in this dialog.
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
        /// True when any of the four text filters has a non-blank value or a supplier type is
        /// chosen; for example, all texts blank and SupplierType null gives false, while only
        /// CountryId set gives true.
        /// </summary>
        bool CanSearchSupplier()
        {
            return !(
                string.IsNullOrWhiteSpace(CommodityType) &&
                string.IsNullOrWhiteSpace(CompanyName) && 
                string.IsNullOrWhiteSpace(ContractType) && 
                string.IsNullOrWhiteSpace(CountryId)) ||
                SupplierType.HasValue;
        }


        /// <summary>
        /// Handler for the result list's SetSelectedSupplierInParent event.
        /// </summary>
        public void SetSelectedSupplier(CompanySearchResponseViewModel supplier)
        {
            SelectedSupplier = supplier;
        }


        /// <summary>
        /// Expects SelectedSupplier to be set, as CanSave requires, because its CompanyId is read
        /// before any check.
        /// </summary>
        void Save()
        {

            string spareDefaultSupplierCompanyId = SelectedSupplier.CompanyId;
            bool isNewSupplier = true;
            // In spare mode with ids ["A","B"] and supplier "B" selected, the loop shows the
            // warning and sets isNewSupplier to false, so nothing is sent and the dialog stays
            // open.
            if (_isSpareDefaultSupplier && spareSuppliersCompanyIds != null)
            {
                foreach (string s in spareSuppliersCompanyIds)
                {
                    if (s.Equals(spareDefaultSupplierCompanyId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "This Supplier is already Exists");
                        isNewSupplier = false;
                        break;
                    }
                }
            }
            else if (serviceSuppliersCompanyIds != null)
            {
                // Service-mode duplicate check against the service supplier ids.
                foreach (string s in serviceSuppliersCompanyIds)
                {
                    if (s.Equals(spareDefaultSupplierCompanyId))
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "This Supplier is already Exists");
                        isNewSupplier = false;
                        break;
                    }
                }
            }
           
            // Both operands are always evaluated here; the dialog only saves when a supplier is
            // selected and it is not a duplicate.
            if (CanSave() & isNewSupplier)
            {
                // Copies the selected company's contact and address details into a new supplier
                // details model for the listening view.
                var spareSupplier = new ComponentSupplierDetailsViewModel(new ComponentSupplierDetails()
                {
                    CompanyName = SelectedSupplier.CompanyName,
                    CompanyId = SelectedSupplier.CompanyId,
                    Address = SelectedSupplier.Address,
                    Country = SelectedSupplier.Country,
                    State = SelectedSupplier.State,
                    Town = SelectedSupplier.Town,
                    CountryId = SelectedSupplier.CountryId,
                    SupplierRating = SelectedSupplier.SupplierRating,
                    Email = SelectedSupplier.Email,
                    Fax = SelectedSupplier.Fax,
                    Telephone = SelectedSupplier.Telephone,
                    WebAddress = SelectedSupplier.WebAddress,
                    PostCode = SelectedSupplier.PostCode
                }, NavigationContext, true);
                // Listeners registered for "AttachSupplierToken" receive the new supplier; the
                // dialog itself keeps nothing.
                Messenger.Default.Send(spareSupplier, "AttachSupplierToken");
                CloseAfterSave();

            }
        }

        /// <summary>
        /// Whether Save command can execute
        /// </summary>
        /// <returns></returns>
        public bool CanSave()
        {
            // Save depends only on a supplier being selected; the port requirement is not checked
            // here.
            return (SelectedSupplier != null);
        }

        /// <summary>
        /// Extracts the parameters.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        private void ExtractParameters(object parameter)
        {
            // When the parameter is not a dictionary, the flags keep their current values and the
            // id lists are not replaced.
            if (parameter is Dictionary<string, object>)
            {
                var parameterList = parameter as Dictionary<string, object>;
                // Both lists start empty, so the one not chosen by the mode flag is empty rather
                // than null.
                spareSuppliersCompanyIds = new List<string>();
                serviceSuppliersCompanyIds = new List<string>();
                if (parameterList != null)
                {
                    // The keys IsAddSupplier, IsDefaultSpareSelected, ParentId and CompanyId must
                    // all be present; a missing key makes the dictionary indexer throw
                    // KeyNotFoundException.
                    _isAddSupplier = Convert.ToBoolean(parameterList["IsAddSupplier"]);
                    _isSpareDefaultSupplier = Convert.ToBoolean(parameterList["IsDefaultSpareSelected"]);
                    _parentId = Convert.ToString(parameterList["ParentId"]);

                    // The CompanyId value must be a List<string> or null; null is replaced by an
                    // empty list.
                    if (_isSpareDefaultSupplier)
                        spareSuppliersCompanyIds = (List<string>)parameterList["CompanyId"] ?? new List<string>();
                    else if (!_isSpareDefaultSupplier)
                        serviceSuppliersCompanyIds = (List<string>)parameterList["CompanyId"] ?? new List<string>();
                }
            }
        }
        private void SetDialogTitle()
        {
            // For example, adding a spare supplier gives "Add Spare Default Supplier" and editing
            // a service supplier gives "Edit Service Default Supplier".
            Title =  $"{(_isAddSupplier ? "Add" : "Edit")} {(_isSpareDefaultSupplier ? "Spare" : "Service")} Default Supplier";
        }
        /// <summary>
        /// Notifies only commands that already exist, so raising property changes does not create
        /// commands early.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            if(_searchSupplierCommand!=null)
            {
                _searchSupplierCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }
        /// <summary>
        /// Refers to Asynchronous initialization that should occur directly after the
        /// constructor
        /// </summary>
        /// <returns></returns>
        public async override Task RefreshAsync(object parameter)
        {
            // Parameters are read first because SetDialogTitle depends on the flags they set.
            ExtractParameters(parameter);
            SetDialogTitle();
            // The port lookup is created before loading so that OnSelectedSupplierChanged can
            // clear its selection.
            PortLookupControl = new PortLookupControlViewModel(NavigationContext, null,null, OnSelectedPortChanged);
            // Any earlier operation is cancelled and one new token is shared by all three lookup
            // loads.
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {
                // The three dropdown lists load in parallel; cancellation is absorbed and the
                // lists simply stay empty.
                await Task.WhenAll(
                         GetCountriesForDropdown(cancelToken),
                         GetContractSupplierTypesForDropdown(cancelToken),
                         GetSupplierCommodityTypesForDropdown(cancelToken))
                    .WithCatchCancellation();
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Cleanup delegate for Leave View. Careful calling this as it will contain any dependency objects that have been instatiated
        /// If you wish to use a singleton or prebuilt reference do so in the overloaded virtual method within the ViewModel and do not call this.
        /// This must wipe the viewmodel clean so that it will reinitialise the next time its called.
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
            if(CommodityTypes!=null)
            {
                CommodityTypes.Clear();
                CommodityTypes = null;
            }
            // Done while PortLookupControl still exists, because clearing SelectedSupplier clears
            // the port through OnSelectedSupplierChanged.
            CleanupSupplierList();
            if (SelectedCompanyFilters != null)
            {
                SelectedCompanyFilters = null;

            }
            if (PortLookupControl != null)
            {
                PortLookupControl.Cleanup();
                PortLookupControl = null;
            }
            if(SupplierContractTypes!=null)
            {
                SupplierContractTypes.Clear();
                SupplierContractTypes = null;
            }
            SupplierType = null;
            // Clearing the command fields lets the lazy getters build fresh commands when the
            // dialog is used again.
            _saveCommand = null;
            _resetSearchFiltersCommand = null;
            _searchSupplierCommand = null;

            spareSuppliersCompanyIds = null;
            serviceSuppliersCompanyIds = null;

            base.Cleanup();
        }

        /// <summary>
        /// Unhooks the selection event before cleaning up the list so the cleaned-up collection
        /// cannot push a supplier back into this dialog.
        /// </summary>
        private void CleanupSupplierList()
        {
            if (SupplierList != null)
            {
                SupplierList.SetSelectedSupplierInParent -= SetSelectedSupplier;
                SupplierList.Cleanup();
                SupplierList = null;
            }
            // SelectedSupplier is cleaned up here, so it must not be read again after this method
            // runs.
            if (SelectedSupplier != null)
            {
                SelectedSupplier.Cleanup();
                SelectedSupplier = null;
            }
        }
        #endregion

    }
}
