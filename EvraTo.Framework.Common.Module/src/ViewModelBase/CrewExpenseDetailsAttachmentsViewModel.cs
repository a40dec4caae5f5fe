/*
 * Wraps one crew-expense attachment record for the UI. Attachments come either from a file picked
 * on disk, through the file-path constructor, or from a stored entity, through the entity
 * constructor. The entity's fields are exposed as change-notifying properties that mark the
 * wrapper dirty. A stored attachment (non-zero Id) is downloaded from cloud storage to open it or
 * draw its thumbnail; a local one is opened or thumbnailed from its path. Saving sends an add
 * message to listeners keyed by the parent id instead of writing anything, and the static helpers
 * check picked files against the extension filter and the size limit before upload.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.CrewExpenses;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewExpenseDetailsAttachmentsViewModel : BaseEntityWrapper<CrewExpenseDetailsAttachments>, IDocumentUpload
    {
        #region Properties

        #region Private Fields

        private bool _isFinalSave;
        private string _parentId;
        /// <summary>
        /// Static, so every instance shares it: the last constructor given non-null parameters sets
        /// the limit that CanUploadFiles applies to all files.
        /// </summary>
        private static int? _maxAttachmentSizeInKb;
        private static double _maxAttachmentSizeDefault;

        private readonly string _fileName;
        private readonly string _shortFilename;

        private BaseImageViewModel _thumbnail;

        private ProgressIndicator _progress;

        private UploadStates _uploadState;

        private bool _isSelected;

        private bool _isDocumentUploaded;

        private bool _isAttachmentFromAdditionalSection = false;

        #endregion Private Fields

        #region Commands

        private RelayCommand _viewFileCommand;
        /// <summary>
        /// Created on first access; its CanExecute is re-evaluated through RaiseCommandChanges
        /// whenever Id or FileName changes.
        /// </summary>
        public RelayCommand ViewFileCommand => _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));

        #endregion Commands

        #region Constructors

        /// <summary>
        /// Chains to the two-argument constructor with dirty marking on, which builds a fresh empty
        /// entity and runs OnInitialised.
        /// </summary>
        public CrewExpenseDetailsAttachmentsViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        public CrewExpenseDetailsAttachmentsViewModel(INavigationContext context, string fileName, AttachmentParameters parameters, string parentId, int expenseDetailId, int imageSequence) : this(context)
        {
            // Must be assigned before LoadThumbnail starts, because that method reads FileName to
            // locate the file on disk.
            _fileName = fileName;
            Thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());

            //initialise the values
            FilePath = fileName;
            CreatedOn = DateTime.Now;

            // For a path such as C:\docs\receipt.pdf this keeps "receipt", while DisplayFilename
            // below keeps "receipt.pdf".
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            DisplayFilename = Path.GetFileName(fileName);

            _parentId = parentId;

            ExpenseDetailId = expenseDetailId;
            ImageSequence = imageSequence;

            // With null parameters the final-save flag stays false and the shared size limit keeps
            // whatever an earlier instance set.
            if (parameters != null)
            {
                _isFinalSave = parameters.IsFinalSave;
                _maxAttachmentSizeInKb = parameters.MaxAttachmentSizeInKb;
            }
            PropertyChanged += DocumentDetail_PropertyChanged;
        }

        /// <summary>
        /// Builds the thumbnail from the local file through the thumbnail service; a blank FileName
        /// yields null instead of calling the service.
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
        /// Rebuilds the thumbnail from the stored copy via GetThumbnail, so it only shows a real
        /// image once the attachment has a non-zero Id.
        /// </summary>
        public void SetThumbnailImage()
        {
            Thumbnail = new BaseImageViewModel(NavigationContext, GetThumbnail());
        }

        /// <summary>
        /// Stored attachments (non-zero Id) are downloaded, handed to the document service to be
        /// written out, and opened at the returned path. Unsaved ones are opened straight from
        /// FileName after an existence check. Cancellation of the download leaves cloudFile null,
        /// so nothing opens.
        /// </summary>
        public async void ViewFile()
        {
            if (CanViewFile())
            {
                string documentPath = null;

                if (this.Id != 0)
                {
                    CrewExpenseDocumentDownloadResponse cloudFile = null;
                    AddIsBusy();
                    CreateProgess();

                    try
                    {
                        ReleaseCurrentCancelationToken();
                        // Replaces the shared current token, so a new view or thumbnail request on
                        // this instance supersedes one still running.
                        var token = CreateCurrentCancelationToken();

                        cloudFile = await VMService.DataService.CrewExpensesService.DownloadImageFromCloudStorageByExpenseImageId(this.Id, token);

                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }


                    if (cloudFile != null && cloudFile.ByteStream != null)
                    {
                        // Rewinds the downloaded stream so the document service reads it from the
                        // first byte.
                        cloudFile.ByteStream.Seek(0, SeekOrigin.Begin);

                        // Repackages the cloud response into the shape ProcessDocumentDownload
                        // accepts, using the cloud file name as the identifier.
                        var response = new ShipSureDocumentDownloadResponse();
                        response.ByteStream = cloudFile.ByteStream;
                        response.Identifier = cloudFile.FileName;

                        AddIsBusy();
                        string path = null;
                        try
                        {
                            var queueRequest = new CustomQueueRequest() { HideDownloadedDocumentOnUI = false };
                            path = await VMService.DataService.DocumentService.ProcessDocumentDownload(response, new ProgressIndicator(), queueRequest);
                        }
                        catch (OperationCanceledException)
                        {
                        }
                        finally
                        {
                            RemoveIsBusy();
                        }

                        // The cloud branch opens its own path here and leaves documentPath null,
                        // so the existence check below only runs for local files.
                        if (!string.IsNullOrWhiteSpace(path))
                        {
                            Process.Start(path);
                        }
                    }
                }
                else
                {
                    if (!string.IsNullOrWhiteSpace(FileName))
                    {
                        documentPath = FileName;
                    }
                }

                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    // A local file may have been moved or deleted since it was picked, so its
                    // presence is checked before starting it, and the user is told otherwise.
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                    }

                }

                CleanupProgess();

                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Raised by the progress indicator when it finishes; detaches and clears it through
        /// CleanupProgess.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Creates the indicator only while none exists, so the completion handler is never
        /// attached twice to the same indicator.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// Returns the stored image as an ImageSource, typed as object to match the task
        /// BaseImageViewModel takes. For Id 0, a cancelled or failed download, or an undecodable
        /// stream, it returns the packaged "no image" picture instead, so the result is never null.
        /// </summary>
        public async Task<object> GetThumbnail()
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            ImageSource bitmap = null;

            CrewExpenseDocumentDownloadResponse thumbnailImage = null;

            if (this.Id != 0)
            {

                AddIsBusy();

                try
                {
                    thumbnailImage = await VMService.DataService.CrewExpensesService.DownloadImageFromCloudStorageByExpenseImageId(this.Id, token);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // GetImage returns null when decoding throws, which falls through to the
                // placeholder below.
                if (thumbnailImage != null && thumbnailImage.ByteStream != null)
                {
                    var test = GetImage(thumbnailImage.ByteStream);
                    bitmap = test;
                }
            }

            // Check if the image failed to load
            if (bitmap == null)
            {

                bitmap = new BitmapImage(new Uri("pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));
            }

            return bitmap;
        }

        /// <summary>
        /// Copies the source stream into memory in 16 KB chunks and decodes it. With OnLoad
        /// caching, EndInit reads the whole image at once, so the bitmap stays usable after the
        /// memory stream is disposed at the end of the using block. Any failure returns null, and
        /// the source stream is always disposed, even when null is returned.
        /// </summary>
        private BitmapImage GetImage(Stream result)
        {
            BitmapImage bitmap = null;

            try
            {
                // A null or unreadable stream skips decoding and returns null.
                if (result != null && result.CanRead)
                {
                    var b = new byte[16384];
                    using (MemoryStream ms = new MemoryStream())
                    {
                        int i;
                        while ((i = result.Read(b, 0, b.Length)) > 0)
                        {
                            ms.Write(b, 0, i);
                        }
                        bitmap = new BitmapImage();
                        // Rewinds after the copy; otherwise the decoder would start at the end of
                        // the buffer and read nothing.
                        ms.Seek(0, SeekOrigin.Begin);
                        bitmap.BeginInit();
                        bitmap.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                        bitmap.StreamSource = ms;
                        bitmap.EndInit();
                    }
                }
            }
            catch (Exception localException)
            {

            }
            finally
            {
                try
                {
                    if (result != null)
                        result.Dispose();
                }
                catch { }
            }

            return bitmap;
        }

        #endregion Constructors

        #region Static Methods

        /// <summary>
        /// Builds a multi-select open dialog using the given filter, or the built-in list of
        /// document and image types when the argument is blank.
        /// </summary>
        public static FileDialogParameters GetDialogParameters(string fileFilters)
        {
            var dlg = new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilters) ? fileFilters : "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png;*.ppt;*.pptx",
                Title = "Open",
                Multiselect = true
            };

            // Each filter entry is a description|pattern pair, so halving the part count gives the
            // number of pairs: three pairs split into six parts, giving 3, the position of the
            // last pair counted from one.
            dlg.FilterIndex = dlg.Filter.Split('|').Length / 2;

            return dlg;
        }

        /// <summary>
        /// Checks every path against the dialog's extension filter and the size limit, collecting
        /// one message per problem. If any file fails, all messages are shown in a single warning
        /// and false is returned. Each path must name an existing file, because FileInfo.Length
        /// throws otherwise.
        /// </summary>
        public static bool CanUploadFiles(string[] files, string fileFilters, double defaultMaxFileSize)
        {
            var fileDialogParameters = GetDialogParameters(fileFilters);

            fileDialogParameters.FileNames = files;

            var fileIsValidToUpload = true;

            var errorMessage = "";

            foreach (var f in files)
            {
                fileDialogParameters.FileName = f;

                var fileIsValidForExtensions = fileDialogParameters.ValidateSelectedFileForExtension();
                var fileLength = new FileInfo(f).Length;

                //File length
                var fileSizeInKB = fileLength / (1024.0 * 1024.0); //convert to MB
                // The kilobyte limit becomes megabytes rounded to two places: 5120 KB gives 5.00
                // MB, so the 6.0 MB file above is rejected. Without a shared limit, the caller's
                // default applies.
                var fileMaxSize = _maxAttachmentSizeInKb.HasValue ? Math.Round((_maxAttachmentSizeInKb.Value / 1024.0), 2) : defaultMaxFileSize;

                if (!fileIsValidForExtensions)
                {
                    errorMessage += $"Sorry! File {f} is not an acceptable type.";
                    fileIsValidToUpload = false;
                }

                if (fileSizeInKB > fileMaxSize)
                {
                    errorMessage += $"Sorry! Size of file {f} is greater than {fileMaxSize} MB." + Environment.NewLine;
                    fileIsValidToUpload = false;
                }
                else if (fileSizeInKB <= 0)
                {
                    errorMessage += $"Sorry! Size of file {f} is 0 bytes." + Environment.NewLine;
                    fileIsValidToUpload = false;
                }
            }

            if (!fileIsValidToUpload)
            {
                var dialogService = ServiceLocator.Current.GetInstance<IViewModelService>().DialogService;
                dialogService.AlertOnUI(MessageType.Warning, errorMessage.Trim());
            }

            return fileIsValidToUpload;
        }

        #endregion Static Methods

        #region Protected

        /// <summary>
        /// Refreshes the view command's enabled state before the base class raises its own command
        /// changes.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            ViewFileCommand?.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// A stored attachment or a locally picked file can be opened.
        /// </summary>
        private bool CanViewFile()
        {
            return this.Id != 0 || !string.IsNullOrWhiteSpace(FileName);
        }

        /// <summary>
        /// Only FileName and Id feed CanViewFile, so only changes to them refresh the command.
        /// </summary>
        private void DocumentDetail_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(FileName) || e.PropertyName == nameof(Id))
            {
                RaiseCommandChanges();
            }
        }

        /// <summary>
        /// Does not write the entity. The first save marks the attachment uploaded and complete,
        /// then broadcasts an Add message on the token "AddDocument" plus the parent id, so only
        /// listeners registered for that parent receive it. Later saves find UploadComplete and
        /// send nothing. The null response is returned as an already-completed task.
        /// </summary>
        protected override Task<UpdateResponse<CrewExpenseDetailsAttachments>> ExecuteSave(CrewExpenseDetailsAttachments entity, CancellationToken token)
        {
            if (_uploadState != UploadStates.UploadComplete)
            {
                IsDocumentUploaded = true; //DB record will be saved

                UploadState = UploadStates.UploadComplete;

                // Without a navigation context the message carries an empty context id.
                Messenger.Default.Send(new EntityChangedMessage<CrewExpenseDetailsAttachmentsViewModel>(this, ChangeTypes.Add, NavigationContext != null ? NavigationContext.ID : string.Empty), "AddDocument" + _parentId);
            }

            return Task.FromResult<UpdateResponse<CrewExpenseDetailsAttachments>>(null);
        }

        /// <summary>
        /// Runs on the UI thread through the application dispatcher, because the completion event
        /// may come from another thread and Progress is bound to the view. Invoke blocks until the
        /// clearing is done.
        /// </summary>
        private void CleanupProgess()
        {
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (Progress != null)
                {
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }

        #endregion Protected

        #endregion Properties

        #region Entity Proprties
        /// <summary>
        /// Like every entity property below, it reads the default when no entity is wrapped and
        /// ignores writes in that case. Only a changed value marks the wrapper dirty, yet a change
        /// notification is raised on every write. A change here also re-evaluates ViewFileCommand.
        /// </summary>
        public int Id
        {
            get { return ( Entity != null) ? Entity.Id : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Id, value))
                    {
                        Entity.Id = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Id);
                }
            }
        }

        public int ExpenseDetailId
        {
            get { return ( Entity != null) ? Entity.ExpenseDetailId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpenseDetailId, value))
                    {
                        Entity.ExpenseDetailId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ExpenseDetailId);
                }
            }
        }

        public int ClientId
        {
            get { return ( Entity != null) ? Entity.ClientId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ClientId, value))
                    {
                        Entity.ClientId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ClientId);
                }
            }
        }

        public int? ImageSequence
        {
            // Unlike the other nullable properties, this reads 0 rather than null when no entity
            // is wrapped.
            get { return ( Entity != null) ? Entity.ImageSequence : 0; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ImageSequence, value))
                    {
                        Entity.ImageSequence = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ImageSequence);
                }
            }
        }

        public long? FileSize
        {
            get { return ( Entity != null) ? Entity.FileSize : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileSize, value))
                    {
                        Entity.FileSize = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FileSize);
                }
            }
        }

        public string FileKey
        {
            get { return ( Entity != null) ? Entity.FileKey : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileKey, value))
                    {
                        Entity.FileKey = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FileKey);
                }
            }
        }

        public string DisplayFilename
        {
            get { return ( Entity != null) ? Entity.DisplayFilename : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DisplayFilename, value))
                    {
                        Entity.DisplayFilename = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DisplayFilename);
                }
            }
        }

        public string FileType
        {
            get { return ( Entity != null) ? Entity.FileType : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FileType, value))
                    {
                        Entity.FileType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FileType);
                }
            }
        }

        public string Notes
        {
            get { return ( Entity != null) ? Entity.Notes : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Notes, value))
                    {
                        Entity.Notes = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Notes);
                }
            }
        }

        public string VersionId
        {
            get { return ( Entity != null) ? Entity.VersionId : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VersionId, value))
                    {
                        Entity.VersionId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VersionId);
                }
            }
        }

        public ExpenseDocumentCloudUploadStatus? CloudStatus
        {
            get { return ( Entity != null) ? Entity.CloudStatus : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CloudStatus, value))
                    {
                        Entity.CloudStatus = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CloudStatus);
                }
            }
        }

        public DateTime? CreatedOn
        {
            get { return ( Entity != null) ? Entity.CreatedOn : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        public DateTime? UploadedOn
        {
            get { return ( Entity != null) ? Entity.UploadedOn : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.UploadedOn, value))
                    {
                        Entity.UploadedOn = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UploadedOn);
                }
            }
        }

        public string Base64File
        {
            get { return ( Entity != null) ? Entity.Base64File : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Base64File, value))
                    {
                        Entity.Base64File = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Base64File);
                }
            }
        }

        public string Filename
        {
            get { return ( Entity != null) ? Entity.Filename : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Filename, value))
                    {
                        Entity.Filename = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Filename);
                }
            }
        }



        public string FilePath
        {
            get { return ( Entity != null) ? Entity.FilePath : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FilePath, value))
                    {
                        Entity.FilePath = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FilePath);
                }
            }
        }


        public string Description
        {
            get { return ( Entity != null) ? Entity.Description : default; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Wraps a new, empty entity. OnInitialised runs here for every constructor path, including
        /// the file-path constructor, before its own fields are assigned.
        /// </summary>
        public CrewExpenseDetailsAttachmentsViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewExpenseDetailsAttachments(), context, true, isStartMarkingDirty, true)
        {

            OnInitialised();
        }

        /// <summary>
        /// A new attachment must carry a description, as every document upload does; the rule is
        /// added once however often this is called.
        /// </summary>
        public void AddValidationRules()
        {
            if (!ValidationRules.ContainsKey(GetPropertyName(() => Description)))
            {
                AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description is mandatory." : null);
            }
        }

        /// <summary>
        /// Loads the global default attachment size into a static field shared by all instances,
        /// hooks the property handler, and sets the view command's initial enabled state.
        /// </summary>
        private void OnInitialised()
        {
            _maxAttachmentSizeDefault = VMService.ModuleService.GlobalSettings.DefaultAttachmentMaxSize;
            PropertyChanged += DocumentDetail_PropertyChanged;
            RaiseCommandChanges();
            if (IsAttachmentFromAdditionalSection)
            {
                Thumbnail = new BaseImageViewModel(NavigationContext, GetThumbnail());
            }
        }
        #endregion

        /// <summary>
        /// Set only by the file-path constructor; it stays null for attachments built from a stored
        /// entity, leaving CanViewFile to depend on Id.
        /// </summary>
        public string FileName
        {
            get { return _fileName; }
        }

        /// <summary>
        /// Like the wrapper-only properties below, it notifies on every set, even when the value is
        /// unchanged.
        /// </summary>
        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
            set
            {
                _thumbnail = value;
                RaisePropertyChanged(() => Thumbnail);
            }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set
            {
                _progress = value;
                RaisePropertyChanged(() => Progress);
            }
        }

        /// <summary>
        /// ExecuteSave reads the backing field to decide whether the add message has already been
        /// sent.
        /// </summary>
        public UploadStates UploadState
        {
            get { return _uploadState; }
            set
            {
                _uploadState = value;
                RaisePropertyChanged(() => UploadState);
            }
        }

        /// <summary>
        /// Set to true by the first ExecuteSave.
        /// </summary>
        public bool IsDocumentUploaded
        {
            get { return _isDocumentUploaded; }
            set
            {
                _isDocumentUploaded = value;
                RaisePropertyChanged(() => IsDocumentUploaded);
            }
        }

        public bool IsAttachmentFromAdditionalSection
        {
            get { return _isAttachmentFromAdditionalSection; }
            set
            {
                _isAttachmentFromAdditionalSection = value;
                RaisePropertyChanged(() => IsAttachmentFromAdditionalSection);
            }
        }

        /// <summary>
        /// Wraps an existing entity, for example a stored attachment whose non-zero Id makes
        /// viewing and thumbnails use the cloud download.
        /// </summary>
        public CrewExpenseDetailsAttachmentsViewModel(CrewExpenseDetailsAttachments entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty, true)
        {

            OnInitialised();
        }
    }
}
