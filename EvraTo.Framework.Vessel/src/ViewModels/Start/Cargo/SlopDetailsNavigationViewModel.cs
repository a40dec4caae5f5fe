/*
 * Lets the user edit a vessel's slop tank rows and save them. Refresh takes a dictionary holding a
 * vessel id and a tank list, wraps them in a CargoTankCollectionViewModel, and starts loading the
 * location, cargo type and heat type lookup lists in parallel. The save command is enabled only
 * while some row is dirty. Its enabled state is re-checked whenever the navigation context's dirty
 * flag changes or the collection raises RaiseExternalCommandsChanges. Saving validates the rows
 * not flagged as deleted, marks each dirty entity as slop and sends it to the vessel service, then
 * reports the outcome and closes. Cleanup undoes the subscriptions made in Initialise and Refresh.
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
using System.Collections;


namespace EvraTo.Framework.Vessel.ViewModels.Start.Cargo
{
    /// <summary>
    /// Provides methods for  SlopDetailsNavigationViewModel
    /// </summary>
    public class SlopDetailsNavigationViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Built in Refresh from the navigation parameter and null before that outside design mode,
        /// which is why CanSave checks it.
        /// </summary>
        private CargoTankCollectionViewModel _cargoTankCollection;
        /// <summary>
        /// The three lookup lists are replaced wholesale by GetCargoDropDowns through their
        /// property setters, so bindings are notified; they stay null until each request returns.
        /// </summary>
        private List<Lookup> _cargoTypeList;
        private List<Lookup> _locationList;
        private List<Lookup> _heatTypeList;

        /// <summary>
        /// Created lazily by SaveCommand, so it can still be null when RaiseCommandChanges runs.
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
        /// <summary>
        /// Gets or Sets the Cargo Type List
        /// </summary>
        public List<Lookup> CargoTypeList
        {
            get => _cargoTypeList;
            set => Set(() => CargoTypeList, ref _cargoTypeList, value);
        }

        public List<Lookup> LocationList
        {
            get => _locationList;
            set => Set(() => LocationList, ref _locationList, value);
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
        /// Initialises a new instance of the SlopDetailsNavigationViewModel
        /// </summary>
        public SlopDetailsNavigationViewModel()
            : base("Slop Details", "Slop Details", null)
        {
            // Sample data for the designer only; at run time every list and the collection stay
            // null until Refresh.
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
        ///  Initialise the SlopDetailsNavigationViewModel
        /// </summary>
        protected override void Initialise()
        {
            base.Initialise();

            // The handler keeps the save button's enabled state in step with edits tracked by the
            // navigation context; Cleanup removes it.
            if (NavigationContext != null)
            {
                NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
        }
        /// <summary>
        /// Performs the necessary actions to refresh the SlopDetailsNavigationViewModel
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter is not null && parameter != null)
            {
                // The parameter must be a Dictionary<string, object> holding the keys VesselId and
                // CargoTanklist; a missing key throws KeyNotFoundException, and a value of another
                // type becomes null through the as casts.
                Dictionary<string, object> keyValues = parameter as Dictionary<string, object>;
                CargoTankCollection = new CargoTankCollectionViewModel(NavigationContext, keyValues["VesselId"] as string, keyValues["CargoTanklist"] as IEnumerable<VesselCargoTankCapacity>);
                // Lets row-level changes inside the collection re-evaluate SaveCommand.
                CargoTankCollection.RaiseExternalCommandsChanges += RaiseCommandChanges;
                // The lookup task is not awaited, so Refresh returns before the lists arrive and
                // each binding updates as its list is assigned.
                Task tasks = GetCargoDropDowns();


            }
        }
        public override void RaiseCommandChanges()
        {
            // The command only exists once SaveCommand has been read, so before that there is
            // nothing to notify.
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
            // With three rows of which one is dirty the command is enabled; with none dirty, or
            // before Refresh builds the collection, it is disabled.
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
                // Reached only when every row not flagged as deleted passes Validate, so two valid
                // rows plus one invalid deleted row still save, and an empty collection also
                // passes. The save runs without being awaited.
                _ = SaveTankCapacities();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Enter mandatory details.");
            }
        }
        /// <summary>
        /// Saves the changed slop tank details
        /// </summary>
        private async Task SaveTankCapacities()
        {
            // Stays null when the service call throws anything other than cancellation, and the
            // check after finally treats null as failure.
            UpdateResponse<List<VesselCargoTankCapacity>> tankCapacities = null;
            // The previous token is released before taking the current one for this call.
            ReleaseCurrentCancelationToken();
            CancellationToken token = GetCurrentCancellationToken();
            // Paired with RemoveIsBusy in finally, so the busy state is undone on success, failure
            // and cancellation alike.
            AddIsBusy();

            try
            {
                var cargotankList = CargoTankCollection.Where(x => x.IsDirty).Select(y => y.Entity).ToList();
                if (cargotankList != null && cargotankList.Any())
                {
                    // Only dirty rows are sent, and each one is marked with IsSlop = 1 before the
                    // call.
                    cargotankList.ForEach(x => x.IsSlop = 1);                   
                }
                tankCapacities = await VMService.DataService.VesselServiceCoreAPI.SaveVesselCargoTankDetail(cargotankList, false, token);

            }
            catch (OperationCanceledException)
            {
                // A cancelled save shows no message and does not close, though finally still runs
                // first.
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
            if (tankCapacities is not null)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Slop details saved successfully.");
                // Broadcasts true under the token TankCapacities so recipients registered with
                // that token can react; the tank capacities screen sends on the same token.
                Messenger.Default.Send(true, "TankCapacities");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Slop details saved failed.");
                // The screen also closes after a failure; the dirty flag is not cleared on this
                // path.
                CloseAfterSave();
            }
        }

        public async Task GetCargoDropDowns()
        {
            ReleaseCurrentCancelationToken();
            // One token is created here and shared by all three lookups, after the earlier one is
            // released.
            CancellationToken token = CreateCurrentCancelationToken();

            // The three requests run concurrently, and the returned task completes when all of
            // them have ended.
            await Task.WhenAll(GetTankLocation(token), GetTankCargoType(token), GetTankHeatType(token));
        }

        private async Task GetTankLocation(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                // Cancellation is swallowed and leaves the list unchanged; any other exception
                // ends up in the task returned by GetCargoDropDowns.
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
                // Same pattern again for the heat type list.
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
            // Removes the handler added in Initialise.
            if (NavigationContext is not null)
            { NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged; }

            if (_cargoTankCollection is not null)
            {
                // Detach before cleaning up the collection so it can no longer call back into this
                // view model.
                _cargoTankCollection.RaiseExternalCommandsChanges -= RaiseCommandChanges;
                _cargoTankCollection.Cleanup();
                _cargoTankCollection = null;
            }

            if (_locationList is not null)
            {
                // Each list is cleared and then dropped through its field, so no property change
                // notification is raised.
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
            // Dropping the command means a later read of SaveCommand would build a new one.
            _saveCommand = null;

            // The base cleanup runs last, after this view model's own subscriptions and data are
            // released.
            base.Cleanup();
        }
        #endregion
    }
}
