namespace EvraTo.Framework.Common.ValidationAttributes
{
    /// <summary>
    /// When a <see cref="ValidationAttribute"/> rule is checked.
    /// </summary>
    public enum CustomValidationLevel
    {
        /// <summary>
        /// Checked when the user's input is validated (on save), and again on later changes.
        /// </summary>
        CustomUserLevel
    }
}
