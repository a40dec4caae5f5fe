namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Gives vessel positions, images and weather; its calls come with the data-service clients.
    /// </summary>
    public class VesselInfoService : IVesselInfoService
    {
    }
}
