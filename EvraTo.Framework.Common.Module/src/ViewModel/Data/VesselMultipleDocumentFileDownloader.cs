/*
 * Downloads document files through the document service API, logs each download, asks the
 * replication service for copies of several documents, or opens one document in a viewer chosen by
 * its file type. The first constructor sets up batch mode with a list of items. The second sets up
 * single-file mode with a comment request. Each document's identifiers, file name and type are
 * written into shared fields just before DownloadDocumentAsync. DownloadDocumentAsync builds its
 * requests from those fields, so they must be set before each call. Remote calls are wrapped in
 * AddIsBusy/RemoveIsBusy, and most of them replace the current cancellation token with a fresh
 * one. After a successful download, logged request or logged view, the RefreshFileListing callback
 * lets the caller reload its listing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using GalaSoft.MvvmLight.Threading;
using Telerik.Windows.Controls;
using EvraTo.Contracts.Custom.Replication;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.ModuleNavigation.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class VesselMultipleDocumentFileDownloader : BaseViewModel
    {
        /// <summary>
        /// Invoked after each successful batch download, after a logged file request, and after a
        /// logged view or download. It is always called with a null check, so it may be null, and
        /// Cleanup sets it to null.
        /// </summary>
        public Action RefreshFileListing;

        /// <summary>
        /// These hold the identifiers of the document being processed. The batch loop overwrites
        /// them for every item, so afterwards they keep the values of the last item.
        /// </summary>
        private string _ettId;
        private string _dmcId;
        private string _dmfId;
        private string _folderPath;
        private string _vesselId;
        /// <summary>
        /// These counters are never reset, so a second DownloadItemsAsync call on the same instance
        /// adds to the earlier totals.
        /// </summary>
        private int _successDownloadCount = 0;
        private int _failedDownloadCount = 0;

        private List<DocumentDownloaderDetail> _downloadItems;
        private DocumentManagerFileCommentRequest _documentFileCommentRequest;
        private string _parentID;
        private string _fileName;
        /// <summary>
        /// When true, DownloadDocumentAsync requests a PDF conversion for any file whose type is
        /// not PDF.
        /// </summary>
        private bool _isControlledFolder = false;

        /// <summary>
        /// The indicator is created lazily by CreateProgess and set back to null by CleanupProgess.
        /// </summary>
        private ProgressIndicator _progress;
        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }

        /// <summary>
        /// Written per batch item. In DownloadDocumentAsync it takes precedence over the comment
        /// request's FileType.
        /// </summary>
        private string _selectedFileType;
        public string SelectedFileType
        {
            get { return _selectedFileType; }
            set { Set(() => SelectedFileType, ref _selectedFileType, value); }
        }

        /// <summary>
        /// Batch mode. The vessel id is captured only in vessel view and stays null otherwise.
        /// </summary>
        public VesselMultipleDocumentFileDownloader(INavigationContext context, List<DocumentDownloaderDetail> downloadItems, Action refreshFileListing, bool isControlledFolder, string parentID = null) : base(context)
        {
            _vesselId = IsVesselView ? VMService.ModuleService.VesselDetails.VesselId : null;
            _downloadItems = downloadItems;
            _parentID = parentID;
            RefreshFileListing = refreshFileListing;
            _isControlledFolder = isControlledFolder;
        }

        /// <summary>
        /// Single-file mode for OpenDocumentViewer. Because _downloadItems stays null,
        /// DownloadItemsAsync does nothing here and GenerateMultipleDocumentRequestAsync reports
        /// that it cannot generate a request.
        /// </summary>
        public VesselMultipleDocumentFileDownloader(INavigationContext context, DocumentManagerFileCommentRequest fileCommentRequest, Action refreshFileListing, bool isControlledFolder, string parentID = null) : base(context)
        {
            _documentFileCommentRequest = fileCommentRequest;
            _parentID = parentID;
            RefreshFileListing = refreshFileListing;
            _isControlledFolder = isControlledFolder;
        }

        /// <summary>
        /// Items are handled one after another, and each download is awaited before the next item's
        /// values overwrite the shared fields. Example: three items where two return a path give a
        /// success count of 2, a failed count of 1, and the success alert.
        /// </summary>
        public async Task DownloadItemsAsync()
        {
            if (_downloadItems != null && _downloadItems.Any())
            {
                foreach (var document in _downloadItems)
                {
                    _ettId = document.EttId;
                    _dmcId = document.DmcId;
                    _dmfId = document.DmfId;
                    _fileName = document.FileName;
                    SelectedFileType = document.FileType;

                    // A null or blank path counts as a failure. This includes a cancelled
                    // download, because DownloadDocumentAsync catches the cancellation and returns
                    // null.
                    string documentPath = await DownloadDocumentAsync();

                    if (!String.IsNullOrWhiteSpace(documentPath))
                    {
                        // The download is logged before the count and refresh.
                        // LogFileDownloadAsync sends the log only in vessel view.
                        await LogFileDownloadAsync();

                        _successDownloadCount++;

                        RefreshFileListing?.Invoke();
                    }
                    else
                    {
                        _failedDownloadCount++;
                    }
                }

                // Shown once after all items. A null or empty list shows no message at all.
                ShowDownloadMessage();
            }
        }

        /// <summary>
        /// A single success is enough for the success alert. For example, 1 success and 4 failures
        /// still report success. The failure alert appears only when nothing succeeded.
        /// </summary>
        private void ShowDownloadMessage()
        {
            if (_successDownloadCount > 0)
            {
                VMService.DialogService.Alert("Document(s) downloaded successfully.");
            }
            else if (_successDownloadCount == 0)
            {
                VMService.DialogService.Alert("Document(s) downloaded failed.");
            }
        }

        /// <summary>
        /// Builds the request from _ettId and the queue request from _fileName and _folderPath,
        /// then returns the saved path. It returns null when _ettId is blank or the call is
        /// cancelled. Other exceptions still propagate after the finally block runs.
        /// </summary>
        protected async Task<string> DownloadDocumentAsync()
        {
            AddIsBusy();

            // Releasing the previous token before creating a new one gives every download its own
            // token. LogFileDownloadAsync later reuses it through GetCurrentCancellationToken.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();

            var request = GetDownloadDocumentRequest();

            CustomQueueRequest queueRequest = CreateCustomQueueRequest();
            string documentPath = null;

            CreateProgess();
            try
            {
                if (request != null && !String.IsNullOrWhiteSpace(request.EttId))
                {
                    // The batch field wins. Without it, single-file mode falls back to the comment
                    // request's type. If neither is set, the type is null and the plain download
                    // is used.
                    string selectedFileType = !string.IsNullOrWhiteSpace(_selectedFileType) ? _selectedFileType : (_documentFileCommentRequest != null ? _documentFileCommentRequest.FileType : null);

                    // The comparison ignores case because both sides are lowercased. A type whose
                    // key differs from the Pdf key goes through the PDF-converting call only in a
                    // controlled folder. A PDF, a missing type or an uncontrolled folder uses the
                    // plain download.
                    if (_isControlledFolder && !string.IsNullOrWhiteSpace(selectedFileType) &&
                        selectedFileType.ToLower() != EnumsHelper.GetKeyValue(DocumentFileType.Pdf).ToLower())
                    {
                        documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocumentAsPDF(request,
                            queueRequest, token);
                    }
                    else
                    {
                        documentPath =
                            await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, queueRequest,
                                token);
                    }
                }
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs on success, on cancellation and on any other exception, so the indicator is
                // released and the busy count is decremented every time.
                CleanupProgess();
                RemoveIsBusy();
            }

            return documentPath;
        }

        /// <summary>
        /// The file is only saved, not opened. Invalid characters are stripped first and a known
        /// extension is removed afterwards. Example: "a?b" followed by an extension that matches a
        /// DocumentFileType key becomes "ab". _fileName must not be null, because
        /// RemoveInvalidCharactersFromFileName splits it.
        /// </summary>
        private CustomQueueRequest CreateCustomQueueRequest()
        {
            return new CustomQueueRequest
            {
                FilePath = _folderPath,
                OpenDownloadedFile = false,
                ShortFileName = GetFileNameWithoutExtension(RemoveInvalidCharactersFromFileName(_fileName)),
            };
        }

        /// <summary>
        /// Returns null when _ettId is blank, which makes DownloadDocumentAsync skip the service
        /// call and return null.
        /// </summary>
        private DownloadDocumentRequest GetDownloadDocumentRequest()
        {
            if (!String.IsNullOrWhiteSpace(_ettId))
            {
                return new DownloadDocumentRequest()
                {
                    EttId = _ettId,
                    EtxId = "GLAS00000226"
                };
            }
            return null;
        }

        /// <summary>
        /// Uses the current token without replacing it, so the log shares the token of the download
        /// that preceded it. The result is not inspected, and cancellation is ignored.
        /// </summary>
        private async Task LogFileDownloadAsync()
        {
            AddIsBusy();
            
            var request = GetLogFileDownloadRequest();
            try
            {
                if (request != null && IsVesselView)
                {
                    var result = await VMService.DataService.DocumentManagerAPI.LogFileDownload(request,
                        GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Reads _dmfId and _dmcId, so it describes whichever item the shared fields currently
        /// hold.
        /// </summary>
        private LogFileDownloadRequest GetLogFileDownloadRequest()
        {
            return new LogFileDownloadRequest
            {
                DmfId = _dmfId,
                DmcId = _dmcId,
                VesselId = IsVesselView ? VMService.ModuleService.VesselDetails.VesselId : null
            };
        }

        /// <summary>
        /// Splitting on every invalid character and joining with an empty string drops those
        /// characters. Example: "a/b?c" becomes "abc". A null name throws when Split is called.
        /// </summary>
        private string RemoveInvalidCharactersFromFileName(string fileName)
        {
            char[] arrInvalidFileChars = Path.GetInvalidFileNameChars();

            fileName = String.Join("", fileName.Split(arrInvalidFileChars));

            return fileName;
        }

        /// <summary>
        /// Sends one replication request that contains every item's EttId. If no current user is
        /// returned, the user id is an empty string.
        /// </summary>
        public async Task GenerateMultipleDocumentRequestAsync()
        {
            var response = new List<ReplicationMultipleDocumentReqResponce>();

            if (_downloadItems != null && _downloadItems.Any())
            {
                AddIsBusy();

                var _user = await VMService.UserSessionData.GetCurrentUser();

                var requestDetails = new ReplicationMultipleDocumentRequest
                {
                    DocPrimaryKey = _downloadItems.Select(x => x.EttId).ToList(),
                    UserId = _user != null ? _user.UserId : "",
                    VesselId = IsVesselView ? VMService.ModuleService.VesselDetails.VesselId : null
                };

                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                try
                {
                    response = await VMService.DataService.ReplicationCoreAPI.GenerateMultipleDocumentRequest(requestDetails, cancelToken);
                }
                catch (OperationCanceledException)
                {
                }
                catch (Exception)
                {
                    RemoveIsBusy();
                    throw;
                }
                
            }

            // On cancellation, or when items are null or empty, response is still the initial
            // empty list, so the failure alert is shown.
            if (response != null && response.Any())
            {
                // Maps the returned primary keys back to DmfIds. Example: items (E1,F1) and
                // (E2,F2) with a response key of [E2] give [F2].
                var dmfIds = _downloadItems.Where(x => response.Select(c => c.DocPrimaryKey).Contains(x.EttId)).Select(x => x.DmfId).ToList();

                // The log is awaited before the success alert, and RemoveIsBusy runs only after
                // the alert in either branch.
                await LogFileRequestAsync(dmfIds);

                VMService.DialogService.Alert("Document(s) requested successfully");
            }
            else
            {
                VMService.DialogService.Alert("Unable to generate document request.");
            }
            RemoveIsBusy();
        }

        /// <summary>
        /// Does nothing for a null or empty list. The listing is refreshed only when the service
        /// returned a response; cancellation leaves response null and skips the refresh.
        /// </summary>
        private async Task LogFileRequestAsync(List<string> dmfIds)
        {
            if (dmfIds != null && dmfIds.Any())
            {
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();

                var request = new LogFileTransferRequest
                {
                    DmfId = dmfIds,
                    VesselId = IsVesselView ? VMService.ModuleService.VesselDetails.VesselId : null
                };
                
                UpdateResponse<bool> response = null;
                try
                {
                    response = await VMService.DataService.DocumentManagerAPI.LogFileRequest(request, token);
                }
                catch (OperationCanceledException)
                {
                }
                

                if (response != null)
                {
                    RefreshFileListing?.Invoke();
                }
            }
        }

        /// <summary>
        /// Creates the indicator only once. Subscribing to ProgressComplete lets the indicator
        /// clear itself when it finishes.
        /// </summary>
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
        /// Runs on the application dispatcher so the bound Progress property changes on the UI
        /// thread. Both the completion event and DownloadDocumentAsync's finally block call it, and
        /// the null check turns the second call into a no-op. Unsubscribing before clearing
        /// detaches the handler from the dropped indicator.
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

        /// <summary>
        /// Single-file mode only; it returns at once without a comment request. FileType is
        /// lowercased in place, so every equality check below compares lowercase text.
        /// </summary>
        public async Task OpenDocumentViewer()
        {
            if (_documentFileCommentRequest != null)
            {
                if (!string.IsNullOrWhiteSpace(_documentFileCommentRequest.FileType))
                {
                    _documentFileCommentRequest.FileType = _documentFileCommentRequest.FileType.ToLower();
                }

                DocumentManagerParameter param = new DocumentManagerParameter()
                {
                    EttId = _documentFileCommentRequest.EttId,
                    DmcId = _documentFileCommentRequest.DmcId,
                    FileName = GetFileNameWithoutExtension(_documentFileCommentRequest.FolderFileName),
                    FileVersionNumber = _documentFileCommentRequest.VersionNumber,
                    FileType = _documentFileCommentRequest.FileType,
                    OnFileViewedDownloaded = OnFileViewLogFileDownload,
                    IsControlledFolder = _isControlledFolder,
                };

                _dmcId = _documentFileCommentRequest.DmcId;

                try
                {
                    // The && binds only inside the parenthesised group. Spreadsheet, presentation,
                    // HTML, RTF and XML types are downloaded when the first security key grants
                    // permission. The types after the group, such as Eml, rar, Dwg, zip, Mpp, msg
                    // and odt, are downloaded regardless of permission. Example: xlsx without that
                    // permission falls to the viewer branch, where no case matches and nothing
                    // happens.
                    if ((VMService.ModuleService.GetSecurityKey("DocumentManager", "A95621F7-6815-44F4-843F-00A3C139262A").Permission &&
                         (_documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.xlsm) ||
                          _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Xlsb) ||
                          _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Csv) ||
                          _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Xlsx) ||
                          _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Ods) ||
                          _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Odp) ||
                          _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Xls) ||
                          _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.ppt) ||
                          _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.pptx) ||
                          _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Html) ||
                          _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.rtf) ||
                          _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Xml))) ||
                        _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Eml) ||
                        _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.rar) ||
                        _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Dwg) ||
                        _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.zip) ||
                        _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocFileType.Mpp) ||
                        _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.msg) ||
                        _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.odt))
                    {
                        // Sets the fields that DownloadDocumentAsync reads. The name has its known
                        // extension removed before the invalid characters are stripped.
                        _ettId = _documentFileCommentRequest.EttId;
                        _fileName = GetFileNameWithoutExtension(_documentFileCommentRequest.FolderFileName);

                        string filePath = await DownloadDocumentAsync();

                        if (!string.IsNullOrWhiteSpace(filePath))
                        {
                            // Logs through the same path the viewers use through
                            // OnFileViewedDownloaded.
                            OnFileViewLogFileDownload(true);
                        }

                    }
                    else if (VMService.ModuleService.GetSecurityKey("DocumentManager", "DD1E5321-67B5-4EE4-9EC6-3DA7782B87ED").Permission)
                    {
                        if (_documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Pdf))
                        {
                            VMService.ModuleNavigationService.DocumentManager.NavigateToPdfDocumentProcessingView(NavigationContext, param);
                        }
                        else if (_documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Jpeg) || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Png) || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Jpg))
                        {
                            VMService.ModuleNavigationService.DocumentManager.NavigateToImageDocumentProcessingView(NavigationContext, param);
                        }
                        else if (_documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Doc) || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Docx))
                        {
                            VMService.ModuleNavigationService.DocumentManager.NavigateToWordDocumentViewerView(NavigationContext, param);
                        }
                        else if (_documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.Txt))
                        {
                            VMService.ModuleNavigationService.DocumentManager.NavigateToTextDocumentViewerView(NavigationContext, param);
                        }
                        else if (_documentFileCommentRequest.FileType == ".url")
                        {
                            await GetUrlFromDatIdAsync();
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Only true triggers logging. The logging task is started without being awaited, so this
        /// returns before the log and refresh finish.
        /// </summary>
        private void OnFileViewLogFileDownload(bool viewedOrDownloaded)
        {
            if (viewedOrDownloaded)
            {
                OnFileViewLogFileDownloadAsync();
            }
        }

        /// <summary>
        /// The refresh happens after the log completes. It also happens outside vessel view, where
        /// LogFileDownloadAsync sends nothing.
        /// </summary>
        private async Task OnFileViewLogFileDownloadAsync()
        {
            await LogFileDownloadAsync();

            RefreshFileListing?.Invoke();
        }

        /// <summary>
        /// Any failure, including cancellation, leaves webAddress null, so nothing is logged or
        /// opened. On success the access is logged before the link opens.
        /// </summary>
        private async Task GetUrlFromDatIdAsync()
        {
            AddIsBusy();

            string webAddress = null;

            try
            {
                webAddress = await VMService.DataService.DocumentManagerCoreAPI.GetWebAddressByDatId(_documentFileCommentRequest.DatId, GetCurrentCancellationToken());
            }
            catch (Exception)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (!string.IsNullOrWhiteSpace(webAddress))
            {
                await OnFileViewLogFileDownloadAsync();
                OpenLink(webAddress);
            }
        }

        /// <summary>
        /// Accepts only absolute http or https addresses after trimming. Anything else, such as a
        /// relative path or a file scheme, returns silently.
        /// </summary>
        private void OpenLink(string webAddress)
        {
            if (!string.IsNullOrWhiteSpace(webAddress))
            {
                Uri uri;
                if (!Uri.TryCreate(webAddress.Trim(), UriKind.Absolute, out uri) ||
                    (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
                {
                    return;
                }

                // AbsoluteUri gives the parsed, escaped form of the address, for example with a
                // space turned into %20.
                var weblink = uri.AbsoluteUri;

                // The returned task is not awaited, so the link opens without blocking the caller.
                var task = StartProcessInBackground(weblink);
            }
        }

        /// <summary>
        /// Process.Start runs on a task-factory task so the caller is not blocked. A
        /// Win32Exception, such as when no program handles the link, makes the task return a null
        /// process.
        /// </summary>
        private Task<System.Diagnostics.Process> StartProcessInBackground(string weblink)
        {
            return System.Threading.Tasks.Task<System.Diagnostics.Process>.Factory.StartNew(() =>
            {
                System.Diagnostics.Process process = null;
                try
                {
                    process = System.Diagnostics.Process.Start(weblink);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                }
                return process;
            });
        }

        /// <summary>
        /// Builds the list of key values for every DocumentFileType. The text from the last dot
        /// onward, dot included, is compared with that list ignoring case. Only one trailing
        /// extension is removed, so "plan.v2" followed by a matching extension becomes "plan.v2".
        /// Unknown extensions, names without a dot, and null or blank names are returned unchanged.
        /// </summary>
        private string GetFileNameWithoutExtension(string fileName)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                var docFileTypeList = EnumsHelper.GetValues<DocumentFileType>().ToList();
                List<string> extensions = new List<string>();
                foreach (var docFileType in docFileTypeList)
                {
                    extensions.Add(EnumsHelper.GetKeyValue(docFileType));
                }

                // With no dot the extension is empty and the name is returned as is.
                string fileExtension = fileName.Contains(".") ? fileName.Substring(fileName.LastIndexOf('.')) : string.Empty;

                // Check if the extension is in the list
                if (!string.IsNullOrWhiteSpace(fileExtension) && extensions.Any(ext => ext.Equals(fileExtension, StringComparison.OrdinalIgnoreCase)))
                {
                    // Remove the extension
                    return fileName.Substring(0, fileName.LastIndexOf('.'));
                }
            }

            return fileName;
        }

        /// <summary>
        /// Clear empties the same list object the caller passed to the constructor, not a copy.
        /// Nulling the callback stops later refreshes from reaching the caller.
        /// </summary>
        public override void Cleanup()
        {
            if (_downloadItems != null)
            {
                _downloadItems.Clear();
                _downloadItems = null;
            }

            if (_documentFileCommentRequest != null)
            {
                _documentFileCommentRequest = null;
            }

            RefreshFileListing = null;

            base.Cleanup();
        }

        /// <summary>
        /// Writing this property changes the value that the next DownloadDocumentAsync call sends.
        /// The batch loop writes the field directly and raises no notification.
        /// </summary>
        public string EttId
        {
            get { return _ettId; }
            set
            {
                _ettId = value;
                RaisePropertyChanged(() => EttId);
            }
        }

        public string DmcId
        {
            get { return _dmcId; }
            set
            {
                _dmcId = value;
                RaisePropertyChanged(() => DmcId);
            }
        }

        public string DmfId
        {
            get { return _dmfId; }
            set
            {
                _dmfId = value;
                RaisePropertyChanged(() => DmfId);
            }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                _vesselId = value;
                RaisePropertyChanged(() => VesselId);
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

        /// <summary>
        /// Changing this property switches the PDF conversion rule for later downloads and for the
        /// parameter passed to the viewer.
        /// </summary>
        public bool IsControlledFolder
        {
            get { return _isControlledFolder; }
            set
            {
                _isControlledFolder = value;
                RaisePropertyChanged(() => IsControlledFolder);
            }
        }
    }
}
