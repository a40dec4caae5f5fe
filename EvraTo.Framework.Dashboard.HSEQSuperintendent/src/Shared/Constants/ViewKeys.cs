namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Constants
{
    /// <summary>
    /// ViewKeys
    /// </summary>
    internal static class ViewKeys
    {
        /// <summary>
        /// Overview
        /// </summary>
        public const string Overview = "OverviewView";

        /// <summary>
        /// Activities
        /// </summary>
        public const string Activities = "ActivitiesView";

        /// <summary>
        /// ActivitiesListMax
        /// </summary>
        public const string ActivitiesMax = "ActivitiesMaxView";

        /// <summary>
        /// HazOccView
        /// </summary>
        public const string HazOccView = "HazardousOccurencesView";

        /// <summary>
        /// HazOccView
        /// </summary>
        public const string HazOccMax = "MarineSuperintendentHazardousOccurencesMaxView";

        /// <summary>
        /// JobSafetyView
        /// </summary>
        public const string JobSafetyView = "IXMETORJobSafetyAnalysisView";

        /// <summary>
        /// JobSafetyView
        /// </summary>
        public const string JobSafetyMax = "IXMETORJobSafetyAnalysisMaxView";

        /// <summary>
        /// The office safety maximum
        /// </summary>
        public const string OfficeSafetyMax = "IXMETOROfficeSafetyAnalysisMaxView";

        /// <summary>
        /// VesselStatus
        /// </summary>
        public const string VesselStatus = "MarineSuperintendentVesselStatusView";

        /// <summary>
        /// VesselStatus
        /// </summary>
        public const string VesselStatusMax = "MarineSuperintendentVesselStatusMaxView";

        /// <summary>
        /// CrewPendingApprovalDetailsView
        /// </summary>
        public const string CrewPendingApprovalDetailsView = "CrewPendingApprovalDetailsView";

        /// <summary>
        /// CrewAppraisal
        /// </summary>
        public const string CrewAppraisal = "FSCrewAppraisalDetailsView";

        /// <summary>
        /// ActivitiesList
        /// </summary>
        public const string ActivitiesList = "HSEQActivitiesListView";

        /// <summary>
        /// ActivitiesChart
        /// </summary>
        public const string ActivitiesChart = "ActivitiesChartView";

        /// <summary>
        /// ActivitiesCalendar
        /// </summary>
        public const string ActivitiesCalendar = "ActivitiesCalendarView";

        /// <summary>
        /// VesselStatusMap
        /// </summary>
        public const string VesselStatusMap = "VesselStatusMapView";

        /// <summary>
        /// VesselStatusTimeline
        /// </summary>
        public const string VesselStatusTimeline = "VesselStatusTImeline";

        /// <summary>
        /// WorkRestHours
        /// </summary>
        public const string HSEQWorkAndRestDetailsView = "HSEQWorkAndRestDetailsView";

        /// <summary>
        /// WorkRestHorursMax
        /// </summary>
        public const string HSEQWorkAndRestHoursView = "HSEQWorkAndRestHoursView";

        /// <summary>
        /// The targets
        /// </summary>
        public const string TargetsView = "TargetsView";

        /// <summary>
        /// Performance
        /// </summary>
        public const string Performance = "HSEQPerformanceSummaryDetailsView";

        /// <summary>
        /// Navigation key for the drills and campaign activities view. It must equal the name the
        /// view is registered under. The member says "Activity" but the value says "Activities",
        /// and navigation uses only the value.
        /// </summary>
        public const string HSEQDrillsAndCampaignActivityView = "HSEQDrillsAndCampaignActivitiesView";

        /// <summary>
        /// Navigation key for the drills and campaign activities list. It is a different view from
        /// ActivitiesList ("HSEQActivitiesListView"), so don't use the two keys in place of each
        /// other.
        /// </summary>
        public const string HSEQDrillsAndCampaignActivitiesListView = "HSEQDrillsAndCampaignActivitiesListView";

        /// <summary>
        /// Feed View
        /// </summary>
        public const string FeedView = "FeedView";

        /// <summary>
        /// Default View
        /// </summary>
        public const string DefaultView = "DefaultView";

        /// <summary>
        /// Certificates maximised view. The value starts with "Marine", not "HSEQ", like other
        /// Marine and IXMETOR view names in this class. A search by the HSEQ prefix will not find it.
        /// </summary>
        public const string CertificatesMax = "MarineCertificatesMaxView";

        /// <summary>
        /// The hseq management of change maximum
        /// </summary>
        public const string HSEQManagementOfChangeMaxView = "HSEQManagementOfChangeMaxView";

        /// <summary>
        /// The marine control of work dashboard Maximum
        /// </summary>
        public const string MarineControlOfWorkDashboardMaxView = "MarineControlOfWorkDashboardMaxView";

    }
}
