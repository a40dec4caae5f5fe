/*
 * A dashboard row for a vessel: when it last replicated, by which transport described as text, and
 * how many days overdue, held as a nullable short so null means no count.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationDetailsForDashboardResponse
    {
        [DataMember]
        public DateTime? LastReplicatedDate { get; set; }
        [DataMember]
        public short? OverdueReplicationDays { get; set; }
        [DataMember]
        public string TransportDesc { get; set; }
        [DataMember]
        public string Ves_Id { get; set; }
        [DataMember]
        public string Ves_Name { get; set; }
    }
}
