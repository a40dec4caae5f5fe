/*
 * Describes one critical or rejected planning item as a data contract: the crew member, vessel and
 * rank, planning cell and manager, recruiter, reject reason, dates, status and flags.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CriticalRejectedPlanningDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string VesName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        /// <summary>
        /// PlanningTypeValue is a nullable int, while CriticalPlanningTypeValue below uses the
        /// shared CriticalPlanningType enumeration; the two are set independently.
        /// </summary>
        [DataMember]
        public int? PlanningTypeValue { get; set; }
        [DataMember]
        public string RejectReason { get; set; }
        [DataMember]
        public string PlanningCell { get; set; }
        [DataMember]
        public string CellManager { get; set; }
        [DataMember]
        public string AssignedRecruiter { get; set; }
        [DataMember]
        public DateTime? DateReceived { get; set; }
        /// <summary>
        /// ExactDateNeeded is a string, not a DateTime like DateReceived, so no date format is
        /// enforced here.
        /// </summary>
        [DataMember]
        public string ExactDateNeeded { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public bool? USVisaRequired { get; set; }
        [DataMember]
        public bool? IsCritical { get; set; }
        [DataMember]
        public int? NumberOfberth { get; set; }
        /// <summary>
        /// Non-nullable, so it reads 0 when unset.
        /// </summary>
        [DataMember]
        public int NoOfDueDays { get; set; }
        [DataMember]
        public CriticalPlanningType CriticalPlanningTypeValue { get; set; }
    }
}
