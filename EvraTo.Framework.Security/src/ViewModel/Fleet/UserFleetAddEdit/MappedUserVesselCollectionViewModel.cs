using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
namespace EvraTo.Framework.Security.ViewModel.Fleet.UserFleetAddEdit
{
    /// <summary>
    /// Represents a collection of mapped users vessel.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollCollection{ScrollableVesselDetailsViewModel}" />
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.IDropTarget" />
    public class MappedUserVesselCollectionViewModel : BaseScrollCollection<ScrollableVesselDetailsViewModel>, IDropTarget
    {
        /// <summary>
        /// The transfer items action
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;
        /// <summary>
        /// Gets or sets the on selected items change.
        /// </summary>
        public Action OnSelectedItemsChange;
        /// <summary>
        /// The fleet identifier
        /// </summary>
        private string _fleetId;

        /// <summary>
        /// Initializes a new instance of the <see cref="MappedUserVesselCollectionViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public MappedUserVesselCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            // Pages load automatically while scrolling, and every page is filtered by the fleet
            // identifier set through SetFleetId.
            AutoPage = true;
        }

        /// <summary>
        /// Un-Map selected users from list.
        /// </summary>
        /// <param name="selectedItems"></param>
        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            // Only vessel items are removed; any other objects in the selection are ignored.
            var removeList = selectedItems.OfType<ScrollableVesselDetailsViewModel>().ToList();
            RemoveRange(removeList);
        }

        /// <summary>
        /// Sets the fleet identifier.
        /// </summary>
        /// <param name="fleetId">The fleet identifier.</param>
        public void SetFleetId(string fleetId)
        {
            _fleetId = fleetId;
        }

        /// <summary>
        /// Maps the items.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        public void MapItems(IEnumerable selectedItems)
        {
            // Unlike the available list, there is no guard for rows with a null Entity, so every
            // loaded row must carry one or the duplicate check throws.
            var itemsToMap = selectedItems.OfType<ScrollableVesselDetailsViewModel>().ToList();
            foreach (var item in itemsToMap.ToList())
            {
                // The match is on VesselManagementId, so a vessel that is already mapped is
                // skipped instead of appearing twice.
                var recordExists = Items.Any(x => x.Entity.VesselManagementId == item.Entity.VesselManagementId);
                if (!recordExists)
                {
                    item.AddIsDirty();
                    Add(item);
                }
            }
            // The full selection is passed on, including skipped duplicates, so the source list
            // can drop every moved item.
            TransferItemsAction?.Invoke(selectedItems);
            AddIsDirty();
            OnSelectedItemsChange?.Invoke();
        }

        /// <summary>
        /// Determines whether this instance can drop the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if this instance can drop the specified data; otherwise, <c>false</c>.</returns>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // All drops are accepted; non-vessel payloads are discarded by MapItems.
            return true;
        }

        /// <summary>
        /// Drops the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <param name="pageRequest">The page request.</param>
        /// <param name="token">The token.</param>
        /// <returns></returns>
        protected override async Task<ScrollResult<List<ScrollableVesselDetailsViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            // With no fleet identifier, for example for a fleet that has not been saved yet, no
            // request is sent and the list stays empty.
            if (!string.IsNullOrWhiteSpace(_fleetId))
            {
                EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Common.VesselManagementDetailForUserFleet>> searchResponse = null;
                try
                {
                    searchResponse = await VMService.DataService.VesselServiceCoreAPI.GetMappedVesselForUserFleet(new CorePagedRequest<string>(pageRequest, _fleetId), token);
                }
                catch (OperationCanceledException) { }
                if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
                {
                    return new ScrollResult<List<ScrollableVesselDetailsViewModel>>(searchResponse.Result.Select(x => new ScrollableVesselDetailsViewModel(new VesselManagementDetailForUserFleetViewModel(x, NavigationContext), NavigationContext)).ToList(), searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
                }
            }
            return ScrollResult<List<ScrollableVesselDetailsViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Selecteds the items changed.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<ScrollableVesselDetailsViewModel> selectedItems)
        {
            // The owner is told about the change before the base class processes the selection.
            OnSelectedItemsChange?.Invoke();
            base.SelectedItemsChanged(selectedItems);
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The callbacks are cleared first so that no stale owner is invoked during or after
            // base cleanup.
            TransferItemsAction = null;
            OnSelectedItemsChange = null;
            base.Cleanup();
        }
    }
}
