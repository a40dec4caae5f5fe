/*
 * One HSE risk entry for a schedule task. It holds the hazard and required controls as text,
 * impact and likelihood by identifier and name, a rank, a risk number and date, the task name and
 * deletion state.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ScheduleTaskHSERisk
    {
        [DataMember]
        public string ImpactId { get; set; }
        /// <summary>
        /// LikelehoodId is spelled differently from Likelihood below. Each spelling is its own wire
        /// name, so changing either alters what senders must supply.
        /// </summary>
        [DataMember]
        public string LikelehoodId { get; set; }
        [DataMember]
        public string Rank { get; set; }
        [DataMember]
        public string RnkId { get; set; }
        [DataMember]
        public string VesselTaskRiskControlsRequired { get; set; }
        [DataMember]
        public string VesselTaskRiskHazard { get; set; }
        [DataMember]
        public string Impact { get; set; }
        [DataMember]
        public string Likelihood { get; set; }
        [DataMember]
        public DateTime? RiskDate { get; set; }
        [DataMember]
        public int? VesselTaskRiskNumber { get; set; }
        [DataMember]
        public string PstId { get; set; }
        [DataMember]
        public string HsvId { get; set; }
        /// <summary>
        /// IsDeleted is bool? here, unlike the plain bool IsDeleted in every other contract of this
        /// namespace that has one. DeletedDate is nullable too, so a sender can leave both unset.
        /// </summary>
        [DataMember]
        public bool? IsDeleted { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? DeletedDate { get; set; }
        [DataMember]
        public string TaskName { get; set; }
    }
}
