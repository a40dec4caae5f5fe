/*
 * Holds one flat row of crew planning data for a pool: a berth, the crew serving on it, the
 * planned reliever, and rank, vessel, contract and status values, all in one DataContract where
 * only [DataMember] properties are serialized. No member computes or validates anything; each
 * value is whatever the producer assigns. Nullable dates, counts and flags let a row report a
 * value as unknown, while plain bool and int properties fall back to false and 0 when left unset.
 * No DataMember sets a Name, so each property name is also its wire name, and renaming one breaks
 * any client still reading the old name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewPoolPlanningResult
    {
        [DataMember]
        public string ReliverServiceId { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        /// <summary>
        /// Nullable, so a berth with no planned join date carries null rather than a default date.
        /// </summary>
        [DataMember]
        public DateTime? PlanToJoin { get; set; }
        [DataMember]
        public string RelieverCrewId { get; set; }
        [DataMember]
        public DateTime? RelieverEndDate { get; set; }
        [DataMember]
        public string BudgetedRankId { get; set; }
        /// <summary>
        /// Kept as a raw nullable int; no enumeration is applied here, so readers compare against
        /// the numeric values themselves.
        /// </summary>
        [DataMember]
        public int? PlanningSearchType { get; set; }
        [DataMember]
        public string OnBoardVesselId { get; set; }
        [DataMember]
        public string OnboardCrewEmploymentType { get; set; }
        [DataMember]
        public string RelieverCrewEmploymentType { get; set; }
        /// <summary>
        /// A plain bool: an unset value arrives as false, which reads the same as an explicit
        /// denial.
        /// </summary>
        [DataMember]
        public bool HasVesselEditPermission { get; set; }
        /// <summary>
        /// Nullable bool with three states: true, false, or null when the producer did not decide.
        /// </summary>
        [DataMember]
        public bool? IsNANProcessRequired { get; set; }
        [DataMember]
        public string LOIStatus { get; set; }
        [DataMember]
        public string RelieverRankId { get; set; }
        /// <summary>
        /// The number has no meaning without ContractUnit; a length of 6 is only complete together
        /// with its unit text.
        /// </summary>
        [DataMember]
        public int ContractLength { get; set; }
        [DataMember]
        public string ContractUnit { get; set; }
        [DataMember]
        public string CrewRequirementId { get; set; }
        /// <summary>
        /// Plain bool, false unless the producer sets it.
        /// </summary>
        [DataMember]
        public bool IsRelieverNotRequired { get; set; }
        [DataMember]
        public bool IsUserTPA { get; set; }
        [DataMember]
        public string RelieverMobilisationCellId { get; set; }
        [DataMember]
        public string ReliverCrewForeName { get; set; }
        [DataMember]
        public string ReliverCrewSurName { get; set; }
        [DataMember]
        public string AssignmentNotificationId { get; set; }
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        /// <summary>
        /// Nullable length paired with BerthDurationUnit, the same number-plus-unit shape as
        /// ContractLength.
        /// </summary>
        [DataMember]
        public int? BerthDuration { get; set; }
        [DataMember]
        public string BerthDurationUnit { get; set; }
        /// <summary>
        /// Non-nullable, so 0 is sent both for no planned records and for a value never set.
        /// </summary>
        [DataMember]
        public int BerthPlannedCount { get; set; }
        [DataMember]
        public string BerthStatusId { get; set; }
        [DataMember]
        public string BookingStatus { get; set; }
        /// <summary>
        /// Three separate strings, alongside BudgetedRankId, describe the budgeted rank; nothing
        /// keeps them consistent with each other.
        /// </summary>
        [DataMember]
        public string BudgetedRank { get; set; }
        [DataMember]
        public string BudgetedRankDescription { get; set; }
        [DataMember]
        public string CategoryDescription { get; set; }
        [DataMember]
        public string CmpCellDesc { get; set; }
        /// <summary>
        /// An int status, while the other status ids in this row are strings.
        /// </summary>
        [DataMember]
        public int CrewActiveStatusId { get; set; }
        [DataMember]
        public string CrewContractDetailId { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewPersonalRank { get; set; }
        [DataMember]
        public string CrewPlanningStatusId { get; set; }
        [DataMember]
        public string CrewPoolDescription { get; set; }
        [DataMember]
        public string CrewPoolManagerDisplayName { get; set; }
        /// <summary>
        /// Nullable int, null when the requirement has no status value.
        /// </summary>
        [DataMember]
        public int? CrewRequirementStatus { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public string CrewSurName { get; set; }
        [DataMember]
        public string CrewWagesContractId { get; set; }
        [DataMember]
        public string CurrentVesselName { get; set; }
        [DataMember]
        public string CurrentVesselType { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string EmploymentType { get; set; }
        [DataMember]
        public int? EvraToExperience { get; set; }
        [DataMember]
        public string FleetDesc { get; set; }
        [DataMember]
        public bool HasAccessForPlanOnBerth { get; set; }
        [DataMember]
        public bool IsBerthDeleted { get; set; }
        [DataMember]
        public bool IsBerthExpired { get; set; }
        /// <summary>
        /// Nullable, unlike most of the neighbouring plain bool flags.
        /// </summary>
        [DataMember]
        public bool? IsCrewChangeForOffice { get; set; }
        [DataMember]
        public bool IsEstimated { get; set; }
        [DataMember]
        public bool IsFowardPlanningApplicable { get; set; }
        [DataMember]
        public bool IsOnboardCrewTPA { get; set; }
        [DataMember]
        public bool IsOnboardCrewTPACrew { get; set; }
        /// <summary>
        /// Nullable flag; null means the overlap was not evaluated by the producer.
        /// </summary>
        [DataMember]
        public bool? IsOverLappedRecord { get; set; }
        [DataMember]
        public bool IsPlanningApplicable { get; set; }
        [DataMember]
        public bool IsRelieverCrewTPACrew { get; set; }
        [DataMember]
        public bool IsRelieverTPA { get; set; }
        [DataMember]
        public bool IsRelieverWagesApplicable { get; set; }
        [DataMember]
        public bool IsRequirementCritical { get; set; }
        [DataMember]
        public bool? IsRestrictNAN { get; set; }
        [DataMember]
        public bool? IsWageScaleSettingRequired { get; set; }
        [DataMember]
        public string LastVessel { get; set; }
        [DataMember]
        public string LastVesselName { get; set; }
        [DataMember]
        public string LastVesselType { get; set; }
        [DataMember]
        public string MobilisationCell { get; set; }
        /// <summary>
        /// The four NTBR values travel together as colour, short code, description and id; nothing
        /// here ties them to one another.
        /// </summary>
        [DataMember]
        public string NTBRColorCode { get; set; }
        [DataMember]
        public string NTBRShortCode { get; set; }
        [DataMember]
        public string NTBRStatusDesc { get; set; }
        [DataMember]
        public string NTBRStatusId { get; set; }
        [DataMember]
        public string OnBoardCrewPcn { get; set; }
        [DataMember]
        public string OnBoardNationalityId { get; set; }
        [DataMember]
        public string OnBoardServiceId { get; set; }
        [DataMember]
        public string OnBoardServiceNotes { get; set; }
        /// <summary>
        /// Sign-on and sign-off are independent nullable dates; no check keeps sign-on before
        /// sign-off.
        /// </summary>
        [DataMember]
        public DateTime? OnBoardSignOff { get; set; }
        [DataMember]
        public DateTime? OnBoardSignOn { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string PlannedVesselName { get; set; }
        [DataMember]
        public string PlannedVesselType { get; set; }
        [DataMember]
        public string PlanningCellManagerName { get; set; }
        [DataMember]
        public int? PlanningRestrictedStatusId { get; set; }
        [DataMember]
        public DateTime? PreVesselSignOffDate { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public int? RankExperience { get; set; }
        /// <summary>
        /// Two separate sequence members exist; ordering by the string one is lexical, so "10"
        /// sorts before "9", while the long one sorts 9 before 10.
        /// </summary>
        [DataMember]
        public long? RankSeqNumber { get; set; }
        [DataMember]
        public string RankSequenceNumber { get; set; }
        /// <summary>
        /// The active-set end and start dates are separate nullable values with no ordering check
        /// between them.
        /// </summary>
        [DataMember]
        public DateTime? RelieverActiveSetEndDate { get; set; }
        [DataMember]
        public DateTime? RelieverActiveSetStartDate { get; set; }
        [DataMember]
        public string RelieverActiveStatus { get; set; }
        [DataMember]
        public DateTime? RelieverAvailableFrom { get; set; }
        [DataMember]
        public bool? RelieverCanIsEstimated { get; set; }
        [DataMember]
        public string RelieverCrewAvailabilityNotificationId { get; set; }
        [DataMember]
        public string RelieverCrewCoorinatorName { get; set; }
        [DataMember]
        public DateTime? RelieverEstReadinessDate { get; set; }
        /// <summary>
        /// Nullable length with its own unit string, separate from the non-nullable ContractLength
        /// and ContractUnit.
        /// </summary>
        [DataMember]
        public int? RelieverLengthOfContract { get; set; }
        [DataMember]
        public string RelieverLengthOfContractUnit { get; set; }
        /// <summary>
        /// Each lineup value is a separate field; any of them can be null independently.
        /// </summary>
        [DataMember]
        public DateTime? RelieverLineupArrivaDate { get; set; }
        [DataMember]
        public string RelieverLineupId { get; set; }
        [DataMember]
        public string RelieverLineupName { get; set; }
        [DataMember]
        public string RelieverLineupPort { get; set; }
        [DataMember]
        public string RelieverPcn { get; set; }
        [DataMember]
        public string RelieverPlanningStatusUpdatedBy { get; set; }
        [DataMember]
        public DateTime? RelieverPreferredOnboard { get; set; }
        [DataMember]
        public string RelieverServiceNotes { get; set; }
        /// <summary>
        /// The amount is nullable and carries no currency of its own; RelieverTravelCostCurrency
        /// must be read with it.
        /// </summary>
        [DataMember]
        public decimal? RelieverTravelCost { get; set; }
        [DataMember]
        public string RelieverTravelCostCurrency { get; set; }
        [DataMember]
        public string ReliverNationalityId { get; set; }
        [DataMember]
        public string ReliverPlanningStatus { get; set; }
        [DataMember]
        public DateTime? ReliverPlanningStatusUpdateOnDate { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        /// <summary>
        /// Experience counts are nullable ints, so null marks a missing value and 0 a real zero.
        /// </summary>
        [DataMember]
        public int? VesselGenTypeExperience { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselTypeDescription { get; set; }
        /// <summary>
        /// A raw nullable int paired with the nullable IsWageScaleSettingRequired flag.
        /// </summary>
        [DataMember]
        public int? WageScaleRequiredType { get; set; }
    }
}
