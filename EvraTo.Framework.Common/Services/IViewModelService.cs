namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Placeholder for the view-model service (written with the infrastructure) that the view models reach as VMService.
    /// </summary>
    public interface IViewModelService
    {
    }
}
