namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Gives the signed-in user and the session's settings.
    /// </summary>
    public partial interface IUserSessionDataService
    {
    }
}
