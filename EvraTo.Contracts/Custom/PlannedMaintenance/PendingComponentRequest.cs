/*
 * Serializable filter for component requests: a vessel, pending and history switches, an optional
 * id, and a nullable closed-date range.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class PendingComponentRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public bool IsPendingRequest { get; set; }
        [DataMember]
        public bool IsHistoryRequest { get; set; }
        [DataMember]
        public string VprId { get; set; }
        [DataMember]
        public DateTime? CloseFromDate { get; set; }
        [DataMember]
        public DateTime? CloseToDate { get; set; }
    }
}
