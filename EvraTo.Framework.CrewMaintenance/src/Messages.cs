/*
 * Holds the user-facing text of the crew maintenance screens as compile-time string constants,
 * grouped loosely by feature: save results, validation errors, confirmation prompts and file
 * upload limits. Callers read them as Messages.Name, and nothing here formats or displays text.
 * Entries containing {0}, {1} or {2} are composite format strings whose values the caller
 * supplies. The rest are complete and used as they are. Because they are const, each value is
 * copied into every compiled caller, so a changed text reaches other assemblies only after those
 * are rebuilt.
 */
using System;

namespace EvraTo.Framework.CrewMaintenance
{
    /// <summary>
    /// Being static, the class cannot be instantiated. Every member is a const string and therefore
    /// implicitly static, so no initialisation order or shared state is involved.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Entries without braces are finished sentences. Passing them through string.Format
        /// changes nothing, since they hold no format items.
        /// </summary>
        public const string AddInActiveDepartmentRankMessage = "Ranks cannot be added to Inactive department.";
        public const string SequenceNumberValidationMessage = "Enter sequence number for payscale items.";
        public const string ContractTemplateSaveSuccessMessage = "Contract template saved successfully.";
        public const string ContractTemplateSaveErrorMessage = "Contract template cannot be saved.";
        /// <summary>
        /// {0} receives the file name. The 2 MB figure is part of the text, not an argument, so a
        /// different limit needs this wording edited. For example, string.Format with "scan.pdf"
        /// gives "File scan.pdf is greater than 2 MB!".
        /// </summary>
        public const string FileZiseExceededErrorMessage = "File {0} is greater than 2 MB!";
        /// <summary>
        /// Same one-argument shape as the entry above. Calling string.Format on it with no argument
        /// throws FormatException, because index 0 has nothing to bind to.
        /// </summary>
        public const string FileSizeZeroErrormessage = "File {0} is a 0 byte file!";
        /// <summary>
        /// Also takes the file name as {0}. Each of the three file entries here expects exactly one
        /// argument.
        /// </summary>
        public const string FileNotCorrectMultiple = "File {0} is not an acceptable type!";
        public const string CrewCrewPoolDetailsSaveSuccessMessage = "Crew pool details saved successfully!";
        public const string CrewCrewPoolDetailsSaveFailedMessage = "Crew pool details could not be saved!";
        /// <summary>
        /// Covers the same subject as the crew pool pair above but with different wording. They are
        /// separate constants, so editing one leaves the other unchanged.
        /// </summary>
        public const string CrewPoolDetailsSaveSuccessMessage = "Success! Crew cell details has been saved successfully!";
        public const string CrewPoolDetailsSaveFailedMessage = "Sorry! Crew cell details has not been saved.";
        public const string CrewPlanningFleetMaintainerSaveSuccessMessage = "Success! Planning Fleet mapping has been saved.";
        public const string CrewPlanningFleetMaintainerSaveFailedMessage = "Sorry! Planning Fleet mapping has not been saved.";
        public const string FleetSaveSuccessMessage = "Success! Fleet has been Saved";
        public const string FleetSaveFailedMessage = "Sorry! Fleet has not been Saved";
        /// <summary>
        /// Shown verbatim. The double exclamation mark is plain text with no meaning to
        /// string.Format.
        /// </summary>
        public const string CellManagerMultipleWarningMessage = "Cannot save these changes!! As a Cell can only have one Cell Manager.";
        public const string DuplicateUserWarningMessage = "User already exists.";
        public const string CrewAppraisalFormSaveSuccessMessage = "Crew appraisal saved successfully!";
        public const string CrewAppraisalFormFailedMessage = "Crew appraisal saved failed.";
        public const string ReportDateBlankMessage = "Report Date cannot be blank.";
        public const string ReviewStartBlankMessage = "Review Start Date cannot be blank.";
        public const string ReviewEndBlankMessage = "Review End Date cannot be blank.";
        /// <summary>
        /// Phrased as a question, so it reads correctly only in a prompt that offers a yes/no
        /// choice, unlike the plain notices around it.
        /// </summary>
        public const string OnFormChangedWarning = "Are you sure you want to change form? You will lose any unsaved data";
        public const string ScaleMandatoryMessage = "Atleast one scale is mandatory.";
        public const string CommentBlankMessage = "Comment cannot be blank.";
        /// <summary>
        /// DeleteScaleMessage further down holds identical text. The two constants are independent,
        /// so a wording change must be made in both to keep them alike.
        /// </summary>
        public const string DeleteAlertMessage = "Are you sure you want to delete selected item?";
        public const string ArchiveAlertMessage = "Are you sure you want to archive selected item?";
        /// <summary>
        /// {0} opens the sentence. For example, formatting with "Template" yields "Template
        /// archived successfully." The failure text on the next line has the same shape.
        /// </summary>
        public const string ArchiveSuccessMessage = "{0} archived successfully.";
        public const string ArchiveFailMessage = "{0} archived failed.";
        public const string DuplicateComment = "Cannot add comment with same category already added.";
        public const string DuplicateRuleComment = "A rule with the same code already exists.";
        public const string ScaleSaveMessage = "Scale details updated successfully.";
        public const string DeleteScaleMessage = "Are you sure you want to delete selected item?";
        public const string AllTheChangesWillBeLostDoYouWantToContinue = "All the changes will be lost. Do you want to continue?";
        
