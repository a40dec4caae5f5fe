using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.PcInventory
{
    /// <summary>
    /// The navigation of the PcInventory area: each method opens the registered view its name stands for.
    /// </summary>
    public class PcInventoryNavigation : BaseModuleNavigation, IPcInventoryNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public PcInventoryNavigation(IModuleService moduleService)
            : base("PcInventory", moduleService)
        {
        }

    }
}
