namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data {
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;

    using GalaSoft.MvvmLight.CommandWpf;
    using GalaSoft.MvvmLight.Messaging;

    using EvraTo.Contracts.Custom.Document;
    using EvraTo.Contracts.Custom.JobSafetyAnalysis;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.DataServices.Shared.Enumerations;
    using EvraTo.DataServices.Shared.Enumerations.Document;
    using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
    using EvraTo.DataServices.ShipSure.DAL.HelperClasses;

    using EvraTo.Framework.Common.Messaging;
    using EvraTo.Framework.Common.Model;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Viewmodel for attachment files
    /// </summary>
    public class AttachmentAddEditViewModel : CloudDocumentEntityViewModel, IDocumentUpload {
        /// <summary>
        /// is attachment tab mode
        /// </summary>
        private readonly bool _isAttachmentTabMode;
        /// <summary>
        /// title
        /// </summary>
        private string _title;
        /// <summary>
        /// filename
        /// </summary>
        private readonly string _fileName;
        /// <summary>
        /// short Filename
        /// </summary>
        private readonly string _shortFilename;
        /// <summary>
        /// progress indicator
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// upload state
        /// </summary>
        private UploadStates _uploadState;
        /// <summary>
        /// is Deleted
        /// </summary>
        private bool _isDeleted;
        /// <summary>
        /// is document uploaded
        /// </summary>
        private bool _isDocumentUploaded;
        /// <summary>
        /// parent id
        /// </summary>
        private string _parentId;
        /// <summary>
        /// thumbnail
        /// </summary>
        private BaseImageViewModel _thumbnail;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title {
            // The getter always reloads the backing field from the entity, so the field never
            // holds a value the entity lacks; with no entity it reads as null.
            get => _title = this.Entity is { } ? this.Entity.EttDesc : null;
            set {
                if (this.Set(() => this.Title, ref _title, value)) {
                    // The entity is written only when Set reports a change, so assigning the same
                    // title leaves the entity untouched.
                    this.Entity.EttDesc = value;
                }
            }
        }

        /// <summary>
        /// Gets the fineName.
        /// </summary>
        public string FileName => _fileName;

        /// <summary>
        /// Gets the shortFineName.
        /// </summary>
        public string ShortFileName => _shortFilename;

        /// <summary>
        /// Gets or sets the Progress
        /// </summary>
        public ProgressIndicator Progress {
            get => _progress;
            set => this.Set(() => this.Progress, ref _progress, value);
        }

        /// <summary>
        /// Gets or sets the UploadState
        /// </summary>
        public UploadStates UploadState {
            get => _uploadState;
            set => this.Set(() => this.UploadState, ref _uploadState, value);
        }


        /// <summary>
        /// Gets or sets the Is Deleted
        /// </summary>
        public bool IsDeleted {
            get => _isDeleted;
            set => this.Set(() => this.IsDeleted, ref _isDeleted, value);
        }


        /// <summary>
        /// Gets or sets the IsDocumentUploaded
        /// </summary>
        public bool IsDocumentUploaded {
            get => _isDocumentUploaded;
            set => this.Set(() => this.IsDocumentUploaded, ref _isDocumentUploaded, value);
        }

        /// <summary>
        /// Gets or sets the ParentId
        /// </summary>
        public string ParentId {
            get => _parentId;
            set => this.Set(() => this.ParentId, ref _parentId, value);
        }

        /// <summary>
        /// Gets the Document Thumnail
        /// </summary>
        public BaseImageViewModel Thumbnail => _thumbnail;

        /// <summary>
        /// view file command
        /// </summary>
        private RelayCommand _viewFileCommand;
        /// <summary>
        /// Command for viewing selected file
        /// </summary>
        public RelayCommand ViewFileCommand {
            get {
                if (_viewFileCommand == null) {
                    _viewFileCommand = new RelayCommand(this.ViewFile, this.CanViewFile);
                }
                return _viewFileCommand;
            }
        }

        /// <summary>
        /// Initializes a new instance of the AttachmentAddEditViewModel class.
        /// </summary>
        /// <param name="navigationContext">
        /// NavigationContext to use
        /// </param>
        /// <param name="entity">
        /// Entity to set
        /// </param>
        /// <param name="isStartMarkingDirty">Is start marking entity dirty when loaded in</param>
        public AttachmentAddEditViewModel(INavigationContext navigationContext, CloudDocumentEntity entity, bool isStartMarkingDirty)
            : base(entity, navigationContext, isStartMarkingDirty) {
            // An existing cloud entity starts as Completed, unlike a new file, which keeps the
            // default state until saved.
            _uploadState = UploadStates.Completed;
        }

        /// <summary>
        /// Initializes a new instance of the AttachmentAddEditViewModel class.
        /// </summary>
        /// <param name="navigationContext">
        /// NavigationContext to use</param><param name="vesselId">
        /// The vessel Id.
        /// </param>
        /// <param name="jobId">
        /// The job Id.
        /// </param>
        /// <param name="fileName">
        /// The File Name.
        /// </param>
        /// <param name="parentId">
        /// The Parent Id.
        /// </param>
        /// <param name="isAttachmentTabMode">
        /// Is the attchment tab being used.
        /// </param>
        /// <param name="isStartMarkingDirty">Is start marking entity dirty when loaded in</param>
        public AttachmentAddEditViewModel(INavigationContext navigationContext, string vesselId, string jobId, string fileName, string parentId, bool isAttachmentTabMode = false, bool isStartMarkingDirty = true)
            : base(navigationContext, isStartMarkingDirty) {
            _fileName = fileName;
            // EttFileName holds the name without extension; the extension is added back from
            // FileName when a title is built or a download type is matched, so FileName must keep
            // it.
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            this.VesId = vesselId;
            this.FkMatchedId = jobId;
            this.EttFileName = this.ShortFileName;
            this.EttCreatedOn = DateTime.Now;
            this.IsDocumentUploaded = false;
            _isAttachmentTabMode = isAttachmentTabMode;
            // This reads the base entity right after construction, so a new file is marked deleted
            // only if the base already set the entity's cloud status to Deleted.
            this.IsDeleted = this.Entity.CloudStatus == CloudUploadStatus.Deleted;
            ParentId = parentId;

            // Every property change re-evaluates ViewFileCommand, because CanViewFile depends on
            // the entity and file name.
            this.PropertyChanged += this.AttachmentAddEditViewModel_PropertyChanged;
        }

        /// <summary>
        /// Initializes a new instance of the AttachmentAddEditViewModel class.
        /// </summary>
        public AttachmentAddEditViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext()) {
            // Design-time data only; at run time this constructor leaves the file name and entity
            // unset.
            if (this.IsInDesignMode) {
                _fileName = @"C:\Back Up\Test File Name.txt";
                this.Entity = new CloudDocumentEntity {
                    EttDesc = "File Description"
                };
            }
        }

        /// <summary>
        /// attachment add edit view model property changed
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="eventArgs">
        /// The event Args.
        /// </param>
        private void AttachmentAddEditViewModel_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs) {
            this.RaiseCommandChanges();
        }

        /// <summary>
        /// Called when new wrapper entity is created, to add validtain rules too the wrapper for example
        /// </summary>
        public void AddValidationRules() {
            this.AddPropertyValidation(() => this.EttDesc, () => string.IsNullOrWhiteSpace(this.EttDesc) ? "Notes cannot be blank." : null);
            this.AddPropertyValidation(() => this.EttFileName, () => string.IsNullOrWhiteSpace(this.EttFileName) ? "Title cannot be blank." : null);
        }

        /// <summary>
        /// The raise command changes.
        /// </summary>
        protected override void RaiseCommandChanges() {
            if (this.ViewFileCommand != null) {
                this.ViewFileCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The load thumbnail.
        /// </summary>
        /// <returns>
        /// A <see cref="Task"/> containing Image
        /// </returns>
        private async Task<object> LoadThumbnail() {
            return string.IsNullOrWhiteSpace(this.FileName) ? null : await this.VMService.ThumbnailService.GetThumbnailFromFile(this.FileName);
        }

        /// <summary>
        /// The can view file.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool CanViewFile() {
            // A file can be viewed when it already has a cloud id or when it still has a local
            // path; without an entity neither applies.
            return this.Entity != null && (!string.IsNullOrWhiteSpace(this.Entity.EttId) || !string.IsNullOrWhiteSpace(this.FileName));
        }

        /// <summary>
        /// The view file.
        /// </summary>
        public void ViewFile() {
            var task = this.ViewDocument();
        }

        /// <summary>
        /// Displays the document associated with this entity
        /// </summary>
        private async Task ViewDocument() {
            if (this.CanViewFile()) {
                string documentPath = null;
                // A cloud id takes precedence over the local path, so a saved document is always
                // downloaded rather than opened from disk.
                if (!string.IsNullOrWhiteSpace(this.EttId)) {
                    this.AddIsBusy();
                    CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest {
                        Identifier = this.EttId,
                        DocumentCategory = DocumentCategory.Document_JsaAttachment,
                        DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(this.FileName)).FirstOrDefault()
                    };

                    // Any earlier download is cancelled before a new token is made, so only one
                    // download per item runs at a time.
                    this.ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = this.CreateCurrentCancelationToken();
                    this.CreateProgess();
                    try {
                        documentPath = await this.VMService.DataService.DocumentService.GetCloudEntityDocument(request, this.Progress, cancelToken);
                    }
                    catch (OperationCanceledException) {
                        // do nothing
                    }
                    finally {
                        // Progress and busy state are cleared even when the download throws.
                        this.CleanupProgess();
                        this.RemoveIsBusy();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(this.FileName)) {
                    documentPath = this.FileName;
                }

                if (!string.IsNullOrWhiteSpace(documentPath)) {
                    // The path is checked before starting, so a missing local file shows an alert
                    // instead of making Process.Start throw.
                    if (File.Exists(documentPath)) {
                        System.Diagnostics.Process.Start(documentPath);
                    }
                    else {
                        this.VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot view document. File does not exist.");
                    }
                }
            }
        }

        /// <summary>
        /// Gets the dialog parameters.
        /// </summary>
        /// <returns>
        /// A <see cref="FileDialogParameters"/> containing the dialog Params
        /// </returns>
        public static FileDialogParameters GetDialogParameters() {
            FileDialogParameters result = new FileDialogParameters(true) {
                Filter = @"Text Files (.txt)|*.txt|" +
                         "Pdf Files (*.pdf)|*.pdf|" +
                         "bmp files (.bmp)|*.bmp|" +
                         "png files (.png)|*.png|" +
                         "CSV Files (.csv)|*.csv|" +
                         "GIF Files (.gif)|*.gif|" +
                         "JPEG Files (.jpeg)|*.jpeg|" +
                         "JPG Files (.jpg)|*.jpg|" +
                         "Excel Files (.xlsx)|*.xlsx|" +
                         "Word Document Files (.docx)|*.docx|" +
                         "Word Document Files (.doc)|*.doc|" +
                         "Excel Files (.xls)|*.xls |" +
                         "All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = true,
            };

            // The filter has 13 entries, making 26 parts when split on '|'; 26 / 2 = 13 selects
            // the last, "All Files", because FilterIndex counts from 1. Adding an entry keeps the
            // catch-all selected only if it stays last.
            result.FilterIndex = result.Filter.Split('|').Length / 2;

            return result;
        }

        /// <summary>
        /// Check if the files passed are allowed to be uploaded to the cloud.
        /// </summary>
        /// <param name="files">
        /// The files.
        /// </param>
        /// <returns>
        /// True if all files are uploadable
        /// </returns>
        public static bool CanUploadFiles(string[] files) {
            // The dialog filter is reused so dropped files pass the same extension check as picked
            // files.
            FileDialogParameters parameters = GetDialogParameters();
            parameters.FileNames = files;

            bool result = true;

            string message = "";
            foreach (string file in files) {
                parameters.FileName = file;

                if (!parameters.ValidateSelectedFileForExtension()) {
                    message += $"File {file} is not a acceptable type!" + Environment.NewLine;
                    result = false;
                }
                // Size is in mebibytes: 2 MB is 2,097,152 bytes, so a 2,097,153 byte file is
                // rejected.
                double fileSizeMB = new FileInfo(file).Length / (1024.0 * 1024.0);
                // A file can fail both the type and the size check, and then both lines are
                // reported; every file is checked before the single alert appears.
                if (fileSizeMB > 2) {
                    message += $"File {file} is greater than 2 MB!" + Environment.NewLine;
                    result = false;
                }
                else if (fileSizeMB <= 0) {
                    message += $"File {file} is a 0 byte file!" + Environment.NewLine;
                    result = false;
                }
            }

            if (!result) {
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Warning, message.Trim());
            }

            return result;
        }

        /// <summary>
        /// The create progess.
        /// </summary>
        private void CreateProgess() {
            // One indicator is kept per item; it is created only when none exists, so the
            // completion handler is attached once.
            if (this.Progress == null) {
                this.Progress = new ProgressIndicator();
                this.Progress.ProgressComplete += this.ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// The progress indicator on progress complete.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="eventArgs">
        /// The event args.
        /// </param>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs) {
            // When progress completes on its own, the handler is detached and the indicator
            // dropped, the same as after the download ends.
            this.CleanupProgess();
        }

        /// <summary>
        /// The can save.
        /// </summary>
        /// <returns>
        /// A <see cref="bool"/> containing True can Save
        /// </returns>
        public override bool CanSave() {
            // After a document has been uploaded once, saving is blocked so it cannot be sent
            // twice.
            return base.CanSave() && !this.IsDocumentUploaded;
        }

        /// <summary>
        /// Executes deletion of entity
        /// </summary>
        /// <param name="entity">
        /// Entity to delete
        /// </param>
        /// <param name="token">
        /// Cancellation Token
        /// </param>
        /// <returns>
        /// A task containing the update response.
        /// </returns>
        protected override Task<UpdateResponse<CloudDocumentEntity>> ExecuteDelete(CloudDocumentEntity entity, CancellationToken token) {
            return base.ExecuteDelete(entity, token);
        }

        /// <summary>
        /// Executes save of entity
        /// </summary>
        /// <param name="entity">
        /// Entity to save
        /// </param>
        /// <param name="token">
        /// Cancellation Token
        /// </param>
        /// <returns>
        /// A task containing the update response.
        /// </returns>
        protected override async Task<UpdateResponse<CloudDocumentEntity>> ExecuteSave(CloudDocumentEntity entity, CancellationToken token) {
            bool showSucessMessage = false;
            if (this._isAttachmentTabMode) {
                // The Uploaded state guards against a second save sending the document again.
                if (this._uploadState != UploadStates.Uploaded) {
                    UploadStates previousUploadState = this._uploadState;
                    this.IsDocumentUploaded = true;
                    this._uploadState = UploadStates.Uploaded;
                    this.RaisePropertyChanged(() => this.UploadState);

                    //if document is saved, also save to jsa document component

                    List<JsaDocumentDetail> newDocuments = new List<JsaDocumentDetail>();
                    // Only a file without a cloud id is sent as a new JSA document; an existing
                    // one sends an empty list.
                    if (string.IsNullOrWhiteSpace(this.EttId)) {
                        newDocuments.Add(new JsaDocumentDetail {
                            FilePath = this.FileName,
                            UniqueIdentifier = Guid.NewGuid(),
                            IsDeleted = false,
                            Title = entity.EttFileName + Path.GetExtension(FileName),
                            Description = this.EttDesc,
                            EttFileName = entity.EttFileName,
                            CreatedOn = DateTime.Now,
                            JjdId = this.FkMatchedId
                        });
                    }


                    UpdateResponse<List<JsaDocumentDetail>> resultingNewDocuments = null;
                    try {
                        resultingNewDocuments = await this.VMService.DataService.VesselJSAService.SaveJsaDocument(newDocuments, true, token);
                    }
                    finally {
                        if (resultingNewDocuments?.Result == null || !resultingNewDocuments.Result.Any()) {
                            this.IsDocumentUploaded = false;
                            this._uploadState = previousUploadState;
                            this.RaisePropertyChanged(() => this.UploadState);
                        }
                    }
                    // Success means the service returned at least one saved document; a null or
                    // empty result counts as failure.
                    if (resultingNewDocuments != null && resultingNewDocuments.Result != null && resultingNewDocuments.Result.Any()) {
                        foreach (JsaDocumentDetail document in resultingNewDocuments.Result) {
                            showSucessMessage = true;
                        }
                    }
                }

                if (showSucessMessage) {
                    this.VMService.DialogService.AlertOnUI(MessageType.Information, "Document(s) saved successfully.");
                    // The result is sent under "AddDocument" plus the parent id, so only the list
                    // registered with that id receives it.
                    Messenger.Default.Send(true, "AddDocument" + this.ParentId);
                }
                else {
                    this.VMService.DialogService.AlertOnUI(MessageType.Error, "Document(S) were not saved.");
                    Messenger.Default.Send(false, "AddDocument" + this.ParentId);
                }
            }
            else {
                if (this._uploadState != UploadStates.Uploaded) {
                    this.IsDocumentUploaded = true;
                    this._uploadState = UploadStates.Uploaded;
                    this.RaisePropertyChanged(() => this.UploadState);
                    // Outside tab mode nothing is stored here; the item itself is handed to the
                    // parent list, which adds it and marks itself dirty.
                    Messenger.Default.Send(new EntityChangedMessage<AttachmentAddEditViewModel>(this, ChangeTypes.Custom, this.NavigationContext?.ID ?? string.Empty), "AddDocument" + this.ParentId);
                }
            }

            // An empty response is returned whatever happened above, so callers cannot tell
            // failure from it.
            return new UpdateResponse<CloudDocumentEntity>();
        }

        /// <summary>
        /// The get success create message.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        /// <returns>
        /// A <see cref="string"/> containing Success Message
        /// </returns>
        protected override string GetSuccessCreateMessage(CloudDocumentEntity entity) {
            return "Document added.";
        }

        /// <summary>
        /// Clean progress
        /// </summary>
        private void CleanupProgess() {
            if (this.Progress != null) {
                this.Progress.ProgressComplete -= this.ProgressIndicatorOnProgressComplete;
                this.Progress = null;
            }
        }

        /// <summary>
        /// Cleans up the thumbnail
        /// </summary>
        private void CleanupThumbnail() {
            if (this.Thumbnail != null) {
                this.Thumbnail.Cleanup();
                _thumbnail = null;
            }
        }

        /// <summary>
        /// The cleanup.
        /// </summary>
        public override void Cleanup() {
            this.PropertyChanged -= this.AttachmentAddEditViewModel_PropertyChanged;

            this.CleanupProgess();

            _viewFileCommand = null;
            // An uploaded item is still held by its list, so its thumbnail and base state are
            // kept; CleanupAll frees them later.
            if (!this.IsDocumentUploaded) {
                this.CleanupThumbnail();

                base.Cleanup();
            }

        }

        /// <summary>
        /// The cleanup All
        /// </summary>
        public void CleanupAll() {
            // Frees the thumbnail and base state whatever the upload state, for owners that
            // release the item for good.
            this.CleanupThumbnail();

            base.Cleanup();
        }

        Task IDocumentUpload.Save() => Save();
    }
}
