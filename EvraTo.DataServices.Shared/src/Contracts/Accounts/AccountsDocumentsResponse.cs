/*
 * Defines flat data contracts for accounts operations: invoice rows with customer and payment
 * columns, a fixed-asset save result, transaction listing rows, filters for unrecorded-asset
 * searches, voucher lookups with document counts, and invoice detail lines. None of the types
 * holds logic or refers to another type in this file. Each is a property bag that
 * DataContractSerializer reads and writes by property name, so renaming a marked member changes
 * what every caller sends and receives. Nullable amounts, dates and flags let a sender leave a
 * value absent. Plain int, decimal and bool members always carry a value and fall back to zero or
 * false when omitted.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    /// <summary>
    /// Joins one invoice's figures with its customer's address and tax columns, payment and pay-run
    /// data, and free references, so a caller gets everything as separate members of one object.
    /// </summary>
    [DataContract]
    public class SalesLedgerInvoiceWithOtherDetailResponse
    {
        /// <summary>
        /// With no Order set on any DataMember, DataContractSerializer writes these members in
        /// alphabetical order rather than in declaration order, so consumers that depend on element
        /// position must use that order.
        /// </summary>
        [DataMember]
        public string MaxAccountNumber { get; set; }
        /// <summary>
        /// DetailsCount is a non-nullable int, so a row that never sets it still sends 0 and a
        /// reader cannot tell an empty count from an unfilled one, unlike the nullable NoOfInvoices
        /// below.
        /// </summary>
        [DataMember]
        public int DetailsCount { get; set; }
        [DataMember]
        public string InvoiceHeaderId { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string StatementGroup { get; set; }
        [DataMember]
        public string ManagementOffice { get; set; }
        [DataMember]
        public string Owner { get; set; }
        [DataMember]
        public string CustomerAccountingCompanyId { get; set; }
        [DataMember]
        public string CustomerId { get; set; }
        [DataMember]
        public string Customer { get; set; }
        [DataMember]
        public string CustomerType { get; set; }
        [DataMember]
        public string InvoiceNumber { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string CurrencyID { get; set; }
        /// <summary>
        /// These amounts are nullable, so an absent figure reads back as null rather than 0m.
        /// Lifted arithmetic propagates that null: 100m + null gives null, not 100m, so code that
        /// sums these members must handle null first.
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
        public string PayRunNo { get; set; }
        [DataMember]
        public DateTime? PostDate { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string Status { get; set; }
        /// <summary>
        /// StatusCode is carried beside the Status text, and CustomerStatusCode beside
        /// CustomerStatus, as independent members; nothing in this type keeps a text and its code
        /// in step.
        /// </summary>
        [DataMember]
        public int? StatusCode { get; set; }
        [DataMember]
        public string CustomerVoucherNumber { get; set; }
        [DataMember]
        public string CustomerStatus { get; set; }
        [DataMember]
        public int? CustomerStatusCode { get; set; }
        [DataMember]
        public string PayNoteNo { get; set; }
        [DataMember]
        public string BankCurrency { get; set; }
        [DataMember]
        public string InvoicePayType { get; set; }
        [DataMember]
        public string InvoicePayMethod { get; set; }
        [DataMember]
        public string BankAccount { get; set; }
        [DataMember]
        public int? NoOfInvoices { get; set; }
        [DataMember]
        public string InvoiceOrderNumber { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string JournalType { get; set; }
        [DataMember]
        public string CustomerInvoiceHeaderId { get; set; }
        /// <summary>
        /// Each member is serialized under its exact property name, spelling included; renaming one
        /// needs DataMember Name set to the current name to keep existing callers working.
        /// </summary>
        [DataMember]
        public decimal? FuctionalOutstandingAmount { get; set; }
        [DataMember]
        public decimal? PaidAmount { get; set; }
        [DataMember]
        public decimal? FuctionalPaidAmount { get; set; }
        [DataMember]
        public string CustomerEffectiveClient { get; set; }
        [DataMember]
        public string CustomerAddress { get; set; }
        [DataMember]
        public string CustomerTown { get; set; }
        [DataMember]
        public string CustomerState { get; set; }
        [DataMember]
        public string CustomerPostcode { get; set; }
        [DataMember]
        public string CustomerCountry { get; set; }
        [DataMember]
        public string CustomerVatTax { get; set; }
        [DataMember]
        public string CustomerAuxiliarycode { get; set; }
        [DataMember]
        public DateTime? InvoicePromisedDate { get; set; }
        /// <summary>
        /// MemoExists is a plain bool, so it deserializes to false whenever a sender omits it.
        /// </summary>
        [DataMember]
        public bool MemoExists { get; set; }
        [DataMember]
        public string BusinessStream { get; set; }
        [DataMember]
        public string VesselType { get; set; }
        /// <summary>
        /// Ref1 to Ref3 are opaque strings; no format or length is enforced on them here.
        /// </summary>
        [DataMember]
        public string Ref1 { get; set; }
        [DataMember]
        public string Ref2 { get; set; }
        [DataMember]
        public string Ref3 { get; set; }
        [DataMember]
        public string CostCenter { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
    }

    /// <summary>
    /// Carries two voucher number strings and a FixedAssetStatus value back to the caller after a
    /// fixed-asset details save.
    /// </summary>
    [DataContract]
    public class SaveFixedAssetsDetailResponse
    {
        [DataMember]
        public string GLVoucherNo { get; set; }
        [DataMember]
        public string GLImpairementVoucherNo { get; set; }
        [DataMember]
        public FixedAssetStatus AssetStatus { get; set; }
    }

    /// <summary>
    /// Flattens one transaction row and its Jrn-prefixed columns into a single object, with
    /// DocumentCount and DocumentId describing attached documents.
    /// </summary>
    [DataContract]
    public class TransactionListDetail
    {
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public DateTime? GltDateTran { get; set; }
        [DataMember]
        public string GltVoucher { get; set; }
        /// <summary>
        /// DocumentCount defaults to 0 and DocumentId is a separate string; nothing here ties a
        /// count of 0 to a null id or the reverse.
        /// </summary>
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public string DocumentId { get; set; }
        [DataMember]
        public string GltPayrunno { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string GltRef { get; set; }
        [DataMember]
        public string GltText { get; set; }
        /// <summary>
        /// The four Glt amount members are independent nullable decimals; this type does no
        /// conversion or reconciliation between them.
        /// </summary>
        [DataMember]
        public decimal? GltAmountOrig { get; set; }
        [DataMember]
        public decimal? GltAmountBaseUsd { get; set; }
        /// <summary>
        /// GltOpen is a nullable int rather than a bool, so it can hold null or any integer; no
        /// range is enforced here.
        /// </summary>
        [DataMember]
        public int? GltOpen { get; set; }
        [DataMember]
        public decimal? GltAmountBase { get; set; }
        [DataMember]
        public decimal? GltAmountLocal { get; set; }
        [DataMember]
        public string JrnType { get; set; }
        [DataMember]
        public string JrnShortDesc { get; set; }
        [DataMember]
        public string JrnDesc { get; set; }
        [DataMember]
        public string JrnCategory { get; set; }
        [DataMember]
        public string InhSupInv { get; set; }
        [DataMember]
        public string TaxCode { get; set; }
        [DataMember]
        public string GltOrder { get; set; }
        [DataMember]
        public string DocumentEttId { get; set; }
    }

    /// <summary>
    /// The two nullable flags each have three states: true, false, or null when the caller leaves
    /// them unset. How the receiving service reads null is decided by the receiving service, not by
    /// this type.
    /// </summary>
    [DataContract]
    public class UnrecordedAssetsLedgerRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VoucherId { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public bool? IsFetchExcludedAsset { get; set; }
        [DataMember]
        public bool? IsForGRNIVoucher { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
    }

    /// <summary>
    /// IsFetchExcludedAsset can be null, but IsSearchLineCoyId is a plain bool that arrives as
    /// false whenever the caller omits it.
    /// </summary>
    [DataContract]
    public class UnrecordedAssetsRequest
    {
        [DataMember]
        public string VoucherId { get; set; }
        [DataMember]
        public string Supplier { get; set; }
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public bool? IsFetchExcludedAsset { get; set; }
        [DataMember]
        public bool IsSearchLineCoyId { get; set; }
    }

    /// <summary>
    /// Pairs an account code with its account and chart descriptions. DoesNotExistInChart is a
    /// nullable bool, so it can be true, false or left null.
    /// </summary>
    public class UsedByClientMasterPreview
    {
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string ChartDescription { get; set; }
        [DataMember]
        public bool? DoesNotExistInChart { get; set; }
    }

    /// <summary>
    /// Summarizes the documents attached to one voucher: the count, an invoice document id, a
    /// user-supplied file name and several further id strings.
    /// </summary>
    [DataContract]
    public class VoucherDocumentCount
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
        /// <summary>
        /// DocumentCount is non-nullable, so an unset summary reports 0 documents.
        /// </summary>
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string UserDefinedFileName { get; set; }
        /// <summary>
        /// IsCloud is false whenever it is not set, so a missing value reads the same as an
        /// explicit false.
        /// </summary>
        [DataMember]
        public bool IsCloud { get; set; }
        [DataMember]
        public string InvoiceDocumentEttId { get; set; }
        [DataMember]
        public string DocumentEtxId { get; set; }
    }

    /// <summary>
    /// Identifies a voucher by company and voucher number, with an optional pay-run number, journal
    /// type, transaction date and chart header id. TransactionDate is nullable, so it can be left
    /// null.
    /// </summary>
    [DataContract]
    public class VoucherRequest
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string PayrunNumber { get; set; }
        [DataMember]
        public JournalType? JournalType { get; set; }
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string ChartHeaderId { get; set; }
    }

    /// <summary>
    /// Describes one detail line. Amount and AmountBase are plain decimals that default to 0, while
    /// AmountUSD, IndAdvanceAmount, Amt and AmtBase are nullable and can be absent.
    /// </summary>
    [DataContract]
    public class InvDetail
    {
        [DataMember]
        public string AccountId { get; set; }
        [DataMember]
        public decimal Amount { get; set; }
        [DataMember]
        public decimal AmountBase { get; set; }
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string Text { get; set; }
        /// <summary>
        /// AuxiliaryCount and RecordNumber are non-nullable ints, so a line that never sets them
        /// reports 0.
        /// </summary>
        [DataMember]
        public int AuxiliaryCount { get; set; }
        [DataMember]
        public string POAccountType { get; set; }
        [DataMember]
        public decimal? AmountUSD { get; set; }
        [DataMember]
        public string RechargeCode { get; set; }
        [DataMember]
        public string RechargeType { get; set; }
        [DataMember]
        public bool HasRecoveryLines { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public decimal? IndAdvanceAmount { get; set; }
        /// <summary>
        /// IsCreditLine and HasRecoveryLines are plain bools, so they read as false when omitted.
        /// Nothing here ties IsCreditLine to the sign of Amount.
        /// </summary>
        [DataMember]
        public bool IsCreditLine { get; set; }
        [DataMember]
        public string IndVoyCode { get; set; }
        [DataMember]
        public int RecordNumber { get; set; }
        [DataMember]
        public string IndLineCoyId { get; set; }
        /// <summary>
        /// Amt, AmtBase and AccId sit beside Amount, AmountBase and AccountId as separate members;
        /// this type keeps no link between the paired values, so each pair can differ.
        /// </summary>
        [DataMember]
        public decimal? Amt { get; set; }
        [DataMember]
        public decimal? AmtBase { get; set; }
        [DataMember]
        public string AccId { get; set; }
    }
}
