/*
 * Treatment record for a passenger injury: vessel and report ids, injury and treatment text, where
 * and when the passenger disembarked, test and doctor notes, an incapacity period, two yes/no
 * flags and a list of IncidentVisit entries from the DtoClasses namespace.
 */
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class PassengerTreatmentDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string ImrId { get; set; }
        [DataMember]
        public string IdpId { get; set; }
        [DataMember]
        public string MedicalManagerId { get; set; }
        [DataMember]
        public string InjuryDetail { get; set; }
        [DataMember]
        public string InjuryTreatment { get; set; }
        /// <summary>
        /// The port is carried as id, name and country code; the contract does not keep the three
        /// in step.
        /// </summary>
        [DataMember]
        public string DisembarkedPortId { get; set; }
        [DataMember]
        public string DisembarkedPortName { get; set; }
        [DataMember]
        public string DisembarkedCountryCode { get; set; }
        [DataMember]
        public DateTime? DisembarkedDate { get; set; }
        [DataMember]
        public string TestResult { get; set; }
        [DataMember]
        public string DoctorNameAndAddress { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        /// <summary>
        /// Both ends are nullable, so an incapacity period can be sent with a start and no return
        /// date.
        /// </summary>
        [DataMember]
        public DateTime? IncapacityStartDate { get; set; }
        [DataMember]
        public DateTime? IncapacityReturnDate { get; set; }
        [DataMember]
        public bool SentToShoreDoctor { get; set; }
        [DataMember]
        public bool XRaysRecommended { get; set; }
        /// <summary>
        /// Null when the sender omits it, not an empty list.
        /// </summary>
        [DataMember]
        public List<IncidentVisit> Visits { get; set; }
    }
}
