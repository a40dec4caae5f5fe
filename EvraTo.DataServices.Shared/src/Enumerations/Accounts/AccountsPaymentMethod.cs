/*
 * Payment methods, where Manual maps to M and SystemGenerated to S.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum AccountsPaymentMethod
    {
        [EnumValueData(Name = "Manual", KeyValue = "M")]
        Manual,
        [EnumValueData(Name = "System Generated", KeyValue = "S")]
        SystemGenerated,
        /// <summary>
        /// Set explicitly to 2, with no Name or KeyValue attribute.
        /// </summary>
        BankTransfer = 2,
    }
}
