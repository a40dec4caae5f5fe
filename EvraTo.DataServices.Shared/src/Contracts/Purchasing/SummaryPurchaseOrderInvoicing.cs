/*
 * One invoice entry in a purchase order summary: reference, status and status category text,
 * amount and currency, document id, invoice and paid dates, and a proforma flag.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class SummaryPurchaseOrderInvoicing
    {
        [DataMember]
        public string Reference { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string StatusCategory { get; set; }

        [DataMember]
        public decimal Amount { get; set; }

        [DataMember]
        public string Currency { get; set; }

        [DataMember]
        public string InvoiceDocumentId { get; set; }

        [DataMember]
        public DateTime? InvoiceDate { get; set; }

        /// <summary>
        /// Nullable, so an unset date stays apart from any real date.
        /// </summary>
        [DataMember]
        public DateTime? InvoicePaidDate { get; set; }

        [DataMember]
        public bool? IsProforma { get; set; }

        [DataMember]
        public string EttId { get; set; }
    }
}
