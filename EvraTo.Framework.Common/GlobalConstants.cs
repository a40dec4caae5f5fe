namespace EvraTo.Framework.Common
{
    /// <summary>
    /// Values the framework's views share.
    /// </summary>
    public static class GlobalConstants
    {
        /// <summary>
        /// The pause, in milliseconds, before a view loads its details on a refresh, so the view is shown first.
        /// </summary>
        public const int RefreshDelay = 500;
    }
}
