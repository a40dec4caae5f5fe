using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Replication;

namespace EvraTo.Contracts.Custom.Replication
{
    [DataContract]
    public class ReplicationDetailsForDashboardRequest
    {
        [DataMember]
        public string VesselIDs { get; set; }
        [DataMember]
        public DashboardReplDayFilter? DayFilter { get; set; }
        [DataMember]
        public VesselTransportType? TranportType { get; set; }
    }
}
