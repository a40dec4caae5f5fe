/*
 * Holds the lookups mapped to a target and accepts new ones either through MapSelectedItems or by
 * drag and drop, where Drop forwards the dragged data to MapSelectedItems. Mapping adds only the
 * LookupViewModel items, passes the full unfiltered selection to TransferMapping if it is set,
 * marks the collection dirty, then raises OnSelectedItemsChanged. Unmapping only removes items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;


namespace EvraTo.Framework.GeneralMaintenance.ViewModel.Data
{
    public class MappingCollectionViewModel : SpecialisedObservableCollection<LookupViewModel>, IDropTarget
    {
        #region params

        /// <summary>
        /// Callback assigned by the owner; Cleanup sets it to null.
        /// </summary>
        public Action<IEnumerable> TransferMapping;

        #endregion

        #region constructor

        public MappingCollectionViewModel(INavigationContext context) : base(context)
        {

        }

        #endregion

        #region public methods

        public void MapSelectedItems(IEnumerable selectedItems)
        {
             // OfType skips any element that is not a LookupViewModel, but TransferMapping still
             // receives every element.
             List<LookupViewModel> lookups = selectedItems.OfType<LookupViewModel>().ToList();

            AddRange(lookups);

            if (TransferMapping != null)
                TransferMapping(selectedItems);

            base.AddIsDirty();

            if (OnSelectedItemsChanged != null)
                OnSelectedItemsChanged();
        }

        public void UnmapSelectedItems(IEnumerable selectedItems)
        {
            List<LookupViewModel> lookups = selectedItems.OfType<LookupViewModel>().ToList();

            RemoveRange(lookups);
        }

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            // Accepts every drop, whatever its content.
            return true;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            MapSelectedItems(data);
        }

        public override void Cleanup()
        {
            TransferMapping = null;
            
            base.Cleanup();
        }

        #endregion
    }
}
