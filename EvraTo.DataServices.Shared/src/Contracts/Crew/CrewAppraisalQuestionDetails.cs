/*
 * Carries one question in a crew appraisal: its template, result and question ids, its description
 * and comments, and the chosen answer.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class CrewAppraisalQuestionDetails
    {
        /// <summary>
        /// AnswerId is a nullable short, so an unanswered question can be sent as null.
        /// </summary>
        [DataMember]
        public short? AnswerId { get; set; }
        [DataMember]
        public string AppraisalQuestionDescription { get; set; }
        [DataMember]
        public string AppraisalResultId { get; set; }
        [DataMember]
        public string AppraisalTemplateId { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public bool IsTraining { get; set; }
        [DataMember]
        public string QuestionComments { get; set; }
        [DataMember]
        public string QuestionId { get; set; }
        [DataMember]
        public string AppraisalQuestionId { get; set; }
    }
}
