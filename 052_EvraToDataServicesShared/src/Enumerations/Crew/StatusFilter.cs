using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Status filter.
    /// </summary>
    public enum StatusFilter
    {
        /// <summary>
        /// Represents Active status.
        /// </summary>
        [EnumValueData(Name = "Active", KeyValue = "Active")]
        Active = 0,

        /// <summary>
        /// Represents Historical status.
        /// </summary>
        [EnumValueData(Name = "Historical", KeyValue = "Historical")]
        Historical
    }
}
