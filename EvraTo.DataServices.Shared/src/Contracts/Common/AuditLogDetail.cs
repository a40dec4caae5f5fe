/*
 * Carries one audit log entry: the event, the action, who made it and their role, with a required
 * local time and a UTC time that may be null.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Common
{
    [DataContract]
    public class AuditLogDetail
    {
        [DataMember]
        public DateTime LogDateLocal { get; set; }

        [DataMember]
        public DateTime? LogDateUTC { get; set; }

        [DataMember]
        public string Event { get; set; }

        [DataMember]
        public string Action { get; set; }

        [DataMember]
        public string UpdatedByName { get; set; }

        [DataMember]
        public string UserRole { get; set; }
    }
}
