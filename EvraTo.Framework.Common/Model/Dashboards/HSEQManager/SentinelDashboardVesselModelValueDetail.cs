/*
 * Holds one vessel's value for one model dimension, with its color, sort order and whether an
 * override is active. Each row is identified by VesselId and ModelDimensionId.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelDashboardVesselModelValueDetail
    {
        [DataMember]
        public bool HasActiveOverride { get; set; }
        [DataMember]
        public string ModelDimensionId { get; set; }
        [DataMember]
        public string ModelDimensionName { get; set; }
        [DataMember]
        public decimal? ModelValue { get; set; }
        [DataMember]
        public string ModelValueColor { get; set; }
        [DataMember]
        public int? SortOrder { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
