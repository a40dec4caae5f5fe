/*
 * Records the treatment given after an injury: the injury and treatment text, off-signing or
 * treatment ashore with port and country, drug and alcohol testing, return to work, days off and
 * first aid. Off-signing and shore treatment each pair a plain bool with a nullable date, port id,
 * port name and country code. These are set independently, so a date can be present while its flag
 * is false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class CrewTreatmentDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string MedicalManagerId { get; set; }
        [DataMember]
        public string IdaId { get; set; }
        [DataMember]
        public string InjuryDetail { get; set; }
        [DataMember]
        public string InjuryTreatment { get; set; }
        [DataMember]
        public bool IsCrewOffSigned { get; set; }
        [DataMember]
        public DateTime? OffSignedDate { get; set; }
        [DataMember]
        public string OffSignedPortId { get; set; }
        [DataMember]
        public string OffSignedPortName { get; set; }
        [DataMember]
        public string OffSignedCountryCode { get; set; }
        [DataMember]
        public bool IsCrewTreatedAshore { get; set; }
        [DataMember]
        public DateTime? TreatmentDate { get; set; }
        [DataMember]
        public string TreatmentPortId { get; set; }
        [DataMember]
        public string TreatmentPortName { get; set; }
        [DataMember]
        public string TreatmentCountryCode { get; set; }
        /// <summary>
        /// This flag and TestResult are both nullable and separate from each other, so null stays
        /// distinct from false in each.
        /// </summary>
        [DataMember]
        public bool? DrugAlcoholTested { get; set; }
        [DataMember]
        public bool? TestResult { get; set; }
        [DataMember]
        public bool? HasCrewResumedWork { get; set; }
        [DataMember]
        public DateTime? ResumedDate { get; set; }
        [DataMember]
        public bool? HoursComplaint { get; set; }
        /// <summary>
        /// This is a decimal?, so part days such as 1.5 can be held and an unknown count stays
        /// null.
        /// </summary>
        [DataMember]
        public decimal? NumberOfDaysOff { get; set; }
        [DataMember]
        public bool FirstAidGivenOnBoard { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string DependentDetail { get; set; }
    }
}
