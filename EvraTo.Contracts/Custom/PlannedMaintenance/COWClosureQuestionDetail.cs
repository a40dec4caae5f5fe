/*
 * Groups one closure question, its id and text, with lists of COWClosureAnswerListDetail answers
 * and COWClosureQuestionReasonDetail reasons.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWClosureQuestionDetail
    {
        [DataMember]
        public string MlaIdQuestion { get; set; }
        [DataMember]
        public string Question { get; set; }
        [DataMember]
        public List<COWClosureAnswerListDetail> AnswerList { get; set; }
        [DataMember]
        public List<COWClosureQuestionReasonDetail> ReasonDetails { get; set; }
    }
}
