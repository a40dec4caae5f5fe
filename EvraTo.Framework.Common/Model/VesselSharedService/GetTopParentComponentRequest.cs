/*
 * Serializable request for the topmost parent of a component on a given vessel.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselSharedService
{
    [DataContract]
    public class GetTopParentComponentRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
