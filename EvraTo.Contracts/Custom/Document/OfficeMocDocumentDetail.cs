/*
 * Data contract for one document record: identifiers, title, description, file name and path, an
 * optional creation date, a deletion flag and a nested category object.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Document
{
    [DataContract]
    public class OfficeMocDocumentDetail
    {
        [DataMember]
        public Guid UniqueIdentifier { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string EttFileName { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MdtId { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string Title { get; set; }
        /// <summary>
        /// MOCDocumentCategory declares no data members, so this property conveys nothing beyond
        /// being present or null.
        /// </summary>
        [DataMember]
        public MOCDocumentCategory DocumentCategory { get; set; }
    }
}
