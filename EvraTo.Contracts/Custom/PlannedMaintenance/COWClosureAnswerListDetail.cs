/*
 * Describes one answer to a closure question: its text in Content and flags saying whether
 * comments and a reason are mandatory.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWClosureAnswerListDetail
    {
        [DataMember]
        public bool CommentsMandatory { get; set; }
        [DataMember]
        public bool ReasonMandatory { get; set; }
        [DataMember]
        public bool? ValueOnSelected { get; set; }
        [DataMember]
        public string Content { get; set; }
    }
}
