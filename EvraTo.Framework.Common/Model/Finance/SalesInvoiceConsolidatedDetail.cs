/*
 * Consolidated sales invoice row with voucher, document and header identifiers and source and
 * destination companies. It carries amounts in invoice and functional currency, paid and
 * outstanding amounts, dates, and status as both text and code.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesInvoiceConsolidatedDetail
    {
        [DataMember]
        public string DocumentEttId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        [DataMember]
        public string MaxAccountNumber { get; set; }
        /// <summary>
        /// Nullable count, paired with MaxAccountNumber, which is a string.
        /// </summary>
        [DataMember]
        public int? DetailsCount { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string DestinationCompanyId { get; set; }
        [DataMember]
        public string DestinationCompanyName { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CurrencyID { get; set; }
        /// <summary>
        /// Invoice, paid and outstanding amounts each have a functional-currency twin. All are
        /// stored independently, and OutstandingAmount is not computed from InvoiceAmount minus
        /// PaidAmount here.
        /// </summary>
        [DataMember]
        public decimal? InvoiceAmount { get; set; }
        [DataMember]
        public decimal? FunctionalAmount { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public DateTime? DueDate { get; set; }
        /// <summary>
        /// All dates are nullable, so PaidDate and the others can be null instead of
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? PaidDate { get; set; }
        [DataMember]
        public string PayRunNo { get; set; }
        [DataMember]
        public DateTime? PostDate { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string CustomerType { get; set; }
        [DataMember]
        public string InvoiceOrderNumber { get; set; }
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public decimal? PaidAmount { get; set; }
        [DataMember]
        public decimal? FuncPaidAmount { get; set; }
        /// <summary>
        /// Plain int, so an unset StatusCode reads 0, whereas PurchaseLedgerInvConsResponse uses
        /// int? for its member of the same name.
        /// </summary>
        [DataMember]
        public int StatusCode { get; set; }
        [DataMember]
        public decimal? OutstandingAmount { get; set; }
        [DataMember]
        public decimal? FuncOutstandingAmount { get; set; }
        [DataMember]
        public decimal? VATAmount { get; set; }
    }
}
