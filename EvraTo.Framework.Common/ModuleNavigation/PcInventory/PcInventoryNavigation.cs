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

        /// <inheritdoc />
        public void AddEditPcInventoryViewNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PCInventory.PCInventoryNavParameter parameter)
        {
            NavigateToView("PCInventory", "AddEditPcInventoryDialogView", navigationContext, parameter);
        }
    }
}
