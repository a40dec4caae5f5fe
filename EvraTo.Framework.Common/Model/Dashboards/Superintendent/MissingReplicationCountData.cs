/*
 * Data contract for one missing replication record: the last replicated date, the days of
 * replication overdue and the transport description.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.Superintendent
{
    [DataContract]
    public class MissingReplicationCountData
    {
        [DataMember]
        public DateTime LastReplicatedDate { get; set; }
        [DataMember]
        public int OverdueReplicationDays { get; set; }
        [DataMember]
        public string TransportDesc { get; set; }
    }
}
