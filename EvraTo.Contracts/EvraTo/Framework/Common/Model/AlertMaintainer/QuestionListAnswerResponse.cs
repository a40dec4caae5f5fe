/*
 * Describes one entry of a list answer: ids, list name, description, a parent id, a deleted flag
 * and an optional sequence.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.AlertMaintainer
{
    [DataContract]
    public class QuestionListAnswerResponse
    {
        [DataMember]
        public string QalId { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
        [DataMember]
        public string ListName { get; set; }
        [DataMember]
        public string MqaId { get; set; }
        [DataMember]
        public string MqlId { get; set; }
        [DataMember]
        public string Param1 { get; set; }
        [DataMember]
        public string QalIdParent { get; set; }
        /// <summary>
        /// Sequence is nullable, so an entry can have no position of its own.
        /// </summary>
        [DataMember]
        public int? Sequence { get; set; }
    }
}
