/*
 * Returns one question library row: description, type id and description, source, reference
 * number, remarks, delete flag and the number of templates mapped to it.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class QuestionLibraryResponse
    {
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// Nullable, so a null count and a count of zero stay distinct, and callers should not read
        /// a missing count as zero.
        /// </summary>
        [DataMember]
        public int? NumberOfTemplatesMapped { get; set; }
        [DataMember]
        public string TypeDescription { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
        [DataMember]
        public string QudId { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string Remarks { get; set; }
        [DataMember]
        public string QuestionReferenceNumber { get; set; }
        [DataMember]
        public string QalId { get; set; }
    }
}
