namespace EvraTo.Framework.Common.ModuleNavigation.AccountsReceivable
{
    /// <summary>
    /// The view names and parameter keys of the AccountsReceivable area; each view name is the name the view is
    /// registered under.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The format of dates shown to the user.
        /// </summary>
        public const string ApplicationDateFormat = "dd-MMM-yyyy";
    }
}
