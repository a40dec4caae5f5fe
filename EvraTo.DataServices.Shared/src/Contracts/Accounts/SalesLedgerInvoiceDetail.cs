/*
 * Carries one sales-ledger invoice record across a serialization boundary: invoice and customer
 * identifiers, amounts in invoice and functional terms, dates, status text with numeric codes, and
 * payment and bank details. Only members marked DataMember are serialized, each under its property
 * name as written, so renaming a property changes its serialized name. Most amounts, dates and
 * codes are nullable, so a missing value stays distinct from zero; the three plain int and bool
 * members cannot be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// With this attribute, DataContractSerializer includes only members marked DataMember; without
    /// it, the serializer would take every public read-write property.
    /// </summary>
    [DataContract]
    public class SalesLedgerInvoiceDetail
    {
        [DataMember]
        public string MaxAccountNumber { get; set; }

        /// <summary>
        /// this is distinct count of Sales invoice detail
        /// </summary>
        [DataMember]
        public int DetailsCount { get; set; }

        /// <summary>
        /// String here and string elsewhere in the class are the same System.String type, so the
        /// mixed spelling has no effect on serialization.
        /// </summary>
        [DataMember]
        public String InvoiceHeaderId { get; set; }

        [DataMember]
        public String DocumentId { get; set; }

        [DataMember]
        public String StatementGroup { get; set; }

        [DataMember]
        public String ManagementOffice { get; set; }

        [DataMember]
        public String Owner { get; set; }

        [DataMember]
        public String CustomerAccountingCompanyId { get; set; }

        [DataMember]
        public String CustomerId { get; set; }

        [DataMember]
        public String Customer { get; set; }

        [DataMember]
        public String CustomerType { get; set; }

        [DataMember]
        public String InvoiceNumber { get; set; }

        [DataMember]
        public String Description { get; set; }

        [DataMember]
        public String CurrencyID { get; set; }

        /// <summary>
        /// Nullable, so a null round-trips as null and stays distinct from an amount of 0.
        /// </summary>
        [DataMember]
        public decimal? InvoiceAmount { get; set; }

        [DataMember]
        public decimal? FunctionalAmount { get; set; }

        [DataMember]
        public decimal? ReceivedAmount { get; set; }

        [DataMember]
        public decimal? OutstandingAmount { get; set; }

        [DataMember]
        public DateTime? InvoiceDate { get; set; }

        [DataMember]
        public DateTime? DueDate { get; set; }

        [DataMember]
        public DateTime? PaidDate { get; set; }

        [DataMember]
        public String PayRunNo { get; set; }

        [DataMember]
        public DateTime? PostDate { get; set; }

        [DataMember]
        public String VoucherNumber { get; set; }

        [DataMember]
        public String Status { get; set; }

        /// <summary>
        /// The status text and its code are two independent members; nothing in this type keeps
        /// them in step, so whoever fills the object must set both.
        /// </summary>
        [DataMember]
        public int? StatusCode { get; set; }

        [DataMember]
        public String CustomerVoucherNumber { get; set; }

        [DataMember]
        public String CustomerStatus { get; set; }

        [DataMember]
        public int? CustomerStatusCode { get; set; }

        [DataMember]
        public String PayNoteNo { get; set; }

        [DataMember]
        public String BankCurrency { get; set; }

        [DataMember]
        public String InvoicePayType { get; set; }

        [DataMember]
        public String InvoicePayMethod { get; set; }

        [DataMember]
        public String BankAccount { get; set; }

        [DataMember]
        public int? NoOfInvoices { get; set; }

        [DataMember]
        public String InvoiceOrderNumber { get; set; }

        [DataMember]
        public String AccountingCompanyId { get; set; }

        [DataMember]
        public string JournalType { get; set; }

        [DataMember]
        public String CustomerInvoiceHeaderId { get; set; }

        /// <summary>
        /// DataMember has no Name here, so the property name as spelled is the serialized element
        /// name, and renaming it alone would stop it matching data written under the current name.
        /// </summary>
        [DataMember]
        public decimal? FuctionalOutstandingAmount { get; set; }

        [DataMember]
        public decimal? PaidAmount { get; set; }

        [DataMember]
        public decimal? FuctionalPaidAmount { get; set; }

        [DataMember]
        public String CustomerEffectiveClient { get; set; }

        /// <summary>
        /// A plain bool, so a missing value reads as false, not null; IsUnallocatedCash behaves the
        /// same way, and DetailsCount reads as 0.
        /// </summary>
        [DataMember]
        public bool MemoExists { get; set; }

        [DataMember]
        public DateTime? InvoicePaidDate { get; set; }

        [DataMember]
        public DateTime? InvoiceRecDate { get; set; }

        [DataMember]
        public DateTime? TravelDate { get; set; }

        [DataMember]
        public String AirCoy { get; set; }

        [DataMember]
        public String DocumentEttId { get; set; }

        [DataMember]
        public String SalesOrderNumber { get; set; }

        [DataMember]
        public bool IsUnallocatedCash { get; set; }
    }
}
