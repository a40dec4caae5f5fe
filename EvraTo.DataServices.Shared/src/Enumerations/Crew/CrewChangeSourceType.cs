using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for Source Types of Crew Change Events.
    /// </summary>
    public enum CrewChangeSourceType
    {
        /// <summary>
        /// The join crewlist
        /// </summary>
        [EnumValueData(Name = "Sign On Crewlist", KeyValue = "#JOIN_CREWLIST")]
        JoinCrewlist = 0,
        /// <summary>
        /// The sign off crewlist
        /// </summary>
        [EnumValueData(Name = "Sign Off Crewlist", KeyValue = "#SOFF_CREWLIST")]
        SignOffCrewlist = 1,

        /// <summary>
        /// The join lineup
        /// </summary>
        [EnumValueData(Name = "Sign On Lineup", KeyValue = "#JOIN_LINEUP")]
        JoinLineup = 2,

        /// <summary>
        /// The sign off lineup
        /// </summary>
        [EnumValueData(Name = "Sign Off Lineup", KeyValue = "#SOFF_LINEUP")]
        SignOffLineup = 3,

        /// <summary>
        /// The join vessel module
        /// </summary>
        [EnumValueData(Name = "Sign On Vessel Module", KeyValue = "#JOIN_VESMODULE")]
        JoinVesselModule = 4,

        /// <summary>
        /// The sign off vessel module
        /// </summary>
        [EnumValueData(Name = "Sign Off Vessel Module", KeyValue = "#SOFF_VESMODULE")]
        SignOffVesselModule = 5,

        /// <summary>
        /// The join reliever report
        /// </summary>
        [EnumValueData(Name = "Sign On Reliever Report", KeyValue = "#JOIN_RelieverReport")]
        JoinRelieverReport = 6,

        /// <summary>
        /// The sign off reliever report
        /// </summary>
        [EnumValueData(Name = "Sign Off Reliever Report", KeyValue = "#SOFF_RelieverReport")]
        SignOffRelieverReport = 7
    }
}
