/*
 * Links an order number and accounting company to one invoice and its voucher. It also carries the
 * invoice received and created dates and the order balance, all as optional values.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class AccrualOrderInvoiceDetail
    {
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public DateTime? InvoiceDateReceived { get; set; }
        [DataMember]
        public decimal? OrderBalanceAmount { get; set; }
        [DataMember]
        public DateTime? InvoiceDateCreated { get; set; }
    }
}
