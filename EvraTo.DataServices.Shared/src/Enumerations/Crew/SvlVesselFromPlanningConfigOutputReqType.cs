using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Type of configuration.
    /// </summary>
    public enum SvlVesselFromPlanningConfigOutputReqType
    {
        /// <summary>
        /// Vessel output.
        /// </summary>
        [EnumValueData(Name = "Vessel", KeyValue = "VES")]
        Vessel = 1,

        /// <summary>
        /// Berth output.
        /// </summary>
        [EnumValueData(Name = "Berth", KeyValue = "SVL")]
        Berth
    }
}
