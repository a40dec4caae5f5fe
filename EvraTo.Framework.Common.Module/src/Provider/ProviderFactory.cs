namespace EvraTo.Framework.Common.Module.Provider
{
    /// <summary>
    /// Hands out the providers the views use, such as the log they trace their lifetime to.
    /// </summary>
    public static class ProviderFactory
    {
        private static readonly LoggingProvider _logging = new LoggingProvider();

        /// <summary>
        /// The log the views write their entry and exit to.
        /// </summary>
        public static LoggingProvider Logging
        {
            get { return _logging; }
        }
    }
}
