/*
 * Holds the port planning module's fixed strings: display labels, names of refresh messages and
 * tokens, and status values. Most are compile-time constants. The four status keys and the status
 * labels are static fields, set when the class is first used. Nothing here links each key to its
 * label.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Framework.PortPlanning
{
    public static class Constant
    {
        public const string LeavingManagement = "Leaving Management";

        public const string NewLineChar = "\n";

        /// <summary>
        /// A filled circle followed by a space, so text appended after it is already separated.
        /// </summary>
        public const string FilledCircleChar = "● ";

        public const string RefreshVoyageActivities = "RefreshVoyageActivities";

        public const string RefreshVoyageActivitiesWithDateFilterChanged = "RefreshVoyageActivitiesWithDateFilterChanged";

        public const string ShowKanbanView = "Show Kanban View";

        public const string ShowGridView = "Show Grid View";

        public const string EnvironmentalManagementLandingPage = "EnvironmentalManagementLandingPage";

        public const string CertificateManager = "Certificate Manager";

        public const string CrewLineup = "Crew Lineup";

        public const string PortActivities = "Port Activities";

        public const string ExpectedDeliveries = "Expected Deliveries";
        public const string Inspection = "Inspection";
        public const string Yes = "Yes";
        public const string No = "No";

        /// <summary>
        /// nameof makes the value equal to the field's own name.
        /// </summary>
        public const string AlertCrewChangeToken = nameof(AlertCrewChangeToken);

        public const string Priority = "Port Alert";

        /// <summary>
        /// Each key comes from EnumsHelper for the matching PortPlanningStatus member; a method
        /// call cannot initialise a const, so these are static fields.
        /// </summary>
        public static string RecommendedStatusId = EnumsHelper.GetKeyValue(PortPlanningStatus.Recommended);
        public static string PlannedStatusId = EnumsHelper.GetKeyValue(PortPlanningStatus.Planned);
        public static string InProgressStatusId = EnumsHelper.GetKeyValue(PortPlanningStatus.InProgress);
        public static string CompletedStatusId = EnumsHelper.GetKeyValue(PortPlanningStatus.Completed);

        /// <summary>
        /// Upper-case labels for the same four statuses.
        /// </summary>
        public static string Recommended = "RECOMMENDED";
        public static string Planned = "PLANNED";
        public static string InProgress = "IN PROGRESS";
        public static string Completed = "COMPLETED";

        public static string RefeshPortAlertHeaderDetails = "Refesh Port Alert Header Details";
        public static string All = "All";
    }
}
