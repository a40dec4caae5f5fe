/*
 * One checklist question with its answer, carried as a data contract that nests attribute and
 * permit lists. Each RequiredPermits entry in turn holds its own attribute list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.WorkPlanning
{
    [DataContract]
    public class WorkPlanningChecklistResponse
    {
        /// <summary>
        /// This is nullable, so having no answer is distinct from a false answer.
        /// </summary>
        [DataMember]
        public bool? BooleanAnswer { get; set; }
        [DataMember]
        public string QudId { get; set; }
        [DataMember]
        public bool IsQuestionSystemGenerated { get; set; }
        [DataMember]
        public string MqaId { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string Question { get; set; }
        [DataMember]
        public string QuesDescription { get; set; }
        [DataMember]
        public string AnswerTypeId { get; set; }
        [DataMember]
        public string VlkIdSource { get; set; }
        [DataMember]
        public string MlaIdRiskFactor { get; set; }
        /// <summary>
        /// This is an int, so an unset count reads as 0.
        /// </summary>
        [DataMember]
        public int CowRiskCount { get; set; }
        /// <summary>
        /// Both lists have no initializer, so they are null until set; check them before iterating.
        /// </summary>
        [DataMember]
        public List<WorkPlanningChecklistAttribute> Attributes { get; set; }
        [DataMember]
        public List<WorkPlanningChecklistPermit> RequiredPermits { get; set; }
    }
}
