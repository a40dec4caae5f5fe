using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
namespace EvraTo.Framework.Security.ViewModel.Fleet.UserFleetAddEdit
{
    /// <summary>
    /// Represents a collection of available users vessel.
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseScrollCollection{ScrollableVesselDetailsViewModel}" />
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.IDropTarget" />
    public class AvailableUserVesselCollectionViewModel : BaseScrollCollection<ScrollableVesselDetailsViewModel>, IDropTarget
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
        /// Initializes a new instance of the <see cref="AvailableUserVesselCollectionViewModel"/> class.
        /// </summary>
        /// <param name="navigationContext">The navigation context.</param>
        public AvailableUserVesselCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            // Pages load automatically as the list is scrolled, each page coming from GetItems
            // with the current fleet identifier.
            AutoPage = true;
        }

        /// <summary>
        /// Un-Map selected users from list.
        /// </summary>
        /// <param name="selectedItems"></param>
        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            // OfType drops anything in the sequence that is not a vessel item, so mixed drag
            // payloads remove only the vessel rows.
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
            // Mapping is refused while any loaded row has a null Entity, because the duplicate
            // check below reads Entity.VesselManagementId on every row and would throw.
            if (Items != null && !Items.Any(x => x != null && x.Entity == null))
            {
                var itemsToMap = selectedItems.OfType<ScrollableVesselDetailsViewModel>().ToList();
                // Iterates over a copy so that adding to this collection cannot disturb the
                // enumeration of the selected items.
                foreach (var item in itemsToMap.ToList())
                {
                    // Duplicates are matched by VesselManagementId, so an item already present,
                    // for example one dropped twice, is not added again.
                    var recordExists = Items.Any(x => x.Entity.VesselManagementId == item.Entity.VesselManagementId);
                    if (!recordExists)
                    {
                        // The item is marked dirty before it is added, so the collection holds it
                        // as a changed row from the start.
                        item.AddIsDirty();
                        Add(item);
                    }
                }
                // The whole original selection is handed on, including items skipped as
                // duplicates, so the other list can remove all of them.
                TransferItemsAction?.Invoke(selectedItems);
                AddIsDirty();
                // Raised after the collection and dirty state have been updated, so listeners see
                // the final contents.
                OnSelectedItemsChange?.Invoke();
            }
        }

        /// <summary>
        /// Determines whether this instance can drop the specified data.
        /// </summary>
        /// <param name="data">The data.</param>
        /// <returns><c>true</c> if this instance can drop the specified data; otherwise, <c>false</c>.</returns>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Every drop is accepted; unsuitable payloads are filtered out later by the OfType
            // step in MapItems.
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
            EvraTo.DataServices.Shared.PagedResponse<List<EvraTo.DataServices.Shared.Contracts.Common.VesselManagementDetailForUserFleet>> searchResponse = null;
            try
            {
                // The fleet identifier may still be null here; unlike the mapped list, this query
                // is sent even when no fleet has been chosen.
                searchResponse = await VMService.DataService.VesselServiceCoreAPI.GetUnMappedVesselForUserFleet(new CorePagedRequest<string>(pageRequest, _fleetId), token);
            }
            catch (OperationCanceledException) { }
            // A null response, a null result or zero rows all produce the same empty page.
            if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
            {
                return new ScrollResult<List<ScrollableVesselDetailsViewModel>>(searchResponse.Result.Select(x => new ScrollableVesselDetailsViewModel(new VesselManagementDetailForUserFleetViewModel(x, NavigationContext), NavigationContext)).ToList(), searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
            }
            return ScrollResult<List<ScrollableVesselDetailsViewModel>>.EmptyResult();
        }

        /// <summary>
        /// Selecteds the items changed.
        /// </summary>
        /// <param name="selectedItems">The selected items.</param>
        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<ScrollableVesselDetailsViewModel> selectedItems)
        {
            // Listeners are notified before the base class handles the new selection.
            OnSelectedItemsChange?.Invoke();
            base.SelectedItemsChanged(selectedItems);
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // The delegates are released so this collection no longer holds the owner that
            // assigned them once it is cleaned up.
            TransferItemsAction = null;
            OnSelectedItemsChange = null;
            base.Cleanup();
        }
    }
}
