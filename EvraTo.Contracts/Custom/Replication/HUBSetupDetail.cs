/*
 * Holds hub settings: a mail address and password, job frequencies as nullable TimeSpan values,
 * and a manual replication delay in hours as an int.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class HUBSetupDetail
    {
        [DataMember]
        public string MailPassword { get; set; }
        /// <summary>
        /// A null frequency is distinct from TimeSpan.Zero.
        /// </summary>
        [DataMember]
        public TimeSpan? TransporterFrequency { get; set; }
        [DataMember]
        public TimeSpan? ReadStatusFrequency { get; set; }
        [DataMember]
        public TimeSpan? WriteStatusFrequency { get; set; }
        [DataMember]
        public TimeSpan? ArchiveFrequency { get; set; }
        [DataMember]
        public TimeSpan? ChangeLogFrequency { get; set; }
        [DataMember]
        public int ManualReplicationDelayHrs { get; set; }
        [DataMember]
        public string MailAddress { get; set; }
    }
}
