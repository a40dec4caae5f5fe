/*
 * Dashboard query: a list of vessel ids, which may be null when not sent, plus optional day and
 * transport filters that stay unset when null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationDetailsForDashboardRequest
    {
        [DataMember]
        public List<string> VesselIDs { get; set; }
        [DataMember]
        public DashboardReplDayFilter? DayFilter { get; set; }
        /// <summary>
        /// Uses the VesselTransportType enum declared in this namespace.
        /// </summary>
        [DataMember]
        public VesselTransportType? TranportType { get; set; }
    }
}
