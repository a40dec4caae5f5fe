namespace EvraTo.Framework.PlannedMaintenance.ViewModel
{
    /// <summary>
    /// Names of the navigation parameters, used as dictionary keys through ToString().
    /// </summary>
    public enum NavigationParameterKey
    {
        VesselId,
        VesselName,
        ComponentId,
        CategoryId,
        WorkOrderId,
        ComponentListKey,
        AddSWO,
        ViewSWO
    }
}
