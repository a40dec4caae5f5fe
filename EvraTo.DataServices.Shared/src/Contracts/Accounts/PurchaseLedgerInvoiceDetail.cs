/*
 * Describes one purchase-ledger invoice row as a WCF data contract, with every property tagged
 * DataMember so DataContractSerializer carries all of them under their property names. No
 * DataMember sets Order, so members go on the wire in alphabetical order rather than the order
 * written here. Reordering the properties therefore changes nothing on the wire, but renaming one
 * changes its serialized element.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class PurchaseLedgerInvoiceDetail
    {
        [DataMember]
        public string MaxAccountNumber { get; set; }

        /// <summary>
        /// Non-nullable int, like TranLineCount further down, so both read as 0 when the sender
        /// omits them.
        /// </summary>
        [DataMember]
        public int DetailsCount { get; set; }

        [DataMember]
        public CompanyTypePriorityEnum SupplierType { get; set; }

        [DataMember]
        public string AccountingCompanyID { get; set; }

        [DataMember]
        public string VesselName { get; set; }

        [DataMember]
        public string SupplierName { get; set; }

        [DataMember]
        public string SupplierCode { get; set; }

        [DataMember]
        public string CurrencyID { get; set; }

        /// <summary>
        /// Amount and AmountBase are nullable decimals, so lifted arithmetic on them yields null
        /// whenever either operand is null. When totalling rows, coalesce them first.
        /// </summary>
        [DataMember]
        public decimal? Amount { get; set; }

        [DataMember]
        public decimal? AmountBase { get; set; }

        [DataMember]
        public DateTime? DatePaidLedger { get; set; }

        [DataMember]
        public string PayRunNo { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public string InvoiceText { get; set; }

        [DataMember]
        public DateTime? DateInvoice { get; set; }

        [DataMember]
        public DateTime? DatePostedLedger { get; set; }

        [DataMember]
        public DateTime? DateInvoiceDue { get; set; }

        [DataMember]
        public DateTime? RecordedDate { get; set; }

        [DataMember]
        public string VoucherNumber { get; set; }

        [DataMember]
        public string Status { get; set; }

        /// <summary>
        /// Held as a string here, while PaymentRunDetail.StatusCode is int?, so values cannot be
        /// assigned across the two without parsing.
        /// </summary>
        [DataMember]
        public string StatusCode { get; set; }

        [DataMember]
        public string VoucherType { get; set; }

        [DataMember]
        public string VoucherTypeDesc { get; set; }

        [DataMember]
        public string DocumentId { get; set; }

        [DataMember]
        public string InvoiceHeaderId { get; set; }

        /// <summary>
        /// Nullable, so null (no value supplied) stays distinct from 0 days.
        /// </summary>
        [DataMember]
        public int? SupplierCreditDays { get; set; }

        [DataMember]
        public string RemittanceAdviceDocumentId { get; set; }

        [DataMember]
        public string MatchingInvoiceId { get; set; }

        [DataMember]
        public string InvoiceOrderNumber { get; set; }

        [DataMember]
        public string JournalType { get; set; }

        [DataMember]
        public string InhOrigin { get; set; }

        [DataMember]
        public string AstId { get; set; }

        [DataMember]
        public string PortName { get; set; }

        [DataMember]
        public string VoyageCode { get; set; }

        /// <summary>
        /// IsApplicableForDiscount and MemoExists are plain bools, so a row that never set them
        /// reads as false.
        /// </summary>
        [DataMember]
        public bool IsApplicableForDiscount { get; set; }

        [DataMember]
        public bool MemoExists { get; set; }

        [DataMember]
        public DateTime? TravelDate { get; set; }

        [DataMember]
        public string AirCoy { get; set; }

        [DataMember]
        public string VesselAux { get; set; }

        [DataMember]
        public string SupplierTypeDescription { get; set; }

        [DataMember]
        public DateTime? PromiseDate { get; set; }

        [DataMember]
        public DateTime? ApprovedDate { get; set; }

        [DataMember]
        public string ManagementOffice { get; set; }

        [DataMember]
        public string DocumentEttId { get; set; }

        /// <summary>
        /// Three-state flag: true, false, or null when the sender did not supply it.
        /// </summary>
        [DataMember]
        public bool? IsProformaInv { get; set; }

        [DataMember]
        public string AstSubType { get; set; }

        [DataMember]
        public DateTime? ApprovedOn { get; set; }

        [DataMember]
        public int TranLineCount { get; set; }

        [DataMember]
        public string MultipleAccountCodes { get; set; }
    }
}
