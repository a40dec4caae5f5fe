/*
 * Holds the user-facing texts of the gross payroll module as string members of a single static
 * class. These cover validation errors, confirmation prompts, and success or failure notices, so
 * every screen or service that reads a member shows the same wording. Nothing here runs logic. A
 * text that carries indexed placeholders such as {0} reads correctly only after its values are
 * supplied through composite formatting, for example string.Format. Most members are const, so the
 * compiler copies their values into each caller at build time; six are plain static fields, which
 * are read at run time and can be reassigned by any code that can see the class.
 */
namespace EvraTo.Framework.GrossPayroll
{
    /// <summary>
    /// Being static, the class has no instances and holds no state besides its fields, so members
    /// are reached as Messages.Name. The const members can also appear where C# needs a
    /// compile-time constant, such as attribute arguments or switch case labels; the static fields
    /// cannot.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Unlike the const members below, this is a mutable static field. Its value is looked up
        /// at run time, so an assignment anywhere in the process changes the text for every later
        /// reader in that process.
        /// </summary>
        public static string InvalidFormulaExpressionMessage = "Please Check formula expression, it should be proper.";
        /// <summary>
        /// Same kind of field as the formula message above. The text is a yes/no question, so it
        /// fits a prompt shown before a removal rather than a notice shown after one.
        /// </summary>
        public static string RemoveAlertMessage = "Are you sure you want to remove this item?";
        /// <summary>
        /// From here on the members are const. The compiler embeds their values into each calling
        /// assembly, so an edited text shows up in another assembly only after that assembly is
        /// rebuilt.
        /// </summary>
        public const string SaveAccumulatorsDetailsSuccess = "Accumulators details saved successfully.";
        public const string PayPeriodDateIsMandatory = "Pay period cannot be blank.";
        public const string DocumentDownloadFailureMessage = "Document can not be exported. Please try again.";
        public const string GuernseyReportDownloadFailMessage = "Guernsey report can not be exported. Please try again.";
        public const string DocumentDownloadSuccessMessage = "Document will be downloaded shortly.";
        public const string GuernseyReportDownloadSuccessMessage = "Guernsey report will be downloaded shortly.";
        /// <summary>
        /// This and the next text both refuse to delete a transaction and differ only in the reason
        /// given: funds already requested, or an invoice already created, for the mapped allotment.
        /// </summary>
        public const string FundRequestStatusPending = "Cannot delete the transaction as funds requested for the mapped allotment.";
        public const string InvoiceCreated = "Cannot delete the transaction as invoice created for the mapped allotment.";
        public const string SelectCrewWarningMessage = "Please select a crew.";
        /// <summary>
        /// This and the next text are separate refusals for account selection, so a root-level
        /// choice and a summary-account choice each get their own wording.
        /// </summary>
        public const string RootCannotBeSelected = "Root level account cannot be selected.";
        public const string SummaryCannotBeSelected = "Summary account cannot be selected.";
        public const string PayscaleAccountAlreadyMapppedMessage = "Account already mapped for this payscale.";
        public const string AccountIsMissingMessage = "Account is missing.";
        /// <summary>
        /// Success and failure pair for mapping companies to a pay centre. The next text covers the
        /// case where no company among those chosen is marked as default.
        /// </summary>
        public const string CompanyMappedSuccess = "Companies mapped successfully to pay centre.";
        public const string CompanyMappedFailed = "Failed to mapped companies to pay centre.";
        public const string DefaultPayCenterCompany = "Please select atleast one company as default.";
        public const string PayScaleItemIsMissingMessage = "Payscale item is missing.";
        /// <summary>
        /// Three separate missing-date texts follow: a single date, the start of a range and the
        /// end of a range. Each field can therefore be reported on its own.
        /// </summary>
        public const string DateIsMissing = "Date is missing.";
        public const string FromDateIsMissing = "From date is missing.";
        public const string ToDateIsMissing = "To date is missing.";
        public const string PleaseSelectVessel = "Please select a vessel.";
        public const string PleaseSelectAtLeastOneVessel = "Please select atleast one vessel.";
        public const string FormulaMissing = "Please enter formula.";
        /// <summary>
        /// Placeholder {0} takes the upper limit. For example, string.Format(SelectMaximumVessel,
        /// 5) gives "Please select a maximum of 5 vessels at a time."
        /// </summary>
        public const string SelectMaximumVessel = "Please select a maximum of {0} vessels at a time.";
        public const string PleaseSelectAtLeastOnePayScaleItem = "Please select atleast one payscale item.";
        /// <summary>
        /// The wording asks for a to date strictly later than the from date.
        /// </summary>
        public const string ToDateShouldBeGreaterThanFromDate = "To date should be greater than from date.";
        /// <summary>
        /// Placeholder {0} takes the allowed number of months. With 3 the sentence ends "can be 3
        /// months only."
        /// </summary>
        public const string PeriodDateRangeFromToDate = "The date range between period start and end date can be {0} months only.";
        /// <summary>
        /// Placeholder {0} names what the adjustment is for. With "X" the text reads "Adjustment
        /// for X have been added successfully."; the next text uses the same slot for an update.
        /// </summary>
        public const string AdjustmentAddedSuccessfully = "Adjustment for {0} have been added successfully.";
        public const string AdjustmentUpdated = "Adjustment for {0} have been updated successfully.";
        /// <summary>
        /// The list in {0} starts on a new line after one leading space. A list of several items
        /// needs its own line breaks between items to appear one per line.
        /// </summary>
        public const string SaveAdjustmentValidationMessage = "Following adjustment(s) are already added for this crew: \n {0}";
        /// <summary>
        /// Two line breaks leave a blank line before the list in {0}. The next text covers a single
        /// crew, whose name is wrapped in single quotes inside the sentence.
        /// </summary>
        public const string ExcludedMultipleCrewAlertMessage = "Operation has not been performed for the following crew(s) as they have been excluded for the current pay period: \n\n{0}";
        public const string ExcludedCrewAlertMessage = "Operation cannot been performed for the crew '{0}' as it have been excluded for the current pay period.";
        /// <summary>
        /// Same layout as the adjustment validation text above: a new line and one space, then the
        /// already-mapped payscales in {0}.
        /// </summary>
        public const string SavePayscaleAccountMappingValidationMessage = "Following payscale(s) are already mapped: \n {0}";
        /// <summary>
        /// The list in {0} begins on its own line, and the sentence continues on the same line
        /// right after the list's last item with "since no data found."
        /// </summary>
        public const string ClientHasZeroRecordsMessage = "Reports are not generated for the following vessel(s):\n{0} since no data found.";
        public const string SaveOperationFailed = "Save operation failed. Please try again later.";
        public const string NationalityDescriptionMissing = "Please enter nationality description.";
        /// <summary>
        /// This and the next-but-one entries concern contributions. UniqueCombination expects the
        /// pair of contribution type and nationality to be distinct.
        /// </summary>
        public const string ContributionTypeMissing = "Please enter contribution type.";
        public const string VesselMappingMandatory = "Please map one vessel.";
        /// <summary>
        /// Each of the next two texts demands at least one selection, one for payscale items and
        /// one for movement types.
        /// </summary>
        public const string PermitPayscaleItemMandatory = "Please select atleast one payscale item.";
        public const string PermitMovementTypeMandatory = "Please select atleast one movement type.";
        /// <summary>
        /// Success and failure pair for opening a pay period. A later pair reports opening combined
        /// with starting a crew data sync.
        /// </summary>
        public const string PayPeriodSuccessMessage = "Pay period opened successfully.";
        public const string PayPeriodFailureMessage = "Pay period opening failed.";
        public const string PayscaleAccountMappingSaved = "Payscale account mapping saved successfully.";
        public const string OnPayscaleTemplateChangedWarning = "Are you sure you want to change payscale template? You will lose the current payscale item(s) selection.";
        public const string EnteredEmailAddressIsInvalid = "Please enter valid email address.";
        public const string EmailAddressLengthExceeds = "Email address length exceeded.";
        public const string PayscaleAccountMappingFailed = "Payscale account mapping failed.";
        public const string PleaseMapAtleastOnePayscale = "Please map atleast one payscale.";
        public const string UniqueCombination = "Please enter unique combination of contribution type and natiionality.";
        /// <summary>
        /// The literal ends with a space, which stays in place if other text is appended to it.
        /// </summary>
        public const string AccountInformationMandatory = "Account information is mandatory to integrate to account. ";
        public const string InvalidAccountInformation = "Selected vessel has incomplete account information.";
        public const string OwnerInformationMissing = "To update the owner details kindly visit vessel details screen.";
        public const string VesselInformationMissing = "Selected vessel has incomplete vessel information.";
        /// <summary>
        /// Three outcomes of posting to account are spelled out across this and the next two texts.
        /// Either the post succeeds and the month end document upload starts, or it succeeds but
        /// the upload cannot be started, or the post fails.
        /// </summary>
        public const string PostedToAccountWithDocumentSuccessMessage = "Posted to account sucessfully and payroll month end document upload started.";
        public const string PostedToAccountSuccessMessage = "Posted to account sucessfully but payroll month end document upload cannot be initiated.";
        public const string PostedToAccountUnSuccessMessage = "Posted to account unsucessfull.";
        public const string InvoiceCreationFailled = "Invoice creation failed.";
        public const string InvoiceCreationStartedMessage = "Invoice creation started.";
        /// <summary>
        /// Text for a fund request attempted with no allotment selected. The next two texts cover
        /// failure and start of the fund request invoice.
        /// </summary>
        public const string FundRequestInvoiceInputMissing = "Select atleast one allotment for creating a fund request.";
        public const string FundRequestInvoiceCreationFailed = "Fund request invoice creation failed.";
        public const string FundRequestInvoiceCreationStartedMessage = "Fund request invoice creation started.";
        public const string AllTheChangesWillBeLostDoYouWantToContinue = "All changes will be lost. Do you want to continue?";
        public const string EditStaticInputSuccessMessage = "Inputs updated successfully.";
        public const string EditStaticInputFailureMessage = "Inputs update failed.";
        public const string CrewIncludeExcludeSaveSuccessMessage = "Crew(s) included/excluded successfully.";
        /// <summary>
        /// Compared with ZennozaMissingCrewSaveSuccessMessage further down, this text adds an
        /// instruction to send the transaction file to the vessel again for newly added crew.
        /// </summary>
        public const string MissingCrewSaveSuccessMessage = "Missing crew(s) synced successfully. Please send the transaction file again to the vessel for newly added crew.";
        public const string NextPayPeriodProcessedMessage = "The pay period cannot be reset as the next month pay period is already closed.";
        /// <summary>
        /// Placeholder {0} comes before "error occurred", so it takes the error text, which appears
        /// inside single quotes.
        /// </summary>
        public const string MissingCrewSaveFailedMessage = "'{0}' error occurred while syncing missing crew.";
        /// <summary>
        /// Two placeholders: {0} for the client and {1} for the failure reason, the reason shown in
        /// single quotes.
        /// </summary>
        public const string FundRequestFailedClientMessage = "Fund request failed for client {0} as '{1}'.";
        /// <summary>
        /// Indexes appear out of order, so arguments follow their index, not their position in the
        /// text. With ("C", "P", "Q", "V") the text starts "Voucher no. 'V' created" and ends "for
        /// client C, pay center P and pay period Q."
        /// </summary>
        public const string FundRequestSuccessClientMessage = "Voucher no. '{3}' created succesfully against fund request for client {0}, pay center {1} and pay period {2}.";
        /// <summary>
        /// Refusal text for invoice creation when the total invoice amount is not zero.
        /// </summary>
        public const string PostAmountNotEqualsToZeroMessage = "Invoice cannot be created as total invoice amount is not equal to 0.";
        public const string AtleastOneCrewFaliureMessage = "Atleast one crew should be Included.";
        /// <summary>
        /// Placeholder {0} has no spaces around it, so the argument must bring its own leading and
        /// trailing spaces. With " 'A', 'B' " the text reads "Cannot exclude crew(s) 'A', 'B' as
        /// their payroll is processed."
        /// </summary>
        public const string InvalidExcludeCrewMessageFormat = "Cannot exclude crew(s){0}as their payroll is processed.";
        public const string AllotmentSavedSuccessMessage = "Allotment updated successfully.";
        public const string TransactionDeleteSucessMessage = "Payment transaction(s) deleted successfully";
        public const string TransactionDeleteFailedMessage = "Failed to delete payment transaction(s).";
        public const string AllotmentSavedFailedMessage = "Allotment update failed.";
        /// <summary>
        /// Prompt for leaving a record with unsaved changes. The next text uses "\n" to put its
        /// question on a second line.
        /// </summary>
        public const string SaveOrCancelToProceedMessage = "The current record has un-saved changes! Please Save or Cancel to proceed.";
        public const string PostToAccountConfirmMessage = "Invoice will be posted with ZP accounts.\nAre you sure you want to continue ?";
        public const string InitialBalanceUpdateFailedMessage = "Initial balance update failed.";
        public const string InitialBalanceUpdateSuccessMessage = "Initial balance updated successfully.";
        public const string DefaultPayCenterSaveFailed = "Paycenter mapping save failed.";
        public const string DefaultPayCenterSavedSuccessfully = "Paycenter mapping saved successfully.";
        /// <summary>
        /// Same layout as the other already-added texts: a new line and one space, then the list in
        /// {0}.
        /// </summary>
        public const string SaveDefaultPayCenterValidationMessage = "PayCenter from site is already added : \n {0}";
        /// <summary>
        /// Placeholder {0} follows the colon directly, so the argument needs its own leading space
        /// if one is wanted.
        /// </summary>
        public const string InvalidAccountMessage = "Account invalid due to client currency and account currency mismatch:{0}.";
        public const string SavePayCenterDetailsSuccessfully = "Pay centre details saved successfully.";
        public const string SavePayCenterDetailsFailed = "Pay center details save failed.";
        /// <summary>
        /// This and the next text cover failing to open a file and a file that does not exist when
        /// viewing a document.
        /// </summary>
        public const string ErrorOpeningFile = "An error occurred opening the file";
        public const string CannotViewDocument = "Cannot View Document - File Does Not Exist";
        /// <summary>
        /// This and the next two texts describe the bank file template mapping: at least one
        /// default, no more than one default and no repeated template, which together require
        /// exactly one default.
        /// </summary>
        public const string NoDefaultBankFile = "Mark any bank file template as default.";
        public const string MoreDefaultBankFile = "Cannot map more than one default bank file template.";
        public const string DuplicateBankTemplate = "Cannot map duplicate bank file templates";
        /// <summary>
        /// Generation and preview each get their own success and failure text in the next four
        /// entries.
        /// </summary>
        public const string BankFileGenerationRequestSuccess = "Bank file generation request initialized successfully.";
        public const string BankFilePreviewRequestSuccess = "Bank file preview request initialized successfully.";
        public const string BankFileGenerationRequestFailure = "Bank file generation request initialization failed.";
        public const string BankFilePreviewRequestFailure = "Bank file preview request initialization failed.";
        public const string FileNotFound = "File not found.";
        /// <summary>
        /// This and the next two entries are confirmation questions. Each ends with a yes/no
        /// question, so they fit a prompt that lets the user go on.
        /// </summary>
        public const string InitialNotImportedConfirmationMessage = "The initial balances excel yet not uploaded for the current period. Are you sure there is no initial balances to import against action 'Initial Balance File Import'?";
        public const string ImportingSameAllotmentFileAgainMessage = "This Allotment file has already been imported for the payroll. Do you want to import again?";
        public const string TransactionFileNotImportedConfirmationMessage = "The transaction excel yet not uploaded for some crews. Are you sure you want to process the payroll?";
        /// <summary>
        /// Placeholder {0} takes the pay period in both this success text and the failure text that
        /// follows.
        /// </summary>
        public const string InvalidAllotmentsSyncedSuccessfully = "Invalid allotments synced successfully for pay period {0}.";
        public const string InvalidAllotmentsSyncFailed = "Error occurred in sync process of invalid allotments for pay period {0}.";
        public const string OffsignerRollbackedSuccessfully = "Crew rollbacked to payroll processed successfully.";
        public const string EditOpeningBalanceSuccessMessage = "Opening Balance updated successfully.";
        public const string EditOpeningBalanceFailureMessage = "Opening Balance update failed.";
        public const string UpdateAllowanceTemplateSuccessMessgae = "Allowance Template Details saved successfully.";
        public const string SelectAllowanceTemplateForEditMessage = "Please select an allowance template for edit.";
        /// <summary>
        /// Placeholder {0} is inserted right after "All Ranks is", and "\n " moves the question
        /// onto a new line with a leading space.
        /// </summary>
        public const string MessageOnAllRankChange = "All the value associated with the template will become inactive as All Ranks is {0}. \n Do you want to continue?";
        /// <summary>
        /// This text and the next both end with two line breaks, so anything appended after them,
        /// such as a list of events, starts after a blank line.
        /// </summary>
        public const string DoYouWantToContinueResetCrew = "Following events will take place on resetting the crew to all the associated services. Do you wish to proceed?\n\n";
        public const string DoYouWantToContinue = "Following events will take place on resetting the crew. Do you wish to proceed?\n\n";
        public const string BankTemplateMappingMissing = "Bank template mapping are missing, Would you like to continue?";
        /// <summary>
        /// Ends with two line breaks like the reset prompts above. Its first sentence concerns
        /// rolling back an offsigner instead of resetting.
        /// </summary>
        public const string DoYouWantToContinueRollbackOffsigner = "All the associated services and transactions for the offsigner crew will be rollbacked. Do you wish to proceed?\n\n";
        /// <summary>
        /// The reset and rollback refusals below share the same status condition, that every
        /// associated service is in payroll closed or payslip generated stage, and differ only in
        /// the verb.
        /// </summary>
        public const string InvalidStatusForServiceRecords = "Cannot reset crew, as not all the associated services are in payroll closed or payslip generated stage.";
        public const string InvalidStatusForRollbackServiceRecords = "Cannot rollback crew, as not all the associated services are in payroll closed or payslip generated stage.";
        /// <summary>
        /// Four allowance template outcomes follow: update success, add success, update failure and
        /// add failure.
        /// </summary>
        public const string AllowanceTemplateUpdatedMessage = "Allowance template updated successfully.";
        public const string AllowanceTemplateAddedMessage = "Allowance template added successfully.";
        public const string AllowanceTemplateUpdateFailureMessage = "Sorry! Updating allowance template has been failed.";
        public const string AllowanceTemplateAddedFailureMessage = "Sorry! Adding allowance template has been failed.";
        /// <summary>
        /// Zip download and single payslip download get separate texts, and only the zip case has a
        /// failure text here.
        /// </summary>
        public const string PayslipsDownloadAsZipSuccessfully = "Payslip(s) will get downloaded as zip soon.";
        public const string PayslipsDownloadAsZipFailed = "An error occurred while downloading the payslip(s).";
        public const string PayslipsDownloadSuccessfully = "Payslip downloaded successfully.";
        public const string VesselIsAlreadyMapped = "Vessel is already mapped.";
        public const string RevisionRequestedSuccessfully = "Revision requested successfully.";
        public const string RevisionRequestedFailed = "Request for revision failed.";
        public const string AllowanceDetailsSaveSuccessfully = "Allowance details saved successfully.";
        public const string AllowanceDetailsSaveFailed = "Failed to save allowance details.";
        public const string TimesheetDetailsSaveFailed = "Failed to save timesheet detais.";
        public const string TimesheetSaveSuccessfully = "Timesheet details saved successfully.";
        public const string VesselDetailsSavedSuccessfullyMessage = "Vessel details updated successfully.";
        public const string VesselDetailsSavedfailedMessage = "Vessel details update failed.";
        /// <summary>
        /// Placeholder {0} takes the limit from the global parameter. With 10 the text reads "the
        /// global parameter i.e. 10. Please unselect some vessels."
        /// </summary>
        public const string AllowanceTrackerVesselLimitMessage = "Vessel selection exceeds the limit defined in the global parameter i.e. {0}. Please unselect some vessels.";
        /// <summary>
        /// The 30 character limit is written into the text twice. It stays fixed regardless of any
        /// configured value unless this string is edited, and "\n" puts the instruction on a second
        /// line.
        /// </summary>
        public const string MaximumFileNameLimit = "Maximum file name length (with file extension) allowed is 30.\nPlease rename the file to less than 30 characters and try again";
        /// <summary>
        /// This text covers whole-day values of 0 or 1. The next one covers part-day values between
        /// 0 and 1.
        /// </summary>
        public const string TimesheetApprovalFailedMessageDayValueExceeded = "Timesheet approval failed as day's value should be 0 or 1.";
        public const string TimesheetApprovalFailedMessagePartDayValueExceeded = "Timesheet approval failed as day's value entered should be between 0 or 1.";
        public const string CrewApprovedSuccessfully = "Crew(s) approved successfully.";
        public const string CrewApprovalFailled = "Failed to approved crew(s).";
        /// <summary>
        /// The vessel list in {0} follows a blank line. The next text repeats this one and adds a
        /// closing paragraph about the 'Proceed' button for the other selected vessels.
        /// </summary>
        public const string IncludeInTransactionForAllVesselMessage = "The allotment details for the following vessels are included in the transaction file. Please send the transaction file to master to get the fixed and extra allotment information.\n\n{0}";
        public const string IncludeInTransactionForAnyVesselMessage = "The allotment details for the following vessels are included in the transaction file. Please send the transaction file to master to get the fixed and extra allotment information.\n\n{0}\n\nPlease click the 'Proceed' button to send the allotment file for the other selected vessels";
        public const string ExportedSuccessMessage = "Data exported succesfully";
        public const string ZennozaMissingCrewSaveSuccessMessage = "Missing crew(s) synced successfully.";
        /// <summary>
        /// The "\n " splits the text into two lines, the second starting with a space.
        /// </summary>
        public const string ImportedSheetVersionMismatchMessage = "The file selected is not a valid one or not matching with the correct version. \n Please select the appropriate file";
        public const string DeleteCrewFromTimeSheetConfirmationMessage = "Are you sure you want to delete selected crew(s) from timesheet?";
        public const string CrewDeletedFromTimeSheetSuccessfully = "Crew(s) deleted from timesheet successfully.";
        public const string CrewDeletedFromTimeSheetFailed = "Failed to delete crew(s) from timesheet.";
        public const string CrewAccumulatorsSavedFailed = "Failed to save crew accumulator details";
        /// <summary>
        /// Refusal text for editing a crew's data once payroll is processed for that crew.
        /// </summary>
        public const string InvalidStatusToPerformAnyOpration = "User cannot edit the data since payroll is already processed for the crew.";
        /// <summary>
        /// Confirmation, success and failure texts for a timesheet rollback follow in order.
        /// </summary>
        public const string RollbackTimeSheetConfirmationMessage = "Are you sure you want to rollback selected timesheet?";
        public const string RollbackTimeSheetSuccessMessage = "Rollback timesheet successfully.";
        public const string RollbackTimeSheetFailed = "Failed to rollback timesheet.";
        public const string ReportGenerationSuccessMessage = "Report will be downloaded shortly.";
        public const string RequestFailureMessage = "The request could not be completed. Please try again.";
        public const string CrewAddedSuccessfully = "Crew Added in Payroll Successfully.";
        public const string CrewAddedFailed = "Failed to add crew in payroll.";

