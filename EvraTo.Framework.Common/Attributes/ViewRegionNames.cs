namespace EvraTo.Framework.Common.Attributes
{
    /// <summary>
    /// The names of the shell regions a view model is exported to.
    /// </summary>
    public static class ViewRegionNames
    {
        /// <summary>
        /// The region of a view's context (side) panel.
        /// </summary>
        public const string ContextRegionName = "ContextRegion";

        /// <summary>
        /// The region of a view's navigation panel.
        /// </summary>
        public const string NavigationRegionName = "NavigationRegion";
    }
}
