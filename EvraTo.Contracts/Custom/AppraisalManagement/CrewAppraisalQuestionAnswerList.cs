/*
 * One selectable answer option for an appraisal question, tied to it by QadId, with a flag for
 * whether it is chosen.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.AppraisalManagement
{
    [DataContract]
    public class CrewAppraisalQuestionAnswerList
    {
        [DataMember]
        public string AqaId { get; set; }
        [DataMember]
        public string VesId { get; set; }
        [DataMember]
        public string QadId { get; set; }
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public string AnswerName { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Nothing here limits how many options in a list carry true.
        /// </summary>
        [DataMember]
        public bool IsSelectedAnswer { get; set; }
        [DataMember]
        public string QalIdParent { get; set; }
    }
}
