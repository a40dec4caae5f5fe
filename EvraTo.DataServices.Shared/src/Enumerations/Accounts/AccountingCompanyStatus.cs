/*
 * Lists the statuses an accounting company can hold. Only the first seven members, at positions 0
 * to 6, carry a display name and a GLAS-style key, and their key number does not follow their
 * integer. The rest are numbered explicitly from 7 and have no key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Members are not in key order; AwaitingApproval (4) sits before Active (2). Reordering
    /// members changes their integer values but not the stored keys.
    /// </summary>
    public enum AccountingCompanyStatus
    {
        /// <summary>
        /// Integer and key cannot be converted by arithmetic. Pending is 0 with key ending 1, and
        /// Approved is 4 with key ending 3.
        /// </summary>
        [EnumValueData(Name = "Pending", KeyValue = "GLAS00000001")]
        Pending,
        [EnumValueData(Name = "Awaiting Approval", KeyValue = "GLAS00000004")]
        AwaitingApproval,
        [EnumValueData(Name = "Active", KeyValue = "GLAS00000002")]
        Active,
        [EnumValueData(Name = "Agreement End", KeyValue = "GLAS00000005")]
        AgreementEnd,
        [EnumValueData(Name = "Approved", KeyValue = "GLAS00000003")]
        Approved,
        [EnumValueData(Name = "Inactive", KeyValue = "GLAS00000006")]
        Inactive,
        [EnumValueData(Name = "Dissolved", KeyValue = "GLAS00000007")]
        Dissolved,
        /// <summary>
        /// Activated continues at 7, after Dissolved's implicit 6. Activated, NotActive and similar
        /// names are separate values from the attributed Active and Inactive, and they carry no
        /// stored key.
        /// </summary>
        Activated = 7,
        Archived = 8,
        BeingRevised = 9,
        Bfuo = 10,
        Closed = 11,
        Complying = 12,
        Confirmed = 13,
        Created = 14,
        Deactivate = 15,
        DeactivatedManaged = 16,
        HardManagement = 17,
        Hold = 18,
        InReview = 19,
        Incep = 20,
        LayOff = 21,
        Legacy = 22,
        LiquidationInProgress = 23,
        Managed = 24,
        ManagementLeaverbBottom = 25,
        NoManagement = 26,
        NotActive = 27,
        NotComplying = 28,
        Old = 29,
        OnMonitoring = 30,
        Open = 31,
        PENDINGACCOUNTINGCOMPANY = 32,
        PENDINGACCOUNTINGCOMPANYARCHIVED = 33,
        Preview = 34,
        Published = 35,
        Rejected = 36,
        Sold = 37,
        Strike = 38,
        SuspendedTemporary = 39,
        TempManagement = 40,
        ToBeMonitored = 41,

    }
}
