using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Recruitment approval mode enum.
    /// </summary>
    public enum RecruitmentApprovalMode
    {
        /// <summary>
        /// Approval mode with approvals.
        /// </summary>
        [EnumValueData(Name = "Yes", KeyValue = "Y")]
        Yes = 0,

        /// <summary>
        /// Approval mode without approvals.
        /// </summary>
        [EnumValueData(Name = "No", KeyValue = "N")]
        No = 1
    }
}
