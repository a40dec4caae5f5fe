/*
 * Serializable row for one crew search hit: identity and rank, offices and cells, current, last
 * and planned vessels, planning, recruitment and NTBR status, experience and vessel DWT figures,
 * training, vaccination and relation flags. All members are plain auto-properties; values are as
 * the source filled them, and nothing here derives Age from CrewDateOfBirth or checks any count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    /// <summary>
    /// No DataMember sets Order, so DataContractSerializer handles members alphabetically, from Age
    /// to VesselType, not in declaration order.
    /// </summary>
    [DataContract]
    public class CrewSearchResult
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        [DataMember]
        public string PersonalCompanyNumber { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string ThirdPartyAgentId { get; set; }
        [DataMember]
        public string NotToBeReEmployedId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string CrewingOfficeLocationCode { get; set; }
        [DataMember]
        public string TechnicalOfficeLocationCode { get; set; }
        [DataMember]
        public string CrewCell { get; set; }
        [DataMember]
        public string MobilisationCellId { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public string CurrentVesselName { get; set; }
        /// <summary>
        /// Vessel dates are nullable, so unset start and end dates arrive as null.
        /// </summary>
        [DataMember]
        public DateTime? VesselStartDate { get; set; }
        [DataMember]
        public DateTime? VesselEndDate { get; set; }
        /// <summary>
        /// Nullable date of birth beside a separate nullable Age; nothing here computes one from
        /// the other, so they can disagree.
        /// </summary>
        [DataMember]
        public DateTime? CrewDateOfBirth { get; set; }
        [DataMember]
        public string LastVesselName { get; set; }
        [DataMember]
        public DateTime? LastContactedDate { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string VesselManagementOfficeType { get; set; }
        [DataMember]
        public string PlanningStatus { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string EmploymentType { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public string ContractId { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string AvailabilityId { get; set; }
        [DataMember]
        public DateTime? AvailabilityFromDate { get; set; }
        [DataMember]
        public string CrewPlanningCell { get; set; }
        [DataMember]
        public string PlanningCellId { get; set; }
        /// <summary>
        /// Nullable ints for statuses and ids, so any integer passes unchecked and null means not
        /// supplied.
        /// </summary>
        [DataMember]
        public int? PlanningRestrictedStatusId { get; set; }
        [DataMember]
        public bool? ReadyForPromotion { get; set; }
        [DataMember]
        public DateTime? PreferredOnboardDate { get; set; }
        [DataMember]
        public string RequirementStatus { get; set; }
        [DataMember]
        public string RecruitmentId { get; set; }
        [DataMember]
        public int? Age { get; set; }
        [DataMember]
        public string RecruitmentStatusId { get; set; }
        [DataMember]
        public int? RecruitmentRejectedReasonId { get; set; }
        [DataMember]
        public string RecruitmentReason { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string PlannedVesselName { get; set; }
        [DataMember]
        public DateTime? PlannedStartDate { get; set; }
        [DataMember]
        public DateTime? CrewVaccinationDate { get; set; }
        [DataMember]
        public string FleetDescription { get; set; }
        [DataMember]
        public string MobilisationCellDescription { get; set; }
        [DataMember]
        public string CMPCellDescription { get; set; }
        [DataMember]
        public string CrewRecruitmentCellDesc { get; set; }
        [DataMember]
        public string CrewRecruitmentCellId { get; set; }
        [DataMember]
        public string CrewRecruiterName { get; set; }
        [DataMember]
        public bool? IsPlanningApplicable { get; set; }
        [DataMember]
        public int? RecruitmentTrackingStatusId { get; set; }
        [DataMember]
        public string RecruitmentTrackingStatusDescription { get; set; }
        [DataMember]
        public string SFCDescription { get; set; }
        [DataMember]
        public string NTBRShortCode { get; set; }
        [DataMember]
        public string NTBRStatusDesc { get; set; }
        [DataMember]
        public string NTBRColorCode { get; set; }
        /// <summary>
        /// Plain bool here, while CrewPreview.OwnerSeafarer is bool?, so a value that is null there
        /// reads as false here.
        /// </summary>
        [DataMember]
        public bool IsOwnerSeafarer { get; set; }
        /// <summary>
        /// A bool here, whereas CrewPreview declares DirectEmployment as a string; the shared name
        /// does not mean a shared type.
        /// </summary>
        [DataMember]
        public bool DirectEmployment { get; set; }
        /// <summary>
        /// The experience ints from RankExperience to EvraToExperience, and VesselGroupExperience
        /// further down, read 0 when absent, so 0 cannot be told from not supplied; CrewListDetail
        /// declares RankExperience as int? instead.
        /// </summary>
        [DataMember]
        public int RankExperience { get; set; }
        [DataMember]
        public int TankerExperience { get; set; }
        [DataMember]
        public int ChemicalExperience { get; set; }
        [DataMember]
        public int GasExperience { get; set; }
        [DataMember]
        public int DryCargoExperience { get; set; }
        [DataMember]
        public int PassengerVesselExperience { get; set; }
        [DataMember]
        public int OffshoreExperience { get; set; }
        [DataMember]
        public int EvraToExperience { get; set; }
        /// <summary>
        /// DWT figures are ints, so fractional values cannot be carried and an absent value reads
        /// as 0.
        /// </summary>
        [DataMember]
        public int DWTCurrentVessel { get; set; }
        [DataMember]
        public int DWTPreviousVessel { get; set; }
        /// <summary>
        /// Plain int count; 0 stands for both none and absent.
        /// </summary>
        [DataMember]
        public int NumberOfRecordsPlanned { get; set; }
        /// <summary>
        /// Non-nullable, so a missing status reads as 0 and matches a real status 0.
        /// </summary>
        [DataMember]
        public int ServiceActiveStatusId { get; set; }
        [DataMember]
        public int VesselGroupExperience { get; set; }
        /// <summary>
        /// Independent counts: nothing keeps MandatoryTrainingCount within AllTrainingCount.
        /// </summary>
        [DataMember]
        public int AllTrainingCount { get; set; }
        [DataMember]
        public int MandatoryTrainingCount { get; set; }
        [DataMember]
        public bool IsCrewMedicalHistory { get; set; }
        /// <summary>
        /// Plain bools from here read false when absent, so a missing flag looks like a real false.
        /// </summary>
        [DataMember]
        public bool IsEstimated { get; set; }
        /// <summary>
        /// Plain int, so 0 covers both no documents and an omitted count, while CrewVaccinationDate
        /// above can be null.
        /// </summary>
        [DataMember]
        public int CovidVaccineDocCount { get; set; }
        [DataMember]
        public bool IsB2BRelationPresent { get; set; }
    }
}
