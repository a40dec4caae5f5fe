/*
 * Three nullable TimeSpan intervals, for transfer, status and change-log work; null leaves an
 * interval unset.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class SchedulerFrequencyDetail
    {
        [DataMember]
        public TimeSpan? TransferFrequency { get; set; }
        [DataMember]
        public TimeSpan? StatusFrequency { get; set; }
        [DataMember]
        public TimeSpan? ChangeLogFrequency { get; set; }
    }
}
