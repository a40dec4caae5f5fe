/*
 * Holds the user-facing text of the sales-invoicing model: validation errors, success and failure
 * notices, confirmation prompts, report titles and file-name patterns. It also has two small
 * methods that build due-date wording from a day count. Members are public constants, static
 * strings or static methods, read directly as Messages.Name with no instance state and no required
 * call order. Many strings contain composite-format placeholders such as {0}, so whoever shows
 * them must supply one argument per index, for example through string.Format. A const value is
 * copied into each assembly that reads it at compile time, so editing a const here reaches callers
 * in other assemblies only after they are rebuilt.
 */
using System;

namespace EvraTo.Framework.SalesInvoicing.Model
{
    /// <summary>
    /// Every member is static, so code reads them through the type name. The class is not declared
    /// static, so the compiler still supplies a public parameterless constructor, but an instance
    /// would hold no data.
    /// </summary>
    public class Messages
    {
        /// <summary>
        /// Field-level validation texts start here. Each one names a single absent or invalid input
        /// and has no placeholder, so it can be shown exactly as stored. The class itself compares
        /// no values; it only supplies the wording.
        /// </summary>
        public const string MissingAccountCodeMessage = "Account Code is missing.";
        public const string MissingCurrencyMessage = "Currency is Missing.";
        public const string MissingDescriptionMessage = "Description is missing.";
        public const string MissingMasterIdMessage = "Master Id is missing.";
        /// <summary>
        /// Quantity has two texts: this one for an absent value, and the next one for a value that
        /// is present but not above zero. Showing the right one means telling "no value" apart from
        /// "value of 0 or below" before choosing.
        /// </summary>
        public const string MissingQuantityMessage = "Quantity is Missing.";
        public const string InvalidQuantityMessage = "Quantity should be greater than 0.";
        public const string MissingRateMessage = "Rate is Missing.";
        /// <summary>
        /// Rate has three separate wordings: zero specifically, absent, and not greater than zero.
        /// Because they are independent constants, rewording one leaves the other two unchanged.
        /// </summary>
        public const string RateCannotBeZeroMessage = "Rate cannot be 0.";
        public const string MissingMultipliedByMessage = "Multiplied By is Missing.";
        public const string InvalidRateMessage = "Rate should be greater than 0.";
        public const string MissingUOMMessage = "Unit of Measure is Missing.";
        /// <summary>
        /// The basic service line item texts use "item(s)", so one constant covers both a single
        /// line and several lines without needing a count argument.
        /// </summary>
        public const string BasicServiceLineItemSavedSuccessMessage = "Basic service line item saved successfully.";
        public const string BasicServiceLineItemDeletedSuccessMessage = "Basic service line item(s) deleted successfully.";
        public const string BasicServiceLineItemDeleteFailureMessage = "Could not delete basic service line item(s).";
        public const string BasicServiceLineItemEditFailureMessage = "Could not edit basic service line item(s).";
        public const string BasicServiceLineItemCopyFailureMessage = "Could not copy basic service line item(s).";
        /// <summary>
        /// Attachment texts mix "attachment" and "document" for the same kind of object. Each
        /// string stands alone, so a search for one word will not find every related message.
        /// </summary>
        public const string DocumentDeleteConfirmationMessage = "Are you sure you want to delete this attachment?";
        public const string DocumentSaveSuccessMessage = "Attachment saved successfully.";
        public const string DocumentDeleteSuccessMessage = "Document deleted successfully.";
        public const string DocumentSaveFailureMessage = "Could not save document.";
        /// <summary>
        /// Each of these three file texts takes exactly one argument, the file name, at index {0}.
        /// For example, string.Format(FileIsLargeMultipleMessage, "a.pdf") gives "File a.pdf is
        /// greater than 10 MB!". Calling string.Format with no argument throws FormatException, and
        /// extra arguments are ignored.
        /// </summary>
        public const string FileNotCorrectMultipleMessage = "File {0} is not a acceptable type!";
        public const string FileIs0SizeMultipleMessage = "File {0} is a 0 byte file!";
        /// <summary>
        /// The 10 MB figure is literal text inside the string. CumulativeDocSizeValidation further
        /// down instead takes its size as {0}, so only that one follows a changed limit without
        /// editing the string.
        /// </summary>
        public const string FileIsLargeMultipleMessage = "File {0} is greater than 10 MB!";
        public const string DateMissingMessage = "Date is missing.";
        public const string StatusMissingMessage = "Status is missing.";
        public const string DateTypeMissingMessage = "Date type is missing.";
        public const string ScheduleTypeMissingMessage = "Schedule type is missing.";
        public const string ScheduleDayMissingMessage = "Schedule day is missing.";
        public const string ScheduleWeekDayMissingMessage = "Schedule week day is missing.";
        public const string ScheduleNameMissingMessage = "Schedule name is missing.";
        public const string ScheduleDateMissingMessage = "Schedule date of month is missing.";
        /// <summary>
        /// The day-of-month limit appears only in this sentence; the class enforces nothing. A day
        /// of 28 or lower exists in every month, which is the reasoning the text gives the user.
        /// </summary>
        public const string ScheduleDateInvalidMessage = "Please choose any date of the month which is less than 29 as otherwise there would be some months which would not generate an invoice.";
        /// <summary>
        /// {0} receives the invoice id and is shown inside single quotes. With id 1234 the result
        /// is: Invoice saved successfully with Invoice Id '1234'.
        /// </summary>
        public const string InvoiceSaveSuccessfullMeassage = "Invoice saved successfully with Invoice Id '{0}'.";
        public const string InvoiceSaveFailMeassage = "Invoice saving failed.";
        public const string ScheduleSavedSuccessfullyMessage = "Schedule saved successfully";
        public const string ScheduleDeleteSuccessfullyMessage = "Schedule deleted successfully";
        public const string MandatoryMissingMessage = "Enter all mandatory fields.";
        public const string InvalidCustomerMessage = "Customer is missing.";
        public const string InvalidMasterNameMessage = "Master name is missing.";
        public const string InvalidClientMessage = "Client is missing.";
        /// <summary>
        /// Its value is identical to its own name rather than a sentence, so it reads as a key
        /// string, not as text meant for display.
        /// </summary>
        public const string SelectedInvoiceCurrency = "SelectedInvoiceCurrency";
        /// <summary>
        /// The multiplier and credit-note rate texts reject zero as well as negatives, while the
        /// discount text just below allows zero and rejects only values under zero.
        /// </summary>
        public const string InvalidMultiplyByMessage = "Multiply By cannot be less than or equal to 0.";
        public const string InvalidRateCreditNoteMessage = "Rate cannot be less than or equal to 0.";
        public const string InvalidDiscountMessage = "Discount cannot be less than 0.";
        /// <summary>
        /// These two prompts describe a one-year search window where moving one bound shifts the
        /// other. Each ends in a question, so it fits a yes/no confirmation rather than a plain
        /// notice.
        /// </summary>
        public const string FromDateAlertMessage = "Invoices can be searched within range of one year. Changing 'From date' will affect 'To date'. Are you sure you want to continue?";
        public const string ToDateAlertMessage = "Invoices can be searched within range of one year. Changing 'To date' will affect 'From date'. Are you sure you want to continue?";
        public const string FromDateLessThanToDateMessage = "From date should be less than to date.";
        public const string ToDateLessThanFromDateMessage = "To date should be greater than from date.";
        public const string ClearExistingData = "Clear existing data?";
        /// <summary>
        /// The \n escape is turned into a single newline character at compile time. The prompt
        /// therefore shows the warning and the closing question on separate lines.
        /// </summary>
        public const string ClearInvoiceLinesStepData = "Invoice lines step contains line(s), changing/selecting the master invoice will clear this line(s).\nAre you sure you want to clear existing line(s)?";
        public const string RemoveConfirmMessage = "Are you sure you want to remove selected item?";
        public const string DeleteConfirmMessage = "Are you sure you want to delete selected item?";
        /// <summary>
        /// This verbatim literal spans three source lines, so the stored string contains the source
        /// file's own line breaks (CR LF or LF, whichever the file uses). Any indentation added to
        /// the continuation lines would also become part of the text, which is why they start at
        /// the left margin.
        /// </summary>
        public const string UnEditabeleMessage = @"This schedule is a system schedule.
As such, you are not allowed to modify it.
You can however create new schedule.";

