/*
 * Gathers the module's fixed strings in one place: severity and site-type codes, the module name,
 * view and geometry resource keys, refresh and fetch event names, and absolute web addresses used
 * for navigation.
 */
namespace EvraTo.Framework.Dashboard.TechnicalManager
{
    public static class Constant
    {

        public const string RightShipWebsite = "https://www.rightship.com/";
        /// <summary>
        /// Keep the exact text of these codes, since nothing here derives, parses or validates
        /// them.
        /// </summary>
        public const string VerySeriousSeverity = "INCMAN000004";
        public const string SeriousSeverity = "INCMAN000002";
        public const string ModuleName = "SeniorManagersAndDirectorsDashboard";
        /// <summary>
        /// Holds the same string as ViewKeys.HazOccView and ViewKeys.HazOccMax, so all three name
        /// one view.
        /// </summary>
        public const string HazOccMaxView = "HazocMaxView";
        public const string CertificateOverdueView = "CertificateOverdueView";
        public const string SiteTypeLayover = "GLAS00000009";
        public const string SiteTypeAtSea = "GLAS00000037";
        public const string SiteTypeAtPort = "GLAS00000036";
        public const string AllOffice = "All Offices";
        public const string Offices = "Offices";
        public const string AlertGeometry = "AlertGeometry";
        public const string ChangeSupplierGeometry = "ChangeSupplierGeometry";
        public const string DashboardTechnicalManagerOnRefresh = "DashboardTechnicalManagerOnRefresh";
        public const string DashboardTechnicalManagerFetchLTI = "DashboardTechnicalManagerFetchLTI";
        /// <summary>
        /// NavigateURI is a verbatim string that ends in a slash, so a relative path can be
        /// appended to it directly.
        /// </summary>
        public const string NavigateURI = @"http://portal.example:200/";
        public const string NavigateFleetPerformanceDashboardCustomer = "http://reports.example/Reports/Pages/Report.aspx?ItemPath=%2fFleet+Performance+Dashboard%2fCustomer%2fReports%2fCustomer+Ranking";
        public const string NavigateFleetPerformanceDashboardCorrectiveActionPlans = "https://intranet.example/sites/marineoperations/SitePages/Fleet%20Performance%20Dashboard.aspx";
    }
}
