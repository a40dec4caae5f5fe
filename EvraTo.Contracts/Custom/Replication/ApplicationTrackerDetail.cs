/*
 * Describes one application tracker entry: its id, type, description, date, run number, date range
 * and a service-execution flag. ApplicationTrackerRequest declares the same members, so data moved
 * between the two maps name for name.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ApplicationTrackerDetail
    {
        [DataMember]
        public long ApplicationTrackerId { get; set; }
        [DataMember]
        public string ApplicationType { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int? RunId { get; set; }
        [DataMember]
        public string ApplicationTypeId { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public bool? IsOnlyServiceExecution { get; set; }
    }
}
