/*
 * Shows and saves the vessels mapped to one client as a tab. Refresh builds ClientDetails from the
 * selected client and creates a new VesselMappingCollectionViewModel, which loads itself and calls
 * back into OnRefreshComplete and RaiseCommandChanges. A change on ClientDetails copies its
 * EnableVesselEmail onto every vessel row and re-queries the save command. Saving validates every
 * row, sends only the edited mappings, and on success clears the row dirty flags and broadcasts
 * the client identifier. Cancel reloads through Refresh, and Cleanup detaches the ClientDetails
 * handler before releasing the list and client objects.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Contracts.Custom.GrossPayroll;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.ClientSetup
{
    public class ClientSetupMappedVesselTabViewModel : TabItemViewModel<ClientSetUpResponseViewModel>
    {
        #region Variables

        /// <summary>
        /// Identifier of the client last loaded by Refresh, reused to build the message sent after
        /// a successful save.
        /// </summary>
        private string _clientId;
        // Resource-access
        private bool _isEditable;
        // Data
        private VesselMappingCollectionViewModel _vesselMappingList;
        private ClientSetUpDetailViewModel _clientDetails;
        #endregion //Variables

        #region Properties

        public bool IsEditable
        {
            get { return _isEditable; }
            set { this.Set(() => IsEditable, ref _isEditable, value); }
        }

        public VesselMappingCollectionViewModel VesselMappingList
        {
            get { return _vesselMappingList; }
            set { this.Set(() => VesselMappingList, ref _vesselMappingList, value); }
        }

        public bool CanUserAddVessel
        {
            get { return _canUserAddVessel; }
            set { this.Set(() => CanUserAddVessel, ref _canUserAddVessel, value); }
        }

        /// <summary>
        /// Gets/sets the client details
        /// </summary>
        public ClientSetUpDetailViewModel ClientDetails
        {
            get { return _clientDetails; }
            set { this.Set(() => ClientDetails, ref _clientDetails, value); }
        }

        #region COMMANDS
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily and enabled only while the navigation context is dirty;
                // RaiseCommandChanges re-queries this whenever a row or ClientDetails changes.
                return _saveCommand ?? (_saveCommand = new RelayCommand(
                                       async () => await SaveAddEditData(), CanSaveAddEditData));
            }
        }

        private RelayCommand _cancelCommand;

        public RelayCommand CancelCommand
        {
            get
            {
                return _cancelCommand ?? (_cancelCommand = new RelayCommand(
                                       Cancel));
            }
        }

        #endregion //COMMANDS
        #endregion //Properties

        #region Ctor
        /// <summary>
        /// Starts true and is recomputed by OnRefreshComplete after each list load and change.
        /// </summary>
        bool _canUserAddVessel = true;

        public ClientSetupMappedVesselTabViewModel(INavigationContext NavigationContext)
            : base(NavigationContext, "MAP VESSEL", false)
        {
            // Edit rights are read once, at construction, from a permission lookup under the
            // "GrossPayroll" module and a fixed key.
            this.IsEditable = this.VMService.ModuleService.GetSecurityKey("GrossPayroll", "6E3749D4-8AF5-4699-992F-3C701E4F4630").Permission;
        }

        /// <summary>
        /// Designer-time constructor
        /// </summary>
        public ClientSetupMappedVesselTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "MAPPED VESSEL", true, true)
        {
            if (this.IsInDesignMode)
            {
            }
        }
        #endregion //Ctor

        private bool CanSaveAddEditData()
        {
            return (this.NavigationContext != null && this.NavigationContext.IsDirty);
        }

        private async Task SaveAddEditData()
        {
            bool isValid = true;
            if (VesselMappingList != null)
                VesselMappingList.ToList().ForEach(vessel => { isValid = vessel.Validate() && isValid; });

            // Nothing is sent when any row is invalid or no client has been loaded.
            if (isValid && ClientDetails != null)
            {
                SaveClientVesselRequest request = new SaveClientVesselRequest();
                // Only the entries the list reports as edited go into the request, together with
                // the client-level identifier and email flag.
                request.VesselMappingList = VesselMappingList.GetEditedListForFinalSave();
                request.ClientIdentifier = ClientDetails.ClientIdentifier;
                request.EnableVesselEmail = ClientDetails.EnableVesselEmail;
                if (request != null)
                {
                    var token = CreateCurrentCancelationToken();
                    DataServices.Shared.Contracts.UpdateResponse<bool> isSuccess = null;
                    // The busy marker is removed in the finally block, so it stays balanced when
                    // the call throws or is cancelled.
                    VesselMappingList.AddIsBusy();
                    try
                    {
                        isSuccess = await VMService.DataService.GrossPayrollServiceCoreAPI.SaveClientVesselDetail(request, token);
                    }
                    catch (OperationCanceledException)
                    { }
                    finally
                    {
                        VesselMappingList.RemoveIsBusy();
                    }

                    // A cancelled call leaves isSuccess null, so it takes the failure branch and
                    // shows the error alert.
                    if (isSuccess != null && isSuccess.OperationSuccess)
                    {
                        // On success the rows only have their dirty flags cleared; they are not
                        // reloaded. The "ClientAddEdit" message carries the client identifier to
                        // any listener.
                        RefreshPage();
                        ClientSetUpDetail identifier = new ClientSetUpDetail() { ClientIdentifier = _clientId };
                        Messenger.Default.Send(identifier, "ClientAddEdit");
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Vessel details updated successfully.");
                    }
                    else
                    {
                        // On failure the list resets its newly mapped vessels before the error is
                        // shown.
                        VesselMappingList.ResetNewMappedVesselList();
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Vessel details update failed.");
                    }
                }
            }
        }

        /// <summary>
        /// Given to the collection as its change callback: this recomputes the add and email state
        /// first, then lets the save button re-check CanSaveAddEditData.
        /// </summary>
        private void RaiseCommandChanges()
        {
            OnRefreshComplete();
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }

        private void RefreshPage()
        {
            if (VesselMappingList != null && VesselMappingList.Any())
            {
                VesselMappingList.ToList().ForEach(x => x.ClearIsDirty());
            }
        }
        private void OnRefreshComplete()
        {
            // Adding is allowed when the list exists but is empty, or when the parameter allows
            // both multi-vessel processing and multiple vessels per user; e.g. two rows with
            // IsAllowMultiVesselProcessing false gives false, and a null list also gives false.
            if ((VesselMappingList != null && !VesselMappingList.Any())
                         || (Parameter != null && Parameter.IsAllowMultiVesselProcessing && (VesselMappingList != null && Parameter != null && Parameter.CanUserAddMultipleVessel)))
            {
                CanUserAddVessel = true;
            }
            else
            {
                CanUserAddVessel = false;
            }

            if (VesselMappingList != null && VesselMappingList.Any() && ClientDetails != null)
            {
                // Keeps each row's email flag in line with the client-level setting.
                VesselMappingList.ToList().ForEach(vessel => vessel.EnableVesselEmail = ClientDetails.EnableVesselEmail);
            }
        }

        /// <summary>
        /// Refreshes the TabItem's contents with fresh one from the DataService if available
        /// </summary>
        /// <param name="parameter">the selected client for which the vessel mappings have to be fetched</param>
        public override void Refresh(ClientSetUpResponseViewModel parameter)
        {
            // The old list is cleaned up and both dirty flags are cleared first, so the save
            // button starts disabled. With a null parameter or a blank identifier, nothing new is
            // built and the previous references stay in place.
            if (VesselMappingList != null)
            {
                VesselMappingList.Cleanup();
            }

            ClearIsDirty();
            if (NavigationContext != null)
            {
                NavigationContext.ClearIsDirty();
            }

            if (parameter != null && !string.IsNullOrWhiteSpace(parameter.ClientIdentifier))
            {
                ClientDetails = new ClientSetUpDetailViewModel(NavigationContext, false);
                ClientDetails.ClientIdentifier = parameter.ClientIdentifier;
                ClientDetails.IncludeAllCrew = parameter.IncludeAllCrew;
                ClientDetails.EnableVesselEmail = parameter.EnableVesselEmail;
                // Called only after the three initial values have been assigned.
                ClientDetails.SetStartMarkDirty();
                ClientDetails.PropertyChanged += ClientDetails_PropertyChanged;
                _clientId = parameter.ClientIdentifier;
                VesselMappingList = new VesselMappingCollectionViewModel(NavigationContext, _clientId, RaiseCommandChanges);
                VesselMappingList.ClientStartDate = parameter.ClientStartDate;
                VesselMappingList.ClientEndDate = parameter.ClientEndDate;
                // The completion hook is set before Refresh starts, so it is in place when the
                // load finishes.
                VesselMappingList.OnRefreshComplete = OnRefreshComplete;
                VesselMappingList.Refresh();
            }

        }
        private void ClientDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // The sender is re-checked as a ClientSetUpDetailViewModel, but the command refresh
            // runs for any change.
            if (VesselMappingList != null && VesselMappingList.Any() && sender != null && sender is ClientSetUpDetailViewModel)
            {
                var client = sender as ClientSetUpDetailViewModel;
                VesselMappingList.ToList().ForEach(vessel => vessel.EnableVesselEmail = client.EnableVesselEmail);
            }
            RaiseCommandChanges();
        }

        private void Cancel()
        {
            // Discards unsaved edits by running a full Refresh with the tab's current Parameter.
            Refresh(Parameter);
        }

        /// <summary>
        /// Cleans up the data and resets the view model
        /// </summary>
        public override void Cleanup()
        {
            if (VesselMappingList != null)
            {
                if (VesselMappingList.Any())
                {
                    VesselMappingList.ToList().ForEach(x =>
                    {
                        x.Cleanup();
                        x = null;
                    });
                }
                VesselMappingList.Cleanup();
                VesselMappingList = null;
            }
            if (ClientDetails != null)
            {
                // Unsubscribed before cleanup so a late property change cannot reach a released
                // list.
                ClientDetails.PropertyChanged -= ClientDetails_PropertyChanged;
                ClientDetails.Cleanup();
                ClientDetails = null;
            }
            // Nulled so that the commands are rebuilt lazily if they are used again.
            _saveCommand = null;
            _cancelCommand = null;
            base.Cleanup();
        }
    }
}