        /// <summary>
        /// Two wordings of one date-order rule, one per field being edited. Neither includes the
        /// dates, so no arguments are needed.
        /// </summary>
        public const string ReviewStartGreaterThanEndDate = "Review Start Date cannot be greater than End date.";
        public const string ReviewEndLessThanStartDate = "Review End Date cannot be less than Start date.";
        public const string AppraisalConfirmationMessage = "Are you sure you want to make this appraisal form active?";
        public const string AppraisalDefaultAlertMessage = "Default appraisal form already exists.";
        public const string AppraisalClientUnmapAlertMessage = "You need to unmap the clients to make this template as Default.";
        public const string AppraisalMappedClientSuccessMessage = "Template and Client mapping updated successfully.";
        public const string AppraisalMappedClientFailureMessage = "Do not have records to save.";
        /// <summary>
        /// Ends in "vessel " with a trailing space and no full stop. Any text appended to it is
        /// therefore separated by that space, and trimming the space would run the words together.
        /// </summary>
        public const string SectionsRequiredMessage = "Please add atleast one performance section to proceed with appraisal on vessel ";
        /// <summary>
        /// Unlike the entry above, it ends without a trailing space, so appended text would join
        /// the last word directly.
        /// </summary>
        public const string SubSectionsRequiredMessage = "Please add atleast one performance sub section along with all scale descriptions to proceed with appraisal on Vessel";
        public const string AppraisalFormSubmitSuccessMessage = "Appraisal form submitted successfully.";
        public const string AppraisalFormDeleteSuccessMessage = "Appraisal form deleted successfully.";
        public const string AppraisalFormSubmitFailedMessage = "Appraisal form submit failed.";
        /// <summary>
        /// \n splits the prompt into two lines. The space after it is kept, so the second line
        /// begins with a space.
        /// </summary>
        public const string VesselMobilisationCellChangeDefault = "Selected vessel already has default mobilisation cell. \n Are you sure you want to change selected vessel's default mobilisation cell?";
        public const string AddDefaultCoordinator = "Crew coordinator field can not be blank.";
        public const string DeleteSectionAlertMessage = "Are you sure you want to delete this section?";
        public const string DeleteSubSectionAlertMessage = "Are you sure you want to delete this sub section?";
        /// <summary>
        /// {0} is the Cell Manager's name. For example, a name N produces "...Kindly contact its
        /// Cell Manager N for same."
        /// </summary>
        public const string NoPermissionToEditMessage = "Only the users of this Cell have rights to perform operations. Kindly contact its Cell Manager {0} for same.";
        public const string CrewCellUpdatedMessage = "Crew cell updated successfully!";
        public const string CrewCellAddedMessage = "Crew cell added successfully!";
        public const string CrewCellAddedFailureMessage = "Sorry! Adding crew cell has been failed.";
        public const string CrewCellRemoveSelectedVesselsAlertMessage = "Please un-assign all vessels from the cell before de-activating.";
        /// <summary>
        /// A title rather than a sentence: no full stop and no format items.
        /// </summary>
        public const string CrewEditCell = "Edit Crew Cell";
        public const string CrewAndManagerRequiredValidationMessage = "Manager's and Crew's both signatures are compulsory to proceed.";
        public const string ReliefRulesSaveSuccessfully = "Relief Rule details saved successfully";
        public const string ReliefRulesFailure = "Error occured while updating Relief Rule details";
        
        
        public const string CombinedExperienceSaveSuccessfully = "Combined Experience saved successfully";
        public const string CombinedExperienceFailure = "Error occured while updating Combined Experience";
        
