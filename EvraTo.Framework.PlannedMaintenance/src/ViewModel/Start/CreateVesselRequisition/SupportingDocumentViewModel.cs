/*
 * View model for one supporting document on a vessel requisition. It either wraps an existing
 * technical document entity or starts a new one from a local file path. It tracks the title,
 * category, upload state and transfer-to-office flag, and reports to its parent list through
 * Messenger rather than by direct calls. ExecuteSave makes no remote call of its own: it marks the
 * document uploaded and sends an Add or Update message whose token is prefixed with the parent id.
 * Static helpers build the file dialog settings and screen chosen files before a view model is
 * made for each one. Viewing creates a progress indicator for each call and tears it down
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Marine.Document;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase.Purchasing;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.CreateVesselRequisition
{
    public class SupportingDocumentViewModel : TechnicalDocumentEntityDetailViewModel, IDocumentUpload
    {
        private string _parentId;
        /// <summary>
        /// Static, so it is shared by every instance. GetDialogParameters fills it only while it is
        /// still null, so the first non-null list passed in is kept and later lists are ignored.
        /// </summary>
        private static List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails; 
        private readonly string _fileName;
        private string _documentTitle;
        private readonly string _shortFilename;
        private BaseImageViewModel _thumbnail;
        private ProgressIndicator _progress;
        private UploadStates _uploadState;
        private bool _isDeleted;
        private bool _isDocumentUploaded;
        private string _newDocId;
        /// <summary>
        /// Starts as true, but each constructor path may overwrite it through SetVesselProfile. It
        /// has no public setter, so every change is followed by a manual RaisePropertyChanged.
        /// </summary>
        private bool _isTransferToOfficeEnabled = true;

        private SubModuleCategory _selectedDocumentCategory;

        public string FileName
        {
            get { return _fileName; }
        }

        public string DocumentTitle
        {
            get => _documentTitle;
            set {
                // Set returns false when the value is unchanged, so Title, the dirty mark and the
                // command refresh only happen on a real edit.
                if (Set(() => DocumentTitle, ref _documentTitle, value))
                {
                    Title = DocumentTitle;
                    AddIsDirty();
                    RaiseCommandChanges();
                }
            } 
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
            get => _progress;
            set => Set(() => Progress, ref _progress, value);
        }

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

        public bool IsDocumentUploaded
        {
            get => _isDocumentUploaded;
            set => Set(() => IsDocumentUploaded, ref _isDocumentUploaded, value);
        }

        public string NewDocId
        {
            get => _newDocId;
            set => Set(() => NewDocId, ref _newDocId, value);
        }

        public SubModuleCategory SelectedDocumentCategory
        {
            get { return _selectedDocumentCategory; }
            set
            {
                if (Set(() => SelectedDocumentCategory, ref _selectedDocumentCategory, value))
                {
                    // The entity stores only the category text, so clearing the selection also
                    // clears CategoryName.
                    if (SelectedDocumentCategory != null)
                        Entity.CategoryName = SelectedDocumentCategory.Category;
                    else
                        Entity.CategoryName = null;
                }
            }
        }

        public bool IsTransferToOfficeEnabled
        {
            get
            { return _isTransferToOfficeEnabled; }

        }


        private RelayCommand _deleteFileCommand;
        public RelayCommand DeleteFileCommand
        {

            get { return _deleteFileCommand ?? (_deleteFileCommand = new RelayCommand(DeleteFile)); }
        }

        #region Constructor

        /// <summary>
        /// Constructor for an existing entity. An entity with a non-blank DocId is treated as an
        /// edit, so its sync flag is kept rather than reset.
        /// </summary>
        public SupportingDocumentViewModel(INavigationContext navigationContext, TechnicalDocumentEntityDetail entity, string parentId, string newDocId, int? vesselProfileStatus = null, bool isStartMarkingDirty = true
        ) : base(entity, navigationContext, isStartMarkingDirty)
        {
            _isTransferToOfficeEnabled = true;

            // Seeds the category name from the loaded document category, because
            // SelectedDocumentCategory is not set on this path.
            if (entity != null && entity.DocCategory != null)
            {
                Entity.CategoryName = entity.DocCategory.DctName;
            } 

            SetVesselProfile(vesselProfileStatus, entity != null && !string.IsNullOrWhiteSpace(entity.DocId));

            if (entity != null && !string.IsNullOrWhiteSpace(entity.DocId))
            {
                // Runs after SetVesselProfile has set the flag. If that left it false and the
                // status is 1 or 2, it stays false. Otherwise it becomes the inverse of the
                // entity's sync flag: DatRequiredToSync true gives false, while false or null
                // gives true.
                _isTransferToOfficeEnabled =  ((!_isTransferToOfficeEnabled && (vesselProfileStatus == 1 || vesselProfileStatus == 2)) ? false : !entity.DatRequiredToSync.GetValueOrDefault());
            }

            RaisePropertyChanged(() => IsTransferToOfficeEnabled);

            // Turns a null sync flag into false, so later code sees a definite value.
            DatRequiredToSync = DatRequiredToSync.GetValueOrDefault();

            _parentId = parentId;
            NewDocId = newDocId;
            // Writes the backing field instead of the DocumentTitle setter, so loading does not
            // mark the entity dirty. The change notification is then raised by hand.
            _documentTitle = entity?.Title;
            RaisePropertyChanged(() => DocumentTitle);
            // Loaded documents start as Success, so ExecuteSave sends Update for them.
            UploadState = UploadStates.Success;

            CreateValidation();
        }

        /// <summary>
        /// Constructor for a new document chosen from disk. The title defaults to the file name,
        /// and the entity is marked to require sync.
        /// </summary>
        public SupportingDocumentViewModel(INavigationContext navigationContext, string accountingCompanyId, string orderNumber, string fileName, string parentId, string dctId,
            int? vesselProfileStatus = null) : base(navigationContext)
        {
            _parentId = parentId;
            _fileName = fileName;
            // For example, "C:\docs\pump.pdf" gives "pump", which becomes both Entity.Title and
            // the initial DocumentTitle.
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            // The thumbnail is built from the task returned by LoadThumbnail, which reads the
            // image from the local file.
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());

            Entity.CoyId = accountingCompanyId;
            Entity.OrderNo = orderNumber;
            Entity.Title = _shortFilename;
            Entity.DatRequiredToSync = true;
            Entity.DctId = dctId;
            _documentTitle = _shortFilename;
            RaisePropertyChanged(() => DocumentTitle);
            Entity.Comment = "";
            Entity.CreatedOn = DateTime.Now;
            var random = new Random();
            // Random.Next excludes its upper bound, so the id ranges from 1 to 998.
            NewDocId = random.Next(1, 999).ToString();

            // Passes isEdit false, so the vessel profile rules may override the DatRequiredToSync
            // value set above.
            SetVesselProfile(vesselProfileStatus, false);

            CreateValidation();
        }

        /// <summary>
        /// Parameterless constructor for the designer. It fills sample data only when
        /// IsInDesignMode is true.
        /// </summary>
        public SupportingDocumentViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                Entity = new TechnicalDocumentEntityDetail()
                {
                    Title = "Test File Name",
                    Comment = "Testing Comment"
                };
                DocumentTitle = _shortFilename;
                Comment = "Test Main Generator";
            }
        }

        #endregion

        /// <summary>
        /// In vessel view, a known status sets the transfer flag; an unrecognised or missing status
        /// leaves it as it was. For new documents the status also sets DatRequiredToSync, while
        /// edits keep their stored value. Outside vessel view, only new documents are changed:
        /// transfer is disabled and sync is required.
        /// </summary>
        private void SetVesselProfile(int? vesselProfileStatus, bool isEdit)
        {
            if (IsVesselView)
            {
                if (vesselProfileStatus.HasValue)
                {
                    if (vesselProfileStatus == (int)VPFStatus.PRE_APPROVED)
                    {
                        _isTransferToOfficeEnabled = false;
                        if (!isEdit)
                        {
                            DatRequiredToSync = true;
                        }
                    }
                    else if (vesselProfileStatus == (int) VPFStatus.FOR_APPROVAL)
                    {
                        _isTransferToOfficeEnabled = true;
                        if (!isEdit)
                        {
                            DatRequiredToSync = false;
                        }
                    }
                    else if (vesselProfileStatus == (int)VPFStatus.APPROVED)
                    {
                        _isTransferToOfficeEnabled = false;
                        if (!isEdit)
                        {
                            DatRequiredToSync = false;
                        }
                    } 
                }
            }
            else
            {
                if (!isEdit)
                {
                    _isTransferToOfficeEnabled = false;
                    DatRequiredToSync = true;
                }
            }

            RaisePropertyChanged(() => IsTransferToOfficeEnabled);
        }

        /// <summary>
        /// Returns null when there is no local file path, so no thumbnail service call is made.
        /// </summary>
        private async Task<object> LoadThumbnail()
        {
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }

            return null;
        }

        private void CreateProgess()
        {
            // Creates the indicator at most once per view. Subscribing to ProgressComplete lets it
            // release itself when the download finishes.
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs e)
        {
            CleanupProgess();
        }

        public static FileDialogParameters GetDialogParameters(string fileFilters, List<CloudEntityExtensionDetail> cloudEntityExtensionDetails)
        {
            if (_cloudEntityExtensionDetails == null)
            {
                _cloudEntityExtensionDetails = cloudEntityExtensionDetails;
            }

            // A blank fileFilters falls back to the built-in list of common document and image
            // types.
            var dialogValues = new FileDialogParameters(true)
            {
                Filter = !string.IsNullOrWhiteSpace(fileFilters) ? fileFilters : "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png",
                Title = "Open",
                Multiselect = true
            };

            // Counts filter pairs: the default string splits into 26 parts, giving 13. That
            // selects the last pair, All Files, when counting from one.
            dialogValues.FilterIndex = (dialogValues.Filter.Split('|').Length) / 2;
            return dialogValues;
        }

        /// <summary>
        /// Returns null when more than 10 files are given, so callers can tell a refused batch from
        /// an empty result. Otherwise it returns only the files that pass both checks. All
        /// rejection reasons are gathered into one alert.
        /// </summary>
        public static List<string> CanUploadFiles(string[] files, string fileFilters, List<CloudEntityExtensionDetail> cloudEntityExtensionDetails)
        {
            var dialogValues = GetDialogParameters(fileFilters, cloudEntityExtensionDetails);
            dialogValues.FileNames = files;
            string message = string.Empty;
            List<string> uploadedFiles = new List<string>();
            if (files.Length <= 10)
            {

                foreach (var fileName in files)
                {
                    bool selected = true;
                    // The shared dialog object is reused, and its FileName is swapped for each
                    // file so the extension check reads the current one.
                    dialogValues.FileName = fileName;

                    // The size check still runs after a failed extension check, so one file can
                    // produce two messages.
                    if (!dialogValues.ValidateSelectedFileForExtension())
                    {
                        message += string.Format("File {0} is not a acceptable type!", fileName) + Environment.NewLine;
                        selected = false;
                    }

                    // Converts bytes to mebibytes. For example, 15,728,640 bytes gives 15 and is
                    // rejected, while a 0 byte file gives 0 and is rejected by the second branch.
                    double fileSize = new FileInfo(fileName).Length / Math.Pow(1024, 2);
                    if (fileSize > 10)
                    {
                        message += string.Format("File {0} is greater than 10 MB!", fileName) + Environment.NewLine;
                        selected = false;
                    }
                    else if (fileSize <= 0)
                    {
                        message += string.Format("File {0} is a 0 byte file!", fileName) + Environment.NewLine;
                        selected = false;
                    }

                    if (selected)
                        uploadedFiles.Add(fileName);
                }
            }
            else
            {
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Error, "Cannot upload more than 10 files!");
                return null;
            }

            if (!string.IsNullOrWhiteSpace(message))
            {
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Error, message.Trim());
            }

            return uploadedFiles;
        }

        /// <summary>
        /// Stored documents, identified by a DocId, are downloaded through the document service
        /// with progress and a fresh cancellation token. Documents not yet stored are opened
        /// straight from their local path. In both cases the file is handed to the shell only if it
        /// exists on disk.
        /// </summary>
        public async Task ViewFile()
        {
            CreateProgess();
            if (Entity != null && Entity.DocId != null)
            {
                AddIsBusy();
                // Releases the current cancellation token before a new one is created for this
                // download.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                string documentPath = null;
                try
                {
                    documentPath = await VMService.DataService.DocumentService.GetTechnicalDocument(Entity.DocId, Progress, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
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
            else
            {
                if (!string.IsNullOrWhiteSpace(_fileName))
                {
                    if (File.Exists(_fileName))
                    {
                        Process.Start(_fileName);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot view document. File does not exist.");
                    }
                }
            }

            // Removes the indicator even when no download happened, so the next view starts with a
            // new one.
            CleanupProgess();
        }

        /// <summary>
        /// Deletion always goes through a confirmation dialog. The actual removal is left to
        /// whoever listens for the message sent after confirming.
        /// </summary>
        private void DeleteFile()
        {
            VMService.DialogService.Confirm("Are you sure you want to delete selected document?", DeleteConfirmation);
        }

        private void SaveFile()
        {
        }

        private void DeleteConfirmation(bool? isConfirm)
        {
            // Only an explicit yes proceeds; a dismissed dialog gives null or false and does
            // nothing.
            if (isConfirm == true)
            {
                // Unlike add and update, this message token has no parent id prefix, so every
                // listener on "DeleteDocument" receives it.
                Messenger.Default.Send(new EntityChangedMessage<SupportingDocumentViewModel>(this, ChangeTypes.Update, NavigationContext != null ? NavigationContext.ID : string.Empty), "DeleteDocument");

                if (DeleteFileCommand != null)
                    DeleteFileCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Each rule returns an empty string when valid and an error text otherwise. The title and
        /// the document type id are both required.
        /// </summary>
        private void CreateValidation()
        {
            AddPropertyValidation(() => DocumentTitle, () => string.IsNullOrWhiteSpace(DocumentTitle) ? "Document title cannot be blank." : string.Empty);
            AddPropertyValidation(() => DctId, () => string.IsNullOrWhiteSpace(DctId) ? "Type is mandatory." : string.Empty);
        }

        /// <summary>
        /// Sends Add for a new entity (no DocId) whose state is not yet Success. A valid new
        /// document has state None after Validate, so its first save is an Add. That save sets
        /// Success, so later saves become Update, as do all saves of loaded documents. The returned
        /// response always reports success with the same entity.
        /// </summary>
        protected override Task<UpdateResponse<TechnicalDocumentEntityDetail>> ExecuteSave(TechnicalDocumentEntityDetail entity, System.Threading.CancellationToken token)
        {
            // Marks the document as uploaded, which stops Cleanup from disposing it once it has
            // been saved.
            IsDocumentUploaded = true;
            if (entity != null && string.IsNullOrWhiteSpace(entity.DocId) && _uploadState != UploadStates.Success)
            {
                UploadState = UploadStates.Success;
                Messenger.Default.Send(new EntityChangedMessage<SupportingDocumentViewModel>(this, ChangeTypes.Add, NavigationContext != null ? NavigationContext.ID : string.Empty), _parentId + "AddDocument");
            }
            else
            {
                UploadState = UploadStates.Success;
                Messenger.Default.Send(new EntityChangedMessage<SupportingDocumentViewModel>(this, ChangeTypes.Update, NavigationContext != null ? NavigationContext.ID : string.Empty), _parentId + "UpdateDocument");
            }
            RaisePropertyChanged(()=>UploadState);
            return Task.FromResult(new UpdateResponse<TechnicalDocumentEntityDetail>() { Result = entity, OperationSuccess = true });
        }

        /// <summary>
        /// Overwrites the upload state on every validation. Success becomes None when valid and
        /// Failed when invalid.
        /// </summary>
        public override bool Validate()
        {
            var isValid = base.Validate();
            UploadState = isValid ? UploadStates.None : UploadStates.Failed;
            return isValid;
        }

        private void CleanupThumbnail()
        {
            if (Thumbnail != null)
            {
                Thumbnail.Cleanup();
                // Clears the field after cleanup so a second call does nothing.
                _thumbnail = null;
            }
        }

        /// <summary>
        /// The delete command is always dropped. Thumbnail and base cleanup happen only for
        /// documents that were never saved, so saved ones keep their state for the parent.
        /// CleanupAll tears everything down regardless.
        /// </summary>
        public override void Cleanup()
        {
            _deleteFileCommand = null;
            if (!IsDocumentUploaded)
            {
                CleanupThumbnail();
                base.Cleanup();
            }
        }

        private void CleanupProgess()
        {
            if (Progress != null)
            {
                // Unsubscribes before dropping the reference, so the completed indicator no longer
                // calls back into this view model.
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }

            // The getter recreates the command lazily, so dropping it here only forces a fresh
            // instance on next use.
            _deleteFileCommand = null;
        }

        /// <summary>
        /// Full teardown that ignores IsDocumentUploaded. It clears the category without raising a
        /// change, then releases the progress indicator, the thumbnail and the base state.
        /// </summary>
        public void CleanupAll()
        {
            if (_selectedDocumentCategory != null)
            {
                _selectedDocumentCategory = null;
            }

            CleanupProgess();
            CleanupThumbnail();
            base.Cleanup();
        }

        #region IDocumentUpload
        /// <summary>
        /// Explicit interface method that forwards to the base Save, so callers holding
        /// IDocumentUpload use the normal save pipeline that ends in ExecuteSave.
        /// </summary>
        Task IDocumentUpload.Save()
        {
            return base.Save();
        }
        #endregion
    }
}
