/*
 * Holds the fixed text for the invoicing screens as compile-time values: window and dialog titles,
 * grid headers, messenger tokens, settings keys, merged document file suffixes, export file name
 * patterns, and the validation, confirmation and result messages shown to users. Constant gathers
 * the titles, keys and tokens. The static Messages class gathers user-facing message text plus
 * three helper methods that pick wording from a count. Many values are composite format strings,
 * and string.Format must get at least as many arguments as the highest placeholder index plus one.
 * Nothing here keeps state; every value is either a const or a string built fresh on each call.
 */
namespace EvraTo.Framework.Invoicing
{
    /// <summary>
    /// A non-static class whose members are all const, so its values are reached through the type
    /// name and an instance adds nothing. C# copies const values into each calling assembly at
    /// compile time, so a changed value here reaches callers in other assemblies only after they
    /// are rebuilt.
    /// </summary>
    public class Constant
    {
        public const string OfficeTitle = "Glasgow";
        // Display Window Commheader
        public const string SeafarerSuspenseRecoveryExport = "Seafarer Recovery Suspense Journals Export";
        /// <summary>
        /// The text ends with a trailing space, unlike the export title above it, so anything
        /// concatenated after it already has that space in front.
        /// </summary>
        public const string SeafarerSuspenseRecovery = "Seafarer Recovery Suspense Journals ";
        public const string InvoiceDetail = "Invoice Details";
        public const string CloseButtonText = "Close";
        public const string CancelButtonText = "Cancel";
        /// <summary>
        /// A two-placeholder title. string.Format(EditNonPOInvoice, "A1", "B2") yields "Edit
        /// Invoice / Credit Note - A1 (B2)". Passing only one argument throws FormatException
        /// because {1} has no value.
        /// </summary>
        public const string EditNonPOInvoice = "Edit Invoice / Credit Note - {0} ({1})";
        /// <summary>
        /// Same two-slot layout as the invoice title above: the first argument goes before the
        /// parentheses and the second goes inside them.
        /// </summary>
        public const string EditCommitment = "Edit Commitment - {0} ({1})";
        public const string Commitment = "Commitment";
        public const string Sales = "Sales";
        /// <summary>
        /// Has no placeholders, unlike the invoice edit title. string.Format ignores extra
        /// arguments, so formatting this text leaves it unchanged.
        /// </summary>
        public const string EditNonPOCreditNote = "Edit Credit Note";
        /// <summary>
        /// Two placeholders in the same "- {0} ({1})" layout as the other edit titles, so callers
        /// can pass the same pair of values to each of them.
        /// </summary>
        public const string EditNonPOAccountCodeTitle = "Allocate Account Code - {0} ({1})";
        public const string GridNormalHeaderTitle = "Requested For Approval";
        public const string GridFailedHeaderTitle = "Failed Validation Details";
        /// <summary>
        /// Dispute and resolve titles share the "{0} ({1})" layout, so one argument pair formats
        /// both windows the same way.
        /// </summary>
        public const string DisputeInvoiceTitle = "Dispute Invoice - {0} ({1})";
        public const string ResolvedDisputeInvoiceTitle = "Resolve Dispute - {0} ({1})";
        public const string AwaitingApproval = "Awaiting Approval";
        /// <summary>
        /// A plain key string. Any code that matches on it compares the exact characters, so
        /// spelling and case must stay identical on the sending and receiving sides.
        /// </summary>
        public const string SelectVesselFromTreeMessenger = "SelectVesselFromTree";
        public const string RefreshListWithSelected = "Refresh Selected";
        public const string RefreshEntityListWithSelected = "Entity Refresh Selected";
        public const string SetRechargeParameters = "Set Recharge Parameters";
        public const string SetRecoveryParameters = "Set Recoveries Parameters";
        /// <summary>
        /// Upper-case token. Compared with == or string.Equals without options, "Edit" would not
        /// match it, because both comparisons are ordinal and case-sensitive.
        /// </summary>
        public const string ChartDetailMessengerToken = "EDIT";
        /// <summary>
        /// The same text appears as a label inside InvoiceUpdatedSuccessMessage and the commitment
        /// messages, but as separate literals, so changing this key does not change those labels.
        /// </summary>
        public const string AccountingCompanyId = "CoyId";
        public const string Invoice = "Invoice";
        public const string InvoiceHdr = "InvoiceHdr";
        /// <summary>
        /// Written with a lower-case "n", while EditNonPOCreditNote uses "Credit Note". An exact
        /// comparison treats the two spellings as different values.
        /// </summary>
        public const string CreditNote = "Credit note";
        public const string NonPOInvoice = "Non PO Invoice";
        public const string Advance = "Advance";
        public const string AgentInvoice = "Agent Invoice";
        public const string MultiVessel = "Multi vessel";
        public const string EntityNonPOInvoiceCount = "EntityNonPOInvoiceCount";
        public const string AllOffice = "All Office";
        /// <summary>
        /// Short upper-case department codes. An ordinal comparison matches only this exact text,
        /// so a department value in another case would not match.
        /// </summary>
        public const string AccountDepartmentKey = "ACCT";
        public const string TechDepartmentKey = "TECH";

        //Constant to check whether the Department is of Crew_Mgmt or not
        public const string CrewDepartMentKey = "CREW";

        //Constant to check whether the Office type is Crew_Mgmt or not
        public const string VessMgmtOffTypeDesc = "Crew Mgmt";

        public const string CreateInvoiceAdvances = "Register Advances";

        public const string CreateAgentInvoice = "Create Agent Invoice";
        public const string EditAgentAdvance = "Edit Advance - {0} ({1})";
        public const string SelectSideDetails = "SelectSideDetails";

        /// <summary>
        /// The only int member of Constant. Used with CannotLinkAdvancesMoreThan,
        /// string.Format(Messages.CannotLinkAdvancesMoreThan, 5) would read "Cannot link more than
        /// 5 advances."
        /// </summary>
        public const int AdvancesLinkedLimit = 5;

