/*
 * Request contract that locates a cloud-stored document to delete by its identifier, category and
 * file type.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class CloudDocumentDeleteRequest
    {
        [DataMember]
        public string Identifier { get; set; }
        [DataMember]
        public DocumentCategory DocumentCategory { get; set; }
        [DataMember]
        public DocumentFileType DocumentFileType { get; set; }
    }
}
