/*
 * Names purchase order priorities; four use their display text as the stored key and the rest
 * carry no attributes. Implicit numbering gives FastTrack 0, Local 1, Normal 2 and Urgent 3, and
 * the explicit values continue from 4.
 */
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
        AOG = 4,
        AOGCharterer = 5,
        Critical = 6,
        Emergency = 7,
        FIRM = 8,
        First = 9,
        High = 10,
        IMMEDIATE = 11,
        IMMEDIATE_WS = 12,
        Important = 13,
        Low = 14,
        ManagementOverride = 15,
        Medium = 16,
        Routine = 17,
        Standard = 18,
        StandardPlus = 19,
        Stat = 20,
        /// <summary>
        /// URGENT is an alias of Urgent with value 3 and the same attribute, so Enum.ToString on 3
        /// may give either name. No member holds 21, since VeryUrgent is set to 22.
        /// </summary>
        [EnumValueData(Name = "Urgent", KeyValue = "Urgent")]
        URGENT = Urgent,
        VeryUrgent = 22,
    }
}
