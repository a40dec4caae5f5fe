/*
 * Data contract of one line in a consolidated prepayment listing. It names the voucher and invoice
 * the line comes from, the supplier, account and journal type, and the posting and invoice dates.
 * InvoiceAmount sits beside CurId and BaseInvoiceAmount beside BaseCurId.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.Accounts
{
    [DataContract]
    public class ConsolidatedPrepaymentLineDetailResponse
    {
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string DocumentIdentifier { get; set; }
        [DataMember]
        public decimal InvoiceAmount { get; set; }
        [DataMember]
        public string AccountCode { get; set; }
        [DataMember]
        public string IndId { get; set; }
        [DataMember]
        public string AstId { get; set; }
        /// <summary>
        /// CoyId and LineCoyId are separate fields, each with its own name field, so a line can
        /// belong to a company other than CoyId.
        /// </summary>
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string FipId { get; set; }
        /// <summary>
        /// InhDatePost and InvoiceDate are plain DateTime values, so a missing member deserializes
        /// as DateTime.MinValue, unlike the nullable FipStartDate and FipEndDate.
        /// </summary>
        [DataMember]
        public DateTime InhDatePost { get; set; }
        [DataMember]
        public string LineCoyId { get; set; }
        [DataMember]
        public string ReferenceNumber { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        [DataMember]
        public string AccountDescription { get; set; }
        [DataMember]
        public string BaseCurId { get; set; }
        [DataMember]
        public decimal BaseInvoiceAmount { get; set; }
        [DataMember]
        public string InhId { get; set; }
        [DataMember]
        public DateTime InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceDocumentEttId { get; set; }
        [DataMember]
        public string JournalTypeId { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        /// <summary>
        /// Nullable, so a missing period boundary arrives as null.
        /// </summary>
        [DataMember]
        public DateTime? FipEndDate { get; set; }
        [DataMember]
        public DateTime? FipStartDate { get; set; }
        [DataMember]
        public string LineCoyName { get; set; }
        /// <summary>
        /// The serialized member name keeps the underscore exactly as the property is written.
        /// </summary>
        [DataMember]
        public string VRC_ID { get; set; }
    }
}
