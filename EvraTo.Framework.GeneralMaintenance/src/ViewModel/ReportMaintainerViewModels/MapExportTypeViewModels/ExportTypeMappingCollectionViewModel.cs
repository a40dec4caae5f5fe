/*
 * Collects export-type file view models that arrive by drag and drop or by a direct call. Adding
 * items raises TransferMapping with the caller's input so a paired collection can take them out,
 * marks this collection dirty and signals a selection change. Removal only takes the items out.
 * Cleanup drops the TransferMapping link before base cleanup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels.MapExportTypeViewModels
{
    public class ExportTypeMappingCollectionViewModel : SpecialisedObservableCollection<ReportExportTypeFilesViewModel>, IDropTarget
    {
        #region Fields

        /// <summary>
        /// Public delegate field: callers assign or combine handlers, and Cleanup sets it to null.
        /// </summary>
        public Action<IEnumerable> TransferMapping;
        #endregion Fields


        #region Constructors

        public ExportTypeMappingCollectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        #endregion Constructors

        #region Methods

        public void MapSelectedItems(IEnumerable selectedItems)
        {
            List<ReportExportTypeFilesViewModel> items = selectedItems.OfType<ReportExportTypeFilesViewModel>().ToList();
            AddRange(items);
            // The handler gets the unfiltered input, so it also sees items of other types.
            if (TransferMapping != null)
                TransferMapping(selectedItems);
            AddIsDirty();

            if (OnSelectedItemsChanged != null)
                OnSelectedItemsChanged();
        }

        public void UnmapSelectedItems(IEnumerable selectedItems)
        {
            List<ReportExportTypeFilesViewModel> items = selectedItems.OfType<ReportExportTypeFilesViewModel>().ToList();
            RemoveRange(items);
        }

        #region IDropTarget

        public bool CanDrop(IEnumerable<IDragData> data)
        {
            return true;
        }
        public void Drop(IEnumerable<IDragData> data)
        {
            // Dragged items that are not also ReportExportTypeFilesViewModel instances are skipped
            // by the type filter in MapSelectedItems, which is why CanDrop can accept everything.
            MapSelectedItems(data);
        }

        #endregion IDropTarget

        public override void Cleanup()
        {
            TransferMapping = null;
            base.Cleanup();
        }

        #endregion Methods
    }
}
