namespace EvraTo.Framework.Common.ModuleNavigation.HazOcs
{
    /// <summary>
    /// The view names and parameter keys of the HazOcs area; each view name is the name the view is
    /// registered under.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The format of dates with times shown to the user.
        /// </summary>
        public const string ApplicationLongDateTimeFormat = "dd-MMM-yyyy HH:mm";

        /// <summary>
        /// The key HazOccLandingPageView.
        /// </summary>
        public const string HazOccLandingPageView = "HazOccLandingPageView";
    }
}
