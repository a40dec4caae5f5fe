/*
 * Passes three string keys together: ComponentId, VesselId and SystemAreaId. The type requires
 * none of them, so any may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselDetails
{
    [DataContract]
    public class GetComponentHierarchyRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
    }
}
