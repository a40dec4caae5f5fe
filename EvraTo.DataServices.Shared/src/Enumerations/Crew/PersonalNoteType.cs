/*
 * Lists the kinds of personal note, pairing the first five with a display name and a key string
 * through EnumValueData.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Personal Note Type enum
    /// </summary>
    public enum PersonalNoteType
    {
        [EnumValueData(Name = "Cargo Experience", KeyValue = "Cargo")]
        Cargo = 0,

        [EnumValueData(Name = "Company Correspondence", KeyValue = "Correspondence")]
        Correspondence,

        [EnumValueData(Name = "Crane Experience", KeyValue = "Cranes")]
        Cranes,

        [EnumValueData(Name = "Vetting Experience", KeyValue = "Vetting")]
        Vetting,

        [EnumValueData(Name = "Standard Note", KeyValue = "Standard")]
        Standard,
        /// <summary>
        /// Standard is 4, so numbering continues here without a gap; these five members carry no
        /// display name or key.
        /// </summary>
        General = 5,
        JobAsApplied = 6,
        Medical = 7,
        OtherInformation = 8,
        VesselExperience = 9,
    }
}
