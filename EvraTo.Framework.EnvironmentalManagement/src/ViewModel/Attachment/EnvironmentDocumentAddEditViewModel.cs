/*
 * Wraps one file attached to an environmental record, built either from an existing
 * CloudDocumentEntity or from a local file path with vessel, waste and parent ids. It shows a
 * thumbnail and opens the file, downloading it first when the entity has an EttId. It also checks
 * candidate files by extension and size. On save it builds an EnvironmentDocumentDetailViewModel
 * and either broadcasts it through the Messenger on the token "AddDocument" + ParentId, or saves
 * it directly, depending on attachment-tab mode. Any property change refreshes command
 * availability, and Cleanup detaches handlers and releases the progress indicator and the
 * thumbnail.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Attachment
{
    /// <summary>
    /// Implements IDocumentUpload so EnvironmentDocumentDataViewModel can hold these items in its
    /// Items list.
    /// </summary>
    [Obsolete]
    public class EnvironmentDocumentAddEditViewModel : CloudDocumentEntityViewModel, IDocumentUpload
    {
        #region Private Properties

        /// <summary>
        /// Selects which branch ExecuteSave takes and which success message GetSuccessCreateMessage
        /// returns.
        /// </summary>
        private bool _isAttachmentTabModeEnable;
        private EnvironmentDocumentCategory _documentCategory;
        private readonly string _fileName;
        /// <summary>
        /// The name without directory or extension: "C:\Docs\Report.pdf" gives "Report". It also
        /// becomes the entity's EttDesc and EttFileName.
        /// </summary>
        private readonly string _shortFilename;
        private BaseImageViewModel _thumbnail;
        private ProgressIndicator _progress;
        /// <summary>
        /// The entity constructor sets this to DocumentSaving. After the first broadcast,
        /// ExecuteSave sets it to DocumentToBeSaved, and from then on both save branches are
        /// skipped.
        /// </summary>
        private UploadStates _uploadState;
        private bool _isDeleted;
        private bool _isDocumentUploaded;
        private string _parentId;

        #endregion

        #region Accessors

        public string FileName => _fileName;

        public string ShortFileName => _shortFilename;

        public BaseImageViewModel Thumbnail => _thumbnail;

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
                // Set returns true only when the value really changed, so conditional dirty
                // tracking is added only for a real change.
                var changeInProperty = Set(() => IsDeleted, ref _isDeleted, value);
                if (changeInProperty)
                    AddConditionalIsDirty();
            }
        }

        /// <summary>
        /// Once true, CanSave returns false, which blocks a second save of the same item.
        /// </summary>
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

        /// <summary>
        /// Forms the suffix of the Messenger token used in ExecuteSave, so only listeners
        /// registered for this parent receive the new document.
        /// </summary>
        public string ParentId
        {
            get { return _parentId; }
            set { Set(() => ParentId, ref _parentId, value); }
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="EnvironmentDocumentAddEditViewModel"/> class.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="entity">The entity.</param>
        /// <param name="isStartMarkingDirty">if set to <c>true</c> [is start marking dirty].</param>
        public EnvironmentDocumentAddEditViewModel(INavigationContext context, CloudDocumentEntity entity, bool isStartMarkingDirty = true) : base(entity, context, isStartMarkingDirty)
        {
            // No file name is set on this path, so no thumbnail is created and viewing depends on
            // Entity.EttId.
            _uploadState = UploadStates.DocumentSaving;
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// wasteId is stored in FkMatchedId and later becomes WasteId on the detail record built in
        /// ExecuteSave.
        /// </summary>
        public EnvironmentDocumentAddEditViewModel(INavigationContext context, string vesselId, string wasteId, string parentId, 
            string fileName, EnvironmentDocumentCategory documentCategory, bool isAttachmentTabModeEnable) : base(context, true)
        {
            ParentId = parentId;
            _isAttachmentTabModeEnable = isAttachmentTabModeEnable;
            _documentCategory = documentCategory;
            _fileName = fileName;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);

            // The thumbnail task is started here from the file on disk and handed to the image
            // view model.
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());

            VesId = vesselId;
            FkMatchedId = wasteId;
            EttDesc = ShortFileName;
            EttFileName = ShortFileName;
            EttCreatedOn = DateTime.Now;

            IsDocumentUploaded = false;
            // Sets IsDeleted from the entity's cloud status, and because the setter runs, a real
            // change adds conditional dirty tracking.
            IsDeleted = Entity.CloudStatus == CloudUploadStatus.Deleted;

            // The handler is attached after all the assignments above, so none of them trigger
            // RaiseCommandChanges.
            PropertyChanged += OnPropertyChanged;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EnvironmentDocumentAddEditViewModel"/> class.
        /// </summary>
        public EnvironmentDocumentAddEditViewModel() : base(NavigationContext.DesignContext())
        {
            // Sample data for the designer, shown as an already-uploaded document.
            if (IsInDesignMode)
            {
                _fileName = @"C:\Back Up\Test File Name.txt";
                Entity = new CloudDocumentEntity
                {
                    EttFileName = "Test File Name.txt",
                    EttDesc = "File Title",
                    EttCreatedOn = DateTime.Now,
                };
                _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
                IsDocumentUploaded = true;
                _uploadState = UploadStates.DocumentToBeSaved;
                RaisePropertyChanged(() => UploadState);
            }
        }

        /// <summary>
        /// CanViewFile depends on Entity, EttId and FileName, so every property change refreshes
        /// the commands.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Called for each item by EnvironmentDocumentDataViewModel.OnItemCreation. EttFileName is
        /// the value later saved as the document Title.
        /// </summary>
        public void AddValidationRules()
        {
            AddPropertyValidation(() => EttFileName, () => string.IsNullOrWhiteSpace(EttFileName) ? "Title is mandatory." : null);
        }

        protected override void RaiseCommandChanges()
        {
            if (ViewFileCommand != null)
                ViewFileCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #region Programmatic thumb nail creation

        /// <summary>
        /// Returns null when there is no file name, so the image view model receives a null result.
        /// </summary>
        private async Task<object> LoadThumbnail()
        {
            if (!string.IsNullOrWhiteSpace(FileName))
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            return null;
        }

        #endregion

        #region Command Bindings

        private RelayCommand _viewFileCommand;

        /// <summary>
        /// Created on first access. Cleanup clears the field, so a later access builds a new
        /// command.
        /// </summary>
        public RelayCommand ViewFileCommand =>
            _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));

        public bool CanViewFile()
        {
            // A file can be viewed when the entity has a cloud id or a local path.
            return Entity != null && (!string.IsNullOrWhiteSpace(Entity.EttId) || !string.IsNullOrWhiteSpace(FileName));
        }

        /// <summary>
        /// RelayCommand needs a void action, so the Task from ViewDocument is not awaited here.
        /// </summary>
        public void ViewFile() => 
            ViewDocument();

        private async Task ViewDocument()
        {
            if (CanViewFile())
            {
                string documentPath = null;
                // A cloud id takes precedence over a local path.
                if (!string.IsNullOrWhiteSpace(EttId))
                {
                    AddIsBusy();

                    // The file type is the enum value whose key equals the extension of
                    // EttFileName, for example ".pdf". If nothing matches, FirstOrDefault yields
                    // the enum's default value.
                    var request = new CloudDocumentDownloadRequest
                    {
                        DocumentCategory = DocumentCategory.EnvironmentalManagement,
                        Identifier = EttId,
                        DocumentFileType = EnumsHelper
                            .GetValues<DocumentFileType>()
                            .Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(EttFileName))
                            .FirstOrDefault()
                    };

                    // Any previous token is released before a new one is created for this
                    // download.
                    ReleaseCurrentCancelationToken();

                    var cancelToken = CreateCurrentCancelationToken();
                    // Creates the indicator only when none exists, and hooks ProgressComplete so
                    // it clears itself when done.
                    CreateProgess();
                    try
                    {
                        documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument(request, Progress, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {

                    }
                    finally
                    {
                        // Runs on success, failure or cancellation. The null check in
                        // CleanupProgess makes it harmless if ProgressComplete already cleared the
                        // indicator.
                        CleanupProgess();
                        RemoveIsBusy();
                    }
                }
                else if (!string.IsNullOrWhiteSpace(FileName))
                {
                    documentPath = FileName;
                }

                // The path is opened with its default application. A path that no longer exists
                // gives a warning instead.
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Cannot view document. File does not exist.");
                    }
                }
            }
        }

        /// <summary>
        /// Builds the multi-select open-file dialog settings, which CanUploadFiles also reuses for
        /// extension checks.
        /// </summary>
        public static FileDialogParameters GetDialogParameters()
        {
            // Note: Microsoft FileDialog uses 1-based indexing.
            FileDialogParameters dialogParameters = new FileDialogParameters(true)
            {
                Filter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|" +
                         "GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx" +
                        "|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls "+
                         "|All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = true,
            };
            // The filter has 13 label|pattern pairs, so it splits into 26 parts and 26 / 2 = 13.
            // With 1-based indexing that preselects the last entry, "All Files".
            dialogParameters.FilterIndex = dialogParameters.Filter.Split('|').Length / 2;

            return dialogParameters;
        }

        /// <summary>
        /// Checks every file instead of stopping at the first failure, collects one line per
        /// problem and shows them all in one error alert. A missing path makes FileInfo.Length
        /// throw.
        /// </summary>
        public static bool CanUploadFiles(string[] files)
        {
            var dialogParams = EnvironmentDocumentAddEditViewModel.GetDialogParameters();
            dialogParams.FileNames = files;

            var isValid = true;
            var message = "";
            foreach (var item in files)
            {
                dialogParams.FileName = item;
                if (!dialogParams.ValidateSelectedFileForExtension())
                {
                    message += string.Format("File {0} is not a acceptable type!", item) + Environment.NewLine;
                    isValid = false;
                }

                // Converts bytes to MB: 3,145,728 bytes gives 3.0 and is rejected, while 2,097,152
                // bytes gives exactly 2.0 and passes.
                var sizeInMb = new FileInfo(item).Length / 1048576.0;
                if (sizeInMb > 2)
                {
                    message += string.Format("File {0} is greater than 2 MB!", item) + Environment.NewLine;
                    isValid = false;
                }
                else if (sizeInMb <= 0)
                {
                    message += string.Format("File {0} is a 0 byte file!", item) + Environment.NewLine;
                    isValid = false;
                }
            }

            if (!isValid)
            {
                ServiceLocator.Current.GetInstance<IViewModelService>()
                    .DialogService.AlertOnUI(MessageType.Error, message.Trim());
            }

            return isValid;
        }

        #endregion

        #region IDocumentUpload

        /// <summary>
        /// Shared by ViewDocument and the completion handler below. Only one indicator exists at a
        /// time.
        /// </summary>
        void CreateProgess()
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
        /// The base rules still apply, and an item that has already been broadcast can't be saved
        /// again.
        /// </summary>
        public override bool CanSave()
        {
            return base.CanSave() && !IsDocumentUploaded;
        }

        protected override async Task<UpdateResponse<CloudDocumentEntity>> ExecuteSave(CloudDocumentEntity entity, System.Threading.CancellationToken token)
        {
            // Without tab mode, the save only broadcasts a detail view model and saves nothing
            // itself. The returned null carries no entity.
            if (!_isAttachmentTabModeEnable && UploadState != UploadStates.DocumentToBeSaved)
            {
                //The CreatedOn field is stored without seconds, so they are set to zero
                var now = DateTime.Now;
                // Truncates to the minute, for example 14:37:52 becomes 14:37:00.
                var date = new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, 0);

                var viewModel = new EnvironmentDocumentDetailViewModel(new EnvironmentDocumentDetail()
                {
                    CreatedOn = date,
                    Title = EttFileName,
                    Description = EttDesc,
                    DocumentCategory = _documentCategory,
                    FilePath = FileName,
                    WasteId = FkMatchedId
                }, NavigationContext);

                IsDocumentUploaded = true;
                UploadState = UploadStates.DocumentToBeSaved;
                // The listener registered with "AddDocument" + ParentId receives the new item as a
                // Create change, tagged with the navigation context id or an empty string.
                Messenger.Default.Send(new EntityChangedMessage<EnvironmentDocumentDetailViewModel>(viewModel, ChangeTypes.Create, NavigationContext != null ? NavigationContext.ID : string.Empty), "AddDocument" + ParentId);
                return null;
            }
            else if(_isAttachmentTabModeEnable && UploadState != UploadStates.DocumentToBeSaved)
            {
                var viewModel = new EnvironmentDocumentDetailViewModel(new EnvironmentDocumentDetail()
                {
                    Title = EttFileName,
                    Description = EttDesc,
                    DocumentCategory = _documentCategory,
                    FilePath = FileName,
                    WasteId = FkMatchedId
                }, NavigationContext);

                await viewModel.Save();
                // An EmdId after saving shows the record was created. Only then is the original
                // entity returned as the result.
                if (viewModel != null && !string.IsNullOrWhiteSpace(viewModel.EmdId))
                {
                    viewModel.Cleanup();
                    return new UpdateResponse<CloudDocumentEntity> { Result = entity };
                }
            }
            return null;
        }

        protected override string GetSuccessCreateMessage(CloudDocumentEntity entity)
        {
            return _isAttachmentTabModeEnable ? "Document uploaded successfully." : "Document added successfully";
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Dispatcher.Invoke runs the removal on the UI thread and waits for it, because Progress
        /// is a bound property.
        /// </summary>
        private void CleanupProgess()
        {
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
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
                _thumbnail = null;
            }
        }

        /// <summary>
        /// Detaching the handler first keeps the Progress = null below from refreshing commands
        /// during cleanup.
        /// </summary>
        public override void Cleanup()
        {
            PropertyChanged -= OnPropertyChanged;

            CleanupProgess();
            CleanupThumbnail();

            _viewFileCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
