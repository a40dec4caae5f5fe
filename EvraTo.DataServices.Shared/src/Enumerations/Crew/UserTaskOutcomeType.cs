using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// User task Outcome type.
    /// </summary>
    public enum UserTaskOutcomeType
    {
        /// <summary>
        /// Represents Message.
        /// </summary>
        [EnumValueData(Name = "Message", KeyValue = "0")]
        Message = 0,

        /// <summary>
        /// Represents Actionable.
        /// </summary>
        [EnumValueData(Name = "Actionable", KeyValue = "10")]
        Actionable
    }
}
