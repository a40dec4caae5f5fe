/*
 * Runs an application updater window: the constructor starts a background worker, which either
 * applies a critical fix or runs the full update pipeline in Start. That pipeline first closes the
 * installed main application, waiting, then killing it and any browser subprocess that still locks
 * its executable. It then asks the server for newer versions and, for each one in turn, downloads
 * the files with SHA-1 verification and retries, unzips and decompresses them, backs up the
 * install, copies the update over it and restores from the backup if that copy fails. The worker
 * reaches the UI only through ReportProgress string tokens, which Worker_ReportProgress decodes on
 * the UI thread. Flags such as _isUpdateFailed, _currentVersion, numberOfAvailableUpdates and step
 * are written by the worker and read by the completion and closing handlers, which pick the final
 * message, clean up and relaunch the application.
 */
#region Using directives

using Ionic.Zip;
using Microsoft.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using EvraTo.Contracts.Custom.OfficeClientUpdater;
using EvraTo.Framework.AppUpdater.Datasevices.CoreApiServices;
using EvraTo.Framework.AppUpdater.Helpers;
using EvraTo.Framework.AppUpdater.Model;
using ProgressBar = System.Windows.Controls.ProgressBar;

#endregion

namespace EvraTo.Framework.AppUpdater
{
    /// <summary>
    /// Main window of updater application
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Set by UpdateFailed and by the backup or copy failure branches in Start; read on
        /// completion to pick the result message and on closing to decide whether the log is
        /// opened.
        /// </summary>
        private bool _isUpdateFailed = false;
        /// <summary>
        /// Holds the result of CriticalFixUpdater.StartCriticalFix, which runs in both the
        /// critical-fix mode and at the end of a normal update; only the critical-fix completion
        /// message reads it.
        /// </summary>
        private bool _isCriticalFixApplied = false;
        /// <summary>
        /// Refreshed by every GetCurrentVersion call from the existence of the main executable; it
        /// gates the whole update in Start and the relaunch in ClosingOn.
        /// </summary>
        private bool _shipsureFileFound = false;
        /// <summary>
        /// Set when the main application cannot be killed or its executable stays locked; the
        /// completion handler then asks the user to close the application instead of reporting a
        /// plain failure.
        /// </summary>
        private bool _iskillShipsureInstanceFailed = false;
        /// <summary>
        /// Created once in the constructor and started once; every ReportProgress call on it is the
        /// only path from the worker thread to the window's controls.
        /// </summary>
        private readonly BackgroundWorker worker;
        private bool _isBusy;
        /// <summary>
        /// ProductVersion of the installed executable; Start advances it after each applied
        /// version, and a later GetCurrentVersion call re-reads it from the file.
        /// </summary>
        private string _currentVersion = null;
        /// <summary>
        /// Version of the last entry in the server's update list; Start compares it with
        /// _currentVersion to decide whether the server-side error log can be deleted.
        /// </summary>
        private string _updateToVersion = null;
        /// <summary>
        /// Collects every non-blank progress message in order, as long as no cancellation is
        /// pending; see UpdateProgress.
        /// </summary>
        private StringBuilder message = null;
        /// <summary>
        /// Replaced by the server's update list in Start and rendered by GetWhatsNewData on the UI
        /// thread when the "Update whats new." token arrives.
        /// </summary>
        private List<UpdateDetails> _versionDetails = null;
        private LogMonitoring logger = null;
        public bool CloseOnCompletion = false;
        /// <summary>
        /// Built once by GetUserDetails; Start stamps VersionId per version, and ErrorMessage grows
        /// with each UpdateFailed call except where Start assigns it outright before sending it
        /// with CreateErrorLog.
        /// </summary>
        private Contracts.Custom.OfficeClientUpdater.ErrorLogDetail ErrorLogDetail = null;
        /// <summary>
        /// Stays null until CheckAvailableUpdates gets a non-empty list; Start treats null and 0
        /// alike as no updates.
        /// </summary>
        private int? numberOfAvailableUpdates = null;
        /// <summary>
        /// Percentage added to the progress bar per "Update Progressbar" tick, computed once by
        /// CalculateStep.
        /// </summary>
        private int step = 0;
        /// <summary>
        /// Sum of FileCount across all versions to apply, used by CalculateStep to size each
        /// progress tick.
        /// </summary>
        private int totalFileCount = 0;

        /// <summary>
        /// Maximum download attempts per file, fetched from the server before downloading starts.
        /// </summary>
        private int noOfRetries = 0;
        /// <summary>
        /// Attempt counter for the file being downloaded; Start resets it to 0 before each file,
        /// and DownloadFile increments it on every attempt, including recursive retries.
        /// </summary>
        private int retryCount = 0;
        /// <summary>
        /// True when another updater process is running; this run then skips the update, and
        /// ClosingOn skips all cleanup and the relaunch.
        /// </summary>
        private bool _alreadyrunning = false;

        /// <summary>
        /// Outcome of WaitForApplicationFilesWritable: Locked leads to killing orphaned browser
        /// subprocesses and one more wait, while PermissionDenied fails at once without setting
        /// _iskillShipsureInstanceFailed.
        /// </summary>
        private enum FileWritability
        {
             
            Writable,

            Locked,

            PermissionDenied
        }

        /// <summary>
        /// Assigned in the constructor before RunWorkerAsync, so every server call made from the
        /// worker sees it set.
        /// </summary>
        private IOfficeUpdaterServiceCoreAPI officeUpdaterServiceCoreAPI = null;
        /// <summary>
        /// Filled by EnsureShipsureNotRunning or RunCriticalFix on failure and shown by the
        /// completion handler in critical-fix mode in place of the generic failure text.
        /// </summary>
        private string _criticalFixFailureMessage;

        // How long to wait for ShipSure to exit after it has been killed, and for its
        // main executable to become writable.
        private const int ShipsureKillWaitMs = 15000;

