/*
 * Serializable row that links a vessel and berth with a rank, a crew member's three name parts, an
 * estimated sign-on date, a due-day count, a planning horizon level and an optional slot with its
 * start and end dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CRWMPDUnplannedBerthDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewForeName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewSurName { get; set; }
        /// <summary>
        /// All dates and counts here are nullable, so a row can still be sent when these values are
        /// unknown.
        /// </summary>
        [DataMember]
        public DateTime? EstSignOn { get; set; }
        [DataMember]
        public int? DueDays { get; set; }
        [DataMember]
        public int? PlanningHorizonLevel { get; set; }
        /// <summary>
        /// SlotId, SlotStartDate and SlotEndDate describe one slot. Nothing checks that the start
        /// comes before the end.
        /// </summary>
        [DataMember]
        public string SlotId { get; set; }
        [DataMember]
        public DateTime? SlotStartDate { get; set; }
        [DataMember]
        public DateTime? SlotEndDate { get; set; }
    }
}
