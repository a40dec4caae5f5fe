// Stand-in for Prism's ILoggerFacade: the logger Prism writes to.
namespace Microsoft.Practices.Prism.Logging
{
    /// <summary>
    /// Writes log entries.
    /// </summary>
    public interface ILoggerFacade
    {
        /// <summary>
        /// Writes <paramref name="message"/>.
        /// </summary>
        void Log(string message, Category category, Priority priority);
    }
}
