namespace EvraTo.Framework.Common.ModuleNavigation.Ledger
{
    /// <summary>
    /// Opens the views of the Ledger area.
    /// </summary>
    public partial interface ILedgerNavigation
    {
    }
}
