namespace EvraTo.Framework.Common.ModuleNavigation.MarineMaintenance
{
    /// <summary>
    /// Opens the views of the MarineMaintenance area.
    /// </summary>
    public partial interface IMarineMaintenanceNavigation
    {
    }
}
