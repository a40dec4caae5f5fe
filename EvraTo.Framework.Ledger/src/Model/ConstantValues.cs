/*
 * Gathers the ledger module's shared literal strings in one static class: dialog and grid titles,
 * button captions, date-filter labels, messenger token names, geometry key names, a file-dialog
 * filter, a message format, five control characters and three lists of column headings. Most
 * members are const. A few titles are mutable static fields, and the three lists are static
 * readonly, which fixes only the list reference. Several constants share the same text, so
 * anything keyed by the string alone cannot tell those constants apart.
 */
#region Resources

using System.Collections.Generic;
#endregion

namespace EvraTo.Framework.Ledger.Model
{
    public static class ConstantValues
    {
        #region Constant
        /// <summary>
        /// Callers in other assemblies keep a const value they were built against until they are
        /// rebuilt, so a changed value here appears elsewhere only after those assemblies are
        /// rebuilt.
        /// </summary>
        public const string CompanyType = "WARE";
        public const string OfficeTitle = "Glasgow";
        public const string MultiVessel = "Multi vessels";
        public const string DefaultCrewSymbol = "C";
        public const string MultiManagementTypeShortCode = "M";
        public const string SplitConstantLinkType = "S";
        public const string ReversalConstantLinkType = "R";
        public const string AutoVoucherText = "AUTO";
        public const string EditVoucherDialogueTitle = "Edit Voucher";
        public const string CopyVoucherDialogueTitle = "Copy Voucher";
        public const string UndoVoucherDialogueTitle = "Undo Voucher";
        public const string ReverseVoucherDialogueTitle = "Reverse Voucher";
        public const string DraftVoucher= "Draft Vouchers";
        public const string PendingApprovalVoucher = "Awaiting Approval Vouchers";
        public const string RejectedVoucherDialogueTitle = "Rejected Vouchers";
        public const string SearchGridTitleForCopyVouchers = "Search Voucher for Copy";
        public const string SearchGridTitleForEditVouchers = "Search Voucher for Edit";
        public const string SearchGridTitleForUndoVouchers = "Search Voucher for Undo";
        public const string SearchGridTitleForDraftVouchers = "Search Draft Vouchers";
        public const string SearchGridTitleForPendingApprovalVouchers = "Search Pending Approval Vouchers";
        public const string SearchGridTitleForRejectedVouchers = "Search Rejected Vouchers";
        public const string SearchGridTitle = "Search Vouchers";
        public const string NewVoucherTitle = "New";
        /// <summary>
        /// Holds the same text, "Refresh", as the Refresh constant further down. Used as tokens,
        /// the two would match each other.
        /// </summary>
        public const string RefreshGridMessegerToken = "Refresh";
        public const string RefreshEntityGridMessegerToken = "RefreshEntity";
        public const string SendRequestIdToken = "SendRequestId";
        /// <summary>
        /// DebitAuxiliaryHeading and CreditAuxiliaryHeading hold identical text, so either can
        /// change without the other.
        /// </summary>
        public const string DebitAuxiliaryHeading = "Aux Codes";
        public const string CreditAuxiliaryHeading = "Aux Codes";
        public const string GeneralLedgerReportDialogueTitle = "General Ledger Report";
        public const string VesselManagementTypeToCheck = "Crew";
        public const string CopyEditDialogGridDateColumnHeaderTransactionDate = "TRANSACTION DATE";
        public const string CopyEditDialogGridDateColumnHeaderCreatedDate = "CREATED ON";     
        public const string CreditMessageToken = "CREDIT";
        public const string DebitMessageToken = "DEBIT";
        /// <summary>
        /// Static but neither const nor readonly, so any code can reassign these titles at run time
        /// and every later reader sees the new value.
        /// </summary>
        public static string TransactionListDialogTitle= "Transaction List";
        public static string FundRequestTitle = "Fund Request";
        public static string ConsolidatedGLCoyListingTitle = "Select Coy";
        public const string ChartDetailMessengerToken = "LEDGER";
        /// <summary>
        /// Stored as a string, so a match depends on exact text, including letter case and hyphen
        /// layout, not on Guid equality.
        /// </summary>
        public const string ReversingJournalFlexibleDateControlId = "7C6CF246-0EB8-4363-9BA5-D9D4C585AB4F";
        public const string RecentVouchersTitle = "Recent Vouchers";
        public const string AsAtDatePostedLabel = "As At Posted Date";
        public const string AsAtDateLabel = "As At Date";
        public const string FromTransactionDateLabel = "From Transaction Date";
        public const string FromCreatedOnDateLabel = "From Created On Date";
        public const string ToTransactionDateLabel = "To Transaction Date";
        public const string ToCreatedOnDateLabel = "To Created On Date";
        /// <summary>
        /// Uses the description|pattern pairing of file-dialog filters: thirteen single-type
        /// entries, then "All Files" listing those same thirteen extensions joined by semicolons.
        /// Adding a type means adding its own pair and extending the final pattern list.
        /// </summary>
        public const string CloudDocumentUploadFileFilter= "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls|Mail Message Files (.msg)|*.msg|All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png;*.msg";
        public const string Approve = "Approve";
        public const string Reject = "Reject";
        /// <summary>
        /// The text differs from the constant names here ("AuthorisedGeometry", "CloseGeometry"),
        /// so searching for the names will not find the keys.
        /// </summary>
        public const string ApproveGeometry = "AuthorisedGeometry";
        public const string RejectGeometry = "CloseGeometry";
        public const string LineLevelDocumentBusyIndicator = "LineLevelDocumentBusyIndicator";
        public const string TransactionLabel = "Transaction";
        public const string AccountBalanceLabel = "Account Balance";
        public const string SalesLedgerLabel = "Sales Ledger";
        public const string PurchaseLedgerLabel = "Purchase Ledger";
        public const string EntityPurchaseLedgerLabel = "Entity Purchase Ledger";
        public const string InvoiceComparatorLabel = "Purchase Ledger_Invoice Comparator";
        /// <summary>
        /// These two captions are alternatives for the same save command.
        /// </summary>
        public const string SaveCommandContentPost = "Approve and Post";
        public const string SaveCommandContentSubmit = "Submit";
        /// <summary>
        /// Here each geometry and token value repeats its constant's name, unlike ApproveGeometry
        /// and RejectGeometry.
        /// </summary>
        public const string CreateJournalGeometry= "CreateJournalGeometry";
        public const string ReversalJournalGeometry = "ReversalJournalGeometry";
        public const string PreviousYearJournalTitle = "Create Previous Year Journal Entry";
        public const string PreviousYearReversalTitle = "Create Previous Year Reversal Entry";
        public const string AddRecovery= "Add Recovery";
        public const string ViewLabel = "View";
        public const string ViewGeometry = "ViewGeometry";
        public const string CreateMemoLabel = "Create Memo";
        public const string PlusGeometry = "PlusGeometry";
        public const string DragFilesLabel = "Drag files here to add documents.";
        public const string HeaderDocumentToken = "HeaderDocumentToken";
        public const string ReverseHeaderDocumentToken = "ReverseHeaderDocumentToken";
        public const string CoyId = "CoyId";
        public const string Import = "Import";
        public const string ImportExcelGeometry = "ImportExcelGeometry";
        public const string DownloadImportTemplate = "Download Import Template";
        public const string ExcelExportGeometry = "ExcelExportGeometry";
        public const string AgentsLedgerTitle = "Agents Ledger";
        public const string VesselAgentsLedgerGeometry = "VesselAgentsLedgerGeometry";
        public const string PurchaseLedgerHeader = "Purchase Ledger";
        public const string GeneralLedgerHeader = "General Ledger";
        public const string FleetLabel = "Fleet";
        public const string BaseCurrency = "BaseCurrency";
        public const string GroupInvoiceRequest = "GroupInvoiceRequest";
        /// <summary>
        /// Mutable statics like the earlier titles, not const.
        /// </summary>
        public static string VesPurLedgerConsInvoicesTabViewTitle = "INVOICES";
        public static string VesPurLedgerConsGroupedTabViewTitle = "GROUPED";
        public const string CustomerCompany = "CustomerCompany";
        public const string StatementGroup = "StatementGroup";
        public const string UpdateStatementGroupToken = "UpdateStatementGroupToken";
        public const string SetReportRequestIdToken = "SetReportRequestIdToken";
        public const string AddUpdateStatementNameToken = "AddUpdateStatementNameToken";
        public const string SaveText = "Save";
        public const string UpdateText = "Update";
        /// <summary>
        /// Same text as ViewLabel.
        /// </summary>
        public const string View = "View";
        public const string ViewSalesInvoice = "View Sales Invoice";
        public const string ViewPurchaseInvoice = "View Purchase Invoice";
        public const string PayRunNum = "PayRunNum";
        public const string IsViewPurchaseInvoice = "IsViewPurchaseInvoice";        
        public const string TitlePrepayments = "Prepayments";
        public const string GenerateVoucherLabel = "Generate Voucher";
        public const string GenerateEntityPrepaymentVoucherToken = "GenerateEntityPrepaymentVoucherToken";
        public const string GenerateVesselPrepaymentVoucherToken = "GenerateVesselPrepaymentVoucherToken";
        public const string GenerateConsolidatedPrepaymentVoucherToken = "GenerateConsolidatedPrepaymentVoucherToken";
        public const string RollbackConsolidatedPrepaymentVoucherToken = "RollbackConsolidatedPrepaymentVoucherToken";
        /// <summary>
        /// Composite format with a single {0} placeholder. Formatting it needs at least one
        /// argument, or string.Format throws a FormatException.
        /// </summary>
        public const string CurrencyMismatchMessage = "Selected PL account is invalid due to invoice currency and account currency mismatch: {0}.";
        public const string InvoicesSupplierDetails = "INVOICES - SUPPLIER DETAILS";
        public const string UpdatePromisedPaymentDateTitle = "Update Promised Payment Date";
        public const string NavigationParameterObject = "NavigationParameterObject";
        public const string NavigationParameterAction = "NavigationParameterAction";
        public const string Undo = "Undo";
        public const string Reverse = "Reverse";
        public const string EntityInterCoInvoices = "Entity Inter-Co Invoices";
        public const string ViewRecovery = "View Recovery";
        public const string IsTravelType = "IsTravelType";
        public const string AddNonPODocumentToken = "AddNonPODocumentToken";
        public const string AddAdditionalDocumentCommand = "Add Additional Document";
        public const string SearchVoucherConsolidatedTitle= "Search Voucher Consolidated";
        public const string PurchaseLedConsolidatedTitle = "Purchase Ledger Consolidated";
        /// <summary>
        /// Same text as InvoiceListTitle; the two can be changed separately.
        /// </summary>
        public const string PurchaseLedgerInvoiceListHeader = "Invoice List";
        public const string InvoiceListTitle = "Invoice List";
        public const string DownloadIntercoImportTemplate= "Download Interco Import Template";
        public const string CreateInvoiceGeometry = "CreateInvoiceGeometry";
        public const string GeneratePrepaymentVoucher = "GENERATED PREPAYMENT VOUCHERS";
        /// <summary>
        /// Same text as RefreshGridMessegerToken.
        /// </summary>
        public const string Refresh = "Refresh";
        public const string GeneratePrepaymentVoucherToken = "GeneratePrepaymentVoucherToken";
        public const string IsAsAtDateAmount = "IsAsAtDateAmount";
        public const string DownloadImportRecoveryTemplate = "Download Import File Template with R/R";
        public const string CrewLedgerHeader = "Crew Ledger";
        /// <summary>
        /// Five one-character strings holding control characters U+0001 to U+0005, written as
        /// escapes because they cannot be typed visibly.
        /// </summary>
        public const string SpecialChar_u0001 = "\x0001";
        public const string SpecialChar_u0002 = "\x0002";
        public const string SpecialChar_u0003 = "\x0003";
        public const string SpecialChar_u0004 = "\x0004";
        public const string SpecialChar_u0005 = "\x0005";
        /// <summary>
        /// Nine headings in a fixed order. The readonly modifier fixes only the reference, so Add
        /// or Remove on this list changes it for every user in the process.
        /// </summary>
        public static readonly List<string> IntercoColumnNameList = new List<string>
        {
            "Trans Date",
            "DR Account",
            "CR Account",
            "Orig Amount",
            "Curr",
            "Ref",
            "Text",
            "Inter Company",
            "Inter Company Account"
        };

