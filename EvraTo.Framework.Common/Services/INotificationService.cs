namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// INotificationService.
    /// </summary>
    public partial interface INotificationService
    {
    }
}
