/*
 * Lists company relation types; only the first two, with implicit values 0 and 1, carry
 * EnumValueData.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum CompanyRelationType
    {
        [EnumValueData(Name = "Subsidiary Company Of", KeyValue = "GLAS00000004")]
        SubsidiaryCompanyOf,
        [EnumValueData(Name = "Accounting Company Of", KeyValue = "GLAS00000005")]
        AccountingCompanyOf,
        /// <summary>
        /// Account, Asset and Ownership are pinned at 2 to 4 and have no display name or key
        /// attribute.
        /// </summary>
        Account = 2,
        Asset = 3,
        Ownership = 4,
    }
}
