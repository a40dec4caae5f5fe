namespace EvraTo.Framework.Common.AppUtils
{
    /// <summary>
    /// Messages shown by the framework.
    /// </summary>
    public static class AppMessages
    {
        /// <summary>
        /// The message of a failed field rule; {0} is the field name.
        /// </summary>
        public const string VALIDATION_VIOLATION_MESSAGE = "{0} is required.";
    }
}
