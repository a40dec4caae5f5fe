using System;
using System.IO;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// The folder helpers of the framework; the folder getters are in part 049's Directories.cs.
    /// </summary>
    public static partial class Directories
    {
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
