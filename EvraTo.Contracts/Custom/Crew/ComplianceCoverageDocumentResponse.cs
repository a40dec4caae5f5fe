/*
 * Serializable node of a document hierarchy. Each entry names its own document and gives its
 * parent's id and description.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class ComplianceCoverageDocumentResponse
    {
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string ParentDocumentId { get; set; }
        /// <summary>
        /// Plain bool, false unless the sender sets it.
        /// </summary>
        [DataMember]
        public bool IsFirstLevelParent { get; set; }
        [DataMember]
        public string DocumentDescription { get; set; }
        [DataMember]
        public string ParentDocumentDescription { get; set; }
    }
}
