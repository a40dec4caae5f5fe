using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.ModuleNavigation.ProcurementTOM
{
    /// <summary>
    /// The navigation of the ProcurementTOM area: each method opens the registered view its name stands for.
    /// </summary>
    public class ProcurementTOMNavigation : BaseModuleNavigation, IProcurementTOMNavigation
    {
        /// <summary>
        /// Creates the navigation of the area.
        /// </summary>
        public ProcurementTOMNavigation(IModuleService moduleService)
            : base("ProcurementTOM", moduleService)
        {
        }

    }
}
