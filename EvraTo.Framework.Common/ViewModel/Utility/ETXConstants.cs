namespace EvraTo.Framework.Common.ViewModel.Utility
{
    /// <summary>
    /// The identifiers of the environmental transaction types.
    /// </summary>
    public static class ETXConstants
    {
        /// <summary>
        /// A garbage discharge.
        /// </summary>
        public const string GARBAGE_DISCHARGE = "GARBAGE_DISCHARGE";
    }
}
