/*
 * Holds one order memo as a data contract: its category, sender and recipient, date, title and
 * message, and the ids tying it to an order, a company and a replied-to memo. Every property is a
 * DataMember, so each one is serialized.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.Purchasing
{
    [DataContract]
    public class OrderMemoDetail
    {
        /// <summary>
        /// A nullable enum, as is Recipient, so a memo can leave either one unset.
        /// </summary>
        [DataMember]
        public OrderMemoType? Category { get; set; }
        [DataMember]
        public string From { get; set; }
        [DataMember]
        public DateTime? MemoDate { get; set; }
        [DataMember]
        public string SenderRole { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string To { get; set; }
        /// <summary>
        /// A nullable bool, so it can hold null as well as true or false.
        /// </summary>
        [DataMember]
        public bool? IsReplied { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string RepliedToMemoId { get; set; }
        [DataMember]
        public string MorId { get; set; }
        [DataMember]
        public RecipientType? Recipient { get; set; }
        [DataMember]
        public string MemoToUserId { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string ReceiverName { get; set; }
    }
}
