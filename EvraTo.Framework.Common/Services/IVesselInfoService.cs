namespace EvraTo.Framework.Common.Services
{
    /// <summary>
    /// Gives vessel positions, images and weather.
    /// </summary>
    public interface IVesselInfoService
    {
    }
}
