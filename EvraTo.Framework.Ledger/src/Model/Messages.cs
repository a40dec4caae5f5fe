/*
 * Collects the ledger module's user-facing text in one static class: prompts, confirmations,
 * validation errors, status notices and export file-name templates, plus three methods that build
 * wording from counts. The class can't be instantiated, and the three methods depend only on their
 * int arguments. Members are compile-time constants except for a middle block of static string
 * fields. Many strings hold composite-format placeholders such as {0} and {1}, which string.Format
 * fills by index. A caller must pass arguments up to the highest index or string.Format throws
 * FormatException, and a template shown unformatted displays its braces.
 */
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Ledger.Model
{
    /// <summary>
    /// Class containing messages of ledger module.
    /// </summary>
    public static class Messages
    {
        /// <summary>
        /// Message for auxiliary missing for a particular account code in a transaction line.
        /// </summary>
        public const string AuxiliaryTypeMissing = "Auxiliary Type is Missing";
        /// <summary>
        /// Members declared const are inlined into every caller at compile time, so after changing
        /// any const text here, assemblies that reference it must be rebuilt before they show the
        /// new value.
        /// </summary>
        public const string CopyTransaction = "Copy";
        public const string RemoveAlertMessage = "Are you sure you want to remove selected item?";
        public const string TemporaryDraftVoucher = "T";
        public const string PrintingCompleteSuccessMessage = "Printing Completed Successfully.";
        public const string InvalidLedgerFileFormat = "Voucher creation has failed due to invalid file format.";
        /// <summary>
        /// Each {0} in this voucher group is a composite-format placeholder;
        /// string.Format(VoucherNumberSavedAsDraftSuccessfully, "GJ-12") gives "Voucher Number
        /// GJ-12 saved as draft successfully.".
        /// </summary>
        public const string VoucherNumberSavedAsDraftSuccessfully = "Voucher Number {0} saved as draft successfully.";
        public const string VoucherNumberSavedAsAwaitingApprovalSuccessfully = "Voucher Number {0} awaiting for Approval.";
        public const string VoucherNumberApprovedSuccessfully = "Voucher Number {0} approved successfully.";
        public const string VoucherNumberRejectedSuccessfully = "Voucher Number {0} rejected successfully.";
        public const string VoucherNumberSavedSuccessfully = "Voucher Number {0} saved successfully.";
        public const string SelectVesselFromCompanyMessage = "Select vessel/s from NRS Company.";
        public const string InvalidTotalAmountMessage = "Total Amount should be equal to the Original Amount.";
        /// <summary>
        /// This and the next message express one rule, start on or before end, from each side; a
        /// change to the rule should change both texts.
        /// </summary>
        public const string InvalidStartDateMessage = "Start Date should be less than or equal to End Date.";
        public const string InvalidEndDateMessage = "End Date should be greater than or equal to Start Date.";
        public const string SplitDateInSameMonthAsOrginalTransactionMessage = "Start Date should be in the same month as original transaction date.";
        public const string InvalidAccountCodeRange = "To Account Code should be greater than From Account Code.";
        public const string DocumentDeleteConfirmationMessage = "Are you sure you want to delete this attachment?";
        public const string DocumentDeleteSuccessMessage = "Document deleted successfully.";
        public const string DocumentDeleteFailureMessage = "Could not delete document.";
        public const string CannotViewDocumentFileDoesNotExistMessage = "Cannot view document. File does not exist.";
        public const string DocumentViewFailure = "Could not view document.";
        public const string VesselsHavingDiffrentChartsMessage = "Selected vessels have different Chart ID’s therefore report cannot be exported. Please modify selected vessels membership to ensure they share the same chart of accounts.";
        /// <summary>
        /// Adjacent literals joined with + still form one compile-time constant, and the join adds
        /// no characters of its own between them.
        /// </summary>
        public const string VesselsHavingDiffrentFinancialStartDateMessage = "Selected vessels have different Financial year start date, therefore report cannot be exported." +
           "Please modify selected vessels membership to ensure they share the same financial year start.";
        public const string VesselNameIsMissing = "Vessel name is missing.";
        public const string RecipientWithOutEmail = "Selected recipient does not contain email address.";
        public const string TransactionDateBeforeMessage = "Transaction date cannot be before management start or ledger cut-off date.";
        public const string TransactionDateBeforeFinStartMessage = "Transaction date is not in current financial year.";
        /// <summary>
        /// The "\n" splits the prompt over two lines wherever the display honours line feeds.
        /// </summary>
        public const string PerformSaveOrCancelActionMessage = "Please click save or cancel" + "\n" + "before attaching/viewing document.";
        public const string SelectSingleTransactionMessage = "Select single transaction to attach document.";
        public const string DragFilesMessage = "Drag files here to add documents.";
        public const string CannotAttachMultipleDocumentsMessage = "Cannot attach multiple documents.";
        public const string RemoveDocOnAccountRemovalMessage = "A document has been attached for this account. Do you want to continue by removing the document alongwith the account?";
        public const string TransactionDetailsSuccessMessage = "Transaction details saved successfully.";
        public const string RemoveConfirmMessage = "Are you sure you want to remove selected item(s)?";
        public const string NoDetailsFound = "No details found.";
        /// <summary>
        /// These four texts describe adjoining bands of aged days: under 30, 30 to 60, 61 to 90 and
        /// over 90. The bounds exist only as text here, so any change to the banding needs these
        /// strings edited to match.
        /// </summary>
        public const string LeastAgedDaysMessage = "Aged days < 30 days.";
        public const string AgedDaysNormalRangeMessage = "Aged days is in range 30 - 60 days.";
        public const string AgedDaysWarningRangeMessage = "Aged days is in range 61 - 90 days.";
        public const string AgedDaysCriticalRangeMessage = "Aged days > 90 days.";
        public const string BackgroundProcessRunningMessage = "Wait while background process is running.";
        /// <summary>
        /// The recharge and recovery prompts each put a line feed before a second sentence that
        /// starts with a space. They stay single constants because every part is a literal.
        /// </summary>
        public const string DeleteRechargeDetails = "Since this is a recharge line, adding credit and debit account in same line will delete recharge details." + "\n" +
                                           " Are you sure you want to continue?";
        public const string DeleteRecoveryDetails = "Since this line contains a recovery, adding credit and debit account in same line will delete recovery details." + "\n" +
                                                    " Are you sure you want to continue?";
        public const string RetainedEarningAccountDoesNotExists = "The Retained-Earnings account has not been specified for the accounting company.";
        public const string InvoiceAccountMissing = "Account is missing.";
        public const string RecoveryTextMissing = "Text is missing.";
        public const string RecoveryTypeMissing = "Recovery type is missing.";
        public const string CompanyMissing = "Company is missing.";
        public const string SameRecoveryCompanyMissing = "Recovery company cannot be same as customer company.";
        public const string RecoveryAmountMissing = "Amount is missing.";
        public const string ReasonForRejectionIsMissing = "Reason for rejection is missing";
        public const string ReasonForReverseIsMissing = "Reason for reverse is missing";
        public const string PostingDateIsMissing = "Posting date is missing";

        /// <summary>
        /// Each ledger file-name template takes five arguments filled in order by index;
        /// string.Format(AccountBalanceFileName, "A", "B", 1, 2, 3) yields "AccountBalance_A_B
        /// 1-2-3". Passing fewer than five arguments makes string.Format throw FormatException.
        /// </summary>
        public const string AccountBalanceFileName = "AccountBalance_{0}_{1} {2}-{3}-{4}";
        public const string VoucherFileName = "Voucher_{0}_{1} {2}-{3}-{4}";
        public const string TransactionFileName = "Transaction_{0}_{1} {2}-{3}-{4}";
        /// <summary>
        /// This template keeps "(s)" in the produced name, so the result contains parentheses as
        /// well as the underscore, space and hyphen separators.
        /// </summary>
        public const string GeneralLedgerTransactionFileName = "GeneralLedgerTransaction(s)_{0}_{1} {2}-{3}-{4}";
        public const string SalesLedgerFileName = "SalesLedger_{0}_{1} {2}-{3}-{4}";
        public const string SalesLedgerInvoiceCustomerDetailsFileName = "SalesLedgerInvoiceCustomerDetails_{0}_{1} {2}-{3}-{4}";
        public const string PurchaseLedgerFileName = "PurchaseLedger_{0}_{1} {2}-{3}-{4}";
        public const string GroupedPurchaseLedgerFileName = "GroupedPurchaseLedger_{0}_{1} {2}-{3}-{4}";
        public const string PurchaseLedgerInvoiceSupplierDetailsFileName = "PurchaseLedgerInvoiceSupplierDetails_{0}_{1} {2}-{3}-{4}";
        public const string AgentLedgerFileName = "AgentLedger_{0}_{1} {2}-{3}-{4}";
        public const string PurchaseLedgerInvoiceComparatorFileName = "PurchaseLedger_InvoiceComparator_{0}_{1} {2}-{3}-{4}";

        public const string ReportGenerationFailedErrorMessage = "Could not generate report.";
        /// <summary>
        /// Chooses one of four texts from the two counts: both positive, only vouchers, only lines,
        /// or neither. The middle branches test the other count for exactly zero, so a negative
        /// count matches none of the first three and falls through to the last. For example, (2, 3)
        /// returns "2 voucher level and 3 transaction level document(s) attached.", (1, 0) returns
        /// "1 voucher level document(s) attached.", (0, 4) returns "4 transaction level document(s)
        /// attached." and (-1, 4) returns "No documents attached.".
        /// </summary>
        public static string DocumentsAttachedOnSaveMessage(int voucherDocumentCount, int lineDocumentCount)
        {
            if (voucherDocumentCount > 0 && lineDocumentCount > 0)
            {
                return (voucherDocumentCount.ToString() + " voucher level and " + lineDocumentCount.ToString() + " transaction level document(s) attached.");
            }
            else if (voucherDocumentCount > 0 && lineDocumentCount == 0)
            {
                return (voucherDocumentCount.ToString() + " voucher level document(s) attached.");
            }
            else if (voucherDocumentCount == 0 && lineDocumentCount > 0)
            {
                return (lineDocumentCount.ToString() + " transaction level document(s) attached.");
            }
            else
            {
                // This literal has the same wording as the NoDocumentsAttached field further down,
                // but the two are separate, so editing one leaves the other unchanged.
                return "No documents attached.";
            }
        }


        /// <summary>
        /// The 500 and 1800 figures in this group are literal text, not references to any limit
        /// value, so they must be edited by hand if the line limits change.
        /// </summary>
        public const string SaveVoucherAsDraftMessage = "Please save the voucher as draft first as lines are above 500.";

        public const string RemoveDocsFor500PlusLinesVoucherMessage = "As there are more than 500 lines in the voucher, please remove the attached document, save voucher as a draft then attach supporting document to the draft voucher.";

        public const string VoucherLinesGreaterThan1800LimitMessage = "Voucher can not have more than 1800 lines.";

        public const string ReverseVoucherLinesExceeds500LinesMessage = "As the voucher lines are more than 500 can not add new documents. Undo the voucher then attach supporting document to the new voucher.";

        public const string ReportGeneratedSuccessfullyMessage = "Report generated successfully.";
        public const string DataExportedSuccessfullyMessage = "Data exported successfully.";

        /// <summary>
        /// Uses the singular "day" only when count is exactly 1; every other value, including 0 and
        /// negatives, takes "days". So 1 gives "Overdue by 1 day.", 4 gives "Overdue by 4 days."
        /// and 0 gives "Overdue by 0 days.".
        /// </summary>
        public static string AlreadyOverDueMessage(int count)
        {
            if (count == 1)
            {
                return ("Overdue by " + count.ToString() + " day.");
            }
            else
            {
                return ("Overdue by " + count.ToString() + " days.");
            }
        }

        /// <summary>
        /// Prints the negation of count, so a value counting down to the due date is passed as
        /// negative. For example, -5 yields "Due in 5 days.", -1 yields "Due in 1 day." and 0
        /// yields "Due today" with no full stop. The singular test accepts both 1 and -1.
        /// </summary>
        public static string InOverDueRangeMessage(int count)
        {
            if (count == 1 || count == -1)
            {
                return ("Due in " + (-count).ToString() + " day.");
            }
            else if (count == 0)
            {
                return ("Due today");
            }
            else
            {
                return ("Due in " + (-count).ToString() + " days.");
            }
        }

        /// <summary>
        /// From here the members are static string fields rather than constants. They are read at
        /// run time, so callers pick up a change without being rebuilt. They cannot appear in
        /// attribute arguments, switch case labels or anywhere else a constant is required.
        /// </summary>
        public static string UpdateLedgerNotesSuccessMessage = "Notes saved successfully.";
        public static string CompanyLoadingFailedMessage = "Failed to load details.";
        public static string NonZeroAmountMessage = "Original Amount should be greater then Zero.";
        public static string VoucherNotPresentMessage = "Voucher number does not exist.";
        public static string SameVoucherLinkedMessage = "Voucher number is same as current voucher.";
        public static string TransactionCompletedMessage = "Transaction Line Updated Successfully.";
        public static string DeleteMessageMessage = "Are you sure you want to delete?";
        public static string ExcelUpdatedMessage = "Excel have been updated successfully.";
        public static string ExcelSelectMessage = "Select Excel File.";
        /// <summary>
        /// The figure 50 is only text and isn't tied to any length check in this class.
        /// </summary>
        public static string MaximumLimitExceededMessage = "Maximum length for this text field is 50.";
        public static string InvalidAmountMessage = "Total Amount should not be greater than Original Amount.";
        public static string InvalidDateMessage = "Enter Correct Date.";
        public static string BlankDateMessage = "Date is missing.";
        public static string AlternativeRatesNotFilledMessage = "Fill all the Alternative Rates.";
        public static string RevertAlternativeMessage = "Are you sure you want to revert Alternative Rates?";
        public static string CanNotApplyAlternativeRatesMessage = "Alternative Rate can not be applied (Amount currency and functional currency are same).";
        public static string CanNotRevertAlternativeRateMessage = "Alternative Rate can not be reverted.";
        public static string AmountGreaterThanZeroMessage = "Original amount and Functional amount should be greater than zero.";
        public static string FucntionalAmountGreaterThanZeroMessage = "Functional amount should be greater than zero.";
        public static string SplitAmountGreaterThanZeroMessage = "Split amount should be greater than zero.";
        /// <summary>
        /// Takes two placeholders, {0} after "Debit:" and {1} after "Credit:";
        /// string.Format(CurrencyShouldBeSameMessage, "USD", "EUR") ends with "Debit: USD, Credit:
        /// EUR.".
        /// </summary>
        public static string CurrencyShouldBeSameMessage = "When debit and credit account are of single-currency type, the currency required for each account must be the same. Debit: {0}, Credit: {1}.";
        public static string AccountCodeNotInPermitableCurrencyMessage = "Selected Account code does not permit transactions in currency {0}.";
        /// <summary>
        /// {0} sits right after "threshold days"; formatting with 7 gives "...greater than
        /// threshold days 7 from Ledger Cut-off day.".
        /// </summary>
        public static string TransactionDateUpLimitMessage = "The transaction date is greater than threshold days {0} from Ledger Cut-off day.";
        public static string EndOfMonthDateMessage = "Transaction date has to be end of the month.";
        /// <summary>
        /// The 2MB, 1 B and pdf limits stated in these three texts are fixed wording and aren't
        /// derived from any setting in this class.
        /// </summary>
        public static string MaxDocumentSizeAllowedMessage = "Maximum Document Size allowed is 2MB.";
        public static string MinDocumentSizeAllowedMessage = "Minimum Document Size allowed is 1 B.";
        public static string NotSupportedDocumentTypeMessage = "Supported Document Type is pdf.";
        public static string TransactionClosedMessage = "Transactions closed successfully.";
        public static string TransactionOpenedMessage = "Transactions Opened Successfully.";
        public static string TransactionFailedMessage = "Failed to update Transaction State.";
        public static string UpdateConfirmationForOneTransactionMessage = "Only one transaction has been selected.\nAre you sure you want to continue with Update?";
        public static string DrAndCrSameSelectionMessage = "Debit and Credit Account Number should be different.";
        /// <summary>
        /// The 18-month window in these three texts is fixed wording, so changing the period means
        /// editing each of them.
        /// </summary>
        public static string TransactionDate18MonthsMessage = "Transaction date should be within 18 months from today.";
        public static string MaximumFromDate18MonthsMessage = "From Date should be less than 18 months from today.";
        public static string MaximumToDate18MonthsMessage = "End Date should be less than 18 months from today.";
        public static string DebitAndCreditBalanceNotMatchingMessage = "Debit / Credit balance not matching.";
        public static string BalanceByDateNotMatchingMessage = "Functional balance by date should be zero.";
        public static string AlternativeRateGreaterThanZeroMessage = "Alternative Rate should be greater than 0.";
        public static string LedgerCutOffDateMessage = "Transaction Date should be greater than the Ledger Cut-off Date.";
        public static string TransactionNotInOpenPeriodMessage = "Transaction date is not in open period";
        public static string PayRunNumberNullMessage = "Requested Voucher can not be opened because Pay Run Number is not available for selected transaction.";
        public static string NoDocumentsAttached = "No documents attached.";
        public static string EntryToBePostedToGLTransactionMessage = "Entry will be posted to general ledger transaction.";
        public static string EntryToBeSavedAsDraftMessage = "Entry will be saved with awaiting approval status for posting later.";
        public static string EntryToBeSavedAsRejectedMessage = "Voucher will be saved with rejected status for posting later.";
        /// <summary>
        /// The {0} placeholder is followed by a line feed, so the question about a correcting entry
        /// appears on its own line.
        /// </summary>
        public static string ReversingEntryCreatedMessage = "Undo voucher process completed. Voucher Number - {0} created. \n Do you want to create a correcting entry?";
        public static string UndoVoucherFailedMessage = "Undo voucher process failed";
        public static string EntityReversingEntryStartMessage = "Reverse voucher process started.";
        public static string EntityReversingEntryCreatedMessage = "Reverse voucher process completed. Voucher Number - {0} created.";
        public static string CopyDocInitiatedMessage = "Copy documents to new voucher initiated.";
        public static string CopyDocCanNotInitiatedMessage = "Copy documents to new voucher can not initiated.";
        public static string SaveVoucherChangesMessage = "Please save the changes made in voucher.";
        public static string PostingDateGreaterThanMonthEndDateMessage = "Posting date cannot be greater than current month end date.";
        public static string CreatorAndApproverSameMessage = "Since you have created this journal it cannot be approved.";
        public static string NoChangesMadeMessage = "No changes made to Voucher.";
        public static string AddAtLeastOneTransactionLineMessage = "Please add at least one transaction line.";
        public static string FixedAssetCannotUndoMessage = "Undo operation cannot be performed as transaction lines contain Fixed Asset Account.";
        /// <summary>
        /// The '\n' char between the two sentences places the question on a second line.
        /// </summary>
        public static string SplitParameterChangeConfirmationMessage = "Changing Split Parameter will refresh the Split Entries." + '\n' + "Do you want to continue?";
        public static string MandatoryMissingMessage = "Enter all mandatory fields.";
        public static string TextIsMandatoryMessage = "Text is mandatory.";
        public static string CurrencyIsMandatoryMessage = "Currency is mandatory.";
        public static string ImproperSplitDetails = "Split records should have both Debit and Credit account details.";
        public static string CannotEditSplitMessage = "Cannot edit split since some of the transactions are before cut-off date.";
        public static string CannotDeleteEntriesMessage = "Cannot delete transactions since some of the transaction dates are before cut-off date.";
        public static string ImproperAccountDetails = "Transaction should have Debit or Credit account details.";
        public static string ImproperTransactionDetails = "Mandatory transaction details (or auxiliary) are missing.";
        /// <summary>
        /// {0} and {1} appear after the line feed as the two ends of "Open period : {0} - {1}".
        /// </summary>
        public static string TransactionDateValidationMessage = "General Ledger Cut-off date is updated and some of the transaction date are not in open period." + '\n' + "Open period : {0} - {1}";
        /// <summary>
        /// {0} is wrapped in single quotes in the displayed text, and a '\n' puts the refresh
        /// notice on the next line.
        /// </summary>
        public static string TransactionDateValidationForApprovedMessage = "General Ledger Cut-off date is updated to '{0}'."+ '\n' + "Voucher will to be refresh to make new changes.";
        public static string ImproperAuxiliaryDetails = "Auxiliary details are missing.";
        public static string CanNotApplyRate = "Cannot apply the rate.";
        /// <summary>
        /// Placeholder order is fixed: {0} goes before "rate" and {1} after "for", so ("EUR",
        /// "GBP") reads "No valid historical EUR rate was found for GBP.".
        /// </summary>
        public static string NoValidHistoricalDateFoundForCurrencyMessage = "No valid historical {0} rate was found for {1}.";
        public static string InvalidAccountCurrencySelectedMessage = "Selected account currency {0} is inactive.";
        public static string ManagementStartDateGreaterThanToday = "The selected accounting company is not yet in management.";
        public static string InvoicePaidMessage = "Paid";
        public static string UnAllowedAccountSelected = "Can not select ZP (Un-assigned) account.";
        /// <summary>
        /// {0} is shown in parentheses, so formatting with 5 gives "...threshold days (5) from
        /// Ledger Cut-off date.".
        /// </summary>
        public static string ActionAllowanceLimitMessage = "Cannot perform actions as current date is greater than threshold days ({0}) from Ledger Cut-off date.";

        /// <summary>
        /// Members are constants again from here. {0} comes first, so
        /// string.Format(RechargeMissingInChartHeader, "X") reads "X recharge missing in chart
        /// header".
        /// </summary>
        public const string RechargeMissingInChartHeader = "{0} recharge missing in chart header";
        public const string VoucherCreationFailedMessage = "Voucher creation failed.";
        /// <summary>
        /// Uses a "\r\n" pair, whereas the other multi-line texts in this class break with "\n"
        /// alone.
        /// </summary>
        public const string CanNotImportFileBecauseItIsBeingUsedByAnotherProcess = "Can not import file, \r\nbecause it is being used by another process.";
        public const string NoLinesInExcelMessage = "Selected Excel file does not contain lines to import";
        public const string VoucherCreationStartedMessage = "Voucher creation started.";
        public const string VoucherCreationRequestFailedSentForProcessing = "Voucher creation request failed to sent for processing.";
        /// <summary>
        /// The delete texts in this group take one value at {0}, which sits right after the word
        /// "voucher".
        /// </summary>
        public const string VoucherDeletedSuccessfully = "Voucher {0} deleted successfully.";
        public const string VoucherDeleteFailed = "Failed to delete voucher {0}.";
        public const string VoucherDocumentsDeleteFailed = "Failed to delete voucher {0} documents.";
        public const string ConfirmDeleteVoucher = "Are you sure you want to delete selected voucher?";
        public const string VoucherSaveCannotBeInitiated = "Voucher save cannot be initiated.";
        public const string BudgetYearAccrossMessage = "Budget figures cannot be displayed.";
        /// <summary>
        /// These two texts state different search windows, two and five years, as literal wording
        /// only.
        /// </summary>
        public const string ClosedPeriodValidationMessage = "Closed transactions can be searched within range of 2 years.";
        public const string ClosedPeriod5YearsValidationMessage = "Closed transactions can be searched within range of 5 years.";
        public const string DocumentDownloadStartMessage = "Documents download have been queued for processing.";
        public const string DocumentDownloadFinishSuccessMessage = "Documents downloaded successfully at selected location.";
        public const string RunningBalanceCannotBeCalculatedMessage = "Running Balance cannot be calculated.";
        public const string AllOfficesExportSuccess = "Purchase Ledger All offices export downloaded successfully.";
        public const string AgentAllOfficesExportSuccess = "Agent Ledger All offices export downloaded successfully.";
        public const string AsAtDateIsMissing = "As at date is missing";
        /// <summary>
        /// FromDateIsMissing and ToDateIsMissing have no trailing full stop, while FromDateMissing
        /// and ToDateMissing further down add one. The pairs are separate members, so changing one
        /// doesn't change the other.
        /// </summary>
        public const string FromDateIsMissing = "From date is missing";
        public const string ToDateIsMissing = "To date is missing";
        public const string FromDateLessThanToDateMessage = "From date should be less than to date.";
        public const string ToDateLessThanFromDateMessage = "To date should be greater than from date.";
        public const string InvoiceStatusIsMissing = "Invoice Status is missing";
        public const string FillMandatoryFieldsMessage = "Please fill mandatory fields.";
        public const string InvalidInvoiceFromDate = "Invoice From date should be less than or equal to Invoice To date";
        public const string InvoiceTotalFromIsInvalid = "Invoice total from should be less than or equal to Invoice total to value.";
        public const string StatementGroupMissingMessage = "Statement group name is missing.";
        public const string DeleteConfirmMessage = "Are you sure you want to delete selected item?";
        public const string StatementGroupDeleteSuccessfullyMessage = "Statement group deleted successfully.";
        /// <summary>
        /// The mapping texts take two values, {0} and {1}, each wrapped in single quotes; the group
        /// delete-failure, add and update texts below take one value at {0}.
        /// </summary>
        public const string StatementGroupMappedSuccessfullyMessage = "Customer '{0}' mapped to statement group '{1}' successfully."; // Customer X Mapped to Statement Group Y successfully.
        public const string StatementGroupMappedFaildMessage = "Failed to map customer '{0}' to statement group '{1}'.";
        public const string StatementGroupAlreadyMappedMessage = "Customer '{0}' already mapped to selected statement group '{1}'."; // Customer X already mapped to selected statement group Y.
        public const string StatementGroupDeleteFailurMessage = "Failed to delete statament group '{0}'.";
        public const string StatementGroupAddedSuccessfullyMessage = "Statement group '{0}' added successfully.";
        public const string StatementGroupUpdatedSuccessfullyMessage = "Statement group updated to '{0}' successfully.";
        public const string BankAccMissingForBV = "Bank voucher must have atleast 1 bank account.";
        public const string AmountFromIsInvalid = "Amount from should be less than or equal to Amount to value.";

        public const string PLAccountBlankMessage = "PL account code cannot be blank.";
        public const string StartDateBlankMessage = "Start date cannot be blank.";
        public const string StartDateLessThanEndDate = "Start date should be less than end date.";
        public const string EndDateGreaterThanGeneralLedgerCutoffDate = "End date should be greater than general ledger cutoff date.";
        public const string EndDateBlankMessage = "End date cannot be blank.";
        public const string EndDateGreaterThanStartDate = "End date should be greater than start date.";
        public const string EndDateGreaterThanEqualToPostedDate = "End date should be greater than or equal to invoice posted date.";
        public const string PrepaymentVoucherGenerateSuccess = "Prepayment voucher generated successfully.";
        public const string PrepaymentAutoLinkDocSuccess = "Auto link document upload request for the generated voucher(s) has been initiated.";
        public const string PrepaymentAutoLinkDocFailure = "Failed to initiate auto link document upload request for the generated voucher(s).";
        public const string PrepaymentVoucherGenerateFailure = "Could not generate Prepayment voucher.";
        public const string PrepaymentParameterAreChangedViewAgain = "Prepayment parameter(s) are changed, please generate journal(s) again.";
        public const string VoucherReportSuccessMessage = "Report for voucher number {0} has been downloaded successfully.";
        public const string DateValidationConfirmation = "Start date is more than one year old. Do you want to continue?";

        public const string InvoicePromisedDateSaveSuccessMessage = "Promised Payment date for selected invoice(s) have been saved successfully.";
        public const string InvoicePromisedDateSaveFailureMessage = "Failed to save Promised Payment date for selected invoice(s).";
        public const string InvoicePromisedDateInvalidDateMessage = "Cannot perform save operation as data seems to be invalid.";
        public const string CannotAddPromisedPaymentDateMessage = "Cannot add Promised Payment date for Paid invoice(s).";

        /// <summary>
        /// {0} comes at the very end of the sentence, with no closing full stop after it.
        /// </summary>
        public const string SelectedItemsCountExceededDateMessage = "Cannot process the request as selected items count have exceeded. Please select items less than or equal to {0}";
        public const string RecoveryAccountCurrMismatchMessage = "Transaction line currency should match the recovery account currency if it's a single currency account or base currency account.";
        public const string FailedToUploadTheInvoiceDocument = "Failed to upload the invoice document.";
        public const string SucessfullyUploadedTheInvoiceDocument = "Successfully uploaded the invoice document.";

        public const string PrepaymentFRReport = "Prepayment Report export downloaded successfully.";    

        /// <summary>
        /// {0} and {1} each open their own line after a "\n", naming the account that must have a
        /// voyage code and the one that must not.
        /// </summary>
        public const string VoyageCodeRequirement = "When debit and credit accounts are used on the same line, the voyage code requirement must be the same for the each account \n account {0} - voyage code must be present \n account {1} - voyage code must not be present";
        public const string AccountRequiresVoyage = "Account code selected requires a voyage code.";
        public const string VoyageLineValidationRequirement = "The voyage code requirement must be the same for the both account codes.";
        public const string ClearExistingData = "Existing data will get cleared. Do you want to proceed?";
        //Entity journals
        public const string ModifyEntityAuxConfirmation = "Are you sure you want to save these auxiliaries for the transaction?";
        public const string EntityModifyAuxSuccess = "Auxiliaries updated successfully.";
        public const string EntityModifyAuxFailed = "Auxiliaries update failed for the transaction!";
        public const string VoucherReferanceNumberMissing = "Voucher referance number is missing.";
        public const string IVChartDoesNotMatch = "Chart does not match with child vessel.";
        public const string IVOwnerDoesNotMatch = "Owner does not match with child vessel.";
        public const string IVFuncCurrDoesNotMatch = "Functional currency does not match with child vessel.";
        public const string IVParentAndChildCoyDiff = "Parent And Child Coy id must be different.";


        /// <summary>
        /// {0} and {1} appear side by side after "amount" with a single space between them, so
        /// ("A", "B") reads "...off by amount A B.".
        /// </summary>
        public const string ImportJournalValidationMessage = "The voucher could not be imported as the functional balance is off by amount {0} {1}.";
        public const string Undefined = "Undefined";
        /// <summary>
        /// Follows the same five-argument pattern as the other ledger file-name templates above.
        /// </summary>
        public const string CrewLedgerFileName = "CrewLedger_{0}_{1} {2}-{3}-{4}";
     
        public const string ParenInterVesselMessage = "Parent Inter Vessel";
        public const string ChildInterVesselMessage = "Child Inter Vessel";
        public const string CopyGLHeaderRequestMessage = "Copy header document request has been queued for processing.";
        public const string VessAllOfficesExportSuccess = "Vessel Crew Ledger All offices export downloaded successfully.";
        /// <summary>
        /// The consolidated templates take four arguments, one fewer than the per-ledger ones;
        /// ConsTransactionFileName with ("A", 1, 2, 3) yields "Transaction_A 1-2-3". string.Format
        /// ignores any extra arguments.
        /// </summary>
        public const string ConsTransactionFileName = "Transaction_{0} {1}-{2}-{3}";
        public const string ConsGroupedPurchaseLedgerFileName = "GroupedPurchaseLedger_{0}_{1} {2}-{3}";

        
        #region Interco Ledger

        public const string InterCoAccountBlankMessage = "Inter company account code cannot be blank.";
        public const string InterCoSavedSuccessfully = "Inter company vouchers saved successfully.";
        public const string InterCoSaveConfirmationMessage = "Are you sure you want to Approve and Post?";

        /// <summary>
        /// Takes only two arguments: string.Format(InterCoVoucherExportFileName, "A", "B") yields
        /// "InterCompanyVoucher_A_B".
        /// </summary>
        public const string InterCoVoucherExportFileName = "InterCompanyVoucher_{0}_{1}";

        public const string BalancingIntercoAccountBlankMessage = "Balancing interco account code cannot be blank.";
        public const string MainCompanyIntercoAccountBlankMessage = "Main company interco account code cannot be blank.";
        /// <summary>
        /// Unlike the blank-code errors around it, this text ends in a yes/no question.
        /// </summary>
        public const string OwnerOfChildAndParentDiffernet = "Owner of the parent coy and child coy are different. Are you sure you want to continue?";
        public const string InterCoAccountCurrMismatchMessage = "Inter company account currency should match the Transaction line currency if it's a single currency account.";
        #endregion Interco Ledger
        /// <summary>
        /// AccrualAccountWarning refers to a single transaction and AccrualAccountUsed to one or
        /// more, so the two texts aren't interchangeable.
        /// </summary>
        public const string AccrualAccountWarning = "Accrual account has been selected for the transaction!";
        public const string AccrualAccountUsed = "Accrual account has been used in one or more transactions!";
        public const string FromDateMissing = "From date is missing.";
        public const string ToDateMissing = "To date is missing.";
        /// <summary>
        /// This check is worded in years, unlike the date-based from/to messages earlier in the
        /// class.
        /// </summary>
        public const string GreaterThanFromDate = "To Year Should be greater than or equal to From Year";
        public const string PLReportExportSuccess = "The Purchase Ledger report has been downloaded successfully.";
        public const string SLReportExportSuccess = "The Sales Ledger report has been downloaded successfully.";
        public const string CoyIdRequired = "Please select an accounting company.";
        /// <summary>
        /// The two Save-or-Cancel texts differ only in the attach or delete verb;
        /// PerformSaveOrCancelActionMessage near the top covers attaching and viewing, with a line
        /// break.
        /// </summary>
        public const string SaveOrCancelAddActionMessage = "Please click Save or Cancel before attaching a document.";
        public const string SaveOrCancelDeleteActionMessage = "Please click Save or Cancel before deleting a document.";
    }
}
