/*
 * Enumerates controller events: opening and closing each of four ledgers, plus one report status
 * update. Each Name is a sentence ending in a period.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
    public enum ControllerEventType
    {
        /// <summary>
        /// Open events are 0 to 3 and close events 4 to 7, in the same ledger order. A ledger's
        /// close value is its open value plus 4, so OpenSalesLedger at 3 pairs with
        /// CloseSalesLedger at 7.
        /// </summary>
        [EnumValueData(Name = "Open General Ledger.", KeyValue = "GLAS00000001")]
        OpenGeneralLedger = 0,

        [EnumValueData(Name = "Open Purchase Ledger.", KeyValue = "GLAS00000002")]
        OpenPurchaseLedger = 1,

        [EnumValueData(Name = "Open Agents Ledger.", KeyValue = "GLAS00000003")]
        OpenAgentsLedger = 2,

        [EnumValueData(Name = "Open Sales Ledger.", KeyValue = "GLAS00000004")]
        OpenSalesLedger = 3,

        [EnumValueData(Name = "Close General Ledger.", KeyValue = "GLAS00000005")]
        CloseGeneralLedger = 4,

        [EnumValueData(Name = "Close Purchase Ledger.", KeyValue = "GLAS00000006")]
        ClosePurchaseLedger = 5,


        [EnumValueData(Name = "Close Agents Ledger.", KeyValue = "GLAS00000007")]
        CloseAgentsLedger = 6,

        [EnumValueData(Name = "Close Sales Ledger.", KeyValue = "GLAS00000008")]
        CloseSalesLedger = 7,

        /// <summary>
        /// ReportStatusUpdated at 8 stands outside the ledger pairs. Throughout this enum, each key
        /// suffix is the ordinal plus one.
        /// </summary>
        [EnumValueData(Name = "Report Status Updated.", KeyValue = "GLAS00000009")]
        ReportStatusUpdated = 8,

    }
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member
}
