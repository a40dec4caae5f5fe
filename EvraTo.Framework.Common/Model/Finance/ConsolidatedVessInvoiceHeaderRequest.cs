/*
 * A request for one invoice header together with its detail lines. It carries source and
 * destination company and Coy ids, department, country, currency, bank detail, default tax code,
 * invoice and tax point dates, a total, credit note reason fields and a reversal reference. Detail
 * lines travel as ConsolidatedVessInvoiceDetailRequest items, and a separate string list carries
 * IndId values named for deletion.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class ConsolidatedVessInvoiceHeaderRequest
    {
        /// <summary>
        /// A null list and an empty list serialize differently, so a receiver may see either one.
        /// </summary>
        [DataMember]
        public List<ConsolidatedVessInvoiceDetailRequest> ConsolidatedVessInvoiceDetailTemporaries { get; set; }
        [DataMember]
        public int Attribute { get; set; }
        [DataMember]
        public string BankDetailId { get; set; }
        [DataMember]
        public string CountryId { get; set; }
        [DataMember]
        public string CurrencyId { get; set; }
        [DataMember]
        public string DefaultTaxCode { get; set; }
        [DataMember]
        public string DepartmentId { get; set; }
        [DataMember]
        public string DestinationCompanyId { get; set; }
        [DataMember]
        public string DestinationCoyId { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string InvId { get; set; }
        [DataMember]
        public string InvoiceAddressPreamble { get; set; }
        [DataMember]
        public string InvoiceCreditNoteReason { get; set; }
        [DataMember]
        public string InvoiceCreditNoteReasonCategoryId { get; set; }
        [DataMember]
        public string InvoiceCustomerRefNumber { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public List<string> InvoiceDetailLinesIndIdToDelete { get; set; }
        [DataMember]
        public string NoteDescription { get; set; }
        /// <summary>
        /// PaymentTerm is a plain int that defaults to 0 when absent, whereas
        /// ReversedInvoiceAttribute is nullable.
        /// </summary>
        [DataMember]
        public int PaymentTerm { get; set; }
        [DataMember]
        public int? ReversedInvoiceAttribute { get; set; }
        [DataMember]
        public string ReversedInvoiceId { get; set; }
        [DataMember]
        public string SourceCompanyId { get; set; }
        [DataMember]
        public string SourceCoyId { get; set; }
        [DataMember]
        public DateTime? TaxPointDate { get; set; }
        /// <summary>
        /// Total is a nullable decimal carried alongside the lines, and nothing in this class
        /// recomputes it from them.
        /// </summary>
        [DataMember]
        public decimal? Total { get; set; }
    }
}
