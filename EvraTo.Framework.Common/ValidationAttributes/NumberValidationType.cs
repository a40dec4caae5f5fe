namespace EvraTo.Framework.Common.ValidationAttributes
{
    /// <summary>
    /// Which numbers a <see cref="NumberValidationAttribute"/> accepts.
    /// </summary>
    public enum NumberValidationType
    {
        /// <summary>
        /// Any number, negative ones included.
        /// </summary>
        AllowNegative,

        /// <summary>
        /// Numbers greater than zero only.
        /// </summary>
        MustNotBeZeroOrNegative
    }
}
