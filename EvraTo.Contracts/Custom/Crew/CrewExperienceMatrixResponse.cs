/*
 * Data contract for one row of a crew experience matrix. It joins a crew member's identity, one
 * service record on a vessel, rank and vessel-type details, and a status with its short code,
 * description and colour. It ends with a set of experience totals. Every property is a
 * [DataMember], so all of them travel with the contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewExperienceMatrixResponse
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewName { get; set; }
        [DataMember]
        public DateTime? CrewDateOfBirth { get; set; }
        [DataMember]
        public string ServiceId { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselTypeId { get; set; }
        [DataMember]
        public string CurrentRankId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string CrewAssignedStatusId { get; set; }
        [DataMember]
        public int? ServiceActiveStatusId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string OfficerType { get; set; }
        [DataMember]
        public string PreviousRankId { get; set; }
        [DataMember]
        public int? Trips { get; set; }
        [DataMember]
        public bool? IsPlanningApplicable { get; set; }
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
        public string MobilisationCellId { get; set; }
        [DataMember]
        public bool IsSeniorOfficer { get; set; }
        [DataMember]
        public bool IsCrewFromSearch { get; set; }
        [DataMember]
        public decimal InRankExperience { get; set; }
        [DataMember]
        public decimal OilExperience { get; set; }
        [DataMember]
        public decimal GasExperience { get; set; }
        [DataMember]
        public decimal ChemicalExperience { get; set; }
        [DataMember]
        public decimal VMSExperience { get; set; }
        [DataMember]
        public decimal VesselTypeExperience { get; set; }
        [DataMember]
        public decimal PreviousRankExperience { get; set; }
        [DataMember]
        public decimal DryCargoExperience { get; set; }
        [DataMember]
        public decimal AllTankerExperience { get; set; }
    }
}
