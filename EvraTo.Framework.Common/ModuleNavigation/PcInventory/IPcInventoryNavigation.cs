namespace EvraTo.Framework.Common.ModuleNavigation.PcInventory
{
    /// <summary>
    /// Opens the views of the PcInventory area.
    /// </summary>
    public interface IPcInventoryNavigation
    {

    }
}
