/*
 * Classifies a vessel agent; only the first four members carry EnumValueData.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum VesselAgentType
    {
        /// <summary>
        /// Default and Blank have the same empty display name, so a lookup by Name cannot tell them
        /// apart; their key values differ.
        /// </summary>
        [EnumValueData(Name = "", KeyValue = null)]
        Default = 0,
        [EnumValueData(Name = "Charterer", KeyValue = "C")]
        Charterer = 1,
        [EnumValueData(Name = "Owner", KeyValue = "O")]
        Owner = 2,
        [EnumValueData(Name = "", KeyValue = "")]
        Blank = 3,
        General = 4,
        Local = 5,
        LocalAgent = 6,
        Owners = 7,
        Primary = 8,
    }
}
