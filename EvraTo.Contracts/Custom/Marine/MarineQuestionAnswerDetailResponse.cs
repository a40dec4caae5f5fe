/*
 * Serializable answer to one question. It holds the question text and reference, an answer type,
 * and a separate nullable slot for each kind of answer: text, number, yes/no, date and scale.
 * Requirement and deletion flags and remarks travel alongside it, and list answers nest as
 * MarineQuestionListAnswerResponse items.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Marine
{
    [DataContract]
    public class MarineQuestionAnswerDetailResponse
    {
        [DataMember]
        public string MqaId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string VlkSourceDescription { get; set; }
        [DataMember]
        public string QuestionDescription { get; set; }
        [DataMember]
        public string QuestionReferenceNumber { get; set; }
        [DataMember]
        public string IalIdAnswerType { get; set; }
        [DataMember]
        public string AnswerType { get; set; }
        /// <summary>
        /// Nullable, so a missing sequence is null rather than 0.
        /// </summary>
        [DataMember]
        public int? Sequence { get; set; }
        [DataMember]
        public string TextAnswer { get; set; }
        /// <summary>
        /// Each typed answer is nullable, so an unanswered value stays null. Nothing here enforces
        /// which slot is filled.
        /// </summary>
        [DataMember]
        public decimal? NumericAnswer { get; set; }
        [DataMember]
        public bool? BooleanAnswer { get; set; }
        [DataMember]
        public DateTime? DateAnswer { get; set; }
        [DataMember]
        public string ScaleDescription { get; set; }
        [DataMember]
        public string SclId { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public bool IsFindingRequired { get; set; }
        [DataMember]
        public bool IsRequired { get; set; }
        [DataMember]
        public bool IsCommentRequired { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string QudId { get; set; }
        [DataMember]
        public string QuestionRemarks { get; set; }
        /// <summary>
        /// Null until assigned, so callers that iterate it should not assume an empty list.
        /// </summary>
        [DataMember]
        public List<MarineQuestionListAnswerResponse> UserDefinedListAnswer { get; set; }
    }
}
