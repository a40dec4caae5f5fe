/*
 * Summarizes one crew requirement: vessel, rank, planning cell, date received, recruiter, needed
 * date, nationality, planning horizon, berths, status and two required flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Common.Enumerations
{
    [DataContract]
    public class CrewRequirementSummary
    {
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewRequirementId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string PlanningCell { get; set; }
        [DataMember]
        public DateTime? DateReceived { get; set; }
        [DataMember]
        public string AssignedRecruiter { get; set; }
        /// <summary>
        /// A string, unlike DateReceived, so any date here arrives already formatted.
        /// </summary>
        [DataMember]
        public string ExactDateNeeded { get; set; }
        [DataMember]
        public string Nationality { get; set; }
        [DataMember]
        public string PlanningHorizonLevel { get; set; }
        [DataMember]
        public int? NumberOfberth { get; set; }
        /// <summary>
        /// A bare int with no enum attached, and 0 when omitted.
        /// </summary>
        [DataMember]
        public int Status { get; set; }
        [DataMember]
        public bool CriticalRequired { get; set; }
        [DataMember]
        public bool USVisaRequired { get; set; }
        /// <summary>
        /// Held as one string beside the singular Nationality. No parsing happens here.
        /// </summary>
        [DataMember]
        public string Nationalities { get; set; }
    }
}
