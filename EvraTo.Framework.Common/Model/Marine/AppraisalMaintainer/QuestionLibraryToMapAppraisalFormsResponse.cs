/*
 * Describes one question library entry that can be mapped to an appraisal form. It holds the
 * question's name, description, reference and sequence number, and its answer type and answer
 * name. It also carries required, comment required and deleted flags, with the AqlId, AqmId,
 * QalId, AalIdAnswerType and AfmId keys.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.AppraisalMaintainer
{
    [DataContract]
    public class QuestionLibraryToMapAppraisalFormsResponse
    {
        [DataMember]
        public string AalIdAnswerType { get; set; }
        [DataMember]
        public string AfmId { get; set; }
        [DataMember]
        public string AnswerName { get; set; }
        [DataMember]
        public string AnswerType { get; set; }
        [DataMember]
        public string AqlId { get; set; }
        [DataMember]
        public string AqmId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsCommentRequired { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsRequired { get; set; }
        /// <summary>
        /// Nullable count of mapped templates, null when the sender gives none, unlike the bool
        /// flags above, which default to false.
        /// </summary>
        [DataMember]
        public int? MappedTemplateCount { get; set; }
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public string QuestionName { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public int? SequenceNumber { get; set; }
    }
}
