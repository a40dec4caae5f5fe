/*
 * Serializable request pairing a JjdId with a vessel id.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.JSA
{
    [DataContract]
    public class JsaStatusTrackerRequest
    {
        [DataMember]
        public string JjdId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
