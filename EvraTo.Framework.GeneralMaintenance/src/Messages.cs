/*
 * Holds the user-facing texts for the general maintenance screens as public string constants:
 * success notices, failure notices, validation notices and confirmation prompts. Because they are
 * const, the compiler copies each value into every assembly that reads it, so an edited text only
 * takes effect there once that assembly is rebuilt.
 */
using System.Collections.Generic;

namespace EvraTo.Framework.GeneralMaintenance
{
    public class Messages
    {
        public const string KeyValueBlankMessage = "Value cannot be blank.";
        public const string GlobalSettingsSavedSuccessMessage = "Settings updated successfully.";
        public const string ReportNameCannotBeEmptyMessage = "Report name cannot be empty";
        public const string FileNameCannotBeEmptyMessage = "File name cannot be empty";
        public const string ReportParameterSavedSuccessfully = "Report parameters are saved succesfully.";
        public const string ReportParameterSaveFailure = "Save failed for report parameters";
        public const string ReportRoleMappedSuccessfully = "Roles mapped successfully.";
        public const string ReportModuleMappedFailedMessage = "Failed to map module/s for selected report.";
        public const string ReportModuleMappedSuccessfully = "Modules mapped successfully.";
        public const string ReportActivatedSuccessfully = "Report Activated successfully";
        public const string ReportDeactivatedSuccessfully = "Report Deactivated successfully";
        /// <summary>
        /// A composite format string with three placeholders, so string.Format needs at least three
        /// arguments or it throws FormatException; the result has no file extension.
        /// </summary>
        public const string ExportFileName = "ReportList_{0} {1}-{2}";
        public const string ListExportedSuccessfully = "List Exported Successfully";
        public const string ReportSavedSuccessfully = "Report details saved successfully.";
        public const string DataSavedFailedToUpload = "Failed to upload file. Please try again.";
        public const string DataSavedUploadSuccess = "File uploaded successfully.";
        public const string FileAlreadyExist = "File already exist";
        public const string UnableToOpenFolder = "Unable to open folder.";
        public const string SaveFailedForReportDetails = "Failed to save data.";
        /// <summary>
        /// The embedded \r\n makes the text show on two lines.
        /// </summary>
        public const string NewParameterFoundInRPTFile = "Parameter information has changed in the report file.\r\nClick Save to update details.";
        /// <summary>
        /// The + between the literals is applied at compile time, so this is still a single
        /// constant string.
        /// </summary>
        public const string FileWillBeReplacedAndThisCanNotBeUnDone = "Are you sure you want to upload selected file?\r\nIt will overwrite existing file on server." +
            "This action cannot be undone.";
        /// <summary>
        /// The word is broken only in the source; once the literals are joined it reads as one
        /// word.
        /// </summary>
        public const string DeleteAccontPayGroup = "Are you sure you want to delete the selected Payment Group? This action will also delete related s" +
            "ub payment groups";
        public const string DeletePaymentSubGroup = "Are you sure you want to delete the selected sub Payment Group?";
        public const string ReportExportTypesSavedSuccessfully = "Export types saved successfully";
        public const string ReportExportTypesSaveFailed = "Export types save failed";
        public const string UserAlreadyAddedAlert = "User has already been added for another designation.";
        public const string StakeholderSavedMessage = "Stakeholder saved successfully.";
    }
}
