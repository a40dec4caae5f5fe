using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enumerations of Recruitment status.
    /// </summary>
    public enum RecruitmentStatus
    {
        /// <summary>
        /// Represents Draft.
        /// </summary>
        [EnumValueData(Name = "Draft", KeyValue = "10")]
        Draft = 0,

        /// <summary>
        /// Represents Send To Recruitment.
        /// </summary>
        [EnumValueData(Name = "Send To Recruitment", KeyValue = "20")]
        SendToRecruitment,

        /// <summary>
        /// Represents In Progress.
        /// </summary>
        [EnumValueData(Name = "In Progress", KeyValue = "30")]
        InProgress,

        /// <summary>
        /// Represents Completed.
        /// </summary>
        [EnumValueData(Name = "Completed", KeyValue = "40")]
        Completed,

        /// <summary>
        /// Represents Cancelled.
        /// </summary>
        [EnumValueData(Name = "Cancelled", KeyValue = "50")]
        Cancelled,

        /// <summary>
        /// Represents Endorsed.
        /// </summary>
        [EnumValueData(Name = "Endorsed", KeyValue = "60")]
        Endorsed,
        ContractStarted = 6,
        JoiningPapersIssued = 7,
        On = 8,
    }
}
