/*
 * Records one order audit entry with separate local and UTC timestamps. Both are nullable, and
 * nothing here converts one into the other.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.EntityPurchasing
{
    [DataContract]
    public class EntityOrderAuditLogDetail
    {
        [DataMember]
        public DateTime? LocalDateTime { get; set; }
        [DataMember]
        public DateTime? UTCDateTime { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string UpdateBy { get; set; }
        [DataMember]
        public string UpdateByRoleIdentifier { get; set; }
    }
}
