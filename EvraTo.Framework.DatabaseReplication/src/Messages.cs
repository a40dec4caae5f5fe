/*
 * User-facing message texts for the database replication module, kept as constants so view models
 * and validation rules share one wording. Some are shown as alerts, such as
 * InactiveSupportEditMessage, and some as validation errors, such as the profiler messages. A few
 * carry composite-format placeholders and must go through string.Format with a matching number of
 * arguments.
 */
namespace EvraTo.Framework.DatabaseReplication
{
    /// <summary>
    /// Because these are const, their values are copied into calling assemblies at compile time. A
    /// changed text only shows up in callers after they are rebuilt.
    /// </summary>
    public static class Messages
    {
        public const string VesselSavedSuccessfully = "Vessel saved successfully.";
        public const string DatabaseBackupAlreadyInProgress = "Database backup already in progress.";
        /// <summary>
        /// Takes one argument, the request number. For example, string.Format with 42 gives
        /// "Request number 42 generated.", and the embedded \n puts the note on its own line.
        /// Formatting with no argument throws a FormatException.
        /// </summary>
        public const string DatabaseBackupRequestGenerated = "Database backup in progress. Request number {0} generated. \nPlease note down 'Request Number' for further references.";
        /// <summary>
        /// A general form of the backup message, with {0} as the operation name and {1} as the
        /// request number. For example, ("Backup", 17) gives "Backup in progress. Request number 17
        /// generated. ...". It needs two arguments, otherwise string.Format throws.
        /// </summary>
        public const string RequestGenerated = "{0} in progress. Request number {1} generated. Please note down 'Request Number' for further references.";
        public const string FailedToGenerateBackupRequest = "Failed to generate backup request.";
        public const string VesselSaveFailed = "Vessel save failed!";
        public const string EventLogCommentSavedSuccessfully = "Event logs comment saved successfully.";
        public const string EventLogSaveFailed = "Event logs save failed!";
        public const string EventLogDeletedSuccessfully = "Event logs deleted successfully.";
        public const string EventLogDeletionFailed = "Event logs deletion failed!";
        public const string EventLogreviewedSuccessfully = "Event logs reviewed successfully.";
        public const string EventLogreviewFailed = "Event logs review failed!";
        /// <summary>
        /// The identifiers in this group say FailedRecord while the wording shown to users says
        /// conflicts. Success and failure texts come in pairs for each action.
        /// </summary>
        public const string FailedRecordMarkAsIgnoredSuccessfully = "Conflicts are marked as ignored successfully.";
        public const string FailedRecordMarkAsIgnoredFailed = "Conflict mark as ignored failed.";
        public const string FailedRecordMarkedAsProcessedSuccessfully = "Conflicts are marked as processed successfully.";
        public const string FailedRecordMarkedAsProcessedFailed = "Conflicts mark as processed failed.";
        public const string ReFlagFailedRecordSavedSuccessfully = "Re-flag conflict saved successfully.";
        public const string VesselConfigurationDetailsSavedSuccessfully = "Vessel configuration details saved successfully";
        public const string SavingVesselConfigurationDetailsFailed = "Saving vessel configuration details failed.";
        public const string ReFlagFailedRecordFailed = "Re-flag conflict failed.";
        /// <summary>
        /// These overlap with UniqueIdentifierFieldIsMandatory, PrimaryKeyIsMandatory and
        /// VesselIdentifierFieldOrQueryIsMandatory further down. They are separate constants, so
        /// rewording one leaves the other unchanged.
        /// </summary>
        public const string UniqueIdentifierIsMandatory = "Unique identifier is mandatory.";
        public const string PrimaryKeysIsMandatory = "Primary keys is mandatory.";
        /// <summary>
        /// The name says VesselIdentifierQuery but the text only says the query is mandatory.
        /// </summary>
        public const string VesselIdentifierQuery = "Query is mandatory.";
        public const string TableAndFieldsMappedSuccessfully = "Table and fields mapped successfully.";

        public const string TableAndFieldsMappingFailed = "Table and fields mapping failed!";

