/*
 * Backs a single company document in the maintainer screens. It covers three forms: a local file
 * picked for upload, an existing document opened for editing, or a thumbnail looked up by
 * identifier. The main constructor copies the file name, title and edit request, starts rendering
 * a thumbnail from the local file, and pre-fills the fields when editing. Save checks the rules
 * built from the selected document type. It then either creates a document record and uploads the
 * cloud file, deleting the record if the cloud step fails, or sends one edit request, and reports
 * through UploadState, an alert and the refresh callback.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using System.Windows.Media.Imaging;
using System.Resources;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight;
using System.Windows.Media;
using System.Diagnostics;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.Documents
{
    public partial class CompanyMaintainerAttachmentEntity : BaseViewModel, IDocumentUpload
    {
        /// <summary>
        /// Vetting title this document belongs to; when blank, the company id is passed to the
        /// refresh callback instead.
        /// </summary>
        private string _companyVettingTitleId;
        private string _companyId;
        /// <summary>
        /// Existing document being edited; the edit path of Save reads its document, metadata and
        /// file name ids, so it must be set whenever IsForEdit is true.
        /// </summary>
        private DocumentDetailsDTO _documentEditRequest;
        /// <summary>
        /// Per-extension details offered to the cloud upload; when null, no detail is sent.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        /// <summary>
        /// Invoked after a successful save with the title id, or the company id when no title id is
        /// set, so the owning list can reload.
        /// </summary>
        public Action<string> RefreshListAction;
        /// <summary>
        /// Builds an attachment for a new upload or, when editRequest is given, for editing; for a
        /// path ending in \docs\report.pdf, _shortFilename becomes report.pdf and Title becomes
        /// report.
        /// </summary>
        public CompanyMaintainerAttachmentEntity(string titleId, string companyId,  INavigationContext navigationContext, string fileName, Action<string> refreshTitleList, bool isForEdit, DocumentDetailsDTO editRequest, ApplicableDocumentTypeResponseDTO selectedDocType, List<CloudEntityExtensionDetail> cloudEntityExtensions)
        {
            _companyVettingTitleId = titleId;
            _companyId = companyId;
            _fileName = fileName;
            _shortFilename = Path.GetFileName(fileName);
            Title = Path.GetFileNameWithoutExtension(fileName);
            // Here the thumbnail is rendered from the local file rather than downloaded from the
            // server.
            _thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
            RefreshListAction = refreshTitleList;
            IsForEdit = isForEdit;
            // Must be assigned before SetFieldsForEditDocument, which reads it to pre-fill the
            // form.
            _documentEditRequest = editRequest;
            SetFieldsForEditDocument(selectedDocType);
            _cloudEntityExtensionDetails = cloudEntityExtensions;
        }

        /// <summary>
        /// Thumbnail-only form: shows the preview of an already stored document fetched from the
        /// server by its thumbnail identifier.
        /// </summary>
        public CompanyMaintainerAttachmentEntity(string thumbnailIdentifier)
        {
            ThumbnailIdentifier = thumbnailIdentifier;
            Thumbnail = new BaseImageViewModel(NavigationContext, GetThumbnail());
        }

        /// <summary>
        /// Downloads the thumbnail for ThumbnailIdentifier, falling back to the bundled no-image
        /// picture when the identifier is blank or the response carries no bytes.
        /// </summary>
        private async Task<object> GetThumbnail()
        {
            // Cancels any earlier request from this instance before starting a new one, so only
            // the latest download holds a live token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            ImageSource bitmap;
            
            if (!string.IsNullOrWhiteSpace(ThumbnailIdentifier))
            {
                var request = new ThumbnailDownloadRequestNew() { ThumbnailId = ThumbnailIdentifier };

                var response = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadThumbnail(request, token).WithCatchCancellation();
                if (response != null && response.DocumentBytes != null)
                    bitmap = StreamHelper.GetImageAndDisposeStream(new MemoryStream(response.DocumentBytes));
                else
                    bitmap = new BitmapImage(new Uri(@"pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));
            }
            else
                bitmap = new BitmapImage(new Uri(@"pack://application:,,,/EvraTo.Framework.Resource;component/Images/Inspections/No_Image_Available.jpg"));

            return bitmap;
        }

        /// <summary>
        /// Renders a thumbnail from the local file through the thumbnail service; returns null when
        /// no file name is set.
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
        /// Rebuilds the thumbnail from the server identifier only when none exists, for example
        /// after Cleanup released it; the change is raised by hand because the field is set
        /// directly.
        /// </summary>
        public void FetchFileThumbnail()
        {
            if (_thumbnail == null)
            {
                _thumbnail = new BaseImageViewModel(NavigationContext, GetThumbnail());
                RaisePropertyChanged(() => Thumbnail);
            } 
        }

        /// <summary>
        /// Builds multi-select open dialog settings that list the accepted document types.
        /// </summary>
        public static FileDialogParameters GetDialogParameters()
        {
            FileDialogParameters retValue = new FileDialogParameters(true)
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
                Multiselect = true,
            };

            // Splitting on the bar gives 26 pieces for the 13 name and pattern pairs, so 26 / 2 =
            // 13, the last entry; with the 1-based indexes of standard file dialogs this
            // preselects All Files, and stays on the last entry when pairs are added.
            retValue.FilterIndex = retValue.Filter.Split('|').Length / 2;

            return retValue;
        }

        /// <summary>
        /// Does nothing when validation fails; new files go through a two-step upload, while edits
        /// send metadata only and keep the stored file.
        /// </summary>
        public async Task Save()
        {
            if (Validate())
            {
                if (!IsForEdit)
                {
                    // Set before the file is read so the UI shows progress for the whole attempt.
                    UploadState = UploadStates.InProgress;

                    byte[] reader = null;

                    // With no file name the request goes out with a null stream.
                    if (!string.IsNullOrWhiteSpace(_fileName))
                    {
                        // Reads the whole file into memory; a missing or locked file throws here,
                        // before the busy state is added.
                        reader = File.ReadAllBytes(_fileName);
                    }
              

                    // IsSkipUploadOnCloud is true because the file content goes up in the separate
                    // cloud call below, which uses the ids this call returns.
                    var request = new UploadDocumentRequest() { CompanyId = _companyId, CompanyVettingTitleId= _companyVettingTitleId, FileName = _shortFilename, DocumentTypeId = DocumentTypeId, IssueDate = ValidFrom, ExpiryDate = DocumentExpiry, Description = Description, Source = GetDocumentSourceFromConfig(), Title = Title, DocumentStream = reader, IsSkipUploadOnCloud = true };


                    APIUpdateResponse response = new APIUpdateResponse();
                    ReleaseCurrentCancelationToken();
                    var token = CreateCurrentCancelationToken();
                    AddIsBusy();
                    try
                    {
                        // Creates the document record; its Ett_Id and Cvd_Id tie the cloud file to
                        // it.
                        response = await VMService.DataService.ShipsureMaintainerService.UploadDocument(request);

                        if (response != null && response.IsOperationSuccess)
                        {
                            // The entity extension id is a fixed value, and the new record's
                            // Ett_Id links the cloud file to it.
                            var cloudFileRequest = new CloudFileRequestNew() { CmpId = _companyId, EtxId = "VGRP00000036", FriendlyFileName = _shortFilename, EttId = response.Ett_Id };

                            // Path.GetExtension includes the leading dot and returns an empty
                            // string for names without one.
                            string fileExtension = Path.GetExtension(_fileName);
                            CloudEntityExtensionDetail extDetail = null;

                            // Compares the lowercased extension, so .PDF becomes .pdf, with each
                            // lowercased DetExtension; with no extension the first detail holding
                            // any extension is taken, and with no details list extDetail stays
                            // null.
                            if(_cloudEntityExtensionDetails != null && !string.IsNullOrWhiteSpace(fileExtension))
                            { extDetail = _cloudEntityExtensionDetails.FirstOrDefault<CloudEntityExtensionDetail>(x => x.DetExtension != null && x.DetExtension.ToLower() == fileExtension.ToLower()); }
                            else if( _cloudEntityExtensionDetails != null && string.IsNullOrWhiteSpace(fileExtension))
                            {extDetail = _cloudEntityExtensionDetails.FirstOrDefault<CloudEntityExtensionDetail>(x => x.DetExtension != null);}
                            // Uploads the file content for the record created above, keyed by
                            // Cvd_Id.
                            var cloudResponse = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(cloudFileRequest, response.Cvd_Id, _fileName, Title, true, extDetail, token);
                            if (cloudResponse != null && cloudResponse.OperationSuccess)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Info, "Document added successfully");
                                UploadState = UploadStates.Uploaded;
                                // Reloads the owning list by title id, or by company id when no
                                // title id is set.
                                RefreshListAction?.Invoke(string.IsNullOrWhiteSpace(_companyVettingTitleId) ? _companyId : _companyVettingTitleId);
                            }
                            else
                            {
                                // Removes the record made by the first call so a failed cloud
                                // upload leaves no document without its file; the delete result is
                                // not checked.
                                var deleteResponse = await VMService.DataService.ShipsureMaintainerService.DeleteCompanyDocumentsV2(response.Cvd_Id);
                                UploadState = UploadStates.Failed;
                                VMService.DialogService.AlertOnUI(MessageType.Error, response == null || string.IsNullOrWhiteSpace(response.ErrorMessage) ? "Unable to add document" : response.ErrorMessage);
                            }
                        }
                        else
                        {
                            UploadState = UploadStates.Failed;
                            VMService.DialogService.AlertOnUI(MessageType.Error, response == null || string.IsNullOrWhiteSpace(response.ErrorMessage) ? "Unable to add document" : response.ErrorMessage);

                        }
                    }
                    catch (OperationCanceledException e)
                    {
                        
                    }
                    finally
                    {
                        // Runs on success, failure and cancellation, so every AddIsBusy above is
                        // paired with a removal.
                        RemoveIsBusy();
                    }

                   
                }
                else
                {
                    // Edit path: sends the updated metadata with the ids of the existing document;
                    // no file content is sent and the stored file name is kept.
                    var request = new EditDocumentRequest()
                    {
                        CompanyId = _companyId,
                        CompanyVettingTitleId = _companyVettingTitleId,
                        DocumentTypeId = DocumentTypeId,
                        IssueDate = ValidFrom,
                        ExpiryDate = DocumentExpiry,
                        Description = Description,
                        Source = GetDocumentSourceFromConfig(),
                        DocumentId = _documentEditRequest.DocumentId,
                        DocumentMetaDataId = _documentEditRequest.DocumentMetaDataId,
                        FileName = _documentEditRequest.FileName,
                        Title = Title
                    };

                    APIUpdateResponse response = new APIUpdateResponse();
                    AddIsBusy();
                    try
                    {
                        response = await VMService.DataService.ShipsureMaintainerService.EditDocumentDetails(request, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException)
                    {
                        
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }

                    // Result handling comes after the finally block, so the busy state is already
                    // cleared when the alert appears.
                    if (response != null && response.IsOperationSuccess)
                    {
                        VMService.DialogService.AlertOnUI(MessageType.Info, "Document updated successfully");
                        UploadState = UploadStates.Uploaded;
                        RefreshListAction?.Invoke(string.IsNullOrWhiteSpace(_companyVettingTitleId) ? _companyId : _companyVettingTitleId);
                    }
                    else
                    {
                        UploadState = UploadStates.Failed;
                        // Shows the service's message whenever a response exists, even when that
                        // message is empty.
                        VMService.DialogService.AlertOnUI(MessageType.Error, response != null ? response.ErrorMessage : "Unable to edit document");

                    }
                }
            }
        }

        /// <summary>
        /// Rules are keyed by property name; title and type are always required, while the two date
        /// rules are added only when DocType marks them mandatory, so DocType must be set before
        /// this call.
        /// </summary>
        public void AddValidationRules()
        {
            ValidationRules.Add(ObservableObject.GetPropertyName(() => Title), () => string.IsNullOrWhiteSpace(Title) ? "Title is mandatory." : null);
            ValidationRules.Add(ObservableObject.GetPropertyName(() => DocumentTypeId), () => string.IsNullOrWhiteSpace(DocumentTypeId) ? "Type is mandatory." : null);

            if (DocType != null && DocType.IsExpiryDateMandatory)
            {
                // Expiry must exist and, when ValidFrom is set, must not fall before it: ValidFrom
                // on day 10 with expiry on day 9 fails, expiry on day 10 passes; only the expiry
                // is cut to its date, so a ValidFrom of day 10 at 09:00 makes a day-10 expiry
                // fail.
                ValidationRules.Add(ObservableObject.GetPropertyName(() => DocumentExpiry), () => !DocumentExpiry.HasValue ? "Expiry date is mandatory." : ValidFrom.HasValue ? (DocumentExpiry.Value.Date < ValidFrom.Value) ? "Expiry date must be greater than valid from date." : null : null);
            }

            if (DocType != null && DocType.IsIssueDateMandatory)
            {
                ValidationRules.Add(ObservableObject.GetPropertyName(() => ValidFrom), () => !ValidFrom.HasValue ? "Valid from date is mandatory." : null);
            }
        }

        /// <summary>
        /// Removes the same four keys AddValidationRules uses, so the two can run in turn to
        /// rebuild the rules when the document type changes.
        /// </summary>
        public void ClearValidationRules()
        {
            if (ValidationRules.ContainsKey("Title"))
            {
                ValidationRules.Remove("Title");
            }

            if (ValidationRules.ContainsKey("DocumentTypeId"))
            {
                ValidationRules.Remove("DocumentTypeId");
            }

            if (ValidationRules.ContainsKey("DocumentExpiry"))
            {
                ValidationRules.Remove("DocumentExpiry");
            }

            if (ValidationRules.ContainsKey("ValidFrom"))
            {
                ValidationRules.Remove("ValidFrom");
            }
        }

        /// <summary>
        /// Downloads the stored company document by ettId with progress reporting and opens the
        /// returned local path with its default program.
        /// </summary>
        public async Task ViewFile(string ettId)
        {

            AddIsBusy();

            CreateProgess();
            // Cancels any earlier download from this instance so only the latest one continues.
            base.ReleaseCurrentCancelationToken();
            var cancelToken = base.CreateCurrentCancelationToken();

            string documentPath = null;

            try
            {
                documentPath = await VMService.DataService.DocumentService.GetCompanyDocument(ettId, string.Empty, Progress, cancelToken);
            }
            catch (OperationCanceledException)
            {
                //do nothing - this is OK
            }
            finally
            {
                CleanupProgess();
                RemoveIsBusy();
            }

            // A cancelled or empty download leaves documentPath empty and ends silently; only a
            // returned path whose file is absent raises an error.
            if (!string.IsNullOrWhiteSpace(documentPath))
            {
                if (File.Exists(documentPath))
                {
                    Process.Start(documentPath);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Document path is not specified.");
                }
               
            }
            // Busy state and progress are cleared once the download ends, on every path.
        }

        /// <summary>
        /// Reuses an existing indicator instead of adding another handler; the ProgressComplete
        /// handler later tears it down through CleanupProgess.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress != null)
                return;

            Progress = new ProgressIndicator();
            Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
        }
        /// <summary>
        /// Reads the document source sent with uploads and edits from the app settings; returns
        /// null when the key is absent.
        /// </summary>
        private string GetDocumentSourceFromConfig()
        {
            var source = ConfigurationManager.AppSettings["ShipsureApplicationClientId"];

            if(source != null)
            {
                 return source.ToString();
            }
            return null;
        }

        /// <summary>
        /// Pre-fills the form from the edit request; for a new upload every field is left unset,
        /// DocType included.
        /// </summary>
        private void SetFieldsForEditDocument(ApplicableDocumentTypeResponseDTO selectedDocType)
        {
            if (_documentEditRequest != null)
            {
                Title = _documentEditRequest.DocumentTitle;
                DocumentTypeId = _documentEditRequest.DocumentTypeId;
                ValidFrom = _documentEditRequest.IssueDate;
                DocumentExpiry = _documentEditRequest.ExpiryDate;
                Description = _documentEditRequest.Description;
                DocType = selectedDocType;
            }
        }

        private DateTime? _uploadedDate;

        private string _documentTypeId;
        private ApplicableDocumentTypeResponseDTO _docType;
        private bool _isShowExpiryDate;
        private bool _isShowIssueDate;
        private string _fileName;
        private BaseImageViewModel _thumbnail;
        private ProgressIndicator _progress;
        private UploadStates _uploadState;
        /// <summary>
        /// File name without its directory, sent as the record and cloud file name; only the main
        /// constructor sets it.
        /// </summary>
        private readonly string _shortFilename;
        private RelayCommand<string> _viewAttachmentCommand;

        /// <summary>
        /// Drops the callback, the thumbnail and the edit request so the instance no longer holds
        /// on to the owning list or its images.
        /// </summary>
        public override void Cleanup()
        {
            if (RefreshListAction != null)
            {
                RefreshListAction = null;
            }

            if (_thumbnail != null)
            {
                _thumbnail.Cleanup();
                _thumbnail = null;
            }

            if (_progress != null)
            {
                _progress = null;
            }

            RefreshListAction = null;
            _documentEditRequest = null;

            base.Cleanup();
        }

        /// <summary>
        /// Unsubscribes before dropping the indicator so a finished indicator no longer calls back
        /// here; a second call does nothing because Progress is then null.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        #region commands

        /// <summary>
        /// Created on first use and reused afterwards; its argument is the file to open.
        /// </summary>
        public RelayCommand<string> ViewAttachmentCommand => _viewAttachmentCommand??(_viewAttachmentCommand = new RelayCommand<string>(ViewAttachment));
      
        #endregion


        /// <summary>
        /// Every setter below stores the value and raises a change notification, even when the
        /// value is unchanged.
        /// </summary>
        public string CompanyVettingTitleId
        {
            get { return _companyVettingTitleId; }
            set
            {
                _companyVettingTitleId = value;
                RaisePropertyChanged(() => CompanyVettingTitleId);
            }
        }

        public string CompanyId
        {
            get { return _companyId; }
            set
            {
                _companyId = value;
                RaisePropertyChanged(() => CompanyId);
            }
        }

        public string DocumentTypeId
        {
            get { return _documentTypeId; }
            set
            {
                _documentTypeId = value;
                RaisePropertyChanged(() => DocumentTypeId);
            }
        }

        public ApplicableDocumentTypeResponseDTO DocType
        {
            get { return _docType; }
            set
            {
                _docType = value;
                RaisePropertyChanged(() => DocType);
            }
        }

        public string FileName
        {
            get { return _fileName; }
            set
            {
                _fileName = value;
                RaisePropertyChanged(() => FileName);
            }
        }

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
        /// Fires when a download reports completion and releases the indicator at once.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        private DateTime? _validFrom;
        private DateTime? _documentExpiry;
        private string _thumbnailIdentifier;
        private bool _isForEdit;

        public DateTime? ValidFrom
        {
            get { return _validFrom; }
            set
            {
                _validFrom = value;
                RaisePropertyChanged(() => ValidFrom);
            }
        }

        public DateTime? DocumentExpiry
        {
            get { return _documentExpiry; }
            set
            {
                _documentExpiry = value;
                RaisePropertyChanged(() => DocumentExpiry);
            }
        }

        public string ThumbnailIdentifier
        {
            get { return _thumbnailIdentifier; }
            set
            {
                _thumbnailIdentifier = value;
                RaisePropertyChanged(() => ThumbnailIdentifier);
            }
        }

        public bool IsForEdit
        {
            get { return _isForEdit; }
            set
            {
                _isForEdit = value;
                RaisePropertyChanged(() => IsForEdit);
            }
        }

        /// <summary>
        /// Opens the chosen file, or this attachment's own file when none is given, with its default program.
        /// </summary>
        private void ViewAttachment(string fileName)
        {
            // Falls back to this attachment's own local file when no name is passed.
            var path = string.IsNullOrWhiteSpace(fileName) ? _fileName : fileName;
            // A missing file is ignored without any alert.
            if (!string.IsNullOrWhiteSpace(path) && File.Exists(path))
            {
                Process.Start(path);
            }
        }
    }
}
