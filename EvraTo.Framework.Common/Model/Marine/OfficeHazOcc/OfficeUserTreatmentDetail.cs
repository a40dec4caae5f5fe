/*
 * Treatment record for an injured person. It holds the injury and treatment text, the drug and
 * alcohol test flags, return-to-work state and date, days off, first aid, comments and dependent
 * details.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.OfficeHazOcc
{
    [DataContract]
    public class OfficeUserTreatmentDetail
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
        public bool? DrugAlcoholTested { get; set; }
        /// <summary>
        /// Both test flags are nullable and so have three states each; nothing here ties TestResult
        /// to DrugAlcoholTested being true.
        /// </summary>
        [DataMember]
        public bool? TestResult { get; set; }
        [DataMember]
        public bool? HasUserResumedWork { get; set; }
        [DataMember]
        public DateTime? ResumedDate { get; set; }
        /// <summary>
        /// A nullable decimal, so part days such as 1.5 can be stored.
        /// </summary>
        [DataMember]
        public decimal? NumberOfDaysOff { get; set; }
        [DataMember]
        public bool FirstAidGiven { get; set; }
        [DataMember]
        public string Comments { get; set; }
        [DataMember]
        public string DependentDetail { get; set; }
    }
}
