/*
 * Shared values for the mobilisation overview dashboard: day thresholds, string keys named after
 * geometries, display texts and counter names. Nothing here has logic. Because these are C#
 * constants, their values are copied into code that uses them when that code is built, so other
 * assemblies keep the old values until they are rebuilt.
 */
namespace EvraTo.Framework.Dashboard.MobilisationOverview
{
    public class Constant
    {
        /// <summary>
        /// Day thresholds run 30, 15, 1 in descending order; a count of 20 days reaches the warning
        /// value but not the critical one.
        /// </summary>
        public const int CriticalOverdueDays = 30;
        public const int WarningOverdueDays = 15;
        public const int OneDayOverdueDays = 1;
        /// <summary>
        /// Held as the string "1", not a number, so using it as an integer needs parsing.
        /// </summary>
        public const string PotDefaultValue = "1";

        /// <summary>
        /// Each geometry key holds the same text as its member name, except ContractPendingGeometry
        /// below.
        /// </summary>
        public const string MobilisationOverviewGeometry = "MobilisationOverviewGeometry";
        public const string AllPendingReviewsGeometry = "AllPendingReviewsGeometry";
        public const string ApprovedAwaiting = "Approved Awaiting";
        public const string ApprovedAccepted = "Approved Accepted";
        //PreSignOff Geometry
        public const string AwaitingTechnicalDetailsGeometry = "AwaitingTechnicalDetailsGeometry";
        public const string CrewAwaitingAcceptanceGeometry = "CrewAwaitingAcceptanceGeometry";
        public const string CrewReleaseGeometry = "CrewReleaseGeometry";
        public const string CrewAvailabilityGeometry = "CrewAvailabilityGeometry";
        public const string CrewApprovedAcceptanceGeometry = "CrewApprovedAcceptanceGeometry";
        public const string CrewAwaitingAcceptance  = "Crew Awaiting Acceptance";
        public const string CrewApprovedAcceptance = "Crew Approved Acceptance";
        public const string ReleasedCrew = "Released Crew";
        public const string CrewAvailability = "Crew Availability";
        /// <summary>
        /// The values are the short codes "SFC" and "CSRC" and differ from the member names, so
        /// search for both when tracing their use.
        /// </summary>
        public const string CrewSupplyOffice = "SFC";
        public const string CrewSourceOffice = "CSRC";
        public const string ContactStatus = "ContactStatus";
        public const string MobilisationCell = "MobilisationCell";
        public const string ScheduleContact = "Schedule Contact";
        public const string IsNavigationFromMobilisation = "IsNavigationFromMobilisation";
        public const string PlanningCell = "PlanningCell";
        //Down Manning geometry
        public const string ContractPendingGeometry = "ContractGeometry";
        public const string CrewPoolType = "CrewPoolType";
        public const string RefreshContractsAssignedView = "RefreshContractsAssignedView";
        public const string Lineup = "Lineup";
        public const string CrewLineupGeometry = "CrewLineupGeometry";
        /// <summary>
        /// Equal to OneDayOverdueDays but declared separately, so changing one leaves the other at
        /// 1.
        /// </summary>
        public const int OneServiceDayConstant = 1;
        public const string Travel = "Travel";
        //Cell dashboard counter constants
        public const string OnSigner = "OnSigner";
        public const string OffSigner = "OffSigner";
        public const string TotalOnsigner = "TotalOnsigner";
        public const string Accepted = "Accepted";
        public const string AwaitingAcceptance = "AwaitingAcceptance";
        public const string Missing = "Missing";
        public const string TotalOffSigner = "TotalOffSigner";
    }
}
