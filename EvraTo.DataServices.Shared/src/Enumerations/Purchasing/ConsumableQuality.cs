/*
 * Defines consumable quality grades with short member names; EnumValueData supplies the full
 * display name, Standard or Premium, and a key.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum ConsumableQuality
    {
        [EnumValueData(Name = "Standard", KeyValue = "GLAS00000006")]
        STD,
        [EnumValueData(Name = "Premium", KeyValue = "GLAS00000007")]
        PRM,
    }
}
