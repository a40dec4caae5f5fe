/*
 * Records one planning history entry: the crew member's name parts and rank code, vessel name,
 * berth, status and sub-status, notes, the planned date, and who updated the entry and when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Enums
{
    [DataContract]
    public class PlanningHistoryDetail
    {
        [DataMember]
        public string BerthId { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewRankShortCode { get; set; }
        [DataMember]
        public string Notes { get; set; }
        /// <summary>
        /// PlannedDate is nullable, but UpdatedOn below is not, so an unset update time is sent as
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? PlannedDate { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string SubStatus { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string VesselName { get; set; }
    }
}
