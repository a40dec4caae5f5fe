/*
 * Carries one invoice's details as seen against an order: amounts, four tax fields plus
 * InvoiceTaxAmount, comparator warnings, dispute details and a nested EntityComparatorOrderDetail.
 * Most amounts are nullable decimals, so missing figures stay null. The authorisation flags and
 * AuthorisationLevel are non-nullable.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderInvoiceComparatorDetail
    {
        /// <summary>
        /// Null until assigned. Each entry is an EntityComparatorWarning, the same type used by
        /// EntityInvoiceComparatorDetail.WarningList.
        /// </summary>
        [DataMember]
        public List<EntityComparatorWarning> ComparatorWarningDetails { get; set; }
        [DataMember]
        public int? InvoiceStatus { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string InvoiceCurrency { get; set; }
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public decimal? MaterialsServicesAmount { get; set; }
        [DataMember]
        public decimal? FreightAmount { get; set; }
        /// <summary>
        /// Tax1 to Tax4 and InvoiceTaxAmount are separate nullable values, and no member sums them.
        /// When adding decimal? values, a null operand nulls the whole result: Tax1 = 5 with Tax2 =
        /// null gives a Tax1 + Tax2 of null, not 5.
        /// </summary>
        [DataMember]
        public decimal? Tax1 { get; set; }
        [DataMember]
        public decimal? Tax2 { get; set; }
        [DataMember]
        public decimal? Tax3 { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public DateTime InvoiceDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        [DataMember]
        public EntityComparatorWarningPriority ComparatorWarningType { get; set; }
        [DataMember]
        public string DocumentIdentifier { get; set; }
        [DataMember]
        public decimal? TotalAmountInUSD { get; set; }
        [DataMember]
        public decimal? FreightInUSD { get; set; }
        /// <summary>
        /// Typed EntityInvoiceComparatorStatus, whereas
        /// EntityInvoiceComparatorDetail.StatusInComparator is an int. Copying a value between the
        /// two therefore needs a conversion.
        /// </summary>
        [DataMember]
        public EntityInvoiceComparatorStatus StatusInComparator { get; set; }
        [DataMember]
        public int? PaymentTerms { get; set; }
        [DataMember]
        public bool IsAuthorised { get; set; }
        [DataMember]
        public bool IsPartInvoice { get; set; }
        /// <summary>
        /// A plain int that defaults to 0 when not sent, alongside the non-nullable IsAuthorised
        /// and IsPartInvoice flags.
        /// </summary>
        [DataMember]
        public int AuthorisationLevel { get; set; }
        [DataMember]
        public string DisputeReason { get; set; }
        [DataMember]
        public string DisputeComment { get; set; }
        [DataMember]
        public string DisputedBy { get; set; }
        [DataMember]
        public DateTime? DisputedDate { get; set; }
        [DataMember]
        public bool IsFinalInvoice { get; set; }
        [DataMember]
        public string JournalTypeId { get; set; }
        [DataMember]
        public EntityComparatorOrderDetail ComparatorOrderDetail { get; set; }
        [DataMember]
        public decimal? Tax4 { get; set; }
        [DataMember]
        public decimal? InvoiceTaxAmount { get; set; }
    }
}
