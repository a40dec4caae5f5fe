/*
 * Bid request outcomes Approve (0), Reject (1) and Won (2), each with a Name and a KeyValue equal
 * to the member name.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum SSBidRequestStatus
    {
        [EnumValueData(Name = "Approve", KeyValue = "Approve")]
        Approve,
        [EnumValueData(Name = "Reject", KeyValue = "Reject")]
        Reject,
        [EnumValueData(Name = "Won", KeyValue = "Won")]
        Won
    }
}
