/*
 * Identifies report definitions by number; only the first eight members, values 0 to 7, carry an
 * EnumValueData that pairs a display Name with a KeyValue naming a .rpt file, while values 8 to 22
 * are bare names with no attached data.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum ReportMaster
    {
        [EnumValueData(Name = "Purchasing Issue Flight Itinerary Report", KeyValue = "Purchasing_IssueFlightItineraryReport.rpt")]
        PurchasingIssueFlightItineraryReport = 0,

        [EnumValueData(Name = "Purchasing Request For Quotation Report", KeyValue = "Purchasing_RequestForQuotationReport.rpt")]
        PurchasingRequestForQuotationReport = 1,

        [EnumValueData(Name = "Purchasing Issue Purchase Order Report", KeyValue = "Purchasing_IssuePurchaseOrderReport.rpt")]
        PurchasingIssuePurchaseOrderReport = 2,

        [EnumValueData(Name = "Purchasing Issue Freight Order Report", KeyValue = "Purchasing_IssueFreightOrderReport.rpt")]
        PurchasingIssueFreightOrderReport = 3,

        [EnumValueData(Name = "Purchasing Notification Report", KeyValue = "Purchasing_NotificationReport.rpt")]
        PurchasingNotificationReport = 4,

        [EnumValueData(Name = "Purchasing Memo Report", KeyValue = "Purchasing_MemoReport.rpt")]
        PurchasingMemoReport = 5,

        /// <summary>
        /// KeyValue here is PurchasingCancelOrderReport.rpt, with no underscore after the prefix,
        /// unlike the neighbouring entries, so it has to be matched with that exact spelling.
        /// </summary>
        [EnumValueData(Name = "Purchasing Cancel Order Report", KeyValue = "PurchasingCancelOrderReport.rpt")]
        PurchasingCancelOrderReport = 6,

        [EnumValueData(Name = "Purchasing Entity Cancel Order Report", KeyValue = "Purchasing_Entity_CancelOrderReport.rpt")]
        PurchasingEntityCancelOrderReport = 7,
        /// <summary>
        /// Values from here run on without gaps up to 22, so the enum spans 23 values in all.
        /// </summary>
        ManifestReport = 8,
        Memo = 9,
        OMinSparesReport = 10,
        OrderDetailReport = 11,
        SHIP_WORKORDER_REPORT = 12,
        SpareBarcodeReport = 13,
        SpareCriticalListingExcelReport = 14,
        SpareCriticalListingPdfReport = 15,
        SpareListingExcelReport = 16,
        SpareListingPdfReport = 17,
        Spare_Barcode_Listing_Report = 18,
        Spare_Part_Label_Report = 19,
        WKB_RPT = 20,
        WKB_SPARE_FORECAST_DETAILS = 21,
        WORK_BASKET_LIST = 22,
    }
}
