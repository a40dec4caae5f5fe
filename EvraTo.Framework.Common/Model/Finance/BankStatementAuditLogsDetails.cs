/*
 * Serializable audit entry for a bank statement: local and UTC log times, the action, the event,
 * the company id, and the name and role of the updating user.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class BankStatementAuditLogsDetails
    {
        /// <summary>
        /// Non-nullable unlike LogDateUTC, so it always holds a value and defaults to
        /// DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LogDateLocal { get; set; }
        [DataMember]
        public DateTime? LogDateUTC { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string UpdatedByName { get; set; }
        [DataMember]
        public string UserRole { get; set; }
    }
}
