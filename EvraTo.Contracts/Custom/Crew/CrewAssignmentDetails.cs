/*
 * Serializable row for one crew service on a vessel, with an assignment description, ids, rank and
 * status short codes, and service start and end dates.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewAssignmentDetails
    {
        [DataMember]
        public string AssignmentDescription { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CrewServiceId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string VesselName { get; set; }
        [DataMember]
        public string CrewId { get; set; }
        [DataMember]
        public string CrewRankShortCode { get; set; }
        [DataMember]
        public string StatusShortCode { get; set; }
        /// <summary>
        /// Nullable, so a service with no known start or end is sent with null. Nothing checks the
        /// order of the two dates.
        /// </summary>
        [DataMember]
        public DateTime? ServiceStartDate { get; set; }
        [DataMember]
        public DateTime? ServiceEndDate { get; set; }
    }
}
