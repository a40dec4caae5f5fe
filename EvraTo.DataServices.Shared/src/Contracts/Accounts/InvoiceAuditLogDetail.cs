/*
 * One invoice audit log entry: event, action, local and UTC log dates, who made the update with
 * their role and user id, and the accounting company and voucher number of the entry.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class InvoiceAuditLogDetail
    {
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public DateTime? LogDate { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public DateTime? LogDateUTC { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UpdatorRole { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string VoucherNumber { get; set; }
        [DataMember]
        public string UpdatedByUserId { get; set; }
    }
}
