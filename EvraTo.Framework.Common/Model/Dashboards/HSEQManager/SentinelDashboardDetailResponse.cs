using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelDashboardDetailResponse
    {
        [DataMember]
        public List<object> ModelValueDetail { get; set; }
        [DataMember]
        public List<object> VesselCurrentVoyageDetail { get; set; }
        [DataMember]
        public List<object> VesselDetail { get; set; }
    }
}
