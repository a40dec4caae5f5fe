/*
 * Lets the user edit a vessel's cargo tank capacities and save them. Refresh reads a vessel id and
 * a tank list from a dictionary, builds a CargoTankCollectionViewModel from them, and loads the
 * location, cargo type and heat type lookups concurrently under one cancellation token.
 * SaveCommand is enabled only while at least one row is dirty. It is re-checked when the
 * navigation context's dirty flag changes or the collection raises RaiseExternalCommandsChanges.
 * Saving validates non-deleted rows, sends the dirty entities unchanged to the vessel service,
 * clears the context's dirty flag, reports the result, broadcasts a TankCapacities message on
 * success and closes. Cleanup reverses the subscriptions and releases the lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Contracts.DtoClasses;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Cargo
{
    /// <summary>
    /// Provides methods for  TankCapacitiesViewModel
    /// </summary>
    public class TankCapacitiesViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Assigned in Refresh; outside design mode it is null until then, so CanSave checks it
        /// before querying rows.
        /// </summary>
        private CargoTankCollectionViewModel _cargoTankCollection;
        /// <summary>
        /// Location, cargo type and heat type lists are each replaced in one assignment when their
        /// request returns, and remain null until then.
        /// </summary>
        private List<Lookup> _locationList;
        private List<Lookup> _cargoTypeList;
        private List<Lookup> _heatTypeList;
        /// <summary>
        /// Built on first read of SaveCommand, so RaiseCommandChanges must allow for it being null.
        /// </summary>
        private RelayCommand _saveCommand;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or Sets the CargoTankCollection
        /// </summary>
        public CargoTankCollectionViewModel CargoTankCollection
        {
            get => _cargoTankCollection;
            set => Set(() => CargoTankCollection, ref _cargoTankCollection, value);
        }

        public List<Lookup> LocationList
        {
            get => _locationList;
            set => Set(() => LocationList, ref _locationList, value);
        }
        /// <summary>
        /// Gets or Sets the Cargo Type List
        /// </summary>
        public List<Lookup> CargoTypeList
        {
            get => _cargoTypeList;
            set => Set(() => CargoTypeList, ref _cargoTypeList, value);
        }

        public List<Lookup> HeatTypeList
        {
            get => _heatTypeList;
            set => Set(() => HeatTypeList, ref _heatTypeList, value);

        }

        /// <summary>
        /// Gets or Sets the Save Command
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));

        #endregion

        #region Constructor
        /// <summary>
        /// Initialises a new instance of the TankCapacitiesViewModel
        /// </summary>
        public TankCapacitiesViewModel()
            : base("Tank Capacities", "Tank Capacities", null)
        {
            // Design-time rows and lookup entries give the designer something to render; none of
            // this runs at run time.
            if (IsInDesignMode)
            {
                CargoTypeList = new List<Lookup>();
                CargoTypeList.Add(new Lookup { Identifier = "GLAS000001", Description = "Rubber" });

                LocationList = new List<Lookup>();
                LocationList.Add(new Lookup { Identifier = "GLAS000001", Description = "Port" });

                HeatTypeList = new List<Lookup>();
                HeatTypeList.Add(new Lookup { Identifier = "TH", Description = "Tunnel Deck Heater" });

                CargoTankCollection = new CargoTankCollectionViewModel();
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        ///  Initialise the TankCapacitiesViewModel
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();

            // Re-evaluates SaveCommand whenever the context's dirty state flips; the subscription
            // is removed in Cleanup.
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
        }
        /// <summary>
        /// Performs the necessary actions to refresh the TankCapacitiesViewModel
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter is not null && parameter != null)
            {
                // Expects a Dictionary<string, object> with the keys VesselId and CargoTanklist; a
                // missing key throws KeyNotFoundException, and a value of the wrong type becomes
                // null through the as casts.
                Dictionary<string, object> keyValues = parameter as Dictionary<string, object>;
                CargoTankCollection = new CargoTankCollectionViewModel(NavigationContext, keyValues["VesselId"] as string, keyValues["CargoTanklist"] as IEnumerable<VesselCargoTankCapacity>);
                // Edits inside individual rows re-check the save command through this event.
                CargoTankCollection.RaiseExternalCommandsChanges += RaiseCommandChanges;
                // Started without awaiting, so Refresh returns at once and the lookup lists arrive
                // later, each notifying its binding.
                Task tasks = GetCargoDropDowns();
            }
        }
        public override void RaiseCommandChanges()
        {
            // Only notify when the command has been created by a read of SaveCommand.
            if (_saveCommand is not null)
            { _saveCommand.RaiseCanExecuteChanged(); }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Methods

        private void NavigationContext_IsDirtyChanged(object sender, EventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        private bool CanSave()
        {
            // One dirty row out of any number is enough to enable saving, and a null collection
            // disables it.
            return (CargoTankCollection is not null && CargoTankCollection.Any(x => x.IsDirty));
        }

        /// <summary>
        /// Saving Tank Capacities
        /// </summary>
        private void Save()
        {
            //Save TANK CAPACITIES tank details.
            if (!CargoTankCollection.Where(x => x.IsDeleted != true).Any(x => !x.Validate()))
            {
                // Discarded task; SaveTankCapacities catches its own errors.
                _ = SaveTankCapacities();
            }
            else
            {
                // No request is made when validation fails; the screen stays open with its edits.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Enter mandatory details.");
            }
        }
        /// <summary>
        /// Saves the changed tank capacities
        /// </summary>
        private async Task SaveTankCapacities()
        {
            // Left null when the call throws anything except cancellation, which the code after
            // finally treats as failure.
            UpdateResponse<List<VesselCargoTankCapacity>> tankCapacities = null;
            // The earlier token is released before this call takes the current one.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            // Matched by RemoveIsBusy in finally, so the busy state is undone on every exit path,
            // including the early return on cancellation.
            AddIsBusy();
            try
            {

                // Only dirty rows are sent, in collection order; clean rows are not part of the
                // request.
                tankCapacities = await VMService.DataService.VesselServiceCoreAPI.SaveVesselCargoTankDetail(CargoTankCollection.Where(x => x.IsDirty).Select(y => y.Entity).ToList(), false, token);
            }
            catch (OperationCanceledException)
            {
                // Cancellation exits without a message, without closing and without touching the
                // dirty flag.
                return;
            }
            catch (Exception)
            {
                // A failed call leaves the response null and is reported below.
            }
            finally
            {
                RemoveIsBusy();
            }
            // The dirty flag is cleared on success and on failure, so closing after a failed save does
            // not prompt about unsaved changes.
            if (NavigationContext.IsDirty == true)
            {
                // Unlike Initialise and Cleanup, this step does not check NavigationContext for
                // null, so the save path needs a context.
                NavigationContext.ClearIsDirty();
            }
            // Null means failure; the screen closes either way.
            if (tankCapacities is not null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Cargo details saved successfully.");
                // Sends true under the token TankCapacities to any recipient registered with that
                // token.
                Messenger.Default.Send(true, "TankCapacities");
                CloseAfterSave();
            }
            else
            {
                // Failure is reported, and the screen still closes.
                VMService.DialogService.AlertOnUI(MessageType.Error, "Tank capacities saved failed.");
                CloseAfterSave();
            }
        }

        public async Task GetCargoDropDowns()
        {
            ReleaseCurrentCancelationToken();
            // A fresh token is created for the lookup batch after the previous one is released,
            // and all three requests share it.
            CancellationToken token = CreateCurrentCancelationToken();

            // Runs the three lookups concurrently and completes once all of them finish.
            await Task.WhenAll(GetTankLocation(token), GetTankCargoType(token), GetTankHeatType(token));
        }

        private async Task GetTankLocation(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Cancellation is swallowed and leaves the list as it was; other exceptions
                // surface in the task from GetCargoDropDowns.
                LocationList = await VMService.DataService.VesselServiceCoreAPI.GetTankLocation(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetTankCargoType(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Same pattern as GetTankLocation, filling the cargo type list.
                CargoTypeList = await VMService.DataService.VesselServiceCoreAPI.GetTankCargoType(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetTankHeatType(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Same pattern for the heat type list.
                HeatTypeList = await VMService.DataService.VesselServiceCoreAPI.GetTankHeatType(token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }


        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            // Undoes the subscription made in Initialise.
            if (NavigationContext is not null)
            { NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged; }

            if (_cargoTankCollection is not null)
            {
                // Unsubscribe before the collection's own cleanup so it cannot raise back into
                // this view model.
                _cargoTankCollection.RaiseExternalCommandsChanges -= RaiseCommandChanges;
                _cargoTankCollection.Cleanup();
                _cargoTankCollection = null;
            }

            if (_locationList is not null)
            {
                // Lists are cleared and dropped through their fields, so no change notification is
                // raised.
                _locationList.Clear();
                _locationList = null;
            }

            if (_cargoTypeList is not null)
            {
                _cargoTypeList.Clear();
                _cargoTypeList = null;
            }

            if (_heatTypeList is not null)
            {
                _heatTypeList.Clear();
                _heatTypeList = null;
            }                         
            // A later read of SaveCommand would create a new command.
            _saveCommand = null;

            // Base cleanup runs after this view model has released its own state.
            base.Cleanup();
        }
        #endregion



    }
}