        /// <summary>
        /// {0} takes the currency code and shows it inside single quotes. The text itself begins
        /// with a space character, which stays in the formatted result.
        /// </summary>
        public const string BankNotFoundMessage = " Bank does not exist for currency '{0}'.";

        /// <summary>
        /// {0} is the number of invoices scheduled. For example,
        /// string.Format(ScheduleCreatedSuccessfully, 3) gives "3 invoice(s) scheduled
        /// successfully."
        /// </summary>
        public const string ScheduleCreatedSuccessfully = "{0} invoice(s) scheduled successfully.";

        public const string ScheduleCreationFailed = "Schedule(s) could not be created";

        /// <summary>
        /// Scheduling has three outcome texts: the request was accepted, the request itself failed,
        /// and the next one for a request that failed while being sent for processing. They are
        /// kept apart so each failure point can report its own wording.
        /// </summary>
        public const string ScheduleRequestCreatedSuccessfully = "Invoice scheduling request submitted successfully.";
        public const string ScheduleRequestCreationFailed = "Invoice scheduling request submition failed.";

        public const string InvoiceScheduleRequestFailedSentForProcessing = "Invoice scheduling request submission failed to sent for processing.";

        public const string ScheduleMissingMessage = "Schedule is missing.";

        public const string FirstInvoiceDateMissingMessage = "First invoice date is missing.";

        public const string OccurranceMissingMessage = "Occurrence is missing.";

        /// <summary>
        /// The bounds 1 and 50 exist only in this sentence; nothing in the class compares a value
        /// against them.
        /// </summary>
        public const string OccurranceGreaterThenMessage = "Occurrence should be greater than 1 and less then 50";

        public const string SupplierBankMissing = "Bank is missing.";

        public const string AuxSavedSuccessfullyMessage = "Aux saved successfully.";

        public const string AuxiliaryCopyConfirmationMessage = "Are you sure you want to copy invoice with auxiliary value(s)?";

        public const string CannotViewDocumentFileDoesNotExist = "Cannot view document. File does not exist.";

        public const string RequestedForApprovalMessage = "Invoice(s) requested for approval successfully.";
        public const string ApprovedMessage = "Invoice(s) approved successfully.";

        public const string DisapprovedMessage = "Invoice rejected successfully.";

        public const string MemoSaveSuccess = "Memo created successfully.";

        /// <summary>
        /// Each of the two counters here takes one value at {0}. With 2, the first reads "2
        /// invoice(s) failed while request for approval." The disapprove failure text after them
        /// has no placeholder.
        /// </summary>
        public const string FailedInvoicesRequestedForApprovalMessage = "{0} invoice(s) failed while request for approval.";
        public const string FailedInvoicesApprove = "{0} invoice(s) are not approve.";
        public const string FailedInvoicesDisapprove = "Invoice reject failed.";

        public const string DeleteInvoiceConfirmMessage = "Are you sure you want to delete selected invoice(s)?";

        public const string InvoiceDateUpdatedSuccessMessage = "Invoice(s) date updated successfully.";
        public const string InvoiceDateNotUpdatedMessage = "Invoice(s) date not updated.";

        /// <summary>
        /// {0} is how many invoices had their date changed. This lets a partial outcome be reported
        /// apart from the all-succeeded and none-updated texts just above.
        /// </summary>
        public const string SomeInvoiceDateUpdateMessage = "Invoice date updated for {0} invoice(s).";

        public const string TemplateIdMissing = "Invoice template is missing.";

        public const string InvoiceDateMissingMessage = "Invoice date is missing.";

        public const string InvalidInvoiceLines = "Mandatory details are missing.";

        public const string NoDetailsFound = "No details found.";

        public const string ViewAsCertifiedCopyConfirmMessage = "View as certified copy?";

