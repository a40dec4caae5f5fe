namespace EvraTo.Framework.Common.Model.Marine.VesselComponentPerformance
{
    /// <summary>
    /// Limits shared by the engine and generator performance entries.
    /// </summary>
    public static class VesselComponentPerformanceConstants
    {
        /// <summary>
        /// The largest value a performance reading may take (the decimal(11,2) columns the readings are kept in).
        /// </summary>
        public const decimal DECIMAL_MAX_LIMIT = 999999999.99m;
    }
}
