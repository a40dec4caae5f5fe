/*
 * Holds the text users see for confirmations, success and failure notices, and validation errors
 * in the Crew Risk Assessment module. Every member is a const string, so the text is compiled into
 * each caller, and a change here reaches callers only when they are rebuilt. The strings only
 * describe rules; none of the checks they mention live in this class.
 */
namespace EvraTo.Framework.CrewRiskAssessment
{
    /// <summary>
    /// Validation Messages
    /// </summary>
    public class Messages
    {
        public const string RemoveAdditionalHazardsConfirmationMessage = "Are you sure to remove the selected additional hazard ?";
        public const string RemoveAdditionalHazardsSuccessMessage = "Additional hazard removed successfully.";

        public const string SaveOrCancelToProceedMessage = "The current record has un-saved changes! Please Save or Cancel to proceed.";
        public const string DeleteTorvalixConfirm = "Do you really want to delete the selected TORVALIX?";
        public const string ReactiveHazardConfirmMessage = "Are you sure to re-activate the selected hazard ?";

        public const string RemoveRiskAssessmentConfirmationMessage = "Are you sure to unmap the selected risk assessment ?";
        public const string RemoveRiskAssessmentSuccessMessage = "Risk assessment unmapped successfully";
        /// <summary>
        /// This text and CannotDeactivateAlertMessage both state the same minimum of one additional
        /// hazard or mapped RA, so a change to that rule needs both texts updated.
        /// </summary>
        public const string CannotRemoveRiskAssessmentAlertMessage = "There should be at least one additional hazard or mapped RA";
        public const string HazardDeactivateMessage = "Hazard deactivated successfully";
        public const string HazardActivateMessage = "Hazard activated successfully";
        public const string DeactiveHazardConfirmMessage = "Are you sure to de-activate the selected hazard ?";
        public const string CannotDeactivateAlertMessage = "There should be at least one additional hazard or mapped RA with at least one active hazard";
        public const string EmptySystemArea = "System / Area cannot be blank.";
        public const string AlreadyMappedRAMessage = "Selected RA is already mapped.";
        /// <summary>
        /// Each \n starts a new line, and each \" puts a literal quote around a button name. This
        /// text and IsApprovalPossibleMessage both name risk factor 3 as the threshold, but only as
        /// words, so a different threshold needs both edited.
        /// </summary>
        public const string IsSubmitPossibleMessage = "There are one or more hazards with risk factor 3 and above.\nReducing the risk factor is recommended.\nClick \"Yes\" if you still want to submit TORVALIX for approval or Click \"No\".";
        public const string SubmitJobSafetyAnalysisConfirmation = "Please note , you cannot edit TORVALIX once submitted for approval. \nSelect Yes to submit for approval.";
        public const string IsApprovalPossibleMessage = "There are one or more hazards with risk factor 3 and above. Reducing the risk factor is recommended.\nClick on \"OK\" to continue approving JSA with risk factor 3 or above\nClick on \"Cancel\".";
        //CrewRiskAssessment UnAssign Crew
        public const string DeleteAssignedCrewConfirmMessage = "Are you sure you want to unassigned selected crew(s)?";
        public const string UpdateTORVALIXDetailsSuccessMessage = "TORVALIX details updated successfully";
        public const string SaveTORVALIXDetailsSuccessMessage = "TORVALIX created successfully";

        public const string AttachmentDeleteConfirmationMessage = "You are about to delete this attachment. Would you like to continue?";
        public const string AttachmentDeletedSuccess = "Success! This attachment has been deleted.";
        public const string AttachmentDeletedFail = "Sorry! This attachment has not been deleted.";
        /// <summary>
        /// Strings with {0} are composite format strings. For example,
        /// string.Format(FileIsLargeMultiple, "plan.pdf") gives "Sorry! Size of file plan.pdf is
        /// greater than 2 MB.", while string.Format with no argument for {0} throws a
        /// FormatException.
        /// </summary>
        public const string FileSavedSuccesfully = "Success! The file {0} has been saved.";
        public const string AttachmentSaveSuccess = "Success! This attachment has been saved.";
        public const string DescriptionEmptyMessage = "Description cannot be blank.";
        public const string FileNotCorrectMultiple = "Sorry! File {0} is not an acceptable type.";
        public const string FileIsLargeMultiple = "Sorry! Size of file {0} is greater than 2 MB.";
        public const string FileIs0SizeMultiple = "Sorry! Size of file {0} is 0 bytes.";

        /// <summary>
        /// The count of 10 is part of the text, so any limit enforced elsewhere has to be matched
        /// here by hand.
        /// </summary>
        public const string FilesUploadMoreThan10 = "Sorry! You can upload only up to 10 files at a time.";
        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";

        public const string MatrixBlankMessage = "Likelihood, severity, risk factor cannot be blank.";

        /// <summary>
        /// Success texts start with "Success!" and failure texts with "Error occured" or "Failed",
        /// so the outcome shows in the first words.
        /// </summary>
        public const string RiskAssessmentDetailsSavedSuccessMessage = "Success! Risk Assessment details saved successfully";
        public const string RiskAssessmentDetailsSavedFailedMessage = "Failed to save Risk Assessment details.";
        public const string OsasSaveFailedMessage = "Error occured while updating details.";
        /// <summary>
        /// The "{0}" takes the past-tense name of the action, as in "Success! TORVALIX approved
        /// successfully."
        /// </summary>
        public const string TorvalixSaveSuccessMessage = "Success! TORVALIX {0} successfully.";
        /// <summary>
        /// Unlike TorvalixSaveSuccessMessage, this string and the ones after it have no placeholder
        /// and can be shown as they are.
        /// </summary>
        public const string RemarksBlankMessage = "Remarks cannot be blank";

        public const string TorvalixDetailsSubmitForApprovalSavedSuccessMessage = "Success! TORVALIX details submit for approval successfully";
        public const string TorvalixDetailsSubmitForApprovalSavedFailedMessage = "Error occured while Submiting for approval.";

        public const string TorvalixApproverDetailsSavedSuccessMessage = "Success! TORVALIX approver updated successfully";
        public const string TorvalixApproverDetailsFailedMessage = "Error occured while updating approvers details.";
        public const string OsasDeleteFailedMessage = "Error occured while deleting details.";
    }
}
