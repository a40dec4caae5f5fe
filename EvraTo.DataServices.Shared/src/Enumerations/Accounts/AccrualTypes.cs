/*
 * Accrual kinds with display Name and KeyValue attributes. Two members are aliases that share
 * another member's value.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    /// <summary>
    /// Enumeration for Accrual Types
    /// </summary>
    public enum AccrualTypes
    {
        [EnumValueData(Name = "Invoice Accrual", KeyValue = "InvoiceAccrual")]
        InvoiceAccrual,
        [EnumValueData(Name = "PO Accrual", KeyValue = "POAccrual")]
        POAccrual,
        [EnumValueData(Name = "Other Accruals", KeyValue = "OtherAccruals")]
        OtherAccruals,
        /// <summary>
        /// Value 3 is its own distinct value and carries no EnumValueData.
        /// </summary>
        InvoiceOrderAccruals = 3,
        /// <summary>
        /// Alias of OtherAccruals with value 2 and the same attribute, so turning 2 into a name may
        /// yield either member.
        /// </summary>
        [EnumValueData(Name = "Other Accruals", KeyValue = "OtherAccruals")]
        OtherAccrual = OtherAccruals,
        /// <summary>
        /// Alias of POAccrual with value 1.
        /// </summary>
        [EnumValueData(Name = "PO Accrual", KeyValue = "POAccrual")]
        POAccruals = POAccrual,
    }
}
