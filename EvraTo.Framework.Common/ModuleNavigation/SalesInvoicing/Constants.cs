namespace EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing
{
    /// <summary>
    /// The view names and parameter keys of the SalesInvoicing area; each view name is the name the view is
    /// registered under.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The key SalesShipmentDetailNavigationView.
        /// </summary>
        public const string SalesShipmentDetailNavigationView = "SalesShipmentDetailNavigationView";
    }
}
