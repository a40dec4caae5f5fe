/*
 * Serializable data contract for one budgeted berth on a vessel's crew list. It combines the
 * berth's rank, department, nationality and validity window with crew member fields, experience
 * requirements, contract and leave terms, cost-centre data and office and access flags. The class
 * has no behaviour, so every value is filled and read by callers. Nested types and list elements
 * come from EvraTo.Contracts.Custom.Crew.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ServiceModel;
using EvraTo.Contracts.Custom.Crew;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    /// <summary>
    /// No member sets Name or Order, so the serializer uses each property name in alphabetical
    /// order. Renaming any property, such as IsPreviuoslyOnBoard, changes its element name and
    /// breaks peers expecting the old one.
    /// </summary>
    [DataContract]
    public class BudgetedCrewListDetail
    {
        [DataMember]
        public string SvlId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string DepartmentShortCode { get; set; }
        [DataMember]
        public string BerthTypeId { get; set; }
        [DataMember]
        public string BerthTypeShortCode { get; set; }
        [DataMember]
        public string BerthTypeDescription { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public bool SafeManning { get; set; }
        /// <summary>
        /// ValidFrom and ValidTo are both nullable, so either end of the window may be open.
        /// Nothing here checks that ValidFrom comes before ValidTo.
        /// </summary>
        [DataMember]
        public DateTime? ValidFrom { get; set; }
        [DataMember]
        public DateTime? ValidTo { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public bool IsPreviuoslyOnBoard { get; set; }
        [DataMember]
        public string Reason { get; set; }
        [DataMember]
        public DateTime? EstimatedSignOn { get; set; }
        /// <summary>
        /// Nullable integer, so null and 0 stay distinct on the wire.
        /// </summary>
        [DataMember]
        public int? NoOfDueDays { get; set; }
        [DataMember]
        public string PlanningHorizonLevel { get; set; }
        [DataMember]
        public int? RankExperience { get; set; }
        [DataMember]
        public int? VesselTypeExperience { get; set; }
        [DataMember]
        public int? CompanyExperience { get; set; }
        /// <summary>
        /// Decimal rather than integer, so a fractional manning factor keeps its exact value; null
        /// when not supplied.
        /// </summary>
        [DataMember]
        public decimal? ManningFactor { get; set; }
        [DataMember]
        public int? NationalityType { get; set; }
        /// <summary>
        /// Element types come from EvraTo.Contracts.Custom.Crew and must be serializable by both
        /// ends; absent lists arrive as null.
        /// </summary>
        [DataMember]
        public List<CRWBerthNationalityMapping> BerthNationalityMappingList { get; set; }
        /// <summary>
        /// ContractLength and ContractLengthUnit travel as separate members, as do LeavePeriod and
        /// LeavePeriodUnit. The number alone has no unit, and nothing here validates the unit
        /// string.
        /// </summary>
        [DataMember]
        public string ContractLengthUnit { get; set; }
        [DataMember]
        public int? ContractLength { get; set; }
        [DataMember]
        public int? LeavePeriod { get; set; }
        [DataMember]
        public string LeavePeriodUnit { get; set; }
        [DataMember]
        public int? ClientExperience { get; set; }
        [DataMember]
        public int? EngineExperience { get; set; }
        [DataMember]
        public int? VesselReqExperience { get; set; }
        [DataMember]
        public string RankCategoryDescription { get; set; }
        [DataMember]
        public bool IsOptimisationEnabled { get; set; }
        [DataMember]
        public int? ApprovalModeOptimiser { get; set; }
        /// <summary>
        /// Not initialised here, so a newly constructed instance also holds null; check it before
        /// iterating.
        /// </summary>
        [DataMember]
        public List<BerthAttributeDetail> BerthAttributeListDetails { get; set; }
        [DataMember]
        public bool IsRelieverNotRequired { get; set; }
        [DataMember]
        public string RequiredGender { get; set; }
        [DataMember]
        public bool IsWageScaleSettingRequired { get; set; }
        [DataMember]
        public int? WageScaleRequiredType { get; set; }
        [DataMember]
        public bool IsCrewTPA { get; set; }
        [DataMember]
        public bool IsUserTPA { get; set; }
        [DataMember]
        public bool IsAttributesEnabled { get; set; }
        [DataMember]
        public string RecruitmentRequired { get; set; }
        [DataMember]
        public bool IsRankUpdated { get; set; }
        [DataMember]
        public bool CanUserMarkRelieverNotRequired { get; set; }
        [DataMember]
        public string CrewOwnerPoolId { get; set; }
        /// <summary>
        /// Fully qualified, which keeps this member bound to the EvraTo.Contracts.Custom.Crew type
        /// even if a type of the same name exists in this contract namespace.
        /// </summary>
        [DataMember]
        public List<EvraTo.Contracts.Custom.Crew.VesselBerthAccessDetails> VesselBerthAccessDetails { get; set; }
        [DataMember]
        public string JobCode { get; set; }

        /// <summary>
        /// CostCentre, CostCentreId and CostCentreDesc are independent strings; nothing here keeps
        /// them consistent with each other.
        /// </summary>
        [DataMember]
        public string CostCentre { get; set; }
        [DataMember]
        public string CostCentreId { get; set; }
        [DataMember]
        public string CostCentreDesc { get; set; }
        [DataMember]
        public bool IsServiceCCAndJCUpdateRequired { get; set; }
        [DataMember]
        public string OnboardCrewServiceId { get; set; }
        [DataMember]
        public string RankDuty { get; set; }
        [DataMember]
        public bool CcaIsOfficer { get; set; }
        [DataMember]
        public int RnkSequenceNumber { get; set; }
        /// <summary>
        /// Unlike ValidFrom, this DateTime is non-nullable, so an unset value serializes as
        /// DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime SetStartDate { get; set; }
        [DataMember]
        public bool IsDocumentExists { get; set; }
        [DataMember]
        public string CrewManagementOffice { get; set; }
        [DataMember]

        public string CrewTechnicalOffice { get; set; }
        [DataMember]

        public string CrewTPAOffice { get; set; }
        [DataMember]

        public bool IsCrewRestricted { get; set; }
        /// <summary>
        /// Plain bool flags such as this serialize as false when not set, so false cannot be told
        /// apart from a flag that was never evaluated.
        /// </summary>
        [DataMember]
        public bool CrewLockedDueToOfficeMismatch { get; set; }
        [DataMember]
        public bool ShowCrewPersonalRank { get; set; }
        [DataMember]
        public bool IsExternalRecruitement { get; set; }
    }
}
