/*
 * Holds the users mapped to a role as a paged, auto-paging scroll collection that is also a drop
 * target. GetItems loads pages from the purchasing data service for the role id given through
 * SetParameter. If no role id is set, or the reply is empty or cancelled, it returns an empty
 * result. MapItems adds users, marks the list dirty and then fires TransferItemsAction so that the
 * source list can remove them. UnMapselectedItems removes the given users.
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
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.MappingUser
{
    public class TOMUsersMappedCollectionViewModel : BaseScrollCollection<UserDetailsViewModel>, IDropTarget
    {
        /// <summary>
        /// Called with the original selection after mapping. The owner sets it to the other list's
        /// UnMapselectedItems, and Cleanup clears it.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;
        private string _roleId;

        public TOMUsersMappedCollectionViewModel(INavigationContext navigationContext)
            : base(navigationContext, false)
        {
            AutoPage = true;
        }
        /// <summary>
        /// Entries that are not UserDetailsViewModel are ignored before RemoveRange.
        /// </summary>
        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            List<UserDetailsViewModel> items = selectedItems.OfType<UserDetailsViewModel>().ToList();
            RemoveRange(items);
        }

        public void MapItems(IEnumerable selectedItems)
        {
            List<UserDetailsViewModel> items = selectedItems.OfType<UserDetailsViewModel>().ToList();

            foreach (var item in items)
            {
                // Matches on Entity.Identifier rather than on the reference, so a second view
                // model for user "U1" is skipped when "U1" is already listed.
                var contains = Items.Any(x => x.Entity.Identifier == item.Entity.Identifier);
                if (!contains)
                {
                    Add(item);
                }
            }

            // The list is marked dirty even when every user was already present.
            AddIsDirty();

            if (TransferItemsAction != null)
            {
                // Passes the unfiltered selection, so the receiving list does its own type
                // filtering.
                TransferItemsAction.Invoke(selectedItems);
            }
        }


        #region IDropTarget

        /// <summary>
        /// Any non-null drop is accepted, including an empty one.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return data != null;
        }

        /// <summary>
        /// Only elements that are UserDetailsViewModel are added, but the whole dropped sequence
        /// goes on to TransferItemsAction.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }

        #endregion

        /// <summary>
        /// A null value leaves the earlier role id in place.
        /// </summary>
        public void SetParameter(string parameter)
        {
            if (parameter != null)
            {
                _roleId = parameter;
            }
        }

        /// <summary>
        /// Wraps the paging request together with the role id. Each returned UserDetails becomes a
        /// UserDetailsViewModel, and the reply's page counts are passed through. A reply with zero
        /// TotalRecords gives an empty result.
        /// </summary>
        protected async override Task<ScrollResult<List<UserDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
        {
            List<UserDetailsViewModel> _userList = new List<UserDetailsViewModel>();
            PagedResponse<List<UserDetails>> response = null;

            if (_roleId != null)
            {
                AddIsBusy();
                try
                {
                    CorePagedRequest<GetMappedUserForTOMRoleRequest> corePagedRequest = new CorePagedRequest<GetMappedUserForTOMRoleRequest>(request,
                        new GetMappedUserForTOMRoleRequest
                        {
                            RoleId = _roleId
                        });

                    response = await VMService.DataService.PurchasingDataserviceAPI.GetMappedUserForTOMRole(corePagedRequest, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }
            }
            if (response != null && response.TotalRecords > 0)
            {
                _userList = response.Result.Select(x => new UserDetailsViewModel(x, NavigationContext)).ToList();

                return new ScrollResult<List<UserDetailsViewModel>>(_userList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }
            else
            {
                return ScrollResult<List<UserDetailsViewModel>>.EmptyResult();
            }
        }

        public override void Cleanup()
        {
            TransferItemsAction = null;
            base.Cleanup();
        }
    }
}
