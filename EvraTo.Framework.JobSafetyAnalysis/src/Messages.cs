/*
 * User-facing text for the job safety analysis screens, kept as compile-time string constants:
 * confirmation prompts, success and failure notices, and validation errors. Because they are
 * const, each value is copied into every calling assembly when it compiles, so a changed text
 * shows up in another assembly only after that assembly is rebuilt. A few entries are composite
 * format strings with a {0} slot and must go through string.Format or a similar call before
 * display; the rest are shown as written. Several texts encode rules, such as date ordering and
 * the risk factor 3 threshold, that the checking code must match.
 */
namespace EvraTo.Framework.JobSafetyAnalysis
{
    /// <summary>
    /// Static and holding only constants, so it is never instantiated; callers read values as
    /// Messages.Name, as TaskBreakdownCollectionViewModel does with TaskDeletedMessage and
    /// CannotRemoveTaskAlertMessage.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Success and failure texts come in pairs, so a caller picks one of the two from the
        /// outcome of the same operation.
        /// </summary>
        public const string JsaMappedToWorkOrderSuccessfully = "JSA mapped successfully to the work order.";
        public const string JsaMappedToWorkOrderFailure = "JSA mapping to the work order failed.";
        public const string DocumentSaveSuccess = "Document(s) saved successfully.";
        public const string DocumentSaveFailure = "Document(S) were not saved.";
        public const string InvalidComponentSelectedMessage = "One or more component counter type does not match with job interval counter type. Select another component.";
        public const string ComponentRemovedMessage = "Component deleted successfully.";
        /// <summary>
        /// Confirmation prompts are phrased as yes/no questions, so the dialog showing them must
        /// offer a choice and the caller acts only on the positive answer.
        /// </summary>
        public const string DeactiveHazardConfirmMessage = "Are you sure to de-activate the selected hazard ?";
        public const string HazardDeactivateMessage = "Hazard deactivated successfully";
        public const string HazardActivateMessage = "Hazard activated successfully";
        public const string JsaDeletedSuccessMessage = "Job deleted successfully";
        public const string ReactiveHazardConfirmMessage = "Are you sure to re-activate the selected hazard ?";
        public const string RemoveRiskAssessmentConfirmationMessage = "Are you sure to unmap the selected risk assessment ?";
        public const string RemoveRiskAssessmentSuccessMessage = "Risk assessment unmapped successfully";
        /// <summary>
        /// Together with CannotDeactivateAlertMessage this states the rule that a job must keep at
        /// least one additional hazard or mapped RA; the deactivate variant also requires at least
        /// one hazard to stay active.
        /// </summary>
        public const string CannotRemoveRiskAssessmentAlertMessage = "There should be at least one additional hazard or mapped RA";
        public const string CannotDeactivateAlertMessage = "There should be at least one additional hazard or mapped RA with at least one active hazard";
        /// <summary>
        /// TaskBreakdownCollectionViewModel.ExecuteDelete shows this when its job id is non-blank
        /// and only one task row remains, and the row is then kept.
        /// </summary>
        public const string CannotRemoveTaskAlertMessage = "There should be at least one task for the job";
        public const string CannotRemoveCrewAlertMessage = "There should be at least one crew assigned for the job";
        /// <summary>
        /// ExecuteDelete shows this after every removal it performs, whether or not the job id is
        /// blank.
        /// </summary>
        public const string TaskDeletedMessage = "Task deleted successfully.";
        public const string CrewDeletedMessage = "Crew deleted successfully.";
        public const string OtherMeetingAttendeeMessage = "Other meeting attendee deleted successfully.";
        public const string RemoveComponentMessage = "Are you sure to remove the selected component ?";
        public const string RemoveTaskBreakdownMessage = "Are you sure to remove the selected task ?";
        public const string RemoveCrewMessage = "Are you sure to remove the selected crew ?";
        public const string RemoveOfficeApprovalMessage = "Are you sure to remove the selected permit ?";
        public const string RemoveAdditionalHazardsConfirmationMessage = "Are you sure to remove the selected additional hazard ?";
        public const string RemoveAdditionalHazardsSuccessMessage = "Additional hazard removed successfully.";
        public const string EmptySystemArea = "System / Area cannot be blank.";
        public const string JobName = "Job Name cannot be blank.";
        /// <summary>
        /// The date messages from here to StartDateInValidOnMeetingDateMessage together state one
        /// ordering: crew meeting date, then proposed start, then estimated end. For example, a
        /// meeting on the 5th with a proposed start on the 4th breaks the first step of that order.
        /// </summary>
        public const string EndDateTimeInValidMessage = "The Estimated end date cannot be lesser than crew meeting date.";
        public const string EndDateTimeInvalidOnProposedDateMessage = "The Estimated end date time cannot be lesser than proposed start date time.";
        public const string EndDateTimeBlankMessage = "The Estimated end date time cannot be blank.";
        public const string ProposedDateTimeBlankMessage = "The Proposed start date time cannot be blank.";
        public const string ProposedTimeBlankMessage = "The Proposed start time cannot be blank.";
        public const string EstimatedTimeBlankMessage = "The Estimated end time cannot be blank.";
        public const string CrewDateBlankMessage = "The Crew meeting date cannot be blank.";
        public const string EndDateTimeInvalidOnProposedTimeMessage = "The Estimated end time cannot be lesser than proposed start time.";
        public const string MeetingDateInValidMessage = "The Crew Meeting Date cannot be greater than Estimated End Date Time.";
        public const string MeetingDateInValidOnStartDateMessage = "The Crew Meeting Date cannot be greater than Proposed Start Date Time.";
        public const string StartDateInValidMessage = "The Proposed Start Date Time cannot be greater than Estimated End Date Time.";
        public const string StartTimeInValidMessage = "The Proposed Start Time cannot be greater than Estimated End Time.";
        public const string StartDateInValidOnMeetingDateMessage = "The Proposed Start Date Time cannot be lesser than Crew Meeting Date.";
        public const string MatrixBlankMessage = "Likelihood, severity, risk factor cannot be blank.";
        /// <summary>
        /// Risk factors of 3 or more count as needing more control; this text asks for a value
        /// below 3, the same threshold named in the three confirmation texts about risk factor 3
        /// and above.
        /// </summary>
        public const string MandatoryFurtherControlMeasure = "Add further control measures to lower the risk factor below 3.";
        public const string RiskCountInvalidMessage = "Risk factor cannot be increased.";
        public const string AlreadyMappedRAMessage = "Selected RA is already mapped.";
        /// <summary>
        /// The double \n leaves a blank line between the statement and the closing question.
        /// </summary>
        public const string FutureJsaCannotBeMappedToWorkOrder = "JSA with a start date greater than today's date cannot be mapped to the PMS job.\n\nWould you still like to create the JSA ?";
        public const string RANotMappedMessage = "Selected RA is already mapped.";
        public const string CompletionDateMandatoryMessage = "Completion date can not be blank.";
        public const string CompletionDateSequenceMessage = "Date sequence is not proper.";
        public const string CompletionDateTimeLesserThanPlannedDateTimeMessage = "Completion date time can not be less than proposed start date time.";
        public const string ExtensionReasonMandatoryMessage = "Reason for extension can not be blank.";
        public const string RemarksMandatoryMessage = "Remarks cannot be blank";
        public const string CommentsMandatoryMessage = "Comments cannot be blank";
        /// <summary>
        /// Permit and task dates must both fall between the job's proposed start and estimated end,
        /// the same window TaskBreakdownCollectionViewModel copies into each task row.
        /// </summary>
        public const string OfficeApprovalInValidDateMessage = "All permit dates should be in between proposed start date and estimated end date of job";
        public const string OfficeApprovalBlankDateMessage = "Permit dates cannot be blank";
        public const string OfficeApprovalBlankPermitNumberMessage = "Permit number cannot be blank";
        public const string TaskBreakdownInValidDateMessage = "Estimated end date time of each task should be in between proposed start date and estimated end date of job";
        public const string AttachedDocumentDeleteConfirmation = "Are you sure you want to delete selected document?";
        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";
        public const string DocumentViewFailure = "Could not view document.";
        /// <summary>
        /// The {0} slot takes the file name, e.g. string.Format(FileIsLargeMultiple, "a.pdf") gives
        /// "File a.pdf is greater than 2 MB!"; the 2 MB figure exists only in the text, and this
        /// class checks nothing.
        /// </summary>
        public const string FileNotCorrectMultiple = "File {0} is not a acceptable type!";
        public const string FileIsLargeMultiple = "File {0} is greater than 2 MB!";
        public const string FileIs0SizeMultiple = "File {0} is a 0 byte file!";
        public const string TitleCanNotBlank = "Title cannot be blank.";
        public const string DocumentDeleteConfirmationMessage = "Are you sure you want to delete this attachment?";
        /// <summary>
        /// The embedded \n breaks the prompt onto a second line.
        /// </summary>
        public const string SubmitJobSafetyAnalysisConfirmation = "Please note , you cannot edit job once submitted for approval. \nSelect Yes to submit for approval.";
        public const string SentToOfficeConfirmation = "Please note , you cannot edit job once sent to office for approval. \nSelect Yes to send to office.";
        public const string DeleteJsaConfirm = "Do you really want to delete the selected Job?";
        /// <summary>
        /// Contains a typographic apostrophe rather than an ASCII one, so the source file's
        /// encoding must keep that character intact.
        /// </summary>
        public const string CloseJSAConfirm = "You are about to close a job and haven’t completed any Crew List Job Instruction checks. Are you sure you want to continue?";
        public const string MapSystemAreaConfirmation = "Mapping a new system area will remove the component mapping. Do you want to continue?";
        public const string UnMapSystemAreaConfirmation = "Unmapping a existing system area will remove the component mapping. Do you want to continue?";
        public const string CanGoNextFromMapRAConfirmation = "There are one or more hazards with risk factor 3 and above.\nReducing the risk factor is recommended.\nWould you like to add the necessary control measures? ";
        /// <summary>
        /// The escaped quotes make the button names appear in quotation marks; this text names
        /// Yes/No and the approval text names OK/Cancel, so each must be shown in a dialog with
        /// matching buttons.
        /// </summary>
        public const string IsSubmitPossibleMessage = "There are one or more hazards with risk factor 3 and above.\nReducing the risk factor is recommended.\nClick \"Yes\" if you still want to submit JSA for approval or Click \"No\" if you want to add further control measures.";
        public const string IsApprovalPossibleMessage = "There are one or more hazards with risk factor 3 and above. Reducing the risk factor is recommended.\nClick on \"OK\" to continue approving JSA with risk factor 3 or above\nClick on \"Cancel\" to add further control measures.";
        public const string JobCreationSuccessMessage = "Job details created successfully.";
        public const string JobCreationFailureMessage = "Job details not created.";
        public const string JobUpdationSuccessMessage = "Job details updated successfully.";
        public const string JobCancellationSuccessMessage = "Job cancelled successfully.";
        public const string CrewListUpdateSuccessMessage = "Crew list updated successfully.";
        public const string JobUpdationFailureMessage = "Job details not updated.";
        public const string StaffDetailsFailureMessage = "There should be at least one task and crew.";
        public const string StepDescriptionMandatoryMessage = "Step description can not be blank";
        public const string TaskDescriptionMandatoryMessage = "Task description can not be blank";
        public const string CompletionDateTimeMandatoryMessage = "Estimated completion date time can not be blank";
        public const string CrewMandatoryMessage = "Crew cannot be blank";
        public const string NotesIsMandatory = "Notes cannot be blank.";
        public const string DocumentAddSuccess = "Document added.";
        public const string SubmitJobSuccess = "Job successfully sent for approval";
        public const string SentToOfficeSuccess = "Job sent to office successfully";
        public const string SubmitJobApproved = "Job approved successfully";
        public const string EditOfficeCommentsSuccess = "Office comments saved successfully";
        public const string SubmitJobRejected = "Job Rejected";
        public const string JobApprovalFailure = "Job approval failed";
        public const string JobReopenSuccess = "Job reopened successfully";
        public const string FCMAddedSuccessfully = "Further control measures added to hazard successfully.";
        public const string PermitsDeletedSuccessfully = "Permit deleted successfully.";
        public const string FCMAddedFailure = "Further control measures adding to hazard failure.";
        public const string NoDetailsFound = "No details found.";
        /// <summary>
        /// This text uses \r\n line breaks, unlike most others here, which use \n alone.
        /// </summary>
        public const string JSACloseCrewListValidationMessage = "You can close this JSA if the crew members have attended meeting, \r\nconfirmed that they have understood work instructions and are satisfied with the precautions planned.\r\nPlease ensure that all three as checked to close the job.";
        public const string EPermitLinkedSuccessfully = "E_Permit linked successfully";
        public const string AlertToGetEPermitMenuAccess = "Kindly get an access to Epermit module to add permit details";
        public const string EnterStartAndEndDate = "Kindly enter JSA Proposed date and End date to link permit";
        public const string SelectPermitAsPerStartAndEndDate = "Linked Permits Valid From date and To date should be in between JSA Proposed date and End date";
        public const string UpdateMappedePermitsData = "Details are missing on linked E-permit.";
        /// <summary>
        /// Ends with a trailing \n, so anything appended after it starts on a new line.
        /// </summary>
        public const string LinkedPermitNotApprovedMessage = "Permit linked to JSA is not approved. Approve Permit before closing JSA.\n";
        public const string WorkInstructionUnderstoodMandatoryMessage = "Please select whether work instruction understood or not.";
        public const string MeetingAttendedMandatoryMessage = "Please select whether meeting attended or not.";
        public const string SatisfiedMandatoryMessage = "Please select whether satisfied with precautions or not.";
        public const string PinVerifiedSuccessfully = "PIN verified successfully.";
        public const string PasswordVerifiedSuccessfully = "Password verified successfully.";
        public const string ToolBoxAcknowledgementMandatoryMsg = "Crew Acknowledgement is mandatory to complete JSA.";
        public const string TaskCompletionMandatoryMsg = "All tasks should be completed.";
        public const string ToolBoxTalkSaveSuccessMessage = "Toolbox talk acknowledgement saved successfully.";
        public const string ToolBoxTalkSaveFailureMessage = "Toolbox talk acknowledgement save failed.";
        public const string AcknowledgedDateEmptyMsg = "Acknowledged date cannot be empty.";
        /// <summary>
        /// The {0} slot takes the bounding date as text, in whatever format the caller chooses, and
        /// AcknowledgedDateGreaterThanStartDate works the same way.
        /// </summary>
        public const string AcknowledgedDateLesserThanStartDate = "Acknowledged date cannot lesser than {0}.";
        public const string AcknowledgedDateGreaterThanStartDate = "Acknowledged date cannot greater than {0}.";
    }
}
