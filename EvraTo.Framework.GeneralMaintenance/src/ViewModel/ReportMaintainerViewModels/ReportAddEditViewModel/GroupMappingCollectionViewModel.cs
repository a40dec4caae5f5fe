using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.ReportAddEditViewModel
{
    /// <summary>
    /// Collection Class for Group mapping List.
    /// </summary>
    public class GroupMappingCollectionViewModel : SpecialisedObservableCollection<LookupViewModel>, IDropTarget
    {
        #region Properties

        /// <summary>
        /// ACtion to pass the list of records that are currently moved to Mapped collections.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;
        #endregion Properties

        #region Constructor
        /// <summary>
        /// Holds the mapped groups and receives items dropped on it.
        /// </summary>
        public GroupMappingCollectionViewModel(INavigationContext context) : base(context)
        {
        }
        #endregion Constructor

        #region Public Methods

        /// <summary>
        /// Performs Task of adding items to Mapped Section.
        /// </summary>
        public void MapItems(IEnumerable selectedItems)
        {
            // Items that are not LookupViewModel are skipped here.
            var items = selectedItems.OfType<LookupViewModel>().ToList();
            foreach (var item in items)
            {
                // Items are matched by Identifier, not by reference, so dropping the same group
                // twice adds it only once.
                var exists = this.Items.Any(x => x.Identifier == item.Identifier);
                if (!exists)
                {
                    // Only newly added items are marked dirty, so items that were already mapped
                    // keep their state.
                    item.AddIsDirty();
                    this.Add(item);
                }
            }

            if (TransferItemsAction != null)
            {
                // Gets the full input, duplicates included, so the source list can drop them.
                TransferItemsAction(selectedItems);
            }
            AddIsDirty();
            if (OnSelectedItemsChanged != null) OnSelectedItemsChanged();
        }

        /// <summary>
        /// Performs Task of removing items from Mapped Section.
        /// </summary>
        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            var items = selectedItems.OfType<LookupViewModel>().ToList();
            RemoveRange(items);
        }

        public override void AddRange(IEnumerable<LookupViewModel> list)
        {
            base.AddRange(list);
        }

        /// <summary>
        /// Defines that the collection can recieve data.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Accepts every drop; MapItems filters the types and removes duplicates.
            return true;
        }

        /// <summary>
        /// Performs Dropping operation for the dragged items on the collection.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            // Forwards the drag data as it came in; only LookupViewModel entries are mapped.
            MapItems(data);
        }
        #endregion Public Methods

        public override void Cleanup()
        {
            TransferItemsAction = null;
            foreach (LookupViewModel item in Items)
            {
                item.ClearIsDirty();
            }
            base.Cleanup();
        }

        /// <summary>
        /// Clears the dirty flags first so items removed from the list do not leave changes
        /// flagged.
        /// </summary>
        public void ResetItems()
        {
            foreach (LookupViewModel item in Items)
            {
                item.ClearIsDirty();
            }
            CleanupItems();
            ClearItems();
        }
    }
}
