using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// User task priority.
    /// </summary>
    public enum UserTaskPriority
    {
        /// <summary>
        /// Represents High.
        /// </summary>
        [EnumValueData(Name = "High", KeyValue = "0")]
        High = 0,

        /// <summary>
        /// Represents Medium.
        /// </summary>
        [EnumValueData(Name = "Medium", KeyValue = "10")]
        Medium,

        /// <summary>
        /// Represents Low.
        /// </summary>
        [EnumValueData(Name = "Low", KeyValue = "20")]
        Low
    }
}