        /// <summary>
        /// The \n escape places the confirmation question on its own line beneath the description
        /// of what will be deleted.
        /// </summary>
        public const string DeleteGroupInvoiceConfirmationMessage = "Some of selected invoice(s) are part of group. This action will delete any un-issued invoices which are part of the group. \nAre you sure you want to do this?";

        public const string DeleteInvoiceSuccessfully = "Invoice(s) deleted successfully.";

        public const string InvoiceDeleteFailedMessage = "Invoice(s) not deleted.";

        /// <summary>
        /// MultiPartInvoiceMessage below holds the same two opening lines without the question, and
        /// PoNumberChangeWarningMessage further down is almost the same text again. All three are
        /// separate verbatim constants, so editing one leaves the others as they are.
        /// </summary>
        public const string MultiPartInvoiceEditMessage = @"Selected invoice is part of group.
Changes made will break the group & delete all non-issued invoices in the group.
Are you sure you want to make changes?";

        public const string MultiPartInvoiceMessage = @"Selected invoice is part of group.
Changes made will break the group & delete all non-issued invoices in the group.";

        public const string RecipientWithOutEmail = "Selected recipient does not contain email address.";

        public const string ScheduleInvoiceDataMissingMessage = "Enter all mandatory fields for schedule invoice(s).";

        public const string OccurrenceAndCountAreDifferent = "Occurrence number & invoice count are different.";

        /// <summary>
        /// AmountExceededLimitMessage further down carries the same words followed by a period. The
        /// two are independent constants that happen to share wording.
        /// </summary>
        public const string AmountGreaterThanLimit = "Maximum invoice line amount exceed";
        public const string TotalHeaderAmountGreaterThanLimit = "Maximum total invoice header amount exceed";

        public const string MemoNotMailedMessage = "The memo has been recorded but not sent by mail.";

        public const string PONumberInvalidMessage = "'Vessel PO No.' cleared since not found for customer accounting company.";

        public const string EnableCreateAPSuccessfullMessage = "AP enabled successfully.";
        /// <summary>
        /// {0} is the count of invoices for which enabling AP failed; the success text just above
        /// has no placeholder.
        /// </summary>
        public const string FailedEnableCreateAPMessage = "AP enable failed for {0} invoice(s).";

        public const string EnableCreateAPFailureMessage = "AP can be enabled for invoice(s) having 'Create AP Inovices' disabled only.";
        public const string SelectCustomerMessage = "Please select atleast one customer.";
        /// <summary>
        /// The text contains two spaces after the first sentence. They are part of the constant and
        /// appear wherever it is shown.
        /// </summary>
        public const string CannotPrintInvoiceReport = "No bank account information could be found for the issuing company.  This invoice should not be printed until the matter is corrected.";

        public const string CannotModifyWhenPOAvailable = "Cannot modify 'Currency' & 'Create A/P Invoice' when 'Vessel PO No.' is available.";

        public const string InvoiceReverseAlreadyMessage = "Reverse credit note already created for this invoice.";
        public const string OpenInvoiceForEditMessage = "Do you want to open reverse credit note for edit ?";

        public const string RestrictCreditNoteForReverseMessage = "Credit note can not be reversed.";
        public const string CannotEditReversedCreditMessage = "Cannot edit reversed credit note.";
        public const string ReasonIsMissingMessage = "Reason is missing.";
        public const string CategoryIsMissingMessage = "Category is missing.";

        /// <summary>
        /// {0} receives the id of the credit note produced by the reversal, shown inside single
        /// quotes.
        /// </summary>
        public const string ReversedSuccessfullyMessage = "Invoice reversed successfully with Credit Invoice Id '{0}'.";

        /// <summary>
        /// Because of the @ prefix, any backslash later added to this text would stay a literal
        /// backslash instead of starting an escape sequence. The current text has neither
        /// backslashes nor line breaks, so the prefix changes nothing yet.
        /// </summary>
        public const string ConfirmForCurrencyChangeOnPOChange = @"'Vessel PO No.' currency differs from invoice header currency. Are you sure you want to continue?";

        public const string CurrencyShouldBeSame = "Invoice detail line currency should be same as header currency for single & base currency account type";

        public const string CustomerCannotBeSameMessage = "Customer and Supplier cannot be same.";
        public const string ClientAndCustomerCannotBeSameMessage = "Customer and Client cannot be same.";
        public const string SelectValidCustomerMessage = "For indirect invoice customer must always be internal group company and AP enabled.";
        public const string SelectAPValidCustomerMessage = "For indirect invoice customer must always be AP enabled.";


        public const string IncompleteAuxiliaryMessage = "Auxiliary details are incomplete. Are you sure you want to save?";
        public const string IncompleteAuxCreateMasterInvMessage = "Auxiliary details are incomplete. Do you want to proceed?";

        public const string AuxiliaryRefreshedMessage = "Auxiliaries are refreshed since invoice detail lines are updated.";

        public const string InvoiceUpdatedSuccessfullyMessage = "Invoice updated successfully.";

        public const string ZeroAmountCannotIssued = "Zero amount invoice cannot be issued.";

        public const string ReverseInvAmountGreaterThanOutstandingMessage = "Credit note amount cannot be greater than outstanding amount";

        /// <summary>
        /// This is a verbatim literal with one embedded source line break, so the confirmation
        /// question displays on a second line.
        /// </summary>
        public const string CreditNoteWillBeReverseAsFullCreditMessage = @"Credit note amount is same as original invoice amount so this credit note will be marked as full credit.
Are you sure you want to continue?";

        /// <summary>
        /// The literal begins on the line after the = sign, so the spaces before @ sit outside the
        /// string. The second line starts with one space, and that space is kept in the text right
        /// after the stored line break.
        /// </summary>
        public const string DeleteMultiPartInvoiceOnReverseMessage =
            @"Selected invoice is part of group.
 Do you want to break the group & delete all non-issued invoices in the group?";

        public const string AmountExceededLimitMessage = "Maximum invoice line amount exceed.";

