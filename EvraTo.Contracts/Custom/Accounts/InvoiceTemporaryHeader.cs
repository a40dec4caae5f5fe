/*
 * Holds a temporary invoice header: its lines, company and customer ids, numbers, bank, currency,
 * dates, payment terms, approval stamps and descriptive text. All members are plain settable
 * properties. InvoiceDetails is a list of InvoiceTemporaryDetail, and nothing here derives header
 * totals from those lines.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class InvoiceTemporaryHeader
    {
        /// <summary>
        /// Null unless set or received; the header does not create the list itself.
        /// </summary>
        [DataMember]
        public List<InvoiceTemporaryDetail> InvoiceDetails { get; set; }
        [DataMember]
        public string ClientCompanyId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        /// <summary>
        /// A plain int, so an unset status attribute reads 0.
        /// </summary>
        [DataMember]
        public int StatusAttribute { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string PONumber { get; set; }
        [DataMember]
        public string BankName { get; set; }
        /// <summary>
        /// Stored independently; it is not summed from InvoiceDetails' Amount or BaseAmount.
        /// </summary>
        [DataMember]
        public decimal? InvoiceTotal { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        /// <summary>
        /// Nullable, so absent terms are null rather than 0.
        /// </summary>
        [DataMember]
        public int? PaymentTerms { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public DateTime? CreatedOn { get; set; }
        [DataMember]
        public string ApprovedBy { get; set; }
        [DataMember]
        public DateTime? ApprovedOn { get; set; }
        [DataMember]
        public string BankId { get; set; }
        [DataMember]
        public string TemplateDescription { get; set; }
        [DataMember]
        public string TaxRegime { get; set; }
        [DataMember]
        public string HeaderDescription { get; set; }
    }
}
