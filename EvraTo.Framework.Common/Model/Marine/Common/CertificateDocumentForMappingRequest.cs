/*
 * Sends a CdtId and a document description as the two string inputs of a mapping request.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class CertificateDocumentForMappingRequest
    {
        [DataMember]
        public string CdtId { get; set; }
        [DataMember]
        public string DocDesc { get; set; }
    }
}
