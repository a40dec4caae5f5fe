/*
 * Flattened purchase ledger invoice row: amounts in invoice and base currency, ledger and invoice
 * dates, voucher and pay run references, status, supplier and company address details, reference
 * fields and document links.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class EntPurchaseLedgerInvoiceDetailResponse
    {
        /// <summary>
        /// Property names become the serialized member names, so renaming one, such as
        /// AccountingCompanyID, changes the contract that callers see.
        /// </summary>
        [DataMember]
        public string AccountingCompanyID { get; set; }
        /// <summary>
        /// Both amounts are nullable decimals, so either may be missing rather than zero.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }
        [DataMember]
        public decimal? AmountBase { get; set; }
        [DataMember]
        public string CurrencyID { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        /// <summary>
        /// All the dates in this row are nullable DateTime values, so any of them may be null.
        /// </summary>
        [DataMember]
        public DateTime? DatePaidLedger { get; set; }
        /// <summary>
        /// InvoiceNumber, InvoiceText and InvoiceOrderNumber are separate free strings, and this
        /// class does not validate any of them.
        /// </summary>
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string InvoiceText { get; set; }
        [DataMember]
        public DateTime? DateInvoice { get; set; }
        [DataMember]
        public DateTime? DatePostedLedger { get; set; }
        [DataMember]
        public string PayRunNo { get; set; }
        [DataMember]
        public DateTime? DateInvoiceDue { get; set; }
        [DataMember]
        public DateTime? RecordedDate { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        /// <summary>
        /// Status and StatusCode are both strings, so the status travels as text rather than as an
        /// enumeration.
        /// </summary>
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string StatusCode { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string SupplierCode { get; set; }
        [DataMember]
        public string VoucherType { get; set; }
        [DataMember]
        public string VoucherTypeDesc { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        /// <summary>
        /// Nullable, so a supplier without credit days sends null rather than zero.
        /// </summary>
        [DataMember]
        public int? SupplierCreditDays { get; set; }
        [DataMember]
        public string RemittanceAdviceDocumentId { get; set; }
        [DataMember]
        public string InvoiceOrderNumber { get; set; }
        [DataMember]
        public string AstId { get; set; }
        [DataMember]
        public string InhOrigin { get; set; }
        /// <summary>
        /// The address fields sit flat on the row rather than inside a nested address object.
        /// </summary>
        [DataMember]
        public string CompanyAddress { get; set; }
        [DataMember]
        public string CompanyTown { get; set; }
        [DataMember]
        public string CompanyState { get; set; }
        [DataMember]
        public string CompanyPostCode { get; set; }
        [DataMember]
        public string CountryDesc { get; set; }
        [DataMember]
        public string CompanyVatTaxNumber { get; set; }
        [DataMember]
        public string CompanyAuxiliaryCode { get; set; }
        [DataMember]
        public string MatchingInvoiceId { get; set; }
        [DataMember]
        public string MaxAccountNumber { get; set; }
        [DataMember]
        public string SupplierTypeDescription { get; set; }
        [DataMember]
        public string ProtasInvNumber { get; set; }
        [DataMember]
        public string Ref1 { get; set; }
        [DataMember]
        public string Ref2 { get; set; }
        [DataMember]
        public string Ref3 { get; set; }
        [DataMember]
        public string CostCenter { get; set; }
        [DataMember]
        public string VesselAux { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
        /// <summary>
        /// DetailsCount and MemoExists are non-nullable, so they are zero and false when unset.
        /// </summary>
        [DataMember]
        public int DetailsCount { get; set; }
        [DataMember]
        public bool MemoExists { get; set; }
    }
}
