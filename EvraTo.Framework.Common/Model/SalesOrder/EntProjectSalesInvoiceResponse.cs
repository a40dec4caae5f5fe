/*
 * Response data contract for one sales invoice listed against a project. It holds source company,
 * order, customer, currency, invoice, voucher and VesselPONumber values, status fields and project
 * details.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class EntProjectSalesInvoiceResponse
    {
        [DataMember]
        public string SrcCoyId { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string SalesOrderNo { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// InvoiceFinalStatus and InvoiceStatusDesc are separate strings, and InhStatus below holds
        /// a numeric status. None of them is derived from another in this type.
        /// </summary>
        [DataMember]
        public string InvoiceFinalStatus { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string VesselPONumber { get; set; }
        [DataMember]
        public string InvoiceStatusDesc { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string ProjectDesc { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public int InhStatus { get; set; }
        /// <summary>
        /// Attribute is a plain int that this type assigns no meaning to, and an omitted value
        /// reads as 0.
        /// </summary>
        [DataMember]
        public int Attribute { get; set; }
    }
}
