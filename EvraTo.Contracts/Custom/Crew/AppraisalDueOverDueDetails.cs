/*
 * Serializable row for one crew member's appraisal, with crew name, rank, vessel, type and status
 * sent as strings.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class AppraisalDueOverDueDetails
    {
        [DataMember]
        public DateTime? ReportedDate { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string CrewRank { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string AppraisalStatus { get; set; }
        /// <summary>
        /// Nullable, so three states can be sent: true, false, or null when the sender leaves it
        /// out.
        /// </summary>
        [DataMember]
        public bool? IsCrewLock { get; set; }
        [DataMember]
        public string CrewId { get; set; }
    }
}
