/*
 * One crew member row in a vessel's lineup, with rank, status, name parts, a date range and two
 * flags.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PortPlanning
{
    [DataContract]
    public class PortCrewLineupDetail
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string SetId { get; set; }
        [DataMember]
        public string RankId { get; set; }
        [DataMember]
        public string RankShortCode { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// StartDate and EndDate are both nullable and unchecked, so either may be null and nothing
        /// orders them.
        /// </summary>
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string FirstName { get; set; }
        [DataMember]
        public string MiddleName { get; set; }
        [DataMember]
        public string LastName { get; set; }
        /// <summary>
        /// IsTemporaryCrew and IsSignOnCrew are independent bools, and both are false by default.
        /// </summary>
        [DataMember]
        public bool IsTemporaryCrew { get; set; }
        [DataMember]
        public bool IsSignOnCrew { get; set; }
    }
}
