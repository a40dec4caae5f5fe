/*
 * Carries one document record as a DataContract. Only members marked DataMember are serialized,
 * and each one goes under its own property name, so renaming a property changes the wire format.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.ManagementOfChange
{
    [DataContract]
    public class MocDocumentDetail
    {
        [DataMember]
        public string MdtId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ModId { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public string EttFileName { get; set; }
        /// <summary>
        /// Nullable, so a record with no creation time serializes as null rather than
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public Guid UniqueIdentifier { get; set; }
        [DataMember]
        public EvraTo.Contracts.Custom.Document.MOCDocumentCategory DocumentCategory { get; set; }
    }
}
