using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Task Type Groups.
    /// </summary>
    public enum TaskTypeGroup
    {
        /// <summary>
        /// Seafarer Task.
        /// </summary>
        [EnumValueData(Name = "Seafarer Task", KeyValue = "1")]
        SeafarerTask = 1,

        /// <summary>
        /// Office Tasak.
        /// </summary>
        [EnumValueData(Name = "Office Task", KeyValue = "2")]
        OfficeTask,

        /// <summary>
        /// Auto Task.
        /// </summary>
        [EnumValueData(Name = "Auto Task", KeyValue = "3")]
        AutoTask,

        /// <summary>
        /// Other option.
        /// </summary>
        [EnumValueData(Name = "Other", KeyValue = "4")]
        Other
    }
}
