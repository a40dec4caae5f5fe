/*
 * Holds the attachment list for one parent record and drives adding, viewing and deleting
 * attachments. The items are AttachmentWrapper objects built from cloud document entities. A
 * constructor given documents starts a load that is not awaited: it first asks for the vessel
 * transfer status, then wraps each document with a 1-based position. Adding files, by dialog or by
 * drag and drop, only navigates to a separate attachments screen, and new items come back through
 * a messenger registration keyed on the parent id. The count of non-deleted items, checked against
 * MaxFileAddCount, decides whether the add command is enabled, and Cleanup undoes the handler,
 * message and callback wiring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Attachments
{
    /// <summary>
    /// Also an IDropTarget, so files dragged onto the list go through CanDrop and Drop to the same
    /// add path as the file dialog.
    /// </summary>
    public class AttachmentCollectionViewModel : BaseEditableCollection<AttachmentWrapper>, IDropTarget
    {
        #region Variables

        /// <summary>
        /// Used in the messenger token and passed on when navigating to add files; only the first
        /// constructor sets it.
        /// </summary>
        private string _parentId;
        private DocumentCategory _category;
        /// <summary>
        /// Null means no limit; it is passed on as 0 when navigating.
        /// </summary>
        private int? _maxFileAddCount;
        private string _fileFilter;

        private string _fileTitle;

        /// <summary>
        /// Counts only items not marked IsDeleted, so saved documents that were soft-deleted but
        /// still sit in Items do not use up the limit.
        /// </summary>
        private int _attachmentsCount;

        private RelayCommand _addAttachmentCommand;
        private RelayCommand _viewFileCommand;

        #endregion Variables

        #region Actions

        /// <summary>
        /// Callbacks set by the owning view model; Cleanup clears all three.
        /// </summary>
        public Action OnDocumentCollectionChanged;
        public Action RaiseCommandChanged;
        public Action OnItemsAdded;

        #endregion Action

        #region Public Properties

        public int? MaxFileAddCount
        {
            get
            {
                return _maxFileAddCount;
            }

            set
            {
                // Set returns true only when the value changed, and the add command must then
                // re-check its limit.
                if (Set(() => MaxFileAddCount, ref _maxFileAddCount, value))
                {
                    _addAttachmentCommand?.RaiseCanExecuteChanged();
                }
            }
        }
        public string FileFilter
        {
            get
            {
                return _fileFilter;
            }
            set
            {
                Set(() => FileFilter, ref _fileFilter, value);
            }
        }
        public string FileTitle
        {
            get
            {
                return _fileTitle;
            }
            set
            {
                Set(() => FileTitle, ref _fileTitle, value);
            }
        }

        public int AttachmentsCount
        {
            get
            {
                return _attachmentsCount;
            }

            set
            {
                Set(() => AttachmentsCount, ref _attachmentsCount, value);
            }
        }

        #endregion Public Properties

        #region .ctor

        public AttachmentCollectionViewModel(INavigationContext context, EntityCollection<CloudDocumentEntity> documents, string parentId, DocumentCategory category)
            : base(context)
        {
            _parentId = parentId;
            _category = category;
            // Only messages sent with the token "AddDocument" plus this parent id reach
            // AddDocument, so lists for different parents do not receive each other's documents.
            // The registration lasts until Cleanup removes it.
            Messenger.Default.Register<EntityChangedMessage<AttachmentWrapper>>(this, "AddDocument" + parentId, AddDocument);
            if (documents != null)
            {
                // The task is not awaited, so the constructor returns before any item is added;
                // the items appear once the status call finishes.
                Task documentTask = GetAttachments(documents.ToList(), category);
            }
        }

        /// <summary>
        /// This overload neither registers for messages nor sets the parent id, so dialog and drop
        /// additions made from it navigate with a null parent id.
        /// </summary>
        public AttachmentCollectionViewModel(INavigationContext context, List<CloudDocumentEntity> documents, DocumentCategory category)
           : base(context)
        {
            _category = category;
            Task documentTask = GetAttachments(documents, category);
        }

        /// <summary>
        /// Design-time constructor; one empty wrapper is added so a designer shows a sample row.
        /// </summary>
        public AttachmentCollectionViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                AddRange(new List<AttachmentWrapper>() { new AttachmentWrapper() });
            }
        }

        #endregion .ctor

        #region Public Commands

        public RelayCommand AddAttachmentCommand
        {
            get
            {
                return _addAttachmentCommand ??
                    (_addAttachmentCommand =
                    new RelayCommand(() => AddAttachment(), () => CanAddAttachment()));
            }
        }

        public RelayCommand ViewFileCommand
        {
            get
            {
                return _viewFileCommand ??
                    (_viewFileCommand =
                    new RelayCommand(() => ViewFile(), () => CanViewFile()));
            }
        }
        #endregion Public Commands

        /// <summary>
        /// Checks the backing fields so that commands no binding has requested yet are not created
        /// just to raise events.
        /// </summary>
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

        /// <summary>
        /// Every add or remove recounts the attachments, and the recount also re-raises all command
        /// states.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs eventArgs)
        {
            base.OnCollectionChanged(eventArgs);
            CountAttachments();
            if (_addAttachmentCommand != null)
            {
                _addAttachmentCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// A null item counts as valid; otherwise the wrapper's own validation decides.
        /// </summary>
        protected override bool ValidateItem(AttachmentWrapper item, IDictionary<string, object> oldValues)
        {
            return item == null || item.Validate();
        }

        #region Protected Methods

        /// <summary>
        /// Returns an already completed task and reloads nothing, so the list holds only what the
        /// constructor loaded, what arrives by message and what delete changes.
        /// </summary>
        public override Task RefreshItems(CancellationToken token)
        {
            return Task.FromResult<AttachmentWrapper>(null);
        }


        /// <summary>
        /// Does nothing for a null or empty list. The status is fetched before any item is created
        /// because every wrapper receives it.
        /// </summary>
        private async Task GetAttachments(List<CloudDocumentEntity> documents, DocumentCategory category)
        {
            if (documents != null && documents.Any())
            {
                ReleaseCurrentCancelationToken();
                var token = GetCurrentCancellationToken();
                int? status = await GetVesselAttachmentProfile(token);
                int count = 0;
                // count is incremented inside the projection, and ToList runs it once, so three
                // documents get positions 1, 2 and 3.
                AddRange(documents.Select
                    (x => new AttachmentWrapper(NavigationContext, x, x.EttFileName, category, ++count, status)).ToList());
                // Any item property change is forwarded to RaiseCommandChanged so the owner can
                // re-check its own commands; Cleanup detaches these handlers.
                Items.ToList().ForEach(x => x.PropertyChanged += Attachment_PropertyChanged);
            }
        }

        private void Attachment_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanged?.Invoke();
        }

        private void RaiseCommandChange()
        {
            OnItemsAdded?.Invoke();
            RaiseCommandChanged?.Invoke();
        }

        /// <summary>
        /// Fetches the transfer status only in vessel view and returns null otherwise. The busy
        /// counter is raised for the call and always lowered in finally. A cancelled call is
        /// swallowed and leaves null, while other exceptions propagate.
        /// </summary>
        private async Task<int?> GetVesselAttachmentProfile(CancellationToken token)
        {
            int? status = null;
            if (IsVesselView == true)
            {
                AddIsBusy();
                try
                {
                    status = await VMService.DataService.ReplicationCoreAPI.GetTransferToOfficeStatus(token);
                }
                catch (OperationCanceledException) { } //noop
                finally
                {
                    RemoveIsBusy();
                }
            }
            return status;
        }

        private void RaiseDocumentCollectionChanged()
        {
            OnDocumentCollectionChanged?.Invoke();
        }

        #endregion Protected Methods

        #region Private Methods

        #region VESSEL
        private bool CanAddAttachment()
        {
            // && binds tighter than ||, so this reads MaxFileAddCount == null || (AttachmentsCount
            // < MaxFileAddCount && MaxFileAddCount != null). With no limit it is true; with a
            // limit of 3 it is true at counts 0 to 2 and false at 3.
            return MaxFileAddCount == null || AttachmentsCount < MaxFileAddCount && MaxFileAddCount != null;
        }

        private void CountAttachments()
        {
            // Example: four items with one marked deleted give 3. The call after it re-raises all
            // command states, including the add command.
            AttachmentsCount = Items == null || !Items.Any() ? 0 : Items.Count(x => !x.IsDeleted);
            RaiseCommandChanges();
        }

        /// <summary>
        /// The dialog filter comes from FileFilter, and only a confirmed result with at least one
        /// file name is passed on. The command and collection callbacks run right after the dialog
        /// is opened, not inside its result callback.
        /// </summary>
        private void AddAttachment()
        {
            VMService.DialogService.OpenFileDialog(AttachmentWrapper.GetDialogParameters(FileFilter), (r, result) =>
            {
                if (r == true && result.FileNames != null && result.FileNames.Any())
                {
                    AddAttachments(result.FileNames);
                }
            });
            RaiseCommandChanges();
            RaiseDocumentCollectionChanged();
        }

        /// <summary>
        /// Receives wrappers sent under this list's token and ignores a null message or entity. Add
        /// triggers OnCollectionChanged, which recounts; then the owner's items-added and command
        /// callbacks run.
        /// </summary>
        private void AddDocument(EntityChangedMessage<AttachmentWrapper> selectedDocument)
        {
            if (selectedDocument != null && selectedDocument.Entity != null)
            {
                Add(selectedDocument.Entity);
                RaiseCommandChange();
            }
        }
        private bool CanViewFile()
        {
            return SelectedItem != null && SelectedItem.CanViewFile();

        }
        /// <summary>
        /// Reached only when CanViewFile allowed it, which requires a selected item.
        /// </summary>
        private void ViewFile()
        {
            SelectedItem.ViewFile();
        }



        #endregion

        #region DRAGANDROP

        /// <summary>
        /// Accepts only file drags and ignores other drag data; the file names must also pass the
        /// wrapper's upload check.
        /// </summary>
        public bool CanDrop(IEnumerable<IDragData> data)
        {
            var dataFiles = data.OfType<FileDragData>().ToList();
            bool canDrop = dataFiles.Any();
            if (canDrop == true)
            {
                canDrop = AttachmentWrapper.CanUploadFiles(dataFiles.Select(x => x.FileName).ToArray());
            }
            return canDrop;
        }

        /// <summary>
        /// Filters the drag data the same way but does not repeat the CanUploadFiles check itself.
        /// </summary>
        public void Drop(IEnumerable<IDragData> data)
        {
            var dataFiles = data.OfType<FileDragData>().ToList();
            AddAttachments(dataFiles.Select(x => x.FileName));
        }

        /// <summary>
        /// Hands the files to the attachments screen with the parent id, the limit (0 when none),
        /// the current count and the category; nothing is added to this list here.
        /// </summary>
        private void AddAttachments(IEnumerable<string> files)
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NaviagtePlannedMaintenanceAttachments(NavigationContext, files, _parentId, MaxFileAddCount ?? 0, AttachmentsCount, _category);
        }

        #endregion

        #endregion Private Methods

        #region Delete

        #region Public Methods
        protected override bool CanDelete()
        {
            return SelectedItem != null;
        }
        /// <summary>
        /// Items marked IsSelected take precedence, and only when none is marked is the single
        /// SelectedItem deleted. Does nothing when the list is empty.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (Items != null && Items.Any())
            {
                // gets the selected/Delete marked item
                var deleteList = Items.Where(x => x.IsSelected == true).ToList();
                if (deleteList != null && deleteList.Any())
                {
                    foreach (var delItem in deleteList)
                    {
                        // An empty EttId means the document was never saved, so it is removed
                        // outright. A saved one stays in Items, flagged deleted, and
                        // CountAttachments then leaves it out.
                        if (string.IsNullOrWhiteSpace(delItem.EttId))
                        {
                            //if new record, the record is removed from UI
                            Remove(delItem);
                        }
                        else
                        {
                            //if exisintg record, then hide from UI until data is updated to cloud
                            delItem.IsSelected = false;
                            delItem.CloudStatus = CloudUploadStatus.OutOfScope;
                            delItem.IsDeleted = true;
                        }
                    }
                }// deletes single selected item
                else if (SelectedItem != null)
                {
                    if (string.IsNullOrWhiteSpace(SelectedItem.EttId))
                    {
                        //if new record, the record is removed from UI
                        Remove(SelectedItem);
                    }
                    else
                    {
                        //if exisintg record, then hide from UI until data is updated to cloud
                        SelectedItem.IsSelected = false;
                        SelectedItem.Entity.CloudStatus = CloudUploadStatus.OutOfScope;
                        SelectedItem.IsDeleted = true;
                    }
                }

                // Resetting the UI items
                SelectedItem = null;
                // Recounting here lets the add command re-enable once soft-deleted items stop
                // counting, for example going from 3 of a limit of 3 down to 2.
                CountAttachments();
                RaiseDocumentCollectionChanged();
            }
        }

        #endregion Public Methods

        #endregion Delete

        #region Cleanup

        /// <summary>
        /// Every step that needs the live items or the messenger token runs before base.Cleanup,
        /// which is called last.
        /// </summary>
        public override void Cleanup()
        {
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(x => x.PropertyChanged -= Attachment_PropertyChanged);
            }
            // Builds the same token from _parentId as the constructor used when registering.
            Messenger.Default.Unregister<EntityChangedMessage<AttachmentWrapper>>(this, "AddDocument" + _parentId, AddDocument);

            if (OnDocumentCollectionChanged != null)
            {
                OnDocumentCollectionChanged = null;
            }
            if (RaiseCommandChanged != null)
            {
                RaiseCommandChanged = null;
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
                foreach (var item in Items)
                {
                    // Each wrapper cleans up its own state after its handlers have been detached.
                    item.CleanupAll();
                }
            }

            if (OnItemsAdded != null)
            {
                OnItemsAdded = null;
            }


            base.Cleanup();
        }
        #endregion Clean
    }
}
