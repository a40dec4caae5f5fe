/*
 * Holds fixed text used across the Crew Risk Assessment module: window and dialog titles, grid
 * column headers, button labels, keys with a "TORVALIX_" prefix, and an upload size limit. Members
 * declared const are copied into each calling assembly at compile time, so changing one needs
 * those callers rebuilt. The members declared static rather than const are read at run time
 * instead.
 */
namespace EvraTo.Framework.CrewRiskAssessment
{
    /// <summary>
    /// Constant
    /// </summary>
    public class Constant
    {
        // Title of Ribbon Bar Menu
        public const string CrewRiskAssessmentStartViewTitle = "Crew Risk Assessment";
        public static string CreateTORVALIXTitle = "Create TORVALIX";
        public static string EditTORVALIXTitle = "Edit TORVALIX";
        public static string CopyTORVALIXTitle = "Copy TORVALIX";
        public static string SystemArea = "System Area";
        public const string AdditionalJobHazards = "Additional Job Hazards";

        /// <summary>
        /// Values with the "TORVALIX_" prefix are keys, so they must stay unique across the application;
        /// two equal keys would be treated as one.
        /// </summary>
        public const string CreateJobView = "TORVALIX_CreateJobView";
        public const string RiskAssessmentMapped = "TORVALIX_RiskAssessmentMapped";
        public const string RiskAssessmentTabDetailsSaved = "TORVALIX_RiskAssessmentTabDetailsSaved";

        /// <summary>
        /// These two differ from HazardAddedInAnalysisTab and HazardEditedInAnalysisTab only by
        /// suffix, so there are four separate keys; renaming one to match another would merge them.
        /// </summary>
        public const string HazardAdded = "TORVALIX_HazardAdded";
        public const string HazardEdited = "TORVALIX_HazardEdited";

        public const string AddButtonLabel = "Add";

        public const string Status = "Status";

        /// <summary>
        /// Has the same "...Geometry" form as the key that ModuleInit passes to ResourceIcon.
        /// </summary>
        public const string OverdueRiskAssesmentGeometry = "OverdueRiskAssesmentGeometry";

        public const string RANotAdequate = "RANotAdequate";

        public const string UnassignCrewTitle = "Unassign Crew";

        public const string CrewAnswerDetailsTitle = "Crew Answer Details";

        public const string StartDateColumnLabel = "Start Date";

        public const string EndDateColumnLabel = "End Date";

        public const string PlanningStatusColumnLabel = "Planning Status";

        public const string PmosDateColumnLabel = "PMOS Date";

        public const string AirportDateColumnLabel = "Airport";

        public const string HoursRhtType = "Hours";

        public const string NumberOfAirportsRhtType = "Number of airports";

        public const string BrowseMapRiskAssessmentView = "TORVALIX_BrowseMapRiskAssessmentView";

        /// <summary>
        /// The value is 2 × 1024 × 1024 = 2097152 bytes. The "greater than 2 MB" wording in
        /// Messages.FileIsLargeMultiple is a separate literal and does not follow a change made
        /// here.
        /// </summary>
        public const double AttachmentMaximumUploadSize = 2097152; // 2 MB

        public const string AddHazardTitle = "Add Hazard";

        public const string EditHazardTitle = "Edit Hazard";

        public const string HazardAddedInAnalysisTab = "TORVALIX_HazardAddedInAnalysisTab";
        public const string HazardEditedInAnalysisTab = "TORVALIX_HazardEditedInAnalysisTab";
    }
}
