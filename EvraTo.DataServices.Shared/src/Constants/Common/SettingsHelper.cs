using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.DataServices.Shared.Constants.Common
{
  /// <summary>
  /// Settings helper class
  /// </summary>
  public static class SettingsHelper
  {
    /// <summary>
    /// The post fixture VMO id
    /// </summary>
    public const string PostFixtureVmoId = "GLAS00000006";

    /// <summary>
    /// United Arab Emirates country code
    /// </summary>
    public const string UAECountryCode = "AE";

    /// <summary>
    /// Denmark country code
    /// </summary>
    public const string DenmarkCountryCode = "DK";

    /// <summary>
    /// Norway country code
    /// </summary>
    public const string NorwayCountryCode = "NO";

    /// <summary>
    /// Philippines country code
    /// </summary>
    public const string PhilippinesCountryCode = "PH";

    /// <summary>
    /// Romania country code
    /// </summary>
    public const string RomaniaCountryCode = "RO";

    /// <summary>
    /// United States country code
    /// </summary>
    public const string USACountryCode = "US";

    /// <summary>
    /// The watermark constant
    /// </summary>
    public const string Watermark = "Watermark";

    /// <summary>
    /// The ShipSure application identifier
    /// </summary>
    public const string ShipsureApplicationId = "VG2900000001";

    /// <summary>
    /// Certified Copy
    /// </summary>
    public const string CertifiedCopy = "Certified Copy";

    /// <summary>
    /// The sales invoice report suffix
    /// </summary>
    public const string SalesInvoiceReportSuffix = "_Report";

    /// <summary>
    /// Purchase system for shipserve purchase order.
    /// </summary>
    public const string ProcurementTypeShipServe = "SHPSRV";

    /// <summary>
    /// Ondemand purchase system will be web.
    /// </summary>
    public const string ProcurementTypeWeb = "WEB";

    /// <summary>
    /// Purchasing system for MTM purchase order.
    /// </summary>
    public const string ProcurementTypeMTML = "MTML";

    /// <summary>
    /// ondemand purchase system will be b2b.
    /// </summary>
    public const string ProcurementTypeB2B = "B2B";

    /// <summary>
    /// Traditional
    /// </summary>
    public const string ProcurementTypeTraditional = "Traditional";

    /// <summary>
    /// Purchase Type is WebAPI - MTML
    /// </summary>
    public const string ProcurementTypeWEBAPI = "WEBAPI";

    /// <summary>
    /// Purchase system for marketplace purchase order.
    /// </summary>
    public const string ProcurementTypeMarketPlace = "MKTPLC";

    /// <summary>
    /// The Invoice Deleted Status Code Identifier
    /// </summary>
    public const int InvoiceDeletedStatusCodeIdentifier = 99;

    /// <summary>
    /// The company type
    /// </summary>
    public const string CompanyType = "EGROUP";

    /// <summary>
    /// The company location type
    /// </summary>
    public const string CompanyLocationCode = "VSHP";

    /// <summary>
    /// Company type is a Multi vessel
    /// </summary>
    public const string MultiVessel = "Multi Vessel";

    /// <summary>
    /// cargo type co-ownership
    /// </summary>
    public const string CoyTypeCargo = "V";

    /// <summary>
    /// leisure type Co-ownership
    /// </summary>
    public const string CoyTypeLeisure = "L";

    /// <summary>
    /// entity account type 
    /// </summary>
    public const string CoyTypeEntity = "A";

    /// <summary>
    /// The opening balance voucher type
    /// </summary>
    public const string OpeningBalanceType = "OB";

    /// <summary>
    /// The auto voucher type
    /// </summary>
    public const string AutoVoucher = "AUTO";

    /// <summary>
    /// The active status code
    /// </summary>
    public const string StatusCodeActive = "GLAS00000002";

    /// <summary>
    /// The end of agreement status code
    /// </summary>
    public const string StatusCodeEndAgreement = "GLAS00000005";

    /// <summary>
    /// The voyage relet voucher type
    /// </summary>
    public const string DLOYVoucher = "DLOY";

    /// <summary>
    /// The eSignature all parties signed event
    /// </summary>
    public const string ESignatureSignedEvent = "signature_request_all_signed";

    /// <summary>
    /// The eSignature single signer signed event
    /// </summary>
    public const string ESignatureSingleSignerSignedEvent = "signature_request_signed";

    /// <summary>
    /// The signature request token
    /// </summary>
    public const string SignatureRequest = "signature_request";

    /// <summary>
    /// The signatures token
    /// </summary>
    public const string Signatures = "signatures";

    /// <summary>
    /// The status code token
    /// </summary>
    public const string StatusCode = "status_code";

    /// <summary>
    /// The signed token
    /// </summary>
    public const string Signed = "signed";

    /// <summary>
    /// The signature identifier
    /// </summary>
    public const string SignatureId = "signature_id";

    /// <summary>
    /// The query alias warehouse
    /// </summary>
    public const string QueryAliasWarehouse = "Warehouse";

    /// <summary>
    /// The query alias supplier
    /// </summary>
    public const string QueryAliasSupplier = "Supplier";

    /// <summary>
    /// The query alias company
    /// </summary>
    public const string QueryAliasCompany = "Company";

    /// <summary>
    /// The invoice rollback memo title
    /// </summary>
    public const string InvoiceRollbackMemoTitle = "{0} rolled back from Accounts";

    /// <summary>
    /// The invoice rollback memo title when rollback is performed from confirm payment stage
    /// </summary>
    public const string InvoiceRollbackFromConfirmPaymentTitle = "{0} rolled back from confirm to select for payment stage";

    /// <summary>
    /// The invoice rollback memo title when rollback is performed from finalise payment stage
    /// </summary>
    public const string InvoiceRollbackFromFinalisePaymentTitle = "Invoice rolled back from finalise to select for payment stage";

    /// <summary>
    /// The invoice rollback memo title when rollback is performed from finalise payment stage for electronic payment
    /// </summary>
    public const string InvoiceRollbackFromFinalisePaymentElectronic = "Invoice rolled back from finalise to confirm payment stage";

    /// <summary>
    /// The invoice selected for payment memo title
    /// </summary>
    public const string InvoiceSelectedForPaymentTitle = "Invoice selected for payment";

    /// <summary>
    /// The invoice payment on hold memo title
    /// </summary>
    public const string InvoicePaymentOnHoldTitle = "Invoice payment on hold";

    /// <summary>
    /// The invoice payment released memo title
    /// </summary>
    public const string InvoicePaymentReleasedTitle = "Invoice released for payment";

    /// <summary>
    /// The glasgow company location code GLAS
    /// </summary>
    public const string GlasgowCompanyLocationCode = "GLAS";

    /// <summary>
    /// The primary key length
    /// </summary>
    public const int PrimaryKeyLength = 8;

    /// <summary>
    /// Invoice Posting success message
    /// </summary>
    public const string InvoicePostedSuccessfully = "Invoice posted successfully";

    /// <summary>
    /// The invoice approved successfully.
    /// </summary>
    public const string InvoiceApprovedSuccessfully = "Invoice approved successfully by {0}";

    /// <summary>
    /// The invoice authorised to level
    /// </summary>
    public const string InvoiceAuthorisedToLevelSuccessfully = "Invoice authorisation level {0} completed by {1}";

    /// <summary>
    /// The vessel responsible office identifier
    /// </summary>
    public const string VesselResponsibleOfficeId = "GLAS00000003";

    /// <summary>
    /// The The defult value to check if a certificate is due within 30 days range
    /// </summary>
    public const int CertificateDueNowRange = 30;

    /// <summary>
    /// The The default value to show certificates that is due between 1 and 3 months range 
    /// </summary>
    public const int CertificateInRangeMonths = 3;

    /// <summary>
    /// the unassigned account code
    /// </summary>
    public const string UnAssignedAccountCode = "ZP";

    /// <summary>
    /// the purchasing system transaction user
    /// </summary>
    public const string PurchasingSystemUser = "XFER";

    /// <summary>
    /// the purchasing system transaction user type identifier
    /// </summary>
    public const string PurchasingSystemUserRoleIdentifier = "GLAS00000005";

    /// <summary>
    /// Air transport transport mode code
    /// </summary>
    public const string AirTrasportMode = "GLAS00000001";

    /// <summary>
    /// Non PO Invoice registration message
    /// </summary>
    public const string RegisterNonPOInvoice = "Non PO invoice registered successfully from invoice approval module";

    /// <summary>
    /// Advance payment related message
    /// </summary>
    public const string RegisterAdvance = "{0} registered successfully from invoice approval module";

    /// <summary>
    /// The confirm manual payment message
    /// </summary>
    public const string ConfirmManualPayment = "Confirmed manual payment successfully";

    /// <summary>
    /// The Finalise payment message
    /// </summary>
    public const string FinalisePayment = "Finalised manual payment successfully";

    /// <summary>
    /// The purchase function Finalise payment message
    /// </summary>
    public const string PFFinalisePayment = "Finalised payment successfully";

    /// <summary>
    /// The minimum week count to show in the reschedule date popup
    /// </summary>
    public const int RescheduleMinimumWeekCount = 4;

    /// <summary>
    /// The creditnote link message
    /// </summary>
    public const string LinkCreditnoteMessage = "Credit note no(s) {0} linked to invoice no. {1} successfully";

    /// <summary>
    /// The creditnote unlink message
    /// </summary>
    public const string UnlinkCreditnoteMessage = "Credit note no(s) {0} unlinked from invoice no. {1} successfully";

    /// <summary>
    /// The Transaction for crew wages payments
    /// </summary>
    public const string InvoicePostingCrewWages = "COM-W";

    /// <summary>
    /// The Transaction for vessel cash (vessel petty cash/bank a/c. reimbursements)
    /// </summary>
    public const string InvoicePostingVesselCash = "COM-C";

    /// <summary>
    /// The Transaction for cost accounting (disbursement account payments)
    /// </summary>
    public const string InvoicePostingDisbursements = "COM-D";

    /// <summary>
    /// The type for voyage
    /// </summary>
    public const string Voyage = "SP";

    /// <summary>
    /// The supporting document for invoices
    /// </summary>
    public const string SupportingDocumentsTableConstant = "INVSUPPORTINGDOCUMENT";

    /// <summary>
    /// Change fully implemented change management question id
    /// </summary>
    public const string ChangeFullyImplementedQuestionId = "GLAS00000024";

    /// <summary>
    /// Office change fully implemented change management question id
    /// </summary>
    public const string OfficeChangeFullyImplementedQuestionId = "GLAS00000161";

    /// <summary>
    /// the crew contract details ext
    /// </summary>
    public const string CrewContractDetailsEtxId = "VGRP00000034";

    /// <summary>
    /// Crew Service the crew contract details ext
    /// </summary>
    public const string CrewSrvContractDetailsExtId = "GLAS00000096";

    /// <summary>
    /// Maximum level of tom category tree. Non technical categories are not considered in tree.
    /// </summary>
    public const int TOMCategoryMaxLevel = 3;

    #region Purchase commonly referenced constants - Do not change exiting values without justification and consensus
    /// <summary>
    /// Vessel to Shore landing order PMS order count type
    /// </summary>
    public const int PMSLandingOrderCountType = 1;
    #endregion
    #region  Purchase commonly referenced constants- end
    #endregion
    /// <summary>
    /// The account code exists message
    /// </summary>
    public const string AccountCodeExists = "Account code already exists in account library.";

    /// <summary>
    /// The client account code exists message
    /// </summary>
    public const string ClientAccountCodeExists = "Client account code already exists.";

    /// <summary>
    /// Message thrown when some account are already mapped.
    /// </summary>
    public const string SomeAccountAlreadyMapped = "Some account are already mapped";

    /// <summary>
    /// The client chart details does not exist
    /// </summary>
    public const string ClientChartDetailsDoesNotExist = "The client chart details does not exist.";

    /// <summary>
    /// The account details does not exist
    /// </summary>
    public const string AccountDetailsDoesNotExist = "The account details does not exist.";

    /// <summary>
    /// Account request search parameter invalid
    /// </summary>
    public const string AccountRequestSearchParamInvalid = "Status / (fromdate & todate)";

    /// <summary>
    /// String constant to denote unknown trip type
    /// </summary>
    public const string Unknown = "Unknown";

    /// <summary>
    /// Validation message if there are multiple master chart with same type and active
    /// </summary>
    public const string DuplicateActiveMasterChart = "Active master chart of same type already exists.";

    /// <summary>
    /// Validation message if master chart with same title is already present.
    /// </summary>
    public const string DuplicateMasterChart = "Master chart with description '{0}' already exists.";

    /// <summary>
    /// Message for those crew who does not have DOB 
    /// </summary>
    public const string ThisCrewDoseNotHaveDateOfBirthPleaseContactAdministrator = "This crew dose not have Date of birth.\r\nPlease contact administrator";
    /// <summary>
    /// Executable file name for the eForms client. Lookups against it must match this exact file
    /// name, including the ".exe" extension. Because it is a const, its value is copied into every
    /// calling assembly at compile time, so callers must be rebuilt after any change.
    /// </summary>
    public const string ShipsureEFormsApp = "ShipsureEForms.exe";
    /// <summary>
    /// Folder name that goes with ShipsureEFormsApp. It holds the bare name only, with no
    /// separators, so callers must join it to a base path themselves.
    /// </summary>
    public const string ShipsureEFormsPath = "Common";
    /// <summary>
    /// Display name matched against the installed eForms suite. It is upper case, so it only
    /// matches a stored name written the same way unless the comparison ignores case.
    /// </summary>
    public const string ShipsureEFormsInstallDspName = "EVRATO SHIPSURE SUITE";
    /// <summary>
    /// Form type marker for eForms shown as HTML. It is kept upper case and must match the stored
    /// type exactly.
    /// </summary>
    public const string ShipsureEFormsHTMLType = "HTML";

    /// <summary>
    /// The NationalityIdToBeExcluded
    /// </summary>
    public const string NationalityIdToBeExcluded = "AAA";

    /// <summary>
    /// Error messages
    /// </summary>
    public const string DeleteFail = "FAIL";

    /// <summary>
    /// SupplierBankGroup api error message if supplier bank group is not found
    /// </summary>
    public const string BankGroupError = "Bank template not found for this bank.";

    /// <summary>
    /// SupplierBankGroup api error message if supplier bank details are not found
    /// </summary>
    public const string SupplierBankDetailsMismatched = "Supplier bank details not found.";

    /// <summary>
    /// SupplierBankGroup api error message if supplier iban is empty
    /// </summary>
    public const string IBANNumberMandatoryError = "{0} IBAN number is mandatory.";
    /// <summary>
    /// SupplierBankGroup api error message if the sort code is empty. {0} takes the same party
    /// label as IBANNumberMandatoryError, so both messages read the same way.
    /// </summary>
    public const string SortCodeMandatoryError = "{0} sort code is mandatory.";
    /// <summary>
    /// SupplierBankGroup api error message if the KID number is missing. Unlike the messages around
    /// it, it has no placeholder, so adding arguments to string.Format changes nothing.
    /// </summary>
    public const string KIDNumberMandatoryError = "KID Number is missing";

    /// <summary>
    /// SupplierBankGroup api error message if credit Iban or account code is empty
    /// </summary>
    public const string CreditorIbanOrAccountCodeMandatoryError = "Either Creditor Iban or account code is mandatory.";

    /// <summary>
    /// SupplierBankGroup api error message if credit Iban and account code is empty
    /// </summary>
    public const string CreditorIbanANdAccountCodeMandatoryError = "Creditor Iban and account code is mandatory";

    /// <summary>
    /// SupplierBankGroup api error message if debit Iban and account code is empty
    /// </summary>
    public const string DebtorIbanANdAccountCodeMandatoryError = "Debtor Iban and account code is mandatory";
    /// <summary>
    /// SupplierBankGroup api error message if no payment type matches the currencies of the
    /// transaction. It names no currency, so the caller has to log which currencies failed if that
    /// detail is needed.
    /// </summary>
    public const string CurrencyError = "Payment type not found for the respective transaction currencies.";

    /// <summary>
    /// SupplierBankGroup api error message if supplier purpose is empty
    /// </summary>
    public const string SupplierPurposeCodeMandatoryError = "Supplier purpose code is missing.";

    /// <summary>
    /// SupplierBankGroup api error message if supplier beneficiary number is empty
    /// </summary>
    public const string BankBeneficiaryNumberMandatoryError = "{0} bank beneficiary number is mandatory.";

    /// <summary>
    /// SupplierBankGroup api error message if supplier country code is empty
    /// </summary>
    public const string BankCountryCodeMandatoryError = "{0} bank country code is mandatory.";

    /// <summary>
    /// SupplierBankGroup api error message if supplier bank account number is empty
    /// </summary>
    public const string BankAcountNumberMandatoryError = "{0} bank account number is mandatory.";

    /// <summary>
    /// SupplierBankGroup api error message if supplier swift code is empty
    /// </summary>
    public const string BankSwiftCodeMandatoryError = "{0} bank swift code is mandatory.";

    /// <summary>
    /// SupplierBankGroup api error message if supplier swift code is too short
    /// </summary>
    public const string BankSwiftCodeMinLengetError = "{0} bank swift code length should be at least 8 characters.";
    /// <summary>
    /// Error message used when an email address is required but absent. It takes no format
    /// arguments.
    /// </summary>
    public const string EmailNotFound = "Email address is missing.";

    /// <summary>
    /// SupplierBankGroup api error message if amount is negative
    /// </summary>
    public const string PaymentAmountIsNegative = "Payment amount is negative or zero.";

    /// <summary>
    /// SupplierBankGroup api error message if supplier and invoice currency are mismatched
    /// </summary>
    public const string SupplierCurrencyMismatched = "Invoice currency and Supplier bank currency are different.";

    /// <summary>
    /// SupplierBankGroup api error message if currency being RPU or ROL
    /// </summary>
    public const string ROLCurrencyProhibited = "Electronic transaction for ROL currency is prohibited.";

    /// <summary>
    /// Message thrown when control account info is missing.
    /// </summary>
    public const string ControlAccountIsMissing = "Control account is missing.";

    /// <summary>
    /// gltrans bank account is not present in chart of accounts
    /// </summary>
    public const string BankAccountIsNotValid = "Bank account selected is not a valid bank account in chart of accounts.";

    /// <summary>
    /// Bank account unverified error
    /// </summary>
    public const string BankAccountUnverifiedError = "{0} bank account has not been verified, no payment can be made until the verification has been completed.";

    /// <summary>
    /// Error message if the invoice or bank currency is not PHP for a bank template that only
    /// supports PHP. The currency code is part of the fixed text, so the message must change along
    /// with any change to that rule.
    /// </summary>
    public const string InvoiceAndBankCurrencyError = "Bank Template not supported for currency other than PHP";

    /// <summary>
    /// Error message for a debtor bank account number of the wrong length. The text states 10
    /// digits; the check that enforces the length lives elsewhere and must agree with this text.
    /// </summary>
    public const string DebitorBankAccountLengthIsNotValid = "Debitor bank account number should be 10 digits long.";

    /// <summary>
    /// Error message for a creditor bank account number of the wrong length. It states the same
    /// 10-digit length as DebitorBankAccountLengthIsNotValid, so the two should change together.
    /// </summary>
    public const string CreditorBankAccountLengthIsNotValid = "Creditor bank account number should be 10 digits long.";

    /// <summary>
    /// The length of the swift code to be matched
    /// </summary>
    public const int SwiftCodeLengthToMatch = 6;

    /// <summary>
    /// Critical overdue contract days
    /// </summary>
    public const int CriticalOverdueContractDays = 30;

    /// <summary>
    /// Warning overdue contract dasys
    /// </summary>
    public const int WarningOverdueContractDays = 15;
    /// <summary>
    /// Text used for an aux field that has no value. A record holding the literal word "Blank" is
    /// indistinguishable from an empty one once it is replaced by this text.
    /// </summary>
    public const string BlankAuxValue = "Blank";

    /// <summary>
    /// 1 day overdue contract
    /// </summary>
    public const int OneDayOverdueContractDays = 1;

    /// <summary>
    /// Unmapped locations node name
    /// </summary>
    public const string UnmappedLocationNode = "UNMAPPED LOCATIONS";

    /// <summary>
    /// Warning private message if no spares are selected to move to another location
    /// </summary>
    public const string SparesNotSelectedMessage = "Spares not selected to move to another location.";

    /// <summary>
    /// OwnershipType contains one or more vessel
    /// </summary>
    public const string CoyTypeVesselForMultipleOrOffshoreAccount = "B";

    /// <summary>
    /// OwnershipType in ACCOUNT MASTER Table for Entity
    /// </summary>
    public const string CoyTypeEntityAccount = "X";

    /// <summary>
    /// Name of the table of chart of account.
    /// </summary>
    public const string AccountMasterTableName = "ACCOUNTMASTER";

    /// <summary>
    /// The Financial Equipment Status Depreciation
    /// </summary>
    public const string FADStatusDepreciation = "DPR";

    /// <summary>
    /// The web worker
    /// </summary>
    public const string WebWorker = "Web Worker";

    /// <summary>
    /// The report executor
    /// </summary>
    public const string ReportExecutor = "Report Executor";

    /// <summary>
    /// Message when duplicate vessel service basic line item found
    /// </summary>
    public const string DuplicateVesselServiceItem = "Duplicate basic line item found with same accounting company, account code, currency and description.";

    /// <summary>
    /// The vessel master rank
    /// </summary>
    public const string VesselMasterRank = "VSHP00000002";

    /// <summary>
    /// The payroll status lookup code.
    /// </summary>
    public const string PayrollStatusLookupCode = "PayrollStatus";

    /// <summary>
    /// Default time value
    /// </summary>
    public const string DEFAULT_TIME_STRING = "00:00";

    /// <summary>
    /// MarketPlace Call Off XML Demerge Pending
    /// </summary>
    public const string XMLMergePending = "GlAS00000001";

    /// <summary>
    /// MarketPlace Call Off XML Demerge Completed
    /// </summary>
    public const string XMLMergeCompleted = "GlAS00000002";

    /// <summary>
    /// MarketPlace Call Off XML Demerge Not Applicable
    /// </summary>
    public const string XMLMergeNA = "GlAS00000003";

    /// <summary>
    /// MarketPlace Call Off XML Demerge Error
    /// </summary>
    public const string XMLMergeError = "GlAS00000004";

    /// <summary>
    /// The fund request missing Message
    /// </summary>
    public const string FundRequestMissing = "Fund request details missing.";

    /// <summary>
    /// The Currency missing message
    /// </summary>
    public const string CurrencyMissing = "Beneficiary currency is missing.";

    /// <summary>
    /// The Beneficiary account message
    /// </summary>
    public const string BeneficiaryAccount = "Beneficiary account no. is missing.";

    /// <summary>
    /// The mail notification title.
    /// </summary>
    public const string Title = "Title: ";

    /// <summary>
    /// The mail notification reason.
    /// </summary>
    public const string Reason = "Reason: ";

    /// <summary>
    /// The Vessel Sales Invoice Subject
    /// </summary>
    public const string VesselSalesInvoiceSubject = "Invoice Rejected:{0} - {1} ({2})";

    /// <summary>
    /// The sales invoice rejection mail message
    /// </summary>
    public const string MailMessage = "The Sales invoice memo has been rejected due to following reason:{0}{1}";

    /// <summary>
    /// mail notification category.
    /// </summary>
    public const string Category = "\nCategory: ";

    /// <summary>
    /// mail notification title.
    /// </summary>
    public const string MemoMessageTitle = "\nTitle: ";

    /// <summary>
    /// mail notification message.
    /// </summary>
    public const string Message = "\n\nMessage: ";

    /// <summary>
    /// The invoice memo mail message when not an invoice rejection
    /// </summary>
    public const string MailMessageNotForInvoiceRejection = "The invoice memo has been created in ShipSure with below message:{0}{1}";
    /// <summary>
    /// Remark recorded when a crew member is activated in work and rest records from crew
    /// management. It takes no format arguments.
    /// </summary>
    public const string WorkAndRestActivateRemark = "Activated in work and rest record from crew management.";

    /// <summary>
    /// The EAN 
    /// </summary>
    public const string EANNo = "EAN No";

    /// <summary>
    /// Fund status label. Matched as exact text, so its case and spacing are significant.
    /// </summary>
    public const string FundReceived = "Fund Received";
    /// <summary>
    /// Fund status label. It shares the "Fund Request" prefix with FundRequestPending, so a prefix
    /// test on "Fund Request" matches both.
    /// </summary>
    public const string FundRequested = "Fund Requested";
    /// <summary>
    /// Fund status label. A StartsWith("Fund Request") test also matches FundRequested, so use
    /// exact equality to tell the two apart.
    /// </summary>
    public const string FundRequestPending = "Fund Request Pending";

    /// <summary>
    /// The log message confirmed for not need of initial balance import for client.
    /// </summary>
    public const string InitialBalanceNotRequiredLogMessage = "User confirmed no initial balances to import for the client '{0}'.";

    /// <summary>
    /// The office inspection type short name
    /// </summary>
    public const string OfficeInspectionTypeCode = "off";

    /// <summary>
    /// The rank group service error.
    /// </summary>
    public const string RankGroupWithSameNameAlreadyExists = "Rank group cannot be saved since a rank group with name '{0}' already exists.";
    /// <summary>
    /// Identifier text used for lookup. The member name and its value are spelled differently; code
    /// must use the value, which is the string actually compared.
    /// </summary>
    public const string ADONC_ID = "ZENNOZA_ID";
    /// <summary>
    /// Table name used for crew attribute type lookups. It must match the stored table name
    /// exactly.
    /// </summary>
    public const string CRWAttributeTypesTable = "CRWAttributeTypes";

    /// <summary>
    /// The copy report definition error.
    /// </summary>
    public const string CopyReportDefinitionError = "A Report with name '{0}' has already been set for chart '{1}'.";

    /// <summary>
    /// Failed process message.
    /// </summary>
    public const string PayrollProcessFailedMessageForPayPeriod = "Payroll processing failed for pay period '{0}' and client '{1}' as '{2}'.";

    /// <summary>
    /// Message if portage has not been submitted for any of the crew of pay period
    /// </summary>
    public const string ClosePayrollFailedPortageMessageForPayPeriod = "Pay period '{0}' cannot be closed for following crew(s) as crew status is not portage submitted: '{1}'.";

    /// <summary>
    /// Message if process payroll has not been submitted for any of the crew of pay period
    /// </summary>
    public const string ClosePayrollFailedProcessMessageForPayPeriod = "Pay period '{0}' cannot be closed for following crew(s) as crew status is not process payroll: '{1}'.";

    /// <summary>
    /// Message if crew is not closed for this pay period is previous pay period
    /// </summary>
    public const string ClosePayrollFailedPreviousPeriodMessageForPayPeriod = "Pay period '{0}' cannot be closed for following crew(s) as crew is not closed in previous pay period: '{1}'.";

    /// <summary>
    /// Message if salary id missing for any crew
    /// </summary>
    public const string ClosePayrollFailedSalaryAccountMessageForCrew = "Pay period '{0}' cannot be closed for following crew(s) as salary account is missing: '{1}'.";

    /// <summary>
    /// Message if pay period cannot be closed for a client
    /// </summary>
    public const string ClosePayrollFailedMessageForPayPeriod = "Pay period '{0}' cannot be closed for client '{1}' as '{2}'.";

    /// <summary>
    /// Message if salary id missing for any crew
    /// </summary>
    public const string ClosePayrollFailedSalaryAccountMessageForPayPeriod = "Pay period '{0}' cannot be closed for client '{1}' as salary account is missing for following crew(s): '{2}'.";

    /// <summary>
    /// Report type code for report which is data bound to DB.
    /// </summary>
    public const string ReportTypeDataBound = "VSHP00000001";

    /// <summary>
    /// Report type code for report which is prepared on UI.
    /// </summary>
    public const string ReportTypeUnBound = "VSHP00000002";

    /// <summary>
    /// Report type code for report which is data bound to the ui.
    /// </summary>
    public const string ReportTypeUIBound = "VSHP00000003";

    /// <summary>
    /// The sea report type constant
    /// </summary>
    public const string SeaReportType = "Sea Report";

    /// <summary>
    /// The manoveuring report type constant
    /// </summary>
    public const string ManeuveringReportType = "Maneuvering Report";

    /// <summary>
    /// The manoveuring report departure type constant
    /// </summary>
    public const string ManeuveringTypeDeparture = "departure";

    /// <summary>
    /// Tres API report list
    /// </summary>
    public const string TresApiReportList = "ReportList";

    /// <summary>
    /// Tres API report detail
    /// </summary>
    public const string TresApiReportDetail = "ReportDetail";

    /// <summary>
    /// Message shown when TRES cannot be reached at all. It has no placeholders; connection
    /// failures that carry an error code use TresApiErrorMessage instead.
    /// </summary>
    public const string TresApiExceptionMessage = "Unable to connect to TRES, kindly enter events manually.";

    /// <summary>
    /// Message shown when TRES answers with an error. {0} is the error code; it is the only
    /// placeholder, so any extra format arguments are ignored.
    /// </summary>
    public const string TresApiErrorMessage = "TRES is returning a connection error. Error Code - {0}. Kindly share the server logs with the support team.";

    /// <summary>
    /// Message shown when TRES returns no new activities for the sea passage. It is the counterpart
    /// of StormGeoNoDataMessage and takes no arguments.
    /// </summary>
    public const string TresApiNoDataMessage = "Unable to find new activities for this Sea passage in TRES. Kindly report the same in TRES and then try importing again or manually enter events in Shipsure.";

    /// <summary>
    /// StormGeo XML FAOP Event name
    /// </summary>
    public const string StormGeoFaopEventName = "BeginOfSeaPassage";

    /// <summary>
    /// StormGeo FAOP API Event name
    /// </summary>
    public const string StormGeoFaopAPIEventName = "Begin Of Sea Passage";

    /// <summary>
    /// StormGeo XML Noon Report Event name
    /// </summary>
    public const string StormGeoNoonReportEventName = "NoonSea";

    /// <summary>
    /// StormGeo API Noon Report Event name
    /// </summary>
    public const string StormGeoNoonReportAPIEventName = "Noon At Sea";

    /// <summary>
    /// StormGeo XML Noon Stoppage Report Event name
    /// </summary>
    public const string StormGeoNoonStoppageReportEventName = "NoonStoppage";

    /// <summary>
    /// StormGeo XML Begin Break Report Event name
    /// </summary>
    public const string StormGeoBeginBreakReportEventName = "StoppageArrival";

    /// <summary>
    /// StormGeo OffHire Report Event Type Name
    /// </summary>
    public const string StormGeoOffHireTypeName = "Off hire";

    /// <summary>
    /// StormGeo XML End Break Report Event name
    /// </summary>
    public const string StormGeoEndBreakReportEventName = "StoppageDeparture";

    /// <summary>
    /// StormGeo XML EOSP Report Event name
    /// </summary>
    public const string StormGeoEospEventName = "EndOfSeaPassage";

    /// <summary>
    /// StormGeo API EOSP Report Event name
    /// </summary>
    public const string StormGeoEospAPIEventName = "End Of Sea Passage";

    /// <summary>
    /// StormGeo XML Begin ChangeFuel Report Event name
    /// </summary>
    public const string StormGeoBeginChangeFuelEventName = "BeginFuelChangeOver";

    /// <summary>
    /// StormGeo XML End ChangeFuel Report Event name
    /// </summary>
    public const string StormGeoEndChangeFuelEventName = "EndFuelChangeOver";

    /// <summary>
    /// StormGeo XML noon river event name
    /// </summary>
    public const string StormGeoNoonRiverEventName = "NoonRiver";

    /// <summary>
    /// StormGeo XML change in destination event name
    /// </summary>
    public const string StormGeoChangeInDestintionEventName = "ChangeDestinationPort";

    /// <summary>
    /// StormGeo event report node
    /// </summary>
    public const string StormGeoEventReportNode = "EventReport";

    /// <summary>
    /// StorGeo log abstract entry node
    /// </summary>
    public const string StormGeoLogAbstractEntryNode = "LogAbstractEntry";

    /// <summary>
    /// StormGeo Not Connected Message
    /// </summary>
    public const string StormGeoNotConnectedMessage = "Unable to connect to StormGeo server. Please try aagin later or enter events manually.";

    /// <summary>
    /// StormGeo Error Message
    /// </summary>
    public const string StormGeoErrorMessage = "Stormgeo is returning a error. Kindly share the server logs with the support team.";

    /// <summary>
    /// Stormgeo API Error Message
    /// </summary>
    public const string StormGeoAPIErrorMessage = "Stormgeo is returning a error.\n Error Code = {0}\n Error ={1}.";

    /// <summary>
    /// No data
    /// </summary>
    public const string StormGeoNoDataMessage = "Unable to find new activities for this Sea passage in StormGeo. Kindly report the same in Stormgeo and then try importing again or manually enter events in Shipsure.";

    /// <summary>
    /// Stormgeo login
    /// </summary>
    public const string StormgeoLogin = "StormgeoLogin";

    /// <summary>
    /// Stormgeo vessel voyage summary
    /// </summary>
    public const string StormgeoVesselVoyageSummary = "StormgeoVesselVoyageSummary";

    /// <summary>
    /// Stormgeo vessel voyage navigation
    /// </summary>
    public const string StormgeoVesselVoyageNavigation = "StormgeoVesselVoyageNavigation";

    /// <summary>
    /// Stormgeo vessel voyage rob
    /// </summary>
    public const string StormgeoVesselVoyageRob = "StormgeoVesselVoyageRob";

    /// <summary>
    /// Stormgeo vessel voyage consumption
    /// </summary>
    public const string StormgeoVesselVoyageConsumption = "StormgeoVesselVoyageConsumption";

    /// <summary>
    /// Stromgeo API EOSP Event
    /// </summary>
    public const string StormGeoApiEospEventName = "End Of Sea Passage";

    /// <summary>
    /// Stormgeo API FAOP Event
    /// </summary>
    public const string StormGeoApiFaopEventName = "Begin Of Sea Passage";

    /// <summary>
    /// Stormgeo API noon report event
    /// </summary>
    public const string StormGeoApiNoonReportEventName = "Noon At Sea";

    /// <summary>
    /// The company Service Status Key for Cancelled
    /// </summary>
    public const string CompanyServiceStatus_Cancelled = "GLAS00000029";

    /// <summary>
    /// The company Service Status Key for Closed
    /// </summary>
    public const string CompanyServiceStatus_Closed = "GLAS00000028";

    /// <summary>
    /// The company Service Status Key for Under Review
    /// </summary>
    public const string CompanyServiceStatus_UnderReview = "GLAS00000027";

    /// <summary>
    /// The vetting Request Type Key for New
    /// </summary>
    public const string VettingRequestType_New = "GLAS00000030";

    /// <summary>
    /// The vetting Status Key for Requested
    /// </summary>
    public const string VettingStatus_Requested = "GLAS00000023";

    /// <summary>
    /// The vetting Status Key for ReadyForVetting
    /// </summary>
    public const string VettingStatus_ReadyForVetting = "GLAS00000008";

    /// <summary>
    /// The vetting Status Key for VettinginProgress
    /// </summary>
    public const string VettingStatus_VettinginProgress = "GLAS00000009";

    /// <summary>
    /// The vetting Status Key for PendingSignOff
    /// </summary>
    public const string VettingStatus_PendingSignOff = "GLAS00000010";

    /// <summary>
    /// The vetting Status Key for Approved
    /// </summary>
    public const string VettingStatus_Approved = "GLAS00000011";

    /// <summary>
    /// The vetting Status Key for Rejected
    /// </summary>
    public const string VettingStatus_Rejected = "GLAS00000012";

    /// <summary>
    /// The vetting Status Key for RequestIncomplete
    /// </summary>
    public const string VettingStatus_RequestIncomplete = "GLAS00000024";

    /// <summary>
    /// The vetting Status Key for CancelledStatus
    /// </summary>
    public const string VettingStatus_Cancelled = "GLAS00000036";

    /// <summary>
    /// The vetting Request Type Key for Amendment
    /// </summary>
    public const string VettingRequestType_Amendment = "GLAS00000026";

    /// <summary>
    /// The vetting Request Source
    /// </summary>
    public const string VettingRequestSource = "Shipsure 2.0";

    /// <summary>
    /// The company service type PSUPP
    /// </summary>
    public const string CompanyServicesCompTypes_PSUPP = "PSUPP";

    /// <summary>
    /// The company service type SUPP
    /// </summary>
    public const string CompanyServicesCompTypes_SUPP = "SUPP";

    /// <summary>
    /// The company service type ESUPP
    /// </summary>
    public const string CompanyServicesCompTypes_ESUPP = "ESUPP";

    /// <summary>
    /// The company service type MCASUP
    /// </summary>
    public const string CompanyServicesCompTypes_MCASUP = "MCASUP";

    /// <summary>
    /// The document maintainer type Instructions
    /// </summary>
    public const string DocumentMaintainerTypeInstructions = "Instructions";

    /// <summary>
    /// The document maintainer type UploadGuidanceDcoument
    /// </summary>
    public const string DocumentMaintainerTypeUploadGuidanceDcoument = "Upload Guidance Dcoument";

    /// <summary>
    /// Remark recorded when crew are deactivated through crew change. It pairs with
    /// CrewChangeActivateMessage.
    /// </summary>
    public const string CrewChangeDeactivateMessage = "Removed from crew change";

    /// <summary>
    /// Remark recorded when crew are activated through crew change. It pairs with
    /// CrewChangeDeactivateMessage.
    /// </summary>
    public const string CrewChangeActivateMessage = "Added from crew change";

    /// <summary>
    /// Remark recorded when crew are deactivated by combining crew. No matching activate remark is
    /// defined here.
    /// </summary>
    public const string CombineDeactivateMessage = "Removed from combine crew";

    /// <summary>
    /// Remark recorded when crew are deactivated from manage crew. It pairs with
    /// ManageCrewActivateMessage.
    /// </summary>
    public const string ManageCrewDeactivateMessage = "Removed from manage crew";

    /// <summary>
    /// Remark recorded when crew are activated from Add crew. "Add" is capitalised here, unlike the
    /// other remarks, so exact-text matches must keep that case.
    /// </summary>
    public const string AddCrewActivateMessage = "Added from Add crew";

    /// <summary>
    /// Remark recorded when crew are activated from manage crew. It pairs with
    /// ManageCrewDeactivateMessage.
    /// </summary>
    public const string ManageCrewActivateMessage = "Added from manage crew";

    /// <summary>
    /// Key for the contract wage start threshold setting. Like the other "GBL_" data keys, it must
    /// match the stored key exactly, or the lookup finds nothing.
    /// </summary>
    public const string ContractWageStartThresholdDataKey = "GBL_Contract_WageStart_Threshold";

    /// <summary>
    /// Key for the number of service tracker confirmation days. It must match the stored setting
    /// key exactly.
    /// </summary>
    public const string ServiceTrackerConfirmationDaysDataKey = "GBL_ServiceTrackerConfirmationDays";

    /// <summary>
    /// Used to get APi key from database
    /// </summary>
    public const string SendGridApiAccessKeyDataKey = "GBL_SendGrid_API_Access_Key";

    /// <summary>
    /// Key under which the last Fly2C crew sync date is stored. Reads and writes must use this same
    /// key, or the stored sync date will not be found.
    /// </summary>
    public const string CrewFly2CLastSyncDateDataKey = "GBL_Crew_Fly2C_Last_Sync_Date";

    /// <summary>
    /// Key for the VMS appraisal link message. Despite its name it holds a data key, not the
    /// message text itself.
    /// </summary>
    public const string CrewVMSLinkAppraisalMessage = "GBL_Crew_VMS_Link_Appraisal_Message";

    /// <summary>
    /// Key for the first crew RR date range, used for the latest added records. It is distinct from
    /// the "Range2" key that follows.
    /// </summary>
    public const string CrewRRLatestAddedRecordDaysDataKey = "GBL_CRW_RRDateRange1";

    /// <summary>
    /// Key for the second crew RR date range, used for recently added records. It pairs with
    /// CrewRRLatestAddedRecordDaysDataKey.
    /// </summary>
    public const string CrewRRRecentlyAddedRecordDaysDataKey = "GBL_CRW_RRDateRange2";

    /// <summary>
    /// Default Due date
    /// </summary>
    public static readonly System.DateTime DefaultTaskDueDate = System.DateTime.Parse("1899-12-30");

    /// <summary>
    /// The header invoice already processed message
    /// </summary>
    public const string HeaderInvoiceAlreadyProcessed = "Cannot {0} invoice. Invoice already processed.";

    /// <summary>
    /// The invoice offset log message.
    /// </summary>
    public static string OffsetMessage = "Invoice no. {0} offset with Credit note no(s) {1} successfully";

    /// <summary>
    /// The inventory history reason
    /// </summary>
    public const string InventoryHistoryReasonTableName = "INVENTORY_HISTORYREASON";

    /// <summary>
    /// The inventory history
    /// </summary>
    public const string InventoryHistoryTableName = "INVENTORY_HISTORY";

    /// <summary>
    /// The IBAN status table name for attribute definition
    /// </summary>
    public const string IBANStatusTableForAttributeDef = "IBANValidationStatus";

    /// <summary>
    /// The Bank status table name for attribute definition
    /// </summary>
    public const string BankValidationStatusForAttributeDef = "BankValidationStatus";

    /// <summary>
    /// The IBAN status default value
    /// </summary>
    public const string BankValidationDefaultStatus = "Approved";

    /// <summary>
    /// The BSP file import table name
    /// </summary>
    public const string BSPImportTableName = "BSPImport";

    /// <summary>
    /// The company report type descriptor
    /// </summary>
    public const string PatIdReportTypeFIFO = "GLAS00000023";

    /// <summary>
    /// The b2b user code
    /// </summary>
    public const string B2BUser = "XFER";

    /// <summary>
    /// Message to show on Report defect pop up
    /// </summary>
    public const string DwoReportWorkDoneAlertMsg = "The selected defect cannot be reported until COC or Flag approval is received from the office.";

    /// <summary>
    /// Message to show when COC or Flag has been applied to the defect that needs to be reported.
    /// </summary>
    public const string DwoCocReportWorkDoneAlertMsg = "This defect cannot be reported as there is a Class Status applied.";

    /// <summary>
    /// Message to show on Reschaduling popup
    /// </summary>
    public const string DwoRescheduleAlertMsg = "This defect cannot be rescheduled as there is a Class and Flag Status applied.";

    /// <summary>
    /// Message to show when class is applied for the defect to be rescheduled
    /// </summary>
    public const string DwoCocRescheduleAlertMsg = "This defect cannot be rescheduled as there is a Class Status applied.";

    /// <summary>
    /// The default recruitment status for new crew.
    /// </summary>
    public const string CRWDefaultRecruitmentStatusForNewCrew = "GBL_CRW_DefaultRecruitmentStatusForNewCrew";

    /// <summary>
    /// The ShipMoney Module tab control id identifier
    /// </summary>
    public const string VesselManagementShipMoneyTabControlId = "F66004E7-9EEC-4C62-8697-A8F7CB274183";


#region Constants Interconnected Transactions

    /// <summary>
    /// The interlinked transaction delete message
    /// </summary>
    public static string DeleteInterLinkedTransaction = "{0} transaction will be deleted from both {1} and {2}.";

    /// <summary>
    /// Lookup code for the extra allotment reason. The angle brackets are part of the value and
    /// must be kept when the code is matched.
    /// </summary>
    public static string ExtraAllotmentReasonLookupCode = "<CrewOnboard>";

    /// <summary>
    /// Identifier of the allotment type. It keeps the same 12-character prefixed form as the other
    /// identifiers in this class.
    /// </summary>
    public static string AllotmentTypeId = "SYST00000033";

    /// <summary>
    /// Group header text for allotment amounts. It must match the header text where the group is
    /// looked up.
    /// </summary>
    public static string AllotmentGroupHeader = "Amount";

    /// <summary>
    /// Lookup code for transaction types. It must match the stored lookup code exactly.
    /// </summary>
    public static string TransactionTypeLookupCode = "TransactionType";
    #endregion

    #region Constants Entity Accounting
    /// <summary>
    /// Which columns should we convert to text for the entity report
    /// </summary>
    public static readonly System.Collections.Generic.List<string> EntityColumnNameList = new System.Collections.Generic.List<string>()
    {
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
      "HFM C3"
    };

    /// <summary>
    /// Which columns should we convert to text for the vessel report
    /// </summary>
    public static readonly System.Collections.Generic.List<string> VesselColumnNameList = new System.Collections.Generic.List<string>()
    {
      "Trans Date",
      "DR Account",
      "CR Account",
      "Orig Amount",
      "Curr",
      "Ref",
      "Text",
      "Claims",
      "Seasonal",
      "Nationality",
      "Rank",
      "Vessel",
      "General 1",
      "General 3"
    };
    #endregion

    #region Emission factors

    /// <summary>
    /// The upcoming job span in months
    /// </summary>
    public static int UpcomingJobSpanInMonth = 6;

    /// <summary>
    /// The tons to gallon conversion factor
    /// </summary>
    public static float TonsToGallonConversionFactor = 264.17f;

    /// <summary>
    /// The HFO calorific value
    /// </summary>
    public static float HFOCalorificValue = 17626.8f;

    /// <summary>
    /// The LSFO calorific value
    /// </summary>
    public static float LSFOCalorificValue = 19346.1f;

    /// <summary>
    /// The MDO calorific value
    /// </summary>
    public static float MDOCalorificValue = 18916.6f;

    /// <summary>
    /// The MGO calorific value
    /// </summary>
    public static float MGOCalorificValue = 19346.1f;

    /// <summary>
    /// The HFO sulphur value
    /// </summary>
    public static float HFOSulphurValue = 3.5f;

    /// <summary>
    /// The LSFO sulphur value
    /// </summary>
    public static float LSFOSulphurValue = 1.5f;

    /// <summary>
    /// The MDO sulphur value
    /// </summary>
    public static float MDOSulphurValue = 1.5f;

    /// <summary>
    /// The MGO sulphur value
    /// </summary>
    public static float MGOSuplhurValue = 1.5f;

    /// <summary>
    /// The portion of PM
    /// </summary>
    public static float PortionOfPM = 0.1f;

    /// <summary>
    /// The portion of NOx
    /// </summary>
    public static float PortionOfNox = 3.2f;

    /// <summary>
    /// The portion of CO
    /// </summary>
    public static float PortionOfCo = 0.85f;

    /// <summary>
    /// The portion of SOx
    /// </summary>
    public static float PortionOfSOx = 1.01f;
    #endregion

    #region Hazard occurrence report lists

    /// <summary>
    /// The hazard occurrence report statuses considered open
    /// </summary>
    public static readonly System.Collections.Generic.IList<string> HazOccOpenReportStatus = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>()
    {
      EnumsHelper.GetKeyValue<HazOccReportStatus>(HazOccReportStatus.DR),
      EnumsHelper.GetKeyValue<HazOccReportStatus>(HazOccReportStatus.AIP),
      EnumsHelper.GetKeyValue<HazOccReportStatus>(HazOccReportStatus.IR),
      EnumsHelper.GetKeyValue<HazOccReportStatus>(HazOccReportStatus.ASO)
    });

    /// <summary>
    /// The hazard occurrence lost time accident class codes
    /// </summary>
    public static readonly System.Collections.Generic.IList<string> HazOccLtAccident = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>()
    {
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.LW),
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.PP),
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.PT)
    });

    /// <summary>
    /// The hazard occurrence serious severities
    /// </summary>
    public static readonly System.Collections.Generic.IList<string> HazOccSerious = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>()
    {
      EnumsHelper.GetKeyValue<HazOccReportSeverity>(HazOccReportSeverity.DS),
      EnumsHelper.GetKeyValue<HazOccReportSeverity>(HazOccReportSeverity.CR),
      EnumsHelper.GetKeyValue<HazOccReportSeverity>(HazOccReportSeverity.VS),
      EnumsHelper.GetKeyValue<HazOccReportSeverity>(HazOccReportSeverity.SR)
    });

    /// <summary>
    /// The hazard occurrence incident type codes
    /// </summary>
    public static readonly System.Collections.Generic.IList<string> HazOccIncidentTypes = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>()
    {
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.IP),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.IF),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.IC),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.IE),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.IL),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.IV),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.IS),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.IA),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.IO),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.IW),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.ID)
    });

    /// <summary>
    /// The hazard occurrence accident type codes
    /// </summary>
    public static readonly System.Collections.Generic.IList<string> HazOccAccidentTypes = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>()
    {
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.CA),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.PA),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.TA)
    });

    /// <summary>
    /// The hazard occurrence observation type codes (safe and unsafe acts and conditions, and
    /// observations, from the desktop and the mobile)
    /// </summary>
    public static readonly System.Collections.Generic.IList<string> HazOccObservationTypes = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>()
    {
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.SA),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.OB),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.SO),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.SOM),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.SAM),
      EnumsHelper.GetKeyValue<HazOccTypeCodes>(HazOccTypeCodes.OBM)
    });
    /// <summary>
    /// The hazard occurrence unsafe class codes
    /// </summary>
    public static readonly System.Collections.Generic.IList<string> HazOccUnSafeTypes = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>()
    {
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.UC),
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.UA)
    });

    /// <summary>
    /// The hazard occurrence safe class codes
    /// </summary>
    public static readonly System.Collections.Generic.IList<string> HazOccSafeTypes = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>()
    {
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.SA),
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.SC)
    });

    /// <summary>
    /// The hazard occurrence class codes counted as lost time injuries
    /// </summary>
    public static readonly System.Collections.Generic.IList<string> HazOccLostTimeInjuriesCount = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>()
    {
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.FT),
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.PT),
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.PP),
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.LW)
    });

    /// <summary>
    /// The hazard occurrence class codes counted as medical treatment cases
    /// </summary>
    public static readonly System.Collections.Generic.IList<string> HazOccMedicalTreatmentCaseCount = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>()
    {
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.MT)
    });

    /// <summary>
    /// The hazard occurrence class codes counted as restricted work cases
    /// </summary>
    public static readonly System.Collections.Generic.IList<string> HazOccRestrictedWorkCaseCount = new System.Collections.ObjectModel.ReadOnlyCollection<string>(new System.Collections.Generic.List<string>()
    {
      EnumsHelper.GetKeyValue<HazOccClassCodes>(HazOccClassCodes.RC)
    });
    #endregion


    /// <summary>
    /// Message for a duplicate supplier reference. {0} is the supplier reference number and {1} is
    /// the voucher, so arguments must be passed in that order.
    /// </summary>
    public static string DuplicateInvoiceNumberMessage = "Supplier reference number ({0}) already exists for Voucher : {1}";

    #region oil log book msg

    /// <summary>
    /// Divisor applied to lube oil quantities. For example, 2500 divided by this value gives 2.5.
    /// It is a decimal, which avoids the rounding that float arithmetic would bring.
    /// </summary>
    public static decimal LubeOilDivisionConst = new decimal(1000);

    /// <summary>
    /// Comment recorded when a part is landed. It takes two arguments, {0} and {1}, in that order.
    /// </summary>
    public static string PartLandedComment = "Part landed on {0}, {1}";

    /// <summary>
    /// Comment recorded when a part is received. It takes the same two arguments as
    /// PartLandedComment.
    /// </summary>
    public static string PartReceivedComment = "Part received on {0}, {1}";

    /// <summary>
    /// Comment recorded when a part is landed from ODS. It takes only {0}, unlike
    /// PartLandedComment, which takes two arguments.
    /// </summary>
    public static string PartLandedFromODSComment = "Part landed on {0}";
    
    /// <summary>
    /// Comment recorded when an item is scrapped. It needs four arguments, {0} to {3}, where {3} is
    /// the landing form number; passing fewer makes string.Format throw a FormatException.
    /// </summary>
    public static string PartScrappedComment = "Item scrapped on {0}. Total qty. landed: {1} on {2}, Landing form number - {3}";

    /// <summary>
    /// Comment recorded when a component is landed. {0} is the port and {3} is the landing form
    /// number; four arguments are required.
    /// </summary>
    public static string ComponentLandedComment = "Component landed on Port - {0}, {1} on {2}, Landing form number - {3}";

    /// <summary>
    /// Comment recorded when a child component is landed. {0} is the parent component, so every
    /// later argument shifts up by one compared with ComponentLandedComment; five arguments are
    /// required.
    /// </summary>
    public static string ChildComponentLandedComment = "Component landed with parent component {0} on Port - {1}, {2} on {3}, Landing form number - {4}";

    /// <summary>
    /// Comment recorded when a component is received. It uses the same argument layout as
    /// ComponentLandedComment.
    /// </summary>
    public static string ComponentReceivedComment = "Component received on Port - {0}, {1} on {2}, Landing form number - {3}";

    /// <summary>
    /// Comment recorded when a child component is received. It uses the same five-argument layout
    /// as ChildComponentLandedComment.
    /// </summary>
    public static string ChildComponentReceivedComment = "Component received with parent component {0} on Port - {1}, {2} on {3}, Landing form number - {4}";
    #endregion

    /// <summary>
    /// Comment recorded when reconditioned equipment is activated and keeps its last counter
    /// reading. {0} is the date received, {1} the landing form number and {2} the activation date.
    /// </summary>
    public static string ActivatedCalibratedEquipmentRetainLastReading = "The equipment is received as reconditioned on vessel dated {0} and landing form number - {1} and retained last counter reading on activation on {2}.";

    /// <summary>
    /// Comment recorded when reconditioned equipment is activated and its meter is reset to zero.
    /// It takes the same three arguments in the same order as
    /// ActivatedCalibratedEquipmentRetainLastReading.
    /// </summary>
    public static string ActivatedCalibratedEquipmentResetToZero = "The equipment is received as reconditioned on vessel dated {0} and landing form number - {1} and meter is reset to zero on activation on {2}.";
  }
}