        public const string EditAgentInvoice = "Edit Agent Invoice - {0} ({1})";
        /// <summary>
        /// A bullet character followed by a space, so text appended straight after it is already
        /// separated from the mark.
        /// </summary>
        public const string FilledCircleChar = "● ";
        /// <summary>
        /// A single line feed, not Environment.NewLine, so text joined with it uses a bare LF on
        /// every platform rather than CR LF on Windows.
        /// </summary>
        public const string NewLineChar = "\n";

        // Invoice Management
        // DisplayWindow CommHeader
        public const string CreateSalesAR = "Create Sales A/R Invoice/ Credit Note";
        /// <summary>
        /// Two placeholders like the other edit titles. A call with one argument fails at format
        /// time rather than at compile time.
        /// </summary>
        public const string EditSalesAR = "Edit Sales A/R Invoice - {0} ({1})";

        // Comparator
        public const string InvoiceComparatorGeometry = "InvoiceComparatorGeometry";
        /// <summary>
        /// Column header names are stored in upper case. Code that looks up a column by this name
        /// has to use the same case for an exact match to succeed.
        /// </summary>
        public const string SupplierColumnName = "SUPPLIER NAME";
        public const string BeneficiaryColumnName = "BENEFICIARY NAME";
        public const string Assigned = "Assigned";

        public const string EntityCostApproval = "Entity Cost Approval";
        public const string EntityInvoiceComparatorTitle = "Invoice Comparator";
        public const string DeleteEntityInvoiceComparatorTitle = "Delete Invoice";
        public const string GetEntityAuthorisationPendingInvoices = "Get Entity Authorisation Pending Invoices";


        // Edit/Add Document
        public const string AddDocumentTitle = "Add Document";
        public const string AdNonPODocumentToken = "AddNonPODocumentToken";
        /// <summary>
        /// Suffixes start with an underscore and end with ".pdf", so appending one to a base name
        /// gives, for example, "X" + EntityNonPoDocumentName = "X_MergedEntity.pdf". Each suffix is
        /// distinct, so merged files of different kinds built from the same base name do not
        /// collide.
        /// </summary>
        public const string EntityNonPoDocumentName = "_MergedEntity.pdf";
        public const string VesselNonPoDocumentName = "_MergedVessel.pdf";
        public const string VesselCommitmentDocumentName = "_MergedVesselCmt.pdf";
        public const string VesselAgentDocumentName = "_MergedVesselAgen.pdf";
        /// <summary>
        /// Each of these five suffixes differs in the word after "_MergedVessel" or "_Merged", and
        /// nothing else, so a change to one does not affect the others.
        /// </summary>
        public const string VesselAdavanceDocumentName = "_MergedVesselAdvance.pdf";
        public const string OrderDetails = "ORDER DETAILS";
        public const string InvoiceDetails = "INVOICE DETAILS";
        public const string ViewOrderDetails = "View Order Details";
        /// <summary>
        /// These three tab or state labels are upper-case literals. "UNMATCHED (PO)" begins with
        /// "UNMATCHED", so a StartsWith check on the shorter value would match both.
        /// </summary>
        public const string ComparatorInvoices = "PENDING";
        public const string UnmatchedInvoices = "UNMATCHED";
        public const string UnmatchedInvoicesPO = "UNMATCHED (PO)";
        public const string ExportSuccesfully = "Exported successfully.";
        /// <summary>
        /// There is no space before the parenthesis. string.Format with 7 gives "UNMATCHED INVOICE
        /// COMPARATOR(7)".
        /// </summary>
        public const string UnmatchedInvoiceComparatorHeader = "UNMATCHED INVOICE COMPARATOR({0})";

        //OCR
        /// <summary>
        /// The create PO invoice token
        /// </summary>
        public const string CreatePOInvoice = "Create PO Invoice";

        /// <summary>
        /// The create invoice token
        /// </summary>
        public const string CreateInvoice = "Create Invoice";

        /// <summary>
        /// The create invoice geometry token
        /// </summary>
        public const string CreateInvoiceGeometry = "CreateInvoiceGeometry";

        /// <summary>
        /// The create crew invoice token
        /// </summary>
        public const string CreateCrewInvoice = "Create Crew Invoice";

        /// <summary>
        /// The ocr validation detail
        /// </summary>
        public const string OcrValidationDetail = "Ocr Validation Detail";

        // Account Management
        //cash account doc category id
        public const string CashAccountDocCategoryId = "GLAS00000005";
        //Grid Pager All in Cash Account Status
        public const string AllCashAccountStatus = "All Account Status";
        //Edit requisition
        public const string RequisitionGeometry = "RequisitionGeometry";

        public const string ReviewSubmittedVCA = "Review Submitted VCA";

        //Duplicates
        public const string PotentialDuplicatesHeader = "Potential Duplicates";
        /// <summary>
        /// The text has the same style as the other tab and window captions: a plain title with no
        /// placeholders.
        /// </summary>
        public const string ComparatorException = "Comparator Exception";
        public const string Onboard = "OB";
        public const string Duplicate = "Duplicate";

        /// <summary>
        /// The seafarer recovery id
        /// </summary>
        public const string SeafarerRecoveryId = "SeafarerRecoveryId";

        public const string CompanyId = "CompanyId";

        public const string CompanyName = "CompanyName";

        public const string InvoiceDocument = "Invoice Document";

        /// <summary>
        /// Needs two arguments. {0} is followed by " days", and {1} is joined directly to the fixed
        /// letters before it with no space, so the argument becomes part of that word.
        /// </summary>
        public const string VesselManageEndDateMessage = "The vessel has left management past {0} days. Please contact VFC{1} for invoice processing.";

        /// <summary>
        /// A fixed sentence with no placeholders, ending in a period like the other messages.
        /// </summary>
        public const string ProperAccountCodesAreNotMapped = "Proper account codes are not mapped.";

        /// <summary>
        /// A three-letter currency code in upper case. Code comparing currencies against it with an
        /// ordinal check needs the same case.
        /// </summary>
        public const string USD = "USD";

        public const string ApplyCopyChanges = "Apply Copy Changes";

        public const string EditNonPOMultiAccountCodeTitle = "Multi Allocate Account";

        public const string VesselCashAccountMapping = "Month End Account Mapping";

        public const string SourceCompany = "Source Company";

        public const string SelectedVesselCashAccounts = "Selected Vessel Cash Accounts";

