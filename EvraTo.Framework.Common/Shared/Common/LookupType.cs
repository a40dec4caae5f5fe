namespace EvraTo.Framework.Common.Shared.Common
{
    /// <summary>
    /// The lookup lists the lookup cache service keeps.
    /// </summary>
    public enum LookupType
    {
        /// <summary>
        /// The currencies.
        /// </summary>
        Currency
    }
}
