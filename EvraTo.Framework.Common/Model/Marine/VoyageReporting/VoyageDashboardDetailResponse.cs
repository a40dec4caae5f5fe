/*
 * Dashboard row for one vessel with from and to activity status names and a nullable count of
 * future proposed port calls, where null differs from zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VoyageReporting
{
    [DataContract]
    public class VoyageDashboardDetailResponse
    {
        [DataMember]
        public string vesId { get; set; }
        [DataMember]
        public string fromActivityStatusName { get; set; }
        [DataMember]
        public string toActivityStatusName { get; set; }
        [DataMember]
        public int? futureProposedPortCallCount { get; set; }
    }
}
