namespace EvraTo.Framework.Common.ModuleNavigation.Common
{
    /// <summary>
    /// The view names and parameter keys of the Common area; each view name is the name the view is
    /// registered under.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The format of dates with times shown to the user.
        /// </summary>
        public const string ApplicationLongDateTimeFormat = "dd-MMM-yyyy HH:mm";

        /// <summary>
        /// The key CoyCurrencyId.
        /// </summary>
        public const string CoyCurrencyId = "CoyCurrencyId";

        /// <summary>
        /// The company id of the head office: the all-zero id, the company whose vessels need no office limit.
        /// </summary>
        public const string HeadOfficeCoyId = "0000";

        /// <summary>
        /// The key InventoryStatus.
        /// </summary>
        public const string InventoryStatus = "InventoryStatus";

        /// <summary>
        /// The key InvoiceCurrencyId.
        /// </summary>
        public const string InvoiceCurrencyId = "InvoiceCurrencyId";

        /// <summary>
        /// The key RecoveryLines.
        /// </summary>
        public const string RecoveryLines = "RecoveryLines";

        /// <summary>
        /// The key SelectedVoucherLine.
        /// </summary>
        public const string SelectedVoucherLine = "SelectedVoucherLine";
    }
}
