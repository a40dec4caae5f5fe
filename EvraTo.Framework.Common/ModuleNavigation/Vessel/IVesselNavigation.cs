namespace EvraTo.Framework.Common.ModuleNavigation.Vessel
{
    /// <summary>
    /// Opens the views of the Vessel area.
    /// </summary>
    public partial interface IVesselNavigation
    {
    }
}
