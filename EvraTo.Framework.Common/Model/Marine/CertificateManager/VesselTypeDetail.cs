/*
 * Describes one vessel type as three strings, identifier, description and VtyGenType, each
 * serialized by the data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class VesselTypeDetail
    {
        [DataMember]
        public string VtyDesc { get; set; }
        [DataMember]
        public string VtyGenType { get; set; }
        [DataMember]
        public string VtyId { get; set; }
    }
}
