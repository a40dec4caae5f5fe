/*
 * Flat serializable record for one berth that puts rank, vessel, crew, requirement, engine and
 * user-access fields into one object, so a caller gets them in a single response. Nullable members
 * may be absent. The plain bool and long members always carry a value, which is false or zero when
 * unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class BerthSummaryDetail
    {
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewServiceId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankCategoryId { get; set; }
        [DataMember]
        public string BerthType { get; set; }
        [DataMember]
        public string BerthTypeDescription { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        /// <summary>
        /// Non-nullable, so an unset value is sent as false and is never left out.
        /// </summary>
        [DataMember]
        public bool IsBerthExpired { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        /// <summary>
        /// Read together with the ContractLengthUnits string sent beside it.
        /// </summary>
        [DataMember]
        public int? ContractDays { get; set; }
        [DataMember]
        public string ContractLengthUnits { get; set; }
        /// <summary>
        /// Nullable dates, null when the sender gives no value. Nothing here checks their order.
        /// </summary>
        [DataMember]
        public DateTime? CrewSignOn { get; set; }
        [DataMember]
        public DateTime? CrewDueRelief { get; set; }
        [DataMember]
        public int? VesselExperience { get; set; }
        [DataMember]
        public int? RankExperience { get; set; }
        [DataMember]
        public int? CompanyExperience { get; set; }
        [DataMember]
        public string CrewRequirementId { get; set; }
        [DataMember]
        public int? CrewRequirementStatusId { get; set; }
        [DataMember]
        public string CrewRequirementStatus { get; set; }
        [DataMember]
        public string CrewRequirementStatusDescription { get; set; }
        /// <summary>
        /// A plain string, so this contract sets no format for the colour code.
        /// </summary>
        [DataMember]
        public string CrewRequirementStatusColorCode { get; set; }
        [DataMember]
        public bool? IsRecruitmentRequirementCritical { get; set; }
        /// <summary>
        /// A long, not nullable, so every row carries a number, zero when unset.
        /// </summary>
        [DataMember]
        public long RankSequenceNumber { get; set; }
        [DataMember]
        public bool IsOfficer { get; set; }
        [DataMember]
        public string NationalitySubTypeBudgeted { get; set; }
        [DataMember]
        public string DepartmentName { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string Maker { get; set; }
        [DataMember]
        public string EngineType { get; set; }
        [DataMember]
        public int? EnginePower { get; set; }
        [DataMember]
        public string EnginePowerUnit { get; set; }
        [DataMember]
        public string VesselTypeDesc { get; set; }
        [DataMember]
        public int? NationalityType { get; set; }
        /// <summary>
        /// CmpCellsIds, PlanningCellsIds and FleetIds are each one string rather than a collection.
        /// How several ids are combined is not defined here.
        /// </summary>
        [DataMember]
        public string CmpCellsIds { get; set; }
        [DataMember]
        public string PlanningCellsIds { get; set; }
        /// <summary>
        /// These access flags are plain bools, so a sender that never sets them reports false.
        /// </summary>
        [DataMember]
        public bool IsUserHavePlanningCellAccess { get; set; }
        [DataMember]
        public bool CanAccessDisputeStatus { get; set; }
        [DataMember]
        public bool IsUserIsCellManager { get; set; }
        [DataMember]
        public string FleetIds { get; set; }
        [DataMember]
        public bool IsAllowSameDayPlanningForReliever { get; set; }
    }
}
