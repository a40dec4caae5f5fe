/*
 * Describes one vessel's tracker row with ids, last-done and next-due dates, three crew counts,
 * office and fleet names, and a status id paired with its text.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.DrillCampaign
{
    [DataContract]
    public class DrillCampaignVesselTrackerResponse
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// VDCId and VDHId use upper-case prefixes, and the serialized names follow this casing
        /// exactly.
        /// </summary>
        [DataMember]
        public string VDCId { get; set; }
        [DataMember]
        public string VDHId { get; set; }
        [DataMember]
        public DateTime? LastDoneDate { get; set; }
        [DataMember]
        public DateTime? NextDueDate { get; set; }
        /// <summary>
        /// The three crew counts are nullable ints, so a missing count is null rather than 0.
        /// </summary>
        [DataMember]
        public int? CrewAttendees { get; set; }
        [DataMember]
        public int? CrewNonAttendees { get; set; }
        [DataMember]
        public int? CrewOtherAttendees { get; set; }
        [DataMember]
        public string TechnicalOfficeName { get; set; }
        [DataMember]
        public string TechnicalFleetName { get; set; }
        [DataMember]
        public string TrackerStatusId { get; set; }
        [DataMember]
        public string TrackerStatus { get; set; }
        /// <summary>
        /// Also nullable and present on each row.
        /// </summary>
        [DataMember]
        public int? TotalRecords { get; set; }
    }
}
