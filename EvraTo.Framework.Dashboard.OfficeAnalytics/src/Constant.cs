/*
 * Holds compile-time string constants for the office analytics dashboard: coded identifiers, view
 * and resource key names, navigation addresses, a document file name and the module name. Because
 * they are const, each value is copied into every consuming assembly at build time, so changing
 * one means rebuilding those assemblies too.
 */
namespace EvraTo.Framework.Dashboard.OfficeAnalytics
{
    public static class Constant
    {
        public const string RightShipWebsite = @"https://www.rightship.com/";
        /// <summary>
        /// These coded identifiers are opaque values; keep them character for character, since a
        /// changed code would no longer match whatever it is compared with.
        /// </summary>
        public const string VerySeriousSeverity = "INCMAN000004";
        public const string SeriousSeverity = "INCMAN000002";
        public const string ModerateSeverity = "INCMAN000005";
        public const string IncidentHazoccType = "INCMAN000028";
        public const string HazOccMaxView = "HazocMaxView";
        public const string CertificateOverdueView = "CertificateOverdueView";

        public const string SiteTypeLayover = "GLAS00000009";
        public const string SiteTypeAtSea = "GLAS00000037";
        public const string SiteTypeAtPort = "GLAS00000036";
        public const string AllOffice = "All Offices";
        public const string Offices = "Offices";

        /// <summary>
        /// Key names like these are plain strings, so the compiler cannot catch a misspelling; it
        /// only shows where the key is looked up.
        /// </summary>
        public const string AlertGeometry = "AlertGeometry";
        public const string ChangeSupplierGeometry = "ChangeSupplierGeometry";
        public const string DashboardTechnicalManagerOnRefresh = "SSDashboardTechnicalManagerOnRefresh";
        public const string DashboardTechnicalManagerFetchLTI = "DashboardTechnicalManagerFetchLTI";

        public const string NavigateURI = "https://www.google.com/url?q=http://portal.example:200/&sa=D&source=hangouts&ust=1590039556907000&usg=AFQjCNHwnVBrBx486AAQ4GoeBgt7GYlssQ";
        
        public const string NavigateFleetPerformanceDashboardCustomer = "http://reports.example/Reports/Pages/Report.aspx?ItemPath=%2fFleet+Performance+Dashboard%2fCustomer%2fReports%2fCustomer+Ranking";
        public const string NavigateFleetPerformanceDashboardCorrectiveActionPlans = "https://intranet.example/sites/marineoperations/SitePages/Fleet%20Performance%20Dashboard.aspx";

        public const string ViewAsAtDate = "ViewAsAtDate";
        public const string KpiDetails = "KpiDetails";
        public const string FPInstructionDocumentNameWithFormat = "FleetPerformanceInstructions.pdf";
        public const string VesselChartOfAccountsGeometry = "VesselChartOfAccountsGeometry";
        public const string ModuleName = "OfficeAnalyticsDashboard";
    }
}
