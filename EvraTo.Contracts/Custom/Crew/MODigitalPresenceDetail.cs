/*
 * Describes one crew member for a digital presence view as a data contract: name, PCN, rank,
 * current status, vessel, registration and update dates, and a lock flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class MODigitalPresenceDetail
    {
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string PCN { get; set; }
        [DataMember]
        public string CrewFirstName { get; set; }
        [DataMember]
        public string CrewMiddleName { get; set; }
        [DataMember]
        public string CrewLastName { get; set; }
        [DataMember]
        public string RankDescription { get; set; }
        [DataMember]
        public string CurrentStatus { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        /// <summary>
        /// RegisteredOn and UpdatedOn are nullable; IsCrewLock is a plain bool that defaults to
        /// false.
        /// </summary>
        [DataMember]
        public DateTime? RegisteredOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public bool IsCrewLock { get; set; }
    }
}
