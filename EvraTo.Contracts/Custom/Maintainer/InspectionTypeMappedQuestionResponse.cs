/*
 * One question mapped to an inspection type, keyed by IqmId with VrpId and QudId. It holds the
 * answer type as id and text, a description, reference number, sequence and QalId, and required,
 * comment and deleted flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class InspectionTypeMappedQuestionResponse
    {
        [DataMember]
        public string IqmId { get; set; }
        [DataMember]
        public string VrpId { get; set; }
        [DataMember]
        public string QudId { get; set; }
        [DataMember]
        public string IalIdAnswerType { get; set; }
        [DataMember]
        public string AnswerType { get; set; }
        [DataMember]
        public string QuestionDescription { get; set; }
        [DataMember]
        public string QuestionReferenceNumber { get; set; }
        [DataMember]
        public int? Sequence { get; set; }
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public bool IsRequired { get; set; }
        [DataMember]
        public bool IsCommentRequired { get; set; }
        /// <summary>
        /// A plain bool, so deleted mappings travel with live ones and read false when omitted.
        /// </summary>
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
