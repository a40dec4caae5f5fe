/*
 * Holds the user-facing text of the inspection screens: success and failure notices, blank-field
 * validation errors, confirmation prompts and button or alert wording. Callers refer to each text
 * by name instead of repeating the literal. Most entries are const strings, which the C# compiler
 * copies into every calling assembly, so changing one means rebuilding those callers. The entries
 * declared static string are ordinary fields that are read at run time. Entries containing {0},
 * {1} or {2} are composite format strings: when filled with string.Format, each placeholder needs
 * an argument, and a missing one throws FormatException.
 */
namespace EvraTo.Framework.Inspection
{
    /// <summary>
    /// Declared static, so it cannot be instantiated and holds no state beyond its fields.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Has no placeholders, so it can be shown directly without formatting.
        /// </summary>
        public const string DataExportedSuccessfullyMessage = "Data exported succesfully";
        public const string UnclearFindingsConfirmation = "Are you sure you want to unclear selected item?";
        /// <summary>
        /// Takes one argument: string.Format with 30 gives "Days Detained is larger than is
        /// typical, is 30 days correct?". What counts as typical is not decided here.
        /// </summary>
        public const string DaysDetainedWarning = "Days Detained is larger than is typical, is {0} days correct?";
        public const string SaveSuccessfulInspectionMessage = "Inspection Saved Successfully";
        public const string FailedToOpenDialogMissingParam = "Failed to open Dialog window, parameters missing.";
        public const string SaveFailInspectionMessage = "Inspection Save Failed";
        public const string SaveSuccessfulFindingMessage = "Finding Saved Successfully";
        /// <summary>
        /// Starts with the same sentence as SaveSuccessfulFindingMessage and adds an instruction.
        /// The two are separate constants, so editing one leaves the other unchanged.
        /// </summary>
        public const string SaveSuccessfulFindingDefectMessage = "Finding Saved Successfully. Please continue with Technical Defect creation.";
        public const string SaveFailFindingMessage = "Finding Save Failed";
        public const string DirectCauseMandatoryMessage = "Please select at least one direct cause.";
        public const string RootCauseMandatoryMessage = "Please select at least one root cause.";
        public const string SaveSuccessfulActionMessage = "Action Saved Successfully";
        /// <summary>
        /// Pairs with SaveSuccessfulActionMessage the same way the finding messages above pair, and
        /// is also an independent constant.
        /// </summary>
        public const string SaveSuccessfulActionDefectMessage = "Action Saved Successfully. Please continue with Technical Defect creation.";
        public const string SaveFailActionMessage = "Action Save Failed";
        public const string SystemAreaBlankMessage = "System area cannot be blank.";
        public const string ItemTypeBlankMessage = "Type of item cannot be blank.";
        public const string CorrectionActionBlankMessage = "Correction action assign to cannot be blank.";
        public const string ActionCodeBlankMessage = "Action code cannot be blank.";
        public const string PscGroupCodeBlankMessage = "PSC group code cannot be blank.";
        public const string PscSubCodeBlankMessage = "PSC sub code cannot be blank.";
        public const string FindingsDescriptionBlankMessage = "Description cannot be blank.";
        public const string SaveSuccessfulScreeningMessage = "Screening Saved Successfully";
        public const string SaveScreeningFailedMessage = "Save screening details failed.";
        public const string SaveFailScreeningMessage = "Screening Save Failed";
        public const string UnimplementedSaveFunctionalityAlert = "Functionality under implementation";
        public const string UnimplementedDeleteFunctionalityAlert = "Delete functionality under implementation";
        public const string CannotViewDocument = "Cannot view document.";
        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";
        public const string CannotAddDocumentFileDoesNotExist = "Cannot add document. File does not exist.";
        public const string DocumentDeleteSuccess = "Document deleted successfully.";
        public const string CommentBlankMessage = "Comment cannot be blank.";
        public const string DocumentDeleteFailure = "Could not delete document.";
        public const string DocumentSaveSuccess = "Document saved successfully.";
        public const string DocumentSaveFailure = "Could not save document.";
        /// <summary>
        /// The 2 MB figure is only part of the text; nothing in this class enforces a size limit,
        /// so changing the limit elsewhere needs this wording updated by hand.
        /// </summary>
        public const string FileSizeIsLarge = "Select file with size less than 2 MB";
        public const string FileTypeIsNotPdf = "Select pdf file.";
        /// <summary>
        /// Takes one value, e.g. string.Format(FileIsLargeMultiple, "a.pdf") gives "File a.pdf is
        /// greater than 2 MB!". The two entries after it use the same single placeholder.
        /// </summary>
        public const string FileIsLargeMultiple = "File {0} is greater than 2 MB!";
        public const string FileNotCorrectMultiple = "File {0} is not a acceptable type!";
        public const string FileIs0SizeMultiple = "File {0} is a 0 byte file!";
        public const string CannotUploadFileWith0size = "Cannot upload 0 byte file.";
        public const string DocumentUploadSuccess = "Technical document file has been saved successfully.";
        public const string DocumentDeleteConfirmation = "Are you sure you want to delete this supporting document?";
        public const string FileWithInvalidExtension = "Cannot select file. Extension not valid.";
        public const string DescriptionMissing = "File description missing.";
        public const string ReportedByBlankMessage = "Reported by cannot be blank.";
        /// <summary>
        /// Has the same text as DateBlankMessage at the end of the class, but they are separate
        /// names that can drift apart if only one is edited.
        /// </summary>
        public const string ActionDateBlankMessage = "Date cannot be blank.";

