/*
 * A serializable record of invoice and payment references with a currency, a total amount and a
 * voucher; every member is nullable or a reference type, so any of them may be absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class BkStmtSideDetails
    {
        [DataMember]
        public string Currency { get; set; }
        [DataMember]
        public DateTime? InvoiceDate { get; set; }
        [DataMember]
        public string InvoiceId { get; set; }
        [DataMember]
        public string PayNoteNumber { get; set; }
        [DataMember]
        public string PayRunNumber { get; set; }
        /// <summary>
        /// Nullable, so a missing total stays null rather than reading as zero.
        /// </summary>
        [DataMember]
        public decimal? TotalAmount { get; set; }
        [DataMember]
        public string Voucher { get; set; }
    }
}
