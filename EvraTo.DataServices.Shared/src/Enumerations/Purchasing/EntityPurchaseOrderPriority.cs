/*
 * Lists purchase order priorities; only the first three carry EnumValueData, and their keys do not
 * follow member order.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    public enum EntityPurchaseOrderPriority
    {
        [EnumValueData(Name = "Urgent", KeyValue = "GLAS00000018")]
        Urgent,
        [EnumValueData(Name = "Local", KeyValue = "GLAS00000016")]
        Local,
        [EnumValueData(Name = "Normal", KeyValue = "GLAS00000017")]
        Normal,
        /// <summary>
        /// CRIT through VEP continue the numbering from 3 to 9 and carry no display name or key
        /// attribute.
        /// </summary>
        CRIT = 3,
        Critical = 4,
        ENG = 5,
        High = 6,
        Hot = 7,
        SLP = 8,
        VEP = 9,
    }
}
