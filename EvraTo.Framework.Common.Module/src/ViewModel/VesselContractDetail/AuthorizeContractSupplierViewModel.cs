/*
 * Loads and authorises one vessel contract supplier record in a navigation view. RefreshAsync
 * reads a parameter dictionary and checks the module list for Purchasing rights. It then loads the
 * vessel header, the contract-length lookup and the rolling-PO frequency lookup concurrently, and
 * only after that fetches the supplier record and wraps its yearly contract values. The rolling-PO
 * picker writes the chosen company and order number back through OnOrderSelect, and a messenger
 * registration keyed on ID supplies the supplier. AuthoriseCommand validates, sends those fields
 * to the save call and, on success, closes the view and signals the parent by its id.
 */
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Resource.Message;
using EvraTo.Contracts.Custom.Vessel;

namespace EvraTo.Framework.Common.Module.ViewModel.VesselContractDetail
{
    /// <summary>
    /// Authorise Contract supplier View Model.
    /// </summary>
    public partial class AuthorizeContractSupplierViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        /// <summary>
        /// Used as the messenger token after a successful authorise, so only listeners registered
        /// on this id are notified; null when the parameter has no "ParentId" key.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Vessel id handed to the header refresh; null when the parameter has no "VesselId" key.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Raw rolling-PO frequency rows kept after GetFrequencyPODetails; cleared and nulled in
        /// Cleanup.
        /// </summary>
        private List<Lookup> _FrequencyList;
        private bool _hasPurchasingRights;
        private SpecialisedObservableCollection<LookupViewModel> _frequencyPoLength;
        private bool _isViewOnly;
        private SpecialisedObservableCollection<VesselContractValueDetailsViewModel> _contractValueList;
        private VesselContractSupplierDetailViewModel _contractSupplierEntity;
        private SpecialisedObservableCollection<LookupViewModel> _contractLength;
        private LookupViewModel _selectedContractLength;
        private LookupViewModel _selectedFrequencyPo;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private bool _showRollingPODetails;
        private RelayCommand<VesselContractValueDetailsViewModel> _navigateOrderCommand;
        private RelayCommand _selectRollingPOCommand;

        #endregion

        #region Public Property
        /// <summary>
        /// True after RefreshAsync only when the module list holds a module named exactly
        /// "Purchasing".
        /// </summary>
        public bool HasPurchasingRights
        {
            get { return _hasPurchasingRights; }
            set { Set(() => HasPurchasingRights, ref _hasPurchasingRights, value); }
        }

        /// <summary>
        /// Rolling-PO frequency options, filled by GetFrequencyPODetails.
        /// </summary>
        public SpecialisedObservableCollection<LookupViewModel> FrequencyPoLength { get => _frequencyPoLength; set => Set(() => FrequencyPoLength, ref _frequencyPoLength, value); }

        /// <summary>
        /// Taken from the "IsViewOnly" parameter; when true the title and description switch to
        /// view wording and no validation rules are added to the entity.
        /// </summary>
        public bool IsViewOnly
        {
            get { return _isViewOnly; }
            set { Set(() => IsViewOnly, ref _isViewOnly, value); }
        }

        /// <summary>
        /// Yearly contract value rows in ascending VpvYear order; each row can open its purchase
        /// order through NavigateOrderCommand.
        /// </summary>
        public SpecialisedObservableCollection<VesselContractValueDetailsViewModel> ContractValueList
        {
            get { return _contractValueList; }
            set
            {
                Set(() => ContractValueList, ref _contractValueList, value);
            }
        }

        /// <summary>
        /// Get or set contract supplier details.
        /// </summary>
        public VesselContractSupplierDetailViewModel ContractSupplierEntity
        {
            get { return _contractSupplierEntity; }
            set
            {
                Set(() => ContractSupplierEntity, ref _contractSupplierEntity, value);
            }
        }

        /// <summary>
        /// Get or set Contract attribute lookup.
        /// </summary>
        public SpecialisedObservableCollection<LookupViewModel> ContractLength
        {
            get { return _contractLength; }
            set
            {
                Set(() => ContractLength, ref _contractLength, value);
            }
        }

