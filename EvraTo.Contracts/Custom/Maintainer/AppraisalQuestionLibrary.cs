/*
 * A question from the appraisal question library: answer type as both id and text, reference
 * number, name, description, a QalId (a name also used on AppraisalAnswerListLibrary), a mapped
 * answer string and a deleted flag.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class AppraisalQuestionLibrary
    {
        [DataMember]
        public string AnswerType { get; set; }
        [DataMember]
        public string AnswerTypeId { get; set; }
        [DataMember]
        public string AqlId { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string QuestionName { get; set; }
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public string MappedAnswer { get; set; }
        [DataMember]
        public string Description { get; set; }
        /// <summary>
        /// A plain bool carried with the row, so deleted and live entries can travel in the same
        /// payload.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
