/*
 * Lists planning horizon levels, each paired with a display name and a key string through
 * EnumValueData.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enumeration for Planning Horizon Level
    /// </summary>
    public enum PlanningHorizonLevel
    {
        /// <summary>
        /// Each key is the integer value plus one: PHLevel1 is 0 with key "1", and Warning is 5
        /// with key "6".
        /// </summary>
        [EnumValueData(Name = "PHLevel1", KeyValue = "1")]
        PHLevel1 = 0,

        [EnumValueData(Name = "PHLevel2", KeyValue = "2")]
        PHLevel2 = 1,

        [EnumValueData(Name = "PHLevel3", KeyValue = "3")]
        PHLevel3 = 2,

        [EnumValueData(Name = "Unsubstantiated", KeyValue = "4")]
        Unsubstantiated = 3,

        [EnumValueData(Name = "Urgent", KeyValue = "5")]
        Urgent = 4,

        [EnumValueData(Name = "Warning", KeyValue = "6")]
        Warning = 5,
    }
}
