/*
 * Holds the user-facing text of an environmental management module: validation errors,
 * confirmation prompts, and success or failure notices for SEEMP, EU MRV, fuel tanks, documents,
 * discharges, advance notifications, inadequacies, garbage, change overs and logbooks. Every
 * member is a public const string on a single class, so callers read them by type name and the
 * compiler copies each value into the calling code at build time. Some entries are composite
 * format strings with {0} or {1} slots that the caller fills, for example with string.Format,
 * before display. No checks run here; each text only reports the result of a test made by its
 * caller.
 */
namespace EvraTo.Framework.EnvironmentalManagement
{
    /// <summary>
    /// The class has only constants and no methods or instance state, so there is no call order to
    /// respect. Because the values are const, an edited string reaches code in other assemblies
    /// only after that code is rebuilt.
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// The 50 KB, zero-byte and 30-character limits in this text and the next two texts are
        /// wording only. The matching comparisons live with the caller, so changing a limit means
        /// updating both that test and this wording to keep them in step.
        /// </summary>
        public const string MaximumComponentImageSizeMessage = "Image size cnnot be greater than 50 KB";
        public const string ZeroComponentImageSizeMessage = "Image size has to be greater than zero byte";
        public const string MaximumComponentImageNameMessage = "Image file name length (with file extension) cannot be greater than 30";
        public const string InvalidFileMessage = "Invalid file selected";
        /// <summary>
        /// The embedded \n puts the question on its own line wherever the text is shown in a
        /// control that honours line feeds.
        /// </summary>
        public const string CanNavigateToAddSEEMP = "Still, there are some missing fields.\nWould you like to add those missing fields?";
        /// <summary>
        /// Composite format with two slots, the record kind in {0} and the approved-till value in
        /// {1}. For example, string.Format(CutOffDateMessage, "SEEMP", "D") gives "The SEEMP has
        /// been approved till D. No past dated entries can be added." Supplying fewer than two
        /// arguments makes string.Format throw a FormatException.
        /// </summary>
        public const string CutOffDateMessage = "The {0} has been approved till {1}. No past dated entries can be added.";
        public const string ConsumptionParameterMandatoryMessage = "Any one fuel design speed is mandatory.";
        public const string SfocParameterMandatoryMessage = "Any one specific fuel of consumption is mandatory.";
        public const string PerformanceParameterMandatoryMessage = "At least one performance parameter must be selected.";
        public const string VesselParameterSuccessMessage = "Vessel parameter details saved successfully.";
        public const string SEEMPFromDateBlankMessage = "From date cannot be blank.";
        public const string ShipSpecificCommentBlankMessage = "Ship specific comments cannot be blank.";
        /// <summary>
        /// This constant and SeempCloseOfficeUnapplicableMessage carry identical wording but are
        /// separate constants. Rewording one leaves the other unchanged, so both must be edited if
        /// the send and close notices should stay alike.
        /// </summary>
        public const string SeempSendToOfficeUnapplicableMessage = "Comments against some performance parameters are missing.Please,kindly update these comments first.";
        public const string SeempCloseOfficeUnapplicableMessage = "Comments against some performance parameters are missing.Please,kindly update these comments first.";
        public const string SEEMPSaveSuccessMessage = "Seemp details saved successfully.";
        public const string SEEMPToDateBlankMessage = "To date cannot be blank.";
        public const string SEEMPToDateInvalidMessage = "To date cannot be less than from date.";
        /// <summary>
        /// The text starts with a space, and that space is shown in front of the sentence when the
        /// constant is displayed as is.
        /// </summary>
        public const string SEEMPDateInvalidMessage = " From date & To date cannot be across years.";
        public const string SEEMPQuarterBlankMessage = "Quarter cannot be blank.";
        public const string SEEMPYearBlankMessage = "Year cannot be blank.";
        public const string DeleteSEEMPConfirm = "Do you really want to delete the selected SEEMP?";
        public const string DeleteEUMRVConfirm = "Do you really want to delete the selected EU MRV?";
        public const string EUMRVExistsMessage = "EU MRV for selected period already exists.";
        public const string DeleteShipSpecificConfirm = "Do you really want to delete the selected ship specific?";
        public const string CloseSEEMPConfirm = "Do you really want to close the selected SEEMP?";
        /// <summary>
        /// The \n splits the warning from the instruction to select Yes, so the two read as
        /// separate lines in a multi-line display.
        /// </summary>
        public const string SubmitSEEMPConfirmation = "Please note , you cannot edit SEEMP once send to office. \nSelect Yes for send to office.";
        public const string ReopenSEEMPSuccess = "SEEMP reopened successfully.";
        public const string RejectSEEMPSuccess = "SEEMP rejected successfully.";
        public const string DeleteSEEMPSuccess = "SEEMP deleted successfully.";
        public const string DeleteEUMRVSuccess = "EU MRV deleted successfully.";
        public const string DeleteShipSpecificSuccess = "Ship specific deleted successfully.";
        public const string CannotDeleteShipSpecificMessage = "There should be at least one ship specific.";
        public const string CloseSEEMPSuccess = "SEEMP closed successfully.";
        public const string SubmitSEEMPSuccess = "SEEMP sent to office successfully.";
        public const string FuelTankRemoveConfirmMessage = "Are you sure you want to delete selected fuel tank details ?";
        public const string FuelTankSaveSuccessMessage = "Fuel tank(s) saved successfully.";
        public const string FuelTankUpdateSuccessMessage = "Fuel tank(s) updated successfully.";
        public const string FuelTankDeleteSuccessMessage = "Fuel tank(s) deleted successfully.";
        public const string FuelTypeAndEmissionFactorDeleteSuccessMesage = "Fuel type and emission factor details deleted successfully.";
        public const string IncludeVoyageMandatory = "At least one voyage must be included.";


