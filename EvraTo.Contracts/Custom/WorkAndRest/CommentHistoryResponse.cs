/*
 * Per-date comment history entry that pairs an optional transaction date and WorkAndRestStatus
 * with a WktId.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.WorkAndRest
{
    [DataContract]
    public class CommentHistoryResponse
    {
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        /// <summary>
        /// Despite the word Count in their names, IsCommentCount and IsErrorCount are bools. They
        /// carry presence only, not a number.
        /// </summary>
        [DataMember]
        public bool IsCommentCount { get; set; }
        [DataMember]
        public bool IsErrorCount { get; set; }
        [DataMember]
        public WorkAndRestStatus? Status { get; set; }
        [DataMember]
        public string WktId { get; set; }
    }
}
