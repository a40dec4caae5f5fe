/*
 * Holds the vessels already mapped to a fleet, loaded a page at a time from the vessel core API by
 * fleet id. It shares the pattern of the available list: MapItems, either called directly or
 * through Drop, adds vessels that are not duplicates, marks the added items and the collection
 * dirty, hands the unfiltered input to TransferItemsAction and raises OnSelectedItemsChange.
 * UnMapselectedItems removes vessels. SetFleetId must be called before loading, or every page
 * comes back empty. Cleanup drops both callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Fleet.TechnicalFleetAddEdit;

namespace EvraTo.Framework.Security.ViewModel.Fleet.PostFixtureAddEdit
{
    public class MappedPFFleetVesselCollectionViewModel : BaseScrollCollection<ScrollableManagementVesselDetailViewModel>, IDropTarget
    {
        public Action<IEnumerable> TransferItemsAction;
        public Action OnSelectedItemsChange;
        private FleetType? _fleetType;
        private string _fleetId;


        public MappedPFFleetVesselCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            AutoPage = true;
        }

        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            var selectedManagementVesselDetails = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            RemoveRange(selectedManagementVesselDetails);
        }

        public void SetFleetId(string fleetId)
        {
            _fleetId = fleetId;
        }
        public void SetFleetType(FleetType? fleettype)
        {
            _fleetType = fleettype;
        }
        public void MapItems(IEnumerable selectedItems)
        {
            var vessels = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            foreach (var item in vessels)
            {
                // An incoming vessel is skipped when an existing item has the same
                // VesselManagementId, so mapping the same vessel twice adds it only once.
                var exists = Items.Any(x => x.Entity.VesselManagementId == item.Entity.VesselManagementId);

                if (!exists)
                {
                    // Only newly added items are marked dirty; the collection is marked dirty
                    // below even if nothing was added.
                    item.AddIsDirty();
                    Add(item);
                }
            }
            // The owner receives the full input, including duplicates and non-vessel objects, so
            // it can remove them from the available list.
            TransferItemsAction?.Invoke(selectedItems);
            AddIsDirty();
            OnSelectedItemsChange?.Invoke();
        }


        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        /// <summary>
        /// Dropped data goes straight to MapItems, which keeps only vessel view models.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }
        protected override async Task<ScrollResult<List<ScrollableManagementVesselDetailViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            // An unset or whitespace fleet id skips the service call and falls through to the
            // empty result.
            if (!string.IsNullOrWhiteSpace(_fleetId))
            {
                PagedResponse<List<ManagementVesselDetail>> searchResponse = null;
                try
                {
                    // The base class's page request and cancellation token are both forwarded, so
                    // each page is fetched with its own request.
                    searchResponse = await VMService.DataService.VesselServiceCoreAPI.GetMappedVesselsForTechFleet(new CorePagedRequest<string>(pageRequest, _fleetId), token);
                }
                catch (OperationCanceledException)
                {
                }
                // A cancelled call leaves searchResponse null, and a null or empty result also
                // ends in the empty page below.
                if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any()) 
                { 
                // Total pages, total records, page size and page number are copied from the
                // response for the base class's paging.
                return new ScrollResult<List<ScrollableManagementVesselDetailViewModel>>(searchResponse.Result.Select(x => new ScrollableManagementVesselDetailViewModel(new ManagementVesselDetailViewModel(x, NavigationContext), NavigationContext)).ToList(), searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
                }
            } 
            return ScrollResult<List<ScrollableManagementVesselDetailViewModel>>.EmptyResult();
        }
        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<ScrollableManagementVesselDetailViewModel> selectedItems)
        {
            // The owner is notified before the base class records the new selection.
            OnSelectedItemsChange?.Invoke();
            base.SelectedItemsChanged(selectedItems);
        }

        public override void Cleanup()
        {
            // Releases the owner's delegates so the collection keeps no references to it after
            // cleanup.
            TransferItemsAction = null;
            OnSelectedItemsChange = null;
            base.Cleanup();
        }
    }
}
