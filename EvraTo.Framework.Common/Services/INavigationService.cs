namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// INavigationService.
    /// </summary>
    public partial interface INavigationService
    {
    }
}
