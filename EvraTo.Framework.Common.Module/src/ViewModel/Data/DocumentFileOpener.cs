/*
 * Turns a document-manager file id into something the user can open: a downloaded file started
 * through Process.Start, a viewer screen chosen by file type, or a web link.
 * ViewDocumentManagerFileAsync is the entry point. It first resolves an EttId, trying the
 * latest-EttId lookup and then the file details. It then either checks module access and builds
 * the request that OpenDocumentViewer routes, or downloads by EttId, or writes the byte content
 * returned with the file details into a local downloads folder. The cached file details, module
 * list, access flags, request object and EttId are filled by whichever call first needs them and
 * reused afterwards, until Cleanup clears them. After a file is opened, a download-log call is
 * started without being awaited, and busy state is raised and lowered in matching
 * AddIsBusy/RemoveIsBusy pairs inside finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.DataServices;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.DocumentAPI;
using EvraTo.Framework.Common.Model.DocumentManager;
using EvraTo.Framework.Common.Model.SharedAPI;
using EvraTo.Framework.Common.ModuleNavigation.DocumentManager;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System.Windows;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class DocumentFileOpener : BaseViewModel
    {
        #region Property Variables
        /// <summary>
        /// Cached result of GetDocManFileDetails, fetched only while null. Besides the EttId and
        /// name, it carries the raw bytes that OpenFile writes to disk when no EttId can be found.
        /// </summary>
        private DocManFileDetails _fileDetails;
        /// <summary>
        /// The id that download requests are built from. While it is blank,
        /// GetDownloadDocumentRequest returns null and nothing is downloaded. It is filled by the
        /// latest-EttId lookup, the file details, the viewer request or the EttId setter.
        /// </summary>
        protected string _ettId;
        /// <summary>
        /// Request shared with the viewer. The methods create it when it is null and then change it
        /// in place with the name, EttId, DatId, file type and version before OpenDocumentViewer
        /// reads it.
        /// </summary>
        private DocumentManagerFileCommentRequest _documentFileCommentRequest;
        /// <summary>
        /// Captured from the request in OpenDocumentViewer so that GetLogFileDownloadRequest can
        /// send it with the log entry.
        /// </summary>
        private string _dmcId;
        /// <summary>
        /// Feeds ShortFileName in the queue request. GetDocManFileDetails overwrites it with the
        /// stored name, so a name set through SetCustomFileName before the details are fetched is
        /// replaced.
        /// </summary>
        private string _fileName;
        /// <summary>
        /// Module list, refetched by CheckDMModuleAccess and OpenDocumentViewer whenever it is null
        /// or empty.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Common.Module> _moduleList;
        /// <summary>
        /// True only when the module list contains a module named DocumentManager. Set by
        /// CheckDMModuleAccess.
        /// </summary>
        private bool _isDMAccess;
        /// <summary>
        /// Set only when the control-permission list is non-empty; otherwise it keeps its previous
        /// value.
        /// </summary>
        private bool _isFileDownloadAccess;
        private bool _isFileViewAccess;
        /// <summary>
        /// When true, downloads of any file type other than PDF are requested as PDF, and the value
        /// is passed to the viewer.
        /// </summary>
        protected bool _isControlledFolder;
        /// <summary>
        /// Key for every lookup in this class. A blank value makes the request builders return null
        /// and skips the detail fetch.
        /// </summary>
        protected string _dmfId;
        private ProgressIndicator _progress;
        /// <summary>
        /// Selects the last published version instead of the current version when building viewer
        /// requests.
        /// </summary>
        private bool _showPublishedVersion;

        /// <summary>
        /// Opens the file with the given id; its details are fetched when first needed.
        /// </summary>
        public DocumentFileOpener(INavigationContext navigationContext, string dmfId)
            : base(navigationContext)
        {
            _dmfId = dmfId;
        }

        /// <summary>
        /// Same as the three-argument constructor with the controlled-folder flag set to false.
        /// </summary>
        public DocumentFileOpener(INavigationContext navigationContext, DocumentManagerFileCommentRequest documentFileCommentRequest)
            : this(navigationContext, documentFileCommentRequest, false)
        {
        }

        /// <summary>
        /// Opens the file the request names; a file in a controlled folder opens its published
        /// version rules.
        /// </summary>
        public DocumentFileOpener(INavigationContext navigationContext, DocumentManagerFileCommentRequest documentFileCommentRequest, bool isControlledFolder)
            : base(navigationContext)
        {
            _documentFileCommentRequest = documentFileCommentRequest;
            // A null request leaves the id null, so the later lookups skip their server calls.
            _dmfId = documentFileCommentRequest != null ? documentFileCommentRequest.DmfId : null;
            _isControlledFolder = isControlledFolder;
        }

        /// <summary>
        /// Shares its backing field with _dmfId, which the methods read directly, so setting this
        /// changes what every later lookup uses.
        /// </summary>
        public string DmfId
        {
            get
            {
                return _dmfId;
            }
            set
            {
                Set(() => DmfId, ref _dmfId, value);
            }
        }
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
        public bool ShowPublishedVersion
        {
            get
            {
                return _showPublishedVersion;
            }
            set
            {
                Set(() => ShowPublishedVersion, ref _showPublishedVersion, value);
            }
        }
        private string _selectedFileType;
        /// <summary>
        /// When non-blank, this takes precedence over the request's FileType when
        /// DownloadDocumentAsync decides whether to convert to PDF.
        /// </summary>
        public string SelectedFileType
        {
            get { return _selectedFileType; }
            set
            {
                Set(() => SelectedFileType, ref _selectedFileType, value);
            }
        }
        #endregion

        #region Data Service Methods
        /// <summary>
        /// With openViewer true and an EttId resolved, the file goes to the access-checked viewer
        /// path. Otherwise a resolved EttId means a direct download. With no EttId, a ".url" file
        /// type goes to the URL viewer and anything else falls back to the bytes in the file
        /// details.
        /// </summary>
        public async Task ViewDocumentManagerFileAsync(bool openViewer = false)
        {
            //Get Ettid

            if (string.IsNullOrWhiteSpace(_ettId))
            {
                // The latest-EttId lookup is tried first. The file details are fetched, and their
                // EttId used, only when the lookup leaves the value blank.
                await GetLatestEttId();
                if (string.IsNullOrWhiteSpace(_ettId))
                {
                    if (_fileDetails == null)
                    {
                        _fileDetails = await GetDocManFileDetails();
                    }
                    if (_fileDetails != null)
                    {
                        _ettId = _fileDetails.EttId;
                    }
                }
            }

            if (openViewer && !string.IsNullOrWhiteSpace(_ettId))
            {
                // Access is checked on every viewer request, but the module list is fetched only
                // when it is missing.
                await CheckDMModuleAccess();
                if (_isDMAccess)
                {
                    if (_fileDetails == null)
                    {
                        _fileDetails = await GetDocManFileDetails();
                    }
                    if (_documentFileCommentRequest == null)
                    {
                        _documentFileCommentRequest = new DocumentManagerFileCommentRequest();
                    }
                    // Uses the null-conditional operator because the detail fetch returns null
                    // when it is cancelled or finds nothing.
                    _documentFileCommentRequest.FolderFileName = _fileDetails?.Filename;
                    _documentFileCommentRequest.EttId = _ettId;
                    _documentFileCommentRequest.DmfId = DmfId;
                    DocumentManagerFileCommentRequest fileDetails;
                    // Both lookups return null on cancellation, in which case the request keeps
                    // the EttId resolved above.
                    if (ShowPublishedVersion)
                    {
                        fileDetails = await GetLastPublishedFileVersionDetailsAsync();
                    }
                    else
                    {
                        fileDetails = await GetCurrentFileDetailsAsync();
                    }
                    if (fileDetails != null)
                    {
                        // The version lookup's EttId replaces the resolved one, so the viewer
                        // opens the content of the chosen version rather than the latest.
                        _documentFileCommentRequest.EttId = fileDetails.EttId;
                        _documentFileCommentRequest.FileType = fileDetails.FileType;
                        _documentFileCommentRequest.VersionNumber = fileDetails.VersionNumber;
                    }
                    await OpenDocumentViewer();
                }
                else
                {
                    VMService.DialogService.Alert("You do not have access to document manager module.");
                }
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(_ettId))
                {
                    await DownloadDocument();
                }
                else
                {
                    if (_fileDetails == null)
                    {
                        _fileDetails = await GetDocManFileDetails();
                    }
                    // The type comparison is exact and case-sensitive against ".url".
                    if (_fileDetails != null && !string.IsNullOrWhiteSpace(_fileDetails.Filetype) && _fileDetails.Filetype == ".url")
                    {
                        // Started without awaiting, so this method can complete before the URL
                        // viewer path has finished.
                        Task result = ViewDocumentManagerURLAsync();
                    }
                    else
                    {
                        // Reached when neither an EttId nor a ".url" type is available; the file's
                        // own bytes are used.
                        OpenFileByByteStream();
                    }
                }
            }
        }
        /// <summary>
        /// Mirrors the viewer branch of ViewDocumentManagerFileAsync, but copies DatId instead of
        /// EttId. OpenDocumentViewer needs that DatId to resolve a ".url" file's web address.
        /// </summary>
        public async Task ViewDocumentManagerURLAsync()
        {
            await CheckDMModuleAccess();
            if (_isDMAccess)
            {
                if (_documentFileCommentRequest == null)
                {
                    _documentFileCommentRequest = new DocumentManagerFileCommentRequest();
                }
                _documentFileCommentRequest.DmfId = DmfId;
                DocumentManagerFileCommentRequest fileDetails;
                if (ShowPublishedVersion)
                {
                    fileDetails = await GetLastPublishedFileVersionDetailsAsync();
                }
                else
                {
                    fileDetails = await GetCurrentFileDetailsAsync();
                }
                if (fileDetails != null)
                {
                    _documentFileCommentRequest.DatId = fileDetails.DatId;
                    _documentFileCommentRequest.FileType = fileDetails.FileType;
                    _documentFileCommentRequest.VersionNumber = fileDetails.VersionNumber;
                }
                await OpenDocumentViewer();
            }
            else
            {
                VMService.DialogService.Alert("You do not have access to document manager module.");
            }
        }

        /// <summary>
        /// Access needs two things: the DocumentManager module in the module list, and then
        /// control-level permissions. Each permission flag is true only when a returned entry has
        /// that control id and Permission set.
        /// </summary>
        private async Task CheckDMModuleAccess()
        {
            if (_moduleList == null || !_moduleList.Any())
            {
                await GetModuleList();
            }
            _isDMAccess = _moduleList.Any(x => x.ModuleName == "DocumentManager");
            if (_isDMAccess)
            {
                // Uses the base class's current cancellation token, which GetModuleList may just
                // have replaced.
                var documentManagerPermission = await ServiceLocator.Current.GetInstance<IDataService>().SSSharedAPI.GetControlPermissionsByName("DocumentManager", GetCurrentCancellationToken());
                if (documentManagerPermission != null && documentManagerPermission.Any())
                {
                    // ControlId is upper-cased before comparison, so the match does not depend on
                    // how the id's letter case is formatted.
                    _isFileViewAccess = documentManagerPermission.Any(x => x.ControlId.ToString().ToUpper() == "DD1E5321-67B5-4EE4-9EC6-3DA7782B87ED" && x.Permission);
                    _isFileDownloadAccess = documentManagerPermission.Any(x => x.ControlId.ToString().ToUpper() == "A95621F7-6815-44F4-843F-00A3C139262A" && x.Permission);
                }
            }
        }

        /// <summary>
        /// get list of module
        /// </summary>
        public async Task GetModuleList()
        {
            AddIsBusy();
            // Replaces the current cancellation token before fetching. Later calls in this class
            // pick up the new token through GetCurrentCancellationToken.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                // On cancellation, _moduleList keeps whatever value it had before.
                _moduleList = await VMService.ModuleService.GetModules();
            }
            catch (OperationCanceledException)
            {
                // Canceled
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// When the id is blank, no call is made and _ettId stays unchanged, which sends
        /// ViewDocumentManagerFileAsync on to the file-details fallback.
        /// </summary>
        private async Task GetLatestEttId()
        {
            AddIsBusy();
            var request = GetLatestEttIdRequest();
            try
            {
                if (request != null)
                {
                    _ettId = await VMService.DataService.DocumentManagerAPI.GetLatestEttId(request, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
                // Canceled
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Returns null for a blank id; GetLatestEttId treats null as a signal to skip the server
        /// call.
        /// </summary>
        public LatestEttIdRequest GetLatestEttIdRequest()
        {
            if (!string.IsNullOrWhiteSpace(_dmfId))
            {
                return new LatestEttIdRequest
                {
                    DmfId = _dmfId
                };
            }
            return null;
        }
        private void OpenFileByByteStream()
        {
            // Missing details, null bytes and zero-length bytes all produce the same error
            // message.
            if (_fileDetails == null || _fileDetails.File == null || _fileDetails.File.Length == 0)
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Cannot view the file.");
            }
            else
            {
                OpenFile();
            }
        }
        /// <summary>
        /// Saves the file's bytes under the DocumentManagerDownloads folder, passes the path to
        /// Process.Start and then logs the download. WriteAllBytes replaces any file already saved
        /// under the same name.
        /// </summary>
        private void OpenFile()
        {
            #region Shipsurev10 workflow to save and open file
            var localFolder = GetLocalFolder();
            localFolder += "/DocumentManagerDownloads";
            // Has no effect when the folder already exists.
            Directory.CreateDirectory(localFolder);
            // The name is stored name, underscore, version, then file type, with invalid
            // characters removed afterwards. For example, "Q1/Report", version 3 and ".pdf" give
            // "Q1Report_3.pdf".
            var newFileName = RemoveInvalidCharactersFromFileName(string.Format("{0}_{1}{2}", _fileDetails.Filename, _fileDetails.Version, _fileDetails.Filetype));
            var filePath = Path.Combine(localFolder, newFileName);
            File.WriteAllBytes(filePath, _fileDetails.File);
            Process.Start(filePath);
            LogFileDownload();
            #endregion
        }
        /// <summary>
        /// Logs the download without waiting for the reply.
        /// </summary>
        private void LogFileDownload()
        {
            var task = LogFileDownloadAsync();
        }

        /// <summary>
        /// The name the downloaded file is saved under, in place of the stored one.
        /// </summary>
        public void SetCustomFileName(string fileName)
        {
            // The name only reaches the queue request if nothing overwrites _fileName before the
            // download, such as GetDocManFileDetails or OpenDocumentViewer.
            _fileName = fileName;
        }

        /// <summary>
        /// Subscribed in CreateProgess, so the indicator is detached once it reports completion.
        /// </summary>
        private void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Log the file download, if required.
        /// </summary>
        protected async Task LogFileDownloadAsync()
        {

            AddIsBusy();
            var request = GetLogFileDownloadRequest();
            try
            {
                // Logging happens only in vessel view. A blank DmfId produces a null request,
                // which also skips it.
                if (request != null && IsVesselView)
                {
                    var result = await VMService.DataService.DocumentManagerAPI.LogFileDownload(request, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
                // Canceled
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Prefers the Windows Downloads directory. If that is missing, it uses a Documents
        /// subfolder under the local directory. If the local directory is empty, it keeps the
        /// Downloads path. Whichever path is chosen is created when absent.
        /// </summary>
        private string GetLocalFolder()
        {
            string localFolderName = Directories.GetWindowsDefaultDownloadsDirectory();
            if (!Directory.Exists(localFolderName))
            {
                var directoryLocal = Directories.GetLocalDirectory();
                if (!string.IsNullOrEmpty(directoryLocal))
                {
                    localFolderName = Path.Combine(directoryLocal, "Shipsure", "Documents");
                }
            }
            if (!Directory.Exists(localFolderName))
            {
                Directory.CreateDirectory(localFolderName);
            }
            return localFolderName;
        }

        /// <summary>
        /// Fetches details only for a non-blank id and returns null on cancellation. As a side
        /// effect, it copies the stored file name into _fileName.
        /// </summary>
        private async Task<DocManFileDetails> GetDocManFileDetails()
        {
            AddIsBusy();
            DocManFileDetails fileDetails = null;
            try
            {
                if (!string.IsNullOrWhiteSpace(_dmfId))
                {
                    fileDetails = await VMService.DataService.VesselServiceCoreAPI.GetDocManFileDetails(_dmfId, GetCurrentCancellationToken());
                    if (fileDetails != null)
                    {
                        _fileName = fileDetails.Filename;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Canceled
            }
            finally
            {
                RemoveIsBusy();
            }
            return fileDetails;
        }

        /// <summary>
        /// Unlike the other fetches, this one does not raise busy state, and it returns null when
        /// cancelled.
        /// </summary>
        private async Task<DocumentManagerFileCommentRequest> GetLastPublishedFileVersionDetailsAsync()
        {
            DocumentManagerFileCommentRequest response = null;
            try
            {
                response = await VMService.DataService.DocumentManagerAPI.GetLastPublishedFileVersionDetails(_dmfId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // Canceled
            }
            return response;
        }
        /// <summary>
        /// Same pattern as the published-version lookup, but for the current version.
        /// </summary>
        private async Task<DocumentManagerFileCommentRequest> GetCurrentFileDetailsAsync()
        {
            DocumentManagerFileCommentRequest response = null;
            try
            {
                response = await VMService.DataService.DocumentManagerAPI.GetCurrentFileVersion(_dmfId, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                // Canceled
            }
            return response;
        }
        /// <summary>
        /// The returned path must name an existing file before Process.Start is used. A blank or
        /// missing path shows an error instead.
        /// </summary>
        public async Task DownloadDocument()
        {
            AddIsBusy();
            try
            {
            var documentPath = await DownloadDocumentAsync();
            if (string.IsNullOrWhiteSpace(documentPath) || !File.Exists(documentPath))
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Document does not exist.");
            }
            else if (!string.IsNullOrWhiteSpace(documentPath) && File.Exists(documentPath))
            {
                Process.Start(documentPath);
                LogFileDownload();
            }
            }
            finally
            {
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Replaces the cancellation token and creates the progress indicator before downloading.
        /// The indicator is always cleaned up at the end, and the method returns null when there is
        /// no EttId or the download is cancelled.
        /// </summary>
        protected async Task<string> DownloadDocumentAsync()
        {
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            var request = GetDownloadDocumentRequest();
            var queueRequest = CreateCustomQueueRequest();
            string documentPath = null;
            CreateProgess();
            try
            {
                if (request != null && !string.IsNullOrWhiteSpace(request.EttId))
                {
                    string fileType = !string.IsNullOrWhiteSpace(_selectedFileType) ? _selectedFileType : _documentFileCommentRequest?.FileType;
                    // Both sides are lower-cased, so ".PDF" counts as PDF. A controlled-folder
                    // file of type ".docx" goes through DownloadDocumentAsPDF, while a PDF, or any
                    // file outside a controlled folder, uses the plain download.
                    if (_isControlledFolder && !string.IsNullOrWhiteSpace(fileType) && fileType.ToLower() != EnumsHelper.GetKeyValue<DocumentFileType>(DocumentFileType.PDF).ToLower())
                    {
                        documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocumentAsPDF(request, queueRequest, token);
                    }
                    else
                    {
                        documentPath = await VMService.DataService.SolmeLixDocumentServiceAPI.DownloadDocument(request, queueRequest, token);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Canceled
            }
            finally
            {
                CleanupProgess();
                RemoveIsBusy();
            }
            return documentPath;
        }
        /// <summary>
        /// Creates at most one indicator and subscribes the completion handler once, keeping it
        /// paired with the single unsubscribe in CleanupProgess.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }
        #endregion

        #region Call DocumentManager Viewer
        /// <summary>
        /// Routes the prepared request by file type. Listed types are downloaded when the user has
        /// download permission. With view permission, PDF, image, Word and text files open their
        /// viewer screens, and ".url" files with a DatId open their web address. Any other
        /// combination does nothing.
        /// </summary>
        public async Task OpenDocumentViewer()
        {
            if (_documentFileCommentRequest != null)
            {
                if (!string.IsNullOrWhiteSpace(_documentFileCommentRequest.FileType))
                {
                    // Lower-cases the type before the comparisons below, so a type reported as
                    // ".PDF" is compared as ".pdf".
                    _documentFileCommentRequest.FileType = _documentFileCommentRequest.FileType.ToLower();
                }
                // The parameter is built up front but only used by the viewer navigations. Its
                // callback logs the download when the viewer reports the file as viewed or
                // downloaded.
                var param = new DocumentManagerParameter
                {
                    EttId = _documentFileCommentRequest.EttId,
                    DmcId = _documentFileCommentRequest.DmcId,
                    FileName = GetFileNameWithoutExtension(_documentFileCommentRequest.FolderFileName),
                    FileVersionNumber = _documentFileCommentRequest.VersionNumber,
                    FileType = _documentFileCommentRequest.FileType,
                    DMFId = _documentFileCommentRequest.DmfId,
                    FileAttributeDetails = _documentFileCommentRequest.FileAttributeDetails,
                    OnFileViewedDownloaded = OnFileViewLogFileDownloadAsync,
                    IsControlledFolder = _isControlledFolder
                };
                _dmcId = _documentFileCommentRequest.DmcId;

                // Refreshes the access flags only when the module list is missing. Flags set by an
                // earlier check are reused otherwise.
                if (_moduleList == null || !_moduleList.Any())
                {
                    await CheckDMModuleAccess();
                }
                try
                {
                    // Download permission can come from either the module security key or the flag
                    // loaded by CheckDMModuleAccess. The file types listed here have no viewer
                    // branch below.
                    if ((VMService.ModuleService.GetSecurityKey("DocumentManager", "A95621F7-6815-44F4-843F-00A3C139262A").Permission || _isFileDownloadAccess)
                        && (_documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.POWER_POINT_2007)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.DOCUMENT_GIF)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.MP3)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.TAR)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.MSTOPDF)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.GIF)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.AVI)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.EXCEL_2007)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.DOCUMENT_XLS)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.POWER_POINT)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.EXCEL)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.BACKWARD_SLASH_PPS)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.EXE)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.OGG)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.XLSB)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.WAV)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.X_COMMA_XLS)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.ZIP)
                        || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocFileType.PREPARER_SKETCHES)))
                    {
                        // DownloadDocument builds its requests from these fields, so the request's
                        // EttId and the name without its extension are copied in first.
                        _ettId = _documentFileCommentRequest.EttId;
                        _fileName = GetFileNameWithoutExtension(_documentFileCommentRequest.FolderFileName);
                        await DownloadDocument();
                    }
                    else if (VMService.ModuleService.GetSecurityKey("DocumentManager", "DD1E5321-67B5-4EE4-9EC6-3DA7782B87ED").Permission || _isFileViewAccess)
                    {
                        if (_documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.PDF))
                        {
                            // PDFs that carry file attribute details open in the bookmark dialog
                            // in view mode; other PDFs open in the processing view.
                            if (param != null && param.FileAttributeDetails != null)
                            {
                                param.IsViewMode = true;
                                VMService.ModuleNavigationService.DocumentManager.NavigateToBookmarkPdfDocumentDialog(NavigationContext, param);
                            }
                            else
                            {
                                VMService.ModuleNavigationService.DocumentManager.NavigateToPdfDocumentProcessingView(NavigationContext, param);
                            }
                        }
                        else if (_documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.JPEG)
                                || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.DOCUMENT_PNG)
                                || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.JPG))
                        {
                            VMService.ModuleNavigationService.DocumentManager.NavigateToImageDocumentProcessingView(NavigationContext, param);
                        }
                        else if (_documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.DOC)
                                || _documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.WORD_2007))
                        {
                            VMService.ModuleNavigationService.DocumentManager.NavigateToWordDocumentViewerView(NavigationContext, param);
                        }
                        else if (_documentFileCommentRequest.FileType == EnumsHelper.GetKeyValue(DocumentFileType.TEXT))
                        {
                            VMService.ModuleNavigationService.DocumentManager.NavigateToTextDocumentViewerView(NavigationContext, param);
                        }
                        else if (_documentFileCommentRequest.FileType == ".url" && !string.IsNullOrWhiteSpace(_documentFileCommentRequest.DatId))
                        {
                            await GetUrlFromDatIdAsync();
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Callback handed to the viewer. It starts the log call without awaiting it, and only when
        /// the flag is true.
        /// </summary>
        private void OnFileViewLogFileDownloadAsync(bool viewedOrDownloaded)
        {
            if (viewedOrDownloaded)
            {
                var t = LogFileDownloadAsync();
            }
        }
        /// <summary>
        /// Logs the download before opening the link. When no address comes back, nothing is logged
        /// or opened.
        /// </summary>
        private async Task GetUrlFromDatIdAsync()
        {
            AddIsBusy();
            string webAddress = string.Empty;
            try
            {
                webAddress = await VMService.DataService.DocumentManagerCoreAPI.GetWebAddressByDatId(_documentFileCommentRequest.DatId, GetCurrentCancellationToken());
            }
            catch (Exception ex)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            if (!string.IsNullOrWhiteSpace(webAddress))
            {
                await LogFileDownloadAsync();
                OpenLink(webAddress);
            }
        }
        /// <summary>
        /// Does not wait for the background start to finish.
        /// </summary>
        private void OpenLink(string webAddress)
        {
            if (!string.IsNullOrWhiteSpace(webAddress))
            {
                this.StartProcessInBackground(webAddress);
            }
        }
        /// <summary>
        /// Runs Process.Start on a task-pool thread and returns null when it throws Win32Exception.
        /// </summary>
        private Task<Process> StartProcessInBackground(string weblink)
        {
            return Task.Factory.StartNew(() =>
            {
                Process hProc = null;
                try
                {
                    hProc = Process.Start(weblink);
                }
                catch (System.ComponentModel.Win32Exception)
                {
                }
                return hProc;
            });
        }
        #endregion

        /// <summary>
        /// Strips the extension only when it matches a DocumentFileType key value, compared
        /// case-insensitively. If ".pdf" is one of those keys, "Plan.v2.PDF" becomes "Plan.v2",
        /// while "Plan.v2" stays unchanged because ".v2" is not a key.
        /// </summary>
        private string GetFileNameWithoutExtension(string fileName)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                var documentTypes = EnumsHelper.GetValues<DocumentFileType>().ToList();
                var types = new List<string>();

                foreach (DocumentFileType enu in documentTypes)
                {
                    types.Add(EnumsHelper.GetKeyValue(enu));
                }

                // The extension is taken from the last dot, including the dot itself, which is the
                // form it is compared against the key values in.
                var fileExtension = fileName.Contains(".") ? fileName.Substring(fileName.LastIndexOf('.')) : string.Empty;
                if (!string.IsNullOrWhiteSpace(fileExtension) && types.Any(ext => ext.Equals(fileExtension, StringComparison.OrdinalIgnoreCase)))
                {
                    return fileName.Substring(0, fileName.LastIndexOf('.'));
                }
            }
            return fileName;
        }
        #region protected virtual Methods
        /// <summary>
        /// Creates the log file download request.
        /// </summary>
        /// <returns></returns>
        protected virtual LogFileDownloadRequest GetLogFileDownloadRequest()
        {
            if (!string.IsNullOrWhiteSpace(DmfId))
            {
                return new LogFileDownloadRequest
                {
                    DmfId = _dmfId,
                    DmcId = _dmcId,
                    VesselId = IsVesselView ? VMService.ModuleService.VesselDetails.VesselId : null
                };
            }
            return null;
        }
        /// <summary>
        /// Creates the document download request.
        /// </summary>
        protected virtual DownloadDocumentRequest GetDownloadDocumentRequest()
        {
            if (!string.IsNullOrWhiteSpace(_ettId))
            {
                return new DownloadDocumentRequest
                {
                    EttId = _ettId,
                    EtxId = "GLAS00000226"
                };
            }
            return null;
        }
        /// <summary>
        /// Creates the custom queue request.
        /// </summary>
        /// <returns></returns>
        protected virtual CustomQueueRequest CreateCustomQueueRequest()
        {
            var queueRequest = new CustomQueueRequest()
            {
                ShortFileName = GetFileNameWithoutExtension(RemoveInvalidCharactersFromFileName(_fileName))
            };
            return queueRequest;
        }
        private string RemoveInvalidCharactersFromFileName(string fileName)
        {
            if (!string.IsNullOrWhiteSpace(fileName))
            {
                var invalidChars = Path.GetInvalidFileNameChars();
                // Splitting on the invalid characters and joining with no separator drops each
                // one; for example, "a:b?c" becomes "abc".
                fileName = string.Join("", fileName.Split(invalidChars));
            }
            return fileName;
        }
        #endregion
        /// <summary>
        /// Drops the cached details, request and module list so the next open fetches them again,
        /// then detaches the progress indicator.
        /// </summary>
        public override void Cleanup()
        {
            if (_fileDetails != null)
            {
                _fileDetails = null;
            }
            if (_documentFileCommentRequest != null)
            {
                _documentFileCommentRequest = null;
            }
            if (_moduleList != null)
            {
                _moduleList = null;
            }
            CleanupProgess();
            base.Cleanup();
        }
        private void CleanupProgess()
        {
            // Runs synchronously on the UI dispatcher, so the event detach and the Progress change
            // notification happen on the UI thread even when called from an async continuation.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                if (Progress != null)
                {
                    Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                    Progress = null;
                }
            });
        }

        /// <summary>
        /// Setting a non-blank value lets ViewDocumentManagerFileAsync skip the latest-EttId
        /// lookup.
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

        /// <summary>
        /// Uses the same field as SetCustomFileName, but this setter also raises a change
        /// notification.
        /// </summary>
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
        /// Setting this to true before a download makes non-PDF files come down as PDF.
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
