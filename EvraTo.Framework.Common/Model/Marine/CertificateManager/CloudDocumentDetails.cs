/*
 * Describes one cloud-held document for a vessel as a data contract. It holds the document's
 * EttId, file name, description and nullable creation time, a nullable CloudStatusNum, a nullable
 * IsFileSync flag, and FkMatchedId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.CertificateManager
{
    [DataContract]
    public class CloudDocumentDetails
    {
        [DataMember]
        public int? CloudStatusNum { get; set; }
        [DataMember]
        public DateTime? EttCreatedOn { get; set; }
        [DataMember]
        public string EttDesc { get; set; }
        [DataMember]
        public string EttFileName { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string FkMatchedId { get; set; }
        [DataMember]
        public bool? IsFileSync { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
