/*
 * Describes one scanned or uploaded crew document: the type, scan and issue data, cloud upload
 * status, file details, the entity it is linked to, and fields that fill in only for particular
 * kinds of document such as service, appraisal, medical, warning, debriefing, contract or
 * interview. It is a DataContract with no logic, so each value is whatever the producer sets;
 * fields that do not apply to a given document stay null. Nullable enumerations and dates mark
 * missing values, while ScannedDate and FileSize are non-nullable.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Document;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewScannedDocDetails
    {
        [DataMember]
        public string ScannedDocumentId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Non-nullable, so an unset date arrives as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime ScannedDate { get; set; }
        [DataMember]
        public string ScannedBy { get; set; }
        [DataMember]
        public DateTime? IssueDate { get; set; }
        [DataMember]
        public string Country { get; set; }
        /// <summary>
        /// Nullable enumeration; null means no cloud status was recorded.
        /// </summary>
        [DataMember]
        public CloudUploadStatus? CloudStatus { get; set; }
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string CrewDocumentId { get; set; }
        [DataMember]
        public string EntityReference1 { get; set; }
        [DataMember]
        public string AttachmentSource { get; set; }
        /// <summary>
        /// A plain int, so 0 is sent when the size is unknown.
        /// </summary>
        [DataMember]
        public int FileSize { get; set; }
        [DataMember]
        public string EntityTableId { get; set; }
        /// <summary>
        /// The linked entity is given as an id string plus a nullable DocumentCategory; either can
        /// be set without the other.
        /// </summary>
        [DataMember]
        public DocumentCategory? EntityTableEnum { get; set; }
        [DataMember]
        public string DocumentTypeDescription { get; set; }
        [DataMember]
        public string DocumentScannedGroupId { get; set; }
        /// <summary>
        /// Pairs with EntityReference1 as two free string references to the linked entity.
        /// </summary>
        [DataMember]
        public string EntityReference2 { get; set; }
        [DataMember]
        public string DocumentNumber { get; set; }
        [DataMember]
        public string NoteType { get; set; }
        [DataMember]
        public string NoteShortDescription { get; set; }
        /// <summary>
        /// Plain bool, false when unset.
        /// </summary>
        [DataMember]
        public bool IsCrewPersonalNotesLocked { get; set; }
        /// <summary>
        /// Service, appraisal, warning, dispensation and debriefing values are filled only for
        /// documents of those kinds and stay null otherwise.
        /// </summary>
        [DataMember]
        public string ServiceVesselName { get; set; }
        [DataMember]
        public string ServiceRankShortCode { get; set; }
        [DataMember]
        public string AppraisalVesselName { get; set; }
        [DataMember]
        public string AppraisalRankShortCode { get; set; }
        [DataMember]
        public DateTime? MedicalDate { get; set; }
        [DataMember]
        public string MedicalTypeDescription { get; set; }
        [DataMember]
        public string UploadedBy { get; set; }
        [DataMember]
        public string ThumbnailIdentifier { get; set; }
        [DataMember]
        public string FormalWarningVesselName { get; set; }
        [DataMember]
        public string FormalWarningDescription { get; set; }
        [DataMember]
        public string DispensationDescription { get; set; }
        [DataMember]
        public string DebriefingVesselName { get; set; }
        [DataMember]
        public string DebriefingRankShortCode { get; set; }
        [DataMember]
        public string AlloteeName { get; set; }
        [DataMember]
        public string CrewFullName { get; set; }
        [DataMember]
        public string CloudExtensionId { get; set; }
        [DataMember]
        public string AttachmentSubTypeId { get; set; }
        /// <summary>
        /// Three separate nullable seafarer dates; no order among them is enforced.
        /// </summary>
        [DataMember]
        public DateTime? DownloadedBySeafarer { get; set; }
        [DataMember]
        public DateTime? LastDownloadedBySeafarer { get; set; }
        [DataMember]
        public DateTime? ReadBySeafarer { get; set; }
        [DataMember]
        public string CloudExtensionNotes { get; set; }
        [DataMember]
        public string AtsType { get; set; }
        [DataMember]
        public string LnpDescription { get; set; }
        /// <summary>
        /// Plain bool, false when unset, independent of the seafarer date fields above.
        /// </summary>
        [DataMember]
        public bool IsSentToSeafarer { get; set; }
        [DataMember]
        public DateTime? PayrollDate { get; set; }
        /// <summary>
        /// Interview and contract values are filled only for documents of those kinds.
        /// </summary>
        [DataMember]
        public DateTime? DateOfCrewInterview { get; set; }
        [DataMember]
        public string CrewInterviewRank { get; set; }
        [DataMember]
        public string CrewInterviewVesselName { get; set; }
        [DataMember]
        public string ContractVesselName { get; set; }
        [DataMember]
        public string ContractRankShortCode { get; set; }
        [DataMember]
        public string ContractTemplateName { get; set; }
        /// <summary>
        /// Link descriptions kept under their names as they stand, which are also their wire names.
        /// </summary>
        [DataMember]
        public string CrewPromotionAttachmentLinkkDesc { get; set; }
        [DataMember]
        public string CadetProgramDetailsLinkkDesc { get; set; }
    }
}
