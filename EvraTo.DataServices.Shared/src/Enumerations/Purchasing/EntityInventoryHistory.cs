/*
 * Lists two inventory history kinds, goods received and inventory update, each with an
 * EnumValueData display name and key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum EntityInventoryHistory
    {
        [EnumValueData(Name = "Goods Received", KeyValue = "GLAS00000025")]
        GoodsReceived,
        [EnumValueData(Name = "Inventory Update", KeyValue = "GLAS00000026")]
        InventoryUpdate,
    }
}
