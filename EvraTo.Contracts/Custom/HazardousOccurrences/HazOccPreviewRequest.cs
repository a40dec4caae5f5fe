/*
 * Filter set for a preview query over hazardous-occurrence records. It holds lists of types,
 * classifications, statuses, ids and severities, plus a vessel, a date range, two flags, a
 * reference number and type details.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.HazardousOccurrences
{
    [DataContract]
    public class HazOccPreviewRequest
    {
        [DataMember]
        public List<string> IncidentType { get; set; }
        [DataMember]
        public List<string> ClassificationIds { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        /// <summary>
        /// Non-nullable, so an unset EndDate or StartDate deserializes as DateTime.MinValue rather
        /// than null.
        /// </summary>
        [DataMember]
        public DateTime EndDate { get; set; }
        [DataMember]
        public List<string> IncidentStatus { get; set; }
        [DataMember]
        public DateTime StartDate { get; set; }
        [DataMember]
        public List<string> IncidentIds { get; set; }
        [DataMember]
        public List<string> IncidentSeverity { get; set; }
        /// <summary>
        /// A plain bool has no unset state, so leaving out IncidentDeleted or IsWorkRelated sends
        /// false.
        /// </summary>
        [DataMember]
        public bool IncidentDeleted { get; set; }
        [DataMember]
        public string HazOccReferenceNumber { get; set; }
        [DataMember]
        public bool IsWorkRelated { get; set; }
        /// <summary>
        /// Reuses the response type HazOccTypeDetailResponse as request input.
        /// </summary>
        [DataMember]
        public List<HazOccTypeDetailResponse> TypeDetails { get; set; }
    }
}
