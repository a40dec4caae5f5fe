namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Writes the application log.
    /// </summary>
    public partial interface ILoggerService
    {
    }
}