        public const string DiscountPercentageExceededLimitMessage = "Discount percentage cannot be greater than 100.";

        public const string GroupedAndNonGroupedCustomer = "Grouping will not happen for AP disabled customers in selected customers list.";

        /// <summary>
        /// Taken together, the four aged-day texts cover every whole number of days without
        /// overlap: under 30, 30 to 60, 61 to 90, and over 90. For example, 60 days falls in the
        /// second range and 61 in the third. Choosing which text applies to a given count is left
        /// to the caller.
        /// </summary>
        public const string LeastAgedDaysMessage = "Aged days < 30 days.";
        public const string AgedDaysNormalRangeMessage = "Aged days is in range 30 - 60 days.";
        public const string AgedDaysWarningRangeMessage = "Aged days is in range 61 - 90 days.";
        public const string AgedDaysCriticalRangeMessage = "Aged days > 90 days.";

        /// <summary>
        /// EmailAddressInvalidMessage further down holds exactly the same text. Changing one
        /// constant does not change the other.
        /// </summary>
        public const string InvalidEmail = "Entered email address is invalid.";

        public const string MessageRequired = "Message is mandatory.";
        public const string TitleRequired = "Title is mandatory.";
        public const string RecipientRequired = "Recipient is mandatory.";
        public const string CategoryRequired = "Category is mandatory.";
        public const string UserRequired = "User is mandatory.";
        public const string InvoiceLinesRequired = "Please add at least one invoice line.";

        /// <summary>
        /// Batch issue texts follow the same three-way split as the scheduling request texts:
        /// accepted, failed, and failed while being sent for processing.
        /// </summary>
        public const string IssueSalesInvoiceBatchRequestSuccessful = "Sales invoice issue request successfully sent for processing.";

        public const string IssueSalesInvoiceBatchRequestFailed = "Sales invoice issue request failed.";

        public const string SalesInvoiceRequestFailedSentForProcessing = "Sales invoice issue request failed to sent for processing.";

        public const string InProgressSalesInvoiceIssueBatch = "Cannot navigate In-Progress sales invoice issue batch.";

        /// <summary>
        /// The limit of 20 appears only in the wording; the class does not count selected invoices.
        /// </summary>
        public const string Limit20ForMemoCreationMessage = "Maximum 20 invoices can be selected for creating memo.";
        public const string StartDateMissingMessage = "Start date is missing.";
        public const string EndDateMissingMessage = "End date is missing.";
        public const string SaveRateScheduleSuccessful = "Rate schedule saved sucessfully.";
        public const string DeleteRateSchedule = "Are you sure want to delete the selected rate schedule?";
        public const string DeleteRateScheduleSuccessfull = "Rate schedule deleted successfully.";
        public const string DeleteRateScheduleUnSuccessfull = "Rate schedule not deleted successfully.";
        public const string ScheduleRateDetailSavedSuccessfully = "Rate schedule detail saved successfully.";

        public const string ReceivableAccountMissingMessage = "Receivable account is missing.";
        public const string PayableAccountMissingMessage = "Payable account is missing.";
        public const string RateDetailTypeMissingMessage = "Rate detail type is missing.";
        public const string RateDetailCurMissingMessage = "Currency is missing.";
        public const string RecoveryAccountMissingMessage = "Recovery account is missing.";
        public const string LineItemRateMultiplierMessage = "Item multiplier is missing.";
        public const string InvalidLineItemRateMultiplierMessage = "Item multiplier should be greater than 0.";
        public const string LineItemRateMessage = "Item rate is missing.";
        public const string InvalidLineRateMessage = "Line rate should be greater than 0.";

        public const string RateSheduleAppliedSuccessfully = "Companies added successfully.";
        public const string SelectAnyClient = "Please select any client.";

        public const string SelectAnySupplier = "Please select supplier.";

        public const string SelectAnyCustomer = "Please select customer.";

        public const string DeleteIndirectInvoiceDetails = "Are you sure you want to delete the selected applicable company?";
        public const string DeleteRateDetail = "Are you sure you want to delete the selected rate detail?";
        public const string DeleteIndirectInvoiceRateSuccessfull = "Applicable company deleted successfully.";
        public const string DeleteIndirectInvoiceRateUnSuccessfull = "Applicable company not deleted successfully.";
        public const string DeleteRateScheduleDetailSuccessfull = "Rate schedule detail deleted successfully.";
        public const string DeleteRateScheduleDetailUnsuccessfull = "Rate schedule detail deleted unsuccessfully.";
        public const string SelectAnySupplierAndClient = "Please select any supplier and atleaset one client.";
        public const string DirectInvoiceRelationSave = "Rate schedule will be saved as Direct Invoice.Would you like to continue?";
        /// <summary>
        /// The client and customer limits of 50 are fixed inside the text, like the memo limit
        /// above.
        /// </summary>
        public const string ClientsLimit = "Cannot select be more than 50 clients.";
        public const string CustomersLimit = "Cannot select more than 50 customers.";
        public const string ListCompanyCopy = "Are you sure you want to copy the list of companies using this schedule onto the new schedule?";
        public const string ListCompanyWarning = "Because you copied the list of companies, you should either deactivate the old schedule or should change the Begin and End dates of the new schedule, so that there are no conflicts between the two.";
        public const string RateScheduleAppliedUnsuccessfully = "Companies already added.";
        public const string SupplierCustomerMatching = "Supplier and customer cannot be same.";
        public const string SuccessfulSalesTemplate = "Sales template saved successfully.";
        public const string FailedSalesTemplate = "Could not save sales template.";
        /// <summary>
        /// These seven verbatim prompts share one opening for a selection that mixes invoices and
        /// credit notes, and differ in the action they name. None contains escapes or line breaks,
        /// so the @ prefix does not change their content.
        /// </summary>
        public const string DeleteCreditInvSecurityMessage = @"The selected items include both invoices and credit notes. You do not have the permission of deleting both. Do you want to delete only what you have permission for?";
        public const string RequestForApprovalCreditInvSecurityMessage = @"The selected items include both invoices and credit notes. You do not have the permission of requesting for approval for both the types. Do you want to request for what you have permission for?";
        public const string ApproveCreditInvSecurityMessage = @"The selected items include both invoices and credit notes. You do not have the permission of approving both. Do you want to approve only what you have permission for?";
        public const string IssueCreditInvSecurityMessage = @"The selected items include both invoices and credit notes. You do not have the permission of issuing both. Do you want to issue only what you have permission for?";
        public const string AttachToEmailCreditInvSecurityMessage = @"The selected items include both invoices and credit notes. You do not have the permission of attaching to email for both. Do you want to attach only what you have permission for?";
        public const string EditDateCreditInvSecurityMessage = @"The selected items include both invoices and credit notes. You do not have the permission of editing date for both. Do you want to attach only what you have permission for?";
        public const string EnableAPCreditInvSecurityMessage = @"The selected items include both invoices and credit notes. You do not have the permission of enabling AP for both. Do you want to attach only what you have permission for?";
        /// <summary>
        /// This pattern needs six arguments, {0} through {5}. For example,
        /// string.Format(SalesInvoiceFileName, "a", "b", "c", "d", "e", "f") gives
        /// "SalesInvoice(s)_a_(b)_c d-e-f". Passing fewer than six arguments throws
        /// FormatException. VesselSalesInvoiceFileName on the next line uses the same layout with a
        /// different prefix.
        /// </summary>
        public const string SalesInvoiceFileName = "SalesInvoice(s)_{0}_({1})_{2} {3}-{4}-{5}";
        public const string VesselSalesInvoiceFileName = "VesselSalesInvoice(s)_{0}_({1})_{2} {3}-{4}-{5}";
        public const string DataExportedSuccessfullyMessage = "Data exported successfully.";

