/*
 * Lists the content keys for dashboard tiles. Each value is the member name with "ContentKey"
 * appended, so the keys stay distinct as long as the member names do. The class has no access
 * modifier, so it is internal to its assembly.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.Shared.Constants
{
    static class DashboardContentKeys
    {
        public const string Kpi = "KpiContentKey";
        public const string Activities = "ActivitiesContentKey";
        public const string OilMajorVetting = "OilMajorVettingContentKey";
        public const string WorkAndRestHours = "WorkAndRestHoursContentKey";
        public const string HazardousOccurrences = "HazardousOccurrencesContentKey";
        public const string Inspections = "InspectionsContentKey";
        public const string OfficeInspectionsOD = "OfficeInspectionsODContentKey";
        public const string VesselStatus = "VesselStatusContentKey";
        public const string CrewAppraisal = "CrewAppraisalContentKey";
        public const string CrewPendingApproval = "CrewPendingApprovalContentKey";
        public const string JobSafetyAnalysis = "JobSafetyAnalysisContentKey";
        public const string PortStateControl = "PortStateControlContentKey";
        public const string Targets = "TargetsContentKey";
        public const string Feed = "FeedContentKey";
        public const string ManagementOfChange = "ManagementOfChangeContentKey";
        /// <summary>
        /// A new key should keep the same pattern, member name plus "ContentKey", so that no two
        /// tiles end up sharing one value.
        /// </summary>
        public const string ControlOfWork = "ControlOfWorkContentKey";
    }
}