        public const string AddEumrvSuccess = "EU MRV added successfully.";
        public const string EditEumrvSuccess = "EU MRV updated successfully.";
        public const string CommentsSaveSuccess = "EU MRV comments saved successfully.";

        public const string DateIsMandatory = "Date is mandatory.";
        /// <summary>
        /// One slot, {0}, takes the previous event's date as already formatted text. For example,
        /// passing "D1" yields "Date &amp; Time cannot be less than previous event date D1". The
        /// caller adds any closing punctuation, because the text ends without a full stop.
        /// </summary>
        public const string DateLessThanPreviousEventMessage = "Date & Time cannot be less than previous event date {0}";
        public const string RenteviaRegionValidationMessage = "Rentevia Region must be selected.";
        public const string SaveReportMessage = "Environment Report Saved Successfully";
        public const string SaveReportMessageFail = "Environment Report Save Failed!";
        public const string AttachedDocumentDeleteConfirmation = "Are you sure you want to delete selected document?";
        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";
        public const string DocumentViewFailure = "Could not view document.";
        /// <summary>
        /// These three file messages each take the file name in {0}, so an upload of several files
        /// can build one message per rejected file. For example, string.Format(FileIsLargeMultiple,
        /// "a.pdf") gives "File a.pdf is greater than 2 MB!". The 2 MB figure is text only and must
        /// match the caller's size test.
        /// </summary>
        public const string FileNotCorrectMultiple = "File {0} is not a acceptable type!";
        public const string FileIsLargeMultiple = "File {0} is greater than 2 MB!";
        public const string FileIs0SizeMultiple = "File {0} is a 0 byte file!";
        public const string TitleCanNotBlank = "Title cannot be blank..";
        public const string DocumentAddSuccess = "Document added successfully";
        public const string DocumentUploadedSuccess = "Document uploaded successfully.";
        public const string DocumentDeletedSuccess = "Document deleted successfully.";
        public const string DocumentDeletionFaliure = "Document deletion faliure.";
        public const string DocumentsSaveSuccess = "Document(s) saved successfully.";
        public const string DocumentsDeleteSuccess = "Document(s) deleted successfully.";
        public const string DocumentSaveFailure = "Document save failure";

        public const string TitleIsMandatory = "Title is mandatory.";
        public const string DocumentDeleteConfirmationMessage = "Are you sure you want to delete this attachment?";

