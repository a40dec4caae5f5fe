namespace EvraTo.Framework.Common.ModuleNavigation.AccountsPayable
{
    /// <summary>
    /// Opens the views of the AccountsPayable area.
    /// </summary>
    public partial interface IAccountsPayableNavigation
    {
    }
}
