using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// The integers match the KeyValues: implicit 0 to 3 for Open to OpenEsc, so inserting a member
    /// before OpenEsc would shift them, and explicit ones after. Unrestricted, the restriction type
    /// a new crew member starts with, is Open and carries its key "0".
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
        [EnumValueData(KeyValue = "4")]
        ActiveSetRule = 4,
        [EnumValueData(KeyValue = "5")]
        AgentPool = 5,
        [EnumValueData(KeyValue = "6")]
        AlwaysEligible = 6,
        [EnumValueData(KeyValue = "7")]
        Crew = 7,
        [EnumValueData(KeyValue = "8")]
        General = 8,
        [EnumValueData(KeyValue = "9")]
        Relief = 9,
        [EnumValueData(KeyValue = "0")]
        Unrestricted = 10,
        [EnumValueData(KeyValue = "11")]
        lockedOut = 11,
        [EnumValueData(KeyValue = "12")]
        red = 12,
        [EnumValueData(KeyValue = "13")]
        white = 13,
        [EnumValueData(KeyValue = "14")]
        yellow = 14,

    }
}
