/*
 * Describes one general ledger transaction in a detail listing: voucher, journal type, category
 * and descriptions, transaction date, reference and text, amounts in base and original currency,
 * the linked invoice document, and a parent voucher.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class TransactionConsDetailResponse
    {
        [DataMember]
        public string GltVoucher { get; set; }
        [DataMember]
        public string JournalTypeId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string GltPayrunno { get; set; }
        [DataMember]
        public DateTime? GltDateTran { get; set; }
        [DataMember]
        public string JournalCategory { get; set; }
        [DataMember]
        public string InvoiceDocumentId { get; set; }
        [DataMember]
        public string Reference { get; set; }
        [DataMember]
        public string CurId { get; set; }
        /// <summary>
        /// DocumentCount is a plain int, so a missing count reads as 0, while the amounts and
        /// GltOpen are nullable and can be absent.
        /// </summary>
        [DataMember]
        public int DocumentCount { get; set; }
        [DataMember]
        public decimal? GltAmountBase { get; set; }
        [DataMember]
        public decimal? GltAmountOrig { get; set; }
        [DataMember]
        public string GltId { get; set; }
        [DataMember]
        public string InvoiceEttId { get; set; }
        [DataMember]
        public string JournalShortDesc { get; set; }
        [DataMember]
        public string JournalTypeDescription { get; set; }
        [DataMember]
        public string Text { get; set; }
        [DataMember]
        public int? GltOpen { get; set; }
        [DataMember]
        public string CoyName { get; set; }
        /// <summary>
        /// The three ParentVoucher members give a parent voucher's company, number and type; all
        /// are strings and may be null.
        /// </summary>
        [DataMember]
        public string ParentVoucherCoy { get; set; }
        [DataMember]
        public string ParentVoucherNo { get; set; }
        [DataMember]
        public string ParentVoucherType { get; set; }
    }
}
