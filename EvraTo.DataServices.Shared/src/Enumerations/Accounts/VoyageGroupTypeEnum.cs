/*
 * Lists voyage account groups, each with an explicit value from 1 to 8 and an EnumValueData
 * attribute whose KeyValue is that same number written as text.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum VoyageGroupTypeEnum
    {
        /// <summary>
        /// There is no member for 0, so default(VoyageGroupTypeEnum) is 0, a value outside the
        /// named set.
        /// </summary>
        [EnumValueData(Name = "Freight/Hire", KeyValue = "1")]
        FreightHire = 1,

        [EnumValueData(Name = "Demurrage", KeyValue = "2")]
        Demurrage = 2,

        [EnumValueData(Name = "Other Income", KeyValue = "3")]
        OtherIncome = 3,

        [EnumValueData(Name = "Commission", KeyValue = "4")]
        Commission = 4,

        [EnumValueData(Name = "Port Expenses", KeyValue = "5")]
        PortExpenses = 5,

        [EnumValueData(Name = "Bunkers", KeyValue = "6")]
        Bunkers = 6,

        [EnumValueData(Name = "Other Expenses", KeyValue = "7")]
        OtherExpenses = 7,

        [EnumValueData(Name = "ETS", KeyValue = "8")]
        ETS = 8
    }
}
