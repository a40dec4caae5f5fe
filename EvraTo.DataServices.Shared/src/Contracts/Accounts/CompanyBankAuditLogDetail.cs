/*
 * Holds one audit-log entry as a serialisable data contract: a company id, an event with its
 * message, who acted and in what role, and two optional timestamps. All seven properties carry
 * DataMember, so all of them are sent.
 */
#region Namespaces
using System;
using System.Runtime.Serialization;
#endregion

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class CompanyBankAuditLogDetail
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string ActionMessage { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public string UpdatorRole { get; set; }
        [DataMember]
        public DateTime? LogDate { get; set; }
        [DataMember]
        public DateTime? LogDateUTC { get; set; }
    }
}
