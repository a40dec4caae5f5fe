/*
 * Serializable request with a vessel id and an IsPendingWo flag that reads false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.JSA
{
    [DataContract]
    public class JsaLinkedWoRequest
    {
        [DataMember]
        public bool IsPendingWo { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
