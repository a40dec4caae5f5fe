namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Reads and stores user settings.
    /// </summary>
    public partial interface IConfigurationService
    {
    }
}
