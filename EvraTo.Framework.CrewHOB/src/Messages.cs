/*
 * Holds the user-facing text for the HOB screens: success and failure notices for saving groups,
 * reports and rules and a group's vessels, users and nationalities, plus warnings, confirmation
 * questions and short action labels. Every member is a const string, so callers read it as
 * Messages.Name without an instance. The compiler copies each value into the calling code, so
 * changing a text needs the callers rebuilt.
 */
namespace EvraTo.Framework.CrewHOB
{
    public class Messages
    {
        #region HOB Group
        public const string HOBGroupDetailsUpdatedMessage = "HOB group details updated successfully.";
        public const string HOBGroupDetailsAddedMessage = "HOB group details added successfully.";
        public const string HOBGroupSaveFailureMessage = "Failed to save HOB Group details.";
        #endregion

        #region Hob Report

        public const string HOBReportDetailsUpdatedMessage = "HOB report updated successfully.";
        public const string HOBReportDetailsAddedMessage = "HOB report added successfully.";
        /// <summary>
        /// These status-change notices end without a period, unlike the save notices around them.
        /// </summary>
        public const string HOBReportDetailsChangedToActiveMessage = "Successfully changed status to active";
        public const string HOBReportDetailsChangedToInactiveMessage = "Successfully changed status to inactive";
        public const string HOBReportDetailsChangedActiveStatusFailedMessage = "Failed to change status";
        public const string HOBReportDetailsSaveFailureMessage = "Failed to save HOB report.";
        /// <summary>
        /// Fixed forms of the status question. The format string below gives the same text when it
        /// is passed Active or Inactive.
        /// </summary>
        public const string HOBReportDetailsChangedToActiveStatusMessage = "Do you want to mark the selected report as Active?";
        public const string HOBReportDetailsChangedToInactiveStatusMessage = "Do you want to mark the selected report as Inactive?";
        /// <summary>
        /// Composite format string with one placeholder for string.Format. For example, passing
        /// "Active" yields "Do you want to mark the selected report as Active?", which is the same
        /// as HOBReportDetailsChangedToActiveStatusMessage.
        /// </summary>
        public const string HOBReportDetailsStatusChangedMessage = "Do you want to mark the selected report as {0}?";

        #endregion

        #region Rules
        public const string HOBRulesUpdatedMessage = "Rule updated successfully.";
        public const string HOBRuleAddedMessage = "Rule added successfully.";
        public const string HOBRulesSaveFailureMessage = "Failed to save Rules.";
        #endregion

        public const string HOBGroupVesselDetailsSavedSuccessMessage = "HOB Group vessel details has been saved successfully";
        public const string HOBGroupVesselDetailsSavedFailureMessage = "Failed to save HOB Group vessel details.";

        public const string HOBGroupUserDetailsSavedSuccessMessage = "HOB Group user details has been saved successfully.";
        public const string HOBGroupUserDetailsSavedFailureMessage = "Failed to save HOB Group user details.";

        public const string HOBGroupNationalityDetailsSavedSuccessMessage = "HOB Group nationality details has been saved successfully";
        public const string HOBGroupNationalityDetailsSavedFailureMessage = "Failed to save HOB Group nationality details.";
        public const string DuplicateHonGroupNationalityWarningMessage = "Nationality already exists.";

        public const string HobGroupMultipleManagerWarningMessage = "Cannot save these changes! As a HOB Group can only have one Group Manager.";
        public const string HobGroupMultipleDefaultNationalityWarningMessage = "Cannot save these changes! As a HOB Group can only have one default Nationality.";

        /// <summary>
        /// The \n escape breaks the text into two lines, so the question and the data-loss warning
        /// show on separate lines.
        /// </summary>
        public const string HobGroupDetailsModifiedConfirmationMessage = "Are you sure you want to cancel?\nYou will lose any unsaved data.";
        public const string InvalidHobGroupVesselDataWarningMessage = "Cannot save these changes! Invalid Hob Group Vessel details.";

        /// <summary>
        /// The \n escape splits the prompt into two lines. The second line starts with a space
        /// because of the text that follows the break.
        /// </summary>
        public const string VesselMobilisationCellChangeDefault = "Selected vessel already has default mobilisation cell. \n Are you sure you want to change selected vessel's default mobilisation cell?";

        public const string AddDefaultCoordinator = "Crew coordinator field can not be blank.";
        public const string DuplicateUserWarningMessage = "User already exists.";
        /// <summary>
        /// Edit, MarkActiveInactive and Sync are short action labels rather than full messages,
        /// kept here with the prompts.
        /// </summary>
        public const string Edit = "Edit";
        public const string MarkActiveInactive = "Mark Active/Inactive";
        public const string Sync = "Sync";
        public const string CMPCellEmptyMessage = "Please select a cmp cell.";
    }    
}
