namespace EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm
{
    /// <summary>
    /// Opens the views of the InventoryLandingForm area.
    /// </summary>
    public partial interface IInventoryLandingFormNavigation
    {
    }
}
