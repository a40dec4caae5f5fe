namespace EvraTo.Framework.Dashboard.HSEQSuperintendent.Shared.Constants
{
    /// <summary>
    /// RegionKeys
    /// </summary>
    internal static class RegionKeys
    {
        /// <summary>
        /// HSEQ Superintendent KPI
        /// </summary>
        public const string HSEQSuperintendentKpi = "Dashboard.HSEQSuperintendent.KpiRegion";

        /// <summary>
        /// HSEQ Superintendent Overview
        /// </summary>
        public const string HSEQSuperintendentOverview = "Dashboard.HSEQSuperintendent.HSEQOverviewRegion";

        /// <summary>
        /// HSEQ Superintendent Activities
        /// </summary>
        public const string HSEQSuperintendentActivities = "Dashboard.HSEQSuperintendent.ActivitiesRegion";

        /// <summary>
        /// HSEQ Superintendent HazOcc
        /// </summary>
        public const string HSEQSuperintendentHazardousOccurrencesHSEQ = "Dashboard.HSEQSuperintendent.HSEQHazOccRegion";

        /// <summary>
        /// HSEQ Superintendent VesselStatus
        /// </summary>
        public const string HSEQSuperintendentVesselStatusHSEQ = "Dashboard.HSEQSuperintendent.HSEQVesselStatusRegion";

        /// <summary>
        /// HSEQ Superintendent IXMETORJobSafetyAnalysis
        /// </summary>
        public const string HSEQSuperintendentJobSafetyAnalysisHSEQ = "Dashboard.HSEQSuperintendent.JobSafetyAnalysisRegion";

        /// <summary>
        /// HSEQ Superintendent IXMETOROfficeSafetyAnalysis
        /// </summary>
        public const string HSEQSuperintendentOfficeSafetyAnalysisHSEQ = "Dashboard.HSEQSuperintendent.OfficeSafetyAnalysisRegion";

        /// <summary>
        /// HSEQ Superintendent Work And Rest
        /// </summary>
        public const string HSEQSuperintendentWorkAndRestHoursHSEQ = "Dashboard.HSEQSuperintendent.WorkAndRestHoursRegion";

        /// <summary>
        /// HSEQ Superintendent Performance 
        /// </summary>
        public const string Performances = "Dashboard.HSEQSuperintendent.PerformanceRegion";

        /// <summary>
        /// The hseq superintendent CrewAppraisal
        /// </summary>
        public const string HSEQSuperintendentCrewAppraisalHSEQ = "Dashboard.HSEQSuperintendent.CrewAppraisalContentRegion";

        /// <summary>
        /// HSEQ Superintendent Crew Pending Approval
        /// </summary>
        public const string HSEQSuperintendentCrewPendingApprovalHSEQ =
            "Dashboard.HSEQSuperintendent.CrewPendingApprovalRegion";

        /// <summary>
        /// HSEQSuperintendentActivitiesContent
        /// </summary>
        public const string HSEQSuperintendentActivitiesContent = "Dashboard.HSEQSuperintendent.ActivitiesContentRegion";

        /// <summary>
        /// HSEQSuperintendentVesselStatusContent
        /// </summary>
        public const string HSEQSuperintendentVesselStatusContent = "Dashboard.HSEQSuperintendent.HSEQVesselStatusContentRegion";

        /// <summary>
        /// HSEQSuperintendentVesselStatusMaxContent
        /// </summary>
        public const string HSEQSuperintendentVesselStatusMaxContent =
            "Dashboard.HSEQSuperintendent.HSEQVesselStatusMaxContentRegion";

        /// <summary>
        /// HSEQSuperintendentTargetsHSEQ
        /// </summary>
        public const string HSEQSuperintendentTargetsHSEQ = "Dashboard.HSEQSuperintendent.HSEQTargetsRegion";

        /// <summary>
        /// The HSEQ Superintendent Drills And Campaign 
        /// </summary>
        public const string HSEQSuperintendentDrillsAndCampaign = "Dashboard.HSEQSuperintendent.HSEQDrillsAndCampaignRegion";

        /// <summary>
        /// The HSEQ Superintendent Drills And Campaignactivities content 
        /// </summary>
        public const string HSEQSuperintendentDrillsAndCampaignActivitiesContent = "Dashboard.HSEQSuperintendent.HSEQDrillsAndCampaignActivitiesContentRegion";

        /// <summary>
        /// The HSEQ Superintendent Regs4 Ships Content
        /// </summary>
        public const string HSEQSuperintendentRegs4ShipsContent = "Dashboard.HSEQSuperintendent.HSEQSuperintendentRegs4ShipsContentRegion";

        /// <summary>
        /// The hseq superintendent certificates content
        /// </summary>
        public const string HSEQSuperintendentCertificatesContent = "Dashboard.HSEQSuperintendent.HSEQSuperintendentCertificatesContentRegion";

        /// <summary>
        /// Prism region name for the management of change tile. It must match, character for
        /// character, the name given to the region in the XAML. A region is found only by its exact
        /// name, and a name that matches no registered region fails the lookup. Every region name
        /// here starts with "Dashboard.HSEQSuperintendent.", which keeps these regions apart from
        /// those of other dashboards in the same region manager. Names must be unique within one
        /// region manager. Unlike several neighbouring names, this one ends in "Region" without
        /// "Content". Keep that in mind when matching it against XAML.
        /// </summary>
        public const string HSEQSuperintendentManagementOfChange = "Dashboard.HSEQSuperintendent.HSEQSuperintendentManagementOfChangeRegion";

        /// <summary>
        /// The hseq superintendent Control of work content
        /// </summary>
        public const string HSEQSuperintendentCowContent = "Dashboard.HSEQSuperintendent.HSEQSuperintendentCowRegion";

    }
}
