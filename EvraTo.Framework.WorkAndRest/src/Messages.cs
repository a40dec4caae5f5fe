/*
 * Holds the fixed user-facing text for the work-and-rest screens: confirmation prompts, success
 * and failure notices, and field validation messages. Each entry is a compile-time constant, so
 * its text is copied into every place in this assembly that reads it when the assembly is built.
 * The internal class keeps the strings visible only inside this assembly. Two entries carry a {0}
 * placeholder and must go through string.Format before display; the rest are shown as they stand.
 */
namespace EvraTo.Framework.WorkAndRest
{
    /// <summary>
    /// Only constants live here; because const values are fixed into the compiled code, editing a
    /// text changes what users see at every site that reads it, and only after a rebuild.
    /// </summary>
    internal class Messages
    {
        /// <summary>
        /// Fallback description for an error entry that has none of its own; it points the user to
        /// the warning icon for the detail.
        /// </summary>
        public const string DefaultErrorDescription = "Click on warning icon to get more information.";
        /// <summary>
        /// Fallback shown for commit errors when there is no comment history to display.
        /// </summary>
        public const string DefaultCommitErrorDescription = "No historical comments.";
        /// <summary>
        /// Asked before the grid is refreshed, so that pending edits can be saved first.
        /// </summary>
        public const string ConfirmationMessageRefreshGrid = "Save Before Refresh?";
        public const string ConfirmationMessageCommitAllSelectedHours = "Are you sure you want to commit all selected hours?";
        public const string ClearSelectedCrewHours = "Are you sure you want to clear all selected crew hours?";
        /// <summary>
        /// Companion notice to the clear prompt above, stating that approved hours are excluded
        /// from a clear.
        /// </summary>
        public const string ApproveedHours = "Approved hours will not be cleared.";
        public const string SaveCrewHoursFailedMessage = "Crew Hours saved failed!.";
        public const string SaveCrewHoursSuccessMessage = "Crew Hours saved successfully.";
        public const string ClearCrewHoursFailedMessage = "Clear Crew Hours failed!.";
        public const string ClearCrewHoursSuccessMessage = "Clear Crew Hours successfully.";

        /// <summary>
        /// Outcome texts for saving crew schedule records and comments, each as a success and
        /// failure pair.
        /// </summary>
        public const string CrewScheduleRecordsSavedSuccessMessage = "Crew Schedule Records Saved successfully.";
        public const string CrewScheduleRecordsSavedFailedMessage = "Crew Schedule Records Saved failed!.";
        public const string SaveCommentsSuccessMessage = "Comments saved successfully.";
        public const string SaveCommentsFailedMessage = "Comments saved failed.";

        /// <summary>
        /// Confirmation warning that a commit goes ahead only for days whose mandatory comments are
        /// filled, so a yes answer still leaves some days uncommitted.
        /// </summary>
        public const string MandatoryComments = "All mandatory Comments are not filled. Only days with mandatory comments will be committed. Would you like to continue.";
        public const string ConfirmationMessageRiplcatingCrewHours = "Are you sure you want to replicate crew hours?";
        /// <summary>
        /// Warnings about losing unsaved data when leaving the tab, opening the variance report or
        /// clearing, followed by a prompt to save or cancel first.
        /// </summary>
        public const string OpenWorkAndRestCrewWarning = "Are you sure you want to navigate away from the tab? You will lose any unsaved data";
        public const string OpenHourVarianceReportConfirmationMessage = "Would you like to save any recent changes so that they may be reflected in the report?";
        public const string UnsavedDataClear = "All unsaved data will cleared.";
        public const string SaveAndCancelWarningMessage = "Please save or cancel before performing any action.";
        public const string SaveCrewSuccessMessage = "The selected crew members were signed on successfully.";
        public const string SaveCrewFailedMessage = "The signing on of selected crew members failed.";
        public const string EditCrewSuccessMessage = "The crew details have been updated.";
        public const string EditCrewFailureMessage = "The crew details updation failed.";
        /// <summary>
        /// Validation texts for the sign-on and edit crew forms, one per required field; the two
        /// date-order messages that follow state the same rule from the sign-on side and from the
        /// sign-off side.
        /// </summary>
        public const string FirstNameBlankMessage = "First name cannot be blank.";
        public const string LastNameBlankMessage = "Last name cannot be blank.";
        public const string NationalityBlankMessage = "Nationality cannot be blank.";
        public const string DateOfBirthBlankMessage = "Date of birth cannot be blank.";
        public const string DepartmentBlankMessage = "Department cannot be blank.";
        public const string RankBlankMessage = "Rank cannot be blank.";
        public const string GreaterStartDateMessage = "Sign on date cannot be greater than the sign off date.";
        public const string LesserEndDateMessage = "Sign off date cannot be lesser than the sign on date.";
        public const string SignOnDateBlankMessage = "Sign on date cannot be blank.";
        public const string SignOffDateBlankMessage = "Sign off date cannot be blank.";
        public const string GenderBlankMessage = "Gender cannot be empty.";
        public const string SaveCrewSignOffSuccessMessage = "The selected crew members were signed off successfully.";
        public const string DeleteCommentSuccessMessage = "Comment deleted successfully.";
        public const string DeleteCommentFailedMessage = "Comment deletion failed.";
        public const string DeleteCommentConfirmationMessage = "Do you want do delete comment?";
        public const string CommentCountConfirmationMessage = "At least one comment is required.";
        public const string CombineCrewSuccessMessage = "Crew Combine successfully.";
        public const string CombineCrewFailedMessage = "Crew Combine failed.";