        /// <summary>
        /// Twenty-two headings in a fixed order. The first two and the auxiliary, HFM and recharge
        /// columns are not in the interco list.
        /// </summary>
        public static readonly List<string> JournalWithTransactionColumnNameList = new List<string>
        {
            "Coy Id",
            "Rec No",
            "Trans Date",
            "DR Account",
            "CR Account",
            "Orig Amount",
            "Curr",
            "Ref",
            "Text",
            "Vessel",
            "Dept",
            "Employee",
            "Project",
            "Group",
            "Expense",
            "Aux 7",
            "Aux 8",
            "Aux 9",
            "HFM C1",
            "HFM C3",
            "Recharge Type",
            "Recharge Company"
        };

        /// <summary>
        /// Eighteen headings. It shares the Coy Id, Rec No, Text and dimension columns with the
        /// transaction list but replaces the account pair and currency with recovery type, company,
        /// account and amount.
        /// </summary>
        public static readonly List<string> JournalWithRecoveryColumnNameList = new List<string>
        {
            "Coy Id",
            "Rec No",
            "Recovery Type",
            "Company",
            "Account",
            "Amount",
            "Text",
            "Vessel",
            "Dept",
            "Employee",
            "Project",
            "Group",
            "Expense",
            "Aux 7",
            "Aux 8",
            "Aux 9",
            "HFM C1",
            "HFM C3"
        };

        #endregion
    }
}
