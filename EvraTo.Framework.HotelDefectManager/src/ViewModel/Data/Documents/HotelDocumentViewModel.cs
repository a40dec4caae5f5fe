/*
 * Wraps one cloud-stored document attached to a hotel defect for display and upload. It is built
 * either from an existing CloudDocumentEntity (first constructor) or from a local file being added
 * (second constructor). Both paths register the title validation, remember the file path, start a
 * thumbnail load from the cloud or from disk, and set the transfer-to-office flag through
 * SetVesselProfile. ViewFileCommand opens the document, downloading it first when it has a cloud
 * id. Saving sends nothing anywhere here: ExecuteSave marks the document uploaded and broadcasts
 * an EntityChangedMessage on a token built from the parent id, after which CanSave stays false.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Extensions;
namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data.Documents
{
    public class HotelDocumentViewModel : CloudDocumentEntityViewModel, IDocumentUpload
    {
        #region Fields

        /// <summary>
        /// Category sent with the download request in ViewDocument.
        /// </summary>
        private DocumentCategory _category;
        /// <summary>
        /// Only set by the local-file constructor; it prefixes the messenger token used in
        /// ExecuteSave, so with a null id the token is just "AddDocument".
        /// </summary>
        private string _parentId;

        private bool _isInEdit;

        private string _matchId;
        private ProgressIndicator _progress;
        private readonly string _fileName;
        private readonly string _shortFilename;
        private BaseImageViewModel _thumbnail;
        private UploadStates _uploadState;
        private bool _isDeleted;
        private bool _isDocumentUploaded;
        private bool _isSelected;        
        /// <summary>
        /// Starts true; SetVesselProfile and the first constructor may turn it off, and since the
        /// property has no setter each change is announced with RaisePropertyChanged by hand.
        /// </summary>
        private bool _isTransferToOfficeEnabled = true;
        private string _comment;
        #endregion

        #region Properties

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        public string FileName
        {
            get { return _fileName; }
        }

        public string ShortFileName
        {
            get { return _shortFilename; }
        }

        /// <summary>
        /// Normally already filled by a constructor; after CleanupThumbnail clears the field,
        /// reading this builds a new thumbnail, from the cloud when _isInEdit is true and from the
        /// local file otherwise.
        /// </summary>
        public BaseImageViewModel Thumbnail => _thumbnail ?? (_thumbnail = new BaseImageViewModel(NavigationContext, _isInEdit ? GetThumbnail() : LoadThumbnail()));

        public UploadStates UploadState
        {
            get { return _uploadState; }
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

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        public string Comment
        {
            get
            {
                return _comment;
            }
            set
            {
                Set(() => Comment, ref _comment, value);
            }
        }

        public bool IsTransferToOfficeEnabled
        {
            get
            {
                return this._isTransferToOfficeEnabled;
            }
        }

        #endregion

        #region Commands

        #region View File Command
        private RelayCommand _viewFileCommand;

        public RelayCommand ViewFileCommand
        {
            get
            {
                // Created on first use; CanViewFile decides whether it is enabled, and
                // Entity_PropertyChanged refreshes that on every property change.
                return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
            }
        }
        #endregion
        #endregion

        #region Constructor

        /// <summary>
        /// Wraps an existing entity; isInEditMode picks the cloud thumbnail (GetThumbnail) over one
        /// read from fileName, and when false stamps EttCreatedOn with the current local time.
        /// </summary>
        public HotelDocumentViewModel(INavigationContext navigationContext, CloudDocumentEntity entity,
            string fileName, DocumentCategory category, bool isInEditMode, int? attachementStatus)
            : base(entity, navigationContext)
        {
            CreateValidations();

            _fileName = fileName;
            _matchId = entity.FkMatchedId;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            _thumbnail = new BaseImageViewModel(navigationContext, isInEditMode ? GetThumbnail() : LoadThumbnail());

            PropertyChanged += Entity_PropertyChanged;

            if (isInEditMode == false)
            {
                Entity.EttCreatedOn = DateTime.Now;
            }
            IsDocumentUploaded = false;
            // A document whose CloudStatus is Delete starts out flagged deleted.
            IsDeleted = Entity.CloudStatus == CloudUploadStatus.Delete;
            _category = category;

            // isEdit is true when the entity already has a cloud id (EttId).
            SetVesselProfile(attachementStatus, entity != null && !string.IsNullOrWhiteSpace(entity.EttId)); 

            // false to disable transfer to office when taking IsFileSync from api
            if (entity != null && !string.IsNullOrWhiteSpace(entity.EttId))
                _isTransferToOfficeEnabled = _isTransferToOfficeEnabled || attachementStatus == 1 || attachementStatus == 2 ? !IsFileSync : false;

            RaisePropertyChanged(() => IsTransferToOfficeEnabled);

        }

        /// <summary>
        /// Builds a new document for a local file: the base creates the entity, and the vessel id,
        /// match id and file name without extension are copied onto it.
        /// </summary>
        public HotelDocumentViewModel(INavigationContext navigationContext, string vesselId, string matchId, string fileName,
            DocumentCategory category, string parentId, int? attachementStatus)
            : base(navigationContext)
        {

            // Runs before the fields below are set; isEdit depends on whether the base-created
            // entity already carries an EttId.
            SetVesselProfile(attachementStatus, !string.IsNullOrWhiteSpace(EttId)); 

            _parentId = parentId;
            CreateValidations();

            _fileName = fileName;
            _matchId = matchId;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            _thumbnail = new BaseImageViewModel(navigationContext, LoadThumbnail());

            VesId = vesselId;
            FkMatchedId = matchId;
            // For C:\Docs\Report.pdf both EttDesc and EttFileName become "Report", so the title
            // rule holds from the start.
            EttDesc = ShortFileName;
            EttFileName = ShortFileName;

            PropertyChanged += Entity_PropertyChanged;
            EttCreatedOn = DateTime.Now;
            IsDocumentUploaded = false;
            IsDeleted = CloudStatus == CloudUploadStatus.Delete;
            _category = category;
        }

        /// <summary>
        /// Design-time constructor: only in design mode does it fill in a sample path and
        /// description.
        /// </summary>
        public HotelDocumentViewModel() : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _fileName = "C:\\Back Up\\Test File Name.txt";
                Entity = new CloudDocumentEntity{EttDesc = "File Description"};
            }
        }

        #endregion

        #region Functions

        /// <summary>setting the transfer to office flag based on the attachement status</summary>
        /// <param name="vesselProfileStatus">vessel profile status</param>
        /// <param name="isEdit">confirms if the current entity is in Adding or Editing mode</param>
        private void SetVesselProfile(int? vesselProfileStatus, bool isEdit)
        {
            // In vessel view the status decides the flag and, for new documents, IsFileSync: 1
            // disables transfer and syncs, 2 enables transfer without syncing, 3 disables both;
            // null or any other value leaves everything as it was.
            if (IsVesselView)
            {
                if (vesselProfileStatus != null)
                {
                    switch (vesselProfileStatus)
                    {
                        case 1:
                            _isTransferToOfficeEnabled = false;
                            if (!isEdit) { Entity.IsFileSync = true; }
                            break;
                        case 2: // the user is transfer to office enabled.
                            _isTransferToOfficeEnabled = true;
                            if (!isEdit) { Entity.IsFileSync = false; }
                            break;
                        case 3: // no transfer to office by the user.
                            _isTransferToOfficeEnabled = false;
                            if (!isEdit) { Entity.IsFileSync = false; }
                            break;
                    }
                }
            }
            else
            {
                // Outside vessel view a new document is synced with transfer disabled, while an
                // edited one keeps its current values.
                if (!isEdit)
                {
                    _isTransferToOfficeEnabled = false;
                    Entity.IsFileSync = true;
                }
            }

            RaisePropertyChanged(() => IsTransferToOfficeEnabled);
        }

        /// <summary>
        /// Subscribed to this view model's own PropertyChanged, so every property change refreshes
        /// command states, for example CanSave after the title is typed.
        /// </summary>
        private void Entity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Reads the thumbnail from the local file path; a blank FileName yields null.
        /// </summary>
        private async Task<object> LoadThumbnail()
        {
            if (!string.IsNullOrWhiteSpace(FileName))
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            return null;
        }

        public async Task<object> GetThumbnail()
        {
            // Replaces the current cancellation token so this download runs with a fresh one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            ImageSource bitmap = null;
            // Only the entity's first thumbnail is used, and only if it has a non-blank ThbId;
            // otherwise null is returned.
            if (Entity != null && Entity.Thumbnails != null && Entity.Thumbnails.Any() && !string.IsNullOrWhiteSpace(Entity.Thumbnails.FirstOrDefault().ThbId))
            {
                ThumbnailDownloadRequestNew request = new ThumbnailDownloadRequestNew
                {
                    ThumbnailId = Entity.Thumbnails.FirstOrDefault().ThbId
                };
                var response = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(request, token).WithCatchCancellation();
                // A null response or missing bytes leave the result null.
                if (response != null && response.DocumentBytes != null)
                {
                    // need to copy the stream into an independent memory stream in order to avoid file locks.
                    bitmap = StreamHelper.GetImageAndDisposeStream(new MemoryStream(response.DocumentBytes));
                }
            }
            return bitmap;
        }

        /// <summary>
        /// A document can be viewed when it has a cloud id or a local file path.
        /// </summary>
        public bool CanViewFile()
        {
            return Entity != null && (!string.IsNullOrWhiteSpace(Entity.EttId) || !string.IsNullOrWhiteSpace(FileName));
        }

        public void ViewFile()
        {
            // Started without awaiting, so the command returns at once and ViewDocument runs on
            // its own.
            Task task = ViewDocument();
        }
        private async Task ViewDocument()
        {
            if (CanViewFile())
            {
                string documentPath = null;
                // A cloud id wins over a local path, so a document with an EttId is downloaded
                // rather than read from FileName.
                if (!string.IsNullOrWhiteSpace(EttId))
                {
                    AddIsBusy();
                    // The file type is the first DocumentFileType whose key value equals the
                    // extension of EttFileName, dot included as Path.GetExtension returns it; with
                    // no match FirstOrDefault gives the enum's default value.
                    CloudDocumentDownloadRequest request = new CloudDocumentDownloadRequest
                    {
                        Identifier = EttId,
                        DocumentCategory = _category,
                        DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(EttFileName)).FirstOrDefault()
                    };
                    // A fresh token and a fresh Progress for this download; CreateProgress hooks
                    // ProgressComplete so Progress is cleared when it finishes.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    CleanupProgess();
                    CreateProgress();
                    // Cancellation is swallowed, leaving documentPath null so nothing opens, and
                    // the busy flag is removed in every case.
                    try
                    {
                        documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument(request, new ProgressIndicator(), cancelToken);
                    }
                    catch (OperationCanceledException)
                    { }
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
                        // Process.Start on a file path opens it with the application associated
                        // with its extension.
                        System.Diagnostics.Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(Common.Model.MessageType.Warning, "Cannot view document. File does not exist.");
                    }
                }
            }
        }

        /// <summary>
        /// Builds a multi-select Open dialog setup; a blank fileFilter falls back to the built-in
        /// list of document and image types.
        /// </summary>
        public static FileDialogParameters GetDialogParameters(string fileFilter)
        {
            FileDialogParameters fileDialogParameters = new FileDialogParameters(true);
            fileDialogParameters.Filter = !string.IsNullOrWhiteSpace(fileFilter)
                                                    ? fileFilter
                                                    : "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png";
            // Selects the last filter by counting pairs: the default filter has 13 label|pattern
            // pairs, 26 pieces / 2 = 13, and since the index is 1-based that is "All Files".
            fileDialogParameters.FilterIndex = fileDialogParameters.Filter.Split('|').Length / 2;
            fileDialogParameters.Title = "Open";
            fileDialogParameters.Multiselect = true;
            return fileDialogParameters;
        }

        /// <summary>
        /// Checks every file against the default filter's extensions and a size window; one bad
        /// file makes the whole set fail.
        /// </summary>
        public static bool CanUploadFiles(string[] files)
        {
            FileDialogParameters fileDialogParameters = GetDialogParameters(null);

            fileDialogParameters.FileNames = files;

            bool canUploadFiles = true;

            StringBuilder errors = new StringBuilder();

            foreach (string f in files)
            {
                fileDialogParameters.FileName = f;

                if (!fileDialogParameters.ValidateSelectedFileForExtension())
                {
                    errors.Append($"File {f} is not a acceptable type!" + Environment.NewLine);
                    canUploadFiles = false;
                }
                // Size in MiB: 3,000,000 bytes is about 2.86 and is rejected, while exactly
                // 2,097,152 bytes gives 2.0 and passes; a missing path makes FileInfo.Length
                // throw.
                double fileSizeInMB = new FileInfo(f).Length / 1.048576E+06;
                if (fileSizeInMB > 2)
                {
                    errors.Append($"File {f} is greater than 2 MB!" + Environment.NewLine);
                    canUploadFiles = false;
                }
                else if (fileSizeInMB <= 0)
                {
                    errors.Append($"File {f} is a 0 byte file!" + Environment.NewLine);
                    canUploadFiles = false;
                }
            }

            // Problems for all files are gathered first and shown in one error alert.
            if (!canUploadFiles)
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Error, errors.ToString().Trim());
            return canUploadFiles;
        }

        /// <summary>
        /// Creates Progress only once; a call while one exists keeps it.
        /// </summary>
        private void CreateProgress()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        /// <summary>
        /// Completion releases the indicator through CleanupProgess.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        public override bool Validate()
        {
            var valid = base.Validate();
            // The validation result is mirrored into UploadState, so a failing document shows as
            // Error.
            UploadState = valid ? UploadStates.Idle : UploadStates.Error;
            return valid;
        }

        /// <summary>
        /// Marks the document as uploaded only on the first call: the flag blocks CanSave,
        /// UploadState becomes Saved, and the message carries this view model with the navigation
        /// context id, or an empty string without a context.
        /// </summary>
        protected override Task<UpdateResponse<CloudDocumentEntity>> ExecuteSave(CloudDocumentEntity entity, CancellationToken token)
        {           
            if (_uploadState != UploadStates.Saved)
            {
                IsDocumentUploaded = true;
                _uploadState = UploadStates.Saved;
                RaisePropertyChanged(() => UploadState);
                Messenger.Default.Send(new EntityChangedMessage<HotelDocumentViewModel>(this, ChangeTypes.Edited, NavigationContext != null ? NavigationContext.ID : string.Empty),
                            _parentId + "AddDocument");
            }
            // Returns a completed task with a null response; nothing is sent to the data service
            // here.
            return Task.FromResult<UpdateResponse<CloudDocumentEntity>>(null);
        }

        public override bool CanSave()
        {
            // IsDocumentUploaded turns this false after the first ExecuteSave, so the same
            // document cannot be saved twice.
            return base.CanSave() && Entity != null && !string.IsNullOrWhiteSpace(Entity.EttFileName) && !string.IsNullOrWhiteSpace(Entity.EttDesc) && !IsDocumentUploaded;
        }

        private void CreateValidations()
        {
            // The only rule: a blank EttDesc gives "Title cannot be blank.", and an empty string
            // means valid.
            AddPropertyValidation<string>(() => EttDesc, () => string.IsNullOrWhiteSpace(EttDesc) ? "Title cannot be blank." : string.Empty);
        }

        /// <summary>
        /// Unhooks the completion handler before dropping the indicator, so a late event from it no
        /// longer reaches this object.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        private void CleanupThumbnail()
        {
            if (_thumbnail != null)
            {
                _thumbnail.Cleanup();
                _thumbnail = null;
            }
        }

        public override void Cleanup()
        {
            PropertyChanged -= Entity_PropertyChanged;
            
            _viewFileCommand = null;
            // An uploaded document keeps its thumbnail and base state here; CleanupAll releases
            // them whatever the upload state.
            if (IsDocumentUploaded == false)
            {
                CleanupThumbnail();
                base.Cleanup();
            }
        }

        public void CleanupAll()
        {
            CleanupProgess();
            CleanupThumbnail();
            base.Cleanup();
        }
        #endregion

        #region IDocument

        /// <summary>
        /// Explicit IDocumentUpload member that forwards to the base Save.
        /// </summary>
        Task IDocumentUpload.Save()
        {
            return base.Save();
        }
        #endregion
    }
}
