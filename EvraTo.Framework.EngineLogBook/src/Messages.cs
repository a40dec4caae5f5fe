/*
 * Holds the user-facing texts for the engine logbook screens: confirmation prompts, save, approve
 * and complete results, and validation errors. Because the members are const, C# compiles their
 * values into every assembly that uses them, so a changed text only shows up once those callers
 * are rebuilt. Several texts are composite format strings whose numbered placeholders callers fill
 * with string.Format.
 */
namespace EvraTo.Framework.EngineLogBook
{
    public static class Messages
    {
        /// <summary>
        /// The embedded "\n" puts the warning that the logbook can no longer be edited on a second
        /// line of the prompt.
        /// </summary>
        public const string ConfirmApproveEngineLog =
            "Are you sure you want to approve the logbook?\nOnce approved logbook cannot be edited.";

        public const string ConfirmCompleteEngineLog =
            "Are you sure you want to complete the logbook?\nOnce completed logbook cannot be edited.";

        public const string ConfirmCancelWizard = "Are you sure you want to cancel the current operation? Unsaved data will be lost.";

        public const string ParameterSaved = "Parameter(s) saved successfully.";

        public const string ParameterSavedFailed = "Parameter save failed.";

        public const string RemarksSaved = "Remarks saved successfully.";

        public const string RemarksSaveFailed = "Remarks save failed.";

        public const string LogBookApproveSuccess = "Logbook approved successfully.";

        public const string LogBookApproveFailed = "Logbook approval failed.";

        public const string LogBookCompleteSuccess = "Logbook completed successfully.";

        public const string LogBookCompleteFailed = "Logbook complete failed.";

        public const string NoonCounterSaved = "Noon Counter record saved successfully.";

        public const string TanksSaves = "Tanks entries saved successfully.";

        public const string VesselMETypeSaveSuccessful = "Vessel propulsion type saved successfully";

        public const string VesselMETypeSaveFailed = "Vessel propulsion type could not be saved";

        /// <summary>
        /// {0} takes one argument through string.Format, and the same applies to the other
        /// single-placeholder texts below. Formatting one of them with no argument throws
        /// FormatException.
        /// </summary>
        public const string LogbookNotApprovedMessage = "Please get the required approval for {0} logbook to continue.";

        public const string LogbookNotCompleteMessage = "Please complete the {0} logbook to continue.";

        public const string TodaysLogBookNotFilledCompleteMessage =
            "The logbook for {0} cannot be completed, as the logbook is not completely filled. Please fill the logbook completely to continue.";

        public const string TodaysLogBookNotFilledApproveMessage =
            "The logbook for {0} cannot be approved, as the logbook is not completely filled. Please fill the logbook completely to continue.";

        public const string LogBookGenerationSuccessfull = "Logbook generation request is successful. Logbook will be available after 5 minutes.";

        public const string LogBookGenerationFailed = "Logbook generation request failed.";

        public const string SaveSetupAlert = "Please save the setup before submitting.";

        /// <summary>
        /// {0} receives the timeslot being refused, so a single message names the slot the current
        /// user did not start.
        /// </summary>
        public const string UnAuthorisedTimeSlot = "Timeslot {0} cannot be edited because it was not initiated by the current user.";

        public const string InitiatedDateMissingMessage = "Start date is missing.";

        /// <summary>
        /// {0} receives the start point, e.g. string.Format(LogbookInitiatedSuccessMessage, x)
        /// yields "Logbook started successfully from " followed by x and a full stop.
        /// </summary>
        public const string LogbookInitiatedSuccessMessage = "Logbook started successfully from {0}.";

        public const string LogbookInitiatedFailedMessage = "Logbook start failed.";

        public const string LogbookStartDateNotSetMessage =
            "Logbook cannot be accessed because the start date has not been set.";

        public const string LogbookNotGeneratedMessage = "Logbook has not been generated for this vessel.";
        
        public const string ReportGenerationErrorMessage =
            "Error occurred while generating report, please try again later.";

        public const string PropellerCountCannotZero = "No. of propeller cannot be zero.";

        /// <summary>
        /// These two texts take two arguments: {0} is the thing checked and {1} is the limit. For
        /// example, string.Format(ParameterValueGreaterMessage, "Pressure", 10) gives "Pressure
        /// cannot be greater than 10."
        /// </summary>
        public const string ParameterValueGreaterMessage = "{0} cannot be greater than {1}.";
        public const string ParameterValueLessMessage = "{0} cannot be less than {1}.";

        public const string ChiefEngineerRemarksCannotBeBlank = "Chief engineer's remarks cannot be blank";
        /// <summary>
        /// The range 1 to 99 exists here only as text, so it has to be kept in step with the check
        /// that raises this message.
        /// </summary>
        public const string FlowMeterCountMessage = "Flow Meter count should be between 1 - 99";

        public const string ConfirmDeleteTest = "Are you sure you want to delete this test?";

        /// <summary>
        /// {0} is meant to hold the slots that lack generator run hours, already joined into one
        /// string by the caller.
        /// </summary>
        public const string GeneratorRunHrsValidationMessage = "Kindly add Generator Run Hours in following slots {0}.";

        public const string OneFuelConsumptionMandatory = "Atleast one fuel consumption is mandatory in {0}";

    }
}
