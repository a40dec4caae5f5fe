namespace EvraTo.Framework.Common.ModuleNavigation.ProcurementMaintenance
{
    /// <summary>
    /// Opens the views of the ProcurementMaintenance area.
    /// </summary>
    public partial interface IProcurementMaintenanceNavigation
    {
    }
}
