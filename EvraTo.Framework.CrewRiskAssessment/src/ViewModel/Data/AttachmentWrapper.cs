/*
 * View model for one crew cloud-document attachment, in one of two modes: a local file to be
 * uploaded, or an existing cloud document whose metadata is edited. The constructor chosen sets
 * the mode through the change type, the link id and the file fields. SaveDocumentsAsync validates
 * the description and calls ExecuteSaveDocumentAsync, which hands off to UploadAttachment; that
 * method calls the document service and records the outcome in UploadState. Choosing a category
 * sets the category id, enum value and scanned-group reference, and decides whether the
 * link-record button shows and what MatchedId holds. Viewing and uploading share one progress
 * indicator, created on demand and removed by CleanupProgess.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Policy;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Threading;
using Telerik.Windows.Controls;
using Telerik.Windows.DragDrop;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.ModuleNavigation.CrewRiskAssessment;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.Helper.Crew;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Contracts.Custom.Document;
using GalaSoft.MvvmLight.Ioc;
using Telerik.Windows.Controls.Navigation;
using Telerik.Windows.Controls.GridView;
using System.Security.Cryptography;
using DefaultNavigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.CrewRiskAssessment.ViewModel.Data
{
    public class AttachmentWrapper : CloudDocumentSearchResponseViewModel, IDocumentUpload
    {
        /// <summary>
        /// Sent as EtxId on every download, metadata update and upload request made here.
        /// </summary>
        private const string ApplicationId = "YOUR-APPLICATION-ID";

        private Stream _documentStream;
        private TORVALIXAttachmentParameter _attachmentParam;
        /// <summary>
        /// Decides in ExecuteSaveDocumentAsync between a full file upload (Add) and a metadata-only
        /// update (Edit). The entity and scanned-details constructors set Edit, and a successful
        /// delete sets Delete; the other constructors leave the enum's default value.
        /// </summary>
        private ChangeTypes _changeType;
        /// <summary>
        /// Kept only so Cleanup can drop the reference.
        /// </summary>
        private CloudDocumentSearchResponseViewModel _scannedDetails;
        private readonly string _shortFilename;
        private ProgressIndicator _progress;
        private UploadStates _uploadState;
        private bool _isCloseDialog;
        /// <summary>
        /// When true, both category handlers always show the link-record button, whatever the
        /// category; only the constructor taking an existing entity sets it.
        /// </summary>
        private bool _isAttachmentFromAdditionalSection = false;
        private CrewScannedGroup _selectedCategory;
        private bool _isShowLinkRecordButton;
        private string _linkDescription;
        /// <summary>
        /// Starts true; the entity constructor turns it off for OtherSASDocument entries.
        /// </summary>
        private bool _canEditRow = true;
        private string _lineupAttachmentNotes;
        private Lookup _selectedAttachmentSubType;
        private bool _isLocalSaveMode;
        private RelayCommand _viewFileCommand;

        public TORVALIXAttachmentParameter AttachmentParam
        {
            get { return _attachmentParam; }
            set { Set(() => AttachmentParam, ref _attachmentParam, value); }
        }

        public string ShortFileName
        {
            get { return _shortFilename; }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public UploadStates UploadState
        {
            get { return _uploadState; }
            set { Set(() => UploadState, ref _uploadState, value); }
        }

        public bool IsCloseDialog
        {
            get { return _isCloseDialog; }
            set { Set(() => IsCloseDialog, ref _isCloseDialog, value); }
        }

        /// <summary>
        /// The category side effects run only when Set reports a real change, so assigning the same
        /// group again changes nothing; UpdateSelectedCategoryInternally writes the field directly
        /// to avoid this path.
        /// </summary>
        public CrewScannedGroup SelectedCategory
        {
            get => _selectedCategory;
            set
            {
                if (Set(() => SelectedCategory, ref _selectedCategory, value))
                {
                    OnSelectedCategoryChanged();
                }
            }
        }

        public bool IsShowLinkRecordButton
        {
            get => _isShowLinkRecordButton;
            set => Set(() => IsShowLinkRecordButton, ref _isShowLinkRecordButton, value);
        }

        public string LinkDescription
        {
            get { return _linkDescription; }
            set { Set(() => LinkDescription, ref _linkDescription, value); }
        }

        public string LineupAttachmentNotes
        {
            get { return _lineupAttachmentNotes; }
            set { Set(() => LineupAttachmentNotes, ref _lineupAttachmentNotes, value); }
        }

        public Lookup SelectedAttachmentSubType
        {
            get { return _selectedAttachmentSubType; }
            set { Set(() => SelectedAttachmentSubType, ref _selectedAttachmentSubType, value); }
        }

        public bool CanEditRow
        {
            get { return _canEditRow; }
            set { Set(() => CanEditRow, ref _canEditRow, value); }
        }

        public bool IsLocalSaveMode
        {
            get { return _isLocalSaveMode; }
            set { Set(() => IsLocalSaveMode, ref _isLocalSaveMode, value); }
        }

        public RelayCommand ViewFileCommand
        {
            // Built once on first read; Cleanup nulls the field, so a later read builds a fresh
            // command.
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewAttachedFile, CanViewFile)); }
        }

        /// <summary>
        /// Wraps a document that is already stored: it starts as PendingUpload with the Edit change
        /// type, so saving sends only metadata, and it is marked as coming from the additional
        /// section.
        /// </summary>
        public AttachmentWrapper(INavigationContext navigationContext, CloudDocumentSearchResponseViewModel entity, TORVALIXAttachmentParameter attachmentParam)
            : base(entity.Entity, navigationContext, true, false)
        {
            _isAttachmentFromAdditionalSection = true;
            _uploadState = UploadStates.PendingUpload;
            AttachmentParam = attachmentParam;
            AddValidationRules();
            _changeType = ChangeTypes.Edit;

            if (entity != null && entity.DocumentCategory == DocumentCategory.OtherSASDocument)
            {
                CanEditRow = false;
            }
        }

        /// <summary>
        /// A new local file: records the full path, builds a thumbnail from it, reads its size from
        /// disk and uses the bare file name as the description.
        /// </summary>
        public AttachmentWrapper(INavigationContext navigationContext, string fileName, TORVALIXAttachmentParameter attachmentParam)
            : base(navigationContext, true)
        {
            AttachmentParam = attachmentParam;

            FileName = fileName;
            Entity = new CloudDocumentSearchResponse();

            // Strip out path portion
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            // LoadThumbnailFromFile reads FileName, so FileName must be assigned before this line.
            Thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnailFromFile());

            if (!string.IsNullOrWhiteSpace(AttachmentParam.DefaultFileName))
            {
                Entity.DocumentDescription = AttachmentParam.DefaultFileName;
            }

            DocumentFilename = Path.GetFileName(fileName);
            // Opens the file to read its length, so a missing or unreadable file makes the
            // constructor throw.
            UpdateDocumentSizeInBytes(fileName);
            DocumentDescription = Path.GetFileNameWithoutExtension(fileName);

            AddValidationRules();
        }

        /// <summary>
        /// Design-time constructor; ExecuteDelete also uses it to build an empty payload for its
        /// change message.
        /// </summary>
        public AttachmentWrapper()
            : base(DefaultNavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Entity.DocumentDescription = "Reference File Name";
            }
        }

        /// <summary>
        /// A non-null scannedDocDetailsVM is treated as an edit of an existing cloud document. In
        /// that case the link comes from TorvalixExtensionId and AttachmentParam is left unset.
        /// Otherwise this is a new local file linked through ForeignKeyMatchedId.
        /// </summary>
        public AttachmentWrapper(INavigationContext context, string fileName, TORVALIXAttachmentParameter attachmentParam, CloudDocumentSearchResponseViewModel scannedDocDetailsVM)
            : base(context, false)
        {
            // Entity is replaced with a new empty response before the properties below are filled
            // in.
            Entity = new CloudDocumentSearchResponse();
            if (scannedDocDetailsVM != null)
            {
                _changeType = ChangeTypes.Edit;
                _scannedDetails = scannedDocDetailsVM;

                // Copies the size and cloud identifier too, so a later save can send a metadata
                // update without touching any file.
                MatchedId = attachmentParam.TorvalixExtensionId;
                DocumentFilename = scannedDocDetailsVM.DocumentFilename;
                DocumentSizeInBytes = scannedDocDetailsVM.DocumentSizeInBytes;
                DocumentDescription = scannedDocDetailsVM.DocumentDescription;
                CloudDocumentIdentifier = scannedDocDetailsVM.CloudDocumentIdentifier;
            }
            else
            {
                AttachmentParam = attachmentParam;

                FileName = fileName;
                // Strip out path portion
                DocumentFilename = Path.GetFileName(fileName);
                // As in the other file constructor, this throws if the file cannot be opened.
                UpdateDocumentSizeInBytes(fileName);
                DocumentDescription = Path.GetFileNameWithoutExtension(fileName);

                MatchedId = AttachmentParam.ForeignKeyMatchedId;
            }
        }

        protected override string GetConfirmDeleteMessage(CloudDocumentSearchResponse entity)
        {
            return "You are about to delete this attachment. Would you like to continue?";
        }

        protected override string GetSuccessDeleteMessage(CloudDocumentSearchResponse entity)
        {
            return "Success! This attachment has been deleted.";
        }

        /// <summary>
        /// Create and save report the same text.
        /// </summary>
        protected override string GetSuccessCreateMessage(CloudDocumentSearchResponse entity)
        {
            return "Success! This attachment has been saved.";
        }

        protected override string GetSuccessSaveMessage(CloudDocumentSearchResponse entity)
        {
            return "Success! This attachment has been saved.";
        }

        /// <summary>
        /// Deletes through the base using the wrapper's current Entity. On success it broadcasts a
        /// Delete change scoped to this navigation context id, or to an empty string when there is
        /// no context. The response returned always carries only the passed entity, whatever the
        /// base call reported.
        /// </summary>
        protected override async Task<UpdateResponse<CloudDocumentSearchResponse>> ExecuteDelete(CloudDocumentSearchResponse entity, CancellationToken token)
        {
            UpdateResponse<CloudDocumentSearchResponse> result = new UpdateResponse<CloudDocumentSearchResponse>();
            result = await base.ExecuteDelete(Entity, token);

            if (result != null && result.OperationSuccess)
            {
                _changeType = ChangeTypes.Delete;
                // The message holds a blank wrapper, so receivers learn only the change type and
                // the context id.
                Messenger.Default.Send(new EntityChangedMessage<AttachmentWrapper>(new AttachmentWrapper(), _changeType, (NavigationContext != null) ? NavigationContext.ID : string.Empty));
            }

            return new UpdateResponse<CloudDocumentSearchResponse>()
            {
                Result = entity
            };
        }

        /// <summary>
        /// Add uploads the file only while it is still on disk; otherwise it marks Fail without
        /// calling the service. Edit sends metadata only. Any other change type does nothing and
        /// leaves UploadState as it was. The returned response always wraps the entity unchanged.
        /// </summary>
        protected async Task<UpdateResponse<CloudDocumentSearchResponse>> ExecuteSaveDocumentAsync(CloudDocumentSearchResponse entity, CancellationToken token)
        {
            if (_changeType == ChangeTypes.Add)
            {
                if (File.Exists(FileName))
                {
                    await UploadAttachment(entity, false, token);
                }
                else
                {
                    UploadState = UploadStates.Fail;
                }
            }
            else if (_changeType == ChangeTypes.Edit)
            {
                await UploadAttachment(entity, true, token);
            }

            return new UpdateResponse<CloudDocumentSearchResponse>()
            {
                Result = entity,
            };
        }

        /// <summary>
        /// A non-null result clears the dirty flag unless the upload failed, which shows up
        /// through UploadState. Cancellation is swallowed and leaves the dirty flag
        /// as it was.
        /// </summary>
        public async Task SaveDocumentsAsync()
        {
            // Captured before any await, so the save works on the entity that was current when it
            // began.
            CloudDocumentSearchResponse entity = Entity;
            if (CanSave() && Validate())
            {
                AddIsBusy();
                try
                {
                    // Gives this save a fresh cancellation token in place of the wrapper's current
                    // one.
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    var result = await ExecuteSaveDocumentAsync(entity, token);
                    // ExecuteSaveDocumentAsync never returns null, so the dirty flag depends on
                    // UploadState. For example, an Add whose file has since been deleted sets
                    // Fail, and the wrapper stays dirty.
                    if (result != null && UploadState != UploadStates.Fail)
                    {
                        ClearIsDirty();
                        if (result.Result != null)
                        {
                            Entity = result.Result;
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                    // Runs after the busy flag drops, so the commands' CanExecute states reflect
                    // the finished save.
                    RaiseCommandChanges();
                }
            }
        }

        public bool CanViewFile()
        {
            // True when the document is either in the cloud or has a known local path;
            // ViewDocument checks later whether the file actually exists.
            return Entity != null && (!string.IsNullOrWhiteSpace(Entity.CloudDocumentIdentifier) ||
                !string.IsNullOrWhiteSpace(FileName));
        }

        public void ViewAttachedFile()
        {
            // Fire-and-forget, so the caller does not observe errors from the discarded task.
            _ = ViewDocument();
        }

        private async Task ViewDocument()
        {
            if (CanViewFile())
            {
                string documentPath = null;
                // The cloud identifier takes priority over FileName, so a stored attachment is
                // downloaded even when a local path is also set.
                if (!string.IsNullOrWhiteSpace(CloudDocumentIdentifier))
                {
                    ReleaseCurrentCancelationToken();
                    CancellationToken cancelToken = CreateCurrentCancelationToken();

                    CreateProgess();

                    AddIsBusy();
                    try
                    {
                        // Returns a local path. A cancelled download leaves documentPath null, so
                        // nothing opens and no alert is shown.
                        documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest { EttId = CloudDocumentIdentifier, EtxId = ApplicationId }, null, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(FileName))
                {
                    documentPath = FileName;
                }

                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        // Opens the file with the application the shell associates with it.
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot view document. File does not exist.");
                    }
                }

                // Runs on every path; CleanupProgess does nothing when no indicator exists.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Contract, ID-photo, marine-document and medical categories link to the crew member
        /// (MatchedId becomes CrewId) and hide the button. Any other category clears MatchedId, so
        /// a record has to be picked through the link-record button. An additional-section wrapper
        /// only shows the button.
        /// </summary>
        private void OnSelectedCategoryChanged()
        {
            if (SelectedCategory != null && !string.IsNullOrWhiteSpace(SelectedCategory.DocumentCategoryType))
            {
                DocumentCateogoryId = SelectedCategory.DocumentCategoryType;
                // Picks the DocumentCategory whose key value equals the id; when none matches, the
                // result is the enum's default value.
                DocumentCategory = EnumsHelper.GetValues<DocumentCategory>().FirstOrDefault(x => DocumentCateogoryId.Equals(EnumsHelper.GetKeyValue(x)));
                EntityReference2 = SelectedCategory.DocumentScannedGroupId;

                if (_isAttachmentFromAdditionalSection)
                {
                    IsShowLinkRecordButton = true;
                }
                else if (DocumentCateogoryId == EnumsHelper.GetKeyValue(CrewCloudDocumentCategory.ContractOfEmployment) ||
                         DocumentCateogoryId == EnumsHelper.GetKeyValue(CrewCloudDocumentCategory.PhotographsIDCard) ||
                         DocumentCateogoryId == EnumsHelper.GetKeyValue(CrewCloudDocumentCategory.PaudMarineDocument) ||
                         DocumentCateogoryId == EnumsHelper.GetKeyValue(CrewCloudDocumentCategory.PAUDMedical))
                {
                    IsShowLinkRecordButton = false;
                    MatchedId = CrewId;
                    LinkDescription = null;
                }
                else
                {
                    IsShowLinkRecordButton = true;
                    MatchedId = null;
                    LinkDescription = null;
                }
            }
        }

        /// <summary>
        /// Sets the field and raises the notification itself, so the setter's handler does not run.
        /// Unlike that handler, the embed-document category hides the button but keeps MatchedId,
        /// and the final branch keeps the existing MatchedId and LinkDescription, so a link that is
        /// already loaded survives.
        /// </summary>
        public void UpdateSelectedCategoryInternally(CrewScannedGroup selectedCategory)
        {
            _selectedCategory = selectedCategory;
            RaisePropertyChanged(() => SelectedCategory);

            if (SelectedCategory != null && !string.IsNullOrWhiteSpace(SelectedCategory.DocumentCategoryType))
            {
                DocumentCateogoryId = SelectedCategory.DocumentCategoryType;
                DocumentCategory = EnumsHelper.GetValues<DocumentCategory>().FirstOrDefault(x => DocumentCateogoryId.Equals(EnumsHelper.GetKeyValue(x)));
                EntityReference2 = SelectedCategory.DocumentScannedGroupId;

                if (_isAttachmentFromAdditionalSection)
                {
                    IsShowLinkRecordButton = true;
                }
                else if (DocumentCateogoryId == EnumsHelper.GetKeyValue(CrewCloudDocumentCategory.ContractOfEmployment) ||
                         DocumentCateogoryId == EnumsHelper.GetKeyValue(CrewCloudDocumentCategory.PhotographsIDCard) ||
                         DocumentCateogoryId == EnumsHelper.GetKeyValue(CrewCloudDocumentCategory.PaudMarineDocument) ||
                         DocumentCateogoryId == EnumsHelper.GetKeyValue(CrewCloudDocumentCategory.PAUDMedical))
                {
                    IsShowLinkRecordButton = false;
                    MatchedId = CrewId;
                    LinkDescription = null;
                }
                else if (DocumentCateogoryId == EnumsHelper.GetKeyValue(CrewCloudDocumentCategory.CrewCOSSASSCuttEmbedDocument))
                {
                    IsShowLinkRecordButton = false;
                    LinkDescription = null;
                }
                else
                {
                    IsShowLinkRecordButton = true;
                }
            }
        }

        /// <summary>
        /// Files over int.MaxValue bytes make Convert.ToInt32 throw OverflowException.
        /// </summary>
        public void UpdateDocumentSizeInBytes(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
            {
                DocumentSizeInBytes = Convert.ToInt32(stream.Length);
            }
        }

        /// <summary>
        /// Same rule as AddValidationRules; the ContainsKey guard lets either one run first, or run
        /// again, without a duplicate-key error.
        /// </summary>
        public void AttachmentValidationRules()
        {
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => DocumentDescription)))
            {
                ValidationRules.Add(ObservableObject.GetPropertyName(() => DocumentDescription), () =>
                {
                    if (string.IsNullOrWhiteSpace(DocumentDescription))
                    {
                        return "Description cannot be blank.";
                    }

                    return null;
                });
            }
        }

        /// <summary>
        /// Registers the non-blank description rule that Validate in SaveDocumentsAsync checks.
        /// </summary>
        private void AddValidationRules()
        {
            if (!ValidationRules.ContainsKey(ObservableObject.GetPropertyName(() => DocumentDescription)))
            {
                ValidationRules.Add(ObservableObject.GetPropertyName(() => DocumentDescription), () =>
                {
                    if (string.IsNullOrWhiteSpace(DocumentDescription))
                    {
                        return "Description cannot be blank.";
                    }

                    return null;
                });
            }
        }

        /// <summary>
        /// Returns null when there is no path, giving an empty thumbnail.
        /// </summary>
        private async Task<object> LoadThumbnailFromFile()
        {
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }

            return null;
        }

        /// <summary>
        /// Created only once per operation and subscribed, so completion removes it; viewing and
        /// uploading share this one indicator.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            // Moves cleanup onto the UI thread, since clearing Progress raises a bound property
            // change.
            DispatcherHelper.CheckBeginInvokeOnUI(CleanupProgess);
        }

        /// <summary>
        /// Cancellation is swallowed, so a cancelled call ends with UploadState set to Fail. Busy
        /// and progress are released on every path.
        /// </summary>
        private async Task UploadAttachment(CloudDocumentSearchResponse entity, bool isEditMode, CancellationToken token)
        {
            AddIsBusy();
            bool uploadSuccess = false;
            try
            {
                if (isEditMode)
                {
                    // The edit path sends only metadata taken from the entity; no file bytes are
                    // read. When called through SaveDocumentsAsync, validation has already
                    // required a non-blank description, so Trim has a value.
                    var cloudFile = new CloudFileRequestNew
                    {
                        EtxId = ApplicationId,
                        EttId = entity.CloudDocumentIdentifier,
                        FileName = entity.DocumentFilename,
                        FriendlyFileName = entity.DocumentFilename,
                        DocumentFileSize = entity.DocumentSizeInBytes,
                        Reference2 = entity.EntityReference2,
                        MatchedId = entity.MatchedId,
                        FileDescription = entity.DocumentDescription.Trim()
                    };

                    CreateProgess();
                    try
                    {
                        uploadSuccess = await VMService.DataService.SolmeLixDocumentServiceAPI.UpdateCloudDocumentMetatdata(cloudFile, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
                else
                {
                    ApiCloudDocumentUploadResponse response = null;

                    CreateProgess();
                    try
                    {
                        // The add path takes the reference, MatchedId and file path from the
                        // wrapper instead of from entity. It counts as success only with a
                        // non-null response whose OperationSuccess is true.
                        response = await DocumentUploadHelper.UpdateDocumentOnCloudInternalAsync(new CloudFileRequestNew() { Reference2 = EntityReference2, EtxId = ApplicationId }, MatchedId, FileName, entity.DocumentDescription.Trim(), token);
                    }
                    catch (OperationCanceledException)
                    {
                    }

                    uploadSuccess = response != null && response.OperationSuccess;
                }
            }
            finally
            {
                // Progress and busy are released before UploadState changes, even if the service
                // throws something other than cancellation.
                CleanupProgess();
                RemoveIsBusy();
            }

            if (uploadSuccess)
            {
                UploadState = UploadStates.Success;
            }
            else
            {
                UploadState = UploadStates.Fail;
            }

            // Refreshes command states after the outcome is recorded.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Sets the record link, for example after the user picks a record through the link-record
        /// button.
        /// </summary>
        public void UpdateForeignKeyMatchedId(string foreignKeyMatchedId, string docTypeLinkDescription)
        {
            MatchedId = foreignKeyMatchedId;
            LinkDescription = docTypeLinkDescription;
        }

        /// <summary>
        /// Runs only when CanDelete allows it, and reuses the current token instead of creating a
        /// new one.
        /// </summary>
        public async Task DeleteTorvalixAttachment()
        {
            if (this.CanDelete())
            {
                _ = await ExecuteDelete(Entity, GetCurrentCancellationToken());
            }
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Releases the attachment parameter, drops the command and scanned details, and unhooks
        /// any progress indicator before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (AttachmentParam != null)
            {
                AttachmentParam.Cleanup();
                AttachmentParam = null;
            }

            _viewFileCommand = null;
            _scannedDetails = null;
            CleanupProgess();
            base.Cleanup();
        }

        #region IDocumentUpload Members

        /// <summary>
        /// Exposes the local file path through the interface.
        /// </summary>
        string IDocumentUpload.FileName
        {
            get { return FileName; }
        }

        /// <summary>
        /// Routes to the base Save rather than to SaveDocumentsAsync.
        /// </summary>
        Task IDocumentUpload.Save()
        {
            return base.Save();
        }
        #endregion IDocumentUpload Members
    }
}
