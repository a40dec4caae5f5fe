namespace EvraTo.Framework.Common.Services.Default
{
    /// <summary>
    /// Service for sea routes between positions and the weather along them, used by the vessel
    /// position and status views.
    /// </summary>
    public class SeaRoutesService
    {
    }
}
