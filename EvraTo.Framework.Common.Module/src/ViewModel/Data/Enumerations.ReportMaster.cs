/*
 * Lists every report layout as one ReportMaster member. Each member from
 * PurchasingInvoiceComparatorReport at 0 through MR_Tech06LubeOilExl at 814 carries an
 * EnumValueDataAttribute holding a display Name and a KeyValue file. After 814 comes a tail of
 * bare members numbered on from 815, and these carry no Name or KeyValue. Five tail members carry
 * the attribute again as aliases: each is set equal to an earlier member and copies that member's
 * Name and KeyValue. Four tail members state an explicit number (832, 839, 975 and 1017) that
 * lands one past the alias slot or slots before it, so 831, 838, 974, 1015 and 1016 belong to no
 * member and AMOS_PERMIT_REPORT ends the list at 1034.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Static holder with no state. The enum is reached as Enumerations.ReportMaster, and the class
    /// itself cannot be instantiated.
    /// </summary>
    public static partial class Enumerations
    {
        /// <summary>
        /// Every report layout the screens can offer. Each member pairs a Name, the text a screen
        /// lists, with a KeyValue, the report file that renders it. Each member's underlying int
        /// is its zero-based position:
        /// PurchasingInvoiceComparatorReport is 0, PurchasingDefaultPortExcelReport is 1 and
        /// FundRequestMemoReport is 7. An added spelling declared as the member it names shares
        /// that member's value instead, and the entry after it states its position number.
        /// Inserting, deleting or moving one entry renumbers every
        /// entry after it. That changes the meaning of any value kept as a number, so new entries
        /// go at the end. Renaming a member changes its ToString() text and what Enum.Parse
        /// accepts, even though Name and KeyValue stay the same. The order does not group reports
        /// by area; purchasing, finance, marine, crewing and payroll entries interleave throughout.
        /// </summary>
        public enum ReportMaster
        {           
            /// <summary>
            /// As the first member this has value 0, so it is also default(ReportMaster). A field
            /// of this type that is never assigned reads as this report, not as "no report", and
            /// code that needs an empty state cannot use zero for it.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Invoice Comparator Report", KeyValue = "PurchasingInvoiceComparatorReport.rpt")]
            PurchasingInvoiceComparatorReport,

            /// <summary>
            /// The printable and Excel forms of a report are separate members with separate files.
            /// Choosing the Excel member opens a different layout, not the same layout exported.
            /// Here the file uses a short prefix while the member name is spelled out, so search
            /// for the KeyValue, not the member name, to find the layout. The printable form is the
            /// next entry.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Default Port Excel Report", KeyValue = "Purch_DefaultPortExl.rpt")]
            PurchasingDefaultPortExcelReport,

            /// <summary>
            /// Holds 2, one after its Excel partner at 1. The two KeyValues differ only by the Exl
            /// ending, Purch_DefaultPortExl against Purch_DefaultPort, while the member names
            /// differ by the whole word Excel, so a rule that maps member to file has to treat the
            /// two halves of a pair differently.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Default Port Report", KeyValue = "Purch_DefaultPort.rpt")]
            PurchasingDefaultPortReport,

            /// <summary>
            /// The Excel entry comes before its printable partner here. Pairs are not in a fixed
            /// order, so the member after an Excel entry is not necessarily its printable form.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Entity Stored Orders Excel Report", KeyValue = "Purchasing_Entity_StoredOrdersExcelReport.rpt")]
            PurchasingEntityStoredOrdersExcelReport,

            /// <summary>
            /// Holds 4, one after its Excel form at 3. Both files write Purchasing_Entity_ with two
            /// underscores while the members run PurchasingEntity together. A file name cannot be
            /// built from the member by inserting underscores unless the code knows exactly where
            /// they go, so copy the KeyValue instead.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Entity Stored Orders Report", KeyValue = "Purchasing_Entity_StoredOrdersReport.rpt")]
            PurchasingEntityStoredOrdersReport,

            /// <summary>
            /// The member name (Accounting, Auditlog) and the file name (Account, AuditLogs) use
            /// different words. Look the layout up by KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Accounting Company Audit Log Report", KeyValue = "FinanceAccountCompanyAuditLogsReport.rpt")]
            FinanceAccountingCompanyAuditlogReport,

            /// <summary>
            /// The file name contains Print, which the member name and Name do not. Search by
            /// KeyValue to find this layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Accounting Company Memo Report", KeyValue = "FinanceAccountCompanyMemoPrintReport.rpt")]
            FinanceAccountingCompanyMemoReport,

            /// <summary>
            /// The file uses the short FN_ prefix while the member name is spelled out, so the file
            /// cannot be found from the member name.
            /// </summary>
            [EnumValueDataAttribute(Name = "Fund Request Memo Report", KeyValue = "FN_FundRequestMemo.rpt")]
            FundRequestMemoReport,

            /// <summary>
            /// Holds 8. Its Excel form, PurchasingOutstandingOrderByAccountExcelReport, holds 384
            /// and sits far down the list. The entity pair holds 483 and 484. Neighbouring values
            /// therefore do not find a report's other forms; search by the shared words in the
            /// member names.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Outstanding Order By Account Report", KeyValue = "Purchasing_OutstandingOrderByAccountReport.rpt")]
            PurchasingOutstandingOrderByAccountReport,

            /// <summary>
            /// Holds 9. The Excel form holds 388, the entity printable form holds 16 and the entity
            /// Excel form holds 393. Four separate layout files cover this one report, and each
            /// needs its own member when a screen offers a choice.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Outstanding Delivery Information Report", KeyValue = "Purchasing_OutstandingDeliveryInformationReport.rpt")]
            PurchasingOutstandingDeliveryInformationReport,

            /// <summary>
            /// Holds 10. The Excel form PurchasingVesselStoredOrdersExcelReport holds 383, and its
            /// file adds Excel before Report in the same Purchasing_ stem. The entity stored orders
            /// pair is 3 and 4, with the Excel form first.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Vessel Stored Orders Report", KeyValue = "Purchasing_VesselStoredOrdersReport.rpt")]
            PurchasingVesselStoredOrdersReport,

            /// <summary>
            /// The printable file has an underscore after Purchasing and the Excel file in the next
            /// entry has none. One file name cannot be derived from the other by adding Excel.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Order Detail Report", KeyValue = "Purchasing_OrderDetailReport.rpt")]
            PurchasingOrderDetailReport,

            /// <summary>
            /// Holds 12. The entity order detail pair holds 468 and 469, and both of its files keep
            /// the Purchasing_Entity_ prefix. OrderDetailsExcelReport and OrderDetailsPdfReport in
            /// the tail hold 1018 and 1019 and carry no attribute, so neither reaches one of these
            /// files through a KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Order Detail Excel Report", KeyValue = "PurchasingOrderDetailExcelReport.rpt")]
            PurchasingOrderDetailExcelReport,

            /// <summary>
            /// Holds 13. The Excel form holds 386. The entity order status pair holds 390 and 391,
            /// and its file prefix differs from the other entity purchasing files, as noted further
            /// down.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Vessel Order Status Report", KeyValue = "Purchasing_VesselOrderStatusReport.rpt")]
            PurchasingVesselOrderStatusReport,

            /// <summary>
            /// This entry's Name is repeated by the entity variant that follows. Only the member
            /// and the KeyValue tell the two apart.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Supplier Purchase Orders Report", KeyValue = "Purchasing_SupplierPurchaseOrdersReport.rpt")]
            PurchasingSupplierPurchaseOrdersReport,

            /// <summary>
            /// Name is identical to the previous entry's. The member name and the file both carry
            /// Entity, so pick by member, not by Name.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Supplier Purchase Orders Report", KeyValue = "Purchasing_Entity_SupplierPurchaseOrdersReport.rpt")]
            PurchasingEntitySupplierPurchaseOrdersReport,

            /// <summary>
            /// Holds 16. Name, member and file all carry Entity here. Unlike the supplier purchase
            /// order pair just above, this entry can be told apart from its non-entity form at 9 by
            /// Name alone.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Entity Outstanding Delivery Information Report", KeyValue = "Purchasing_Entity_OutstandingDeliveryInformationReport.rpt")]
            PurchasingEntityOutstandingDeliveryInformationReport,

            /// <summary>
            /// Holds 17. No other member names a port manifest file, so this is the single entry
            /// for that layout and it has no Excel form in the list.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Port Manifest Report", KeyValue = "Purchasing_PortManifestReport.rpt")]
            PurchasingPortManifestReport,

            /// <summary>
            /// Holds 18. Flight itinerary has only this printable entry. No Excel or entity form of
            /// it appears anywhere in the enum.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Issue Flight Itinerary Report", KeyValue = "Purchasing_IssueFlightItineraryReport.rpt")]
            PurchasingIssueFlightItineraryReport,

            /// <summary>
            /// Holds 19. Its Excel form holds 387 and the entity pair holds 485 and 486.
            /// FinanceOrderAccrualReport at 69 and FN_PurchOrderAccruals at 655 have similar titles
            /// but are separate files, so choosing by title text alone can open the wrong layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Order Accruals Report", KeyValue = "Purchasing_OrderAccrualsReport.rpt")]
            PurchasingOrderAccrualsReport,

            /// <summary>
            /// Holds 20. The entity request-for-quotation files that follow split into a general
            /// layout (21), a service layout (22) and a spares layout (23). Each is its own file
            /// rather than a filter on one layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Request For Quotation Report", KeyValue = "Purchasing_RequestForQuotationReport.rpt")]
            PurchasingRequestForQuotationReport,

            [EnumValueDataAttribute(Name = "Purchasing Entity Request For Quotation Report", KeyValue = "Purchasing_Entity_RequestForQuotationReport.rpt")]
            PurchasingEntityRequestForQuotationReport,

            [EnumValueDataAttribute(Name = "Purchasing Entity Request For Quotation Service Report", KeyValue = "Purchasing_Entity_RequestForQuotationServiceReport.rpt")]
            PurchasingEntityRequestForQuotationServiceReport,

            [EnumValueDataAttribute(Name = "Purchasing Entity Request For Quotation Spares Report", KeyValue = "Purchasing_Entity_RequestForQuotationSparesReport.rpt")]
            PurchasingEntityRequestForQuotationSparesReport,

            /// <summary>
            /// Holds 24. The purchase order issue layout here and the freight order issue layout at
            /// 25 are separate files, and neither has an Excel form in this list.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Issue Purchase Order Report", KeyValue = "Purchasing_IssuePurchaseOrderReport.rpt")]
            PurchasingIssuePurchaseOrderReport,

            [EnumValueDataAttribute(Name = "Purchasing Issue Freight Order Report", KeyValue = "Purchasing_IssueFreightOrderReport.rpt")]
            PurchasingIssueFreightOrderReport,

            [EnumValueDataAttribute(Name = "Purchasing Notification Report", KeyValue = "Purchasing_NotificationReport.rpt")]
            PurchasingNotificationReport,

            /// <summary>
            /// Holds 27. Memo layouts exist per area, each with its own file: the company memo at
            /// 6, the general ledger memo at 33, the purchasing entity memo at 467 and the AR
            /// entity sales invoice memo at 615.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Memo Report", KeyValue = "Purchasing_MemoReport.rpt")]
            PurchasingMemoReport,

            /// <summary>
            /// Holds 28. The entity audit log form holds 466 and uses the Purchasing_Entity_ file
            /// prefix. The catalogue audit log at 557 is a further entity purchasing audit file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Audit Log Report", KeyValue = "Purchasing_AuditLogReport.rpt")]
            PurchasingAuditLogReport,

            /// <summary>
            /// The file name carries Tab, which the member name and Name lack. The entity
            /// counterpart further down follows the same file pattern.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Export Analysis Report", KeyValue = "PurchasingExportAnalysisTabReport.rpt")]
            PurchasingExportAnalysisReport,

            /// <summary>
            /// Holds 30. The Excel form holds 395 and the entity pair holds 480 and 481.
            /// FinancePendingDisputedInvoiceExcelReport at 440 and FN_VesselApDisputedInvoice at
            /// 802 are further disputed-invoice files with separate stems.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Disputed Invoices Report", KeyValue = "PurchasingDisputedInvoicesReport.rpt")]
            PurchasingDisputedInvoicesReport,

            /// <summary>
            /// Holds 31. Its Excel form at 621 uses the PUR_ prefix and the Exl ending, not
            /// Purchasing and Excel, so the two files share no common stem beyond
            /// ComparatorException.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Comparator Exception Report", KeyValue = "PurchasingComparatorExceptionReport.rpt")]
            PurchasingComparatorExceptionReport,

            /// <summary>
            /// Holds 32. Several finance areas keep their own audit log file: the company at 5, the
            /// operating chart at 48, the client chart at 49, the company bank at 50 and the
            /// account controller at 59.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance General Ledger Audit Log Report", KeyValue = "FinanceGeneralLedgerAuditLogReport.rpt")]
            FinanceGeneralLedgerAuditLogReport,

            [EnumValueDataAttribute(Name = "Finance General Ledger Memo Report", KeyValue = "FinanceGeneralLedgerMemoReport.rpt")]
            FinanceGeneralLedgerMemoReport,

            /// <summary>
            /// The member name and Name say Transaction, but the file name does not. The export
            /// form in the next entry adds Export after Report in its file name instead of before
            /// it.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance General Ledger Transaction Report", KeyValue = "FinanceGeneralLedgerReport.rpt")]
            FinanceGeneralLedgerTransactionReport,

            /// <summary>
            /// Holds 35. The export form is its own layout file, not an output setting of 34.
            /// Choosing the wrong member opens a different layout even though the Names differ only
            /// by the trailing word Export.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance General Ledger Transaction Report Export", KeyValue = "FinanceGeneralLedgerReportExport.rpt")]
            FinanceGeneralLedgerTransactionReportExport,

            /// <summary>
            /// The file shortens Invoice to Inv while Name and member spell it out. The Excel form
            /// follows with the same shortening.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Selected For Payment Report", KeyValue = "FinanceInvSelectedForPaymentReport.rpt")]
            FinanceInvoiceSelectedForPaymentReport,

            /// <summary>
            /// Holds 37. This member shortens Invoice to Inv while its printable partner at 36
            /// spells Invoice out in the member name. The two members are therefore not a plain
            /// Excel-suffix pair, and code that appends Excel to one member name will not reach the
            /// other.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Selected For Payment Excel Report", KeyValue = "FinanceInvSelectedForPaymentExcelReport.rpt")]
            FinanceInvSelectedForPaymentExcelReport,

            /// <summary>
            /// Name is the same as the earlier selected-for-payment report; only the crew file and
            /// the member differ. The next entry repeats the earlier Excel entry's Name in the same
            /// way.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Selected For Payment Report", KeyValue = "FN_InvSelectedForPaymentCrew.rpt")]
            FNInvSelectedForPaymentCrew,

            /// <summary>
            /// Shares its Name with the earlier Excel selected-for-payment entry. Use the member to
            /// tell them apart.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Selected For Payment Excel Report", KeyValue = "FN_InvSelectedForPaymentCrewExl.rpt")]
            FNInvSelectedForPaymentCrewExl,

            /// <summary>
            /// Name says Consolidated, but neither the member nor the file uses that word, so
            /// searching for it finds only this display text. This file reads InvSelectFor while
            /// the Excel partner below reads InvSelectedFor. The two files differ by more than an
            /// Excel suffix.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Selected For Payment Consolidated Report", KeyValue = "FN_InvSelectForPaymentCyvoFen.rpt")]
            FN_InvSelectForPaymentCyvoFen,

            /// <summary>
            /// Holds 41. Members 38 to 41 mix naming styles: the crew pair writes FNInv with no
            /// underscore, while this pair writes FN_Inv with one. Copy each member name exactly
            /// when referring to it in code.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Selected For Payment Consolidated Excel Report", KeyValue = "FN_InvSelectedForPaymentCyvoFenExl.rpt")]
            FN_InvSelectedForPaymentCyvoFenExl,

            /// <summary>
            /// The file says Confirmed where Name and member say Confirm. The next entry reuses
            /// this Name with a different file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Confirm Payment Report", KeyValue = "FinanceInvConfirmedForPaymentReport.rpt")]
            FinanceInvoiceConfirmPaymentReport,

            /// <summary>
            /// Same Name as the previous entry; the member and file are the ones that differ.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Confirm Payment Report", KeyValue = "FN_InvConfirmedForPaymentCyvoFen.rpt")]
            FNInvConfirmedForPaymentCyvoFen,

            /// <summary>
            /// Holds 44. The finalise step has a consolidated form at 45 but no crew form, unlike
            /// the selected-for-payment group. The crew confirm-payment layout sits much later at
            /// 799.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Finalise Payment Report", KeyValue = "FinanceInvoiceFinalisePaymentReport.rpt")]
            FinanceInvoiceFinalisePaymentReport,

            /// <summary>
            /// Name says Consolidated while the member and file use a suffix shared with other FN_
            /// entries. Search by member or KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Finalise Payment Consolidated Report", KeyValue = "FN_InvoiceFinalisePaymentCyvoFen.rpt")]
            FN_InvoiceFinalisePaymentCyvoFen,

            /// <summary>
            /// Holds 46. The sales invoice memo at 220 and the sales invoice audit logs at 221
            /// share the FinanceSalesInvoice stem but are separate files. The entity sales invoice
            /// memo at 482 uses the Finance_Entity_ prefix.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Sales Invoice Report", KeyValue = "FinanceSalesInvoiceReport.rpt")]
            FinanceSalesInvoiceReport,

            [EnumValueDataAttribute(Name = "Finance Chart Detail Report", KeyValue = "FinanceChartDetailReport.rpt")]
            FinanceChartDetailReport,

            [EnumValueDataAttribute(Name = "Finance Operating Chart Audit Log Report", KeyValue = "FinanceOperatingChartAuditLogReport.rpt")]
            FinanceOperatingChartAuditLogReport,

            [EnumValueDataAttribute(Name = "Finance Client Chart Audit Log Report", KeyValue = "FinanceClientChartAuditLogReport.rpt")]
            FinanceClientChartAuditLogReport,

            [EnumValueDataAttribute(Name = "Finance Company Bank Audit Log Report", KeyValue = "FinanceCompanyBankAuditLogReport.rpt")]
            FinanceCompanyBankAuditLogReport,

            /// <summary>
            /// Holds 51. Role details and control permissions (58) sit among finance entries.
            /// RolePermissions at 852 and UserPermissions at 853 in the tail carry no attribute, so
            /// they have no Name or KeyValue of their own.
            /// </summary>
            [EnumValueDataAttribute(Name = "User Role Details Report", KeyValue = "UserRoleDetailsReport.rpt")]
            UserRoleDetailsReport,

            /// <summary>
            /// Holds 52. The commitment group continues with account sequence at 204 and listing at
            /// 205, whose Excel forms are 360 and 359. The numbered entity commitment variants
            /// start at 574.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Commitment Details Report", KeyValue = "FinanceCommitmentDetailsReport.rpt")]
            FinanceCommitmentDetailsReport,

            /// <summary>
            /// Holds 53. Its Excel form follows at 54, and that file inserts Excel just before
            /// Report, so the pair differs by one word in member, Name and file alike.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Latest Currency Rate Report", KeyValue = "FinanceLatestCurrencyRateReport.rpt")]
            FinanceLatestCurrencyRateReport,

            [EnumValueDataAttribute(Name = "Finance Latest Currency Rate Excel Report", KeyValue = "FinanceLatestCurrencyRateExcelReport.rpt")]
            FinanceLatestCurrencyRateExcelReport,

            /// <summary>
            /// Holds 55. The Excel form holds 614 as FNAccLeftMgtWithAPActiveExl, with a short FN_
            /// file that shortens Management to Mgt. That member shares no stem with this long
            /// name, so it is found only by value or KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Account Left Management With AP Active Report", KeyValue = "FinanceAccountLeftManagementWithAPActiveReport.rpt")]
            FinanceAccountLeftManagementWithAPActiveReport,

            /// <summary>
            /// Holds 56. The Excel form at 57 places Excel before List, not before Report, in the
            /// member, the Name and the file. Appending Excel before Report would name a file that
            /// is not listed.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Account Fixed Asset List Report", KeyValue = "FinanceAccountFixedAssetListReport.rpt")]
            FinanceAccountFixedAssetListReport,

            [EnumValueDataAttribute(Name = "Finance Account Fixed Asset Excel List Report", KeyValue = "FinanceAccountFixedAssetExcelListReport.rpt")]
            FinanceAccountFixedAssetExcelListReport,

            [EnumValueDataAttribute(Name = "Control Permissions Report", KeyValue = "ControlPermissionsReport.rpt")]
            ControlPermissionsReport,

            [EnumValueDataAttribute(Name = "Finance Account Controller Audit Log Report", KeyValue = "FinanceAccountControllerAuditLogReport.rpt")]
            FinanceAccountControllerAuditLogReport,

            /// <summary>
            /// Holds 60. Its Excel form sits much later at 496, beyond the entity ledger entries,
            /// rather than next to this entry.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Client Chart Mapping Report", KeyValue = "FinanceClientChartMappingReport.rpt")]
            FinanceClientChartMappingReport,

            /// <summary>
            /// Holds 61. The entity form here and the vessel form at 63 are separate roll-and-clear
            /// files whose names differ only by Entity or Vessel, with a data extract entry between
            /// them.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Entity Roll And Clear Report", KeyValue = "FinanceEntityRollAndClearReport.rpt")]
            FinanceEntityRollAndClearReport,

            /// <summary>
            /// Holds 62. Data extract layouts are spread across the list, at 62, 238, 272, 273, 362
            /// to 368, 370 to 372 and 491, and each is a separate file. The entry at 369 sits among
            /// them but is a client chart month transaction layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Saga Data Extract Report", KeyValue = "FinanceSagaDataExtractReport.rpt")]
            FinanceSagaDataExtractReport,

            [EnumValueDataAttribute(Name = "Finance Vessel Roll And Clear Report", KeyValue = "FinanceVesselRollAndClearReport.rpt")]
            FinanceVesselRollAndClearReport,

            /// <summary>
            /// Holds 64. The revaluation group is sales invoice header (64), payable invoice header
            /// (65) and single currency admin (66). Their Excel forms were placed far later, at
            /// 533, 531 and 530, in the reverse order.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Header Sales Reval Report", KeyValue = "FinanceInvoiceHeaderSalesRevalReport.rpt")]
            FinanceInvoiceHeaderSalesRevalReport,

            [EnumValueDataAttribute(Name = "Finance Invoice Header AccPayable Reval Report", KeyValue = "FinanceInvoiceHeaderAccPayableRevalReport.rpt")]
            FinanceInvoiceHeaderAccPayableRevalReport,

            [EnumValueDataAttribute(Name = "Finance Single Currency Reval Admin Report", KeyValue = "FinanceSingleCurrencyRevalAdminReport.rpt")]
            FinanceSingleCurrencyRevalAdminReport,

            /// <summary>
            /// Holds 67. This GL form and the plain settlement form at 68 are separate files whose
            /// names differ only by the letters GL.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Inter Company Settlement GL Report", KeyValue = "FinanceInterCompanySettlementGLReport.rpt")]
            FinanceInterCompanySettlementGLReport,

            [EnumValueDataAttribute(Name = "Finance Inter Company Settlement Report", KeyValue = "FinanceInterCompanySettlementReport.rpt")]
            FinanceInterCompanySettlementReport,

            /// <summary>
            /// Holds 69. Its export form is at 72, three places on, with the two operational cost
            /// drill-down entries in between. Pairs in this area are not adjacent.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Order Accrual Report", KeyValue = "FinanceOrderAccrualReport.rpt")]
            FinanceOrderAccrualReport,

            /// <summary>
            /// Holds 70. The internal form here and the period form at 71 have Excel forms at 430
            /// and 431. Those Names write DrillDown as one word while these Names write Drill Down.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Operational Cost Drill Down Internal Report", KeyValue = "FinanceOperationalCostDrillDownInternalReport.rpt")]
            FinanceOperationalCostDrillDownInternalReport,

            [EnumValueDataAttribute(Name = "Finance Operational Cost Drill Down Period Report", KeyValue = "FinanceOperationalCostDrillDownPeriodReport.rpt")]
            FinanceOperationalCostDrillDownPeriodReport,

            [EnumValueDataAttribute(Name = "Finance Order Accrual Report Export", KeyValue = "FinanceOrderAccrualReportExport.rpt")]
            FinanceOrderAccrualReportExport,

            /// <summary>
            /// Holds 73. The export form at 74 writes export in lower case at the end of its Name
            /// while its file writes Export, so a case-sensitive comparison of the Name against the
            /// file stem differs there.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Accrual Report", KeyValue = "FinanceInvoiceAccrualReport.rpt")]
            FinanceInvoiceAccrualReport,

            [EnumValueDataAttribute(Name = "Finance Invoice Accrual Report export", KeyValue = "FinanceInvoiceAccrualReportExport.rpt")]
            FinanceInvoiceAccrualReportExport,

            /// <summary>
            /// This entry and the next share one Name. This file has no Excel in its name while the
            /// next one's does, so only the file tells the printable form from the Excel form.
            /// </summary>
            [EnumValueDataAttribute(Name = "Entity finance Invoice Accrual Report export", KeyValue = "Finance_Entity_InvoiceAccrualReport.rpt")]
            EntityFinanceInvoiceAccrualReportExport,

            /// <summary>
            /// Holds 76. Its member adds Excel after Export, so members 75 and 76 differ by that
            /// one trailing word.
            /// </summary>
            [EnumValueDataAttribute(Name = "Entity finance Invoice Accrual Report export", KeyValue = "Finance_Entity_InvoiceAccrualExcelReport.rpt")]
            EntityFinanceInvoiceAccrualReportExportExcel,

            /// <summary>
            /// Holds 77. Cancel order has no Excel or entity form in this list, so this value is
            /// the only member whose KeyValue names that layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Cancel Order Report", KeyValue = "PurchasingCancelOrderReport.rpt")]
            PurchasingCancelOrderReport,

            /// <summary>
            /// The file name ends in Report but the Name and member do not.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Engine Log Book Details", KeyValue = "MarineEngineLogBookDetailsReport.rpt")]
            MarineEngineLogBookDetails,

            /// <summary>
            /// Holds 79, and its Excel form holds 80. RunningHoursListReport in the tail holds 1002
            /// and carries no attribute, so it has no KeyValue even though its name echoes this
            /// entry.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Running Hours List Report", KeyValue = "MarineRunningHoursListReport.rpt")]
            MarineRunningHoursListReport,

            [EnumValueDataAttribute(Name = "Marine Running Hours List Excel Report", KeyValue = "MarineRunningHoursListExcelReport.rpt")]
            MarineRunningHoursListExcelReport,

            /// <summary>
            /// Holds 81. The vessel certificate layout itself is 86, and this audit log form is a
            /// separate file. The SIRE certificate layout is 82 and the PMS certificate layout is
            /// 87.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Vessel Certificate Audit Logs Report", KeyValue = "MarineVesselCertificateAuditLogsReport.rpt")]
            MarineVesselCertificateAuditLogsReport,

            [EnumValueDataAttribute(Name = "Marine SIRE Certificate Report", KeyValue = "MarineSIRECertificateReport.rpt")]
            MarineSIRECertificateReport,

            /// <summary>
            /// This Name is repeated by the third entry below it, which points to a different file.
            /// The crew variant sits between them.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Remittance Advice Report", KeyValue = "FinanceRemittanceAdviceReport.rpt")]
            FinanceRemittanceAdviceReport,
            /// <summary>
            /// Holds 84. The member keeps the file's FN_ prefix and appends Report, while the file
            /// stops at Crew. The file name is therefore the member name minus its last word.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Remittance Advice Crew Report", KeyValue = "FN_RemittanceAdviceCrew.rpt")]
            FN_RemittanceAdviceCrewReport,

            /// <summary>
            /// Same Name as the remittance advice entry two above. The member ends in NS and the
            /// file uses a different suffix, so select by member.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Remittance Advice Report", KeyValue = "FN_RemittanceAdviceCyvoFen.rpt")]
            FinanceRemittanceAdviceReportNS,

            [EnumValueDataAttribute(Name = "Marine Vessel Certificate Report", KeyValue = "MarineVesselCertificateReport.rpt")]
            MarineVesselCertificateReport,

            /// <summary>
            /// The file name starts with Marine while the member name does not. Search by KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "PMS Certificate Report", KeyValue = "MarinePMSCertificateReport.rpt")]
            PMSCertificateReport,

            /// <summary>
            /// These three CV entries use a short label as Name rather than a full report title, so
            /// that label is all a list of Names shows. Each label has its own file.
            /// </summary>
            [EnumValueDataAttribute(Name = "BGI", KeyValue = "CrewingCurriculumVitaeBGIReport.rpt")]
            CrewingCurriculumVitaeBGIReport,


            /// <summary>
            /// Holds 89. The three short-labelled CV entries hold 88, 89 and 90. The CV layouts at
            /// 382 and 801 keep other file naming, with spaces or hyphens that must match exactly.
            /// </summary>
            [EnumValueDataAttribute(Name = "ITM", KeyValue = "CrewingCurriculumVitaeITMReport.rpt")]
            CrewingCurriculumVitaeITMReport,

            [EnumValueDataAttribute(Name = "EvraTo", KeyValue = "CrewingCurriculumVitaeEvraToReport.rpt")]
            CrewingCurriculumVitaeEvraToReport,

            /// <summary>
            /// The work-and-rest files use WKR where the member names spell the words out. Search
            /// the files for WKR to find this group.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Work And Rest Variance Report", KeyValue = "MarineWKRVarianceReport.rpt")]
            MarineWorkAndRestVarianceReport,

            /// <summary>
            /// The member calls this the monthly report, while the file and Name say crew monthly
            /// hours. Member name and file name share only part of their words.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine WKR Crew Monthly Hours Report", KeyValue = "MarineWKRCrewMonthlyHoursReport.rpt")]
            MarineWorkAndRestMonthlyReport,

            /// <summary>
            /// Holds 93. The daily and admin (94) files write WKR while both Names spell the words
            /// out. The monthly entry at 92 does the reverse: its Name uses WKR.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Work And Rest Crew Daily Hours Report", KeyValue = "MarineWKRCrewDailyHoursReport.rpt")]
            MarineWorkAndRestDailyReport,

            [EnumValueDataAttribute(Name = "Marine Work And Rest Admin Report", KeyValue = "MarineWKRAdminReport.rpt")]
            MarineWorkAndRestAdminReport,

            /// <summary>
            /// The blank template is its own file, separate from the monthly hours layout above.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Work And Rest Crew Monthly Blank Template Report", KeyValue = "MarineWKRCrewMonthlyBlankTemplateReport.rpt")]
            MarineWorkAndRestCrewMonthlyBlankTemplateReport,

            /// <summary>
            /// This Name is reused by the Excel comparison entry much further down. Name alone does
            /// not say which form is meant.
            /// </summary>
            [EnumValueDataAttribute(Name = "Invoice comparison Report", KeyValue = "PurchasingInvoiceComparisonReport.rpt")]
            PurchasingInvoiceComparisonReport,

            /// <summary>
            /// This Name is shared with the next entry and with a later Excel entry, three members
            /// in all, each with its own file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Work And Rest Crew Monthly Summary Report", KeyValue = "MarineWKRCrewMonthlySummaryReport.rpt")]
            MarineWorkAndRestCrewMonthlySummaryReport,

            /// <summary>
            /// Same Name as the previous entry. The member ends in New and the file spells out
            /// WorkAndRest instead of WKR, so the two layouts are not interchangeable.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Work And Rest Crew Monthly Summary Report", KeyValue = "MarineWorkAndRestCrewMonthlySummaryReport.rpt")]
            MarineWorkAndRestCrewMonthlySummaryReportNew,

            /// <summary>
            /// Holds 99, and the details form holds 100. The Names spell out Risk Assessment where
            /// members and files write RA. The vessel RA list pair at 658 and 659 uses short MR_
            /// files.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Risk Assessment Vessel Listing Report", KeyValue = "MarineRAVesselListingReport.rpt")]
            MarineRAVesselListingReport,

            [EnumValueDataAttribute(Name = "Marine Risk Assessment Vessel Listing Details Report", KeyValue = "MarineRAVesselListingDetailsReport.rpt")]
            MarineRAVesselListingDetailsReport,

            /// <summary>
            /// Holds 101. The sales invoice audit logs form at 221 and the entity sales invoice
            /// audit log at 495 are separate files with the same purpose in other areas.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Audit Logs Report", KeyValue = "FinanceInvoiceAuditLogsReport.rpt")]
            FinanceInvoiceAuditLogsReport,

            /// <summary>
            /// Holds 102. The Excel form is 103 and the detail form is 104, so this generic listing
            /// group fills three consecutive values.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Risk Assessment Generic Listing Report", KeyValue = "MarineRAGenericListingReport.rpt")]
            MarineRAGenericListingReport,

            /// <summary>
            /// The Excel file uses the short MR_ form while the printable entries around it use
            /// long names. The pair cannot be matched by file name.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Risk Assessment Generic Listing Excel Report", KeyValue = "MR_RAGenericListingExl.rpt")]
            MarineRAGenericListingExcelReport,

            [EnumValueDataAttribute(Name = "Marine Risk Assessment Generic Listing Detail Report", KeyValue = "MarineRAGenericListingDetailReport.rpt")]
            MarineRAGenericListingDetailReport,

            /// <summary>
            /// Holds 105. The crew form of the invoice memo print holds 800 and uses a short FN_
            /// file ending in Crew. The two files share no common prefix.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Memo Print Report", KeyValue = "FinanceInvoiceMemoPrintReport.rpt")]
            FinanceInvoiceMemoPrintReport,

            /// <summary>
            /// Holds 106. The by-location printable form sits here, while the by-component
            /// printable form is at 112, after the two Excel forms at 107 and 108.
            /// Inventory_By_Location_Excel and Inventory_By_Location_PDF in the tail hold 1013 and
            /// 1014 and carry no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inventory Update By Location Report", KeyValue = "MarineInventoryUpdateByLocationReport.rpt")]
            MarineInventoryUpdateByLocationReport,

            /// <summary>
            /// The prefix here is written Mr_, not MR_ as in other entries. Keep this exact casing
            /// when renaming the file or matching KeyValue strings.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inventory Update By Location Excel Report", KeyValue = "Mr_InventUpdateByLocationExl.rpt")]
            MarineInventoryUpdateByLocationExcelReport,

            /// <summary>
            /// Same Mr_ casing as the previous entry; the file also shortens Component to Compo.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inventory Update By Component Excel Report", KeyValue = "Mr_InventUpdateByCompoExl.rpt")]
            MarineInventoryUpdateByComponentExcelReport,

            /// <summary>
            /// Holds 109. ComponentListingReport in the tail holds 1008 and carries no attribute,
            /// so it has no KeyValue even though its name echoes this one.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Component Listing Report", KeyValue = "MarineComponentListingReport.rpt")]
            MarineComponentListingReport,

            /// <summary>
            /// Holds 110. WorkBasketListingReport in the tail holds 1027 and has no attribute. The
            /// work basket survey Excel form with a file is 647.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Work Basket Listing Report", KeyValue = "MarineWorkBasketListingReport.rpt")]
            MarineWorkBasketListingReport,

            /// <summary>
            /// Holds 111. This list detail form and the work basket detail form at 124 are separate
            /// files; only this one has List in its stem.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Work Basket List Detail Report", KeyValue = "MarineWorkBasketListDetailReport.rpt")]
             MarineWorkBasketListDetailReport,

            [EnumValueDataAttribute(Name = "Marine Inventory Update By Component Report", KeyValue = "MarineInventoryUpdateByComponentReport.rpt")]
            MarineInventoryUpdateByComponentReport,

            /// <summary>
            /// Holds 113, and the details form is 133. MaintainanceHistory and
            /// MaintenanceHistoryDetails in the tail hold 1029 and 1030 without attributes.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Maintenance History List Report", KeyValue = "MarineMaintenanceHistoryListReport.rpt")]
            MarineMaintenanceHistoryListReport,

            /// <summary>
            /// The file name leaves out Emission, which the member and Name include.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Vessel Waste Emission Summary Report", KeyValue = "MarineVesselWasteSummaryReport.rpt")]
            MarineVesselWasteEmissionSummaryReport,

            /// <summary>
            /// Holds 115. This Name keeps EM as the file does, whereas the Names for 164 and 166
            /// spell out the words that their files shorten to EM.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine EM Discharge Summary Excel Report", KeyValue = "MarineEMDischargeSummaryExcelReport.rpt")]
            MarineEMDischargeSummaryExcelReport,

            /// <summary>
            /// Holds 116. The tail member OzoneDepletingSubstancesReport holds 832, not this value,
            /// and has no attribute, so the two names do not share a KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Ozone Depleting Substances Report", KeyValue = "MarineOzoneDepletingSubstancesReport.rpt")]
            MarineOzoneDepletingSubstancesReport,

            /// <summary>
            /// Holds 117. Component listing (109), component class listing (137) and component
            /// explorer (569) are further component layouts, each with its own file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Component Details Report", KeyValue = "MarineComponentDetailsReport.rpt")]
            MarineComponentDetailsReport,

            /// <summary>
            /// The file name shares no wording with the member or Name. Searching for the member's
            /// words will not find this layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Vessel Waste Emission Listing Report", KeyValue = "MarineCO2EmissionReport.rpt")]
            MarineVesselWasteEmissionListingReport,

            /// <summary>
            /// The file name ends in Details without Report, unlike the member name.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Garbage Waste Details Report", KeyValue = "MarineGarbageWasteDetails.rpt")]
            MarineGarbageWasteDetailsReport,

            /// <summary>
            /// These three Names are short discharge titles, while the member and file names
            /// describe oil record book reports. Search by member or KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Cargo Discharge Report", KeyValue = "MarineOilRecordBookForCargoWasteReport.rpt")]
            MarineOilRecordBookForCargoWasteReport,

            /// <summary>
            /// Holds 121. The tail alias SludgeWasteDischargeReport is set equal to this member, so
            /// both names mean 121 and both carry this same Name and KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Sludge Waste Discharge Report", KeyValue = "MarineOilRecordBookForSludgeWasteReport.rpt")]
            MarineOilRecordBookForSludgeWasteReport,

            /// <summary>
            /// Holds 122. Enum.ToString on 122 may return this name or its tail alias
            /// OilyWaterWasteDischargeReport, and which one it returns is not guaranteed. Code that
            /// stores ToString output cannot count on getting either spelling.
            /// </summary>
            [EnumValueDataAttribute(Name = "Oily Water Waste Discharge Report", KeyValue = "MarineOilRecordBookForOilWaterReport.rpt")]
            MarineOilRecordBookForOilWaterReport,

            /// <summary>
            /// The member and the Name start with different words from the file, which says Crewing
            /// and Certificate. Only ExperienceMatrix is shared.
            /// </summary>
            [EnumValueDataAttribute(Name = "Oil Major Crew Experience Matrix Report", KeyValue = "CrewingExperienceCertificateMatrixReport.rpt")]
            CrewOilMajorExperienceMatrixReport,

            /// <summary>
            /// Holds 124. VesselWorkbasketDetails in the tail holds 1032 and has no attribute, so
            /// it does not reach this file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Work Basket Detail Report", KeyValue = "MarineWorkBasketDetailReport.rpt")]
            MarineWorkBasketDetailReport,

            /// <summary>
            /// Holds 125. The overview form is 165 and the toolbox form is 127.
            /// JobSafetyAnalysisOverview in the tail holds 872 and has no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Job Safety Analysis Report", KeyValue = "MarineJobSafetyAnalysisReport.rpt")]
            MarineJobSafetyAnalysisReport,

            /// <summary>
            /// Name shortens the wording to QA while the member and file spell it out.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inspection QA Report", KeyValue = "MarineInspectionQuestionAnswerReport.rpt")]
            MarineInspectionQuestionAnswerReport,

            [EnumValueDataAttribute(Name = "Marine Toolbox Job Safety Analysis Report", KeyValue = "MarineToolboxJobSafetyAnalysisReport.rpt")]
            MarineToolboxJobSafetyAnalysisReport,

            /// <summary>
            /// Holds 128. Its Excel form at 783 uses a short MR_ file that writes Spares, plural,
            /// where this file writes Spare.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Spare Listing Report", KeyValue = "MarineSpareListingReport.rpt")]
            MarineSpareListingReport,

            /// <summary>
            /// Holds 129. The Excel form at 717 is MR_DefectManagerListingExl and the details form
            /// is 142. The hotel defect manager details form at 254 is a separate file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Defect Manager Listing Report", KeyValue = "MarineDefectManagerListingReport.rpt")]
            MarineDefectManagerListingReport,

            /// <summary>
            /// The HazOcc member names here are shortened, while Name and file spell the words out.
            /// The file names also drop HazOcc, so search by KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine HazOcc Vessel Incident Report", KeyValue = "MarineVesIncidentReport.rpt")]
            MarineHazOccVesselIncReport,

            [EnumValueDataAttribute(Name = "Marine HazOcc Investigation Report", KeyValue = "MarineIncidentInvestigationReport.rpt")]
            MarineHazOccInvReport,

            /// <summary>
            /// The file name contains Blk, which is in neither the member nor the Name.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine HazOcc Witness Report", KeyValue = "MarineIncidentBlkWitnessReport.rpt")]
            MarineHazOccWtnReport,

            [EnumValueDataAttribute(Name = "Marine Maintenance History Details Report", KeyValue = "MarineMaintenanceHistoryDetailsReport.rpt")]
            MarineMaintenanceHistoryDetailsReport,

            /// <summary>
            /// Holds 134. AllCrewILOReport at 955 and Crew_ILO at 961 in the tail carry no
            /// attribute and are separate values from this one.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Crew ILO Report", KeyValue = "MarineCrewILOReport.rpt")]
            MarineCrewILOReport,

            /// <summary>
            /// Holds 135, and the 14A component form is 136. Their Excel forms are 784 and 785,
            /// with short MR_ files that shorten the wording further.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Critical Spare Listing Tech 14B Report", KeyValue = "MarineCriticalSpareListingTech14BReport.rpt")]
            MarineCriticalSpareListingTech14BReport,

            [EnumValueDataAttribute(Name = "Marine Critical Component Listing Tech 14A Report", KeyValue = "MarineCriticalComponentListingTech14AReport.rpt")]
            MarineCriticalComponentListingTech14AReport,

            [EnumValueDataAttribute(Name = "Marine Component Class Listing Report", KeyValue = "MarineComponentClassListingReport.rpt")]
            MarineComponentClassListingReport,

            /// <summary>
            /// Holds 138. The voyage layouts run 138 to 141 and continue at 143 to 145 and at 147,
            /// with defect manager details (142) and spare forecast (146) in between, so the voyage
            /// group is not contiguous.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Voyage Sea Passage Report", KeyValue = "MarineVoyageSeaPassageReport.rpt")]
            MarineVoyageSeaPassageReport,

            /// <summary>
            /// Holds 139. The fleet form of the port call report is 252, and the last-ten-ports
            /// layout is 697 with a short MR_ file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Voyage Port Call Report", KeyValue = "MarineVoyagePortCallReport.rpt")]
            MarineVoyagePortCallReport,

            [EnumValueDataAttribute(Name = "Marine Voyage ROB Report", KeyValue = "MarineVoyageROBReport.rpt")]
            MarineVoyageROBReport,

            /// <summary>
            /// Holds 141, and the multi-vessel noon form is 241. Each is its own file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Voyage Noon Report", KeyValue = "MarineVoyageNoonReport.rpt")]
            MarineVoyageNoonReport,

            [EnumValueDataAttribute(Name = "Marine Defect Manager Details Report", KeyValue = "MarineDefectManagerDetailsReport.rpt")]
            MarineDefectManagerDetailsReport,

            [EnumValueDataAttribute(Name = "Marine Voyage Activity Report", KeyValue = "MarineVoyageActivityReport.rpt")]
            MarineVoyageActivityReport,

            [EnumValueDataAttribute(Name = "Marine Voyage Cargo Tab Details Report", KeyValue = "MarineVoyageCargoTabDetailsReport.rpt")]
            MarineVoyageCargoTabDetailsReport,

            /// <summary>
            /// Holds 145. Its Excel form at 657 uses a short MR_ file with Exl, not the long Marine
            /// stem.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Voyage Cargo Performance Report", KeyValue = "MarineVoyageCargoPerformanceReport.rpt")]
            MarineVoyageCargoPerformanceReport,

            [EnumValueDataAttribute(Name = "Marine Spare Forecast Report", KeyValue = "MarineSpareForecastReport.rpt")]
            MarineSpareForecastReport,

            [EnumValueDataAttribute(Name = "Marine Voyage Delays And Deviations Report", KeyValue = "MarineVoyageDelaysAndDeviationsReport.rpt")]
            MarineVoyageDelaysAndDeviationsReport,

            /// <summary>
            /// Holds 148. The Excel form is 149 and the causes form is 174, which is a separate
            /// layout rather than a section of this one.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inspection Ship Security Assessment Report", KeyValue = "MarineInspectionShipSecurityAssessmentReport.rpt")]
            MarineInspectionShipSecurityAssessmentReport,

            [EnumValueDataAttribute(Name = "Marine Inspection Ship Security Assessment Excel Report", KeyValue = "MarineInspectionShipSecurityAssessmentExcelReport.rpt")]
            MarineInspectionShipSecurityAssessmentExcelReport,

            /// <summary>
            /// Holds 150. TmsaReport in the tail holds 937 and has no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inspection TMSA Report", KeyValue = "MarineInspectionTMSAReport.rpt")]
            MarineInspectionTMSAReport,

            /// <summary>
            /// Holds 151, and the overall form is 152. Both manager overview layouts are Excel
            /// files only; no printable form appears in the list.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inspection Manager Overview Vessel Excel Report", KeyValue = "MarineInspectionManagerOverviewVesselExcelReport.rpt")]
            MarineInspectionManagerOverviewVesselExcelReport,

            [EnumValueDataAttribute(Name = "Marine Inspection Manager Overview Excel Report", KeyValue = "MarineInspectionManagerOverviewExcelReport.rpt")]
            MarineInspectionManagerOverviewExcelReport,

            /// <summary>
            /// Holds 153. InspectionSummary, InspectionSummary_Excel and InspectionSummary_Pdf in
            /// the tail hold 931 to 933 and have no attribute, so none of them carries a KeyValue
            /// for this file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inspection Summary Report", KeyValue = "MarineInspectionSummaryReport.rpt")]
            MarineInspectionSummaryReport,

            /// <summary>
            /// This Name is repeated by the next entry. Only the member and file show which one is
            /// the Excel layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inventory Value FIFO Report", KeyValue = "MarineInventoryValueFIFOReport.rpt")]
            MarineInventoryValueFIFOReport,

            /// <summary>
            /// Same Name as the previous entry. The member and file name say Excel; the Name does
            /// not.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inventory Value FIFO Report", KeyValue = "MarineInventoryValueFIFOExcelReport.rpt")]
            MarineInventoryValueFIFOExcelReport,

            /// <summary>
            /// This entry and the next share one Name. The member uses FnEnt while the file uses
            /// FN_ENT_, so the casing differs between member and file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Entity Inventory Value FIFO Report", KeyValue = "FN_ENT_InventoryValue.rpt")]
            FnEntInventoryValue,

            /// <summary>
            /// Holds 157. PURENTInventoryValue at 633 and its Exl form at 634 are a further pair of
            /// inventory value files, with a PUR_ENT_ prefix instead of FN_ENT_.
            /// </summary>
            [EnumValueDataAttribute(Name = "Entity Inventory Value FIFO Report", KeyValue = "FN_ENT_InventoryValueExl.rpt")]
            FnEntInventoryValueExl,

            /// <summary>
            /// Holds 158. Inadequacy in the tail holds 824 and has no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Environment Manager Inadequacy Report", KeyValue = "MarineEnvironmentManagerInadequacyReport.rpt")]
            MarineEnvironmentManagerInadequacyReport,

            [EnumValueDataAttribute(Name = "Marine Running Hours Detail Report", KeyValue = "MarineRunningHoursDetailReport.rpt")]
            MarineRunningHoursDetailReport,

            /// <summary>
            /// Holds 160, and the summary form is 161. WorkCostSummary (1033) and
            /// WorkOrderCostReport (993) in the tail have no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Work Cost Report", KeyValue = "MarineWorkCostReport.rpt")]
            MarineWorkCostReport,

            [EnumValueDataAttribute(Name = "Marine Work Cost Summary Report", KeyValue = "MarineWorkCostSummaryReport.rpt")]
            MarineWorkCostSummaryReport,

            /// <summary>
            /// Holds 162. The Excel form at 163 inserts Excel just before Report in its member,
            /// Name and file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Voyage Charter Details Report", KeyValue = "MarineVoyageCharterDetailsReport.rpt")]
            MarineVoyageCharterDetailsReport,

            [EnumValueDataAttribute(Name = "Marine Voyage Charter Details Excel Report", KeyValue = "MarineVoyageCharterDetailsExcelReport.rpt")]
            MarineVoyageCharterDetailsExcelReport,

            /// <summary>
            /// Holds 164. RPTSeempReportPreviewSummary in the tail holds 836 and has no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Environmental Management SEEMP Report", KeyValue = "MarineEMSEEMPReport.rpt")]
            MarineEMSEEMPReport,

            [EnumValueDataAttribute(Name = "Marine Job Safety Analysis Overview Report", KeyValue = "MarineJobSafetyAnalysisOverviewReport.rpt")]
            MarineJobSafetyAnalysisOverviewReport,

            /// <summary>
            /// Holds 166. AdvanceDischargeNotificationReport (815) and AdvanceNotificationReport
            /// (816) in the tail are separate values with no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Environmental Management Advanced Notification Report", KeyValue = "MarineEMAdvanceNotificationReport.rpt")]
            MarineEMAdvanceNotificationReport,

            /// <summary>
            /// Holds 167, and Part B is 168. ORBPartBVerifiedRecord in the tail (828) is a separate
            /// value with no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Environmental Log Report", KeyValue = "MarineEnvironmentLogReport.rpt")]
            MarineEnvironmentLogReport,

            [EnumValueDataAttribute(Name = "Marine Environmental Log Part B Report", KeyValue = "MarineEnvironmentLogPartBReport.rpt")]
            MarineEnvironmentLogPartBReport,

            /// <summary>
            /// Holds 169. The listing form is 170 and the cost form is 698.
            /// InsuranceClaimsDetailsReport, InsuranceClaimsListReport and InsurenceClaimCostReport
            /// in the tail hold 856 to 858 and have no attributes.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Insurance Claims Details Report", KeyValue = "MarineInsuranceClaimsDetailsReport.rpt")]
            MarineInsuranceClaimsDetailsReport,

            [EnumValueDataAttribute(Name = "Marine Insurance Claims Listing Report", KeyValue = "MarineInsuranceClaimsListingReport.rpt")]
            MarineInsuranceClaimsListingReport,

            /// <summary>
            /// Holds 171. EumrvEmisson in the tail holds 819 and has no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Environmental Management EUMRV Emission Report", KeyValue = "MarineEMEUMRVEmissionReport.rpt")]
            MarineEMEUMRVEmissionReport,

            /// <summary>
            /// Holds 172. Other balance sheet forms are fleet 210, Excel 295, fleet Excel 296,
            /// entity 472 and 473, and fleet vessel 648 and 649, with one file each.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Balance Sheet Report", KeyValue = "FinanceBalanceSheetReport.rpt")]
            FinanceBalanceSheetReport,

            /// <summary>
            /// Holds 173. Other profit and loss forms are fleet 211, Excel 297, fleet Excel 298,
            /// entity 476 and 477, and fleet vessel 651 and 652.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Profit And Loss Report", KeyValue = "FinanceProfitAndLossReport.rpt")]
            FinanceProfitAndLossReport,

            [EnumValueDataAttribute(Name = "Marine Inspection Ship Security Assessment Causes Report", KeyValue = "MarineInspectionShipSecurityAssessmentCausesReport.rpt")]
            MarineInspectionShipSecurityAssessmentCausesReport,

            /// <summary>
            /// This Name is repeated by the next entry, whose file is an inspection summary layout
            /// rather than this one.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Insp With Inspector Details Excel Report", KeyValue = "MR_InspWithInspectorExl.rpt")]
            MRInspWithInspectorExl,

            /// <summary>
            /// Same Name as the previous entry. The member and file differ, so select by member.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Insp With Inspector Details Excel Report", KeyValue = "MR_InspecSummaryExl.rpt")]
            MRInspWithInspectionExl,

            /// <summary>
            /// Name describes inspector details while the file is the summary layout shared in name
            /// with the previous Excel entry.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Insp With Inspector Details Pdf Report", KeyValue = "MR_InspecSummary.rpt")]
            MRInspWithInspectionPdf,

            /// <summary>
            /// This printable form and the next Excel entry use short MR_ file names that match
            /// their member names exactly.
            /// </summary>
            [EnumValueDataAttribute(Name = "Office Inspection Summery report", KeyValue = "MR_OffInspecSumm.rpt")]
            MR_OffInspecSumm,

            [EnumValueDataAttribute(Name = "Office Inspection Summery Excel report", KeyValue = "MR_OffInspecSummExl.rpt")]
            MR_OffInspecSummExl,

            [EnumValueDataAttribute(Name = "Marine Dry Dock Report", KeyValue = "MarineDryDockReport.rpt")]
            MarineDryDockReport,

            [EnumValueDataAttribute(Name = "Marine Dry Dock Excel Report", KeyValue = "MarineDryDockExcelReport.rpt")]
            MarineDryDockExcelReport,

            /// <summary>
            /// Holds 182. The welfare (183) and slopchest (184) account summaries follow, and two
            /// more onboard account summaries sit at 806 and 807.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Crew Onboard Summary Report", KeyValue = "MarineCrewOnboardSummaryReport.rpt")]
            MarineCrewOnboardSummaryReport,

            /// <summary>
            /// The files shorten Onboard to OB, while the members spell it out.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Crew Onboard Welfare Account Summary Report", KeyValue = "MR_CrewOBWelfareAccountSummary.rpt")]
            MarineCrewOnboardWelfareAccountSummaryReport,

            [EnumValueDataAttribute(Name = "Marine Crew Onboard Slopchest Account Summary Report", KeyValue = "MR_CrewOBSlopchestAccountSummary.rpt")]
            MarineCrewOnboardSlopchestAccountSummaryReport,

            /// <summary>
            /// Holds 185. Its Excel form is 299.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Client Account Ledger Report", KeyValue = "FinanceClientAccountLedgerReport.rpt")]
            FinanceClientAccountLedgerReport,

            /// <summary>
            /// Holds 186. Entries 186 to 189 split by vessel or supplier and by plain or Curr. The
            /// numbered Excel files follow at 190 to 197, and the all-company office forms are 274
            /// and 275.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Vessel Report", KeyValue = "FinanceOutstandingInvoicesByVesselReport.rpt")]
            FinanceOutstandingInvoicesByVesselReport,

            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Vessel Curr Report", KeyValue = "FinanceOutstandingInvoicesByVesselCurrReport.rpt")]
            FinanceOutstandingInvoicesByVesselCurrReport,

            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Supplier Report", KeyValue = "FinanceOutstandingInvoicesBySupplierReport.rpt")]
            FinanceOutstandingInvoicesBySupplierReport,

            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Supplier Curr Report", KeyValue = "FinanceOutstandingInvoicesBySupplierCurrReport.rpt")]
            FinanceOutstandingInvoicesBySupplierCurrReport,

            /// <summary>
            /// The numbered outstanding-invoice entries come as summary and detail Excel files, by
            /// vessel and by supplier, for 45 and for 15: eight entries in all. The number in each
            /// member name matches the one in its file name. The supplier summary members put Excel
            /// before Summary while the vessel ones put it after, so copy these names exactly
            /// rather than composing them.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Vessel 45 Summary Excel Report", KeyValue = "FinanceOutstandingInvoicesByVessel45SummaryExcelReport.rpt")]
            FinanceOutstandingInvoicesByVessel45SummaryExcelReport,

            /// <summary>
            /// Word order here is Excel before Summary, the reverse of the vessel summary entry
            /// above.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Supplier 45 Excel Summary Report", KeyValue = "FinanceOutstandingInvoicesBySupplier45ExcelSummaryReport.rpt")]
            FinanceOutstandingInvoicesBySupplier45ExcelSummaryReport,

            /// <summary>
            /// Holds 192. The 15 summary entries follow the 45 summary entries at 190 and 191,
            /// alternating vessel and supplier.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Vessel 15 Summary Excel Report", KeyValue = "FinanceOutstandingInvoicesByVessel15SummaryExcelReport.rpt")]
            FinanceOutstandingInvoicesByVessel15SummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Supplier 15 Excel Summary Report", KeyValue = "FinanceOutstandingInvoicesBySupplier15ExcelSummaryReport.rpt")]
            FinanceOutstandingInvoicesBySupplier15ExcelSummaryReport,

            /// <summary>
            /// The detail forms follow the summary forms. Each has its own file, and the summary
            /// file is not a filtered view of this one.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Vessel 45 Excel Report", KeyValue = "FinanceOutstandingInvoicesByVessel45ExcelReport.rpt")]
            FinanceOutstandingInvoicesByVessel45ExcelReport,

            /// <summary>
            /// Holds 195. This Name writes Supplier45 as one word, while the other seven numbered
            /// Names put a space before the number.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Supplier45 Excel Report", KeyValue = "FinanceOutstandingInvoicesBySupplier45ExcelReport.rpt")]
            FinanceOutstandingInvoicesBySupplier45ExcelReport,

            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Vessel 15 Excel Report", KeyValue = "FinanceOutstandingInvoicesByVessel15ExcelReport.rpt")]
            FinanceOutstandingInvoicesByVessel15ExcelReport,

            [EnumValueDataAttribute(Name = "Finance Outstanding Invoices By Supplier 15 Excel Report", KeyValue = "FinanceOutstandingInvoicesBySupplier15ExcelReport.rpt")]
            FinanceOutstandingInvoicesBySupplier15ExcelReport,

            /// <summary>
            /// Holds 198. The generic appraisal (228), the marine onboard appraisal details (283)
            /// and the crewing onboard appraisal details (381) are each their own file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Crewing Appraisal Report", KeyValue = "CrewingAppraisalReport.rpt")]
            CrewingAppraisalReport,

            /// <summary>
            /// Holds 199, and the Excel form is 200. The entity open transaction auxiliary and
            /// vessel forms are 497 to 500, and the entity aged summary pair is 539 and 540.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Open Transactions Report", KeyValue = "FinanceOpenTransactionsReport.rpt")]
            FinanceOpenTransactionsReport,

            [EnumValueDataAttribute(Name = "Finance Open Transactions Excel Report", KeyValue = "FinanceOpenTransactionsExcelReport.rpt")]
            FinanceOpenTransactionsExcelReport,

            /// <summary>
            /// Holds 201. Its Excel form is 289, and the Canada Excel form is 288, so the two Excel
            /// entries sit in the reverse of this group's order.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Auxiliary Cost Analysis Report", KeyValue = "FinanceAuxiliaryCostAnalysisReport.rpt")]
            FinanceAuxiliaryCostAnalysisReport,

            /// <summary>
            /// Holds 202. Its Excel form is 290.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Auxiliary Cost Balance Report", KeyValue = "FinanceAuxiliaryCostBalanceReport.rpt")]
            FinanceAuxiliaryCostBalanceReport,

            /// <summary>
            /// The Canada variant has its own file. Its Excel form is a separate entry further
            /// down.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Auxiliary Cost Analysis Canada Report", KeyValue = "FinanceAuxiliaryCostAnalysisCanadaReport.rpt")]
            FinanceAuxiliaryCostAnalysisCanadaReport,

            /// <summary>
            /// Holds 204. Member and file shorten Account to Acc, while the Name spells it out.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Commitment Account Sequence Report", KeyValue = "FinanceCommitmentAccSequenceReport.rpt")]
            FinanceCommitmentAccSequenceReport,

            [EnumValueDataAttribute(Name = "Finance Commitment Listing Report", KeyValue = "FinanceCommitmentListingReport.rpt")]
            FinanceCommitmentListingReport,

            /// <summary>
            /// Holds 206. Fleet results split into this printable form and summary (207) and detail
            /// (208) Excel forms. The COY group at 237, 239 and 240 mirrors that split, though 240
            /// writes Details in the plural.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Voyage Results Across Fleet Report", KeyValue = "FinanceVoyageResultsAcrossFleetReport.rpt")]
            FinanceVoyageResultsAcrossFleetReport,

            [EnumValueDataAttribute(Name = "Finance Voyage Results Across Fleet Summary Excel Report", KeyValue = "FinanceVoyageResultsAcrossFleetSummaryExcelReport.rpt")]
            FinanceVoyageResultsAcrossFleetSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Voyage Results Across Fleet Detail Excel Report", KeyValue = "FinanceVoyageResultsAcrossFleetDetailExcelReport.rpt")]
            FinanceVoyageResultsAcrossFleetDetailExcelReport,

            [EnumValueDataAttribute(Name = "Crewing Compliance Report", KeyValue = "CrewingComplianceReport.rpt")]
            CrewingComplianceReport,

            [EnumValueDataAttribute(Name = "Finance Balance Sheet Fleet Report", KeyValue = "FinanceBalanceSheetFleetReport.rpt")]
            FinanceBalanceSheetFleetReport,

            [EnumValueDataAttribute(Name = "Finance Profit And Loss For Fleet Report", KeyValue = "FinanceProfitAndLossForFleetReport.rpt")]
            FinanceProfitAndLossForFleetReport,

            /// <summary>
            /// Holds 212. Its Excel form is 291.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Trial Balance Client Report", KeyValue = "FinanceTrialBalanceClientReport.rpt")]
            FinanceTrialBalanceClientReport,

            /// <summary>
            /// Holds 213. Other trial balance forms are Excel 214, for fleet 227 with its Excel
            /// form at 219 listed first, and entity 553 and 554.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Trial Balance Report", KeyValue = "FinanceTrialBalanceReport.rpt")]
            FinanceTrialBalanceReport,

            [EnumValueDataAttribute(Name = "Finance Trial Balance Excel Report", KeyValue = "FinanceTrialBalanceExcelReport.rpt")]
            FinanceTrialBalanceExcelReport,

            /// <summary>
            /// The Excel form comes before the printable form in this pair, and both files share
            /// the FN_ prefix and suffix of their member names.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Trial Balance Cyvofen Excel Report", KeyValue = "FN_TrialBalanceCyvoFenExl.rpt")]
            FN_TrialBalanceCyvoFenExl,

            [EnumValueDataAttribute(Name = "Finance Trial Balance Cyvofen Report", KeyValue = "FN_TrialBalanceCyvoFen.rpt")]
            FN_TrialBalanceCyvoFen,

            /// <summary>
            /// The member name says Entity and Aux Report while the file uses FN_ENT_ and no
            /// Report. Search by KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Entity Trial Balance By Auxiliary Report", KeyValue = "FN_ENT_TrialBalanceByAux.rpt")]
            EntityTrialBalanceByAuxReport,

            [EnumValueDataAttribute(Name = "Entity Trial Balance By Auxiliary Excel Report", KeyValue = "FN_ENT_TrialBalanceByAuxExl.rpt")]
            EntityTrialBalanceByAuxExcelReport,

            [EnumValueDataAttribute(Name = "Finance Trial Balance For Fleet Excel Report", KeyValue = "FinanceTrialBalanceForFleetExcelReport.rpt")]
            FinanceTrialBalanceForFleetExcelReport,

            [EnumValueDataAttribute(Name = "Finance Sales Invoice Memo Report", KeyValue = "FinanceSalesInvoiceMemoReport.rpt")]
            FinanceSalesInvoiceMemoReport,

            [EnumValueDataAttribute(Name = "Finance Sales Invoice Audit Logs Report", KeyValue = "FinanceSalesInvoiceAuditLogsReport.rpt")]
            FinanceSalesInvoiceAuditLogsReport,

            /// <summary>
            /// Holds 222. The member starts with Crew while the file and Name start with Crewing;
            /// the next entry starts with Crewing in all three.
            /// </summary>
            [EnumValueDataAttribute(Name = "Crewing Vessel Details Report", KeyValue = "CrewingVesselDetailsReport.rpt")]
            CrewVesselDetailsReport,

            /// <summary>
            /// The file name says CrewList where the member says Crew.
            /// </summary>
            [EnumValueDataAttribute(Name = "Crewing Crew Report", KeyValue = "CrewingCrewListReport.rpt")]
            CrewingCrewReport,

            /// <summary>
            /// The file uses the CRW_ prefix, which the member name does not carry.
            /// </summary>
            [EnumValueDataAttribute(Name = "Primary NOK Crew List", KeyValue = "CRW_PrimaryNOKListReport.rpt")]
            PrimaryNOKCrewList,

            /// <summary>
            /// Holds 225, and its Excel form is 226.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Creditor Analysis Report", KeyValue = "FinanceCreditorAnalysisReport.rpt")]
            FinanceCreditorAnalysisReport,

            [EnumValueDataAttribute(Name = "Finance Creditor Analysis Excel Report", KeyValue = "FinanceCreditorAnalysisExcelReport.rpt")]
            FinanceCreditorAnalysisExcelReport,

            [EnumValueDataAttribute(Name = "Finance Trial Balance For Fleet Report", KeyValue = "FinanceTrialBalanceForFleetReport.rpt")]
            FinanceTrialBalanceForFleetReport,

            [EnumValueDataAttribute(Name = "Crewing Generic Appraisal Report", KeyValue = "CrewingGenericAppraisalReport.rpt")]
            CrewingGenericAppraisalReport,

            /// <summary>
            /// Holds 229. The enhanced relievers crew lists are 284 and 287.
            /// </summary>
            [EnumValueDataAttribute(Name = "Crewing Reliever Report", KeyValue = "CrewingRelieverReport.rpt")]
            CrewingRelieverReport,

            [EnumValueDataAttribute(Name = "Marine Voyage FAOP Report", KeyValue = "MarineVoyageFAOPReport.rpt")]
            MarineVoyageFAOPReport,

            [EnumValueDataAttribute(Name = "Marine Ships Work Order Report", KeyValue = "MarineShipsWorkOrderReport.rpt")]
            MarineShipsWorkOrderReport,

            /// <summary>
            /// Holds 232. The fleet form is 356.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Voyage Bunker Performance Report", KeyValue = "MarineVoyageBunkerPerformanceReport.rpt")]
            MarineVoyageBunkerPerformanceReport,

            /// <summary>
            /// Holds 233. Earnings and deductions (234) have Names that match their members; the
            /// deductions Name and file carry no Report.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Onboard Earnings Report", KeyValue = "MarineOnboardEarningsReport.rpt")]
            MarineOnboardEarningsReport,

            [EnumValueDataAttribute(Name = "Marine Onboard Deductions", KeyValue = "MarineOnboardDeductions.rpt")]
            MarineOnboardDeductions,

            /// <summary>
            /// Holds 235. The summary form is 236, its Excel form is 357, and the details export
            /// form is 358.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Expenditure Statement Details Report", KeyValue = "FinanceExpenditureStatementDetailsReport.rpt")]
            FinanceExpenditureStatementDetailsReport,

            [EnumValueDataAttribute(Name = "Finance Expenditure Statement Summary Report", KeyValue = "FinanceExpenditureStatementSummaryReport.rpt")]
            FinanceExpenditureStatementSummaryReport,

            [EnumValueDataAttribute(Name = "Finance Voyage Results Across COY Report", KeyValue = "FinanceVoyageResultsAcrossCOYReport.rpt")]
            FinanceVoyageResultsAcrossCOYReport,

            [EnumValueDataAttribute(Name = "Finance Clipper Data Extract Report", KeyValue = "FinanceClipperDataExtractReport.rpt")]
            FinanceClipperDataExtractReport,

            [EnumValueDataAttribute(Name = "Finance Voyage Results Across COY Summary Excel Report", KeyValue = "FinanceVoyageResultsAcrossCOYSummaryExcelReport.rpt")]
            FinanceVoyageResultsAcrossCOYSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Voyage Results Across COY Details Excel Report", KeyValue = "FinanceVoyageResultsAcrossCOYDetailsExcelReport.rpt")]
            FinanceVoyageResultsAcrossCOYDetailsExcelReport,

            [EnumValueDataAttribute(Name = "Marine Voyage Noon Multi Vessel Report", KeyValue = "MarineVoyageNoonMultiVesselReport.rpt")]
            MarineVoyageNoonMultiVesselReport,

            /// <summary>
            /// Holds 242. PassengerAccidentInjuryListImrReport in the tail holds 941 and has no
            /// attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine HazOcc Passenger Accident Report", KeyValue = "MarineHazOccPassengerAccidentReport.rpt")]
            MarineHazOccPassengerAccidentReport,

            [EnumValueDataAttribute(Name = "Finance Group Invoice Paid Report", KeyValue = "FinanceGroupInvoicePaidReport.rpt")]
            FinanceGroupInvoicePaidReport,

            [EnumValueDataAttribute(Name = "Marine Agent List Report", KeyValue = "MarineAgentListReport.rpt")]
            MarineAgentListReport,

            /// <summary>
            /// Holds 245. The managers operational minutes form is 276.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Weekly Minutes For Period Report", KeyValue = "MarineWeeklyMinutesForPeriodReport.rpt")]
            MarineWeeklyMinutesForPeriodReport,

            [EnumValueDataAttribute(Name = "Marine Vessel Performace Analysis Main Engine Shaft Report", KeyValue = "MarineVesPerfAnalysisMainEngineShaftReport.rpt")]
            MarineVesPerfAnalysisMainEngineShaftReport,

            /// <summary>
            /// Holds 247. The BC1 ledger group is fleet 247, COY details 248, COY summary 249,
            /// currency totals 286 and exclude accruals 341. Their Excel forms are 343, 349, 348,
            /// 346 and 344 respectively.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Account Ledger BC1 Fleet Report", KeyValue = "FinanceAccountLedgerBC1FleetReport.rpt")]
            FinanceAccountLedgerBC1FleetReport,

            /// <summary>
            /// Unlike most entries, this Name is written as one run-together word and is shown as
            /// it stands.
            /// </summary>
            [EnumValueDataAttribute(Name = "FinanceAccountLedgerBC1COYDetailsReport", KeyValue = "FinanceAccountLedgerBC1COYDetailsReport.rpt")]
            FinanceAccountLedgerBC1COYDetailsReport,

            [EnumValueDataAttribute(Name = "Finance Account Ledger BC1 COY Summary Report", KeyValue = "FinanceAccountLedgerBC1COYSummaryReport.rpt")]
            FinanceAccountLedgerBC1COYSummaryReport,

            /// <summary>
            /// Holds 250. Its Excel form is 342.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Account Ledger Summary Report", KeyValue = "FinanceAccountLedgerSummaryReport.rpt")]
            FinanceAccountLedgerSummaryReport,

            /// <summary>
            /// Holds 251. Its Name and file carry no Report. VesselInspectionOutstandingFindings in
            /// the tail holds 940 and has no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inspection Summary List Of Outstanding Deficiencies", KeyValue = "MarineInspectionSummaryListOfOutstandingDeficiencies.rpt")]
            MarineInspectionSummaryListOfOutstandingDeficiencies,

            [EnumValueDataAttribute(Name = "Marine Voyage Port Call For Fleet Report", KeyValue = "MarineVoyagePortCallForFleetReport.rpt")]
            MarineVoyagePortCallForFleetReport,

            [EnumValueDataAttribute(Name = "Marine RENTEVIA Report", KeyValue = "MarineRENTEVIAReport.rpt")]
            MarineRENTEVIAReport,

            /// <summary>
            /// Holds 254. HotelDefectManagerDetailsReport in the tail holds 976 and has no
            /// attribute. It is a separate value, not an alias of this member.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Hotel Defect Manager Details Report", KeyValue = "MarineHotelDefectManagerDetailsReport.rpt")]
            MarineHotelDefectManagerDetailsReport,

            [EnumValueDataAttribute(Name = "Marine Spares Barcode Report", KeyValue = "MarineSparesBarcodeReport.rpt")]
            MarineSparesBarcodeReport,

            [EnumValueDataAttribute(Name = "Marine Port Alert Report", KeyValue = "MarinePortAlertReport.rpt")]
            MarinePortAlertReport,

            [EnumValueDataAttribute(Name = "Marine Spare Parts Label Report", KeyValue = "MarineSparePartsLabelReport.rpt")]
            MarineSparePartsLabelReport,

            [EnumValueDataAttribute(Name = "Finance Melretec Extract Report", KeyValue = "FinanceMelreTecExtractReport.rpt")]
            FinanceMelreTecExtractReport,

            /// <summary>
            /// Holds 259. This Name is the member name itself, run together with no spaces, so a
            /// list of Names shows it that way.
            /// </summary>
            [EnumValueDataAttribute(Name = "FinanceTALVILIXEuropeExtractReport", KeyValue = "FinanceTALVILIXEuropeExtractReport.rpt")]
            FinanceTALVILIXEuropeExtractReport,

            [EnumValueDataAttribute(Name = "Crewing Crew LineUp Report", KeyValue = "CrewingCrewLineUpReport.rpt")]
            CrewingCrewLineUpReport,

            [EnumValueDataAttribute(Name = "Crewing Mobilisation Checklist Report", KeyValue = "CrewingMobilisationChecklistReport.rpt")]
            CrewingMobilisationChecklistReport,

            /// <summary>
            /// Holds 262. The other funding position summaries are fleet 263, BSA 271 and office
            /// 444. Their Excel forms are 419, 420, 421 and 445.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Funding Position Summary Report", KeyValue = "FinanceFundingPositionSummaryReport.rpt")]
            FinanceFundingPositionSummaryReport,

            [EnumValueDataAttribute(Name = "Finance Fleet Funding Position Summary Report", KeyValue = "FinanceFleetFundingPositionSummaryReport.rpt")]
            FinanceFleetFundingPositionSummaryReport,

            [EnumValueDataAttribute(Name = "Finance Invoice Reconciliation Report", KeyValue = "FinanceInvoiceReconciliationReport.rpt")]
            FinanceInvoiceReconciliationReport,

            /// <summary>
            /// Holds 265. The Name has no Excel in it, while the member and file end in Exl.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Invoice Processed Amount Report", KeyValue = "FN_InvoiceProcessedAmountExl.rpt")]
            FN_InvoiceProcessedAmountExl,

            /// <summary>
            /// Holds 266. The Name says GL Transaction, while the member and file say
            /// PurchAllTransactions. Search by KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "GL Transaction Report", KeyValue = "FN_ENT_PurchAllTransactionsExl.rpt")]
            FN_ENT_PurchAllTransactionsExl,

            /// <summary>
            /// Holds 267, and the Exl form is 268. The member keeps the file's lower-case budg
            /// exactly.
            /// </summary>
            [EnumValueDataAttribute(Name = "Non Compliance Budget PDF Report", KeyValue = "FN_budg_NonCompliance.rpt")]
            FN_budg_NonCompliance,

            [EnumValueDataAttribute(Name = "Non Compliance Budget Excel Report", KeyValue = "FN_budg_NonComplianceExl.rpt")]
            FN_budg_NonComplianceExl,

            /// <summary>
            /// The Excel form precedes the printable form here. The member names differ only by the
            /// Exl ending, which is the same ending the files use.
            /// </summary>
            [EnumValueDataAttribute(Name = "Gross Margin Report Per Vessel ", KeyValue = "FN_ENT_Catering_GrossMarginVesselExl.rpt")]
            FN_ENT_Catering_GrossMarginVesselExl,

            /// <summary>
            /// Holds 270. This Name and the Excel Name at 269 both end with a space, so trimmed
            /// text will not match them exactly.
            /// </summary>
            [EnumValueDataAttribute(Name = "Gross Margin PDF Report Per Vessel ", KeyValue = "FN_ENT_Catering_GrossMarginVessel.rpt")]
            FN_ENT_Catering_GrossMarginVessel,

            [EnumValueDataAttribute(Name = "Finance Funding Position Summary BSA Report", KeyValue = "FinanceFundingPositionSummaryBSAReport.rpt")]
            FinanceFundingPositionSummaryBSAReport,

            [EnumValueDataAttribute(Name = "Finance CMM Data Extract Report", KeyValue = "FinanceCMMDataExtractReport.rpt")]
            FinanceCMMDataExtractReport,

            [EnumValueDataAttribute(Name = "Finance TALVILIX Data Extract Australia Boston Report", KeyValue = "FinanceTALVILIXDataExtractAustraliaBostonReport.rpt")]
            FinanceTALVILIXDataExtractAustraliaBostonReport,

            /// <summary>
            /// Holds 274. The file and member shorten Company to Comp, while the Name spells it
            /// out.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Outstanding Invoice By Supplier Office All Company Report", KeyValue = "FinanceOutstandingInvoiceBySupplierOfficeAllCompReport.rpt")]
            FinanceOutstandingInvoiceBySupplierOfficeAllCompReport,

            [EnumValueDataAttribute(Name = "Finance Outstanding Invoice By Vessel Office All Company Report", KeyValue = "FinanceOutstandingInvoiceByVesselOfficeAllCompReport.rpt")]
            FinanceOutstandingInvoiceByVesselOfficeAllCompReport,

            [EnumValueDataAttribute(Name = "Marine Weekly Minutes Managers Operational Report", KeyValue = "MarineWeeklyMinutesManagersOperationalReport.rpt")]
            MarineWeeklyMinutesManagersOperationalReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Analysis For Fleet Report", KeyValue = "FinanceRunningCostAnalysisForFleetReport.rpt")]
            FinanceRunningCostAnalysisForFleetReport,

            /// <summary>
            /// Holds 278. Its Excel form is 279.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance General Ledger Analysis Net Totals Report", KeyValue = "FinanceGeneralLedgerAnalysisNetTotalsReport.rpt")]
            FinanceGeneralLedgerAnalysisNetTotalsReport,

            [EnumValueDataAttribute(Name = "Finance General Ledger Analysis Net Totals Excel Report", KeyValue = "FinanceGeneralLedgerAnalysisNetTotalsExcelReport.rpt")]
            FinanceGeneralLedgerAnalysisNetTotalsExcelReport,

            [EnumValueDataAttribute(Name = "Marine OnBoard Crew Objective Details Report", KeyValue = "MarineOnBoardCrewObjectiveDetailsReport.rpt")]
            MarineOnBoardCrewObjectiveDetailsReport,

            /// <summary>
            /// Holds 281. The Name starts with Crew, while the member and file start with Crewing
            /// and say Objectives.
            /// </summary>
            [EnumValueDataAttribute(Name = "Crew Objective Details Report", KeyValue = "CrewingCrewObjectivesReport.rpt")]
            CrewingCrewObjectivesReport,

            [EnumValueDataAttribute(Name = "Marine OnBoard Crew Joining Briefing Report", KeyValue = "MarineOnBoardCrewJoiningBriefingReport.rpt")]
            MarineOnBoardCrewJoiningBriefingReport,

            [EnumValueDataAttribute(Name = "Marine Crew OnBoard Appraisal Details Report", KeyValue = "MarineCrewOnBoardAppraisalDetailsReport.rpt")]
            MarineCrewOnBoardAppraisalDetailsReport,

            /// <summary>
            /// Holds 284. The enhanced crew lists are relievers 284, onboard 285, and onboard and
            /// relievers 287. The Name of 287 leaves out Enhanced.
            /// </summary>
            [EnumValueDataAttribute(Name = "Crewing Crew List Enhanced Relievers Report", KeyValue = "CrewingCrewListEnhancedRelieversReport.rpt")]
            CrewingCrewListEnhancedRelieversReport,

            [EnumValueDataAttribute(Name = "Crewing Crew List Enhanced OnBoard Report", KeyValue = "CrewingCrewListEnhancedOnBoardReport.rpt")]
            CrewingCrewListEnhancedOnBoardReport,

            [EnumValueDataAttribute(Name = "Finance Account Ledger BC1 Currency Totals Report", KeyValue = "FinanceAccountLedgerBC1CurrencyTotalsReport.rpt")]
            FinanceAccountLedgerBC1CurrencyTotalsReport,

            [EnumValueDataAttribute(Name = "Crewing Crew List Onboard and Relievers Report", KeyValue = "CrewingCrewListEnhancedOnBoardRelieversReport.rpt")]
            CrewingCrewListEnhancedOnBoardRelieversReport,

            /// <summary>
            /// This is the Excel form of the Canada analysis entry listed much earlier. The two are
            /// far apart, so search by member name.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Auxiliary Cost Analysis Canada Excel Report", KeyValue = "FinanceAuxiliaryCostAnalysisCanadaExcelReport.rpt")]
            FinanceAuxiliaryCostAnalysisCanadaExcelReport,

            [EnumValueDataAttribute(Name = "Finance Auxiliary Cost Analysis Excel Report", KeyValue = "FinanceAuxiliaryCostAnalysisExcelReport.rpt")]
            FinanceAuxiliaryCostAnalysisExcelReport,

            [EnumValueDataAttribute(Name = "Finance Auxiliary Cost Balance Excel Report", KeyValue = "FinanceAuxiliaryCostBalanceExcelReport.rpt")]
            FinanceAuxiliaryCostBalanceExcelReport,

            [EnumValueDataAttribute(Name = "Finance Trial Balance Client Excel Report", KeyValue = "FinanceTrialBalanceClientExcelReport.rpt")]
            FinanceTrialBalanceClientExcelReport,

            /// <summary>
            /// Holds 292. The Name runs Acc and Report together as AccReport, matching the member.
            /// </summary>
            [EnumValueDataAttribute(Name = "Payroll Monthly Wage AccReport", KeyValue = "PayrollMonthlyWageAccReport.rpt")]
            PayrollMonthlyWageAccReport,

            [EnumValueDataAttribute(Name = "Payroll Monthly Wage AccLordania", KeyValue = "PayrollMonthlyWageAccLordania.rpt")]
            PayrollMonthlyWageAccLordania,

            /// <summary>
            /// Holds 294. The single crew form is 354.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Crew OnBoard Cash Advance Request For Multiple Crew Report", KeyValue = "MarineCrewOnBoardCashAdvanceRequestForMultipleCrewReport.rpt")]
            MarineCrewOnBoardCashAdvanceRequestForMultipleCrewReport,

            [EnumValueDataAttribute(Name = "Finance Balance Sheet Excel Report", KeyValue = "FinanceBalanceSheetExcelReport.rpt")]
            FinanceBalanceSheetExcelReport,

            [EnumValueDataAttribute(Name = "Finance Balance Sheet Fleet Excel Report", KeyValue = "FinanceBalanceSheetFleetExcelReport.rpt")]
            FinanceBalanceSheetFleetExcelReport,

            [EnumValueDataAttribute(Name = "Finance Profit And Loss Excel Report", KeyValue = "FinanceProfitAndLossExcelReport.rpt")]
            FinanceProfitAndLossExcelReport,

            [EnumValueDataAttribute(Name = "Finance Profit And Loss For Fleet Excel Report", KeyValue = "FinanceProfitAndLossForFleetExcelReport.rpt")]
            FinanceProfitAndLossForFleetExcelReport,

            [EnumValueDataAttribute(Name = "Finance Client Account Ledger Excel Report", KeyValue = "FinanceClientAccountLedgerExcelReport.rpt")]
            FinanceClientAccountLedgerExcelReport,

            /// <summary>
            /// Holds 300. The long-named running cost printable forms run 300 to 304. Their Excel
            /// forms sit at 305, 309, 316, 333 and 312.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Currency Month Report", KeyValue = "FinanceRunningCostCurrMonthReport.rpt")]
            FinanceRunningCostCurrMonthReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Expenses Report", KeyValue = "FinanceRunningCostExpensesReport.rpt")]
            FinanceRunningCostExpensesReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Currency Month MSI Report", KeyValue = "FinanceRunningCostCurrMonthMSIReport.rpt")]
            FinanceRunningCostCurrMonthMSIReport,

            /// <summary>
            /// Holds 303. Member and file shorten Quarterly to Qtr, while the Name spells it out.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Quarterly Summary Report", KeyValue = "FinanceRunningCostQtrSummaryReport.rpt")]
            FinanceRunningCostQtrSummaryReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Quarterly Forecast Report", KeyValue = "FinanceRunningCostQtrForecastReport.rpt")]
            FinanceRunningCostQtrForecastReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Currency Month Excel Report", KeyValue = "FinanceRunningCostCurrMonthExcelReport.rpt")]
            FinanceRunningCostCurrMonthExcelReport,

            /// <summary>
            /// From here the running-cost reports have a second family whose members and files
            /// start with FN_ and share one suffix. Each has separate printable, Excel and Excel
            /// comment layouts, and each layout is its own entry next to the long-named
            /// FinanceRunningCost members.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Currency Month Excel Report NS", KeyValue = "FN_RunningCostCurrMonthCyvoFenExl.rpt")]
            FN_RunningCostCurrMonthCyvoFenExl,

            [EnumValueDataAttribute(Name = "Finance Running Cost Currency Month PDF Report NS", KeyValue = "FN_RunningCostCurrMonthCyvoFen.rpt")]
            FN_RunningCostCurrMonthCyvoFen,

            /// <summary>
            /// The comment layout is a separate Excel file, not a setting on the currency-month
            /// layouts above it.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Currency Month Excel Comment Report NS", KeyValue = "FN_CommentCyvoFenExl.rpt")]
            FN_CommentCyvoFenExl,

            /// <summary>
            /// Holds 309. This long-named expenses Excel form sits between the FN_ comment file
            /// (308) and the FN_ expenses printable file (310).
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Expenses Excel Report", KeyValue = "FinanceRunningCostExpensesExcelReport.rpt")]
            FinanceRunningCostExpensesExcelReport,

            /// <summary>
            /// Holds 310. The Name says PDF while the member and file name no format; in this FN_
            /// family the printable files are the ones without Exl.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Expenses PDF Report", KeyValue = "FN_RunningCostExpensesCyvoFen.rpt")]
            FN_RunningCostExpensesCyvoFen,

            /// <summary>
            /// Same Name as the long-named expenses Excel entry a few lines up. Only the member and
            /// file tell them apart.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Expenses Excel Report", KeyValue = "FN_RunningCostExpensesCyvoFenExl.rpt")]
            FN_RunningCostExpensesCyvoFenExl,

            /// <summary>
            /// Holds 312. The Name writes quarterly in lower case. The FN_ printable form is 313
            /// and the FN_ comment form is 315.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost quarterly Forecast Excel Report", KeyValue = "FinanceRunningCostQtrForecastExcelReport.rpt")]
            FinanceRunningCostQtrForecastExcelReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost quarterly Forecast PDF Report", KeyValue = "FN_RunningCostQtrForecastCyvoFen.rpt")]
            FN_RunningCostQtrForecastCyvoFen,

            /// <summary>
            /// Same Name as the long-named quarterly forecast Excel entry above. Select by member.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost quarterly Forecast Excel Report", KeyValue = "FN_RunningCostQtrForecastCyvoFenExl.rpt")]
            FN_RunningCostQtrForecastCyvoFenExl,

            /// <summary>
            /// Holds 315. The long-named quarterly forecast comment Excel form is 449, a separate
            /// file from this FN_ one.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost quarterly Forecast Excel Comment Report", KeyValue = "FN_RunningCostQtrForecastCommentCyvoFenExl.rpt")]
            FN_RunningCostQtrForecastCommentCyvoFenExl,

            /// <summary>
            /// Holds 316. The FN_ MSI printable, Excel and comment forms follow at 317 to 319, and
            /// the long-named MSI comment Excel form is 446.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Currency Month MSI Excel Report", KeyValue = "FinanceRunningCostCurrMonthMSIExcelReport.rpt")]
            FinanceRunningCostCurrMonthMSIExcelReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Currency Month MSI PDF Report CyvoFen", KeyValue = "FN_RunningCostCurrMonthMSICyvoFen.rpt")]
            FN_RunningCostCurrMonthMSICyvoFen,

            [EnumValueDataAttribute(Name = "Finance Running Cost Currency Month MSI Excel Report CyvoFen", KeyValue = "FN_RunningCostCurrMonthMSICyvoFenExl.rpt")]
            FN_RunningCostCurrMonthMSICyvoFenExl,

            [EnumValueDataAttribute(Name = "Finance Running Cost Currency Month MSI Excel Comment Report CyvoFen", KeyValue = "FN_RunningCostCurrMonthMSICommentCyvoFenExl.rpt")]
            FN_RunningCostCurrMonthMSICommentCyvoFenExl,

            /// <summary>
            /// Holds 320, and its Excel form is 321. The FN_ forms are 322 to 324, and the
            /// long-named comment Excel form is 448.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Results Report", KeyValue = "FinanceRunningCostOperationalResultsReport.rpt")]
            FinanceRunningCostOperationalResultsReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Results Excel Report", KeyValue = "FinanceRunningCostOperationalResultsExcelReport.rpt")]
            FinanceRunningCostOperationalResultsExcelReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Results PDF Report NS", KeyValue = "FN_RunningCostOperationalResultsCyvoFen.rpt")]
            FN_RunningCostOperationalResultsCyvoFen,

            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Results Excel Report NS", KeyValue = "FN_RunningCostOperationalResultsCyvoFenExl.rpt")]
            FN_RunningCostOperationalResultsCyvoFenExl,

            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Results Excel Comment Report NS", KeyValue = "FN_RunningCostOperationalResultsCommentCyvoFenExl.rpt")]
            FN_RunningCostOperationalResultsCommentCyvoFenExl,

            /// <summary>
            /// Holds 325. Its FN_ counterpart at 326 is an Exl file although neither Name says
            /// Excel.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Forecast Comment Report", KeyValue = "FinanceRunningCostForecastCommentReport.rpt")]
            FinanceRunningCostForecastCommentReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Forecast Comment Report NS", KeyValue = "FN_RunningCostForecastCommentCyvoFenExl.rpt")]
            FN_RunningCostForecastCommentCyvoFenExl,

            /// <summary>
            /// Holds 327. The other total average forms are Excel 337, FN_ Excel 338, FN_ printable
            /// 339, FN_ comment 340 and long-named comment Excel 451.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Total Average Report", KeyValue = "FinanceRunningCostTotalAverageReport.rpt")]
            FinanceRunningCostTotalAverageReport,

            /// <summary>
            /// Holds 328, and its Excel form is 329. The FN_ forms are 330 to 332 and the
            /// long-named comment Excel form is 447. The operational results group at 320 is a
            /// different report.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Report", KeyValue = "FinanceRunningCostOperationalReport.rpt")]
            FinanceRunningCostOperationalReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Excel Report", KeyValue = "FinanceRunningCostOperationalExcelReport.rpt")]
            FinanceRunningCostOperationalExcelReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Excel Report Cyvofen", KeyValue = "FN_RunningCostOperationalCyvoFenExl.rpt")]
            FN_RunningCostOperationalCyvoFenExl,

            [EnumValueDataAttribute(Name = "Finance Running Cost Operational PDF Report Cyvofen", KeyValue = "FN_RunningCostOperationalCyvoFen.rpt")]
            FN_RunningCostOperationalCyvoFen,

            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Excel Comment Report Cyvofen", KeyValue = "FN_RunningCostOperationalCommentCyvoFenExl.rpt")]
            FN_RunningCostOperationalCommentCyvoFenExl,

            /// <summary>
            /// Holds 333. The FN_ printable, Excel and comment forms are 334 to 336, and the
            /// long-named comment Excel form is 450.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Quarterly Summary Excel Report", KeyValue = "FinanceRunningCostQtrSummaryExcelReport.rpt")]
            FinanceRunningCostQtrSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Quarterly Summary PDF Report CyvoFen", KeyValue = "FN_RunningCostQtrSummaryCyvoFen.rpt")]
            FN_RunningCostQtrSummaryCyvoFen,

            [EnumValueDataAttribute(Name = "Finance Running Cost Quarterly Summary Excel Report CyvoFen", KeyValue = "FN_RunningCostQtrSummaryCyvoFenExl.rpt")]
            FN_RunningCostQtrSummaryCyvoFenExl,

            /// <summary>
            /// Name here runs Report and the suffix together without a space. The text shows
            /// exactly as written.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Quarterly Summary Excel Comment ReportCyvoFen", KeyValue = "FN_RunningCostQtrSummaryCommentCyvoFenExl.rpt")]
            FN_RunningCostQtrSummaryCommentCyvoFenExl,

            [EnumValueDataAttribute(Name = "Finance Running Cost Total Average Excel Report", KeyValue = "FinanceRunningCostTotalAverageExcelReport.rpt")]
            FinanceRunningCostTotalAverageExcelReport,

            /// <summary>
            /// Holds 338. Here the FN_ Excel entry comes before its printable form at 339, the
            /// reverse of the quarterly summary pair at 334 and 335.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Total Average Excel Report CyvoFen", KeyValue = "FN_RunningCostTotalAverageCyvoFenExl.rpt")]
            FN_RunningCostTotalAverageCyvoFenExl,

            [EnumValueDataAttribute(Name = "Finance Running Cost Total Average PDF Report CyvoFen", KeyValue = "FN_RunningCostTotalAverageCyvoFen.rpt")]
            FN_RunningCostTotalAverageCyvoFen,

            [EnumValueDataAttribute(Name = "Finance Running Cost Total Average Excel COmment Report CyvoFen", KeyValue = "FN_RunningCostTotalAverageCommentCyvoFenExl.rpt")]
            FN_RunningCostTotalAverageCommentCyvoFenExl,

            /// <summary>
            /// Name and file name have no Report, unlike the neighbouring ledger entries.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Account Ledger BC1 Exclude Accruals", KeyValue = "FinanceAccountLedgerBC1ExcludeAccruals.rpt")]
            FinanceAccountLedgerBC1ExcludeAccruals,

            [EnumValueDataAttribute(Name = "Finance Account Ledger Summary Excel Report", KeyValue = "FinanceAccountLedgerSummaryExcelReport.rpt")]
            FinanceAccountLedgerSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Account Ledger BC1 Fleet Excel Report", KeyValue = "FinanceAccountLedgerBC1FleetExcelReport.rpt")]
            FinanceAccountLedgerBC1FleetExcelReport,

            /// <summary>
            /// Holds 344. Its Name and file end in Excel without Report, like its printable form at
            /// 341.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Account Ledger BC1 Exclude Accruals Excel", KeyValue = "FinanceAccountLedgerBC1ExcludeAccrualsExcel.rpt")]
            FinanceAccountLedgerBC1ExcludeAccrualsExcel,

            /// <summary>
            /// Name describes budget comments while the file carries GenLedgerCommentBudget. Search
            /// by KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Budget UnBudget And Include Comments BC1 Excel", KeyValue = "FN_GenLedgerCommentBudgetExl.rpt")]
            FN_GenLedgerCommentBudgetExl,

            [EnumValueDataAttribute(Name = "Finance Account Ledger BC1 Currency Totals Excel Report", KeyValue = "FinanceAccountLedgerBC1CurrencyTotalsExcelReport.rpt")]
            FinanceAccountLedgerBC1CurrencyTotalsExcelReport,

            [EnumValueDataAttribute(Name = "Finance Account Ledger BC1 Currency Totals Summary Excel Report", KeyValue = "FinanceAccountLedgerBC1CurrencyTotalsSummaryExcelReport.rpt")]
            FinanceAccountLedgerBC1CurrencyTotalsSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Account Ledger BC1 COY Summary Excel Report", KeyValue = "FinanceAccountLedgerBC1COYSummaryExcelReport.rpt")]
            FinanceAccountLedgerBC1COYSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Account Ledger BC1 COY Details Excel Report", KeyValue = "FinanceAccountLedgerBC1COYDetailsExcelReport.rpt")]
            FinanceAccountLedgerBC1COYDetailsExcelReport,

            /// <summary>
            /// The member and the file name are spelled identically, so both must be searched with
            /// the same spelling.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Eagle General Ledger BC1 COY Details Excel Report", KeyValue = "FN_AccLedgetBC1COYDetailExl_Eagle.rpt")]
            FN_AccLedgetBC1COYDetailExl_Eagle,

            [EnumValueDataAttribute(Name = "Account Ledger BC1 Coy Details Excel Report", KeyValue = "FN_AccLedgerBC1COYDetailExl.rpt")]
            FN_AccLedgerBC1COYDetailExl,

            /// <summary>
            /// Holds 352. This owner export form and the owner form at 439 are separate files.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance General Ledger Owner Export Report", KeyValue = "FinanceGeneralLedgerOwnerExportReport.rpt")]
            FinanceGeneralLedgerOwnerExportReport,

            [EnumValueDataAttribute(Name = "Finance General Ledger NRS Report", KeyValue = "FinanceGeneralLedgerNRSReport.rpt")]
            FinanceGeneralLedgerNRSReport,

            [EnumValueDataAttribute(Name = "Marine Crew OnBoard Cash Advance Request For Single Crew Report", KeyValue = "MarineCrewOnBoardCashAdvanceRequestForSingleCrewReport.rpt")]
            MarineCrewOnBoardCashAdvanceRequestForSingleCrewReport,

            [EnumValueDataAttribute(Name = "Marine Voyage OffHire Report", KeyValue = "MarineVoyageOffHireReport.rpt")]
            MarineVoyageOffHireReport,

            [EnumValueDataAttribute(Name = "Marine Voyage Bunker Performance Fleet Report", KeyValue = "MarineVoyageBunkerPerformanceFleetReport.rpt")]
            MarineVoyageBunkerPerformanceFleetReport,

            [EnumValueDataAttribute(Name = "Finance Expenditure Statement Summary Excel Report", KeyValue = "FinanceExpenditureStatementSummaryExcelReport.rpt")]
            FinanceExpenditureStatementSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Expenditure Statement Details Export Report", KeyValue = "FinanceExpenditureStatementDetailsExportReport.rpt")]
            FinanceExpenditureStatementDetailsExportReport,

            [EnumValueDataAttribute(Name = "Finance Commitment Listing Excel Report", KeyValue = "FinanceCommitmentListingExcelReport.rpt")]
            FinanceCommitmentListingExcelReport,

            [EnumValueDataAttribute(Name = "Finance Commitment Account Sequence Excel Report", KeyValue = "FinanceCommitmentAccSequenceExcelReport.rpt")]
            FinanceCommitmentAccSequenceExcelReport,

            [EnumValueDataAttribute(Name = "Marine Crew OnBoard Allotment Report", KeyValue = "MarineCrewOnBoardAllotmentReport.rpt")]
            MarineCrewOnBoardAllotmentReport,

            [EnumValueDataAttribute(Name = "Finance Garlevan Internal Extract Report", KeyValue = "FinanceGarlevanInternalExtractReport.rpt")]
            FinanceGarlevanInternalExtractReport,

            /// <summary>
            /// Holds 363. The Name says Report while the member and file end in Exl.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Eagle Extract Report", KeyValue = "FN_EagleExtractExl.rpt")]
            FN_EagleExtractExl,

            /// <summary>
            /// Holds 364. The all-chart-type form of this extract is 795, a separate file.
            /// </summary>
            [EnumValueDataAttribute(Name = "CALNEVIO Fleet Extract Report", KeyValue = "FN_CALNEVIOFleetExtract.rpt")]
            FN_CALNEVIOFleetExtract,

            [EnumValueDataAttribute(Name = "Finance Garlevan Data Extract Report", KeyValue = "FinanceGarlevanDataExtractReport.rpt")]
            FinanceGarlevanDataExtractReport,

            [EnumValueDataAttribute(Name = "Finance Dalnetec Data Extract Report", KeyValue = "FinanceDalnetecDataExtractReport.rpt")]
            FinanceDalnetecDataExtractReport,

            [EnumValueDataAttribute(Name = "Finance North Sea Data Extract Report", KeyValue = "FinanceNorthSeaDataExtractReport.rpt")]
            FinanceNorthSeaDataExtractReport,

            [EnumValueDataAttribute(Name = "Finance ELRENOR Data Extract Report", KeyValue = "FinanceELRENORDataExtractReport.rpt")]
            FinanceELRENORDataExtractReport,

            /// <summary>
            /// Holds 369. It sits among the extract entries but is a client chart month transaction
            /// layout, an Excel form with no printable partner.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Client Chart Month Transaction Excel Report", KeyValue = "FinanceClientChartMonthTransactionExcelReport.rpt")]
            FinanceClientChartMonthTransactionExcelReport,

            /// <summary>
            /// Holds 370. The middle words of the Name appear in neither the member nor the file,
            /// so search by KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Union Sea Maritime Extract Report", KeyValue = "FinancePelbeVelExtractReport.rpt")]
            FinancePelbeVelExtractReport,

            [EnumValueDataAttribute(Name = "Finance Obsanex Data Extract Report", KeyValue = "FinanceObsanexDataExtractReport.rpt")]
            FinanceObsanexDataExtractReport,

            [EnumValueDataAttribute(Name = "Finance CLS Data Extract Report", KeyValue = "FinanceCLSDataExtractReport.rpt")]
            FinanceCLSDataExtractReport,

            /// <summary>
            /// Holds 373. The Excel form at 374 writes PayRoll with a capital R in both member and
            /// file, while this entry writes Payroll.
            /// </summary>
            [EnumValueDataAttribute(Name = "Payroll Summary of Earnings Report", KeyValue = "PayrollSummaryOfEarningsReport.rpt")]
            PayrollSummaryOfEarningsReport,

            [EnumValueDataAttribute(Name = "Payroll Summary of Earnings Excel Report", KeyValue = "PayRollSummaryOfEarningsExcelReport.rpt")]
            PayRollSummaryOfEarningsExcelReport,

            /// <summary>
            /// Holds 375. Its Excel form at 377 also writes PayRoll. PayItemSummaryExcel and
            /// PayItemSummaryPDF in the tail hold 833 and 834 and have no attributes.
            /// </summary>
            [EnumValueDataAttribute(Name = "Payroll Pay Item Summary Report", KeyValue = "PayrollPayItemSummaryReport.rpt")]
            PayrollPayItemSummaryReport,

            /// <summary>
            /// Holds 376. The member copies the file stem, underscore included, unlike the other
            /// payroll members.
            /// </summary>
            [EnumValueDataAttribute(Name = "Payroll Pay Scale Items List", KeyValue = "Payroll_PayScaleItemsList.rpt")]
            Payroll_PayScaleItemsList,

            [EnumValueDataAttribute(Name = "Payroll Pay Item Summary Excel Report", KeyValue = "PayRollPayItemSummaryExcelReport.rpt")]
            PayRollPayItemSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Payroll Monthly Analysis Report", KeyValue = "PayrollMonthlyAnalysisReport.rpt")]
            PayrollMonthlyAnalysisReport,

            [EnumValueDataAttribute(Name = "Payroll Monthly Analysis Excel Report", KeyValue = "PayrollMonthlyAnalysisExcelReport.rpt")]
            PayrollMonthlyAnalysisExcelReport,

            /// <summary>
            /// Holds 380. GrossPayrollMonthlyCoverPageReportUrl in the tail holds 823 and has no
            /// attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Payroll Process Summary Report", KeyValue = "PayrollProcessSummaryReport.rpt")]
            PayrollProcessSummaryReport,

            [EnumValueDataAttribute(Name = "Crewing OnBoard Appraisal Report", KeyValue = "CrewingOnBoardAppraisalDetailsReport.rpt")]
            CrewingOnBoardAppraisalDetailsReport,

            /// <summary>
            /// This file name contains spaces and a hyphen. It must match the layout file character
            /// for character, so it cannot be rebuilt from the member name or trimmed or normalised
            /// on the way to the file lookup.
            /// </summary>
            [EnumValueDataAttribute(Name = "Crewing Curriculum Vitae Atlas Report", KeyValue = "CMS - Atlas_CV_new.rpt")]
            CrewingCurriculumVitaeAtlasReport,

            [EnumValueDataAttribute(Name = "Purchasing Vessel Stored Orders Excel Report", KeyValue = "Purchasing_VesselStoredOrdersExcelReport.rpt")]
            PurchasingVesselStoredOrdersExcelReport,

            [EnumValueDataAttribute(Name = "Purchasing Outstanding Order By Account Excel Report", KeyValue = "Purchasing_OutstandingOrderByAccountExcelReport.rpt")]
            PurchasingOutstandingOrderByAccountExcelReport,

            /// <summary>
            /// Holds 385. The entity open purchase order Excel form is 623, with a PUR_ENT_ file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Open PO Excel Report", KeyValue = "FN_OpenPoExl.rpt")]
            FN_OpenPoExl,

            [EnumValueDataAttribute(Name = "Purchasing Vessel Order Status Excel Report", KeyValue = "Purchasing_VesselOrderStatusExcelReport.rpt")]
            PurchasingVesselOrderStatusExcelReport,

            [EnumValueDataAttribute(Name = "Purchasing Order Accruals Excel Report", KeyValue = "Purchasing_OrderAccrualsExcelReport.rpt")]
            PurchasingOrderAccrualsExcelReport,

            [EnumValueDataAttribute(Name = "Purchasing Outstanding Delivery Information Excel Report", KeyValue = "Purchasing_OutstandingDeliveryInformationExcelReport.rpt")]
            PurchasingOutstandingDeliveryInformationExcelReport,

            [EnumValueDataAttribute(Name = "Purchasing Supplier Purchase Orders Excel Report", KeyValue = "Purchasing_SupplierPurchaseOrdersExcelReport.rpt")]
            PurchasingSupplierPurchaseOrdersExcelReport,

            /// <summary>
            /// Holds 390. Its file writes Purchasing_EntityOrderStatus with no underscore before
            /// Order, unlike the Purchasing_Entity_ files around it.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Entity Order Status Report", KeyValue = "Purchasing_EntityOrderStatusReport.rpt")]
            PurchasingEntityOrderStatusReport,

            [EnumValueDataAttribute(Name = "Purchasing Entity Order Status Excel Report", KeyValue = "Purchasing_EntityOrderStatusExcelReport.rpt")]
            PurchasingEntityOrderStatusExcelReport,

            [EnumValueDataAttribute(Name = "Purchasing Entity Supplier Purchase Orders Excel Report", KeyValue = "Purchasing_Entity_SupplierPurchaseOrdersExcelReport.rpt")]
            PurchasingEntitySupplierPurchaseOrdersExcelReport,

            [EnumValueDataAttribute(Name = "Purchasing Entity Outstanding Delivery Information Excel Report", KeyValue = "Purchasing_Entity_OutstandingDeliveryInformationExcelReport.rpt")]
            PurchasingEntityOutstandingDeliveryInformationExcelReport,

            /// <summary>
            /// Same Name as the earlier invoice comparison entry, though this member and its file
            /// are the Excel form.
            /// </summary>
            [EnumValueDataAttribute(Name = "Invoice comparison Report", KeyValue = "PurchasingInvoiceComparisonExcelReport.rpt")]
            PurchasingInvoiceComparisonExcelReport,

            [EnumValueDataAttribute(Name = "Purchasing Disputed Invoices Excel Report", KeyValue = "PurchasingDisputedInvoicesExcelReport.rpt")]
            PurchasingDisputedInvoicesExcelReport,

            /// <summary>
            /// Holds 396 and is the Excel form of 0. INVOICE_COMPARATOR_EXCEL_REPORT in the tail
            /// holds 864, a separate value with no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Invoice Comparator Excel Report", KeyValue = "PurchasingInvoiceComparatorExcelReport.rpt")]
            PurchasingInvoiceComparatorExcelReport,

            [EnumValueDataAttribute(Name = "Marine Crew IMO List Report", KeyValue = "MarineCrewIMOListReport.rpt")]
            MarineCrewIMOListReport,

            /// <summary>
            /// Holds 398. The on-behalf form is 399.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Vessel Invoice Sales Template Directly Report", KeyValue = "FinanceVesselInvoiceSalesTemplateDirectlyReport.rpt")]
            FinanceVesselInvoiceSalesTemplateDirectlyReport,

            [EnumValueDataAttribute(Name = "Finance Vessel Invoice Sales Template On Behalf Report", KeyValue = "FinanceVesselInvoiceSalesTemplateOnBehalfReport.rpt")]
            FinanceVesselInvoiceSalesTemplateOnBehalfReport,

            /// <summary>
            /// Holds 400. The drill and campaign group fills 400 to 405. The vessel details Excel
            /// entry (402) comes before its printable form (404).
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Drill and Campaign Maintainer Details Report", KeyValue = "MarineDrillandCampaignMaintainerDetailsReport.rpt")]
            MarineDrillandCampaignMaintainerDetailsReport,

            [EnumValueDataAttribute(Name = "Marine Drill and Campaign Maintainer Details Excel Report", KeyValue = "MarineDrillandCampaignMaintainerDetailsExcelReport.rpt")]
            MarineDrillandCampaignMaintainerDetailsExcelReport,

            [EnumValueDataAttribute(Name = "Marine Drill and Campaign vessel Details Excel Report", KeyValue = "MarineDrillandCampaignVesselDetailsExcelReport.rpt")]
            MarineDrillandCampaignVesselDetailsExcelReport,

            [EnumValueDataAttribute(Name = "Marine Drill and Campaign Maintainer List Report", KeyValue = "MarineDrillandCampaignMaintainerListReport.rpt")]
            MarineDrillandCampaignMaintainerListReport,

            [EnumValueDataAttribute(Name = "Marine Drill and Campaign Vessel Details Report", KeyValue = "MarineDrillandCampaignVesselDetailsReport.rpt")]
            MarineDrillandCampaignVesselDetailsReport,

            [EnumValueDataAttribute(Name = "Marine Drill and Campaign Vessel List Report", KeyValue = "MarineDrillandCampaignVesselListReport.rpt")]
            MarineDrillandCampaignVesselListReport,

            /// <summary>
            /// This KeyValue has no .rpt extension, unlike the other entries. It does not follow
            /// the file-name pattern the rest share, so code that builds or checks a path by that
            /// pattern gets a different string here.
            /// </summary>
            [EnumValueDataAttribute(Name = "Vessels in Management Report", KeyValue = "Analytics_And_Dashboard_Vessels_In_Management_Report")]
            AnalyticsAndDashboardVesselsInManagementReport,

            /// <summary>
            /// Holds 407. The Name starts with Crew while the member and file start with
            /// MarineCrew.
            /// </summary>
            [EnumValueDataAttribute(Name = "Crew OnBoard Expense Report", KeyValue = "MarineCrewOnBoardExpenseReport.rpt")]
            MarineCrewOnBoardExpenseReport,

            /// <summary>
            /// Holds 408. HazardousGoods in the tail holds 1010 and has no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Inventory Dangerous Goods Report", KeyValue = "MarineInventoryDangerousGoodsReport.rpt")]
            MarineInventoryDangerousGoodsReport,

            /// <summary>
            /// Holds 409. This entry writes HazOcc and the next (410) writes Hazocc in member, Name
            /// and file, so a single case-sensitive pattern will not match both.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine HazOcc Dashboard Vessel Excel Report", KeyValue = "MarineHazOccDashboardVesselExcelReport.rpt")]
            MarineHazOccDashboardVesselExcelReport,

            [EnumValueDataAttribute(Name = "Marine Hazocc Dashboard Excel Report", KeyValue = "MarineHazoccDashboardExcelReport.rpt")]
            MarineHazoccDashboardExcelReport,

            /// <summary>
            /// Holds 411. The vessel form is 412.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Position List Summary Report", KeyValue = "MarinePositionListSummaryReport.rpt")]
            MarinePositionListSummaryReport,

            [EnumValueDataAttribute(Name = "Marine Position List Summary Vessel Report", KeyValue = "MarinePositionListSummaryVesselReport.rpt")]
            MarinePositionListSummaryVesselReport,

            /// <summary>
            /// Holds 413. The PC inventory group fills 413 to 417. PCAuditReport_Excel and the PC
            /// audit members after it in the tail hold 841 to 845 and have no attributes.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine PC Inventory Report", KeyValue = "MarinePCInventoryReport.rpt")]
            MarinePCInventoryReport,

            [EnumValueDataAttribute(Name = "Marine PC Inventory Fleet Yearly Audit Report", KeyValue = "MarinePCInventoryFleetYearlyAuditReport.rpt")]
            MarinePCInventoryFleetYearlyAuditReport,

            [EnumValueDataAttribute(Name = "Marine PC Inventory Yearly Audit Excel Report", KeyValue = "MarinePCInventoryYearlyAuditExcelReport.rpt")]
            MarinePCInventoryYearlyAuditExcelReport,

            [EnumValueDataAttribute(Name = "Marine PC Inventory Fleet Report", KeyValue = "MarinePCInventoryFleetReport.rpt")]
            MarinePCInventoryFleetReport,

            [EnumValueDataAttribute(Name = "Marine PC Inventory Excel Report", KeyValue = "MarinePCInventoryExcelReport.rpt")]
            MarinePCInventoryExcelReport,

            /// <summary>
            /// Holds 418. JobDetailsIndividualReport in the tail holds 1004 and has no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Job Detail Report", KeyValue = "MarineJobDetailReport.rpt")]
            MarineJobDetailReport,

            [EnumValueDataAttribute(Name = "Finance Funding Position Summary Excel Report", KeyValue = "FinanceFundingPositionSummaryExcelReport.rpt")]
            FinanceFundingPositionSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Fleet Funding Position Summary Excel Report", KeyValue = "FinanceFleetFundingPositionSummaryExcelReport.rpt")]
            FinanceFleetFundingPositionSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Funding Position Summary BSA Excel Report", KeyValue = "FinanceFundingPositionSummaryBSAExcelReport.rpt")]
            FinanceFundingPositionSummaryBSAExcelReport,

            [EnumValueDataAttribute(Name = "Purchasing Office Buyer Volume Report", KeyValue = "PurchasingOfficeBuyerVolumeReport.rpt")]
            PurchasingOfficeBuyerVolumeReport,

            /// <summary>
            /// Holds 423. Its Excel form at 804 uses a PUR_ file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Timeline Of Requisition Report", KeyValue = "PurchasingTimelineOfRequisitionReport.rpt")]
            PurchasingTimelineOfRequisitionReport,

            /// <summary>
            /// Holds 424. The vessel ledger text Excel form is 628, with a short FN_ file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance General Ledger Text Report", KeyValue = "FinanceGeneralLedgerTextReport.rpt")]
            FinanceGeneralLedgerTextReport,

            [EnumValueDataAttribute(Name = "Finance Comment Report", KeyValue = "FinanceCommentReport.rpt")]
            FinanceCommentReport,

            [EnumValueDataAttribute(Name = "Purchasing Vessel Spend Analysis Report", KeyValue = "PurchasingVesselSpendAnalysisReport.rpt")]
            PurchasingVesselSpendAnalysisReport,

            [EnumValueDataAttribute(Name = "Purchasing Purchase Order Created For Invoice Report", KeyValue = "PurchasingPurchaseOrderCreatedForInvoiceReport.rpt")]
            PurchasingPurchaseOrderCreatedForInvoiceReport,

            /// <summary>
            /// Holds 428. The Excel form at 701 writes Details in its Name and Det in its file,
            /// while this entry writes Detail.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Quotation Monitoring Detail Report", KeyValue = "PurchasingQuotationMonitoringDetailReport.rpt")]
            PurchasingQuotationMonitoringDetailReport,

            /// <summary>
            /// Holds 429. PurchaseLedgerAllOfficesExport in the tail holds 911 and has no
            /// attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Purchase Ledger All Offices Report Export", KeyValue = "FinancePurchaseLedgerAllOfficesReportExport.rpt")]
            FinancePurchaseLedgerAllOfficesReportExport,

            [EnumValueDataAttribute(Name = "Finance Operational Cost DrillDown Internal Excel Report", KeyValue = "FinanceOperationalCostDrillDownInternalExcelReport.rpt")]
            FinanceOperationalCostDrillDownInternalExcelReport,

            [EnumValueDataAttribute(Name = "Finance Operational Cost DrillDown Period Excel Report", KeyValue = "FinanceOperationalCostDrillDownPeriodExcelReport.rpt")]
            FinanceOperationalCostDrillDownPeriodExcelReport,

            /// <summary>
            /// Holds 432. The entity master chart form is 605 and the master chart audit log is
            /// 436.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Master Chart Accounts Report", KeyValue = "FinanceMasterChartAccountsReport.rpt")]
            FinanceMasterChartAccountsReport,

            /// <summary>
            /// Holds 433. The Name runs VarianceDetailReport together while its earlier words are
            /// spaced.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Crew Budget VarianceDetailReport", KeyValue = "FinanceCrewBudgetVarianceDetailReport.rpt")]
            FinanceCrewBudgetVarianceDetailReport,

            /// <summary>
            /// Holds 434, with its printable form after it at 435. JobListPdf and JobListExcel in
            /// the tail hold 1005 and 1006 and have no attributes.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Job Listing Excel Report", KeyValue = "MarineJobListingExcelReport.rpt")]
            MarineJobListingExcelReport,

            [EnumValueDataAttribute(Name = "Marine Job Listing Report", KeyValue = "MarineJobListingReport.rpt")]
            MarineJobListingReport,

            [EnumValueDataAttribute(Name = "Finance Master Chart Audit Log Report", KeyValue = "FinanceMasterChartAuditLogReport.rpt")]
            FinanceMasterChartAuditLogReport,

            /// <summary>
            /// Holds 437. The FN_ Exl form at 438 and the long-named Excel form at 532 are separate
            /// files.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance General Ledger Audit List Report", KeyValue = "FinanceGeneralLedgerAuditListReport.rpt")]
            FinanceGeneralLedgerAuditListReport,

            /// <summary>
            /// Holds 438. GlAuditLogsReport in the tail holds 909 and has no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "General Ledger Audit List Exl", KeyValue = "FN_GeneralLedgerAuditListExl.rpt")]
            FN_GeneralLedgerAuditListExl,
            [EnumValueDataAttribute(Name = "Finance General Ledger Owner Report", KeyValue = "FinanceGeneralLedgerOwnerReport.rpt")]
            FinanceGeneralLedgerOwnerReport,

            [EnumValueDataAttribute(Name = "Finance Pending Disputed Invoice Excel Report", KeyValue = "FinancePendingDisputedInvoiceExcelReport.rpt")]
            FinancePendingDisputedInvoiceExcelReport,

            /// <summary>
            /// Holds 441, and its Excel form is 442. The entity forms are 551 and 552, and the FN_
            /// forms are 737 and 736.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Outstanding Sales Invoice Report", KeyValue = "FinanceOutstandingSalesInvoiceReport.rpt")]
            FinanceOutstandingSalesInvoiceReport,

            [EnumValueDataAttribute(Name = "Finance Outstanding Sales Invoice Excel Report", KeyValue = "FinanceOutstandingSalesInvoiceExcelReport.rpt")]
            FinanceOutstandingSalesInvoiceExcelReport,

            /// <summary>
            /// The member name has no CRW prefix, while the file starts with CRW without an
            /// underscore.
            /// </summary>
            [EnumValueDataAttribute(Name = "Crew Salary Transfer Letter", KeyValue = "CRWSalaryTransferLetter.rpt")]
            SalaryTransferLetterReport,


            [EnumValueDataAttribute(Name = "Finance Office Funding Position Summary Report", KeyValue = "FinanceOfficeFundingPositionSummaryReport.rpt")]
            FinanceOfficeFundingPositionSummaryReport,

            [EnumValueDataAttribute(Name = "Finance Office Funding Position Summary Excel Report", KeyValue = "FinanceOfficeFundingPositionSummaryExcelReport.rpt")]
            FinanceOfficeFundingPositionSummaryExcelReport,

            /// <summary>
            /// Holds 446. The six long-named comment Excel forms fill 446 to 451, each a separate
            /// file from its FN_ comment counterpart.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Curr Month MSI Comment Excel Report", KeyValue = "FinanceRunningCostCurrMonthMSICommentExcelReport.rpt")]
            FinanceRunningCostCurrMonthMSICommentExcelReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Comment Excel Report", KeyValue = "FinanceRunningCostOperationalCommentExcelReport.rpt")]
            FinanceRunningCostOperationalCommentExcelReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Results Comment Excel Report", KeyValue = "FinanceRunningCostOperationalResultsCommentExcelReport.rpt")]
            FinanceRunningCostOperationalResultsCommentExcelReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Qtr Forecast Comment Excel Report", KeyValue = "FinanceRunningCostQtrForecastCommentExcelReport.rpt")]
            FinanceRunningCostQtrForecastCommentExcelReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Qtr Summary Comment Excel Report", KeyValue = "FinanceRunningCostQtrSummaryCommentExcelReport.rpt")]
            FinanceRunningCostQtrSummaryCommentExcelReport,

            [EnumValueDataAttribute(Name = "Finance Running Cost Total Average Comment Excel Report", KeyValue = "FinanceRunningCostTotalAverageCommentExcelReport.rpt")]
            FinanceRunningCostTotalAverageCommentExcelReport,

            /// <summary>
            /// Holds 452. The dashboard group fills 452 to 456. GroupBasedKPI in the tail holds 849
            /// and has no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Dashboard Overall Fleet Performance Report", KeyValue = "DashboardOverallFleetPerformanceReport.rpt")]
            DashboardOverallFleetPerformanceReport,

            [EnumValueDataAttribute(Name = "Dashboard Overall Office Performance Report", KeyValue = "DashboardOverallOfficePerformanceReport.rpt")]
            DashboardOverallOfficePerformanceReport,

            [EnumValueDataAttribute(Name = "Dashboard Group KPIs Report", KeyValue = "DashboardGroupKPIsReport.rpt")]
            DashboardGroupKPIsReport,

            /// <summary>
            /// Holds 455. The file writes GHG_Rating with an underscore, the member has none, and
            /// the Name writes Ghg.
            /// </summary>
            [EnumValueDataAttribute(Name = "Dashboard Ghg Rating Report", KeyValue = "DashboardGHG_RatingReport.rpt")]
            DashboardGHGRatingReport,

            [EnumValueDataAttribute(Name = "Dashboard Office KPIs Report", KeyValue = "DashboardOfficeKPIsReport.rpt")]
            DashboardOfficeKPIsReport,

            /// <summary>
            /// Holds 457. GarbageLogReport (821) and GarbageWasteReport (822) in the tail have no
            /// attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Garbage Record Book Report", KeyValue = "MarineGarbageRecordBookReport.rpt")]
            MarineGarbageRecordBookReport,

            /// <summary>
            /// Holds 458. The FN_ printable form is 459, the FN_ Excel form is 460 and the
            /// long-named printable form is 461. The master period pair is 773 and 774.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Operational Cost Period Excel Report", KeyValue = "FinanceOperationalCostPeriodExcelReport.rpt")]
            FinanceOperationalCostPeriodExcelReport,

            [EnumValueDataAttribute(Name = "Finance Operational Cost Period PDF Report NS", KeyValue = "FN_OperationalCostPeriodCyvoFen.rpt")]
            FN_OperationalCostPeriodCyvoFen,

            /// <summary>
            /// Holds 460. This Name ends with two spaces, so an exact comparison against trimmed
            /// text fails.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Operational Cost Period Excel Report NS  ", KeyValue = "FN_OperationalCostPeriodCyvoFenExl.rpt")]
            FN_OperationalCostPeriodCyvoFenExl,

            [EnumValueDataAttribute(Name = "Finance Operational Cost Period Report", KeyValue = "FinanceOperationalCostPeriodReport.rpt")]
            FinanceOperationalCostPeriodReport,

            [EnumValueDataAttribute(Name = "Finance Master Chart Running Cost Curr Month Report", KeyValue = "FinanceMasterChartRunningCostCurrMonthReport.rpt")]
            FinanceMasterChartRunningCostCurrMonthReport,

            [EnumValueDataAttribute(Name = "Finance Master Chart Running Cost Curr Month Excel Report", KeyValue = "FinanceMasterChartRunningCostCurrMonthExcelReport.rpt")]
            FinanceMasterChartRunningCostCurrMonthExcelReport,

            /// <summary>
            /// Holds 464. The member copies the file stem, underscore included.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Leaving Management Dashboard Report", KeyValue = "Purchasing_LeavingManagementDashboardReport.rpt")]
            Purchasing_LeavingManagementDashboardReport,

            /// <summary>
            /// Holds 465. The member keeps Tab from the file, unlike the non-entity member at 29.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Entity Export Analysis Report", KeyValue = "PurchasingEntityExportAnalysisTabReport.rpt")]
            PurchasingEntityExportAnalysisTabReport,

            [EnumValueDataAttribute(Name = "Purchasing Entity A Report", KeyValue = "Purchasing_Entity_AuditLogReport.rpt")]
            PurchasingEntityAuditLogReport,

            /// <summary>
            /// Holds 467. The Name runs Memo and Report together as MemoReport.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Entity MemoReport", KeyValue = "Purchasing_Entity_MemoReport.rpt")]
            PurchasingEntityMemoReport,

            [EnumValueDataAttribute(Name = "Purchasing Entity Order Detail Report", KeyValue = "Purchasing_Entity_OrderDetailReport.rpt")]
            PurchasingEntityOrderDetailReport,

            [EnumValueDataAttribute(Name = "Purchasing Entity Order Detail Excel Report", KeyValue = "Purchasing_Entity_OrderDetailExcelReport.rpt")]
            PurchasingEntityOrderDetailExcelReport,

            /// <summary>
            /// Holds 470. The vessel form is 471.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Fixed Asset Depreciation Report", KeyValue = "FinanceFixedAssetDepreciationReport.rpt")]
            FinanceFixedAssetDepreciationReport,

            /// <summary>
            /// The member says Vessel and Report, while the file is a short FN_ Excel file without
            /// either word.
            /// </summary>
            [EnumValueDataAttribute(Name = "Vessel Fixed Asset Depreciation Report", KeyValue = "FN_FixedAssetDepreciationExl.rpt")]
            VesselFixedAssetDepreciationReport,

            [EnumValueDataAttribute(Name = "Finance Entity Balance Sheet Report", KeyValue = "FinanceEntityBalanceSheetReport.rpt")]
            FinanceEntityBalanceSheetReport,

            [EnumValueDataAttribute(Name = "Finance Entity Balance Sheet Excel Report", KeyValue = "FinanceEntityBalanceSheetExcelReport.rpt")]
            FinanceEntityBalanceSheetExcelReport,

            /// <summary>
            /// Name and member say NS Customer Statement, while the file uses a different suffix.
            /// The Excel form follows.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance NS Customer Statement PDF Report", KeyValue = "FN_CustomerStatementCyvoFen.rpt")]
            FinanceNSCustomerStatementPDFReport,

            [EnumValueDataAttribute(Name = "Finance NS Customer Statement Excel Report", KeyValue = "FN_CustomerStatementCyvoFenExl.rpt")]
            FinanceNSCustomerStatementExcelReport,

            /// <summary>
            /// Name uses an ampersand while the member and file spell out And. Any display that
            /// treats &amp; as markup must escape it.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Entity Profit & Loss Report", KeyValue = "FinanceEntityProfitAndLossReport.rpt")]
            FinanceEntityProfitAndLossReport,

            [EnumValueDataAttribute(Name = "Finance Entity Profit & Loss Excel Report", KeyValue = "FinanceEntityProfitAndLossExcelReport.rpt")]
            FinanceEntityProfitAndLossExcelReport,


            /// <summary>
            /// Holds 478, and its Excel form is 479. EntityInvoiceComparator_PDF and
            /// EntityInvoiceComparator_Excel in the tail hold 865 and 866 and have no attributes.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Entity Invoice Comparator Report", KeyValue = "Purchasing_Entity_InvoiceComparatorReport.rpt")]
            PurchasingEntityInvoiceComparatorReport,


            [EnumValueDataAttribute(Name = "Purchasing Entity Invoice Comparator Excel Report", KeyValue = "Purchasing_Entity_InvoiceComparatorExcelReport.rpt")]
            PurchasingEntityInvoiceComparatorExcelReport,


            /// <summary>
            /// Holds 480. The Name says Invoice while the member and file say Invoices.
            /// </summary>
            [EnumValueDataAttribute(Name = "Purchasing Entity Disputed Invoice Report", KeyValue = "Purchasing_Entity_DisputedInvoicesReport.rpt")]
            PurchasingEntityDisputedInvoicesReport,


            [EnumValueDataAttribute(Name = "Purchasing Entity Disputed Invoice Excel Report", KeyValue = "Purchasing_Entity_DisputedInvoicesExcelReport.rpt")]
            PurchasingEntityDisputedInvoicesExcelReport,


            /// <summary>
            /// Holds 482. The AR entity sales invoice memo is 615, a separate file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Entity Sales Invoice Memo Report", KeyValue = "Finance_Entity_SalesInvoiceMemoReport.rpt")]
             FinanceEntitySalesInvoiceMemoReport,


            [EnumValueDataAttribute(Name = "Purchasing Entity Outstanding Order By Account Report", KeyValue = "Purchasing_Entity_OutstandingOrderByAccountReport.rpt")]
            PurchasingEntityOutstandingOrderByAccountReport,


            [EnumValueDataAttribute(Name = "Purchasing Entity Outstanding Order By Account Excel Report", KeyValue = "Purchasing_Entity_OutstandingOrderByAccountExcelReport.rpt")]
            PurchasingEntityOutstandingOrderByAccountExcelReport,


            [EnumValueDataAttribute(Name = "Purchasing Entity Order Accruals Report", KeyValue = "Purchasing_Entity_OrderAccrualsReport.rpt")]
            PurchasingEntityOrderAccrualsReport,


            [EnumValueDataAttribute(Name = "Purchasing Entity Order Accruals Excel Report", KeyValue = "Purchasing_Entity_OrderAccrualsExcelReport.rpt")]
            PurchasingEntityOrderAccrualsExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Aux Flag Maintenance Audit Log Report", KeyValue = "Finance_Entity_AuxFlagMaintenanceAuditLogReport.rpt")]
            FinanceEntityAuxFlagMaintenanceAuditLogReport,

            /// <summary>
            /// Holds 488. Annexure II and III (490) sit on either side of the sewage logbook (489).
            /// ODSLogbookReport (825) and ExportingOdsAnnexureIIILogbookReport (820) in the tail
            /// have no attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Environment ODS Annexure II Logbook Report", KeyValue = "MarineEnvironmentODSAnnexureIILogbookReport.rpt")]
            MarineEnvironmentODSAnnexureIILogbookReport,

            [EnumValueDataAttribute(Name = "Marine Environment Sewage Logbook Report", KeyValue = "MarineEnvironmentSewageLogbookReport.rpt")]
            MarineEnvironmentSewageLogbookReport,

            [EnumValueDataAttribute(Name = "Marine Environment ODS Annexure III Logbook Report", KeyValue = "MarineEnvironmentODSAnnexureIIILogbookReport.rpt")]
            MarineEnvironmentODSAnnexureIIILogbookReport,

            [EnumValueDataAttribute(Name = "Finance Nordic Data Extract GMBH Report", KeyValue = "FinanceNordicDataExtractGMBHReport.rpt")]
            FinanceNordicDataExtractGMBHReport,

            /// <summary>
            /// Holds 492. InvoiceRateScheduleMain (985) and RateSchedule (986) in the tail have no
            /// attribute.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Rate Schedule Export Report", KeyValue = "FinanceRateScheduleExportReport.rpt")]
            FinanceRateScheduleExportReport,


            [EnumValueDataAttribute(Name = "Purchasing Entity Invoice Comparison Report", KeyValue = "Purchasing_Entity_InvoiceComparisonReport.rpt")]
            PurchasingEntityInvoiceComparisonReport,


            [EnumValueDataAttribute(Name = "Purchasing Entity Invoice Comparison Excel Report", KeyValue = "Purchasing_Entity_InvoiceComparisonExcelReport.rpt")]
            PurchasingEntityInvoiceComparisonExcelReport,


            /// <summary>
            /// Holds 495. The Name says Audit Log while the file says AuditLogs.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Entity Sales Invoice Audit Log Report", KeyValue = "Finance_Entity_SalesInvoiceAuditLogsReport.rpt")]
            FinanceEntitySalesInvoiceAuditLogReport,

            /// <summary>
            /// Same Name as the earlier client chart mapping entry, though this file is the Excel
            /// layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Client Chart Mapping Report", KeyValue = "FinanceClientChartMappingExcelReport.rpt")]
            FinanceClientChartMappingExcelReport,

            /// <summary>
            /// These entity open-transaction members copy their file stems exactly, underscores
            /// included.
            /// </summary>
            [EnumValueDataAttribute(Name = "Entity Open Transaction Auxililiary Report", KeyValue = "Finance_Entity_AccOpenTransactionAuxiliaryReport.rpt")]
            Finance_Entity_AccOpenTransactionAuxiliaryReport,

            [EnumValueDataAttribute(Name = "Entity Open Transaction Auxililiary Excel Report", KeyValue = "Finance_Entity_AccOpenTransactionAuxiliaryExcelReport.rpt")]
            Finance_Entity_AccOpenTransactionAuxiliaryExcelReport,

            [EnumValueDataAttribute(Name = "Entity Open Transaction Vessel Report", KeyValue = "Finance_Entity_AccOpenTransactionVesselReport.rpt")]
            Finance_Entity_AccOpenTransactionVesselReport,

            [EnumValueDataAttribute(Name = "Entity Open Transaction Vessel Excel Report", KeyValue = "Finance_Entity_AccOpenTransactionVesselExcelReport.rpt")]
            Finance_Entity_AccOpenTransactionVesselExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledge Nominal Report", KeyValue = "Finance_Entity_AccGeneralLedgerNominalReport.rpt")]
            FinanceEntityAccGeneralLedgerNominalReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Nominal Summary Report", KeyValue = "Finance_Entity_AccGeneralLedgerNominalSummaryReport.rpt")]
            FinanceEntityAccGeneralLedgerNominalSummaryReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux6 Seasonal Report", KeyValue = "Finance_Entity_AccGeneralLedgerAux6SeasonalReport.rpt")]
            FinanceEntityAccGeneralLedgerAux6SeasonalReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Department Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxDepartmentReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxDepartmentReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Department Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxDepartmentExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxDepartmentExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Employee Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxEmployeeReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxEmployeeReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Employee Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxEmployeeExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxEmployeeExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Nationality Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxNationalityReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxNationalityReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Nationality Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxNationalityExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxNationalityExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Rank Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxRankReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxRankReport,

            [EnumValueDataAttribute(Name = "Finance Entity AccGeneral Ledger Aux Rank Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxRankExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxRankExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux9 Report", KeyValue = "Finance_Entity_AccGeneralLedgerAux9Report.rpt")]
            FinanceEntityAccGeneralLedgerAux9Report,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux9 ExcelReport", KeyValue = "Finance_Entity_AccGeneralLedgerAux9ExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAux9ExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux10 HFMC1 Report", KeyValue = "Finance_Entity_AccGeneralLedgerAux10HFMC1Report.rpt")]
            FinanceEntityAccGeneralLedgerAux10HFMC1Report,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux10 HFMC1 ExcelReport", KeyValue = "Finance_Entity_AccGeneralLedgerAux10HFMC1ExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAux10HFMC1ExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux11 HFMC3 Report", KeyValue = "Finance_Entity_AccGeneralLedgerAux11HFMC3Report.rpt")]
            FinanceEntityAccGeneralLedgerAux11HFMC3Report,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux11 HFMC3 Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerAux11HFMC3ExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAux11HFMC3ExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux6 Seasonal Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerAux6SeasonalExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAux6SeasonalExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Project Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxProjectReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxProjectReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Project Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxProjectExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxProjectExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Group Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxGroupReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxGroupReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Group Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxGroupExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxGroupExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Nominal Summary Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerNominalSummaryExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerNominalSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Nominal Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerNominalExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerNominalExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Vessel Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxVesselReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxVesselReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger Aux Vessel Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerAuxVesselExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAuxVesselExcelReport,

            [EnumValueDataAttribute(Name = "Finance Agent Invoice Report", KeyValue = "FinanceAgentInvoiceReport.rpt")]
            FinanceAgentInvoiceReport,

            [EnumValueDataAttribute(Name = "Finance Agent Invoice Excel Report", KeyValue = "FinanceAgentInvoiceExcelReport.rpt")]
            FinanceAgentInvoiceExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Acc General Ledger All Account Excel Report", KeyValue = "Finance_Entity_AccGeneralLedgerAllAccountExcelReport.rpt")]
            FinanceEntityAccGeneralLedgerAllAccountExcelReport,

            [EnumValueDataAttribute(Name = "Finance Single Currency Reval Admin Excel Report", KeyValue = "FinanceSingleCurrencyRevalAdminExcelReport.rpt")]
            FinanceSingleCurrencyRevalAdminExcelReport,

            [EnumValueDataAttribute(Name = "Finance Invoice Header Acc Payable Reval Excel Report", KeyValue = "FinanceInvoiceHeaderAccPayableRevalExcelReport.rpt")]
            FinanceInvoiceHeaderAccPayableRevalExcelReport,

            [EnumValueDataAttribute(Name = "Finance General Ledger Audit List Excel Report", KeyValue = "FinanceGeneralLedgerAuditListExcelReport.rpt")]
            FinanceGeneralLedgerAuditListExcelReport,

            [EnumValueDataAttribute(Name = "Finance Invoice Header Sales Reval Excel Report", KeyValue = "FinanceInvoiceHeaderSalesRevalExcelReport.rpt")]
            FinanceInvoiceHeaderSalesRevalExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Goods Received Reval Excel Report", KeyValue = "Finance_Entity_GoodsReceivedRevalExcelReport.rpt")]
            Finance_Entity_GoodsReceivedRevalExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Journal Listing Report", KeyValue = "Finance_Entity_JournalListingReport.rpt")]
            FinanceEntityJournalListingReport,

            [EnumValueDataAttribute(Name = "Finance Entity Journal Listing Excel Report", KeyValue = "Finance_Entity_JournalListingExcelReport.rpt")]
            FinanceEntityJournalListingExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity General Ledger Report Multiple FY", KeyValue = "Finance_Entity_GeneralLedgerReportMultipleFY.rpt")]
            FinanceEntityGeneralLedgerReportMultipleFY,

            [EnumValueDataAttribute(Name = "Finance Entity General Ledger Excel Report Multiple FY", KeyValue = "Finance_Entity_GeneralLedgerExcelReportMultipleFY.rpt")]
            FinanceEntityGeneralLedgerExcelReportMultipleFY,

            [EnumValueDataAttribute(Name = "Finance Entity Open Transaction Aged Summary Report", KeyValue = "Finance_Entity_OpenTransactionAgedSummaryReport.rpt")]
            FinanceEntityOpenTransactionAgedSummaryReport,

            [EnumValueDataAttribute(Name = "Finance Entity Open Transaction Aged Summary Excel Report", KeyValue = "Finance_Entity_OpenTransactionAgedSummaryExcelReport.rpt")]
            FinanceEntityOpenTransactionAgedSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity General Ledger Analysis Report", KeyValue = "Finance_Entity_GeneralLedgerAnalysisReport.rpt")]
            FinanceEntityGeneralLedgerAnalysisReport,

            [EnumValueDataAttribute(Name = "Finance Entity General Ledger Analysis Excel Report", KeyValue = "Finance_Entity_GeneralLedgerAnalysisExcelReport.rpt")]
            FinanceEntityGeneralLedgerAnalysisExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Outstanding Purchase Invoice Report", KeyValue = "Finance_Entity_OutstandingPurchaseInvoiceReport.rpt")]
            FinanceEntityOutstandingPurchaseInvoiceReport,

            [EnumValueDataAttribute(Name = "Finance Entity Outstanding Purchase Invoice Excel Report", KeyValue = "Finance_Entity_OutstandingPurchaseInvoiceExcelReport.rpt")]
            FinanceEntityOutstandingPurchaseInvoiceExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Purchase VAT Report", KeyValue = "Finance_Entity_PurchaseVATReport.rpt")]
            FinanceEntityPurchaseVATReport,

            [EnumValueDataAttribute(Name = "Finance Entity Purchase VAT Excel Report", KeyValue = "Finance_Entity_PurchaseVATExcelReport.rpt")]
            FinanceEntityPurchaseVATExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Invoice Canadian Tax Report", KeyValue = "Finance_Entity_InvoiceAccCanadianTaxReport.rpt")]
            FinanceEntityInvoiceAccCanadianTaxReport,

            [EnumValueDataAttribute(Name = "Finance Entity Invoice Canadian Tax Excel Report", KeyValue = "Finance_Entity_InvoiceAccCanadianTaxExcelReport.rpt")]
            FinanceEntityInvoiceAccCanadianTaxExcelReport,

            [EnumValueDataAttribute(Name = "Finance Account Fixed Asset Detail Filters Report", KeyValue = "FinanceAccountFixedAssetDetailFiltersReport.rpt")]
            FinanceAccountFixedAssetDetailFiltersReport,

            [EnumValueDataAttribute(Name = "Finance Account Fixed Asset Detail Filters Excel Report", KeyValue = "FinanceAccountFixedAssetDetailFiltersExcelReport.rpt")]
            FinanceAccountFixedAssetDetailFiltersExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Outstanding Sales Invoice Report", KeyValue = "Finance_Entity_OutstandingSalesInvoiceReport.rpt")]
            FinanceEntityOutstandingSalesInvoiceReport,

            [EnumValueDataAttribute(Name = "Finance Entity Outstanding Sales Invoice Excel Report", KeyValue = "Finance_Entity_OutstandingSalesInvoiceExcelReport.rpt")]
            FinanceEntityOutstandingSalesInvoiceExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Trial Balance Report", KeyValue = "Finance_Entity_TrialBalanceReport.rpt")]
            FinanceEntityTrialBalanceReport,

            [EnumValueDataAttribute(Name = "Finance Entity Trial Balance Excel Report", KeyValue = "Finance_Entity_TrialBalanceExcelReport.rpt")]
            FinanceEntityTrialBalanceExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Trial Balance Cost Centre Report", KeyValue = "Finance_Entity_TrialBalanceCostCentreReport.rpt")]
            FinanceEntityTrialBalanceCostCentreReport,

            [EnumValueDataAttribute(Name = "Finance Entity Trial Balance Cost Centre Excel Report", KeyValue = "Finance_Entity_TrialBalanceCostCentreExcelReport.rpt")]
            FinanceEntityTrialBalanceCostCentreExcelReport,

            [EnumValueDataAttribute(Name = "Purchasing Entity Catalogue Audit Log Report", KeyValue = "Purchasing_Entity_CatalogueAuditLogReport.rpt")]
            PurchasingEntityCatalogueAuditLogReport,

            [EnumValueDataAttribute(Name = "Finance Entity HFM Aged Outstanding Report", KeyValue = "Finance_Entity_HFMAgedOutstandingReport.rpt")]
            FinanceEntityHFMAgedOutstandingReport,

            [EnumValueDataAttribute(Name = "Finance Entity HFM Aged Outstanding Grouped Report", KeyValue = "Finance_Entity_HFMAgedOutstandingGroupedReport.rpt")]
            FinanceEntityHFMAgedOutstandingGroupedReport,

            [EnumValueDataAttribute(Name = "Finance Entity Auxiliary Code Analysis Report", KeyValue = "Finance_Entity_AuxiliaryCodeAnalysisReport.rpt")]
            FinanceEntityAuxiliaryCodeAnalysisReport,

            [EnumValueDataAttribute(Name = "Finance Entity Auxiliary Code Analysis Excel Report", KeyValue = "Finance_Entity_AuxiliaryCodeAnalysisExcelReport.rpt")]
            FinanceEntityAuxiliaryCodeAnalysisExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Auxiliary Code Balance Report", KeyValue = "Finance_Entity_AuxiliaryCodeBalanceReport.rpt")]
            FinanceEntityAuxiliaryCodeBalanceReport,

            [EnumValueDataAttribute(Name = "Finance Entity Auxiliary Code Balance Excel Report", KeyValue = "Finance_Entity_AuxiliaryCodeBalanceExcelReport.rpt")]
            FinanceEntityAuxiliaryCodeBalanceExcelReport,
            [EnumValueDataAttribute(Name = "Finance Entity Fixed Asset Audit Log Report", KeyValue = "Finance_Entity_FixedAssetAuditLogReport.rpt")]
            FinanceEntityFixedAssetAuditLogReport,

            [EnumValueDataAttribute(Name = "Finance Entity Fixed Asset Audit Log Excel Report", KeyValue = "Finance_Entity_FixedAssetAuditLogExcelReport.rpt")]
            FinanceEntityFixedAssetAuditLogExcelReport,
            [EnumValueDataAttribute(Name = "Entity Finance HFM Financial Data View Excel Report", KeyValue = "Finance_Entity_HFMFinancialDataViewExcelReport.rpt")]
            FinanceEntityHFMFinancialDataViewExcelReport,

            [EnumValueDataAttribute(Name = "Entity Finance HFM Transaction GL View Excel Report", KeyValue = "Finance_Entity_HFMTransactionGLViewExcelReport.rpt")]
            FinanceEntityHFMTransactionGLViewExcelReport,

            [EnumValueDataAttribute(Name = "Finance General Ledger Posting Report", KeyValue = "FinanceGeneralLedgerPostingReport.rpt")]
            FinanceGeneralLedgerPostingReport,
            [EnumValueDataAttribute(Name = "Marine Component Explorer Report", KeyValue = "MarineComponentExplorerReport.rpt")]
            MarineComponentExplorerReport,

            [EnumValueDataAttribute(Name = "Finance Entity Outstanding Purchase Invoice Summary Excel Report", KeyValue = "Finance_Entity_OutstandingPurchaseInvoiceSummaryExcelReport.rpt")]
            FinanceEntityOutstandingPurchaseInvoiceSummaryExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Outstanding Sales Invoice Summary Excel Report", KeyValue = "Finance_Entity_OutstandingSalesInvoiceSummaryExcelReport.rpt")]
            FinanceEntityOutstandingSalesInvoiceSummaryExcelReport,
            [EnumValueDataAttribute(Name = "Finance Entity Purchase Ledger Supplier Details Excel Report", KeyValue = "Finance_Entity_PurchaseLedgerInvoiceSupplierDetailsReport.rpt")]
            FinanceEntityPurchaseLedgerInvoiceSupplierDetailsReport,

            [EnumValueDataAttribute(Name = "Finance Entity Sales Ledger Customer Detail Report", KeyValue = "Finance_Entity_SalesLedgerCustomerDetailReport.rpt")]
            FinanceEntitySalesLedgerCustomerDetailReport,

            /// <summary>
            /// The entity commitment reports come in numbered variants 1 and 2, each with printable
            /// and Excel files. The digit is the only difference between a variant's members, so a
            /// wrong digit opens the other layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Entity Commitment Listing Report 1", KeyValue = "Finance_Entity_CommitmentListingReport1.rpt")]
            FinanceEntityCommitmentListingReport1,
            [EnumValueDataAttribute(Name = "Finance Entity Commitment Listing Excel Report 1", KeyValue = "Finance_Entity_CommitmentListingExcelReport1.rpt")]
            FinanceEntityCommitmentListingExcelReport1,

            [EnumValueDataAttribute(Name = "Finance Entity Commitment Listing Report 2", KeyValue = "Finance_Entity_CommitmentListingReport2.rpt")]
            FinanceEntityCommitmentListingReport2,

            [EnumValueDataAttribute(Name = "Finance Entity Commitment Listing Excel Report 2", KeyValue = "Finance_Entity_CommitmentListingExcelReport2.rpt")]
            FinanceEntityCommitmentListingExcelReport2,
            [EnumValueDataAttribute(Name = "Finance Entity Commitment Acc Sequence Report 1", KeyValue = "Finance_Entity_CommitmentAccSequenceReport1.rpt")]
            FinanceEntityCommitmentAccSequenceReport1,
            [EnumValueDataAttribute(Name = "Finance Entity Commitment Acc Sequence Excel Report 1", KeyValue = "Finance_Entity_CommitmentAccSequenceExcelReport1.rpt")]
            FinanceEntityCommitmentAccSequenceExcelReport1,
            [EnumValueDataAttribute(Name = "Finance Entity Commitment Acc Sequence Report 2", KeyValue = "Finance_Entity_CommitmentAccSequenceReport2.rpt")]
            FinanceEntityCommitmentAccSequenceReport2,
            [EnumValueDataAttribute(Name = "Finance Entity Commitment Acc Sequence Excel Report 2", KeyValue = "Finance_Entity_CommitmentAccSequenceExcelReport2.rpt")]
            FinanceEntityCommitmentAccSequenceExcelReport2,
            [EnumValueDataAttribute(Name = "Finance Entity Audit Listing Excel Report", KeyValue = "Finance_Entity_AuditListingExcelReport.rpt")]
            FinanceEntityAuditListingExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Gross Margin Report", KeyValue = "Finance_Entity_GrossMarginReport.rpt")]
            FinanceEntityGrossMarginReport,

            [EnumValueDataAttribute(Name = "Finance Entity Sales Payment Receipt Report", KeyValue = "Finance_Entity_SalesPaymentReceiptReport.rpt")]
            FinanceEntitySalesPaymentReceiptReport,

            [EnumValueDataAttribute(Name = "Finance Entity Sales Payment Receipt Excel Report", KeyValue = "Finance_Entity_SalesPaymentReceiptExcelReport.rpt")]
            FinanceEntitySalesPaymentReceiptExcelReport,
            [EnumValueDataAttribute(Name = "Finance Entity Outstanding Customer Credit Limit Report", KeyValue = "Finance_Entity_OutstandingCustomerCreditLimitReport.rpt")]
            FinanceEntityOutstandingCustomerCreditLimitReport,

            [EnumValueDataAttribute(Name = "Finance Entity Outstanding Customer Credit Limit Excel Report", KeyValue = "Finance_Entity_OutstandingCustomerCreditLimitExcelReport.rpt")]
            FinanceEntityOutstandingCustomerCreditLimitExcelReport,
            [EnumValueDataAttribute(Name = "Finance Entity Trial Balance Variance Analysis Report", KeyValue = "Finance_Entity_TrialBalanceVarianceAnalysisReport.rpt")]
            FinanceEntityTrialBalanceVarianceAnalysisReport,

            [EnumValueDataAttribute(Name = "Finance Entity Trial Balance Variance Analysis Excel Report", KeyValue = "Finance_Entity_TrialBalanceVarianceAnalysisExcelReport.rpt")]
            FinanceEntityTrialBalanceVarianceAnalysisExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Aged Recharges Excel Report", KeyValue = "Finance_Entity_AgedRechargesExcelReport.rpt")]
            FinanceEntityAgedRechargesExcelReport,
            [EnumValueDataAttribute(Name = "Finance Entity Revised Trial Balance Report", KeyValue = "Finance_Entity_RevisedTrialBalanceReport.rpt")]
            FinanceEntityRevisedTrialBalanceReport,

            [EnumValueDataAttribute(Name = "Finance Entity Revised Trial Balance Excel Report", KeyValue = "Finance_Entity_RevisedTrialBalanceExcelReport.rpt")]
            FinanceEntityRevisedTrialBalanceExcelReport,

            /// <summary>
            /// The Excel form here has a short member and file name while the printable form next
            /// to it uses the long entity naming. The two cannot be paired by name.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Entity Currency Mix Excel Report", KeyValue = "FN_CurrMixExl.rpt")]
            FN_CurrMixExl,

            [EnumValueDataAttribute(Name = "Finance Entity Currency Mix Report", KeyValue = "Finance_Entity_CurrencyMixReport.rpt")]
            FinanceEntityCurrencyMixReport,

            [EnumValueDataAttribute(Name = "Finance Entity Trial Balance Summary Level Report", KeyValue = "Finance_Entity_TrialBalanceSummaryLevelReport.rpt")]
            FinanceEntityTrialBalanceSummaryLevelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Trial Balance Summary Level Excel Report", KeyValue = "Finance_Entity_TrialBalanceSummaryLevelExcelReport.rpt")]
            FinanceEntityTrialBalanceSummaryLevelExcelReport,
            [EnumValueDataAttribute(Name = "Finance Entity Cash Flow Report", KeyValue = "Finance_Entity_CashFlowReport.rpt")]
            FinanceEntityCashFlowReport,

            [EnumValueDataAttribute(Name = "Finance Entity Cash Flow Excel Report", KeyValue = "Finance_Entity_CashFlowExcelReport.rpt")]
            FinanceEntityCashFlowExcelReport,

            [EnumValueDataAttribute(Name = "Purchasing Order Received Report", KeyValue = "Purchasing_OrderReceivedReport.rpt")]
            PurchasingOrderReceivedReport,

            [EnumValueDataAttribute(Name = "Purchasing Order Received Excel Report", KeyValue = "Purchasing_OrderReceivedExcelReport.rpt")]
            PurchasingOrderReceivedExcelReport,

            [EnumValueDataAttribute(Name = "Purchasing Order Not Received Report", KeyValue = "Purchasing_OrderNotReceivedReport.rpt")]
            PurchasingOrderNotReceivedReport,

            [EnumValueDataAttribute(Name = "Purchasing Order Not Received Excel Report", KeyValue = "Purchasing_OrderNotReceivedExcelReport.rpt")]
            PurchasingOrderNotReceivedExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Sales Invoice Tax Report", KeyValue = "Finance_Entity_SalesInvoiceTaxReport.rpt")]
            FinanceEntitySalesInvoiceTaxReport,

            [EnumValueDataAttribute(Name = "Finance Entity Sales Invoice Tax Excel Report", KeyValue = "Finance_Entity_SalesInvoiceTaxExcelReport.rpt")]
            FinanceEntitySalesInvoiceTaxExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Master Chart Accounts Report", KeyValue = "Finance_Entity_MasterChartAccountsReport.rpt")]
            FinanceEntityMasterChartAccountsReport,

            /// <summary>
            /// Neither Name nor member mentions Excel or vessel, but the file name ends in Exl and
            /// contains Ves.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Chart Of Accounts Report", KeyValue = "FN_VesChartOfAccExl.rpt")]
            FinanceChartOfAccountsReport,

            [EnumValueDataAttribute(Name = "Finance Entity Purchase Invoice Register Report", KeyValue = "Finance_Entity_PurchaseInvoiceRegisterReport.rpt")]
            FinanceEntityPurchaseInvoiceRegisterReport,

            [EnumValueDataAttribute(Name = "Finance Entity Purchase Sales Register Report", KeyValue = "Finance_Entity_SalesInvoiceRegisterReport.rpt")]
            FinanceEntitySalesInvoiceRegisterReport,
            /// <summary>
            /// The printable form uses a long file name and the Excel form below a short MR_ one.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Spare Used List PDF Report", KeyValue = "MarineSpareUsedListReport.rpt")]
            MarineSpareUsedListReport,
            [EnumValueDataAttribute(Name = "Marine Spare Used List Excel Report", KeyValue = "MR_SpareUsedListExl.rpt")]
            MR_SpareUsedListExl,
            [EnumValueDataAttribute(Name = "Marine Spare Used In Work Order Report", KeyValue = "MarineSpareUsedInWorkOrderReport.rpt")]
            MarineSpareUsedInWorkOrderReport,

            /// <summary>
            /// Name calls this ORB Part I, and its file has no part letter. The Part II entry below
            /// is the PartB file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Environment ORB Part I Logbook With Cover", KeyValue = "MR_EnvLogWithCover.rpt")]
            MR_EnvLogWithCover,

            [EnumValueDataAttribute(Name = "Marine Environment ORB Part II Logbook With Cover", KeyValue = "MR_EnvLogPartBWithCover.rpt")]
            MR_EnvLogPartBWithCover,

            [EnumValueDataAttribute(Name = "Finance Account Left Management With AP Active Excel Report", KeyValue = "FN_AccLeftMgtWithAPActiveExl.rpt")]
            FNAccLeftMgtWithAPActiveExl,
            [EnumValueDataAttribute(Name = "Finance Entity AR Sales Invoice Memo Report", KeyValue = "Finance_Entity_AR_SalesInvoiceMemoReport.rpt")]
            FinanceEntityARSalesInvoiceMemoReport,

            [EnumValueDataAttribute(Name = "Finance Entity AR Sales Invoice Logs Report", KeyValue = "Finance_Entity_AR_SalesInvoiceLogsReport.rpt")]
            FinanceEntityARSalesInvoiceLogsReport,

            [EnumValueDataAttribute(Name = "Finance Entity Unallocated Cash Excel", KeyValue = "FN_ENT_UnallocatedCashExl.rpt")]
            FNENTUnallocatedCashExl,
            [EnumValueDataAttribute(Name = "Finance Entity Cash Receipt Excel", KeyValue = "FN_ENT_GetCashReceiptExl.rpt")]
            FNENTGetCashReceiptExl,
            [EnumValueDataAttribute(Name = "Finance Entity Cash Receipt", KeyValue = "FN_ENT_GetCashReceipt.rpt")]
            FNENTGetCashReceipt,
            /// <summary>
            /// The member has no Excel in its name, but the file ends in Exl.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Entity Entities Not Revalued", KeyValue = "FN_EntitiesNotRevalExl.rpt")]
            FinanceEntityEntitiesNotRevalued,
            [EnumValueDataAttribute(Name = "Purchasing Comparator Exception Excel", KeyValue = "PUR_ComparatorExceptionExl.rpt")]
            PurchasingComparatorExceptionExl,
            [EnumValueDataAttribute(Name = "Purchasing Entity Order Recv Not Invoived Exl", KeyValue = "PUR_ENT_OrderRecvNotInvExl.rpt")]
            PURENTOrderRecvNotInvExl,
            [EnumValueDataAttribute(Name = "Purchasing Entity Open Purch Orders Exl", KeyValue = "PUR_ENT_OpenPurchOrdersExl.rpt")]
            PURENTOpenPurchOrdersExl,
            /// <summary>
            /// Names say Report while the members and files end in Exl. The two statistics entries
            /// differ only in O2C and P2P.
            /// </summary>
            [EnumValueDataAttribute(Name = "Entity O2C Statistics Report", KeyValue = "FN_ENT_O2CStatisticsExl.rpt")]
            FNENTO2CStatisticsExl,
            [EnumValueDataAttribute(Name = "Entity P2P Statistics Report", KeyValue = "FN_ENT_P2PStatisticsExl.rpt")]
            FNENTP2PStatisticsExl,
            [EnumValueDataAttribute(Name = "Finance Entity Sales Invoice Transactions", KeyValue = "FN_ENT_SalesInvTrans.rpt")]
            FN_ENT_SalesInvTrans,

            [EnumValueDataAttribute(Name = "MOC Detail Report", KeyValue = "MR_MOC.rpt")]
            MR_MOC,

            [EnumValueDataAttribute(Name = "Finance Entity Vesssel General Ledger Text Exl", KeyValue = "FN_VesGeneralLedgerTextExl.rpt")]
            FNVesGeneralLedgerTextExl,

            [EnumValueDataAttribute(Name = "Purchase Entity Invoices Processed With No Po", KeyValue = "PUR_ENT_InvProcessedWithNoPo.rpt")]
            PURENTInvProcessedWithNoPo,

            [EnumValueDataAttribute(Name = "Purchase Entity Invoices Processed With No Po Excel", KeyValue = "PUR_ENT_InvProcessedWithNoPoExl.rpt")]
            PURENTInvProcessedWithNoPoExl,

            [EnumValueDataAttribute(Name = "Purchase Entity Product List", KeyValue = "PUR_ENT_ProductList.rpt")]
            PURENTProductList,

            [EnumValueDataAttribute(Name = "Purchase EntityProduct List Excel", KeyValue = "PUR_ENT_ProductListExl.rpt")]
            PURENTProductListExl,

            [EnumValueDataAttribute(Name = "Purchase Entity Inventory Value", KeyValue = "PUR_ENT_InventoryValue.rpt")]
            PURENTInventoryValue,

            [EnumValueDataAttribute(Name = "Purchase Entity Inventory Value Excel", KeyValue = "PUR_ENT_InventoryValueExl.rpt")]
            PURENTInventoryValueExl,

            /// <summary>
            /// The file has no ENT in its name, unlike the member's Entity wording.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Entity Sales Audit Excel Report", KeyValue = "FN_SalesInvAuditExl.rpt")]
            FinanceEntitySalesAuditExcelReport,

            [EnumValueDataAttribute(Name = "Finance Entity Paid Purchase Journal", KeyValue = "FN_ENT_PaidPurchaseJournal.rpt")]
            FinanceEntityPaidPurchaseJournal,

            [EnumValueDataAttribute(Name = "Finance Entity Paid Purchase Journal Exl", KeyValue = "FN_ENT_PaidPurchaseJournalExl.rpt")]
            FinanceEntityPaidPurchaseJournalExl,

            [EnumValueDataAttribute(Name = "Finance Lordania Extract Report", KeyValue = "FN_LordaniaExtractExl.rpt")]
            FinanceLordaniaExtractReport,

            [EnumValueDataAttribute(Name = "Finance Lordania Supplier Spend Report", KeyValue = "FN_LordaniaSupplierSpendExl.rpt")]
            FinanceLordaniaSupplierSpendReport,
            [EnumValueDataAttribute(Name = "Finance Entity Invoice Confirm Payment Report", KeyValue = "FN_ENT_InvConfirmedPayment.rpt")]
            FinanceEntityInvoiceConfirmPaymentReport,

            [EnumValueDataAttribute(Name = "Finance Account Fixed Asset Register Report", KeyValue = "FN_AssetRegister.rpt")]
            FN_AssetRegister,

            [EnumValueDataAttribute(Name = "Finance Account Fixed Asset Register Excel Report", KeyValue = "FN_AssetRegisterExl.rpt")]
            FN_AssetRegisterExl,

            [EnumValueDataAttribute(Name = "Finance Entity Sales Ledger Invoice Excel Report", KeyValue = "FN_ENT_InvoiceListExl.rpt")]
            FN_ENT_InvoiceListExl,

            [EnumValueDataAttribute(Name = "Finance Gross Margin Report", KeyValue = "FN_VesGrossMarginNew.rpt")]
            FN_VesGrossMarginNew,

            [EnumValueDataAttribute(Name = "Finance Gross Margin Excel Report", KeyValue = "FN_VesGrossMarginNewExl.rpt")]
            FN_VesGrossMarginNewExl,

            [EnumValueDataAttribute(Name = "Marine Landing Form", KeyValue = "MR_LandingForm.rpt")]
            MR_LandingForm,

            [EnumValueDataAttribute(Name = "Marine Work Basket Survey Excel Report", KeyValue = "MR_WorkBasketSurveyExl.rpt")]
            MR_WorkBasketSurveyExl,

            [EnumValueDataAttribute(Name = "Finance Balance Sheet Fleet Vessel Report", KeyValue = "FN_BalanceSheetFleetVessel.rpt")]
            FN_BalanceSheetFleetVessel,

            [EnumValueDataAttribute(Name = "Finance Balance Sheet Fleet Vessel Excel Report", KeyValue = "FN_BalanceSheetFleetVesselExl.rpt")]
            FN_BalanceSheetFleetVesselExl,

            [EnumValueDataAttribute(Name = "Finance Running Cost Fleet Vessel Report", KeyValue = "FN_RunningCostFleetVessel.rpt")]
            FN_RunningCostFleetVessel,

            [EnumValueDataAttribute(Name = "Finance Profit And Loss Fleet Vessel Report", KeyValue = "FN_ProfitAndLossFleetVessel.rpt")]
            FN_ProfitAndLossFleetVessel,

            [EnumValueDataAttribute(Name = "Finance Profit And Loss Fleet Vessel Excel Report", KeyValue = "FN_ProfitAndLossFleetVesselExl.rpt")]
            FN_ProfitAndLossFleetVesselExl,

            [EnumValueDataAttribute(Name = "Finance Trial Balance Fleet Vessel Report", KeyValue = "FN_TrialBalanceFleetVessel.rpt")]
            FN_TrialBalanceFleetVessel,

            [EnumValueDataAttribute(Name = "Finance Trial Balance Fleet Vessel Excel Report", KeyValue = "FN_TrialBalanceFleetVesselExl.rpt")]
            FN_TrialBalanceFleetVesselExl,

            [EnumValueDataAttribute(Name = "Finance Purchase Order Accrual Report", KeyValue = "FN_PurchOrderAccruals.rpt")]
            FN_PurchOrderAccruals,

            [EnumValueDataAttribute(Name = "Finance Purchase Order Accrual Excel Report", KeyValue = "FN_PurchOrderAccrualsExl.rpt")]
            FN_PurchOrderAccrualsExl,

            [EnumValueDataAttribute(Name = "Voyage Cargo Performance Excel", KeyValue = "MR_VoyageCargoPerformanceExl.rpt")]
            MR_VoyageCargoPerformanceExl,

            [EnumValueDataAttribute(Name = "RA Listing Excel Report ", KeyValue = "MR_VesselRAListExl.rpt")]
            MR_VesselRAListExl,

            [EnumValueDataAttribute(Name = "RA Listing Report", KeyValue = "MR_VesselRAList.rpt")]
            MR_VesselRAList,

            /// <summary>
            /// The member is written MR_OFFICEMOC in capitals while the file is MR_OfficeMOC. A
            /// case-sensitive comparison between the two fails.
            /// </summary>
            [EnumValueDataAttribute(Name = "Office MOC Detail Report", KeyValue = "MR_OfficeMOC.rpt")]
            MR_OFFICEMOC,

            [EnumValueDataAttribute(Name = "Office Inspection Details Report", KeyValue = "MR_OfficeInspDetail.rpt")]
            MR_OfficeInspDetail,

            /// <summary>
            /// This Name is repeated by the next two entries, whose files are overview statistics
            /// layouts. All three show the same text in a list.
            /// </summary>
            [EnumValueDataAttribute(Name = "Office Finding Report", KeyValue = "MR_OfficeInspFinding.rpt")]
            MR_OfficeInspFinding,

            /// <summary>
            /// Same Name as the previous entry and the next one. Select by member.
            /// </summary>
            [EnumValueDataAttribute(Name = "Office Finding Report", KeyValue = "MR_OfficeInspOverviewStatistics.rpt")]
            MR_OfficeInspOverviewStatistics,

            [EnumValueDataAttribute(Name = "Office Finding Report", KeyValue = "MR_OfficeInspOverviewStatisticsExl.rpt")]
            MR_OfficeInspOverviewStatisticsExl,

            [EnumValueDataAttribute(Name = "Marine Office Insp Outstanding Finding Report", KeyValue = "MR_OfficeInspOutstandingFinding.rpt")]
            MR_OfficeInspOutstandingFinding,

            [EnumValueDataAttribute(Name = "Marine Office HazOcc Investigators List Outstanding Finding Report", KeyValue = "MR_HazOccInvestigatorsList.rpt")]
            MR_OfficeInsMR_HazOccInvestigatorsListpOutstandingFinding,

            [EnumValueDataAttribute(Name = "Marine Office HazOcc Investigators List Excel Report", KeyValue = "MR_HazOccInvestigatorsListExl.rpt")]
            MR_HazOccInvestigatorsListExl,

            /// <summary>
            /// The file prefix here is FN_Entity_, not FN_ENT_ as in other entity files. Keep it
            /// exact.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Entity Aged Debtors Report", KeyValue = "FN_Entity_AgedDebtors.rpt")]
            FinanceEntityAgedDebtorsReport,

            [EnumValueDataAttribute(Name = "Office Obesrvation Report", KeyValue = "MR_OffHazOccInvestigation.rpt")]
            MR_OffHazOccInvestigation,

            [EnumValueDataAttribute(Name = "Finance Entity Daily Flash Excel Report", KeyValue = "FN_ENT_DailyFlashExl.rpt")]
            FinanceEntitDailyFlashExcelReport,

            [EnumValueDataAttribute(Name = "Finance Agents Ledger All Offices Excel Report", KeyValue = "FN_AgentsLedgerExl.rpt")]
            FinanceAgentsLedgerAllOfficesExcelReport,
            /// <summary>
            /// Same Name as the two earlier work-and-rest monthly summary entries. This one is an
            /// Excel file with a short MR_ name.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Work And Rest Crew Monthly Summary Report", KeyValue = "MR_WKRCrewMonthSummDailyHrsExl.rpt")]
            MarineWorkAndRestCrewMonthlySummaryExcelReport,

            [EnumValueDataAttribute(Name = "Marine WKR Crew Individual Monthly Hours Report", KeyValue = "MR_WKRCrewMonthlyHrsExl.rpt")]
            MarineWorkAndRestIndividualMonthlyHoursExcelReport,

            /// <summary>
            /// The member says Report while the file says List and keeps JSA in capitals.
            /// </summary>
            [EnumValueDataAttribute(Name = "JSA Pending WO Report", KeyValue = "MR_JSA_PendingWOList.rpt")]
            JsaPendingWOReport,

            /// <summary>
            /// These Names repeat the file stems almost word for word rather than giving spaced
            /// titles.
            /// </summary>
            [EnumValueDataAttribute(Name = "FN PrepaymentExl Report", KeyValue = "FN_PrepaymentExl.rpt")]
            FNPrepaymentExlReport,

            [EnumValueDataAttribute(Name = "FN PrepaymentCyvoFenExl Report", KeyValue = "FN_PrepaymentCyvoFenExl.rpt")]
            FNPrepaymentCyvoFenExlReport,

           [EnumValueDataAttribute(Name = "FN PrepaymentCyvoFenConsolidatedExl Report", KeyValue = "FN_PrepaymentCyvoFenConsolidatedExl.rpt")]
            FNPrepaymentCyvoFenConsolidatedExl,

            /// <summary>
            /// This Name is repeated by the next entry, whose file has no Exl ending. Only the file
            /// tells the two forms apart.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Vessel Journal Listing Excel Report", KeyValue = "FN_JournalListingExl.rpt")]
            FN_JournalListingExlReport,
            
            [EnumValueDataAttribute(Name = "Finance Vessel Journal Listing Excel Report", KeyValue = "FN_JournalListing.rpt")]
            FN_JournalListingReport,
            
            [EnumValueDataAttribute(Name = "Ship Profile Excel Report", KeyValue = "Purch_ShipProfileExl.rpt")]
            Purch_ShipProfileExlReport,

            [EnumValueDataAttribute(Name = "HazOcc Actions Report", KeyValue = "MR_HazOccActionList.rpt")]
            HazOccActionsReport,

            [EnumValueDataAttribute(Name = "Finance Catering Vessel List Excel Report", KeyValue = "FN_Catering_VesselListExl.rpt")]
            FN_Catering_VesselListExl,

            [EnumValueDataAttribute(Name = "Finance Entity Purchase Ledger Invoice Excel Report", KeyValue = "FN_ENT_PurchInvoiceListExl.rpt")]
            FN_ENT_PurchInvoiceListExl,

            /// <summary>
            /// Name and member share no wording with the file. Searching for the member's words
            /// will not find this layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "Meter Broken Report", KeyValue = "MR_CounterReadingWithMeter.rpt")]
            MeterBrokenReport,

            [EnumValueDataAttribute(Name = "Pms Overview Summary Report", KeyValue = "MR_PMS_Overview.rpt")]
            PmsOverviewSummaryReport,
            [EnumValueDataAttribute(Name = "Defect Damage Detail Report", KeyValue = "MR_DefectDamageRepairDetailTec02.rpt")]
            MR_DefectDamageRepairDetailTec02,

            [EnumValueDataAttribute(Name = "Defect Damage List Report", KeyValue = "MR_DefectDamageRepairListTec01.rpt")]
            MR_DefectDamageRepairListTec01,

            [EnumValueDataAttribute(Name = "Landing for Tec 03", KeyValue = "MR_LandingTec03.rpt")]
            MR_LandingTec03,

            [EnumValueDataAttribute(Name = "Cash Account Payment Receipt", KeyValue = "MR_CashAccountPaymentReceipt.rpt")]
            MR_CashAccountPaymentReceipt,

            [EnumValueDataAttribute(Name = "Insurance Claim Defect Damage Report", KeyValue = "MR_InsurClaimDefectDamage.rpt")]
            MR_InsurClaimDefectDamage,

            /// <summary>
            /// The member and Name say Certificate Overview while the file uses CertOverDash.
            /// Search by KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Certifcate Overview Excel Report",KeyValue = "MR_CertOverDashExl.rpt")]
            CertificateOverviewExcelReport,
            
            [EnumValueDataAttribute(Name = "Inspection Blank Template Detail Report", KeyValue = "MR_InspDetailBlank.rpt")]
            InspectionDetailBlankTemplateReport,

            [EnumValueDataAttribute(Name = "Inspection Q&A Blank Template Detail Report", KeyValue = "MR_InspQuesAnsBlank.rpt")]
            InspectionDetailQABlankTemplateReport,

            /// <summary>
            /// The member says Report while the file ends in Exl.
            /// </summary>
            [EnumValueDataAttribute(Name = "Operational Minimum Spares List Report", KeyValue = "MR_OprMinSpareListExl.rpt")]
            OperationalMinimumSparesListReport,
            /// <summary>
            /// The member adds Report, which the file name lacks.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Order Status Report", KeyValue = "FN_OrderStatusFleet.rpt")]
            FN_OrderStatusFleetReport,

            [EnumValueDataAttribute(Name = "MR_CII Emission Voyage Statement", KeyValue = "MR_CIIEmissionVygStmt.rpt")]
            MR_CIIEmissionVygStmt,


            [EnumValueDataAttribute(Name = "Last Ten Port Call Voyage Report ", KeyValue = "MR_Last10Ports.rpt")]
            MR_Last10Ports,

            [EnumValueDataAttribute(Name = "Marine Insurance Claims Cost Report", KeyValue = "MR_InsuClaimCostExl.rpt")]
            MarineInsuranceClaimsCostReport,

            /// <summary>
            /// This Name is repeated by the next entry, the FN_ENT_ file. Select by member.
            /// </summary>
            [EnumValueDataAttribute(Name = "Spare Usage List Report", KeyValue = "MR_SpareUsageListExl.rpt")]
            SpareUsageListReport,
            
            /// <summary>
            /// Same Name as the previous entry; only the member and the FN_ENT_ file differ.
            /// </summary>
            [EnumValueDataAttribute(Name = "Spare Usage List Report", KeyValue = "FN_ENT_SpareUsageListExl.rpt")]
            FnEntSpareUsageListExl,

            [EnumValueDataAttribute(Name = "Purchasing Quotation Monitoring Details Excel Report", KeyValue = "Purch_QuotationMonitoringDetExl.rpt")]
            PurchasingQuotationMonitoringDetailsExcelReport,

            /// <summary>
            /// Name speaks of a dashboard while the file says FundReqDetails. Search by KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Fund analysis Dashboard Excel Report", KeyValue = "FN_FundReqDetailsExl.rpt")]
            FN_FundReqDetailsExlReport,

            [EnumValueDataAttribute(Name = "Vessel Detail List Report", KeyValue = "MR_VesDetailExl.rpt")]
            VesselDetailListReport,

            /// <summary>
            /// Name contains a slash. It is display text only and is not part of the file name.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Budget/Unbudgted Excel Report", KeyValue = "FN_RunningCostExpensesBudgetExl.rpt")]
            FN_RunningCostExpensesBudgetExl,

            [EnumValueDataAttribute(Name = "Finance Running Cost Operational Budget/Unbudgted Excel Report Cyvofen", KeyValue = "FN_RunningCostExpensesBudgetCyvoFenExl.rpt")]
            FN_RunningCostExpensesBudgetCyvoFenExl,

            [EnumValueDataAttribute(Name = "Port Movement Vessel Wise Report", KeyValue = "FN_PortMovVesExl.rpt")]
            FN_PortMovVesExl,

            [EnumValueDataAttribute(Name = "Port Movement Fleet Wise Report", KeyValue = "FN_PortMovFleetExl.rpt")]
            FN_PortMovFleetExl,

            [EnumValueDataAttribute(Name = "Entity Partial Payment Excel Report", KeyValue = "FN_PartialRcptExl.rpt")]
            EntityPartialPaymentExcelReport,
            [EnumValueDataAttribute(Name = "User Assign Entity Excel Report", KeyValue = "FN_ENT_UserAccessExl.rpt")]
            UserAssignEntityExcelReport,

            [EnumValueDataAttribute(Name = "Entity Unbalance Journal Excel Report", KeyValue = "FN_ENT_UnbalancedJournalExl.rpt")]
            EntityUnbalanceJournalExcelReport,

            [EnumValueDataAttribute(Name = "Generator Performance Excel Report", KeyValue = "MR_GeneratorPerformanceExl.rpt")]
            MR_GeneratorPerformanceExl,

            /// <summary>
            /// Name says Excel, but the file name has no Exl ending. The trial entries below do the
            /// same.
            /// </summary>
            [EnumValueDataAttribute(Name = "Main Engine Performance Excel Report", KeyValue = "MR_MainEngPerf.rpt")]
            MR_MainEngPerf,

            [EnumValueDataAttribute(Name = "Finance Entity Journal Listing By Aux Report", KeyValue = "FN_ENT_JournalListingAux.rpt")]
            FinanceEntityJournalListingByAuxReport,
            [EnumValueDataAttribute(Name = "Finance Entity Journal Listing By Aux Excel Report", KeyValue = "FN_ENT_JournalListingAuxExl.rpt")]
             FinanceEntityJournalListingByAuxExcelReport,

            [EnumValueDataAttribute(Name = "Main Engine Trial Excel Report", KeyValue = "MR_MEPerfTrialDet.rpt")]
            MR_MEPerfTrialDet,

            [EnumValueDataAttribute(Name = "Generator Trial Excel Report", KeyValue = "MR_GenraPerfTrialDet.rpt")]
            MR_GenraPerfTrialDet,

            [EnumValueDataAttribute(Name = "Marine Defect Manager Listing Report in Excel", KeyValue = "MR_DefectManagerListingExl.rpt")]
            MR_DefectManagerListingExl,
            [EnumValueDataAttribute(Name = "Finance Sales Ledger Invoice Excel Report", KeyValue = "FN_InvoiceListVesExl.rpt")]
            FN_InvoiceListVesExl,

            [EnumValueDataAttribute(Name = "Finance Purchase Ledger Invoice Excel Report", KeyValue = "FN_PurchInvoiceListVesExl.rpt")]
            FN_PurchInvoiceListVesExl,

            /// <summary>
            /// This file name begins with lower-case salesInvoice, unlike the neighbouring FN_
            /// files. Keep the casing exact.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Sales Invoice Consolidated", KeyValue = "FN_salesInvoiceConsolidated.rpt")]
            FinanceSalesInvoiceConsolidated,

            [EnumValueDataAttribute(Name = "Finance Profit And Loss Cyvofen Excel Report", KeyValue = "FN_ProfitAndLossCyvoFenExl.rpt")]
             FN_ProfitAndLossCyvoFenExl,

            [EnumValueDataAttribute(Name = "Finance Profit And Loss Cyvofen Report", KeyValue = "FN_ProfitAndLossCyvoFen.rpt")]
            FN_ProfitAndLossCyvoFen,

            [EnumValueDataAttribute(Name = "Finance Profit And Loss fleet Report", KeyValue = "FN_ProfitAndLossForFleetCyvoFen.rpt")]
            FN_ProfitAndLossForFleetCyvoFen,

            [EnumValueDataAttribute(Name = "Finance Profit And Loss fleet Excel Report", KeyValue = "FN_ProfitAndLossForFleetCyvoFenExl.rpt")]
            FN_ProfitAndLossForFleetCyvoFenExl,

            [EnumValueDataAttribute(Name = "Finance Profit And Loss fleet Vesselwise Report", KeyValue = "FN_ProfitAndLossFleetVesselCyvoFen.rpt")]
            FN_ProfitAndLossFleetVesselCyvoFen,

            [EnumValueDataAttribute(Name = "Trial Balance CyvoFen Fleet Vessel Wise Report", KeyValue = "FN_TrialBalanceFleetVesselCyvoFen.rpt")]
            FN_TrialBalanceFleetVesselCyvoFen,

            [EnumValueDataAttribute(Name = "Trial Balance CyvoFen Fleet Vessel Wise Excel Report", KeyValue = "FN_TrialBalanceFleetVesselCyvoFenExl.rpt")]
            FN_TrialBalanceFleetVesselCyvoFenExl,

            [EnumValueDataAttribute(Name = "Trial Balance CyvoFen Summary Report", KeyValue = "FN_TrialBalanceForFleetCyvoFen.rpt")]
            FN_TrialBalanceForFleetCyvoFen,

            [EnumValueDataAttribute(Name = "Trial Balance CyvoFen Summary Excel Report", KeyValue = "FN_TrialBalanceForFleetCyvoFenExl.rpt")]
            FN_TrialBalanceForFleetCyvoFenExl,

            [EnumValueDataAttribute(Name = "Balance Sheet CyvoFen Vessel Report", KeyValue = "FN_BalanceSheetCyvoFen.rpt")]
            FN_BalanceSheetCyvoFen,

            [EnumValueDataAttribute(Name = "Balance Sheet CyvoFen Vessel Excel Report", KeyValue = "FN_BalanceSheetCyvoFenExl.rpt")]
            FN_BalanceSheetCyvoFenExl,

            [EnumValueDataAttribute(Name = "Balance Sheet CyvoFen Fleet Report", KeyValue = "FN_BalanceSheetFleetCyvoFen.rpt")]
            FN_BalanceSheetFleetCyvoFen,

            [EnumValueDataAttribute(Name = "Balance Sheet CyvoFen Fleet Excel Report", KeyValue = "FN_BalanceSheetFleetCyvoFenExl.rpt")]
            FN_BalanceSheetFleetCyvoFenExl,

            [EnumValueDataAttribute(Name = "Balance Sheet CyvoFen Fleet Vessel Report", KeyValue = "FN_BalanceSheetFleetVesselCyvoFen.rpt")]
            FN_BalanceSheetFleetVesselCyvoFen,

            [EnumValueDataAttribute(Name = "Trial Balance Fleet Vessel Wise Excel Report", KeyValue = "FN_TrialBalanceFleetVesselwiseCyvoFenExl.rpt")]
            FN_TrialBalanceFleetVesselwiseCyvoFenExl,

            [EnumValueDataAttribute(Name = "Outstanding Sales Invoice CyvoFen Excel Report", KeyValue = "FN_OutstandingSalesInvoiceCyvoFenExl.rpt")]
            FN_OutstandingSalesInvoiceCyvoFenExl,

            [EnumValueDataAttribute(Name = "Outstanding Sales Invoice CyvoFen Report", KeyValue = "FN_OutstandingSalesInvoiceCyvoFen.rpt")]
            FN_OutstandingSalesInvoiceCyvoFen,

            [EnumValueDataAttribute(Name = "Outstanding Purchase Invoice CyvoFen By Vessel 45 Summary Report Excel", KeyValue = "FN_OutstandingInvByVes45SummaryCyvoFenExl.rpt")]
            FN_OutstandingInvByVes45SummaryCyvoFenExl,

            [EnumValueDataAttribute(Name = "Outstanding Purchase Invoice CyvoFen By Vessel 45 Report Excel", KeyValue = "FN_OutstandingInvByVes45CyvoFenExl.rpt")]
            FN_OutstandingInvByVes45CyvoFenExl,

            [EnumValueDataAttribute(Name = "Outstnading Purchase Invoice CyvoFen By Vessel Report", KeyValue = "FN_OutstandingInvByVesCyvoFen.rpt")]
            FN_OutstandingInvByVesCyvoFen,

            [EnumValueDataAttribute(Name = "Outstanding Purchase Invoice CyvoFen By Supplier 45 Summary Excel Report", KeyValue = "FN_OutstandingInvBySupp45SummaryCyvoFenExl.rpt")]
            FN_OutstandingInvBySupp45SummaryCyvoFenExl,

            [EnumValueDataAttribute(Name = "Outstanding Purchase Invoice CyvoFen By Supplier 45 Excel Report", KeyValue = "FN_OutstandingInvBySupp45CyvoFenExl.rpt")]
            FN_OutstandingInvBySupp45CyvoFenExl,

            [EnumValueDataAttribute(Name = "Outstanding Purchase Invoice CyvoFen By Supplier Report", KeyValue = "FN_OutstandingInvBySuppCyvoFen.rpt")]
            FN_OutstandingInvBySuppCyvoFen,

            [EnumValueDataAttribute(Name = "Outstnading Purchase Invoice CyvoFen By Vessel 15 Summary Excel Report", KeyValue = "FN_OutstandingInvByVes15SummaryCyvoFenExl.rpt")]
            FN_OutstandingInvByVes15SummaryCyvoFenExl,

            [EnumValueDataAttribute(Name = "Outstanding Purchase Invoice CyvoFen By Vessel 15 Excel Report", KeyValue = "FN_OutstandingInvByVes15CyvoFenExl.rpt")]
            FN_OutstandingInvByVes15CyvoFenExl,

            [EnumValueDataAttribute(Name = "Outstanding Purchase Invoice CyvoFen By Vessel Curr Report", KeyValue = "FN_OutstandingInvByVesCurrCyvoFen.rpt")]
            FN_OutstandingInvByVesCurrCyvoFen,

            /// <summary>
            /// This Name is repeated by the next entry although this file is the summary layout.
            /// Select by member.
            /// </summary>
            [EnumValueDataAttribute(Name = "Outstanding Purchase Invoice CyvoFen By Supplier 15 Excel Report", KeyValue = "FN_OutstandingInvBySupp15SummaryCyvoFenExl.rpt")]
            FN_OutstandingInvBySupp15SummaryCyvoFenExl,

            /// <summary>
            /// Same Name as the previous entry. This file is the detail layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "Outstanding Purchase Invoice CyvoFen By Supplier 15 Excel Report", KeyValue = "FN_OutstandingInvBySupp15CyvoFenExl.rpt")]
            FN_OutstandingInvBySupp15CyvoFenExl,

            [EnumValueDataAttribute(Name = "Outstanding Purchase Invoice CyvoFen By Supplier Curr Report", KeyValue = "FN_OutstandingInvBySuppCurrCyvoFen.rpt")]
            FN_OutstandingInvBySuppCurrCyvoFen,

            [EnumValueDataAttribute(Name = "Vessel Journal Listing CyvoFen PDF", KeyValue = "FN_JournalListingCyvoFen.rpt")]
            FN_JournalListingCyvoFen,

            [EnumValueDataAttribute(Name = "Vessel Journal Listing CyvoFen Excel", KeyValue = "FN_JournalListingCyvoFenExl.rpt")]
            FN_JournalListingCyvoFenExl,

            [EnumValueDataAttribute(Name = "Finance Paid Invoice Cyvofen Report", KeyValue = "FN_PaidInvCyvoFenExl.rpt")]
            FN_PaidInvCyvoFenExl,

            [EnumValueDataAttribute(Name = "General Ledger Cyvofen Standard Excel Report", KeyValue = "FN_GenLedgerStdCyvoFenExl.rpt")]
            FN_GenLedgerStdCyvoFenExl,

            [EnumValueDataAttribute(Name = "General Ledger Cyvofen Standard Report", KeyValue = "FN_GenLedgerStdCyvoFen.rpt")]
            FN_GenLedgerStdCyvoFen,

            [EnumValueDataAttribute(Name = "General Ledger Cyvofen Summary Excel Report", KeyValue = "FN_AccLedgerSummaryExlCyvofen.rpt")]
            FN_AccLedgerSummaryExlCyvofen,

            [EnumValueDataAttribute(Name = "General Ledger Cyvofen Summary Report", KeyValue = "FN_AccLedgerSummaryCyvofen.rpt")]
            FN_AccLedgerSummaryCyvofen,

            [EnumValueDataAttribute(Name = "General Ledger Cyvofen Exclude Accruals Excel Report", KeyValue = "FN_AccGLExcludeAccrualsExlCyvofen.rpt")]
            FN_AccGLExcludeAccrualsExlCyvofen,

            [EnumValueDataAttribute(Name = "General Ledger Cyvofen Exclude Accruals Report", KeyValue = "FN_AccGLExcludeAccrualsCyvofen.rpt")]
            FN_AccGLExcludeAccrualsCyvofen,

            /// <summary>
            /// The fleet ledger files in this group do not capitalise their shared suffix the same
            /// way. Copy each KeyValue exactly rather than rebuilding it.
            /// </summary>
            [EnumValueDataAttribute(Name = "General Ledger Cyvofen Fleet Excel Report", KeyValue = "FN_GLFleetSummaryExlCyvofen.rpt")]
            FN_GLFleetSummaryExlCyvofen,

            /// <summary>
            /// This Name is repeated by the next entry, whose file is the non-summary fleet layout.
            /// </summary>
            [EnumValueDataAttribute(Name = "General Ledger Cyvofen Fleet Report", KeyValue = "FN_GLFleetSummaryCyvofen.rpt")]
            FN_GLFleetSummaryCyvofen,

            /// <summary>
            /// Same Name as the previous entry; the file drops Summary. Select by member.
            /// </summary>
            [EnumValueDataAttribute(Name = "General Ledger Cyvofen Fleet Report", KeyValue = "FN_GLFleetCyvoFen.rpt")]
            FN_GLFleetCyvoFen,

            [EnumValueDataAttribute(Name = "Daily Planning Excel", KeyValue = "MR_DailyPlanningExl.rpt")]
            MR_DailyPlanningExl,

            [EnumValueDataAttribute(Name = "Daily Planning PDF", KeyValue = "MR_DailyPlanning.rpt")]
            MR_DailyPlanning,

            /// <summary>
            /// The member starts with WH, while the file starts with FN_ and ends with NS and Exl.
            /// </summary>
            [EnumValueDataAttribute(Name = "Spare Usage List NS Excel Report", KeyValue = "FN_SpareUsageListNSExl.rpt")]
            WHSpareUsageListReport,

            [EnumValueDataAttribute(Name = "COW Job Detail Report", KeyValue = "MR_COWDetail.rpt")]
            MR_COWDetail,

            /// <summary>
            /// Like the usage list above, the member starts with WH, but this file uses the PUR_
            /// prefix.
            /// </summary>
            [EnumValueDataAttribute(Name = "Spare Used List NS Excel Report", KeyValue = "PUR_SpareUsedListNSExl.rpt")]
            WHSpareUsedListReport,

            [EnumValueDataAttribute(Name = "Round Job Work Order PDF Report", KeyValue = "MR_RoundJobWO.rpt")]
            MR_RoundJobWO,

            [EnumValueDataAttribute(Name = "Port Call Event Details Excel Report", KeyValue = "MR_PortCallEventDetails.rpt")]
            MR_PortCallEventDetails,

            [EnumValueDataAttribute(Name = "Packing List Excel Report", KeyValue = "FN_ENT_PackingListExl.rpt")]
            FN_ENT_PackingListExl,

            [EnumValueDataAttribute(Name = "Packing List Report", KeyValue = "FN_ENT_PackingList.rpt")]
            FN_ENT_PackingList,
            /// <summary>
            /// Name has no Excel in it, while the file ends in Exl.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance Payment Report", KeyValue = "FN_PaymentReportExl.rpt")]
            FN_PaymentReportExl,
            [EnumValueDataAttribute(Name = "Budget Status Report", KeyValue = "FN_budgetReportExl.rpt")]
            FN_budgetReportExl,

            [EnumValueDataAttribute(Name = "Finance Master operational cost period pdf Report", KeyValue = "FN_MasterOperationalCostPeriod.rpt")]
            FinanceMasteroperationalcostperiodPdfReport,

            [EnumValueDataAttribute(Name = "Finance Master operational cost period excel Report", KeyValue = "FN_MasterOperationalCostPeriodExl.rpt")]
            FinanceMasteroperationalcostperiodExcelReport,

            [EnumValueDataAttribute(Name = "Finance Invoice Deletion Exl", KeyValue = "FN_InvoiceDeletionExl.rpt")]
            FNInvoiceDeletionExl,
            [EnumValueDataAttribute(Name = "Defect Manager Reschedule Request Excel", KeyValue = "MR_DMRescheduleReqExl.rpt")]
            MR_DMRescheduleReqExl,
            [EnumValueDataAttribute(Name = "Defect Manager Reschedule Request", KeyValue = "MR_DMRescheduleReq.rpt")]
            MR_DMRescheduleReq,
            [EnumValueDataAttribute(Name = "Marine Work Basket Reschedule Request Excel Report", KeyValue = "MR_WBRescheduleReqExl.rpt")]
            MR_WBRescheduleReqExl,
            [EnumValueDataAttribute(Name = "Defect Manager Reschedule Request", KeyValue = "MR_WBRescheduleReq.rpt")]
            MR_WBRescheduleReq,
            [EnumValueDataAttribute(Name = "Finance Account Ledger BC1 Fleet Exl", KeyValue = "FN_AccountLedgerBC1FleetExl.rpt")]
            FN_AccountLedgerBC1FleetExl,
            /// <summary>
            /// Names say Report while the files end in Export. The sales ledger entry below follows
            /// the same pattern.
            /// </summary>
            [EnumValueDataAttribute(Name = "Entity Purchase Ledger Report", KeyValue = "FN_ENT_PurchaseLedgerExport.rpt")]
            EntityPurchaseLedgerReport,

            [EnumValueDataAttribute(Name = "Entity Sales Ledger Report", KeyValue = "FN_ENT_SalesLedgerExport.rpt")]
            EntitySalesLedgerReport,

            [EnumValueDataAttribute(Name = "Marine Spare Listing Excel Report", KeyValue = "MR_SparesListExl.rpt")]
            MarineSpareListingExcelReport,

            [EnumValueDataAttribute(Name = "Marine Critical Spare Listing Tech 14B ExcelReport", KeyValue = "MR_CritSpareListTech14BExl.rpt")]
            MarineCriticalSpareListingTech14BExcelReport,

            /// <summary>
            /// This member says Excel and its file ends in Exl, but its Name matches the earlier
            /// printable Tech 14A entry.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Critical Component Listing Tech 14A Report", KeyValue = "MR_CritCompTech14AExl.rpt")]
            MarineCriticalComponentListingTech14AExcelReport,

            /// <summary>
            /// The member says Sales Order while the file says SalesMemo. The quote entry below is
            /// also named differently from its file.
            /// </summary>
            [EnumValueDataAttribute(Name = "Entity Sales Order Memo Report", KeyValue = "FN_SalesMemoReport.rpt")]
            EntitySalesOrderMemoReport,

            [EnumValueDataAttribute(Name = "Port Planning Listing Excel Report", KeyValue = "MR_PortPlanDetExl.rpt")]
            PortPlanningListingExcelReport,
            
            [EnumValueDataAttribute(Name = "Port Planning Listing Pdf Report", KeyValue = "MR_PortPlanDet.rpt")]
            PortPlanningListingPdfReport,

            [EnumValueDataAttribute(Name = "Entity Sales Quote Report", KeyValue = "FN_SalesQuotesReport.rpt")]
            EntitySalesQuoteReport,

            [EnumValueDataAttribute(Name = "Account Ledger BC1 Currency Totals", KeyValue = "FN_AccountLedgerBC1CurrencyTotals.rpt")]
            FN_AccountLedgerBC1CurrencyTotals,

            [EnumValueDataAttribute(Name = "Account Ledger BC1 Currency Totals Exl", KeyValue = "FN_AccountLedgerBC1CurrencyTotalsExl.rpt")]
            FN_AccountLedgerBC1CurrencyTotalsExl,
            
            [EnumValueDataAttribute(Name = "Account Ledger BC1 COY Details Aux Exl", KeyValue = "FN_AccountLedgerBC1COYDetailsAuxExl.rpt")]
            FN_AccountLedgerBC1COYDetailsAuxExl,

            [EnumValueDataAttribute(Name = "Account Ledger BC1 COY Details Aux", KeyValue = "FN_AccountLedgerBC1COYDetailsAux.rpt")]
            FN_AccountLedgerBC1COYDetailsAux,

            [EnumValueDataAttribute(Name = "Overdue Orders Exl", KeyValue = "FN_OverdueOrdersExl.rpt")]
            FN_OverdueOrdersExl,

            [EnumValueDataAttribute(Name = "CALNEVIO Fleet Extract All Chart Type Report", KeyValue = "FN_CALNEVIOFleetExtractAllChartType.rpt")]
            FN_CALNEVIOFleetExtractAllChartType,
            [EnumValueDataAttribute(Name = "Finance Order Invoice Value Exl Report", KeyValue = "FN_OrderInvoiceValueExl.rpt")]
            FN_OrderInvoiceValueExl,
            [EnumValueDataAttribute(Name = "Env Man Water Ballast Logbook Report", KeyValue = "MR_EnvWaterBallastLogBook.rpt")]
            MR_EnvWaterBallastLogBook,

            [EnumValueDataAttribute(Name = "Finance Declined Quotes Exl Report", KeyValue = "FN_DeclinedQuotesExl.rpt")]
            FN_DeclinedQuotesExl,

            [EnumValueDataAttribute(Name = "Crew Finance Invoice Confirm Payment Report", KeyValue = "FN_InvConfirmedForPaymentCrew.rpt")]
            CrewFinanceInvoiceConfirmPaymentReport,

            [EnumValueDataAttribute(Name = "Crew Finance Invoice Memo Print Report", KeyValue = "FN_InvoiceMemoPrintCrew.rpt")]
            CrewFinanceInvoiceMemoPrintReport,

            /// <summary>
            /// This file name contains hyphens inside the stem. It must match the layout file
            /// exactly and cannot be derived from the member name.
            /// </summary>
            [EnumValueDataAttribute(Name = "Crewing Curriculum Vitae APEXC002a Report", KeyValue = "CRW_CV-APEX-C002a.rpt")]
            CrewingCurriculumVitaeAPEXC002aReport,

            [EnumValueDataAttribute(Name = "Finance Vessel AP Disputed Invoice Report", KeyValue = "FN_VesselApDisputedInvoice.rpt")]
            FN_VesselApDisputedInvoice,

            [EnumValueDataAttribute(Name = "Finance Vessel AP Disputed Invoice Excel Report", KeyValue = "FN_VesselApDisputedInvoiceExl.rpt")]
            FN_VesselApDisputedInvoiceExl,

            [EnumValueDataAttribute(Name = "Purchasing Timeline Of Requisition Report Excel", KeyValue = "PUR_TimelineOfRequisitionExl.rpt")]
            PurchasingTimelineOfRequisitionReportExl,
            [EnumValueDataAttribute(Name = "Finance Supplier Analysis Excel Report", KeyValue = "FN_SupplierAnalysisExl.rpt")]
            FN_SupplierAnalysisExl,

            /// <summary>
            /// Name describes a payment card account while the member and file use a different
            /// term. Search by KeyValue.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Crew Onboard Payment Card Account Summary Report", KeyValue = "MR_CrewOBShipmoneyAccountSummary.rpt")]
            MR_CrewOBShipmoneyAccountSummary,
            /// <summary>
            /// As in the previous entry, Name says Communications while the member and file use
            /// another term.
            /// </summary>
            [EnumValueDataAttribute(Name = "Marine Crew Onboard Communications Account Summary Report", KeyValue = "MR_CrewOBSatcardAccountSummary.rpt")]
            MR_CrewOBSatcardAccountSummary,


            [EnumValueDataAttribute(Name = "Landing Form Packing List Excel Report", KeyValue = "MR_LFPackingListExl.rpt")]
            MR_LFPackingListExl,

            [EnumValueDataAttribute(Name = "Landing Form Packing List PDF Report", KeyValue = "MR_LFPackingList.rpt")]
            MR_LFPackingList,
            /// <summary>
            /// The Excel form's file in the next entry says ReportExportAux, not an Excel name.
            /// </summary>
            [EnumValueDataAttribute(Name = "Finance General Ledger Aux Report", KeyValue = "FinanceGeneralLedgerReportAux.rpt")]
            FinanceGeneralLedgerReportAux,

            [EnumValueDataAttribute(Name = "Finance General Ledger Aux Excel Report", KeyValue = "FinanceGeneralLedgerReportExportAux.rpt")]
            FinanceGeneralLedgerReportExportAux,
            [EnumValueDataAttribute(Name = "Purchasing IHM Orderline Data Extract Report", KeyValue = "PurchasingIHMOrderLineDataExtractReport.rpt")]
            PurchasingIHMOrderLineDataExtractReport,

            [EnumValueDataAttribute(Name = "Purchasing IHM Vendor Data Extract Report", KeyValue = "PurchasingIHMVendorDataExtractReport.rpt")]
            PurchasingIHMVendorDataExtractReport,

            /// <summary>
            /// This is the last member and has no trailing comma, so a new entry added after it
            /// needs a comma here. Adding entries below this one leaves every existing numeric
            /// value unchanged; inserting anywhere above does not.
            /// </summary>
            [EnumValueDataAttribute(Name = "Tech06 Lube Oil Excel Report", KeyValue = "MR_Tech06LubeOilExl.rpt")]
            MR_Tech06LubeOilExl,
            AdvanceDischargeNotificationReport,
            AdvanceNotificationReport,
            CO2EmissionReport,
            EnvironmentalWBActions,
            EumrvEmisson,
            ExportingOdsAnnexureIIILogbookReport,
            GarbageLogReport,
            GarbageWasteReport,
            GrossPayrollMonthlyCoverPageReportUrl,
            Inadequacy,
            ODSLogbookReport,
            ORBPartAPrintReport,
            ORBPartAPrintSaveReport,
            ORBPartBVerifiedRecord,
            ORB_PART_II,
            OilRecordBookForCargoWaste,
            [EnumValueDataAttribute(Name = "Oily Water Waste Discharge Report", KeyValue = "MarineOilRecordBookForOilWaterReport.rpt")]
            OilyWaterWasteDischargeReport = MarineOilRecordBookForOilWaterReport,
            OzoneDepletingSubstancesReport = 832,
            PayItemSummaryExcel,
            PayItemSummaryPDF,
            RENTEVIADetailExport,
            RPTSeempReportPreviewSummary,
            SRBLogbook,
            [EnumValueDataAttribute(Name = "Sludge Waste Discharge Report", KeyValue = "MarineOilRecordBookForSludgeWasteReport.rpt")]
            SludgeWasteDischargeReport = MarineOilRecordBookForSludgeWasteReport,
            VesselWasteSummaryExcelReport = 839,
            VesselWasteSummaryReport,
            PCAuditReport_Excel,
            PCAuditVesselYearly,
            PCAuditVesselYearly_Excel,
            FleetPCAudit,
            FleetPCAudit_MonthlyAuditReport,
            RptLnd_LandingReport_688,
            RptLnd_LandingForm_646,
            LandingForm_PackingDetails,
            GroupBasedKPI,
            PackagingLandingForm,
            ExcelPackagingLandingForm,

            RolePermissions,

            UserPermissions,
            VESSEL_INSURANCE_CLAIM_DAMAGE_REPORT,
            CLAIM_DAMAGEREPORT,
            InsuranceClaimsDetailsReport,
            InsuranceClaimsListReport,
            InsurenceClaimCostReport,
            PORTPLANNING,
            PORTPLANNINGEXCEL,
            CrewingExperienceCertifierCount,
            ccrpbcmp,
            PendingPOInvoicesList,
            INVOICE_COMPARATOR_EXCEL_REPORT,
            EntityInvoiceComparator_PDF,
            EntityInvoiceComparator_Excel,
            EXCEPTION_REPORT,
            EXCEPTION_INVOICE_REPORT,
            EXCEPTION_INVOICE_EXCEL_REPORT,
            JSAReportForContractorsAndMarinersSignature,
            JSAReportSignature,
            JobSafetyAnalysisOverview,
            JobSafetyPendingWOReport,
            Rpt_JhaPermitExport_2019,
            Rpt_JhaProcedureExport_2019,
            Rpt_JhaRiskAnalysisExport_2019,
            AgentAccountLedgerOfficesExport,
            AirTotal_NRSGeneralLedgerReport,
            CustomerStatementConsolidatedExcel,
            CustomerStatementConsolidatedPDF,
            FinanceLedgerSummaryAPDetail,
            GeneralLedgerAuxCharterer_Detail,
            GeneralLedgerAuxConsigneeDetail,
            GeneralLedgerAuxCostCenterDetail,
            GeneralLedgerAuxCounterpartyDetail,
            GeneralLedgerAuxCustomerTraderDetail,
            GeneralLedgerAuxDepartmentDetail,
            GeneralLedgerAuxFunctionDetail,
            GeneralLedgerAuxOwnerDetail,
            GeneralLedgerAuxSummary,
            GeneralLedgerAuxVendorDetail,
            GeneralLedgerAuxVesselDetail,
            GeneralLedger_Nominal_Detail,
            GeneralLedger_Nominal_Summary,
            General_Ledger_Nominal_Export,
            General_ledger_Aux_Excel_CharterDetail,
            General_ledger_Aux_Excel_ConsigneeDetail,
            General_ledger_Aux_Excel_CostCenterDetail,
            General_ledger_Aux_Excel_CounterpartyDetail,
            General_ledger_Aux_Excel_CustomerTraderDetail,
            General_ledger_Aux_Excel_DepartmentDetail,
            General_ledger_Aux_Excel_FunctionDetail,
            General_ledger_Aux_Excel_OwnerDetail,
            General_ledger_Aux_Excel_Summary,
            General_ledger_Aux_Excel_SupplierDetail,
            General_ledger_Aux_Excel_VesselDetail,
            General_ledger_Nominal_Excel_Detail,
            General_ledger_Nominal_Excel_Summary,
            GlAuditLogsReport,
            PLSMASR,
            PurchaseLedgerAllOfficesExport,
            PurchaseLedgerReport,
            RS00000568,
            SalesGroupedInvReport,
            SalesLedgerReport,
            ViewMemo,
            fnclPaymentAllocation_AccStatement,

            EngineLogBookReport,
            DEFECT_MANAGER_REPORT,
            DEFECT_MANAGER_REPORT_EXCEL,
            ReportDefectDamageDetail,
            ReportDefectDamageListing,
            ReportDefectManagerDetails,
            ReportDefectManagerListing,
            EverGreenFindings,
            InspectionDashFor_AllVessel,
            InspectionDashFor_SingleVessel,
            InspectionOverviewSummaryExcel,
            InspectionOverviewSummaryPDF,
            InspectionSIRECausesList,
            InspectionSummary,
            InspectionSummary_Excel,
            InspectionSummary_Pdf,
            InspectorDetailsReport,
            ReportListInspectionRankInspectionDetails,
            SIREReportRiskRankIndicatorWiseSummaryInspectionDetails,
            TmsaReport,
            VIR_BLANK_TEMPLATE_REPORT,
            VIR_QA_BLANK_TEMPLATE_REPORT,
            VesselInspectionOutstandingFindings,
            PassengerAccidentInjuryListImrReport,
            IncReportWitness,
            IncReportInvestigationDetails,
            IncReport,
            HazoccWitnessIncidentImrReport,
            HazoccAndExlReport,
            HazOccs,
            HaozccVesselIncidentImrReport,
            HaozccInvestigationIncidentImrReport,
            CRPTLisitingHazoccFilters,
            CRPTLisitingHazocc,
            CRPTHazoccDtlsPdfAndExl,
            ACCIDENT_WIS_PAS,
            AdminReport,
            AllCrewILOReport,
            AppMonthlyBlankTemplate,
            CrewDailyRequiredHours,
            CrewHoursILO,
            CrewMonthlyReport,
            CrewMonthlyReportByDepartmentRankForVessel,
            Crew_ILO,
            DepartmentReportGenerator,
            Individual_Monthly,
            MonthlyMusterBlankTemplate,
            Monthly_Blank,
            Monthly_Blank_Template_WorkAndRest,
            WorkAndRestIndividualMonthlyHours,
            WorkAndRestIndividualMonthlyHoursExcel,
            WorkAndRest_Individual_Monthly_Hours_Report,
            Query_5174_GetGeneratorPerformanceTrialReport,
            GeneratorMonthlyPerformanceReport,
            VSL_Engine_Performance,
            VesselSeaTrialReport,
            [EnumValueDataAttribute(Name = "Vessels in Management Report", KeyValue = "Analytics_And_Dashboard_Vessels_In_Management_Report")]
            VesselsInManagementReport = AnalyticsAndDashboardVesselsInManagementReport,
            IndividualHotelDefect = 975,
            HotelDefectManagerDetailsReport,
            HotelWorkOrderDetail,
            D_FORWADER_SHIPPING_REQUEST,
            D_FORWADER_SHIPPING_REQUEST_EXCEL,
            EN_Sales_and_Order_Status_Quote,
            EntitySalesInvoice,
            EntitySalesInvoiceAudit,
            EntitySalesinvoicereport,
            Invoice,
            InvoiceRateScheduleMain,
            RateSchedule,
            SISVesselSalesInvoiceMemoReport,
            SQSR,
            SalesInvoicesByVesselFilenameVessel,
            SalesInvoicesByVoyageFilenameVessel,
            SotfwareInvoiceAuditReport,
            StartModuleEntitySalesOrderMemo,

            WorkOrderCostReport,
            JobAdhocDetail,
            DailyPlanningReportPDF,
            DailyPlanningReportEXCEL,
            ControlOfWork,
            ComponentsReport,
            Planned_Maintenance_ComponentCounterSheetExcel,
            Planned_Maintenance_ComponentCounterSheet,
            ComponentRunningListReport,
            RunningHoursListReport,
            PMSMeterBroken,
            JobDetailsIndividualReport,
            JobListPdf,
            JobListExcel,
            PlannedMaintenanceLubeOilConsumption,
            ComponentListingReport,
            DefectManagerDetails,
            HazardousGoods,
            InventoryValueReport,
            InventoryValueReport_ExcelFormat,
            Inventory_By_Location_Excel,
            Inventory_By_Location_PDF,
            [EnumValueDataAttribute(Name = "Marine Spare Used In Work Order Report", KeyValue = "MarineSpareUsedInWorkOrderReport.rpt")]
            MARINE_SPARE_USED_IN_WORK_ORDER_REPORT = MarineSpareUsedInWorkOrderReport,
            [EnumValueDataAttribute(Name = "Marine Spare Used List PDF Report", KeyValue = "MarineSpareUsedListReport.rpt")]
            Marine_Spare_Used_List_Report = MarineSpareUsedListReport,
            Marine_Spare_Used_List_ReportViaPDF = 1017,
            OrderDetailsExcelReport,
            OrderDetailsPdfReport,
            Order_Audit_Log,
            OverviewSummaryReport,
            PlannedMaintenance_WorkBasket_Survey_Print,
            ShipSureDefectJob,
            SparePartsInventoryExport,
            SparePartsInventoryExportExcel,
            VesselWrkBsktDtls_xlsx,
            WorkBasketListingReport,
            WorkHistoryListing,
            MaintainanceHistory,
            MaintenanceHistoryDetails,
            VesselRoundJob,
            VesselWorkbasketDetails,
            WorkCostSummary,
            AMOS_PERMIT_REPORT,
        }
    }
}
