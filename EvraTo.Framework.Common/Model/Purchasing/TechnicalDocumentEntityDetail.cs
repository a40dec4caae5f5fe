/*
 * Describes a technical document entity: ids, title, comment, file bytes with size and type,
 * category details, audit fields, and sync and replication flags.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class TechnicalDocumentEntityDetail
    {
        [DataMember]
        public string DocId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public bool? DatRequiredToSync { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string DctId { get; set; }
        [DataMember]
        public string OrderNo { get; set; }
        /// <summary>
        /// FileData carries the whole file as a byte array inside the serialized message. FileSize
        /// is a separate nullable int and is not computed from the array's length.
        /// </summary>
        [DataMember]
        public byte[] FileData { get; set; }
        [DataMember]
        public int? FileSize { get; set; }
        [DataMember]
        public string FileType { get; set; }
        [DataMember]
        public string TdcId { get; set; }
        /// <summary>
        /// CloudStatus is a non-nullable int that defaults to 0 when unset.
        /// </summary>
        [DataMember]
        public int CloudStatus { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        /// <summary>
        /// This entity carries its own RefetchAfterSave flag instead of being wrapped by a separate
        /// request.
        /// </summary>
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        /// <summary>
        /// The category appears three ways, as DocCategory, CategoryName and
        /// TechnicalDocumentCategory, and nothing in this class keeps them in step.
        /// </summary>
        [DataMember]
        public DocCategoryEntityDetail DocCategory { get; set; }
        [DataMember]
        public string CategoryName { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public TechnicalDocumentCategory TechnicalDocumentCategory { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        [DataMember]
        public bool? ReplicateToVessel { get; set; }
        [DataMember]
        public string DatOriginator { get; set; }
    }
}
