/*
 * Describes one document attached to a job safety analysis, with its title, description, file name
 * and path, creation time and a deletion flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.JobSafetyAnalysis
{
    [DataContract]
    public class JsaDocumentDetail
    {
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string EttFileName { get; set; }
        [DataMember]
        public string FilePath { get; set; }
        /// <summary>
        /// IsDeleted defaults to false when absent, so an omitted flag leaves the document marked
        /// as not deleted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string JjdId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public Guid UniqueIdentifier { get; set; }
        [DataMember]
        public string JdtId { get; set; }
        [DataMember]
        public string EttId { get; set; }
    }
}
