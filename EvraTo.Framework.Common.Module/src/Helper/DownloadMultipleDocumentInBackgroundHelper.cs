using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Contracts.Custom.Document;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.Helper
{
    /// <summary>
    /// Helper class responsible for handling bulk document downloads asynchronously in the background.
    /// It prevents UI freezing by utilizing <see cref="BackgroundWorker"/> for file operations.
    /// It handles single file downloads, bulk downloads, and complex invoice merging operations.
    /// </summary>
    public partial class DownloadMultipleDocumentInBackgroundHelper : BaseViewModel
    {
        #region Private Member's

        /// <summary>
        /// The UI dialog service used to alert the user upon successful or failed background downloads.
        /// </summary>
        private readonly IDialogService _dialogService;

        /// <summary>
        /// The target directory where the downloaded documents will be saved locally.
        /// </summary>
        private string _directory;

        #endregion

        #region Constructor's

        /// <summary>
        /// Initializes a new instance of the <see cref="DownloadMultipleDocumentInBackgroundHelper"/> class.
        /// Determines the default download directory and resolves the UI dialog service via the Service Locator.
        /// </summary>
        public DownloadMultipleDocumentInBackgroundHelper()
        {
            // The Windows Downloads folder is preferred. The fallback below is built only when
            // that folder does not exist, and the fallback folder itself is not created here.
            _directory = Directories.GetWindowsDefaultDownloadsDirectory();
            _dialogService = ServiceLocator.Current.GetInstance<IDialogService>();

            if (!System.IO.Directory.Exists(_directory))
            {
                // For example, a local directory of C:\Local gives C:\Local\Shipsure\Documents.
                _directory = Path.Combine(Directories.GetLocalDirectory(), "Shipsure", DocumentSubDirectory);
            }
        }

        #endregion

        #region Public Member's

        /// <summary>
        /// The local relative subdirectory path used for caching document downloads.
        /// </summary>
        public const string DocumentSubDirectory = "Documents";

        #endregion

        #region Public Events

        /// <summary>
        /// Occurs when a download request is initiated.
        /// </summary>
        public event System.EventHandler<EventArgs<DocumentDownloadViewModel>> DownloadRequested = delegate { };

        /// <summary>
        /// Occurs when a document downloads successfully. Provides the resulting document metadata.
        /// </summary>
        public event System.EventHandler<EventArgs<DocumentDownloadViewModel>> DownloadComplete = delegate { };

        #endregion

        #region Background Worker Handlers

        /// <summary>
        /// Entry point for document downloads operating on <see cref="BackgroundWorker"/>.
        /// Evaluates the service method and routes execution to the proper document downloader.
        /// </summary>
        /// <param name="sender">The background worker instance.</param>
        /// <param name="eventArgs">Worker arguments containing document download parameters.</param>
        private void NewWorker_DoWork(object sender, DoWorkEventArgs eventArgs)
        {
            DocumentDownloadParameters parameters = null;
            // Only a DocumentDownloadParameters argument is acted on; anything else leaves the
            // worker doing nothing.
            if (eventArgs != null && eventArgs.Argument != null && eventArgs.Argument is DocumentDownloadParameters)
            {
                parameters = eventArgs.Argument as DocumentDownloadParameters;
            }

            if (parameters != null)
            {
                // Any ServiceMethod value other than these three is ignored without a message.
                if (parameters.ServiceMethod == DocumentDownloadServiceMethod.Invoice)
                {
                    // DoWork waits for the downloads to finish, so RunWorkerCompleted fires only
                    // afterwards and exceptions are reported through the worker.
                    DownloadInvoiceDocuments(parameters).GetAwaiter().GetResult();
                }
                else if (parameters.ServiceMethod == DocumentDownloadServiceMethod.Custom)
                {
                    DownloadCustomDocuments(parameters).GetAwaiter().GetResult();
                }
                else if (parameters.ServiceMethod == DocumentDownloadServiceMethod.Invoice_And_CashAccount)
                {
                    DownloadInvAndCashAccountDocuments(parameters).GetAwaiter().GetResult();
                }
            }
        }

        #endregion

        #region Private Member's Methods

        /// <summary>
        /// Iterates a selection of technical/specification documents and downloads them individually.
        /// </summary>
        /// <param name="parameters">Configuration parameters containing selected file paths and file objects.</param>
        private async Task DownloadCustomDocuments(DocumentDownloadParameters parameters)
        {
            if (parameters != null && !string.IsNullOrWhiteSpace(parameters.SelectedPath) && parameters.Parameters != null)
            {
                // One queue request object is reused for every document; only FilePath is
                // overwritten on each pass.
                CustomQueueRequest customQueueRequest = parameters.QueueRequest;

                List<TechnicalDocument> mdDocumentList = null;
                if (parameters.Parameters is List<TechnicalDocument>)
                {
                    mdDocumentList = parameters.Parameters as List<TechnicalDocument>;
                }

                if (mdDocumentList != null && mdDocumentList.Any())
                {
                    int successCount = 0;
                    int failureCount = 0;

                    foreach (TechnicalDocument document in mdDocumentList)
                    {
                        // If QueueRequest is null, no target path is set and the download relies
                        // on the request's defaults.
                        if (customQueueRequest != null && !string.IsNullOrWhiteSpace(parameters.SelectedPath))
                        {
                            // Construct descriptive filename from metadata
                            if (!string.IsNullOrWhiteSpace(document.AccountingCompanyIdentifier) &&
                                !string.IsNullOrWhiteSpace(document.OrderNumber) &&
                                !string.IsNullOrWhiteSpace(document.Title))
                            {
                                // For example, "C1", "PO/7" and "Spec" give "C1_PO/7_Spec";
                                // removing invalid characters turns it into "C1_PO7_Spec".
                                string fileName = document.AccountingCompanyIdentifier + "_" + document.OrderNumber + "_" + document.Title;
                                fileName = string.Join("", fileName.Split(Path.GetInvalidFileNameChars()));
                                customQueueRequest.FilePath = Path.Combine(parameters.SelectedPath, fileName);
                            }
                            else
                            {
                                // Fallback to raw document ETT ID if metadata elements are missing
                                customQueueRequest.FilePath = Path.Combine(parameters.SelectedPath, document.EttId);
                            }
                        }

                        string resultPath = null;
                        try
                        {
                            // The identifier is passed as-is. A document with an empty EttId makes
                            // GetCustomDocument return an empty string, which counts as a failure.
                            resultPath = await GetCustomDocument(new CustomCloudDocumentDownloadRequest
                            {
                                ByPassException = true,
                                DocumentCategory = DocumentCategory.Comments,
                                Identifier = document.EttId
                            }, new ProgressIndicator(), new CancellationToken(), customQueueRequest);
                        }
                        catch (System.Exception)
                        {
                            // Continual background processing preventing a single failure from blocking batch
                        }

                        // Success is judged only by a non-blank returned path, not by the file
                        // existing on disk.
                        if (!string.IsNullOrWhiteSpace(resultPath)) successCount++;
                        else failureCount++;
                    }

                    if (_dialogService != null)
                    {
                        // The success banner shows if at least one document succeeded. The count
                        // dialog that follows always shows, even for a partial failure.
                        if (successCount > 0)
                        {
                            _dialogService.AlertOnUI(MessageType.Success, !string.IsNullOrWhiteSpace(parameters.DownloadFinishSuccessMessage) ? parameters.DownloadFinishSuccessMessage : "Document(s) downloaded successfully.");
                        }
                        else if (successCount == 0)
                        {
                            _dialogService.AlertOnUI(MessageType.Error, !string.IsNullOrWhiteSpace(parameters.DownloadFinishFalureMessage) ? parameters.DownloadFinishFalureMessage : "Document(s) downloaded failed.");
                        }

                        _dialogService.Alert(string.Format("{0} Document\nDownload Success Count : {1}\nDownload Failed Count : {2}", parameters.CountMessageHeader, successCount, failureCount));
                    }
                }
            }
        }

        /// <summary>
        /// Fetches an individual custom cloud document from remote application servers.
        /// </summary>
        /// <param name="request">Target identity lookup parameters.</param>
        /// <param name="progress">UI progress handler.</param>
        /// <param name="cancellationToken">Cancellation control flag.</param>
        /// <param name="customRequest">Persistence mode and queue parameters.</param>
        /// <returns>Absolute local file path location on success, or empty on failure.</returns>
        public async Task<string> GetCustomDocument(CustomCloudDocumentDownloadRequest request, ProgressIndicator progress, CancellationToken cancellationToken, CustomQueueRequest customRequest)
        {
            string message = string.Empty;

            if (request != null)
            {
                try
                {
                    // Release existing cancellation tokens to prevent concurrency collision
                    base.ReleaseCurrentCancelationToken();
                    CancellationToken token = base.CreateCurrentCancelationToken();

                    progress = new ProgressIndicator();

                    if (!string.IsNullOrWhiteSpace(request.Identifier))
                    {
                        // The document type sent is fixed for every custom document. The download
                        // waits on the shared current token rather than the local copy.
                        message = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest
                        {
                            EttId = request.Identifier,
                            EtxId = "GLAS00000013"
                        }, customRequest, base.GetCurrentCancellationToken());

                        return message;
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }

            return message;
        }

        /// <summary>
        /// Iterates a collection of accounting invoice vouchers and downloads them asynchronously.
        /// </summary>
        /// <param name="parameters">Query tokens referencing target invoices and target local folder.</param>
        private async Task DownloadInvoiceDocuments(DocumentDownloadParameters parameters)
        {
            if (parameters != null && !string.IsNullOrWhiteSpace(parameters.SelectedPath) && parameters.Parameters != null)
            {
                CustomQueueRequest customQueueRequest = parameters.QueueRequest;
                // A null QueueRequest is left as is; the loop below checks for it.
                if (customQueueRequest != null) customQueueRequest.HideAlertOnUIMessage = true;

                List<VoucherDocumentCount> invoiceList = null;
                if (parameters.Parameters is List<VoucherDocumentCount>)
                {
                    invoiceList = parameters.Parameters as List<VoucherDocumentCount>;
                }

                if (invoiceList != null && invoiceList.Any())
                {
                    int successCount = 0;
                    int failureCount = 0;

                    foreach (VoucherDocumentCount invoice in invoiceList)
                    {
                        string resultPath = null;
                        if (customQueueRequest != null && !string.IsNullOrWhiteSpace(parameters.SelectedPath))
                        {
                            // A user-defined name wins; otherwise the raw InvoiceDocumentId is
                            // used without removing invalid characters.
                            if (!string.IsNullOrWhiteSpace(invoice.UserDefinedFileName))
                            {
                                // Sanitize custom naming convention passed from UI database
                                string fileName = invoice.UserDefinedFileName;
                                fileName = string.Join("", fileName.Split(Path.GetInvalidFileNameChars()));
                                customQueueRequest.FilePath = Path.Combine(parameters.SelectedPath, fileName);
                            }
                            else
                            {
                                // Fallback to raw system invoice file ID
                                customQueueRequest.FilePath = Path.Combine(parameters.SelectedPath, invoice.InvoiceDocumentId);
                            }
                        }

                        try
                        {
                            resultPath = await GetCustomCLoudDocument(invoice.InvoiceDocumentEttId, invoice.AccountingCompanyId, invoice.VoucherNo, invoice.DocumentEtxId, new ProgressIndicator(), new CancellationToken(), customQueueRequest);
                        }
                        catch (System.Exception)
                        {
                            // Continual background processing preventing a single failure from blocking batch
                        }

                        if (!string.IsNullOrWhiteSpace(resultPath)) successCount++;
                        else failureCount++;
                    }

                    if (_dialogService != null)
                    {
                        if (successCount > 0)
                        {
                            _dialogService.AlertOnUI(MessageType.Success, !string.IsNullOrWhiteSpace(parameters.DownloadFinishSuccessMessage) ? parameters.DownloadFinishSuccessMessage : "Document(s) downloaded successfully.");
                        }
                        else if (successCount == 0)
                        {
                            _dialogService.AlertOnUI(MessageType.Error, !string.IsNullOrWhiteSpace(parameters.DownloadFinishFalureMessage) ? parameters.DownloadFinishFalureMessage : "Document(s) downloaded failed.");
                        }

                        _dialogService.Alert(string.Format("{0} Document\nDownload Success Count : {1}\nDownload Failed Count : {2}", parameters.CountMessageHeader, successCount, failureCount));
                    }
                }
            }
        }

        /// <summary>
        /// Resolves and downloads a specific invoice or document from the cloud API storage layer.
        /// </summary>
        /// <param name="ettId">Entity Transaction ID.</param>
        /// <param name="coyId">Accounting Company Identifier.</param>
        /// <param name="voucherNo">Voucher number tracking sequence.</param>
        /// <param name="etxId">Document category type ID.</param>
        /// <param name="progress">UI progress listener.</param>
        /// <param name="cancellationToken">Cancel flag.</param>
        /// <param name="customRequest">Writing configurations and queue parameters.</param>
        /// <returns>Absolute local file path location, or empty on failure.</returns>
        public async Task<string> GetCustomCLoudDocument(string ettId, string coyId, string voucherNo, string etxId, ProgressIndicator progress, CancellationToken cancellationToken, CustomQueueRequest customRequest)
        {
            string message = string.Empty;
            // A request needs either an ETT id, or both a company id and a voucher number;
            // otherwise the result is an empty string and counts as a failure.
            if (!string.IsNullOrWhiteSpace(ettId) || (!string.IsNullOrWhiteSpace(coyId) && !string.IsNullOrWhiteSpace(voucherNo)))
            {
                try
                {
                    base.ReleaseCurrentCancelationToken();
                    CancellationToken token = base.CreateCurrentCancelationToken();

                    // Only this document type goes through the generic document endpoint. Every
                    // other etxId, including null, uses the invoice endpoint keyed by company and
                    // voucher.
                    if (etxId == "GLAS00000031")
                    {
                        message = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(new DownloadDocumentRequest
                        {
                            EttId = ettId,
                            EtxId = etxId
                        }, customRequest, token);
                    }
                    else
                    {
                        // Standard accounting document storage retrieval
                        message = await base.VMService.DataService.SolmeLixDocumentServiceAPI.DownloadInvoiceDocument(new DownloadInvoiceDocumentRequest
                        {
                            EttId = ettId,
                            CoyId = coyId,
                            InhVoucher = voucherNo
                        }, customRequest, token);
                    }
                }
                catch (OperationCanceledException)
                {
                }
            }
            return message;
        }

        /// <summary>
        /// Orchestrates combined invoice and attached cash/physical account documents download.
        /// Puts cover pages first and merges the PDFs of a voucher into a single file where requested.
        /// </summary>
        /// <param name="parameters">Query parameters containing grouped target invoice listings.</param>
        private async Task DownloadInvAndCashAccountDocuments(DocumentDownloadParameters parameters)
        {
            if (parameters == null || string.IsNullOrWhiteSpace(parameters.SelectedPath) || parameters.Parameters == null)
                return;

            // The pattern binds inputItems only when the type matches; any other list type returns
            // without showing a message.
            if (!(parameters.Parameters is List<DownloadInvoiceDocument> inputItems) || !inputItems.Any())
                return;

            // A missing queue request is replaced with a default one so the flags can be copied to
            // each item below.
            CustomQueueRequest baseQueueRequest = parameters.QueueRequest ?? new CustomQueueRequest();
            baseQueueRequest.HideAlertOnUIMessage = true; // Suppress individual file popup mechanics

            int successCount = 0;
            int failureCount = 0;

            // 1. GROUP DOCUMENTS BY COMPOSITE UNIQUE KEY: Company ID (CoyId) + Voucher Number (Voucher)
            var groupedDocuments = inputItems
                .GroupBy(x => new { x.CoyId, x.Voucher })
                .ToList();

            // Each distinct CoyId plus Voucher pair is handled once. Merging applies to the whole
            // group if any single item asks for it.
            foreach (var group in groupedDocuments)
            {
                // Evaluate if the group requires physically merging documents into a single file
                bool shouldMergeGroup = group.Any(x => x.IsMergeByVoucher);

                // Normalize identifiers to ensure secure filesystem compatibility
                string cleanCoyId = string.Join("", (group.Key.CoyId ?? string.Empty).Split(Path.GetInvalidFileNameChars()));
                // A null CoyId or Voucher is treated as an empty string.
                string cleanVoucher = string.Join("", (group.Key.Voucher ?? string.Empty).Split(Path.GetInvalidFileNameChars()));

                // 2. PHYSICAL MERGE BRANCH
                if (shouldMergeGroup)
                {
                    List<string> filesToCleanUp = new List<string>();
                    List<string> strictlyPdfFiles = new List<string>();

                    // Construct destination filename to guarantee uniqueness against name collisions
                    string timeStamp = System.DateTime.Now.ToString("ddMMyyyyhhmmssffffff");
                    // Cover pages sort first, so they lead the merged PDF. OrderByDescending is
                    // stable, so the other items keep their input order.
                    List<DownloadInvoiceDocument> sortedGroupItems = group.OrderByDescending(x => x.IsCoverPage).ToList();
                    try
                    {
                        // Asynchronously fetch individual documents into system temporary caching storage
                        foreach (var docItem in sortedGroupItems)
                        {
                            // Generate non-colliding unique temporary GUID file paths
                            string tempFilePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

                            CustomQueueRequest itemQueueRequest = new CustomQueueRequest
                            {
                                HideAlertOnUIMessage = baseQueueRequest.HideAlertOnUIMessage,
                                HideDownloadedDocumentOnUI = baseQueueRequest.HideDownloadedDocumentOnUI,
                                OpenDownloadedFile = baseQueueRequest.OpenDownloadedFile,
                                FilePath = tempFilePath
                            };

                            string resultPath = await GetCustomCLoudDocument(
                                docItem.EttId, docItem.CoyId, docItem.Voucher, docItem.EtxId,
                                new ProgressIndicator(), new CancellationToken(), itemQueueRequest);

                            // Only files confirmed on disk are scheduled for deletion. A download
                            // that reports a path but leaves no file is silently skipped.
                            if (!string.IsNullOrWhiteSpace(resultPath) && File.Exists(resultPath))
                            {
                                // Record downloaded temp file for guaranteed cleanup in finally block
                                filesToCleanUp.Add(resultPath);

                                // Verify file extension explicitly to filter out non-PDF content
                                string ext = Path.GetExtension(resultPath);
                                // Non-PDF downloads are deleted afterwards but left out of the
                                // merged file, so the output can omit documents without any
                                // notice.
                                if (!string.IsNullOrWhiteSpace(ext) && ext.Equals(".pdf", StringComparison.OrdinalIgnoreCase))
                                {
                                    strictlyPdfFiles.Add(resultPath);
                                }
                            }
                        }

                        // 3. EXECUTE PDF MERGE COMBINATION PROCEDURE
                        if (strictlyPdfFiles.Any())
                        {
                            string targetBaseName = $"{cleanCoyId}_{cleanVoucher}_{timeStamp}.pdf";
                            string finalDestinationPath = Path.Combine(parameters.SelectedPath, targetBaseName);

                            // Combine all downloaded PDFs into one output file
                            MergePDFHelper.GetMregedPDF(strictlyPdfFiles, finalDestinationPath);

                            // A merged group counts as one success, however many documents went
                            // into it.
                            successCount++;
                        }
                        else
                        {
                            // Count as failure if file downloads completed but none returns valid PDFs
                            failureCount++;
                        }
                    }
                    catch (System.Exception)
                    {
                        // A failure while downloading or merging counts the whole group once.
                        failureCount++;
                    }
                    finally
                    {
                        // 4. MEMORY AND DISK SPACE SAFEGUARD (MANDATORY CLEANUP)
                        // Purges all raw temporary documents regardless of successful PDF compile execution
                        foreach (var tempFile in filesToCleanUp)
                        {
                            // The attributes are reset before deleting, since File.Delete fails on
                            // read-only files. A delete error here is not caught and escapes the
                            // method.
                            if (File.Exists(tempFile))
                            {
                                File.SetAttributes(tempFile, FileAttributes.Normal);
                                File.Delete(tempFile);
                            }
                        }
                    }
                }
                // 5. STANDARD INDIVIDUAL COPY BRANCH
                else
                {
                    // Iterate normally and save individual files straight into the target folder
                    foreach (var docItem in group)
                    {
                        try
                        {
                            // Name order: user-defined name, then InvoiceDocumentId, then
                            // CoyId_Voucher. No extension is added here.
                            string targetBaseName = !string.IsNullOrWhiteSpace(docItem.UserDefinedFileName)
                                ? docItem.UserDefinedFileName
                                : (!string.IsNullOrWhiteSpace(docItem.InvoiceDocumentId)
                                    ? docItem.InvoiceDocumentId
                                    : $"{cleanCoyId}_{cleanVoucher}");

                            targetBaseName = string.Join("", targetBaseName.Split(Path.GetInvalidFileNameChars()));
                            string finalDestinationPath = Path.Combine(parameters.SelectedPath, targetBaseName);

                            CustomQueueRequest itemQueueRequest = new CustomQueueRequest
                            {
                                HideAlertOnUIMessage = baseQueueRequest.HideAlertOnUIMessage,
                                HideDownloadedDocumentOnUI = baseQueueRequest.HideDownloadedDocumentOnUI,
                                OpenDownloadedFile = baseQueueRequest.OpenDownloadedFile,
                                FilePath = finalDestinationPath
                            };

                            string resultPath = await GetCustomCLoudDocument(
                                docItem.EttId, docItem.CoyId, docItem.Voucher, docItem.EtxId,
                                new ProgressIndicator(), new CancellationToken(), itemQueueRequest);

                            // In this branch each document is counted separately, unlike merged
                            // groups, which count once each.
                            if (!string.IsNullOrWhiteSpace(resultPath)) successCount++;
                            else failureCount++;
                        }
                        catch (System.Exception)
                        {
                            failureCount++;
                        }
                    }
                }
            }

            // 6. FINAL USER INTERFACE ALERT DISPLAY
            if (_dialogService != null)
            {
                // Unlike the other two routines, this one always shows either the success or the
                // error banner, then the counts.
                if (successCount > 0)
                {
                    _dialogService.AlertOnUI(MessageType.Success, !string.IsNullOrWhiteSpace(parameters.DownloadFinishSuccessMessage) ? parameters.DownloadFinishSuccessMessage : "Document(s) downloaded successfully.");
                }
                else
                {
                    _dialogService.AlertOnUI(MessageType.Error, !string.IsNullOrWhiteSpace(parameters.DownloadFinishFalureMessage) ? parameters.DownloadFinishFalureMessage : "Document(s) downloaded failed.");
                }

                _dialogService.Alert(string.Format("{0} Document\nDownload Success Count : {1}\nDownload Failed Count : {2}", parameters.CountMessageHeader, successCount, failureCount));
            }
        }

        /// <summary>
        /// Unhooks and disposes the worker once its work has returned.
        /// </summary>
        private void NewWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs eventArgs)
        {
            if (sender is BackgroundWorker worker)
            {
                worker.DoWork -= NewWorker_DoWork;
                worker.RunWorkerCompleted -= NewWorker_RunWorkerCompleted;
                worker.Dispose();
            }
        }

        #endregion
        #region Public Member's Methods      
        /// <summary>
        /// Initiates an asynchronous background worker download routine.
        /// </summary>
        /// <param name="parameters">Initialised download options and data arrays.</param>
        public void DownloadDocumentsFromCloud(DocumentDownloadParameters parameters)
        {
            if (parameters != null)
            {
                if (!string.IsNullOrWhiteSpace(parameters.DownloadStartMessage) && _dialogService != null)
                {
                    // The start message is shown as a success-type alert before any work begins.
                    _dialogService.AlertOnUI(MessageType.Success, parameters.DownloadStartMessage);
                }

                // Deploy background task loop execution thread
                BackgroundWorker newWorker = new BackgroundWorker();
                newWorker.DoWork += NewWorker_DoWork;
                newWorker.RunWorkerCompleted += NewWorker_RunWorkerCompleted;
                // The worker is a local variable that is not kept anywhere. The parameters object
                // is shared with the background thread, so it should not be changed after this
                // call.
                newWorker.RunWorkerAsync(parameters);
            }
        }
        #endregion

        public string Directory
        {
            get { return _directory; }
            set
            {
                _directory = value;
                RaisePropertyChanged(() => Directory);
            }
        }
    }


}
