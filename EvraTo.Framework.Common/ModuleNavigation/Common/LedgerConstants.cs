namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The names the ledger views share.
    /// </summary>
    public static class LedgerConstants
    {
        /// <summary>
        /// The names of the ledger lookups (imported with <c>using static</c>; none is read yet).
        /// </summary>
        public static class Lookups
        {
        }
    }
}
