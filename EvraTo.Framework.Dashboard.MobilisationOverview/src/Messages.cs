/*
 * Holds the user-facing message texts for the mobilisation dashboard as compile-time string
 * constants. Most are shown as they are, but some are composite format templates with {0} or {1}
 * placeholders that callers must fill through string.Format before display. Because they are
 * const, their values are copied into any assembly that references them, so an edited text only
 * takes effect once those callers are rebuilt.
 */
namespace EvraTo.Framework.Dashboard.MobilisationOverview
{
    /// <summary>
    /// Messages to be shown in the application
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// The two literals are joined at compile time into one constant, and the "\n" puts the
        /// question on its own line under the note.
        /// </summary>
        public const string CrewAwaitingAcceptanceConfirmation = "Note: Only those records having responsible for mobilisation and est. readiness will be accepted." +
            "\nAre you sure you want to continue?";

        public const string SaveSuccessful = "Details saved successfully.";

        public const string SaveFailed = "An error occured while saving the data.";

        public const string NavigationChangeConfirmation = "The current record has changes! Accept or cancel to proceed.";

        public const string ExportSuccessMessage = "Data exported succesfully";

        public const string FileIsInProcessMessage = "The process cannot access the file because it is being used by another process.";

        public const string AcknowledgeSuccessfullyMessage = "Acknowledge done for selected released crew.";

        public const string AcknowledgeFaliedMessage = "Acknowledge failed for selected released crew.";



        /// <summary>
        /// The four-hour figure is fixed text here and is not read from any setting in this class.
        /// </summary>
        public const string ComplianceNote = "The compliance results are based on the pre-processed data that is updated every 4 hours. Changes you make will not be reflected immediately.";

        public const string MobilisationCellBlankMessage = "Mobilisation cell cannot be blank.";

        public const string CrewsAddedToWorkingListSuccessMessage = "Success! Crew(s) added to the Working List.";

        public const string CannotPlanRelieverNotRequiredErrorMessage = "A crew cannot be planned for a berth when the berth is set as 'Reliever is Not Required'." +
            "\nPlease update the Budgeted Crew List to resolve.";

        /// <summary>
        /// The two literals are concatenated at compile time, so this is still a single constant
        /// with no placeholders.
        /// </summary>
        public const string CrewNANNotAcceptedMessage = "NAN needs to be accepted " +
            " for this crew. Please accept NAN or remove Use Nan process from the vessel configuration to continue.";
        
        public const string CrewPlanningApprovedReadyOverlapMessage = "This seafarer is already approved or is in process. Please check planning details.";


        /// <summary>
        /// Format template with one placeholder: {0} takes the allowed overlap in days, so a value
        /// of 7 gives "...allowed overlap period of 7 days.".
        /// </summary>
        public const string CrewApprovedReadyOverlapForSameBerthMessage = "You cannot approve/ready current assignment because its overlap with another assignment " +
            "on this berth is exceeding allowed overlap period of {0} days." +
            "Please amend joining date of assignment.";

        /// <summary>
        /// Needs two format arguments: {0} is the planning cell and {1} the planning manager.
        /// string.Format throws a FormatException if fewer than two arguments are supplied.
        /// </summary>
        public const string OptimiserRecordSeafarerUnderReviewMessage = "Seafarer is part of an optimised solution for planning cell: {0} reviewed by planning manager : {1}.";

        /// <summary>
        /// Same two-placeholder layout as the seafarer message, with a berth as the subject.
        /// </summary>
        public const string OptimiserRecordBerthUnderReviewMessage = "Berth is part of an optimised solution for planning cell: {0} reviewed by planning manager : {1}.";

        /// <summary>
        /// Same two-placeholder layout again, with a slot as the subject.
        /// </summary>
        public const string OptimiserRecordSlotUnderReviewMessage = "Slot is part of an optimised solution for planning cell: {0} reviewed by planning manager : {1}.";

        public const string OptimiserRecordLockedMessage = "Please plan this Berth/Slot/Seafarer after sometime as the selected Berth/Slot/Seafarer is currently reviewed by Optimiser engine.";
        
        /// <summary>
        /// Has no placeholder and can be shown as it is; it covers overlaps on the same berth only.
        /// </summary>
        public const string LocalOverlappingRecordsExistsConfirmationMessage = "Planned/proposed records exist for the same dates. Would you like to Cancel previous records?";

        /// <summary>
        /// Its single placeholder {0} opens the sentence and names the subject planned on other
        /// positions.
        /// </summary>
        public const string OverlappingRecordsOnOtherBerthsExistsConfirmationMessage = "{0} is planned/proposed for other positions on the same dates. Would you like to Cancel previous records?";

        /// <summary>
        /// Joins the same-berth and other-berth overlap texts into one prompt, still with a single
        /// {0} placeholder.
        /// </summary>
        public const string LocalAndOtherOverlappingRecordsExistConfirmationMessage = "Planned/proposed records exist for the same dates. {0} is also planned/proposed for other positions on the same dates. Would you like to Cancel previous records?";


        public const string CrewRankMismatchWithBerthRankMessage = "The crew rank and the berth rank do not match. Would you like to update crew rank?";

        public const string RelieverPlanningStatusUpdatedSuccessMessage = "Reliever planning status updated successfully";

        public const string RelieverPlanningStatusUpdatedFailureMessage = "Failed to update reliever planning status";
        public const string CannotApproveWithoutMobilisationCellMessage = "Crew cannot be moved to Approved or Ready stage without a mobilisation cell.";

        public const string CrewApprovedAcceptanceBerthExpired = "Crew can not be marked as ready for an expired berth";

        public const string CrewRightsToViewCentralisedRequest = "You do not have rights to view centralised requests.";

        public const string CrewRightsToEditDebriefing = "You do not have the rights to edit debriefing.";




    }
}
