/*
 * Carries a memo tied to an invoice by InvoiceId. Sender and recipient ids are stored alongside
 * their display names, together with a memo type, title and message.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InvoiceTemporaryMemoMain
    {
        [DataMember]
        public string FromUserId { get; set; }
        [DataMember]
        public string FromUserName { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string MemoNoteTypeId { get; set; }
        [DataMember]
        public string MemoNoteTypeName { get; set; }
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string SalesInvoiceMemoId { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string ToCompanyId { get; set; }
        [DataMember]
        public string ToUserId { get; set; }
        [DataMember]
        public string ToUserName { get; set; }
        /// <summary>
        /// Date is non-nullable, so an omitted date reads as DateTime.MinValue. IsReplied is bool?,
        /// so it can be true, false or null.
        /// </summary>
        [DataMember]
        public DateTime Date { get; set; }
        [DataMember]
        public bool? IsReplied { get; set; }
    }
}
