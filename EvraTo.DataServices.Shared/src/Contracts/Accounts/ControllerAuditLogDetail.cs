/*
 * Holds one audit-log entry with the same seven members, names and types as
 * CompanyBankAuditLogDetail. The two are distinct types, so moving a record between them means
 * copying each property.
 */
#region Namespaces
using System;
using System.Runtime.Serialization;
#endregion

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class ControllerAuditLogDetail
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
