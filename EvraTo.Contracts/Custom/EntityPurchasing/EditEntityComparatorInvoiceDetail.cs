/*
 * Carries the editable header of an invoice under comparison: the order it belongs to, supplier
 * names and identifier, amount, reference, date, payment terms and currencies.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EditEntityComparatorInvoiceDetail
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        /// <summary>
        /// Nullable decimal, so an invoice with no total stays null instead of 0.
        /// </summary>
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceIdentifier { get; set; }
        [DataMember]
        public string InvoiceSupplierName { get; set; }
        [DataMember]
        public string InvoiceSupplierId { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public int? PaymentTerms { get; set; }
        /// <summary>
        /// The two currency members are sent side by side, and the contract does no conversion
        /// between Currency and CoyCurrency.
        /// </summary>
        [DataMember]
        public string CoyCurrency { get; set; }
        [DataMember]
        public string CustomerCmpId { get; set; }
    }
}
