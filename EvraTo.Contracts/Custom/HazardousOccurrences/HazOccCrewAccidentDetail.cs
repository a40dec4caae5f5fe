/*
 * Describes the crew member in an accident record. It holds vessel, report, crew and set ids,
 * personal details, rank, injury type, affected body area, board code and key dates. It shares its
 * other members by name with CrewIllnessDetail, adding BodyAreaAffected and lacking CrewTempId.
 * DataContractSerializer orders members alphabetically when no Order is given, so the declaration
 * order here does not change the serialized order.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccCrewAccidentDetail
    {
        [DataMember]
        public string Address { get; set; }
        [DataMember]
        public string BookNumber { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        /// <summary>
        /// This is a plain bool, so it reads false whenever it is omitted.
        /// </summary>
        [DataMember]
        public bool CrewNotFound { get; set; }
        /// <summary>
        /// This date and the other dates below are nullable, so an unknown value stays null.
        /// </summary>
        [DataMember]
        public DateTime? DateOfBirth { get; set; }
        [DataMember]
        public string Gender { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string PassportNumber { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string BodyAreaAffected { get; set; }
        [DataMember]
        public string ClassificationId { get; set; }
        [DataMember]
        public string CompressionBoardCode { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public DateTime? EngagementDate { get; set; }
        [DataMember]
        public string IdaId { get; set; }
        [DataMember]
        public string IdpId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string InjuryTypeId { get; set; }
        [DataMember]
        public string MaritalStatus { get; set; }
        [DataMember]
        public string MedicalManagerId { get; set; }
        /// <summary>
        /// Property names serve as serialized names, so correcting the spelling of OccurenceDate
        /// would change the contract.
        /// </summary>
        [DataMember]
        public DateTime? OccurenceDate { get; set; }
        [DataMember]
        public string ParentReportId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