        /// <summary>
        /// The approval success text also states that hours lacking mandatory comments stay
        /// unapproved, so a partial approval is still reported as a success.
        /// </summary>
        public const string ApproveHoursSuccessMessage = "Committed hours have been approved. Hours without mandatory comments have not been approved.";
        public const string ApproveHoursFailedMessage = "Approve Hours failed.";
        public const string UnapproveHoursSuccessMessage = "Unapprove Hours successfully.";
        public const string UnapproveHoursFailedMessage = "Unapprove Hours failed.";
        public const string SaveCrewHoursCommittFailedMessage = "Crew hours committe failed!.";
        public const string SaveCrewHoursCommittSuccessMessage = "Crew hours committed successfully.";
        public const string UnapproveHoursConfirmation = "Do you want to unapprove hours ?";
        public const string ApproveHoursConfirmation = "Do you want to approve hours ?";
        public const string ChangeRegimeRequestSendSuccessfully = "Change Regime Request Send Successfully";

        /// <summary>
        /// Date-range checks for filter fields; this from/to pair follows the same pattern as the
        /// sign-on and sign-off pair above.
        /// </summary>
        public const string FromDateBlankMessage = "From-date cannot be blank.";
        public const string GreaterFromDateMessage = "From-date cannot be greater than to-date.";
        public const string ToDateBlankMessage = "To-date cannot be blank.";
        public const string LesserToDateMessage = "To-date cannot be less than from-date.";
        public const string PeriodBlankMessage = "Period cannot be blank.";
        public const string EmptyCrewMemberList = "No crew member found against given parameters.";

        public const string ChangeRegimeSuccessfully = "Change regime  Successfully";
        public const string ChangeRegimeFailedMessage = "Change regime failed.";
        public const string ChangeRegimeConfirmation = "Do you want to change Regime ?";
        public const string NoDetailsFound = "No details found.";
        /// <summary>
        /// Same text as PeriodBlankMessage, and the next entry repeats DepartmentBlankMessage; each
        /// pair holds separate constants, so editing one does not change its twin.
        /// </summary>
        public const string PeriodIsMandatory = "Period cannot be blank.";
        public const string SelectDepartmentMessage = "Department cannot be blank.";
        public const string DateCannotBeBlankMessage = "Date cannot be blank.";
        /// <summary>
        /// Combining is limited to the span between sign-on and sign-off.
        /// </summary>
        public const string CombineCrewMessage = "Crew cannot be combined after sign off or before sign on date.";

        public const string SaveWorkScheduleConfirmationMessage = "Do you want do save work schedule?";
        public const string WorkScheduleSavedSuccessMessage = "Work schedule saved successfully.";
        public const string WorkScheduleSavedFailedMessage = "Work schedule saved failed!.";
        public const string ConfirmationMessageSetDefaultHours = "Are you sure you want to set default hours?";
        public const string SetDefaultHoursSuccessMessage = "Default hours set successfully.";

        public const string DepartMentChangeWarning = "Are you sure you want to change department? You will lose any unsaved data.";
        public const string DateChangeWarningMessage = "Are you sure you want to change date? You will lose all unsaved data.";
        /// <summary>
        /// Format string in which {0} is the field name; for example, string.Format with "Name"
        /// gives "Name should be of atleast 4 characters."
        /// </summary>
        public const string AtleastFourCharacterMessage = "{0} should be of atleast 4 characters.";
        /// <summary>
        /// Contains embedded line breaks, so whatever displays it has to allow multi-line text.
        /// </summary>
        public const string SignedOffConfirmationMessage = "The selected Crew member will have not access to further edit hours or change the sign off date and will immediately become inactive.\r\nTo edit the Sign off date, Kindly cancel this popup and use edit crew pop-up on HOD Overview page to allow extension of crew onboard.\n\nAre you sure you would like to sign off selected crew?";
        public const string SignedOffDateValidationMessage = "Sign off date cannot be greater than current date.";
        /// <summary>
        /// Format string in which {0} fills the slot after "signed on"; for example, a value of 3
        /// gives "You have signed on 3 crew member to Work and Rest." The text also holds escaped
        /// quotes and a line break.
        /// </summary>
        public const string CrewSignedOnConfirmationMessage = "You have signed on {0} crew member to Work and Rest.This has also created a new user account allowing the seafarer to login to ShipSure.\nThe seafarer login uses their registered Email Address or PCN, this can be maintained via \"Security/Manage Users\"";
        public const string CrewMemberSignOnValidationMessage = "You need to Sign on crew member in work and rest to add his daily working hours.\r\nKindly contact office to add crew in work & rest.";
        /// <summary>
        /// Clear-hours texts: clearing applies only to signed-off crew, and the failure text
        /// reports that the period has no transaction hours rather than giving a general error.
        /// </summary>
        public const string CrewClearHoursWarningMessage = "Clear hours functionality is applicable for signed off crew only.";
        public const string CrewClearHoursSuccessMessage = "Clear hours successfully.";
        public const string CrewClearHoursFailureMessage = "Transaction hours not exists for the selected period.";

        /// <summary>
        /// Texts for the medical leave dialog; these from/to date messages are worded without
        /// hyphens and are distinct constants from FromDateBlankMessage and ToDateBlankMessage
        /// above.
        /// </summary>
        public const string MedicalLeaveSavedSuccessfully = "Medical leave saved successfully.";
        public const string FailedToSaveMedicalLeave = "Failed to save medical leave.";
        public const string FromDateCannotBeBlank = "From date cannot be blank.";
        public const string ToDateCannotBeBlank = "To date cannot be blank.";
        public const string IllnessReportCannotBeBlank = "Illness report cannot be blank.";
        public const string RemarkCannotBeBlank = "Remark cannot be blank.";
        public const string ReasonCannotBeBlank = "Reason cannot be blank.";
    }
}
