/*
 * Lists two parts-used sources; their EnumValueData display names differ from the member names
 * Spare and GoodsReceipt.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum EntityPartsUsedSource
    {
        [EnumValueData(Name = "Stock - Insert, Edit", KeyValue = "GLAS00000027")]
        Spare,

        [EnumValueData(Name = "Parts received in order", KeyValue = "GLAS00000028")]
        GoodsReceipt,
    }
}