        public const string DeleteFindingConfirmationMessage =
            "Are you sure you want to delete the selected finding?";

        public const string DeleteActionConfirmationMessage = "Are you sure you want to delete the action?";
        public const string ClearActionConfirmationMessage = "Are you sure you want to clear the action?";
        public const string DeleteInspectionConfirmationMessage = "Are you sure you want to delete the inspection?";

        public const string UnclearActionConfirmationMessage = "Are you sure you want to unclear the action?";
        public const string InspectionReferenceNumberBlankMessage = "Inspection reference number cannot be blank.";

        public const string CannotCloseInspection =
            "Inspection cannot be closed in Pending state.";

        /// <summary>
        /// Takes one argument, which is placed between the single quotes, so passing Draft yields
        /// "Inspection report is in 'Draft' state . Kindly complete Report in order to close
        /// inspection.".
        /// </summary>
        public const string CannotCloseInCompleteInspection =
            "Inspection report is in '{0}' state . Kindly complete Report in order to close inspection.";
        public const string CargoTypeBlankMessage = "Cargo type cannot be blank.";
        public const string InspectionStatusBlankMessage = "Inspection status cannot be blank.";

        public const string ClearOMVFindingValidationMessage =
            "This finding cannot be cleared without adding at least one Direct & Root Cause.";

        public const string InspectionComponentSaveMessage =
            "The Inspection Component mapping saved successfully.";

        public const string ExecutiveSummarySaveMessage = "Executive summary saved successfully.";

        public const string RatingDetailSaveMessage = "Inspection rating details updated successfully.";

        public const string ExcludeFromInspectionConfirmMessage =
            "Are you sure you want to exclude this section from the inspection?";

        public const string IncludeInInspectionConfirmMessage =
            "Are you sure you want to include  this section in the inspection?";

        public const string SectionExcludedSaveMessage =
            "Section excluded from inspection successfully.";

        public const string SectionIncludedSaveMessage =
            "Section included for inspection successfully.";

        public const string DeleteFindingSuccessMessage = "Finding deleted successfully.";
        public const string DeleteFindingFailureMessage = "Finding failed to delete.";
        public const string SaveCoverPhotagraphSuccessMessage = "Cover Photograph saved successfully.";

