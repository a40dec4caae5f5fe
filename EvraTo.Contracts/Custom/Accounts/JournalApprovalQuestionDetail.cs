/*
 * One approval question entry: a description, an id, and two flags.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class JournalApprovalQuestionDetail
    {
        [DataMember]
        public string JaqDescription { get; set; }
        /// <summary>
        /// JaqIsQuestion and JaqIsText are separate bools; nothing stops both being true.
        /// </summary>
        [DataMember]
        public bool JaqIsQuestion { get; set; }
        [DataMember]
        public bool JaqIsText { get; set; }
        [DataMember]
        public string JaqId { get; set; }
    }
}
