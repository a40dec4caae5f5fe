/*
 * Defines string keys for UI regions, all sharing the Dashboard.TechnicalManager prefix and ending
 * in Region.
 */
namespace EvraTo.Framework.Dashboard.TechnicalManager.Shared.Constants
{
    /// <summary>
    /// Navigation and Dependency resolptuion region keys.
    /// </summary>
    static class RegionKeys
    {
        public const string Kpi = "Dashboard.TechnicalManager.KpiRegion";
        public const string UrgentIssues = "Dashboard.TechnicalManager.UrgentIssuesRegion";
        public const string Overview = "Dashboard.TechnicalManager.OverviewRegion";
        public const string Activities = "Dashboard.TechnicalManager.ActivitiesRegion";
        public const string HazardousOccurrences = "Dashboard.TechnicalManager.HazOccRegion";
        public const string VesselStatus = "Dashboard.TechnicalManager.VesselStatusRegion";
        public const string ProcurementAndBudget = "Dashboard.TechnicalManager.ProcurementAndBudgetRegion";
        /// <summary>
        /// The Content and MaxContent keys are strings different from the section keys above, so
        /// each one names its own region.
        /// </summary>
        public const string ActivitiesContent = "Dashboard.TechnicalManager.ActivitiesContentRegion";
        public const string ProcurementContent = "Dashboard.TechnicalManager.ProcurementContentRegion";
        /// <summary>
        /// Among these keys, ActivitiesContent has no Max counterpart.
        /// </summary>
        public const string ProcurementMaxContent = "Dashboard.TechnicalManager.ProcurementMaxContentRegion";
        public const string VesselStatusContent = "Dashboard.TechnicalManager.VesselStatusContentRegion";
        public const string VesselStatusMaxContent = "Dashboard.TechnicalManager.VesselStatusMaxContentRegion";
    }
}
