/*
 * Names the kinds of item a QR code can refer to. The first three members carry a display name and
 * short code, and the rest carry none.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Document
{
    public enum QrCodeType
    {
        [EnumValueData(Name = "Spares", KeyValue = "SP")]
        Spares = 0,

        [EnumValueData(Name = "Component", KeyValue = "CMP")]
        Component = 1,

        [EnumValueData(Name = "Location", KeyValue = "LOC")]
        Location = 2,
        InventoryList = 3,
        MarineSpares = 4,
        SpareItem = 5,

    }
}
