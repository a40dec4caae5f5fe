/*
 * Represents one defect work-order document. It either wraps a stored DefectDocument or stands for
 * a local file picked for upload. For a new file, the constructor records the path, starts loading
 * a thumbnail and listens to its own PropertyChanged to keep the spec-document flag and commands
 * current. Viewing downloads the stored copy when EttId is set, with progress and a cancellation
 * token, or otherwise uses the local path, then opens the result with the shell. Saving calls no
 * service: it marks the instance uploaded and sends it to the parent through the messenger. After
 * that, Cleanup leaves the thumbnail and base state in place and CleanupAll releases them. Static
 * helpers build the file dialog and check files before upload.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using System.ComponentModel.DataAnnotations;

using CommonServiceLocator;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Resource.Properties;
using EvraTo.Framework.Common.Helpers;
using System.Threading;
using System.Diagnostics;
using System.Windows;

namespace EvraTo.Framework.Common.Module.ViewModel.Vessel
{
    public partial class DefectAttachmentDetailViewModel : DefectDocumentViewModel, IDocumentUpload
    {
        #region ViewModel Properties

        private bool _isSelected;
        /// <summary>
        /// Gets or sets the IsSelected property value.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                Set(() => this.IsSelected, ref _isSelected, value);
            }
        }

        /// <summary>
        /// Set only by the new-file constructor, so it is null for a wrapped stored document, and
        /// CanViewFile then depends on EttId alone.
        /// </summary>
        private readonly string _fileName;
        /// <summary>
        /// Gets the FileName property value.
        /// </summary>
        public string FileName
        {
            get
            {
                return _fileName;
            }
        }

        /// <summary>
        /// The file name without folder or extension, for example "Report" from a path ending in
        /// Report.pdf. It also becomes the initial DocumentTitle.
        /// </summary>
        private readonly string _shortFilename;
        /// <summary>
        /// Gets the ShortFileName property value.
        /// </summary>
        public string ShortFileName
        {
            get
            {
                return _shortFilename;
            }
        }

        /// <summary>
        /// Created lazily by CreateProgess for a download and cleared by CleanupProgess when the
        /// download completes, fails or the instance is cleaned up.
        /// </summary>
        private ProgressIndicator _progress;
        /// <summary>
        /// Gets or sets the Progress property value.
        /// </summary>
        public ProgressIndicator Progress
        {
            get
            {
                return _progress;
            }
            set
            {
                Set(() => this.Progress, ref _progress, value);
            }
        }

        /// <summary>
        /// Both real constructors start at Completed. ExecuteSave moves it to Uploaded, which stops
        /// the add message from being sent a second time.
        /// </summary>
        private UploadStates _uploadState;
        /// <summary>
        /// Gets or sets the UploadState property value.
        /// </summary>
        public UploadStates UploadState
        {
            get
            {
                return _uploadState;
            }
            set
            {
                Set(() => this.UploadState, ref _uploadState, value);
            }
        }

        /// <summary>
        /// Becomes true in ExecuteSave. After that, CanSave returns false and Cleanup keeps the
        /// thumbnail and base state.
        /// </summary>
        private bool _isDocumentUploaded;
        /// <summary>
        /// Gets or sets the IsDocumentUploaded property value.
        /// </summary>
        public bool IsDocumentUploaded
        {
            get
            {
                return _isDocumentUploaded;
            }
            set
            {
                Set(() => this.IsDocumentUploaded, ref _isDocumentUploaded, value);
            }
        }

        /// <summary>
        /// Appended to "AddDocument" to form the messenger token, so only listeners registered for
        /// this parent receive the add message.
        /// </summary>
        private string _parentId;
        /// <summary>
        /// Gets or sets the ParentId property value.
        /// </summary>
        public string ParentId
        {
            get
            {
                return _parentId;
            }
            set
            {
                Set(() => this.ParentId, ref _parentId, value);
            }
        }

        /// <summary>
        /// Built only by the new-file constructor, so it is null for stored documents.
        /// CleanupThumbnail sets the field straight to null without raising a notification.
        /// </summary>
        private BaseImageViewModel _thumbnail;
        /// <summary>
        /// Gets the Thumbnail property value.
        /// </summary>
        public BaseImageViewModel Thumbnail
        {
            get
            {

                return _thumbnail;
            }
        }

        /// <summary>
        /// Fixed at construction: true when the document type key equals the Specs key. It has no
        /// setter, so the constructors raise its notification by hand.
        /// </summary>
        private bool _isSpecification;
        /// <summary>
        /// Gets the IsSpecification property value.
        /// </summary>
        public bool IsSpecification
        {
            get
            {
                return _isSpecification;
            }
        }

        private string _documentType;
        /// <summary>
        /// Gets or sets the DocumentType property value.
        /// </summary>
        public string DocumentType
        {
            get
            {
                return _documentType;
            }
            set
            {
                Set(() => this.DocumentType, ref _documentType, value);
            }
        }

        /// <summary>
        /// Spec documents that are not deleted are shown as spec documents. For new-file instances
        /// the handler recomputes this on every property change.
        /// </summary>
        private bool _isSpecificationDocumentVisible;
        /// <summary>
        /// Gets or sets the IsSpecificationDocumentVisible property value.
        /// </summary>
        public bool IsSpecificationDocumentVisible
        {
            get
            {
                return _isSpecificationDocumentVisible;
            }
            set
            {
                Set(() => this.IsSpecificationDocumentVisible, ref _isSpecificationDocumentVisible, value);
            }
        }

        #endregion

        #region ViewModel Commands

        private RelayCommand _viewFileCommand;
        /// <summary>
        /// Gets the ViewFileCommand.
        /// </summary>
        public RelayCommand ViewFileCommand
        {
            get
            {
                // Created on first access. Cleanup clears the field, so a later read builds a new
                // command.
                return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFile, CanViewFile));
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Wraps a stored entity. Unlike the new-file constructor, it does not subscribe to
        /// PropertyChanged, so IsSpecificationDocumentVisible keeps its constructor value.
        /// </summary>
        public DefectAttachmentDetailViewModel(INavigationContext navigationContext, DefectDocument entity, bool isStartMarkingDirty)
            : base(entity, navigationContext, isStartMarkingDirty)
        {
            // Set on the field, so no UploadState notification is raised during construction.
            _uploadState = UploadStates.Completed;
            _isSpecification = DalId == EnumsHelper.GetKeyValue(DefectWorkOrderDocumentType.Specs);
            IsSpecificationDocumentVisible = _isSpecification && !IsDeleted;

            // DocumentType stays null when the entity is missing or its DalId is blank.
            if (entity != null && !string.IsNullOrWhiteSpace(entity.DalId))
            {
                DocumentType = EnumsHelper.GetEnumNameFromKeyValue(typeof(DefectWorkOrderDocumentType), entity.DalId);
            }
            RaisePropertyChanged(() => this.IsSpecification);
        }

        /// <summary>
        /// Builds an instance for a local file picked for upload. _fileName must be assigned before
        /// LoadThumbnail runs, because that method reads FileName to find the file.
        /// </summary>
        public DefectAttachmentDetailViewModel(INavigationContext navigationContext, String vesselId, String defectWorkOrderId, DefectWorkOrderDocumentType documentType, String fileName, string parentId)
            : base(navigationContext, true)
        {
            _fileName = fileName;
            DwoId = defectWorkOrderId;
            // ID must parse as a Guid, otherwise the Guid constructor throws FormatException.
            UniqueIdentifier = new Guid(ID);
            // LoadThumbnail is started here, and its pending task is handed to the image view
            // model rather than awaited.
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
            _shortFilename = System.IO.Path.GetFileNameWithoutExtension(fileName);
            DalId = EnumsHelper.GetKeyValue(documentType);
            _isSpecification = documentType == DefectWorkOrderDocumentType.Specs;
            IsSpecificationDocumentVisible = _isSpecification && !IsDeleted;
            CreatedOn = DateTime.Now;
            UploadState = UploadStates.Completed;
            DocumentTitle = _shortFilename;
            // A new file starts as not uploaded, which keeps CanSave open until the first
            // ExecuteSave.
            IsDocumentUploaded = false;
            ParentId = parentId;

            RaisePropertyChanged(() => this.IsSpecification);
            RaisePropertyChanged(() => this.Thumbnail);

            // Subscribed last, after all initial values are set. Cleanup and CleanupAll remove the
            // subscription.
            PropertyChanged += DefectAttachmentDetailViewModel_PropertyChanged;
        }

        /// <summary>
        /// The parameterless constructor fills in sample values only in design mode; at runtime it
        /// leaves the instance empty.
        /// </summary>
        public DefectAttachmentDetailViewModel()
            : base(Services.Default.NavigationContext.DesignContext())
        {

            if (IsInDesignMode)
            {
                // Create design time data
                _fileName = @"C:\Back Up\Test File Name.txt";
                Entity = new DefectDocument() { DocumentTitle = "File Description" };
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns null when no local file name is known, so the thumbnail then has no image
        /// source.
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
        /// Runs on every property change, including the one it causes itself. MVVM Light's Set
        /// raises a notification only when the value actually changes, so the second pass stops
        /// there.
        /// </summary>
        private void DefectAttachmentDetailViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            IsSpecificationDocumentVisible = _isSpecification && !IsDeleted;
            RaiseCommandChanges();
        }

        #endregion

        #region Other Methods

        /// <summary>
        /// Not called by any constructor here, so the caller must add the rule. A blank or
        /// whitespace title yields "Title is mandatory.".
        /// </summary>
        public void AddValidationRules()
        {
            AddPropertyValidation(() => DocumentTitle, () => string.IsNullOrWhiteSpace(DocumentTitle) ? "Title is mandatory." : null);
        }

        /// <summary>
        /// Refreshes whether ViewFile can run before the base class refreshes its own commands.
        /// </summary>
        protected override void RaiseCommandChanges()
        {
            if (ViewFileCommand != null)
                ViewFileCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #region File Download & View

        /// <summary>
        /// Example: a stored document with an EttId can be viewed even without a local path, and a
        /// new file with a path but no EttId can be viewed too. A null Entity always blocks
        /// viewing.
        /// </summary>
        public bool CanViewFile()
        {
            return Entity != null && (!string.IsNullOrWhiteSpace(Entity.EttId) || !string.IsNullOrWhiteSpace(FileName));
        }

        /// <summary>
        /// Opens the document: a stored copy is downloaded first, a local file opens as it is.
        /// </summary>
        private void ViewFile()
        {
            // The task is not awaited, so the command returns as soon as the download or open has
            // started.
            var task = ViewDocument();
        }

        public async Task ViewDocument()
        {
            if (CanViewFile())
            {
                String documentPath = null;

                // A stored copy takes priority: when EttId is set, the document is always
                // downloaded, even if a local FileName also exists.
                if (!string.IsNullOrWhiteSpace(EttId))
                {
                    AddIsBusy();
                    CreateProgess();
                    // The previous token is released before a new one is created for this
                    // download.
                    ReleaseCurrentCancelationToken();
                    var cancelToken = CreateCurrentCancelationToken();

                    try
                    {
                        // Downloads by DwdId, reporting into Progress, and returns the local path
                        // of the fetched copy.
                        documentPath = await VMService.DataService.DocumentService.GetDefectWorkOrderDocument(string.Empty, DwdId, Progress, cancelToken);
                    }
                    catch (OperationCanceledException)
                    {
                        //Ignore
                    }
                    catch (Exception)
                    {
                        // The shared cleanup below is skipped by the rethrow, so progress and the
                        // busy state are released here first.
                        CleanupProgess();
                        RemoveIsBusy();
                        throw;
                    }
                }
                else if (!string.IsNullOrWhiteSpace(FileName))
                {
                    documentPath = FileName;
                }

                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (System.IO.File.Exists(documentPath))
                    {
                        // Process.Start with a file path opens it in the application associated
                        // with its file type.
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Warning, "Document does not exist.");
                    }
                }

                // Reached on both branches. CleanupProgess does nothing when no Progress was
                // created.
                CleanupProgess();
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Builds a multi-select open-dialog setup whose last filter, All Files, lists every
        /// accepted extension.
        /// </summary>
        public static FileDialogParameters GetDialogParameters()
        {
            var parameters = new FileDialogParameters(true)
            {
                Filter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = true
            };
            // Splitting the filter on '|' gives 26 pieces, so FilterIndex becomes 13. That is the
            // last pair, All Files, counting from 1.
            parameters.FilterIndex = parameters.Filter.Split('|').Length / 2;

            return parameters;
        }

        /// <summary>
        /// Checks each path against the dialog's extension filter and a size range. It collects
        /// every failure message and shows them together in one error alert.
        /// </summary>
        public static bool CanUploadFiles(String[] files)
        {
            var dialogParameters = GetDialogParameters();
            dialogParameters.FileNames = files;

            var valid = true;
            var invalidMessages = "";

            foreach (var file in files)
            {
                dialogParameters.FileName = file;

                if (!dialogParameters.ValidateSelectedFileForExtension())
                {
                    invalidMessages += string.Format("Sorry! File {0} is not an acceptable type.", file);
                    valid = false;
                }
                // FileInfo.Length throws FileNotFoundException for a missing file, so every path
                // must exist. Bytes are divided twice by 1024 to give MB.
                var size = new System.IO.FileInfo(file).Length / 1024.0 / 1024.0; //size in MB
                // Example: 3,145,728 bytes is 3.0 MB and is rejected, while 2,097,152 bytes is
                // exactly 2.0 MB and passes, since only sizes above 2 fail.
                if (size > 2)
                { // in MB
                    invalidMessages += string.Format("Sorry! Size of file {0} is greater than 2 MB.", file) + Environment.NewLine;
                    valid = false;
                }
                else if (size <= 0)
                {
                    invalidMessages += string.Format("Sorry! Size of file {0} is 0 bytes.", file) + Environment.NewLine;
                    valid = false;
                }
            }

            if (!valid)
            {
                // The method is static and has no VMService, so the dialog service is fetched from
                // the service locator.
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Error, invalidMessages.Trim());
            }

            return valid;
        }

        /// <summary>
        /// An indicator that already exists is reused. Its completion event runs CleanupProgess.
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
        /// Once the document has been handed to the parent, it cannot be saved again.
        /// </summary>
        public override bool CanSave()
        {
            return base.CanSave() && !IsDocumentUploaded;
        }

        /// <summary>
        /// Sends the document to the parent instead of storing it, and returns a completed task
        /// with a null response.
        /// </summary>
        protected override Task<UpdateResponse<DefectDocument>> ExecuteSave(DefectDocument entity, CancellationToken token)
        {
            if (_uploadState != UploadStates.Uploaded)
            {
                IsDocumentUploaded = true;
                UploadState = UploadStates.Uploaded;
                // The token is "AddDocument" plus ParentId, so only listeners registered for that
                // parent receive the message. A null NavigationContext sends an empty ID.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new EntityChangedMessage<DefectAttachmentDetailViewModel>(this, ChangeTypes.Added, NavigationContext != null ? base.NavigationContext.ID : string.Empty), "AddDocument" + ParentId);
            }

            return Task.FromResult<UpdateResponse<DefectDocument>>(null);
        }

        /// <summary>
        /// Runs through the application dispatcher and blocks until done, so the bound Progress
        /// property is cleared on the UI thread even when a download finishes elsewhere.
        /// Application.Current must exist.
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

        #endregion

        /// <summary>
        /// Releases the thumbnail image. The field is then null, so a second call does nothing.
        /// </summary>
        private void CleanupThumbnail()
        {
            if (Thumbnail != null)
            {
                Thumbnail.Cleanup();
                _thumbnail = null;
            }
        }

        #endregion

        /// <summary>
        /// Cleans this instance.
        /// </summary>
        public override void Cleanup()
        {
            PropertyChanged -= DefectAttachmentDetailViewModel_PropertyChanged;
            CleanupProgess();

            _viewFileCommand = null;

            if (!IsDocumentUploaded)
            {
                CleanupThumbnail();
                base.Cleanup();
            }
        }

        /// <summary>
        /// Cleans this instance fully, an uploaded document included.
        /// </summary>
        public void CleanupAll()
        {
            PropertyChanged -= DefectAttachmentDetailViewModel_PropertyChanged;
            CleanupProgess();
            _viewFileCommand = null;
            CleanupThumbnail();
            base.Cleanup();
        }

        /// <summary>
        /// Removes the finished indicator, which also unhooks this handler from it.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }
    }
}
