/*
 * Holds the fixed user-facing texts and the enum lists for the master planner dashboard. Messages
 * groups validation, confirmation and result strings as constants. Enumerations sits in a second
 * namespace in the same file and nests three enums whose members carry a display Name and a
 * KeyValue through EnumValueDataAttribute. Nothing here holds state or runs logic; callers read
 * the constants or the attribute values directly.
 */
using System;
using System.Linq;

namespace EvraTo.Framework.Dashboard.MasterPlanner
{
    /// <summary>
    /// Every member is a const, so its text is copied into each calling assembly at build time;
    /// editing a string here only takes effect in other assemblies once they are rebuilt.
    /// </summary>
    public static class Messages
    {
        public const string ExportSuccessMessage = "Data exported succesfully";
        public const string FileIsInProcessMessage = "The process cannot access the file because it is being used by another process.";
        public const string OptimiserRequestSuccessMessage = "Success! Optimiser request has been sent succesfully.";
        public const string OptimiserRequestFailureMessage = "Failure! Optimiser request could not be send.";
        public const string UnplannedBerthTreeFilterChanged = "Filters for unplanned berth tree are changed. Please search before run.";
        public const string ReliefStartDateEmptyMessage = "Relief start date cannot be blank.";
        public const string ReliefEndDateEmptyMessage = "Relief end date cannot be blank.";
        public const string MobilisationDateEmptyMessage = "Mobilisation date cannot be blank.";
        public const string ReliefStartDateMoreThanMessage = "Relief start date cannot greater than relief end date.";
        public const string ProblemInDownloadingMessage = "Problem in downloading request file.";
        /// <summary>
        /// Same text as DiscardSelectFailureMessage, so the publish and discard failures read
        /// identically to the user.
        /// </summary>
        public const string PublishSelectFailureMessage = "Action requested is already executed. Kindly refresh.";
        public const string PublishSelectSuccessMessage = "Selected vessel/s published successfully.";

        public const string DiscardSelectFailureMessage = "Action requested is already executed. Kindly refresh.";
        public const string DiscardSelectSuccessMessage = "Selected vessel/s discarded successfully.";

        /// <summary>
        /// The text says result fetching has already begun and that the run must be discarded after
        /// it finishes before a new solve can start; the success text below says berths and
        /// seafarers have been unlocked.
        /// </summary>
        public const string CancelRequestFailureMessage = "Results fetching process from engine started. Kindly discard the run once the process is completed to initiate a new solve";
        public const string CancelRequestSuccessMessage = "Success! Request cancelled, Berths/Seafarers have been unlocked.";
        public const string ConfirmCancelRequestMessage = "Are you sure you want to cancel?";
        public const string FromDateNullValidationMessage = "From Date cannot be blank.";
        public const string ToDateNullValidationMessage = "To Date cannot be blank.";
        public const string FromDateGreaterThanValidationMessage = "From Date should be less than To Date.";
        public const string MPDFiltersChangeForProblemSummaryWarningMessage = "Filters for Problem Summary has changed. Kindly search again to get updated count and details.";
        public const string MPDFiltersChangeWarningMessage = "Filters for Planning Summary has changed. Kindly search again to redirect on Run Optimiser.";
        public const string PublishNoteMessage = "Please note any recruitment suggested rows in the solution, will not be displayed against TBA slots.";
        /// <summary>
        /// The embedded \n escape splits the text into two lines wherever it is displayed, putting
        /// the examples on the second line.
        /// </summary>
        public const string CrewPlanningApplicableMessage = "Selected seafarer's active status is not valid for planning. Please change this to unrestricted status in order to plan. \n(e.g.Vacation, Applicant.etc.)";
    }
}

namespace EvraTo.Framework.Dashboard.MasterPlanner.ViewModel.Data
{
    /// <summary>
    /// The enums are nested, so callers reach them as Enumerations.MasterPlannerVesselType and so
    /// on; each member's attribute supplies a Name for display and a KeyValue as its data key.
    /// </summary>
    public static class Enumerations
    {
        public enum MasterPlannerVesselType
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Cargo", KeyValue = "Cargo")]
            Cargo = 0,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Passenger", KeyValue = "Passenger")]
            Passenger = 1,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Offshore", KeyValue = "Offshore")]
            Offshore = 2
        }

        /// <summary>
        /// The integer values run 0 to 3 and are not day counts: the number of days lives in
        /// KeyValue as a string, so Last30days casts to 1 but its KeyValue is "30", and code that
        /// wants days must read the attribute.
        /// </summary>
        public enum LastRunsDays
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Last 7 days", KeyValue = "7")]
            Last7days = 0,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Last 30 days", KeyValue = "30")]
            Last30days = 1,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Last 60 days", KeyValue = "60")]
            Last60days = 2,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Last 90 days", KeyValue = "90")]
            Last90days = 3
        }

        public enum OPTBudgetCostTypes
        {
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Travel", KeyValue = "Travel")]
            Travel = 0,
            [EvraTo.DataServices.Shared.DataAttributes.EnumValueDataAttribute(Name = "Wages", KeyValue = "Wages")]
            Wages = 1
        }
    }
}
