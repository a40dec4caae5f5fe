/*
 * Holds the role view models for one category and acts as a drag-and-drop target. SetParameter
 * stores the category id, and then GetMappedRolesAsync or GetAvailableRolesAsync appends the
 * fetched roles to the collection. Dropped or passed-in roles come in through MapItems, which
 * skips role names already present and reports the transfer through TransferItemsAction.
 * UnMapselectedItems removes roles again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.ProcurementTOM.ViewModel.CategoryMaintainer
{
    public class DragDropRoleCollectionViewModel : SpecialisedObservableCollection<PTOMRoleDetailViewModel>, IDropTarget
    {
        /// <summary>
        /// Callback that MapItems invokes with the full incoming selection. Cleanup sets it to null
        /// so later calls no longer reach it.
        /// </summary>
        public System.Action<IEnumerable> TransferItemsAction;
       private string _categoryId { get; set; }
        /// <summary>
        /// Every drop is accepted here. Items that are not PTOMRoleDetailViewModel instances are
        /// discarded later, in MapItems.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }

        public DragDropRoleCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        public void SetParameter(string parameter)
        {
          
            // Must be set before either fetch method runs, since both pass it straight to the data
            // service.
            _categoryId = parameter;
        }

        public async Task GetMappedRolesAsync()
        {
            List<PTOMRoleDetail> data = null;
            AddIsBusy();
            try
            {
                // Cancellation is swallowed and leaves data null, so nothing is added. Results are
                // appended without clearing, so calling this twice lists the roles twice.
                data = await VMService.DataService.PurchasingDataserviceAPI.GetMappedTOMRoleForCategory(_categoryId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (data != null && data.Any())
            {
                AddRange(data.Select(x => new PTOMRoleDetailViewModel(x, NavigationContext, false)).ToList());
            }
        }

        public async Task GetAvailableRolesAsync()
        {
            List<PTOMRoleDetail> data = null;
            AddIsBusy();
            try
            {
                data = await VMService.DataService.PurchasingDataserviceAPI.GetAvailableTOMRoleForCategory(_categoryId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                RemoveIsBusy();
            }
            if (data != null && data.Any())
            {
                AddRange(data.Select(x => new PTOMRoleDetailViewModel(x, NavigationContext, false)).ToList());
            }
        }

        public void MapItems(IEnumerable  selectedRoles)
        {
            var roleList = selectedRoles.OfType<PTOMRoleDetailViewModel>().ToList();
          
            
            // The collection is marked dirty even when the list is empty or every role is a
            // duplicate.
            AddIsDirty();
            foreach (var item in roleList)
            {

                // Duplicates are judged by RoleName only, so dropping a role whose name already
                // exists adds nothing.
                bool isPresent = Items.Any(x=> x.RoleName == item.RoleName);
                if (!isPresent)
                {
                    item.AddIsDirty();
                    Add(item);
                }
                // Runs once per role in roleList, each time with the whole original selection,
                // whether or not that role was added. With no matching roles it never runs.
                TransferItemsAction?.Invoke(selectedRoles);
            }
        }

        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            var roleList = selectedItems.OfType<PTOMRoleDetailViewModel>().ToList();
            RemoveRange(roleList);
        }

        public override void Refresh()
        {
            base.Refresh();
        }

        public override void Cleanup()
        {
            TransferItemsAction = null;
            base.Cleanup();
        }
    }
}
