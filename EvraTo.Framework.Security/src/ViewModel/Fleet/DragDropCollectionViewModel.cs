/*
 * Keeps a list of lookup items that are mapped by selection or by drag and drop. MapItems adds
 * each incoming LookupViewModel whose Identifier is not already listed and marks it and the list
 * dirty. It then calls the transfer callback and the selection listeners. Drop goes through
 * MapItems, UnMapselectedItems removes items, and Cleanup and ResetItems clear the item dirty
 * flags.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Fleet
{
    public class DragDropCollectionViewModel : SpecialisedObservableCollection<LookupViewModel>, IDropTarget 
    {
        #region Action

        /// <summary>
        /// Receives the whole input given to MapItems, including entries that are not lookups or
        /// are already listed; Cleanup sets it to null.
        /// </summary>
        public System.Action<IEnumerable> TransferItemsAction;

        #endregion

        #region Constructor

        public DragDropCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        #endregion

        public void MapItems(IEnumerable selectedItems)
        {
            var items = selectedItems.OfType<LookupViewModel>().ToList();
            foreach (var item in items)
            {
                // An item whose Identifier is already listed is skipped and is not marked dirty.
                bool exists = Items.Any(x => x.Identifier == item.Identifier);

                if (!exists)
                {
                    item.AddIsDirty();
                    Add(item);
                }
            }

            // Runs even when nothing was added.
            TransferItemsAction?.Invoke(selectedItems);

            AddIsDirty();

            OnSelectedItemsChanged?.Invoke();
        }

        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            var items = selectedItems.OfType<LookupViewModel>().ToList();
            RemoveRange(items);
        }

        public override void AddRange(IEnumerable<LookupViewModel> list)
        {
            base.AddRange(list);
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            MapItems(data);
        }

        public override void Cleanup()
        {
            TransferItemsAction = null;

            foreach (var item in Items)
            {
                item.ClearIsDirty();
            }

            base.Cleanup();
        }

        public void ResetItems()
        {
            foreach (var item in Items)
            {
                item.ClearIsDirty();
            }

            // Dirty flags are cleared first, while Items still holds the entries.
            CleanupItems();

            ClearItems();
        }
    }
}
