/*
 * Wraps a cloud document entity as one attachment row, either an already stored document (first
 * constructor) or a local file newly picked for upload (second constructor). The thumbnail comes
 * from downloaded thumbnail bytes in edit mode, or is rendered from the local file otherwise.
 * Viewing downloads the stored document when it has an id, otherwise uses the local path, and then
 * opens the file with its associated application. Saving makes no service call here: ExecuteSave
 * marks the row uploaded and sends an Added message on a token built from the parent id. Cleanup
 * keeps the thumbnail and base state of uploaded rows, and CleanupAll releases everything.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Common.Services.Default.NavigationContext;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Also implements IDocumentUpload, whose Save is routed explicitly to the base save at the end
    /// of the class.
    /// </summary>
    public class DocumentViewModel : CloudDocumentEntityViewModel, IDocumentUpload
    {
        private DocumentCategory _category;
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
        private string _comment;
        /// <summary>
        /// Starts true and is then narrowed by SetVesselProfile and, for stored documents, by the
        /// first constructor.
        /// </summary>
        private bool _isTransferToOfficeEnabled = true;
        /// <summary>
        /// Created lazily by ViewFileCommand and set to null in Cleanup, so the next access after
        /// Cleanup builds a new command.
        /// </summary>
        private RelayCommand _viewFileCommand;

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
        /// The constructors already fill the field. This lazy path only rebuilds it after
        /// CleanupThumbnail has nulled it, choosing the source by _isInEdit.
        /// </summary>
        public BaseImageViewModel Thumbnail => _thumbnail ?? (_thumbnail = new BaseImageViewModel(NavigationContext, _isInEdit ? GetThumbnail() : LoadThumbnail()));

        public UploadStates UploadState
        {
            get { return _uploadState; }
            set { Set(() => UploadState, ref _uploadState, value); }
        }

        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { Set(() => IsDeleted, ref _isDeleted, value); }
        }

        public bool IsDocumentUploaded
        {
            get { return _isDocumentUploaded; }
            set { Set(() => IsDocumentUploaded, ref _isDocumentUploaded, value); }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        public string Comment
        {
            get { return _comment; }
            set { Set(() => Comment, ref _comment, value); }
        }

        public bool IsTransferToOfficeEnabled => _isTransferToOfficeEnabled;

        //Commands
        public RelayCommand ViewFileCommand => _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));

        /// <summary>
        /// Builds a row for an existing entity. The flag isInEditMode picks the thumbnail source,
        /// and attachementStatus drives the office-transfer settings.
        /// </summary>
        public DocumentViewModel(INavigationContext navigationContext, CloudDocumentEntity entity, string fileName, DocumentCategory category, bool isInEditMode, int? attachementStatus) : base(entity, navigationContext)
        {
            CreateValidations();
            _fileName = fileName;
            _matchId = entity.FkMatchedId;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            _thumbnail = new BaseImageViewModel(NavigationContext, isInEditMode? GetThumbnail() : LoadThumbnail());
            PropertyChanged += Entity_PropertyChanged;
            // Only a row that is not in edit mode gets the current time as its creation time.
            if (!isInEditMode)
            {
                Entity.EttCreatedOn = DateTime.Now;
            }
            IsDocumentUploaded = false;
            IsDeleted = Entity.CloudStatus == CloudUploadStatus.Deleted;
            _category = category;

            // A non-blank EttId counts as edit, so SetVesselProfile leaves the stored IsFileSync
            // unchanged for documents that already exist.
            SetVesselProfile(attachementStatus, entity != null && !string.IsNullOrWhiteSpace(entity.EttId) );

            if (entity != null && !string.IsNullOrWhiteSpace(entity.EttId))
            {
                // The flag stays true only if it was already true or the status is 1 or 2, and in
                // every case only while the entity is not file-synced. For example, a synced
                // entity always ends with the flag false.
                _isTransferToOfficeEnabled = (_isTransferToOfficeEnabled || attachementStatus == 1 || attachementStatus == 2) && !IsFileSync;
            }

            RaisePropertyChanged(() => IsTransferToOfficeEnabled);
        }

        /// <summary>
        /// Builds a row for a local file chosen for upload. The vessel, match and parent ids are
        /// copied onto the entity and into fields.
        /// </summary>
        public DocumentViewModel(INavigationContext navigationContext, string vesselId, string matchId,
            string fileName, DocumentCategory category, string parentId, int? attachementStatus) : base(navigationContext)
        {
            // isEdit is taken from EttId before this constructor sets any entity field.
            SetVesselProfile(attachementStatus, !string.IsNullOrWhiteSpace(EttId));
            _parentId = parentId;

            //Add validations
            CreateValidations();
            _fileName = fileName;
            _matchId = matchId;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
            VesId = vesselId;
            FkMatchedId = matchId;
            // Description and file name both default to the name without extension. For example,
            // "C:\Docs\Pump manual.pdf" becomes "Pump manual".
            EttDesc = ShortFileName;
            EttFileName = ShortFileName;
            PropertyChanged += Entity_PropertyChanged;
            EttCreatedOn = DateTime.Now;
            IsDocumentUploaded = false;
            IsDeleted = CloudStatus == CloudUploadStatus.Deleted;
            _category = category;
        }

        /// <summary>
        /// Used at design time only. Outside design mode it sets no file name and no entity.
        /// </summary>
        public DocumentViewModel() : base(DesignContext())
        {
            if (IsInDesignMode)
            {
                _fileName = @"C:\Back Up\Test File Name.txt";
                Entity = new CloudDocumentEntity() { EttDesc = "File Description" };
            }
        }

        /// <summary>
        /// In vessel view, TransferToAndAddToOffice turns the flag off and marks new documents as
        /// synced. TransferToOffice turns it on and marks them as not synced. AddToOffice turns it
        /// off and marks them as not synced. A null or other status changes nothing. Outside vessel
        /// view, new documents are always synced with the flag off, and existing ones are left
        /// alone. IsFileSync is written only when isEdit is false.
        /// </summary>
        private void SetVesselProfile(int? vesselProfileStatus, bool isEdit)
        {
            if (IsVesselView)
            {
                if (vesselProfileStatus.HasValue && vesselProfileStatus == (int)VesselProfileAttachementStatus.TransferToAndAddToOffice)
                {
                    _isTransferToOfficeEnabled = false;
                    if (!isEdit)
                    {
                        Entity.IsFileSync = true;
                    }
                }
                else if (vesselProfileStatus.HasValue && vesselProfileStatus == (int)VesselProfileAttachementStatus.TransferToOffice)
                {
                    _isTransferToOfficeEnabled = true;
                    if (!isEdit)
                    {
                        Entity.IsFileSync = false;
                    }
                }
                else if (vesselProfileStatus.HasValue && vesselProfileStatus == (int)VesselProfileAttachementStatus.AddToOffice)
                {
                    _isTransferToOfficeEnabled = false;
                    if (!isEdit)
                    {
                        Entity.IsFileSync = false;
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

        /// <summary>
        /// Any property change on this view model re-evaluates the commands' can-execute state, so
        /// the view and save commands follow edits to the file name, description or upload flag.
        /// </summary>
        private void Entity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        #region Data
        /// <summary>
        /// Returns null when there is no local path. The task itself, not its result, is handed to
        /// BaseImageViewModel.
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
        /// Releases the current cancellation token and creates a new one, which is the same token
        /// slot that ViewDocument uses. Only the first thumbnail entry is used. A missing id,
        /// response or byte array yields a null image.
        /// </summary>
        public async Task<object> GetThumbnail()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            ImageSource bitmap = null;
            if (Entity != null && Entity.Thumbnails != null && Entity.Thumbnails.Any() && !String.IsNullOrWhiteSpace(Entity.Thumbnails.FirstOrDefault().ThbId))
            {
                var request = new ThumbnailDownloadRequestNew() { ThumbnailId = Entity.Thumbnails.FirstOrDefault().ThbId };
                var response = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(request, token).WithCatchCancellation();
                if (response != null && response.DocumentBytes != null)
                {
                    bitmap = StreamHelper.GetImageAndDisposeStream(new MemoryStream(response.DocumentBytes));
                }
            }
            return bitmap;
        }

        /// <summary>
        /// Needs an entity plus either a stored id or a local path. ViewDocument checks this again
        /// before doing anything.
        /// </summary>
        public bool CanViewFile()
        {
            return Entity != null && (!string.IsNullOrWhiteSpace(Entity.EttId) || !string.IsNullOrWhiteSpace(FileName));
        }

        /// <summary>
        /// Starts the view without awaiting it, so the command returns immediately while the
        /// download runs.
        /// </summary>
        public void ViewFile()
        {
            var viewTask = ViewDocument();
        }


        private async Task ViewDocument()
        {
            if (CanViewFile())
            {
                var documentPath = default(string);

                // A stored id takes precedence over the local path, so a row that is already saved
                // always views the cloud copy.
                if (!String.IsNullOrWhiteSpace(EttId))
                {
                    AddIsBusy();
                    var request = new CloudDocumentDownloadRequest();
                    request.Identifier = EttId;
                    request.DocumentCategory = _category;
                    // Picks the enum value whose key matches the extension of EttFileName. If
                    // nothing matches, FirstOrDefault gives the enum's default value.
                    request.DocumentFileType =
                          EnumsHelper.GetValues<DocumentFileType>().Where(
                            x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(EttFileName)).FirstOrDefault();

                    ReleaseCurrentCancelationToken();

                    var cancelToken = CreateCurrentCancelationToken();

                    // Replaces any leftover Progress with a fresh indicator that is unsubscribed
                    // when it completes.
                    CleanupProgess();
                    CreateProgress();
                    try
                    {
                        // On cancellation documentPath stays null, so nothing is opened and no
                        // alert is shown.
                        documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument(request, new ProgressIndicator(), cancelToken);
                    }
                    catch (OperationCanceledException) { }
                    finally
                    {
                        // Runs in finally so the busy count is decreased even when the download
                        // fails or is cancelled.
                        RemoveIsBusy();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(FileName))
                {
                    documentPath = FileName;
                }

                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    // A path that is returned but absent on disk shows an error alert instead of
                    // launching the file.
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot view document. File does not exist.");
                    }
                }
            }
        }

        /// <summary>
        /// A null or blank filter falls back to the built-in list. Multiselect is always on.
        /// </summary>
        public static FileDialogParameters GetDialogParameters(string fileFilter)
        {
            var parameters = new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilter) ? fileFilter : @"Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = true
            };
            // Selects the last description/pattern pair, because FilterIndex is 1-based. The
            // default filter has 13 pairs, which split into 26 parts, so 26/2 = 13 selects "All
            // Files".
            parameters.FilterIndex = parameters.Filter.Split('|').Length/2;

            return parameters;
        }

        /// <summary>
        /// Checks every file and collects every problem before returning, so the user sees all
        /// rejected files in one alert. Extensions are checked against the default filter.
        /// </summary>
        public static bool CanUploadFiles(string[] files)
        {
            var parameters = GetDialogParameters(null);
            parameters.FileNames = files;

            var canSave = true;
            var errorMessage = "";
            foreach (var file in files)
            {
                parameters.FileName = file;
                if (!parameters.ValidateSelectedFileForExtension())
                {
                    errorMessage += String.Format("File {0} is not a acceptable type!", file) + Environment.NewLine;
                    canSave = false;
                }

                // FileInfo.Length throws for a file that does not exist. The check runs no matter
                // what the extension check found.
                var fileSize = new FileInfo(file).Length;
                var fileMB = fileSize / 1024d / 1024d; //MB
                // The limit is strict. For example, 10,485,760 bytes is exactly 10 MB and passes,
                // while one byte more gives about 10.000001 and is rejected. An empty file gives 0
                // and is rejected by the next branch.
                if (fileMB > 10)
                {
                    errorMessage += String.Format("File {0} is greater than 10 MB!", file) + Environment.NewLine;
                    canSave = false;
                }
                else if (fileMB <= 0)
                {
                    errorMessage += String.Format("File {0} is a 0 byte file!", file) + Environment.NewLine;
                    canSave = false;
                }
            }

            if (!canSave)
            {
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Warning, errorMessage.Trim());
            }

            return canSave;
        }

        /// <summary>
        /// Subscribes only when no indicator exists, so repeated calls never attach the handler
        /// twice.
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
        /// When progress completes, the handler detaches itself and clears Progress.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
        #endregion

        /// <summary>
        /// Maps the validation result onto UploadState so the row shows Saved or Errored.
        /// </summary>
        public override bool Validate()
        {
            var isValid = base.Validate();
            UploadState = isValid ? UploadStates.Saved : UploadStates.Errored;
            return isValid;
        }

        protected override Task<UpdateResponse<CloudDocumentEntity>> ExecuteSave(CloudDocumentEntity entity, CancellationToken token)
        {
            // Guards against a second save of the same row. The field is set directly and the
            // change is raised by hand.
            if (_uploadState != UploadStates.Success)
            {
                IsDocumentUploaded = true;
                _uploadState = UploadStates.Success;
                //Uploaded
                RaisePropertyChanged(() => UploadState);
                // The token is the parent id plus "AddDocument". Rows built by the first
                // constructor have a null _parentId, so their token is just "AddDocument". An
                // empty string is sent as the context id when there is no NavigationContext.
                Messenger.Default.Send(new EntityChangedMessage<DocumentViewModel>(this, ChangeTypes.Added, NavigationContext != null ? NavigationContext.ID : string.Empty), _parentId + "AddDocument");
            }

            // Returns a null response, because the row itself performs no persistence.
            return Task.FromResult<UpdateResponse<CloudDocumentEntity>>(null);
        }

        public override bool CanSave()
        {
            // Once IsDocumentUploaded is set, CanSave stays false, so each row can be saved only
            // once.
            return base.CanSave() && Entity != null && !string.IsNullOrWhiteSpace(Entity.EttFileName) && !string.IsNullOrWhiteSpace(Entity.EttDesc) && !IsDocumentUploaded;
        }

        private void CreateValidations()
        {
            // A blank or whitespace-only description gives the error "Title cannot be blank."
            AddPropertyValidation(() => EttDesc,
                () => String.IsNullOrWhiteSpace(EttDesc) ? "Title cannot be blank." : string.Empty);
        }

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

        /// <summary>
        /// Uploaded rows only lose the event handler and the command here. Their thumbnail and base
        /// state stay until CleanupAll is called.
        /// </summary>
        public override void Cleanup()
        {
            //Ensure that ALL commands are removed from events!
            PropertyChanged -= Entity_PropertyChanged;
            _viewFileCommand = null;

            if(!IsDocumentUploaded)
            {
                CleanupThumbnail();
                //Always clean this up LAST!
                base.Cleanup();
            }
        }

        /// <summary>
        /// Releases progress, thumbnail and base state whatever the upload state.
        /// </summary>
        public void CleanupAll()
        {
            CleanupProgess();
            CleanupThumbnail();
            //Always clean this up LAST!
            base.Cleanup();
        }

        /// <summary>
        /// Callers that hold the row as IDocumentUpload run the base save pipeline.
        /// </summary>
        Task IDocumentUpload.Save()
        {
			return base.Save();
        }
    }
}
