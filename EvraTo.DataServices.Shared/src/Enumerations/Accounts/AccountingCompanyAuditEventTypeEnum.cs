using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// These keys match AccountingCompanyStatus, where 3 is Approved and 5 is Agreement End, so
    /// Creator shares its stored key with a status value.
    /// </summary>
    public enum AccountingCompanyAuditEventTypeEnum
    {
        //AccountingCompany has been approved

        [EnumValueData(Name = "Approved", KeyValue = "GLAS00000003")]
        Approved,

        /// <summary>
        /// a new accounting company created
        /// </summary>
        [EnumValueData(Name = "New accounting company created", KeyValue = "GLAS00000005")]
        Creator,

    }
}
