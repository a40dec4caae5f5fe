/*
 * Names the tabs of a record view in order. Each member gets a display caption through
 * EnumValueData, but none gets a KeyValue.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    /// <summary>
    /// Numbering starts at 1, so default(HazOccTabs), which is 0, matches no named member.
    /// </summary>
    public enum HazOccTabs
    {
        [EnumValueData(Name = "Event Details (Overview)")]
        EVS = 1,
        [EnumValueData(Name = "Injured Party Statements")]
        IPS = 2,
        [EnumValueData(Name = "Personal Details")]
        PRD = 3,
        [EnumValueData(Name = "Causation")]
        CAU = 4,
        [EnumValueData(Name = "Actions")]
        ACT = 5,
        [EnumValueData(Name = "Treatment")]
        TRT = 6,
        [EnumValueData(Name = "Direct Cause")]
        DRC = 7,
        [EnumValueData(Name = "Root Cause")]
        RTC = 8,
        [EnumValueData(Name = "Investigation Findings")]
        INV = 9,
        [EnumValueData(Name = "Summary")]
        SUM = 10,

    }
}