        public const string DefaultValueDetailsUpdatedSuccessfully = "Default value details updated successfully.";
        public const string DefaultValueDetailsFailure = "Error occured while updating Default value details";
        
        public const string CrewrTravelCostSaveSuccessMessage = "Travel cost details saved successfully.";
        public const string CrewrTravelCostSaveErrorMessage = "Travel cost details cannot be saved.";

        public const string PortCrewChangeCostSaveSuccessMessage = "Port Crew change cost details saved successfully.";
        public const string PortCrewChangeCostSaveErrorMessage = "Port Crew change cost details cannot be saved.";

        public const string CrewExpectedChangeCostSaveSuccessMessage = "Crew Expected change cost details saved successfully.";
        public const string CrewExpectedChangeCostSaveErrorMessage = "Crew Expected change cost details cannot be saved.";

        public const string CrewMainEngineCategorySaveSuccessMessage = "Main Engine Details saved successfully.";
        public const string CrewMainEngineCategorySaveErrorMessage = "Main Engine Details cannot be saved.";
        /// <summary>
        /// Carries no file name argument, so it reads the same whatever file is locked.
        /// </summary>
        public const string FileIsInProcessMessage = "The process cannot access the file because it is being used by another process.";
        public const string ExportSuccessMessage = "Data exported succesfully";
        
        public const string STLDetailSavedSuccessfully = "Salary transfer letter details saved successfully";
        public const string STLDetailSavedFailed = "Failed to save salary transfer letter detail.";
        public const string STLDeleteSuccessfull = "Salary transfer letter deleted successfully";
        public const string STLDeleteFailed = "Failed to delete salary transfer letter";

        public const string ComplianceTemplateDetailsSavedSuccessfully = "Compliance template details saved successfully.";
        public const string ComplianceTemplateDetailSavedFailed = "Failed to save compliance template detail.";

        public const string HOBGroupDetailsUpdatedMessage = "HOB group details updated successfully.";
        public const string HOBGroupDetailsAddedMessage = "HOB group details added successfully.";
        public const string HOBGroupSaveFailureMessage = "Failed to save HOB Group details.";

        public const string HOBReportDetailsUpdatedMessage = "HOB report updated successfully.";
        public const string HOBReportDetailsAddedMessage = "HOB report added successfully.";
        public const string HOBReportDetailsChangedToActiveMessage = "Successfully changed status to active";
        public const string HOBReportDetailsChangedToInactiveMessage = "Successfully changed status to inactive";
        public const string HOBReportDetailsChangedActiveStatusFailedMessage = "Failed to change status";
        public const string HOBReportDetailsSaveFailureMessage = "Failed to save HOB report.";
        public const string HOBReportDetailsChangedToActiveStatusMessage = "Do you want to mark the selected report as Active?";
        public const string HOBReportDetailsChangedToInactiveStatusMessage = "Do you want to mark the selected report as Inactive?";

        public const string HOBRulesUpdatedMessage = "Rule updated successfully.";
        public const string HOBRuleAddedMessage = "Rule added successfully.";
        public const string HOBRulesSaveFailureMessage = "Failed to save Rules.";

