/*
 * Represents one file attached to an insurance document entity: either a local file the user
 * picked or a stored cloud document, with its thumbnail, its upload state and a command that opens
 * it. Static helpers build the file-dialog filter and check chosen files by extension and size
 * before any items are made. Saving does not transfer the file here; ExecuteSave only changes the
 * upload state and, outside attachment-tab mode, announces the item through the MvvmLight
 * messenger on a token keyed by the parent id. Viewing either downloads a remote document with
 * progress and cancellation or opens the local file directly.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using System.Windows;
using System.IO;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Enumerations.Document;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Command;
using System.Threading;
using EvraTo.Contracts.Custom.Document;
using System.Diagnostics;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Insurance.ViewModel.Start.Attachment
{
    [System.Obsolete]
    public class InsuranceDocumentAddEditViewModel : CloudDocumentEntityViewModel, IDocumentUpload
    {
        private DocumentCategory _documentCategory;
        /// <summary>
        /// Chooses the save behaviour and the success text: when true the entity is returned
        /// without being marked uploaded; when false it is marked uploaded and the parent is sent a
        /// message.
        /// </summary>
        private bool _isAttachmentTabModeEnable;
        /// <summary>
        /// Full local path. It is null for items built from an existing entity, so for those
        /// CanViewFile depends on EttId alone.
        /// </summary>
        private readonly string _fileName;
        private readonly string _shortFilename;
        private BaseImageViewModel _thumbnail;
        private ProgressIndicator _progress;
        private UploadStates _uploadState;
        private bool _isDeleted;
        private bool _isDocumentUploaded;
        private string _parentId;


        public string FileName
        {
            get { return _fileName; }
        }

        public string ShortFileName
        {
            get { return _shortFilename; }
        }

        public BaseImageViewModel Thumbnail
        {
            get { return _thumbnail; }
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

        public bool IsDeleted
        {
            get { return _isDeleted; }
            set
            {
                // Set returns true only on a real change, so dirty tracking is touched only when
                // the flag actually toggles.
                if (Set(() => IsDeleted, ref _isDeleted, value))
                {
                    AddConditionalIsDirty();
                }
            }
        }

        public bool IsDocumentUploaded
        {
            get { return _isDocumentUploaded; }
            set { Set(() => IsDocumentUploaded, ref _isDocumentUploaded, value); }
        }

        public string ParentId
        {
            get { return _parentId; }
            set { Set(() => ParentId, ref _parentId, value); }
        }

        RelayCommand _viewFileCommand;
        public RelayCommand ViewFileCommand
        {
            // Created on first access; Cleanup nulls it, so a later access builds a new command.
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile)); }
        }


        /// <summary>
        /// Wraps an existing stored entity: it has no local file or thumbnail, and its state starts
        /// as StartupUpload.
        /// </summary>
        public InsuranceDocumentAddEditViewModel(INavigationContext context,
            CloudDocumentEntity entity, DocumentCategory documentCategory, bool isStartMarkingDirty = true) : base(entity, context, isStartMarkingDirty)
        {
            _documentCategory = documentCategory;
            _uploadState = UploadStates.StartupUpload;
        }

        /// <summary>
        /// Builds an item for a newly chosen local file. Both the title and EttFileName get the
        /// name without its extension, so a path ending in Survey.pdf gives Survey. The claim id
        /// goes into FkMatchedId, and ParentId scopes the message sent on save.
        /// </summary>
        public InsuranceDocumentAddEditViewModel(INavigationContext context,
            string vesselId, string vesselDischargeId, string parentId, string fileName, DocumentCategory documentCategory, bool isAttachmentTabModeEnable)
            : base(context, true)
        {
            _isAttachmentTabModeEnable = isAttachmentTabModeEnable;
            _documentCategory = documentCategory;
            _fileName = fileName;
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            // LoadThumbnail reads FileName, which is why _fileName is assigned before the
            // thumbnail is created.
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());


            VesId = vesselId;
            FkMatchedId = vesselDischargeId;
            EttDesc = ShortFileName;
            EttFileName = ShortFileName;
            EttCreatedOn = DateTime.Now;
            IsDocumentUploaded = false;
            IsDeleted = Entity.CloudStatus == CloudUploadStatus.Deleted;

            ParentId = parentId;

            // Any property change re-evaluates ViewFileCommand through RaiseCommandChanges;
            // Cleanup removes this handler again.
            this.PropertyChanged += OnPropertyChanged;
        }

        public InsuranceDocumentAddEditViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                _fileName = @"C:\Back Up\Test File Name.txt";
                Entity = new CloudDocumentEntity()
                {
                    EttFileName = "Test File Name.txt",
                    EttDesc = "File Title",
                    EttCreatedOn = DateTime.Now,
                };

                _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
                IsDocumentUploaded = true;
                _uploadState = UploadStates.Success;
                RaisePropertyChanged(() => UploadState);
            }
        }

        private void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Called by the owning data view model after it creates the item; a null, empty or
        /// whitespace title becomes a validation error.
        /// </summary>
        public void AddValidationRules()
        {
            AddPropertyValidation(() => EttDesc, () =>
            {
                return String.IsNullOrWhiteSpace(EttDesc) ? "Document title is mandatory" : null;
            });
        }


        protected override void RaiseCommandChanges()
        {
            if (ViewFileCommand != null)
            {
                ViewFileCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Returns null when there is no local path, as with items that wrap an existing entity.
        /// </summary>
        private async Task<object> LoadThumbnail()
        {
            if (!String.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }
            return null;
        }

        /// <summary>
        /// An item can be viewed when it has a stored id (a remote copy) or a local path.
        /// </summary>
        public bool CanViewFile()
        {
            return Entity != null && (!String.IsNullOrWhiteSpace(Entity.EttId) || !String.IsNullOrWhiteSpace(FileName));
        }

        public void ViewFile()
        {
            // The task is not awaited, so the command returns at once while the download or open
            // continues asynchronously.
            var task = ViewDocument();
        }

        private async Task ViewDocument()
        {
            if (CanViewFile())
            {
                string documentPath = null;

                // A stored id takes precedence over the local path, so once an item has an EttId
                // its remote copy is opened.
                if (!String.IsNullOrWhiteSpace(EttId))   //based on ettid :meens this file is in remote path
                {
                    AddIsBusy();
                    // The file type is the first DocumentFileType whose key equals the extension
                    // of EttFileName as Path.GetExtension returns it, with its leading dot; when
                    // nothing matches, FirstOrDefault yields the enum's default value.
                    var request = new CloudDocumentDownloadRequest
                    {
                        Identifier = EttId,
                        DocumentCategory = _documentCategory,
                        DocumentFileType = EnumsHelper.GetValues<DocumentFileType>().Where(x => EnumsHelper.GetKeyValue(x) == Path.GetExtension(EttFileName)).FirstOrDefault()
                    };

                    // The previous token is released before a new one is created, so each view
                    // request has its own cancellation.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();
                    // Creates the indicator only if none exists and subscribes to its completion
                    // event, which clears the indicator again.
                    CreateProgess();

                    try
                    {
                        // A cancelled download is swallowed, documentPath stays null and nothing
                        // is opened; the finally block clears progress and busy state on success,
                        // failure or cancellation.
                        documentPath = await VMService.DataService.DocumentService.GetCloudEntityDocument(request, Progress, cancelToken);
                    }
                    catch (System.OperationCanceledException)
                    {
                        //Do nothing
                    }
                    finally
                    {
                        CleanupProgess();
                        RemoveIsBusy();
                    }
                }
                else if (!String.IsNullOrWhiteSpace(FileName))
                {
                    documentPath = FileName;
                }

                if (!String.IsNullOrWhiteSpace(documentPath))
                {
                    // A missing file, whether local or downloaded, produces an alert instead of an
                    // exception from Process.Start.
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Success, "Cannot view document. File does not exist.");
                    }
                }
            }
        }

        /// <summary>
        /// Builds the dialog settings used both by the file picker and by CanUploadFiles to check
        /// extensions.
        /// </summary>
        public static FileDialogParameters GetDialogParameters()
        {
            var dialogParms = new FileDialogParameters(true)
            {
                Filter = "Text Files (.txt)|*.txt|" +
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
                Multiselect = true
            };
            // The filter holds 13 description/pattern pairs, so splitting on '|' gives 26 parts,
            // and FilterIndex becomes 13, which is the final All Files entry.
            dialogParms.FilterIndex = dialogParms.Filter.Split('|').Length / 2;
            return dialogParms;
        }

        /// <summary>
        /// Checks every file and reports all problems in a single warning, returning false if any
        /// file fails. A rejected extension does not skip the size check for that file.
        /// </summary>
        public static bool CanUploadFiles(string[] files)
        {
            var dialogParms = GetDialogParameters();
            dialogParms.FileNames = files;
            bool result = true;
            string returnMsg = "";
            foreach (var file in files)
            {
                // The same parameter object is reused, so each file replaces the previous FileName
                // before it is validated.
                dialogParms.FileName = file;
                if (!dialogParms.ValidateSelectedFileForExtension())
                {
                    returnMsg += String.Format("File {0} is not a acceptable type!", file);
                    result = false;
                }

                // Dividing the byte count by 1,048,576 gives mebibytes: a 3,145,728-byte file
                // gives 3.0 and is rejected, while exactly 2,097,152 bytes gives 2.0 and passes.
                // FileInfo.Length throws if the file does not exist.
                double size = new FileInfo(file).Length / 1.048576E+06;
                if (size > 2)
                {
                    returnMsg += String.Format("File {0} is greater than 2 MB!", file) + System.Environment.NewLine;
                    result = false;
                }
                else if (size <= 0)
                {
                    returnMsg += String.Format("File {0} is a 0 byte file!", file) + System.Environment.NewLine;
                    result = false;
                }
            }

            // The warning is shown only on failure, with leading and trailing whitespace trimmed.
            if (!result)
            {
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Warning,
                            returnMsg.Trim());
            }

            return result;
        }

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
        /// Once an item is marked uploaded it cannot be saved again.
        /// </summary>
        public override bool CanSave()
        {
            return base.CanSave() && !IsDocumentUploaded;
        }

        /// <summary>
        /// No data service is called. Outside tab mode, an item not yet in Success is marked
        /// uploaded and Success, then an EntityChangedMessage is sent on the token AddDocument plus
        /// ParentId, so parent 42 gives AddDocument42 and only that parent's listener receives it.
        /// In tab mode the entity is returned unchanged. An item already in Success returns null.
        /// </summary>
        protected override async Task<DataServices.Shared.Contracts.UpdateResponse<DataServices.ShipSure.DAL.EntityClasses.CloudDocumentEntity>> ExecuteSave(DataServices.ShipSure.DAL.EntityClasses.CloudDocumentEntity entity, System.Threading.CancellationToken token)
        {
            if (!_isAttachmentTabModeEnable && UploadState != UploadStates.Success)
            {
                IsDocumentUploaded = true;
                UploadState = UploadStates.Success;
                Messenger.Default.Send(new EntityChangedMessage<InsuranceDocumentAddEditViewModel>(this,
                     ChangeTypes.Added, NavigationContext != null ? NavigationContext.ID : string.Empty), "AddDocument" + ParentId);
                return new DataServices.Shared.Contracts.UpdateResponse<DataServices.ShipSure.DAL.EntityClasses.CloudDocumentEntity>()
                {
                    Result = entity
                };
            }
            else if (_isAttachmentTabModeEnable && UploadState != UploadStates.Success)
            {
                return new DataServices.Shared.Contracts.UpdateResponse<DataServices.ShipSure.DAL.EntityClasses.CloudDocumentEntity>()
                {
                    Result = entity
                };
            }

            return null;
        }

        protected override string GetSuccessCreateMessage(DataServices.ShipSure.DAL.EntityClasses.CloudDocumentEntity entity)
        {
            return _isAttachmentTabModeEnable ? "Document uploaded successfully." : "Document added successfully";
        }

        /// <summary>
        /// Runs on the application dispatcher so that clearing Progress and its change notification
        /// happen on the UI thread, whichever caller runs it. The handler is unsubscribed first so
        /// the old indicator no longer calls back into this item.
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

        private void CleanupThumbnail()
        {
            if (Thumbnail != null)
            {
                Thumbnail.Cleanup();
                _thumbnail = null;
            }
        }

        /// <summary>
        /// Only items not yet uploaded release their thumbnail and base state here; uploaded items
        /// keep both until CleanupAll.
        /// </summary>
        public override void Cleanup()
        {
            this.PropertyChanged -= OnPropertyChanged;
            CleanupProgess();
            _viewFileCommand = null;
            if (!IsDocumentUploaded)
            {
                CleanupThumbnail();
                base.Cleanup();
            }
        }

        /// <summary>
        /// Releases the thumbnail and base state whatever the upload state is.
        /// </summary>
        public void CleanupAll()
        {
            CleanupThumbnail();
            base.Cleanup();
        }

        /// <summary>
        /// Exposes the base Save through IDocumentUpload without adding a public member.
        /// </summary>
        Task IDocumentUpload.Save()
        {
            return base.Save();
        }
    }
}
