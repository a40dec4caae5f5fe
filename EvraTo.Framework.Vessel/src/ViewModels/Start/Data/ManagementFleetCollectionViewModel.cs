/*
 * Keeps a collection of VesselManageFleetDetailViewModel items and also accepts drag-and-drop.
 * Mapped or dropped items are matched by FltId: new ones are marked dirty and added, and existing
 * ones have FltDeleted cleared. After that come the transfer callback, the collection's own dirty
 * flag and OnSelectedItemsChanged, in that order. Unmapping removes items without those follow-up
 * steps, and Cleanup and ResetItems clear each item's dirty state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Data
{
    public class ManagementFleetCollectionViewModel : SpecialisedObservableCollection<VesselManageFleetDetailViewModel>, IDropTarget
    {
        public Action<IEnumerable> TransferItemsAction;

        public ManagementFleetCollectionViewModel(INavigationContext context) : base(context)
        {

        }

        public void MapItems(IEnumerable selectedItems)
        {
            // Entries of other types are skipped here, but they still reach TransferItemsAction,
            // which receives the unfiltered selectedItems.
            var items = selectedItems.OfType<VesselManageFleetDetailViewModel>().ToList();
            foreach (var item in items)
            {
                // Matching uses FltId only. If the selection holds two items with the same FltId,
                // the first is added and the second only clears FltDeleted on it.
                bool itemExists = Items.Any(x => x.FltId == item.FltId );
                if (!itemExists)
                {
                    item.AddIsDirty();
                    base.Add(item);
                }

                var _IsDeleted = Items.Any(x => x.FltId == item.FltId && x.FltDeleted );
                if(itemExists)
                {
                    // Select with a side effect, followed by ToList, forces the assignment on
                    // every match; without ToList the lazy query would never run.
                    Items.Where(x=>x.FltId == item.FltId).Select(y => y.FltDeleted = false).ToList();
                }
            }

            if(TransferItemsAction != null)
            {
                TransferItemsAction(selectedItems);
            }
            AddIsDirty();

            if (OnSelectedItemsChanged != null)
            {
                OnSelectedItemsChanged();
            }
        }

        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            var items = selectedItems.OfType<VesselManageFleetDetailViewModel>().ToList();

            // Removes the items without setting a dirty flag or invoking any callback.
            base.RemoveRange(items);
        }

        /// <summary>
        /// Forwards to the base unchanged; unlike MapItems it does no FltId check and marks nothing
        /// dirty.
        /// </summary>
        public override void AddRange(IEnumerable<VesselManageFleetDetailViewModel> list)
        {
            base.AddRange(list);
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Accepts every drop, and unsuitable entries are filtered later in MapItems.
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // An IDragData entry is added only if it is itself a VesselManageFleetDetailViewModel.
            MapItems(data);
        }
        public override void Cleanup()
        {
            TransferItemsAction = null;
            foreach (var vm in Items)
            {
                vm.ClearIsDirty();
            }
            base.Cleanup();
        }

        public void ResetItems()
        {
            foreach (var vm in Items)
            {
                vm.ClearIsDirty();
            }
            // Dirty state is cleared and the items are cleaned up while they are still in Items,
            // because ClearItems then empties the collection and no later loop could reach them.
            CleanupItems();
            ClearItems();

        }
    }
}
