using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enumeration for Planning Search Type. The screens show it as a badge: M for Manual, O for
    /// Optimised and S for Suggested Reliever, and each screen names those three states its own
    /// way, so every other member shares the key of the state its badge shows.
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
        [EnumValueData(KeyValue = "2")]
        All = 3,
        [EnumValueData(KeyValue = "1")]
        Endorsement = 4,
        [EnumValueData(KeyValue = "2")]
        InSigner = 5,
        [EnumValueData(KeyValue = "1")]
        Mandatory = 6,
        [EnumValueData(KeyValue = "1")]
        MovementReason = 7,
        [EnumValueData(KeyValue = "0")]
        Off = 8,
        [EnumValueData(KeyValue = "0")]
        Optimum = 9,
        [EnumValueData(KeyValue = "0")]
        Optional = 10,
        [EnumValueData(KeyValue = "0")]
        OutSigner = 11,
        [EnumValueData(KeyValue = "1")]
        ShortMatch = 12,
        [EnumValueData(KeyValue = "2")]
        Substitute = 13,
        [EnumValueData(KeyValue = "2")]
        Supplementary = 14,
        [EnumValueData(KeyValue = "1")]
        InOffice = 15,
        [EnumValueData(KeyValue = "0")]
        Onboard = 16,
        [EnumValueData(KeyValue = "2")]
        Internet = 17,
    }
}
