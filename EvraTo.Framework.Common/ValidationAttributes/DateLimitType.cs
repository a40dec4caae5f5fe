namespace EvraTo.Framework.Common.ValidationAttributes
{
    /// <summary>
    /// Whether a part (year, month, day) of a <see cref="DateValidationAttribute"/> bound is given.
    /// </summary>
    public enum DateLimitType
    {
        /// <summary>
        /// The part is not given: the bound takes the year, month or day of today.
        /// </summary>
        Unlimited,

        /// <summary>
        /// The given part applies.
        /// </summary>
        Limited
    }
}
