/*
 * Names a component and a vessel by string ID in one serializable request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class GetHDMComponentRequest
    {
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
