/*
 * Holds one memo shown against a fund request: its id, type, title, sender, recipient and date.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FundReqMemoDetails
    {
        [DataMember]
        public DateTime? MemoDate { get; set; }
        [DataMember]
        public string MemoId { get; set; }
        [DataMember]
        public string MemoType { get; set; }
        /// <summary>
        /// Nullable, so a memo can be resolved, unresolved or of unstated status.
        /// </summary>
        [DataMember]
        public bool? Resolved { get; set; }
        [DataMember]
        public string SentFrom { get; set; }
        [DataMember]
        public string SentTo { get; set; }
        [DataMember]
        public string Title { get; set; }
    }
}
