namespace EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance
{
    /// <summary>
    /// Opens the views of the CrewMaintenance area.
    /// </summary>
    public partial interface ICrewMaintenanceNavigation
    {
    }
}
