/*
 * Serializable audit entry recording an action's event type, description, old and new values, and
 * the user and role behind it, stamped with both UTC and local times.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.LubeOilConsumption
{
    [DataContract]
    public class LubeOilConsumptionAuditLogDetail
    {
        /// <summary>
        /// The two timestamps are separate nullable values; this class does no conversion between
        /// them.
        /// </summary>
        [DataMember]
        public DateTime? UtcDateTime { get; set; }
        [DataMember]
        public DateTime? LocalDateTime { get; set; }
        [DataMember]
        public string ActionEventType { get; set; }
        [DataMember]
        public string ActionDescription { get; set; }
        [DataMember]
        public string NewValue { get; set; }
        [DataMember]
        public string OldValue { get; set; }
        [DataMember]
        public string UserName { get; set; }
        [DataMember]
        public string RoleName { get; set; }
    }
}
