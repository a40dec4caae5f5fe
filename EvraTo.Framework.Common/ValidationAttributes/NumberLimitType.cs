namespace EvraTo.Framework.Common.ValidationAttributes
{
    /// <summary>
    /// Whether a bound of a <see cref="NumberValidationAttribute"/> applies.
    /// </summary>
    public enum NumberLimitType
    {
        /// <summary>
        /// No bound.
        /// </summary>
        Unlimited,

        /// <summary>
        /// The given bound applies.
        /// </summary>
        Limited
    }
}