        public const string SaveCoverPhotagraphFailureMessage =
            "Save Cover Photograph failed.";
        public const string DeleteCoverPhotagraphSuccessMessage = "Cover Photograph deleted successfully.";

        public const string DeleteCoverPhotagraphFailureMessage =
            "Delete Cover Photograph failed.";

        public const string DeleteCoverPhotagraphConfirmMessage =
            "Are you sure you want to delete cover photograph?";
        public const string DeleteSIREVessReportConfirmMessage =
            "An Inspection Report already exists ";

        public const string ActivateVesselAgreedScaleTemplate =
            "Vessel agreed scale template activated successfully.";

        public const string DeleteVesselAgreedScaleTemplate =
            "Vessel agreed scale template deleted successfully.";

        public const string ActivateVesselInspectionConfirmationMessage =
            "Are you sure want to activate the vessel agreed scale template?";

        public const string DeleteVesselInspectionConfirmationMessage =
            "Are you sure want to delete the vessel agreed scale template?";

        public const string NoFindingsAvailableToCopyMessage = "There are no findings added to copy.";

        /// <summary>
        /// Joins two literals with a newline so the prompt shows on two lines. Because every part
        /// is a literal, the whole expression is still a constant, as const requires.
        /// </summary>
        public const string ExcludeParentSectionFromInspectionConfirmMessage =
            "The selected section and its child section will be excluded from inspection." + "\n" +
            "Are you sure you want to exclude this section from the inspection?";

        public const string ParentSectionExcludedFromInspectionMessage =
            "Child section and sub section cannot be included if parent section excluded from inspection.";

        public const string NoDetailsFound = "No details found.";
        public const string RequisitionMapToDefectSuccessMessages = "Requisition successfully mapped to a finding.";
        public const string RemoveLinkedRequisitionConfirmMessage = "Are you sure to remove the selected requisition(s)?";

        /// <summary>
        /// Single sentence with no placeholder, so the inspection type is not named in the shown
        /// text.
        /// </summary>
        public const string ShowMappedRolesAccessAlertMsg =
            "You do not have the required role assigned to add this Inspection Type";
        public const string DetentionStatusBlankMessage = "Detention status cannot be blank.";
        public const string DaysDetainedBlankMessage = "Days detained cannot be blank.";
        public const string DaysDetainedGreaterThanMessage = "Days detained should be greater than 0.";
        public const string CategoryBlankMessage = "Category cannot be blank.";
        public const string VettingCategoryBlankMessage = "Vetting Category cannot be blank.";
        public const string OpenCorrectiveActionsMustBeClosedMessage = "Action(s) need to be closed before closing the Finding.";

        public const string CorrectiveActionMustBeAddedAndClosedMessage =
            "Finding cannot be closed as there are no actions associated to it.";

        public const string GoToCorrectiveActionButtonContent = "Go to Corrective Action";
        public const string AddCorrectiveActionButtonContent = "Add Corrective Action";

        public const string ScreeningReasonMandatory = "At least one reason should be selected.";
        /// <summary>
        /// Takes one argument that is appended after "should be".
        /// </summary>
        public const string OilMajorCompanyDifferent = "Oil major company should be {0}";

        public const string DeleteInspectionScreeningMessage =
            "Are you sure you want to delete the selected screening?";

        public const string ScreeningDeleteSuccessfulMessage = "Screening deleted successfully";
        public const string ScreeningDeleteFailMessage="Screening deletion failed";
        public const string AtLeastOneScreeningRequired = "At least one screening required to close the inspection.";

        public const string ActionTypeCannotBeBlank = "Action type cannot be blank.";

        /// <summary>
        /// From here to the end, the entries are static fields instead of const, except
        /// DateBlankMessage. They cannot be used as switch case labels or attribute arguments, and
        /// they are read when used, so assigning a new value at run time changes what every later
        /// reader gets.
        /// </summary>
        public static string SectionRatingCommentSuccessMessage = "Comments saved successfully.";

        public static string TemplateNameBlankMessage = "Template name cannot be blank.";

