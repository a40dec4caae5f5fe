/*
 * Pages user details from the shared data service into a scrollable list, using filters held in
 * one request object that SetFilters fills and GetItems sends with each page request. Users are
 * added through MapItems, either directly or by drag-and-drop, which passes the dropped data to
 * MapItems. A user whose identifier is already in the list is skipped, and each newly added user
 * is marked dirty. Two callback fields, TransferItemsAction and OnSelectedItemsChanged, let the
 * owner react to additions and selection changes, and Cleanup clears both along with the request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.Fleet;

namespace EvraTo.Framework.Security.ViewModel.Fleet
{
    public class AvailableUserCollectionViewModel : BaseScrollCollection<ScrollableUserDetailsViewModel>, IDropTarget
    {
        /// <summary>
        /// Receives the whole selection passed to MapItems, including items skipped as duplicates.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;

        private string _fleetId;
        /// <summary>
        /// One request object is reused across pages, and SetFilters changes it in place, so later
        /// page fetches use the latest filters.
        /// </summary>
        private UserSearchRequest _userRequest;

        public AvailableUserCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            this._userRequest = new UserSearchRequest();
            AutoPage = true;
        }

        /// <summary>
        /// Only entries that are ScrollableUserDetailsViewModel are removed, and any other entries
        /// in the sequence are ignored.
        /// </summary>
        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            List<ScrollableUserDetailsViewModel> scrollableUserDetails = selectedItems.OfType<ScrollableUserDetailsViewModel>().ToList();
            this.RemoveRange(scrollableUserDetails);
        }

        /// <summary>
        /// Deleted users are always excluded from the search. fleetId is stored in a field but is
        /// not placed on the search request.
        /// </summary>
        public void SetFilters(string loginId, string firstName, string lastName, string officeId, string fleetId)
        {
            _userRequest.LoginId = loginId;
            _userRequest.FirstName = firstName;
            _userRequest.LastName = lastName;
            _userRequest.OfficeId = officeId;
            _userRequest.IsDeleted = false;

            _fleetId = fleetId;
        }

        public void MapItems(System.Collections.IEnumerable selectedItems)
        {
            List<ScrollableUserDetailsViewModel> scrollableUserDetails = selectedItems.OfType<ScrollableUserDetailsViewModel>().ToList();
            foreach (ScrollableUserDetailsViewModel item in scrollableUserDetails)
            {
                // Duplicates are found by entity identifier. If the list already holds a user with
                // identifier 7, a selected user with identifier 7 is not added, even when it is a
                // different view model instance.
                bool any = Items.Any((ScrollableUserDetailsViewModel x) => x.Entity.Identifier == item.Entity.Identifier);
                if (!any)
                {
                    item.AddIsDirty();
                    base.Add(item);
                }
            }
            // These run even when nothing was added, and the collection itself is marked dirty
            // either way.
            TransferItemsAction?.Invoke(selectedItems);
            base.AddIsDirty();
            OnSelectedItemsChanged?.Invoke();
        }

        public Action OnSelectedItemsChanged;

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        /// <summary>
        /// Dropped entries that are not ScrollableUserDetailsViewModel are filtered out by OfType
        /// in MapItems, so such a drop adds nothing but still fires both callbacks.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }

        /// <summary>
        /// A cancelled fetch leaves the response null, so this method returns an empty result
        /// instead of throwing. Other exceptions propagate to the caller.
        /// </summary>
        protected override async Task<ScrollResult<List<ScrollableUserDetailsViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            PagedResponse<List<UserDetails>> searchResponse = null;
            try
            {
                searchResponse = await VMService.DataService.SSSharedAPI.GetUserDetailsPaged(new GetUserDetailsPagedRequest
                {
                    UserSearchRequest = _userRequest,
                    PageRequest = pageRequest
                },
                token);
            }
            catch (OperationCanceledException)
            {
            }

            if (searchResponse != null && searchResponse.Result != null && searchResponse.Result.Any())
            {
                // Each user is wrapped first in UserDetailsViewModel and then in the scrollable
                // wrapper, and the result carries the service's total pages, total records, page
                // size and page number.
                return new ScrollResult<List<ScrollableUserDetailsViewModel>>(searchResponse.Result.Select(x => new ScrollableUserDetailsViewModel(new UserDetailsViewModel(x, NavigationContext), NavigationContext)).ToList(), searchResponse.TotalPages, searchResponse.TotalRecords, searchResponse.PageSize, searchResponse.PageNumber);
            }

            return ScrollResult<List<ScrollableUserDetailsViewModel>>.EmptyResult();
        }

        public override void SelectedItemsChanged(ObservableCollection<ScrollableUserDetailsViewModel> selectedItems)
        {
            OnSelectedItemsChanged?.Invoke();
            base.SelectedItemsChanged(selectedItems);
        }

        /// <summary>
        /// The callbacks are cleared so that the owner's delegates are no longer invoked by this
        /// instance.
        /// </summary>
        public override void Cleanup()
        {
            if (_userRequest != null)
            {
                _userRequest = null;
            }

            TransferItemsAction = null;
            OnSelectedItemsChanged = null;

            base.Cleanup();
        }
    }
}
