namespace EvraTo.Framework.Resource.Resources
{
    /// <summary>
    /// Validation messages of the gross payroll fields. Each constant names the static property that
    /// holds its message, as ErrorMessageResourceName expects.
    /// </summary>
    public static class GPYRValidationResources
    {
        public const string Validation_Required = "Validation_RequiredText";

        public static string Validation_RequiredText => "{0} is required.";

        public const string Validation_MaxLength = "Validation_MaxLengthText";

        public static string Validation_MaxLengthText => "{0} cannot be longer than {1} characters.";
    }
}
