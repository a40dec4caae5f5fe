/*
 * Data contract for a memo on an invoice. It carries the memo itself (date, sender, recipient,
 * title, type, category, message and reply flag) alongside the invoice, its payee, supplier, port
 * and period, and the linked order. MemoDate and the amount members are non-nullable, so they
 * default to DateTime.MinValue and 0 when absent. The period dates, StatusCode and IsProformaInv
 * are nullable. Status appears several ways: the InvoiceStatusCodeId string, the StatusCode
 * number, the StatusDescription and StatusCategory text, and the InvoiceStatusCode enum, each set
 * on its own.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class InvoiceMemoResponse
    {
        [DataMember]
        public DateTime MemoDate { get; set; }
        [DataMember]
        public string SentFrom { get; set; }
        [DataMember]
        public string SentTo { get; set; }
        [DataMember]
        public string Title { get; set; }
        [DataMember]
        public string MemoType { get; set; }
        [DataMember]
        public bool ReplyRequired { get; set; }
        [DataMember]
        public string MemoCategory { get; set; }
        [DataMember]
        public string MemoId { get; set; }
        [DataMember]
        public string MemoMessage { get; set; }
        [DataMember]
        public bool IsMemoCreatedInSales { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string InvoiceCurrency { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string InvoicePaymentType { get; set; }
        [DataMember]
        public string InvoicePaymentMethod { get; set; }
        [DataMember]
        public string InvoiceStatusCodeId { get; set; }
        [DataMember]
        public string PayeeId { get; set; }
        [DataMember]
        public string PayeeName { get; set; }
        [DataMember]
        public string PortNo { get; set; }
        [DataMember]
        public DateTime? FromDate { get; set; }
        [DataMember]
        public DateTime? ToDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string OrderTitle { get; set; }
        [DataMember]
        public string OrderCurrency { get; set; }
        [DataMember]
        public string InvoiceSupplier { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string Project { get; set; }
        [DataMember]
        public bool? IsProformaInv { get; set; }
        [DataMember]
        public string InvoiceDocEttId { get; set; }
        [DataMember]
        public int? StatusCode { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string StatusCategory { get; set; }
        [DataMember]
        public decimal InvoiceAmount { get; set; }
        /// <summary>
        /// The enum type is written with global:: so its name resolves from the root namespace and
        /// cannot be captured by another InvoiceStatus visible here.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Enumerations.Accounts.InvoiceStatus InvoiceStatusCode { get; set; }
        /// <summary>
        /// PayeeType is non-nullable, so it holds the enum's 0 value when the sender omits it.
        /// </summary>
        [DataMember]
        public CompanyTypePriorityEnum PayeeType { get; set; }
        /// <summary>
        /// IsNegativeAmount is a separate flag; the class does not derive it from the sign of
        /// InvoiceAmount.
        /// </summary>
        [DataMember]
        public bool IsNegativeAmount { get; set; }
        [DataMember]
        public bool IsSalesInvoice { get; set; }
        /// <summary>
        /// POAmount, OrderFreightAmount, InvoiceTotalCost and OrderPackagingAmount are stored side
        /// by side; no total is computed from them here.
        /// </summary>
        [DataMember]
        public decimal POAmount { get; set; }
        [DataMember]
        public decimal OrderFreightAmount { get; set; }
        [DataMember]
        public decimal InvoiceTotalCost { get; set; }
        [DataMember]
        public decimal OrderPackagingAmount { get; set; }
    }
}
