using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Data
{
    /// <summary>
    /// A category list that can be both a drag source target and a mapping side; items dropped or
    /// mapped here are taken out of the paired list through TransferMapping.
    /// </summary>
    public class CategoryCollectionViewModel : SpecialisedObservableCollection<LookupViewModel>, IDropTarget
    {
        public Action<IEnumerable> TransferMapping;

        #region Constructor

        public CategoryCollectionViewModel(INavigationContext context)
            : base(context)
        {
        }

        #endregion

        #region Public Methods

        public void MapSelectedItems(IEnumerable selectedItems)
        {
            // Cast the selected items to the collection type that we handle
            var selectedMaps = selectedItems.OfType<LookupViewModel>().ToList();

            // Add all the selected parts to this collection
            AddRange(selectedMaps);

            // Let subscribers know that the selection has been transfered
            if (TransferMapping != null) { TransferMapping(selectedItems); }

            // We are dirty because we have added an item we weren't in before
            AddIsDirty();

            // Let subscribers know that the selected items has changed
            if (OnSelectedItemsChanged != null) { OnSelectedItemsChanged(); }
        }

        public void UnmapSelectedItems(IEnumerable selectedItems)
        {
            // Cast the selected items to the collection type that we handle
            var selectedMaps = selectedItems.OfType<LookupViewModel>().ToList();

            // Remove all the selected maps from this collection
            RemoveRange(selectedMaps);
        }

        #endregion

        #region IDropTarget Implementation

        /// <summary>
        /// Accepts every drop; the item type filtering happens in MapSelectedItems.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // transfer the selected items to the map collection
            MapSelectedItems(data);
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            TransferMapping = null;

            base.Cleanup();
        }

        #endregion
    }
}