        public const string ReportGenerationFailedErrorMessage = "Could not generate report.";
        public const string InvalidInvoiceRoutingMessage = "Invoice Routing is missing.";
        /// <summary>
        /// {0} and {1} are filled in order. With "A" and "B" the result is "The Masters and Owners
        /// A of B."
        /// </summary>
        public const string AddressPreambleString = "The Masters and Owners {0} of {1}.";
        public const string VesselBasicServiceItemSaveFailed = "Failed to save basic service line item.";
        public const string LogoSelectionMessage = "Select a picture.";
        /// <summary>
        /// The logo rules here (50 KB maximum, size above zero, file name of at most 30 characters
        /// including extension) appear only as text.
        /// </summary>
        public const string MaximumLogoSizeMessage = "Maximum logo size allowed is 50 KB.";
        public const string ZeroLogoSizeMessage = "Logo file size has to be greater than zero byte.";
        public const string MaximumLogoFileNameMessage = "Maximum logo file name length (with file extension) allowed is 30.";
        /// <summary>
        /// {0} is placed between "File cannot be opened." and a final period. A detail string that
        /// already ends in a period will therefore show two periods in a row.
        /// </summary>
        public const string CannotOpenFile = "File cannot be opened. {0}.";
        public const string InvalidFileMessage = "Invalid file selected.";
        public const string LogoNameIsMissing = "Logo name is missing.";
        public const string RemoveLogoConfirmationMessage = "Are you sure you want to continue?";
        public const string VesselSalesInvoiceTemplateSavedSuccessfully = "Vessel sales invoice template saved successfully.";
        public const string FailedToSaveTemplate = "Failed to save template.";
        public const string FailedUploadingLogoMessage = "Failed to upload logo.";
        public const string AreYouSureYouWantToCancelTheCurrentOperation = "Are you sure you want to cancel the current operation?";
        /// <summary>
        /// This text fixes the size at 10 Mb. CumulativeDocSizeValidation further down carries the
        /// same sentence with the figure as {0}, so that one can follow a configured value.
        /// </summary>
        public const string CumulativeDocsSizeValidation = "Cannot attach documents whose cumulative size more than 10 Mb.";
        public const string TemplateDoesNotExists = "Print template does not exists for selected Invoice.";
        /// <summary>
        /// {0} in this text and in the failure text on the next line is the company id, shown after
        /// the word "coy".
        /// </summary>
        public const string VesselSalesReportGeneratedSuccessfully = "Vessel sales invoice report generated successfully for coy {0}.";
        public const string VesselSalesInvoiceReportGenerationFailed = "Failed to generate vessel sales invoice report for coy {0}.";
        public const string VesselSaleInvoiceZipDownloadRequestSentSuccessfully = "Vessel Sales Invoice Zip downlaod request sent successfully.";
        public const string VesselSaleInvoiceZipDownloadRequestFailed = "Vessel Sales Invoice Zip downlaod request failed.";
        public const string DocumentDownloadStartMessage = "Documents download have been queued for processing.";
        public const string DocumentDownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.";

        public const string VesselSaleInvoiceAttachToEmailRequestSentSuccessfully = "Vessel Sales Invoice Attach to Email request sent successfully.";
        public const string VesselSaleInvoiceAttachToEmailRequestFailed = "Vessel Sales Invoice Attach to Email request failed.";
        public const string EntitySaleInvoiceAttachToEmailRequestSentSuccessfully = "Entity Sales Invoice Attach to Email request sent successfully.";
        public const string EntitySaleInvoiceAttachToEmailRequestFailed = "Entity Sales Invoice Attach to Email request failed.";

        public const string EmailAddressInvalidMessage = "Entered email address is invalid.";
        public const string CreditNotePositiveAmount = "Total invoice amount cannot be positive for Credit Note.";
        public const string SalesInvoiceNegativeAmount = "Total invoice amount cannot be negative for Sales Invoice.";

        public const string TotalZeroInvoiceAmount = "Total invoice amount cannot be zero.";
        public const string TaxRegimeIsMissing = "Tax Regime is missing.";
        /// <summary>
        /// The apostrophe in these two texts is the typographic character U+2019, not the ASCII
        /// apostrophe. An exact string comparison against a version typed with ' will not match.
        /// </summary>
        public const string SendersEmailAddressNotFound = "Sender’s email address not found.";
        public const string SendersEmailAddressInvalid = "Sender’s email address is invalid.";
        public const string CustomersCannotBeDifferent = "Customers cannot be different while Issuing Invoice!";
        public const string DocumentSavedSuccessfully = "Success! The document has been added.";

