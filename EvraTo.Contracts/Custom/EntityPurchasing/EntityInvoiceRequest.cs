/*
 * Bundles invoice header values for company, supplier, currency and total with a list of
 * EntityPOInvoiceOrderLineDetail lines, as a data contract.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInvoiceRequest
    {
        /// <summary>
        /// Null until assigned. Each entry is an EntityPOInvoiceOrderLineDetail.
        /// </summary>
        [DataMember]
        public List<EntityPOInvoiceOrderLineDetail> OrderLineDetails { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        /// <summary>
        /// InvoiceDate and TotalAmount are nullable, so an omitted value shows up as null.
        /// IsFinalInvoice, by contrast, defaults to false when not sent.
        /// </summary>
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierReferenceNumber { get; set; }
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public string EicId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public string UmiId { get; set; }
        [DataMember]
        public bool IsFinalInvoice { get; set; }
        [DataMember]
        public string JournalType { get; set; }
    }
}