        public const string DeleteDichargeDetailsConfirmationMessage = "Are you sure you want to Delete selected discharge details?";
        /// <summary>
        /// The text starts with a space and puts the service date in {0}. The two \n breaks place
        /// the warning and the prompt on separate lines, and the escaped quotes display as literal
        /// quote marks around Yes.
        /// </summary>
        public const string ServicedFailureDeleteConfirmationMessage = " Service of monitoring control details dated {0} is added against selected Failure event.\nThis will delete both Service and failure event.\nClick on \"Yes\" to continue.";
        public const string SingleDefectRequiredMessage = "Only one defect can be linked.";
        /// <summary>
        /// {0} receives the name of whatever was signed off, approved or reopened. With "Event" it
        /// reads "Event signed off successfully."; ApproveMessage and ReopenMessage follow the same
        /// pattern.
        /// </summary>
        public const string SignOffMessage = "{0} signed off successfully.";
        public const string ApproveMessage = "{0} approved successfully.";
        /// <summary>
        /// This text has no slot and starts with a space, so appending it to another sentence by
        /// concatenation keeps a gap between the two.
        /// </summary>
        public const string MasterReviewMessage = " Master will review and sign off these event(s).";
        public const string ReopenMessage = "{0} reopened successfully.";

        public const string ApproveDichargeDetailsConfirmationMessage = "Are you sure you want to approve selected discharge details?";

        public const string DischargeDetailsDeletedSuccessfully = "Discharge details deleted successfully";
        public const string DischargeDeletionFailure = "Discharge details deletion failed";
        public const string DischargeDetailsApprovedSuccessfully = "Discharge details approved successfully";
        public const string DischargeDetailsApprovedFailure = "Discharge details approve failed";

        public const string DeleteAdvanceNotificationConfirmationMessage = "Are you sure you want to delete selected advance notification?";
        public const string DeleteConfirmationMessage = "Are you sure you want to delete selected record?";
        public const string ApproveAdvanceNotificationConfirmationMessage = "Are you sure you want to approve selected advance notification?";

        public const string AdvanceNotificationDeletedSuccessfully = "Advance notification deleted successfully";
        public const string AdvanceNotificationDeletionFailure = "Advance notification deletion failed";
        public const string AdvanceNotificationApprovedSuccessfully = "Advance notification approved successfully";
        public const string AdvanceNotificationApprovedFailure = "Advance notification approve failed";

        public const string DeleteInadequacyConfirmationMessage = "Are you sure you want to delete selected inadequacy details?";
        public const string ApproveInadequacyConfirmationMessage = "Are you sure you want to approve selected inadequacy details?";

        public const string AtLeastSingleDischargeDetailRequired = "At least single discharge detail required";
        public const string InadequacyDeletedSuccessfully = "Inadequacy details deleted successfully";
        public const string InadequacyDeletionFailure = "Inadequacy details deletion failed";
        public const string InadequacyApprovedSuccessfully = "Inadequacy details approved successfully";
        public const string InadequacyApprovedFailure = "Inadequacy details approve failed";
        public const string AtLeastSigleDischargeQuantityRequired = "At least single discharge quantity required";

        public const string GarbageBulkRecordsCreatedSuccessfully = "Garbage records created successfully";

        /// <summary>
        /// The single \n breaks the question across two lines. The \n\n that follows leaves an
        /// empty line before the instruction to select Yes.
        /// </summary>
        public const string GarbageCopyConfirmationMessage = "Do you want to use the same Location and Date from the previous\nGarbage entry?\n\nSelect Yes to use the same Location and Date as the previous entry";

        #region Change Over, Exit RENTEVIA Change Over, Maintainer

        /// <summary>
        /// Texts in this region report blank or out-of-range inputs for change over, RENTEVIA entry
        /// and exit, and maintainer setup. Each names the field the caller found empty or invalid.
        /// </summary>
        public const string EstEntryDateMessage = "Estimated entry date cannot be blank.";
        public const string EstEntryTimeMessage = "Estimated entry time cannot be blank.";
        public const string RequiredSulphurMessage = "Required Sulphur (m/m) cannot be blank.";
        public const string HSFOSulphurContentMessage = "HSFO Sulphur Content (m/m) cannot be blank.";
        public const string HSFOContentMessage = "HSFO tank level cannot be blank.";
        public const string LSFOSulphurContentMessage = "LSFO Sulphur Content (m/m) cannot be blank.";
        public const string LSFOContentMessage = "LSFO tank level cannot be blank.";

        public const string AddChangeOverSuccess = "Change Over saved successfully.";
        public const string StartFuelChangeOverSuccess = "Start fuel change over saved successfully.";

        public const string CompeletFuelChangeOverSuccess = "Fuel change over completed successfully.";
        public const string RENTEVIAEntrySaveSuccess = "RENTEVIA entry saved successfully";

