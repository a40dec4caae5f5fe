using System;
using System.Diagnostics;

namespace EvraTo.Framework.Common.Module.Provider
{
    /// <summary>
    /// Writes diagnostic messages to the trace listeners, stamped with the time.
    /// </summary>
    public class LoggingProvider
    {
        /// <summary>
        /// Writes a debug message.
        /// </summary>
        public void Debug(string message)
        {
            Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} DEBUG {1}", DateTime.Now, message));
        }
    }
}
