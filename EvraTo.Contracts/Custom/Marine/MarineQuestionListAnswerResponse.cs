/*
 * Serializable list-answer entry that pairs a QalId with a deletion flag defaulting to false.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Marine
{
    [DataContract]
    public class MarineQuestionListAnswerResponse
    {
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