        /// <summary>
        /// Has no placeholders despite its length; "OK" and "CANCEL" are just words in the text.
        /// </summary>
        public static string SaveInspectionConfirmationMessageWithTempate =
            "This inspection report cannot be edited or completed on the mobile. Click OK to proceed or CANCEL to stay on Add view.";

        public static string ReviewerAlreadyAddedMessage = "Reviewer is already added.";

        public static string AverageStandardScaleErrorMessage = "Please check standard scale for all sections and sub sections.";

        /// <summary>
        /// Takes three arguments in order: {0} goes before "report", and {1} and {2} are the dates
        /// in the first sentence. Bullet lines are separated by \n and the closing notes by blank
        /// lines (\n\n). If a DateTime is passed, string.Format renders it with the current
        /// culture, so the date appearance depends on the caller.
        /// </summary>
        public static string CopyFromPreviousInspectionReportConfirmationMessage =
            "The following will be copied from Previous {0} report dated {1} to the current report dated {2}:" + "\n" +
            "• Grading general condition" + "\n" +
            "• Grading details" + "\n" +
            "• Answers of the questions and comment" + "\n\n" +
            "Please note Findings, photographs and the Executive Summary will not be copied." + "\n\n" +
            "Click Copy to proceed";

        /// <summary>
        /// Takes the same three arguments in the same order as the message above, but has no bullet
        /// list.
        /// </summary>
        public static string NonGradingCopyFromPreviousInspectionReportConfirmationMessage =
            "The answers with their comments will be copied from the Previous {0} report dated {1} to the Current report dated {2}." +
            "\n\n" + "Please note Findings, photographs and the Executive Summary will not be copied." + "\n\n" +
            "Click Copy to proceed";

        /// <summary>
        /// Two heading lines are followed by three lines, filled by {0}, {1} and {2} in order, each
        /// on its own line.
        /// </summary>
        public static string InspectionReportDetailAlreadyCopiedMessage =
            "The inspection report details already copied." + "\n" +
            "Last Copied Details:" + "\n" +
            "User Name: {0}" + "\n" +
            "Role: {1}" + "\n" +
            "Date: {2}";

        public static string InspectionQAReportDownloadSuccessMessage =
            "Inspection Question & Answer report request generated successfully";

        public static string InspectionQAReportDownloadFailureMessage =
            "Inspection Question & Answer report request generation failed";

        public static string InspectionDetailReportDownloadSuccessMessage =
            "Inspection Detail report request generated successfully";

        public static string InspectionDetailReportDownloadFailureMessage =
            "Inspection Detail report request generation failed";

        public static string InspectionSummaryReportDownloadSuccessMessage =
            "Inspection Summary report request generated successfully";

        public static string InspectionPhotographReportDownloadSuccessMessage =
            "Inspection Photograph report request generated successfully";

        public static string InspectionSummaryReportDownloadFailureMessage =
            "Inspection Summary report request generation failed";

        public static string InspectionPhotographReportDownloadFailureMessage =
            "Inspection Photograph report request generation failed";

        /// <summary>
        /// Takes one argument, which is inserted after "for".
        /// </summary>
        public static string InspTemplateNotEmpty =
            "You cannot import finding for {0}. It is recommended to add as per the template.";

        public static string SingleDefectLinkOnly = "Only 1 defect can be linked to a finding.";

        /// <summary>
        /// Like the other report-request texts, it comes as a success and failure pair with no
        /// placeholders.
        /// </summary>
        public static string InspectionSectionWiseReportDownloadSuccessMessage =
            "Section wise photograph report request generated successfully.";
        public static string InspectionSectionWiseReportDownloadFailureMessage =
            "Section wise photograph report request generation failed.";
        /// <summary>
        /// Declared const, unlike the static fields just above it, and its text is identical to
        /// ActionDateBlankMessage.
        /// </summary>
        public const string DateBlankMessage = "Date cannot be blank.";
    }
}
