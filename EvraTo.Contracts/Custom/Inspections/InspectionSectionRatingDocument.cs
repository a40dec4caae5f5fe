/*
 * Data contract of one section rating document. It holds document, file, thumbnail and link ids,
 * titles and descriptions, upload state, and the VisId, VstId and SdlId values it belongs to. It
 * can carry thumbnail bytes inline in ThbFileData alongside ThbFilePath and ThbId. Its upload
 * state uses the CloudUploadStatus enum from the shared document enumerations.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionSectionRatingDocument
    {
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public string CloudFileName { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string SsmId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string DatId { get; set; }
        /// <summary>
        /// CanRequestDocument, IsCoverPhotograph, IncludeInReport and TransferToOffice are plain
        /// bools and read false when omitted.
        /// </summary>
        [DataMember]
        public bool CanRequestDocument { get; set; }
        /// <summary>
        /// Nullable enum, so an unset status arrives as null rather than as the enum's default
        /// value.
        /// </summary>
        [DataMember]
        public CloudUploadStatus? CloudDocumentStatus { get; set; }
        /// <summary>
        /// DocumentType is a nullable int, not an enum, so the type sets no allowed values.
        /// </summary>
        [DataMember]
        public int? DocumentType { get; set; }
        [DataMember]
        public string FileDescription { get; set; }
        [DataMember]
        public string ImageTypeDescription { get; set; }
        [DataMember]
        public string Originator { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string ThbId { get; set; }
        [DataMember]
        public string VlkId { get; set; }
        [DataMember]
        public string WebAddress { get; set; }
        [DataMember]
        public string VseId { get; set; }
        [DataMember]
        public bool IsCoverPhotograph { get; set; }
        [DataMember]
        public string SectionName { get; set; }
        [DataMember]
        public string VsdId { get; set; }
        /// <summary>
        /// Shares its name with the flag on IncludeSectionPhotographRequest.
        /// </summary>
        [DataMember]
        public bool IncludeInReport { get; set; }
        /// <summary>
        /// The byte array is serialized inline with the rest of the record, as base64 in XML. A
        /// large thumbnail therefore enlarges every message that carries this type. It is null when
        /// not set.
        /// </summary>
        [DataMember]
        public byte[] ThbFileData { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string VisId { get; set; }
        [DataMember]
        public string VstId { get; set; }
        [DataMember]
        public string SdlId { get; set; }
        [DataMember]
        public bool TransferToOffice { get; set; }
        [DataMember]
        public string ThbFilePath { get; set; }
    }
}