        public const string ApproveInvoiceConfirmMessage = "Are you sure you want to approve selected invoice(s) and/or credit note(s)?";
        /// <summary>
        /// {0} receives the customer name or names and shows them inside single quotes. The string
        /// itself does not join a list, so any separator has to be in the argument.
        /// </summary>
        public const string ApproveInvoiceWarningConfirmMessage = "For customer(s) '{0}', the credit limit has been exceeded.Are you sure you want to continue?";
        public const string InvalidApprovalRoutingMessage = "Approval Routing is missing.";
        /// <summary>
        /// This verbatim text spans three source lines, and its line breaks follow the source
        /// file's line endings.
        /// </summary>
        public const string PoNumberChangeWarningMessage = @"Selected invoice is part of group.
Changes made will break the group & delete all non-issued invoices in the group.
Are you sure you want to make changes ?";

        /// <summary>
        /// This text is meant for a first invoice date before today. Producing it requires
        /// comparing the date against the current date elsewhere, since this class holds no logic.
        /// </summary>
        public const string InvalidFirstInvoiceDateMessage = "The date you have chosen is earlier than today.";
        public const string DuplicateScheduleDateMessage = "Duplicate schedule dates entered.";

        public const string MissingTaxCodeByMessage = "Tax code is missing.";

        public const string RequestForApprovalInvoiceConfirmMessage = "Are you sure you want to send the selected invoice(s) for approval?";
        public const string RequestForApprovalCreditNoteConfirmMessage = "Are you sure you want to send the selected credit note(s) for approval?";

        public const string IssueInvoiceConfirmMessage = "Are you sure you want to issue selected invoice(s) and/or credit note(s)?";

        /// <summary>
        /// These are the two-month counterparts of the one-year search prompts above. Again, moving
        /// one bound is described as shifting the other.
        /// </summary>
        public const string FromDate2MonthsBatchAlertMessage = "Batch requests can be searched within range of 2 months. Changing 'From date' will affect 'To date'. Are you sure you want to continue?";
        public const string ToDate2MonthsBatchAlertMessage = "Batch requests can be searched within range of 2 months. Changing 'To date' will affect 'From date'. Are you sure you want to continue?";

        public const string SelectGroupCompany = "Please select Group Company.";

        public const string PreviewSuccess = "Document previewed successfully.";

        public const string DocumentUpdateFailedMessage = "Document update failed.";
        public const string DocumentUpdateConfirmMessage = "Are you sure you want to save this?";

        public const string SalesInvoiceRegenerateDocRequestSuccessful = "Sales invoice regenerate document request successfully sent for processing.";

        public const string SalesInvoiceRegenerateDocRequestFailed = "Sales invoice regenerate document request failed.";

        public const string FromDateMissing = "From date is missing.";
        public const string ToDateMissing = "To date is missing.";

        public const string LogoUpload = "Logo uploaded successfully.";
        public const string InvalidConsumeFromMessage = "Consume from is missing.";
        public const string InvoiceSavedSuccessfulMessage = "Auto Config Invoice saved successfully.";
        public const string NationalityMissingMessage = "Nationality is missing.";
        public const string ServiceTypeMissingMessage = "Service Type is missing.";
        public const string CalculationTypeMissingMessage = "Calculation Type is missing.";
        public const string LineItemMissingMessage = "Line Item is missing.";
        public const string DescriptionMissingMessage = "Line Description is missing.";
        public const string TaxCodeSavedSuccessfully = "Tax Code saved successfully.";
        public const string SelectNoOfDays = "Select one of the two options to calculate No. of Days.";

        /// <summary>
        /// The two file-name patterns each take five arguments, {0} to {4}. The header patterns
        /// below take two and three; the line header adds the customer at {2} on a new line via \n.
        /// </summary>
        public const string HOBBIllingDetailFileName = "HOB Billing Detail report(s)_{0}_{1}_{2} {3}-{4}";
        public const string HOBBIllingLinesFileName = "HOB Billing Lines report(s)_{0}_{1}_{2} {3}-{4}";

