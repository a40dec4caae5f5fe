namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Gives the user's login state and access tokens.
    /// </summary>
    public partial interface ISecurityService
    {
    }
}
