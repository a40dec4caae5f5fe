using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// KeyValues are not unique: 6, 7 and 10 each appear twice. Looking up a member by key gives
    /// more than one match, and member order does not follow key order.
    /// </summary>
    public enum AuxCodeType
    {
        [EnumValueData(Name = "Seasonal", KeyValue = "6")]
        Seasonal,
        [EnumValueData(Name = "General 1", KeyValue = "7")]
        General1,
        [EnumValueData(Name = "General 3", KeyValue = "10")]
        General3,
        [EnumValueData(Name = "Department", KeyValue = "2")]
        Department,
        [EnumValueData(Name = "Employee", KeyValue = "3")]
        Employee,
        [EnumValueData(Name = "Project", KeyValue = "4")]
        Project,
        [EnumValueData(Name = "Group", KeyValue = "5")]
        Group,
        [EnumValueData(Name = "Expense", KeyValue = "6")]
        Expense,
        [EnumValueData(Name = "Aux7", KeyValue = "7")]
        Aux7,
        [EnumValueData(Name = "Aux8", KeyValue = "8")]
        Aux8,
        [EnumValueData(Name = "Aux9", KeyValue = "9")]
        Aux9,
        [EnumValueData(Name = "HFMC1", KeyValue = "10")]
        HFMC1,
        [EnumValueData(Name = "HFMC3", KeyValue = "11")]
        HFMC3
    }
}
