/*
 * Represents one supporting document of a sales invoice for the UI. It is either a local file
 * chosen for upload or an existing stored document that can be viewed, deleted or marked for
 * inclusion on the printed invoice. Chosen paths first pass the static CanUploadFiles check. The
 * file-path constructor then builds a Pending wrapper, and ExecuteSave uploads it, writes an
 * attach log and moves UploadState to Uploaded or UploadFailed. Outcomes are broadcast as
 * EntityChangedMessage and reported through dialog alerts. Service calls are bracketed by
 * AddIsBusy/RemoveIsBusy and mostly run on a freshly created current cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;
using System.Diagnostics;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Contracts;
using System.IO;
using EvraTo.Framework.Resource;
using CommonServiceLocator;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.Model.Finance;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Contracts.Custom.Accounts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class SalesInvoicingSupportingDocumentWrapper : CloudDocumentSearchResponseViewModel, IDocumentUpload
    {
        /// <summary>
        /// Allowed extensions with their display names, size limits and ids. When null, uploads
        /// keep the default filter and the 10 MB limit, and ExecuteSave sends no extension detail.
        /// </summary>
        List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;

        /// <summary>
        /// Assigned only by the file-path constructor, so it stays null for wrappers built from an
        /// existing entity or at design time.
        /// </summary>
        readonly string _shortFilename;
        ProgressIndicator _progress;
        UploadStates _uploadState;
        bool _isCloudDocument;
        bool _isRechargeRecoverySupportingDoc;
        bool _isHOBDoc;
        bool _isIncludeOnInvoice;
        /// <summary>
        /// Link id used by the include-on-invoice update. When it is null or blank,
        /// IncludeExcludeOnInvoice returns without asking or saving.
        /// </summary>
        string _linkedDocId;
        /// <summary>
        /// Last include-on-invoice value confirmed by the server, or the constructor value. A
        /// declined dialog or failed update restores the checkbox to it.
        /// </summary>
        bool _oldIsIncludeOnInvoice;
        DateTime? _updatedOn;
        bool _isCloseDialog;

        /// <summary>
        /// List of file extensions that can be attached
        /// </summary>
        public List<CloudEntityExtensionDetail> CloudEntityExtensionDetails
        {
            get { return _cloudEntityExtensionDetails; }
            set { Set(() => CloudEntityExtensionDetails, ref _cloudEntityExtensionDetails, value); }
        }

        /// <summary>
        /// Returns the stripped off extension name of the file name.
        /// </summary>
        public string ShortFileName { get { return _shortFilename; } }

        /// <summary>
        /// Tracks the Upload Progress status
        /// </summary>
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Sets/Gets Upload State
        /// </summary>
        public UploadStates UploadState
        {
            get { return _uploadState; }
            set { Set(() => UploadState, ref _uploadState, value); }
        }

        /// <summary>
        /// Is this to be displayed as Cloud Document.
        /// </summary>
        public bool IsCloudDocument
        {
            get { return _isCloudDocument; }
            set { Set(() => IsCloudDocument, ref _isCloudDocument, value); }
        }

        /// <summary>
        /// Is this document/consignment numbers assigned to vendor as recharge or a recovery attachment
        /// </summary>
        public bool IsRechargeRecoverySupportingDoc
        {
            get { return _isRechargeRecoverySupportingDoc; }
            set { Set(() => IsRechargeRecoverySupportingDoc, ref _isRechargeRecoverySupportingDoc, value); }
        }

        /// <summary>
        /// Is this document shared HOB or not
        /// </summary>
        public bool IsHOBDoc
        {
            get { return _isHOBDoc; }
            set { Set(() => IsHOBDoc, ref _isHOBDoc, value); }
        }

        /// <summary>
        /// Is include invoice or not
        /// </summary>
        public bool IsIncludeOnInvoice
        {
            get { return _isIncludeOnInvoice; }
            set { Set(() => IsIncludeOnInvoice, ref _isIncludeOnInvoice, value); }
        }

        /// <summary>
        /// Last updated date/time
        /// </summary>
        public DateTime? UpdatedOn
        {
            get { return _updatedOn; }
            set { Set(() => UpdatedOn, ref _updatedOn, value); }
        }

        public bool IsCloseDialog
        {
            get { return _isCloseDialog; }
            set { Set(() => IsCloseDialog, ref _isCloseDialog, value); }
        }

        RelayCommand<string> _viewCommand;
        /// <summary>
        /// Created lazily on first access and then reused; CleanupProgress nulls the field so the
        /// next access builds a new command.
        /// </summary>
        public RelayCommand<string> ViewCommand
        {
            get { return _viewCommand ?? (_viewCommand = new RelayCommand<string>(ViewFile)); }
        }

        RelayCommand _includeExcludeOnInvoiceCommand;
        public RelayCommand IncludeExcludeOnInvoiceCommand
        {
            get { return _includeExcludeOnInvoiceCommand ?? (_includeExcludeOnInvoiceCommand = new RelayCommand(IncludeExcludeOnInvoice)); }
        }

        /// <summary>
        /// This constructor used by other modules - create document used to custom an existing EntityType.
        /// </summary>
        public SalesInvoicingSupportingDocumentWrapper(INavigationContext navigationContext, CloudDocumentSearchResponseViewModel entity, bool isCloudDoc, DateTime? updatedOn, bool isRechargeRecoveryDoc = false, bool isIncludeOnInvoice = true, string linkedDocId = null, List<CloudEntityExtensionDetail> cloudEntityExtensionDetails = null)
            : base(entity.Entity, navigationContext)
        {
            // Wraps an already stored document. The base receives the inner Entity, and both the
            // current and the remembered include flags start from isIncludeOnInvoice.
            CloudEntityExtensionDetails = cloudEntityExtensionDetails;
            IsCloudDocument = isCloudDoc;
            // FileName is taken from the stored document name here, so CanSave sees a non-blank
            // FileName for stored documents too.
            FileName = entity.DocumentFilename;
            IsRechargeRecoverySupportingDoc = isRechargeRecoveryDoc;
            IsIncludeOnInvoice = isIncludeOnInvoice;
            _linkedDocId = linkedDocId;
            _oldIsIncludeOnInvoice = isIncludeOnInvoice;
            UpdatedOn = updatedOn;
        }

        /// <summary>
        /// This constructor used by Document-this and us
        /// </summary>
        public SalesInvoicingSupportingDocumentWrapper(INavigationContext NavigationContext, string coyId
                                                      , string invoiceHeaderId, string fileName, List<CloudEntityExtensionDetail> cloudEntityExtensionDetails) : base(NavigationContext)
        {
            // Wraps a local file picked for upload. For example, "C:\docs\Receipt.pdf" gives
            // DocumentFilename "Receipt.pdf" and description and short name "Receipt".
            CloudEntityExtensionDetails = cloudEntityExtensionDetails;
            // Registers the Description rule that Validate checks before ExecuteSave uploads
            // anything.
            AddValidationRules();
            FileName = fileName;
            DocumentFilename = Path.GetFileName(fileName);
            // Reads the size from disk now; an unreadable file raises an alert but still produces
            // the wrapper.
            UpdateDocumentSizeInBytes(fileName);
            DocumentDescription = Path.GetFileNameWithoutExtension(fileName);
            // The thumbnail task starts immediately and resolves to null when FileName is blank.
            Thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());

            _shortFilename = Path.GetFileNameWithoutExtension(fileName);

            //Set the rest of properties
            Entity.CoyId = coyId;
            Entity.DocumentCategory = DocumentCategory.PURCHASEINVOICINGSUPPORTINGDOCS;
            // MatchedId ties the upload to the invoice header and later becomes the upload target
            // and the InvoiceId of the attach log.
            Entity.MatchedId = invoiceHeaderId;
            Entity.DocumentDescription = _shortFilename;
        }

        /// <summary>
        /// This constructor used for design time view model
        /// </summary>
        public SalesInvoicingSupportingDocumentWrapper() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
        }

        /// <summary>
        /// Include or exclude supporting doc on print invoice whether or not
        /// </summary>
        private void IncludeExcludeOnInvoice()
        {
            // Wrappers without a link id cannot change inclusion, so no dialog appears and nothing
            // is sent.
            if (string.IsNullOrWhiteSpace(_linkedDocId))
            {
                return;
            }

            EvraTo.Framework.Common.Model.DialogParameters param = new EvraTo.Framework.Common.Model.DialogParameters
            {
                Content = "Are you sure you want to save this?",
                CancelButtonContent = "No",
                OkButtonContent = "Yes",
                Closed = (returnValue) =>
                {
                    // Yes sends the value already bound to the checkbox. Any other dialog result
                    // puts back the last confirmed value and notifies the binding.
                    if (Equals(returnValue, true))
                    {
                        IncludeExcludeOnInvoiceExecute();
                    }
                    else
                    {
                        _isIncludeOnInvoice = _oldIsIncludeOnInvoice;
                        RaisePropertyChanged(() => IsIncludeOnInvoice);
                    }
                }
            };
            VMService.DialogService.Confirm(param);
        }

        async void IncludeExcludeOnInvoiceExecute()
        {
            // A fresh current token is made before the server update, and the same token is passed
            // to the call.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            var result = false;
            AddIsBusy();
            try
            {
                // The request carries the current IsIncludeOnInvoice, which the binding has
                // already toggled before the command runs.
                result = await VMService.DataService.AccountsServiceCoreAPI.IncludeLinkedRechargeRecoveryDocument(new IncludeLinkedRechargeRecoveryDocumentRequest { LinkedId = _linkedDocId, IncludeOnInvoice = IsIncludeOnInvoice }, cancelToken);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                if (result)
                {
                    // The payload is an empty design-time wrapper, so listeners learn only that a
                    // document in this navigation context changed, not which one.
                    Messenger.Default.Send(new EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>
                        (new SalesInvoicingSupportingDocumentWrapper(), ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ID : string.Empty));
                    VMService.DialogService.AlertOnUI(MessageType.Notification, "Document updated successfully.");
                    // Only a successful save moves the remembered value forward, so later reverts
                    // go back to this state.
                    _oldIsIncludeOnInvoice = IsIncludeOnInvoice;
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Exclamation, "Document update failed.");
                    // On failure or cancellation the checkbox goes back to the last value saved,
                    // or the value the wrapper was created with if nothing was saved yet.
                    _isIncludeOnInvoice = _oldIsIncludeOnInvoice;
                    RaisePropertyChanged(() => IsIncludeOnInvoice);
                }
            }
        }
        /// <summary>
        /// Construct the validation rules
        /// </summary>
        public void AddValidationRules()
        {
            #region Description
            // The key check lets the method run more than once without adding the rule twice.
            if (!ValidationRules.ContainsKey("DocumentDescription"))
            {
                // A blank or whitespace-only description fails validation with this message, which
                // blocks ExecuteSave.
                ValidationRules.Add("DocumentDescription", () =>
                {
                    if (String.IsNullOrWhiteSpace(DocumentDescription))
                        return "Description is missing.";

                    return null;
                });
            }
            #endregion
        }

        public void UpdateDocumentSizeInBytes(string fileName)
        {
            try
            {
                try
                {
                    // Opening the file confirms it is readable as well as giving its length.
                    using (var fs = File.OpenRead(fileName))
                    {
                        // Files longer than Int32.MaxValue bytes make Convert.ToInt32 throw, which
                        // falls into the catch below and shows the exception message.
                        DocumentSizeInBytes = Convert.ToInt32(fs.Length);
                    }
                }
                catch (Exception ex)
                {
                    //To catch the specific IO exception https://msdn.microsoft.com/en-us/library/system.io.ioexception.hresult(v=vs.110).aspx
                    if (ex != null && ex.HResult == -2147024864)
                        VMService.DialogService.AlertOnUI(MessageType.Exclamation, ex.Message);
                    else
                        VMService.DialogService.AlertOnUI(MessageType.Exclamation, ex.Message);
                }
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        public override bool CanSave()
        {
            // Allows saving only a Pending wrapper with a file name. After one attempt UploadState
            // becomes Uploaded or UploadFailed, so the same wrapper cannot be saved again.
            return !String.IsNullOrWhiteSpace(FileName) && UploadState == UploadStates.Pending;
        }

        protected async override Task<UpdateResponse<CloudDocumentSearchResponse>> ExecuteSave(CloudDocumentSearchResponse entity, CancellationToken token)
        {
            // When validation or CanSave fails, no upload happens and the method still returns
            // null.
            if (Validate() && CanSave())
            {
                var result = false;
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                AddIsBusy();
                try
                {
                    CloudEntityExtensionDetail extDetail = null;
                    // Matches the file extension case-insensitively against the allowed list.
                    // FileInfo.Extension includes the leading dot, so DetExtension must too; for
                    // example ".PDF" matches ".pdf".
                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FileName).Extension.ToLower()))
                    {
                        extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FileName).Extension.ToLower());
                    }
                    // Company id, invoice id and description come from the entity argument, and
                    // the fresh token replaces the token parameter.
                    var response = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew() { CoyId = entity.CoyId }, entity.MatchedId, FileName, entity.DocumentDescription, false, extDetail, cancelToken);

                    // A null response counts as failure, the same as OperationSuccess false.
                    result = response != null && response.OperationSuccess;

                    // The attach log is skipped only for the one extension id compared here. When
                    // no extension detail matched, the null-conditional gives null, which differs
                    // from the literal, so the log is written.
                    if (result && extDetail?.EtxId != "GLAS00000206")
                    {
                        await SetLogsForDocument(entity.MatchedId, Entity.DocumentDescription.Trim(), false);
                    }
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    // Runs on success, failure and cancellation alike, so the Save button
                    // re-evaluates CanSave against the new state.
                    SaveCommand.RaiseCanExecuteChanged();
                    RemoveIsBusy();
                    if (result)
                    {
                        // Uploaded also disables Delete, because CanDelete excludes that state.
                        UploadState = UploadStates.Uploaded;
                        Messenger.Default.Send(new EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>
                            (new SalesInvoicingSupportingDocumentWrapper(), ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ID : string.Empty));
                        VMService.DialogService.AlertOnUI(MessageType.Notification, "Document saved successfully.");
                    }
                    else
                    {
                        // Cancellation ends here too, since result is still false after an
                        // OperationCanceledException.
                        UploadState = UploadStates.UploadFailed;
                        VMService.DialogService.AlertOnUI(MessageType.Exclamation, "Could not save document.");
                    }
                }
            }
            // The outcome is reported through UploadState, the message and alerts rather than
            // through the returned response.
            return null;
        }

        /// <summary>
        /// Get response message to please user.
        /// </summary>
        protected override string GetSuccessCreateMessage(CloudDocumentSearchResponse entity)
        {
            return "Success! The document has been added.";
        }

        /// <summary>
        /// Get response message to please user.
        /// </summary>
        protected override string GetSuccessDeleteMessage(CloudDocumentSearchResponse entity)
        {
            return "Success! This document has been deleted.";
        }

        public void Delete()
        {
            // Uploaded or Uploading wrappers cannot be deleted, so no dialog appears for them.
            if (CanDelete())
            {
                EvraTo.Framework.Common.Model.DialogParameters param = new EvraTo.Framework.Common.Model.DialogParameters
                {
                    Content = "Are you sure you want to delete this attachment?",
                    CancelButtonContent = "No",
                    OkButtonContent = "Yes",
                    Closed = (value) =>
                    {
                        // Cloud documents go through the base ExecuteDelete; other documents are
                        // removed by their CloudDocumentIdentifier. Both deletes start without
                        // being awaited.
                        if (value == true)
                        {
                            if (IsCloudDocument)
                            {
                                DeleteCloudDocument();
                            }
                            else
                            {
                                DeleteFileAsync();
                            }
                        }
                    }
                };
                VMService.DialogService.Confirm(param);
            }
        }

        async Task DeleteCloudDocument()
        {
            // Unlike the other calls, the previous token is not released before this one is
            // created.
            var token = CreateCurrentCancelationToken();

            var result = await ExecuteDelete(Entity, token);

            if (result != null && result.OperationSuccess)
            {
                // Mirrors the upload rule: the detach log is skipped only for the same fixed id,
                // here compared with the document's category id.
                if (Entity.DocumentCateogoryId != "GLAS00000206")
                {
                    await SetLogsForDocument(Entity.MatchedId, Entity.DocumentDescription.Trim(), true);
                }

                // Sent as Updated with an empty wrapper, so listeners reload instead of removing
                // this instance.
                Messenger.Default.Send(new EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>
                            (new SalesInvoicingSupportingDocumentWrapper(), ChangeTypes.Updated, NavigationContext != null ? NavigationContext.ID : string.Empty));
                VMService.DialogService.AlertOnUI(MessageType.Notification, "Document deleted successfully.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Exclamation, "Could not save document.");
            }
        }

        /// <summary>
        /// Function used to log for document attachment and detachment
        /// </summary>
        async Task SetLogsForDocument(string invoiceId, string fileName, bool isDelete)
        {
            // Logging failures are swallowed, so a failed log never changes the outcome already
            // shown for an upload or delete.
            try
            {
                AddIsBusy();
                var request = new DocumentLoggerRequest
                {
                    InvoiceId = invoiceId,
                    FileName = new List<string> { fileName },
                    IsDeleted = isDelete,
                };
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                // The call replaces the current token, so an operation waiting on the earlier
                // token is no longer the current one.
                var isLogSuccess = await VMService.DataService.AccountsServiceCoreAPI.SetDocumentLogsForEntitySalesInvoice(request, token);
            }
            catch (Exception)
            {

                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Construct the dialog open file box
        /// </summary>
        public static FileDialogParameters GetDialogParameters()
        {
            // Default filter listing PDF, PNG, JPEG and JPG as description|pattern pairs.
            // CanUploadFiles replaces it when extension details exist.
            var dialogParams = new FileDialogParameters(true)
            {
                Filter = "Pdf Files (*.pdf)|*.pdf|png files (.png)|*.png|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg",
                Title = "Open",
                Multiselect = true,
                FilterIndex = 1
            };
            return dialogParams;
        }

        /// <summary>
        /// Verify that file can be uploaded as a doc.
        /// </summary>
        public static List<string> CanUploadFiles(string[] fileNames, List<CloudEntityExtensionDetail> cloudEntityExtensionDetails)
        {
            var fileFilter = string.Empty;

            var parameters = GetDialogParameters();
            // Builds the filter from the allowed list. For example, ("PDF", ".pdf") and ("PNG",
            // ".png") give "PDF|*.pdf|PNG|*.png|", and the trim then drops the trailing bar.
            if (cloudEntityExtensionDetails != null && cloudEntityExtensionDetails.Any())
            {
                foreach (var ext in cloudEntityExtensionDetails)
                {
                    fileFilter += ext.DetName + "|*" + ext.DetExtension + "|";
                }
                fileFilter = fileFilter.Trim('|');
                parameters.Filter = fileFilter;
            }

            // The parameters object is reused for every file, with only FileName changing per
            // iteration.
            parameters.FileNames = fileNames;

            var fileExtensionValidationErrors = string.Empty;
            var canUploadFileNames = new List<string>();

            // A null array or more than 50 names rejects the whole batch with one alert and
            // returns an empty list.
            if (fileNames != null && fileNames.Length <= 50)
            {
                foreach (var fileName in fileNames)
                {
                    var canUpload = true;
                    parameters.FileName = fileName;
                    //Check both file name and file type
                    if (string.IsNullOrEmpty(Path.GetExtension(parameters.FileName)) ||
                        !parameters.ValidateSelectedFileForExtension())
                    {
                        // Messages accumulate across all files and are shown in a single alert
                        // after the loop.
                        fileExtensionValidationErrors += string.Format("File {0} is not a acceptable type!", fileName) + Environment.NewLine;
                        canUpload = false;
                    }

                    // Files without an extension skip the size checks; they are already rejected
                    // by the type check above.
                    if (!string.IsNullOrEmpty(Path.GetExtension(parameters.FileName)))
                    {
                        //Limit upload to 10 MB.
                        double filelength = new FileInfo(fileName).Length / 1048576.0; //in MB
                        // Default limit in MB, used when no extension detail matches the file.
                        double maxUploadSize = 10;
                        if (cloudEntityExtensionDetails != null && cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower()))
                        {
                            var extDetail = cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(parameters.FileName).Extension.ToLower());
                            if (extDetail != null)
                            {
                                // CteMaxUploadSize is in bytes. For example, 5242880 / 1048576.0
                                // gives 5 MB, so a 6291456-byte file (6.0 MB) is rejected.
                                maxUploadSize = (extDetail.CteMaxUploadSize / 1048576.0);
                            }
                        }

                        if (filelength > maxUploadSize)
                        {
                            fileExtensionValidationErrors += string.Format("File '{0}' is greater than {1} MB!", fileName, Math.Round(maxUploadSize, 2)) + Environment.NewLine;
                            canUpload = false;
                        }
                        else if (filelength <= 0)
                        {
                            // A file counts as empty only when its length is exactly 0 bytes,
                            // since the size in MB cannot be negative.
                            fileExtensionValidationErrors += string.Format("File {0} is a 0 byte file!", fileName) + Environment.NewLine;
                            canUpload = false;
                        }
                    }

                    // A file is returned only if it passed both the type check and the size
                    // checks; failing either one drops it.
                    if (canUpload)
                    {
                        canUploadFileNames.Add(fileName);
                    }
                }
                // The accumulated messages are shown in one alert, which appears only when at
                // least one file failed.
                if (!string.IsNullOrWhiteSpace(fileExtensionValidationErrors))
                    ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Exclamation, fileExtensionValidationErrors.Trim());
            }
            else
            {
                ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Exclamation, "Cannot upload more than 50 files!");
            }
            return canUploadFileNames;
        }

        async Task<object> LoadThumbnail()
        {
            // A blank FileName yields null, so the thumbnail view model gets no image.
            if (!String.IsNullOrWhiteSpace(this.FileName))
                return await VMService.ThumbnailService.GetThumbnailFromFile(this.FileName);
            else
                return null;
        }

        #region Viewing Attachments
        public async void ViewFile(string documentId)
        {
            // A blank document id does nothing: nothing is downloaded and no busy state is set.
            if (!string.IsNullOrWhiteSpace(documentId))
            {
                if (IsCloudDocument)
                {
                    AddIsBusy();
                    try
                    {
                        // Cloud documents are fetched by id, with the category id sent as EtxId.
                        await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest { EttId = documentId, EtxId = DocumentCateogoryId }, null, CreateCurrentCancelationToken());
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                else
                {
                    AddIsBusy();
                    try
                    {
                        // Other documents go through the invoice-document download, which opens
                        // the saved file.
                        await GetInvoiceDocument(documentId);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
            }
        }

        async Task GetInvoiceDocument(string documentId)
        {
            try
            {
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                // The service returns a local path. Blank means nothing was saved, so nothing is
                // opened.
                var path = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest { IndId = documentId }, null, cancelToken);

                if (!string.IsNullOrWhiteSpace(path))
                {
                    // Process.Start hands the downloaded path to the operating system to open.
                    Process.Start(path);
                }
            }
            catch (OperationCanceledException)
            {

            }
        }
        #endregion

        /// <summary>
        /// This method will be used to determine when delete button will be disabled.
        /// </summary>
        public override bool CanDelete()
        {
            // Deletion is allowed in every state except Uploaded and Uploading, which includes
            // Pending and UploadFailed.
            return UploadState != UploadStates.Uploaded && UploadState != UploadStates.Uploading;
        }

        public async Task DeleteFileAsync()
        {
            var result = false;
            // Without a cloud identifier, nothing is deleted and no message is shown.
            if (!string.IsNullOrWhiteSpace(this.CloudDocumentIdentifier))
            {
                var token = CreateCurrentCancelationToken();
                try
                {
                    AddIsBusy();
                    result = await VMService.DataService.AccountsServiceCoreAPI.DeleteInvoiceSupportingDoc(this.CloudDocumentIdentifier, token);
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }

                if (result)
                {
                    // Here the message carries this instance as Deleted, so listeners can remove
                    // exactly this wrapper.
                    Messenger.Default.Send(new EntityChangedMessage<SalesInvoicingSupportingDocumentWrapper>(this, ChangeTypes.Deleted, NavigationContext != null ? NavigationContext.ID : string.Empty));
                    VMService.DialogService.AlertOnUI(MessageType.Notification, "Document deleted successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Exclamation, "Could not save document.");
                }
            }
        }

        /// <summary>
        /// Clean up the object.
        /// </summary>
        private void CleanupProgress()
        {
            // Progress is cleared through its setter, which notifies bindings; UpdatedOn is
            // cleared through its field, which does not.
            if (Progress != null)
            {
                Progress = null;
            }
            if (_updatedOn.HasValue)
            {
                _updatedOn = null;
            }
            // Nulling the lazy command fields makes the next property access create new commands.
            _viewCommand = null;
            _includeExcludeOnInvoiceCommand = null;
            // The list is emptied before the reference is dropped.
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }
        }

        #region IDocumentUpload Members

        /// <summary>
        /// Explicit interface members expose FileName and the base Save to IDocumentUpload callers.
        /// </summary>
        string IDocumentUpload.FileName { get { return FileName; } }
        Task IDocumentUpload.Save() { return Save(); }
        #endregion
    }
}
