using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// User task audit log events.
    /// </summary>
    public enum UserTaskAuditLogEvents
    {
        /// <summary>
        /// Represents task has been created.
        /// </summary>
        [EnumValueData(Name = "Task Created", KeyValue = "1")]
        TaskCreated = 0,

        /// <summary>
        /// Represents task priority updated.
        /// </summary>
        [EnumValueData(Name = "Task Priority Updated", KeyValue = "2")]
        TaskPriorityUpdated,

        /// <summary>
        /// Represents task title updated.
        /// </summary>
        [EnumValueData(Name = "Task Title Updated", KeyValue = "3")]
        TaskTitleUpdated,

        /// <summary>
        /// Represents task due date updated.
        /// </summary>
        [EnumValueData(Name = "Task Due Date Updated", KeyValue = "4")]
        TaskDueDateUpdated,

        /// <summary>
        /// Represents task reassigned.
        /// </summary>
        [EnumValueData(Name = "Task Reassigned", KeyValue = "5")]
        TaskReassigned,

        /// <summary>
        /// Represents task unassigned.
        /// </summary>
        [EnumValueData(Name = "Task Unassigned", KeyValue = "6")]
        TaskUnassigned,

        /// <summary>
        /// Represents task status updated.
        /// </summary>
        [EnumValueData(Name = "Task Status Updated", KeyValue = "7")]
        TaskStatusUpdated,

        /// <summary>
        /// Represents task additional data updated.
        /// </summary>
        [EnumValueData(Name = "Task Additional Data Updated", KeyValue = "8")]
        TaskAdditionalDataUpdated,

        /// <summary>
        /// Represents task completion.
        /// </summary>
        [EnumValueData(Name = "Task Completed", KeyValue = "9")]
        TaskCompleted,

        /// <summary>
        /// Represents task owner changed.
        /// </summary>
        [EnumValueData(Name = "Owner Changed", KeyValue = "10")]
        ChangeOwner,

        /// <summary>
        /// Represents task assignment updated.
        /// </summary>
        [EnumValueData(Name = "Assignment Updated", KeyValue = "11")]
        AssignmentUpdated,
        AllCommentsResolved = 11,
    }
}