        /// <summary>
        /// ENTITY and VESSEL are upper-case, while Constant.Invoice and similar labels are mixed
        /// case, so they are not interchangeable in exact comparisons.
        /// </summary>
        public const string Entity = "ENTITY";

        public const string Vessel = "VESSEL";

        public const string DownloadImportTemplate = "Download Import Template";

        /// <summary>
        /// A settings-style key with no spaces. Lookups by this key depend on every character
        /// matching.
        /// </summary>
        public const string NonPoInvoiceReasonEnabled = "GBL_FN_NonPoInvoiceReasonEnabled"; 
    }

    /// <summary>
    /// A static class, so it cannot be instantiated. Its const members are copied into callers at
    /// compile time. Its three methods run from this assembly on each call, so changes to their
    /// wording take effect without rebuilding callers.
    /// </summary>
    public static class Messages
    {
        //Order Related(Recharge/Recoveries)

        public const string OrderNotFound = "Order not found.";
        /// <summary>
        /// Success and failure texts for the same link action. Each is a fixed sentence, and the
        /// caller chooses which one to show.
        /// </summary>
        public const string LinkInvoiceDetailSuccess = "Recovery line(s) successfully linked to Invoice Detail Line.";
        public const string LinkInvoiceDetailFail = "Recovery line(s) failed fo link to Invoice Detail Line.";

        /// <summary>
        /// Shares its wording with CannotViewDocumentFileDoesNotExist only in meaning; the two
        /// literals differ, so screens using each show different text.
        /// </summary>
        public const string InvoiceDocumentNotFound = "Document not found.";

        //Invoice Dispute
        public const string InvoiceDisputedsucessMessage = "Invoice disputed successfully.";
        /// <summary>
        /// The failure partner of InvoiceDisputedsucessMessage, which has the same wording as
        /// InvoiceDisputedSuccessfullyMessage further down.
        /// </summary>
        public const string InvoiceDisputedFailureMessage = "Invoice dispute failed.";
        public const string InvoiceAuthorisedsucessMessage = "Invoice authorised successfully.";

        //Process Invoice
        public const string ProcessInvoiceConfirmationMessage = "Are you sure you want to process this invoice?";
        /// <summary>
        /// A result text that pairs with the confirmation question just above it.
        /// </summary>
        public const string ProcessInvoiceSuccessMessage = "Invoice processed successfully.";

        public const string OCRRecoveryFileImportedSuccessfully = "OCR recovery file imported successfully.";
        public const string OCRRecoveryFileImportFailed = "OCR recovery file import failed.";
        /// <summary>
        /// The embedded \n splits the message into two lines when shown. The first line names cell
        /// A1 of the imported sheet.
        /// </summary>
        public const string OCRRecoveryFileServiceTypeNotMatch = "Invalid Service type in cell A1 of given excel!\nIt should match with selected Expense line's Service type.";

        //Invoice Dispute and Resolve
        public const string InvoiceAlreadyDisputeMessage = "Selected invoice is already disputed.";
        /// <summary>
        /// Same text as InvoiceDisputedsucessMessage, but a separate constant, so editing one
        /// leaves the other unchanged.
        /// </summary>
        public const string InvoiceDisputedSuccessfullyMessage = "Invoice disputed successfully.";
        public const string InvoiceDisputeResolvedSuccessfullyMessage = "Invoice dispute resolved successfully.";
        public const string InvoiceDisputeFailureMessage = "Could not dispute invoice.";
        public const string InvoiceAuthoriseDisputeFailureMessage = "Could not resolve dispute.";
        public const string ChangeRoutingSuccessMessage = "Changed routing successfully.";
        public const string ChangeRoutingFailureMessage = "Could not change routing.";

        /// <summary>
        /// Chooses wording from the number of selected invoices. Only a count of exactly 1 gives
        /// the singular sentence. For example, 1 gives "...as selected invoice is approved." and 3
        /// gives "...as some of the selected invoices are approved."
        /// </summary>
        public static string ChangeRoutingApprovedInvoiceFailureMessage(int count)
        {
            if (count == 1)
            {
                return "Could not change routing as selected invoice is approved.";
            }
            else
            {
                // Also returned for 0 and for negative counts, since the test checks only for the
                // value 1.
                return "Could not change routing as some of the selected invoices are approved.";
            }
        }

        public const string MemoRecipientDetailsNotFoundMessage = "Recipient Details Not Found.";
        public const string MemoRecipientMissingMessage = "Recipient is mandatory.";
        /// <summary>
        /// The 10 MB figure is only text; nothing in this class checks a file size.
        /// </summary>
        public const string FileSizeIsLarge = "Select file with size less than 10 MB.";
        public const string CannotUploadFileWith0size = "Cannot upload 0 byte file.";
        public const string FileWithInvalidExtension = "Cannot select file. Extension not valid.";

