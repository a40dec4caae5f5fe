/*
 * Edits which vessels belong to one planning fleet, using two linked vessel collections: the
 * vessels found by a name search and the vessels currently in the fleet. Refresh takes a fleet
 * wrapper, loads that fleet by its identifier to fill the selected list, and then loads the
 * searchable vessel list. Any later change to the selected list marks the items of both lists
 * dirty, and those flags enable the Save and Cancel commands. Save compares the selected list with
 * the loaded fleet's vessels, sends the additions and removals in one request, and on success
 * reloads everything through Refresh.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.FleetTypes;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Data;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PlanningFleetMaintainer
{
    /// <summary>
    /// Works on a PlanningFleetMaintainerWrapper detail item; the two collections exist only after
    /// Initialise and are released by Cleanup.
    /// </summary>
    public class PlanningFleetMaintainerStartItemViewModel : DetailViewModel<PlanningFleetMaintainerWrapper>
    {
        /// <summary>
        /// Search results that can be moved into the fleet, rebuilt on each search, clear or
        /// refresh.
        /// </summary>
        private PlanningFleetMaintainerCollectionsViewModel _vesselList;
        public PlanningFleetMaintainerCollectionsViewModel VesselList
        {
            get { return _vesselList; }
            set { Set(() => VesselList, ref _vesselList, value); }
        }

        /// <summary>
        /// Vessels the user has placed in the fleet; this is the list Save compares with
        /// PlanningFleet.FleetVessels.
        /// </summary>
        private PlanningFleetMaintainerCollectionsViewModel _selectedVesselList;
        public PlanningFleetMaintainerCollectionsViewModel SelectedVesselList
        {
            get { return _selectedVesselList; }
            set { Set(() => SelectedVesselList, ref _selectedVesselList, value); }
        }

        private string _searchVesselName;
        public string SearchVesselName
        {
            get { return _searchVesselName; }
            set
            {
                // MvvmLight's Set returns true only when the value actually changed, so retyping
                // the same name does not re-evaluate the commands.
                if (Set(() => SearchVesselName, ref _searchVesselName, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private PlanningFleetMaintainerWrapper _planningFleetDetails;
        public PlanningFleetMaintainerWrapper PlanningFleetDetails
        {
            get { return _planningFleetDetails; }
            set { Set(() => PlanningFleetDetails, ref _planningFleetDetails, value); }
        }

        private Fleet _PlanningFleet;
        public Fleet PlanningFleet
        {
            get { return _PlanningFleet; }
            set { Set(() => PlanningFleet, ref _PlanningFleet, value); }
        }

        public PlanningFleetMaintainerStartItemViewModel(INavigationContext context)
            : base(context)
        {
        }

        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand;
        private RelayCommand _clearCommand;
        private RelayCommand _searchCommand;

        public RelayCommand SaveCommand
        {
            // Created on first access; CanSave is queried whenever RaiseCommandChanges runs.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }

        public RelayCommand ClearCommand
        {
            get { return _clearCommand ?? (_clearCommand = new RelayCommand(Clear)); }
        }

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(SearchVessel)); }
        }

        /// <summary>
        /// This method is used to get all vessels for the planning fleet selection.
        /// </summary>
        /// <param name="token">Token to  cancel the operation.</param>
        private async Task GetAllVessel(CancellationToken token)
        {
            // Starts as an empty list, so a cancelled request leaves nothing to add.
            List<CrewVesselDetail> data = new List<CrewVesselDetail>();
            // Emptied before the request, so the old results are not shown while the new ones
            // load.
            VesselList.Clear();
            // Requests every vessel, limited to planning-fleet use, filtered by the current search
            // name (null after Refresh).
            var filter = new CrewVesselRequest
            {
                VesselName = SearchVesselName,
                IsAllVessels = true,
                IsPlanningFleet = true
            };
            this.AddIsBusy();
            try
            {
                data = await VMService.DataService.CrewingDataserviceAPI.GetCrewVesselDetails(filter, token);
            }
            catch (OperationCanceledException) { }
            this.RemoveIsBusy();
            // A null or empty response leaves the list empty, since it was cleared above.
            if (data != null && data.Any() && VesselList != null)
            {
                VesselList.Clear();
                // A vessel can be dropped only when it has no planning fleet description, meaning
                // it is not already shown as assigned to a planning fleet.
                VesselList.AddRange(data.Select(x => new CrewPoolVesselViewModel(x, NavigationContext, VesselList.SelectionChangeAction, true) { CanDropVessel = string.IsNullOrWhiteSpace(x.PlanningFleetDescription) }));
            }
        }

        /// <summary>
        /// This method is used to get the details of planning vessels.
        /// </summary>
        private async Task GetPlanningFleetSelectedVesselsDetails()
        {
            // The current token is released and a new one created for this fleet fetch.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            Fleet tempFleet = null;
            this.AddIsBusy();
            try
            {
                tempFleet = await VMService.DataService.VesselServiceCoreAPI.GetFleetById(PlanningFleetDetails.Entity.Identifier, token);
            }
            catch (OperationCanceledException) { }
            this.RemoveIsBusy();
            // A cancelled or empty fetch keeps the previously loaded PlanningFleet.
            if (tempFleet != null)
            {
                PlanningFleet = tempFleet;
            }

            if (SelectedVesselList != null)
            {
                SelectedVesselList.Clear();
                // The handler is detached while the list is refilled, so loading the fleet's own
                // vessels does not mark anything dirty.
                SelectedVesselList.CollectionChanged -= SelectedVesselList_CollectionChanged;
            }

            // Each fleet vessel becomes a vessel item holding only its id and name, ordered by
            // vessel name.
            SelectedVesselList.AddRange((from x in PlanningFleet.FleetVessels
                                         select new CrewPoolVesselViewModel(new CrewVesselDetail { VesselId = x.VesId, VesselName = x.Vessel.VesName }, NavigationContext, SelectedVesselList.SelectionChangeAction, true)).OrderBy(x => x.VesselName));
            // From here on, user changes to the selected list reach the dirty-marking handler.
            SelectedVesselList.CollectionChanged += SelectedVesselList_CollectionChanged;
        }

        /// <summary>
        /// This method is used to update the flag on change of the items in collection.
        /// </summary>
        private void SelectedVesselList_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Each list is marked only while it is not yet dirty, and both lists are marked for a
            // single change, so CanSave and CanCancel become true at once.
            if (SelectedVesselList != null && !SelectedVesselList.IsDirty)
            {
                SelectedVesselList.ToList().ForEach(x => x.AddIsDirty());
            }
            if (VesselList != null && !VesselList.IsDirty)
            {
                VesselList.ToList().ForEach(x => x.AddIsDirty());
            }
            RaiseCommandChanges();
        }

        private void Clear()
        {
            VesselTypeChanged();
        }

        /// <summary>
        /// Clear and Search both land here and reload the vessel list with the current
        /// SearchVesselName; cancellation is swallowed because this is an async void handler.
        /// </summary>
        private async void VesselTypeChanged()
        {
            var token = CreateCurrentCancelationToken();
            try
            {
                await GetAllVessel(token);
            }
            catch (OperationCanceledException)
            { }
        }

        private void SearchVessel()
        {
            VesselTypeChanged();
        }

        /// <summary>
        /// Makes bound controls re-query CanSave and CanCancel after dirty flags or the search text
        /// change.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            if (CancelCommand != null)
            {
                CancelCommand.RaiseCanExecuteChanged();
            }
        }

        public override async void Refresh(object parameter)
        {
            PlanningFleetDetails = parameter as PlanningFleetMaintainerWrapper;
            // Resets the search so the vessel list loaded below is not filtered by a previous
            // fleet's search.
            SearchVesselName = null;

            if (SelectedVesselList != null)
            {
                // Detached before reloading; GetPlanningFleetSelectedVesselsDetails attaches it
                // again after its refill.
                SelectedVesselList.CollectionChanged -= SelectedVesselList_CollectionChanged;
            }
            if (PlanningFleetDetails != null)
            {
                // The fleet and its selected vessels load first, then the searchable list.
                await GetPlanningFleetSelectedVesselsDetails();
                await GetAllVessel(CreateCurrentCancelationToken());
            }
            // Dirty flags raised during loading or by earlier edits are cleared so the reloaded
            // state counts as unchanged.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                SelectedVesselList.ToList().ForEach(x => x.ClearIsDirty());
                VesselList.ToList().ForEach(x => x.ClearIsDirty());
                NavigationContext.ClearIsDirty();
            }
            RaiseCommandChanges();
            base.Refresh(parameter);
        }

        public override void Initialise()
        {
            // Both collections share this view's NavigationContext.
            VesselList = new PlanningFleetMaintainerCollectionsViewModel(NavigationContext);
            SelectedVesselList = new PlanningFleetMaintainerCollectionsViewModel(NavigationContext);
            SelectedVesselList.Refresh();
            // Each list's VesselsToRemoveList points at the other list, linking the search results
            // and the fleet selection in both directions.
            VesselList.VesselsToRemoveList = SelectedVesselList;
            SelectedVesselList.VesselsToRemoveList = VesselList;
            base.Initialise();
        }

        /// <summary>
        /// This method is used to save the planning fleet details
        /// </summary>
        private async void Save()
        {
            // Stays false on cancellation or failure, which leads to the error alert.
            bool response = false;
            ReleaseCurrentCancelationToken();

            SaveFleetRequest saveFleet = new SaveFleetRequest();
            saveFleet.Fleet = new Fleet();
            // Replaced by PlanningFleet in both branches below.
            saveFleet.Fleet.FltType = EnumsHelper.GetKeyValue<FleetType>(FleetType.PlanningFleet);

            // This branch handles a fleet that already has an id and a vessel list; the request
            // then carries new vessels plus the FlvIds to delete.
            if (PlanningFleet != null && PlanningFleet.FleetVessels != null && !string.IsNullOrWhiteSpace(PlanningFleet.FltId))
            {
                // Example: fleet has A (FlvId 1) and B (FlvId 2), user selected A and C;
                // commonUserVessels is the A item and commonExistingVessels is the A fleet vessel.
                var commonUserVessels = SelectedVesselList.Where(x => PlanningFleet.FleetVessels.Where(y => x.VesselId == y.VesId).Any()).ToList();
                var commonExistingVessels = PlanningFleet.FleetVessels.Where(x => SelectedVesselList.Where(y => x.VesId == y.VesselId).Any()).ToList();
                var vesselsToRemove = PlanningFleet.FleetVessels;
                // vesselsToRemove is the fleet's own list, so RemoveAll edits
                // PlanningFleet.FleetVessels directly, leaving B (FlvId 2) in the example.
                vesselsToRemove.RemoveAll(x => commonExistingVessels.Where(y => y.FlvId == x.FlvId).Any());
                var vesselsToAdd = SelectedVesselList;
                // vesselsToAdd is SelectedVesselList itself; removing the common items leaves only
                // C in the example.
                vesselsToAdd.RemoveRange(commonUserVessels);
                if (vesselsToAdd.Any())
                {
                    // New entries carry the existing fleet id, so the example sends C with the
                    // fleet's FltId.
                    PlanningFleet.FleetVessels = vesselsToAdd.Select(x => new FleetVessel { VesId = x.VesselId, FltId = PlanningFleet.FltId}).ToList();
                }
                if (vesselsToRemove.Any())
                {
                    // In the example this sends FlvId 2 for deletion.
                    saveFleet.FleetVesselId = vesselsToRemove.Select(x => x.FlvId).ToList();
                }
                saveFleet.Fleet = PlanningFleet;
            }
            else
            {
                // Without an existing fleet id, every selected vessel is sent as a new fleet
                // vessel and the fleet type is set to planning fleet.
                PlanningFleet.FleetVessels = new List<FleetVessel>();
                PlanningFleet.FleetVessels.AddRange(SelectedVesselList.Select(x => new FleetVessel { VesId = x.VesselId }));
                PlanningFleet.FltType = EnumsHelper.GetKeyValue<FleetType>(FleetType.PlanningFleet);
                saveFleet.Fleet = PlanningFleet;
            }

            this.AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.SaveFleetDetail(saveFleet, CreateCurrentCancelationToken());
            }
            catch (OperationCanceledException) { }
            // Any other failure is reported like a refused save, and the busy state is released.
            catch (Exception) { }
            this.RemoveIsBusy();
            // After a successful save, Refresh reloads the fleet so the lists match what the
            // server stored and the dirty flags are cleared.
            if (response)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Success! Planning Fleet mapping has been saved.");
                Refresh(Parameter);
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Sorry! Planning Fleet mapping has not been saved.");
            }
        }

        private bool CanSave()
        {
            // True when any item in either list is dirty, so a change on either side enables
            // saving.
            return (SelectedVesselList != null && SelectedVesselList.Any(x => x.IsDirty)) || (VesselList != null && VesselList.Any(x => x.IsDirty));
        }

        private void Cancel()
        {
            // Does nothing unless the navigation context is dirty; otherwise it clears all flags
            // and reloads, discarding unsaved changes.
            if (NavigationContext != null && NavigationContext.IsDirty)
            {
                SelectedVesselList.ToList().ForEach(x => x.ClearIsDirty());
                VesselList.ToList().ForEach(x => x.ClearIsDirty());
                NavigationContext.ClearIsDirty();
                RaiseCommandChanges();
                Refresh(Parameter);
            }
        }

        /// <summary>
        /// Uses the same condition as CanSave, so Save and Cancel are enabled together.
        /// </summary>
        private bool CanCancel()
        {
            return (SelectedVesselList != null && SelectedVesselList.Any(x => x.IsDirty)) || (VesselList != null && VesselList.Any(x => x.IsDirty));
        }

        public override void Cleanup()
        {
            if (VesselList != null)
            {
                VesselList.CleanupItems();
                VesselList.Cleanup();
                VesselList.Clear();
                VesselList = null;
            }
            if (SelectedVesselList != null)
            {
                SelectedVesselList.CleanupItems();
                SelectedVesselList.Cleanup();
                SelectedVesselList.Clear();
                SelectedVesselList = null;
            }
            if (PlanningFleetDetails != null)
            {
                PlanningFleetDetails.Cleanup();
                PlanningFleetDetails = null;
            }
            if (PlanningFleet != null)
            {
                PlanningFleet = null;
            }

            // Commands are dropped with their handlers; the getters would build new ones if
            // accessed again.
            _saveCommand = null;
            _clearCommand = null;
            _cancelCommand = null;
            _searchCommand = null;

            base.Cleanup();
        }
    }
}
