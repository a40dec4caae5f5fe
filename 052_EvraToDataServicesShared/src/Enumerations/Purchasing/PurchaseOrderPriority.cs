using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    /// <summary>
    /// Unlike EntityPurchaseOrderPriority, keys here are readable text, and Fast Track appears only
    /// here.
    /// </summary>
    public enum PurchaseOrderPriority
    {
        [EnumValueData(Name = "Fast Track", KeyValue = "Fast Track")]
        FastTrack,

        [EnumValueData(Name = "Local", KeyValue = "Local")]
        Local,

        [EnumValueData(Name = "Normal", KeyValue = "Normal")]
        Normal,

        [EnumValueData(Name = "Urgent", KeyValue = "Urgent")]
        Urgent,
    }
}
