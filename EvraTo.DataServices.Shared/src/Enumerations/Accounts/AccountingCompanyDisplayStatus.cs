/*
 * Display states for an accounting company. Name holds a short abbreviation and KeyValue a code.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum AccountingCompanyDisplayStatus
    {
        [EnumValueData(Name = "P", KeyValue = "GLAS00000001")]
        Pending,
        [EnumValueData(Name = "A", KeyValue = "GLAS00000002")]
        Active,
        /// <summary>
        /// The codes skip the one ending in 3, so from here on each code is the integer value plus
        /// two rather than plus one.
        /// </summary>
        [EnumValueData(Name = "AP", KeyValue = "GLAS00000004")]
        AwaitingApproval,
        [EnumValueData(Name = "E", KeyValue = "GLAS00000005")]
        AgreementEnd,
        [EnumValueData(Name = "I", KeyValue = "GLAS00000006")]
        Inactive
    }
}
