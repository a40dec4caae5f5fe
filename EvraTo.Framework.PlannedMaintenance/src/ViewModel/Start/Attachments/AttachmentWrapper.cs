/*
 * Wraps one cloud document entity as an attachment row that can be shown, opened, validated and
 * queued for upload. It is built in one of three ways: from an existing entity with a category,
 * from a newly chosen local file, or empty for the designer. The first two set transfer and sync
 * flags from a vessel profile status before anything else. Opening a file either downloads it
 * through the document service while a progress indicator and busy state are active, or uses the
 * local path directly. Saving does not call a service here; it marks the row as uploaded and
 * announces it to listeners keyed by the parent id.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using System.Threading;
using System.Windows;
using Environment = System.Environment;
using EvraTo.Framework.Common.Helpers;
using System.Windows.Media;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Extensions;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Attachments
{
    public class AttachmentWrapper :CloudDocumentEntityViewModel, IDocumentUpload
    {
        #region Fields
        private DocumentCategory _documentCategory;
        private string _title;
        private string _fileName;
        /// <summary>
        /// Set only in the two main constructors, from the path without directory or extension, so
        /// it never follows later FileName changes.
        /// </summary>
        private readonly string _shortFilename;
        private ProgressIndicator _progress;
        private UploadStates _uploadState;

        bool _isDeleted;
        bool _isDocumentUploaded;
        private string _parentId;
        private bool _isSelected;
        private bool _transferToOffice;
        /// <summary>
        /// Starts true and is changed only by SetVesselProfile and the first constructor; there is
        /// no setter, so each change is followed by a manual property-changed notification.
        /// </summary>
        bool _isTransferToOfficeEnabled = true;
        #endregion Fields

        #region Properties

        public string Title
        {
            get
            {
                // The getter reloads the backing field from the entity on every read, so Set in
                // the setter compares against the entity's current description and writes back
                // only when the value really differs.
                return _title = Entity != null ? Entity.EttDesc : null;
            }
            set
            {
                if (Set(() => Title, ref _title, value))
                {
                    Entity.EttDesc = value;
                }
            }
        }

        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                Set(() => FileName, ref _fileName, value);
            }
        }

        public string ShortFileName
        {
            get
            {
                return _shortFilename;
            }
        }

        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => Progress, ref _progress, value);
            }
        }

        public UploadStates UploadState
        {
            get
            {
                return _uploadState;
            }
            set
            {
                Set(() => UploadState, ref _uploadState, value);
            }
        }
 
        public bool IsDeleted
        {
            get
            {
                return _isDeleted;
            }
            set
            {
                Set(() => IsDeleted, ref _isDeleted, value);
            }
        }

        public bool IsDocumentUploaded
        {
            get
            {
                return _isDocumentUploaded;
            }
            set
            {
                Set(() => IsDocumentUploaded, ref _isDocumentUploaded, value);
            }
        }

        public string ParentId
        {
            get { return _parentId; }
            set
            {
                Set(() => ParentId, ref _parentId, value);
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        public bool TransferToOffice
        {
            get { return _transferToOffice; }
            set
            {
                Set(() => TransferToOffice, ref _transferToOffice, value);
            }
        }

        public bool IsTransferToOfficeEnabled
        {
            get { return _isTransferToOfficeEnabled; }
        }
        #endregion Properties

        #region Commands

        private RelayCommand _viewFileCommand;

        public RelayCommand ViewFileCommand
        {
            get
            {
                // Created lazily on first access, so RaiseCommandChanges below also creates the
                // command if nothing has asked for it yet.
                return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
            }
        }

        #endregion Commands

        #region Constructors
        public AttachmentWrapper(INavigationContext navigationContext, CloudDocumentEntity entity, string fileName, DocumentCategory category, int index, int? attachementStatus)
            : base(entity, navigationContext)
        {
            // Runs before the file name and category are stored because it only needs the status
            // and whether the entity already has an id, which marks it as an edit rather than a
            // new attachment.
            SetVesselProfile(attachementStatus, entity != null && !string.IsNullOrWhiteSpace(entity.EttId));

            _fileName = fileName;
            FkMatchedId = entity.FkMatchedId;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            // An existing entity gets its thumbnail from the server by thumbnail id, unlike the
            // file-based constructor, which builds it from the local file.
            Thumbnail = new BaseImageViewModel(NavigationContext, GetThumbnail());
            IsDocumentUploaded = false;
            IsDeleted = Entity.CloudStatus == CloudUploadStatus.PendingDeleted;
            _documentCategory = category;
            Index = index;

            if (entity != null && !string.IsNullOrWhiteSpace(entity.EttId))
            {
                // For a saved entity the flag ends up true only when file sync is off and the flag
                // was already true or the status is 1 or 2. For example, status 2 with IsFileSync
                // false gives true, while any status with IsFileSync true gives false.
                _isTransferToOfficeEnabled = (_isTransferToOfficeEnabled || attachementStatus == 1 || attachementStatus == 2) && !IsFileSync ? true : false;
            }

            RaisePropertyChanged(() => IsTransferToOfficeEnabled);
        }

        public AttachmentWrapper(INavigationContext navigationContext, string vesselId, string matchId, string fileName, string parentId, DocumentCategory category, int index, int? attachementStatus)
            :base(navigationContext, true)
        {
            // isEdit is false here unless base construction already supplied an EttId, so a new
            // attachment normally gets its sync flag from the profile.
            SetVesselProfile(attachementStatus, !string.IsNullOrWhiteSpace(EttId));

            _documentCategory = category;
            _fileName = fileName;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            // Starts the thumbnail from the local file path; an empty FileName yields a null
            // thumbnail source.
            Thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());

            VesId = vesselId;
            FkMatchedId = matchId;

            // Description and stored file name both start as the name without extension, so
            // "C:\docs\Report.pdf" gives "Report" for each.
            EttDesc = ShortFileName;
            EttFileName = ShortFileName;
            EttCreatedOn = DateTime.Now;
            IsDocumentUploaded = false;
            IsDeleted = Entity.CloudStatus == CloudUploadStatus.PendingDeleted;
            ParentId = parentId;
            Index = index;
        }

        public AttachmentWrapper()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _fileName = @"C:\Back Up\Test File Name.txt";
                Entity = new CloudDocumentEntity()
                {
                    EttDesc = "File Description",
                    EttCreatedOn = DateTime.Now,
                };
            }
        }
        #endregion Constructors

        #region Private Methods

        /// <summary>
        /// Maps the status as follows: 1 disables transfer and turns sync on; 2 enables transfer
        /// and turns sync off; 3 disables transfer and turns sync off. Null or any other value
        /// leaves both untouched. The sync flag is written only for new attachments (isEdit false),
        /// never for edits.
        /// </summary>
        private void SetVesselProfile(int? vesselProfileStatus, bool isEdit)
        {
            if (IsVesselView)
            {
                if (vesselProfileStatus != null)
                {
                    if (vesselProfileStatus == 1)
                    {
                        _isTransferToOfficeEnabled = false;
                        if (!isEdit)
                        {
                            Entity.IsFileSync = true;
                        }
                    }
                    else if (vesselProfileStatus == 2)
                    {
                        _isTransferToOfficeEnabled = true;
                        if (!isEdit)
                        {
                            Entity.IsFileSync = false;
                        }
                    }
                    else if (vesselProfileStatus == 3)
                    {
                        _isTransferToOfficeEnabled = false;
                        if (!isEdit)
                        {
                            Entity.IsFileSync = false;
                        }
                    }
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

        protected override void OnIsDirtyChanged()
        {
            base.OnIsDirtyChanged();
            // Re-evaluates ViewFileCommand's can-execute state whenever the dirty state flips.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Not called by any constructor, so the owner must call it for the blank-title rule to
        /// apply; whitespace-only titles count as blank.
        /// </summary>
        public void AddValidationRules()
        {
            AddPropertyValidation(() => EttDesc, () => string.IsNullOrWhiteSpace(EttDesc) ? "Title cannot be blank." : null);
        }

        private async Task<object> LoadThumbnail()
        {
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }
            return null;
        }

        public async Task<object> GetThumbnail()
        {
            // Cancels any earlier request tracked by the base class before creating a new token,
            // so only the latest thumbnail request stays live.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            ImageSource bitmap = null;

            // Only the first thumbnail id is used; a missing list, an empty list or a blank first
            // id skips the download and returns null.
            if (Entity != null && Entity.Thumbnails != null && Entity.Thumbnails.Any() && !string.IsNullOrWhiteSpace(Entity.Thumbnails.FirstOrDefault().ThbId))
            {
                var request = new ThumbnailDownloadRequestNew()
                {
                    ThumbnailId = Entity.Thumbnails.FirstOrDefault().ThbId
                };
                var response = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(request, token).WithCatchCancellation();

                if (response != null && response.DocumentBytes != null)
                {
                    // A response without bytes also leaves the result null, so callers must handle
                    // a missing image.
                    bitmap = StreamHelper.GetImageAndDisposeStream(new MemoryStream(response.DocumentBytes));
                }
            }
            return bitmap;
        }

        #endregion Private Methods

        #region Command Methods
        public bool CanViewFile()
        {
            // Viewable when there is an entity and either a server id to download or a local file
            // name to open.
            return Entity != null && (!string.IsNullOrWhiteSpace(Entity.EttId) || !string.IsNullOrWhiteSpace(FileName));
        }

        public void ViewFile()
        {
            // The task is not awaited; a failure is reported and the busy state is reset here.
            ViewDocument().ContinueWith(t =>
            {
                var error = t.Exception;
                CleanupProgess();
                RemoveIsBusy();
                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot view document. " + error.GetBaseException().Message);
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, TaskScheduler.FromCurrentSynchronizationContext());
        }

        #endregion Command Methods

        #region Private Methods

        private async Task ViewDocument()
        {
            if (CanViewFile())
            {
                string documentPath = null;
                // A server id takes precedence over a local FileName even when both are set.
                if(!string.IsNullOrWhiteSpace(EttId))
                {
                    AddIsBusy();
                    CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest()
                    {
                        Identifier = EttId,
                        DocumentCategory = _documentCategory,
                        DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().FirstOrDefault(x => EnumsHelper.GetKeyValue<DocumentFileType>(x).ToLower() == Path.GetExtension(EttFileName).ToLower())
                    };

                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    CreateProgess();

                    try
                    {
                        documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument(request, Progress, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    catch (Exception ex)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot view document. " + ex.Message);
                    }
                }
                else if (!string.IsNullOrWhiteSpace(FileName))
                {
                    documentPath = FileName;
                }

                // Both branches meet here; a downloaded or local path is opened only if it still
                // exists on disk, otherwise an error alert is shown.
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        System.Diagnostics.Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot view document. File does not exist.");
                    }
                }
                // Runs on every path through the viewable branch, including after a caught
                // failure, so the progress indicator and busy state are always cleared.
                CleanupProgess();
                RemoveIsBusy();
            }
        }

        public static FileDialogParameters GetDialogParameters(string fileFilter)
        {
            FileDialogParameters parameters = new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilter) ? fileFilter : "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png" +
                        "|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg" +
                        "|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx" +
                        "|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls " +
                        "|All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = true
            };
            // Selects the last description/pattern pair. The default filter has 13 pairs, which
            // split into 26 parts, giving an index of 13, the "All Files" entry.
            parameters.FilterIndex = parameters.Filter.Split('|').Length / 2;
            return parameters;
        }        

        /// <summary>
        /// Checks every file rather than stopping at the first bad one. It collects one message per
        /// failed rule and shows them together in a single warning.
        /// </summary>
        public static bool CanUploadFiles(string[] files)
        {
            FileDialogParameters parameters = GetDialogParameters(null);
            parameters.FileNames = files;

            bool valid = true;
            string invalidFiles = "";
            foreach (var dialogFile in files)
            {
                parameters.FileName = dialogFile;
                // Reuses the dialog parameters' extension check with the default filter, one file
                // at a time, by setting FileName before each call.
                if (!parameters.ValidateSelectedFileForExtension())
                {
                    invalidFiles = invalidFiles + string.Format("File {0} is not a acceptable type!", dialogFile) + Environment.NewLine;
                    valid = false;
                }
                // Converts bytes to megabytes with 1048576 bytes per MB. A 15,728,640-byte file
                // gives 15 and is rejected; a 10,485,760-byte file gives exactly 10 and passes. A
                // file can fail both the type rule and a size rule and then gets two messages.
                double lengthInMb = new FileInfo(dialogFile).Length / 1048576.0;
                if (lengthInMb > 10)
                {
                    invalidFiles = invalidFiles + string.Format("File {0} is greater than 10 MB!", dialogFile) + Environment.NewLine;
                    valid = false;
                }else if (lengthInMb <= 0)
                {
                    invalidFiles = invalidFiles + string.Format("File {0} is a 0 byte file!", dialogFile) + Environment.NewLine;
                    valid = false;
                }
            }
            if (!valid)
            {
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Warning, invalidFiles.Trim());
            }
            return valid;
        }

        private void CreateProgess()
        {
            // Keeps a single indicator per row; a second call while one is active reuses it and
            // does not subscribe twice.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // Completion drops the indicator through the same cleanup used after viewing; a second
            // cleanup finds it null and does nothing.
            CleanupProgess();
        }
        #endregion Methods

        #region Cleanup
        protected override void RaiseCommandChanges()
        {
            if (ViewFileCommand != null)
            {
                ViewFileCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        public override bool CanSave()
        {
            // Once this row is marked uploaded it can no longer be saved.
            return base.CanSave() && !IsDocumentUploaded;
        }

        protected override Task<UpdateResponse<CloudDocumentEntity>> ExecuteSave(CloudDocumentEntity entity, CancellationToken token)
        {
            // The guard makes repeated saves no-ops after the first. The state field is written
            // directly, so the change notification is raised by hand.
            if (!(_uploadState == UploadStates.Synched))
            {
                IsDocumentUploaded = true;
                _uploadState = UploadStates.Synched;
                RaisePropertyChanged(() => UploadState);
                // The message token includes ParentId, so only receivers registered for
                // "AddDocument" plus this parent's id get the added attachment.
                Messenger.Default.Send(new EntityChangedMessage<AttachmentWrapper>(this, ChangeTypes.Added, NavigationContext != null ? NavigationContext.ID : String.Empty), "AddDocument" + ParentId);
            }
            // Returns a completed task with a null response because no service call is made here.
            return Task.FromResult<UpdateResponse<CloudDocumentEntity>>(null);
        }

        private void CleanupProgess()
        {
            // Marshals to the UI dispatcher because this runs from the fault continuation and from
            // progress completion as well as from UI code. The handler is removed before the
            // reference is dropped.
            Application.Current.Dispatcher.Invoke(delegate
            {
                if (Progress != null)
                {
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }

        private void CleanupThumbnail()
        {
            if (Thumbnail != null)
            {
                Thumbnail.Cleanup();
                Thumbnail = null;
            }
        }

        public override void Cleanup()
        {
            CleanupProgess();
            this._viewFileCommand = null;            
            // An uploaded attachment keeps its thumbnail and base state here; only progress and
            // the command are released. CleanupAll releases the rest.
            if (!IsDocumentUploaded)
            {
                CleanupThumbnail();
                base.Cleanup();
            }
        }

        /// <summary>
        /// Releases the thumbnail and base state regardless of upload state, but leaves progress
        /// and the command alone.
        /// </summary>
        public void CleanupAll()
        {
            CleanupThumbnail();
            base.Cleanup();
        }


        #endregion

        #region IDocumentUpload Members

        BaseImageViewModel IDocumentUpload.Thumbnail
        {
            get
            {
                return this.Thumbnail;
            }
        }

        Task IDocumentUpload.Save()
        {
            // Goes through the base Save, which applies CanSave and so refuses rows already marked
            // uploaded.
            return base.Save();
        }

        #endregion
    }
}
