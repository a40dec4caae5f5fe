/*
 * Carries one row of invoice-against-order comparison data as a data contract. Every property is a
 * [DataMember] with no Name or Order, so DataContractSerializer writes each one under its own
 * property name and in alphabetical order. The order-side and invoice-side amounts are nullable
 * decimals. The USD figures, flags, counts and dates are non-nullable, so they fall back to 0,
 * false or default(DateTime) when a sender omits them.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityInvoiceComparatorDetail
    {
        /// <summary>
        /// Typed as EntityInvoiceComparatorStatus, which is separate from the int
        /// StatusInComparator and the string StatusDescription below. Nothing in this class keeps
        /// the three in step.
        /// </summary>
        [DataMember]
        public EntityInvoiceComparatorStatus ComparatorStatusEnum { get; set; }
        /// <summary>
        /// The delivery and goods/service amounts are decimal?, so null means no value was sent,
        /// which is different from a real 0. Arithmetic on them lifts nulls: an OrderDeliveryAmount
        /// of 5 plus a null InvoiceDeliveryAmount gives null, not 5.
        /// </summary>
        [DataMember]
        public decimal? InvoiceDeliveryAmount { get; set; }
        [DataMember]
        public decimal? InvoiceGoodsServiceAmount { get; set; }
        [DataMember]
        public decimal? OrderDeliveryAmount { get; set; }
        [DataMember]
        public decimal? OrderGoodsServiceAmount { get; set; }
        /// <summary>
        /// Has no initializer, so WarningList is null rather than empty until it is assigned,
        /// including after deserializing a message that omits it.
        /// </summary>
        [DataMember]
        public List<EntityComparatorWarning> WarningList { get; set; }
        [DataMember]
        public string EicId { get; set; }
        [DataMember]
        public string JournalTypeId { get; set; }
        [DataMember]
        public string JournalTypeDescription { get; set; }
        [DataMember]
        public string AccountingCompanyName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string PatIdPriority { get; set; }
        [DataMember]
        public string OrderCurrency { get; set; }
        [DataMember]
        public decimal? OrderGoodsServiceAmountReceived { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string PurchOrderSupplierId { get; set; }
        [DataMember]
        public string OrderSupplier { get; set; }
        [DataMember]
        public string InvoiceSupplierId { get; set; }
        [DataMember]
        public string InvoiceSupplier { get; set; }
        [DataMember]
        public string InvoiceCurrency { get; set; }
        [DataMember]
        public decimal? InvoiceTaxAmount { get; set; }
        [DataMember]
        public decimal? InvoiceTotalAmount { get; set; }
        [DataMember]
        public string EosId { get; set; }
        [DataMember]
        public string EosDescription { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public DateTime? SupplierDeliveryDate { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public int? SupplierCreditDays { get; set; }
        [DataMember]
        public string Allocated { get; set; }
        [DataMember]
        public string OrderType { get; set; }
        [DataMember]
        public string UmiId { get; set; }
        [DataMember]
        public bool IsCompanyInActive { get; set; }
        /// <summary>
        /// InvoiceDate and DueDate are non-nullable, so an unset value holds default(DateTime),
        /// which is DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime InvoiceDate { get; set; }
        [DataMember]
        public EntityComparatorWarningPriority ComparatorWarningType { get; set; }
        /// <summary>
        /// Unlike the nullable amounts above, the USD amounts and FreightLimit are plain decimals.
        /// An omitted value arrives as 0, so zero and absent cannot be told apart.
        /// </summary>
        [DataMember]
        public decimal InvoiceDeliveryAmountInUSD { get; set; }
        [DataMember]
        public decimal FreightLimit { get; set; }
        [DataMember]
        public int StatusInComparator { get; set; }
        [DataMember]
        public decimal InvoiceGoodsServiceAmountUSD { get; set; }
        [DataMember]
        public bool IsAuthorised { get; set; }
        [DataMember]
        public bool IsPartInvoice { get; set; }
        [DataMember]
        public int AuthorisationLevel { get; set; }
        [DataMember]
        public DateTime DueDate { get; set; }
        [DataMember]
        public bool IsFinalInvoice { get; set; }
        [DataMember]
        public decimal InvoiceTotalAmountUSD { get; set; }
        [DataMember]
        public bool IsAuthAllowed { get; set; }
    }
}
