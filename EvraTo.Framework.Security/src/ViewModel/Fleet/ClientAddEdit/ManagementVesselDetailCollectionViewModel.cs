/*
 * Holds vessel detail view models that arrive through drag and drop or direct calls to MapItems.
 * MapItems adds only entries whose VesselManagementId is not already present, marks each new one
 * dirty, then passes the whole selection to TransferItemsAction and raises OnSelectedItemsChanged.
 * Cleanup and ResetItems clear every item's dirty flag before handing off to base cleanup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Security.ViewModel.Fleet.ClientAddEdit
{
    /// <summary>
    /// Represents a specialized observable collection of ManagementVesselDetailViewModel objects.
    /// It also supports drag and drop operations.
    /// </summary>
    public class ManagementVesselDetailCollectionViewModel : SpecialisedObservableCollection<ManagementVesselDetailViewModel>, IDropTarget
    {
        /// <summary>
        /// Receives the full selection given to MapItems, including duplicates and non-vessel
        /// entries; Cleanup sets it to null.
        /// </summary>
        public Action<IEnumerable> TransferItemsAction;

        #region Constructor and Destructor

        /// <summary>
        /// Initializes a new instance of the ManagementVesselDetailCollectionViewModel class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public ManagementVesselDetailCollectionViewModel(INavigationContext context) 
            : base(context)
        {
        }

        public void MapItems(IEnumerable selectedItems)
        {
            List<ManagementVesselDetailViewModel> vessels = selectedItems.OfType<ManagementVesselDetailViewModel>().ToList();
            foreach (ManagementVesselDetailViewModel item in vessels)
            {
                // Items already contains entries added earlier in this loop, so if two selected
                // items share an id, only the first is added.
                bool exists = Items.Any(x => x.VesselManagementId == item.VesselManagementId);
                if (!exists)
                {
                    item.AddIsDirty();
                    Add(item);
                }
            }

            // Runs even when no item was added.
            if (TransferItemsAction != null)
            {
                TransferItemsAction(selectedItems);
            }

            AddIsDirty();
            OnSelectedItemsChanged?.Invoke();
        }
        
        
        public void UnMapselectedItems(IEnumerable selectedItems)
        {
            // Removes the items without marking anything dirty and without calling
            // TransferItemsAction.
            List<ManagementVesselDetailViewModel> vessels = selectedItems.OfType<ManagementVesselDetailViewModel>().ToList();
            this.RemoveRange(vessels);
        }


        public override void AddRange(IEnumerable<ManagementVesselDetailViewModel> list)
        {
            base.AddRange(list);
        }
        
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }

        /// <summary>
        /// CanDrop accepts every payload, so entries that are not vessel view models are only
        /// filtered out by OfType in MapItems.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            this.MapItems(data);
        }

        public override void Cleanup()
        {
            this.TransferItemsAction = null;
            foreach (ManagementVesselDetailViewModel itm in Items)
            {
                itm.ClearIsDirty();
            }
            base.Cleanup();
        }

        /// <summary>
        /// Empties the collection but keeps TransferItemsAction, unlike Cleanup.
        /// </summary>
        public void ResetItems()
        {
            foreach (ManagementVesselDetailViewModel itm in Items)
            {
                itm.ClearIsDirty();
            }
            base.CleanupItems();
            ClearItems();
        }

        #endregion
    }
}