        public const string HOBGroupVesselDetailsSavedSuccessMessage = "HOB Group vessel details has been saved successfully";
        public const string HOBGroupVesselDetailsSavedFailureMessage = "Failed to save HOB Group vessel details.";
        public const string HOBGroupUserDetailsSavedSuccessMessage = "HOB Group user details has been saved successfully.";
        public const string HOBGroupUserDetailsSavedFailureMessage = "Failed to save HOB Group user details.";

        public const string HOBGroupNationalityDetailsSavedSuccessMessage = "HOB Group nationality details has been saved successfully";
        public const string HOBGroupNationalityDetailsSavedFailureMessage = "Failed to save HOB Group nationality details.";
        public const string DuplicateHonGroupNationalityWarningMessage = "Nationality already exists.";
        public const string HobGroupMultipleManagerWarningMessage = "Cannot save these changes! As a HOB Group can only have one Group Manager.";
        /// <summary>
        /// Split over two lines only for width. The break lies outside the literal and does not
        /// appear in the text.
        /// </summary>
        public const string HobGroupMultipleDefaultNationalityWarningMessage =
            "Cannot save these changes! As a HOB Group can only have one default Nationality.";
        /// <summary>
        /// \n puts the second sentence on its own line wherever the displaying control renders line
        /// feeds.
        /// </summary>
        public const string HobGroupDetailsModifiedConfirmationMessage = "Are you sure you want to cancel?\nYou will lose any unsaved data.";
        public const string InvalidHobGroupVesselDataWarningMessage = "Cannot save these changes! Invalid Hob Group Vessel details.";
        public const string PleaseSelectMandatoryField = "Please fill all mandatory details.";

        #region Crew Expense
        /// <summary>
        /// The Crew Expense region only groups members for the editor and has no effect on the
        /// compiled constants.
        /// </summary>
        public const string CrewExpenseDetailsSavedSuccessMessage = "Crew expense details saved successfully.";
        public const string CrewExpenseHeaderSaveSuccessMessage = "Crew expense header saved successfully.";
        public const string CrewExpenseHeaderEditSuccessMessage = "Crew Expense Header Edited Successfully.";
        public const string CrewExpenseDetailsSavedFailureMessage = "Failed to save crew expense details.";
        public const string CrewExpenseHeaderAddSavedFailure = "Failed to add crew expense header.";
        public const string CrewExpenseHeaderEditSaveFailure = "Failed to edit selected header.";
        /// <summary>
        /// Unlike the other prompts, this one and the next end without a question mark or full
        /// stop.
        /// </summary>
        public const string CrewExpenseApproveAlertMessage = "Are you sure you want to Approve the selected item(s)";
        public const string CrewExpenseValidateAlertMessage = "Are you sure you want to Validate the selected item(s)";
        public const string CrewExpenseDocumentNotFound = "Document not found.";
        public const string CrewExpenseDeleteSuccessMessage = "Crew expense details deleted successfully.";
        public const string CrewExpenseDeleteFailedMessage = "Failed to delete crew expense details.";
        public const string DeleteExpenseDetailsAlertMessage = "Are you sure you want to delete expense details?";
        public const string ExpenseRejectionSuccess = "Selected line item(s) rejected successfully";
        
        public const string ExpenseCorrectionRequiredSuccess = "Selected line item(s) marked as Correction Required";
        public const string CrewExpenseValidateSuccessMessage = "Crew expense line details validated successfully.";
        public const string CrewExpenseValidateFailureMessage = "Failed to validate crew expense lines details.";
        public const string CrewExpenseApprovedSuccessMessage = "Crew expense line details approved successfully.";
        public const string CrewExpenseApprovedFailureMessage = "Failed to approve crew expense lines details.";
        /// <summary>
        /// Combines a warning and a question in one string, so the caller needs no extra text to
        /// explain why it is asking.
        /// </summary>
        public const string CrewExpenseSentForPaymentConfirmationMessage = "The record(s) cannot be edited once marked as Sent for Payment. Are you sure you want to mark the selected expense record(s) as Sent for Payment?";
        public const string RemarksCannotBeBlank = "Remarks cannot be blank.";
        public const string PaymentMethodNotSelected = "Payment method was not selected.";
        /// <summary>
        /// Follows the same wording pattern as DiscardChangesOnPortChange further down, including
        /// the space before the question mark. The two are separate constants.
        /// </summary>
        public const string DiscardChangesOnExpenseTabChange = "Are you sure you want to navigate other data ? You will lose any unsaved data";
        public const string CrewExpenseDetailUpdatedSuccess = "Line Details updated successfully";
        public const string CrewExpenseDetailUpdateFailure = "Failed to update line details";
        #endregion

