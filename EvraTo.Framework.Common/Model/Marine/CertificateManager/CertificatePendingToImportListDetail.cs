/*
 * Describes one certificate waiting to be imported: its name, number, type and CrtId, with a
 * nullable validity.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class CertificatePendingToImportListDetail
    {
        [DataMember]
        public string CertificateName { get; set; }
        [DataMember]
        public string CertificateNumber { get; set; }
        [DataMember]
        public string CertificateType { get; set; }
        [DataMember]
        public string CrtId { get; set; }
        [DataMember]
        public int? Validity { get; set; }
    }
}
