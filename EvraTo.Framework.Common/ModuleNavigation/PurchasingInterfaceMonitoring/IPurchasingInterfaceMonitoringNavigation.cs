namespace EvraTo.Framework.Common.ModuleNavigation.PurchasingInterfaceMonitoring
{
    /// <summary>
    /// Opens the views of the PurchasingInterfaceMonitoring area.
    /// </summary>
    public interface IPurchasingInterfaceMonitoringNavigation
    {
        /// <summary>
        /// Opens the view FileContentsNavigation stands for.
        /// </summary>
        void FileContentsNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fileContents);
    }
}