        public const string HOBBIllingDetailHeaderName = "HOB Billing Detail report_{0} - {1}";
        public const string HOBBIllingLineHeaderName = "HOB Billing Line report_{0} - {1}\nCustomer: {2}";
        public const string RankMissingMessage = "Rank is missing.";
        public const string CategoryMissingMessage = "Category is missing.";
        public const string SelectCalBy = "Select one of the two options for Calculation By.";
        public const string ClearSelectedScheduleDateConfirmationMessage = "Are you sure you want to clear selected Item?";
        public const string InProgressGenerateSalesInvoiceBatch = "Cannot navigate In-Progress generate sales invoice batch.";
        public const string HobInvBatchProcessInitaitedSuccessfully = "Hob Invoice Creation Batch Process Initaited Successfully.";
        public const string HobInvBatchProcessCannotBeInitaited = "Hob Invoice Creation Batch Process Cannot Be Initaited.";
        public const string HOBReportNotAllSelected = "Select all HOB lines of the respective report to generate invoice.";
        public const string HobLinesWithMultipleGroupMessage = "HOB lines must be in a same group.";
        public const string HOBReportMorethanOneSelected = "More than one report lines selected.";
        public const string ScheduleDateCheckMessage = "Selected items have schedule date assigned.";
        public const string AutoInvoiceUpdatedSuccessfullyMessage = "Auto config invoice updated successfully.";
        public const string IAutonvoiceSaveFailMeassage = "Failed to save Auto config invoice.";
        public const string BlankAdhocDesc = "Adhoc Description cannot be blank.";
        public const string SubjectMissing = "Subject is missing.";
        public const string MessageMissing = "Message is missing.";
        public const string DeferredIncomeAccountCodeValidation = "Deferred income account code cannot be used with other account codes. Please modify lines.";
        public const string DeleteAutoConfigConfirmMessage = "Are you sure you want to delete selected Auto Config (HOB/R&R)?";
        public const string MultipleCustomerWarningForAttachToEmail = "Cannot attach to email for different customers.";
        public const string LegalEntityDetailsSavedSuccessfully = "Legal entity details added successfully.";
        public const string LegalEntityDetailsUpdatedSuccessfully = "Legal entity details updated successfully.";
        public const string BlankLegalCompany = "Legal Entity Company cannot be blank.";
        public const string BlankCustomerCompany = "Customer Company cannot be blank.";
        /// <summary>
        /// {0} and {1} are filled in order. The \n escape starts a new line before the status, and
        /// the doubled spaces around each dash are part of the text.
        /// </summary>
        public const string SalesInvoiceStatus = "SALES INVOICES  -  {0} \n Status  -  {1}";
        public const string LegalEntityDeleteSuccess = "Legal Entity deleted successfully.";
        public const string LegalEntityDeleteFailure = "Unable to delete Legal Entity.";
        public const string DuplicateCustomerFailure = "Selected Customer Company is already mapped.";
        /// <summary>
        /// Example: string.Format(CumulativeDocSizeValidation, 10) gives "Cannot attach documents
        /// whose cumulative size more than 10 Mb."
        /// </summary>
        public const string CumulativeDocSizeValidation = "Cannot attach documents whose cumulative size more than {0} Mb.";
        public const string DuplicateLegalCompany = "Legal Entity already exists for this accounting company.";
        public const string EntityNameIsMissing = "Entity name is missing.";
        /// <summary>
        /// The \r\n pair gives a Windows-style line break after the comma, regardless of the line
        /// endings used by the source file.
        /// </summary>
        public const string CanNotImportFileBecauseItIsBeingUsedByAnotherProcess = "Can not import file, \r\nbecause it is being used by another process.";
        public const string ReversedFailureMessage = "Invoice reversed failed.";
        public const string InvoiceDateLessThanSalesLedgerCutoffdate = "Invoice date is not in open period.";
        public const string VesselSalesAddNewTemplate = "Template Saved Sucussfully.";
        public const string VesselSalesFailureMsg = "Failed to Save Template.";
        public const string AlreadyCustomerSelected = "Some customers are already selected.";
        public const string CustomerDeleteSuccess = "Customer deleted successfully.";
        public const string CustomerDeleteFailure = "Unable to delete Customer.";
        public const string CustomerSaveSuccess = "Customer updated successfully.";
        public const string CustomerSaveFailure = "Unable to add Customer.";
        /// <summary>
        /// Two arguments fill the quotation identifier. For example, with "Q" and "7" the text
        /// reads "New quotation Q - 7 is created successfully."
        /// </summary>
        public const string CreateQuotationSuccessMessage = "New quotation {0} - {1} is created successfully.";
        public const string GroupSaveSuccess = "Account Group added successfully.";
        public const string GroupSaveFailure = "Unable to add Account Group.";
        public const string AccountAlreadyAddedMessage = "Account already added.";
        public const string CustomerAlreadyAddedMessage = "Customer already added.";
        public const string DuplicateCustomerAlreadyAddedMessage = "The same customer has been added more than once. Please remove the duplicate entry.";
        public const string GroupNameBlankMessage = "Group Name cannot be blank.";
        public const string CustomerBlankMessage = "Customer cannot be blank.";
        public const string InvDescBlankMessage = "Invoice Description cannot be blank.";
        public const string GroupDeleteSuccess = "Group deleted successfully.";
        public const string GroupDeleteFailure = "Unable to delete Group.";
        /// <summary>
        /// The same-group text has no placeholder, while the different-group text below names the
        /// account at {0} and the group at {1}, each in single quotes.
        /// </summary>
        public const string DuplicateAccountSameGroupMessage = "This account mapping already exists in the same group with same auxiliary details and currency.";
        public const string DuplicateAccountDifferentGroupMessage = "Account '{0}' is already mapped in group '{1}' with the same auxiliary details and currency.";
        public const string NoAccountFailureMessage = "Add atleast one account to create a Group.";

        public const string ConfirmSalesQuoteSubmitForApproval = "Do you want to submit this Sales Quote for approval?";
        public const string ConfirmSalesQuoteApproval = "Are you sure you want to approve this Sales Quote?";
        /// <summary>
        /// The apostrophe in "you’ve" is U+2019. The spaces after the semicolon lie outside the
        /// literal and do not affect the value.
        /// </summary>
        public const string ConfirmSalesQuoteRejection = "Do you want to reject this Sales Quote? Please ensure you’ve reviewed all details before proceeding.";    
        public const string ConfirmSalesQuoteClosure = "Are you sure you want to close this Sales Quote?";
        public const string ConfirmSalesQuoteMarkAsSent = "Have you sent this Sales Quote to the customer?";
        public const string StatusUpdatesSuccess = "Sales order status updated successfully.";
        public const string ProductAlreadyExists = "Product already exists!";
        public const string SparePartAddedSuccessfully = "Spare part added successfully.";
        public const string SparePartAddingFailed = "Adding spare part failed.";
        public const string ProductAddedSuccessfully = "Product added successfully.";
        public const string ProductAddingFailed = "Adding product failed.";
        public const string EditQuotationSuccessMessage = "Quotation details updated successfully.";
        public const string OrderNotesSaveSuccess = "Order notes saved successfully.";
        public const string OrderNotesSaveFailure = "Could not save order notes.";

        public const string EntitySalesQuoteEmailRequestSentSuccessfully = "Entity Sales Quote Email request sent successfully.";
        public const string EntitySalesOrderAckEmailRequestSentSuccessfully = "Entity Sales Order Acknowledgment Email request sent successfully.";
        public const string EntitySalesQuoteAndOrderEmailRequestFailed = "Entity Sales Quote Email request failed.";
        
        /// <summary>
        /// This text serves the submit-for-approval path of a sales quote. It refers to order
        /// lines, not invoice lines, unlike InvoiceLinesRequired above.
        /// </summary>
        public const string NoOrderLineMessage = "Please attach at least one order line to be able to submit quote for approval.";

