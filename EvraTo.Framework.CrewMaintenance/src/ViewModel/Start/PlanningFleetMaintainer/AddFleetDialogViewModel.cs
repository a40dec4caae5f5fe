/*
 * Collects a fleet description in a dialog and saves it as a new active fleet of the owning type,
 * with an empty vessel list. The save command is enabled only while the description has
 * non-whitespace text, and every change to the text re-evaluates that. Save replaces the current
 * cancellation token, shows the busy state, awaits the data service, and treats any exception as a
 * failed save. On success it broadcasts an add message so listeners can refresh, then closes the
 * dialog; on failure the dialog stays open with an alert.
 */
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using GalaSoft.MvvmLight.Messaging;
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses.FleetTypes;
using System;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PlanningFleetMaintainer
{
    public class AddFleetDialogViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        private string _fleetDescription;

        private RelayCommand _saveCommand;
        #endregion

        #region Public Properties

        public string FleetDescription
        {
            get
            {
                return _fleetDescription;
            }
            set
            {
                Set(() => FleetDescription, ref _fleetDescription, value);
                // Called after Set so the Save button's enabled state follows each keystroke in
                // the description.
                RaiseCommandChanges();
            }
        }
        #endregion

        #region Commands

        /// <summary>
        /// Created on first read, with CanSave as its enable check; Cleanup drops it, so a later
        /// read builds a new one.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion

        public AddFleetDialogViewModel() : base("Add Fleet", "Add Fleet", null)
        {
        }

        /// <summary>
        /// async void because it is a command handler; exceptions from the save call are caught
        /// here.
        /// </summary>
        private async void Save()
        {
            // Stays false when the call throws or is cancelled, which sends control to the failure
            // alert below.
            var response = false;

            SaveFleetRequest saveFleet = new SaveFleetRequest();
            var fleet = new Fleet()
            {
                FltDesc = FleetDescription,
                FltType = EnumsHelper.GetKeyValue(FleetType.Owning),
                FltActive = true,
                FleetVessels = new List<FleetVessel>(),
            };
            saveFleet.Fleet = fleet;

            ReleaseCurrentCancelationToken();
            var cancelationToken = CreateCurrentCancelationToken();
            AddIsBusy();
            // Every exception, cancellation included, is swallowed here, so the user only ever
            // sees the "not saved" alert rather than an error.
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.SaveFleetDetail(saveFleet, cancelationToken);
            }
            catch (OperationCanceledException) { }
            catch (Exception) { }
            finally
            {
                // Busy state is removed however the call ends.
                RemoveIsBusy();
            }

            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Default, "Success! Fleet has been Saved");
                // The message carries an empty wrapper plus this dialog's navigation ID, so
                // receivers learn that an add happened but not which fleet was added.
                Messenger.Default.Send(new EntityChangedMessage<PlanningFleetMaintainerWrapper>(
                 new PlanningFleetMaintainerWrapper(), ChangeTypes.Add, NavigationContext.ID));
                // Closing only on success keeps the typed description in place so the user can try
                // again after a failure.
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Alert, "Sorry! Fleet has not been Saved");
            }
        }

        private bool CanSave()
        {
            // A description of only spaces, such as "   ", disables Save just as an empty one
            // does.
            return !string.IsNullOrWhiteSpace(FleetDescription);
        }

        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null) { SaveCommand.RaiseCanExecuteChanged(); }

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Dropping the command means any later read of SaveCommand creates a fresh one.
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
