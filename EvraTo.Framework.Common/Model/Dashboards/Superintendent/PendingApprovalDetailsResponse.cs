/*
 * Describes one crew member awaiting approval on a vessel as a data contract. It carries the
 * crew's identity and nationality, rank, planning status with its code, colour and description,
 * contract and wage settings, planned join and service end dates, memo count and approve or
 * dispute flags. IsBerthExpired is the only non-nullable member, so for every other value null
 * stands apart from false or zero.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class PendingApprovalDetailsResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string LOIStatus { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        /// <summary>
        /// CanApproveCrew and CanDisputeCrew are nullable, so a check on them has to handle null
        /// separately from false.
        /// </summary>
        [DataMember]
        public bool? CanApproveCrew { get; set; }
        [DataMember]
        public bool? CanDisputeCrew { get; set; }
        [DataMember]
        public int? ContractDays { get; set; }
        [DataMember]
        public string ContractLengthUnits { get; set; }
        [DataMember]
        public string CrewContractDetailId { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewMobilisationCellId { get; set; }
        [DataMember]
        public string CrewPersonalRankId { get; set; }
        [DataMember]
        public string CrewPlannedBy { get; set; }
        [DataMember]
        public DateTime? CrewPlannedOn { get; set; }
        [DataMember]
        public string CrewPlanningStatusCode { get; set; }
        [DataMember]
        public string CrewPlanningStatusColor { get; set; }
        [DataMember]
        public string CrewPlanningStatusDesc { get; set; }
        [DataMember]
        public string CrewPlanningStatusId { get; set; }
        [DataMember]
        public string CrewServiceLastMemoDesc { get; set; }
        [DataMember]
        public int? CrewServiceMemoCount { get; set; }
        [DataMember]
        public string CrewSurName { get; set; }
        [DataMember]
        public string CrewWagesContractId { get; set; }
        [DataMember]
        public int? ElapsedHoursToApprove { get; set; }
        /// <summary>
        /// Unlike the other flags this is a plain bool, so when the member is missing from the
        /// payload it reads false and cannot be told apart from a real false.
        /// </summary>
        [DataMember]
        public bool IsBerthExpired { get; set; }
        [DataMember]
        public bool? IsNANProcessRequired { get; set; }
        [DataMember]
        public bool? IsWageScaleSettingRequired { get; set; }
        [DataMember]
        public string NationalityDesc { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public int? PlannedToJoinInDays { get; set; }
        [DataMember]
        public DateTime? PlannedToJoinOn { get; set; }
        [DataMember]
        public string RankCategoryDesc { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RequirementId { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string StatusNotes { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public int? WageScaleRequiredType { get; set; }
    }
}
