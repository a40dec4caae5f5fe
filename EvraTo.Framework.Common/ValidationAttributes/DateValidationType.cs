namespace EvraTo.Framework.Common.ValidationAttributes
{
    /// <summary>
    /// Which bound a <see cref="DateValidationAttribute"/> sets.
    /// </summary>
    public enum DateValidationType
    {
        /// <summary>
        /// The earliest accepted date.
        /// </summary>
        MinimumDate,

        /// <summary>
        /// The latest accepted date.
        /// </summary>
        MaximumDate
    }
}
