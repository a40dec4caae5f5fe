/*
 * Two document categories; only ReceiptOfOrder, value 0, carries a KeyValue, and Undefined is
 * value 1 rather than the default.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum TechnicalDocumentCategory
    {
        #region Combobox data items
        [EnumValueData(Name = "Receipt of Order", KeyValue = "GLAS00000002")]
        ReceiptOfOrder = 0,
        Undefined = 1,
        #endregion


    }
}
