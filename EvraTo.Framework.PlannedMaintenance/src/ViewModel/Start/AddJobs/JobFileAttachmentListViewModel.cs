/*
 * Shows a job's attachments as an editable list of DocumentViewModel items, and lets the user add
 * and remove them. Existing CloudDocumentEntity records are wrapped in the background, after the
 * transfer-to-office status has been fetched in vessel view. Files picked in a dialog or dropped
 * on the list are not added directly: they are passed to a planned-maintenance navigation along
 * with the parent id, the limit and the current count. Documents then enter the list through the
 * messenger under a key built from the parent id. The count of non-deleted items decides whether
 * more may be added, and owners are told of changes through three Action callbacks.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public class JobFileAttachmentListViewModel : BaseEditableCollection<DocumentViewModel>, IDropTarget
    {
        /// <summary>
        /// Callbacks set by the owner; each is invoked only when non-null, and Cleanup clears
        /// OnDocumentCollectionChanged and OnItemsAdded.
        /// </summary>
        public Action OnDocumentCollectionChanged;
        public Action OnItemSelectionChanged;
        public Action OnItemsAdded;

        string _parentId;

        int? _maxFileAddCount;
        string _fileFilter;
        string _fileTitle;
        /// <summary>
        /// Number of items not flagged IsDeleted, kept current by CountAttachments; it is compared
        /// with MaxFileAddCount and passed on to the add-files navigation.
        /// </summary>
        int _attachmentsCount;

        /// <summary>
        /// Holds the same collection object the caller passed in; Cleanup empties it.
        /// </summary>
        EntityCollection<CloudDocumentEntity> _documents;

        RelayCommand _addAttachmentCommand;
        RelayCommand _viewFileCommand;

        public int? MaxFileAddCount
        {
            get => _maxFileAddCount;
            set
            {
                // Set returns true only when the value really changed, so the command is
                // re-queried only then; the null check avoids creating the command just to notify
                // it.
                if (Set(() => MaxFileAddCount, ref _maxFileAddCount, value) && _addAttachmentCommand != null)
                {
                    _addAttachmentCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public string FileFilter
        {
            get => _fileFilter;
            set => Set(() => FileFilter, ref _fileFilter, value);
        }

        public string FileTitle
        {
            get => _fileTitle;
            set => Set(() => FileTitle, ref _fileTitle, value);
        }

        public int AttachmentsCount
        {
            get => _attachmentsCount;
            set => Set(() => AttachmentsCount, ref _attachmentsCount, value);
        }

        public JobFileAttachmentListViewModel(INavigationContext context,
                                              EntityCollection<CloudDocumentEntity> documents,
                                              bool isInEdit,
                                              string parentId,
                                              DocumentCategory category = DocumentCategory.MaintenanceJobs)
            : base(context)
        {
            _parentId = parentId;
            // The token is parentId plus "AddDocument", so lists with different parent ids do not
            // receive each other's documents; Cleanup unregisters with the same token.
            Messenger.Default.Register<EntityChangedMessage<DocumentViewModel>>(this, parentId + "AddDocument", AddDocument);
            _documents = documents;
            if (documents != null && documents.Any())
            {
                // The load is started without being awaited, so the constructor returns before any
                // items exist; they appear once the status lookup completes.
                _ = GetAttachments(documents.ToList(), isInEdit, category);
            }
        }

        /// <summary>
        /// This overload registers no message handler, keeps no parent id or entity collection, and
        /// always creates the items in edit mode.
        /// </summary>
        public JobFileAttachmentListViewModel(INavigationContext context,
                                              List<CloudDocumentEntity> documents,
                                              DocumentCategory category)
             : base(context)
        {
            _ = GetAttachments(documents, true, category);
        }

        /// <summary>
        /// Both commands are created on first access; RaiseCommandChanges and the other notifiers
        /// skip a command until it exists.
        /// </summary>
        public RelayCommand AddAttachmentCommand => _addAttachmentCommand ?? (_addAttachmentCommand = new RelayCommand(AddAttachment, CanAddAttachment));
        public RelayCommand ViewFileCommand => _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));

        #region Public Methods

        protected override void RaiseCommandChanges()
        {
            if (_viewFileCommand != null)
            {
                ViewFileCommand.RaiseCanExecuteChanged();
            }

            if (_addAttachmentCommand != null)
            {
                _addAttachmentCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            base.OnCollectionChanged(eventArgs);
            // Every collection change recounts attachments, so the add limit and the add command
            // stay current.
            CountAttachments();

            if (_addAttachmentCommand != null)
            {
                _addAttachmentCommand.RaiseCanExecuteChanged();
            }
        }

        protected override bool ValidateItem(DocumentViewModel item, IDictionary<string, object> oldValues)
        {
            // A null item counts as valid; otherwise the item's own validation decides.
            return item == null || item.Validate();
        }

        /// <summary>
        /// Returns an already completed task, so a refresh does not reload the documents.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<DocumentViewModel>(null);
        }

        #endregion

        #region Private Methods

        void AddAttachment()
        {
            VMService.DialogService.OpenFileDialog(DocumentViewModel.GetDialogParameters(FileFilter), (b, result) =>
            {
                // b is the dialog's nullable result; only an explicit true with at least one file
                // name continues.
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    AddAttachments(result.FileNames);
                }
            });

            // These run right after OpenFileDialog returns, not from inside its callback.
            RaiseCommandChanges();
            RaiseDocumentCollectionChanged();
        }

        protected override void OnSelectedItemChanged()
        {
            OnItemSelectionChanged?.Invoke();
            base.OnSelectedItemChanged();
        }

        async Task GetAttachments(List<CloudDocumentEntity> documents, bool isInEdit, DocumentCategory category)
        {
            if (documents != null && documents.Any())
            {
                // Cancels any earlier pending lookup before starting a new one with a fresh token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = GetCurrentCancellationToken();
                int? status = await GetVesselAttachmentProfile(token);

                // The single status value is shared by every created item; it is null outside
                // vessel view or when the lookup was cancelled.
                AddRange(documents.Select(x => new DocumentViewModel(NavigationContext, x, x.EttFileName, category, isInEdit, status)).ToList());
            }
        }

        async Task<int?> GetVesselAttachmentProfile(CancellationToken token)
        {
            int? status = null;

            // The status is queried only in vessel view; otherwise null is returned without a
            // call.
            if (IsVesselView)
            {
                AddIsBusy();
                // Cancellation is swallowed and leaves status null, while other exceptions reach
                // the caller; the finally keeps the busy counter balanced either way.
                try
                {
                    status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            return status;
        }

        void RaiseDocumentCollectionChanged()
        {
            OnDocumentCollectionChanged?.Invoke();
        }

        void RaiseOnItemsAdded()
        {
            OnItemsAdded?.Invoke();
        }

        bool CanAddAttachment()
        {
            // True when there is no limit or the count is below it. Example: with MaxFileAddCount
            // 3, a count of 2 gives true and a count of 3 gives false, so the command stays
            // disabled until an item is deleted.
            return !MaxFileAddCount.HasValue || AttachmentsCount < MaxFileAddCount && MaxFileAddCount.HasValue;
        }

        void CountAttachments()
        {
            // Items flagged IsDeleted stay in the list but do not count towards the limit; a null
            // or empty Items gives 0.
            AttachmentsCount = Items != null && Items.Any()
                                ? Items.Count(x => !x.IsDeleted)
                                : 0;

            RaiseCommandChanges();
        }

        void AddDocument(EntityChangedMessage<DocumentViewModel> selectedDocument)
        {
            // Messages that carry no entity are ignored; each added item also triggers
            // OnItemsAdded.
            if (selectedDocument != null && selectedDocument.Entity != null)
            {
                Add(selectedDocument.Entity);
                RaiseOnItemsAdded();
            }
        }

        bool CanViewFile()
        {
            // Enabled only when an item is selected and that item reports it can be viewed;
            // ViewFile relies on this check having passed.
            return SelectedItem != null && SelectedItem.CanViewFile();
        }

        void ViewFile()
        {
            SelectedItem.ViewFile();
        }

        #endregion

        #region Drop Support
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            bool result = false;

            // Only file drags count and other drag data is ignored; with no files the drop is
            // refused.
            var fileDragData = data.OfType<FileDragData>().ToList();
            if (fileDragData.Any())
            {
                result = DocumentViewModel.CanUploadFiles(fileDragData.Select(x => x.FileName).ToArray());
            }

            return result;
        }

        public void Drop(IEnumerable<IDragData> data)
        {
            var fileDragData = data.OfType<FileDragData>().ToList();
            // Drop does not repeat the CanDrop check; the file names take the same navigation
            // route as files chosen in the dialog.
            AddAttachments(fileDragData.Select(x => x.FileName));
        }
        #endregion

        void AddAttachments(IEnumerable<string> files)
        {
            // No item is created here; files reach the list only if a DocumentViewModel is later
            // sent under the parent-id token.
            VMService.ModuleNavigationService.PlannedMaintenance.NaviagteFileAttachments(NavigationContext,
                                                                                                           files,
                                                                                                           _parentId,
                                                                                                           MaxFileAddCount,
                                                                                                           AttachmentsCount);
        }

        protected override bool CanDelete()
        {
            // Delete is enabled by the current selection, although ExecuteDelete gives priority to
            // checked items.
            return SelectedItem != null;
        }

        protected override void ExecuteDelete()
        {
            if (Items != null && Items.Any())
            {
                // Checked items (IsSelected) take priority; SelectedItem is used only when no item
                // is checked.
                List<DocumentViewModel> checkedBoxSelectedItems = Items.Where(x => x.IsSelected).ToList();
                if (checkedBoxSelectedItems != null && checkedBoxSelectedItems.Any())
                {
                    foreach (DocumentViewModel t in checkedBoxSelectedItems)
                    {
                        // An item with a blank EttId is removed outright; any other item stays in
                        // the list, unchecked, with its upload paused and flagged IsDeleted, so it
                        // drops out of AttachmentsCount.
                        if (string.IsNullOrWhiteSpace(t.EttId))
                        {
                            Remove(t);
                        }
                        else
                        {
                            t.IsSelected = false;
                            t.Entity.CloudStatus = CloudUploadStatus.Paused;
                            t.IsDeleted = true;
                        }
                    }
                }
                else if (SelectedItem != null)
                {
                    if (string.IsNullOrWhiteSpace(SelectedItem.EttId))
                    {
                        Remove(SelectedItem);
                    }
                    else
                    {
                        SelectedItem.IsSelected = false;
                        SelectedItem.Entity.CloudStatus = CloudUploadStatus.Paused;
                        SelectedItem.IsDeleted = true;
                    }
                }

                // Clearing the selection and recounting can re-enable adding when the deletion
                // brings the count under the limit; owners are then notified.
                SelectedItem = null;
                CountAttachments();
                RaiseDocumentCollectionChanged();
            }
        }

        public override void Cleanup()
        {
            Messenger.Default.Unregister<EntityChangedMessage<DocumentViewModel>>(this, _parentId + "AddDocument", AddDocument);

            if (OnDocumentCollectionChanged != null)
            {
                OnDocumentCollectionChanged = null;
            }

            if (OnItemsAdded != null)
            {
                OnItemsAdded = null;
            }

            if (_documents != null)
            {
                // This also empties the caller's entity collection, because the field holds the
                // same object.
                _documents.Clear();
                _documents = null;
            }

            if (_addAttachmentCommand != null)
            {
                _addAttachmentCommand = null;
            }

            if (_viewFileCommand != null)
            {
                _viewFileCommand = null;
            }

            if (Items != null && Items.Any())
            {
                foreach (DocumentViewModel item in Items)
                {
                    // Each DocumentViewModel is cleaned up before the base cleanup runs.
                    item.CleanupAll();
                }
            }

            base.Cleanup();
        }
    }
}
