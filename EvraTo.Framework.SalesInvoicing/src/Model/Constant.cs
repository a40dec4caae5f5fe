namespace EvraTo.Framework.SalesInvoicing.Model
{
    using System.Collections.Generic;
    using EvraTo.DataServices.Shared.Contracts.Common;

    /// <summary>
    /// Public constants
    /// </summary>
    public class Constant
    {
        /// <summary>
        /// Administrative tools tittle
        /// </summary>
        public const string AdministrativeToolsTitle = "Administrative Tools";

        /// <summary>
        /// Invoice operations tittle
        /// </summary>
        public const string InvoiceOperationsTitle = "Invoice Operations";

        /// <summary>
        /// Sales invoice template screen tittle
        /// </summary>
        public const string SalesInvoiceTemplateTitle = "Sales Invoice Template";

        /// <summary>
        /// Dialog title for create sales invoice
        /// </summary>
        public const string CreateSalesInvoice = "Create Sales Invoice";

        /// <summary>
        /// Title of generate sales invoice dialog
        /// </summary>
        public const string GenerateSalesInvoice = "Generate Sales Invoice";

        /// <summary>
        /// CreateInvoice icon
        /// </summary>
        public const string CreateSalesInvoiceIcon = "CreateInvoiceGeometry";

        /// <summary>
        /// Text value for second control in the visual container of management type
        /// </summary>
        public const string MultiVessel = "Multi vessel";

        /// <summary>
        /// Shortcode for multi management type
        /// </summary>
        public const string ShortCodeForMultiManagementType = "M";

        /// <summary>
        /// Management type to check
        /// </summary>
        public const string VesselManagementTypeToCheck = "Crew";

        /// <summary>
        /// Managemnt type description to be shown in comments if the vessel is of crew management type.
        /// </summary>
        public const string DefaultCrewSymbol = "C";

        /// <summary>
        /// Add Edit Copy Basic Line Item dialog view name
        /// </summary>
        public const string AddEditCopyBasicLineItemDialog = "Add/Edit/Copy Basic Line Item";

        /// <summary>
        /// Title of Basic line item dialog
        /// </summary>
        public const string BasicLineItemDialog = "Basic Line Item";

        /// <summary>
        /// Title of Add dialog
        /// </summary>
        public const string AddTitle = "Add ";

        /// <summary>
        /// Title of edit dialog
        /// </summary>
        public const string EditTitle = "Edit ";

        /// <summary>
        /// Title of copy dialog
        /// </summary>
        public const string CopyTitle = "Copy ";

        /// <summary>
        /// Using for key for dialog parameter
        /// </summary>
        public const string SelectedBasicLineItemId = "SelectedBasicLineItemId";

        /// <summary>
        /// Using for key for dialog parameter
        /// </summary>
        public const string AccountingCompanyId = "AccountingCompanyId";

        /// <summary>
        /// Using for key for dialog parameter
        /// </summary>
        public const string Title = "Title";

        /// <summary>
        /// Add Unit Of Measure dialog view name
        /// </summary>
        public const string AddUnitOfMeasure = "Add Unit Of Measure";

        /// <summary>
        /// Using for key for dialog parameter
        /// </summary>
        public const string ChartHeaderId = "ChartHeaderId";

        /// <summary>
        /// Chart Detail Messenger Token
        /// </summary>
        public const string ChartDetailMessengerToken = "Sales Invoicing";

        /// <summary>
        /// Global Invoice acknowledgment file upload, definition of file filter
        /// </summary>
        public const string CloudDocumentUploadFileFilter = "Text Files (.txt)|*.txt|Pdf Files (*.pdf)|*.pdf|bmp files (.bmp)|*.bmp|png files (.png)|*.png|CSV Files (.csv)|*.csv|GIF Files (.gif)|*.gif|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg|Excel Files (.xlsx)|*.xlsx|Word Document Files (.docx)|*.docx|Word Document Files (.doc)|*.doc|Excel Files (.xls)|*.xls |All Files|*.pdf;*.bmp;*.csv;*.gif;*.jpeg;*.jpg;*.xlsx;*.docx;*.doc;*.xls;*.txt;*.png";

        /// <summary>
        /// File filter for file upload in Invoice and memo attachment tab
        /// </summary>
        public const string AttachmentUploadFilefilter = "Pdf Files (*.pdf)|*.pdf|png files (.png)|*.png|JPEG Files (.jpeg)|*.jpeg|JPG Files (.jpg)|*.jpg";

        /// <summary>
        /// Invoice scheduler messenger token.
        /// </summary>
        public const string InvoiceSchedule = "Invoice Scheduler";

        /// <summary>
        /// Title of edit date
        /// </summary>
        public const string EditDate = "Edit Date";

        /// <summary>
        /// recharge text
        /// </summary>
        public const string Recharge = "Recharge";

        /// <summary>
        /// Default UOM for recharge recovery lines
        /// </summary>
        public const string DefaultUOMForRechargeRecoveryLines = "Each";

        /// <summary>
        /// Token to Refresh invoice list without changing search parameter.
        /// </summary>
        public const string RefreshInvoiceListWithoutChangingSearchParameter = "Refresh invoice list without changing search parameter";

        /// <summary>
        /// Token to Refresh failed list.
        /// </summary>
        public const string RefreshFailedList = "Refresh Failed List";

        /// <summary>
        /// Token to refresh document count on UI.
        /// </summary>
        public const string RefreshDocumentCountOnUIToken = "Refresh Document Count On UI Token";

        /// <summary>
        /// Report RenderType for Draft invoice
        /// </summary>
        public const string DraftWatermark = "Draft";

        /// <summary>
        /// Report RenderType for Certified Copy
        /// </summary>
        public const string CertifiedCopyWatermark = "Certified Copy";

        /// <summary>
        /// Invoice date type label
        /// </summary>
        public const string InvoiceDateType = "Invoice Date";

        /// <summary>
        /// Due date type label
        /// </summary>
        public const string DueDateType = "Due Date";

        /// <summary>
        /// email geometry
        /// </summary>
        public const string EMailGeometry = "EMailGeometry";

        /// <summary>
        /// Authorisation pending geometry.
        /// </summary>
        public const string AuthorisationPendingGeometry = "AuthorisationPendingGeometry";

        /// <summary>
        /// Geometry for delete button.
        /// </summary>
        public const string DeleteGeometry = "DeleteGeometry";

        /// <summary>
        /// To refresh the Invoice detail page memo tab
        /// </summary>
        public const string RefreshMemoTabToken = "Refresh Memo Tab Token";

        /// <summary>
        /// To refresh the Vessel Invoice detail page memo tab
        /// </summary>
        public const string RefreshSalesInvoiceMemoTabToken = "Refresh Sales Invoice Memo Tab Token";

        /// <summary>
        /// Geometry for Reverse And Create Credit Note 
        /// </summary>
        public const string ReverseAndCreateCreditNoteGeometry = "ReverseAndCreateCreditNoteGeometry";

        /// <summary>
        /// Geometry for DraftVouchersGeometry 
        /// </summary>
        public const string DraftVouchersGeometry = "DraftVouchersGeometry";

        /// <summary>
        /// Geometry for Recharge
        /// </summary>
        public const string RechargeGeometryGeometry = "RechargeGeometry";

        /// <summary>
        /// Date Type
        /// </summary>
        public const string DateType = "Date Type";

        /// <summary>
        /// Copy Sales Invoice
        /// </summary>
        public const string CopySalesInvoice = "Copy Sales Invoice";

        /// <summary>
        /// SailsInvoice issue Geometry
        /// </summary>
        public const string IssueInvoiceGeometry = "IssueInvoiceGeometry";

        /// <summary>
        /// Send To AP Geometry
        /// </summary>
        public const string AccountsPayableGeometry = "AccountsPayableGeometry";

        /// <summary>
        /// Edit Master Invoice dialog title
        /// </summary>
        public const string EditMasterInvoice = "Edit Master Invoice";

        /// <summary>
        /// Copy Master Invoice dialog title
        /// </summary>
        public const string CopyMasterInvoce = "Copy Master Invoice";

        /// <summary>
        /// Batch processing Dialog view name
        /// </summary>
        public const string BatchProcessing = "Issue Batch Processing";

        /// <summary>
        /// Invoice Summary Dialog view name
        /// </summary>
        public const string IssueInvoiceSummary = "Issue Invoice Summary";

        /// <summary>
        /// Invoice Age Constants
        /// </summary>
        public const int AgedDays30 = 30;
        /// <summary>
        /// AgedDays60 and AgedDays61 differ by one day, so a caller can treat the first as the last
        /// day of one age range and the second as the first day of the next. Keep them adjacent if
        /// either one changes.
        /// </summary>
        public const int AgedDays60 = 60;
        /// <summary>
        /// AgedDays61 is exactly AgedDays60 + 1. Moving one without the other leaves either a gap
        /// or an overlap between neighbouring ranges.
        /// </summary>
        public const int AgedDays61 = 61;
        /// <summary>
        /// These are public const values, so C# copies them into every assembly that reads them.
        /// After changing a value, rebuild those assemblies or they keep using the old number.
        /// </summary>
        public const int AgedDays90 = 90;

        #region Rate Schedule Dialog

        /// <summary>
        /// Do not recharge constant
        /// </summary>
        public const string DoNotRecharge = "Do Not Recharge";

        /// <summary>
        /// Use A Rate Multiplier constant
        /// </summary>
        public const string UseARateMultiplier = "Use A Rate Multiplier";

        /// <summary>
        /// Use As Stated constant
        /// </summary>
        public const string UseAsStated = "Use As Stated";

        /// <summary>
        /// Use Fixed Rate constant
        /// </summary>
        public const string UseFixedRate = "Use Fixed Rate";

        /// <summary>
        /// Add Rate Detail constant
        /// </summary>
        public const string AddRateDetail = "Add Rate Detail";

        /// <summary>
        /// Edit Rate Detail constant
        /// </summary>
        public const string EditRateDetail = "Edit Rate Detail";

        /// <summary>
        /// Add Rate Schedule constant
        /// </summary>
        public const string AddRateSchedule = "Add Rate Schedule";

        /// <summary>
        /// Edit Rate Schedule constant
        /// </summary>
        public const string EditRateSchedule = "Edit Rate Schedule";

        /// <summary>
        /// Invoice Issuing constant
        /// </summary>
        public const string InvoiceIssuing = "INVOICE ISSUING";

        /// <summary>
        /// This title sits among the rate schedule dialog strings and has no summary of its own.
        /// Like every const here, its text is baked into callers at compile time.
        /// </summary>
        public const string RateSchedule = "Configure Rate Schedule";

        /// <summary>
        /// Recharge and Precoding constant
        /// </summary>
        public const string RechargeAndPrecoding = "RECHARGE AND PRECODING";

        /// <summary>
        /// Add Supplier Details constant
        /// </summary>
        public const string AddSupplierDetails = "Add Supplier Details";

        /// <summary>
        /// Supplier lookup selected item constant
        /// </summary>
        public const string SupplierLookupSelectedItem = "Supplier Lookup Selected Item";

        /// <summary>
        /// Client List constant
        /// </summary>
        public const string ClientList = "ClientList";

        /// <summary>
        /// Rate schedule recharge and precoding constant
        /// </summary>
        public const string RechargeAndPrecodingType = "Recharge and Precoding Schedule";

        /// <summary>
        /// Rate schedule invoice issuing constant
        /// </summary>
        public const string InvoiceIssuingType = "Invoice Issuing Schedule";

        /// <summary>
        /// Add rate schedule recharge and precoding token constant
        /// </summary>
        public const string AddRateScheduleRPToken = "Add rate schedule recharge and precoding token";

        /// <summary>
        /// Add rate schedule invoice issusing token constant
        /// </summary>
        public const string AddRateScheduleIIToken = "Add rate schedule invoice issuing token";

        /// <summary>
        /// Add rate schedule detail token constant
        /// </summary>
        public const string AddUpdateRateScheduleDetailToken = "Add Update Rate Schedule Detail Token";

        /// <summary>
        /// Active Id
        /// </summary>
        public const string RateScheduleManagementActiveId = "A";

        /// <summary>
        /// Expired Id
        /// </summary>
        public const string RateScheduleManagementExpiredId = "E";

        /// <summary>
        /// Inactive Id
        /// </summary>
        public const string RateScheduleManagementInactiveId = "I";

        /// <summary>
        /// Active constant
        /// </summary>
        public const string RateScheduleManagementActiveDescription = "Active";

        /// <summary>
        /// Inactive constant
        /// </summary>
        public const string RateScheduleManagementInActiveDescription = "Inactive";

        /// <summary>
        /// Expired constant
        /// </summary>
        public const string RateScheduleManagementExpiredDescription = "Expired";
        #endregion

        /// <summary>
        /// Failed Default Text
        /// </summary>
        public const string FailedDefaultText = "Failed ";

        /// <summary>
        /// success Default Text
        /// </summary>
        public const string SuccessfullDefaultText = "Successfully ";

        /// <summary>
        /// Failed Title
        /// </summary>
        public const string NeedApprovalFailedTitle = "Submissions";

        /// <summary>
        /// Need Approval Tittle
        /// </summary>
        public const string NeedApprovalSuccessfullTitle = "Submitted For Approval";

        /// <summary>
        /// Approval Failed Title
        /// </summary>
        public const string ApprovedFailedTitle = "Approvals";

        /// <summary>
        /// Approved Tittle
        /// </summary>
        public const string ApprovedSuccessfullTitle = "Approved";

        /// <summary>
        /// Copy Rate Schedule
        /// </summary>
        public const string CopyRateSchedule = "Copy Rate Schedule";

        /// <summary>
        /// Default value
        /// </summary>
        public const string DefaultValue = "GLAS00000001";

        /// <summary>
        /// Vessel Administrative Tools Title
        /// </summary>
        public const string VesselAdministrativeToolsTitle = "Vessel Administrative Tools";

        /// <summary>
        /// Plus Geometry
        /// </summary>
        public const string AddGeometry = "PlusGeometry";

        /// <summary>
        /// Edit Geometry
        /// </summary>
        public const string EditGeometry = "EditGeometry";

        /// <summary>
        /// Copy Geometry
        /// </summary>
        public const string CopyGeometry = "CopyGeometry";

        /// <summary>
        /// Delete Title
        /// </summary>
        public const string DeleteTitle = "Delete";

        /// <summary>
        /// Supplier Coy Id
        /// </summary>
        public const string SupplierCoyID = "SupplierCoyID";

        /// <summary>
        /// Is credit note
        /// </summary>
        public const string IsCreditNote = "IsCreditNote";

        /// <summary>
        /// Supplier Chart Id
        /// </summary>
        public const string SupplierChartID = "SupplierChartID";

        /// <summary>
        /// Supplier Vessel Name
        /// </summary>
        public const string SupplierVesselName = "SupplierVesselName";

        /// <summary>
        /// Create From Master
        /// </summary>
        public const string CreateFromMaster = "Create From Master";

        /// <summary>
        /// Create Master Invoice Title
        /// </summary>
        public const string CreateMasterInvoiceTitle = "Create Master Invoice";

        /// <summary>
        /// Supplier Company Id
        /// </summary>
        public const string SupplierCompanyId = "SupplierCompanyId";

        /// <summary>
        /// Vessel sales invoicing messenger token.
        /// </summary>
        public const string VesselSalesInvoicingMessengerToken = "Vessel Sales Invoicing";

        /// <summary>
        /// Base Currency
        /// </summary>
        public const string BaseCurrency = "BaseCurrency";

        /// <summary>
        /// Sales invoice saved successfully
        /// </summary>
        public const string SalesInvoiceSavedSuccessfully = "Vessel sales invoice successfully saved for invoice id {0}.";

        /// <summary>
        /// Sales invoice failed to save
        /// </summary>
        public const string SalesInvoiceSaveFailed = "Failed to save sales invoice.";

        /// <summary>
        /// Using for key for dialog parameter
        /// </summary>
        public const string IsEdit = "IsEdit";

        /// <summary>
        /// Using for key for dialog parameter
        /// </summary>
        public const string IsCopyInvoice = "IsCopyInvoice";

        /// <summary>
        /// Using for key for dialog parameter
        /// </summary>
        public const string InvoiceHeaderId = "InvoiceHeaderId";

        /// <summary>
        /// Using for key for dialog parameter
        /// </summary>
        public const string IsMasterInvoice = "IsMasterInvoice";

        /// <summary>
        /// Dialog name of CreateVesselSalesInvoiceViewModel
        /// </summary>
        public const string CreateVesselSalesInvoiceViewModel = "CreateVesselSalesInvoiceViewModel";

        /// <summary>
        /// Dialog Title for create credit note invoice for vessel sales invoice
        /// </summary>
        public const string CreateCreditNoteInvoice = "Create credit note invoice";

        /// <summary>
        /// Credit Note Text
        /// </summary>
        public const string CreditNote = "Credit Note";

        /// <summary>
        /// Master Invoice Text
        /// </summary>
        public const string MasterInvoice = "Master Invoice";

        /// <summary>
        /// Invoice Text
        /// </summary>
        public const string SalesInvoice = "Sales Invoice";

        /// <summary>
        /// Edit Invoice Text
        /// </summary>
        public const string EditSalesInvoice = "Edit Sales Invoice";

        /// <summary>
        /// Edit Credit Invoice Text
        /// </summary>
        public const string EditCreditInvoice = "Edit Credit Invoice";

        /// <summary>
        /// Copy Credit Invoice Text
        /// </summary>
        public const string CopyCreditInvoice = "Copy Credit Invoice";

        /// <summary>
        /// To Refresh vessel sales invoice list without changing search parameter.
        /// </summary>
        public const string RefreshVesselInvoiceListWithoutChangingSearchParameter = "Refresh vessel sales invoice list without changing search parameter";

        /// <summary>
        /// Local Currency
        /// </summary>
        public const string LocalCurrency = "LocalCurrency";

        /// <summary>
        /// Issued On Behalf Of Vessel Company Text
        /// </summary>
        public const string IssuedOnBehalfOfVesselCompany = "IssuedOnBehalfOfVesselCompany";
        #region "Logo Upload"
        /// <summary>
        /// Image Files dialog filter
        /// </summary>
        public const string ImageFilesFilter = "All supported graphics|*.jpg;*.jpeg;*.png;*.gif|JPEG (*.jpg;*.jpeg)|*.jpg;*.jpeg|Portable Network Graphic (*.png)|*.png";

        /// <summary>
        /// Max file size of files to process is loaded into memoery, i.e. Thumbnail sizes ~ 50KB
        /// </summary>
        public const long MaxFileSizeInBytes = 51200;

        /// <summary>
        /// Invalid Logo Message
        /// </summary>
        public static string InvalidLogoMessage = "Please select a new logo. Below logo(s) are invalid {0}";
        #endregion

        /// <summary>
        /// Email subject for issued invoices.
        /// </summary>
        public const string EmailSubject = "Issued-Invoices";

        /// <summary>
        /// Invoice Success Message
        /// </summary>
        public const string MasterInvoiceSavedSuccessfully = "Master invoice successfully saved for invoice id {0}.";

        /// <summary>
        /// File filter for file upload in Invoice and memo attachment tab
        /// </summary>
        public const string AttachmentUploadFileFilterVesselSales = "Pdf Files (*.pdf)|*.pdf";

        /// <summary>
        /// Tab Header Title
        /// </summary>
        public const string VesselSalesInvoiceTemplateTitle = "Vessel Sales Invoice Template";

        /// <summary>
        /// Detail Tab Header
        /// </summary>
        public const string Detail = "DETAILS";

        /// <summary>
        /// vessel Sales Invoice Header Text
        /// </summary>
        public const string VesselSalesInvoiceHeader = "Vessel Sales Invoice";

        /// <summary>
        /// Reverce Invoice Of Credit Note Description Text
        /// </summary>
        public const string ReverseInvoiceDescripton = "CREDIT NOTE REVERSING INVOICE {0}";

        /// <summary>
        /// Reverce Credit Note Of Invoice Description Text
        /// </summary>
        public const string ReverseCreditNoteDescripton = "INVOICE REVERSING CREDIT NOTE {0}";

        /// <summary>
        /// Is Reverse Invoice Text
        /// </summary>
        public const string IsReverseInvoice = "IsReverseInvoice";

        /// <summary>
        /// Dialog title
        /// </summary>
        public const string IssueInvoices = "Issue Invoice(s)";

        /// <summary>
        /// Entity Sales Invoice Header Text
        /// </summary>
        public const string EntitySalesInvoiceHeader = "Entity Sales Invoice";

        /// <summary>
        /// Recovery text
        /// </summary>
        public const string Recovery = "Recovery";

        /// <summary>
        /// Interccompany currency ID Text
        /// </summary>
        public const string InterCompanyCurID = "USD";

        /// <summary>
        /// Preview document invoice message
        /// </summary>
        public const string PreviewDocument = "Preview Document";

        /// <summary>
        /// Document request
        /// </summary>
        public const string DocumentRequest = "DocumentRequest";

        /// <summary>
        /// No tax line code letter "E"
        /// </summary>
        public const string NoTaxLineCode = "E";

        /// <summary>
        /// Sales Invoice origin From VDM Key
        /// </summary>
        public const string SalesInvoiceOriginKey = "R";

        /// <summary>
        /// Sales Invoice header Identifier from AppId Table
        /// </summary>
        public const string invHeader = "INVHEADER";

        /// <summary>
        /// Upload Logo Message
        /// </summary>
        public const string UploadLogoTitle = "Upload Logo";

        /// <summary>
        /// Master Invoice auto template dialog name
        /// </summary>
        public const string MasterInvoiceAutoTemplateTitle = "Create Master Invoice Auto Template";

        /// <summary>
        /// Generate Billing inputs dialog dialog name.
        /// </summary>
        public const string GenerateBillingInputsTitle = "Generate Billing Inputs";

        /// <summary>
        /// Schedule Date Title
        /// </summary>
        public const string ScheduleDialogTitle = "Schedule";

        /// <summary>
        ///Customer CoyId Text
        /// </summary>
        public const string CustomerId = "CustomerId";

        /// <summary>
        /// GetScheduleDateAction Text
        /// </summary>
        public const string GetScheduleDateAction = "GetScheduleDateAction";

        /// <summary>
        /// Auto config Title Text
        /// </summary>
        public const string AutoConfigHOBRnR = "Auto Config (HOB/R&R)";

        /// <summary>
        /// Batch Invoice Detail Description
        /// </summary>
        public const string InvsrDetailDesc = "INVSRDetailDesc";

        /// <summary>
        /// Add rate schedule Pr invoice token constant
        /// </summary>
        public const string AddUpdateRateScheduleDetailPRToken = "Add Update Rate Schedule Recharge and Precoding Token";

        /// <summary>
        /// Tax Code Description
        /// </summary>
        public const string TaxCodeDescription = "Complete Tax Code";

        /// <summary>
        /// Master invoice view dialog title.
        /// </summary>
        public const string ViewMasterInvoiceTitle = "View Master Invoice";

        /// <summary>
        /// Successfull Home Server
        /// </summary>
        public const string SuccessfullHomeServer = "The Home Server Matched.";

        /// <summary>
        /// Unsuccessfull Home Server 
        /// </summary>
        public const string UnsuccessfullHomeServer = "The selected Coy is not mapped to your Home Server.";

        /// <summary>
        /// Document add token constant
        /// </summary>
        public const string DocumentAdd = "DocumentAdd";

        /// <summary>
        /// Add tax code token constant
        /// </summary>
        public const string AddTaxCodeToken = "Add tax code token";

        /// <summary>
        /// Detail export Text
        /// </summary>
        public const string DetailExport = "DetailExport";

        /// <summary>
        /// Lines export Text
        /// </summary>
        public const string LinesExport = "LinesExport";

        /// <summary>
        /// Selected HOB Customer Text
        /// </summary>
        public const string SelectedHOBCustomer = "SelectedHOBCustomer";

        /// <summary>
        /// Dialog title for Generate Invoice Batch Processing.
        /// </summary>
        public const string GenerateInvoiceBatchProcessing = "Generate Invoice Batch Processing";

        /// <summary>
        /// Dialog title for Generate Invoice Batch Details.
        /// </summary>
        public const string GenerateInvoiceBatchDetails = "Generate Invoice Batch Details";

        /// <summary>
        /// Create AutoConfig Title
        /// </summary>
        public const string CreateAutoConfigTitle = "Create Auto Config (HOB/R&R)";

        /// <summary>
        /// Get Missing Rates Button 
        /// </summary>
        public const string GetMissingRates = "Rates Missing";

        /// <summary>
        /// COyID Text
        /// </summary>
        public const string CoyID = "CoyID";

        /// <summary>
        /// Edit AutoConfig Title
        /// </summary>
        public const string EditAutoConfigTitle = "Edit Auto Config (HOB/R&R)";

        /// <summary>
        /// Map Legal Entity Title
        /// </summary>
        public const string MapLegalEntityTitle = "Map Legal Entity";

        /// <summary>
        /// Invoice Operation COnsolidated Title
        /// </summary>
        public const string InvoiceOperationsConsolidatedTitle = "Invoice Operations Consolidated";

        /// <summary>
        /// Drop down Add button
        /// </summary>
        public const string Add = "Add";

        /// <summary>
        /// Sales Invoice Status
        /// </summary>
        public const string VesselInvoiceStatus = "Vessel Invoice Status";

        /// <summary>
        /// Sales Invoice Request Approval 
        /// </summary>
        public const string RequestApproval = "Request Approval";

        /// <summary>
        /// Sales Invoice Approve 
        /// </summary>
        public const string Approve = "Approve";

        /// <summary>
        /// Sales Invoice Issue 
        /// </summary>
        public const string Issue = "Issue";

        /// <summary>
        /// Sales Invoice Reject 
        /// </summary>
        public const string Reject = "Reject";

        /// <summary>
        ///  Copy to New 
        /// </summary>
        public const string Copy = "Copy";

        /// <summary>
        ///  Attach To Email 
        /// </summary>
        public const string AttachToEmail = "Attach To Email";

        /// <summary>
        ///  Print 
        /// </summary>
        public const string Print = "Print";

        /// <summary>
        ///  View 
        /// </summary>
        public const string View = "View";

        /// <summary>
        ///  CreateMemo 
        /// </summary>
        public const string CreateMemo = "Create Memo";

        /// <summary>
        ///  Reverse 
        /// </summary>
        public const string ReverseInvoice = "Reverse Invoice";

        /// <summary>
        ///  View Attachments 
        /// </summary>
        public const string ViewAttachments = "View Attachments";

        /// <summary>
        ///  Hide Attachments 
        /// </summary>
        public const string HideAttachments = "Hide Attachments";

        /// <summary>
        /// Edit Legal Entity Title
        /// </summary>
        public const string EditLegalEntityTitle = "Edit Legal Entity - {0}";

        /// <summary>
        /// Add Legal Entity Title
        /// </summary>
        public const string AddLegalEntityTitle = "Add Legal Entity - {0}";

        /// <summary>
        /// Consolidated Invoice CoyTitle
        /// </summary>
        public const string GroupBoxTitle = "Company";

        /// <summary>
        /// Dialog name of CreateVesselSalesInvoiceConsolidatedViewModel
        /// </summary>
        public const string CreateVesselSalesInvoiceConsolidatedViewModel = "CreateVesselSalesInvoiceConsolidatedViewModel";

        /// <summary>
        /// Is Consolidated Text
        /// </summary>
        public const string IsConsolidated = "IsConsolidated";

        /// <summary>
        /// Preview Text
        /// </summary>
        public const string Preview = "Preview";

        /// <summary>
        /// Search All Results Text
        /// </summary>
        public const string SearchTextAll = "%%";

        /// <summary>
        /// Account Department Key
        /// </summary>
        public const string AccountDepartmentKey = "ACCT";

        /// <summary>
        ///  Regenerate 
        /// </summary>
        public const string Regenerate = "Regenerate";

        /// <summary>
        /// Add Vessel Sales Template Title
        /// </summary>
        public const string AddVesselSaleTemplate = "Add Vessel Sales Template";

        /// <summary>
        /// Edit Vessel Sales Template Title
        /// </summary>
        public const string EditVesselSaleTemplate = "Edit Vessel Sales Template";

        /// <summary>
        /// Copy Vessel Sales Template Title
        /// </summary>
        public const string CopyVesselSaleTemplate = "Copy Vessel Sales Template";

        /// <summary>
        /// Constants for CoyId
        /// </summary>
        public const string CoyId = "CoyId";

        /// <summary>
        /// Constants for InvoiceId
        /// </summary>
        public const string InvoiceId = "InvoiceId";

        /// <summary>
        /// Constants for CurId
        /// </summary>
        public const string CurId = "CurId";

        /// <summary>
        /// Constants for Company currency
        /// </summary>
        public const string CoyCurr = "CoyCurr";

        /// <summary>
        /// HOB Invoice Group Screen
        /// </summary>
        public const string HOBInvoiceGroup = "HOB Invoice Group";

        /// <summary>
        /// Account Assignment Screen
        /// </summary>
        public const string AccountGroupMaintainer = "Account Group Maintainer";

        /// <summary>
        /// Add Default Customer Title
        /// </summary>
        public const string AddDefaultCustomerTitle = "Add Default Customer - {0}";

        /// <summary>
        /// Add Customer Title
        /// </summary>
        public const string AddCustomerTitle = "Add Customer - {0}";

        /// <summary>
        /// Constants for RefreshList
        /// </summary>
        public const string RefreshList = "RefreshList";

        /// <summary>
        /// Entity Sales Order Messenger Token
        /// </summary>
        public const string EntitySalesOrders = "Sales Quotes & Order";

        /// <summary>
        /// Quotation Title
        /// </summary>
        public const string QuotationTitle = "Quotation";

        /// <summary>
        /// Stages Constained
        /// </summary>
        public const string StageLabel = "STAGE";

        /// <summary>
        /// Default Geometry Icon
        /// </summary>
        public const string DefaultGeometryIcon = "RequisitionGeometry";

        /// <summary>
        /// Grouop Filter Label
        /// </summary>
        public const string GroupFilterLabel = "FILTERS";

        /// <summary>
        /// Status Label
        /// </summary>
        public const string StatusesLabel = "Statuses";

        /// <summary>
        /// FilterGeometry
        /// </summary>
        public const string FilterGeometry = "FilterGeometry";

        /// <summary>
        /// SelectedGcmIdt
        /// </summary>
        public const string SelectedGcmId = "SelectedGcmId";

        /// <summary>
        /// SelectedGchIdt
        /// </summary>
        public const string SelectedGchId = "SelectedGchId";

        /// <summary>
        /// Add Group Title
        /// </summary>
        public const string AddGroupTitle = "Add Customer Group";

        /// <summary>
        /// Edit Group Title
        /// </summary>
        public const string EditGroupTitle = "Edit Customer Group";

        /// <summary>
        /// Selected Item Constants
        /// </summary>
        public const string SelectedItem = "SelectedItem";

        /// <summary>
        /// Customer List Constants
        /// </summary>
        public const string CustomerList = "CustomerList";

        /// <summary>
        /// Group List Constants
        /// </summary>
        public const string GroupList = "GroupList";

        /// <summary>
        /// Finance Geometry
        /// </summary>
        public const string FinanceGeometry = "FinanceGeometry";

        /// <summary>
        /// CLosed Status Pat Id
        /// </summary>
        public const string ClosedStatusPatId = "GLAS00000056";

        /// <summary>
        /// Canceled Status Pat Id
        /// </summary>
        public const string CanceledStatusPatId = "GLAS00000079";

        /// <summary>
        /// QuoteStage Pat Id
        /// </summary>
        public const string QuoteStagePatId = "GLAS00000049";

        /// <summary>
        /// OrderStage Pat Id
        /// </summary>
        public const string OrderStagePatId = "GLAS00000050";

        /// <summary>
        /// Entity Sales Order Geometry
        /// </summary>
        public const string EntitySalesOrderGeometry = "EntitySalesOrderGeometry";

        /// <summary>
        /// Add Order LInes Title
        /// </summary>
        public const string AddOrderLinesTitle = "Add Order Lines";

        /// <summary>
        /// Add New Product
        /// </summary>
        public const string AddNewProduct = "Add New Product";

        /// <summary>
        /// Search Sales Quotation Order Title
        /// </summary>
        public const string SearchSalesQuotationOrder = "Search Sales Quotation/Order";

        /// <summary>
        /// Print Quote Title 
        /// </summary>
        public const string PrintQuote = "Print Quote";

        /// <summary>
        /// Print Geometry
        /// </summary>
        public const string PrintGeometry = "PrintGeometry";

        /// <summary>
        /// OrderNotes Title 
        /// </summary>
        public const string OrderNotes = "OrderNotes";

        /// <summary>
        /// Action Title 
        /// </summary>
        public const string Action = "Action";

        /// <summary>
        /// Order No Title 
        /// </summary>
        public const string OrderNumber = "OrderNumber";

        /// <summary>
        /// Quote No EmailTemplate.
        /// </summary>
        public const string QuoteNoEmailTemplate = "##QuoteNo##";

        /// <summary>
        /// CoyId EmailTemplate.
        /// </summary>
        public const string CoyIdEmailTemplate = "##CoyID##";

        /// <summary>
        /// EntityName EmailTemplate.
        /// </summary>
        public const string EntityNameEmailTemplate = "##EntityName##";

        /// <summary>
        /// Entity SalesQuote OrderNumber.
        /// </summary>
        public const string EntitySalesQuoteOrderNumber = "Sales Quotes Order Number";

        /// <summary>
        /// Accounting CompanyName Constants 
        /// </summary>
        public const string AccountingCompanyName = "AccountingCompanyName";

        /// <summary>
        /// Is SalesQuoteEmail
        /// </summary>
        public const string IsSalesQuoteEmail = "IsSalesQuoteEmail";

        /// <summary>
        /// Is SalesOrderEmail
        /// </summary>
        public const string IsSalesOrderEmail = "IsSalesOrderEmail";

        /// <summary>
        /// Breakline 
        /// </summary>
        public const string BreakLine = "<br/>";

        /// <summary>
        /// Sales Quote Order 
        /// </summary>
        public const string SalesQuoteOrder = "Sales Quotes And Order";

        /// <summary>
        /// Invoice 
        /// </summary>
        public const string Invoice = "INVOICE";

        /// <summary>
        /// Sales Order Line Table
        /// </summary>
        public const string SloId = "SloId";

        /// <summary>
        /// Sales Ordder table
        /// </summary>
        public const string SomId = "SomId";

        /// <summary>
        /// Coy Id And Number value replace string
        /// </summary>
        public const string CoyIDAndOrderNumber = "##CoyIDAndOrderNumber##";

        /// <summary>
        /// ApproveOrRejectProjectDialog IsApprove Parameter 
        /// </summary>
        public const string IsApprove = "IsApprove";

        /// <summary>
        /// ProjectDesc Parameter 
        /// </summary>
        public const string ProjectDesc = "ProjectDesc";

        /// <summary>
        /// Genera Detail Title
        /// </summary>
        public const string GeneralDetail = "GeneralDetail";

        /// <summary>
        /// Customer Detail Title
        /// </summary>
        public const string CustomerDetail = "CustomerDetail";

        /// <summary>
        /// Delivery Detail Title
        /// </summary>
        public const string DeliveryDetail = "DeliveryDetail";

        /// <summary>
        /// Close Quote Reasons
        /// </summary>
        public const string CloseQuoteReasons = "CloseQuoteReasons";

        /// <summary>
        /// Project Code Analysis
        /// </summary>
        public const string ProjectCodeAnalysis = "Project Code Analysis";

        /// <summary>
        /// Dialog Title for Shipment Details.
        /// </summary>
        public static string ShipmentDetailsTitle = "Shipment Details";

        /// <summary>
        /// Dialog Title for Confirm Shipment Details.
        /// </summary>
        public static string ConfirmShipmentDetailsTitle = "Confirm Shipment Detail";

        /// <summary>
        /// Order Ackowledgement Title
        /// </summary>
        public const string OrderAckTitle = "Send Order Acknowledgement";

        /// <summary>
        /// Refresh Logs Tab List
        /// </summary>
        public const string RefreshLogsTab = "RefreshLogsTab";

        /// <summary>
        /// SioId Constant
        /// </summary>
        public const string SioId = "SioId";

        /// <summary>
        /// Refsresh Sales Order Tab
        /// </summary>
        public const string RefreshSOInvoiceTab = "RefreshSalesOrderInvoiceTab";

        /// <summary>
        /// Status Description
        /// </summary>
        public const string StatusDescription = "StatusDescription";

        /// <summary>
        /// Delivery To
        /// </summary>
        public const string DELIVERY = "DELIVERY";

        /// <summary>
        /// Dialog title Confirm Shipment
        /// </summary>
        public const string EntityConfirmShipmentTitle = "Confirm Shipment";

        /// <summary>
        /// EntityConfirmShipment Icon
        /// </summary>
        public const string EntityConfirmShipmentIcon = "ReceiptOfOrderGeometry";

        /// <summary>
        /// Shipping Detail Wizard Title.
        /// </summary>
        public const string EntityShippingDetailsWizardStepTitle = "Shipping Details";

        /// <summary>
        /// Notes And Attachment Wizard Title.
        /// </summary>
        public const string EntityNotesAttachmentWizardStepTitle = "Notes & Attachment";

        /// <summary>
        /// Delivery Address Wizard Title.
        /// </summary>
        public const string EntityDeliveryAddressWizardStepTitle = "Select Delivery Address";

        /// <summary>
        /// Upload SalesQuote Document To Cloud constant.
        /// </summary>
        public const string IsUploadQuoteDocToCloud = "IsUploadQuoteDocToCloud";

        /// <summary>
        /// Sales Quotes And Orders
        /// </summary>
        public const string SalesQuotesAndOrders = "Sales Quote & Order";

        /// <summary>
        /// Entity Sales Order Invoices
        /// </summary>
        public const string EntitySalesOrderInvoices = "Entity Sales Order Invoices";

        /// <summary>
        /// Copy Cust Group Maintainer Dialog.
        /// </summary>
        public const string CopyCustGroupMaintainerDialogView = "CopyCustGroupMaintainerDialogView";

        /// <summary>
        /// Copy Cust Group Maintainer Title.
        /// </summary>
        public const string CopyCustomerTitle = "Copy Customer";

        /// <summary>
        /// Destination Customer Company Name.
        /// </summary>
        public const string DestinationCustCmpName = "DestinationCustCmpName";

        /// <summary>
        /// Copy Customer HOB Account Mismatch Alert Message.
        /// </summary>
        public const string CopyHOBCustomerAccMismatchAlert = "Please remove the following account(s) from customer '{0}', to proceed with copying the customer.";

        /// <summary>
        /// Accounts List.
        /// </summary>
        public const string AccountsList = "Accounts";

        /// <summary>
        /// HOB Invoice Group Refresh Token is used to refresh the HOB invoice group details when the HOB customer has been updated in the add/edit customer dialog.
        /// </summary>
        public const string HOBInvoiceGroupRefreshToken = "HOBInvoiceGroupRefreshToken";

        /// <summary>
        /// Plus Geometry
        /// </summary>
        public const string PlusGeometry = "PlusGeometry";

        /// <summary>
        /// Add Period Description
        /// </summary>
        public const string AddPeriodDesc = "Add Period Desc.";

        /// <summary>
        /// Dialog Title of Add Period Description.
        /// </summary>
        public const string AddPeriodDescTitle = "Add Period Description";

        /// <summary>
        /// Constant for Selected Customer list.
        /// </summary>
        public const string SelectedCustomers = "SelectedCustomers";

        /// <summary>
        /// Delete Period Description
        /// </summary>
        public const string DeletePeriodDesc = "Delete Period Desc.";

        /// <summary>
        /// Constants for Selected Hob Customer
        /// </summary>
        public const string SelectedHmiId = "SelectedHmiId";

        /// <summary>
        /// Constants for Customer Company Id
        /// </summary>
        public const string CustomerCoyId = "CustomerCoyId";

        /// <summary>
        /// Constant for Indirect Invoicing Customer Company Id.
        /// </summary>
        public const string IndirectCustCmpId = "IndirectCustCmpId";

        /// <summary>
        /// Constant for Indirect Invoicing Customer Company Name.
        /// </summary>
        public const string IndirectCustCmpName = "IndirectCustCmpName";

        /// <summary>
        /// Constant for Indirect Invoicing Customer CoyId.
        /// </summary>
        public const string IndirectCustCoyId = "IndirectCustCoyId";

        /// <summary>
        /// Constant for Client Invoicing Customer Company Id.
        /// </summary>
        public const string ClientCustCmpId = "ClientCustCmpId";

        /// <summary>
        /// Constant for Client Invoicing Customer Company Name.
        /// </summary>
        public const string ClientCustCmpName = "ClientCustCmpName";

        /// <summary>
        /// Constant for Client Invoicing Customer CoyId.
        /// </summary>
        public const string ClientCustCoyId = "ClientCustCoyId";

        /// <summary>
        /// Tax Code List.
        /// </summary>
        public static readonly List<Lookup> TaxCodeList = new List<Lookup>()
            {
                new Lookup() {Identifier = "GLAS00000001", Description = "Zero-rated"},
                new Lookup() {Identifier = "GLAS00000002", Description = "Exempt"},
                new Lookup() {Identifier = "GLAS00000003", Description = "Standard"},
                new Lookup() {Identifier = "GLAS00000004", Description = "Reduced"},
                new Lookup() {Identifier = "GLAS00000005", Description = "Annuity"},
                new Lookup() {Identifier = "GLAS00000006", Description = "Zero-rated-FRA"}
            };

        /// <summary>
        /// The limit is 999,999,999,999, which is twelve nines. The M suffix makes it a decimal
        /// literal, so callers compare invoice amounts against it without rounding through double.
        /// </summary>
        public const decimal MaxInvoiceAmount = 999999999999M;
    }
}
