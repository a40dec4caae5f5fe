using System;
using System.IO;

namespace EvraTo.Framework.AppUpdater.Helpers
{
    /// <summary>
    /// Crate Log of Monitoring
    /// </summary>
    public class LogMonitoring
    {
        /// <summary>
        /// One writer at a time: the data-service clients write their shared log from many threads at once
        /// (a dashboard's loads fail together), and a second writer while the file is open fails with a
        /// sharing violation that escapes the clients' catch blocks.
        /// </summary>
        private static readonly object FileLock = new object();
        private string root;
        private string _path;
        /// <summary>
        /// Initializes a new instance of the <see cref="LogMonitoring"/> class.
        /// </summary>
        /// <param name="fileName"></param>
        public LogMonitoring(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                fileName = "UpdaterLog";
            }

            root = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Updater Logs"); ;
            this._path = Path.Combine(root, fileName + DateTime.Now.Date.ToString("yyyyMMdd") + ".txt");
            if (!Directory.Exists(root))
            {
                Directory.CreateDirectory(root);
            }

            lock (FileLock)
            {
                File.AppendAllText(_path, "----------------------------------------------------------------------------------------- " + Environment.NewLine);
            }

        }
        /// <summary>
        /// Method to write logs
        /// </summary>
        /// <param name="message">Message</param>
        public void WriteLog(string message)
        {
            lock (FileLock)
            {
                File.AppendAllText(_path, DateTime.Now.ToString() + " - " + message + Environment.NewLine);
            }
        }
        /// <summary>
        /// Method to open logs
        /// </summary>
        public void OpenLogs()
        {
            System.Diagnostics.Process.Start(_path);
        }
    }
}
