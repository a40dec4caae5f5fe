/*
 * Invoice comparator row that combines order, invoice, supplier and allocated-user details with
 * three enum-typed members (role, order status and comparator status) from the accounts, common
 * and purchasing enumerations.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Purchasing;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InvoiceComparatorConsDetailResponse
    {
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string AllocatedUserId { get; set; }
        /// <summary>
        /// If this is omitted from a message, the enum keeps its default value 0.
        /// </summary>
        [DataMember]
        public UserSecurityRole AllocatedUserRole { get; set; }
        /// <summary>
        /// This decimal is non-nullable, so a missing amount reads as 0 and cannot be told apart
        /// from a real zero.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string CurrencyID { get; set; }
        [DataMember]
        public string EttId { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public PurchaseOrderStatus OrderStatus { get; set; }
        [DataMember]
        public string Source { get; set; }
        [DataMember]
        public InvoiceComparatorStatus StatusInComparator { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        /// <summary>
        /// This int is nullable, so null is distinct from a credit period of 0.
        /// </summary>
        [DataMember]
        public int? SupplierCreditDays { get; set; }
        [DataMember]
        public string VoucherType { get; set; }
        [DataMember]
        public string AllocatedUserName { get; set; }
        /// <summary>
        /// The value can be true, false or null, so check HasValue before reading Value.
        /// </summary>
        [DataMember]
        public bool? IsProformaInv { get; set; }
    }
}
