/*
 * Adds local files as cloud document attachments to a sales invoice and uploads them.
 * SalesInvoicingCloudDocumentConsolidatedData reads the company, invoice and refresh callback from
 * the parameter dictionary. It caps each batch at 20 MB and 10 documents in total, then wraps each
 * accepted path in a SalesInvoicingCloudDocumentConsolidatedWrapper. Each wrapper validates its
 * description, looks up allowed extension details, uploads or deletes through the document
 * service, writes a sales-invoice document log, and calls the refresh callback with its matched
 * id. Static helpers on the wrapper build the file dialog filter and pre-screen picked files by
 * type and size.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Data;
using EvraTo.Framework.Common.Model.DocumentAPI;
using System.Threading.Tasks;
using System.Threading;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Module.ViewModelBase;
using System.IO;
using System.Diagnostics;
using GalaSoft.MvvmLight;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class SalesInvoicingCloudDocumentConsolidatedData : BaseAttachmentViewModel
    {
        #region Variables
        private string _accountingCompanyId;
        private string _invoiceId;

        /// <summary>
        /// Running total in MB of documents already attached, seeded by the caller and raised only
        /// when a batch passes the limits in ExecuteAdd.
        /// </summary>
        private double _sizeOfDocumentsAdded;

        private Action<string> _refreshList;
        #endregion

        #region Constructor
        public SalesInvoicingCloudDocumentConsolidatedData(INavigationContext context, object parameter, List<string> files, Action cancelAction, Action closeAfterSaveAction, double sizeOfDocumentsAdded, string filter) : base(context, cancelAction, closeAfterSaveAction, files, parameter, filter)
        {
            _sizeOfDocumentsAdded = sizeOfDocumentsAdded;
            // Routes the base add action through the size and count limits below instead of adding
            // files directly.
            ExecuteAddAction = ExecuteAdd;
        }
        #endregion

        #region Methods

        /// <summary>
        /// Reads optional keys from a Dictionary&lt;string, object&gt; parameter and ignores any
        /// other parameter type. A present key whose value has a different type throws on the cast.
        /// </summary>
        public override void Initialise(object parameter)
        {
            Dictionary<string, object> searchObject = parameter as Dictionary<string, object>;
            if (searchObject != null)
            {
                if (searchObject.ContainsKey("AccountingCompanyId"))
                {
                    _accountingCompanyId = (string)searchObject["AccountingCompanyId"];
                }

                if (searchObject.ContainsKey("InvoiceId"))
                {
                    _invoiceId = (string)searchObject["InvoiceId"];
                }

                if (searchObject.ContainsKey("RefreshList"))
                {
                    _refreshList = (Action<string>)searchObject["RefreshList"];
                }
            }

            // The fields are filled before the base runs, because OnItemCreation passes them to
            // every wrapper it builds.
            base.Initialise(parameter);
        }

        /// <summary>
        /// Wraps each path in a wrapper tied to the current company, invoice and refresh callback,
        /// and starts dirty tracking on each one.
        /// </summary>
        public override IEnumerable<IDocumentUpload> OnItemCreation(IEnumerable<string> files)
        {
            SpecialisedObservableCollection<SalesInvoicingCloudDocumentConsolidatedWrapper> outputCollection = new SpecialisedObservableCollection<SalesInvoicingCloudDocumentConsolidatedWrapper>(NavigationContext, files.Select(x => new SalesInvoicingCloudDocumentConsolidatedWrapper(NavigationContext, _accountingCompanyId, _invoiceId, x, _refreshList)));
            outputCollection.ToList().ForEach(x => x.SetStartMarkDirty());

            return outputCollection;
        }

        private void ExecuteAdd(List<string> files)
        {
            // Converts byte lengths to MB, for example 5,242,880 bytes / 1,048,576 = 5.0. The
            // query is deferred, so every Sum and ToList below re-reads the file lengths.
            IEnumerable<double> fileSizes = files.Select(n => new System.IO.FileInfo(n).Length / (1024.0 * 1024.0))
                .Select(n => n);

            // With no Items collection, the current count is taken as 1, not 0.
            int currentDocsCount = Items != null ? Items.Count() : 1;

            int totalDocsCount = currentDocsCount + fileSizes.ToList().Count;

            // Both limits must hold. For example, with 15 MB already added, new files of 3 MB and
            // 4 MB total 22 MB and are rejected. With 8 items, 3 new files make 11 and are also
            // rejected.
            if (fileSizes.Sum() + _sizeOfDocumentsAdded <= 20 && !(totalDocsCount > 10))
            {
                base.ExecuteAdd(files);
                // The total grows only after a successful add, so a rejected batch leaves it
                // unchanged.
                _sizeOfDocumentsAdded = _sizeOfDocumentsAdded + fileSizes.Sum();
            }
            else
            {
                // The two checks are independent, so a batch that breaks both limits produces two
                // warnings.
                if ((fileSizes.Sum() + _sizeOfDocumentsAdded) > 20)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Cannot attach documents whose cumulative size more than {0} Mb.", 20));
                }

                if (totalDocsCount > 10)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warning, string.Format("Cannot upload more than {0} files.", 10));
                }
            }
        }

        /// <summary>
        /// Skips the save while a busy operation is in progress.
        /// </summary>
        protected override void Save()
        {
            if (!IsBusy)
            {
                base.Save();
            }
            
        }
        #endregion
    }

    /// <summary>
    /// One attachment row. It is built either from a local file path that is not yet uploaded, or
    /// from an existing cloud document search result. Its UploadState moves from BeforeUpload to
    /// Success or Fail on save.
    /// </summary>
    public class SalesInvoicingCloudDocumentConsolidatedWrapper : CloudDocumentSearchResponseViewModel, IDocumentUpload
    {
        #region Variables
        private string _shortFilename;
        private ProgressIndicator _progress;
        private UploadStates _uploadState;
        /// <summary>
        /// Allowed extension details fetched before each upload and used to pick the detail that
        /// matches this file's extension.
        /// </summary>
        private List<CloudEntityExtensionDetail> _cloudEntityExtensionDetails;
        private Action<string> _refreshInvoiceList;
        #endregion

        #region Properties
        public string ShortFileName
        {
            get { return _shortFilename; }
        }

        string IDocumentUpload.FileName => FileName;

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
        #endregion
        public SalesInvoicingCloudDocumentConsolidatedWrapper() :base()
        {

        }

        /// <summary>
        /// New-upload constructor: it fills the entity with the company, a fixed document category,
        /// the invoice id as matched id, and the file name without extension as the default
        /// description, then starts loading a thumbnail from the local file.
        /// </summary>
        public SalesInvoicingCloudDocumentConsolidatedWrapper(INavigationContext navigationContext, string accountingCompanyId, string invoiceId, string fileName, Action<string> refreshInvoiceList) : base (navigationContext, false)
        {
            AddValidationRules();

            _refreshInvoiceList = refreshInvoiceList;

            _shortFilename = Path.GetFileNameWithoutExtension(fileName);
            FileName = fileName;
            Entity.CoyId = accountingCompanyId;
            Entity.DocumentCategory = EvraTo.DataServices.Shared.Enumerations.Document.DocumentCategory.VModsPdf;
            Entity.MatchedId = invoiceId;
            Entity.DocumentDescription = _shortFilename;
            Thumbnail = new BaseImageViewModel(NavigationContext, LoadThumbnail());
        }
        /// <summary>
        /// Existing-document constructor: it reuses the search result's entity and file name, and
        /// it loads no thumbnail and leaves no upload-specific entity fields set.
        /// </summary>
        public SalesInvoicingCloudDocumentConsolidatedWrapper(INavigationContext navigationContext, CloudDocumentSearchResponseViewModel entity, Action<string> refreshInvoiceList) : base (entity.Entity, navigationContext)
        {
            AddValidationRules();
            FileName = entity.DocumentFilename;
            _refreshInvoiceList = refreshInvoiceList;
        }

        private async Task<object> LoadThumbnail()
        {
            if (!string.IsNullOrWhiteSpace(FileName))
            {
                return await VMService.ThumbnailService.GetThumbnailFromFile(FileName);
            }
            return null;
        }

        /// <summary>
        /// Registers a rule that fails with a message when DocumentDescription is empty or
        /// whitespace. The key check keeps a rule that is already registered from being added a
        /// second time.
        /// </summary>
        private void AddValidationRules()
        {
            if(!ValidationRules.ContainsKey(GetPropertyName(() => DocumentDescription)))
            {
                ValidationRules.Add(GetPropertyName(() => DocumentDescription), () =>
                {
                    if(string.IsNullOrWhiteSpace(DocumentDescription))
                    {
                        return "Description is missing.";
                    }

                    return null;
                });
            }
        }

        /// <summary>
        /// Only a row with a file that has not yet been uploaded can save. After Success or Fail,
        /// CanSave stays false.
        /// </summary>
        public override bool CanSave()
        {
            return !string.IsNullOrWhiteSpace(FileName) && UploadState == UploadStates.BeforeUpload;
        }

        /// <summary>
        /// Does nothing and returns null unless validation and CanSave pass. Otherwise it fetches
        /// allowed extensions, uploads, then logs and refreshes on success or alerts on failure.
        /// The caller learns the outcome only through UploadState.
        /// </summary>
        protected async override Task<UpdateResponse<CloudDocumentSearchResponse>> ExecuteSave(CloudDocumentSearchResponse entity, CancellationToken token)
        {
            if (Validate() && CanSave())
            {
                await GetAllowedExtension(CreateCurrentCancelationToken());

                bool result = false;
                ApiCloudDocumentUploadResponse cloudDocument = null;
                CloudEntityExtensionDetail extDetail = null;

                AddIsBusy();
                try
                {
                    // The match ignores case, and FileInfo.Extension includes the leading dot. So
                    // ".PDF" matches a stored ".pdf", while a stored "pdf" never matches. With no
                    // match, a null detail is sent.
                    if (_cloudEntityExtensionDetails != null && _cloudEntityExtensionDetails.Any(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FileName).Extension.ToLower()))
                    {
                        extDetail = _cloudEntityExtensionDetails.FirstOrDefault(x => x.DetExtension != null && x.DetExtension.ToLower() == new FileInfo(FileName).Extension.ToLower());
                    }

                    cloudDocument = await VMService.DataService.SolmeLixDocumentServiceAPI.UploadCloudDocument(new CloudFileRequestNew { CoyId = entity.CoyId }, entity.MatchedId, FileName, Entity.DocumentDescription, false, extDetail, GetCurrentCancellationToken());
                    // A cancelled upload leaves result false, so it is treated like a failed
                    // upload below.
                    result = cloudDocument != null && cloudDocument.OperationSuccess;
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
                    await SetLogsForDocument(entity.MatchedId, Entity.DocumentDescription.Trim(), false);
                    UploadState = UploadStates.Success;
                    if(_refreshInvoiceList != null)
                    {
                        // The callback receives the MatchedId property, not the entity parameter's
                        // value.
                        _refreshInvoiceList(MatchedId);
                    }
                }
                else
                {
                    UploadState = UploadStates.Fail;

                    VMService.DialogService.AlertOnUI(MessageType.Error, "Could not save document.");
                }
            }
            return null;
        }

        /// <summary>
        /// Starts from a failed response, so a cancelled delete returns OperationSuccess false with
        /// 0 records. On success it returns the entity with 1 record affected, then logs and
        /// refreshes.
        /// </summary>
        protected async override Task<UpdateResponse<CloudDocumentSearchResponse>> ExecuteDelete(CloudDocumentSearchResponse entity, CancellationToken token)
        {
            UpdateResponse<CloudDocumentSearchResponse> result = new UpdateResponse<CloudDocumentSearchResponse> { OperationSuccess = false, RecordsAffected = 0 };

            try
            {
                AddIsBusy();
                var response = await VMService.DataService.SolmeLixDocumentServiceAPI.DeleteDocument(entity.CloudDocumentIdentifier, token);
                result = new UpdateResponse<CloudDocumentSearchResponse>()
                {
                    OperationSuccess = response,
                    RecordsAffected = response ? 1 : 0,
                    Result = entity,
                };
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null && result.OperationSuccess)
            {
                await SetLogsForDocument(Entity.MatchedId, Entity.DocumentDescription.Trim(), true);
                if (_refreshInvoiceList != null)
                {
                    _refreshInvoiceList(MatchedId);
                }
            }

            return result;
        }
        /// <summary>
        /// Sends one log entry per call, naming the trimmed description as the file, with isDelete
        /// telling upload from delete apart. Any exception is swallowed, so a logging failure never
        /// changes the upload or delete outcome.
        /// </summary>
        private async Task SetLogsForDocument(string invoiceId, string fileName, bool isDelete)
        {
            try
            {
                AddIsBusy();

                var request = new DocumentLoggerRequest();
                request.InvoiceId = invoiceId;
                request.FileName = new List<string> { fileName };
                request.IsDeleted = isDelete;
                // The current token is released and replaced before the call, so the log request
                // runs on a fresh token.
                ReleaseCurrentCancelationToken();
                CancellationToken token = CreateCurrentCancelationToken();

                var result = await VMService.DataService.AccountsServiceCoreAPI.SetDocumentLogsForSalesInvoice(request, token);

            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// A cancellation keeps the previous list, which is null on the first call, so the upload
        /// proceeds without an extension detail. Other exceptions propagate to ExecuteSave.
        /// </summary>
        private async Task GetAllowedExtension(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _cloudEntityExtensionDetails = await VMService.DataService.SolmeLixDocumentServiceAPI.GetAllowedExtension("GLAS00000126", null, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

        }
        protected override string GetSuccessCreateMessage(CloudDocumentSearchResponse entity)
        {
            return "Document was saved successfully.";
        }

        protected override string GetSuccessDeleteMessage(CloudDocumentSearchResponse entity)
        {
            return "Success! This document has been deleted.";
        }

        Task IDocumentUpload.Save()
        {
            return Save();
        }

        /// <summary>
        /// Uses a PDF filter when none is given. FilterIndex is the number of description/pattern
        /// pairs. The default filter splits into 2 parts, giving 1, and a filter with two pairs
        /// splits into 4 parts, giving 2.
        /// </summary>
        public static FileDialogParameters GetDialogParameters(bool canSelectMultiple, string filter)
        {
            if (string.IsNullOrWhiteSpace(filter))
            {
                filter = "Pdf Files (*.pdf)|*.pdf";
            }
            FileDialogParameters fileParameter = new FileDialogParameters(true) { Filter = filter, Title = "Open", Multiselect = canSelectMultiple };
            fileParameter.FilterIndex = fileParameter.Filter.Split('|').Length / 2;
            return fileParameter;
        }

        /// <summary>
        /// Returns the subset of fileNames that pass every check, and shows a single error alert
        /// listing all rejections after the loop.
        /// </summary>
        public static List<string> CanUploadFiles(string[] fileNames, string filter)
        {
            var dialogParameters = GetDialogParameters(true, filter);
            dialogParameters.FileNames = fileNames;

            string alertMessage = string.Empty;

            List<string> retVal = new List<string>();

            foreach (string fileName in fileNames)
            {
                bool allowUpload = true;
                dialogParameters.FileName = fileName;

                // A file with no extension is rejected as the wrong type, and its size check below
                // is skipped.
                if (string.IsNullOrEmpty(Path.GetExtension(dialogParameters.FileName)) || !dialogParameters.ValidateSelectedFileForExtension())
                {
                    alertMessage += string.Format("File {0} is not a acceptable type!", fileName);
                    allowUpload = false;
                }
                if (!string.IsNullOrEmpty(Path.GetExtension(dialogParameters.FileName)))
                {
                    // Files over 10 MB or of 0 bytes are rejected. For example, 10.5 MB fails,
                    // while exactly 10.0 MB passes.
                    double fileSizeMBs = new FileInfo(fileName).Length / (1024.0 * 1024.0);
                    if (fileSizeMBs > 10)
                    {
                        alertMessage += string.Format("File {0} is greater than 10 MB!", fileName);
                        allowUpload = false;
                    }
                    else if (fileSizeMBs <= 0)
                    {
                        alertMessage += string.Format("File {0} is a 0 byte file!", fileName);
                        allowUpload = false;
                    }
                }

                if (allowUpload)
                {
                    retVal.Add(fileName);
                }
            }

            if (!string.IsNullOrWhiteSpace(alertMessage))
            {
                CommonServiceLocator.ServiceLocator.Current.GetInstance<IViewModelService>().DialogService.AlertOnUI(MessageType.Error, alertMessage);
            }

            return retVal;
        }

        #region Methods
        /// <summary>
        /// Downloads the document to a local path and opens it with the shell's default program. An
        /// empty returned path does nothing, a path to a missing file alerts, and cancellation is
        /// silent.
        /// </summary>
        public async Task ViewFile()
        {
            try
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();
                string documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest { EttId = CloudDocumentIdentifier, EtxId = DocumentCateogoryId }, null, cancelToken);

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
            catch (OperationCanceledException)
            {
            }
            catch (Exception ex)
            {
                VMService.DialogService.Alert(string.Format("An error occurred opening the file.\n{0}.", ex.Message));
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        #endregion

        
        /// <summary>
        /// Drops the progress indicator, the extension list and the refresh callback before base
        /// cleanup, so the wrapper no longer holds the callback.
        /// </summary>
        public override void Cleanup()
        {
            if (_progress != null) _progress = null;
            if (_cloudEntityExtensionDetails != null)
            {
                _cloudEntityExtensionDetails.Clear();
                _cloudEntityExtensionDetails = null;
            }

            _refreshInvoiceList = null;

            base.Cleanup();
        }

    }
}
