/*
 * Invoice comparator warning kinds, numbered 0 to 8 by position, so CurrencyNotMatching is 3.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Accounts
{
    public enum InvoiceComparatorWarning
    {
        IncorrectOrderStatus,
        OrderNotYetReceived,
        CleaningOfEngineRoomSparePartsMissing,
        CurrencyNotMatching,
        FreightAmountExceedLimit,
        /// <summary>
        /// This is a separate member (5) from FreightAmountExceedLimit (4).
        /// </summary>
        InvoiceFreightAmountExceed,
        InvoiceGoodsAmountGreater,
        InvoicePackagingAmountExceed,
        OrderGoodsAmountGreater
    }
}