        //Invoice Management
        public const string ApprovalDialogContent = "Some selected invoices are Master Coded.\nDo you want to pre-code all invoices?";
        /// <summary>
        /// A yes-or-no question; the "(s)" wording lets one text serve single and multiple
        /// selections.
        /// </summary>
        public const string DeleteConfirmationMessage = "Are you sure you want to delete selected invoice(s)?";
        /// <summary>
        /// The invoice and commitment balance texts are kept as separate constants with matching
        /// wording, so each can change on its own.
        /// </summary>
        public const string InvoiceBalanceIncorrect = "Please verify that invoice header amount and sum of line details amount is equal.";
        public const string CommitmentBalanceIncorrect = "Please verify that commitment header amount and sum of line details amount is equal.";
        public const string InvoiceHeaderAmountIsPositiveForCreditNote = "Invoice header amount cannot be positive for credit note.";
        /// <summary>
        /// {0} names the document kind. For example, string.Format(HeaderAmountIsNegative,
        /// Constant.Commitment) gives "Commitment header amount cannot be negative."
        /// </summary>
        public const string HeaderAmountIsNegative = "{0} header amount cannot be negative.";
        public const string CommitmentHeaderAmountZeroMessage = "Commitment header amount cannot be zero.";
        public const string InvoiceApproveSuccessMessage = "Invoice approved successfully.";
        /// <summary>
        /// {0} follows a space at the end, so formatting with an empty string leaves a trailing
        /// space after "successfully."
        /// </summary>
        public const string InvoiceMatchSuccessMessage = "Invoices matched successfully. {0}";
        public const string MatchInvoiceDifferentAccoutingCompanyMessage = "Selected invoices do not belong to the same accounting company.";
        public const string MatchInvoiceDifferentSupplierMessage = "Selected invoices do not belong to the same supplier.";
        public const string MatchInvoiceDifferentCurrencyMessage = "Selected invoices are not in same currency.";
        public const string MatchInvoiceTotalBalanceNotZeroMessage = "Total amount of selected invoices is not balanced to 0.";
        public const string InvoiceDeleteSuccessMessage = "Invoice(s) deleted successfully.";
        /// <summary>
        /// Needs four arguments, and {3} is used twice. string.Format(InvoiceUpdatedSuccessMessage,
        /// "C1", "N9", "V100", "Invoice") gives "Invoice updated successfully. \nCoyId : C1
        /// \nInvoice number : N9 \nVoucher number : V100."
        /// </summary>
        public const string InvoiceUpdatedSuccessMessage = "{3} updated successfully. \nCoyId : {0} \n{3} number : {1} \nVoucher number : {2}.";
        /// <summary>
        /// Same argument order as the update message: company, number, voucher, then the document
        /// kind used in two places.
        /// </summary>
        public const string InvoiceCreatedSuccessMessage = "{3} created successfully. \nCoyId : {0} \n{3} number : {1} \nVoucher number : {2}.";
        public const string InvoiceNumberMissingMessage = "Supplier reference number is missing.";
        public const string DisbursementNumberMissingMessage = "Disbursement number is missing.";
        public const string ReferenceNumberMissingMessage = "Reference number is missing.";
        public const string CreditNumberMissingMessage = "Credit note number is missing.";
        public const string InvoiceDateMissingMessage = "Supplier date is missing.";
        public const string InvoiceDateMandatory = "Invoice date is mandatory.";
        public const string CreditNoteDateIsMissing = "Credit note date is missing.";
        public const string InvoiceCurrencyMissingMessage = "Invoice currency is missing.";
        public const string InvoiceDepartmentMissing = "Invoice department is missing.";
        public const string InvoiceAmountMissingMessage = "Invoice amount is missing.";
        public const string CommitmentAmountMissingMessage = "Commitment amount is missing.";
        public const string DueDateMissingMessage = "Due date is missing.";
        public const string DescriptionMissingMessage = "Description is missing.";
        public const string DepartmentMissing = "Department is missing.";
        public const string TypeIsMissing = "Type is missing.";
        public const string SameRecoveryCompanyMissing = "Recovery company cannot be same as customer company.";
        /// <summary>
        /// {0} names the document kind. With Constant.Invoice it reads "Invoice detail line(s) is
        /// missing."
        /// </summary>
        public const string InvoiceDetailLinesMissing = "{0} detail line(s) is missing.";
        public const string ConsumeAllSeafarerRecovery = "Please consume all seafarer recovery. Seafarer recovery on some lines are not consumed.";
        public const string SomeSeafarerRecoveryAlreadyConsumed = "Can not consume seafarer recovery. Seafarer recovery on some lines are already consumed.";
        public const string SomeSeafarerRecoveryConsumedLinesSelected = "Cannot replace account code, as selected invoice line/line's have consumed seafarer recoveries against it.";
        public const string SomeSeafarerRecoveryConsumedLinesSelectedForRR = "Cannot add recharge or recovery, as selected invoice line/line's have seafarer recoveries to consume/consumed against it.";
        public const string CanNotConsumeSeafarerRecoveryForInvoiceLineHavingAccountCodeZP = "Can not consume seafarer recovery for invoice line having account code 'ZP'.";
        public const string SomeSeafarerRecoveryReNotLinked = "Can not consume seafarer recovery. Some seafarer recovery line are not linked to invoice line.";
        public const string CommitmentDetailsLinesMissing = "Commitment detail line(s) is missing.";
        public const string InvoiceDocMissing = "Document is missing.";
        public const string InvoiceAccountMissing = "Account is missing.";
        public const string RecoveryTypeMissing = "Recovery type is missing.";
        public const string RecoveryTextMissing = "Text is missing.";
        public const string CompanyMissing = "Company is missing.";
        public const string RecoveryAmountMissing = "Amount is missing.";
        public const string InvoiceDetailAmountMissing = "Invoice detail amount is missing.";
        public const string InvoiceDetailTextMissing = "Invoice detail text is missing.";
        public const string FailedInvoiceDocumentUploadMessage = "Failed to upload the invoice document.";
        public const string FailedCommitmentDocumentUploadMessage = "Failed to upload the commitment document.";
        public const string SuccessInvoiceDocumentUploadMessage = "Invoice document uploaded successfully.";
        public const string ConfirmMessageForMasterNonPOInvoiceSave = "The invoice you are changing is a master invoice. If it is changed, its entire group of invoices will have to be coded individually. Do you wish to proceed?";
        public const string QuickAllocationSuccessMessage = "Account code changed successfully.";
        public const string DeleteInvoiceValidationFailureMessage = "Cannot perform delete as some of the invoice(s) are not created in invoice management module.";
        public const string EditInvoiceValidationFailureMessage = "Cannot perform edit as the invoice is not created in invoice approval module.";
        /// <summary>
        /// The limit of 5 appears only as text here and is not tied to any member, so changing a
        /// limit in code does not change this wording.
        /// </summary>
        public const string DeleteInvoiceMaxLimitCrossedMessage = "Maximum 5 invoices can be deleted at a time.";
        public const string MandatoryDetailMissingMessage = "Mandatory fields are missing at detail level.";
        public const string MandatoryAuxDetailMissingMessage = "Mandatory aux fields are missing at detail level.";
        public const string InvoiceDetailEditableGridRowNotCommitted = "Commit invoice detail row before save.";
        public const string CommitDetailRowBeforeSaveMessage = "Commit detail row before save.";
        /// <summary>
        /// {0} is placed inside single quotes, so the entered address is shown quoted, for example
        /// "Entered Cc Email 'x' is invalid."
        /// </summary>
        public const string InvalidCCMailIDMessage = "Entered Cc Email '{0}' is invalid.";
        public const string InvalidEmailMessage = "Entered email address is invalid.";
        public const string InvalidSupplierMessage = "Supplier is missing.";
        public const string NetValueIsMissing = "Net Value is missing.";
        public const string InvalidAccountingCompanyMessage = "Accounting company is missing.";
        /// <summary>
        /// Same wording as ReasonIsMandatory, kept as a separate constant.
        /// </summary>
        public const string MemoReasonMissingMessage = "Reason is mandatory.";
        public const string MemoCommentMissingMessage = "Comment is mandatory.";

