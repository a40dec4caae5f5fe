/*
 * Serializable light record of one inspection audit-log entry: when it happened, who acted and in
 * what role, the action and event names, and the related ids.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses
{
    [DataContract]
    public class InspectionAuditLogLight
    {
        /// <summary>
        /// UpdatedOn is non-nullable and defaults to DateTime.MinValue, while UpdatedOnUtc is
        /// nullable; the class does not convert one into the other.
        /// </summary>
        [DataMember]
        public DateTime UpdatedOn { get; set; }
        [DataMember]
        public string Action { get; set; }
        [DataMember]
        public string InspectionId { get; set; }
        [DataMember]
        public string UserDisplayName { get; set; }
        /// <summary>
        /// UserRole text and RoleId are independent strings; the class does not look one up from
        /// the other.
        /// </summary>
        [DataMember]
        public string UserRole { get; set; }
        [DataMember]
        public string VaeId { get; set; }
        [DataMember]
        public string EventTypeName { get; set; }
        [DataMember]
        public string RoleId { get; set; }
        /// <summary>
        /// UpdatedBy is kept beside UserDisplayName with no link enforced between them.
        /// </summary>
        [DataMember]
        public string UpdatedBy { get; set; }
        [DataMember]
        public DateTime? UpdatedOnUtc { get; set; }
        [DataMember]
        public string ValId { get; set; }
    }
}
