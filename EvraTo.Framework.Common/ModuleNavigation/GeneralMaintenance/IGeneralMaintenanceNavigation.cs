namespace EvraTo.Framework.Common.ModuleNavigation.GeneralMaintenance
{
    /// <summary>
    /// Opens the views of the GeneralMaintenance area.
    /// </summary>
    public partial interface IGeneralMaintenanceNavigation
    {
    }
}
