/*
 * Shows, page by page, the users mapped to one fleet, and accepts more users by selection or by
 * drag and drop. SetFleetId names the fleet that GetItems queries. MapItems adds each incoming
 * user not already listed, marks it and the list dirty, and then calls TransferItemsAction and
 * OnSelectedItemsChanged. The same OnSelectedItemsChanged callback also fires on every selection
 * change, and Cleanup releases both callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Fleet
{
    public class MappedUserCollectionViewModel : BaseScrollCollection<ScrollableUserDetailsViewModel>, IDropTarget
    {
        /// <summary>
        /// Receives the whole input given to MapItems, including entries that were skipped.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;
        public Action OnSelectedItemsChanged;

        /// <summary>
        /// Empty until SetFleetId runs; while it is blank, GetItems returns an empty page without
        /// calling the service.
        /// </summary>
        private string _fleetId;

        // Constructors
        public MappedUserCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            AutoPage = true;
        }

        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            var items = selectedItems.OfType<ScrollableUserDetailsViewModel>().ToList();
            RemoveRange(items);
        }

        public void SetFleetId(string fleetId)
        {
            // Only stores the id; the list shows the new fleet's users once the next page is
            // fetched.
            _fleetId = fleetId;
        }

        public void MapItems(IEnumerable selectedItems)
        {
            var items = selectedItems.OfType<ScrollableUserDetailsViewModel>().ToList();
            foreach (var item in items)
            {
                // Duplicates are matched on the wrapped entity's Identifier, so the same user held
                // in a different wrapper is still skipped.
                bool exists = Items.Any(x => x.Entity.Identifier == item.Entity.Identifier);

                if (!exists)
                {
                    item.AddIsDirty();
                    Add(item);
                }
            }

            // Runs even when no item was added.
            TransferItemsAction?.Invoke(selectedItems);
            AddIsDirty();
            OnSelectedItemsChanged?.Invoke();
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // MapItems keeps only the drag data that are ScrollableUserDetailsViewModel instances.
            MapItems(data);
        }

        protected override async Task<ScrollResult<List<ScrollableUserDetailsViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            if (!string.IsNullOrWhiteSpace(_fleetId))
            {
                PagedResponse<List<UserDetails>> searchResponse = null;
                // A cancelled request leaves searchResponse null and falls through to the empty
                // result, so cancellation does not surface here as an exception.
                try
                {
                    searchResponse = await VMService.DataService.VesselServiceCoreAPI.GetMappedUsersForFleet(new CorePagedRequest<string>(pageRequest, _fleetId), token);
                }
                catch (OperationCanceledException)
                {
                }

                if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
                {
                    // Each user is wrapped first in a UserDetailsViewModel and then in the scroll
                    // item; the paging totals come straight from the response.
                    return new ScrollResult<List<ScrollableUserDetailsViewModel>>(
                        searchResponse.Result.Select(x => new ScrollableUserDetailsViewModel(new UserDetailsViewModel(x, NavigationContext), NavigationContext)).ToList(),
                        searchResponse.TotalPages,
                        searchResponse.TotalRecords,
                        searchResponse.PageSize,
                        searchResponse.PageNumber);
                }
            }
            return ScrollResult<List<ScrollableUserDetailsViewModel>>.EmptyResult();
        }

        public override void SelectedItemsChanged(System.Collections.ObjectModel.ObservableCollection<ScrollableUserDetailsViewModel> selectedItems)
        {
            // Raised before the base handling runs.
            OnSelectedItemsChanged?.Invoke();
            base.SelectedItemsChanged(selectedItems);
        }

        public override void Cleanup()
        {
            TransferItemsAction = null;
            OnSelectedItemsChanged = null;
            base.Cleanup();
        }
    }
}
