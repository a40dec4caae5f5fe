using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// The implicit integers 0 to 3 match the KeyValues. OpenEsc comes last, so appending stays
    /// safe but inserting a member would shift it.
    /// </summary>
    public enum VesselConfigurationRuleType
    {
        [EnumValueData(Name = "Open", KeyValue = "0")]
        Open,

        [EnumValueData(Name = "Restricted", KeyValue = "1")]
        Restricted,

        [EnumValueData(Name = "Restricted And Escalated", KeyValue = "2")]
        RestrictedAndEscalated,

        [EnumValueData(Name = "Open-Esc", KeyValue = "3")]
        OpenEsc,
        ActiveSetRule = 4,
        AgentPool = 5,
        AlwaysEligible = 6,
        Crew = 7,
        General = 8,
        Relief = 9,
        Unrestricted = 10,
        lockedOut = 11,
        red = 12,
        white = 13,
        yellow = 14,

    }
}
