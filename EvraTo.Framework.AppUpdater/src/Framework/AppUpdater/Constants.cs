using System;
using System.Configuration;
using System.IO;

namespace EvraTo.Framework.AppUpdater
{
    public class Constants
    {
        public const string CalculateSteps = "Calculate steps";
        public const string UpdateProgressbar = "Update Progressbar";
        public const string UpdateTime = "Update Time";
        public const string ApplicationExit = "Application exit";
        public const string ApplicationFileNotFound = "Application file not found";
        public const string CriticalFixAppliedSuccessfully = "Critical fixes applied successfully.";
        public const string DirectloginDenied = "Direct login to the updater is not available. Please login to the application to access the latest updates.";
        public const string CriticalFixAppliedFailed = "Fail to apply critical fixes.";

        // Message sent back to Shipsure process when critical fix was already applied
        public const string CriticalFixAction = "CriticalFixApplication";

        // Progress update messages sent to Shipsure process during critical fix
        public const string CriticalFixStatusPrefix = "CriticalFixStatus:";
        public const string CriticalFixCheckingSystem = "Checking system, please wait...";
        public const string CriticalFixApplyingFix = "Applying critical fix...";
        public const string CriticalFixClosingShipsure = "Closing Shipsure...";
        public const string CriticalFixVerifyingFiles = "Verifying application files...";
        public const string CriticalFixShipsureStillRunning = "Failed to apply critical fixes. Please try again.";

        // Rotating wait messages shown in the progress panel while waiting
        public static readonly string[] CriticalFixWaitMessages = new string[]
        {
            "Checking system, please wait...",
            "Waiting for Shipsure to close...",
            "This can take a moment on a busy system..."
        };

        public const string CriticalFixIsBusyTrue = "CriticalFixIsBusyTrue";
        public const string CriticalFixIsBusyFalse = "CriticalFixIsBusyFalse";
        public const string UpdateCancelledByUser = "Update cancelled by user";

        // Fallback wait time (seconds) if ShipsureExitWaitSeconds app-setting is missing or invalid
        private const int DefaultShipsureExitWaitSeconds = 120;
        // Upper bound so a misconfigured value can never hang customers for too long
        private const int MaxShipsureExitWaitSeconds = 300;

        public const string CheckAndCreateRequiredFolder = "Check and create required folder";


        public const string CheckingForUpdates = "Checking for updates.";
        public const string NumberUpdatesAvailable = "{0} updates available.";
        public const string NoUpdatesFound = "No updates found.";
        public const string DownloadingUpdateVersionNumber = "Downloading update version no - {0}";
        public const string UpdateWhatsNew = "Update whats new.";
        public const string DownloadCompleteOfVersionNumber = "Download complete of Version no - {0}";
        public const string UpdatingToVersionNumber = "Updating to version number - {0}";
        public const string ApplicationUpdateToVersion = "Application update to version {0}"; 
        public const string UpdateFailedOfApplicationVersion = "Update failed of application version {0}";
        public const string RevertingToVersionNmber = "Reverting application to {0}";
        public const string ApplicationRevertedToVersionNumber = "Application reverted to version {0}";
        public const string ProblemInRevertingApplicationToVersionNmber = "Problem in reverting application version to {0}";

        public const string PleaseContactAdministrator = "Please contact administrator.";
        public const string BackupFailedOfCurrentApplicationVersionNumber = "Backup failed of current application version {0}";
        public const string UpdateFileCanNotBeDownloaded = "Update file can not be downloaded.";
        public const string UpdateFileNotFoundForVersionNumber = "Update file not found for version number {0}.";
        public const string UpdateFileNotFound = "Update file not found - {0} .";
        public const string ProblemInUpdatingApplication = "Problem in updating application.";
        public const string FailedToGetApplicationCurrentVersion = "Failed to get application current version.";
        public const string Error = "Error.";
        public const string FailedToSearchFiles = "Failed to search files.";
        public const string FailedToCopyFiles = "Failed to copy files.";
               
        public const string ApplicationRestoredToVersion = "Application restored to version {0}.";
        public const string ApplicationUpdatedSuccess = "Application updated.";



        #region Static Fields 
        public const string AlreadyRunningMessage = "Shipsure updater already running";
        public static string MasterUpdatesPath
        {
            get
            {
                return Path.Combine(Path.GetTempPath(), "Shipsure");
            }
        }

        public static string UpdaterLatestVersionFolderName => ConfigurationManager.AppSettings["UpdaterLatestVersionFolderName"];

        public static string UpdaterFolderName => ConfigurationManager.AppSettings["UpdaterFolderName"];
         
        /// <summary>
        /// Two levels up from the executable folder: with a base directory of C:\App\Updater\ this
        /// returns C:\App, because the trailing separator counts as one level.
        /// </summary>
        public static string ParentApplicationPath => Directory.GetParent(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).FullName).FullName;

        public static string UpdaterApplicationName => ConfigurationManager.AppSettings["UpdaterApplicationName"];

        public static string GetEnvironmentName => ConfigurationManager.AppSettings["EnvironmentName"];

        public const string BackupStarted = "Application backup started";

        public const string UpdatingApplication = "Updating application";

        public const string CopyFilesForUpdater = "Updating updater";

        /// <summary>
        /// Per-user and per-environment; if the EnvironmentName setting is missing, Path.Combine
        /// throws on the null part.
        /// </summary>
        public static string UserDirectory =>
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Shipsure", "ShipsureUpdate",
                GetEnvironmentName);

         

        public static string ShipsureApplicationExe => ConfigurationManager.AppSettings["ApplicationName"];
        
        /// <summary>
        /// Throws ArgumentNullException when the ApplicationName setting is missing.
        /// </summary>
        public static string ShipsureApplicationPath => Path.Combine(ParentApplicationPath, ShipsureApplicationExe);

        // Seconds to wait for the Shipsure process to close before starting the critical fix.
        // If the value is missing, zero or non-numeric we fall back to the default.
        // The result is capped so a bad config can never hang customers for too long.
        public static int ShipsureExitWaitSeconds
        {
            get
            {
                int configuredSeconds;
                // Examples: missing or "abc" gives 120, "-5" gives 120, "60" gives 60, "900" gives
                // 300.
                if (!int.TryParse(ConfigurationManager.AppSettings["ShipsureExitWaitSeconds"], out configuredSeconds)
                    || configuredSeconds <= 0)
                {
                    configuredSeconds = DefaultShipsureExitWaitSeconds;
                }

                // Never let the wait loop run away
                if (configuredSeconds > MaxShipsureExitWaitSeconds)
                {
                    configuredSeconds = MaxShipsureExitWaitSeconds;
                }

                return configuredSeconds;
            }
        }

        public static string Icon => ConfigurationManager.AppSettings["Icon"];

        /// <summary>
        /// Kept under the machine temp folder and separated per environment, like UserDirectory.
        /// </summary>
        public static string DirectoryForCriticalFix =>
         Path.Combine(Path.GetTempPath(), "Shipsure", "CriticalFix", GetEnvironmentName);

         
        #endregion
    }
}