        /// <summary>
        /// Built from two literals joined with +. Concatenating constants happens at compile time,
        /// so the result is still a const. The \" escapes place literal double quotes around
        /// Display As Contact.
        /// </summary>
        public const string CrewCellMaintainerUserInfoMessage = "Only one manager can be assigned to one cell. \"Display "
                                                                + "As Contact\" can be selected if user has a valid email address.";
        public const string AttachmentSaveSuccess = "Success! This attachment has been saved.";
        public const string AttachmentSaveFail = "Failed to save attachment.";
        /// <summary>
        /// Three constants share the text "Description cannot be blank.": this one and the two
        /// Description entries in the template section below. Each must be edited on its own.
        /// </summary>
        public const string DescriptionEmptyMessage = "Description cannot be blank.";
        public const string SourceCountryMissing = "Source country is missing.";
        public const string DestinationCountryMissing = "Destination country is missing.";
        public const string SourceAirportMissing = "Source airport is missing.";
        public const string DestinationAirportMissing = "Destination Airport is missing.";
        public const string TravelCostMissing = "Travel Cost is missing.";
        public const string CostCurrencyMissing = "Cost Currency is missing.";

        /// <summary>
        /// An alternative wording of the size check near the top of the class. This entry and the
        /// next take the file name as {0}, while the 2 MB and 0 byte figures are literal text.
        /// </summary>
        public const string FileIsLargeMultiple = "Sorry! Size of file {0} is greater than 2 MB.";
        public const string FileIs0SizeMultiple = "Sorry! Size of file {0} is 0 bytes.";
        /// <summary>
        /// The limit of 10 is written into the text and takes no argument.
        /// </summary>
        public const string FilesUploadMoreThan10 = "Sorry! You can upload only up to 10 files at a time.";

