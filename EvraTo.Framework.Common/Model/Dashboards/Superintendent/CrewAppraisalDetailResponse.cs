/*
 * Reports one crew member's appraisal state: sign-on and sign-off dates, joining briefing and
 * mid-term review dates, a flag and an overdue flag for each of the two, and a vessel-specific
 * value.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class CrewAppraisalDetailResponse
    {
        [DataMember]
        public DateTime? JoiningBriefingDate { get; set; }
        [DataMember]
        public DateTime? MidTermReviewDate { get; set; }
        [DataMember]
        public DateTime? CrewSignOnDate { get; set; }
        /// <summary>
        /// The bool flags are plain, so any flag not sent reads as false, while every date may be
        /// null.
        /// </summary>
        [DataMember]
        public bool IsJoiningBriefing { get; set; }
        [DataMember]
        public DateTime? CrewSignOffDate { get; set; }
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public bool IsMidTerm { get; set; }
        [DataMember]
        public decimal? VesSpecificAttribute { get; set; }
        [DataMember]
        public string CrwFullName { get; set; }
        [DataMember]
        public bool IsJoiningBriefingOverdue { get; set; }
        [DataMember]
        public bool IsMidTermOverdue { get; set; }
    }
}
