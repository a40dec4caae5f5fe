/*
 * Returns a document's identifier, description, group and CdtId. CdtId has the same name and type
 * as in the matching request class.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class CertificateDocumentForMappingResponse
    {
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string DocDesc { get; set; }
        [DataMember]
        public string Group { get; set; }
        [DataMember]
        public string CdtId { get; set; }
    }
}
