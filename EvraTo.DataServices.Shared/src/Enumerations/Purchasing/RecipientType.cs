/*
 * Numbers the kinds of party that purchasing items can be sent to. Members 0 to 15 carry an
 * EnumValueData attribute with a spaced display name and a key equal to the member name, and
 * members 16 to 36 carry none. All numbers are written out and run without gaps.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Keys are the member names without spaces, so renaming a member without its key leaves stored
    /// keys unchanged.
    /// </summary>
    public enum RecipientType
    {
        #region Combobox data items
        [EnumValueData(Name = "Purchasing", KeyValue = "Purchasing")]
        Purchasing = 0,
        [EnumValueData(Name = "Technical Superintendent", KeyValue = "TechnicalSuperintendent")]
        TechnicalSuperintendent = 1,
        [EnumValueData(Name = "Vessel", KeyValue = "Vessel")]
        Vessel = 2,
        [EnumValueData(Name = "Purchase Order Supplier", KeyValue = "PurchaseOrderSupplier")]
        PurchaseOrderSupplier = 3,
        [EnumValueData(Name = "Freight Company", KeyValue = "FreightCompany")]
        FreightCompany = 4,
        [EnumValueData(Name = "Supplier", KeyValue = "Supplier")]
        Supplier = 5,
        [EnumValueData(Name = "Agent", KeyValue = "Agent")]
        Agent = 6,
        [EnumValueData(Name = "Warehouse", KeyValue = "Warehouse")]
        Warehouse = 7,
        [EnumValueData(Name = "Invoice Hub", KeyValue = "InvoiceHub")]
        InvoiceHub = 8,
        [EnumValueData(Name = "Technical Controller", KeyValue = "TechnicalController")]
        TechnicalController = 9,
        [EnumValueData(Name = "Accounts", KeyValue = "Accounts")]
        Accounts = 10,
        [EnumValueData(Name = "Client", KeyValue = "Client")]
        Client = 11,
        [EnumValueData(Name = "Vessel Accounts", KeyValue = "VesselAccounts")]
        VesselAccounts = 12,
        [EnumValueData(Name = "Managing Director", KeyValue = "ManagingDirector")]
        ManagingDirector = 13,
        [EnumValueData(Name = "CEO", KeyValue = "CEO")]
        CEO = 14,
        /// <summary>
        /// Last value in the list; new recipients added after it keep the existing numbers stable.
        /// </summary>
        [EnumValueData(Name = "Belvito", KeyValue = "Belvito")]
        Belvito = 15,
        /// <summary>
        /// From here on, members have no display name or stored key. Several sit beside similar
        /// keyed names but hold separate numbers, such as Vendor (36) beside Supplier (5) and Ship
        /// (31) beside Vessel (2).
        /// </summary>
        BackOfficeStaff = 16,
        Broker = 17,
        CAP = 18,
        CPO = 19,
        DC = 20,
        DCO = 21,
        DP = 22,
        Forwarder = 23,
        HRManager = 24,
        MarketPlaceBuyer = 25,
        Master = 26,
        /// <summary>
        /// None is 27, not 0, so an unset RecipientType field reads as Purchasing, the zero member,
        /// rather than None.
        /// </summary>
        None = 27,
        Office = 28,
        PortAgent = 29,
        RVShip = 30,
        Ship = 31,
        SpecificFunctionalDepartmentEnquiry = 32,
        Super = 33,
        System = 34,
        ThirdParty = 35,
        Vendor = 36,
        #endregion
    }
}
