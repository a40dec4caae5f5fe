/*
 * Asks for the child model values under ModelParentId for one vessel, both given as string ids.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Dashboards.HSEQManager
{
    [DataContract]
    public class SentinelVesselModelChildValueDetailRequest
    {
        [DataMember]
        public string ModelParentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
