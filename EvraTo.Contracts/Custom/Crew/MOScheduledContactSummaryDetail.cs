/*
 * Serializable detail row for one scheduled contact. It carries the crew member's names, rank,
 * status and cells, the supply office, the reason, assignee and notes, and three optional dates,
 * plus a crew-lock flag. Names come as separate last, middle and first parts, so the consumer
 * joins them for display.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MOScheduledContactSummaryDetail
    {
        [DataMember]
        public string ScheduleContactId { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string CellManagerName { get; set; }
        [DataMember]
        public string CrewStatus { get; set; }
        [DataMember]
        public string PlanningCellName { get; set; }
        [DataMember]
        public string MobilisationCellName { get; set; }
        /// <summary>
        /// The three dates are nullable, so an unset date is sent as nil rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? ScheduledDate { get; set; }
        [DataMember]
        public DateTime? LastContactedDate { get; set; }
        [DataMember]
        public string SupplyOfficeId { get; set; }
        [DataMember]
        public string SupplyOfficeName { get; set; }
        [DataMember]
        public string ContactReason { get; set; }
        [DataMember]
        public string AssigneeName { get; set; }
        [DataMember]
        public DateTime? ScheduleCreatedDate { get; set; }
        [DataMember]
        public string ContactNotes { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        /// <summary>
        /// Non-nullable, so an omitted flag reads as false.
        /// </summary>
        [DataMember]
        public bool IsCrewLock { get; set; }
    }
}
