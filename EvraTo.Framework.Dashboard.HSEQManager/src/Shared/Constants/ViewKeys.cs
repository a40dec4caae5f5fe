/*
 * Holds view names as string constants, grouped by dashboard area. All but one value end in
 * "View", and many views come with a "Max" variant named alongside the base view. All values are
 * distinct, so each constant names a single view.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.Shared.Constants
{
    /// <summary>
    /// This internal class lists view names. A member's name is not always its value. Activities is
    /// "HSEQManagerActivitiesView", and HazOccView is "HSEQManagerHazardousOccurencesView". Any match on a
    /// view compares the value exactly as written.
    /// </summary>
    static class ViewKeys
    {
        public const string Overview = "OverviewView";
        public const string Activities = "HSEQManagerActivitiesView";
        public const string ActivitiesMax = "ActivitiesMaxView";
        public const string OilMajorVettingView = "OilMajorVettingView";
        public const string WorkAndRestHoursView = "WorkAndRestHoursView";
        public const string HazOccView = "HSEQManagerHazardousOccurencesView";
        /// <summary>
        /// This value and the crew appraisal value carry prefixes, HSEQ and HSEQFS, that their
        /// member names leave out.
        /// </summary>
        public const string CrewPendingApprovalDetailsView = "HSEQCrewPendingApprovalDetailsView";
        public const string CrewAppraisal = "HSEQFSCrewAppraisalDetailsView";
        public const string HazOccMax = "HSEQManagerHazardousOccurencesMaxView";
        public const string PortStateContolView = "PortStateContolView";
        public const string TargetsView = "TargetsView";
        public const string TargetsMax = "TargetsMaxView";

        /// <summary>
        /// The member has no Max in its name, but the value is OfficeInspectionsODMaxView.
        /// </summary>
        public const string OfficeInspectionsOD = "OfficeInspectionsODMaxView";
        /// <summary>
        /// The member says JobSafety, while the value spells out JobSafetyAnalysisView.
        /// </summary>
        public const string JobSafetyView = "JobSafetyAnalysisView";
        public const string JobSafetyMax = "JobSafetyAnalysisMaxView";
        public const string OfficeSafetyMax = "OfficeSafetyAnalysisMaxView";
        public const string VesselStatus = "VesselStatusView";
        public const string VesselStatusMax = "VesselStatusMaxView";
        /// <summary>
        /// This value differs from VesselStatusMax only by its HSEQ prefix, and each names a
        /// different view.
        /// </summary>
        public const string HSEQVesselStatusMax = "HSEQVesselStatusMaxView";
        public const string VesselReplicationMax = "VesselReplicationMaxView";
        public const string CrewMax = "CrewMaxView";
        public const string CertificatesMax = "CertificatesMaxView";
        public const string WorkAndRestDetailsView = "WorkAndRestDetailsView";

        //Activities
        public const string ActivitiesList = "HSEQManagerActivitiesListView";
        public const string ActivitiesCalendar = "ActivitiesCalendarView";

        //KPI
        public const string KPI = "KPIView";
        public const string CultureComplianceChart = "CultureComplianceChartView";
        public const string CultureComplianceChartMax = "CultureComplianceChartMaxView";
        public const string InspectionsChart = "InspectionsChartView";
        public const string InspectionsChartMax = "InspectionsChartMaxView";
        public const string SafetyChart = "SafetyChartView";
        public const string SafetyChartMax = "SafetyChartMaxView";

        public const string VesselStatusMap = "VesselStatusMapView";
        /// <summary>
        /// This value is spelled "VesselStatusTImeline", with a capital I, and it is the only one
        /// without a View ending. A match must use it exactly as written.
        /// </summary>
        public const string VesselStatusTimeline = "VesselStatusTImeline";
        public const string HSEQMgrDrillsAndCampaignActivityView = "HSEQMgrDrillsAndCampaignActivityView";
        public const string HSEQMgrDrillsAndCampaingActivitiesListView = "HSEQMgrDrillsAndCampaingActivitiesListView";
        public const string FeedView = "FeedView";
        public const string ManagementOfChangeMaxView = "ManagementOfChangeMaxView";
        public const string ControlOfWorkDashboardMaxView = "ControlOfWorkDashboardMaxView";
    }
}
