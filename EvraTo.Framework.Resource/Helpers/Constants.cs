namespace EvraTo.Framework.Resource.Helpers
{
    /// <summary>
    /// Formats and binding values the views share.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// How dates are written in messages and grids.
        /// </summary>
        public const string ApplicationDateFormat = "dd-MMM-yyyy";

        /// <summary>
        /// What a cell shows when its binding cannot be resolved.
        /// </summary>
        public static readonly object CommonFallbackValue = string.Empty;

        /// <summary>
        /// What a cell shows when its bound value is null.
        /// </summary>
        public static readonly object CommonTargetNullValue = string.Empty;
    }
}
