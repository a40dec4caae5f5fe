namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using GalaSoft.MvvmLight.Messaging;

    using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
    using EvraTo.DataServices.ShipSure.DAL.HelperClasses;
    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.ViewModel.Menu;

    /// <summary>
    /// Provide a list of attachments
    /// </summary>
    [System.Obsolete("This class is not used anymore.")]
    public sealed class AttachmentListViewModel : BaseEditableCollection<AttachmentAddEditViewModel>, IDropTarget {
        /// <summary>
        /// vessel Id
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// job Id
        /// </summary>
        private string _jobId;
        /// <summary>
        /// list of entity collections
        /// </summary>
        private EntityCollection<CloudDocumentEntity> _documents;
        /// <summary>
        /// is attachment tab mode
        /// </summary>
        private bool _isAttachmentTabModeEnable;
        /// <summary>
        /// parent id
        /// </summary>
        private string _parentId;
        /// <summary>
        /// attachment count
        /// </summary>
        private int _attachmentCount;
        /// <summary>
        /// Gets or sets the AttachmentCount
        /// </summary>
        public int AttachmentCount {
            get => _attachmentCount;
            set => this.Set(() => this.AttachmentCount, ref _attachmentCount, value);
        }

        /// <summary>
        /// Collection of new document have been added.
        /// </summary>
        public Action OnDocumentCollectionChanged;

        /// <summary>
        /// Add attachment command
        /// </summary>
        private RelayCommand _addAttachmentsCommand;
        /// <summary>
        /// Command that allows for new attachment to be added.
        /// </summary>
        public RelayCommand AddAttachmentsCommand {
            get {
                return _addAttachmentsCommand ?? (_addAttachmentsCommand = new RelayCommand(this.AddAttachments));
            }
        }

        /// <summary>
        /// view file command
        /// </summary>
        private RelayCommand _viewFileCommand;
        /// <summary>
        /// Command for viewing selected file
        /// </summary>
        public RelayCommand ViewFileCommand {
            get {
                return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(this.ViewFile, this.CanViewFile));
            }
        }

        /// <summary>
        /// Initializes a new instance of the AttachmentListViewModel class.
        /// </summary>
        /// <param name="context">
        /// The INavigationcontext
        /// </param>
        /// <param name="vesselId">
        /// The vessel Id.
        /// </param>
        /// <param name="jobId">
        /// The job Id.
        /// </param>
        /// <param name="documents">
        /// The documents.
        /// </param>
        /// <param name="isAttachmentTabMode">
        /// Is the attachment tab being used.
        /// </param>
        /// <param name="parentId">
        /// The Parent Id.
        /// </param>
        public AttachmentListViewModel(INavigationContext context, string vesselId, string jobId, EntityCollection<CloudDocumentEntity> documents, bool isAttachmentTabMode = false, string parentId = "")
            : base(context) {

            // Both messages use the key "AddDocument" plus this list's ID; that ID is passed as
            // the parent id when attachments are added, so replies come back here.
            Messenger.Default.Register<EntityChangedMessage<AttachmentAddEditViewModel>>(this, "AddDocument" + this.ID, AddDocument);
            // The bool result is passed on under this list's own parent id, so the outcome reaches
            // the next level up.
            Messenger.Default.Register<bool>(this, "AddDocument" + this.ID, this.AddAttachment);
            _isAttachmentTabModeEnable = isAttachmentTabMode;
            _documents = documents;
            _vesselId = vesselId;
            _jobId = jobId;
            _parentId = parentId;

            this.Refresh();
        }

        /// <summary>
        /// The raise command changes.
        /// </summary>
        protected override void RaiseCommandChanges() {
            if (_addAttachmentsCommand != null) {
                _addAttachmentsCommand.RaiseCanExecuteChanged();
            }
            if (this.OnDocumentCollectionChanged != null) {
                this.OnDocumentCollectionChanged();
            }

            if (this.DeleteCommand != null) {
                this.DeleteCommand.RaiseCanExecuteChanged();
            }

            if (_viewFileCommand != null) {
                _viewFileCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The initialise context menu.
        /// </summary>
        /// <returns>
        /// A <see cref="List"/> containing Menu Items of MenuItem type
        /// </returns>
        protected override List<MenuItem> InitialiseContextMenu() {
            List<MenuItem> result = new List<MenuItem>
                                        {
                                            new MenuItem
                                                {
                                                    Label = "Remove",
                                                    Command = this.DeleteCommand,
                                                    Icon = new ResourceIcon("RemoveGeometry")
                                                }
                                        };
            return result;
        }

        /// <summary>
        /// Refreshes items
        /// </summary>
        /// <param name="token">
        /// The Cancellation Token.
        /// </param>
        /// <returns>
        /// A <see cref="Task"/> containing the OPeration tasks
        /// </returns>
        public override async Task RefreshItems(CancellationToken token) {

        }

        /// <summary>
        /// The validate item.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        /// <param name="oldValues">
        /// The old values.
        /// </param>
        /// <returns>
        /// A <see cref="bool"/> containing the Validation response
        /// </returns>
        protected override bool ValidateItem(AttachmentAddEditViewModel item, IDictionary<string, object> oldValues) {
            return item.Validate();
        }

        /// <summary>
        /// The update item.
        /// </summary>
        /// <param name="item">
        /// The item.
        /// </param>
        protected override void UpdateItem(AttachmentAddEditViewModel item) {
            // Clearing dirty first lets the base update run; if the flag remains set the update is
            // skipped.
            if (this.IsDirty) {
                this.RemoveIsDirty();
            }

            if (!this.IsDirty) {
                base.UpdateItem(item);
            }
        }

        /// <summary>
        /// Executes Delete
        /// </summary>
        protected override void ExecuteDelete() {
            if (this.SelectedItem != null) {
                // Removal only marks the item; it stays in Items so it is saved with a Deleted
                // cloud status.
                this.SelectedItem.IsDeleted = true;
                this.SelectedItem.CloudStatus = DataServices.Shared.Enumerations.Document.CloudUploadStatus.Deleted;


                this.SelectedItem = null;
            }

            this.UpdateCount();
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// The can delete.
        /// </summary>
        /// <returns>
        /// A <see cref="bool"/> containing True if can delete
        /// </returns>
        protected override bool CanDelete() {
            // An item already marked deleted cannot be removed again.
            return base.CanDelete() && this.SelectedItem != null && !this.SelectedItem.IsDeleted;
        }

        /// <summary>
        /// The on selected item changed.
        /// </summary>
        protected override void OnSelectedItemChanged() {
            if (this.DeleteCommand != null) {
                this.DeleteCommand.RaiseCanExecuteChanged();
            }

            base.OnSelectedItemChanged();
        }

        /// <summary>
        /// The can view file.
        /// </summary>
        /// <returns>
        /// A <see cref="bool"/> containing True can View File
        /// </returns>
        private bool CanViewFile() {
            return this.SelectedItem != null;
        }

        /// <summary>
        /// The view file.
        /// </summary>
        private void ViewFile() {
            if (this.CanViewFile()) {
                this.SelectedItem.ViewFileCommand.Execute(null);
            }
        }

        /// <summary>
        /// The add attachment.
        /// </summary>
        /// <param name="sucess">
        /// Is Operation success
        /// </param>
        private void AddAttachment(bool sucess) {
            Messenger.Default.Send(sucess, "AddDocument" + this._parentId);
        }

        /// <summary>
        /// The add document.
        /// </summary>
        /// <param name="selectedDocument">
        /// The selected document.
        /// </param>
        private void AddDocument(EntityChangedMessage<AttachmentAddEditViewModel> selectedDocument) {
            // The added item's dirty marking is left to the list only outside tab mode, since in
            // tab mode it was already saved.
            this.Add(selectedDocument.Entity);
            this.UpdateCount();
            if (!_isAttachmentTabModeEnable) {
                this.AddIsDirty();
                this.RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Updates number of attachment in the collection
        /// </summary>
        private void UpdateCount() {
            if (this.Items != null && this.Items.Any()) {
                // Only items not marked deleted are counted, so removed attachments drop out of
                // the count while staying in Items.
                AttachmentCount = this.Items.Count(x => !x.IsDeleted);
                if (this.OnDocumentCollectionChanged != null) {
                    this.OnDocumentCollectionChanged();
                }
            }
            else {
                // The change callback is not raised when the list is empty.
                AttachmentCount = 0;
            }
        }

        /// <summary>
        /// Adds attachments from dialog of file selection
        /// </summary>
        private void AddAttachments() {
            this.VMService.DialogService.OpenFileDialog(AttachmentAddEditViewModel.GetDialogParameters(), (b, result) => {
                if (b == true && result.FileNames != null && result.FileNames.Any()) {
                    this.AddAttachments(result.FileNames);
                }
            });

            // Runs straight after the dialog opens, not after files are chosen; chosen files are
            // handled in the callback.
            this.RaiseCommandChanges();
        }

        #region IDropTarget

        /// <summary>
        /// The can drop.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool CanDrop(IEnumerable<IDragData> data) {
            bool result;
            List<FileDragData> fileDrops = data.OfType<FileDragData>().ToList();
            result = fileDrops.Any();
            if (result) {
                // Dropped files must pass the same type and size checks; any failure rejects the
                // whole drop and shows one alert.
                result = AttachmentAddEditViewModel.CanUploadFiles(fileDrops.Select(x => x.FileName).ToArray());
            }
            return result;
        }

        /// <summary>
        /// The drop.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public void Drop(IEnumerable<IDragData> data) {
            List<FileDragData> fileDrops = data.OfType<FileDragData>().ToList();
            AddAttachments(fileDrops.Select(x => x.FileName));
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// The add attachments.
        /// </summary>
        /// <param name="files">
        /// The files.
        /// </param>
        private void AddAttachments(IEnumerable<string> files) {
            // This list's ID is passed as the parent id so the save result message returns to it.
            this.VMService.ModuleNavigationService.JobSafetyAnalysis.NavigateFileAttachments(this.NavigationContext, this._vesselId, this._jobId, files, this.ID, this._isAttachmentTabModeEnable);
        }

        #endregion

        /// <summary>
        /// The cleanup.
        /// </summary>
        public override void Cleanup() {
            if (this.Items != null && this.Items.Any()) {
                this.Items.ToList().ForEach(x => {
                    x.Cleanup();
                    // Cleanup alone keeps uploaded items' resources, so CleanupAll follows to free
                    // them in every case.
                    x.CleanupAll();
                });
            }
            Messenger.Default.Unregister<EntityChangedMessage<AttachmentAddEditViewModel>>(this, "AddDocument" + this.ID, AddDocument);
            Messenger.Default.Unregister<bool>(this, "AddDocument" + this.ID, this.AddAttachment);

            if (_addAttachmentsCommand != null) {
                _addAttachmentsCommand = null;
            }

            if (this.OnDocumentCollectionChanged != null) {
                this.OnDocumentCollectionChanged = null;
            }

            if (_documents != null) {
                _documents.Clear();
                _documents = null;
            }

            base.Cleanup();
        }
    }
}
