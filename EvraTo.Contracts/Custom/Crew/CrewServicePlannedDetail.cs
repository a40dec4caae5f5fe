/*
 * Holds one planned crew service in full: contract terms, berth, ranks, vessel, reliever, joining
 * and leaving lineups, experience, the NAN response, wage scale settings, pool and cell data, and
 * NTBR status, as a flat DataContract with no logic. Every value is whatever the producer assigns,
 * and nothing here keeps related fields consistent, such as start and end dates or ids and their
 * descriptions. Nullable members mark unknown values, while the many plain bools and ints read
 * false and 0 when unset. Property names are also wire names because no DataMember sets a Name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewServicePlannedDetail
    {
        /// <summary>
        /// Non-nullable length read with ContractLengthUnit; IsPermanentContract is a separate
        /// flag, and nothing here ties the two together.
        /// </summary>
        [DataMember]
        public int ContractLength { get; set; }
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public string CrewContractId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public bool IsPermanentContract { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        /// <summary>
        /// Start and end are nullable and unchecked against each other.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string ContractType { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string ContractCompany { get; set; }
        [DataMember]
        public string PlanningStatusId { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        /// <summary>
        /// BerthRankId and RankId are separate strings, so the berth's rank and the service's rank
        /// can differ.
        /// </summary>
        [DataMember]
        public string BerthRankId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        /// <summary>
        /// Reliever ids are plain strings, null when no reliever is set.
        /// </summary>
        [DataMember]
        public string RelieverServiceId { get; set; }
        [DataMember]
        public string RelieverCrewId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// Separate joiner and leaver lineup ids, either of which can be null.
        /// </summary>
        [DataMember]
        public string LineupIdJoiner { get; set; }
        [DataMember]
        public string LineupIdLeaver { get; set; }
        /// <summary>
        /// Non-nullable int status, 0 when unset.
        /// </summary>
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public DateTime? LastContactDate { get; set; }
        [DataMember]
        public string LastVessel { get; set; }
        /// <summary>
        /// Experience counts are nullable ints, so null is distinct from a real zero.
        /// </summary>
        [DataMember]
        public int? RankExperience { get; set; }
        [DataMember]
        public int? VesselExperience { get; set; }
        [DataMember]
        public int? CompanyExperience { get; set; }
        [DataMember]
        public string ServiceStatus { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string LineupName { get; set; }
        /// <summary>
        /// Nullable count; null means overlaps were not counted.
        /// </summary>
        [DataMember]
        public int? NumberOfServiceOverlap { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string CrewWagesContractId { get; set; }
        [DataMember]
        public string AssignmentNotificationId { get; set; }
        /// <summary>
        /// The response status, reason, date and notes are independent fields; none of them is
        /// required by this type.
        /// </summary>
        [DataMember]
        public string ResponseStatusId { get; set; }
        [DataMember]
        public string RejectReason { get; set; }
        [DataMember]
        public DateTime? NANExpiryDate { get; set; }
        [DataMember]
        public string InternalNote { get; set; }
        [DataMember]
        public string RejectReasonId { get; set; }
        [DataMember]
        public DateTime? ResponseDate { get; set; }
        [DataMember]
        public bool UseNANProcess { get; set; }
        /// <summary>
        /// A plain bool here, while CrewPoolPlanningResult carries IsRestrictNAN as a nullable
        /// bool.
        /// </summary>
        [DataMember]
        public bool IsRestrictNAN { get; set; }
        [DataMember]
        public int? PlannedSearchType { get; set; }
        /// <summary>
        /// Non-nullable int, 0 when unset.
        /// </summary>
        [DataMember]
        public int OverlapingCrewApprovalStatus { get; set; }
        /// <summary>
        /// Held as a string, so no numeric check or arithmetic applies to it.
        /// </summary>
        [DataMember]
        public string ContractRate { get; set; }
        [DataMember]
        public string MobilisationCellDescription { get; set; }
        [DataMember]
        public string MobilisationCellId { get; set; }
        [DataMember]
        public string MobilisationCellManager { get; set; }
        [DataMember]
        public string PlanningCellDescription { get; set; }
        /// <summary>
        /// Nullable int status for the pool, with no enumeration applied here.
        /// </summary>
        [DataMember]
        public int? CrewPoolStatus { get; set; }
        [DataMember]
        public string VesselGenType { get; set; }
        [DataMember]
        public string TBASlotName { get; set; }
        /// <summary>
        /// Wage scale values are separate nullable members; header, rank and seniority year can
        /// each be missing.
        /// </summary>
        [DataMember]
        public int? WageScaleRequiredType { get; set; }
        [DataMember]
        public bool? IsWageScaleSettingRequired { get; set; }
        [DataMember]
        public string PayWageScaleHeaderName { get; set; }
        [DataMember]
        public string PayWageScaleRankDesc { get; set; }
        [DataMember]
        public int? PayWageScaleSeniorityYear { get; set; }
        /// <summary>
        /// Nullable TPA flags, unlike the plain bool IsUserTPA used in other contracts.
        /// </summary>
        [DataMember]
        public bool? IsUserTPA { get; set; }
        [DataMember]
        public bool? IsCrewOnboardTPA { get; set; }
        [DataMember]
        public string CrewOwnerPoolId { get; set; }
        [DataMember]
        public bool IsFowardPlanningApplicable { get; set; }
        [DataMember]
        public bool IsUserHavePlanningCellAccess { get; set; }
        [DataMember]
        public DateTime? NANSentDate { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public bool? IsPlanningApplicable { get; set; }
        /// <summary>
        /// Both mismatch flags are nullable, so null means not evaluated.
        /// </summary>
        [DataMember]
        public bool? IsRelieverLOCMismatch { get; set; }
        [DataMember]
        public bool? IsHighlightLOCMismatch { get; set; }
        /// <summary>
        /// The four NTBR values are separate strings with nothing tying them together.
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
        public bool IsCrewWagesApplicable { get; set; }
        [DataMember]
        public string CrewNotes { get; set; }
        [DataMember]
        public bool IsVesselPayscaleRequired { get; set; }
        /// <summary>
        /// Only a flag; nothing in this type makes StartDate and EndDate equal.
        /// </summary>
        [DataMember]
        public bool IsKeepStartEndDateSame { get; set; }
        [DataMember]
        public string SetExternalRecordId { get; set; }
        /// <summary>
        /// Plain bool, false when unset.
        /// </summary>
        [DataMember]
        public bool IsPlanForTBASlots { get; set; }
    }
}
