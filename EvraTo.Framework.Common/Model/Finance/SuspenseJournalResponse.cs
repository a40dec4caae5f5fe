/*
 * Describes one suspense journal row: company, journal type and action, transaction date, creator
 * and user role, status, the voucher number, and the invoice number and invoice voucher number.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SuspenseJournalResponse
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string JournalType { get; set; }
        /// <summary>
        /// Only the transaction date is nullable; every other member is a string.
        /// </summary>
        [DataMember]
        public DateTime? TransactionDate { get; set; }
        [DataMember]
        public string CreatedBy { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public string Status { get; set; }
        [DataMember]
        public string VoucherNo { get; set; }
        [DataMember]
        public string InvoiceNo { get; set; }
        [DataMember]
        public string InvoiceVoucherNo { get; set; }
        [DataMember]
        public string JournalAction { get; set; }
    }
}