        //Comparator
        public const string InvalidCoyWithChartMissing = "Selected accounting company does not have chart of accounts mapped.";
        /// <summary>
        /// A confirmation for a single deletion. DeleteInvoiceConfirmation further down adds a
        /// second line about accruals.
        /// </summary>
        public const string DeleteInvoiceFromComparatorConfirmationMessage = "Are you sure you want to delete this invoice?";
        public const string DeleteInvoiceFromComparatorSuccessMessage = "Invoice deleted successfully.";
        public const string DeleteInvoiceCreateMemoFailureMessage = "Failed to create memo for deleted invoice.";
        /// <summary>
        /// The mark and un-mark texts are a pair, and the caller picks the one that matches the
        /// action performed.
        /// </summary>
        public const string MarkPartInvoiceSuccessMessage = "Invoice marked as part invoice successfully.";
        public const string UnMarkPartInvoiceSuccessMessage = "Invoice un-marked as part invoice successfully.";
        public const string RemoveConfirmMessage = "Are you sure you want to remove selected item(s)?";
        public const string ReportDetailsNotFound = "Report details not found.";
        /// <summary>
        /// The success and failure report texts come in pairs for the comparator report and the
        /// exception report.
        /// </summary>
        public const string InvoiceComparatorReportPrintSuccess = "The invoice comparator report has been downloaded successfully.";
        public const string InvoiceComparatorReportPrintFailed = "The invoice comparator report has failed.";
        public const string ExceptionInvoiceReportPrintSuccess = "The exception invoice report has been downloaded successfully.";
        public const string ExceptionInvoiceReportPrintFailed = "The exception invoice report has failed.";

        /// <summary>
        /// Builds an overdue text by concatenating the count. 1 gives "Overdue by 1 day." and 4
        /// gives "Overdue by 4 days.". Any value other than 1, including 0 and negatives, takes the
        /// plural branch, so 0 gives "Overdue by 0 days."
        /// </summary>
        public static string AlreadyOverDueMessage(int count)
        {
            if (count == 1)
            {
                // String concatenation with an int converts it using the current culture's
                // formatting for integers.
                return "Overdue by " + count + " day.";
            }
            else
            {
                return "Overdue by " + count + " days.";
            }
        }
        /// <summary>
        /// Describes a due date from a signed count and prints the negated value. For example, -3
        /// gives "Due in 3 days." and 0 gives "Due today".
        /// </summary>
        public static string InOverDueRangeMessage(int count)
        {
            // Both 1 and -1 take the singular wording, because the absolute value 1 is the only
            // one-day case.
            if (count == 1 || count == -1)
            {
                // The count is negated before printing, so -1 gives "Due in 1 day." and 1 gives
                // "Due in -1 day."
                return "Due in " + (-count) + " day.";
            }
            else if (count == 0)
            {
                // This is the only returned text in this method without a final period.
                return "Due today";
            }
            else
            {
                // Covers every count other than 1, -1 and 0. For example, -5 gives "Due in 5
                // days." and 4 gives "Due in -4 days."
                return "Due in " + (-count) + " days.";
            }
        }

