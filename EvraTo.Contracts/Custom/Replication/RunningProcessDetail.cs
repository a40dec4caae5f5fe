/*
 * One running-process log entry keyed by a long id, with a nullable log date, a process name and a
 * description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class RunningProcessDetail
    {
        [DataMember]
        public long RunningProcessLogId { get; set; }
        [DataMember]
        public DateTime? LogDate { get; set; }
        [DataMember]
        public string Process { get; set; }
        [DataMember]
        public string Description { get; set; }
    }
}
