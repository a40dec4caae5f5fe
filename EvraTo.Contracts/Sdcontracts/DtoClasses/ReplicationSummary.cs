/*
 * Replication state for one vessel: the last replicated date, a transport description and the
 * overdue days.
 */
using System;
using System.Runtime.Serialization;

namespace Sdcontracts.DtoClasses
{
    [DataContract]
    public class ReplicationSummary
    {
        [DataMember]
        public DateTime? LastReplicatedDate { get; set; }
        /// <summary>
        /// A short, so it holds at most 32767 days. It defaults to 0 when omitted.
        /// </summary>
        [DataMember]
        public short OverdueReplicationDays { get; set; }
        [DataMember]
        public string TransportDesc { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VesName { get; set; }
    }
}
