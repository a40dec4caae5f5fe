/*
 * Data contract that pairs a Count with a site type name, its SiteTypeId and the VesselId of the
 * row.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.DefectManager
{
    [DataContract]
    public class DefectSiteTypeResponse
    {
        [DataMember]
        public int Count { get; set; }
        [DataMember]
        public string SiteType { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SiteTypeId { get; set; }
    }
}