        public const string PleaseSelectTemplate = "Please select template from the header.";
        public const string SamePayscalePresent = "Payscale with same rank and year is already present.";
        public const string PayscaleValueBlankMessage = "Values cannot be blank in selected payscale.";
        public const string PayscaleDetailsChangeConfirmationMessage = "Changing template will remove all the payscale from the list.";
        /// <summary>
        /// Unlike every other entry, its value is not a sentence but equals the constant's own
        /// name, so it reads as a key rather than display text.
        /// </summary>
        public const string AddEditCrewExpenseMessagerToken = "AddEditCrewExpenseMessagerToken";
        public const string TemplateTypeSaveSuccessMessage = "Template Type saved successfully.";
        public const string TemplateTypeSaveFailureMessage = "Failed to save Template Type.";
        public const string LetterTemplateSaveSuccessMessage = "Template saved successfully.";
        public const string LetterTemplateSaveFailureMessage = "Failed to save Template.";
        public const string TypeShortCodeCannotBeBlank = "Short Code cannot be blank.";
        public const string TypeDescriptionCannotBeBlank = "Description cannot be blank.";
        public const string TypeScannedGroupCannotBeBlank = "Document Group cannot be blank.";
        public const string TemplateDescriptionCannotBeBlank = "Description cannot be blank.";
        public const string TemplateTypeCannotBeBlank = "Type cannot be blank.";
        public const string TemplateDownloadSuccess = "Template downloaded successfully";
        public const string TemplateUploadSuccess = "Template uploaded successfully";
        /// <summary>
        /// Ends with a full stop, while GroupCannotBeBlank and AttributNameCannotBeBlank hold the
        /// same words without one. They look alike but do not compare equal.
        /// </summary>
        public const string NameCannotBeBlank = "Name cannot be blank.";
        public const string PleaseSelectAtLeastOneFilter = "Please select at least one filter";
        public const string PortCannotBeBlank = "Please select port to save";
        public const string GroupCannotBeBlank = "Name cannot be blank";
        public const string RuleShortCodeCannotBeBlank = "Rule short code cannot be blank.";
        public const string CannotInactiveRuleThatAssignToTemplate = "This rule cannot be marked as Inactive because it is assigned to one or more templates.";
        public const string RuleDescCannotBeBlank = "Rule description cannot be blank.";
        /// <summary>
        /// This entry and several below say "blank or zero", so the same text covers both an empty
        /// field and a zero value.
        /// </summary>
        public const string EventTypeCodeCannotBeBlank = "Event type code cannot be blank or zero.";
        public const string ValidityTypeCodeCannotBeBlank = "Validity type code cannot be blank or zero.";
        public const string PeriodCannotBeBlank = "Validity period cannot be blank.";
        public const string SignOffValidityCannotBeBlank = "Post sign off validity cannot be blank or zero.";
        public const string PeriodUnitCannotBeBlank = "Period unit cannot be blank.";
        public const string GracePeriodCannotBeBlank = "Grace period cannot be blank or zero.";
        /// <summary>
        /// Names two options in the text itself, so no arguments are needed.
        /// </summary>
        public const string ValidityEventSelectionCannotBeBlank = "Select at least one of Valid at Sign On or Valid at Sign Off.";
        public const string ComplianceRuleSaveSuccessfullyMessage = "Compliance Rule has been saved successfully";
        public const string FailedToSaveComplianceRuleMessage = "Failed to save compliance rule.";
        public const string TypeCannotBeBlank = "Type cannot be blank";
        public const string DataTypeCannotBeBlank = "Data type cannot be blank";
        public const string AttributNameCannotBeBlank = "Name cannot be blank";
        public const string MapAirportToPortSuccessfull = "The Airport details have been successfully mapped to the port.";
        public const string MapAirportToPortFailure = "Failed to map airport details to port";
        /// <summary>
        /// The + joins two literals at compile time. The \n ends the first sentence, and the
        /// leading space starts the note line with a space.
        /// </summary>
        public const string ComplianceDocumentExistsMessage = "Some of the selected documents already exist in the template matrix.\n" +
                                                              " Note: This documents wont be added again to the template matrix.";
        /// <summary>
        /// {0} is placed after "an option for:" on its own line, and the text ends with a trailing
        /// \r\n. For example, "All Ranks" gives "...trying\r\nto specify an option for: All
        /// Ranks\r\n".
        /// </summary>
        public const string ComplianceAllRankAnyRankValidationMessage = "Please delete the existing requirements for this document before trying\r\nto specify an option for: {0}\r\n";
        /// <summary>
        /// Has Windows-style \r\n breaks but no format items, so it is used as it stands.
        /// </summary>
        public const string ComplianceRankValidationMessage = "Please delete the requirement for: All Ranks/Any Rank before attempting at add a\r\nseparate rank requirement for this document\r\n";
        public const string ComplianceTemplateCopySuccessMessage = "The selected template details have been copied successfully.";
        public const string ComplianceTemplateCopyFailureMessage = "Failed to copy the selected template details.";
        public const string DuplicateTemplateComment = "A template with the same name already exists.";
        /// <summary>
        /// Shares its shape, and the space before the question mark, with
        /// DiscardChangesOnExpenseTabChange above.
        /// </summary>
        public const string DiscardChangesOnPortChange = "Are you sure you want to navigate other port ? You will lose any unsaved data";
        public const string ComplianceMandatoryMessage = "Compliance is mandatory.";
        public const string AttributeDetailsSavedSuccessfullyMessage = "Attribute details has been saved successfully";
        public const string AttributeDetailsFailureMessage ="Failed to save attribute details";
        public const string AttributeTypeSaveSuccessfullyMessage = "Attribute type has been saved successfully";
        public const string AttributeTypeFailureMessage ="Failed to save attribute type details";
        public const string AttributeTypeAlreadyExists = "Attribute type already exists";
        public const string AttributeAlreadyExists = "Attribute already exists";
        public const string AttributeDropdownDescCannotBeBlank = "Attribute dropdown description cannot be blank";
        /// <summary>
        /// {0} begins the text. For example, formatting with "Red" gives "Red Already exists,
        /// cannot be duplicate".
        /// </summary>
        public const string AttributeDropdownDescAlreadyExists = "{0} Already exists, cannot be duplicate";
        public const string EquivalentDocumentExistsMessage = "The selected document is already defined as a document equivalent.";
        /// <summary>
        /// Joined from two literals like ComplianceDocumentExistsMessage. The second line again
        /// starts with a space after \n.
        /// </summary>
        public const string CoverageDocumentExistsMessage = "Some of the selected documents are already defined as the covered documents.\n" +
                                                              " These documents wont be added again.";

