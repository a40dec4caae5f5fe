/*
 * Loads the certified crew list for a stored request and turns each response row into a selectable
 * row view model. Work-planning locations are fetched first, because every row is built with that
 * location list. After the rows are added, the locations named in each selected, mapped row's
 * comma-separated LocationIds string are ticked, and the row's selected-location count is stored.
 * Selection changes on the collection or on any row go to the owner's callback before the base
 * handling. RefreshCrewList must set the request before a refresh can send anything but null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model.Marine.WorkPlanning;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.WorkPlanning;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class CertifiedCrewListEditableCollection : BaseEditableCollection<CertifiedCrewListResponseViewModel>
    {
        /// <summary>
        /// Owner callback run by OnSelectedItemChanged. GetCrewList also wires it to each row's
        /// OnIsSelectedItemChanged, so toggling a row reaches it too.
        /// </summary>
        public Action onSelectedItemChange;
        /// <summary>
        /// Sent by GetCrewList. It stays null until RefreshCrewList assigns it.
        /// </summary>
        private CertifiedCrewListRequest _request;
        private string _vesselId;
        /// <summary>
        /// Passed to every row view model's constructor. It is replaced by each GetLocations call.
        /// </summary>
        private List<WorkPlanningLocationDetail> _workPlanningLocations;
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>> _locations;
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<MultiSelectDropdownWrapper<Lookup>>> Locations
        {
            get => _locations;
            set => Set(() => Locations, ref _locations, value);
        }
        private bool _isSelected;
        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);
        }
        public CertifiedCrewListEditableCollection(INavigationContext navigationContext, string vesselId) : base(navigationContext)
        {
            _vesselId = vesselId;
        }
        public CertifiedCrewListEditableCollection(INavigationContext navigationContext, string vesselId, Action OnSelectedItemChange) : base(navigationContext)
        {
            _vesselId = vesselId;
            onSelectedItemChange = OnSelectedItemChange;
        }

        /// <summary>
        /// The order matters: the crew rows read _workPlanningLocations when they are built, so the
        /// locations must be loaded first.
        /// </summary>
        public override async Task RefreshItems(System.Threading.CancellationToken token)
        {            
            await GetLocations(token);
            await GetCrewList(token);
        }
        /// <summary>
        /// The callback runs before the base handling, so the owner sees the change first.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            onSelectedItemChange?.Invoke();
            base.OnSelectedItemChanged();
        }
        protected override void UpdateItem(CertifiedCrewListResponseViewModel item)
        {
            base.UpdateItem(item);
        }
        private async Task GetCrewList(CancellationToken token)
        {
            // Stays null when the call is cancelled, so no rows are added.
            List<CertifiedCrewListResponse> response = null;
            // RemoveIsBusy sits in finally, so the busy count drops on success, on cancellation
            // and when another exception propagates.
            AddIsBusy();
            try
            {
                response = await this.VMService.DataService.SSWorkPlanningAPI.GetCertifiedCrewList(_request, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            if (response != null && response.Any())
            {
                // Each row starts selected exactly when its response IsMapped, and keeps the raw
                // LocationIds string for the matching below.
                this.AddRange(response.Select(x => new CertifiedCrewListResponseViewModel(x, NavigationContext, false,_workPlanningLocations)
                {
                    IsSelected = x.IsMapped,
                    OnIsSelectedItemChanged = this.OnSelectedItemChanged,
                    LocationIds = x.LocationIds
                }));
                var selectedCrewList = Items.Where(crew => crew.IsSelected && crew.IsMapped);
                List<string> locationsList = new List<string>();

                foreach (var item in selectedCrewList)
                {
                    if (item.LocationIds != null)
                    {
                        // The split does no trimming. "L1,L3" gives "L1" and "L3", but "L1, L3"
                        // gives " L3", which matches no identifier.
                        locationsList = item.LocationIds.Split(',').ToList();

                        // Ticks each location whose identifier equals any listed ID. Listed IDs
                        // with no matching location are ignored.
                        foreach (var location in item.LocationList)
                        {
                            foreach(var locations in locationsList)
                            {
                                if(location.Entity.Item.Identifier == locations)
                                {
                                    location.Entity.IsSelected = true;
                                }
                            }
                        }
                    }
                    // Runs even when LocationIds is null. Example: a LocationList of L1, L2 and L3
                    // with LocationIds "L1,L3" gives 2, written to both the list's
                    // SelectedItemCount and the row's SelectedLocationsCount.
                    item.LocationList.SelectedItemCount = item.SelectedLocationsCount = item.LocationList.Count(x => x.Entity != null && x.Entity.IsSelected);
                }
            }
        }
        /// <summary>
        /// Stores the request first so the refresh that follows sends it. The base Refresh is not
        /// awaited.
        /// </summary>
        public void RefreshCrewList(CertifiedCrewListRequest request)
        {
            _request = request;
            Refresh();
        }
        private async Task GetLocations(CancellationToken token)
        {       
            AddIsBusy();
            // Starts from an empty list, so a cancelled fetch leaves rows built with no locations
            // rather than null.
            _workPlanningLocations = new List<WorkPlanningLocationDetail>();
            try
            {
                _workPlanningLocations = await VMService.DataService.SSWorkPlanningAPI.GetWorkPlanningLocations(token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
        }        
        /// <summary>
        /// Drops the callback and empties Locations before the base cleanup, so later selection
        /// changes call nothing.
        /// </summary>
        public override void Cleanup()
        {
            if (onSelectedItemChange != null)
            {
                onSelectedItemChange = null;
            }
            if (Locations != null)
            {
                Locations.Clear();
                Locations = null;
            }
            base.Cleanup();
        }
    }
}
