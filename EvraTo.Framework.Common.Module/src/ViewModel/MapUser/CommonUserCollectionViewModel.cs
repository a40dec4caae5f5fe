/*
 * A scroll-loaded list of users, used both for search results and for mapped users. The base class
 * asks GetItems for each page, and GetItems queries the service with the request stored by
 * SetRequest, so SetRequest should be called before a refresh. Users are added by selection or by
 * drag and drop through MapSelectedItems, which skips duplicates by Identifier, passes the
 * selection on to TransferMapping, marks the context dirty and notifies the owner.
 * UnMapSelectedItems removes users and only notifies the owner.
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
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.MapUser
{
    public partial class CommonUserCollectionViewModel : BaseScrollCollection<UserDetailsViewModel>, IDropTarget
    {
        /// <summary>
        /// When set, this is called with the original selection after MapSelectedItems adds users.
        /// </summary>
        public Action<IEnumerable> TransferMapping;
        /// <summary>
        /// A hook for the owner to re-evaluate its commands. The map dialog sets it to its
        /// RaiseCommandChanges.
        /// </summary>
        public Action RaiseExternalCommandChange;

        public CommonUserCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
        {
            // Paging is on by default. The dialog's mapped list turns it off because it is filled
            // locally.
            base.AutoPage = true;
            _removedUsers = new List<string>();
        }

        private UserSearchRequest _userRequest;
        private List<string> _removedUsers;

        protected override async Task<ScrollResult<List<UserDetailsViewModel>>> GetItems(PagedRequest pageRequest, CancellationToken token)
        {
            // Each call sends the current search together with the page details chosen by the base
            // class.
            PagedResponse<List<UserDetails>> data =
                    await VMService.DataService.SSSharedAPI.GetUserDetailsPaged(new GetUserDetailsPagedRequest()
                    {
                        UserSearchRequest = _userRequest,
                        PageRequest = pageRequest
                    }, token);
            // A null response, a null result or an empty page all produce EmptyResult.
            if (data != null && data.Result != null && data.Result.Any())
            {
                List<UserDetailsViewModel> vms = data.Result.Select((x) => new UserDetailsViewModel(x,
                                                                        NavigationContext, false)).ToList();
                // The response's total pages, total records, page size and page number are passed
                // back to the base class for further paging.
                return new ScrollResult<List<UserDetailsViewModel>>(vms, data.TotalPages, data.TotalRecords, data.PageSize, data.PageNumber);
            }
            return ScrollResult<List<UserDetailsViewModel>>.EmptyResult();            
        }

        /// <summary>
        /// Sets the search the next page requests are made with.
        /// </summary>
        public void SetRequest(UserSearchRequest request)
        {
            _userRequest = request;
        }

        public void UnMapSelectedItems(IEnumerable selectedItems)
        {
            // Items that are not users are ignored. Unmapping does not mark the context dirty.
            List<UserDetailsViewModel> itemsToRemoved = selectedItems.OfType<UserDetailsViewModel>().ToList();
            RemoveRange(itemsToRemoved);
            RaiseExternalCommandChange?.Invoke();
        }

        public void MapSelectedItems(IEnumerable selectedItems)
        {
            if (selectedItems != null)
            {
                List<UserDetailsViewModel> itemsToAdd = selectedItems.OfType<UserDetailsViewModel>().ToList();

                foreach (UserDetailsViewModel service in itemsToAdd)
                {
                    // A user whose Identifier is already in the list is not added again.
                    // TransferMapping still receives the full selection, and the context is marked
                    // dirty even when nothing was added.
                    bool exists = Items.Any((x) => x.Identifier == service.Identifier);
                    if (!exists)
                    {
                        this.Add(service);
                    }
                }

                TransferMapping?.Invoke(selectedItems);

                AddIsDirty();

                RaiseExternalCommandChange?.Invoke();
            }
        }

        /// <summary>
        /// Users can be dropped here when the dragged items hold at least one user.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // A null sequence, or one with no UserDetailsViewModel in it, refuses the drop.
            return data != null && data.OfType<UserDetailsViewModel>().Any();
        }

        /// <summary>
        /// Maps the dropped users the way MapSelectedItems maps a selection.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            // The drag data is passed unchanged, and MapSelectedItems keeps only the
            // UserDetailsViewModel items.
            MapSelectedItems(data);
        }

        public override void Cleanup()
        {
            // The request and the owner hook are released before the base class cleans up.
            if (_userRequest != null)
            {
                _userRequest = null;
            }
            RaiseExternalCommandChange = null;
            base.Cleanup();
        }
    }
}
