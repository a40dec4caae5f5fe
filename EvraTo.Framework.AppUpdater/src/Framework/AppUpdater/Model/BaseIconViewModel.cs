using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.AppUpdater.Model
{
    /// <summary>
    /// Base icon for application icons
    /// </summary>
    public abstract class BaseIconViewModel : ObservableObject
    {
        private readonly object _value;

        /// <summary>
        /// Gets value for the icon path
        /// </summary>
        public object Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Creates an instance of <see cref="BaseIconViewModel"/> based on the value
        /// </summary>
        /// <param name="value">The resource path</param>
        protected BaseIconViewModel(object value)
        {
            _value = value;
        }
    }

    /// <summary> 
    /// Defines shared functions used by all the modules of the application
    /// </summary>
    public static class SharedFunctions
    {
        private static string _path;

        /// <summary>
        /// This method is used to create the folder for storing user preferences
        /// </summary>
        /// <returns>path of the user preferences folder</returns>
        public static string GetCrewingUserPreferences()
        {
            string path = null;
            if (!string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings.Get("StorageFolderName")))
            {
                //The saved records folder is specified in App.config so we create it here if it is not already existing 
                path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), System.Configuration.ConfigurationManager.AppSettings.Get("StorageFolderName"), "UserPreferences");
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
            }
            return path;
        }        


        /// <summary> 
        /// Returns the folder path for operational working list created by user
        /// </summary>
        /// <returns>Folder path for operational working list, null if folder not created</returns>
        public static string GetOperationalWorkingListDirectoryPath()
        {
            string operationalWorkingListDirectoryPath = null;
            string savedRecordsFolderName = System.Configuration.ConfigurationManager.AppSettings.Get("StorageFolderName");
            if (!string.IsNullOrWhiteSpace(savedRecordsFolderName))
            {
                //The saved records folder is specified in App.config so we create it here if it is not already existing 
                operationalWorkingListDirectoryPath = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), savedRecordsFolderName, "UserPreferences", "OperationalWorkingList");
                if (!System.IO.Directory.Exists(operationalWorkingListDirectoryPath))
                {
                    System.IO.Directory.CreateDirectory(operationalWorkingListDirectoryPath);
                }
            }
            return operationalWorkingListDirectoryPath;
        }
        /// <summary>
        /// Returns the folder path for saved crew search parameters
        /// </summary>
        /// <returns>Folder path for crew search parameters, null if folder not created</returns>
        public static string GetSavedCrewSearchParameterPath()
        {
            string path = null;
            if (!string.IsNullOrWhiteSpace(System.Configuration.ConfigurationManager.AppSettings.Get("StorageFolderName")))
            {
                //The saved records folder is specified in App.config so we create it here if it is not already existing 
                path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), System.Configuration.ConfigurationManager.AppSettings.Get("StorageFolderName"), "UserPreferences", "CrewSearchParameter");
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
            }
            return path;
        }

        /// <summary>
        /// Method to calculate mb size
        /// </summary>
        /// <returns>File size in mb</returns>
        public static string GetFileSizeInBytes(int size)
        {
            string fileSize = string.Empty;
            if (size != 0)
            {
                fileSize = Math.Round((decimal)size / (1024 * 1024), 2) + " MB";
            }

            return fileSize;

        }

        public static List<string> GetImageExtensionList()
        {
            return new List<string>() { ".jpg", ".jpeg", ".bmp", ".gif", ".png" };
        }

        /// <summary>
        /// Gets allowed document extensions to view list.
        /// </summary>
        /// <returns><see cref="List{T}"/> of <see cref="string"/></returns>        
        public static List<string> GetAllowedDocumentExtensionToViewList()
        {
            return new List<string>() { ".jpg", ".jpeg", ".bmp", ".gif", ".png", ".pdf" };
        }

        /// <summary>
        /// Converts a string to a Byte Array
        /// </summary>
        /// <param name="data">string data</param>
        /// <returns>Byte Array</returns>
        public static byte[] CompressString(string data)
        {
            // encode the data as UTF-8; this is what will be compressed
            byte[] utf8Bytes = System.Text.Encoding.UTF8.GetBytes(data);

            using (var outStream = new System.IO.MemoryStream())
            {
                using (var tinyStream = new System.IO.Compression.GZipStream(outStream, System.IO.Compression.CompressionMode.Compress, true))
                {
                    tinyStream.Write(utf8Bytes, 0, utf8Bytes.Length);
                }

                return outStream.ToArray();
            }
        }       
    }
}
