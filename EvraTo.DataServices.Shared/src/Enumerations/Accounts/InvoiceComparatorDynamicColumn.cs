/*
 * Invoice comparator column choices, numbered 0 to 4 by position.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum InvoiceComparatorDynamicColumn
    {
        AccountCode,
        InvSupplier,
        JournalType,
        OrderTitle,
        POSupplier
    }
}
