using System;
using System.Configuration;
using System.IO;
using System.Text;
using CommonServiceLocator;

namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Writes the log to a daily file in the folder named by the "LogDirectory" setting (by default
    /// "Logs" beside the application); errors with an alert are also shown through the dialog service.
    /// </summary>
    public class LoggerService : ILoggerService
    {
        private static readonly object FileLock = new object();
        private readonly string _directory;

        /// <summary>
        /// Creates the logger.
        /// </summary>
        public LoggerService()
        {
            var configured = ConfigurationManager.AppSettings["LogDirectory"];
            _directory = string.IsNullOrWhiteSpace(configured)
                ? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Logs")
                : Environment.ExpandEnvironmentVariables(configured);
        }

        /// <summary>
        /// Gets the file written today.
        /// </summary>
        public string CurrentLogFile
        {
            get { return Path.Combine(_directory, "Log" + DateTime.Now.ToString("yyyyMMdd") + ".txt"); }
        }

        /// <inheritdoc />
        public void Error(string source, string message, Exception exception, bool showAlert = true, string details = null)
        {
            Write("ERROR", source, message, exception, details);
            if (showAlert && ServiceLocator.IsLocationProviderSet)
            {
                var dialogService = ServiceLocator.Current.GetInstance<IDialogService>();
                dialogService?.AlertOnUI(Model.MessageType.Error, message);
            }
        }

        /// <inheritdoc />
        public void ErrorWithoutAlert(string message, Exception exception = null)
        {
            Write("ERROR", null, message, exception, null);
        }

        /// <inheritdoc />
        public void DocumentLog(string message)
        {
            Write("DOCUMENT", null, message, null, null);
        }

        private void Write(string level, string source, string message, Exception exception, string details)
        {
            var text = new StringBuilder();
            text.Append(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")).Append(' ').Append(level);
            if (!string.IsNullOrEmpty(source))
            {
                text.Append(" [").Append(source).Append(']');
            }

            text.Append(" - ").Append(message);
            if (!string.IsNullOrEmpty(details))
            {
                text.AppendLine().Append(details);
            }

            if (exception != null)
            {
                text.AppendLine().Append(exception);
            }

            text.AppendLine();
            lock (FileLock)
            {
                try
                {
                    Directory.CreateDirectory(_directory);
                    File.AppendAllText(CurrentLogFile, text.ToString());
                }
                catch (IOException)
                {
                    // A log that cannot be written must not stop the application.
                }
                catch (UnauthorizedAccessException)
                {
                    // Likewise for a folder the user may not write to.
                }
            }
        }
    }
}
