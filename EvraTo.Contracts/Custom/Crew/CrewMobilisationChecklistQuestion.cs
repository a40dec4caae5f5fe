/*
 * Carries one checklist question together with the answer recorded against it as a data contract,
 * so a single object holds both the question's setup and the reply. Every public property is a
 * data member under its own property name, so renaming a property changes the wire contract.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMobilisationChecklistQuestion
    {
        [DataMember]
        public string McqId { get; set; }
        [DataMember]
        public string AnswerId { get; set; }
        [DataMember]
        public string TemplateId { get; set; }
        [DataMember]
        public string HeaderId { get; set; }
        [DataMember]
        public string HtmId { get; set; }
        [DataMember]
        public string Question { get; set; }
        [DataMember]
        public int AnswerDataType { get; set; }
        [DataMember]
        public string AnswerValue { get; set; }
        [DataMember]
        public string AnswerRemark { get; set; }
        [DataMember]
        public bool IsCancelled { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public DateTime? UpdatedOn { get; set; }
        /// <summary>
        /// Nullable, so this can carry true, false or no setting at all. A plain bool would turn a
        /// missing value into false.
        /// </summary>
        [DataMember]
        public bool? IsMandatory { get; set; }
        [DataMember]
        public bool? IsNAOptionAvailable { get; set; }
        [DataMember]
        public string QuestionShortCode { get; set; }
        [DataMember]
        public string AutoFillAnswerValue { get; set; }
        [DataMember]
        public string AutoFillAnswerRemark { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
    }
}
