/*
 * Describes one invoice row: a nullable amount and USD amount, a CoyId, a nullable invoice date,
 * an invoice id, and a long Attribute that reads as 0 when not sent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Admin
{
    [DataContract]
    public class AwaitingApprovalSalesInvoicesResponse
    {
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? AmountUSD { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public long Attribute { get; set; }
    }
}
