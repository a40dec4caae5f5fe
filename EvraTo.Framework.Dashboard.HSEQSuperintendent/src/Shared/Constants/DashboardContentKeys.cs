namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Constants
{
    /// <summary>
    /// DashboardContentKeys
    /// </summary>
    internal static class DashboardContentKeys
    {
        /// <summary>
        /// The activities content key
        /// </summary>
        public const string Activities = "ActivitiesContentKey";

        /// <summary>
        /// The hazardous occurrences content key
        /// </summary>
        public const string HazardousOccurrences = "HazardousOccurrencesContentKey";

        /// <summary>
        /// The inspections content key
        /// </summary>
        public const string Inspections = "InspectionsContentKey";

        /// <summary>
        /// The vessel status content key
        /// </summary>
        public const string VesselStatus = "VesselStatusContentKey";

        /// <summary>
        /// The crew appraisal
        /// </summary>
        public const string CrewAppraisal = "CrewAppraisalContentKey";

        /// <summary>
        /// The crew pending approval
        /// </summary>
        public const string CrewPendingApproval = "CrewPendingApprovalContentKey";

        /// <summary>
        /// The job analysis
        /// </summary>
        public const string JobSafetyAnalysis = "JobSafetyAnalysisContentKey";

        /// <summary>
        /// The office analysis
        /// </summary>
        public const string OfficeSafetyAnalysis = "OfficeSafetyAnalysisContentKey";

        /// <summary>
        /// The targets
        /// </summary>
        public const string Targets = "TargetsContentKey";

        /// <summary>
        /// The work and rest hours
        /// </summary>
        public const string WorkAndRestHours = "WorkAndRestHoursContentKey";

        /// <summary>
        /// The performance overview
        /// </summary>
        public const string PerformanceOverview = "HSEQPerformanceContentKey";

        /// <summary>
        /// The hseq drills and campaign
        /// </summary>
        public const string HSEQDrillsAndCampaign = "HSEQDrillsAndCampaignContentKey";

        /// <summary>
        /// The hseq certificates
        /// </summary>
        public const string HSEQCertificates = "HSEQCertificatesContentKey";

        /// <summary>
        /// The feed
        /// </summary>
        public const string Feed = "FeedContentKey";

        /// <summary>
        /// The management of change
        /// </summary>
        public const string ManagementOfChange = "ManagementOfChangeContentKey";

        /// <summary>
        /// The control of work
        /// </summary>
        public const string ControlOfWork = "ControlOfWorkContentKey";
    }
}
