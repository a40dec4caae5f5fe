using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Task event types.
    /// </summary>
    public enum TaskEvent
    {
        /// <summary>
        /// Task Created.
        /// </summary>
        [EnumValueData(Name = "Task Created", KeyValue = "TaskCreated")]
        TaskCreated = 0,

        /// <summary>
        /// Task Updated.
        /// </summary>
        [EnumValueData(Name = "Task Updated", KeyValue = "TaskUpdated")]
        TaskUpdated,

        /// <summary>
        /// Task Reassigned.
        /// </summary>
        [EnumValueData(Name = "Task Reassigned", KeyValue = "TaskReassigned")]
        TaskReassigned,

        /// <summary>
        /// Task Unassigned.
        /// </summary>
        [EnumValueData(Name = "Task Unassigned", KeyValue = "TaskUnassigned")]
        TaskUnassigned,

        /// <summary>
        /// Task status Updated.
        /// </summary>
        [EnumValueData(Name = "Task status updated", KeyValue = "TaskStatusUpdated")]
        TaskStatusUpdated
    }
}
