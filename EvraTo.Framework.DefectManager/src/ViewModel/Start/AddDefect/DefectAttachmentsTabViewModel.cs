/*
 * Backs an attachments tab that wraps a document collection supplied by its caller, with a
 * view-mode flag and a command that deletes the collection's selected document. The tab keeps the
 * collection, can clear the dirty flags on it and on each of its documents, and on cleanup cleans
 * the collection up and drops it, after which ClearAllIsDirty does nothing.
 */
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using System.Windows.Threading;

namespace EvraTo.Framework.DefectManager.ViewModel.Start.AddDefect
{
    public class DefectAttachmentsTabViewModel : TabItemViewModel
    {
        private DocumentDetailCollectionViewModel _items;
        private bool _isViewMode;
        private RelayCommand _removeAttachmentCommand;

        #region Props

        public DocumentDetailCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public bool IsViewMode
        {
            get
            {
                return _isViewMode;
            }

            set
            {
                Set(() => IsViewMode, ref _isViewMode, value);
            }
        }

        public RelayCommand RemoveAttachmentCommand
        {
            get
            {
                // The command is built on first access and the same instance is returned
                // afterwards.
                return _removeAttachmentCommand ?? (_removeAttachmentCommand = new RelayCommand(RemoveAttachment, CanRemoveAttachment));
            }
        }

        #endregion

        private bool CanRemoveAttachment()
        {
            return true;
        }

        #region Command

        private void RemoveAttachment()
        {
            // Deletion goes through the collection's own Delete, passing whichever item is
            // currently selected in that collection.
            Items.Delete(Items.SelectedItem);
        }

        #endregion

        #region Constructor

        public DefectAttachmentsTabViewModel(INavigationContext context, string vesselId, string defectWorkOrderId, DocumentDetailCollectionViewModel documents, System.Action onChanged, bool isViewMode, bool isSelected = false) : base(context, "ATTACHMENTS", true, isSelected)
        {
            // The collection is stored as passed, so changes made through this tab are visible to
            // other holders of the same instance.
            Items = documents;
            IsViewMode = isViewMode;
        }

        /// <summary>
        /// Parameterless constructor for designers; outside design mode Items stays null and
        /// IsViewMode false.
        /// </summary>
        public DefectAttachmentsTabViewModel() : base(NavigationContext.DesignContext(), "ATTACHMENTS", true, false)
        {
            if (IsInDesignMode)
            {
                IsViewMode = true;
                Items = new DocumentDetailCollectionViewModel();
            }
        }

        #endregion

        #region IsDirty

        public void ClearAllIsDirty()
        {
            if (Items != null)
            {
                Items.ClearIsDirty();
                // ToList takes a snapshot of the documents before each one's flag is cleared; the
                // Any check skips this for an empty collection.
                if (Items.Any())
                {
                    Items.ToList().ForEach(x => x.ClearIsDirty());
                }
            }
        }

        public override void Cleanup()
        {
            if (Items != null)
            {
                Items.Cleanup();
                // Clearing Items through Set raises a property change before the base cleanup
                // runs.
                Items = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
