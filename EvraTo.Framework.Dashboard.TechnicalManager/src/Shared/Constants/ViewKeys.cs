/*
 * Maps short names to the view-name strings under which views are keyed, most of them ending in
 * View.
 */
namespace EvraTo.Framework.Dashboard.TechnicalManager.Shared.Constants
{
    /// <summary>
    /// Navigation and Dependency resolptuion ViewKeys keys.
    /// </summary>
    static class ViewKeys
    {
        public const string Kpi = "KpiView";
        public const string Overview = "OverviewView";
        public const string UrgentIssues = "UrgentIssuesView";
        public const string Activities = "ActivitiesView";
        public const string ActivitiesMax = "ActivitiesMaxView";
        /// <summary>
        /// HazOccView and HazOccMax hold the same string, as does Constant.HazOccMaxView, so all
        /// three resolve to one view.
        /// </summary>
        public const string HazOccView = "HazocMaxView";
        public const string HazOccMax = "HazocMaxView";
        public const string ProcurementAndBudget = "ProcurementAndBudgetView";
        public const string ProcurementMax = "ProcurementAndBudgetMaxView";
        public const string VesselStatus = "VesselStatusView";
        public const string VesselStatusMax = "VesselStatusMaxView";
        public const string ActivitiesList = "ActivitiesListView";
        public const string ActivitiesCalendar = "ActivitiesCalendarView";
        public const string ProcurementBudget = "ProcurementBudgetView";
        public const string ProcurementOrderStatus = "ProcurementOrderStatusView";
        public const string ProcurementBudgetMax = "ProcurementBudgetMaxView";
        public const string VesselStatusMap = "VesselStatusMapView";
        public const string VesselStatusTimeline = "VesselStatusTImeline";
    }
}
