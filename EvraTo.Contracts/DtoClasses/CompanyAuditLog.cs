/*
 * Data contract for one company audit event: the event string, company id, role, role identifier,
 * user detail and update times.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class CompanyAuditLog
    {
        [DataMember]
        public string AuditLogEvent { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        /// <summary>
        /// global:: makes the Role type resolve from the root namespace, not relative to the
        /// enclosing EvraTo namespaces.
        /// </summary>
        [DataMember]
        public global::EvraTo.DataServices.Shared.Contracts.Common.Role Role { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string UpdatedBy { get; set; }
        /// <summary>
        /// UpdatedOn is non-nullable while UpdatedOnUtc may be null, so consumers cannot assume a
        /// UTC time is present.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public DateTime? UpdatedOnUtc { get; set; }
        [DataMember]
        public EvraTo.Contracts.Custom.Accounts.UserDetail UserDetail { get; set; }
    }
}
