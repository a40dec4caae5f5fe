/*
 * Links a document, given by DocId, DocGroup and DocDesc, to a source on a vessel given by
 * MlaIdSourceType and SourceId. The link goes through an attribute id and name and carries its own
 * CmdId and a non-nullable deleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class CertificateMappingDetail
    {
        [DataMember]
        public string CmdId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MlaIdAttribute { get; set; }
        [DataMember]
        public string AttributeName { get; set; }
        [DataMember]
        public string DocDesc { get; set; }
        [DataMember]
        public string DocGroup { get; set; }
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string MlaIdSourceType { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
