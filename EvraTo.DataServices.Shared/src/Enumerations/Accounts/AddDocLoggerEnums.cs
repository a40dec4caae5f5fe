/*
 * Two categories, AccountsReceivable (0) and VesselPurchaseLedger (1). Each has a Name and a
 * KeyValue that both repeat the member identifier exactly.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum AddDocLoggerEnums
    {
        [EnumValueData(Name = "AccountsReceivable", KeyValue = "AccountsReceivable")]
        AccountsReceivable,

        [EnumValueData(Name = "VesselPurchaseLedger", KeyValue = "VesselPurchaseLedger")]
        VesselPurchaseLedger,
    }
}
