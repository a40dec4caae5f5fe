/*
 * Request contract with two string keys, ExtId and VesselId, both null when the caller leaves them
 * out.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Document
{
    [DataContract]
    public class MaxAttachmentSizeRequest
    {
        [DataMember]
        public string ExtId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