        #region Rank Equivalent
        /// <summary>
        /// The rank texts take no arguments. RankNotPresent, unlike its neighbours, has no full
        /// stop.
        /// </summary>
        public const string RankCannotBeBlank = "Rank cannot be blank.";
        public const string RankNotPresent = "Rank not present";
        public const string RankAlreadyExistMessage = "Selected rank already exists.";
        #endregion

        #region Payscale
        /// <summary>
        /// Both cancel prompts put the warning on a second line through \n and end with a question,
        /// so they belong in yes/no dialogs.
        /// </summary>
        public const string PaySacleItemsDetailsModifiedConfirmationMessage = "Are you sure you want to cancel?\nYou will lose any unsaved data. Would you like to continue?";
        public const string PayscaleDetailConfirmationMessage = "Are you sure you want to cancel?\nYou will lose payscale details. Would you like to continue?";
        public const string PayscaleSaveSuccessfullyMessage = "Payscale saved successfully.";
        public const string FailedToPayscaleDetails = "Failed to save payscale details.";
        
        public const string WageScaleSaveSuccessfullyMessage = "Wagescale saved successfully.";
        public const string FailedToSaveWageScaleDetails = "Failed to save wagescale details.";
        #endregion

        #region Seniority
        public const string SeniorityTypeCannotBeBlank = "Seniority Type cannot be blank.";
        public const string SeniorityPayCannotBeBlank = "Seniority Pay cannot be blank.";
        /// <summary>
        /// {0} is the rank and sits inside single quotes. For example, "Master" gives "Duplicate
        /// entries for the rank 'Master' found in range."
        /// </summary>
        public const string DuplicateRanksInRangeMessage = "Duplicate entries for the rank '{0}' found in range.";
        /// <summary>
        /// Needs three arguments in order: old type, new type, and the kind of details deleted. For
        /// example, ("A", "B", "banding") gives "Seniority Type changed from 'A' to 'B'. This will
        /// delete the existing banding details.\nWould you like to continue?". Fewer than three
        /// arguments makes string.Format throw FormatException.
        /// </summary>
        public const string SeniorityTypeChangedMessage = "Seniority Type changed from '{0}' to '{1}'. This will delete the existing {2} details.\nWould you like to continue?";
        /// <summary>
        /// Same three-argument shape as the entry above, with the pay value in place of the type.
        /// </summary>
        public const string SeniorityPayChangedMessage = "Seniority Pay changed from '{0}' to '{1}'. This will delete the existing {2} details.\nWould you like to continue?";
        #endregion

        public const string WagescaleCopiedSuccessfully = "Wagescale copied successfully.";
        public const string RankEquivalentSuccessMessage = "Success! Rank Equivalent details saved successfully.";
        public const string RankEquivalentCopySuccessMessage = "Success! Rank Equivalent details copied successfully.";
        public const string RankEquivalentFailureMessage = "Failed to save Rank Equivalent details.";

