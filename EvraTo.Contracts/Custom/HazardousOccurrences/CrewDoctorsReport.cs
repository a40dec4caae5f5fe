/*
 * Bundles a doctor's report for one accident record: a list of visits, the doctor's name and
 * address, restriction and disability days, symptoms, hospital detail and whether hospitalisation
 * was required.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class CrewDoctorsReport
    {
        [DataMember]
        public System.Collections.Generic.List<EvraTo.DataServices.Shared.Contracts.Common.DoctorVisitReport> Visits { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string MedicalManagerId { get; set; }
        [DataMember]
        public string DoctorName { get; set; }
        /// <summary>
        /// These day counts are nullable, so unknown values stay null, and no range is enforced on
        /// them here.
        /// </summary>
        [DataMember]
        public int? RestrictionDays { get; set; }
        [DataMember]
        public int? DisabilityDays { get; set; }
        [DataMember]
        public string SymptomDescription { get; set; }
        [DataMember]
        public string DoctorAddress { get; set; }
        [DataMember]
        public string HospitalDetail { get; set; }
        [DataMember]
        public bool HospitalisationRequired { get; set; }
    }
}
