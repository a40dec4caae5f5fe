/*
 * Lists auxiliary code types. Seasonal through HFMC3 take positions 0 to 12 and carry a display
 * name and a key written as digits from 2 to 11. Members from ALL (13) on are numbered explicitly
 * and have no key.
 */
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
        /// <summary>
        /// From Department on, each key is the integer value minus one. Department is 3 with key 2,
        /// and HFMC3 is 12 with key 11.
        /// </summary>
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
        /// <summary>
        /// HFMC1 (11) and HfmC1 (36) differ only in letter case, as do HFMC3 and HfmC3.
        /// </summary>
        [EnumValueData(Name = "HFMC1", KeyValue = "10")]
        HFMC1,
        [EnumValueData(Name = "HFMC3", KeyValue = "11")]
        HFMC3,
        ALL = 13,
        Area = 14,
        Aux7PortExpense = 15,
        Aux8PortAgency = 16,
        Aux9PortExpense = 17,
        Branch = 18,
        BudgetLine = 19,
        BusinessActivity = 20,
        CHARTERER = 21,
        CONSIGNEE = 22,
        COST_CENTER = 23,
        COUNTERPARTY = 24,
        CUSTOMER_TRADER = 25,
        /// <summary>
        /// DEPARTMENT (26) and Department (3) differ only in case, as do VESSEL (46) and Vessel
        /// (47). A case-insensitive name lookup cannot tell these pairs apart.
        /// </summary>
        DEPARTMENT = 26,
        Employees = 27,
        Entity = 28,
        FUNCTION = 29,
        FunctionalCurrency = 30,
        General = 31,
        General2 = 32,
        GroupAux = 33,
        HFM_Charter_Voyage = 34,
        HFM_Crew = 35,
        HfmC1 = 36,
        HfmC3 = 37,
        Nationalities = 38,
        OWNER = 39,
        Ranks = 40,
        SUPPLIER = 41,
        Season = 42,
        Shortcode = 43,
        SubArea = 44,
        Team = 45,
        VESSEL = 46,
        Vessel = 47,
        VesselAccounts = 48,
        VesselEntity = 49,
        VesselOwnership = 50,
    }
}
