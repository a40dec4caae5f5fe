/*
 * Names the allotment dashboard filters as an enum. Only the first six members carry
 * EnumValueData, which gives each a display name and a stored key; the rest are bare numeric
 * values.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    /// <summary>
    /// Filters for the allotment dashboard. Each stored key is a separate string, so the numeric
    /// values and stored codes must each stay as they are.
    /// </summary>
    public enum DashboardAllotmentStatusTracker
    {
        /// <summary>
        /// Here and through BankFileGenerated the key is the value plus one: InvoicePaid is 3 and
        /// stores "4", and BankFileGenerated is 5 and stores "6".
        /// </summary>
        [EnumValueData(Name = "All", KeyValue = "1")]
        AllAllotments = 0,
        [EnumValueData(Name = "Invoice Creation Pending", KeyValue = "2")]
        InvoiceCreationPending = 1,
        [EnumValueData(Name = "Invoice Created", KeyValue = "3")]
        InvoiceCreated = 2,
        [EnumValueData(Name = "Invoice Paid", KeyValue = "4")]
        InvoicePaid = 3,
        [EnumValueData(Name = "Bank File Generation Pending", KeyValue = "5")]
        BankFileGenerationPending = 4,
        [EnumValueData(Name = "Bank File Generated", KeyValue = "6")]
        BankFileGenerated = 5,
        /// <summary>
        /// All (6) has no attribute of its own. The display name "All" sits on AllAllotments, whose
        /// value is 0.
        /// </summary>
        All = 6,
        AllCount = 7,
        AllCrew = 8,
        ApsPushedAllotments = 9,
        BankFilePending = 10,
        BankFileReceived = 11,
        Created = 12,
        CrewListWithNoOutstandingAllotments = 13,
        FAILED = 14,
        FundRequestPartialProcessed = 15,
        FundRequestPending = 16,
        FundRequestProcessed = 17,
        FundRequested = 18,
        InProgressBatchedAllotments = 19,
        NoAllotments = 20,
        PENDING = 21,
        Paid = 22,
        Pending = 23,
        PendingAllotments = 24,
        PendingStage = 25,
        READYTOSEND = 26,
        RecievedStage = 27,
        RequestedStage = 28,
    }
}
