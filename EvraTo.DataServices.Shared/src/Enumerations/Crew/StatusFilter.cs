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
        Historical,
        ACTIVE = 2,
        ActiveOnly = 3,
        All = 4,
        INACTIVE = 5,
        InActive = 6,
        InActiveOnly = 7,
        InUse = 8,
        ShowActiveOnly = 9,
        ShowAll = 10,
        Unused = 11,
    }
}
