/*
 * Carries one question and its answer. The answer can sit in several typed slots: TextAnswer,
 * BooleanAnswer, DateAnswer, NumericAnswer, or a list of QuestionListAnswerResponse entries.
 * TypeId and TypeDescription sit alongside them, but nothing in the class ties a slot to a type or
 * checks that only one slot is filled.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.Model.Vessels.SMS;

namespace EvraTo.Framework.Common.Model.AlertMaintainer
{
    [DataContract]
    public class QuestionDetailsResponse
    {
        /// <summary>
        /// This list is not initialized here, so it stays null until it is set; each entry carries
        /// its own MqaId and QalId.
        /// </summary>
        [DataMember]
        public List<QuestionListAnswerResponse> UserDefinedListAnswer { get; set; }
        [DataMember]
        public string Comment { get; set; }
        [DataMember]
        public bool IsAnswerMandatory { get; set; }
        [DataMember]
        public string MqaId { get; set; }
        [DataMember]
        public string TextAnswer { get; set; }
        [DataMember]
        public string VesId { get; set; }
        /// <summary>
        /// AdditionalDetail's type comes from the Vessels.SMS model namespace.
        /// </summary>
        [DataMember]
        public QuestionAdditionalDetail AdditionalDetail { get; set; }
        [DataMember]
        public string AldId { get; set; }
        /// <summary>
        /// The typed answers are nullable, so an unanswered question can leave all of them null.
        /// IsAnswerMandatory is a plain bool that defaults to false.
        /// </summary>
        [DataMember]
        public bool? BooleanAnswer { get; set; }
        [DataMember]
        public DateTime? DateAnswer { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string MmaId { get; set; }
        [DataMember]
        public string MqaParam1 { get; set; }
        [DataMember]
        public decimal? NumericAnswer { get; set; }
        [DataMember]
        public string Param1 { get; set; }
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public string QudId { get; set; }
        [DataMember]
        public string QuestionReferenceNumber { get; set; }
        [DataMember]
        public string SourceId { get; set; }
        [DataMember]
        public string TypeDescription { get; set; }
        [DataMember]
        public string TypeId { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
    }
}
