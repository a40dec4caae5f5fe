/*
 * Keeps the dialog texts as public const strings, so the compiler copies each value into every
 * assembly that uses it; a change here reaches other assemblies only after they are rebuilt.
 */
namespace EvraTo.Framework.PlannedMaintenance
{
    /// <summary>
    /// Titles, validation texts and alerts of the control of work dialogs (crew acknowledgement
    /// and stop work). Like Messages, it holds string constants only.
    /// </summary>
    public static class Strings
    {
        public const string AcknowledgeCrewDetails = "Acknowledge Crew Details";
        public const string ValidateInstructionUnderstandingOrWhenSelectOption = "Please select whether the instructions were understood.";
        public const string ValidatePleaseSelectWhetherMeetingAttendedOrNot = "Please select whether the meeting was attended or not.";
        public const string ValidatePleaseSelectWhetherSatisfiedOrNot = "Please select whether satisfied or not.";
        public const string ValidateAcknowledgementMandatory = "Acknowledgement date is mandatory.";
        /// <summary>
        /// Together with the next constant, this sets the allowed acknowledgement window: from the
        /// plan date up to the estimated completion date.
        /// </summary>
        public const string ValidationAcknowledgmentPlanDate = "Acknowledgement date cannot be before the plan date.";
        public const string ValidationAcknowledgmentEstimatedDate = "Acknowledgement date cannot be after the estimated completion date.";
        public const string EnterPinOrPasswordMessage = "Please enter the PIN or password.";
        public const string PasswordVerifiedSuccessfullyMessage = "Password verified successfully.";
        public const string PinVerifiedSuccessfullyMessage = "PIN verified successfully.";
        public const string StopWorkHeader = "Stop Work";
        /// <summary>
        /// Begins with a space and names no subject, so it reads as a suffix to a field label: a
        /// label X gives "X cannot be blank."
        /// </summary>
        public const string ValidationMessageCannotBeBlank = " cannot be blank.";
        public const string StopWorkSuccessMessage = "Work stopped successfully.";
        public const string StopWorkFailureMessage = "Failed to stop work.";
    }
}
