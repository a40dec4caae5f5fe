namespace EvraTo.Framework.Common.ModuleNavigation.PcInventory
{
    /// <summary>
    /// Opens the views of the PcInventory area.
    /// </summary>
    public interface IPcInventoryNavigation
    {
        /// <summary>
        /// Opens the view AddEditPcInventoryViewNavigation stands for.
        /// </summary>
        void AddEditPcInventoryViewNavigation(EvraTo.Framework.Common.Services.INavigationContext navigationContext, EvraTo.Framework.Common.ModuleNavigation.PCInventory.PCInventoryNavParameter parameter);
    }
}
