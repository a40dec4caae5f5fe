/*
 * Data contract of one rating question and its answer. The answer is split across typed members
 * (TextAnswer, NumericAnswer, BooleanAnswer and DateAnswer), alongside AnswerTypeId and a list of
 * UserDefinedListAnswerResponse items. The type does not enforce that only one of them is filled.
 * InspectionRatingDetailRequest carries a list of these in Questions.
 */
using System.Collections.Generic;
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Inspections
{
    [DataContract]
    public class InspectionRatingQuestionDetail
    {
        [DataMember]
        public string QuestionId { get; set; }
        [DataMember]
        public string Question { get; set; }
        [DataMember]
        public string AnswerTypeId { get; set; }
        [DataMember]
        public string TextAnswer { get; set; }
        [DataMember]
        public decimal? NumericAnswer { get; set; }
        /// <summary>
        /// Nullable bool, so an unanswered yes or no question can be sent as null instead of false.
        /// </summary>
        [DataMember]
        public bool? BooleanAnswer { get; set; }
        [DataMember]
        public DateTime? DateAnswer { get; set; }
        [DataMember]
        public string Comment { get; set; }
        /// <summary>
        /// Sequence is a nullable decimal rather than an int, so fractional positions such as 1.5
        /// can be carried.
        /// </summary>
        [DataMember]
        public decimal? Sequence { get; set; }
        [DataMember]
        public string VsdId { get; set; }
        [DataMember]
        public string VisId { get; set; }
        [DataMember]
        public string SdlId { get; set; }
        [DataMember]
        public string ScaleDescription { get; set; }
        [DataMember]
        public string SclId { get; set; }
        /// <summary>
        /// IsDeleted and the three flags after it are plain bools that default to false when
        /// omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public bool IsCommentRequired { get; set; }
        [DataMember]
        public bool IsRequired { get; set; }
        [DataMember]
        public string QuestionDescription { get; set; }
        [DataMember]
        public string QuestionReferenceNumber { get; set; }
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public bool IsFindingRequired { get; set; }
        /// <summary>
        /// Not initialized, so it is null unless set.
        /// </summary>
        [DataMember]
        public List<UserDefinedListAnswerResponse> UserDefinedListAnswer { get; set; }
    }
}
