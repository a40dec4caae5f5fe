/*
 * Chooses which order number a purchase order filter matches on; each member's KeyValue spells the
 * member's own name, while Name holds the display text.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Order number type used to filter purchase orders
    /// </summary>
    public enum PurchasingFilterOrderNumberType
    {
        [EnumValueData(Name = "ShipSure Order No", KeyValue = "ShipSureOrderNumber")]
        ShipSureOrderNumber = 0,

        [EnumValueData(Name = "Externa lOrder No", KeyValue = "ExternalOrderNumber")]
        ExternalOrderNumber = 1,
        [EnumValueData(Name = "RequisitionNo", KeyValue = "RequisitionNumber")]
        RequisitionNumber = 2,

    }
}
