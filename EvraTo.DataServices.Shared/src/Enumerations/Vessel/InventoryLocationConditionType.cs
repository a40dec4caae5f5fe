/*
 * Declares inventory condition types. New to Scrapped carry EnumValueData, and the uppercase
 * members and WriteOff are aliases that repeat the Name and KeyValue of their base member.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Used carries the display name "Used (No Value)"; the member name omits the qualifier.
    /// </summary>
    public enum InventoryLocationConditionType
    {
        [EnumValueData(Name = "New", KeyValue = "SYST00000004")]
        New = 0,
        [EnumValueData(Name = "Reconditioned", KeyValue = "SYST00000005")]
        Reconditioned = 1,
        [EnumValueData(Name = "Written Off", KeyValue = "SYST00000006")]
        WrittenOff = 2,
        [EnumValueData(Name = "Used (No Value)", KeyValue = "SYST00000015")]
        Used = 3,
        /// <summary>
        /// Scrapped has key SYST00000248, well past the others in the SYST00000004–000015 range.
        /// </summary>
        [EnumValueData(Name = "Scrapped", KeyValue = "SYST00000248")]
        Scrapped = 4,
        /// <summary>
        /// NAS and the other non-alias members from 5 up have no attribute. Values 6, 9, 15 and 17
        /// are unused, sitting where the aliases are declared.
        /// </summary>
        NAS = 5,
        [EnumValueData(Name = "New", KeyValue = "SYST00000004")]
        NEW = New,
        Normal = 7,
        Opened = 8,
        [EnumValueData(Name = "Reconditioned", KeyValue = "SYST00000005")]
        RECONDITIONED = Reconditioned,
        Refurbished = 10,
        Repaired = 11,
        SLC = 12,
        Sealed = 13,
        Serviceable = 14,
        [EnumValueData(Name = "Used (No Value)", KeyValue = "SYST00000015")]
        USED = Used,
        Unserviceable = 16,
        /// <summary>
        /// WriteOff equals WrittenOff, which is 2, so both names give the Written Off data.
        /// </summary>
        [EnumValueData(Name = "Written Off", KeyValue = "SYST00000006")]
        WriteOff = WrittenOff,
        Locked = 18,
        Ready = 19,
        SadgatInventory = 20,
        StockAsUsed = 21,
        StoreInventory = 22,
        Unlocked = 23,
        UsedGoodCondition = 24,
        /// <summary>
        /// UsedOrUnknown = 25 and UsedGoodCondition = 24 are separate from Used = 3 and carry no
        /// attribute.
        /// </summary>
        UsedOrUnknown = 25,
    }
}
