/*
 * Holds one crew member's row in a working list: identity, name parts, rank, department,
 * availability and several status groups. Each member is a plain DataMember with no logic, so
 * nothing here keeps related values consistent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CrewWorkingList
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewNationalityId { get; set; }
        /// <summary>
        /// CrewRank and CrewRankId are separate strings. The sender must fill both from the same
        /// rank, because neither is derived from the other.
        /// </summary>
        [DataMember]
        public string CrewRank { get; set; }
        [DataMember]
        public string CrewSurName { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        /// <summary>
        /// TimeStamp and AvailableFrom are nullable, so a missing date comes through as null rather
        /// than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? TimeStamp { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewRankId { get; set; }
        [DataMember]
        public string CrewWorkingListId { get; set; }
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        [DataMember]
        public string CrewCurrentStatus { get; set; }
        /// <summary>
        /// IsCrewUsingMobileApp is a plain bool and arrives as false when omitted.
        /// </summary>
        [DataMember]
        public bool IsCrewUsingMobileApp { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string CrewPromotionHeaderId { get; set; }
        /// <summary>
        /// IsPlanningApplicable has three states: null is kept apart from false.
        /// </summary>
        [DataMember]
        public bool? IsPlanningApplicable { get; set; }
        /// <summary>
        /// NTBRStatusId sits beside NTBRShortCode, NTBRStatusDesc and NTBRColorCode as four
        /// independent strings. All four should come from the same status, since nothing here ties
        /// them together.
        /// </summary>
        [DataMember]
        public string NTBRStatusId { get; set; }
        [DataMember]
        public string NTBRShortCode { get; set; }
        [DataMember]
        public string NTBRStatusDesc { get; set; }
        [DataMember]
        public string NTBRColorCode { get; set; }
        [DataMember]
        public string RecruitmentCellId { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string CrewPrimaryEmailId { get; set; }
        [DataMember]
        public string NavigateSelectedTab { get; set; }
    }
}
