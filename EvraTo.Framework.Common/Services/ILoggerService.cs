using System;

namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Writes the application log.
    /// </summary>
    public interface ILoggerService
    {
        /// <summary>
        /// Logs an error and, unless <paramref name="showAlert"/> is false, tells the user.
        /// </summary>
        void Error(string source, string message, Exception exception, bool showAlert = true, string details = null);

        /// <summary>
        /// Logs an error without telling the user.
        /// </summary>
        void ErrorWithoutAlert(string message, Exception exception = null);

        /// <summary>
        /// Logs a document operation.
        /// </summary>
        void DocumentLog(string message);
    }
}
