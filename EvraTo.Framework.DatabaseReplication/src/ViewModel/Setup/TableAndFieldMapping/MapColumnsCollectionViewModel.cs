/*
 * Holds one side of a two-list column mapping. MapItems, reached from a command or a drop, appends
 * each FieldDetailsViewModel whose FieldName is not already in the list. It then hands the whole
 * selection to TransferItemsAction so the opposite list can remove those items. Finally it marks
 * itself dirty and raises OnSelectedItemsChanged so the owner re-evaluates its commands.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DatabaseReplication.ViewModel.Setup.TableAndFieldMapping
{
    public class MapColumnsCollectionViewModel : SpecialisedObservableCollection<FieldDetailsViewModel>,
IDropTarget
    {

        /// <summary>
        /// The owner sets this to the opposite list's UnMapselectedItems. It receives the selection
        /// exactly as passed to MapItems, including items skipped as duplicates.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;

        public MapColumnsCollectionViewModel(INavigationContext context) : base(context)
        {

        }

        public void MapItems(IEnumerable selectedItems)
        {
            List<FieldDetailsViewModel> enumerableItems = selectedItems.OfType<FieldDetailsViewModel>().ToList();

            foreach (FieldDetailsViewModel item in enumerableItems)
            {
                // Fields are matched by FieldName, not by reference, so a second "Amount" field is
                // skipped even if it is a different object.
                bool isExist = Items.Any(x => x.FieldName == item.FieldName);

                if (!isExist)
                {
                    Add(item);
                }
            }
            if (TransferItemsAction != null)
            {
                TransferItemsAction(selectedItems);
            }
            // The list is marked dirty even when every item was a duplicate and nothing was added.
            AddIsDirty();

            if (OnSelectedItemsChanged != null)
                OnSelectedItemsChanged();
        }

        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            List<FieldDetailsViewModel> enumerableItems = selectedItems.OfType<FieldDetailsViewModel>().ToList();

            RemoveRange(enumerableItems);
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            // The drag data goes through unchanged; OfType in MapItems keeps only entries that are
            // FieldDetailsViewModel.
            MapItems(data);
        }

        public override void Cleanup()
        {
            TransferItemsAction = null;
            base.Cleanup();
        }
    }
}