        /// <summary>
        /// Builds the window, wires the worker handlers and then starts the worker last, so all
        /// handlers and the service client exist before Worker_DoWork runs.
        /// </summary>
        public MainWindow()
        {

            InitializeComponent();
            // The window icon and the title image each get their own BitmapFrame, decoded from a
            // separately opened resource stream.
            Icon = BitmapFrame.Create(Application.GetResourceStream(new Uri(Constants.Icon, UriKind.RelativeOrAbsolute)).Stream);
            ShipsureTitleIcon.Source = BitmapFrame.Create(Application.GetResourceStream(new Uri(Constants.Icon, UriKind.RelativeOrAbsolute)).Stream);
            Closing += new System.ComponentModel.CancelEventHandler(this.ClosingOn);
            message = new StringBuilder();
            logger = new LogMonitoring("UpdaterLog");
            _versionDetails = new List<UpdateDetails>();
            // Resolves the user name and an IPv4 address synchronously through DNS while the
            // window is being constructed.
            ErrorLogDetail = GetUserDetails();
            worker = new BackgroundWorker();
            worker.DoWork += new DoWorkEventHandler(this.Worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Worker_RunWorkerCompleted);
            worker.ProgressChanged += new ProgressChangedEventHandler(this.Worker_ReportProgress);
            // ReportProgress throws InvalidOperationException unless WorkerReportsProgress is
            // true, and CancelAsync throws unless WorkerSupportsCancellation is true; both are
            // used throughout.
            worker.WorkerReportsProgress = true;
            worker.WorkerSupportsCancellation = true;
            // Runs on the UI thread, so it may write TextBlockCurrentVersion; later calls pass
            // false because they run on the worker thread or need no display change.
            GetCurrentVersion(true);
            SetVisibility();
            officeUpdaterServiceCoreAPI = new OfficeUpdaterServiceCoreAPI(logger);
            // Worker_DoWork chooses between the critical-fix path and the full update from
            // UserDetails.IsCriticalFix.
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// Shows the blurred overlay behind pop-up message windows; the setter stores the value and
        /// branches on it in one expression.
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                // Assignment inside the condition: _isBusy takes the new value and the branch
                // tests that same value.
                if (_isBusy = value)
                {
                    BorderBlurBackgroundUpdater.Visibility = Visibility.Visible;
                }
                else
                {
                    BorderBlurBackgroundUpdater.Visibility = Visibility.Hidden;
                }
            }
        }

        /// <summary>
        /// Full update pipeline, run on the worker thread; each failure is reported through
        /// UpdateFailed or a break out of the version loop, and any exception escaping the steps is
        /// caught at the end so the worker completes normally.
        /// </summary>
        private void Start()
        {
            if (!_shipsureFileFound)
            {
                // The "Application file not found" token makes the UI thread call CancelAsync; the
                // checks below still run, but the false flag blocks the update.
                UpdateProgress("Application file not found", "Application file not found");
            }
            // Runs before the login check, so _alreadyrunning is known to the completion handler
            // even when no token is present.
            CheckIfAlreadyRunning();
            // Without a login token nothing is done here; the completion handler then shows the
            // direct-login message.
            if (UserDetails._token != null)
            {
                if (_shipsureFileFound && !_alreadyrunning)
                {
                    // Blocks on the server call through Result; the value limits the attempts
                    // DownloadFile makes per file.
                    GetNoOfRetries();

                    // Critical: make sure ShipSure is fully closed (and that nothing left behind is still
                    // holding its files) BEFORE any of its files are overwritten - see
                    // EnsureShipsureNotRunning() and KillOrphanedBrowserSubprocesses().
                    if (!EnsureShipsureNotRunning())
                    {
                        // UpdateFailed sets _isUpdateFailed; the completion handler reports the
                        // close-the-application message only if _iskillShipsureInstanceFailed was
                        // set along the way, otherwise a plain failure.
                        UpdateFailed(null, "Problem in updating application.");
                        return;
                    }

                    // One decompressor instance serves every version in the loop.
                    FileCompressionHelper fileCompressor = new FileCompressionHelper();
                    try
                    {
                        string userDirectory = Constants.UserDirectory;
                        CreateLog("Check and create required folder");
                        CheckAndCreateRequiredFolder();
                        UpdateProgress(null, "Checking for updates.");
                        // Also sets numberOfAvailableUpdates and _updateToVersion, but only when
                        // the returned list is non-empty.
                        AvailableUpdateDetails availableUpdateDetails = CheckAvailableUpdates();
                        List<AvailableUpdateFileDetail> detailsOfAvailableUpdateFile = new List<AvailableUpdateFileDetail>();
                        bool isDownloadFailed = false;
                        // With no updates the critical fix is still applied against the installed
                        // version; if the server reports zero yet sends a non-empty list, this
                        // branch and the next one both run.
                        if (numberOfAvailableUpdates == null || numberOfAvailableUpdates == 0)
                        {
                            CriticalFixUpdater updater = new CriticalFixUpdater(_currentVersion);
                            _isCriticalFixApplied = updater.StartCriticalFix();
                            UpdateProgress(null, "No updates found.");
                        }
                        if (availableUpdateDetails != null && availableUpdateDetails.UpdateDetails != null && availableUpdateDetails.UpdateDetails.Any())
                        {
                            foreach (var item in availableUpdateDetails.UpdateDetails)
                            {
                                // A null FileCount counts as 0; e.g. versions with 3 and 4 files
                                // give 7, which CalculateStep turns into 100 / (7 + 5) = 8 percent
                                // per tick.
                                totalFileCount += item.FileCount.GetValueOrDefault();
                            }
                            // The token is handled later on the UI thread, where CalculateStep
                            // reads totalFileCount, so the sum has to be complete before this
                            // call.
                            UpdateProgress("Calculate steps", string.Format("{0} updates available.", numberOfAvailableUpdates));
                            if (_versionDetails != null)
                            {
                                // The old list is emptied and then replaced by the server's list;
                                // GetWhatsNewData reads the replacement.
                                _versionDetails.Clear();
                                _versionDetails = availableUpdateDetails.UpdateDetails;
                            }
                            // The UI thread rebuilds the release notes from _versionDetails when
                            // this token arrives.
                            UpdateProgress("Update whats new.", null);

                            // Versions are applied in the order the server returns them; any break
                            // leaves the later ones unapplied, with _currentVersion holding the
                            // last version that was installed.
                            foreach (var updateData in availableUpdateDetails.UpdateDetails)
                            {
                                // Tags any error log sent during this version with its id.
                                ErrorLogDetail.VersionId = updateData.UpdateVersionId;
                                UpdateProgress(null, string.Format("Downloading update version no - {0}", updateData.UpdateVersion));
                                //create folder w.r.to update ver no. inside user folder
                                string userUpdateDirectory = CombineWithinFolder(Constants.UserDirectory, updateData.UpdateVersion);
                                // CombineWithinFolder throws if the version string would resolve
                                // outside the base folder, for example "..\x"; the outer catch
                                // then reports the failure.
                                string updateAppDirectory = CombineWithinFolder(Constants.MasterUpdatesPath, updateData.UpdateVersion, "Update");
                                string backupAppDirectory = CombineWithinFolder(Constants.MasterUpdatesPath, updateData.UpdateVersion, "Backup");
                                // Creates the Update, Backup and per-user download folders for
                                // this version if they are missing.
                                if (!Directory.Exists(updateAppDirectory))
                                {
                                    Directory.CreateDirectory(updateAppDirectory);
                                }
                                if (!Directory.Exists(backupAppDirectory))
                                {
                                    Directory.CreateDirectory(backupAppDirectory);
                                }
                                if (!Directory.Exists(userUpdateDirectory))
                                {
                                    Directory.CreateDirectory(userUpdateDirectory);
                                }
                                // Blocks on the server; an exception raised through Result arrives
                                // wrapped in AggregateException, whose inner message UpdateFailed
                                // also records.
                                detailsOfAvailableUpdateFile = officeUpdaterServiceCoreAPI.GetAvailableUpdateFileDetails(updateData.UpdateVersionId).Result;

                                //verify checksum of already downloaded files 
                                foreach (var detailOfAvailableUpdateFile in detailsOfAvailableUpdateFile)
                                {
                                    // A file left over from an earlier run counts as downloaded
                                    // only if its SHA-1 still matches, so an interrupted run
                                    // resumes without downloading it again.
                                    string filePathToCheck = CombineWithinFolder(userUpdateDirectory, detailOfAvailableUpdateFile.FileName);
                                    if (File.Exists(filePathToCheck))
                                    {
                                        detailOfAvailableUpdateFile.IsDownloaded = VerifyChecksum(filePathToCheck, detailOfAvailableUpdateFile.CheckSumValue);
                                    }
                                    else
                                    {
                                        detailOfAvailableUpdateFile.IsDownloaded = false;
                                    }
                                }

                                // Every file advances the progress bar, including the ones skipped
                                // as already downloaded.
                                foreach (var detailOfAvailableUpdateFile in detailsOfAvailableUpdateFile)
                                {
                                    UpdateProgress("Update Progressbar", null);
                                    string filePath = CombineWithinFolder(userUpdateDirectory, detailOfAvailableUpdateFile.FileName);
                                    // IsFileExist comes from the server; a file it marks as
                                    // missing stops this version and all later ones.
                                    if (!detailOfAvailableUpdateFile.IsDownloaded)
                                    {
                                        if (detailOfAvailableUpdateFile.IsFileExist)
                                        {
                                            // Each file starts with the full retry budget;
                                            // DownloadFile counts up from here.
                                            retryCount = 0;
                                            // DownloadFile returns true on failure, so true here
                                            // means the download failed and has already been
                                            // reported.
                                            if (DownloadFile(filePath, updateData.UpdateVersionId, detailOfAvailableUpdateFile.FileId))
                                            {
                                                isDownloadFailed = true;
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            isDownloadFailed = true;
                                            UpdateFailed(null, string.Format("Update file not found for version number {0}.", updateData.UpdateVersion));
                                            break;
                                        }
                                    }
                                }
                                // Each "Update Time" token lowers the estimate on screen by one,
                                // stopping at zero.
                                UpdateProgress("Update Time", null);
                                if (!isDownloadFailed)
                                {
                                    // Takes the first file whose name contains ".zip" in any
                                    // letter case; if there is none, FirstOrDefault yields null,
                                    // the FileName access throws and the outer catch reports it.
                                    string zipFileID = detailsOfAvailableUpdateFile.Where(x => x.FileName.ToLower().Contains(".zip")).FirstOrDefault().FileName;
                                    string zipPath = CombineWithinFolder(userUpdateDirectory, zipFileID);
                                    // Extraction goes to MasterUpdatesPath/<version>/Zip, apart
                                    // from the per-user download folder.
                                    string unzipFolder = CombineWithinFolder(Constants.MasterUpdatesPath, updateData.UpdateVersion, "Zip");
                                    if (!Directory.Exists(unzipFolder))
                                    {
                                        // Same path as unzipFolder, built with Path.Combine
                                        // directly.
                                        Directory.CreateDirectory(Path.Combine(Constants.MasterUpdatesPath, updateData.UpdateVersion, "Zip"));
                                    }
                                    //unzip the folder
                                    Unzip(zipPath, unzipFolder);
                                    // The extracted archive is expected to hold an entry with the
                                    // same name as the downloaded archive; that inner file is what
                                    // gets decompressed into the Update folder.
                                    string filePath = CombineWithinFolder(unzipFolder, zipFileID);
                                    // A null or whitespace result means success; any other text is
                                    // treated as the error message.
                                    string validateResult = fileCompressor.Decompress(filePath, updateAppDirectory);
                                    if (string.IsNullOrWhiteSpace(validateResult))
                                    {
                                        UpdateProgress("Update Progressbar", null);
                                        UpdateProgress("Update Time", null);
                                        // Only files directly in the Update folder count; an
                                        // output holding nothing but subfolders is reported as
                                        // update file not found.
                                        if (Directory.EnumerateFiles(updateAppDirectory).Any())
                                        {
                                            UpdateProgress(null, "Application backup started");
                                            // The whole current install is copied into the Backup
                                            // folder before anything is overwritten, so a failed
                                            // copy can be undone.
                                            bool backupCompletedSuccessfully = CopyApplication(Constants.ParentApplicationPath, backupAppDirectory);
                                            if (backupCompletedSuccessfully)
                                            {
                                                UpdateProgress("Update Progressbar", null);
                                                UpdateProgress("Update Time", null);
                                                UpdateProgress(null, "Updating application");
                                                // Copies the decompressed update over the install;
                                                // CopyApplication leaves the updater subfolder for
                                                // CopyUpdaterFile below.
                                                bool applicationUpdateSuccessful = CopyApplication(updateAppDirectory, Constants.ParentApplicationPath);
                                                if (applicationUpdateSuccessful)
                                                {
                                                    // New updater for future updates
                                                    string updaterdestinationLocation = Path.Combine(Constants.ParentApplicationPath, Constants.UpdaterFolderName, Constants.UpdaterLatestVersionFolderName);
                                                    // Progress ticks and estimate updates keep the bar
                                                    // and timer moving between the copy steps.
                                                    UpdateProgress("Update Progressbar", null);
                                                    UpdateProgress("Update Time", null);
                                                    // Puts the new updater files in the latest-updater
                                                    // folder inside the install; its result is not
                                                    // checked.
                                                    CopyUpdaterFile(updateAppDirectory, updaterdestinationLocation);
                                                    // Advanced right away, so revert messages for later
                                                    // versions name this version.
                                                    _currentVersion = updateData.UpdateVersion;
                                                    UpdateProgress("Update Progressbar", string.Format("Application update to version {0}", updateData.UpdateVersion));
                                                    UpdateProgress("Update Time", null);

                                                    UpdateProgress("Update Progressbar", null);
                                                    UpdateProgress("Update Time", null);

                                                    // Downloaded files are deleted only after a
                                                    // successful install; on any failure they stay for
                                                    // checksum reuse on the next run.
                                                    if (Directory.Exists(userUpdateDirectory))
                                                    {
                                                        Directory.Delete(userUpdateDirectory, true);
                                                    }
                                                }
                                                else
                                                {
                                                    // The update copy failed part way, so the install is
                                                    // restored from the backup taken just before.
                                                    _isUpdateFailed = true;
                                                    string errorMessage = string.Format("Update failed of application version {0}", updateData.UpdateVersion);
                                                    // Overwrites any earlier text so the server log
                                                    // carries only this message.
                                                    ErrorLogDetail.ErrorMessage = errorMessage;
                                                    officeUpdaterServiceCoreAPI.CreateErrorLog(ErrorLogDetail);
                                                    UpdateProgress("Update Progressbar", errorMessage);
                                                    UpdateProgress("Update Time", null);
                                                    UpdateProgress(null, string.Format("Reverting application to {0}", _currentVersion));
                                                    // Copies the backup back over the install; if this
                                                    // also fails, the user is told to contact an
                                                    // administrator.
                                                    bool revertCompletedSuccessfully = CopyApplication(backupAppDirectory, Constants.ParentApplicationPath);
                                                    if (revertCompletedSuccessfully)
                                                    {
                                                        UpdateProgress("Update Progressbar", string.Format("Application reverted to version {0}", _currentVersion));
                                                        UpdateProgress("Update Time", null);
                                                    }
                                                    else
                                                    {
                                                        UpdateFailed(null, string.Format("Problem in reverting application version to {0}", _currentVersion));
                                                        UpdateProgress("Update Progressbar", "Please contact administrator.");
                                                        UpdateProgress("Update Time", null);
                                                    }
                                                    // Stops at the first failed version, whether or not
                                                    // the revert succeeded.
                                                    break;
                                                }
                                                // Reached only after a successful install, since the
                                                // failure branch breaks first; both working folders
                                                // for this version are removed.
                                                if (Directory.Exists(updateAppDirectory))
                                                {
                                                    Directory.Delete(updateAppDirectory, true);
                                                }
                                                if (Directory.Exists(backupAppDirectory))
                                                {
                                                    Directory.Delete(backupAppDirectory, true);
                                                }
                                            }
                                            else
                                            {
                                                // The backup failed before anything was overwritten,
                                                // so no revert is needed; the loop just stops.
                                                _isUpdateFailed = true;
                                                string errorMessage = string.Format("Backup failed of current application version {0}", _currentVersion);
                                                ErrorLogDetail.ErrorMessage = errorMessage;
                                                officeUpdaterServiceCoreAPI.CreateErrorLog(ErrorLogDetail);
                                                UpdateProgress("Update Progressbar", errorMessage);
                                                UpdateProgress("Update Time", null);
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            // Decompression reported success but left no files in
                                            // the Update folder.
                                            UpdateFailed(null, string.Format("Update file not found - {0} .", updateAppDirectory));
                                            break;
                                        }
                                    }
                                    else
                                    {
                                        // The decompressor's own message becomes the error text.
                                        UpdateFailed(null, validateResult);
                                        break;
                                    }
                                }
                                else
                                {
                                    // DownloadFile or the missing-file branch has already called
                                    // UpdateFailed.
                                    break;
                                }
                            }
                            // Re-reads the version from the executable itself, replacing the value
                            // set inside the loop.
                            GetCurrentVersion(false);

                            // The critical fix runs against whichever version is now installed,
                            // after a full or partial update.
                            CriticalFixUpdater updater = new CriticalFixUpdater(_currentVersion);
                            _isCriticalFixApplied = updater.StartCriticalFix();

                            // on success remove webapi error log
                            if (!isDownloadFailed && !_isUpdateFailed && _currentVersion == _updateToVersion)
                            {
                                // The server-side error log is removed only when no step failed
                                // and the installed version equals the target version.
                                officeUpdaterServiceCoreAPI.DeleteErrorLogForUser(ErrorLogDetail);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the steps above, including path checks from
                        // CombineWithinFolder, ends the update here.
                        UpdateFailed(ex, "Problem in updating application.");
                    }
                }
            }
        }

        /// <summary>
        /// Blocks on the server; if it returns 0, DownloadFile fails on its first attempt with the
        /// checksum message.
        /// </summary>
        private void GetNoOfRetries()
        {
            noOfRetries = officeUpdaterServiceCoreAPI.GetFileDownloadRetryCount().Result;
        }

        /// <summary>
        /// Builds the error-log identity: the logged-in user id if present, otherwise the Windows
        /// account name, plus an IPv4 address of this machine.
        /// </summary>
        private ErrorLogDetail GetUserDetails()
        {
            ErrorLogDetail errlogDetail = new ErrorLogDetail();
            errlogDetail.User = string.IsNullOrWhiteSpace(UserDetails.UserId)?WindowsIdentity.GetCurrent().Name:UserDetails.UserId;
            // Resolves the local host name, then resolves the returned host name again to get its
            // address list.
            var host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());
            var hostEntry = System.Net.Dns.GetHostEntry(host.HostName);
            // Each IPv4 address overwrites the previous one, so the last IPv4 entry in the list is
            // kept.
            foreach (var ip in hostEntry.AddressList)
            {
                if (ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    errlogDetail.IpAddress = ip.ToString();
                }
            }
            return errlogDetail;
        }

        /// <summary>
        /// Critical-fix mode shows only the critical-fix group; normal mode shows the updater
        /// border and content and leaves the blur overlay as it was.
        /// </summary>
        private void SetVisibility()
        {
            if (UserDetails.IsCriticalFix)
            {
                GroupBoxCriticalFix.Visibility = Visibility.Visible;
                BorderUpdater.Visibility = Visibility.Hidden;
                GroupBoxContentUpdater.Visibility = Visibility.Hidden;
                BorderBlurBackgroundUpdater.Visibility = Visibility.Hidden;
            }
            else
            {
                GroupBoxCriticalFix.Visibility = Visibility.Hidden;
                BorderUpdater.Visibility = Visibility.Visible;
                GroupBoxContentUpdater.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        ///  updates that the update or critical fix is failed
        /// </summary>
        public void UpdateFailed(Exception ex, string errorMessage)
        {
            // The UI text holds the message, "Error." and the exception message, inner message and
            // stack trace on separate lines, while ErrorMessage receives the same parts joined
            // with no separator.
            StringBuilder sb = new StringBuilder();
            
            if (!string.IsNullOrWhiteSpace(errorMessage))
            {
                sb.AppendLine(errorMessage);
                ErrorLogDetail.ErrorMessage += errorMessage;
            }
            
            sb.AppendLine("Error.");
            
            if (ex != null)
            {
                if (!string.IsNullOrWhiteSpace(ex.Message))
                {
                    sb.AppendLine(ex.Message);
                    ErrorLogDetail.ErrorMessage += ex.Message;
                }
                if (ex.InnerException!=null)
                {
                    sb.AppendLine(ex.InnerException.Message);
                    ErrorLogDetail.ErrorMessage += ex.InnerException.Message;
                }
                if (!string.IsNullOrWhiteSpace(ex.StackTrace))
                {
                    sb.AppendLine(ex.StackTrace);
                    ErrorLogDetail.ErrorMessage += ex.StackTrace;
                }
            }
            // Sets the failure flag before reporting; passing null as the status only logs the
            // text, and the error log is then sent to the server without checking the result.
            _isUpdateFailed = true;
            UpdateProgress(null, sb.ToString());
            officeUpdaterServiceCoreAPI.CreateErrorLog(ErrorLogDetail);
        }

        /// <summary>
        /// Returns true on failure and false on success; each checksum mismatch recurses with the
        /// retry counter one higher, so with noOfRetries 3 and a file that never matches, the
        /// fourth call fails with the checksum message.
        /// </summary>
        private bool DownloadFile(string filePath, string versionId, string fileId)
        {
            retryCount++;
            if (retryCount <= noOfRetries)
            {
                // Blocks on the server call for the file's bytes and its expected checksum.
                Contracts.Custom.OfficeClientUpdater.UpdateFileDetail updateFileDetail = officeUpdaterServiceCoreAPI.GetUpdateFileDetails(new DownloadRequest { FileId = fileId }).Result;
                // A missing byte array or an unsuccessful response fails at once, with no retry.
                if (updateFileDetail.FileStream != null && updateFileDetail.IsSuccess)
                {
                    // Save downloaded file
                    using (FileStream myFile = File.Create(filePath))
                    {
                        // File.Create truncates any earlier copy, so a retry replaces the previous
                        // bad download.
                        myFile.Write(updateFileDetail.FileStream, 0, updateFileDetail.FileStream.Length);
                    }
                    bool isValid = VerifyChecksum(filePath, updateFileDetail.CheckSumValue);
                    if (!isValid)
                    {
                        // Retries by recursion; the result of the deepest call is passed back up
                        // unchanged.
                        isValid = DownloadFile(filePath, versionId, fileId);
                        return isValid;
                    }
                    else
                    {
                        // isValid is true here, so this returns false, meaning success.
                        return !isValid;
                    }
                }
                else
                {
                    // Tags the error log with the version before UpdateFailed sends it.
                    ErrorLogDetail.VersionId = versionId;
                    string errMsg = string.Format("Update file not found - {0} .", updateFileDetail.FileId);
                    if (updateFileDetail != null)
                    {
                        errMsg = errMsg + Environment.NewLine + updateFileDetail.ErrorMessage;
                    }
                    UpdateFailed(null, errMsg);
                    return true;
                }
            }
            else
            {
                // Reached when retryCount passes noOfRetries, which only happens after repeated
                // checksum mismatches.
                string errMsg = "CheckSum verification for File " + fileId + " failed.";
                UpdateFailed(null, errMsg);
                return true;
            }
        }

        /// <summary>
        /// Computes the file's SHA-1 as uppercase hex, e.g. bytes 0x0A 0xFF become "0AFF", and
        /// compares it with the expected value.
        /// </summary>
        private bool VerifyChecksum(string filepath, string checksum)
        {
            StringBuilder o = null;
            using (FileStream fs = new FileStream(filepath, FileMode.Open))
                using (BufferedStream bs = new BufferedStream(fs))
                    using (SHA1Managed sha1 = new SHA1Managed())
                    {
                        byte[] hash = sha1.ComputeHash(bs);
                        // Two hex characters per byte, 40 for a 20-byte SHA-1 hash.
                        o = new StringBuilder(2 * hash.Length);
                        foreach (byte b in hash)
                        {
                            o.AppendFormat("{0:X2}", b);
                        }
                    }
            string actual = o.ToString();
            // string.Equals is ordinal and case-sensitive, so an expected value written in
            // lowercase hex does not match.
            return actual.Equals(checksum);
        }

        /// <summary>
        /// Gets the version of current Shipsure application.
        /// </summary>
        public void GetCurrentVersion(bool updateCurrentVersionOnUI)
        {
            // If the executable is missing, _currentVersion keeps its previous value and Start
            // refuses to update.
            _shipsureFileFound = File.Exists(Constants.ShipsureApplicationPath);
            if (_shipsureFileFound)
            {
                try
                {
                    FileVersionInfo fileversion = FileVersionInfo.GetVersionInfo(Constants.ShipsureApplicationPath);
                    // ProductVersion is a string from the file's version resource and is compared
                    // as text with the server's version strings.
                    _currentVersion = fileversion.ProductVersion;
                    if (updateCurrentVersionOnUI)
                    {
                        TextBlockCurrentVersion.Text = _currentVersion;
                    }
                }
                catch (Exception ex)
                {
                    // A failure to read the version resource is reported as an update failure.
                    UpdateFailed(ex, "Failed to get application current version.");
                }
            }
        }

        /// <summary>
        /// Detects a second updater by process name alone; more than one match is required because
        /// this process counts itself.
        /// </summary>
        private void CheckIfAlreadyRunning()
        {
            try
            {
                string processName = Path.GetFileNameWithoutExtension(Constants.UpdaterApplicationName);
                List<Process> processList = Process.GetProcessesByName(processName).ToList();
                if (processList != null && processList.Count > 1)
                {
                    // Sends an empty progress report, which the UI handler ignores.
                    UpdateProgress(null, null);
                    _alreadyrunning = true;
                }
            }
            catch (Exception ex)
            {
                // Passes no message, so only "Error." and the exception details are reported.
                UpdateFailed(ex, null);
            }
        }

        /// <summary>
        /// How long ShipSure is given to exit on its own before the update is forced through.
        /// </summary>
        private static int ShipsureGracefulExitMs
        {
            // Converts the configured seconds to milliseconds, e.g. 30 becomes 30000.
            get { return Constants.ShipsureExitWaitSeconds * 1000; }
        }

        /// <summary>
        /// Makes sure ShipSure of this installation is no longer running and its main executable
        /// can be written before the updater overwrites any files. ShipSure is first given time to
        /// exit on its own, then killed; if its executable is still locked afterwards, orphaned
        /// browser child processes of this installation are terminated and the check is repeated.
        /// </summary>
        /// <returns>false when ShipSure could not be closed and the update must not proceed</returns>
        private bool EnsureShipsureNotRunning()
        {
            // Wait for a voluntary exit first; only when ShipSure is found running is the user told
            // that the updater is waiting for it.
            bool shipsureFound = AnyShipsureRunningForThisInstall();
            // The first lookup only decides whether to show the waiting text; the wait below
            // checks again on its own.
            if (shipsureFound)
            {
                SetCriticalFixStatus("Checking system, please wait...");
                // Logs and records how long the updater will wait before forcing the application
                // closed.
                UpdateProgress(null, string.Format("Waiting up to {0}s for Shipsure to close.", Constants.ShipsureExitWaitSeconds));
            }
            // Returns true at once if the application is already gone; the status text rotates
            // only during this graceful wait.
            if (!WaitForShipsureExit(ShipsureGracefulExitMs, true))
            {
                CreateLog(string.Format("ShipSure still running after {0}ms; forcing termination.", ShipsureGracefulExitMs));
                SetCriticalFixStatus("Closing Shipsure...");
                // Kills every matching process of this install, each with its own wait of up to
                // ShipsureKillWaitMs.
                KillAllShipsureInstance();

                // A second wait of up to ShipsureKillWaitMs confirms the killed processes have
                // really disappeared.
                if (!WaitForShipsureExit(ShipsureKillWaitMs, false))
                {
                    // ShipSure is still there even after being killed; fail rather than copy
                    // files over a running installation.
                    CreateLog("ShipSure processes for this installation are still present after being killed.");
                    // These two fields drive the completion messages in normal and critical-fix
                    // mode.
                    _iskillShipsureInstanceFailed = true;
                    _criticalFixFailureMessage = "Failed to apply critical fixes. Please try again.";
                    return false;
                }
            }
            else
            {
                // Logs that no termination was needed before moving on to the file check.
                CreateLog("ShipSure is not running; no termination needed.");
            }

            // A child process can outlive ShipSure and still hold its files, so confirm the main
            // executable is writable before copying anything over it.
            SetCriticalFixStatus("Verifying application files...");
            // Proves the main executable can be opened exclusively; another process may still hold
            // it even after the application itself has exited.
            FileWritability fileWritability = WaitForApplicationFilesWritable(ShipsureKillWaitMs);

            // ShipSure itself is gone at this point, so anything still holding the file is treated
            // as an orphaned child process.
            if (fileWritability == FileWritability.Locked)
            {
                CreateLog("Application files still locked; checking for orphaned browser child processes.");
                // The lock is checked once more only if at least one browser subprocess was
                // actually killed.
                if (KillOrphanedBrowserSubprocesses())
                {
                    fileWritability = WaitForApplicationFilesWritable(ShipsureKillWaitMs);
                }
            }

            // Still locked after that: fails with the same message as a failed kill.
            if (fileWritability == FileWritability.Locked)
            {
                _iskillShipsureInstanceFailed = true;
                _criticalFixFailureMessage = "Failed to apply critical fixes. Please try again.";
                return false;
            }
            // Returns false without changing the flags, so the caller's generic failure text is
            // used.
            if (fileWritability == FileWritability.PermissionDenied)
            {
                return false;
            }

            // Clears a flag KillAllShipsureInstance may have set for a process that was slow to
            // exit but is gone by now.
            _iskillShipsureInstanceFailed = false;
            return true;
        }

        /// <summary>
        /// Shows a status line on the critical fix busy screen. The text is passed to the UI thread
        /// through the progress channel of the background worker.
        /// </summary>
        private void SetCriticalFixStatus(string statusText)
        {
            // Only the Critical Fix busy screen has a status area to write to.
            if (!UserDetails.IsCriticalFix)
            {
                // Normal mode has no status area, so no progress report is sent.
                return;
            }
            try
            {
                // The prefix lets Worker_ReportProgress tell status text apart from the other
                // tokens; it strips the prefix before display.
                worker.ReportProgress(0, "CriticalFixStatus:" + statusText);
            }
            catch
            {
                // Status text is cosmetic; the update must go on without it.
            }
        }

        /// <summary>
        /// Waits until no ShipSure for this installation is running, up to a timeout. When asked to,
        /// the status text changes every four seconds, and once the wait passes ShipsureKillWaitMs
        /// it also shows the elapsed seconds.
        /// </summary>
        /// <returns>true once ShipSure is gone, false if the timeout is hit first</returns>
        private bool WaitForShipsureExit(int timeoutMs, bool rotateStatus)
        {
            // Polls every 250 ms and counts elapsed time by adding the sleep length, so the time
            // spent enumerating processes is not counted.
            int lastSlot = -1;
            int elapsedMs = 0;
            while (AnyShipsureRunningForThisInstall())
            {
                // Timeout is checked before sleeping; with 15000 ms it returns false after 60
                // sleeps if the application is still running.
                if (elapsedMs >= timeoutMs)
                {
                    return false;
                }
                if (rotateStatus)
                {
                    // A new status line every 4000 ms; e.g. at 8250 ms the slot is 2, and with
                    // three messages slot 3 wraps back to the first.
                    int slot = elapsedMs / 4000;
                    if (slot != lastSlot)
                    {
                        lastSlot = slot;
                        string statusText = Constants.CriticalFixWaitMessages[slot % Constants.CriticalFixWaitMessages.Length];
                        // The seconds suffix, e.g. "(16s)", appears only once the wait has passed
                        // ShipsureKillWaitMs, and it changes only with each new slot.
                        if (elapsedMs >= ShipsureKillWaitMs)
                        {
                            statusText = string.Format("{0} ({1}s)", statusText, elapsedMs / 1000);
                        }
                        SetCriticalFixStatus(statusText);
                    }
                }
                System.Threading.Thread.Sleep(250);
                elapsedMs += 250;
            }
            return true;
        }

        /// <summary>
        /// Checks whether a ShipSure belonging to THIS installation is running. The full image path
        /// is compared with the installed executable, so a ShipSure running from another folder is
        /// not mistaken for this installation.
        /// </summary>
        private bool AnyShipsureRunningForThisInstall()
        {
            // The list is used only for its count; the finally block disposes every Process before
            // returning.
            List<Process> processes = GetShipsureProcessesForThisInstall();
            try
            {
                // Counts only processes whose image path matches the installed executable.
                return processes.Count > 0;
            }
            finally
            {
                foreach (Process process in processes)
                {
                    try
                    {
                        // Disposal errors are ignored so one bad handle does not stop the rest.
                        process.Dispose();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Returns the ShipSure processes that belong to this installation. The caller owns the
        /// processes returned here and must dispose them.
        /// </summary>
        private List<Process> GetShipsureProcessesForThisInstall()
        {
            // Keeps processes whose image path equals the installed executable path, ignoring
            // case; every rejected Process is disposed here.
            List<Process> shipsureProcesses = new List<Process>();
            string installedShipsurePath = Constants.ShipsureApplicationPath;
            // The process name is the executable name without its extension, which is how
            // GetProcessesByName matches.
            string shipsureProcessName = Path.GetFileNameWithoutExtension(installedShipsurePath);
            foreach (Process process in Process.GetProcessesByName(shipsureProcessName))
            {
                bool belongsToThisInstallation = false;
                try
                {
                    // Reading MainModule can throw, e.g. for a process the updater may not inspect
                    // or of another bitness; such a process counts as not belonging to this
                    // install.
                    belongsToThisInstallation = string.Equals(process.MainModule.FileName, installedShipsurePath, StringComparison.OrdinalIgnoreCase);
                }
                catch (Exception)
                {
                    // Without access to its image path the process is not treated as this installation's.
                }
                if (belongsToThisInstallation)
                {
                    shipsureProcesses.Add(process);
                }
                else
                {
                    try
                    {
                        // Rejected processes are disposed at once, since the caller never sees
                        // them.
                        process.Dispose();
                    }
                    catch
                    {
                    }
                }
            }
            // The caller owns the returned Process objects.
            return shipsureProcesses;
        }

        /// <summary>
        /// Terminates every ShipSure process that belongs to this installation and logs the outcome.
        /// </summary>
        private void KillAllShipsureInstance()
        {
            // Enumerates the processes again, so only ones still running at this point are
            // targeted.
            foreach (Process process in GetShipsureProcessesForThisInstall())
            {
                try
                {
                    // The id is read before Kill so it can still be logged after the process is
                    // gone.
                    int processId = process.Id;
                    process.Kill();
                    // Waits up to ShipsureKillWaitMs per process, so several stuck processes
                    // lengthen the total wait.
                    if (process.WaitForExit(ShipsureKillWaitMs))
                    {
                        CreateLog(string.Format("ShipSure (pid {0}) terminated.", processId));
                    }
                    else
                    {
                        CreateLog(string.Format("ShipSure (pid {0}) did not exit within {1}ms of being killed.", processId, ShipsureKillWaitMs));
                        // Marks the kill as failed; EnsureShipsureNotRunning clears this again if
                        // its later checks all pass.
                        _iskillShipsureInstanceFailed = true;
                    }
                }
                catch (InvalidOperationException)
                {
                    // When proceeding to kill the process it exited itself.
                    CreateLog("A ShipSure process exited on its own before it could be terminated.");
                }
                catch (Exception ex)
                {
                    // Any other error, such as access denied, also goes through UpdateFailed,
                    // which sets _isUpdateFailed even if the process disappears later.
                    _iskillShipsureInstanceFailed = true;
                    UpdateFailed(ex, "Problem in updating application.");
                }
                finally
                {
                    try
                    {
                        // Every process from the list is disposed, whatever happened to it.
                        process.Dispose();
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Terminates CefSharp.BrowserSubprocess.exe processes whose image lives inside this
        /// installation; such processes can still hold ShipSure's files after ShipSure has exited.
        /// Processes running from other folders are left alone.
        /// </summary>
        /// <returns>true when at least one orphaned process was terminated</returns>
        private bool KillOrphanedBrowserSubprocesses()
        {
            // Kills browser subprocesses whose image lies under the install folder; those
            // elsewhere are logged and left running.
            bool found = false;
            string installDirectory = Constants.ParentApplicationPath;
            // GetProcessesByName needs the name without ".exe", hence the extension is stripped.
            foreach (Process process in Process.GetProcessesByName(Path.GetFileNameWithoutExtension("CefSharp.BrowserSubprocess.exe")))
            {
                try
                {
                    int processId = process.Id;
                    // MainModule may throw; the catch below logs the error and moves on to the
                    // next process.
                    string imagePath = process.MainModule.FileName;
                    bool isOwnedByThisInstallation = IsInsideFolder(imagePath, installDirectory);
                    CreateLog(string.Format("Candidate {0} pid {1} at '{2}' - {3}", "CefSharp.BrowserSubprocess.exe", processId, imagePath, isOwnedByThisInstallation ? "inside this installation, terminating" : "outside this installation, left running"));
                    if (isOwnedByThisInstallation)
                    {
                        process.Kill();
                        // The wait result is not checked, so a process that outlives the wait
                        // still counts as terminated.
                        process.WaitForExit(ShipsureKillWaitMs);
                        found = true;
                        CreateLog(string.Format("Terminated orphaned {0} (pid {1}).", "CefSharp.BrowserSubprocess.exe", processId));
                    }
                }
                catch (Exception ex)
                {
                    CreateLog(string.Format("Could not terminate {0} - {1}", "CefSharp.BrowserSubprocess.exe", ex.Message));
                }
                finally
                {
                    try
                    {
                        process.Dispose();
                    }
                    catch
                    {
                    }
                }
            }
            if (!found)
            {
                CreateLog("No orphaned browser child processes belonging to this installation were found.");
            }
            // Tells EnsureShipsureNotRunning whether waiting for the file lock again is
            // worthwhile.
            return found;
        }

        /// <summary>
        /// True when filePath resolves to somewhere inside folderPath, so a same-named process
        /// running out of another folder is not mistaken for one of this installation's.
        /// Any resolution failure is treated as "not ours".
        /// </summary>
        private static bool IsInsideFolder(string filePath, string folderPath)
        {
            // Blank input counts as not inside.
            if (string.IsNullOrWhiteSpace(filePath) || string.IsNullOrWhiteSpace(folderPath))
            {
                return false;
            }
            try
            {
                // A trailing separator is forced onto the folder, so "C:\App" does not match
                // "C:\AppOld\x.exe", while "C:\App\x.exe" matches.
                string folder = Path.GetFullPath(folderPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                return Path.GetFullPath(filePath).StartsWith(folder, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Combines folderPath with the given parts and makes sure the result stays inside folderPath.
        /// </summary>
        private static string CombineWithinFolder(string folderPath, params string[] parts)
        {
            // Path.Combine takes the folder followed by every part, in order.
            string[] segments = new string[parts.Length + 1];
            segments[0] = folderPath;
            Array.Copy(parts, 0, segments, 1, parts.Length);
            // A rooted part resets Path.Combine, e.g. "C:\Other", and the check below then rejects
            // the result.
            string combined = Path.Combine(segments);
            // An empty folder is checked against the current directory, the same base
            // Path.GetFullPath uses for relative paths.
            string baseFolder = string.IsNullOrEmpty(folderPath) ? Directory.GetCurrentDirectory() : folderPath;
            string folder = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // The resolved path must start with the folder plus a separator; "..\x" under "C:\U"
            // gives "C:\x" and throws, and "." gives "C:\U" itself, which also throws.
            if (!Path.GetFullPath(combined).StartsWith(folder, StringComparison.OrdinalIgnoreCase))
            {
                throw new InvalidOperationException(string.Format("Path '{0}' lies outside '{1}'.", combined, baseFolder));
            }
            return combined;
        }

        /// <summary>
        /// Tries to open the main executable with exclusive read/write access until it succeeds or
        /// the timeout elapses.
        /// </summary>
        /// <returns>
        /// Writable once the file is free or does not exist; Locked if it is still in use after the
        /// timeout; PermissionDenied if the updater has no right to write it.
        /// </returns>
        private FileWritability WaitForApplicationFilesWritable(int timeoutMs)
        {
            // Only the main executable is probed; other files in the install are not checked.
            string executablePath = Constants.ShipsureApplicationPath;
            if (!File.Exists(executablePath))
            {
                // No executable means nothing can be locked, so the copy may go ahead.
                return FileWritability.Writable;
            }

            int elapsedMs = 0;
            while (true)
            {
                try
                {
                    // FileAccess.ReadWrite together with FileShare.None demands exclusive access,
                    // which is what is needed to overwrite the file.
                    using (new FileStream(executablePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                    {
                        // The exclusive handle is released right away by the using block; opening
                        // it was only the test.
                        return FileWritability.Writable;
                    }
                }
                catch (IOException)
                {
                    // Another process still has the file open - retry until the timeout elapses.
                }
                catch (UnauthorizedAccessException ex)
                {
                    // Denied access, for example on a read-only file, ends the wait at once, since
                    // retrying would not help.
                    CreateLog(string.Format("No write permission on {0} - {1}", executablePath, ex.Message));
                    return FileWritability.PermissionDenied;
                }

                // Checked after each failed attempt, so a 15000 ms timeout allows 61 attempts, at
                // 0, 250, and so on up to 15000 ms.
                if (elapsedMs >= timeoutMs)
                {
                    CreateLog(string.Format("{0} is still locked after {1}ms; skipping the copy so a partial update is not applied.", executablePath, timeoutMs));
                    return FileWritability.Locked;
                }
                System.Threading.Thread.Sleep(250);
                elapsedMs += 250;
            }
        }

        #region Methods
        /// <summary>
        /// Updater background worker works
        /// </summary>
        private void Worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the mode is fixed by UserDetails.IsCriticalFix, read at
            // this point.
            if (UserDetails.IsCriticalFix)
            {
                RunCriticalFix();
            }
            else
            {
                Start();
            }
        }

        /// <summary>
        /// Applies the Critical Fix update. Runs on the background worker so that the busy screen can
        /// animate while ShipSure is closed and the fix is applied - see EnsureShipsureNotRunning and
        /// SetCriticalFixStatus for what the user is shown.
        /// </summary>
        private void RunCriticalFix()
        {
            // Turns on the busy indicator of the critical-fix screen through the UI thread.
            UpdateProgress("CriticalFixIsBusyTrue", null);
            if (EnsureShipsureNotRunning())
            {
                SetCriticalFixStatus("Applying critical fix...");
                // Uses the version read in the constructor; no download happens in this mode.
                CriticalFixUpdater updater = new CriticalFixUpdater(_currentVersion);
                _isCriticalFixApplied = updater.StartCriticalFix();
            }
            else
            {
                _isCriticalFixApplied = false;
                // Keeps a message already set by EnsureShipsureNotRunning and otherwise falls back
                // to the standard one.
                if (string.IsNullOrWhiteSpace(_criticalFixFailureMessage))
                {
                    _criticalFixFailureMessage = "Failed to apply critical fixes. Please try again.";
                }
            }
            UpdateProgress("CriticalFixIsBusyFalse", null);
            // This token makes the UI thread call CancelAsync; the completion handler then shows
            // the critical-fix result.
            UpdateProgress("CriticalFixApplication", null);
        }

        /// <summary>
        /// Creates required folder.
        /// </summary>
        private void CheckAndCreateRequiredFolder()
        {
            // Creates the shared updates folder and the per-user folder if either is missing.
            if (!Directory.Exists(Constants.MasterUpdatesPath))
            {
                Directory.CreateDirectory(Constants.MasterUpdatesPath);
            }
            if (!Directory.Exists(Constants.UserDirectory))
            {
                Directory.CreateDirectory(Constants.UserDirectory);
            }
        }

        /// <summary>
        /// Calculates step
        /// </summary>
        /// <param name="noOfUpdatesAvailable">No. of updates available for download</param>
        private double CalculateStep(int noOfUpdatesAvailable)
        {
            // Five fixed ticks plus one per file, in integer percent; e.g. 7 files give 100 / 12 =
            // 8, and more than 95 files give 0.
            int stepCount = 5;
            int noOfsteps = totalFileCount + stepCount;
            step = 100 / noOfsteps;
            // The starting estimate is six units per available update, stored as text that
            // CalculateEstimateTime later parses.
            TextBlockEstimateTime.Text = (noOfUpdatesAvailable * 6).ToString();
            return step;
        }

        /// <summary>
        /// Calculates estimated time
        /// </summary>
        private void CalculateEstimateTime()
        {
            // Parses the displayed estimate and lowers it by one, stopping at zero.
            int temptime = int.Parse(TextBlockEstimateTime.Text);
            TextBlockEstimateTime.Text = temptime > 0 ? (temptime - 1).ToString() : temptime.ToString();
        }

        /// <summary>
        /// Call back to update progress on UI
        /// </summary>
        private void UpdateProgress(object userStatus, string progressMessage)
        {
            // Messages are logged only while no cancellation is pending, but the status token is
            // reported either way.
            if (!string.IsNullOrWhiteSpace(progressMessage) && !worker.CancellationPending)
            {
                message.AppendLine(progressMessage);
                CreateLog(progressMessage);
            }
            // A null status only carries the message; Worker_ReportProgress ignores null status
            // values.
            worker.ReportProgress(0, userStatus);
        }

        /// <summary>
        /// Creates log
        /// </summary>
        /// <param name="message"></param>
        private void CreateLog(string message)
        {
            // Every log line goes through the single logger created in the constructor.
            logger.WriteLog(message);
        }

        /// <summary>
        /// Gets available updates
        /// </summary>
        /// <returns></returns>
        private AvailableUpdateDetails CheckAvailableUpdates()
        {
            AvailableUpdateDetails availableUpdateDetails = null;
            // Blocks on the server, asking for the updates after the installed version.
            availableUpdateDetails = officeUpdaterServiceCoreAPI.GetAvailableUpdateDetails(new DownloadRequest { CurrentVersionNumber = _currentVersion }).Result;
            if (availableUpdateDetails != null && availableUpdateDetails.UpdateDetails != null && availableUpdateDetails.UpdateDetails.Any())
            {
                // The count comes from the server's own field and may differ from the list length.
                numberOfAvailableUpdates = availableUpdateDetails.NoOfUpdatesAvailable;
                // The target version is the last entry in the list as returned.
                _updateToVersion = availableUpdateDetails.UpdateDetails.LastOrDefault().UpdateVersion;
            }
            return availableUpdateDetails;
        }

        /// <summary>
        /// Copy downlaoaded Application to destination location
        /// </summary>
        /// <param name="sourceLocation"></param>
        /// <param name="destinationLocation"></param>
        private bool CopyApplication(string sourceLocation, string destinationLocation)
        {
            // Mirrors sourceLocation into destinationLocation by replacing the source prefix in
            // each path; the result follows the most recent operation, and returns false if the
            // source folder is missing or empty.
            bool isCopied = false;
            string updaterDirectory = "";
            DirectoryInfo dirInfo;
            if (Directory.Exists(sourceLocation))
            {
                foreach (string folderpath in Directory.GetDirectories(sourceLocation, "*", SearchOption.AllDirectories))
                {
                    // Only the updater folder directly under the source is skipped here; its files
                    // are left out in the file pass below.
                    if (folderpath.ToLower().Equals(Path.Combine(sourceLocation, Constants.UpdaterFolderName), StringComparison.OrdinalIgnoreCase))
                    {
                        updaterDirectory = folderpath;
                    }
                    else
                    {
                        try
                        {
                            // Creates the matching destination directory; a failure is reported,
                            // but the copy goes on.
                            dirInfo = System.IO.Directory.CreateDirectory(folderpath.Replace(sourceLocation, destinationLocation));
                            isCopied = true;
                        }
                        catch (Exception ex)
                        {
                            UpdateFailed(ex, "Failed to search files.");
                            isCopied = false;
                        }
                    }
                }
                List<string> filePaths = Directory.GetFiles(sourceLocation, "*.*", SearchOption.AllDirectories).ToList();

                ObservableCollection<string> filesToCopy = new ObservableCollection<string>();
                List<string> homePageFile = new List<string>();
                List<string> executableFile = new List<string>();

                foreach (var itemPath in filePaths)
                {
                    // The main executable and homepage.dll are set aside so they can be added at
                    // the end of the copy list.
                    if (itemPath.ToLower().EndsWith(Constants.ShipsureApplicationExe.ToLower()))
                    {
                        executableFile.Add(itemPath);
                    }
                    else if (itemPath.ToLower().EndsWith("homepage.dll"))
                    {
                        homePageFile.Add(itemPath);
                    }
                    else
                    {
                        // Any file whose directory path contains the updater folder path is left
                        // out; CopyUpdaterFile places those files separately.
                        if (!string.IsNullOrWhiteSpace(updaterDirectory) && Path.GetDirectoryName(itemPath).ToLower().Contains(updaterDirectory.ToLower()))
                        {
                            // Don't include updater folder files, as it need to overwrite at last
                            continue;
                        }
                        filesToCopy.Add(itemPath);
                    }
                }

                // Appended after all other files, so the first copy failure, which stops the loop,
                // happens before these are replaced.
                if (homePageFile.Any())
                {
                    foreach (var fileItem in homePageFile)
                    {
                        filesToCopy.Add(fileItem);
                    }
                }

                // The main executable goes last of all.
                if (executableFile.Any())
                {
                    foreach (var fileItem in executableFile)
                    {
                        filesToCopy.Add(fileItem);
                    }
                }

                foreach (var item in filesToCopy)
                {
                    string sucessMessage = "File Copied :- ";
                    string errorMessage = "Failed to copy file :- ";
                    try
                    {
                        // Overwrites existing files; the destination is the source path with the
                        // source prefix replaced.
                        System.IO.File.Copy(item, item.Replace(sourceLocation, destinationLocation), true);
                        CreateLog(sucessMessage + item);
                        isCopied = true;
                    }
                    catch (Exception ex)
                    {
                        CreateLog(errorMessage + item);
                        isCopied = false;
                        // Stops at the first failed file and returns false; files already copied
                        // stay in place.
                        UpdateFailed(ex, "Failed to copy files.");
                        break;
                    }
                }
            }
            return isCopied;
        }

        private void Unzip(string zipFile, string outputDirectory)
        {
            // Opens the archive with Ionic.Zip and writes each entry under outputDirectory.
            using (ZipFile zip = ZipFile.Read(zipFile))
            {
                System.IO.Directory.CreateDirectory(outputDirectory);
                foreach (ZipEntry entry in zip)
                {
                    // Called only for its check: an entry whose name resolves outside the output
                    // folder throws before it is written, though earlier entries are already
                    // extracted.
                    CombineWithinFolder(outputDirectory, entry.FileName);
                    // Existing files are replaced without prompting.
                    entry.Extract(outputDirectory, ExtractExistingFileAction.OverwriteSilently);
                }
            }
        }

        /// <summary>
        /// Copies updater file to latest updater folder created in ShipsureFolder.
        /// This is done as the updater file is locked whem the update file calls the file.
        /// </summary>
        /// <param name="sourceLocation"></param>
        /// <param name="destinationLocation"></param>
        private bool CopyUpdaterFile(string sourceLocation, string destinationLocation)
        {
            // Copies the updater subfolder of the update into destinationLocation, replacing what
            // was there; the result follows the last copy attempted.
            bool isCopied = false;
            string updaterDirectory = "";
            if (Directory.Exists(sourceLocation))
            {
                foreach (string folderpath in Directory.GetDirectories(sourceLocation, "*", SearchOption.AllDirectories))
                {
                    // Matches only the updater folder directly under the source, comparing
                    // case-insensitively.
                    if (folderpath.ToLower().Equals(Path.Combine(sourceLocation, Constants.UpdaterFolderName), StringComparison.OrdinalIgnoreCase))
                    {
                        updaterDirectory = folderpath;
                        try
                        {
                            // Delete existing to refresh files
                            if (Directory.Exists(destinationLocation))
                            {
                                // The old latest-updater folder is deleted first; a failed delete
                                // is ignored and the copy still goes ahead.
                                Directory.Delete(destinationLocation, true);
                            }
                        }
                        catch(Exception)
                        {
                        }
                        try
                        {
                            Directory.CreateDirectory(destinationLocation);
                            isCopied = true;
                        }
                        catch (Exception ex)
                        {
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine("Failed to search files.");
                            sb.AppendLine("Error.");
                            sb.AppendLine(ex.Message);
                            sb.AppendLine(ex.StackTrace);
                            continue;
                        }
                        // Stops after the first matching folder once the destination exists.
                        break;
                    }
                }

                // Without an updater folder in the update, nothing is copied and the result is
                // false.
                if (!string.IsNullOrWhiteSpace(updaterDirectory))
                {
                    UpdateProgress(null, "Updating updater");
                    List<string> filePaths = Directory.GetFiles(sourceLocation, "*.*", SearchOption.AllDirectories).ToList();
                    // Selects every file whose path contains the updater folder path, in any
                    // letter case.
                    ObservableCollection<string> filesToCopy = new ObservableCollection<string>(filePaths.Where(x => x.ToLower().Contains(updaterDirectory.ToLower())).ToList());
                    // Paths containing "logs" are skipped.
                    foreach (var itemPath in filesToCopy.Where(x => !x.ToLower().Contains("logs")))
                    {
                        string sucessMessage = "File Copied :- ";
                        string errorMessage = "Failed to copy file :- ";
                        try
                        {                            
                            // Only the file name is kept, so files from nested folders land
                            // directly in destinationLocation and files sharing a name overwrite
                            // each other.
                            string destinationFilePath = Path.Combine(destinationLocation,Path.GetFileName(itemPath));
                            File.Copy(itemPath, destinationFilePath, true);
                            CreateLog(sucessMessage + itemPath);
                            isCopied = true;
                        }
                        catch (Exception ex)
                        {
                            CreateLog(errorMessage + itemPath);
                            isCopied = false;
                            StringBuilder sb = new StringBuilder();
                            sb.AppendLine("Failed to copy files.");
                            sb.AppendLine("Error.");
                            sb.AppendLine(ex.Message);
                            sb.AppendLine(ex.StackTrace);
                        }
                    }
                }
            }
            return isCopied;
        }

        /// <summary>
        /// Handles the reporting the progress from worker thread
        /// </summary>
        private void Worker_ReportProgress(object sender, ProgressChangedEventArgs argument)
        {
            // Runs on the UI thread and decodes the string tokens sent by UpdateProgress and
            // SetCriticalFixStatus; null status values are skipped.
            if (argument != null && argument.UserState != null)
            {
                // Calculate steps is honoured only after CheckAvailableUpdates has set a count.
                if (numberOfAvailableUpdates != null && (string)argument.UserState == "Calculate steps")
                {
                    // The target version shown here is what the completion handler later compares
                    // with the installed version.
                    TextBlockLatestVersion.Text = _updateToVersion;
                    CalculateStep((int)numberOfAvailableUpdates);
                }
                else if ((string)argument.UserState == "Update Progressbar")
                {
                    // Adds the per-tick percentage computed by CalculateStep.
                    CalculateProgressbarPercentage(step);
                }
                else if ((string)argument.UserState == "Update Time")
                {
                    CalculateEstimateTime();
                }
                else if ((string)argument.UserState == "Update whats new." && _versionDetails != null)
                {
                    GetWhatsNewData();
                }
                if ((string)argument.UserState == "Application exit")
                {
                    // Cancels the worker and closes the window, which runs ClosingOn.
                    worker.CancelAsync();
                    this.Close();
                }
                if ((string)argument.UserState == "Application file not found")
                {
                    // Requests cancellation; from then on UpdateProgress stops logging messages.
                    worker.CancelAsync();
                }
                if ((string)argument.UserState == "CriticalFixApplication")
                {
                    worker.CancelAsync();
                }
                if ((string)argument.UserState == "CriticalFixIsBusyTrue" || (string)argument.UserState == "CriticalFixIsBusyFalse")
                {
                    UpdateCriticalFixBusyIndicator((string)argument.UserState);
                }
                // Status lines written onto the Critical Fix busy screen (see SetCriticalFixStatus).
                string criticalFixStatus = argument.UserState as string;
                if (criticalFixStatus != null && criticalFixStatus.StartsWith("CriticalFixStatus:", StringComparison.Ordinal))
                {
                    // Shows the text after the prefix as the busy indicator's content.
                    BusyBarCriticalFix.BusyContent = criticalFixStatus.Substring("CriticalFixStatus:".Length);
                }
            }
        }

        /// <summary>
        /// Updates critical fix busy indicator visibility
        /// </summary>
        private void UpdateCriticalFixBusyIndicator(string action)
        {
            // Maps the two busy tokens onto the critical-fix busy indicator.
            if (action == "CriticalFixIsBusyTrue")
            {
                BusyBarCriticalFix.IsBusy = true;
            }
            if (action == "CriticalFixIsBusyFalse")
            {
                BusyBarCriticalFix.IsBusy = false;
            }
        }

        /// <summary>
        /// Handles the reporting the work done completed
        /// </summary>
        private void Worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Runs on the UI thread after Worker_DoWork returns, and checks login, then
            // critical-fix mode, then the normal update outcome, in that order.
            if (UserDetails._token == null)
            {
                string iErrorMessageText = "Direct login to the updater is not available. Please login to the application to access the latest updates.";
                MessageWindow messageWindow = new MessageWindow(iErrorMessageText, MessageType.Success);
            }
            else if (UserDetails.IsCriticalFix)
            {
                // Success text, otherwise the stored failure message, otherwise a generic one.
                string iErrorMessageText = _isCriticalFixApplied ? "Critical fixes applied successfully." : (string.IsNullOrWhiteSpace(_criticalFixFailureMessage) ? "Fail to apply critical fixes." : _criticalFixFailureMessage);
                MessageWindow messageWindow = new MessageWindow(iErrorMessageText, MessageType.Success);
            }
            else
            {
                // Re-reads the installed version, then fills the bar by adding exactly the
                // remaining distance to Maximum.
                GetCurrentVersion(false);
                CalculateProgressbarPercentage((int)(ProgressBarUpdater.Maximum - ProgressBarUpdater.Value));
                // Shows the blurred overlay behind the result message window.
                IsBusy = true;
                if (!_shipsureFileFound)
                {
                    string iErrorMessageText = "Cannot find Shipsure application." + Environment.NewLine + "Please copy updater in Shipsure app folder.";
                    MessageWindow messageWindow = new MessageWindow(iErrorMessageText, MessageType.Success);
                }
                else if (_alreadyrunning)
                {
                    MessageWindow messageWindow = new MessageWindow("Shipsure updater already running", MessageType.Success);
                }
                else
                {
                    // Kill and lock failures take priority over every other outcome.
                    if (_iskillShipsureInstanceFailed)
                    {
                        MessageWindow messageWindow = new MessageWindow("Please close Shipsure application and try again.", MessageType.Success);
                    }
                    else if (numberOfAvailableUpdates.GetValueOrDefault() == 0 && e.Error == null && !_isUpdateFailed)
                    {
                        MessageWindow messageWindow = new MessageWindow("No update found.", MessageType.Success);
                    }
                    else if (e.Error == null && !_isUpdateFailed && _currentVersion == TextBlockLatestVersion.Text)
                    {
                        MessageWindow messageWindow = new MessageWindow("Shipsure Updated Successfully!", MessageType.Success);
                    }
                    else
                    {
                        MessageWindow messageWindow = new MessageWindow("Update Failed!", MessageType.Success);
                    }
                }
            }
        }


        /// <summary>
        /// Calculates and update progress bar percentage
        /// </summary>
        /// <param name="steps">Step to incremented or decremented</param>
        private void CalculateProgressbarPercentage(int steps)
        {
            // An increment that would overshoot is skipped entirely, e.g. Value 96 plus step 8
            // against Maximum 100 leaves the bar at 96.
            if ((ProgressBarUpdater.Value + steps) <= ProgressBarUpdater.Maximum)
            {
                ProgressBarUpdater.Value += steps;
            }
        }

        /// <summary>
        /// On closing this fires
        /// </summary>
        private void ClosingOn(object sender, CancelEventArgs e)
        {
            // A second updater instance closes without cleanup, restore or relaunch.
            if (!_alreadyrunning)
            {
                string message = "";
                // The sender is this window; CloseOnCompletion decides between normal completion
                // and cancellation handling.
                if ((sender as MainWindow).CloseOnCompletion)
                {
                    // A null count compares false, so no message is logged when no updates were
                    // found.
                    if (!_isUpdateFailed && numberOfAvailableUpdates > 0)
                    {
                        message = "Application updated.";
                    }
                    CalculateProgressbarPercentage((int)(ProgressBarUpdater.Maximum - ProgressBarUpdater.Value));
                    try
                    {
                        if (Directory.Exists(Constants.MasterUpdatesPath))
                        {
                            // Deletes the whole updates folder, backups included; a failure is
                            // only logged.
                            Directory.Delete(Constants.MasterUpdatesPath, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.WriteLog(ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                }
                else
                {
                    if (worker != null)
                    {
                        // Requests cancellation; Start does not poll CancellationPending, so this
                        // mainly stops UpdateProgress from logging.
                        worker.CancelAsync();
                    }
                    // Records the cancellation as a failure, so the log opens below.
                    UpdateFailed(null, "Update cancelled by user");
                    CreateLog("Update cancelled by user");
                    CloseOnCompletion = false;
                    GetCurrentVersion(false);
                    // Blocks the UI thread on a server call to see whether updates are still
                    // pending.
                    AvailableUpdateDetails availableUpdateDetails = CheckAvailableUpdates();
                    if (numberOfAvailableUpdates > 0)
                    {
                        // The Backup folder is looked up under the version now read from the
                        // executable; CopyApplication returns false without copying if that folder
                        // is missing.
                        string backupAppDirectory = Path.Combine(Constants.MasterUpdatesPath, _currentVersion, "Backup");
                        CopyApplication(backupAppDirectory, Constants.ParentApplicationPath);
                        message = string.Format("Application restored to version {0}.", _currentVersion);
                    }
                    CalculateProgressbarPercentage((int)(ProgressBarUpdater.Maximum - ProgressBarUpdater.Value));
                    try
                    {
                        if (Directory.Exists(Constants.MasterUpdatesPath))
                        {
                            Directory.Delete(Constants.MasterUpdatesPath, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.WriteLog(ex.Message + Environment.NewLine + ex.StackTrace);
                    }
                }
                if (!string.IsNullOrWhiteSpace(message))
                {
                    logger.WriteLog(message);
                }
                // Opens the log for the user whenever any step reported a failure.
                if (_isUpdateFailed)
                {
                    logger.OpenLogs();
                }
                if (_shipsureFileFound)
                {
                    // Relaunches the application whenever its executable exists, after completion
                    // and after cancellation alike.
                    System.Diagnostics.Process.Start(Constants.ShipsureApplicationPath);
                }
                
            }
        }
        #endregion

        #region Close and minimise commands

        /// <summary>
        /// Closes the application
        /// </summary>
        private void CloseCommand(object sender, RoutedEventArgs e)
        {
            // Marks the close as a cancellation, so ClosingOn runs its cancellation branch, and
            // shows a confirmation over the blurred overlay.
            CloseOnCompletion = false;
            IsBusy = true;
            MessageWindow messageWindow = new MessageWindow("Do you want to close the Updater?", MessageType.Warning);
        }
        
        /// <summary>
        /// Minimizes the application
        /// </summary>
        private void MinimiseCommand(object sender, RoutedEventArgs e)
        {
            // Minimises the window without affecting the worker.
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// Drags Position of window Header
        /// </summary>
        private void OnDragMouseDown(object sender, MouseButtonEventArgs e)
        {
            // DragMove throws unless the left button is down, hence the button check; a
            // double-click toggles between maximised and normal instead.
            if (e.ChangedButton == MouseButton.Left)
            {
                if (e.ClickCount == 2)
                {
                    this.WindowState = WindowState == WindowState.Maximized ? WindowState.Normal : WindowState.Maximized;
                }
                else
                {
                    this.DragMove();
                }
            }
        }
        #endregion

        #region Whats New
        /// <summary>
        /// Populates whats new data.
        /// </summary>
        private void GetWhatsNewData()
        {
            // Rebuilds the release notes from scratch: a bold heading and a bullet list per
            // version, skipping versions with a blank description.
            System.Windows.Documents.FlowDocument flowdoc = new System.Windows.Documents.FlowDocument();
            foreach (var detail in _versionDetails)
            {
                if (!string.IsNullOrWhiteSpace(detail.UpdateDiscription))
                {
                    // Version heading without bullet and with 12px gap
                    var headingParagraph = new System.Windows.Documents.Paragraph()
                    {
                        Margin = new Thickness(0, 8, 0, 4)
                    };
                    // Heading text is "Version " followed by the version string.
                    headingParagraph.Inlines.Add(new System.Windows.Documents.Bold(new System.Windows.Documents.Run("Version " + detail.UpdateVersion)
                    {
                        FontSize = 11,
                        FontWeight = System.Windows.FontWeights.SemiBold
                    }));
                    flowdoc.Blocks.Add(headingParagraph);

                    // Single list containing all bullet points for the version
                    var bulletList = new System.Windows.Documents.List()
                    {
                        MarkerStyle = System.Windows.TextMarkerStyle.Disc,
                        Margin = new Thickness(0, 0, 0, 0)
                    };

                    // Split the description into bullets (using newline as bullet separator)
                    var bullets = detail.UpdateDiscription.Split(Environment.NewLine.ToCharArray());
                    // The split treats '\r' and '\n' as separate separators, so "A\r\nB" yields
                    // "A", an empty piece and "B"; the blank check below drops the empty piece,
                    // leaving two bullets.
                    foreach (var bullet in bullets)
                    {
                        if (!string.IsNullOrWhiteSpace(bullet))
                        {
                            bulletList.ListItems.Add(new System.Windows.Documents.ListItem(
                                new System.Windows.Documents.Paragraph(new System.Windows.Documents.Run(bullet)
                                {
                                    FontSize = 10.5,
                                    FontWeight = System.Windows.FontWeights.Regular
                                })));
                        }
                    }
                    flowdoc.Blocks.Add(bulletList);
                }
            }
            // Replaces the displayed document as a whole each time.
            RichTextBoxWhatsNew.Document = flowdoc;
        }
        #endregion
    }
}