        public const string NoAccessToCrewListMessage = "You do not have access to crew list.";
        public const string MissingAccountCompanyMessage = "Accounting company does not exist for the client.";
        /// <summary>
        /// Success and partial-success pair. Both say the period opened, and they differ in whether
        /// the crew data sync started.
        /// </summary>
        public const string PayrollPeriodOpenedAndSyncInitiatedSuccessMessage = "Payroll period has been opened successfully and crew data sync is initiated.";
        public const string PayrollPeriodOpenedAndSyncInitiatedFailureMessage = "Payroll period has been opened successfully but failed to initaite crew data sync. Please perform the crew data sync manually.";
        /// <summary>
        /// Both of these texts begin with a lowercase letter.
        /// </summary>
        public const string PleaseSelectPayrollVessel = "please select payroll vessel.";
        public const string PleaseSelectPayrollPeriod = "please select payroll period.";
        /// <summary>
        /// Placeholders {0} for the client and {1} for the transaction period, both in single
        /// quotes. The by-vessel variant below uses {0} and {1} as the start and end of a period
        /// range instead.
        /// </summary>
        public const string ExportTransactionSummarySuccess = "A request for exporting transaction summary for the client '{0}' having transaction period '{1}' has been initiated successfully.";
        public const string ExportTransactionByVesselSummarySuccess = "A request for exporting transaction summary for transaction period '{0}' - '{1}' has been initiated successfully.";
        /// <summary>
        /// Failure counterparts of the export texts above, with the same placeholder layout as
        /// their success versions.
        /// </summary>
        public const string ExportTransactionSummaryFailure = "Failed to initiate transaction summary export request for the client '{0}' having transaction period '{1}'.";
        public const string ExportTransactionByVesselSummaryFailure = "Failed to initiate transaction summary export request for transaction period '{0}' - '{1}'.";
        public const string PayrollYearMissingMessage = "Payroll year is missing";
        public const string PayrollPeriodMissingMessage = "Payroll period is missing.";
        public const string PayStartDateMissingMessage = "Pay Start Date cannot be blank.";
        /// <summary>
        /// Placeholder {0} is the period start date and {1} is the client's start date. With ("A",
        /// "B") the text reads "Period start date A is less than start date set B for this client."
        /// </summary>
        public const string PayStartDateLessThanClientStartDate = "Period start date {0} is less than start date set {1} for this client.";
        public const string PayNameMissing = "Pay Name cannot be blank.";
        public const string ClientStartDateMissingMessage = "Start Date is not set for selected client.";
        public const string SyncSuccessMessage = "Onboard transactions synced successfully.";
        public const string SyncFailedMessage = "Onboard transactions sync failed.";
        public const string SyncCrewDataSuccessMessage = "Crew data synced successfully.";
        public const string SyncCrewDataInitiatedMessage = "Crew data sync initiated.";
        public const string SyncCrewDataInitiationFailedMessage = "Crew data sync initiation failed.";
        public const string SyncCrewDataFailedMessage = "Crew data sync failed.";
        public const string ImportFailedMessage = "Import failed.";
        public const string NoRecordsToImportMessage = "No records to import.";
        /// <summary>
        /// Refusal text for an offsigner transaction import when no crew in the sheet is marked as
        /// leaver.
        /// </summary>
        public const string ImportExcelNoLeaverOffsignersFailed = "No crew is marked as leaver in excel sheet, cannot process for import transactions for offsigners.";
        public const string ImportSuccessMessage = "Import successfully.";
        /// <summary>
        /// These "shortly" texts announce work that finishes later, each promising a system
        /// notification when it is saved, pushed or processed.
        /// </summary>
        public const string ImportExcelSaveShortly = "The import excel file will be saved shortly. You will get a system notification once it is saved.";
        public const string AdjustmentImportExcelSaveShortly = "The adjustment excel file will be saved shortly. You will get a system notification once it is saved.";
        /// <summary>
        /// The name in this constant says INSWS while its text says CALNEVIO. Callers should pick
        /// it by the text it shows.
        /// </summary>
        public const string CrewDetailINSWSImportExcelSaveShortly = "The CALNEVIO excel file will be saved shortly. You will get a system notification once it is saved.";
        public const string CrewDetailCALNEVIOApplySaveShortly = "The CALNEVIO seniority rates will be applied shortly. You will get a system notification once it is saved.";
        public const string CrewDetailCALNEVIOImportExcelSaveFailed = "Failed to import CALNEVIO excel file.";
        public const string CrewDetailCALNEVIOApplySaveFailed = "Failed to apply seniority rates.";
        public const string ImportAllotmentSaveShortly = "The imported allotment file will be saved shortly. You will get a system notification once it is saved.";
        /// <summary>
        /// The next text differs from this one by limiting the push to allotments for APS pay
        /// centres.
        /// </summary>
        public const string PushAllotmentToAPSShortly = "The allotment(s) will be pushed to APS system shortly. You will get a system notification once it is pushed.";
        public const string PushAllotmentToAPSAfterFundRequest = "The Allotment(s) for APS pay centre(s) will be pushed to APS system shortly. You will get a system notification once it is pushed.";
        public const string PushAllotmentRequestFailed = "Request initialization failed for push allotments to APS system.";
        public const string ImportInitialBalanceSaveShortly = "The imported initial balance file will be saved shortly. You will get a system notification once it is saved.";
        public const string ImportInitialRequestFailedMessage = "Request initialization failed for import of initial balance details.";
        /// <summary>
        /// Import failure text for the case where both rollover and accumulator balances are
        /// missing for all crews.
        /// </summary>
        public const string ImportInitialBalanceFailedMessage = "Import failed as initial rollover as well as accumulator balances are missing for all crews.";
        public const string PayrollProcessCompleteShortly = "The payroll process will be complete shortly. You will get a system notification once it is processed.";
        public const string PayrollProcessForValidCompleteShortly = "The process for valid payroll(s) will be complete shortly. You will get a system notification once it is processed.";
        public const string PayrollProcessFailed = "Payroll process failed.";
        /// <summary>
        /// Placeholder {0} takes the pay period. The next text adds {1} for the client, in single
        /// quotes.
        /// </summary>
        public const string PreviousPayPeriodNotClosedFailed = "Cannot process for pay period {0} as previous pay period is not closed.";
        public const string PreviousPayPeriodNotClosedForClientFailed = "Cannot process for pay period {0} for client '{1}' as previous pay period is not closed.";
        /// <summary>
        /// Both this text and the next use {0} for the pay period. One blocks editing opening
        /// balances, the other blocks closing the period.
        /// </summary>
        public const string PreviousPayPeriodNotClosedMessage = "Cannot edit opening balance of crew(s) for pay period {0} as previous pay period is not closed.";
        public const string PreviousPayrollNotClosedMessage = "Cannot close pay period {0} as previous pay period is not closed.";
        public const string ConfigurationNotFoundMessage = "Configuration for excel not found.";
        public const string InvalideTemplateFileMessage = "Invalid template file.";
        /// <summary>
        /// Placeholders {0} for the pay period and {1} for a vessel here. The two variants below
        /// take a client in {1}.
        /// </summary>
        public const string InvalidFileMessageForPayPeriod = "Invalid file format for pay period '{0}' of vessel '{1}'.";
        public const string InvalidFileMessageForPayPeriod_MV = "Invalid file format for pay period '{0}' of client '{1}'.";
        public const string InvalidFileMessageForPayPeriod_NS = "Invalid file format for pay period '{0}' of client '{1}'.";
        /// <summary>
        /// The crew list in {0} sits between line breaks and is followed by a blank line and the
        /// question. InsufficientOBDaysForTxnImportMessage near the end carries the same check with
        /// no list slot.
        /// </summary>
        public const string OBDaysLessThanFullMonth = "OB days for the below listed crew(s) is less than full month and not marked as leaver:\n{0}\n\nAre you sure you want to continue?";

