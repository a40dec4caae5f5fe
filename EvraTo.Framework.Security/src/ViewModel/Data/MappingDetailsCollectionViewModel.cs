/*
 * Holds the mapped side of a mapping screen and takes items from MapSelectedItems or from drag and
 * drop. Mapping adds each MappingDetailsViewModel whose Identifier is not yet present and then
 * notifies the owner through TransferMapping.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Security.ViewModel.EntityWrapper;

namespace EvraTo.Framework.Security.ViewModel.Data
{
    public class MappingDetailsCollectionViewModel : SpecialisedObservableCollection<MappingDetailsViewModel>, IDropTarget
    {
        /// <summary>
        /// Receives the whole selection after mapping, including items that were already present
        /// and so not added.
        /// </summary>
        public Action<IEnumerable> TransferMapping;
        /// <summary>
        /// Optional gate on mapping; when it is unset, every mapping request proceeds.
        /// </summary>
        public Func<IEnumerable, bool> CheckCanUnMap;

        public MappingDetailsCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        public void MapSelectedItems(IEnumerable selectedItems)
        {
            if (CheckCanUnMap == null || CheckCanUnMap != null && CheckCanUnMap(selectedItems))
            {
                List<MappingDetailsViewModel> details = selectedItems.OfType<MappingDetailsViewModel>().ToList();
                foreach (MappingDetailsViewModel role in details)
                {
                    // Duplicates are detected by Identifier, not by reference, so a different
                    // wrapper for an already mapped entry is skipped.
                    bool recordFound = Items.Any(x => x.Identifier == role.Identifier);
                    if (!recordFound)
                    {
                        // Newly mapped entries never arrive as primary.
                        role.IsPrimary = false;
                        Add(role);
                    }
                }

                TransferMapping?.Invoke(selectedItems);
                AddIsDirty();
                OnSelectedItemsChanged?.Invoke();
            }
        }


        public void UnMapSelectedItems(IEnumerable selectedItems)
        {
            List<MappingDetailsViewModel> details = selectedItems.OfType<MappingDetailsViewModel>().ToList();
            RemoveRange(details);
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // Only dragged items that are MappingDetailsViewModel instances get past the OfType
            // filter, though the gate and TransferMapping see the raw drag data.
            MapSelectedItems(data);
        }

        public override void Cleanup()
        {
            CheckCanUnMap = null;
            TransferMapping = null;
            base.Cleanup();
        }
    }
}
