using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Replication
{
    /// <summary>
    /// The number of vessels replicated by one transport within one period, as the dashboards show it.
    /// </summary>
    [DataContract]
    public class ReplicationDetailsForDashboardSummaryResponse
    {
        [DataMember]
        public VesselTransportType TranportType { get; set; }
        [DataMember]
        public DashboardReplDayFilter DayFilter { get; set; }
        [DataMember]
        public int TotalCount { get; set; }
    }
}
