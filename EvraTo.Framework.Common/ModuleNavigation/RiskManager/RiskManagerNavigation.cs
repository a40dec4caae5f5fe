using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.RiskManager
{
    /// <summary>
    /// The navigation of the RiskManager area: each method opens the registered view its name stands for.
    /// </summary>
    public class RiskManagerNavigation : BaseModuleNavigation, IRiskManagerNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public RiskManagerNavigation(IModuleService moduleService)
            : base("RiskManager", moduleService)
        {
        }

    }
}
