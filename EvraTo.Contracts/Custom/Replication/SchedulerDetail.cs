/*
 * One scheduler's identity, how often it runs as a nullable TimeSpan, and nullable times of its
 * last completed and next execution, where null means none is known.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class SchedulerDetail
    {
        [DataMember]
        public int SchedulerId { get; set; }
        [DataMember]
        public string SchedulerShortName { get; set; }
        [DataMember]
        public string SchedulerName { get; set; }
        [DataMember]
        public TimeSpan? SchedulerFrequency { get; set; }
        [DataMember]
        public DateTime? LastExecutionCompleted { get; set; }
        [DataMember]
        public DateTime? NextExecution { get; set; }
    }
}
