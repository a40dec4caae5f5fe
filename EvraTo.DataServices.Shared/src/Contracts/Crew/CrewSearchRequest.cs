/*
 * Carries the criteria of a crew search as one object: single-value string filters, list filters,
 * date bounds, experience thresholds and boolean switches. It has no logic and no initializers, so
 * every list starts null, every bool false and every nullable value null until a caller sets it.
 * Code that reads the request sees these defaults for any filter left unset.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
   public class CrewSearchRequest
    {
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string MarineOperationsCrewingOfficeId { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        /// <summary>
        /// StatusIds and the other list filters have no initializer, so an unset list arrives as
        /// null, while an empty list is a separate value a caller can send.
        /// </summary>
        [DataMember]
        public List<string> StatusIds { get; set; }
        [DataMember]
        public List<string> MobilisationCellIdList { get; set; }
        /// <summary>
        /// Plain bools such as IsInActive can't express "unset": false is both the default and an
        /// explicit choice.
        /// </summary>
        [DataMember]
        public bool IsInActive { get; set; }
        [DataMember]
        public bool IsPreviouslyOnBoard { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsMatchRank { get; set; }
        [DataMember]
        public bool IsCrewInWorkingList { get; set; }
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public bool IsCrewLookup { get; set; }
        [DataMember]
        public CrewServiceStatus? ServiceStatus { get; set; }
        [DataMember]
        public bool IsCrewAdvancedLookup { get; set; }
        [DataMember]
        public List<string> RankIdList { get; set; }
        /// <summary>
        /// StartDate and EndDate are nullable, so either bound may be left open, and nothing here
        /// checks that StartDate falls before EndDate. IsDateFilterRequired is a separate flag
        /// beside them.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// IsFetchOnboard, IsFetchPlanning and IsFetchHistorical are independent flags, so any
        /// combination, including all false or all true, can be sent.
        /// </summary>
        [DataMember]
        public bool IsFetchOnboard { get; set; }
        [DataMember]
        public bool IsFetchPlanning { get; set; }
        [DataMember]
        public bool IsFetchHistorical { get; set; }
        [DataMember]
        public bool IsDateFilterRequired { get; set; }
        [DataMember]
        public List<string> ClientPoolIds { get; set; }
        [DataMember]
        public string TechnicalOfficeId { get; set; }
        [DataMember]
        public string ThirdPartyAgentId { get; set; }
        /// <summary>
        /// The property shares its name with its enum type, which C# allows; within this class the
        /// name refers to the property.
        /// </summary>
        [DataMember]
        public CrewSearchServiceStatus? CrewSearchServiceStatus { get; set; }
        [DataMember]
        public DateTime? AvailableFrom { get; set; }
        [DataMember]
        public DateTime? PreferredOnboard { get; set; }
        [DataMember]
        public string ContactDetail { get; set; }
        /// <summary>
        /// Each experience requirement is a nullable int, so null means unset, while 0 is a real
        /// value a caller can send.
        /// </summary>
        [DataMember]
        public int? RankExperienceRequired { get; set; }
        [DataMember]
        public int? VesselExperienceRequired { get; set; }
        [DataMember]
        public int? CompanyExperienceRequired { get; set; }
        /// <summary>
        /// CostRequired is a nullable double, unlike the integer experience thresholds, so it can
        /// carry fractional values.
        /// </summary>
        [DataMember]
        public double? CostRequired { get; set; }
        [DataMember]
        public List<string> NationalitiesRequired { get; set; }
        [DataMember]
        public bool GetSuggestedReliever { get; set; }
        [DataMember]
        public string PlanningRestrictedStatusId { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public int? VesselTypeGroupExperienceRequired { get; set; }
        [DataMember]
        public string VesselGroupId { get; set; }
        [DataMember]
        public string MainEngineSearchText { get; set; }
        /// <summary>
        /// ReadyForPromotion has three states, null, true and false, unlike the plain bools;
        /// IsOutOfPool and FetchOnlyCovidVaccinatedCrew work the same way.
        /// </summary>
        [DataMember]
        public bool? ReadyForPromotion { get; set; }
        [DataMember]
        public List<string> OwnerFleetsRequired { get; set; }
        [DataMember]
        public bool? IsOutOfPool { get; set; }
        [DataMember]
        public bool IsExcludeOnboard { get; set; }
        [DataMember]
        public DateTime? OnboardCrewContractEndDate { get; set; }
        [DataMember]
        public List<string> DocumentIdList { get; set; }
        [DataMember]
        public List<string> AttributeTypeIdList { get; set; }
        [DataMember]
        public List<string> PlanningCellIds { get; set; }
        [DataMember]
        public DateTime? DocumentExpiryLimitDate { get; set; }
        [DataMember]
        public List<string> CrewRecruitmentCellIds { get; set; }
        [DataMember]
        public List<string> VesselTypeIdList { get; set; }
        [DataMember]
        public int? VesselTypeExperienceRequired { get; set; }
        /// <summary>
        /// This nullable range sits beside VesselTypeExperienceRequired, and either can be set
        /// without the other; the engine and VesGenType ranges below follow the same pattern.
        /// </summary>
        [DataMember]
        public CrewExperienceRange? VesselTypeExperienceRange { get; set; }
        [DataMember]
        public string RequirementId { get; set; }
        [DataMember]
        public bool IsEndorsed { get; set; }
        [DataMember]
        public DateTime? DOB { get; set; }
        [DataMember]
        public bool? FetchOnlyCovidVaccinatedCrew { get; set; }
        [DataMember]
        public bool IsClientFilterRequired { get; set; }
        [DataMember]
        public int? VMSExperienceRequired { get; set; }
        [DataMember]
        public CrewExperienceRange? VesGenTypeExperienceRange { get; set; }
        [DataMember]
        public List<string> EngineCategoryIds { get; set; }
        [DataMember]
        public int? EngineExpRequired { get; set; }
        [DataMember]
        public CrewExperienceRange? EngineExperienceRange { get; set; }
        [DataMember]
        public List<string> PlanningStatuses { get; set; }
        [DataMember]
        public List<string> EngineMakerIds { get; set; }
        [DataMember]
        public List<string> EngineModelIds { get; set; }
        /// <summary>
        /// Like CrewSearchServiceStatus, this property shares its name with its enum type, and null
        /// leaves the working list type unset.
        /// </summary>
        [DataMember]
        public CrewWorkingListType? CrewWorkingListType { get; set; }
        [DataMember]
        public List<string> FleetIds { get; set; }
        [DataMember]
        public List<string> TechnicalFleetIds { get; set; }
        [DataMember]
        public List<string> CMPCellIds { get; set; }
        [DataMember]
        public List<string> CrewIds { get; set; }
        [DataMember]
        public string SFCId { get; set; }
        [DataMember]
        public string Residence { get; set; }
    }
}
