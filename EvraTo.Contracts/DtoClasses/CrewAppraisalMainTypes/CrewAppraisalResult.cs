/*
 * One answer in an appraisal: the question, its comments, an optional short answer id, and flags
 * for training and cancellation.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CrewAppraisalMainTypes
{
    [DataContract]
    public class CrewAppraisalResult
    {
        [DataMember]
        public string AppraisalResultId { get; set; }
        [DataMember]
        public string AppraisalTemplateId { get; set; }
        [DataMember]
        public string QuestionId { get; set; }
        [DataMember]
        public string QuestionDescription { get; set; }
        [DataMember]
        public string QuestionComments { get; set; }
        /// <summary>
        /// Nullable short, so an unanswered question carries null rather than 0.
        /// </summary>
        [DataMember]
        public short? AnswerId { get; set; }
        [DataMember]
        public bool IsTraining { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
    }
}
