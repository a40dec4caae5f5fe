/*
 * Counts the vessels of one office that share one color. VesselCount is nullable, so an unknown
 * count stays null rather than zero.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelDashboardOfficeViewColorVesselCount
    {
        [DataMember]
        public string OfficeId { get; set; }
        [DataMember]
        public string Color { get; set; }
        [DataMember]
        public int? VesselCount { get; set; }
    }
}
