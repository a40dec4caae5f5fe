/*
 * Serializable detail row for one medical history entry of a crew member. It combines vessel, crew
 * identity, rank, nationality, client and company type with the entry's event, place, dates, case
 * and claim data. Paired id and description members, such as NationalityId with
 * NationalityDescription, carry both the key and its display text. Every member is a string or a
 * nullable date except IsForceMedicalDisplay.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MedicalHistoryDetails
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewPCN { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string CompanyType { get; set; }
        [DataMember]
        public string NationalityId { get; set; }
        [DataMember]
        public string NationalityDescription { get; set; }
        [DataMember]
        public string MedicalHistoryId { get; set; }
        [DataMember]
        public string MedicalHistoryEventDescription { get; set; }
        [DataMember]
        public string Country { get; set; }
        [DataMember]
        public string Place { get; set; }
        /// <summary>
        /// Each of the four dates below is nil when unset, and no order between the event date and
        /// its expiry is enforced here.
        /// </summary>
        [DataMember]
        public DateTime? MedicalHistoryDate { get; set; }
        [DataMember]
        public DateTime? MedicalHistoryExpiryDate { get; set; }
        [DataMember]
        public DateTime? EstimatedFitnessOrValidDate { get; set; }
        [DataMember]
        public DateTime? MedicalUpdatedOn { get; set; }
        /// <summary>
        /// The case reference, statuses and claim fields are free strings, with no enum
        /// constraining their values.
        /// </summary>
        [DataMember]
        public string MedicalCaseReference { get; set; }
        [DataMember]
        public string Disability { get; set; }
        [DataMember]
        public string ReferenceCaseStatus { get; set; }
        /// <summary>
        /// The only non-nullable member; an omitted value deserializes as false.
        /// </summary>
        [DataMember]
        public bool IsForceMedicalDisplay { get; set; }
        [DataMember]
        public string MedicalCaseStatus { get; set; }
        [DataMember]
        public string MedicalCaseStatusDescription { get; set; }
        [DataMember]
        public string MedicalEventTypeDesc { get; set; }
        /// <summary>
        /// The colour code is held as a plain string, and its format is not checked here.
        /// </summary>
        [DataMember]
        public string MedicalCaseStatusColorCode { get; set; }
        [DataMember]
        public string IncidentReportId { get; set; }
        [DataMember]
        public string MedicalComment { get; set; }
        [DataMember]
        public string MedicalClassificationDesc { get; set; }
        /// <summary>
        /// ClientId and ClientName are set independently; nothing here keeps them consistent.
        /// </summary>
        [DataMember]
        public string ClientId { get; set; }
        [DataMember]
        public string ClientName { get; set; }
        [DataMember]
        public string MedicalDetailsUpdatedBy { get; set; }
        [DataMember]
        public string MedicalDisabilityDesc { get; set; }
        [DataMember]
        public string MedicalClaimAssessment { get; set; }
        [DataMember]
        public string MedicalClaimStatus { get; set; }
        [DataMember]
        public string MedicalClaimMadeDesc { get; set; }
        [DataMember]
        public string MedicalStatusDesc { get; set; }
    }
}