        /// <summary>
        /// The caller shows this text when exit change over is marked not applicable and no reason
        /// is given. Only that combination is described, so a filled reason or an applicable exit
        /// needs no message.
        /// </summary>
        public const string ExitChangeOverValidationMessage = "Reason cannot blank if exit change over is not applicable.";
        public const string ExitChangeOverSaveSuccess = "Exit change over saved successfully.";
        public const string RENTEVIAExitSaveSuccess = "RENTEVIA exit saved successfully.";
        public const string RENTEVIAExitStartDateValidationMessage = "Start Date cannot be blank.";
        /// <summary>
        /// RENTEVIAExitStartEndDateValidationMessage and RENTEVIAExitStartEndTimeValidationMessage say the
        /// start must not be earlier than the end. The text only reports a failed check, so the
        /// comparison itself lives with the caller.
        /// </summary>
        public const string RENTEVIAExitStartEndDateValidationMessage = "Start Date cannot be less than End Date.";
        public const string RENTEVIAExitStartTimeValidationMessage = "Start Time cannot be blank.";
        public const string DateValidationMessage = "Date cannot be blank.";
        /// <summary>
        /// The date text rejects only an earlier value, while TimeInValidationMessage also rejects
        /// an equal one. Any change to the caller's comparisons should keep these two wordings
        /// matching the operators actually used.
        /// </summary>
        public const string DateInValidationMessage = "Date cannot be less than previous stage date fields.";
        public const string TimeInValidationMessage = "Time cannot be less than or equal to previous stage time fields.";
        public const string TimeValidationMessage = "Time cannot be blank.";
        public const string RENTEVIAExitStartEndTimeValidationMessage = "Start Time cannot be less than End Time.";
        public const string RENTEVIAExitEndDateValidationMessage = "End Date cannot be blank.";
        public const string RENTEVIAExitEndTimeValidationMessage = "End Time cannot be blank.";
        public const string TankCapacityValidationMessage = "Add tank capacity in vessel details.";

        /// <summary>
        /// The tank level limits in this text and in RENTEVIAToTankLevelValidation refer to the
        /// HSFO and LSFO capacities entered elsewhere. TankCapacityValidationMessage covers the
        /// case where no capacity has been entered to compare against.
        /// </summary>
        public const string RENTEVIAFromTankLevelValidation = "Tank level cannot be greater than required HSFO tank capacity.";

        public const string RENTEVIAToTankLevelValidation = "Tank level cannot be greater than required LSFO tank capacity.";

        public const string SubmittedApprovalSuccess = "Successfully submitted for approval.";
        public const string LongitudeDirectionInvalidMessage = "Longitude Direction cannot be empty";
        public const string LatitudeDirectionInvalidMessage = "Latitude Direction cannot be empty";
        public const string SubmittedApprovalFailure = "Failed to submit.";
        public const string SaveFailed = "Failed to save.";

        public const string HIghSulphurGradeTypeMessage = "High sulphur grade type cannot be blank.";
        public const string LowSulphurGradeTypeMessage = "Low sulphur grade type cannot be blank.";

        public const string HighSulphurFuelType = "High sulphur fuel type cannot be blank.";
        public const string LowSulphurFuelType = "Low sulphur fuel type cannot be blank.";
        /// <summary>
        /// The caller shows this text when the low and high sulphur fuel type selections are equal.
        /// The two blank checks above cover the cases where either selection is missing.
        /// </summary>
        public const string LowSulphurFuelTypeValidation = "Low sulphur fuel type cannot be same as high sulphur fuel type.";

        public const string MaintainerSuccessMessage = "Maintainer details saved successfully";
        public const string AtleastOneEquipmentTypeApplicableRequiredSuccessMessage = "At least one Change Over Applicable is required";

        /// <summary>
        /// RequiredSulphurLessThanLowSulphur and RequiredSulphurGreaterThanLowSulphur state
        /// opposite directions for the same pair of values. Which one is shown depends on the
        /// comparison the caller makes, so each must stay paired with the matching test.
        /// </summary>
        public const string RequiredSulphurLessThanHighSulphur = "Required sulphur must be less than high sulphur.";
        public const string RequiredSulphurLessThanLowSulphur = "Required sulphur must be less than low sulphur.";

