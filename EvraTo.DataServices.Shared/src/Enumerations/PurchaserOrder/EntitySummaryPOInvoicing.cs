/*
 * Summarizes one purchase order invoice as a data contract: its reference, status and status
 * category, amount and currency, invoice document ids and invoice and paid dates. Every property
 * is a DataMember.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Enumerations.PurchaserOrder
{
    [DataContract]
    public class EntitySummaryPOInvoicing
    {
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusCategory { get; set; }
        /// <summary>
        /// A non-nullable decimal, so an unset amount serializes as 0; Currency is kept as a
        /// separate string.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public DateTime? InvoicePaidDate { get; set; }
        [DataMember]
        public string InvoiceDocEttId { get; set; }
    }
}
