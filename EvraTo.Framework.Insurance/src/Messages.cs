/*
 * User-facing texts for the insurance screens: save, delete and export outcomes, delete
 * confirmations, vessel-selection warnings and file-upload checks. They are consts, so their
 * values are copied into each referencing assembly at build time. Three of them are composite
 * format strings and the rest are plain text. DeleteConfirmationAction is the prompt that
 * ActionsTabViewModel passes to the dialog service before it deletes a claim action.
 */
using System;

namespace EvraTo.Framework.Insurance
{
    public static class Messages
    {
        public const string SaveFailMessage = "Saving Failed";
        public const string SaveSuccessfulActionMessage = "Saving Successfull";
        public const string DeleteConfirmationAction = "Are you sure you want to delete the action";
        public const string DeleteConfirmationClaim = "Are you sure you want to delete the claim";
        public const string WarningMessageToSelectVessel = "Select a vessel to add a claim.";
        public const string AttachedDocumentDeleteConfirmation = "Are you sure you want to delete selected document?";
        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";
        public const string DocumentViewFailure = "Could not view document.";
        /// <summary>
        /// This and the next two messages hold a {0} placeholder for one value, such as a file
        /// name. Pass them through string.Format with at least one argument, because formatting
        /// with none throws FormatException.
        /// </summary>
        public const string FileNotCorrectMultiple = "File {0} is not a acceptable type!";
        /// <summary>
        /// The 2 MB figure is only text and is not tied to any value in this class, so a change to
        /// the size limit needs a matching edit to this wording.
        /// </summary>
        public const string FileIsLargeMultiple = "File {0} is greater than 2 MB!";
        public const string FileIs0SizeMultiple = "File {0} is a 0 byte file!";

        public const string TitleCanNotBlank = "Title cannot be blank..";
        public const string DocumentAddSuccess = "Document added successfully";
        public const string DocumentUploadedSuccess = "Document uploaded successfully.";
        public const string DocumentDeletedSuccess = "Document deleted successfully.";
        public const string DocumentDeletionFaliure = "Document deletion faliure.";
        public const string DocumentsSaveSuccess = "Document(s) saved successfully.";
        public const string DocumentSaveFailure = "Document save failure";
        public const string TitleIsMandatory = "Document title is mandatory";

        public const string DocumentDeleteConfirmationMessage = "Are you sure you want to delete this attachment?";
        public const string CoyIdNotMappedMessage = "The vessel has no COY ID mapping.";

        public const string InsuranceClaimSavedSuccessfullyMessage = "Insurance claim saved successfully.";
        public const string ClaimDeletedSuccessMessage = "Insurance claim deleted successfully.";
        public const string ActionDeletedSuccessMessage = "Action deleted successfully.";

        public const string HazoccDeleteSuccess = "Report unlinked successfully.";

        public const string WarningMessageToSelectVesselToAddInsuranceDetails = "Select a vessel to add insurance details.";
        public const string InsuranceDetailsSavedSuccessfullyMsg = "Insurance Details saved successfully.";
        public const string InsuranceDetailsSaveFailedMsg = "Insurance Details save failed.";

        public const string HMDeleteSavedSuccessfully = "H&M deleted successfully.";
        public const string HMDeleteSaveFailed = "H&M delete failed.";
        public const string PIDeleteSavedSuccessfully = "P&I deleted successfully.";
        public const string PIDeleteSaveFailed = "P&I delete failed.";

        public const string HMDeleteConfirmMsg = "Are you sure you want to delete the H&M Details?";
        public const string PIDeleteConfirmMsg = "Are you sure you want to delete the P&I Details?";

        public const string InsuranceDetailsExportSuccess = "Insurance details exported successfully.";

        public const string InsDetailsCopyValidation = "Atleast one of the checkboxes must be checked.";
    }
}