        public const string FromDateMessage = "From date cannot be blank";
        public const string ToDateMessage = "To date cannot be blank";
        /// <summary>
        /// "Greater than or equal" means the caller treats a From Date equal to the To Date as a
        /// valid single-day range. Only a To Date earlier than the From Date should produce this
        /// text.
        /// </summary>
        public const string InvalidToDate = "To Date should be greater than or equal to From Date";
        public const string NoDetailsFound = "No details found.";
        /// <summary>
        /// The one-year and one-month caps are text only; the span check and the choice between the
        /// two messages are made by the caller.
        /// </summary>
        public const string LessThanOneYearMessage = "Selected From Date and To Date should not be more than one year";
        public const string LessThanOneMonthMessage = "Selected From Date and To Date should not be more than one month";
        public const string RequiredSulphurGreaterThanLowSulphur = "Required sulphur must be Greater than low sulphur.";

        #endregion

        /// <summary>
        /// Each of these confirmation texts uses \n to split the notice from the question or the
        /// Yes instruction. Texts without \n, such as AddDischargeConfirmation, display on one
        /// line.
        /// </summary>
        public const string SubmitDischargeConfirmation = "This entry cannot be amended once submitted for approval.\nContinue?";
        public const string AddDischargeConfirmation = "The event should be submitted for approval once complete.";
        public const string AttachmentConfirmationOnPort = "A discharge or service report is expected for this Event.\nSave without adding an attachment?";
        public const string AttachmentConfirmationOnSubmit = "Kindly attach the port discharge certificate to submit the record for an approval.";
        /// <summary>
        /// The notice states that the record becomes approved on save and cannot be edited
        /// afterwards. AddInadequacyConfirmation below carries the same warning for inadequacies.
        /// </summary>
        public const string AddNotificationConfirmation = "Please note , this notification will get approved on save & you will not be able to edit it. \nSelect Yes to save.";
        public const string PrintAdvNotificationConfirmation = "Would like to print this notification to send Port reception facility.";
        public const string AddInadequacyConfirmation = "Please note , this inadequacy will get approved on save & you will not be able to edit it. \nSelect Yes to save.";
        public const string SubmitInadequacyConfirmation = "Please note , you cannot edit inadequacy once submitted for approval. \nSelect Yes to submit for approval.";
        public const string SubmitNotificationConfirmation = "Please note , you cannot edit advance notificaion once submitted for approval. \nSelect Yes to submit for approval.";

        public const string SubmitDischargeSuccess = "Discharge successfully sent for approval";
        public const string SubmitInadequacySuccess = "Inadequacy successfully sent for approval";
        public const string SubmitNotificationSuccess = "Notification successfully sent for approval";
        public const string ApproveDischargeSuccess = "Discharge approved successfully";
        public const string ReopenDischargeSuccess = "Discharge reopened successfully";
        public const string ApproveNotificationSuccess = "Notification approved successfully";
        public const string ReopenNotificationSuccess = "Notification reopened successfully";
        public const string ApproveInadequacySuccess = "Inadequacy approved successfully";
        public const string ReopenInadequacySuccess = "Inadequacy reopened successfully";
        public const string ReportToHazocAlert = "This is a Spill. This must be reported as an incident in HazOcc.";
        public const string ItemCodeBlankMessage = "Item code cannot be blank";
        public const string TransferMethodBlankMessage = "Transfer or disposal code cannot be blank";
        public const string DeactivateRenteviaConfirm = "Are you sure you want to Deactivate selected RENTEVIA details?";
        public const string RenteviaDeactivatedSuccessMessage = "RENTEVIA details deactivated successfully";

