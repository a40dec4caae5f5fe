/*
 * Lists the types of accounting company. Entity, Vessel and Leisure take positions 0 to 2 and
 * carry one-letter keys; every later member is numbered explicitly with no attribute.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{

    /// <summary>
    /// Entity is stored as A, the same letter used by AccountUsedBy and ApplicableForCompanyType.
    /// </summary>
    public enum AccountingCompanyType
    {
        [EnumValueData(Name = "Entity", KeyValue = "A")]
        Entity,
        [EnumValueData(Name = "Vessel", KeyValue = "V")]
        Vessel,
        [EnumValueData(Name = "Leisure", KeyValue = "L")]
        Leisure,
        /// <summary>
        /// Numbering resumes at 3, after Leisure's implicit 2. Entities (14) and Ships (37) are
        /// separate values from the attributed Entity (0) and Vessel (1), and they have no stored
        /// key.
        /// </summary>
        Account = 3,
        Accounting = 4,
        AccountingCompany = 5,
        Agent = 6,
        AgentRecovery = 7,
        AllCompanies = 8,
        AsCity = 9,
        Company = 10,
        Corporate = 11,
        Crew = 12,
        Customer = 13,
        Entities = 14,
        EntityAccounting = 15,
        EvraTo_TransactionalManager = 16,
        GeneralLedger = 17,
        GroupAccounting = 18,
        Head = 19,
        Internal = 20,
        Ledger = 21,
        LedgerEntity = 22,
        MGT = 23,
        Managed = 24,
        Management = 25,
        Manning = 26,
        NONTECH = 27,
        Normal = 28,
        Office = 29,
        OperatingCompany = 30,
        OwnedManaged = 31,
        SSL = 32,
        Ship = 33,
        ShipOwner = 34,
        Shipping = 35,
        ShippingInvoice = 36,
        Ships = 37,
        Shore = 38,
        Supplier = 39,
        T = 40,
        VGL = 41,
        VSL = 42,
        Vhb = 43,
        /// <summary>
        /// Base breaks the alphabetical run but still takes the next free value, 44, after Vhb's
        /// 43.
        /// </summary>
        Base = 44,
    }
}
