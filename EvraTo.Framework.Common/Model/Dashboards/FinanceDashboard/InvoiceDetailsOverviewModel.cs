/*
 * Carries the supplier, dates and amounts of one invoice, followed by its payment type, method,
 * run and note numbers and its bank figures. All of these are DataMembers added on top of
 * BaseViewModel.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Model.Dashboards.FinanceDashboard
{
    /// <summary>
    /// An invoice row of the entity invoice overview, as the finance dashboard service returns it.
    /// </summary>
    [DataContract]
    public class InvoiceDetailsOverviewModel : BaseViewModel
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string SupplierCompanyName { get; set; }
        /// <summary>
        /// InhStatus is an int? here but a string in the senior management row classes, so values
        /// cannot be copied between them without conversion.
        /// </summary>
        [DataMember]
        public int? InhStatus { get; set; }
        [DataMember]
        public string InhId { get; set; }
        [DataMember]
        public DateTime? InvoiceSupplyDate { get; set; }
        [DataMember]
        public DateTime? InvoiceDueDate { get; set; }
        [DataMember]
        public string InvoiceCurId { get; set; }
        [DataMember]
        public decimal? InvoiceAmount { get; set; }
        /// <summary>
        /// Spelled InvoiceAmountUsd here, while the senior management rows use InvoiceAmountUSD.
        /// Data contract member names are case-sensitive, so the two do not bind to each other.
        /// </summary>
        [DataMember]
        public decimal? InvoiceAmountUsd { get; set; }
        [DataMember]
        public string InvoiceVoucherNumber { get; set; }
        [DataMember]
        public string InvoiceSupplierRefNumber { get; set; }
        [DataMember]
        public string InvoicePayType { get; set; }
        [DataMember]
        public string InvoicePayMethod { get; set; }
        [DataMember]
        public string InvoicePayRunNumber { get; set; }
        [DataMember]
        public string InvoicePayNoteNumber { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public DateTime? InvoicePostDate { get; set; }
        /// <summary>
        /// The discounted payment amount, the discounted bank amount and the bank amount are
        /// separate nullable values. Nothing in this class derives any of them from another or from
        /// InvoiceAmount.
        /// </summary>
        [DataMember]
        public decimal? DiscountedPaymentAmount { get; set; }
        [DataMember]
        public decimal? DiscountedBankAmount { get; set; }
        [DataMember]
        public decimal? BankAmount { get; set; }
        [DataMember]
        public string BankCurrency { get; set; }
        [DataMember]
        public DateTime? InvoiceDatePaymentSelected { get; set; }
        /// <summary>
        /// A plain bool, so it is false unless set.
        /// </summary>
        [DataMember]
        public bool IsMultiCurrency { get; set; }
    }
}
