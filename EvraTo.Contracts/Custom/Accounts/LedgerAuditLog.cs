/*
 * One ledger audit entry for a voucher in an accounting company: descriptions, who updated it, and
 * when.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class LedgerAuditLog
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string EventDescription { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// Both are plain DateTime; UpdatedOn and UpdatedOnUTC are set separately and not converted
        /// from each other here.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public DateTime UpdatedOnUTC { get; set; }
        /// <summary>
        /// The name as spelled is the serialized element name.
        /// </summary>
        [DataMember]
        public string RoleDecription { get; set; }
    }
}
