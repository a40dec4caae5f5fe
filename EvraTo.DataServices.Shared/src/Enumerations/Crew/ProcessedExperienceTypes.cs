using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Processed experience types.
    /// </summary>
    public enum ProcessedExperienceTypes
    {
        /// <summary>
        ///  Rank experience.
        /// </summary>
        [EnumValueData(Name = "Rank", KeyValue = "RNK")]
        Rank = 0,

        /// <summary>
        /// Vessel General Type experience.
        /// </summary>
        [EnumValueData(Name = "Vessel General Type", KeyValue = "VGT")]
        VesselGeneralType,

        /// <summary>
        /// VMS experience.
        /// </summary>
        [EnumValueData(Name = "VMS", KeyValue = "VMS")]
        VMS,

        /// <summary>
        /// Vessel Type experience.
        /// </summary>
        [EnumValueData(Name = "Vessel Type", KeyValue = "VTY")]
        VesselType
    }
}
