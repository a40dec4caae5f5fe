/*
 * Names report kinds. Unlike most enums here, Name holds the identifier text and KeyValue holds
 * the spaced form, so reading a key gives "Cancel Order" rather than "CancelOrder".
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum ReportType
    {
        [EnumValueData(Name = "CancelOrder", KeyValue = "Cancel Order")]
        CancelOrder,

        [EnumValueData(Name = "IssueFlightItinerary", KeyValue = "Issue Flight Itinerary")]
        IssueFlightItinerary,

        [EnumValueData(Name = "IssueFreightOrder", KeyValue = "Issue Freight Order")]
        IssueFreightOrder,

        [EnumValueData(Name = "IssuePurchaseOrder", KeyValue = "Issue Purchase Order")]
        IssuePurchaseOrder,

        /// <summary>
        /// Memo is the only member whose Name and KeyValue are identical.
        /// </summary>
        [EnumValueData(Name = "Memo", KeyValue = "Memo")]
        Memo,

        [EnumValueData(Name = "RequestForQuotation", KeyValue = "Request For Quotation")]
        RequestForQuotation
    }
}
