/*
 * Lists region names as string constants. Every value starts with "Dashboard.HSEQManager." and
 * ends in "Region", so all regions share one prefix. Member names and values do not always line
 * up, so a lookup must use the value exactly as written. The class has no access modifier, so it
 * is internal.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.Shared.Constants
{
    static class RegionKeys
    {
        /// <summary>
        /// The member ends in KpiHSEQ, but the value is HSEQManagerKpiRegion. The separate KPI
        /// content region spells KPI in capitals, so the two values stay distinct.
        /// </summary>
        public const string HSEQManagerKpiHSEQ = "Dashboard.HSEQManager.HSEQManagerKpiRegion";

        public const string HSEQManagerOverview = "Dashboard.HSEQManager.HSEQManagerOverviewRegion";
        public const string HSEQManagerActivities = "Dashboard.HSEQManager.HSEQManagerActivitiesRegion";
        /// <summary>
        /// The value shortens the member name to HazOccRegion.
        /// </summary>
        public const string HSEQManagerHazardousOccurrencesHSEQ = "Dashboard.HSEQManager.HSEQManagerHazOccRegion";
        public const string HSEQManagerOilMajorVettingHSEQ = "Dashboard.HSEQManager.HSEQManagerOilMajorVettingRegion";
        public const string HSEQManagerWorkAndRestHoursHSEQ = "Dashboard.HSEQManager.HSEQManagerWorkAndRestHoursRegion";
        public const string HSEQManagerPortStateControlHSEQ = "Dashboard.HSEQManager.HSEQManagerPortStateControlRegion";
        public const string HSEQManagerVesselStatusHSEQ = "Dashboard.HSEQManager.HSEQManagerVesselStatusRegion";
        public const string HSEQManagerJobSafetyAnalysisHSEQ = "Dashboard.HSEQManager.HSEQManagerJobSafetyAnalysisRegion";
        public const string HSEQManagerOfficeSafetyAnalysisHSEQ = "Dashboard.HSEQManager.HSEQManagerOfficeSafetyAnalysisRegion";
        public const string HSEQManagerTargetsHSEQ = "Dashboard.HSEQManager.HSEQManagerTargetsRegion";
        
        /// <summary>
        /// The content regions below mostly end in ContentRegion, but the crew pending approval,
        /// drills and campaign, management of change and control of work details keys do not.
        /// </summary>
        public const string HSEQManagerTargetsContent = "Dashboard.HSEQManager.HSEQManagerTargetsContentRegion";
        public const string HSEQManagerRegs4ShipsContent = "Dashboard.HSEQManager.HSEQManagerRegs4ShipsContentRegion";
        public const string HSEQManagerOfficeInspectionsOD = "Dashboard.HSEQManager.HSEQManagerOfficeInspectionsODContentRegion";
        public const string HSEQManagerCrewAppraisal = "Dashboard.HSEQManager.HSEQManagerCrewAppraisalContentRegion";
        /// <summary>
        /// Unlike the crew appraisal key above it, this value has no Content before Region.
        /// </summary>
        public const string HSEQManagerCrewPendingApproval = "Dashboard.HSEQManager.HSEQManagerCrewPendingApprovalRegion";
        public const string HSEQManagerActivitiesContent = "Dashboard.HSEQManager.HSEQManagerActivitiesContentRegion";
        public const string HSEQManagerKpiContent = "Dashboard.HSEQManager.HSEQManagerKPIContentRegion";
        public const string HSEQManagerVesselStatusContent = "Dashboard.HSEQManager.HSEQManagerVesselStatusContentRegion";
        public const string HSEQManagerVesselStatusMaxContent = "Dashboard.HSEQManager.HSEQManagerVesselStatusMaxContentRegion";
        public const string HSEQMgrDrillsAndCampaign = "Dashboard.HSEQManager.HSEQMgrDrillsAndCampaignRegion";
        public const string HSEQManagementOfChange = "Dashboard.HSEQManager.HSEQManagementOfChangeRegion";
        public const string HSEQMgrDrillsAndCampaignActivitiesContent = "Dashboard.HSEQManager.HSEQMgrDrillsAndCampaignActivitiesContentRegion";
        /// <summary>
        /// The member ends in Content, but its value ends in DetailsRegion without that word.
        /// </summary>
        public const string HSEQCowDashboardDetailsContent = "Dashboard.HSEQManager.HSEQCowDashboardDetailsRegion";
    }
}
