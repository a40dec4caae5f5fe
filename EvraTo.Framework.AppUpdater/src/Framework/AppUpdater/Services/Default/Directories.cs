using System;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Contains logic to get the directories on the PC
    /// </summary>
    public static partial class Directories
    {
        /// <summary>
        /// Path for the server
        /// </summary>
        public const string ServerPath = @"\\updates.example\EvraTo.Framework\";

        /// <summary>
        /// Constant string for modules subdirectory
        /// </summary>
        public const string ModulesSubDirectory = "Modules";

        /// <summary>
        /// Method to get the directory for the application
        /// </summary>
        /// <returns>Returns the directory of the application</returns>
        public static string GetAppDirectory()
        {
            return AppDomain.CurrentDomain.BaseDirectory;
        }

        /// <summary>
        /// Method to get the user preferences directory
        /// </summary>
        /// <returns>Returns the user preferences directory</returns>
        public static string GetUserPreferencesDirectory()
        {
            return System.IO.Path.Combine(GetAppDirectory(), "UserPreferences");
        }

        /// <summary>
        /// Method to get the roaming folder directory
        /// </summary>
        /// <returns>Returns the directory of app data folder in desktop environment that is synced to user account</returns>
        public static string GetRoamingDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); //Directory for app data roaming
        }

        /// <summary>
        /// Method to get the local folder directory
        /// </summary>
        /// <returns>Returns the directory of app data folder in desktop environment that is tied to that PC down to a user level only</returns>
        public static string GetLocalDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData); //Directory for app data for local
        }

        /// <summary>
        /// Method to get the directory to the user downloads
        /// </summary>
        /// <returns>Returns the directory of the current users windows default downloads</returns>
        public static string GetWindowsDefaultDownloadsDirectory()
        {
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), @"Downloads"); //Directory for windows current users downloads folder
        }
    }
}
