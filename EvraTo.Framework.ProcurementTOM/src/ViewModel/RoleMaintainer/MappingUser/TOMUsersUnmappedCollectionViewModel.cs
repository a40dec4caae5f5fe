/*
 * Keeps a paged, scrolling list of users who can still be added to a role, fetched from the
 * purchasing data service with the role id from SetParameter. Users dropped or mapped into it are
 * added by MapItems, which then fires TransferItemsAction so the paired list can remove them.
 * UnMapselectedItems removes users from this list. Without a role id, every page request returns
 * an empty result.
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
using MessageType = EvraTo.Framework.Common.Model.MessageType;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.RoleMaintainer.MappingUser;

public class TOMUsersUnmappedCollectionViewModel : BaseScrollCollection<UserDetailsViewModel>, IDropTarget
{
    /// <summary>
    /// Called after MapItems with the whole incoming selection; cleared in Cleanup.
    /// </summary>
    public Action<IEnumerable> TransferItemsAction;
    /// <summary>
    /// Holds only the users built by the most recent GetItems call; Cleanup cleans these up.
    /// </summary>
    private List<UserDetailsViewModel> _userList;
    string _roleId;

    /// <inheritdoc />
    public TOMUsersUnmappedCollectionViewModel(INavigationContext navigationContext) : base(navigationContext, false)
    {
        AutoPage = true;
    }

    /// <summary>
    /// unmap the selected items
    /// </summary>
    /// <param name="selectedItems"></param>
    public void UnMapselectedItems(IEnumerable selectedItems)
    {
        var selectedItemsToList = selectedItems.OfType<UserDetailsViewModel>().ToList();
        RemoveRange(selectedItemsToList);
    }

    /// <summary>
    /// Map the items
    /// </summary>
    /// <param name="selectedItems"></param>
    public void MapItems(IEnumerable selectedItems)
    {
        var selectedItemsToList = selectedItems.OfType<UserDetailsViewModel>().ToList();
        foreach (var item in selectedItemsToList)
        {
            // Users are matched by Entity.Identifier, so a user already listed is skipped even if
            // it arrives as a different view model object.
            bool exists = Items.Any(x => x.Entity.Identifier == item.Entity.Identifier);
            if (!exists)
            {
                Add(item);
            }
        }
        // The list is marked dirty even if nothing was added.
        AddIsDirty();
        TransferItemsAction?.Invoke(selectedItems);
    }

    public void SetParameter(string parameter)
    {
        // A null id is ignored, so an earlier role id stays in effect.
        if (parameter != null)
        {
            _roleId = parameter;
        }
    }
    /// <summary>
    /// Check for drop
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool CanDrop(IEnumerable<IDragData> data)
    {
        // Any non-null drag set is accepted; MapItems keeps only entries that are user view
        // models.
        return data != null;
    }
    /// <summary>
    /// Drop the selected items
    /// </summary>
    /// <param name="data"></param>
    public void Drop(IEnumerable<IDragData> data)
    {
        MapItems(data);
    }

    protected override async Task<ScrollResult<List<UserDetailsViewModel>>> GetItems(PagedRequest request, CancellationToken token)
    {
        // Reset at the start of every page request, so it never holds an older page's users.
        _userList = null;
        PagedResponse<List<UserDetails>> response = null;
        if (_roleId != null)
        {
            AddIsBusy();
            try
            {
                // Create a request to get the users available for the role
                var getUnmappedCrewToRoleRequest = new CorePagedRequest<GetAvailableUserForTOMRoleRequest>(request,
                    new GetAvailableUserForTOMRoleRequest
                    {
                       RoleId = _roleId
                    });
                // A cancelled request leaves response null, which falls through to the empty
                // result.
                response = await VMService.DataService.PurchasingDataserviceAPI.GetAvailableUserForTOMRole(getUnmappedCrewToRoleRequest, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

        }
        // A response with zero total records is treated the same as no response.
        if (response != null && response.TotalRecords > 0)
        {
            _userList = response.Result.Select(x => new UserDetailsViewModel(x, NavigationContext))
                .ToList();
            
            return new ScrollResult<List<UserDetailsViewModel>>(_userList, 1, _userList.Count,
                65, 1);
        }

        return ScrollResult<List<UserDetailsViewModel>>.EmptyResult();
    }

    public override void Cleanup()
    {
        TransferItemsAction = null;
        if (_userList != null)
        {
            // Each user from the latest page is cleaned up before the list is released.
            _userList.ForEach(x => x.Cleanup());
            _userList.Clear();
            _userList = null;
        }
        base.Cleanup();
    }
}
