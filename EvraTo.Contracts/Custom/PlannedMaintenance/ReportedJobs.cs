/*
 * Count of reported jobs for one vessel on an optional date; Count reads 0 and Date null when not
 * sent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class ReportedJobs
    {
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public DateTime? Date { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
