/*
 * Backs one supporting document, either an existing TechnicalDocument being edited or a local file
 * about to be uploaded, and handles viewing, validating, saving and deleting it. The constructors
 * and SetVesselProfile use the vessel profile status to decide whether transfer to office is
 * offered and how RequiredToSync starts. Saving stores the details through the purchasing service,
 * then uploads a new document's file to cloud storage under the identifier that save returned. It
 * reports through UploadState and a progress indicator that removes itself on completion. The
 * static helpers screen picked files and share one cached extension list with every instance.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Contracts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.Purchasing;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.SupportingDocuments
{
    public partial class SupportingDocumentViewModel : TechnicalDocumentViewModel, IDocumentUpload
    {
        #region Fields and Events

        /// <summary>
        /// Set by whoever shows the dialog; Close invokes it when present and Cleanup drops it.
        /// </summary>
        public Action CloseDialog;

        /// <summary>
        /// Set only by the file-based constructor (the design-time one also sets the full name), so
        /// both are null for a document opened from an entity.
        /// </summary>
        private readonly string _fileName;
        private readonly string _shortFilename;
        private BaseImageViewModel _thumbnail;
        /// <summary>
        /// Sent with the cloud upload request; set by the file-based constructor or the VesselId
        /// property.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// Starts true; SetVesselProfile and the entity constructor may turn it off, and
        /// IsTransferToOfficeEnabled exposes it read-only.
        /// </summary>
        private bool _isTransferToOfficeEnabled = true;

        private ProgressIndicator _progress;
        private UploadStates _uploadState;
        private bool _isDocumentInCloud;

        #endregion

        #region Properties

        public string FileName { get { return _fileName; } }

        public string ShortFileName { get { return _shortFilename; } }

        public BaseImageViewModel Thumbnail { get { return _thumbnail; } }

        /// <summary>
        /// Static, so one list serves every instance: the first GetDialogParameters call fills it,
        /// ExecuteSave fetches it when it is null or empty, and Cleanup on any instance clears it
        /// for all.
        /// </summary>
        private static List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        public ProgressIndicator Progress { get { return _progress; } set { Set(() => Progress, ref _progress, value); } }

        public UploadStates UploadState { get { return _uploadState; } set { Set(() => UploadState, ref _uploadState, value); } }

        public bool IsTransferToOfficeEnabled { get { return _isTransferToOfficeEnabled; } }

        public bool IsDocumentInCloud { get { return _isDocumentInCloud; } }

        #endregion

        #region ctor

        /// <summary>
        /// Edit path. A null RequiredToSync is stored as false before anything reads it, and the
        /// document counts as an edit only when it already has a DocumentIdentifier.
        /// </summary>
        public SupportingDocumentViewModel(INavigationContext navigationContext, TechnicalDocument entity, int? vesselProfileStatus = null)
            : base(entity, navigationContext, true)
        {
            _uploadState = UploadStates.None;
            if (entity != null)
            {
                entity.RequiredToSync = entity.RequiredToSync.GetValueOrDefault();
                RaisePropertyChanged(() => RequiredToSync);
            }
            SetVesselProfile(vesselProfileStatus, entity != null && !string.IsNullOrWhiteSpace(entity.DocumentIdentifier));
            if (entity != null && !string.IsNullOrWhiteSpace(entity.DocumentIdentifier))
            {
                // For an edit, the option stays offered only if it was still enabled or the status
                // is 1 or 2, and then only while the document is not already set to sync; for
                // example, status 1 on a vessel view first disables it in SetVesselProfile, yet
                // with RequiredToSync false this line enables it again, while status 3 leaves it
                // off.
                _isTransferToOfficeEnabled = (_isTransferToOfficeEnabled || vesselProfileStatus == 1 || vesselProfileStatus == 2) ? !RequiredToSync.GetValueOrDefault() : false;
            }
            RaisePropertyChanged(() => IsTransferToOfficeEnabled);
            // True only when the stored cloud status is exactly Uploaded; a null status counts as
            // not in the cloud.
            _isDocumentInCloud = entity != null && entity.CloudDocumentStatus.HasValue && entity.CloudDocumentStatus.GetValueOrDefault() == CloudUploadStatus.Uploaded;
            RaisePropertyChanged(() => IsDocumentInCloud);
        }

        /// <summary>
        /// New-file path: nothing is uploaded yet, so SetVesselProfile runs as a non-edit and may
        /// choose the initial RequiredToSync.
        /// </summary>
        public SupportingDocumentViewModel(INavigationContext navigationContext, string accountingCompanyId, string orderNumber, string fileName, string vesselId, int? vesselProfileStatus)
            : base(navigationContext, false)
        {
            _fileName = fileName;
            // For C:\docs\Report.pdf this gives Report, which also becomes the default Title.
            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            // FileName must already be set here because LoadThumbnail reads it as soon as the task
            // starts.
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
            _vesselId = vesselId;
            SetVesselProfile(vesselProfileStatus, false);
            AccountingCompanyIdentifier = accountingCompanyId;
            OrderNumber = orderNumber;
            Title = _shortFilename;
            Comment = "";
            CreatedOn = DateTime.Now;
            RaisePropertyChanged(() => FileName);
            RaisePropertyChanged(() => ShortFileName);
            RaisePropertyChanged(() => Thumbnail);
        }

        /// <summary>
        /// Parameterless constructor for design-time tools; outside design mode it sets nothing
        /// itself.
        /// </summary>
        public SupportingDocumentViewModel()
        {
            if (IsInDesignMode)
            {
                _fileName = @"C:\Back Up\Test File Name.txt";
                Entity = new TechnicalDocument() { Title = "Test File Name", Comment = "Testing Comment" };
            }
        }

        /// <summary>
        /// On a vessel view, status 1 disables transfer and makes a new document sync, 2 enables
        /// transfer without sync, 3 disables transfer without sync, and any other or missing status
        /// changes nothing. Off a vessel view a new document always syncs with transfer disabled,
        /// while an edit keeps both settings. RequiredToSync is only chosen for new documents; an
        /// edit just has a null value normalized to false.
        /// </summary>
        private void SetVesselProfile(int? vesselProfileStatus, bool isEdit)
        {
            if (isEdit)
            {
                RequiredToSync = RequiredToSync.GetValueOrDefault();
            }

            if (IsVesselView)
            {
                if (vesselProfileStatus.HasValue)
                {
                    if (vesselProfileStatus == 1)
                    {
                        _isTransferToOfficeEnabled = false;

                        if (!isEdit)
                        {
                            RequiredToSync = true;
                        }
                    }
                    else if (vesselProfileStatus == 2)
                    {
                        _isTransferToOfficeEnabled = true;
                        if (!isEdit)
                        {
                            RequiredToSync = false;
                        }
                    }
                    else if (vesselProfileStatus == 3)
                    {
                        _isTransferToOfficeEnabled = false;

                        if (!isEdit)
                        {
                            RequiredToSync = false;
                        }
                    }
                }
            }
            else
            {
                if (!isEdit)
                {
                    _isTransferToOfficeEnabled = false;
                    RequiredToSync = true;
                }
            }
            RaisePropertyChanged(() => IsTransferToOfficeEnabled);
        }

        private async Task<object> LoadThumbnail()
        {
            // Yields null instead of asking the thumbnail service when there is no file name, as
            // for an edited document.
            return !string.IsNullOrWhiteSpace(FileName) ? await VMService.ThumbnailService.GetThumbnailFromFile(FileName) : null;
        }

        #endregion

        #region // Validation;

        /// <summary>
        /// Each rule returns its message when the field is blank and null when it passes.
        /// </summary>
        public void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => Title), () => string.IsNullOrWhiteSpace(Title) ? "Title is mandatory." : null);
            ValidationRules.Add(ObservableObject.GetPropertyName(() => DctId), () => string.IsNullOrWhiteSpace(DctId) ? "Type is mandatory." : null);
        }

        #endregion

        #region //Upload Region;

        private RelayCommand _closeCommand;

        public RelayCommand CloseCommand
        {
            get { return _closeCommand ?? (_closeCommand = new RelayCommand(Close)); }
        }

        private void Close()
        {
            if (CloseDialog != null)
            {
                CloseDialog();
            }
        }

        #endregion

        #region  //View File;

        private RelayCommand _viewFileCommand;

        public RelayCommand ViewFileCommand
        {
            // The view command is enabled only while CanViewFile sees an EttId to download.
            get { return _viewFileCommand ?? (_viewFileCommand = new RelayCommand(ViewFileDownload, CanViewFile)); }
        }

        public bool CanViewFile()
        {
            return !string.IsNullOrWhiteSpace(EttId);
        }

        /// <summary>
        /// Opens the document from the command (the download runs on).
        /// </summary>
        private void ViewFileDownload()
        {
            var task = ViewFile();
        }

        public async Task ViewFile()
        {
            if (CanViewFile())
            {
                // The busy marker is released in the finally block whether the download ends,
                // fails or is cancelled.
                AddIsBusy();
                CreateProgess();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                // Stays null when the download is cancelled, so nothing is opened and no error is
                // shown.
                string documentPath = null;
                try
                {
                    documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest()
                    {
                        EttId = EttId,
                        EtxId = "GLAS00000013"
                    }, null, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }

                // An empty path means nothing was downloaded; a path to a missing file raises an
                // error alert instead of opening.
                if (!string.IsNullOrWhiteSpace(documentPath))
                {
                    if (File.Exists(documentPath))
                    {
                        Process.Start(documentPath);
                    }
                    else
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
                    }
                }

                // Reached on success and on cancellation alike.
                CleanupProgess();
            }
        }

        /// <summary>
        /// Builds the multi-select open dialog settings; a blank fileFilters falls back to the
        /// built-in list of document and image types. The extension list is cached only while the
        /// static cache is still null, so later calls cannot replace it.
        /// </summary>
        public static FileDialogParameters GetDialogParameters(string fileFilters, List<CloudEntityExtensionDetail> cloudEntityExtensionDetails)
        {
            if (_cloudEntityExtensionDetails == null)
                _cloudEntityExtensionDetails = cloudEntityExtensionDetails;
            var para = new FileDialogParameters(true)
            {
                Filter = (!string.IsNullOrWhiteSpace(fileFilters) ?
                fileFilters :
                "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png"),
                Title = "Open", Multiselect = true
            };
            // Half the number of segments selects the last filter pair: the default filter has 13
            // pairs, 26 segments, so the index is 13, All Files, counting from 1; an odd segment
            // count is rounded down.
            para.FilterIndex = para.Filter.Split('|').Length / 2;
            return para;
        }

        /// <summary>
        /// Returns null after an alert when more than 10 files are given; otherwise returns the
        /// files that passed, possibly none, and reports every rejection in one combined alert.
        /// </summary>
        public static List<string> CanUploadFiles(string[] files, string fileFilters, List<CloudEntityExtensionDetail> cloudEntityExtensionDetails)
        {
            var para = GetDialogParameters(fileFilters, cloudEntityExtensionDetails);
            para.FileNames = files;
            var stringBuilder = string.Empty;

            var outputList = new List<string>();
            if (10 >= files.Length)
            {
                foreach (var myFile in files)
                {
                    // Each file is checked independently, so one file can collect both a type
                    // message and a size message.
                    bool isValid = true;
                    para.FileName = myFile;
                    if (!para.ValidateSelectedFileForExtension())
                    {
                        stringBuilder += string.Format("Sorry! File {0} is not an acceptable type.", myFile) + Environment.NewLine;
                        isValid = false;
                    }
                    // Bytes divided by 1048576 gives megabytes: 2,097,152 bytes is exactly 2.0 and
                    // passes, 3,145,728 bytes is 3.0 and is rejected, and an empty file is
                    // rejected by the next branch.
                    var fileSize = new FileInfo(myFile).Length / 1048576.0;
                    if (fileSize > 2)
                    {
                        stringBuilder += string.Format("Sorry! Size of file {0} is greater than 2 MB.", myFile) + Environment.NewLine;
                        isValid = false;
                    }
                    else if (fileSize <= 0)
                    {
                        stringBuilder += string.Format("Sorry! Size of file {0} is 0 bytes.", myFile) + Environment.NewLine;
                        isValid = false;
                    }
                    if (isValid)
                    {
                        outputList.Add(myFile);
                    }
                }
            }
            else
            {
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Error, "Sorry! You can upload only up to 10 files at a time.");
                return null;
            }

            // All messages go into a single error alert, trimmed of the trailing newline.
            if (!string.IsNullOrWhiteSpace(stringBuilder))
            {
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Error, stringBuilder.Trim());
            }

            return outputList;
        }

        /// <summary>
        /// Creates the indicator only once; the completion handler wired here removes it again.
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
        /// Saves the document details first, asking the service to refetch the stored record. Only
        /// a document whose incoming entity lacks a DocumentIdentifier has a file uploaded, using
        /// the identifier returned by the save, or an empty string if the save returned nothing.
        /// Existing documents skip the upload and are reported as Completed.
        /// </summary>
        protected override async Task<UpdateResponse<TechnicalDocument>> ExecuteSave(TechnicalDocument entity, System.Threading.CancellationToken cancellationToken)
        {
            var request = new SaveTechnicalDocumentDetailsRequest
            {
                Item = entity,
                RefetchAfterSave = true
            };



            UpdateResponse<TechnicalDocument> savedTechnicalDocument =
                await VMService.DataService.PurchasingDataserviceAPI.SaveTechnicalDocumentDetails(request, cancellationToken);

            if (string.IsNullOrWhiteSpace(entity.DocumentIdentifier))
            {
                if (File.Exists(FileName))
                {
                    CreateProgess();

                    if (_cloudEntityExtensionDetails == null || !_cloudEntityExtensionDetails.Any())
                    {
                        // Filled on demand when no list was cached or the cached list is empty.
                        _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000013", null, cancellationToken);
                    }

                    CloudEntityExtensionDetail extDetail = null;
                    // FileInfo.Extension keeps the leading dot, so Report.PDF matches only an
                    // entry whose DetExtension is .pdf in any case; with no match extDetail stays
                    // null and the upload goes ahead without extension details.
                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FileName).Extension.ToLower()))
                    {
                        extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FileName).Extension.ToLower());
                    }

                    var cloudFileRequest = new CloudFileRequestNew
                    {
                        VesselId = _vesselId
                    };

                    // The upload takes the view model's current cancellation token, not the
                    // cancellationToken parameter.
                    await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(cloudFileRequest, (savedTechnicalDocument != null && savedTechnicalDocument.Result != null) ? savedTechnicalDocument.Result.DocumentIdentifier : string.Empty, FileName, entity.Title, entity.RequiredToSync.GetValueOrDefault(), extDetail, GetCurrentCancellationToken());
                    // Completion is judged from the records affected by the details save, not from
                    // the upload call.
                    if (savedTechnicalDocument != null && savedTechnicalDocument.RecordsAffected > 0)
                    {
                        UploadState = UploadStates.Completed;
                    }
                    else
                    {
                        UploadState = UploadStates.Error;
                        VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save document.");
                    }

                    CleanupProgess();
                }
                else
                {
                    UploadState = UploadStates.Error;
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot add document. File does not exist.");
                }
            }
            else
            {
                UploadState = UploadStates.Completed;
            }

            // Dirty marks are cleared on every path, including the error ones.
            ClearIsDirty();

            return savedTechnicalDocument;
        }

        /// <summary>
        /// Deletes the stored details first and removes the cloud file only when that delete
        /// affected at least one record and the document has an EttId; a failed delete shows an
        /// alert and still returns the result.
        /// </summary>
        protected override async Task<UpdateResponse<TechnicalDocument>> ExecuteDelete(TechnicalDocument entity, System.Threading.CancellationToken cancelToken)
        {
            var cloudRequest = new CloudDocumentSearchRequest
            {
                MatchedIdentifiers = new List<string>() { entity.DocumentIdentifier },
                DocumentCategories = new List<DocumentCategory> { EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.SupportingDocument }
            };

            var result = await VMService.DataService.PurchasingDataserviceAPI.DeleteTechnicalDocumentDetails(entity.DocumentIdentifier, cancelToken);

            if (result == null || result != null && result.RecordsAffected <= 0)
                VMService.DialogService.Alert("Could not delete document.");
            else
            {
                if (entity != null && !string.IsNullOrEmpty(entity.EttId))
                {
                    await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(entity.EttId, cancelToken);
                }

            }

            return result;
        }

        /// <summary>
        /// UploadState depends only on whether an entity exists; the return value also needs the
        /// base rules to pass.
        /// </summary>
        public override bool Validate()
        {
            UploadState = Entity != null ? UploadStates.Validated : UploadStates.NotValidated;
            return base.Validate() && Entity != null;
        }

        #endregion

        #region //Ending Res;

        /// <summary>
        /// Detaches the completion handler before dropping the indicator, so a finished indicator
        /// no longer calls back.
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
            if (Thumbnail != null)
            {
                Thumbnail.Cleanup();
                _thumbnail = null;
            }

        }

        /// <summary>
        /// Releases the dialog callback, progress, thumbnail and cached commands before the base
        /// cleanup; the commands are rebuilt on next access.
        /// </summary>
        public override void Cleanup()
        {
            CloseDialog = null;
            CleanupProgess();
            CleanupThumbnail();
            _viewFileCommand = null;
            _closeCommand = null;
            // The extension cache is static, so clearing it here empties it for every other
            // instance too; the next save or dialog call fills it again.
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
            base.Cleanup();
        }

        #endregion

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Raises a change notification on every assignment, even of the same value.
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
            }
        }

        /// <summary>
        /// Navigation parameters of the add/edit supporting document dialog: a null DocumentId
        /// with files to upload means a new document, an identifier means an edit.
        /// </summary>
        private string _documentId;
        public string DocumentId
        {
            get { return _documentId; }
            set { Set(() => DocumentId, ref _documentId, value); }
        }

        /// <summary>
        /// These values are only stored and announced through Set, which raises a change
        /// notification only when the value differs.
        /// </summary>
        private string _accountingCompanyId;
        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        private SubModule _subModule;
        public SubModule SubModule
        {
            get { return _subModule; }
            set { Set(() => SubModule, ref _subModule, value); }
        }

        private List<string> _filesToUpload;
        public List<string> FilesToUpload
        {
            get { return _filesToUpload; }
            set { Set(() => FilesToUpload, ref _filesToUpload, value); }
        }

        private PurchaseOrderStage? _purchaseOrderStage;
        public PurchaseOrderStage? PurchaseOrderStage
        {
            get { return _purchaseOrderStage; }
            set { Set(() => PurchaseOrderStage, ref _purchaseOrderStage, value); }
        }

        private string _fileExtensions;
        public string FileExtensions
        {
            get { return _fileExtensions; }
            set { Set(() => FileExtensions, ref _fileExtensions, value); }
        }

        /// <summary>
        /// Drops the indicator as soon as it reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            // CleanupProgess detaches this handler, so it runs at most once for each indicator.
            CleanupProgess();
        }
    }
}
