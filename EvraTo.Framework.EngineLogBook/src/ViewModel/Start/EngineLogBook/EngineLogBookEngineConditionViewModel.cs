/*
 * Lets the user pick a ship condition and an engine room condition for one engine log book watch
 * slot, then save them. RefreshAsync takes the slot and a completion callback. It loads both
 * condition lists in parallel from the vessel service, then loads any existing log book entry to
 * check and preselect the matching conditions. The set commands write the chosen ids onto the
 * shared watch detail and re-evaluate the save command, which is enabled only when both ids are
 * present. Saving attaches a handler that closes the view and reports the slot id, then awaits the
 * detail's own save.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EngineLogBook.ViewModel.Start.EngineLogBook
{
    public class
        EngineLogBookEngineConditionViewModel : BaseNavigationViewModel
    {
        #region Private Properties               
        /// <summary>
        /// Lookup items for the ship condition choice, replaced as a whole on each refresh and
        /// emptied rather than left null when the service returns nothing.
        /// </summary>
        private List<MaintenanceAttributeLookupViewModel> _shipConditionList;
        private List<MaintenanceAttributeLookupViewModel> _engineRoomConditionList;
        /// <summary>
        /// The watch detail being edited; it is created anew in RefreshAsync and receives both
        /// chosen condition ids.
        /// </summary>
        private EngineLogBookMainViewModel _selectedWatchDetail;
        RelayCommand _saveCommand;
        RelayCommand<string> _setShipConditionCommand;
        RelayCommand<string> _setEngineRoomConditionCommand;
        /// <summary>
        /// Callback from the caller, invoked with the slot's TimeSlotId after a successful save.
        /// </summary>
        private Action<string> _onSave;
        /// <summary>
        /// Guards against subscribing to SaveExecuted more than once for the same watch detail;
        /// RefreshAsync resets it whenever a new detail is built.
        /// </summary>
        private bool _saveHandlerAttached;
        #endregion

        #region Public Properties
        public List<MaintenanceAttributeLookupViewModel> ShipConditionList
        {
            get => _shipConditionList;
            set => Set(() => ShipConditionList, ref _shipConditionList, value);
        }
        public List<MaintenanceAttributeLookupViewModel> EngineRoomConditionList
        {
            get => _engineRoomConditionList;
            set => Set(() => EngineRoomConditionList, ref _engineRoomConditionList, value);
        }
        /// <summary>
        /// Created on first access; CanSave is re-queried whenever RaiseCommandChanges runs.
        /// </summary>
        public RelayCommand SaveCommand =>
            _saveCommand
            ?? (_saveCommand = new RelayCommand(Save, CanSave));

        public RelayCommand<string> SetShipConditionCommand =>
         _setShipConditionCommand
         ?? (_setShipConditionCommand = new RelayCommand<string>(SetShipCondition));

        public RelayCommand<string> SetEngineRoomConditionCommand =>
         _setEngineRoomConditionCommand
         ?? (_setEngineRoomConditionCommand = new RelayCommand<string>(SetEngineRoomCondition));

        #endregion

        #region Constructor
        public EngineLogBookEngineConditionViewModel() : base("Condition Details", "Condition Details")
        {
            // Outside design mode, all data arrives through RefreshAsync instead.
            if (IsInDesignMode)
            {
                this.Initialise();
            }
        }
        #endregion

        #region Private methods
        private bool CanSave()
        {
            // Both ids must be non-blank, so a VesselConditionId of "A" with an
            // EngineRoomConditionId of " " still keeps the save command disabled.
            return _selectedWatchDetail != null
                && !string.IsNullOrWhiteSpace(_selectedWatchDetail.VesselConditionId)
                && !string.IsNullOrWhiteSpace(_selectedWatchDetail.EngineRoomConditionId);
        }

        private async void Save()
        {
            if (this._selectedWatchDetail.Validate())
            {
                // The handler is attached once per watch detail, on the first save that passes
                // validation, so Close and the callback run once per successful save.
                if (!_saveHandlerAttached)
                {
                _saveHandlerAttached = true;
                _selectedWatchDetail.SaveExecuted += (sender, e) =>
                {
                    // Only a result equal to true closes the view and reports back; false or any
                    // other result leaves the view open.
                    if (e.Data == true)
                    {
                        Close();
                        if (_onSave != null)
                        {
                            _onSave(_selectedWatchDetail.TimeSlotId);
                        }
                    }
                };
                }
            }

            // The busy indicator stays on while the watch detail's save is awaited.
            AddIsBusy();
            await _selectedWatchDetail.Save();
            RemoveIsBusy();

        }
        private void SetShipCondition(string shipConditionId)
        {
            _selectedWatchDetail.VesselConditionId = shipConditionId;
            // Re-evaluates CanSave, so the save command becomes available once the second
            // condition is chosen.
            RaiseCommandChanges();
        }
        private void SetEngineRoomCondition(string engineRoomConditionId)
        {
            _selectedWatchDetail.EngineRoomConditionId = engineRoomConditionId;
            RaiseCommandChanges();
        }

        private async Task GetShipConditionList(CancellationToken cancelToken)
        {
            var codesFilter = new List<DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode>()
            { DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode.VesselCondition};

            List<Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> response = null;
            try
            {
                // A cancelled request is swallowed and leaves the response null, which falls
                // through to the empty-list branch below.
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(codesFilter, this.CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }

            if (response != null
                && response.Any())
            {
                // Each lookup entry is wrapped in its own item view model that shares this view's
                // navigation context.
                ShipConditionList = response.Select(x => new MaintenanceAttributeLookupViewModel(x, this.NavigationContext)).ToList();
            }
            else
            {
                ShipConditionList = new List<MaintenanceAttributeLookupViewModel>();
            }
        }

        private async Task GetEngineRoomConditionList(CancellationToken cancelToken)
        {
            var codesFilter = new List<DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode>()
            { DataServices.Shared.Enumerations.Vessel.MaintenanceAttributeLookupCode.EngineRoomCondition};

            List<Contracts.Custom.PlannedMaintenance.MaintenanceAttributeLookup> response = null;
            try
            {
                // As with the ship list, cancellation leaves the response null and the list ends
                // up empty.
                response = await this.VMService.DataService.VesselServiceCoreAPI.GetMaintenanceAttributes(codesFilter, this.CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }

            if (response != null
                && response.Any())
            {
                EngineRoomConditionList = response.Select(x => new MaintenanceAttributeLookupViewModel(x, this.NavigationContext)).ToList();
            }
            else
            {
                EngineRoomConditionList = new List<MaintenanceAttributeLookupViewModel>();
            }
        }
        #endregion

        #region Overriden methods
        public override async Task RefreshAsync(object parameter)
        {

            // Any other parameter type leaves the view unchanged. The dictionary must hold
            // "SelectedTimeSlot" and "OnSaveComplete", or the indexer throws.
            if (parameter is Dictionary<string, object>)
            {
                var parameters = (Dictionary<string, object>)parameter;
                this._selectedWatchDetail = new EngineLogBookMainViewModel((Contracts.DtoClasses.EngineLogBookMain)parameters["SelectedTimeSlot"], this.NavigationContext);
                this._onSave = (Action<string>)parameters["OnSaveComplete"];
                // The new watch detail has no handler yet, so the next validated save must attach
                // one.
                this._saveHandlerAttached = false;

                AddIsBusy();
                var cancelToken = this.CreateCurrentCancelationToken();
                // Both lookups run concurrently, and both lists are set before this await
                // completes.
                await Task.WhenAll(new Task[]
                {
                           GetShipConditionList(cancelToken),
                           GetEngineRoomConditionList(cancelToken)
                });

                // This must follow the list loads, because preselection searches ShipConditionList
                // and EngineRoomConditionList for the stored ids.
                await GetEngineLogBookDetail(_selectedWatchDetail.LogId, cancelToken);

                RemoveIsBusy();
            }
        }

        private async Task GetEngineLogBookDetail(string elbId, CancellationToken cancelToken)
        {
            // A blank log id means there is no saved entry, so nothing is preselected.
            if (!string.IsNullOrWhiteSpace(elbId))
            {
                DataServices.Shared.Contracts.Vessel.EngineLogBookResponse response = null;
                try
                {
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetEngineLogBookDetail(elbId, this.CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException) { }
                if (response != null)
                {
                    // The stored id is applied only if it matches an item in the loaded list. An
                    // id that no longer exists leaves the choice unset and saving disabled.
                    var sCondition = ShipConditionList.Where(x => x.AttributeId == response.VesselConditionId).FirstOrDefault();
                    if (sCondition != null)
                    {
                        sCondition.IsChecked = true;
                        // Going through SetShipCondition copies the id onto the watch detail and
                        // refreshes the save command, exactly as a user click would.
                        this.SetShipCondition(response.VesselConditionId);
                    }

                    var eRCondition = EngineRoomConditionList.Where(x => x.AttributeId == response.EngineRoomConditionId).FirstOrDefault();
                    if (eRCondition != null)
                    {
                        eRCondition.IsChecked = true;
                        this.SetEngineRoomCondition(response.EngineRoomConditionId);
                    }
                }

            }
        }
        /// <summary>
        /// Adds the save command's CanExecute refresh to whatever the base class refreshes.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            _saveCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // Each item is cleaned up before the list is cleared and dropped.
            if (_shipConditionList != null)
            {
                //Clean up each item
                _shipConditionList.ForEach(x => x.Cleanup());
                _shipConditionList.Clear();
                _shipConditionList = null;
            }

            if (_engineRoomConditionList != null)
            {
                //Clean up each item
                _engineRoomConditionList.ForEach(x => x.Cleanup());
                _engineRoomConditionList.Clear();
                _engineRoomConditionList = null;
            }
            if (_selectedWatchDetail != null)
            {
                _selectedWatchDetail.Cleanup();
                _selectedWatchDetail = null;
            }
            // Nulling the backing fields means the command properties lazily build fresh commands
            // if they are accessed again.
            _saveCommand = null;
            _setEngineRoomConditionCommand = null;
            _setShipConditionCommand = null;
            _onSave = null;

            base.Cleanup();
        }

        #endregion
    }
}
