using System;
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    /// <summary>
    /// Enum for Missing Appraisal Type
    /// </summary>
    public enum CrewAppraisalMissingType
    {
        /// <summary>
        /// The signing off
        /// </summary>
        [EnumValueData(Name = "Signing Off", KeyValue = "1")]
        SigningOff = 1,
        /// <summary>
        /// The signed off
        /// </summary>
        [EnumValueData(Name = "Signed Off", KeyValue = "2")]
        SignedOff = 2,
        /// <summary>
        /// The not submitted
        /// </summary>
        [EnumValueData(Name = "Not Submitted", KeyValue = "3")]
        NotSubmitted = 3,
        LessThan6Months = 4,
        NotSeaService = 5,
        NotVessel = 6,
        AppraisalCommentsMissing = 7,
        AppraisalCommentsMissingOverdue = 8,
        AppraisalPlanOfCareMissing = 9,
    }
}
