/*
 * Holds general parameter values mapped into a list and accepts more by drag and drop. Dropping
 * and explicit mapping both pass through the owner's CheckCanUnMap gate when one is set. Accepted
 * items are added unless an item with the same ValueId is already present. After that, the owner's
 * TransferMapping callback runs and the list is marked dirty.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.Reports.Data
{
    public partial class GeneralParameterValueMappingCollectionViewModel : SpecialisedObservableCollection<GeneralParameterValueResponseViewModel>, IDropTarget
    {
        public System.Action<IEnumerable> TransferMapping;
        public System.Func<IEnumerable, bool> CheckCanUnMap;

        /// <summary>
        /// Dragged items can be dropped when the owner allows them to be mapped.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return CheckCanUnMap == null || CheckCanUnMap(data);
        }

        /// <summary>
        /// Dropped items are mapped into the list.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            MapSelectedItems(data);
        }

        public void MapSelectedItems(IEnumerable selectedItems)
        {
            // With no gate set, every selection is accepted.
            if (CheckCanUnMap == null || CheckCanUnMap != null && CheckCanUnMap(selectedItems))
            {
                // Entries of other types are skipped here, though TransferMapping still receives
                // the whole selection.
                var parameters = selectedItems.OfType<GeneralParameterValueResponseViewModel>().ToList();

                foreach (var parameter in parameters)
                {
                    var itemExists = Items.Any(x => x.ValueId == parameter.ValueId);

                    if (itemExists == false)
                    {
                        Add(parameter);
                    }
                }

                TransferMapping?.Invoke(selectedItems);

                AddIsDirty();

                OnSelectedItemsChanged?.Invoke();
            }
        }
    }
}