        /// <summary>
        /// Unlike most entries here, these two password texts have no closing period.
        /// </summary>
        public const string EnterPassword = "Please enter password";
        public const string ConfirmPasswordIsMandatory = "Confirm password is mandatory";

        public const string PasswordAndConfirmPasswordNotMatch = "Password and Confirm password do not match.";
        public const string TableFieldMappingDeletedSuccessfully = "Table and Field mapping deleted successfully.";
        public const string TableFieldRelationshipRemovedSuccessfully = "Table field relationship removed successfully.";
        public const string RemoveTableFieldRelationshipFailed = "Remove table field relationship failed.";

        public const string ColumnsMappedSuccessfully = "Columns mapped successfully.";
        public const string PackageGeneratedSuccessfully = "Package generated successfully.";
        public const string PackageGenerationFailed = "Package generation failed!";
        public const string PackageRegeneratedSuccessfully = "Package successfully marked for regeneration.";
        public const string PackageRegenerationFailed = "Package marking for regeneration failed.";
        public const string LogPackageGeneratedSuccessfully = "Log Package generated successfully.";
        public const string LogPackageGenerationFailed = "Log Package generation failed!";
        public const string StatusPackageGeneratedSuccessfully = "Status Package generated successfully.";
        public const string StatusPackageGenerationFailed = "Status Package generation failed.";
        public const string RecordGenerationFailed = "Record generation failed.";
        public const string RecordRequestedFailed = "Failed to request record!";
        public const string PackageImportedSuccessfully = "Package imported successfully.";
        public const string PackageExportedSuccessfully = "Package exported successfully.";

        public const string FailedToExportLogPackage = "Failed to export log package.";
        public const string FailedToImportLogPackage = "Failed to import log package.";
        public const string FailedToExportStatusPackage = "Failed to export Status package.";
        public const string FailedToImportStatusPackage = "Failed to import Status package.";

        public const string PackageResentSuccessfully = "Package resent successfully.";
        public const string DatabaseBackupSuccessfully = "Database backup successfully.";
        public const string HUBSchedulerSuccessfully = "HUB setup updated successfully.";
        public const string HUBSchedulerFailed = "HUB setup updation failed!";
        public const string RecordGeneratedSuccessfully = "Record generated successfully.";
        public const string RecordRequestedSuccessfully = "Record requested successfully.";
        public const string FieldRelationshipSavedSuccessfully = "Field relationship saved successfully.";
        public const string FieldRelationshipSavingFailed = "Field relationship saving failed.";
        public const string CanNotSaveSameFieldReference = "Can not save reference to same field.";
        public const string TableFieldRelationshipAlreadyExist = "The table field relationship already exist.";
        public const string VesselProfilerSavedSuccessfully = "Profile saved successfully.";
        public const string FailedToSaveVesselProfiler = "Failed to save profile.";
        /// <summary>
        /// Returned by the profiler wrapper's rule when the profile name is null, empty or
        /// whitespace.
        /// </summary>
        public const string ProfilerNameIsMandatory = "Profiler name is mandatory.";
        public const string ProfilerNameShouldBeUnique = "Profiler name should be unique.";
        /// <summary>
        /// Returned by the profiler wrapper when the upper limit is null or below 1, so both 0 and
        /// negative values get this text. The attachment limit message on the next line follows the
        /// same rule.
        /// </summary>
        public const string UpperLimitSizeShouldBeGreaterThanZero = "Upper limit size should be greater than 0 .";
        public const string AutoSyncAttachmentLimitSizeShouldBeGreaterThanZero = "Auto sync attachment limit size should be greater than 0 .";
        public const string TransportTypeIsMandatory = "Transport type is mandatory.";
        public const string PackageNumberIsMandatory = "Package Number is mandatory.";

