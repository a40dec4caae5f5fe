/*
 * Runs a tabbed add/edit screen for one vessel's management details. Initialise (when a vessel id
 * was given to the constructor) or Refresh (with a parameter dictionary) starts GetData, which
 * picks edit or add mode from whether a management id is present. It then loads the contract
 * setup, the vessel's current owner and the office cost limit, and builds one
 * VesselManagementAddEditViewModel that all four tabs share. The tabs and the shared object call
 * back into RaiseCommandChanges, so the save command's enabled state is recomputed from their
 * dirty flags. Saving rebuilds the child rows, validates every tab and saves; the shared object's
 * SaveExecuted event then notifies listeners and closes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.Marine.VesselDetails;
using EvraTo.Framework.Common.Model.VesselDetails;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Vessel.ViewModels.Start.Data;
using VesselManagementDetail = EvraTo.Framework.Common.Model.Marine.VesselDetails.VesselManagementDetail;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    public class ManagementAddEditNavigationViewModel : BaseNavigationViewModel
    {
        #region Class Variables

        /// <summary>
        /// Set by the second constructor or by Refresh. It is the key for loading, the fallback for
        /// SharedObject.VesId, and the Messenger token after a successful save.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Set only by Refresh. A blank value means add mode, both in GetData and in the flag
        /// passed to the detail tab.
        /// </summary>
        private string _managementId;
        /// <summary>
        /// The tab view models are kept as fields so CanSaveManagementDetail and
        /// SaveManagementDetail can read their mapped rows and validate them. All are created in
        /// InitialiseItems.
        /// </summary>
        private ManagementServicesViewModel _managementServicesViewModel;
        private ManagementResponsibilitiesViewModel _managementResponsibilitiesViewModel;
        private ManagementDetailViewModel _managementTab;

        #endregion Class Variables

        #region Properties

        private TabCollectionViewModel _items;

        /// <summary>
        /// Replaced as a whole by InitialiseItems each time GetData finishes.
        /// </summary>
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }

        private VesselManagementDetailResponseViewModel _copyOwnerDetail;

        /// <summary>
        /// Loaded only on the add path from the vessel's current owner and handed to the detail
        /// tab.
        /// </summary>
        public VesselManagementDetailResponseViewModel CopyOwnerDetail
        {
            get { return _copyOwnerDetail; }
            set
            {
                Set(() => CopyOwnerDetail, ref _copyOwnerDetail, value);
            }
        }

        private VesselManagementContractDetailsResponseViewModel _vesselManagementContractSetup;

        /// <summary>
        /// Filled on the add path by GetManagementType and cleared by GetManagementDetails on the
        /// edit path. Three tabs receive whatever value it holds when InitialiseItems runs.
        /// </summary>
        public VesselManagementContractDetailsResponseViewModel VesselManagementContractSetup
        {
            get { return _vesselManagementContractSetup; }
            set
            {
                Set(() => VesselManagementContractSetup, ref _vesselManagementContractSetup, value);
            }
        }

        private VesselManagementAddEditViewModel _sharedObject;

        /// <summary>
        /// The single edit model that every tab and the save path work on. GetData assigns a new
        /// one on each load.
        /// </summary>
        public VesselManagementAddEditViewModel SharedObject
        {
            get { return _sharedObject; }
            set
            {
                Set(() => SharedObject, ref _sharedObject, value);
            }
        }

        private decimal? _officeLimit;

        /// <summary>
        /// Taken from the settings' StgAuthCost. It keeps its previous value if the settings call
        /// is cancelled or returns nothing.
        /// </summary>
        public decimal? OfficeLimit
        {
            get { return _officeLimit; }
            set { Set(() => OfficeLimit, ref _officeLimit, value); }
        }
        #endregion Properties

        #region Commands
        private RelayCommand _saveManagementDetailCommand;

        public RelayCommand SaveManagementDetailCommand
        {
            get
            {
                // Created on first access. Cleanup nulls the field, so a later access builds a new
                // command.
                return _saveManagementDetailCommand
                    ?? (_saveManagementDetailCommand = new RelayCommand(SaveMamagementDetails, CanSaveManagementDetail));
            }
        }
        #endregion Commands
        #region Class Constructors

        /// <summary>
        /// Leaves _vesselId null, so Initialise loads nothing and data only arrives through
        /// Refresh.
        /// </summary>
        public ManagementAddEditNavigationViewModel() : base("", "")
        {
        }

        /// <summary>
        /// GetData later sets Title to "Edit Management" on the edit path, but on the add path it
        /// only sets a title when Title is empty.
        /// </summary>
        public ManagementAddEditNavigationViewModel(string VES_ID,string VES_Name) : base("Add Management Details for vessel " + VES_Name, "Add Management Details for vessel")
        {
            this._vesselId = VES_ID;
        }

        #endregion Class Constructors

        #region Class Methods

        protected override void Initialise()
        {

            // Started without awaiting. The empty management id always sends GetData down the add
            // path here.
            if (!string.IsNullOrEmpty(_vesselId))
            {
                var task = GetData("");
            }

            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {

            // Expects keys VesselId and ManagementId; any other parameter type is ignored.
            // Convert.ToString turns a null value into an empty string, which leads to add mode.
            Dictionary<string, object> param = parameter as Dictionary<string, object>;
            if (param != null)
            {
                _vesselId = Convert.ToString(param["VesselId"]);
                _managementId = Convert.ToString(param["ManagementId"]);
                var task = GetData(_managementId);
            }
        }

        public override void RaiseCommandChanges()
        {
            // Tests the field rather than the property, so raising changes never creates the
            // command.
            if (_saveManagementDetailCommand != null) SaveManagementDetailCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public override bool CanClose()
        {
            // Closing is refused only while a loaded shared object reports busy; before the load
            // finishes SharedObject is null and closing is allowed.
            return SharedObject == null || !SharedObject.IsBusy;
        }

        #endregion Class Methods

        #region Helper Methods

        private async Task GetData(string managementId)
        {
            // Edit mode needs both ids non-blank. Example: vessel "V1" with management "" takes
            // the add branch.
            if (!string.IsNullOrWhiteSpace(_vesselId) && !string.IsNullOrWhiteSpace(managementId))
            {
                Title = "Edit Management";
                await GetManagementDetails(managementId);
            }
            else
            {
                if (string.IsNullOrEmpty(Title)) Title = "Add Management";
                await GetManagementType();
                await GetPreviousOwnerDetail(_vesselId);
            }
            // Runs after either branch, because OfficeLimit must be loaded before the shared
            // object below is built with it.
            await Task.WhenAll(GetOfficeLimitValue());
            // The shared object starts from a fresh empty detail, also when the setup carries a
            // management detail (a different type that holds no detail fields), so it is always
            // assigned. OfficeLimit is handed over so the authorisation checks use the loaded cost
            // limit.
            SharedObject = new VesselManagementAddEditViewModel(new VesselManagementDetail(), NavigationContext, OfficeLimit);

            // The tabs are built after SharedObject exists, because each tab receives it.
            InitialiseItems();

            // A completed save closes the view, and any property change re-evaluates the save
            // command.
            SharedObject.SaveExecuted += SharedObject_SaveExecuted;
            SharedObject.PropertyChanged += SharedObject_PropertyChanged;
            RaiseCommandChanges();
        }
        private void SharedObject_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Marks busy and replaces the cancellation token, then clears the contract setup. As a
        /// result, on the edit path the tabs receive a null setup.
        /// </summary>
        private async Task GetManagementDetails(string managementId)
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            try
            {
                VesselManagementContractSetup = null;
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
        /// On cancellation CopyOwnerDetail is left unchanged. The finally block releases the busy
        /// marker even when another exception propagates to GetData.
        /// </summary>
        private async Task GetPreviousOwnerDetail(string vesselId)
        {
            AddIsBusy();
            // Each load releases the current cancellation token and creates its own before calling
            // the service.
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();

            try
            {
                var resp = await VMService.DataService.SSMarineAPI.GetVesselCurrentOwnerDetail(vesselId, cancelToken);
                CopyOwnerDetail = new VesselManagementDetailResponseViewModel(resp, NavigationContext);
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
        /// Shows a confirmation only when the event carries true.
        /// </summary>
        private void VesselManagementDetail_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "General details saved successfully.");
            }
        }

        /// <summary>
        /// Builds three tabs that share SharedObject and the contract setup, plus an authorisation
        /// tab. The array order is the tab order, and the detail tab starts selected.
        /// </summary>
        protected void InitialiseItems()
        {

            _managementServicesViewModel = new ManagementServicesViewModel(NavigationContext, SharedObject, VesselManagementContractSetup, RaiseCommandChanges);

            _managementResponsibilitiesViewModel = new ManagementResponsibilitiesViewModel(NavigationContext, SharedObject, VesselManagementContractSetup, RaiseCommandChanges);

            // The last argument is true when no management id is set, i.e. in add mode.
            _managementTab = new ManagementDetailViewModel(NavigationContext, SharedObject, VesselManagementContractSetup, CopyOwnerDetail, RaiseCommandChanges, string.IsNullOrWhiteSpace(_managementId)) { IsSelected = true };
            Items = new TabCollectionViewModel(NavigationContext, new TabItemViewModel[] {
                _managementTab,
                _managementServicesViewModel,
                _managementResponsibilitiesViewModel,
                new ManagementAuthorisationViewModel(NavigationContext, SharedObject, RaiseCommandChanges)
            });
        }

        /// <summary>
        /// Sets no busy marker. A cancelled call or a null response leaves
        /// VesselManagementContractSetup as it was.
        /// </summary>
        private async Task GetManagementType()
        {
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            VesselManagementContractDetailsResponse vesselManagementContract = null;
            try
            {
                vesselManagementContract = await VMService.DataService.VesselServiceCoreAPI.SetupVesselManagementDetailContract(cancelToken);
            }
            catch (OperationCanceledException)
            {
            }

            if (vesselManagementContract != null)
            {
                VesselManagementContractSetup = new VesselManagementContractDetailsResponseViewModel(vesselManagementContract, NavigationContext);
            }

        }

        /// <summary>
        /// Enabled when any of these is true: the shared object is dirty, the detail tab or its
        /// sub-details are dirty, or any service or responsibility row is dirty or new. Before the
        /// first load everything is null and the result is false.
        /// </summary>
        private bool CanSaveManagementDetail()
        {
            bool result = IsSharedObjectDirty() || IsMaintenanceTabDirty();
            bool servicesTab = _managementServicesViewModel!=null && _managementServicesViewModel.MappedServices != null &&
                    _managementServicesViewModel.MappedServices.Any(x => x.IsDirty || x.IsNew);
            bool responsibilityTab = _managementResponsibilitiesViewModel!=null && _managementResponsibilitiesViewModel.MappedResponsibilities != null &&
                    _managementResponsibilitiesViewModel.MappedResponsibilities.Any(y => y.IsDirty || y.IsNew);

            return result || servicesTab || responsibilityTab;
        }

        /// <summary>
        /// Dirty if the object itself is dirty or, when it has an entity, if any of its office or
        /// responsibility service items is dirty.
        /// </summary>
        private bool IsSharedObjectDirty()
        {
            return SharedObject != null
                && (SharedObject.IsDirty
                    || (SharedObject.Entity != null
                        && ((SharedObject.VesselOfficeServices != null && SharedObject.VesselOfficeServices.Any(x => x.IsDirty))
                            || (SharedObject.VesselResponsibilityServices != null
                                && SharedObject.VesselResponsibilityServices.Any(x => x.IsDirty)))));
        }
        /// <summary>
        /// Checks the detail tab together with its company, company entity and currency
        /// sub-details.
        /// </summary>
        private bool IsMaintenanceTabDirty()
        {
            return _managementTab != null && (_managementTab.IsDirty || (_managementTab.CompanyDetails != null && _managementTab.CompanyDetails.IsDirty) || (_managementTab.CompanyEntityDetails != null && _managementTab.CompanyEntityDetails.IsDirty) || (_managementTab.CurrencyDetails != null && _managementTab.CurrencyDetails.IsDirty));
        }

        /// <summary>
        /// The returned task is awaited here so any error is reported. Busy state and closing are
        /// driven by SaveManagementDetail and the SaveExecuted handler.
        /// </summary>
        private async void SaveMamagementDetails()
        {
            try
            {
                await SaveManagementDetail();
            }
            catch (Exception ex)
            {
                // The exception may come after SaveManagementDetail added a busy marker, so one is
                // released here before the message is shown.
                RemoveIsBusy();
                VMService.DialogService.AlertOnUI(MessageType.Information, "Management details could not be saved. " + ex.Message);
            }
        }

        /// <summary>
        /// On success, sends a null string message with the vessel id as token, so receivers
        /// registered for that vessel are notified, and then the view closes. RemoveIsBusy runs
        /// whether or not the save succeeded.
        /// </summary>
        private void SharedObject_SaveExecuted(object sender, EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                Messenger.Default.Send<string>(null, _vesselId);
                CloseAfterSave();
            }

            RemoveIsBusy();
        }

        /// <summary>
        /// The order matters: strip unsaved rows from the entity, patch deleted rows, fill VesId,
        /// re-add the current new rows, validate, then save.
        /// </summary>
        private async Task SaveManagementDetail()
        {
            AddIsBusy();
            // Rows without a primary id are removed so that re-adding new rows from the tabs does
            // not duplicate them. Example: the entity holds 2 saved rows and 1 unsaved row left
            // from an earlier attempt, and the tab lists 1 new row; after stripping there are 2,
            // after re-adding there are 3.
            RemoveRecordsOfPrimaryNull();
            RestoreDataForEditedEntityIfNull();
            // The vessel id is filled only when the shared object has none.
            if (string.IsNullOrWhiteSpace(SharedObject.VesId))
            {
                SharedObject.VesId = _vesselId;
            }
            if (_managementServicesViewModel.MappedServices != null)
            {
                var vesselOfficeServiceEntity = SharedObject.Entity.VesselOfficeServices.ToList();
                // Only rows with no VosId that are not marked deleted are appended; a null
                // VosDeleted counts as not deleted. Saved rows are already in the entity.
                SharedObject.Entity.VesselOfficeServices.AddRange(_managementServicesViewModel.MappedServices.Where(y => string.IsNullOrWhiteSpace(y.VosId) && y.VosDeleted != true).Select(x => x.Entity).ToList());
            }
            if (_managementResponsibilitiesViewModel.MappedResponsibilities != null)
            {
                var vesselResponsibilityServiceEntity = SharedObject.Entity.VesselResponsibilityServices.ToList();
                // Same rule for responsibilities, keyed on VrsId and VrsDeleted.
                SharedObject.Entity.VesselResponsibilityServices.AddRange(_managementResponsibilitiesViewModel.MappedResponsibilities.Where(y => string.IsNullOrWhiteSpace(y.VrsId) && y.VrsDeleted != true).Select(x => x.Entity).ToList());
            }

            // Each Validate call comes before the &&, so every tab and the shared object validate,
            // even after an earlier one fails.
            var isValid = _managementServicesViewModel.Validate();
            isValid = _managementResponsibilitiesViewModel.Validate() && isValid;
            isValid = _managementTab.Validate() && isValid;
            isValid = SharedObject.Validate() && isValid;
            if (isValid == true)
            {
                // The company entity built by the detail tab is copied just before saving.
                SharedObject.VessaCompEntity = _managementTab.GetVessacCompEntity();
                await SharedObject.Save();
            }
            // Releases this method's busy marker once Save returns or validation fails.
            RemoveIsBusy();
        }


        /// <summary>
        /// Marks busy around the settings load. A cancelled call or a null response leaves
        /// OfficeLimit unchanged.
        /// </summary>
        private async Task GetOfficeLimitValue()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            CancellationToken cancelToken = CreateCurrentCancelationToken();
            SettingsDetailsResponse settingsEntity = null;
            try
            {
                settingsEntity = await VMService.DataService.VesselServiceCoreAPI.GetSettings(cancelToken);
            }
            catch (OperationCanceledException)
            {
                /* Do Nothing */
            }
            if (settingsEntity != null)
            {
                OfficeLimit = settingsEntity.StgAuthCost;
            }
            RemoveIsBusy();
        }
        /// <summary>
        /// Each query is materialised with ToList before removing items, because removing from a
        /// list while it is being enumerated would throw.
        /// </summary>
        private void RemoveRecordsOfPrimaryNull()
        {
            List<VesselOfficeServiceDetails> vosServices = SharedObject.Entity.VesselOfficeServices.Where(obj => string.IsNullOrWhiteSpace(obj.VosId)).ToList();
            foreach (VesselOfficeServiceDetails services in vosServices)
            {
                SharedObject.Entity.VesselOfficeServices.Remove(services);
            }

            List<VesselResponsibilityServiceDetails> vrsRes = SharedObject.Entity.VesselResponsibilityServices.Where(obj => string.IsNullOrWhiteSpace(obj.VrsId)).ToList();
            foreach (VesselResponsibilityServiceDetails services in vrsRes)
            {
                SharedObject.Entity.VesselResponsibilityServices.Remove(services);
            }
        }

        /// <summary>
        /// For saved rows (id set) that are marked deleted but have a blank company or user id,
        /// copies the selected company or user id back in.
        /// </summary>
        private void RestoreDataForEditedEntityIfNull()
        {
            _managementServicesViewModel.MappedServices.Where(obj => !string.IsNullOrWhiteSpace(obj.VosId) && obj.VosDeleted == true && string.IsNullOrWhiteSpace(obj.CmpId)).ToList().ForEach(obj => obj.CmpId = obj.SelectedCompanyId);
            _managementResponsibilitiesViewModel.MappedResponsibilities.Where(obj => !string.IsNullOrWhiteSpace(obj.VrsId) && obj.VrsDeleted == true && string.IsNullOrWhiteSpace(obj.UsrId)).ToList().ForEach(obj => obj.UsrId = obj.SelectedUserId);
        }

        #endregion Helper Methods

        /// <summary>
        /// Cleans up and drops each child, loaded object and command, then calls the base cleanup
        /// last.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselManagementContractSetup != null)
            {
                VesselManagementContractSetup.Cleanup();
                VesselManagementContractSetup = null;
            }

            if (Items != null)
            {
                // The items are cleaned up first, then the collection is emptied, then the
                // collection itself is cleaned up and dropped.
                Items.CleanupItems();
                Items.Clear();
                Items.Cleanup();
                Items = null;
            }

            if (CopyOwnerDetail != null)
            {
                CopyOwnerDetail.Cleanup();
                CopyOwnerDetail = null;
            }

            if (SharedObject != null)
            {
                SharedObject.Cleanup();
                SharedObject = null;
            }

            if (OfficeLimit != null)
            {
                OfficeLimit = null;
            }

            if (_managementResponsibilitiesViewModel != null)
            {
                _managementResponsibilitiesViewModel.Cleanup();
                _managementResponsibilitiesViewModel = null;
            }

            if (_managementServicesViewModel != null)
            {
                _managementServicesViewModel.Cleanup();
                _managementServicesViewModel = null;
            }
            
            if (_saveManagementDetailCommand != null)
            {
                // Nulled so a later access to SaveManagementDetailCommand creates a fresh command.
                _saveManagementDetailCommand = null;
            }

            if (_managementTab != null)
            {
                _managementTab.Cleanup();
                _managementTab = null;
            }

            base.Cleanup();
        }
    }
}
