/*
 * Invoice summary with company, status, supplier, currency, amounts and ledger dates, plus a
 * proforma flag, a line count and pay run, pay note, purchase order and voucher references.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class InvoiceDetailsResponse
    {
        /// <summary>
        /// All member names are camel-case, and data member names are case-sensitive, so payloads
        /// must use these exact spellings, such as accountingCompanyID with a capital ID.
        /// </summary>
        [DataMember]
        public string accountingCompanyID { get; set; }
        [DataMember]
        public string astId { get; set; }
        [DataMember]
        public decimal? baseAmount { get; set; }
        [DataMember]
        public string createdByUserId { get; set; }
        [DataMember]
        public string currencyId { get; set; }
        /// <summary>
        /// Every date here is nullable, so null stays distinct from DateTime.MinValue for each one.
        /// </summary>
        [DataMember]
        public DateTime? dateCreated { get; set; }
        [DataMember]
        public DateTime? datePaidLedger { get; set; }
        [DataMember]
        public DateTime? datePostedLedger { get; set; }
        [DataMember]
        public DateTime? dateRecordedLedger { get; set; }
        [DataMember]
        public DateTime? invSupplierDate { get; set; }
        [DataMember]
        public decimal? invoiceAmount { get; set; }
        [DataMember]
        public DateTime? invoiceDueDate { get; set; }
        [DataMember]
        public string invoiceId { get; set; }
        [DataMember]
        public string invoiceNumber { get; set; }
        /// <summary>
        /// isProforma, statusId and transactionLinesCount are non-nullable, so omitted values read
        /// as false or 0.
        /// </summary>
        [DataMember]
        public bool isProforma { get; set; }
        [DataMember]
        public string journalType { get; set; }
        [DataMember]
        public string payNoteNo { get; set; }
        [DataMember]
        public string payRunNo { get; set; }
        [DataMember]
        public string purchaseOrderNumber { get; set; }
        /// <summary>
        /// status and statusId are independent members, and nothing in this type keeps the text and
        /// the number in step.
        /// </summary>
        [DataMember]
        public string status { get; set; }
        [DataMember]
        public int statusId { get; set; }
        [DataMember]
        public string supplierId { get; set; }
        [DataMember]
        public string supplierName { get; set; }
        [DataMember]
        public int transactionLinesCount { get; set; }
        [DataMember]
        public string voucherNo { get; set; }
        [DataMember]
        public string voucherOrigin { get; set; }
        [DataMember]
        public string voucherType { get; set; }
    }
}
