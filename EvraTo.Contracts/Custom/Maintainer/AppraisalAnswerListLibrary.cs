using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class AppraisalAnswerListLibrary
    {
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public string QalIdParent { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int? SequenceNumber { get; set; }
        [DataMember]
        public string ScaleColor { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public bool IsAllowMultipleSelection { get; set; }
        [DataMember]
        public int? MappedQuestionCount { get; set; }
    }
}
