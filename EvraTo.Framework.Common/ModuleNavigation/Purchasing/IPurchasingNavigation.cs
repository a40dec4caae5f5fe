namespace EvraTo.Framework.Common.ModuleNavigation.Purchasing
{
    /// <summary>
    /// Opens the views of the Purchasing area.
    /// </summary>
    public partial interface IPurchasingNavigation
    {
    }
}
