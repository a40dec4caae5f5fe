/*
 * One fixed asset maintenance audit entry: message, event, who made the update and in which role,
 * and the log date both as given and in UTC. Both dates are nullable.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Accounts
{
    [DataContract]
    public class FixedAssetMaintenanceAuditLogDetail
    {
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
