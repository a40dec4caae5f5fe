/*
 * Describes one score range, from FromRange to ToRange, with its titles, color code, opacity and
 * vessel count.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelDashboardRangeVesselCountDetail
    {
        /// <summary>
        /// FromRange and ToRange are required decimals that default to 0, while Opacity and
        /// RangeVesselCount may be null.
        /// </summary>
        [DataMember]
        public decimal FromRange { get; set; }
        [DataMember]
        public decimal? Opacity { get; set; }
        [DataMember]
        public string RangeColorCode { get; set; }
        [DataMember]
        public string RangeSelectionSectionTitle { get; set; }
        [DataMember]
        public string RangeTitle { get; set; }
        [DataMember]
        public int? RangeVesselCount { get; set; }
        [DataMember]
        public decimal ToRange { get; set; }
    }
}
