/*
 * Describes one document attached to an order line: identifiers, title and origin, file location,
 * cloud upload status, document type, and the part, order and component it belongs to. It is a
 * data contract whose members all serialize under their property names. Most identifiers are
 * strings. The value-typed members split into non-nullable flags and a date, which default to
 * false and DateTime.MinValue, and nullable ones that may be absent.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Contracts.Custom.Purchasing
{
    [DataContract]
    public class OrderlineAttachmentDetail
    {
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public DateTime CreatedOn { get; set; }
        [DataMember]
        public string ThbId { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        /// <summary>
        /// CloudUploadStatus comes from the shared document enumerations; null means no upload
        /// status is set.
        /// </summary>
        [DataMember]
        public CloudUploadStatus? CloudDocumentStatus { get; set; }
        /// <summary>
        /// DocumentType is a raw int? beside the DocumentTypeName string, so the two travel
        /// independently and nothing here keeps them in step.
        /// </summary>
        [DataMember]
        public int? DocumentType { get; set; }
        [DataMember]
        public bool CanRequestDocument { get; set; }
        [DataMember]
        public string VivId { get; set; }
        [DataMember]
        public string OrderLineId { get; set; }
        [DataMember]
        public string PartName { get; set; }
        [DataMember]
        public string MakerRefNo { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string DocumentTypeName { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string WebAddress { get; set; }
        [DataMember]
        public string ComponentId { get; set; }
        [DataMember]
        public string SystemAreaId { get; set; }
        [DataMember]
        public string RodId { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public string SsnId { get; set; }
        [DataMember]
        public string SerialNumber { get; set; }
    }
}