        /// <summary>
        /// The four texts describe integer bands: below 30, 30 to 60, 61 to 90, and above 90. Code
        /// choosing among them has to use the same boundaries for the text to be accurate.
        /// </summary>
        public const string LeastAgedDaysMessage = "Aged days < 30 days.";
        public const string AgedDaysNormalRangeMessage = "Aged days is in range 30 - 60 days.";
        public const string AgedDaysWarningRangeMessage = "Aged days is in range 61 - 90 days.";
        public const string AgedDaysCriticalRangeMessage = "Aged days > 90 days.";
        public const string CommentIsMandatory = "Comments is mandatory.";
        public const string ReasonIsMandatory = "Reason is mandatory.";
        /// <summary>
        /// The \n puts the accruals warning on its own line under the question.
        /// </summary>
        public const string DeleteInvoiceConfirmation = "Are you sure you want to delete selected invoice from comparator and accounts?\nIf continued, accruals will be affected.";
        public const string MemorandumRecipientEmailNotFound = "Recipient email not found. Please enter Cc email.";
        public const string MemoNotMailedMessage = "The memo has been recorded but not sent by mail.";
        /// <summary>
        /// The backslash-escaped quotes put literal double quotes around invoice paid in the shown
        /// text.
        /// </summary>
        public const string InvoicePaidFilterMessage = "Please select the vessel or supplier to search on \"invoice paid\"";
        public const string SelectValidUser = "Select valid user.";
        public const string UserIsMandatory = "User is mandatory.";
        public const string CreditAmountIsGreaterMessage = "Credit note amount is greater than matching invoice amount. Are you sure you want to proceed?";
        /// <summary>
        /// Five placeholders with underscores, a space and hyphens between them. Formatting with
        /// "a", "b", "c", "d", "e" gives "NonPO_Invoice_a_b c-d-e". Fewer than five arguments
        /// throws FormatException.
        /// </summary>
        public const string NonPOInvoiceFileName = "NonPO_Invoice_{0}_{1} {2}-{3}-{4}";
        /// <summary>
        /// Same five-slot layout as the Non PO file name, with only the leading word changed.
        /// </summary>
        public const string CommitmentsFileName = "Commitments_{0}_{1} {2}-{3}-{4}";
        public const string AdvancesFileName = "Advances_{0}_{1} {2}-{3}-{4}";
        public const string AgentInvoicesFileName = "AgentInvoices_{0}_{1} {2}-{3}-{4}";
        /// <summary>
        /// {0} and {1} each sit inside single quotes. For example, "EUR" and "USD" give "Order
        /// currency 'EUR' is different from invoice currency 'USD'." on the second of three lines.
        /// </summary>
        public const string NavigateToComparatorMode = "Data entry will switch to Comparator mode.\nOrder currency '{0}' is different from invoice currency '{1}'.\nAre you sure you want to continue?";
        /// <summary>
        /// The variant without currency placeholders, for when no currency difference is reported.
        /// </summary>
        public const string NavigateToComparatorModeWithoutCurConversion = "Data entry will switch to Comparator mode.\nAre you sure you want to continue?";
        /// <summary>
        /// {0} and {1} are joined by " - ". For example, "A" and "7" give "Invalid PO Number A -
        /// 7."
        /// </summary>
        public const string InvalidPONumber = "Invalid PO Number {0} - {1}.";
        public const string RechargeMissingInChartHeader = "{0} recharge missing in chart header.";
        /// <summary>
        /// The double \n leaves a blank line before the question. {0} is the invoice text in quotes
        /// and {1} is the voucher.
        /// </summary>
        public const string AddInvoiceAgain = "Invoice '{0}' created successfully. \nVoucher No: {1} \n\nDo you want to add another invoice?";
        /// <summary>
        /// Needs four arguments. {0} and {3} name the kind and {1} is quoted. For example,
        /// "Advance", "X1", "V2" and "advance" give "Advance 'X1' created successfully. \nVoucher
        /// No: V2 \n\nDo you want to add another advance?"
        /// </summary>
        public const string AddAdvanceAgain = "{0} '{1}' created successfully. \nVoucher No: {2} \n\nDo you want to add another {3}?";
        /// <summary>
        /// The argument order differs from InvoiceCreatedSuccessMessage: here {0} is placed after
        /// "Commitment" and {1} after "CoyId", so the same argument list cannot be reused.
        /// </summary>
        public const string AddCommitmentAgain = "Commitment {0} created successfully. \nCoyId : {1} \nVoucher number : {2} \n\nDo you want to add another commitment?";
        /// <summary>
        /// Same three-slot order as AddCommitmentAgain, without the closing question.
        /// </summary>
        public const string CommitmentUpdatedSuccessMessage = "Commitment {0} updated successfully. \nCoyId : {1} \nVoucher number : {2}";
        public const string CreditDaysNegativeMessage = "Credit days cannot be negative.";
        public const string CommitmentTypeMandatoryMessage = "Commitment type is missing.";
        /// <summary>
        /// {0} names the entry kind at the start, and a \n puts the question on a new line.
        /// </summary>
        public const string InvoiceEntryInComparator = "{0} entry will be saved in comparator as PO invoice.\n Do you want to continue?";
        public const string InvoiceCreationFailedInComparator = "Failed to create an invoice in comparator.";
        /// <summary>
        /// The text begins with a space and uses {0} twice. With "Invoice" it gives " Cannot create
        /// Invoice. Invoice already exists."
        /// </summary>
        public const string InvoiceCreditNoteAlreadyExists = " Cannot create {0}. {0} already exists.";
        /// <summary>
        /// {2} appears twice and {0} is quoted. With "N1", "V2" and "Invoice" it gives "Invoice
        /// 'N1' created successfully.\nInvoice Voucher number : V2\nSaved in Invoice Header."
        /// </summary>
        public const string SaveCreditInvoiceHeaderSuccessMessage = "{2} '{0}' created successfully.\n{2} Voucher number : {1}\nSaved in Invoice Header.";
        /// <summary>
        /// {1} appears twice and {0} once, so two arguments are enough.
        /// </summary>
        public const string SaveInvoiceComparatorSuccessMessage = "{1} '{0}' created successfully.\n{1} saved in comparator.";

        //Document Upload
        public const string ComparatorInvoiceCreatedDocumentUploadFailed = "Comparator invoice edited. Document upload failed!";
        /// <summary>
        /// The document upload success text. The text just above reports the case where the invoice
        /// was edited but the upload failed.
        /// </summary>
        public const string ComparatorInvoiceCreatedDocumentUploaded = "Comparator invoice document uploaded successfully.";
        /// <summary>
        /// Has no final period, unlike the surrounding messages.
        /// </summary>
        public const string ComparatorInvoiceUpdatedSuccessfully = "Comparator invoice updated successfully";
        public const string ComparatorInvoiceTotalDoesNotMatch = "Current and projected comparator invoice total does not match.";
        /// <summary>
        /// Separate invoice and credit note texts for the same already-exists check.
        /// </summary>
        public const string CannotEditInvoiceAlreadyExists = "Cannot edit invoice. Invoice already exists.";
        public const string CannotEditCreditNoteAlreadyExists = "Cannot edit credit note. Credit note already exists.";
        public const string NoDetailsFound = "No details found.";
        public const string SwitchingToAgentInvoices = "Data entry will now switch to Agent Invoices view. Are you sure you want to continue?";
        public const string ReportGenerationErrorMessage = "Error occurred while generating report, please try again later.";
        public const string RemoveInvoiceMessage = "Are you sure you want to remove this linked advance?";
        /// <summary>
        /// Two quoted currency placeholders: the advance currency first and the invoice currency
        /// second.
        /// </summary>
        public const string CurrencyShouldMatchForAddingAdvancesInAgentInvoices = "Advance currency '{0}' is different from invoice currency '{1}'.";
        public const string OnlyPaidAdvancesCanBeAdded = "Only invoices with status as 30 can be selected.";
        public const string SelectedAgentHasNoCurrency = "The Selected agent has no currencies mapped to it. Please select another supplier.";
        public const string MultipleSuppliersSelected = "The selected advance has a different agent from the invoice. Do you want to continue?";
        public const string CoyCannotBeChangedOnceAdvnacesAreLinked = "Unlink advances to select different coy.";
        /// <summary>
        /// Wording differs from the coy and currency lock messages around it, which are shorter and
        /// have no placeholders.
        /// </summary>
        public const string AgentCannotBeChangedOnceAdvnacesAreLinked = "This agent does not have the same currency as linked advances. Unlink advnaces to select this agent.";
        public const string CurrencyCannotBeChangedOnceAdvnacesAreLinked = "Unlink advances to select different currency.";
        public const string SelectedAdvanceInvalidForFollowingReasons = "Selected Advance invalid for following reason(s).";
        /// <summary>
        /// {0} is the maximum count. With 5 it reads "Cannot link more than 5 advances."
        /// </summary>
        public const string CannotLinkAdvancesMoreThan = "Cannot link more than {0} advances.";
        public const string AgentIsMissing = "Agent is missing.";
        public const string ReplaceAccountCodesWarning = "Are you sure you want to replace selected account code to all other lines?";
        /// <summary>
        /// These three missing-field texts have no final period, unlike most of the validation
        /// messages.
        /// </summary>
        public const string VesselNameIsMissing = "Vessel name is missing";
        public const string FleetIsMissing = "Fleet is missing";
        public const string StatusIsMissing = "Status is missing";

