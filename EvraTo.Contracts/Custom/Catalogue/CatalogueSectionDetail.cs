/*
 * Identifies one catalogue section and its parent section by id and name, together with the
 * section's document id and status.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Catalogue
{
    [DataContract]
    public class CatalogueSectionDetail
    {
        [DataMember]
        public string ParentSectionId { get; set; }
        [DataMember]
        public string SectionId { get; set; }
        [DataMember]
        public string ParentSectionName { get; set; }
        /// <summary>
        /// Nullable in this class, so a missing status stays null instead of 0.
        /// </summary>
        [DataMember]
        public int? SectionCloudDocumentStatus { get; set; }
        [DataMember]
        public string SectionDocumentId { get; set; }
        [DataMember]
        public string SectionName { get; set; }
    }
}
