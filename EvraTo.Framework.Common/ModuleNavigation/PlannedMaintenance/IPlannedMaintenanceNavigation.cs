namespace EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance
{
    /// <summary>
    /// Opens the views of the PlannedMaintenance area.
    /// </summary>
    public partial interface IPlannedMaintenanceNavigation
    {
    }
}
