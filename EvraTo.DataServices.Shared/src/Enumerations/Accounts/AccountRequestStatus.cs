/*
 * Account request states numbered 0 to 2, while their KeyValue codes end in 1 to 3. Each code is
 * therefore the integer plus one.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum AccountRequestStatus
    {
        [EnumValueData(Name = "Pending", KeyValue = "GLAS00000001")]
        Pending,
        [EnumValueData(Name = "Completed", KeyValue = "GLAS00000002")]
        Completed,
        [EnumValueData(Name = "Rejected", KeyValue = "GLAS00000003")]
        Rejected
    }
}
