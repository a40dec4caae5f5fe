/*
 * A search request for incidents on one vessel. It filters by report id, search text, severity,
 * status, type and a StartDate to EndDate range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class HazoccLinkRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string IncidentReportId { get; set; }
        /// <summary>
        /// Both dates are nullable, so the range can be open on either side.
        /// </summary>
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string IncidentSearchText { get; set; }
        [DataMember]
        public string IncidentSeverity { get; set; }
        [DataMember]
        public string IncidentStatus { get; set; }
        [DataMember]
        public string IncidentType { get; set; }
        [DataMember]
        public DateTime? StartDate { get; set; }
    }
}
