using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// User task status.
    /// </summary>
    public enum UserTaskStatus
    {
        /// <summary>
        /// Represents Open.
        /// </summary>
        [EnumValueData(Name = "Open", KeyValue = "0")]
        Open = 0,

        /// <summary>
        /// Represents Completed.
        /// </summary>
        [EnumValueData(Name = "Completed", KeyValue = "10")]
        Completed,

        /// <summary>
        /// Represents Cancelled.
        /// </summary>
        [EnumValueData(Name = "Cancelled", KeyValue = "20")]
        Cancelled,

        /// <summary>
        /// Represents Awaiting Release.
        /// </summary>
        [EnumValueData(Name = "Awaiting Release", KeyValue = "30")]
        AwaitingRelease,

        /// <summary>
        /// Represents Awaiting Approval.
        /// </summary>
        [EnumValueData(Name = "Awaiting Approval", KeyValue = "40")]
        AwaitingApproval = 40,

        /// <summary>
        /// Represents Unassigned.
        /// </summary>
        [EnumValueData(Name = "Unassigned", KeyValue = "50")]
        Unassigned = 50,
        AwaitingAcceptance = 51,
        InProgress = 52,
        New = 53,
        NotApplicable = 54,
        NotStarted = 55,
    }
}