        /// <summary>
        /// Same wording as DeleteSelectedInvoiceConfirmationMessage, but a separate constant, so
        /// each can be reworded on its own.
        /// </summary>
        public const string DeleteExceptionInvoiceConfirmation = "Are you sure you want to delete selected invoice?";
        public const string PendingInvoicesReportSuccess = "Pending invoices report generated successfully.";
        /// <summary>
        /// Five placeholders in the same layout as the other export file name patterns.
        /// </summary>
        public const string InvoiceComparatorFileName = "Invoice_Comparator_{0}_{1} {2}-{3}-{4}";

        //Seafarer Recovery

        /// <summary>
        /// The same recharge company message
        /// </summary>
        public const string SameRechargeCompanyMessage = "Recharge company cannot be same as customer company.";

        /// <summary>
        /// The recharge type missing
        /// </summary>
        public const string RechargeTypeMissing = "Recharge type is missing.";

        /// <summary>
        /// The file delete confirmation message
        /// </summary>
        public const string DeleteDocumentConfirmationMessage = "Are you sure want to delete selected document?";

        /// <summary>
        /// At least one file add message
        /// </summary>
        public const string AtleastOneDocumentAlertMessage = "Please add atleast one document to proceed further.";

        /// <summary>
        /// Edit invoice document Confirmation message
        /// </summary>
        public const string EditInvoiceDocumentConfirmationMessage = "Do you want to append to the existing document?";

        /// <summary>
        /// The edit invoice save failed message
        /// </summary>
        public const string EditInvoiceSaveFailureMessage = "Failed to update invoice details.";

        /// <summary>
        /// The edit invoice save success message
        /// </summary>
        public const string EditInvoiceSaveSuccessMessage = "Invoice has been updated successfully.";

        /// <summary>
        /// The invoice delete confirmation
        /// </summary>
        public const string DeleteSelectedInvoiceConfirmationMessage = "Are you sure you want to delete selected invoice?";

        /// <summary>
        /// A fixed rights message with no placeholders.
        /// </summary>
        public const string NothaveRightsToDeleteGroupInvoices = "You do not have rights to delete Group Invoices.";

        /// <summary>
        /// Same "{0} - {1}" layout as InvalidPONumber, with a different leading word.
        /// </summary>
        public const string InvalidFONumber = "Invalid FO Number {0} - {1}.";

        /// <summary>
        /// Five placeholders, like the other export file names.
        /// </summary>
        public const string SeafarerRecoveriesFileName = "SeafarerDetails_{0}_{1} {2}-{3}-{4}";

        /// <summary>
        /// A fixed sentence compared against no value here; the amount check itself is done by the
        /// caller.
        /// </summary>
        public const string SeafarerAmountNotMatching = "Total invoice line and sum of seafearer ocr lines for this line is not matching.";

        /// <summary>
        /// The get only delete message for consume recovery invoices
        /// </summary>
        public const string DeleteAlertMessageForConsumeRecoveryInvoices = "The invoice that you want to delete is also linked with seafarer recovery. Are you sure you want to delete selected invoice?";

        /// <summary>
        /// The get only delete message for multiple invoices
        /// </summary>
        public const string DeleteAlertMessageForMultipleInvoices = "Some of the invoices that you want to delete is linked with seafarer recovery. Are you sure you want to delete selected invoice(s)?";

        /// <summary>
        /// The seafarer to date validation
        /// </summary>
        public const string SeafarerToDateValidation = "To date cannot be less than From date.";

        /// <summary>
        /// The seafarer recovery line currency mismatch message
        /// </summary>
        public const string CurrencyMismatchMessage = "Selected seafarer recovery line currency does not match with the line detail.";

        /// <summary>
        /// The action missing message
        /// </summary>
        public const string ActionMissingMessage = "Action is not set for seafarer recovery line(s). Please go to the seafarer recovery screen to set action.";

        /// <summary>
        /// The invalid account message
        /// </summary>
        public const string InvalidAccountMessage = "Account is not valid for seafarer recovery line(s). Please go to the seafarer recovery screen to set valid account.";

        /// <summary>
        /// The cashAccount Status
        /// </summary>
        public const string CashAccountClosed = "Cash account closed successfully.";

        /// <summary>
        /// The cashAccount Status
        /// </summary>
        public const string CashAccountClosedFailure = "Failed to close cash  account.";

        /// <summary>
        /// The cancel operation confirmation message
        /// </summary>
        public const string AreYouSureYouWantToCancelTheCurrentOperation = "Are you sure you want to cancel the current operation? Unsaved data will be lost.";

        /// <summary>
        /// The approve recovery confirm message for single invoice
        /// </summary>
        public const string ApproveAlertMessageForSingleInvoice = "The invoice that you want to approve is linked with seafarer recovery but not consumed. Are you sure you want to approve selected invoice?";
        /// <summary>
        /// The plural partner of ApproveAlertMessageForSingleInvoice. Choosing between the two is
        /// left to the caller, unlike the count-based methods above.
        /// </summary>
        public const string ApproveAlertMessageForMultipleInvoice = "Some of the invoices that you want to approve is linked with seafarer recoveries but not consumed. Are you sure you want to approve selected invoice(s)?";

        public const string CannotViewDocumentFileDoesNotExist = "Document does not exist.";

