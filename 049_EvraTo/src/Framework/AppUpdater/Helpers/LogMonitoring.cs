using System;
using System.IO;

namespace EvraTo.Framework.AppUpdater.Helpers
{
    /// <summary>
    /// Crate Log of Monitoring
    /// </summary>
    public class LogMonitoring
    {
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

            File.AppendAllText(_path, "----------------------------------------------------------------------------------------- " + Environment.NewLine);

        }
        /// <summary>
        /// Method to write logs
        /// </summary>
        /// <param name="message">Message</param>
        public void WriteLog(string message)
        {
            File.AppendAllText(_path, DateTime.Now.ToString() + " - " + message + Environment.NewLine);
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
