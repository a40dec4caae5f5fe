/*
 * Reports the outcome of issuing one sales invoice in a batch. It covers invoice and customer
 * identity, voucher and document references, whether an AP invoice was generated and mail was
 * sent, and the issue status identifier.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class BatchSalesInvoiceIssueDetail
    {
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public DateTime InvoiceDate { get; set; }
        [DataMember]
        public bool IsAPInvoiceGenerated { get; set; }
        [DataMember]
        public string Customer { get; set; }
        [DataMember]
        public bool IsMailSent { get; set; }
        [DataMember]
        public string InvoiceIssueStatusId { get; set; }
        /// <summary>
        /// Failure detail is spread over three optional strings, Errors, ErrorDescription and
        /// StackTrace, which are not linked to one another by code here.
        /// </summary>
        [DataMember]
        public string Errors { get; set; }
        [DataMember]
        public string SalesInvoiceDocumentId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public string ErrorDescription { get; set; }
        [DataMember]
        public string StackTrace { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
    }
}
