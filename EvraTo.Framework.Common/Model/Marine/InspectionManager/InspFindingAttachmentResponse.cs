/*
 * Carries one attachment record of an inspection finding as a plain serializable data contract
 * with settable properties and no behavior.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Framework.Common.Model.Marine.InspectionManager
{
    /// <summary>
    /// DataContract makes serialization opt-in, so a new property is only sent if it also gets a
    /// DataMember attribute.
    /// </summary>
    [DataContract]
    public class InspFindingAttachmentResponse
    {
        /// <summary>
        /// Nullable, so an absent creation date goes over the wire as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string AttachmentDescription { get; set; }
        [DataMember]
        public string AttachmentTitle { get; set; }
        [DataMember]
        public bool CanRequestDocument { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        /// <summary>
        /// Nullable enum, so "no status" stays distinct from the enum's default member, and the
        /// shared enum's member names must stay in step between sender and receiver.
        /// </summary>
        [DataMember]
        public CloudUploadStatus? CloudDocumentStatus { get; set; }
        [DataMember]
        public string CloudFileName { get; set; }
        [DataMember]
        public string DatId { get; set; }
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public int? DocumentType { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public string ThbId { get; set; }
        [DataMember]
        public bool TransferToOffice { get; set; }
        [DataMember]
        public string WebAddress { get; set; }
        [DataMember]
        public string FindingReferenceNumber { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string CreatedByName { get; set; }
        [DataMember]
        public string EtxId { get; set; }
        [DataMember]
        public string EtxTable { get; set; }
        [DataMember]
        public bool IsDestSync { get; set; }
        [DataMember]
        public bool IsFindingAttachment { get; set; }
        /// <summary>
        /// Raw bytes travel inline with the record and may be null; XML serialization encodes them
        /// as base64.
        /// </summary>
        [DataMember]
        public byte[] ThbFileData { get; set; }
    }
}
