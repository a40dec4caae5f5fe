/*
 * Holds one warehouse automation log entry as a data contract. The time is kept both as a local
 * and a UTC value, and each is nullable, so either may be absent.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class WarehouseAutomationLogDetails
    {
        [DataMember]
        public DateTime? LocalDateTime { get; set; }
        [DataMember]
        public DateTime? UTCDateTime { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string CountryName { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
    }
}
