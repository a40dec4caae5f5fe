/*
 * Alert kinds numbered 0 to 4 by position, whose KeyValue is always one more than the value; for
 * example, SupplierQuoteOverBudget is 3 with key 4.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Common
{
    public enum AlertType
    {
        /// <summary>
        /// The Name here is PurchaseOrderUpdated, while the member is PurchaseOrderUpdate.
        /// </summary>
        [EnumValueData(Name = "PurchaseOrderUpdated", KeyValue = "1")]
        PurchaseOrderUpdate = 0,

        [EnumValueData(Name = "PurchaseOrderSupplierAttached", KeyValue = "2")]
        PurchaseOrderSupplierAttached,

        [EnumValueData(Name = "SupplierQuoteEntered", KeyValue = "3")]
        SupplierQuoteEntered,

        [EnumValueData(Name = "SupplierQuoteOverBudget", KeyValue = "4")]
        SupplierQuoteOverBudget,

        [EnumValueData(Name = "PurchaseOrderSplit", KeyValue = "5")]
        PurchaseOrderSplit
    }
}
