/*
 * One appraisal question with its answer and options. The answer sits in four typed fields, text,
 * numeric, boolean and date, beside the AnswerType strings; the class does not choose among them,
 * so a reader picks the field matching the answer type, and the others are null unless set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class CrewAppraisalQuestionAnswerResponse
    {
        [DataMember]
        public string QadId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
        [DataMember]
        public string SourceDescription { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string AqlId { get; set; }
        [DataMember]
        public string QuestionTitle { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string QuestionReferenceNumber { get; set; }
        [DataMember]
        public string AalIdAnswerType { get; set; }
        [DataMember]
        public string AnswerType { get; set; }
        [DataMember]
        public int? SequenceNumber { get; set; }
        [DataMember]
        public string TextAnswer { get; set; }
        /// <summary>
        /// Nullable, so a numeric answer of 0 stays distinct from no answer.
        /// </summary>
        [DataMember]
        public decimal? NumericAnswer { get; set; }
        [DataMember]
        public bool? BooleanAnswer { get; set; }
        [DataMember]
        public DateTime? DateAnswer { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public string QalIdParent { get; set; }
        [DataMember]
        public bool IsRequired { get; set; }
        [DataMember]
        public bool IsCommentRequired { get; set; }
        /// <summary>
        /// Only data; nothing here checks how many QuestionAnswerList entries are marked selected.
        /// </summary>
        [DataMember]
        public bool IsAllowMultiple { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Null rather than empty when the sender omits it.
        /// </summary>
        [DataMember]
        public List<CrewAppraisalQuestionAnswerList> QuestionAnswerList { get; set; }
    }
}
