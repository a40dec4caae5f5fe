using System;
using System.IO;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Gives the folders the application works in.
    /// </summary>
    public static class Directories
    {
        /// <summary>
        /// Gets the folder of the application.
        /// </summary>
        public static string GetAppDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Gets the folder of the user's preferences, beside the application.
        /// </summary>
        public static string GetUserPreferencesDirectory()
        {
            return Path.Combine(GetAppDirectory(), "UserPreferences");
        }

        /// <summary>
        /// Gets the user's local (not roaming) application-data folder.
        /// </summary>
        public static string GetLocalDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
        }

        /// <summary>
        /// Gets the user's Downloads folder.
        /// </summary>
        public static string GetWindowsDefaultDownloadsDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "Downloads");
        }

        /// <summary>
        /// Creates <paramref name="directory"/> when it is missing; returns false (and logs) when that fails.
        /// </summary>
        public static bool EnsureDirectoryExists(string directory, ILoggerService loggerService)
        {
            try
            {
                Directory.CreateDirectory(directory);
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException || ex is ArgumentException || ex is NotSupportedException)
            {
                loggerService?.ErrorWithoutAlert("Could not create the folder " + directory, ex);
                return false;
            }
        }
    }
}
