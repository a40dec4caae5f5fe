/*
 * Holds the vessels that are not yet mapped to a post-fixture fleet, fetched from the shared API
 * by fleet id and wrapped in scrollable vessel view models. Vessels come in through MapItems,
 * either called directly or through a drag-and-drop Drop, and leave through UnMapselectedItems.
 * After a map, TransferItemsAction receives the same input so the owner can update the opposite
 * list, and OnSelectedItemsChange tells the owner that the lists changed. SetProperties must
 * supply the fleet id before the first load. Cleanup clears both callbacks.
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
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Fleet.TechnicalFleetAddEdit;

namespace EvraTo.Framework.Security.ViewModel.Fleet.PostFixtureAddEdit
{
    public class AvailablePFFleetVesselCollectionViewModel : BaseScrollCollection<ScrollableManagementVesselDetailViewModel>, IDropTarget
    {
        /// <summary>
        /// MapItems calls this with the whole unfiltered input so the owner can take the same items
        /// out of the other collection; when it is null, no transfer happens.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;
        public Action OnSelectedItemsChange;
        private string _fleetId;

        public AvailablePFFleetVesselCollectionViewModel(INavigationContext navigationContext, FleetType? fleetType) : base(navigationContext, false)
        {          
            AutoPage = true;
        }

        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            var selectedManagementVesselDetails = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            // Only inputs of the vessel view-model type are removed; any other objects in the
            // input are ignored.
            RemoveRange(selectedManagementVesselDetails);
        }

        public void MapItems(IEnumerable selectedItems)
        {
            var vessels = selectedItems.OfType<ScrollableManagementVesselDetailViewModel>().ToList();
            foreach (var item in vessels)
            {
                // An incoming vessel is skipped when an existing item has the same
                // VesselManagementId; existing items with a null Entity never match. For example,
                // dropping a vessel whose id is already listed adds nothing, but the transfer
                // below still runs.
                var exists = Items.Any(x => x.Entity != null && x.Entity.VesselManagementId == item.Entity.VesselManagementId);

                if (!exists)
                {
                    // Only newly added items are marked dirty, but the collection itself is marked
                    // dirty even when every input was a duplicate.
                    item.AddIsDirty();
                    Add(item);
                }
            }
            TransferItemsAction?.Invoke(selectedItems);
            AddIsDirty();
            OnSelectedItemsChange?.Invoke();
        }


        /// <summary>
        /// Stores the fleet id that GetItems sends to the service, so call this before loading.
        /// </summary>
        public void SetProperties(string fleetId)
        {
            _fleetId = fleetId;
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Every drop is accepted; MapItems then keeps only drag data that is a vessel view
            // model.
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {

            MapItems(data);


        }
        protected override async Task<ScrollResult<List<ScrollableManagementVesselDetailViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            PagedResponse<List<EvraTo.Framework.Common.Model.SharedAPI.PFFleetVesselDetails>> data = null;
            try
            {
                // The request carries only the fleet id, and the paging numbers in the result come
                // from the response. A cancellation leaves data null, which produces an empty
                // result.
                data = await VMService.DataService.SSSharedAPI.GetUnMappedVesselForPFFleet(_fleetId);
            }
            catch (OperationCanceledException)
            {
            }
            if (data != null && data.Result != null && data.Result.Any())
            {
                // Copies each shared-API record field by field into a ManagementVesselDetail
                // contract, so that the same wrapper type used by the mapped list can be built.
                var searchResponse = (
    from d in data.Result
    select new DataServices.Shared.Contracts.Common.ManagementVesselDetail
    {
        AccountingCompanyId = d.CoyId,
        ManagementEndDate = d.ManagementEndDate,
        ManagementStartDate = d.ManagementStart,
        VesselId = d.VessleId,
        VesselManagementId = d.ManagementId,
        VesselName = d.VessleName,
        VesselManagementOfficeTypeDescription = d.VessleType
    }
).ToList();

                return new ScrollResult<List<ScrollableManagementVesselDetailViewModel>>(searchResponse.Select(x => new ScrollableManagementVesselDetailViewModel(new ManagementVesselDetailViewModel(x, NavigationContext), NavigationContext)).ToList(), data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);

            }
            else
                return ScrollResult<List<ScrollableManagementVesselDetailViewModel>>.EmptyResult(); ;
        }
        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<ScrollableManagementVesselDetailViewModel> selectedItems)
        {
            // The owner is notified before the base class handles the selection change.
            OnSelectedItemsChange?.Invoke();
            base.SelectedItemsChanged(selectedItems);
        }
        public override void Cleanup()
        {
            // Releases the owner's delegates so this collection keeps no references to it after
            // cleanup.
            TransferItemsAction = null;
            OnSelectedItemsChange = null;
            base.Cleanup();
        }
    }
}
