/*
 * Bundles three lists for the dashboard detail view: per-dimension model values, current voyage
 * rows and vessel rows. Each of the three item types has its own VesselId member.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelDashboardDetailResponse
    {
        [DataMember]
        public List<SentinelDashboardVesselModelValueDetail> ModelValueDetail { get; set; }
        [DataMember]
        public List<SentinelDashboardVesselCurrentVoyageDetail> VesselCurrentVoyageDetail { get; set; }
        [DataMember]
        public List<SentinelDashboardVesselDetail> VesselDetail { get; set; }
    }
}
