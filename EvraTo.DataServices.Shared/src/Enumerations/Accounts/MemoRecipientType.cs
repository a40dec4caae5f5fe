/*
 * Lists the parties a memo can be addressed to. The first fifteen members,
 * PrimaryPurchasingContact (0) through User (14), take implicit values and carry EnumValueData
 * with a display Name and a KeyValue. The rest have explicit numbers from 15 to 55 and no
 * attribute.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum MemoRecipientType
    {
        /// <summary>
        /// The KeyValue strings do not follow the numeric value: PrimaryPurchasingContact is 0 with
        /// key GLAS00000001, while PrimaryOperationsContact is 5 with key GLAS00000008.
        /// </summary>
        [EnumValueData(Name = "Primary Purchasing Contact", KeyValue = "GLAS00000001")]
        PrimaryPurchasingContact,
        [EnumValueData(Name = "Primary Accounting Contact", KeyValue = "GLAS00000002")]
        PrimaryAccountingContact,
        [EnumValueData(Name = "Primary Crew Contact", KeyValue = "GLAS00000003")]
        PrimaryCrewContact,
        [EnumValueData(Name = "Primary Technical Contact", KeyValue = "GLAS00000004")]
        PrimaryTechnicalContact,
        [EnumValueData(Name = "Fleet Manager", KeyValue = "GLAS00000005")]
        FleetManager,
        [EnumValueData(Name = "Primary Operations Contact", KeyValue = "GLAS00000008")]
        PrimaryOperationsContact,
        /// <summary>
        /// From Creator on, the KeyValue is the member name itself and the Name is the same words
        /// spaced out, as with VesselMaster and Vessel Master.
        /// </summary>
        [EnumValueData(Name = "Creator", KeyValue = "Creator")]
        Creator,
        [EnumValueData(Name = "Authoriser", KeyValue = "Authoriser")]
        Authoriser,
        [EnumValueData(Name = "Supplier", KeyValue = "Supplier")]
        Supplier,
        [EnumValueData(Name = "Customer", KeyValue = "Customer")]
        Customer,
        [EnumValueData(Name = "Vessel Master", KeyValue = "VesselMaster")]
        VesselMaster,
        [EnumValueData(Name = "Updater", KeyValue = "Updater")]
        Updater,
        [EnumValueData(Name = "Approver", KeyValue = "Approver")]
        Approver,
        [EnumValueData(Name = "Requestor", KeyValue = "Requestor")]
        Requestor,
        [EnumValueData(Name = "User", KeyValue = "User")]
        User,
        /// <summary>
        /// ACT = 15 continues directly after User (14). Inserting an implicitly numbered member
        /// above this line would push User to 15, so User and ACT would share a value.
        /// </summary>
        ACT = 15,
        Accounts = 16,
        Agent = 17,
        All = 18,
        BillAttentionTo = 19,
        Both = 20,
        Branch = 21,
        Broker = 22,
        CDA = 23,
        CE = 24,
        Crew = 25,
        Custom = 26,
        DocumentManagement = 27,
        EmailOnly = 28,
        EntityDirectors = 29,
        EntityUsers = 30,
        InternalUsers = 31,
        IqaTeam = 32,
        JobContact = 33,
        Master = 34,
        Office = 35,
        Other = 36,
        OtherUser = 37,
        Others = 38,
        Owner = 39,
        PortAgent = 40,
        SalesAgent = 41,
        SalesOrderCreator = 42,
        Ship = 43,
        ShipSure = 44,
        ShipSureAccount = 45,
        Superintendent = 46,
        Supervisor = 47,
        Team = 48,
        VAccounting = 49,
        VAccountingLogin = 50,
        Vendor = 51,
        Vessel = 52,
        VesselLogin = 53,
        ofAccount = 54,
        Client = 55,
    }
}
