/*
 * Data contract describing one question: its text, its DbqId, the answer and question types, and
 * three flags for a required answer, required remarks and visible remarks.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Crew;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewDebriefingQuestion
    {
        [DataMember]
        public CrewDebriefingAnswerType AnswerDataType { get; set; }
        [DataMember]
        public string DbqId { get; set; }
        [DataMember]
        public bool IsAnswerMandatory { get; set; }
        [DataMember]
        public bool IsRemarksMandatory { get; set; }
        [DataMember]
        public bool IsRemarksVisible { get; set; }
        [DataMember]
        public string Question { get; set; }
        /// <summary>
        /// A type declared in the enclosing namespace is found before one brought in by a using
        /// directive, so this property uses the CrewDebriefingQuestionType declared in
        /// EvraTo.Contracts.Custom.Crew.
        /// </summary>
        [DataMember]
        public CrewDebriefingQuestionType QuestionType { get; set; }
    }
}
