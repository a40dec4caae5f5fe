using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// TBA Slot Types.
    /// </summary>
    public enum TBASlotType
    {
        /// <summary>
        /// Represents All Slots.
        /// </summary>
        [EnumValueData(Name = "All", KeyValue = "All")]
        All = 0,

        /// <summary>
        /// Represents Default Slot.
        /// </summary>
        [EnumValueData(Name = "Default", KeyValue = "Default")]
        Default
    }
}
