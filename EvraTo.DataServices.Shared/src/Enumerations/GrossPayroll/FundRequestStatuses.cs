/*
 * Statuses of a fund request: the first five carry a display name and key code, and the rest are
 * bare names.
 */
namespace EvraTo.DataServices.Shared.Enumerations.GrossPayroll
{
    using EvraTo.DataServices.Shared.DataAttributes;

    public enum FundRequestStatuses
    {
        [EnumValueData(Name = "Pending", KeyValue = "GLAS00000001")]
        Pending = 0,
        [EnumValueData(Name = "Requested", KeyValue = "GLAS00000002")]
        Requested = 1,
        [EnumValueData(Name = "Received", KeyValue = "GLAS00000003")]
        Received = 2,
        [EnumValueData(Name = "Bank File Generated", KeyValue = "GLAS00000004")]
        BankFileGenerated = 3,
        [EnumValueData(Name = "Bank File Generation Failed", KeyValue = "GLAS00000005")]
        BankFileGenerationFailed = 4,
        BankFileGenerationPending = 5,
        Batched = 6,
        ClosurePending = 7,
        DONE = 8,
        FAIL = 9,
        FundRequested = 10,
        Open = 11,
        /// <summary>
        /// PENDING is given Pending's value 0, so the two are the same value at runtime and share
        /// one key; no member has the value 12.
        /// </summary>
        [EnumValueData(Name = "Pending", KeyValue = "GLAS00000001")]
        PENDING = Pending,
        PartiallyProcessed = 13,
        Processed = 14,
        Pushed = 15,
    }
}
