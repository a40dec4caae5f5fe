/*
 * Dialog for editing a vessel's verifier details and monitoring methods across two tabs.
 * RefreshAsync reads the vessel id from its parameter, loads the combined verifier and monitoring
 * record, and only then builds the tabs from that record. Each tab reports edits through its
 * ExternalChanges callback, which is wired to RaiseCommandChanges so that the save button's
 * enabled state is re-evaluated. Save marks both tabs as submitted, validates them, and copies
 * their data into the shared entity. It then sends the entity without waiting; on success it shows
 * a message and closes the dialog.
 */
using System;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.EnvironmentalManagement.EUMRV;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.EUMRV.VesselDetails
{
    public class VesselDetailsDialogViewModel : BaseNavigationViewModel
    {

        #region Private Members

        /// <summary>
        /// Set only from a string parameter in ExtractParameters and passed on to the ship tab for
        /// its own load.
        /// </summary>
        private string _vesselId;
        private MonitoringMethodTabViewModel _monitoringTab;
        private ShipAndVerificationTabViewModel _shipVerificationTab;
        private TabCollectionViewModel _tabItems;
        private VerifierAndMonitoringMethodsViewModel _verifierInformation;
        private RelayCommand _saveCommand;
        #endregion

        #region Public Properties

        public TabCollectionViewModel TabItems
        {
            get => _tabItems;
            set => Set(() => TabItems, ref _tabItems, value);
        }

        public VerifierAndMonitoringMethodsViewModel VerifierInformation
        {
            get => _verifierInformation;
            set => Set(() => VerifierInformation, ref _verifierInformation, value);
        }

        /// <summary>
        /// Created lazily on first access, with CanSave as its enabled test.
        /// </summary>
        public RelayCommand SaveCommand
        {
            get
            {
                return _saveCommand ?? (_saveCommand =
                    new RelayCommand(Save, CanSave));
            }
        }
        #endregion

        public VesselDetailsDialogViewModel()
            : base("Vessel Details", "Vessel Details", (BaseIconViewModel)null)
        {

        }

        /// <summary>
        /// The order matters: the id must be extracted before the load, and the tabs need the
        /// loaded VerifierInformation.
        /// </summary>
        public override async Task RefreshAsync(object parameter)
        {
            this.ExtractParameters(parameter);
            await GetVoyageDetails();
            this.InitialiseTabs();
        }

        /// <summary>
        /// Called by both tabs on every edit, so CanSave is rechecked each time a tab changes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }
        
        /// <summary>
        /// Loads the verifier and monitoring data for the current vessel into VerifierInformation.
        /// </summary>
        private async Task GetVoyageDetails()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            VerifierAndMonitoringMethods voyageDetails = null;
            try
            {
                // A missing id skips the call, and the dialog then works on an empty model.
                if(!string.IsNullOrWhiteSpace(_vesselId))
                {
                    voyageDetails = await this.VMService.DataService.VesselEUMRVService.GetVerifierAndMonitoringInfo(this._vesselId, token);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }
            // A null result, whether from cancellation or no id, still produces a view model, so
            // InitialiseTabs always takes the first branch after this load.
            if (voyageDetails != null)
            {
                this.VerifierInformation = new VerifierAndMonitoringMethodsViewModel(voyageDetails, this.NavigationContext);
            }
            else
            {
                this.VerifierInformation = new VerifierAndMonitoringMethodsViewModel(this.NavigationContext);
            }
           
        }
        /// <summary>
        /// A non-string parameter leaves the previous vessel id in place.
        /// </summary>
        private void ExtractParameters(object parameter)
        {
            if (parameter is string)
            {
                this._vesselId = parameter as string;
            }
        }

        /// <summary>
        /// Builds the ship tab from the loaded verifier details and the monitoring tab from the
        /// entity's methods and emission sources.
        /// </summary>
        private void InitialiseTabs()
        {
            if(_verifierInformation != null)
            {
                _shipVerificationTab = new ShipAndVerificationTabViewModel(this.NavigationContext, _vesselId, _verifierInformation.VerifierDetails) { ExternalChanges = RaiseCommandChanges };
                // The monitoring tab is created only when the loaded model carries an entity.
                if(_verifierInformation.Entity != null)
                {
                    _monitoringTab = new MonitoringMethodTabViewModel(this.NavigationContext, _verifierInformation.Entity.MonitoringMethods, _verifierInformation.Entity.EmissionSourceDetails)
                    { ExternalChanges = RaiseCommandChanges };
                }
            }
            else
            {
                _shipVerificationTab = new ShipAndVerificationTabViewModel(this.NavigationContext, _vesselId, null) { ExternalChanges = RaiseCommandChanges };
                _monitoringTab = new MonitoringMethodTabViewModel(this.NavigationContext, null, null)
                { ExternalChanges = RaiseCommandChanges };
            }
            // The ship tab comes first and the monitoring tab second in the tab collection.
            this.TabItems = new TabCollectionViewModel(NavigationContext, _shipVerificationTab, _monitoringTab);
        }

        /// <summary>
        /// Save is enabled when either tab has unsaved changes. For example, a clean monitoring tab
        /// and an edited verifier give false || true, which is true.
        /// </summary>
        private bool CanSave()
        {
            return (_monitoringTab != null && _monitoringTab.IsTabDirty()) || (_shipVerificationTab != null && _shipVerificationTab.VerifierDetails != null && _shipVerificationTab.VerifierDetails.IsDirty);
        }
        /// <summary>
        /// The tab flags are set before validation so that later edits keep revalidating and errors
        /// stay visible.
        /// </summary>
        private void Save()
        {
            if(_monitoringTab != null)
            {
                _monitoringTab.HasHittedSaveButton = true;
            }
            if (_shipVerificationTab != null)
            {
                _shipVerificationTab.HasHittedSaveButton = true;
            }

            if (AreTabsValid())
            {
                this.SetSave();
                _ = this.SaveAsync();
            }
        }
        /// <summary>
        /// Both tabs are validated even if the first one fails, so each shows its own errors; an
        /// absent tab makes the result false.
        /// </summary>
        private bool AreTabsValid()
        {
            bool result = true;
            result = _shipVerificationTab != null && _shipVerificationTab.Validate();
            // The monitoring check sits on the left of && result, which keeps it from being
            // skipped when the ship tab is invalid.
            result = (_monitoringTab != null && _monitoringTab.Validate()) && result;
            return result;
        }
        /// <summary>
        /// Copies the tab contents into the shared entity before it is sent. A missing verifier
        /// entity is replaced by an empty VerifierInformation, and a missing monitoring tab by an
        /// empty method list.
        /// </summary>
        private void SetSave()
        {
            if(_verifierInformation.Entity == null)
            {
                _verifierInformation.Entity = new VerifierAndMonitoringMethods();
            }
            _verifierInformation.Entity.VerifierDetails = _shipVerificationTab != null && _shipVerificationTab.VerifierDetails != null &&
                _shipVerificationTab.VerifierDetails.Entity != null ? _shipVerificationTab.VerifierDetails.Entity:new VerifierInformation();
            _verifierInformation.Entity.MonitoringMethods = _monitoringTab != null? _monitoringTab.SaveMonitoringMethods() : new System.Collections.Generic.List<MonitoringMethods>();
            // Existing emission sources are kept, and an empty list is created when none exist.
            if(_verifierInformation.Entity.EmissionSourceDetails == null)
            {
                _verifierInformation.Entity.EmissionSourceDetails = new System.Collections.Generic.List<EmissionSources>();
            }
            // The monitoring tab receives the entity's existing list rather than returning a new
            // one.
            _monitoringTab.SaveEmissionSources(_verifierInformation.Entity.EmissionSourceDetails);

        }
        /// <summary>
        /// Sends the assembled entity.
        /// </summary>
        private async Task SaveAsync()
        {
            this.AddIsBusy();
            this.ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();
            UpdateResponse<bool> result = null;
            try
            {
                result = await this.VMService.DataService.VesselEUMRVService.SaveVerifierAndMonitoringInfo(_verifierInformation.Entity, token);

            }
            catch (OperationCanceledException) { }
            finally
            {
                this.RemoveIsBusy();
            }

            // A cancelled call, a null response or OperationSuccess false all leave the dialog
            // open without a message.
            if (result != null)
            {
                if (result.OperationSuccess)
                {
                    this.VMService.DialogService.AlertOnUI(MessageType.Information_OK, "Vessel details saved.");
                    this.CloseAfterSave();
                }

            }
        }

        #region Cleanup
        /// <summary>
        /// The tab collection is responsible for cleaning up both tabs, and the loaded model is
        /// released after it.
        /// </summary>
        public override void Cleanup()
        {
            if (_tabItems != null)
            {
                _tabItems.Cleanup();
                _tabItems = null;
            }

            if (_verifierInformation != null)
            {
                _verifierInformation.Cleanup();
                _verifierInformation = null;
            }
            
            base.Cleanup();
        }


        #endregion
    }
}