        /// <summary>
        /// The text is built from the day count, choosing "day." only when the count is exactly 1.
        /// Examples: 1 gives "Overdue by 1 day.", 5 gives "Overdue by 5 days.", and 0 gives
        /// "Overdue by 0 days.". The count is printed as given, without checking its sign.
        /// </summary>
        public static string AlreadyOverDueMessage(int count) => "Overdue by " + count.ToString() + (count == 1 ? " day." : " days.");

        /// <summary>
        /// A count of zero returns "Due today" with no period. Otherwise the method prints the
        /// negated count, so days still to go are expected as negative numbers: -3 gives "Due in 3
        /// days." and -1 gives "Due in 1 day.". The singular form is chosen when the count is 1 or
        /// -1.
        /// </summary>
        public static string InOverDueRangeMessage(int count) => count == 0
            ? "Due today"
            : "Due in " + (-count).ToString() + (count == 1 || count == -1 ? " day." : " days.");

        /// <summary>
        /// The constants that follow are mostly short labels or titles rather than sentences.
        /// SalesQuote is plural ("Sales Quotes"), while the labels near it are singular.
        /// </summary>
        public const string IncludeOrderNotesConfirmation = "Include Order Notes?";
        public const string SalesOrder = "Sales Order";
        public const string SalesInvoice= "Sales Invoice";

        public const string StatusUpdatesFailure = "Sales order status update failed.";
        public const string PurchaseOrder = "Purchase Order";
        public const string AmendSalesQuoteMsg = "Amend the Sales Quote and return to Draft stage? Approval will be required for amended quotes.";
        public const string SalesQuote = "Sales Quotes";

        public const string InvalidSelectedReceivedLine = "Please enter valid details for selected order line.";
        public const string OrderLinesAreMandatory = "Select at least one order line.";
        /// <summary>
        /// Cancel and unlink are confirmation questions, so the caller must read the user's answer
        /// before acting on them.
        /// </summary>
        public const string CancelOrderMsg = "Do you want to cancel the order ?";
        public const string UnLinkPurchaseOrderMsg = "Are you sure you want to unlink the selected PO?";
        public const string InvoiceComparator = "Purchase Comparator";
        public const string InvoiceHeader="Purchase Invoice";
        public const string NonPoInvoice = "Non PO Invoice";
        public const string CustCompanyBlankMessage = "Copy To customer cannot be blank.";
        public const string CopyCustomerSuccessMsg = "Customer copied successfully.";
        /// <summary>
        /// {0} is the group name, shown in single quotes. For example, with "North" the text reads
        /// Group 'North' already exists. Group name must be unique.
        /// </summary>
        public const string UniqueGroupNameFailureMsg = "Group '{0}' already exists. Group name must be unique.";
        /// <summary>
        /// The \n escape splits the cause onto one line and the consequence onto the next.
        /// </summary>
        public const string ReverseInvValidationNegativeAmt = "The invoice contains detail lines with negative amount. \nInvoice cannot be fully reversed!";

        public const string PeriodDescBlankMessage = "Period Description cannot be blank.";
        public const string PeriodDescDeleteSuccess = "Period Description deleted successfully.";
        public const string PeriodDescDeleteFailure = "Unable to delete Period Description.";
        public const string PeriodDescAddedSuccess = "Period Description added successfully.";
        public const string PeriodDescAddedFailure = "Unable to add Period Description.";
        /// <summary>
        /// The placeholders appear out of numeric order: {2} is the document kind and comes first
        /// in the text, then {0} the order number and {1} the company id. For example,
        /// string.Format(SalesQuotePrintSuccess, "42", "7", "quote") gives "The sales quote report
        /// for OrderNo: 42,CoyId: 7 has been downloaded successfully."
        /// </summary>
        public const string SalesQuotePrintSuccess = "The sales {2} report for OrderNo: {0},CoyId: {1} has been downloaded successfully.";
        public const string SalesQuotePrintFailed = "The sales {2} report for OrderNo: {0},CoyId: {1} has failed.";

        /// <summary>
        /// From here on the members are static fields, not const. Their values are read at run time
        /// rather than copied into calling assemblies. They cannot be used where C# requires a
        /// constant expression, such as attribute arguments or switch case labels, and any code
        /// with access can assign them.
        /// </summary>
        public static string DeleteBasicLineMessage = "Are you sure you want to delete selected basic line item(s)?";
        public static string DataExportedSuccessfully = "Data exported successfully";
        public static string TaxCodeFailed = "Tax Code save failed.";
        public static string SelectAtleastOneTaxCode = "Select at least one Tax Code.";
        public static string ManageDescOrderSuccessfully = "Manage description order successfully";
        public static string ManageDescOrderFailed = "Manage description order failed";
        public static string SortOrderCannotBeDuplicated = "Sort order cannot be duplicated";
        public static string SortOrderCannotBeZeroOrLessThanZero = "Sort order cannot be zero or less than zero.";
        /// <summary>
        /// {0} takes the list of invalid logos and is appended straight after the text with no
        /// separator. Any leading space or line break has to come from the argument itself.
        /// </summary>
        public static string InvalidLogoMessage = "Please select a new logo. Below logo(s) are invalid {0}";
        public static string AuxCodeSavedSuccessfully = "Aux code saved successfully";
        public static string AuxCodeFailed = "Aux code failed to save";
        /// <summary>
        /// The schedule-date texts cover saving, clearing and their failures. The first one states
        /// that a scheduled date may not be earlier than today, and equal to today is allowed.
        /// </summary>
        public static string ScheduledDateShouldNotLessThanTodatdate = "Scheduled date should be greater than or equal to today's date.";
        public static string ScheduleDateSavedSuccessfully = "Schedule date saved successfully.";
        public static string ScheduleDateFailed = "Failed to save schedule date.";
        public static string ScheduleDateClearedSuccessfully = "Schedule date cleared successfully.";
        public static string ScheduleDateClearFailed = "Failed to clear schedule date.";
    }
}