        /// <summary>
        /// Three placeholders: count, amount and a unit shown after the amount. With (12, 450, "X")
        /// the last line reads "Total amount of adjustment(s) imported: 450 X."
        /// </summary>
        public const string TotalImportBulkAdjustmentDetails = "Bulk adjustment import Summary:\n\nTotal No. of transaction(s) imported: {0}.\nTotal amount of adjustment(s) imported: {1} {2}.";
        /// <summary>
        /// The list of active crews missing from the excel sheet starts on a new line in {0}.
        /// </summary>
        public const string ActiveCrewNotInExcel = "Below listed crew(s) are active in payroll but not in excel:\n{0}";
        /// <summary>
        /// Placeholder {0} takes the crew name, shown in single quotes.
        /// </summary>
        public const string CrewInvalidForApprovalMissingContractFailedMessage = "Cannot be approved as contract missing for crew '{0}'.";
        /// <summary>
        /// Placeholder {0} is the client, quoted. The plain versions without a client name follow
        /// on the next lines.
        /// </summary>
        public const string MultipleClientApprovedFaliedMessage = "'{0}' client transaction(s) approval falied.";
        public const string MultipleClientApprovedSuccessFullMessage = "'{0}' client transaction(s) approved successfully.";
        public const string ApprovedSuccessfullMessage = "Client transaction(s) approved successfully.";
        public const string ApprovedFaliedMessage = "Client transaction(s) approval falied.";
        public const string CannotApproveMessage = "Approve cannot be perform, as client has missing crew contract detail(s).";
        /// <summary>
        /// Close-payroll texts: success, success for valid payrolls only, and failure.
        /// </summary>
        public const string ClosePayrollSuccessfull = "Payroll close process request initialized successfully.";
        public const string ClosePayrollSuccessfullForValid = "Payroll close process request for valid payroll(s) initialized successfully.";
        public const string ClosePayrollFailed = "Payroll close process request initialization failed.";
        /// <summary>
        /// Plural and singular confirmations for closing payroll periods, for several or for one.
        /// </summary>
        public const string MultiplePayrollCloseConfirmationMessage = "Are you sure you want to close the payroll period(s)?";
        public const string SinglePayrollCloseConfirmationMessage = "Are you sure you want to close the payroll period?";
        /// <summary>
        /// The "\n" puts the sync question on a second line, and the text ends with a space.
        /// </summary>
        public const string MissingCrewCloseConfirmationMessage = "There are few crew missing in this payroll.\nDo you want to sync them? ";
        public const string PendingOnboardTransactionConfirmationMessage = "There are pending onboard transactions to be imported into payroll. Do you still want to close the payroll period?";
        /// <summary>
        /// Unlock texts take {0} for the pay period and {1} for a client or crew. The failure forms
        /// add {2} for the reason, all in single quotes.
        /// </summary>
        public const string UnlockPayrollSuccessfull = "Pay period '{0}' unlocked for client '{1}' successfully.";
        public const string UnlockCrewTransactionSuccessfull = "Pay period '{0}' unlocked for crew '{1}' successfully.";
        public const string UnlockPayrollFailed = "Pay period '{0}' unlocking failed for client '{1}' as '{2}'.";
        public const string UnlockCrewTransactionFailed = "Pay period '{0}' unlocking failed for crew '{1}' as '{2}'.";
        /// <summary>
        /// Placeholder {0} takes the failure cause, in single quotes.
        /// </summary>
        public const string UnlockPayrollFailedException = "Unlocking failed due to '{0}'.";
        /// <summary>
        /// The request texts from here through the initial balance entries come in success and
        /// failure pairs, one pair per kind of excel or portage request.
        /// </summary>
        public const string PayrollExcelSentRequestSuccessMessage = "Payroll excel sending process request initialized successfully.";
        public const string PayrollExcelSentRequestFailedMessage = "Payroll excel sending process request initialization failed.";
        public const string ExportBulkAdjustmentSentRequestSuccessMessage = "Export bulk adjustment process request initialized successfully.";
        public const string ExportBulkAdjustmentSentRequestFailureMessage = "Export bulk adjustment process request initialization failed.";
        public const string ExportMultiTypeBulkAdjustmentSentRequestSuccessMessage = "Export multi type bulk adjustment process request initialized successfully.";
        public const string ExportMultiTypeBulkAdjustmentSentRequestFailureMessage = "Export multi type bulk adjustment process request initialization failed.";
        public const string PortageSentSuccessMessage = "Portage sending process request initialized successfully.";
        public const string PortageSentFailedMessage = "Portage sending process request initialized failed.";
        public const string AllotmentsSentSuccessMessage = "Allotment excel sending process request initialized successfully.";
        public const string AllotmentSentFailedMessage = "Allotment excel sending process request initialized failed.";
        public const string InitialBalanceSentSuccessMessage = "Initial balance details excel sending process request initialized successfully.";
        /// <summary>
        /// Import failure text for when both allotment and payment card details are missing. The
        /// next text covers an import emptied entirely by duplicate exclusion.
        /// </summary>
        public const string AllotmentDetailsMissingMessage = "Import crew allotment details failed as allotment and payment card details are missing.";
        public const string AllotmentDuplication = "All the imported payment details are excluded due to duplication, therefore there are no transactions to import.";
        public const string InitialBalanceSentFailedMessage = "Initial balance details excel sending process request initialized failed.";
        public const string PayPeriodMissing = "Please select at least one pay period.";
        public const string PortageGenerateSuccessMessage = "Portage generate process request initialized successfully.";
        public const string PortageGenerateFailedMessage = "Portage generate process request initialized failed.";
        public const string PortageDocNotAvailable = "Postage file does not exist for vessel {}. - ";
        /// <summary>
        /// This text and the next few cover bulk adjustment entry: name missing, save success or
        /// failure, and no cost entered for any crew.
        /// </summary>
        public const string AdjustmentNameMissing = "Adjustment name is missing.";
        public const string BulkAdjustmentSavedSuccessfully = "Bulk adjustment saved successfully.";
        public const string FailedToSaveBulkAdjustment = "Bulk adjustment save failed.";
        public const string PleaseEnterCost = "Please enter cost for atleast one crew.";
        /// <summary>
        /// Generic positive-value rule. The exchange rate rule further down is narrower and rejects
        /// only zero.
        /// </summary>
        public const string ValueMustBeGreaterThanZeroMessage = "Value must be greater than zero.";
        public const string ContributionsSavedSuccessfully = "Contributions saved successfully.";
        public const string ContributionsSavedFailed = "Contributions save failed.";
        /// <summary>
        /// Contribution description counterpart to ContributionTypeMissing near the top.
        /// </summary>
        public const string ContributionDescriptionMissing = "Please enter contribution description.";
        /// <summary>
        /// The APS texts pair a hard refusal with a confirmation that offers to continue with the
        /// fund request. This pair concerns an unregistered vessel, the next pair disabled shipsure
        /// import.
        /// </summary>
        public const string VesselNotRegisterdInAPS = "Cannot push selected allotments to APS as vessel is not registered with APS.";
        public const string VesselNotRegisterdInAPSConfirmation = "Cannot push selected allotments to APS as vessel is not registered with APS. Do you want to continue with fund request?";
        public const string APSpayrollImportNotAllowed = "Import from shipsure is disabled for this vessel in APS 'vessel setup'. Therefore, cannot push selected allotments to APS.";
        public const string APSpayrollImportNotAllowedConfirmation = "Cannot push selected allotments to APS as import from shipsure is disabled for this vessel in APS 'vessel setup'. Do you want to continue with fund request?";
        /// <summary>
        /// Confirmation text about creating missing vessel periods in APS for marked adjustments.
        /// </summary>
        public const string APSVesselPeriodMissing = "Missing vessel periods will be created in APS for marked adjustments. Do you want to continue?";
        public const string BulkAdjustmentRemark = "{0} - {1} {2} @EX Rate {3}{2} i.e. {4}{2} to 1 {5} {6}.";
        /// <summary>
        /// Closing and opening confirmations differ in scope. The closing form removes amount, cost
        /// and remark; the opening form removes only cost and remark.
        /// </summary>
        public const string ClosingAdvancedRateConvertConformation = "Applying Ex. Rate will remove all the adjusted values of amount, cost and remark. Do you want to continue?";
        public const string OpeningAdvancedRateConvertConformation = "Applying Ex. Rate will remove all the adjusted values of cost and remark. Do you want to continue?";
        /// <summary>
        /// Rejects a zero exchange rate only; the text says nothing about negative values.
        /// </summary>
        public const string NoneZeroExchangeRateAlert = "Exchange cannot be zero.";
        public const string TransactionsDeleteConfirmation = "Would you like to delete selected payment transactions?";
        /// <summary>
        /// Placeholder {0} is inserted after "Bank template" and {1} follows the dash. With ("X",
        /// "P1, P2") the text ends "template is missing for the below pay centre(s) - P1, P2."
        /// </summary>
        public const string BankFileGenerationOrPreviewFailedAlertMessage = "Bank template {0} failed, as template is missing for the below pay centre(s) - {1}.";
        public const string SeniorityRateEnabled = "Seniority Rate Enabled";
        /// <summary>
        /// Success and failure pair for exporting the CALNEVIO seniority rate file.
        /// </summary>
        public const string ExportCALNEVIOSeniorityRateFileSentRequestSuccessMessage = "Export CALNEVIO seniority rate process request initialized successfully.";
        public const string ExportCALNEVIOSeniorityRateFileSentRequestFailedMessage = "Export CALNEVIO seniority rate process request initialization failed.";
        /// <summary>
        /// Transaction detail checks follow. Beneficiary and wage amounts each have separate texts
        /// for empty, negative and zero, so every failing case names its own cause.
        /// </summary>
        public const string MandatoryTransactionDetailsMissingMessage = "Mandatory transaction details are missing.";
        public const string AmountCannotBeNegativeOrNull = "Amount cannot be negative or null.";
        public const string SupplierReferenceNumberEmptyMessage = "Supplier reference number cannot be empty.";
        public const string BeneficiaryAmountEmptyMessage = "Beneficiary amount cannot be empty.";
        public const string BeneficairyAmountNegativeMessage = "Beneficiary amount cannot be negative.";
        public const string BeneficiaryAmountZeroMessage = "Beneficiary amount cannot be 0.";
        public const string WageAmountEmptyMessage = "Wage amount cannot be empty.";
        public const string WageAmountNegativeMessage = "Wage amount cannot be negative.";
        public const string WageAmountZeroMessage = "Wage amount cannot be 0.";
        /// <summary>
        /// Bank charge rule asks for a value above 0, which rules out both zero and negatives with
        /// one text.
        /// </summary>
        public const string BankChargeAmountGreaterThanZeroMessage = "Bank charge amount should be greater than 0.";
        public const string AccountCodeEmptyMessage = "Account code cannot be empty.";
        /// <summary>
        /// The list of seafarers in {0} is set off by blank lines on both sides, and the question
        /// comes after it.
        /// </summary>
        public const string MissingCrewBackdatePayMessage = "Following seafarer(s) have associated backdated transactions to be paid in the month. Removing these service-payroll mapping, will remove the backdated pay from the payment process -\n\n{0}\n\nDo you wish to continue?";
        /// <summary>
        /// Account code rules: not empty, as in the previous text, and not ZP.
        /// </summary>
        public const string AccountCodeZPMessage = "Account code cannot be ZP.";
        public const string AccountingCompanyNotAssignedToClientMessage = "Accounting company is not assigned to client.";
        public const string AccountingCompanyCurrencyMissingMessage = "Accounting company currency missing.";
        public const string ClientCurrencyMissingMessage = "Client currency missing.";
        /// <summary>
        /// Three placeholders: the two sides of the currency comparison in {0} and {1}, then the
        /// account in {2}. TransactionCurrencyMismatchMessage below drops the third.
        /// </summary>
        public const string AccountCurrencyMismatchMessage = "Account invalid due to {0} currency and {1} currency mismatch : {2}";
        public const string TransactionCurrencyMismatchMessage = "Account invalid due to {0} currency and {1} currency mismatch.";
        /// <summary>
        /// Placeholder {0} and {1} name the two currencies being compared. With ("A", "B") the text
        /// reads "A currency does not match with B currency."
        /// </summary>
        public const string GenericCurrencyMismatchMessage = "{0} currency does not match with {1} currency.";
        /// <summary>
        /// Seniority checks compare total rate seniority first against the maximum and then against
        /// total contractual seniority.
        /// </summary>
        public const string TotalRateSeniorityGreaterThanMaxSeniority = "Total rate seniority is greater than seniority max.";
        public const string TotalRateSeniorityNotEqualToTotalContractualSeniority = "Total rate seniority is not equal to total contractual seniority.";
        /// <summary>
        /// Three texts cover missing start dates: both dates, rank date only and owner date only.
        /// Only the message for what is actually absent needs to be shown.
        /// </summary>
        public const string RankOwnerStartDateMissingMessage = "Rank seniority start and owner start dates are missing.";
        public const string RankStartDateMissingMessage = "Rank seniority start date is missing.";
        public const string OwnerStartDateMissingMessage = "Owner start date is missing.";
        /// <summary>
        /// Same three-way split for anniversaries that fall inside the pay period: both, rank only,
        /// company only.
        /// </summary>
        public const string NextRankCompanyAnniversaryLiesInPayPeriodMessage = "Next rank and company anniversary lies in pay period.";
        public const string NextRankAnniversaryLiesInPayPeriodMessage = "Next rank anniversary lies in pay period.";
        public const string NextCompanyAnniversaryLiesInPayPeriodMessage = "Next company anniversary lies in pay period.";
        /// <summary>
        /// Same three-way split again for seniority rates missing in the wage scale maintainer.
        /// </summary>
        public const string RankCompanySeniorityRateMissingInMaintainerMessage = "Rank and company seniority rates are missing in wage scale maintainer.";
        public const string RankSeniorityRateMissingInMaintainerMessage = "Rank seniority rate is missing in wage scale maintainer.";
        public const string CompanySeniorityRateMissingInMaintainerMessage = "Company seniority rate is missing in wage scale maintainer.";
        /// <summary>
        /// Placeholder {0} names what is being reset, in both the initiation success text and the
        /// failure text.
        /// </summary>
        public const string ResetPayPeriodRequestInitiationSuccessMessage = "Reset {0} request initiated successfully.";
        public const string ResetPayPeriodRequestInitiationFailureMessage = "Failed to initiate request for resetting {0}.";
        /// <summary>
        /// Confirmation text naming rank and company seniority rates that will not be applied when
        /// total rate seniority is not above 0.
        /// </summary>
        public const string TotalRateSeniorityNotGreaterThanZeroMessage = "Rank and Company seniority rates for the following crew(s) will not be applied as their Total Rate Seniority is not greater than 0.\nAre you sure you want to continue?";
        public const string OvertimeRateMissingInContractMessage = "Overtime rate missing in contract.";
        /// <summary>
        /// Text shown when payroll and incoming time and attendance overtime hours differ. The next
        /// two texts cover a successful and a failed overtime sync.
        /// </summary>
        public const string PayrollTAOvertimeHoursMismatchMessage = "The existing Payroll and incoming T&A OT hours do not match.";
        public const string OvertimeHoursSyncSuccessMessage = "Overtime hours synced successfully from Time & Attendance to Gross Payroll.";
        public const string OvertimeHoursSyncFailureMessage = "Failed to sync overtime hours from Time & Attendance to Gross Payroll.";
        /// <summary>
        /// Posting requires the previous period to be posted, and a later reset is refused once a
        /// period is posted.
        /// </summary>
        public const string PreviousMonthNotPostedMessage = "Cannot Post to account as previous period is not posted.";
        public const string ResetFailedAsPeriodPostedToAccountsMessage = "Cannot reset as pay period is posted to accounts.";
        public const string ServicesExcludedFromPayrollPermanently = "Service(s) excluded from payroll permanently.";
        /// <summary>
        /// Placeholders {0} for the client and {1} for the transaction period, both in single
        /// quotes.
        /// </summary>
        public const string ImportExternalAdjustmentRequestFailedMessage = "Failed to initiate external adjustment excel import request for the client '{0}' having transaction period '{1}'.";
        /// <summary>
        /// Carries the same check as OBDaysLessThanFullMonth, but as a single sentence with no slot
        /// for the crew list.
        /// </summary>
        public const string InsufficientOBDaysForTxnImportMessage = "OB days for the below listed crew(s) is less than full month and not marked as leaver, are you sure you want to continue?";

        /// <summary>
        /// The remaining members are again mutable static fields. Their values are read at run time
        /// and can be reassigned, unlike the const texts above.
        /// </summary>
        public static string RemoveExtraCrewFromPayrollConfirmationMessage = "Are you sure you want to remove the selected extra crew from payroll?";
        public static string ExtraCrewRemovedFromPayrollSuccessfullyMessage = "Crew removed from payroll successfully.";
        public static string FailedToRemoveExtraCrewFromPayrollMessage = "Failed to remove extra crew from payroll.";
        /// <summary>
        /// Validation text for an empty adjustment, kept as a static field like the extra-crew
        /// texts above.
        /// </summary>
        public static string AdjustmentCannotBeEmpty = "Adjustment cannot be empty.";
    }
}
