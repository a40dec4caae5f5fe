/*
 * Wraps one cloud document entity as an attachment item in a list. Each item can show a thumbnail,
 * open its file, save a new local file as a vessel document and delete a stored one. The
 * constructors set the file names and the thumbnail source. They then call SetVesselProfile, which
 * decides whether transfer to office is enabled and, for new items, sets the entity's IsFileSync
 * flag. ViewDocument, ExecuteSave and ExecuteDelete share the base class's current cancellation
 * token and busy counter. Save and delete report back to the owning list through Messenger tokens
 * built from the parent id.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.Vessel;
using DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Attachments
{
    /// <summary>
    /// Implements IDocumentUpload, so upload lists can call Save through the interface without
    /// knowing the view model type.
    /// </summary>
    [Obsolete]
    public class AttachmentWrapper : CloudDocumentEntityViewModel, IDocumentUpload
    {
        public string Title
        {
            // Reads EttDesc from the entity on every get and caches it in _title, so Set compares
            // new values against the entity's current text.
            get => _title = Entity?.EttDesc;
            set
            {
                // The entity is written only when Set reports a change; writing Title needs Entity
                // to be set.
                if (Set(() => Title, ref _title, value))
                {
                    Entity.EttDesc = value;
                }
            }
        }
        /// <summary>
        /// The file path, its name without extension and the thumbnail are fixed in the
        /// constructor; only CleanupThumbnail clears _thumbnail.
        /// </summary>
        public string FileName => _fileName;
        public string ShortFileName => _shortFilename;
        public BaseImageViewModel Thumbnail => _thumbnail;
        /// <summary>
        /// Holds the download progress only while ViewDocument runs: CreateProgess sets it and
        /// CleanupProgess clears it.
        /// </summary>
        public ProgressIndicator Progress
        {
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }

        /// <summary>
        /// ExecuteSave sets the backing field to Success directly and raises the change itself;
        /// once it is Success, later saves skip the upload.
        /// </summary>
        public UploadStates UploadState
        {
            get => _uploadState;
            set => Set(() => UploadState, ref _uploadState, value);
        }

        public bool IsDeleted
        {
            get => _isDeleted;
            set => Set(() => IsDeleted, ref _isDeleted, value);
        }

        /// <summary>
        /// Set true as the upload starts. It makes CanSave false and stops Cleanup from releasing
        /// the thumbnail and base state.
        /// </summary>
        public bool IsDocumentUploaded
        {
            get => _isDocumentUploaded;
            set { Set(() => IsDocumentUploaded, ref _isDocumentUploaded, value); }
        }

        /// <summary>
        /// Forms the "AddDocument" and "DeleteDocument" Messenger tokens, so only the list with the
        /// same parent id reacts.
        /// </summary>
        public string ParentId
        {
            get => _parentId;
            set => Set(() => ParentId, ref _parentId, value);
        }
        public bool IsSelected
        {
            get => _isSelected;
            set => Set(() => IsSelected, ref _isSelected, value);
        }
		public bool TransferToOffice
        {
            get => _transferToOffice;
            set => Set(() => TransferToOffice, ref _transferToOffice, value);
        }
        public string Notes
        {
            get => _notes;
            set => Set(() => Notes, ref _notes, value);
        }

        /// <summary>
        /// Has no setter; the constructors and SetVesselProfile write the field and raise the
        /// change by hand.
        /// </summary>
        public bool IsTransferToOfficeEnabled => _isTransferToOfficeEnabled;
		
        /// <summary>
        /// Builds an item for an entity that already exists. The thumbnail comes from the server
        /// through GetThumbnail, Notes start from EttDesc, and count becomes Index.
        /// </summary>
        public AttachmentWrapper(INavigationContext navigationContext, CloudDocumentEntity entity, string fileName, DocumentCategory category, int count, string vesselId, string parentId, int? _attachmentProfileStatus)
            : base(entity, navigationContext)
        {
            _fileName = fileName;
            FkMatchedId = entity.FkMatchedId;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            _thumbnail = new BaseImageViewModel(NavigationContext, GetThumbnail());
            IsDocumentUploaded = false;
            Notes = entity.EttDesc;
            IsDeleted = Entity.CloudStatus == CloudUploadStatus.Delete;
            _documentCategory = category;
            Index = count;
            _vesselId = vesselId;
            _parentId = parentId;

            // isEdit is true when the entity already has an EttId; SetVesselProfile then leaves
            // IsFileSync alone.
            SetVesselProfile(_attachmentProfileStatus, entity is CloudDocumentEntity && !string.IsNullOrWhiteSpace(entity.EttId));
            
            if (entity is CloudDocumentEntity && !string.IsNullOrWhiteSpace(entity.EttId))
            {
                // Stored entities recompute the flag. A status of 1 or 2, or an already enabled
                // flag, turns it on, but IsFileSync always turns it off. Example: outside vessel
                // view with isEdit true, the flag stays true; if IsFileSync is true, the result is
                // false.
                _isTransferToOfficeEnabled = (IsTransferToOfficeEnabled || _attachmentProfileStatus == 1 || _attachmentProfileStatus == 2) && !IsFileSync;
            }
            // Raised after the recomputation because the property has no setter to do it.
            RaisePropertyChanged(() => IsTransferToOfficeEnabled);
        }

        /// <summary>
        /// Builds an item for a new local file. The thumbnail is read from the file, and the title
        /// and stored file name are the name without extension, e.g. "C:\docs\plan.pdf" gives
        /// "plan". isEdit is false, so IsFileSync follows the profile status.
        /// </summary>
        public AttachmentWrapper(INavigationContext navigationContext, string vesselId, string matchId, string fileName, string parentId, DocumentCategory category, int? attachmentProfileStatus)
            : base(navigationContext, true)
        {
            _documentCategory = category;
            _fileName = fileName;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
            VesId = vesselId;
            FkMatchedId = matchId;
            // Starting EttDesc at the short name lets the Title validation pass at once;
            // ExecuteSave adds the extension back, giving "plan.pdf".
            EttDesc = ShortFileName;
            EttFileName = ShortFileName;
            EttCreatedOn = DateTime.Now;
            IsDocumentUploaded = false;
            IsDeleted = Entity.CloudStatus == CloudUploadStatus.Delete;
            ParentId = parentId;
            SetVesselProfile(attachmentProfileStatus, false);
        }

        /// <summary>
        /// Parameterless constructor for the designer; it fills sample data only in design mode.
        /// </summary>
        public AttachmentWrapper()
            : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _fileName = @"C:\Back Up\Test File Name.txt";
                Entity = new CloudDocumentEntity { EttDesc = "File Description", EttCreatedOn = DateTime.Now };
            }
        }
        /// <summary>
        /// In vessel view, BeingProfiled disables transfer, Failed enables it and NewFilter
        /// disables it. For new items these also set IsFileSync to true, false and false. Any other
        /// status leaves both values unchanged. Outside vessel view, only new items change:
        /// transfer is disabled and IsFileSync is set to true.
        /// </summary>
        private void SetVesselProfile(int? vesselProfileStatus, bool isEdit)
        {
            if (IsVesselView)
            {
                if (vesselProfileStatus == (int)AttachmentProfileStatus.BeingProfiled)
                {
                    _isTransferToOfficeEnabled = false;
                    if (!isEdit)
                        Entity.IsFileSync = true;
                }
                else if (vesselProfileStatus == (int)AttachmentProfileStatus.Failed)
                {
                    _isTransferToOfficeEnabled = true;
                    if (!isEdit)
                        Entity.IsFileSync = false;
                }
                else if (vesselProfileStatus == (int)AttachmentProfileStatus.NewFilter)
                {
                    _isTransferToOfficeEnabled = false;
                    if (!isEdit)
                        Entity.IsFileSync = false;
                }
            }
            else
            {
                if (!isEdit)
                {
                    _isTransferToOfficeEnabled = false;
                    Entity.IsFileSync = true;
                }
            }
            RaisePropertyChanged(() => IsTransferToOfficeEnabled);
        }
        /// <summary>
        /// Registers the rule that a blank or whitespace EttDesc fails with "Title cannot be
        /// blank."; the owner must call this for the rule to apply.
        /// </summary>
        public void AddValidationRules()
        {
            AddPropertyValidation(() => EttDesc, () => string.IsNullOrWhiteSpace(EttDesc) ? "Title cannot be blank." : null);
        }

        /// <summary>
        /// Returns null when there is no local path, so the thumbnail view gets no image.
        /// </summary>
        private async Task<object> LoadThumbnail()
        {
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }

            return null;
        }

        /// <summary>
        /// Replaces the shared cancellation token with a new one for this download. Only the first
        /// thumbnail's id is used. The method returns null when there is no thumbnail id, no
        /// response or no bytes.
        /// </summary>
        public async Task<object> GetThumbnail()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            ImageSource bitmap = null;

            if (Entity != null && Entity.Thumbnails != null && Entity.Thumbnails.Any() &&
                !string.IsNullOrWhiteSpace(Entity.Thumbnails.FirstOrDefault().ThbId))
            {
                var request = new ThumbnailDownloadRequestNew()
                {
                    ThumbnailId = Entity.Thumbnails.FirstOrDefault().ThbId
                };

                var response = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(request, token).WithCatchCancellation();

                if (response != null && response.DocumentBytes != null)
                {
                    // The bytes are wrapped in a MemoryStream, which the helper disposes after
                    // building the image.
                    bitmap = StreamHelper.GetImageAndDisposeStream(new MemoryStream(response.DocumentBytes));
                }
            }

            return bitmap;
        }

        /// <summary>
        /// Starts true; SetVesselProfile and the first constructor may turn it off.
        /// </summary>
        private bool _isTransferToOfficeEnabled = true;
        private readonly string _fileName;
        private readonly string _shortFilename;
        private DocumentCategory _documentCategory;
        private BaseImageViewModel _thumbnail;
        private ProgressIndicator _progress;
        private RelayCommand _viewFileCommand;
        private string _vesselId;
        private string _title;
        private UploadStates _uploadState;
        private bool _isDeleted;
        private bool _isDocumentUploaded;
        private string _parentId;
        private bool _isSelected;
        private bool _transferToOffice;
        private string _notes;
        /// <summary>
        /// Created on first access; Cleanup nulls it, so a later access builds a new command.
        /// </summary>
        public RelayCommand ViewFileCommand => _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
        public bool CanViewFile()
        {
            // A file can be viewed when the entity exists and has a cloud id or a local path, e.g.
            // empty EttId with FileName "C:\a.pdf" gives true.
            return !(Entity == null || (string.IsNullOrWhiteSpace(Entity.EttId) && string.IsNullOrWhiteSpace(FileName)));
        }

        public void ViewFile()
        {
            // The task is not awaited; ViewDocument manages its own busy state and progress.
            var t = ViewDocument();
        }

        /// <summary>
        /// Uses the cloud copy when EttId is set, otherwise the local path, then opens the result.
        /// </summary>
        private async Task ViewDocument()
        {
            if (CanViewFile())
            {
                string documentPath = null;

                if (!string.IsNullOrWhiteSpace(EttId))
                {
                    AddIsBusy();
                    // The file type is the DocumentFileType whose key value equals the extension
                    // of EttFileName, e.g. "plan.pdf" gives ".pdf". If none matches,
                    // FirstOrDefault gives the enum's default value.
                    var request = new CloudDocumentDownloadRequest
                    {
                        Identifier = EttId,
                        DocumentCategory = _documentCategory,
                        DocumentFileType = EnumsHelper.GetValues<DocumentFileType>()
                                                      .FirstOrDefault(
                                                          x =>
                                                          EnumsHelper.GetKeyValue(x) ==
                                                          Path.GetExtension(EttFileName))
                    };
                    // A new token and a progress indicator are made before the download; the
                    // service reports into Progress.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    CreateProgess();
                    // Cancellation is swallowed, leaving documentPath null, so nothing is opened.
                    try
                    {
                        documentPath = await VMService.DataService.DocumentService.
                            GetCloudEntityDocument(request, Progress, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                }
                else if (!string.IsNullOrWhiteSpace(FileName))
                {
                    documentPath = FileName;
                }

                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    // A missing file leads to an error alert instead of an exception from
                    // Process.Start.
                    if (File.Exists(documentPath))
                    {
                        // Opens the file with the application the shell associates with its
                        // extension.
                        System.Diagnostics.Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot view document. File does not exist.");
                    }
                }
                // Runs after both branches, so progress and busy state are cleared whatever
                // happened.
                CleanupProgess();
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Builds a multi-select open dialog. A non-blank fileFilter replaces the default list of
        /// document and image types.
        /// </summary>
        public static FileDialogParameters GetDialogParameters(string fileFilter)
        {
            var dialog = new FileDialogParameters(multiSelect: true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilter) ? fileFilter : 
                "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|" +
                "bmp files (.bmp)|*.bmp|png files (.png)|*.png|" +
                "CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)" +
                "|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|" +
                "*.doc|Excel Files (.xls)|*.xls |" + 
                "All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png;*.ppt;*.pptx",
                Title = "Open",
                Multiselect = true,
            };
            // Half the segment count is the number of filter pairs, which is the 1-based index of
            // the last pair. The default filter has 13 pairs, 26 segments, so index 13 selects
            // "All Files".
            dialog.FilterIndex = dialog.Filter.Split('|').Length / 2;

            return dialog;
        }

        /// <summary>
        /// Checks every file, not stopping at the first failure, and shows all errors in one
        /// warning. Each file must exist, because FileInfo.Length throws otherwise.
        /// </summary>
        public static bool CanUploadFiles(string[] files)
        {
            var dialog = GetDialogParameters(null);
            dialog.FileNames = files;
            var result = true;
            var errors = "";
            foreach (var file in files)
            {
                dialog.FileName = file;
                if (!dialog.ValidateSelectedFileForExtension())
                {
                    errors += string.Format("File {0} is not a acceptable type!", file) + Environment.NewLine;
                    result = false;
                }

                // Size in MiB. For example, 3,145,728 bytes gives 3.0 and is rejected, 2,097,152
                // bytes gives exactly 2.0 and passes, and 0 bytes gives the zero-byte error. A
                // file of the wrong type that is also too large adds two lines.
                var size = new FileInfo(file).Length / 1048576d;
                if (size > 2)
                {
                    errors += string.Format("File {0} is greater than 2 MB!", file) + Environment.NewLine;
                    result = false;
                }
                else if (size <= 0)
                {
                    errors += string.Format("File {0} is a 0 byte file!", file) + Environment.NewLine;
                    result = false;
                }
            }
            if (!result)
            {
                // Resolved through ServiceLocator because this static method has no VMService
                // instance.
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Warning, errors.Trim());
            }
            return result;
        }

        /// <summary>
        /// Creates the indicator only once and subscribes so that completion clears it.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        /// <summary>
        /// A change in dirty state refreshes the command states.
        /// </summary>
        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            RaiseCommandChanges();
        }

        protected override void RaiseCommandChanges()
        {
            // ViewFileCommand's CanExecute depends on Entity, EttId and FileName, so it is raised
            // along with the base commands.
            if (ViewFileCommand != null)
            {
                ViewFileCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Once the document is uploaded, saving is turned off so the same file is not sent again.
        /// </summary>
        public override bool CanSave()
        {
            return base.CanSave() && !IsDocumentUploaded;
        }
        /// <summary>
        /// The flags are set before the service call, so CanSave is already false while the request
        /// runs.
        /// </summary>
        protected override async Task<UpdateResponse<CloudDocumentEntity>> ExecuteSave(CloudDocumentEntity entity, CancellationToken cancelToken)
        {
            AddIsBusy();

            bool showSuccessMessage = false;
            if (_uploadState != UploadStates.Success)
            {
                IsDocumentUploaded = true;
                _uploadState = UploadStates.Success;
                RaisePropertyChanged(() => UploadState);
                var newDocuments = new List<VesselDocument>();
                UpdateResponse<List<VesselDocument>> resultingNewDocuments = null;
                // Only a new attachment without an EttId is added; a stored entity sends an empty
                // list.
                if (string.IsNullOrWhiteSpace(EttId))
                {
                    // ID must be a GUID string, or the Guid constructor throws FormatException.
                    // The title is the description plus the local extension, e.g. "plan" + ".pdf".
                    newDocuments.Add(
                        new VesselDocument
                        {
                            FilePath = FileName,
                            VlkId = EnumsHelper.GetKeyValue(VesselDocumentType.NewAttachment),
                            UniqueIdentifier = new Guid(ID),
                            IsDeleted = false,
                            Title = entity.EttDesc + Path.GetExtension(FileName),
                            VesId = VesId,
                            Comment = Notes
                        });
                }
                // Cancellation is swallowed, and the busy count started above is released in
                // finally.
                try
                {
                    resultingNewDocuments = await VMService.DataService.VesselServiceCoreAPI.SaveVesselDocument(newDocuments, true, cancelToken);
                    if (resultingNewDocuments != null && resultingNewDocuments.Result != null &&
                        resultingNewDocuments.Result.Any())
                    {
                        foreach (var document in resultingNewDocuments.Result)
                        {
                            // The success message is shown only when a new local file was sent and
                            // the service returned at least one document.
                            if ((!string.IsNullOrWhiteSpace(FileName) && string.IsNullOrWhiteSpace(EttId)))
                            {
                                showSuccessMessage = true;
                            }
                        }
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            if (showSuccessMessage)
            {
                // Tells the owning list, keyed by parent id, that a document was added.
                Messenger.Default.Send(true, "AddDocument" + ParentId);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Document(s) saved successfully in GA & Drawings.");
            }
            // Returns an empty response on every path; results are reported through Messenger and
            // alerts.
            return new UpdateResponse<CloudDocumentEntity>();
        }
        protected override string GetConfirmDeleteMessage(CloudDocumentEntity entity)
        {
            return "Are you sure you want to delete attachment?";
        }

        /// <summary>
        /// Deletion is allowed only when the Vessel module security key grants permission.
        /// </summary>
        public override bool CanDelete()
        {
            var key = VMService.ModuleService.GetSecurityKey("Vessel", "06BCD9E9-416D-44E3-BB77-DD6EE4CD32A2");
            return key.Permission;
        }
        /// <summary>
        /// Deletes in two stages. The vessel document is first marked deleted through the vessel
        /// service, then each cloud file it returns is removed.
        /// </summary>
        protected override async Task<UpdateResponse<CloudDocumentEntity>> ExecuteDelete(CloudDocumentEntity entity, CancellationToken token)
        {
            AddIsBusy();

            var IsFileDeleted = false;
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var deletedDocuments = new List<VesselDocument>();
            // Only stored items with an EttId are sent; VdcId carries the matched id.
            if (!string.IsNullOrWhiteSpace(EttId))
            {
                deletedDocuments.Add(
                        new VesselDocument
                        {
                            FilePath = FileName,
                            VlkId = EnumsHelper.GetKeyValue(VesselDocumentType.NewAttachment),
                            UniqueIdentifier = new Guid(ID),
                            IsDeleted = true,
                            Title = Path.GetFileName(FileName),
                            VesId = _vesselId,
                            EttId = EttId,
                            VdcId = FkMatchedId
                        });
            }

            try
            {
                var resultingDeletedDocuments = await VMService.DataService.VesselServiceCoreAPI.SaveVesselDocument(deletedDocuments, true, cancelToken);
                if (resultingDeletedDocuments != null && resultingDeletedDocuments.Result != null &&
                    resultingDeletedDocuments.Result.Any())
                {

                    foreach (var document in resultingDeletedDocuments.Result)
                    {
                        // Each returned document with an EttId has its cloud file deleted in the
                        // VesselGADrawings category. The file type comes from the lowercased
                        // extension of its Title, e.g. "Plan.PDF" gives ".pdf".
                        if (!string.IsNullOrWhiteSpace(document.EttId))
                        {
                            var request = new CloudDocumentDeleteRequest
                            {
                                Identifier = document.EttId,
                                DocumentCategory = DocumentCategory.VesselGADrawings,
                                DocumentFileType = EnumsHelper.GetValues<DocumentFileType>()
                                                      .FirstOrDefault(
                                                          x =>
                                                          EnumsHelper.GetKeyValue(x) ==
                                                          Path.GetExtension(document.Title).ToLower())
                            };
                            ReleaseCurrentCancelationToken();
                            // The delete call runs on the thread pool and is awaited before the
                            // next document.
                            await Task.Run(() => VMService.DataService.DocumentService
                                .DeleteCloudEntityDocument(
                                    request, GetCurrentCancellationToken())); 
                        }
                        // Any returned document counts as a deletion, whether or not it had an
                        // EttId.
                        IsFileDeleted = true;
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (IsFileDeleted)
            {
                // Tells the owning list, keyed by parent id, that a document was removed.
                Messenger.Default.Send(IsFileDeleted, "DeleteDocument" + _parentId);
                VMService.DialogService.AlertOnUI(MessageType.Success, "Document(s) deleted successfully.");
            }

            return new UpdateResponse<CloudDocumentEntity>();
        }

        protected override string GetSuccessCreateMessage(CloudDocumentEntity entity)
        {
            return "Document(s) saved successfully in GA & Drawings.";
        }

        /// <summary>
        /// The handler is removed before the indicator is dropped, so the old indicator keeps no
        /// reference to this item.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        /// <summary>
        /// Releases the thumbnail view model's resources and drops the reference.
        /// </summary>
        private void CleanupThumbnail()
        {
            if (Thumbnail != null)
            {
                Thumbnail.Cleanup();
                _thumbnail = null;
            }
        }
        /// <summary>
        /// While the document is uploaded, the thumbnail and base state are kept; only progress and
        /// the command are released. CleanupAll does the full release.
        /// </summary>
        public override void Cleanup()
        {
            CleanupProgess();
            _viewFileCommand = null;
            if (!IsDocumentUploaded)
            {
                CleanupThumbnail();
                base.Cleanup();
            }
        }
        /// <summary>
        /// Releases the thumbnail and base state whatever the upload state.
        /// </summary>
        public void CleanupAll()
        {
            CleanupThumbnail();
            base.Cleanup();
        }
        /// <summary>
        /// Explicit interface member that forwards to the base Save.
        /// </summary>
        Task IDocumentUpload.Save()
        {
            return Save();
        }
    }
}
