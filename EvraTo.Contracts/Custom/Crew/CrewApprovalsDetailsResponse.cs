/*
 * Serializable record built around one crew service. It joins crew identity, budgeted rank,
 * nationality, vessel, rank category, planning status and colour, approvers, a memo summary,
 * contract and wage-scale settings, berth data and permission flags in one flat object. Nullable
 * members may be absent. Plain bool and int members always carry a value, which is false or zero
 * when unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewApprovalsDetailsResponse
    {
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewSurName { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string BudgetedRank { get; set; }
        [DataMember]
        public string BudgetedRankId { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string RankCategoryName { get; set; }
        /// <summary>
        /// PlannedToJoinOn and PlannedToJoinInDays are sent separately. The contract does not
        /// derive one from the other.
        /// </summary>
        [DataMember]
        public DateTime? PlannedToJoinOn { get; set; }
        [DataMember]
        public int? PlannedToJoinInDays { get; set; }
        [DataMember]
        public string CrewPlannedBy { get; set; }
        [DataMember]
        public DateTime? CrewPlannedOn { get; set; }
        [DataMember]
        public string CrewPlanningStatusId { get; set; }
        [DataMember]
        public string CrewPlanningStatusCode { get; set; }
        [DataMember]
        public string CrewPlanningStatusDesc { get; set; }
        [DataMember]
        public string CrewPlanningStatusColor { get; set; }
        /// <summary>
        /// Single strings, not lists. How several approver types or approvers are combined is left
        /// to the two ends.
        /// </summary>
        [DataMember]
        public string CrewApproverTypes { get; set; }
        [DataMember]
        public string CrewApprovers { get; set; }
        [DataMember]
        public string CrewServiceUpdatedBy { get; set; }
        [DataMember]
        public DateTime? CrewServiceUpdatedOn { get; set; }
        [DataMember]
        public int? CrewServiceMemoCount { get; set; }
        [DataMember]
        public string CrewServiceLastMemoDesc { get; set; }
        /// <summary>
        /// Four separate string members, one for each approval type named in the property names,
        /// rather than one collection.
        /// </summary>
        [DataMember]
        public string ApprovalTypeNewHire { get; set; }
        [DataMember]
        public string ApprovalTypePromotion { get; set; }
        [DataMember]
        public string ApprovalTypeNewClient { get; set; }
        [DataMember]
        public string ApprovalTypeNewTech { get; set; }
        [DataMember]
        public string BudgetedRankDescription { get; set; }
        /// <summary>
        /// Nullable flags, so true, false and unset are three distinct values.
        /// </summary>
        [DataMember]
        public bool? IsNANProcessRequired { get; set; }
        [DataMember]
        public bool? IsRestrictNAN { get; set; }
        [DataMember]
        public string CrewPersonalRank { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        /// <summary>
        /// IsCrewTPA and IsUserTPA are separate plain bools, and each is false when unset.
        /// </summary>
        [DataMember]
        public bool IsCrewTPA { get; set; }
        [DataMember]
        public string CrewWagesContractId { get; set; }
        [DataMember]
        public string CrewContractDetailId { get; set; }
        [DataMember]
        public int? WageScaleRequiredType { get; set; }
        [DataMember]
        public bool? IsWageScaleSettingRequired { get; set; }
        [DataMember]
        public bool IsUserTPA { get; set; }
        [DataMember]
        public bool HasAccessForPlanOnBerth { get; set; }
        /// <summary>
        /// An int, not nullable, so zero also stands for unset.
        /// </summary>
        [DataMember]
        public int BerthPlannedCount { get; set; }
        [DataMember]
        public bool HasVesselEditPermission { get; set; }
        [DataMember]
        public string CrewrMobilisationCellId { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public bool IsBerthExpired { get; set; }
        [DataMember]
        public string LOIStatus { get; set; }
        /// <summary>
        /// Read together with the ContractLengthUnits string.
        /// </summary>
        [DataMember]
        public int? ContractDays { get; set; }
        [DataMember]
        public string ContractLengthUnits { get; set; }
        [DataMember]
        public int? ElapsedHoursToApprove { get; set; }
        [DataMember]
        public string RequirementId { get; set; }
        [DataMember]
        public bool CanAccessDispute { get; set; }
        /// <summary>
        /// A separate member from CrewApproverTypes. Both are strings, and neither is derived from
        /// the other.
        /// </summary>
        [DataMember]
        public string ApproverTypes { get; set; }
        [DataMember]
        public string StatusNotes { get; set; }
    }
}
