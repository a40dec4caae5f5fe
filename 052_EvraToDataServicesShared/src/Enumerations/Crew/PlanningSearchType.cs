using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enumeration for Planning Search Type
    /// </summary>
    public enum PlanningSearchType
    {
        /// <summary>
        /// Optimised
        /// </summary>
        [EnumValueData(Name = "Optimised", KeyValue = "0")]
        Optimised = 0,

        /// <summary>
        /// Manual
        /// </summary>
        [EnumValueData(Name = "Manual", KeyValue = "1")]
        Manual = 1,

        /// <summary>
        /// Suggested Reliever
        /// </summary>
        [EnumValueData(Name = "Suggested Reliever", KeyValue = "2")]
        SuggestedReliever = 2
    }
}
