/*
 * Carries one audit log entry as a data contract: record identifiers, a UTC and a local timestamp,
 * the event name, the old and new values, and the acting user's name and role. Every member is
 * marked DataMember with no Name, so each property name is also its element name on the wire.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Maintainer
{
    [DataContract]
    public class MaintainerAuditLogDetail
    {
        [DataMember]
        public string VmlId { get; set; }
        [DataMember]
        public string RecordIdentifier { get; set; }
        /// <summary>
        /// UtcDateTime and LocalDateTime are plain non-nullable DateTime values and nothing here
        /// converts one into the other, so each must be set on its own; if left unset, each
        /// serializes as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime UtcDateTime { get; set; }
        [DataMember]
        public DateTime LocalDateTime { get; set; }
        [DataMember]
        public string VatId { get; set; }
        [DataMember]
        public string Event { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string Username { get; set; }
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public string Action { get; set; }
    }
}
