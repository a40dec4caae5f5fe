/*
 * A row under a template section, keyed by SecId and SdlId, and the element type of the image,
 * system-area and question lists of InspectionTemplateSectionDetail. Its question fields (question
 * type, reference number, QalId, required and comment flags) are present on every row, and nothing
 * here limits which fields each list uses.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InspectionTemplateSubSectionDetail
    {
        [DataMember]
        public string IalIdType { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string ReferenceId { get; set; }
        [DataMember]
        public string SdlId { get; set; }
        [DataMember]
        public string SecId { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public string ReferenceDescription { get; set; }
        [DataMember]
        public string IalIdQuestionType { get; set; }
        /// <summary>
        /// A nullable decimal, unlike the nullable int Sequence on
        /// InspectionTypeMappedQuestionResponse.
        /// </summary>
        [DataMember]
        public decimal? SequenceNumber { get; set; }
        [DataMember]
        public bool IsCommentRequired { get; set; }
        [DataMember]
        public bool IsRequired { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string QuestionTypeDescription { get; set; }
        [DataMember]
        public string QuestionReferenceNumber { get; set; }
        [DataMember]
        public string QalId { get; set; }
    }
}
