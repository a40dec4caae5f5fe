/*
 * Identifies a vessel and a category, both as string ids, to request category override details.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelCategoryOverrideDetailRequest
    {
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string CategoryId { get; set; }
    }
}
