/*
 * Gathers the gross payroll module's shared compile-time constants, so callers use one spelling of
 * each key instead of repeating literals. Most members are strings. Some are dictionary keys for
 * navigation parameters; the audit log view models read PayName, CrewFirstName, PecId and others
 * from their Refresh dictionary through these. Others are names ending in Geometry, Style or
 * Template, message tokens ending in Token, window titles, action labels and long user-facing
 * messages. A few are format strings and numeric sizes. Because every member is const, its value
 * is copied into each assembly that uses it at build time, so changing a value means rebuilding
 * those assemblies as well.
 */
namespace EvraTo.Framework.GrossPayroll
{
    public static class Constant
    {
        public const string IssueInvoiceGeometry = "IssueInvoiceGeometry";
        public const string ImportExcelGeometry = "ImportExcelGeometry";
        public const string CrewTransactionGeometry = "CrewTransactionGeometry";
        public const string InvoiceGeometry = "InvoiceGeometry";
        public const string ReviseContractGeometry = "ReviseContractGeometry";
        public const string RollbackGeometry = "RollbackGeometry";
        public const string CrewChangeGeometry = "CrewChangeGeometry";
        public const string AuthorisedGeometry = "AuthorisedGeometry";
        public const string RequestRevisionGeometry = "RequestRevisionGeometry";
        public const string SendtoOfficeJobGeometry = "SendtoOfficeJobGeometry";
        public const string DownloadGeometry = "DownloadGeometry";
        public const string CloseRequestGeometry = "CloseRequestGeometry";
        public const string MemoGeometry = "MemoGeometry";
        public const string SyncGeometry = "SyncGeometry";
        public const string CrewEarningDeductionGeometry = "CrewEarningDeductionGeometry";
        public const string CrewGeometry = "CrewGeometry";
        public const string PayrollCrewSummaryGeometry = "PayrollCrewSummaryGeometry";
        /// <summary>
        /// SendToOfficeJobGeometry holds the same text as SendtoOfficeJobGeometry above; the two
        /// names differ only in the capital T, so both resolve to one identical key and either can
        /// be used interchangeably.
        /// </summary>
        public const string SendToOfficeJobGeometry = "SendtoOfficeJobGeometry";
        public const string AllotmentsGeometry = "AllotmentsGeometry";
        /// <summary>
        /// DefaultGeometry's text is RightGeometry, not DefaultGeometry, so any lookup made through
        /// this constant finds whatever is registered under RightGeometry.
        /// </summary>
        public const string DefaultGeometry = "RightGeometry";
        public const string PayrollMonthAnalysisTitle = "Payroll Month Analysis Report";
        public const string SummaryOfEarningsTitle = "Summary of Earnings Report";
        public const string PayItemSummaryTitle = "Pay Item Summary Report";
        public const string DynamicColumnTotalHeaderStyle = "DynamicColumnTotalHeaderStyle";
        public const string AmountGroupHeaderStyle = "AmountGroupHeaderStyle";
        public const string DynamicColumnHeaderStyle = "DynamicColumnHeaderStyle";
        /// <summary>
        /// From VesselId onward, most key names carry text identical to the constant name; code
        /// that fills a parameter dictionary and code that reads it must use the same constants for
        /// keys to match.
        /// </summary>
        public const string VesselId = "VesselId";
        public const string ContractId = "ContractId";
        public const string RankId = "RankId";
        public const string EarningDeductionItem = "EarningDeductionItem";
        public const string PayId = "PayId";
        public const string PayrollStatusId = "PayrollStatusId";
        public const string PayrollStatusDescription = "PayrollStatusDescription";
        public const string PayrollStatusShortCode = "PayrollStatusShortCode";
        public const string PayrollStatusColorCode = "PayrollStatusColorCode";
        public const string IsOverdueSelected = "IsOverdueSelected";
        public const string PsnId = "PsnId";
        public const string ExcludedCrewList = "ExcludedCrewList";
        public const string PayRollPeriodStartDate = "PayRollPeriodStartDate";
        public const string PayRollPeriodEndDate = "PayRollPeriodEndDate";
        public const string PayRollPeriodDate = "PayRollPeriodDate";
        public const string PayScaleItemGeometry = "PayScaleItemGeometry";
        public const string RefreshPayscaleItemToken = "RefreshPayscaleItemToken";
        /// <summary>
        /// WorkAndRestAdminIcon carries the text WorkAndRestAdminGeometry, so it follows the
        /// Geometry naming of its neighbours even though the member name ends in Icon.
        /// </summary>
        public const string WorkAndRestAdminIcon = "WorkAndRestAdminGeometry";
        public const string ClientSetupGeometry = "ClientSetupGeometry";
        public const string PayCenterGeometry = "PayCenterGeometry";
        public const string ResetPasswordGeometry = "ResetPasswordGeometry";
        /// <summary>
        /// EditIconSize is an int while EllipseSizeEditGeometry below is a double (15d); no unit is
        /// stated for either.
        /// </summary>
        public const int EditIconSize = 16;
        public const string Edit = "Edit";
        public const string EditGeometry = "EditGeometry";
        public const double EllipseSizeEditGeometry = 15d;
        public const string All = "All";
        public const string AddPayscaleItemTitle = "Add Payscale Item";
        public const string EditPayscaleItemTitle = "Edit Payscale Item";
        public const string RefreshPayscaleListByPsnIdToken = "RefreshPayscaleListByPsnIdToken";
        public const string Status = "Status";
        public const string IsForDirectEmployment = "IsForDirectEmployment";
        public const string FilterGeometry = "FilterGeometry";
        public const string AddClient = "Add Client Details";
        public const string EditClient = "Edit Client Details";
        public const string ClientAddEdit = "ClientAddEdit";
        /// <summary>
        /// The text here is ClientIdUpdted, spelled differently from the member name, so anything
        /// matching on this key must go through the constant rather than a hand-typed
        /// ClientIdUpdated literal.
        /// </summary>
        public const string ClientIdUpdated = "ClientIdUpdted";
        public const string PayscaleIdUpdated = "PayscaleIdUpdated";
        public const string CenterIdUpdated = "CenterIdUpdated";
        public const string SearchCrewDetails = "SearchCrewDetails";
        public const string PrintGeometry = "PrintGeometry";
        public const string RefreshGeometry = "RefreshGeometry";
        public const string GridViewDataColumnFooterStyle = "GridViewDataColumnFooterStyle";
        public const string ViewGeometry = "ViewGeometry";
        public const string PlusGeometry = "PlusGeometry";
        public const string IsFrequencyIdMonthly = "IsFrequencyIdMonthly";
        public const string ClientId = "ClientId";
        public const string CrewDetail = "CrewDetail";
        public const string ClientDetail = "ClientDetail";
        /// <summary>
        /// CLientName differs from the usual casing only in its member name; its text is the
        /// ordinary ClientName.
        /// </summary>
        public const string CLientName = "ClientName";
        public const string VesselName = "VesselName";
        public const string PayPeriodDescription = "PayPeriodDescription";
        public const string ErrorTemplate = "ErrorTemplate";
        public const string TextCellTemplate = "TextCellTemplate";
        public const string DateCellTemplate = "DateCellTemplate";
        public const string AmountCellTemplate = "AmountCellTemplate";
        public const string AmountEditCellTemplate = "AmountEditCellTemplate";
        public const string AwaitingReviewGeometry = "AwaitingReviewGeometry";
        public const string Earnings = "Earnings";
        public const string TotalContractualSeniority = "Total Contractual Seniority";
        /// <summary>
        /// ContractualSeniorityId is upper case while ContractualSeniority is the mixed-case label;
        /// ordinary string equality is case-sensitive, so the two never compare equal.
        /// </summary>
        public const string ContractualSeniorityId = "CONTRACTUALSENIORITY";
        public const string ContractualSeniority = "Contractual Seniority";
        /// <summary>
        /// TotalEarnings and TotalDeduction both hold the bare text Total, so the text alone cannot
        /// tell an earnings total from a deduction total; TotalHeaderEarnings and
        /// TotalHeaderDeduction carry the distinguishing wording.
        /// </summary>
        public const string TotalEarnings = "Total";
        public const string TotalHeaderEarnings = "Total Earnings";
        public const string Deductions = "Deductions";
        public const string TotalDeduction = "Total";
        public const string TotalHeaderDeduction = "Total Deduction";
        public const string Expenses = "Expenses";
        public const string TotalExpenses = "Total Expenses";
        public const string TotalBalance = "Total Balance";
        public const string AddAdjustmentTitle = "Add Adjustment";
        public const string PayrollProcessingGeometry = "PayrollProcessingGeometry";
        public const string FailedPayrollValidationGeometry = "FailedPayrollValidationGeometry";
        public const string OnBoardPendingTransactionGeometry = "OnBoardPendingTransactionGeometry";
        /// <summary>
        /// The members ending in Action are human-readable labels rather than identifiers, so their
        /// text contains spaces and punctuation such as Earn/Deduct and Re-Run.
        /// </summary>
        public const string CrewTransactionAction = "Crew Transaction";
        public const string SentToMasterAction = "Send Transaction File";
        public const string SendPortageToMasterAction = "Send Portage To Master";
        public const string ImportOnboardTransactionAction = "Import OnBoard TXN";
        public const string ImportAllotmentTransactionAction = "Import Allotment";
        public const string SendAllotmentAction = "Send Allotment File";
        public const string CreateMemoAction = "Create Memo";
        public const string ViewCrewContractAction = "View Crew Contract";
        public const string ApproveTransactionAction = "Approve Transaction";
        public const string EarnDeductSummaryAction = "Earn/Deduct Summary";
        public const string ReRunAction = "Re-Run";
        public const string AddAdjustmentAction = "Add Adjustment";
        public const string Action = "Action";
        public const string EditOpeningBalanceAction = "Edit Opening Balance";
        public const string ApproveFromMasterAction = "Approve From Master";
        public const string DownloadPortageBillAction = "Download Portage";
        public const string GeneratePayslipAction = "Generate Payslip";
        public const string CloseCurrentPeriodAction = "Close Current Pay Period";
        public const string UnlockPeriodAction = "Unlock Pay Period";
        public const string DownloadPayslipAction = "Download Payslip";
        public const string DownloadPayslipsAction = "Payslip Download As Individual Files";
        public const string DownloadPayslipsAsZipAction = "Payslip Download As Zip";
        public const string RollbackOffsignerAction = "Rollback Offsigner";
        public const string ResetCrewAction = "Reset Crew";
        public const string DownloadAPSPayslipAction = "Download APS Payslip";
        public const string Currency = "Currency";
        public const string IsCrewOffsigner = "IsCrewOffsigner";
        public const string OnboardTransactionPendingFromVessel = "Onboard TXN Pending from Vessel";
        public const string VesselAwaitingReviewInOffice = "Vessels Awaiting Review in Office";
        public const string PayrollProcessingInProgress = "Payroll Processing In Progress Vessels";
        public const string FailedValidation = "Failed Validation";
        public const string PayrollProcessedReviewPendingFromMaster = "Payroll Processed & Review Pending from Master";
        public const string ReadyToGeneratePayslip = "Vessels Ready to Generate Payslip";
        public const string PayslipList = "Payslip List";
        public const string PayrollClosed = "Payroll Period Closed";
        /// <summary>
        /// CrewId's text is CrweId, with the letters transposed, so a dictionary filled with the
        /// literal CrewId would not be found through this constant.
        /// </summary>
        public const string CrewId = "CrweId";
        public const string SetId = "SetId";
        public const string PpcId = "PpcId";
        public const string PayPeriodId = "PayPeriodId";
        /// <summary>
        /// PayrollPeriodHeaderId is the key the audit log view models read into their PphId
        /// property.
        /// </summary>
        public const string PayrollPeriodHeaderId = "PayrollPeriodHeaderId";
        public const string CrewFirstName = "CrewFirstName";
        /// <summary>
        /// CrewLastName's text is CrewSurName; the audit log view models read the last name with
        /// this constant, so a caller that writes a literal CrewLastName key leaves that property
        /// unset.
        /// </summary>
        public const string CrewLastName = "CrewSurName";
        public const string CrewMiddleName = "CrewMiddleName";
        /// <summary>
        /// RankDescription is the key whose value the audit log view models place in their Rank
        /// property, not in a property named after the key.
        /// </summary>
        public const string RankDescription = "RankDescription";
        public const string Department = "Department";
        public const string PayName = "PayName";
        public const string IsVessel = "IsVessel";
        public const string ManageSiteDetailsGeometry = "ManageSiteDetailsGeometry";
        public const string ClientAuditLog = "Client Audit Log";
        public const string CrewAuditLog = "Crew Audit Log";
        public const string PayPeriodListSelectedItem = "PayPeriodListSelectedItem";
        public const string IsOpenPayroll = "IsOpenPayroll";
        /// <summary>
        /// AdditionalEarnings, Contributions and Logs are stored in upper case, unlike the
        /// mixed-case titles around them.
        /// </summary>
        public const string AdditionalEarnings = "ADDITIONAL EARNINGS";
        public const string Contributions = "CONTRIBUTIONS";
        public const string Logs = "LOGS";
        public const string PayrollPeriodClosedGeometry = "PayrollPeriodClosedGeometry";
        public const string PayrollProcessedAndReviewPendingFromMasterGeometry = "PayrollProcessedAndReviewPendingFromMasterGeometry";
        public const string PayslipGeneratedGeometry = "PayslipGeneratedGeometry";
        public const string ReadyToGeneratePayslipGeometry = "ReadyToGeneratePayslipGeometry";
        public const string GrossPayrollOverviewTab = "Gross Payroll Overview";
        public const string Delete = "Delete";
        public const string DeleteGeometry = "DeleteGeometry";
        public const string CrewAllotmentSummary = "Crew Allotment Summary";
        /// <summary>
        /// CommaSeparator is a single-character string, not a char, so it suits string.Join or
        /// string.Split overloads that take strings.
        /// </summary>
        public const string CommaSeparator = ",";
        /// <summary>
        /// MaxEmailLength is an int count of 1024; nothing in this class applies it, so any length
        /// check lives with its users.
        /// </summary>
        public const int MaxEmailLength = 1024;
        public const string PostToAccountTitle = "Post To Account";
        public const string PostInvoiceGeometry = "PostInvoiceGeometry";
        public const string PortageNotSubmitted = "Portage not submitted";
        public const string PostAllotmentTitle = "Allotments";
        public const string AccountCompanyName = "AccountCompanyName";
        public const string PayFrequency = "PayFrequency";
        public const string SendInitialBalanceFile = "Send Initial Balance File";
        public const string ImportInitialBalance = "Import Initial Balance";
        public const string CrewExcludeInclude = "Exclude/Include Crew";
        public const string EditInitialBalance = "Edit Initial Balance";
        public const string ResetPayrollPeriod = "Reset Pay period";
        public const string ChartHeaderId = "ChartHeaderId";
        public const string CoyId = "CoyId";
        /// <summary>
        /// InvoiceHdrPostAcctCmpId holds a fixed code-style value rather than text matching its
        /// name, so editing it changes data, not just a label.
        /// </summary>
        public const string InvoiceHdrPostAcctCmpId = "LIMA00000000";
        public const string DirectPayment = "DIRECT PAYMENT";
        public const string PaymentViaPurchaseCenter = "PAYMENT VIA PURCHASE CENTRE";
        public const string GenerateBankFileTitle = "BANK FILE";
        public const string FundRequestTitle = "FUND REQUEST";
        public const string CreateInvoice = "Create Invoice";
        public const string CrewPostAllotmentList = "CrewPostAllotmentList";
        public const string CreateInvoiceChartHeaderId = "CreateInvoiceChartHeaderId";
        public const string AllotmentHeader = "AllotmentHeader";
        public const string RequestFund = "Request Fund";
        public const string RefreshOnDirectInvoiceCreationToken = "RefreshOnDirectInvoiceCreationToken";
        public const string RefreshOnCreateFundRequestToken = "RefreshOnCreateFundRequestToken";
        public const string RemoveGeometry = "RemoveGeometry";
        public const string InvalidAllotmentDetails = "InvalidAllotmentDetails";
        public const string InvalidAdjustmentDetails = "InvalidAdjustmentDetails";
        /// <summary>
        /// OnCancelAction carries the text OnCloseAction, so it shares wording with neither
        /// OnClosed nor its own member name.
        /// </summary>
        public const string OnCancelAction = "OnCloseAction";
        public const string RefreshAfterCrewSummaryChangeToken = "RefreshAfterCrewSummaryChangeToken";
        public const string SetSyncRequestIdToken = "SetSyncRequestIdToken";
        public const string ProcessNonApprovedCrewsToken = "ProcessNonApprovedCrewsToken";
        public const string RefreshSelectedExtraCrewsToken = "RefreshSelectedExtraCrewsToken";
        public const string RefreshSelectedExtraCrewSingleVesselToken = "RefreshSelectedExtraCrewSingleVesselToken";
        public const string SendAllotmentToken = "SendAllotmentToken";
        public const string ImportAllotmentToken = "ImportAllotmentToken";
        public const string ImportAdjustmentToken = "ImportAdjustmentToken";
        public const string PayPeriodName = "PayPeriodName";
        public const string PayCenterRefreshToken = "PayCenterRefreshToken";
        public const string AddPayCentre = "Add Pay Centre";
        public const string EditPayCentre = "Edit Pay Centre";
        public const string GenerateBankFile = "Generate";
        public const string ViewBankFile = "View";
        public const string NavigatedAllotmentTab = "NavigatedAllotmentTab";
        public const string DashboardAllotmentStatus = "DashboardAllotmentStatus";
        public const string DownloadLabel = "Download";
        public const string RegenerateCrewPayslipAction = "Regenerate Crew Payslip";
        public const string ViewPayslipAction = "Preview Payslip";
        public const string RegeneratePayPeriodPayslipAction = "Regenerate Payslip";
        public const string TableName = "TableName";
        public const string InvalidCrewContracts = "invalidCrewContracts";
        public const string NonApprovedCrews = "NonApprovedCrews";
        public const string IsCalledForOffsigner = "IsCalledForOffsigner";
        public const string OnClosed = "OnClosed";
        public const string GridViewCellZeroPaddingStylePayRoll = "GridViewCellZeroPaddingStylePayRoll";
        public const string GridViewCellReadOnlyCustomStyle = "GridViewCellReadOnlyCustomStyle";
        public const string EngineLogBookGeometry = "EngineLogBook";
        /// <summary>
        /// The long messages from here on are complete sentences for display; each separates
        /// records that are skipped because of errors from records with warnings that still go
        /// through.
        /// </summary>
        public const string ErrorMessage = "There are few missing information found in the following allotments, the details will not be exported to excel. However, the records with warning will still be exported.";
        public const string ImportAdjustmentNote = "There were errors while importing the adjustment(s) for the following crew(s), therefore, adjustment(s) for these crew(s) will not be imported.";
        public const string WarningMessage = "There are missing information found in the following allotments. However, you can still send the file to the master.";
        public const string ErrorImportMessage = "There are few missing information found in the following allotments, the details will not be imported. However, the records with warning will still be imported.";
        public const string ErrorPaymentCardImportMessage = "There are few missing information found in the following payment cards, the details will not be imported. However, the records with warning will still be imported.";
        public const string WarningImportMessage = "There are few missing information found in the following allotments. However, the records with warning will still be imported.";
        public const string WarningPaymentCardImportMessage = "There are few missing information found in the following payment cards. However, the records with warning will still be imported.";
        public const string EditAllowanceLabel = "Edit Allowance";
        /// <summary>
        /// RefreshOnAllowanceChangeToken's text is RefreshOnOnAllowanceToken, with On repeated, so
        /// only the constant reliably reproduces it.
        /// </summary>
        public const string RefreshOnAllowanceChangeToken = "RefreshOnOnAllowanceToken";
        public const string PTSId = "PTSId";
        public const string PCDId = "PCDId";
        public const string Preview = "Preview";
        public const string SendTimesheet = "Send Timesheet";
        public const string ViewTimesheet = "Preview Timesheet";
        public const string ImportTimesheet = "Import";
        public const string RegenerateTimesheet = "Regenerate Timesheet";
        public const string ImportClientAccountToken = "ImportClientAccountToken";
        /// <summary>
        /// ExcelFileFormat has two placeholders in file-dialog filter form, a description and a
        /// pattern joined by a bar; string.Format(ExcelFileFormat, "Microsoft", ".xlsx") gives
        /// "Microsoft Excel Files|*.xlsx".
        /// </summary>
        public const string ExcelFileFormat = "{0} Excel Files|*{1}";
        public const string GridHeaderRowStyle = "GridHeaderRowStyle";
        public const string GridDataRowStyle = "GridDataRowStyle";
        /// <summary>
        /// 0.75 is the ratio of points to pixels at 96 pixels per inch, since 72 points per inch ÷
        /// 96 = 0.75; for example 16 pixels × 0.75 = 12 points.
        /// </summary>
        public const double PointToPixelConvertorValue = 0.75;
        public const string HasCrewListAccess = "HasCrewListAccess";
        public const string PecId = "PecId";
        /// <summary>
        /// PayDays holds the same text as PayRollPeriodDate above, so the two names address one
        /// identical dictionary key.
        /// </summary>
        public const string PayDays = "PayRollPeriodDate";
        public const string ExportBulkAdjustment = "Export Bulk Adjustment";
        public const string PendingAllotmentsPushToAPS = "Pending Allotments for Push to APS";
        public const string SaveExecuted = "SaveExecuted";
        /// <summary>
        /// The custom numeric format "0.##" keeps at most two decimals and drops trailing zeros;
        /// 3.456 formats as "3.46", 2.50 as "2.5" and 7 as "7".
        /// </summary>
        public const string TwoDecimalsStringFormat = "0.##";
        public const string RequisitionGeometry = "RequisitionGeometry";
        public const string AllCashAccountStatus = "All Cash Account Status";
        public const string ServiceIds = "ServiceIds";
        public const string FleetId = "FleetId";
        public const string IsCalledFromTracker = "IsCalledFromTracker";
        /// <summary>
        /// AuditLogTablePRLClient is a fixed code-style value rather than a key name, so altering
        /// its text changes data that is passed on.
        /// </summary>
        public const string AuditLogTablePRLClient = "GLAS00000063";
        public const int EmploymentTypeActive = 2;
        public const string IsDirectlyEmployedRecord = "IsDirectlyEmployedRecord";
        public const string HeaderDate = "HeaderDate";
        public const string ExportToExcel = "Export To Excel";
        public const string ExcelExportGeometry = "ExcelExportGeometry";
        public const string IsFromPermanentPayroll = "IsFromPermanentPayroll";
        public const string ExcludeIncludeServices = "Exclude/Include Services";
        public const string CurrentPayrollPeriod = "Current Payroll Period";
        public const string PermanentlyFromPayroll = "Permanently from Payroll";
        /// <summary>
        /// The three titles ending in ({0}) take a count through string.Format;
        /// string.Format(MissingandMultipleContractsTitle, 3) gives "Missing and Multiple Contracts
        /// (3)".
        /// </summary>
        public const string MissingandMultipleContractsTitle = "Missing and Multiple Contracts ({0})";
        public const string OverdueContractsTitle = "Overdue Contracts ({0})";
        public const string ServiceValidationsTitle = "Service Validations ({0})";
        public const string ExcludeServicesPermanentlyFromPayroll = "Exclude Services Permanently From Payroll";
        public const string ClosePayrollSummary = "Close Payroll Summary";
        public const string EditInputsToken = "EditInputsToken";
        /// <summary>
        /// ExtraCrewShortCode is the short form shown alongside ExtraCrewDescription, Ex for Extra
        /// Crew.
        /// </summary>
        public const string ExtraCrewShortCode = "Ex";
        public const string ExtraCrewDescription = "Extra Crew";
        public const string GeneratePayslipPreview = "Generate Payslip Preview";
        public const string RegeneratePayslipPreview = "Regenerate Payslip Preview";
    }
}
