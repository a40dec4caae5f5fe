namespace EvraTo.Framework.Common.ModuleNavigation.PurchasingInterfaceMonitoring
{
    /// <summary>
    /// Opens the views of the PurchasingInterfaceMonitoring area.
    /// </summary>
    public partial interface IPurchasingInterfaceMonitoringNavigation
    {
    }
}
