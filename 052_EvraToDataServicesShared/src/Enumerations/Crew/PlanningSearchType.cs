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
        SuggestedReliever = 2,
        All = 3,
        Endorsement = 4,
        InSigner = 5,
        Mandatory = 6,
        MovementReason = 7,
        Off = 8,
        Optimum = 9,
        Optional = 10,
        OutSigner = 11,
        ShortMatch = 12,
        Substitute = 13,
        Supplementary = 14,
        InOffice = 15,
        Onboard = 16,
        Internet = 17,
    }
}
