namespace EvraTo.Framework.Common.ModuleNavigation.OfficeHazOcc
{
    /// <summary>
    /// Opens the views of the OfficeHazOcc area.
    /// </summary>
    public partial interface IOfficeHazOccNavigation
    {
    }
}