        public const string VesselParametersSetupMissingMessage = "Please add compulsory fields in vessel parameters setup";
        /// <summary>
        /// Two slots take the start and end of the searched range. For example,
        /// string.Format(NoDataFoundForSeletedDateRange, "D1", "D2") gives "No data found from D1
        /// to D2."
        /// </summary>
        public const string NoDataFoundForSeletedDateRange = "No data found from {0} to {1}.";
        public const string CountryBlankMessage = "Country cannot be blank.";
        public const string MeasuringEquipmentSuccessMessage = "Measuring equipment saved successfully.";
        public const string MeasuringEquipmentFailedMessage = "Measuring equipment saved failed.";
        public const string ProceduresSaveSuccessMessage = "Procedures saved successfully.";
        public const string ProceduresSaveFailedMessage = "Procedure save failed.";
        public const string EmissionSourceSuccessMessage = "Emission source saved successfully.";
        public const string EmissionSourceFailedMessage = "Emission source saved failed.";
        public const string MonitoringPlansCargoSaveSuccessMessage = "Cargo saved successfully.";
        public const string MonitoringPlansCargoSaveFailedMessage = "Cargo procedures save failed.";
        public const string FuelConsumptionProceduresSaveSuccessMessage = "Fuel consumption procedures saved successfully.";
        public const string FuelConsumptionProceduresSaveFailedMessage = "Fuel consumption procedures save failed.";
        public const string ControlActivitiesProceduresSaveSuccessMessage = "Control activities procedures saved successfully.";
        public const string ControlActivitiesProceduresSaveFailedMessage = "Control activities procedures save failed.";
        public const string MeasuringEquipmentsDeleteConfirmMessage = "Are you sure you want to delete selected measuring equipments details ?";
        public const string EmissionSourcesDeleteConfirmMessage = "Are you sure you want to delete selected emission sources details ?";
        public const string FuelTypeDeleteConfirmMessage = "Are you sure you want to delete selected fuel type and emission factor ?";
        public const string DeleteEventDetailsConfirmationMessage = "Are you sure you want to Delete selected event details?";
        /// <summary>
        /// {0} receives the cut-off date as formatted text. The \n separates the explanation from
        /// the instruction to click Yes.
        /// </summary>
        public const string ApproveLogbookConfirmationMessage = "Once approved, the cut-off date will be set to {0}.This will prevent entries from being made prior to this date.\nClick Yes to continue.";
        public const string OnlyMasterCanSignOffMessage = "Only Master rank can sign off Approved records on vessel.";
        /// <summary>
        /// The \n breaks and escaped quotes shape the prompt into three lines, with "No" shown in
        /// literal quote marks. Yes and No here lead to linking a requisition or recording the
        /// supply directly.
        /// </summary>
        public const string AddODSConfirmMessage = "The ODS Gas supplies have come on board via a requisition ?\nIf yes then proceed to link the requisition else click \"No\" to\nrecord the supply.";
        /// <summary>
        /// The escaped quotes render Yes in quote marks. The \n splits the request from the
        /// activation prompt.
        /// </summary>
        public const string SetupConfirmMessage = "Kindly Activate the logbook from logbook setup to add event.\nClick \"Yes\" to Activate";
        public const string EquipmentCannotBeBlankMessage = "Equipment cannot be blank.";
        public const string FromTankCannotBeBlankMessage = "From tank cannot be blank.";
        public const string ToTankCannotBeBlankMessage = "To tank cannot be blank.";

        public const string LogbookSetupSavedSuccessfullMessage = "Log Book Setup saved successfully.";
        public const string FailedToSaveDataMessage = "Failed to save data.";
        /// <summary>
        /// The prompt warns that choosing Yes cannot be undone by deactivation. The \n puts that
        /// warning on its own line beneath the question.
        /// </summary>
        public const string OfficeLogookSetupConfirmMessage = "Are you sure, you want to allow vessel to start using Applicable Logbook?\nOnce you click on \"Yes\", you wont be able to Deactivate the logbook.";
        /// <summary>
        /// {0} takes the previous weekly event date and {1} the current report date. For example,
        /// "D1" and "D9" produce "Previous weekly event has been reported on D1. Current event
        /// report date is D9, which is more than 7 days …". The 7-day gap is text only and must
        /// match the caller's comparison.
        /// </summary>
        public const string WeeklyReportMessage = "Previous weekly event has been reported on {0}. Current event report date is {1}, which is more than 7 days from last reported Voyage/Weekly Bilge ROB event.";
        /// <summary>
        /// This text matches WeeklyReportMessage in slots and the 7-day wording, but names the
        /// Sludge ROB event instead of the Bilge one.
        /// </summary>
        public const string SludgeWeeklyReportMessage = "Previous weekly event has been reported on {0}. Current event report date is {1}, which is more than 7 days from last reported Voyage/Weekly Sludge ROB event.";
        /// <summary>
        /// Unlike the sentences above, this text has no end punctuation and reads as a label for a
        /// print option.
        /// </summary>
        public const string EnvironmentLogbookPrintReportInstruction = "Include Instructions As Per IMO In Print Report";
    }
}