        /// <summary>
        /// A warning text kept apart from the cash account close messages, with no placeholders.
        /// </summary>
        public const string AccountSetupWarningForClosed = "Account Opening balance was not set for this currency.";

        /// <summary>
        /// Ends with an exclamation mark rather than a period.
        /// </summary>
        public const string CannotLinkToRechRecoveryLine = "Cannot link to the invoice detail that already has Recharge/Recovery!";

        /// <summary>
        /// {0} goes inside parentheses with no space before them. With "A1" it gives "Cash Account
        /// Logs (A1)".
        /// </summary>
        public const string CashAccountLogs = "Cash Account Logs ({0})";

        /// <summary>
        /// A generic save success and failure pair with no placeholders.
        /// </summary>
        public const string RecordSavedSuccessMessage = "Record saved successfully.";
        public const string RecordSaveFailureMessage = "Record could not be saved.";

        /// <summary>
        /// Quotes the supplier type in single quotes and ends with an exclamation mark.
        /// </summary>
        public const string SeafarerRecoveriesExpectedMsg = "This is a 'Crew Supplier' with mapped Service type to provide recoveries but no recovery exists in Seafarer Recovery Details!";

        /// <summary>
        /// The OBCA invoice balance incorrect
        /// </summary>
        public const string InvoiceObcaBalanceIncorrect = "OBCA transaction will be of zero amount only.";

        /// <summary>
        /// A confirmation question whose success and failure results follow below.
        /// </summary>
        public const string AreYouSureYouWantToConfirmCreditReceivedOperation = "Are you sure you want to confirm credit received for selected recoveries?";

        public const string ConfirmCreditReceivedSuccessMessage = "You have confirmed the credit received for selected recoveries.";

        public const string ConfirmCreditReceivedFailureMessage = "Confirm credit received for selected recoveries are failed.";

        /// <summary>
        /// A single sentence that covers two situations joined by "OR", so one text is shown for
        /// both.
        /// </summary>
        public const string RecoveriesNotProcessed = "Seafarer recoveries are being processed OR they not processed with valid status. Please check the seafarer recovery details screen.";

        /// <summary>
        /// {0} names the line kind and {1} the action it changes to. Both are needed for the
        /// sentence to read.
        /// </summary>
        public const string ChangeCompanyNoteMsg = "Since you are changing the Company for {0} line, the action will be changed to {1}. Do you want to proceed?";

        /// <summary>
        /// {0} and {1} are joined by " - " like the PO and FO number messages.
        /// </summary>
        public const string OrderNotIssued = "Order {0} - {1} is not yet issued.";

        public const string ChangePcn = "Are you sure you want to change the Pcn?";

        public const string RecoveryActionEmptyMessage = "Action cannot be empty for seafarer recovery line.";

        public const string CopySeafarerDetailsAlertMessage = "Are you sure you want to copy details to all selected invoices lines?";

        /// <summary>
        /// Guards against choosing the same line as both the copy source and the target.
        /// </summary>
        public const string CopySameSeafarerDetailsAlertMessage = "You cannot select the same recovery line for copy from and apply copy changes.";

        public const string CopySeafarerDetailsSuccessMessage = "Seafarer recovery details copied successfully.";

        public const string CopySeafarerAccountMissing = "Copied Account details are missing.";

        public const string CopySeafarerCompanyMissing = "Copied Company details are missing";
        /// <summary>
        /// {0} receives the company the missing code is reported for.
        /// </summary>
        public const string InterCompanyAccountValidation = "Inter company account code does not exists for {0}.";
        public const string NormalToMultiTypChangeValidation = "Selected Invoice is not of parent coy";
        public const string AllSelectedInvoicesMustBelongToSameCoy = "All selected invoices must belong to the same Coy ID.";
        public const string EachInvoiceMustHaveExactlyOneInvoiceLine = "Each invoice must have exactly one invoice line.";
        public const string OnlyZPAccountInvoicesAreAllowedForAllocation = "Only ZP account invoices are allowed for allocation.";
        /// <summary>
        /// {0} names the selection kind. A \n puts the second sentence on its own line.
        /// </summary>
        public const string CopyVesCashAccountsChartValidation = "Selected {0} chart does not match with source company chart.\nCannot copy the Mapped vessel cash accounts!";
        /// <summary>
        /// Contains a typographic apostrophe, not the ASCII one, which matters if this text is ever
        /// compared or searched for.
        /// </summary>
        public const string CopyVesCashAccountsOverrideConfirmation = "The existing mapped account codes of selected {0} will get override with source vessel’s mapped account codes. Are you sure you want to proceed?";
        /// <summary>
        /// The success and failure copy messages both take the source coy as {0}.
        /// </summary>
        public const string CopyVesCashAccountsSuccessMsg = "Mapped Vessel Cash Accounts from coy {0} are copied successfully.";
        public const string CopyVesCashAccountsFailureMsg = "Copy vessel cash accounts from coy {0} has failed!";
        /// <summary>
        /// Has no final period, unlike most of the neighbouring messages.
        /// </summary>
        public const string SelectedVesselSameAsSourceForCopyMsg = "Selected vessel cannot be same as source vessel for copy";
        public const string RequestForApprovalExportMsg = "Cost Approval (Non PO Invoice) Requested For Approval";
        /// <summary>
        /// The first search-filter message lists three choices and the next lists two; each is a
        /// fixed sentence.
        /// </summary>
        public const string PleaseSelectEitherSupplierOrVesselOrInvNoValidationMessage = "Please select either a Supplier or a Vessel or a Invoice number to proceed with the search.";
        public const string PleaseSelectEitherSupplierOrEntityValidationMessage = "Please select either a Supplier or a Entity to proceed with the search."; 
        public const string EntInvDetailAmountChangeWarning = "A detail line amount with recovery has changed. Do you need to change the recovery?";
        public const string RecoveryCompanySameAsSupplierMsg = "Recovery company cannot be same as Invoice supplier!";
        public const string InvalidFileFormat = "Invalid File Format";
        /// <summary>
        /// Has no final period. The format error just above is a short title-cased phrase rather
        /// than a sentence.
        /// </summary>
        public const string NoLinesInExcelMessage = "Selected Excel file does not contain lines to import";
    }
}
