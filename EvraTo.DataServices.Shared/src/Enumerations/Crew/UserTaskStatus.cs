using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// User task status. Keys run in steps of ten in declaration order, from Open ("0") to
    /// Unassigned ("50"); the members after Unassigned continue the steps ("60" to "100"), so
    /// their keys differ from their integer values.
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

        [EnumValueData(KeyValue = "60")]
        AwaitingAcceptance = 51,

        [EnumValueData(KeyValue = "70")]
        InProgress = 52,

        [EnumValueData(KeyValue = "80")]
        New = 53,

        [EnumValueData(KeyValue = "90")]
        NotApplicable = 54,

        [EnumValueData(KeyValue = "100")]
        NotStarted = 55,
    }
}
