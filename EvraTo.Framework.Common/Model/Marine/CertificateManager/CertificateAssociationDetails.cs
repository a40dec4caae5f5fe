/*
 * One entry of a certificate master's CertificateAssociations list. It holds the CatId, CraId,
 * CraNumber and CrtId keys, with a nullable CraDeleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class CertificateAssociationDetails
    {
        [DataMember]
        public string CatId { get; set; }
        [DataMember]
        public bool? CraDeleted { get; set; }
        [DataMember]
        public string CraId { get; set; }
        [DataMember]
        public string CraNumber { get; set; }
        [DataMember]
        public string CrtId { get; set; }
    }
}
