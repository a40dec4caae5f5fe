namespace EvraTo.Framework.HazOcs
{
    /// <summary>
    /// Messages class holding all messages displayed by shipsure HazOcs.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// No details found.
        /// </summary>
        public const string NoDetailsFound = "No details found.";

        /// <summary>
        /// Needs to be submitted for review and completion in office
        /// </summary>
        public const string NeedsToBeSubmittedForReviewAndCompletionInOffice = "Needs to be submitted for review and completion in office";

        /// <summary>
        /// Can be set to complete without office review
        /// </summary>
        public const string CanBeSetToCompleteWithoutOfficeReview = "Can be set to complete without office review";

        /// <summary>
        /// HazOcc Report Saved Successfully
        /// </summary>
        public const string SaveReportMessage = "HazOcc Report Saved Successfully";
        /// <summary>
        /// HazOcc Report Save failed!
        /// </summary>
        public const string SaveReportMessageFail = "HazOcc Report Save failed!";

        /// <summary>
        /// Cannot Close HazOcc Report - Validation Failed!
        /// </summary>
        public const string ValidateReportMessageFail = "Cannot Close HazOcc Report - Validation Failed!";

        /// <summary>
        /// Action Closure Failed!
        /// </summary>
        public const string CloseActionFail = "Action Closure Failed!";

        /// <summary>
        /// Statement Save failed!
        /// </summary>
        public const string StatementSaveFail = "Statement Save failed!";

        /// <summary>
        /// Witness Statement save failed!
        /// </summary>
        public const string WitnessStatementSaveFail = "Witness Statement save failed!";

        /// <summary>
        /// Notification save failed!
        /// </summary>
        public const string NotificationSaveFail = "Notification save failed!";

        /// <summary>
        /// Action Save failed!
        /// </summary>
        public const string ActionSaveFail = "Action Save failed!";

        /// <summary>
        /// Action type cannot be blank.
        /// </summary>
        public const string ActionTypeCannotBeBlank = "Action type cannot be blank.";

        /// <summary>
        /// Action assignment by rank cannot be blank.
        /// </summary>
        public const string ActionAssignmentCannotBeBlank = "Action assignment by rank cannot be blank.";
        
        /// <summary>
        /// Crew Illness report created successfully
        /// </summary>
        public const string CrewIllnessReportCreatedSuccessfully = "Crew Illness report created successfully.";

        /// <summary>
        /// Crew Illness report saved successfully
        /// </summary>
        public const string CrewIllnessReportSavedSuccessfully = "Crew Illness report saved successfully.";

        /// <summary>
        /// Rank cannot be blank.
        /// </summary>
        public const string RankCannotBeBlank = "Rank cannot be blank.";

        /// <summary>
        /// Potential consequence cannot be blank.
        /// </summary>
        public const string PotentialConsequenceCannotBeBlank = "Potential consequence cannot be blank.";

        /// <summary>
        /// Ship operation cannot be blank.
        /// </summary>
        public const string ShipOperationCannotBeBlank = "Ship operation cannot be blank.";

        /// <summary>
        /// {0} cannot be blank.
        /// </summary>
        public const string ActCannotBeBlank = "{0} cannot be blank.";

        /// <summary>
        /// First name cannot be blank.
        /// </summary>
        public const string FirstNameBlankMessage = "First name cannot be blank.";

        /// <summary>
        /// Crew list cannot be blank.
        /// </summary>
        public const string CrewListCannotBeBlankMessage = "Crew list cannot be blank.";

        /// <summary>
        /// Last name cannot be blank.
        /// </summary>
        public const string LastNameBlankMessage = "Last name cannot be blank.";

        /// <summary>
        /// Date of birth cannot be blank.
        /// </summary>
        public const string DateOfBirthBlankMessage = "Date of birth cannot be blank.";

        /// <summary>
        /// Report details not found.
        /// </summary>
        public const string ReportDetailsNotFound = "Report details not found.";

        /// <summary>
        /// Are you sure you want to restore this deleted Report?
        /// </summary>
        public const string RestoreConfirmation = "Are you sure you want to restore this deleted Report?";

        /// <summary>
        /// Are you sure you want to delete this report?
        /// </summary>
        public const string DeleteConfirmation = "Are you sure you want to delete this report?";

        /// <summary>
        /// Report Restored successfully.
        /// </summary>
        public const string RestoreReportSuccessfully = "Report Restored successfully.";

        /// <summary>
        /// Report Deleted successfully.
        /// </summary>
        public const string DeleteReportSuccessfully = "Report Deleted successfully.";

        /// <summary>
        /// Report completed successfully.
        /// </summary>
        public const string CompleteReportSuccessfully = "Report completed successfully.";

        /// <summary>
        /// Report complete Failed.
        /// </summary>
        public const string CompleteReportFailure = "Report complete Failed.";

        /// <summary>
        /// Closure date of action cannot be blank.
        /// </summary>
        public const string ClosureDateOfActionCannotBeBlank = "Closure date of action cannot be blank.";

        /// <summary>
        /// Report Re-Opened successfully.
        /// </summary>
        public const string ReOpenReportSuccessfully = "Report Re-Opened successfully.";

        /// <summary>
        /// Selected Action Closed successfully.
        /// </summary>
        public const string CloseActionSuccessfully = "Selected Action Closed successfully.";

        /// <summary>
        /// Notification saved successfully.
        /// </summary>
        public const string NotificationSaveSuccessfully = "Notification saved successfully.";

        /// <summary>
        /// Action Saved successfully.
        /// </summary>
        public const string ActionSaveSuccessfully = "Action Saved successfully.";

        /// <summary>
        /// Parent report mapped successfully.
        /// </summary>
        public const string ParentMappedSuccessfully = "Parent report mapped successfully.";

        /// <summary>
        /// Parent report cannot be the same as child report.
        /// </summary>
        public const string ParentReportSameAsChildReport = "Parent report cannot be the same as child report.";

        /// <summary>
        /// Report sent for review.
        /// </summary>
        public const string ReportSentForSuccessfully = "Report sent for review.";

        /// <summary>
        /// Report submitted for review successfully.
        /// </summary>
        public const string ReportSubmittedForReviewSuccessfullyMesssage = "Report submitted for review successfully.";

        /// <summary>
        /// Report Sent For review.
        /// </summary>
        public const string ReportSentToOffice = "Report Sent For review.";

        /// <summary>
        /// Are you sure you want to delete this Action?
        /// </summary>
        public const string DeleteActionConfirmation = "Are you sure you want to delete this Action?";

        /// <summary>
        /// Are you sure you want to delete this Notification?
        /// </summary>
        public const string DeleteNotificationConfirmation = "Are you sure you want to delete this Notification?";

        /// <summary>
        /// Are you sure you want to delete this Visit?
        /// </summary>
        public const string DeleteVisitConfirmation = "Are you sure you want to delete this Visit?";


        /// <summary>
        /// Please select an answer for all Questionnaire Statements
        /// </summary>
        public const string MissingCausationQuestions = "Please select an answer for all Questionnaire Statements";


        /// <summary>
        /// Cannot view document.
        /// </summary>
        public const string CannotViewDocument = "Cannot view document.";

        /// <summary>
        /// Cannot view document. File does not exist.
        /// </summary>
        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";

        /// <summary>
        /// Cannot add document. File does not exist.
        /// </summary>
        public const string CannotAddDocumentFileDoesNotExist = "Cannot add document. File does not exist.";

        /// <summary>
        /// Document saved successfully.
        /// </summary>
        public const string DocumentSaveSuccess = "Document saved successfully.";

        /// <summary>
        /// Could not save document.
        /// </summary>
        public const string DocumentSaveFailure = "Could not save document.";

        /// <summary>
        /// Select file with size less than 2 MB
        /// </summary>
        public const string FileSizeIsLarge = "Select file with size less than 2 MB";

        /// <summary>
        /// Select pdf file.
        /// </summary>
        public const string FileTypeIsNotPdf = "Select pdf file.";

        /// <summary>
        /// File {0} is greater than 2 MB!
        /// </summary>
        public const string FileIsLargeMultiple = "File {0} is greater than 2 MB!";

        /// <summary>
        /// Cannot upload 0 byte file.
        /// </summary>
        public const string CannotUploadFileWith0size = "Cannot upload 0 byte file.";

        /// <summary>
        /// Technical document file has been saved successfully.
        /// </summary>
        public const string DocumentUploadSuccess = "Technical document file has been saved successfully.";

        /// <summary>
        /// Cannot select file. Extension not valid.
        /// </summary>
        public const string FileWithInvalidExtension = "Cannot select file. Extension not valid.";

        /// <summary>
        /// Document not found.
        /// </summary>
        public const string DocumentNotFound = "Document not found.";

        /// <summary>
        /// Title is mandatory.
        /// </summary>
        public const string TitleIsMandatory = "Title is mandatory.";

        /// <summary>
        /// File {0} is not a acceptable type!
        /// </summary>
        public const string FileNotCorrectMultiple = "File '{0}' is not a acceptable type!";

        /// <summary>
        /// File {0} is 0 byte!
        /// </summary>
        public const string FileIs0SizeMultiple = "File '{0}' is a 0 byte file!";

        /// <summary>
        /// Cannot upload more than 10 files.
        /// </summary>
        public const string FilesUploadMoreThan10 = "Cannot upload more than 10 files!";

        /// <summary>
        /// Are you sure you want to delete this attachment?
        /// </summary>
        public const string DocumentDeleteConfirmation = "Are you sure you want to delete this attachment?";

        /// <summary>
        /// Document deleted successfully.
        /// </summary>
        public const string DocumentDeleteSuccess = "Document deleted successfully.";

        /// <summary>
        /// Analysis cannot be blank.
        /// </summary>
        public const string BlankAnalysisMessage = "Analysis cannot be blank.";

        /// <summary>
        /// Evaluation/conclusion cannot be blank.
        /// </summary>
        public const string BlankEvaluationMessage = "Evaluation/conclusion cannot be blank.";

        /// <summary>
        /// Are you sure you want Due Date & Closure Date of Action before Date of Creation for this action?
        /// </summary>
        public const string CreateDateGreaterThanDueAndClosureDateMessage = "Are you sure you want Due Date & Closure Date of Action before Date of Creation for this action?";

        /// <summary>
        /// Are you sure you want Closure date of Action before Date of Creation for this action?
        /// </summary>
        public const string CreateDateGreaterThanClosureDateMessage = "Are you sure you want Closure Date of Action before Date of Creation for this action?";

        /// <summary>
        /// Cruise No. left blank.
        /// </summary>
        public const string CruiseNoBlank = "Cruise no. cannot be blank.";


        /// <summary>
        /// Charter No. left blank.
        /// </summary>
        public const string CharterNoBlank = "Charter no. cannot be blank.";

        /// <summary>
        /// Work related flag flag is blank.
        /// </summary>
        public const string WorkRelatedFlagBlank = "Work related flag should be either 'Yes' or 'No'";

        /// <summary>
        /// Are you sure you want Due Date before Date of Creation for this action?
        /// </summary>
        public const string CreateDateGreaterThanDueDateMessage = "Are you sure you want Due Date before Date of Creation for this action?";

        /// <summary>
        /// Classification cannot be blank.
        /// </summary>
        public const string ClassificationBlankMessage = "Classification cannot be blank.";

        /// <summary>
        /// Injured Party cannot be blank.
        /// </summary>
        public const string InjuredPartyBlankMessage = "Injured party cannot be blank.";

        /// <summary>
        /// Illness Party cannot be blank.
        /// </summary>
        public const string IllnessPartyBlankMessage = "Illness party cannot be blank.";

        /// <summary>
        /// Nature of illness cannot be blank.
        /// </summary>
        public const string NatureOfIllnessBlankMessage = "Nature of illness cannot be blank.";

        /// <summary>
        /// Body Areas cannot be blank.
        /// </summary>
        public const string BodyAreasAffectedBlankMessage = "Body areas affected cannot be blank.";

        /// <summary>
        /// Actual Severity cannot be blank.
        /// </summary>
        public const string ActualSeverityBlankMessage = "Actual severity cannot be blank.";

        /// <summary>
        /// Activity Performed cannot be blank.
        /// </summary>
        public const string ActivityPerformedBlankMessage = "Crew activity performed cannot be blank.";

        /// <summary>
        /// Potential Severity cannot be blank.
        /// </summary>
        public const string PotentialSeverityBlankMessage = "Potential severity cannot be blank.";

        /// <summary>
        /// Vessel cannot be blank.
        /// </summary>
        public const string VesselBlankMessage = "Vessel cannot be blank.";

        /// <summary>
        /// Incident Type cannot be blank.
        /// </summary>
        public const string IncidentTypeBlankMessage = "Incident Type cannot be blank.";

        /// <summary>
        /// Equipment cannot be blank.
        /// </summary>
        public const string EquipmentBlankMessage = "Equipment category cannot be blank.";

        /// <summary>
        /// Report deleted successfully.
        /// </summary>
        public const string ReportDeleteSuccessfullMesssage = "Report deleted successfully.";

        /// <summary>
        /// Reported to cannot be blank.
        /// </summary>
        public const string ReportedToBlankMessage = "Reported to cannot be blank.";

        /// <summary>
        /// Supervisor cannot be blank.
        /// </summary>
        public const string SupervisorBlankMessage = "Supervisor cannot be blank.";

        /// <summary>
        /// Supervisor rank cannot be blank.
        /// </summary>
        public const string SupervisorRankBlankMessage = "Rank cannot be blank.";

        /// <summary>
        /// Link Defect successfully.
        /// </summary>
        public const string LinkDefectSuccessfullyMessage = "Link Defect successfully.";

        /// <summary>
        /// Link Defect failed.
        /// </summary>
        public const string LinkDefectFailedMessage = "Link Defect failed.";

        /// <summary>
        /// Are you sure you want to unlink defect?
        /// </summary>
        public const string UnlinkDefectConfirmation = "Are you sure you want to unlink defect?";

        /// <summary>
        /// Unlink Defect successfully.
        /// </summary>
        public const string UnLinkDefectSuccessfullyMessage = "Unlink Defect successfully.";

        /// <summary>
        /// Unlink Defect failed.
        /// </summary>
        public const string UnLinkDefectFailedMessage = "Unlink Defect failed.";


        /// <summary>
        /// Atleast one equipment is mandatory. 
        /// </summary>
        public const string AtleastOneEquipmentMandatoryMessage = "Map atleast one equipment.";

        /// <summary>
        /// Crew cannot be blank.
        /// </summary>
        public const string CrewNameCannotBeBlank = "Crew cannot be blank.";

        /// <summary>
        /// Comments cannot be blank.
        /// </summary>
        public const string CommentBlankMessage = "Comments cannot be blank.";


        /// <summary>
        /// Date cannot be blank.
        /// </summary>
        public const string DateBlankMessage = "Date cannot be blank.";


        /// <summary>
        /// Incident equipment failure.
        /// </summary>
        public const string SelectEquipmentFailureMessage = "Please select whether the incident is caused by equipment failure.";

        /// <summary>
        /// Are you sure to you want to unlink selected insurance claim ?
        /// </summary>
        public const string UnlinkClaimConfirmation = "Are you sure to you want to unlink selected insurance claim ?";

        /// <summary>
        /// Insurance claim unlinked successfully.
        /// </summary>
        public const string UnlinkClaimSuccessfulMessage = "Insurance claim unlinked successfully.";

        /// <summary>
        /// Failed to unlink Insurance claim.
        /// </summary>
        public const string UnlinkClaimFailedMessage = "Failed to unlink Insurance claim.";

        /// <summary>
        /// Insurance claim linked successfully.
        /// </summary>
        public const string LinkClaimSuccessfulMessage = "Insurance claim(s) linked successfully.";

        /// <summary>
        /// Failed to link Insurance claim.
        /// </summary>
        public const string LinkClaimFailedMessage = "Failed to link Insurance claim(s).";

        /// <summary>
        /// copy to child success message
        /// </summary>
        public const string CopyToChildSuccess = "Parent report copied to child successfully";

        /// <summary>
        /// copy to child failure message
        /// </summary>
        public const string CopyToChildFailed = "Parent report copied to child failed";
        
        /// <summary>
        /// Message shown when the "Other" protective-equipment choice is taken but its free-text
        /// detail is left empty. It pairs with PPEWorn.OtherPPE, whose key value is what marks the
        /// "Other" choice. Like the other constants here it is a compile-time const, so an assembly
        /// that reads it keeps the text it was built with until that assembly is rebuilt.
        /// </summary>
        public const string OtherPPEBlank = "Other PPE cannot be blank";
        /// <summary>
        /// Atleast one should be selected
        /// </summary>
        public const string AtLeastOneVRuleChakedMessage = "Atleast one {0} should be selected";

        /// <summary>
        /// Reopen status can not bLank.
        /// </summary>
        public const string ReopenStatusCanNotBLank = "Reopen status can not bLank.";

        /// <summary>
        /// ReportCommentSaveSuccessfully
        /// </summary>
        public const string ReportCommentSaveSuccessfully = "Report comment save successfully";
        /// <summary>
        /// Report comment save failed
        /// </summary>
        public const string ReportCommentSavefailed = "Report comment save failed";

        /// <summary>
        /// Links mapped to {0} successfully.
        /// </summary>
        public const string LinksMappedToEventSuccessMessage = "Links mapped to {0} successfully.";

        /// <summary>
        /// Incident Report Occurrence date Validation Message.
        /// </summary>
        public const string IncidentOccurrenceDateValidation = "Incident report occurrence date must fall within or equal to the offhire start and end dates.";

        /// <summary>
        /// Validation text asking the user to link a work order. It carries no placeholder, so it
        /// is shown as written and must not be passed to string.Format with arguments it does not
        /// expect. Several other messages in this class, such as ActCannotBeBlank,
        /// FileIsLargeMultiple, FileNotCorrectMultiple, FileIs0SizeMultiple,
        /// AtLeastOneVRuleChakedMessage and LinksMappedToEventSuccessMessage, hold a single {0}
        /// slot and need exactly one argument when formatted. A literal brace added to any of those
        /// strings would have to be doubled, or string.Format throws a FormatException at run time
        /// rather than at build time.
        /// </summary>
        public const string ValidationMsgLinkworkOrder = "Please Link Work order";
    }
}