        #region Seniority Rates
        public const string SeniorityRatesSaveSuccessfullyMessage = "Seniority rates saved successfully.";
        public const string FailedToSaveSeniorityRatesDetails = "Failed to save seniority rates.";
        /// <summary>
        /// {0} names the saved subject, so one text serves several kinds of detail. For example,
        /// "Banding" gives "Banding details saved successfully." The failure text below inserts {0}
        /// mid-sentence instead.
        /// </summary>
        public const string SeniorityBandingsSaveSuccessfullyMessage = "{0} details saved successfully.";
        public const string FailedToSaveSeniorityBandingDetails = "Failed to save {0} details.";
        #endregion
        
        public const string NoValidWageScaleRates = "There is no valid wagescale for save.";

        /// <summary>
        /// The Effective and Reporting dates each have a blank text, a start-after-end text and an
        /// end-before-start text, mirroring the Review date messages near the top.
        /// </summary>
        public const string EffectiveStartDateBlankMessage = "Effective Start Date cannot be blank.";
        public const string ReportingStartDateBlankMessage = "Reporting Start Date cannot be blank.";
        public const string EffectiveStartGreaterThanEndDate = "Effective Start Date cannot be greater than End date.";
        public const string ReportingStartGreaterThanEndDate = "Reporting Start Date cannot be greater than End date.";
        public const string EffectiveEndDateLessThanStartDate = "Effective End Date cannot be less than Start date.";
        public const string ReportingEndDateLessThanStartDate = "Reporting End Date cannot be less than Start date.";

        public const string DocumentBlankMessage = "Document cannot be blank.";
        public const string DocumentExistsMessage = "Selected Document already exists.";
        /// <summary>
        /// {0} is inserted before the final full stop. For example, "X" yields "No valid document
        /// present for X.".
        /// </summary>
        public const string NoValidDocumentForTemplate = "No valid document present for {0}.";

        public const string NationalityBlankMessage = "Nationality cannot be blank.";
        public const string SubstitutionBlankMessage = "Substitution cannot be blank.";
        /// <summary>
        /// Paired with the blank check above it. Neither takes an argument, so the substitution
        /// itself is not named.
        /// </summary>
        public const string SubstitutionIsAlreadyPresent = "Substitution is already present.";
        public const string PayscaleRankEmptyMessage = "Payscale rank cannot be blank.";
        public const string SubstitutionSaveMessage = "Substitution saved successfully.";
        public const string PleaseSelectAtLeastRankNat = "Please select atleast one from rank and nationality.";
        public const string PleaseSelectAtLeastNat = "Please select atleast one from nationality.";


        /// <summary>
        /// Maker and model each have their own blank text, so both can be reported separately.
        /// </summary>
        public const string MakerRequiredMessage = "Maker cannot be blank.";
        public const string ModelRequiredMessage = "Model cannot be blank.";

        public const string MakerModelMapSuccessMessage = "Maker Model mapped successfully.";
        public const string MakerModelMapFailureMessage = "Failed to Map Maker Model.";
        // HR Assist
        public const string ExpenseNeedsCorrection = "You have submitted an expense claim that requires a correction, please login to your Crew Connect App.";
        /// <summary>
        /// This entry and the two around it speak to the claimant in the second person and name no
        /// claim or amount, so they take no arguments.
        /// </summary>
        public const string ExpenseClaimRejected = "You have submitted an expense claim that has been rejected, please login to your Crew Connect App for further information.";
        public const string ExpenseClaimApproved = "You have submitted an expense claim that has been approved, please login to your Crew Connect App for further information.";
        public const string FailedToSendSMSMessage = "Failed to send SMS.";
        /// <summary>
        /// Promises a follow-up SMS. The failure text above is the only other SMS message.
        /// </summary>
        public const string SMSSentSuccessMessage = "Success! You will receive an SMS shortly with further details.";

        public const string DocumentDownloadSuccessMessage = "Document downloaded successfully.";
        public const string DocumentDownloadFailureMessage = "Failed to download document.";

        /// <summary>
        /// Reports grouping by crew as part of the success text. The next entry has no grouping
        /// note.
        /// </summary>
        public const string DocumentsDownloadedByGroups = "Documents downloaded successfully, Documents are grouped by crew.";
        public const string DocumentsWillBeDownloadedShortly = "Documents will be downloaded shortly!";
    }
}