        /// <summary>
        /// Get or set Contract attribute lookup.
        /// </summary>
        public LookupViewModel SelectedContractLength
        {
            get { return _selectedContractLength; }
            set
            {
                Set(() => SelectedContractLength, ref _selectedContractLength, value);
            }
        }
        /// <summary>
        /// Chosen rolling-PO frequency; cleaned up and nulled in Cleanup.
        /// </summary>
        public LookupViewModel SelectedFrequencyPo
        {
            get { return _selectedFrequencyPo; }
            set
            {
                Set(() => SelectedFrequencyPo, ref _selectedFrequencyPo, value);
            }
        }
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }
        /// <summary>
        /// True only when the loaded supplier entity's Area is exactly "Purchasing".
        /// </summary>
        public bool ShowRollingPODetails
        {
            get { return _showRollingPODetails; }
            set { Set(() => ShowRollingPODetails, ref _showRollingPODetails, value); }
        }

        /// <summary>
        /// Created on first access and then reused; passes the clicked row to ViewOrder.
        /// </summary>
        public RelayCommand<VesselContractValueDetailsViewModel> NavigateOrderCommand => _navigateOrderCommand ?? (_navigateOrderCommand = new RelayCommand<VesselContractValueDetailsViewModel>(ViewOrder));

        public RelayCommand SelectRollingPOCommand => _selectRollingPOCommand ?? (_selectRollingPOCommand = new RelayCommand(SelectRollingPO));
        #endregion

        #region Commands

        /// <summary>
        /// Backing field for AuthoriseCommand, filled on the first read of that property.
        /// </summary>
        public RelayCommand _authoriseCommand;

        /// <summary>
        /// Gets the authorise command.
        /// </summary>
        public RelayCommand AuthoriseCommand => _authoriseCommand ?? (_authoriseCommand = new RelayCommand(AuthoriseAsync));
        #endregion

        #region Constructor

        /// <summary>
        /// Title and description both start with the authorise wording; RefreshAsync replaces them
        /// in view-only mode.
        /// </summary>
        public AuthorizeContractSupplierViewModel() : base("Authorise Contract", "Authorise Contract", null)
        {
            // The registration uses this instance's ID as its token, so only
            // MakerSupplierDetailViewModel messages sent with that same token reach AddSuppliers.
            Messenger.Default.Register<MakerSupplierDetailViewModel>(this, ID, AddSuppliers);
        }

        #endregion

        #region Base ViewModel Method

        /// <summary>
        /// Runs two busy-scoped phases in order: the module check, then the data load. In the
        /// second phase the vessel header and both lookups load at once on one fresh token, and the
        /// supplier record is fetched only after all three finish. With a null parameter only the
        /// module check runs.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            // Loading started.
            AddIsBusy();

            try
            {
                List<EvraTo.DataServices.Shared.Contracts.Common.Module> moduleList = await VMService.ModuleService.GetModules();
                // A null module list counts as no rights; a cancelled call is swallowed below and
                // leaves the earlier value.
                _hasPurchasingRights = moduleList != null && moduleList.Any(x => x.ModuleName == "Purchasing");
            }
            catch (OperationCanceledException)
            {
                // Ignore.
            }
            // Loading completed.
            finally
            {
                RemoveIsBusy();
            }
            // Loading started.
            AddIsBusy();
            try
            {
            if (parameter != null)
            {
                Dictionary<string, object> parameterdictionary = parameter as Dictionary<string, object>;
                // A missing key gives null instead of throwing; Convert.ToString lets non-string
                // id values through.
                _parentId = parameterdictionary.ContainsKey("ParentId") ? Convert.ToString(parameterdictionary["ParentId"]) : null;
                _vesselId = parameterdictionary.ContainsKey("VesselId") ? Convert.ToString(parameterdictionary["VesselId"]) : null;
                // A missing key means editable; a present value must be a boxed bool for the cast
                // to succeed.
                IsViewOnly = parameterdictionary.ContainsKey("IsViewOnly") ? (bool)parameterdictionary["IsViewOnly"] : false;

                if (IsViewOnly)
                {
                    Title = "View Contract Details";
                    Description = "View Contract Details";
                }
                // The previous load's token is released before a new one is made, so all calls
                // below share one token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                await Task.WhenAll(
                    GetVesselDetailAsync(_vesselId),
                    GetAttributeLookupDetails(token),
                    GetFrequencyPODetails(token));
                VesselContractSupplierDetail entityToUpdate = null;
                // A null or whitespace id skips the fetch and leaves entityToUpdate null; the
                // wrapper below is then built from null.
                if (!string.IsNullOrWhiteSpace(Convert.ToString(parameterdictionary["VesselContractSupplierId"])))
                {
                    entityToUpdate = await VMService.DataService.VesselServiceCoreAPI.GetVesselContractSupplierDetailForEdit(Convert.ToString(parameterdictionary["VesselContractSupplierId"]), token);
                }
                // A second refresh reuses the existing collection and empties it, so bindings keep
                // the same instance.
                if (ContractValueList == null) ContractValueList = new SpecialisedObservableCollection<VesselContractValueDetailsViewModel>(NavigationContext);
                else ContractValueList.Clear();

                if (entityToUpdate != null && entityToUpdate.ContractValueDetails != null && entityToUpdate.ContractValueDetails.Any())
                {
                    // Rows are sorted ascending by VpvYear, e.g. values 3, 1, 2 appear as 1, 2, 3.
                    ContractValueList.AddRange(entityToUpdate.ContractValueDetails.OrderBy(y => y.VpvYear).Select(x => new VesselContractValueDetailsViewModel(x, NavigationContext)));
                }

                // Built even when entityToUpdate is null, so ContractSupplierEntity is non-null
                // after any refresh that gets this far.
                ContractSupplierEntity = new VesselContractSupplierDetailViewModel(entityToUpdate, NavigationContext);
                ShowRollingPODetails = ContractSupplierEntity != null && ContractSupplierEntity.Area == "Purchasing";
                if (!IsViewOnly)
                {
                    // Validation rules are attached only in edit mode.
                    ContractSupplierEntity.AddValidationRules();
                }
                // Re-evaluates AuthoriseCommand's can-execute now that the entity exists.
                RaiseCommandChanges();
            }
            }
            // Loading completed.
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// AuthoriseCommand is notified first, then the base class raises its own commands.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (AuthoriseCommand != null)
                AuthoriseCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Opens the purchasing item only when the row has both an order number and a company id;
        /// otherwise the click does nothing.
        /// </summary>
        private void ViewOrder(VesselContractValueDetailsViewModel selectedItem)
        {
            if (selectedItem != null && !string.IsNullOrWhiteSpace(selectedItem.Entity.VpvOrderNo) && !string.IsNullOrWhiteSpace(selectedItem.Entity.VpvCoyId))
            {
                VMService.ModuleNavigationService.Purchasing.PurchasingNavigateItem(selectedItem.Entity.VpvOrderNo, selectedItem.Entity.VpvCoyId);
            }
        }

        /// <summary>
        /// Does nothing when Validate returns false. Copies the supplier id, company, order number
        /// and rolling-PO flag into the request, saves under a fresh token with the busy indicator
        /// on, and reports the result. A cancelled save leaves response false, so the error alert
        /// is shown.
        /// </summary>
        private async Task Authorise()
        {
            if (this.Validate())
            {
                AuthorizeVesselDetailsRequest authorise = new AuthorizeVesselDetailsRequest();
                bool response = false;
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                authorise.VcsId = ContractSupplierEntity.VcsId;
                authorise.CoyId = ContractSupplierEntity.CoyId;
                authorise.OrderNo = ContractSupplierEntity.OrderNo;
                authorise.IsRollingPoRequired = ContractSupplierEntity.IsRollingPoChecked;
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.SSMarineAPI.SaveAuthorizeVesContractSupplierDetail(authorise, token);
                }
                catch (OperationCanceledException)
                {
                    //Ignore.
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (response)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Contract authorised successfully.");
                    // The view closes first, then an empty string is sent with _parentId as token,
                    // which notifies string listeners registered on that id.
                    CloseAfterSave();
                    Messenger.Default.Send(string.Empty, _parentId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Contract authorised failed.");
                }
            }
        }

        /// <summary>
        /// Starts Authorise without awaiting it so the parameterless RelayCommand can call it; the
        /// returned task is not observed here.
        /// </summary>
        private void AuthoriseAsync()
        {
            var task = Authorise();
        }

        /// <summary>
        /// The supplier chosen in the attach-supplier dialog becomes the contract's supplier.
        /// </summary>
        private void AddSuppliers(MakerSupplierDetailViewModel supplier)
        {
            // Does nothing if the entity is not loaded yet; otherwise the supplier id and name are
            // overwritten.
            if (supplier != null && ContractSupplierEntity != null)
            {
                ContractSupplierEntity.CmpId = supplier.SupplierId;
                ContractSupplierEntity.CompanyName = supplier.SupplierName;
            }
        }

        /// <summary>
        /// Opens the rolling-PO order picker only when vessel, account, currency and supplier are
        /// all set on the entity. It passes them as filters, with OnOrderSelect as the callback;
        /// otherwise it shows an alert.
        /// </summary>
        private void SelectRollingPO()
        {
            if (!string.IsNullOrWhiteSpace(ContractSupplierEntity.VesselId) && !string.IsNullOrWhiteSpace(ContractSupplierEntity.AccId) && !string.IsNullOrWhiteSpace(ContractSupplierEntity.CurrenyId) && !string.IsNullOrWhiteSpace(ContractSupplierEntity.CmpId))
            {
                Dictionary<string, object> orderPickerParameters = new Dictionary<string, object>();
                orderPickerParameters.Add("VesselId", ContractSupplierEntity.VesselId);
                orderPickerParameters.Add("SupplierId", ContractSupplierEntity.CmpId);
                orderPickerParameters.Add("CurrencyId", ContractSupplierEntity.CurrenyId);
                orderPickerParameters.Add("AccId", ContractSupplierEntity.AccId);
                // The picker hands the chosen order's values back through this delegate.
                orderPickerParameters.Add("ActionToBePerformed", new Action<Dictionary<string, object>>(OnOrderSelect));
                VMService.ModuleNavigationService.Vessel.NavigateSelectRollingPOOrder(NavigationContext, orderPickerParameters);
            }
            else
            {
                VMService.DialogService.Alert("Please select Account,Supplier and currency before proceed.");
            }
        }

        /// <summary>
        /// Callback from the order picker. Each key is applied only when present, so a result with
        /// only "OrderNumber" keeps the current CoyId. Command state is refreshed afterwards
        /// because Authorise sends these fields.
        /// </summary>
        private void OnOrderSelect(Dictionary<string, object> selectedOrder)
        {
            if (selectedOrder != null && ContractSupplierEntity != null)
            {
                if (selectedOrder.ContainsKey("AccountingCompanyId"))
                {
                    ContractSupplierEntity.CoyId = Convert.ToString(selectedOrder["AccountingCompanyId"]);
                }
                if (selectedOrder.ContainsKey("OrderNumber"))
                {
                    ContractSupplierEntity.OrderNo = Convert.ToString(selectedOrder["OrderNumber"]);
                }
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Creates the header view model once and reuses it; each call sets the vessel id and
        /// refreshes it with the busy indicator on. It runs alongside the lookup loads in
        /// RefreshAsync.
        /// </summary>
        private async Task GetVesselDetailAsync(string vesselId)
        {
            if (VesselHeaderDetail == null) VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            VesselHeaderDetail.VesselId = vesselId;
            // Loading started.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            // Loading completed.
            RemoveIsBusy();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Get attribute lookup from db.
        /// </summary>
        private async Task GetAttributeLookupDetails(CancellationToken token)
        {
            // Stays null when the request is cancelled, so the collection is left unfilled instead
            // of the load failing.
            List<Lookup> contractList = null;
            // Loading started.
            AddIsBusy();

            try
            {
                contractList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.ContractLength, token);
            }
            catch (OperationCanceledException)
            {
                // Ignore.
            }
            // Loading completed.
            finally
            {
                RemoveIsBusy();
            }

            // Created once; later calls add to the same collection.
            if (ContractLength == null) ContractLength = new SpecialisedObservableCollection<LookupViewModel>(NavigationContext);

            if (contractList != null && contractList.Any())
            {
                ContractLength.AddRange(contractList.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }
        /// <summary>
        /// Loads the rolling-PO frequency lookup in the same way as GetAttributeLookupDetails, but
        /// keeps the raw list in _FrequencyList.
        /// </summary>
        private async Task GetFrequencyPODetails(CancellationToken token)
        {

            // Loading started.
            AddIsBusy();

            try
            {
                _FrequencyList = await VMService.DataService.VesselServiceCoreAPI.GetVesAttributeLookUp(VesselAttributeLookup.RollingPOContractFrequency, token);
            }
            catch (OperationCanceledException)
            {
                // Ignore.
            }
            // Loading completed.
            finally
            {
                RemoveIsBusy();
            }


            if (FrequencyPoLength == null) FrequencyPoLength = new SpecialisedObservableCollection<LookupViewModel>(NavigationContext);

            if (_FrequencyList != null && _FrequencyList.Any())
            {
                FrequencyPoLength.AddRange(_FrequencyList.Select(x => new LookupViewModel(x, NavigationContext)).ToList());
            }
        }


        #endregion
        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Each owned child is cleaned up and its field nulled; the backing fields are cleared
            // directly, so no property change is raised.
            if (_contractValueList != null)
            {
                _contractValueList.Cleanup();
                _contractValueList = null;
            }

            if (_contractSupplierEntity != null)
            {
                _contractSupplierEntity.Cleanup();
                _contractSupplierEntity = null;
            }
            if (_contractLength != null)
            {
                _contractLength.Cleanup();
                _contractLength = null;
            }
            if (_frequencyPoLength != null)
            {
                _frequencyPoLength.Cleanup();
                _frequencyPoLength = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            // Commands are dropped so a later access would create new instances.
            if (_selectRollingPOCommand != null)
            {
                _selectRollingPOCommand = null;
            }
            if (_selectedFrequencyPo != null)
            {
                _selectedFrequencyPo.Cleanup();
                _selectedFrequencyPo = null;
            }
            if (_FrequencyList != null)
            {
                _FrequencyList.Clear();
                _FrequencyList = null;
            }
            _navigateOrderCommand = null;
            // Base cleanup runs after all local children are released.
            base.Cleanup();
        }
    }
}
