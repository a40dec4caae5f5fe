namespace EvraTo.Framework.Common.Model
{
    /// <summary>
    /// The modules a failure or a security key is reported against; the name is the module's code.
    /// </summary>
    public enum Modules
    {
        /// <summary>
        /// Crewing.
        /// </summary>
        CRW,

        /// <summary>
        /// Ledger.
        /// </summary>
        Ledger
    }
}
