using System.Collections.Generic;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.PurchasingInterfaceMonitoring
{
    /// <summary>
    /// The navigation of the PurchasingInterfaceMonitoring area: each method opens the registered view its name stands for.
    /// </summary>
    public class PurchasingInterfaceMonitoringNavigation : BaseModuleNavigation, IPurchasingInterfaceMonitoringNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public PurchasingInterfaceMonitoringNavigation(IModuleService moduleService)
            : base("PurchasingInterfaceMonitoring", moduleService)
        {
        }

        /// <inheritdoc />
        public void FileContentsNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, string fileContents)
        {
            NavigateToView("PurchasingInterfacesMonitorDashboard", "DialogFileContents", navigationContext, new Dictionary<string, object> { { "FileContents", fileContents } });
        }
    }
}
