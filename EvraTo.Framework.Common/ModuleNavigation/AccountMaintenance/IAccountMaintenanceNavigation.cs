namespace EvraTo.Framework.Common.ModuleNavigation.AccountMaintenance
{
    /// <summary>
    /// Opens the views of the AccountMaintenance area.
    /// </summary>
    public partial interface IAccountMaintenanceNavigation
    {
    }
}
