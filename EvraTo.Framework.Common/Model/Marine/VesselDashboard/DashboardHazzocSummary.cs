/*
 * Holds dashboard summary counts as a data contract. Every member is a non-nullable int, so an
 * omitted count deserializes as 0 and cannot be told apart from a real zero. TotalIncidents is
 * sent as its own value and is not computed from the other counts here.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDashboard
{
    [DataContract]
    public class DashboardHazzocSummary
    {
        [DataMember]
        public int NearMissCount { get; set; }
        [DataMember]
        public int UnsafeActsCount { get; set; }
        [DataMember]
        public int SafeActsCount { get; set; }
        [DataMember]
        public int LostTimeCount { get; set; }
        [DataMember]
        public int TotalRecordableCount { get; set; }
        [DataMember]
        public int FirstAidCount { get; set; }
        [DataMember]
        public int TotalIncidents { get; set; }
        [DataMember]
        public int OpenReportsGreaterThan15DaysCount { get; set; }
    }
}