        public const string PackageTypeIsMandatory = "Package Type is mandatory.";
        public const string VesselIsMandatory = "Vessel is mandatory.";
        public const string TypeForSyncIsMandatory = "Type For Sync is mandatory.";
        /// <summary>
        /// These use capitalised field names, while the similar entries near the top use sentence
        /// case.
        /// </summary>
        public const string UniqueIdentifierFieldIsMandatory = "Unique Identifier Field is mandatory.";
        public const string PrimaryKeyIsMandatory = "Primary Key is mandatory.";
        public const string VesselIdentifierFieldOrQueryIsMandatory = "Vessel Identifier Field OR Query is mandatory.";

        public const string OnlySelectQueriesAreAllowed = "Only select queries are allowed";

        /// <summary>
        /// Worded as a yes/no question, so it fits a confirmation prompt rather than an info alert.
        /// </summary>
        public const string GenerateNewPackageConfirmation = "Are you sure, you want to generate new package?.";

        public const string ThisPageCanBeSeenOnServer = "This page can be seen on server.";

        public const string YouCannotRegeneratePackageWhosStatusIsPackageConfirmed = "You cannot Regenerate package who's status is Package Confirmed";
        public const string UnableToAccessExportFolder = "Unable to access export folder.";
        public const string UnableToAccessFolder = "Unable to access folder.";
        public const string UnableToAccessImpoerFolder = "Unable to access import folder.";
        /// <summary>
        /// For lookup inputs that accept either a valid pick from the list or an empty value.
        /// </summary>
        public const string SiteListValidationMessage = "Select valid site or clear input";
        public const string TechnicalOfficeValidationMessage = "Select valid technical office or clear input";
        public const string TableNameValidationMessage = "Select valid table name or clear input";
        public const string MissingPackageNotFound = "No missing package found.";

        /// <summary>
        /// The number 5 is fixed text with no placeholder, so a different limit means editing this
        /// string.
        /// </summary>
        public const string CouldNotGenerateMoreThan5Pkg = "Could not regenerate more than 5 packages at same time.";

        public const string ConflictsMarkedAsForceRequestSuccessfully = "Conflicts marked as force request successfully.";
        public const string ConflictsMarkedAsForceRequestFailed = "Conflicts marked as force request failed.";
        /// <summary>
        /// Takes one argument, the service name, which is inserted before the word "service".
        /// </summary>
        public const string RunApplicationAsAdminToPerformThisAction = "Due to limited rights, {0} service is not able to stop/start. Perform action manually.";

        /// <summary>
        /// Success and failure texts for a package creation request that completes later, not for
        /// the package itself.
        /// </summary>
        public const string GenerateNewPackageSucess = "Your request has been created. Package will be created soon.";
        public const string GenerateNewPackageFailure = "Your request for package creation has not been created.";

        /// <summary>
        /// The duplicate message is separate from the save failure message, so callers can tell the
        /// two outcomes apart.
        /// </summary>
        public const string DuplicateReleaseVersion = "Release version already exists, duplicate release version cannot be created.";
        public const string SuccessReleaseVersion = "Release version history saved successfully.";
        public const string FailureReleaseVersion = "Release version history not saved successfully.";
        public const string DocumentIgnoredSuccessfully = "Document ignored successfully.";
        public const string FailedToIgnoreDocument = "Failed to ignore document.";

        public const string ResolveRemarkSaveSuccessMessage = "Resolve remarks saved successfully.";
        public const string ResolveRemarkSaveFailureMessage = "Resolve remarks save failed.";
        /// <summary>
        /// Shown by SupportIssueCollectionViewModel when Edit is used on an issue whose IsResolved
        /// is 1.
        /// </summary>
        public const string InactiveSupportEditMessage = "Record is inactive so cannot be edited.";
        /// <summary>
        /// The resolve remark texts here pair with the resolve dialog opened from the support issue
        /// list.
        /// </summary>
        public const string ResolveRemarksMandatoryMessage = "Resolve remarks are mandatory.";
        public const string SupportRemarkSaveSuccessMessage = "Support remarks saved successfully.";
        public const string SupportRemarkSaveFailureMessage = "Support remarks save failed.";
        /// <summary>
        /// A yes/no question, so it fits a confirmation prompt before deleting.
        /// </summary>
        public const string DeleteAlertMessage = "Are you sure you want to delete selected item?";
    }
}
