using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Members are not in key order; AwaitingApproval (4) sits before Active (2). Reordering
    /// members changes their integer values but not the stored keys.
    /// </summary>
    public enum AccountingCompanyStatus
    {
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
        Dissolved

    }
}
